namespace PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary
{
	// ★リモートキュー用デリゲート宣言

	#region 通知要求

	/// <summary>
	/// 通知要求イベントハンドラのデリゲート
	/// </summary>
	public delegate object		NotifyEventHandler(
		// 通知メッセージ
		string						EventMessage,
		// カウント
		int							Count,
		// 総数
		int							TotalCount);

	#endregion

	#region ファイルアップロード要求

	/// <summary>
	/// ファイルアップロード要求イベントハンドラのデリゲート
	/// </summary>
	public delegate object		UploadFileEventHandler(
		// データバッファ
		out byte[]					DataBuffer);

	#endregion

	#region ファイルダウンロード要求

	/// <summary>
	/// ファイルダウンロード要求イベントハンドラのデリゲート
	/// </summary>
	public delegate object		DownloadFileEventHandler(
		// データバッファ
		ref byte[]					DataBuffer,
		// ダウンロードファイル名
		string						DownloadFileName);

	#endregion

	#region ＣＧＩ呼び出し要求

	/// <summary>
	/// ＣＧＩ呼び出し要求イベントハンドラのデリゲート
	/// </summary>
	public delegate object		CgiCallEventHandler(
		// 受信メッセージ
		string						RecvMessage,
		// 最終チャンク
		bool						EndFlag,
		// 強制中断
		out bool					AbortFlag);


	#endregion

}
