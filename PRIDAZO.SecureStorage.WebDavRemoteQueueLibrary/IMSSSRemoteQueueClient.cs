namespace PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary
{
	/// <summary>
	/// リモートキューアクセス用インタフェース
	/// </summary>
	public interface IMSSSRemoteQueueClient
	{
		/// <summary>
		/// ユーザ通知要求
		/// </summary>
		object		NotifyEvent(
			// 通知メッセージ
			string							EventMessage,
			// カウント
			int								Count,
			// 総数
			int								TotalCount);

		/// <summary>
		/// ファイルアップロード要求
		/// </summary>
		object		UploadFileEvent(out byte[] DataBuffer);

		/// <summary>
		/// ファイルダウンロード要求
		/// </summary>
		object		DownloadFileEvent(
			ref byte[]		DataBuffer,
			string			DownloadFileName);

		/// <summary>
		/// ＣＧＩ呼び出し要求
		/// </summary>
		object		CgiCallEvent(
			string							RecvMessage,
			bool							EndFlag,
			out bool						AbortFlag);
	}
}
