/*
 * Reads, writes and sends notification mail text over a WebDAV server, and turns a bit-flag
 * setting into the mail types it enables. An instance must first run one of the Initialize
 * overloads, which fill ParamInfo and set up the shared QueueClient. The fixed-message methods
 * then use that client, while SendMail builds its own client on each call with the caller's
 * account. Each fixed message is stored as one UTF-8 text file under MailDavPath, with the title
 * on the first line and the body on the rest. Failures give a false or null result, with the
 * reason kept in LastError for GetLastErrorMessage.
 */
using System;
using System.Collections;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;

namespace PRIDAZO.AlnoRo.Library
{
	public class MLWMailLibraryClass
	{
		private MLWBaseInfoClass BaseInfo;
		private MLWErrorDefineClass ErrorDef;
		private MLWBackupInfoParamClass ParamInfo;
		private MLWGenericDSClass GenericDS;
		/// <summary>
		/// Shared client set up by Initialize and used by the fixed-message methods; SendMail does
		/// not use it.
		/// </summary>
		private MSSSWebDavQueueClientClass QueueClient;
		/// <summary>
		/// Set by QueueBackGroundError when the queue thread reports a failure; SetMailFixedMessage
		/// clears it before starting the thread and reads it after ending it.
		/// </summary>
		private bool BackgroundErrorFlag;
		/// <summary>
		/// Collection holding the fixed-message files; a file path is this prefix, then the enum
		/// name of the type, then a trailing 2, e.g. /UDInfo/Mail/BackupCompleted2.
		/// </summary>
		private string MailDavPath = "/UDInfo/Mail/";
		/// <summary>
		/// Combines five type bits: 1 | 2 | 4 | 16 | 8 gives 31, which leaves the Other and
		/// MailTest bits off.
		/// </summary>
		public static int DefaultEMailFlags()
		{
			int Ret = 0;

			Ret |= MLWMailMessageDataClass.TypeFlagBackupCompleted;
			Ret |= MLWMailMessageDataClass.TypeFlagBackupError;
			Ret |= MLWMailMessageDataClass.TypeFlagPreBackupError;
			Ret |= MLWMailMessageDataClass.TypeFlagCapacityWarning;
			Ret |= MLWMailMessageDataClass.TypeFlagNews;

			return Ret;
		}
		/// <summary>
		/// Walks MailMessageTypeList and MailTypeFlagList in step by index, so the two arrays must
		/// keep the same order and length. With the default 31, the result is BackupCompleted,
		/// BackupError, PreBackupError, News and CapacityWarning, plus BackupInterrupted, which is
		/// paired with the BackupError bit. No match gives an empty array, and any exception gives
		/// null.
		/// </summary>
		public static MLWMailMessageDataClass.MailMessageType[] CheckUseMailType(int MailFlags)
		{
			ArrayList TempList = null;
			int i = 0;
			MLWMailMessageDataClass.MailMessageType[] Ret = null;
			int CheckFlags;
			try
			{
				TempList = new ArrayList();
				foreach(MLWMailMessageDataClass.MailMessageType CheckType in MLWMailMessageDataClass.MailMessageTypeList)
				{
					CheckFlags = MLWMailMessageDataClass.MailTypeFlagList[i];
					if((MailFlags & CheckFlags) != 0)
					{
						TempList.Add(MLWMailMessageDataClass.MailMessageTypeList[i]);
					}
					i++;
				}
				// Copies the ArrayList into a typed array in the same order.
				Ret = new MLWMailMessageDataClass.MailMessageType[TempList.Count];
				i = 0;
				foreach(MLWMailMessageDataClass.MailMessageType UseType in TempList)
				{
					Ret[i] = UseType;
					i++;
				}
			}
			catch(System.Exception)
			{
				Ret = null;
			}
			finally
			{
				if(TempList != null)
				{
					TempList =null;
				}
			}
			return Ret;
		}
		/// <summary>
		/// Checks every list entry instead of stopping at the first match; a type not in
		/// MailMessageTypeList, such as None, always gives false.
		/// </summary>
		public static bool CheckUseMailType(int MailFlags, MLWMailMessageDataClass.MailMessageType CheckType)
		{
			bool Ret = false;
			for(int i=0; i<MLWMailMessageDataClass.MailMessageTypeList.Length; i++)
			{
				if(CheckType == MLWMailMessageDataClass.MailMessageTypeList[i])
				{
					if((MailFlags & MLWMailMessageDataClass.MailTypeFlagList[i]) != 0)
					{
						Ret = true;
					}
				}
			}
			return Ret;
		}
		/// <summary>
		/// Holds a single subject type constant with the value 0.
		/// </summary>
		public static class DefMailSubjectType { public const int MailSubjectType_NoType = 0; }
		/// <summary>
		/// Set by every failing path, including the background error handler, and never cleared on
		/// success, so it can still hold an earlier failure.
		/// </summary>
		private string LastError = "";
		public MLWMailLibraryClass()
		{
		}
		/// <summary>
		/// The finalizer only drops the references to the helper objects.
		/// </summary>
		~MLWMailLibraryClass()
		{
			QueueClient = null;
			GenericDS = null;
			ParamInfo = null;
			ErrorDef = null;
			BaseInfo = null;
		}
		// <summary>
		// ライブラリを使用する前に初期化を行う。
		// </summary>
		// <param name="GUIFlag">GUIかどうか</param>
		// <returns>true:成功、false:失敗。失敗理由は、 GetLastErrorMessage()で取得できる。</returns>
		public bool Initialize(bool GUIFlag)
		{
			// Builds the helpers and loads ParamInfo from the database before configuring
			// QueueClient; any failure returns false with LastError set.
			bool Ret = false;
			try
			{
				BaseInfo = new MLWBaseInfoClass();
				ErrorDef = new MLWErrorDefineClass();
				ParamInfo = new MLWBackupInfoParamClass();
				// The constructor reports failure through ErrorCode, not an exception, so the code
				// is checked before LoadData is tried.
				GenericDS = new MLWGenericDSClass(false, GUIFlag);
				if(GenericDS.ErrorCode != 0)
				{
					Ret = false;
					LastError = String.Format("データベースの読み込みの初期化に失敗しました。\n{0} : {1}", GenericDS.ErrorCode, ErrorDef.GetErrorMessage(GenericDS.ErrorCode));
					return(Ret);
				}
				// LoadData fills ParamInfo, and its connection, proxy and retry settings then
				// configure QueueClient.
				if(GenericDS.LoadData(ref ParamInfo, false) == false)
				{
					Ret = false;
					LastError = String.Format("データベースの読み込みに失敗しました。\n{0} : {1}", GenericDS.ErrorCode, ErrorDef.GetErrorMessage(GenericDS.ErrorCode));
					return(Ret);
				}
				QueueClient = new MSSSWebDavQueueClientClass();
				QueueClient.SetEnvironmentEx(ParamInfo.szInstallPath, ParamInfo.szWorkFolder, ParamInfo.iSplitSize, ParamInfo.szConnectUrl, "", ParamInfo.szConnectCgiUrl, ParamInfo.szUserID, ParamInfo.szPassword, ParamInfo.iTimeOut, ParamInfo.szProxyAddress, ParamInfo.iProxyPort, ParamInfo.szProxyUserName, ParamInfo.szProxyPassword, ParamInfo.iRetry, ParamInfo.iInterval, ParamInfo.bGlobalProxyUse, MSSSWebDavClass.WebDAVType.WebDAV);
				Ret = true;
			}
			catch(System.Exception e)
			{
				Ret = false;
				LastError = e.Message;
			}
			return(Ret);
		}
		public bool Initialize(MLWBackupInfoParamClass ParamData)
		{
			// Uses the caller's settings as given and skips the database, so GenericDS stays
			// unset; ParamInfo refers to the same object as ParamData.
			bool Ret = false;
			try
			{
				BaseInfo = new MLWBaseInfoClass();
				ErrorDef = new MLWErrorDefineClass();
				ParamInfo = ParamData;
				QueueClient = new MSSSWebDavQueueClientClass();
				QueueClient.SetEnvironmentEx(ParamInfo.szInstallPath, ParamInfo.szWorkFolder, ParamInfo.iSplitSize, ParamInfo.szConnectUrl, "", ParamInfo.szConnectCgiUrl, ParamInfo.szUserID, ParamInfo.szPassword, ParamInfo.iTimeOut, ParamInfo.szProxyAddress, ParamInfo.iProxyPort, ParamInfo.szProxyUserName, ParamInfo.szProxyPassword, ParamInfo.iRetry, ParamInfo.iInterval, ParamInfo.bGlobalProxyUse, MSSSWebDavClass.WebDAVType.WebDAV);
				Ret = true;
			}
			catch(System.Exception e)
			{
				Ret = false;
				LastError = e.Message;
			}
			return(Ret);
		}
		// <summary>
		// ライブラリで最後に発生したエラーメッセージを取得する
		// </summary>
		// <returns>ジョブの最後のエラーメッセージ</returns>
		public string GetLastErrorMessage()
		{
			return(LastError);
		}
		// <summary>
		// バックグラウンド処理でエラーが発生した場合の処理
		// </summary>
		// <param name="Sender">呼出元クラスインスタンス</param>
		// <param name="Error">Windows GetLastError</param>
		// <param name="ErrorInfo">エラーメッセージ</param>
		private void QueueBackGroundError(object Sender, string Error, MSSSBaseMessageQueueDataClass.MessageType EventType, string ErrorInfo)
		{
			// Runs when the queue reports a background failure: it stops that queue's thread
			// through the sender and flags the failure, so SetMailFixedMessage returns false after
			// ending the thread.
			MSSSWebDavQueueClientClass Client = (MSSSWebDavQueueClientClass)Sender;
			Client.AbortQueueThread();
			BackgroundErrorFlag = true;
			LastError = "エラーが発生しました。\n" + ErrorInfo;
		}
		// <summary>
		// バックグラウンド処理の進捗を取得する
		// </summary>
		// <param name="Sender">呼出元クラスインスタンス</param>
		// <param name="EventType">処理種別</param>
		// <param name="NowCount">進捗状態</param>
		// <param name="MaxNum">最大状態</param>
		// <param name="EventInfo">ファイル名等</param>
		private void QueueBackGroundProgress(object Sender, MSSSBaseMessageQueueDataClass.MessageType EventType, int NowCount, int MaxNum, string EventInfo)
		{
		}
		// <summary>
		// メール定型文を取得する
		// </summary>
		// <param name="MailType">メールメッセージ種別</param>
		// <returns>メール定型文情報</returns>
		public MLWMailMessageDataClass GetMailFixedMessage(MLWMailMessageDataClass.MailMessageType MailType)
		{
			// Downloads the stored file for one type and splits it into title and body; it returns
			// null, with LastError set, if the download fails or throws.
			MLWMailMessageDataClass Ret = null;
			string DavPath = "";
			string RecvText = "";
			string[] SplitMessage = null;
			char[] SplitChar = {'\n'};
			bool FirstFlag = true;

			try
			{
				Ret = new MLWMailMessageDataClass();
				DavPath = MailDavPath + MailType.ToString() + "2";
				if(QueueClient.DownloadTextData(DavPath, System.Text.Encoding.UTF8, ref RecvText) == true)
				{
					// 取得成功
					Ret.Type = MailType;
					// A successful download with empty text still gives a message of this type
					// with an empty title and body.
					if(RecvText.Length > 0)
					{
						SplitMessage = RecvText.Split(SplitChar);
						foreach(string SMessage in SplitMessage)
						{
							// The first line that is not empty becomes the title, so leading empty
							// lines are skipped; all later lines, empty ones included, make up the
							// body.
							if(Ret.Title.Length == 0)
							{
								Ret.Title = SMessage;
							}
							else
							{
								// Joins body lines with \r\n, undoing the \n split that
								// SetMailFixedMessage stores: a stored T\na\nb reads back as title
								// T and body a\r\nb.
								if(FirstFlag)
								{
									FirstFlag = false;
								}
								else
								{
									Ret.Message += "\r\n";
								}
								Ret.Message += SMessage;
							}
						}
					}
				}
				else
				{
					Ret = null;
					LastError = QueueClient.GetLastErrorMessage();
				}
			}
			catch(System.Exception e)
			{
				Ret = null;
				LastError = e.Message;
			}
			return(Ret);
		}
		/// <summary>
		/// Fetches each type in MailMessageTypeList in turn and drops the ones that fail, so the
		/// array can be shorter than the list; LastError keeps the last failure even when an array
		/// is returned.
		/// </summary>
		public MLWMailMessageDataClass[] GetAllMailFixedMessage()
		{
			ArrayList TempList = null;
			MLWMailMessageDataClass MessageData = null;
			int i = 0;
			MLWMailMessageDataClass[] Ret = null;

			try
			{
				TempList = new ArrayList();
				foreach(MLWMailMessageDataClass.MailMessageType CheckType in MLWMailMessageDataClass.MailMessageTypeList)
				{
					MessageData = this.GetMailFixedMessage(CheckType);
					if(MessageData != null)
					{
						TempList.Add(MessageData);
					}
				}
				Ret = new MLWMailMessageDataClass[TempList.Count];
				foreach(MLWMailMessageDataClass ListData in TempList)
				{
					Ret[i] = ListData;
					i++;
				}
			}
			catch(System.Exception e)
			{
				Ret = null;
				LastError = e.Message;
			}
			finally
			{
				if(TempList != null)
				{
					TempList =null;
				}
			}
			return(Ret);
		}
		// <summary>
		// メール定型文を設定する
		// </summary>
		// <param name="MailData">メール定型文情報</param>
		// <returns>true:成功、false:失敗。失敗理由は、 GetLastErrorMessage()で取得できる。</returns>
		public bool SetMailFixedMessage(MLWMailMessageDataClass MailData)
		{
			string DavPath = "";
			string SendText = "";
			string MailMessage = "";
			string[] SplitMessage = null;
			char[] SplitChar = {'\n'};
			bool QueueThreadFlag = false;
			bool ExistCheckFlag, ActiveFlag;

			try
			{
				DavPath = MailDavPath + MailData.Type.ToString() + "2";
				SendText = MailData.Title;
				// Body line breaks are turned into \n and each body line is added after a \n,
				// giving title\nline1\nline2; an empty body still adds one trailing \n.
				MailMessage = MailData.Message.Replace("\r\n", "\n");
				SplitMessage = MailMessage.Split(SplitChar);
				foreach(string SMessage in SplitMessage)
				{
					SendText += "\n";
					SendText += SMessage;
				}
				
				// Cleared before the thread starts, so a failure flagged by an earlier call does
				// not fail this one.
				BackgroundErrorFlag = false;
				QueueClient.QueueThreadStart(new MSSSBackGroundErrorEvent(QueueBackGroundError), new MSSSBackGroundProgressEvent(QueueBackGroundProgress));
				// While this is true, the finally block aborts the queue thread; every early
				// return below leaves it set, so the thread is stopped on failure.
				QueueThreadFlag = true;

				// The collection is checked, and created if absent, before the upload, so the
				// first save works even when the folder does not exist yet.
				if(this.QueueClient.IsExist(MailDavPath, out ExistCheckFlag) == false)
				{
					ActiveFlag = false;
					LastError = QueueClient.GetLastErrorMessage();
					return(ActiveFlag);
				}
				if(ExistCheckFlag == false)
				{
					if(this.QueueClient.MakeCollection(MailDavPath) == false)
					{
						ActiveFlag = false;
						LastError = QueueClient.GetLastErrorMessage();
						return(ActiveFlag);
					}
				}
				if(QueueClient.UploadTextData(DavPath, System.Text.Encoding.UTF8, SendText) == false)
				{
					ActiveFlag = false;
					LastError = QueueClient.GetLastErrorMessage();
					return(ActiveFlag);
				}
				// Cleared before QueueThreadEnd, so the finally block does not abort a thread that
				// ended normally.
				QueueThreadFlag = false;
				QueueClient.QueueThreadEnd();

				// A background failure reported while the thread ran makes the result false; in
				// that case QueueBackGroundError has already set LastError.
				if(BackgroundErrorFlag == false)
				{
					ActiveFlag = true;
				}
				else
				{
					ActiveFlag = false;
				}
			}
			catch(System.Exception e)
			{
				ActiveFlag = false;
				LastError = e.Message;
				return(ActiveFlag);
			}
			finally
			{
				if(QueueThreadFlag)
				{
					QueueClient.AbortQueueThread();
				}
			}
			return(ActiveFlag);
		}
		// <summary>
		// メールを送信する
		// </summary>
		// <param name="TargetRepository">送信先レポジトリID</param>
		// <param name="UserID">アカウント</param>
		// <param name="Password">パスワード</param>
		// <param name="Address">送信先メールアドレス</param>
		// <param name="MailData">メールメッセージ</param>
		// <param name="ViewFile">表示ファイル名</param>
		// <param name="Validity">ユーザ情報の有効期限(時間)</param>
		// <returns>true:成功、false:失敗。失敗理由は、 GetLastErrorMessage()で取得できる。</returns>
		public bool SendMail(string TargetRepository, string UserID, string Password, string Address, MLWMailMessageDataClass MailData, string ViewFile, int Validity)
		{
			string SupportMessage = "";
			// The stored support message is attached only when bMessageAttach is set, otherwise an
			// empty one is passed; ParamInfo must already be set by Initialize.
			if(ParamInfo.bMessageAttach)
			{
				SupportMessage = ParamInfo.szSupportMessage;
			}
			return(this.SendMail(TargetRepository, UserID, Password, Address, MailData, SupportMessage, ViewFile, Validity));
		}
		/// <summary>
		/// Builds a new client on each call with the given account in place of the stored user and
		/// password, keeps every other setting from ParamInfo, and passes the mail to the server
		/// CGI along with szVersionCA. It does not use QueueClient, but it still needs ParamInfo
		/// from Initialize.
		/// </summary>
		public bool SendMail(string TargetRepository, string UserID, string Password, string Address, MLWMailMessageDataClass MailData, string SupportMessage, string ViewFile, int Validity)
		{
			MSSSWebDavQueueClientClass Queue = null;
			string MailMessage = "";
			bool Ret = false;

			try
			{
				Queue = new MSSSWebDavQueueClientClass();
				Queue.SetEnvironmentEx(ParamInfo.szInstallPath, ParamInfo.szWorkFolder, ParamInfo.iSplitSize, ParamInfo.szConnectUrl, "", ParamInfo.szConnectCgiUrl, UserID, Password, ParamInfo.iTimeOut, ParamInfo.szProxyAddress, ParamInfo.iProxyPort, ParamInfo.szProxyUserName, ParamInfo.szProxyPassword, ParamInfo.iRetry, ParamInfo.iInterval, ParamInfo.bGlobalProxyUse, MSSSWebDavClass.WebDAVType.WebDAV);
				MailMessage = MailData.Message;
				if(Queue.CGICallSendMail(TargetRepository, Address, MailData.Title, MailMessage, SupportMessage, ViewFile, Validity, ParamInfo.szVersionCA) == false)
				{
					Ret = false;
					LastError = Queue.GetLastErrorMessage();
					return(Ret);
				}
				// 成功
				Ret = true;
			}
			catch(System.Exception e)
			{
				Ret = false;
				LastError = e.Message;
				return(Ret);
			}
			finally
			{
				Queue = null;
			}
			return(Ret);
		}
	}
}
