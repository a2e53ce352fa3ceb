/*
 * Holds the shared names that the WebDAV remote queue uses for logging and locking. It also
 * defines a data object that carries callback delegates and response values between the upper
 * system and WebDAV calls. The Activity methods use MethodBlockName both as an in-process lock
 * object and as the name of a cross-process mutex, so all callers that use it are serialised
 * together. Each MSSSRemoteQueueCallBackData instance creates its own EndEvent.
 */
using System;
using System.Threading;           //AutoResetEvent を使用する際に必要です。
using PRIDAZO.AlnoRo.LogManagerLightLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;

namespace PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary
{
	/// ***************** データ管理クラス *****************
	/// 説　明 : WebDav通信管理を行うクラス
	/// *******************************************
	public class MSSSWebDavAccessManageClass
    {
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MSSSWebDavAccessManageClass()
		{
		}

		/// <summary>
		/// クラス固有な大域変数
		/// </summary>
		//ログ用
		public static string LogTaskName = "MSSSWebDavService";
		//排他制御用
		public static string MethodBlockName = "_MSSS_WebDavAccessMethodBlock_Mtx_";
		//ログ値
		public static string LogFileName = "MSSSWebDavLog.xml";
		public static int LogMaxCount = 1000;
	}

	//上位システムとWebDAVサーバー情報を交換するためのデータ構成クラス
	public class MSSSRemoteQueueCallBackData
	{
		//リモートデリゲート用メンバ
		public NotifyEventHandler RemoteAsyncDelegateNotify;
		public UploadFileEventHandler RemoteAsyncDelegateUpload;
		public DownloadFileEventHandler RemoteAsyncDelegateDownload;
		public CgiCallEventHandler RemoteAsyncDelegateCgiCall;
		public System.MarshalByRefObject MbrBeingCalled = null;

		//レスポンスデータ用メンバ
		public string LocalFileName = "";
		/// <summary>
		/// Text fields start as empty strings, so readers can test their Length without a null
		/// check; DataBuffer alone starts as null.
		/// </summary>
		public string WebDavFileName = "";
		public string RecvMessage = "";
		public string EventMessage = "";
		public string ErrorMessage = "";
		public byte[] DataBuffer = null;
		/// <summary>
		/// Count and TotalCount start at 0, and EndFlag and AbortFlag start false, by the language
		/// defaults.
		/// </summary>
		public int Count;
		public int TotalCount;
		public bool EndFlag;
		public bool AbortFlag;
		// This call's own end signal: only its callback handler sets it.
		public AutoResetEvent EndEvent = new AutoResetEvent(false);

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MSSSRemoteQueueCallBackData()
		{
			//リモートデリゲート用
			RemoteAsyncDelegateNotify = null;
			RemoteAsyncDelegateUpload = null;
			RemoteAsyncDelegateDownload = null;
			RemoteAsyncDelegateCgiCall = null;
			MbrBeingCalled = null;

			//データバッファポインタ
			DataBuffer = null;
		}
	}
}
