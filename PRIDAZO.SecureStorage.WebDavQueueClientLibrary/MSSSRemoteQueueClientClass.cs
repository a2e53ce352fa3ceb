using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using Microsoft.Win32;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary;

namespace PRIDAZO.SecureStorage.WebDavQueueClientLibrary
{
	//
	//<<クライアントクラス>>
	//
	public class MSSSRemoteQueueClientClass : System.MarshalByRefObject, IMSSSRemoteQueueClient , System.IDisposable
	{
		//WebDavキューイングサービスリモート用オブジェクト
		public MSSSWebDavQueueClientClass QueueClient;				//WebDAVリモートオブジェクト上のクライアントオブジェクトへの参照
		/// <summary>
		/// Every request method passes this instance to AttachClient. Because the class is a
		/// MarshalByRefObject it crosses by reference, so the callback methods below run here when
		/// the remote side calls them. AdministrationCgiCall uses its own instance rather than this
		/// field.
		/// </summary>
		private MSSSWebDavRemoteQueueClass RemoteObject = new MSSSWebDavRemoteQueueClass();
																	//WebDAVキューイングサービスリモートオブジェクト

		//コールバックウエイトイベント
		public AutoResetEvent EndCallBackEvent = new AutoResetEvent(false);	//処理終了コールバックを受けるイベント

		/// <summary>
		/// The mutex name has no Global\ prefix, so it is shared by every process in the same
		/// Windows session that opens it. All requests from all instances of this class in that
		/// session run one at a time, not just those of this instance.
		/// </summary>
		private string MethodBlockName = "_MSSS_WebDavQueueClientBlock_Mtx_";	//メソッドブロック用の二重起動防止名

		private MSSSWebDavSettingInfoSet WebDavInfo;		//WebDAV接続情報

		private string WebDavLocalFileName = "";			//アップロード／ダウンロードのローカルファイル名
		private string LastError = "";						//エラー情報保存領域
		/// <summary>
		/// Set by the callback methods and read by the waiting request after EndCallBackEvent wakes
		/// it. Each callback writes the flag before it calls Set.
		/// </summary>
		private bool CallBackErrorFlag = false;				//コールバックでのエラー発生フラグ
		private MSSSWebDavClass.CgiScriptType CgiCallType;			//CGI呼び出し種別保存用
		/// <summary>
		/// Stored by FileList, DavTransfer and AdministrationCgiCall and kept after they return.
		/// Later callbacks still reach the last handler given, or no handler once null was passed.
		/// </summary>
		private MSSSBackGroundProgressEvent ProgressEvent = null;	//進捗イベント
		/// <summary>
		/// Collects CGI output only when no progress handler is set. It is emptied at the start of
		/// each AdministrationCgiCall.
		/// </summary>
		private string RecvMessageBuffer = "";						//CGI呼び出し時の処理メッセージ
		/// <summary>
		/// Parsed from the revision bounds in AdministrationCgiCall. When a call has no range,
		/// these keep their earlier values.
		/// </summary>
		private long StartRevNum = 0;								//スナップショット開始リビジョン
		private long EndRevNum = 0;									//スナップショット終了リビジョン
		/// <summary>
		/// The current progress value passed to the handler, reset to 0 by each
		/// AdministrationCgiCall.
		/// </summary>
		private int ProgressCounter = 0;							//進捗状況保持用カウンタ
		/// <summary>
		/// The progress total: 100 when a revision range is given, 0 without one, and 1000 once a
		/// snapshot message arrives.
		/// </summary>
		private int EndProgress = 0;								//スナップショット終了進捗計算用

		public void Dispose()
		{
			// Dispose does not detach from the service or release the named mutex. Any request
			// still running on another thread keeps using the objects it already holds.
			RemoteObject = null;
			// After Dispose, WebDavInfo is null. Any later request then throws a
			// NullReferenceException while it computes the lock timeout, before the mutex is
			// touched. A callback that arrives after Dispose throws on the null EndCallBackEvent.
			WebDavInfo?.Clear();
			WebDavInfo = null;
			EndCallBackEvent?.Dispose();
			EndCallBackEvent = null;
		}

		//クラスコンストラクタ
		public MSSSRemoteQueueClientClass()
		{
			// The set starts empty. AttachWebDavInfo must supply at least one WebDavSetting row
			// before any request method runs. Each request method reads row 0 for its timeout
			// outside any try block, so with no rows the exception reaches the caller.
			WebDavInfo = new MSSSWebDavSettingInfoSet();				//WebDAV接続情報
		}

		//リース情報取得
		public override object InitializeLifetimeService()
		{
			// A remoting lease is only configurable while it is still in the Initial state. After
			// activation the settings stay as they are.
			ILease lease = (ILease)base.InitializeLifetimeService();

			if (lease.CurrentState == LeaseState.Initial)
			{
				//リースの初期値設定
				lease.InitialLeaseTime = TimeSpan.FromMinutes(60);			//リース時間
				lease.SponsorshipTimeout = TimeSpan.FromMinutes(2);			//依頼時間（デフォルトは２分）
				// Each remote call that finds less than 2 seconds left on the lease extends it to
				// 2 seconds. For example, a call at 59 min 59.5 s into the 60-minute lease leaves
				// 2 s rather than 0.5 s.
				lease.RenewOnCallTime = TimeSpan.FromSeconds(2);
			}
			return lease;
		}

		//最終エラー取得
		public string GetLastErrorMessage()
		{
			// LastError is only written on failure and is never cleared on success. It describes
			// the most recent call only when that call returned false or null.
			return LastError;
		}

		//WebDavネットワーク設定情報の添付
		public void AttachWebDavInfo(MSSSWebDavSettingInfoSet WebDavSettingInfo)
		{
			// The settings are copied in by Clear then Merge. Later changes to the caller's
			// DataSet do not change the connection this client uses.
			WebDavInfo.Clear();
			WebDavInfo.Merge(WebDavSettingInfo);
		}

		//サーバ側のキャッシュクリア
		public bool RequestCacheClear()
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				// The lock was not obtained, so nulling the reference keeps the finally blocks
				// from calling ReleaseMutex on a mutex this thread does not own. No finally block
				// applies at this point anyway.
				NetworkBlock = null;
				// The wait above is 60000 ms plus TimeOut times Retry, and a Retry of 0 or less
				// counts as 1. With TimeOut 30000 and Retry 3 the wait is 60000 + 90000 = 150000
				// ms. With Retry 0 it is 60000 + 30000 = 90000 ms. Every request method and every
				// end-of-transfer wait use this same formula.
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			// Every request follows the same order: lock, attach, one remote call, read the remote
			// error while still attached, detach, and release. Attach happens on each call, so no
			// account outlives a single request.
			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();

				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				// An empty account string means the attach failed. A null account throws on
				// Length, the catch below handles it, and detach is skipped in that case too.
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					// Returning from inside the try still runs the finally blocks. Those skip
					// detach, because ClientFlag is still false, but they still release the mutex.
					return false;
				}
				// This flag is set only after a successful attach, so detach is attempted only for
				// an account that really exists.
				ClientFlag = true;

				//実行
				RetCode = RemoteObject.WebDAVRequestCacheClear(Account);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					// LastError is taken from the remote side before detach, while the account is
					// still valid for the query.
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				// Any exception from attach or from the remote call ends here. Detach still runs
				// if the attach had succeeded.
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					// A detach failure turns an otherwise successful operation into a failure, and
					// its message replaces any earlier LastError.
					RetCode = false;
				}
				finally
				{
					// NetworkBlock can only be non-null here when the wait succeeded, because the
					// timeout path returned before the try. The finally runs on the thread that
					// took the mutex, and ReleaseMutex requires that.
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;
		}

		//DAV独自プロパティの設定
		public bool PropPatch(string TargetFile, string[] PropertyNames, string[] PropertyValues)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();

				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
				RetCode = RemoteObject.PropPatch(Account, TargetFile, PropertyNames, PropertyValues);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;
		}

		//DAV独自プロパティの取得
		public bool PropFind(string TargetFile, string PropertyName, out string PropertyValue)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			PropertyValue = "";

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();

				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
				RetCode = RemoteObject.PropFind(Account, TargetFile, PropertyName, out PropertyValue);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;
		}

        //DAV独自プロパティの複数取得
        public bool PropsFind(string TargetFile, string VersionLabel, string[] PropertyNames, out string[] PropertyValues)
        {
			//二重起動防止
			Mutex NetworkBlock = null;

            // The output array is sized to the requested names before the lock. This holds even on
            // a lock timeout, so the caller gets an array of nulls there, while an exception after
            // the lock gives null.
            PropertyValues = new string[PropertyNames.Length];

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();

				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
                RetCode = RemoteObject.PropsFind(Account, TargetFile, VersionLabel, PropertyNames, out PropertyValues);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				// After an exception the caller gets null instead of a partly filled array.
				PropertyValues = null;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

        }

        //DAV独自プロパティリストの取得
        public ArrayList PropFindList(string TargetFile, string VersionLabel, string[] PropertyNames)
        {
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return null;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
            ArrayList RecvValue = null;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();

				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return null;
				}
				ClientFlag = true;

				//実行
				RecvValue = RemoteObject.PropFindList(Account, TargetFile, VersionLabel, PropertyNames);
				// Only null is treated as a failure. An empty list counts as a success and is
				// returned as it is.
				if (RecvValue == null)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RecvValue;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RecvValue = null;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RecvValue = null;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

            return RecvValue;

        }

        //バージョニングリスト取得
        public bool VersioningPropFindList(string VersionLabel, ref MSSSWebDavFileListSet VersionPropList)
        {
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();

				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
				RetCode = RemoteObject.VersioningPropFindList(Account, VersionLabel, ref VersionPropList);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

        }

        //バージョニング情報の取得
        public bool VersioningPropFind(string TargetFile, string VersionLabel, out bool Collection, out string OriginalStamp, out string OriginalSize, out string OriginalHash, out string DavFilePath, out string ActivityName, out string ArchiveSize, out MSSSWebDavClass.VersionUpdateType UpdateType, out string FileAttributes, out string ArchiveMode)
        {
			//二重起動防止
			Mutex NetworkBlock = null;

			// Every out parameter gets an empty default first, because C# requires each one to be
			// assigned on every return, including the lock timeout. The remote call replaces these
			// values only after the lock is held.
			Collection = false;
			OriginalStamp = "";
			OriginalSize = "";
			OriginalHash = "";
			DavFilePath = "";
			ActivityName = "";
			ArchiveSize = "";
			UpdateType = default(MSSSWebDavClass.VersionUpdateType);
			FileAttributes = "";
			ArchiveMode = "";

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();

				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
                RetCode = RemoteObject.VersioningPropFind(Account, TargetFile, VersionLabel, out Collection, out OriginalStamp, out OriginalSize, out OriginalHash, out DavFilePath, out ActivityName, out ArchiveSize, out UpdateType, out FileAttributes, out ArchiveMode);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

        }

        //存在チェック
        public bool IsExist(string TargetFile, out bool ExistFlag)
        {
			//二重起動防止
			Mutex NetworkBlock = null;

			ExistFlag = false;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();

				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
				RetCode = RemoteObject.IsExist(Account, TargetFile, out ExistFlag);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;
		}

		//ファイルリストの取得
		public MSSSWebDavFileListSet FileList(string TargetCollection, string VersionName, bool RecursiveSearch, bool DetailInfo, MSSSBackGroundProgressEvent ProgressHandler)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return null;
			}

			// The handler is stored before attach, so NotifyEvent callbacks raised during this
			// request reach it. It is not cleared afterwards.
			ProgressEvent = ProgressHandler;

			string ComputerName = "";
			string Account = "";
			MSSSWebDavFileListSet RecvDataList = null;
			bool ClientFlag = false;
			bool ProgressFlag = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return null;
				}
				ClientFlag = true;

				// The remote side is told to send progress notifications only when a handler
				// exists.
				if (ProgressHandler != null)
				{
					ProgressFlag = true;
				}

				//リモートオブジェクト実行
				RecvDataList = RemoteObject.FileList(Account, TargetCollection, VersionName, RecursiveSearch, DetailInfo, ProgressFlag);
				if (RecvDataList == null)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RecvDataList;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RecvDataList = null;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RecvDataList = null;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RecvDataList;
		}

		//レポートリビジョンリストの取得
		public MSSSWebDavFileListSet ReportList(string MinVersion, string MaxVersion, bool NewOnlyFlag, bool ChangePaths)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return null;
			}

			string ComputerName = "";
			string Account = "";
			MSSSWebDavFileListSet RecvDataList = null;
			bool ClientFlag = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();

				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return null;
				}
				ClientFlag = true;

				//リモートオブジェクト実行
				RecvDataList = RemoteObject.ReportList(Account, MinVersion, MaxVersion, NewOnlyFlag, ChangePaths);
				if (RecvDataList == null)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RecvDataList;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RecvDataList = null;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RecvDataList = null;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RecvDataList;

		}

		//圧縮ファイルリストの作成
		public bool DavTransfer(MSSSWebDavTransferSettingClass TransferInfo, MSSSBackGroundProgressEvent ProgressHandler)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			ProgressEvent = ProgressHandler;

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool ProgressFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				if (ProgressHandler != null)
				{
					ProgressFlag = true;
				}

				//リモートオブジェクト実行
				RetCode = RemoteObject.DavTransfer(Account, TransferInfo, ProgressFlag);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

		}

		//リネーム情報取得
		public ArrayList OriginalNameToPhysicalList(string TargetFile)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return null;
			}

			string ComputerName = "";
			string Account = "";
			ArrayList RecvValue = null;
			bool ClientFlag = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return null;
				}
				ClientFlag = true;

				//リモートオブジェクト実行
				RecvValue = RemoteObject.OriginalNameToPhysicalList(Account, TargetFile);
				if (RecvValue == null)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RecvValue;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RecvValue = null;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RecvValue = null;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RecvValue;

		}

		//コレクションの作成
		public bool MakeCollection(string CollectionName)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
				RetCode = RemoteObject.MakeCollection(Account, CollectionName);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

		}

		//ファイルのコピー
		public bool CopyFile(string SourceFile, string DestFile)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
				RetCode = RemoteObject.CopyFile(Account, SourceFile, DestFile);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

		}

		//ファイルの削除
		public bool DeleteFile(string TargetFile)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
				RetCode = RemoteObject.DeleteFile(Account, TargetFile);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

		}

		//ファイルのムーブ
		public bool MoveFile(string SourceFile, string DestFile, bool PureFlag)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
				if (!PureFlag)			//通常ムーブ
				{
					// PureFlag only chooses which remote call runs. Both calls get the same
					// arguments and the same error handling.
					RetCode = RemoteObject.MoveFile(Account, SourceFile, DestFile);
				}
				else					//純ムーブ
				{
					RetCode = RemoteObject.MoveFilePure(Account, SourceFile, DestFile);
				}

				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

		}

		//トランザクションのコミット
		public bool TransactionCommit(string TargetCollection)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
				RetCode = RemoteObject.TransactionCommit(Account, TargetCollection);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

		}

		//アクティビティの作成
		public bool MakeActivity(string TargetFile, string ActivityName, string LogMessage, out string ActivityPath, out string WorkspacePath)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			ActivityPath = "";
			WorkspacePath = "";

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
				RetCode = RemoteObject.MakeActivity(Account, TargetFile, ActivityName, LogMessage, out ActivityPath, out WorkspacePath);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

		}

		//アクティビティのマージ
		public bool MergeActivity(string TargetFile, string ActivityPath, DateTime StartDateTime, DateTime EndDateTime, bool CompleteFlag)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			string DateAndTime1 = "";
			string DateAndTime2 = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				// DateTime.MinValue means the caller gave no bound, and it is sent as an empty
				// string. Other values are formatted with the current culture's default ToString.
				if (StartDateTime != DateTime.MinValue)
				{
					DateAndTime1 = StartDateTime.ToString();
				}
				if (EndDateTime != DateTime.MinValue)
				{
					DateAndTime2 = EndDateTime.ToString();
				}
				RetCode = RemoteObject.MergeActivity(Account, TargetFile, ActivityPath, DateAndTime1, DateAndTime2, CompleteFlag);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

		}

		//アクティビティの削除
		public bool DeleteActivity(string ActivityName, string ActivityPath)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
				RetCode = RemoteObject.DeleteActivity(Account, ActivityName, ActivityPath);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

		}

		//アクティビティ情報の取得
		public bool GetActivityInfo(out string ActivityName, out string ActivityPath, out string WorkspacePath, out string OldVersionName, out string OldActivityName, out int OptimizeCount)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			ActivityName = "";
			ActivityPath = "";
			WorkspacePath = "";
			OldVersionName = "";
			OldActivityName = "";
			OptimizeCount = 0;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
                RetCode = RemoteObject.GetActivityInfo(Account, out ActivityName, out ActivityPath, out WorkspacePath, out OldVersionName, out OldActivityName, out OptimizeCount);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

		}

		//WebDAVファイルのアップロード
		public bool UploadFile(string LocalFileName, string UploadFileName, string OriginalFileName, MSSSVersioningInfoDataClass VersionInfo, bool DataBaseFlag, bool BackupFlag)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			// The local path is stored for UploadFileEvent, which reads and then deletes this file
			// when the remote side asks for the data.
			WebDavLocalFileName = LocalFileName;

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//ファイルのアップロード
				if (VersionInfo == null)				//バージョニング付きではない
				{
					// Without VersionInfo, the remote upload gets an empty stamp, hash and archive
					// mode, and 0 for size and attributes. BackupFlag is only read when
					// VersionInfo is given.
					RetCode = RemoteObject.UploadFile(Account, LocalFileName, UploadFileName, OriginalFileName, "", 0, "", 0, DataBaseFlag, "");
				}
				else									//バージョニング付
				{
					if (BackupFlag == false)				//通常アップロード
					{
						RetCode = RemoteObject.UploadFile(Account, LocalFileName, UploadFileName, OriginalFileName, VersionInfo.OriginalFileStamp, VersionInfo.OriginalFileSize, VersionInfo.OriginalFileHash, VersionInfo.FileAttributes, DataBaseFlag, VersionInfo.ArchiveMode);
					}
					else									//バックアップ用アップロード
					{
						RetCode = RemoteObject.UploadBackupFile(Account, LocalFileName, UploadFileName, OriginalFileName, VersionInfo.OriginalFileStamp, VersionInfo.OriginalFileSize, VersionInfo.OriginalFileHash, VersionInfo.FileAttributes, DataBaseFlag, VersionInfo.ArchiveMode);
					}
				}
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}

				//リモートオブジェクトの終了通知待ち
				if (EndCallBackEvent.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
				{
					// A true result from the remote call only starts the transfer. The real result
					// comes from UploadFileEvent, which reads and deletes the local file and then
					// sets EndCallBackEvent. If no signal arrives within the same timeout that the
					// lock uses, the method fails. Detach and the mutex release still run in the
					// finally blocks.
					LastError = "終了通知の待機がタイムアウトしました。";
					return false;
				}
				//コールバック内でのエラー確認
				if (CallBackErrorFlag == true)
				{
					// In this case LastError already holds the message that UploadFileEvent set.
					RetCode = false;
				}
				else
				{
					RetCode = true;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;
		}

		//WebDAVテキストデータのアップロード
		public bool UploadTextData(string UploadFile, Encoding TextEncode, string TextData)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
				RetCode = RemoteObject.UploadTextData(Account, UploadFile, TextEncode, TextData);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;
		}

		//WebDAVバージョニングファイルのアップロード
		public bool UploadVersioningFile(string VersioningFileName, string UploadFileName, MSSSVersioningInfoDataClass VersionInfo)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				// VersionInfo is read here without a null check. A null VersionInfo throws inside
				// the try, so the method returns false with that exception's message and still
				// detaches.
				ClientFlag = true;

				//実行
				RetCode = RemoteObject.UploadVersioningFile(Account, VersioningFileName, UploadFileName, VersionInfo.DavFilePath, VersionInfo.OriginalFileStamp, VersionInfo.OriginalFileSize, VersionInfo.OriginalFileHash, VersionInfo.ArchiveSize, VersionInfo.UpdateType, VersionInfo.FileAttributes, VersionInfo.ArchiveMode);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;
		}

		//WebDAVファイルのダウンロード
		public bool DownloadFile(string LocalFileName, string DownloadFileName)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			// The local path is stored, though DownloadFileEvent writes to the file name the
			// remote side passes in.
			WebDavLocalFileName = LocalFileName;

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//ファイルのダウンロード
				RetCode = RemoteObject.DownloadFile(Account, LocalFileName, DownloadFileName);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}

				//リモートオブジェクトの終了通知待ち
				if (EndCallBackEvent.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
				{
					// As in UploadFile, the remote call only starts the download.
					// DownloadFileEvent writes the data to the file name the remote side passes
					// and then sets the event. This wait uses the same timeout formula as the
					// lock.
					LastError = "終了通知の待機がタイムアウトしました。";
					return false;
				}
				//コールバック内でのエラー確認
				if (CallBackErrorFlag == true)
				{
					// In this case LastError already holds the message that DownloadFileEvent set,
					// including the file name.
					RetCode = false;
				}
				else
				{
					RetCode = true;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

		}

		//WebDAVテキストファイルのダウンロード
		public bool DownloadTextData(string DownloadFile, Encoding TextEncode, ref string TextData)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			// The caller's text is cleared before the lock, so a timeout or failure never leaves
			// old content in it.
			TextData = "";

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//実行
				RetCode = RemoteObject.DownloadTextData(Account, DownloadFile, TextEncode, ref TextData);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				// An exception from attach or from the remote call also leaves TextData empty.
				TextData = "";
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;
		}

		//CGI呼び出し
		public bool AdministrationCgiCall(MSSSWebDavClass.CgiScriptType CgiType, string TargetRepository, string StartRevision, string EndRevision, string Option, MSSSBackGroundProgressEvent ProgressHandler, out string RecvMessage)
		{
			// Wraps the four fixed arguments into the parameter table the overload below sends to
			// the remote side. The key names "TargetRepository", "StartRevision", "EndRevision"
			// and "Option" are read back by name, so they must stay exactly as written. The table
			// is built before the mutex is taken, so a failure here never holds the lock.
			Hashtable ParamData = null;
			bool RetCode = false;

			RecvMessage = "";

			//パラメータハッシュテーブル作成
			try
			{
				//パラメータハッシュテーブル作成
				ParamData = new Hashtable(4);

				ParamData.Add("TargetRepository", TargetRepository);
				ParamData.Add("StartRevision", StartRevision);
				ParamData.Add("EndRevision", EndRevision);
				ParamData.Add("Option", Option);

				//メインルーチンのコール
				RetCode = AdministrationCgiCall(CgiType, ParamData, ProgressHandler, out RecvMessage);
			}
			finally
			{
				//後処理
				ParamData = null;
			}

			// This overload has no catch. An exception that escapes the inner overload reaches the
			// caller, and ParamData is dropped either way.
			return RetCode;
		}

		//CGI呼び出し
		public bool AdministrationCgiCall(MSSSWebDavClass.CgiScriptType CgiType, Hashtable ParamData, MSSSBackGroundProgressEvent ProgressHandler, out string RecvMessage)
		{
			//二重起動防止
			Mutex NetworkBlock = null;

			// This local instance hides the RemoteObject field for the rest of this method.
			// Attach, the CGI call and detach all go through this new instance, not through the
			// one the class constructor made.
			MSSSWebDavRemoteQueueClass RemoteObject = new MSSSWebDavRemoteQueueClass();

			RecvMessage = "";

			//名前付きで作成する
			NetworkBlock = new Mutex(false, MethodBlockName);

			//ロック取得
			if (NetworkBlock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
			{
				NetworkBlock = null;
				LastError = "排他制御がタイムアウトしました。";
				return false;
			}

			// These fields are set after the lock and before attach, because callbacks for this
			// request read them while the remote call runs. CallBackErrorFlag must be cleared here
			// because CgiCallEvent never clears it. RecvMessageBuffer is emptied so text from an
			// earlier call is not returned.
			CgiCallType = CgiType;
			ProgressEvent = ProgressHandler;
			CallBackErrorFlag = false;
			RecvMessageBuffer = "";

			string ComputerName = "";
			string Account = "";
			bool ClientFlag = false;
			bool RetCode = false;

			// 最終的な実行コード
			try
			{
				string StartRev = "";
				string EndRev = "";

				//進捗計算用初期化
				ProgressCounter = 0;
				// Either revision key may be missing from a caller-built table. A missing key
				// leaves that bound empty, which turns the numeric progress range off.
				if (ParamData.ContainsKey("StartRevision") == true)
				{
					// A null ParamData, or a present key whose value is null, throws here inside
					// the try. The call then returns false with that exception's message, and
					// there is no detach because attach has not run yet.
					StartRev = ParamData["StartRevision"].ToString();
				}
				if (ParamData.ContainsKey("EndRevision") == true)
				{
					EndRev = ParamData["EndRevision"].ToString();
				}
				// Both bounds must be non-empty for them to be parsed. Parsing is base 10, so a
				// value like "12a" throws a FormatException. That exception is caught below, and
				// the method returns false with the exception text in LastError.
				if (StartRev.Length > 0 && EndRev.Length > 0)
				{
					StartRevNum = Convert.ToInt64(StartRev, 10);
					EndRevNum = Convert.ToInt64(EndRev, 10);

					// With both bounds present the total is 100, until a snapshot callback
					// replaces it with 1000.
					EndProgress = 100;
				}
				else
				{
					// With no revision range, EndProgress is 0. CgiCallEvent later replaces it
					// with 1000 only for SubVerExportRevision calls.
					EndProgress = 0;
				}

				//クライアントコンピューター名取得
				ComputerName = System.Environment.MachineName.ToUpper();
				
				//WebDAVサーバーにアタッチ
				Account = RemoteObject.AttachClient(ComputerName, this, WebDavInfo);
				if (Account.Length == 0)
				{
					LastError = "WebDAVサービスへのアタッチができませんでした。";
					return false;
				}
				ClientFlag = true;

				//CGI起動
				RetCode = RemoteObject.AdministrationCgiCall(Account, CgiType, ParamData);
				if (RetCode == false)
				{
					//エラー発生
					LastError = RemoteObject.GetLastErrorMessage(Account);
					return RetCode;
				}

				//リモートオブジェクトの終了通知待ち
				if (EndCallBackEvent.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
				{
					LastError = "終了通知の待機がタイムアウトしました。";
					return false;
				}

				//コールバック内でのエラー確認
				if (CallBackErrorFlag == true)
				{
					RetCode = false;
				}
				else
				{
					//呼び出し結果を返す
					RecvMessage = RecvMessageBuffer;
					// RecvMessageBuffer grows only when no ProgressHandler was given. With a
					// handler, the caller gets an empty RecvMessage even on success, because the
					// text went to the handler instead. After a callback error RecvMessage also
					// stays empty.
					RetCode = true;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				RetCode = false;
			}
			finally
			{
				//後処理
				try
				{
					if (ClientFlag == true)
					{
						//WebDAVサーバーからデアタッチ
						RemoteObject.DetachClient(Account);
					}
				}
				catch (Exception ex)
				{
					LastError = ex.Message;
					RetCode = false;
				}
				finally
				{
					if (NetworkBlock != null)
					{
						//ブロック解除
						NetworkBlock.ReleaseMutex();
						NetworkBlock = null;
					}
				}
			}

			return RetCode;

		}

		//通知イベント（クライアント側処理関数）
		public object NotifyEvent(string EventMessage, int Count, int TotalCount)
		{
			// The handler runs on the thread that delivered the remote call, before
			// EndCallBackEvent is set. A waiting request therefore resumes only after the handler
			// has returned or failed. The error flag is not cleared here, so an earlier error
			// stays set until a transfer callback or AdministrationCgiCall clears it.
			try
			{
				//進捗処理コールバック
				if (ProgressEvent != null)
				{
					// Progress notifications are forwarded as Notify messages, with QueueClient as
					// the sender.
					MSSSBaseMessageQueueDataClass.MessageType Mode = MSSSBaseMessageQueueDataClass.MessageType.Notify;

					// This class never assigns QueueClient. The sender passed to the handler is
					// whatever the owner stored in that public field, and it may be null.
					ProgressEvent(this.QueueClient, Mode, Count, TotalCount, EventMessage);
				}
			}
			catch (Exception ex)
			{
				// A failing handler is recorded as a callback error, not thrown back across the
				// remoting boundary.
				LastError = ex.Message + " : NotifyEvent";
				CallBackErrorFlag = true;
			}

			//リモートオブジェクト側へイベント通知
			EndCallBackEvent.Set();

            return this;
		}

		//アップロードファイルイベント（クライアント側処理関数）
		public object UploadFileEvent(out byte[] DataBuffer)
		{
			FileStream fsLocal = null;
			DataBuffer = null;

			// The flag is cleared at the start of each transfer callback, so an error from an
			// earlier transfer does not fail this one.
			CallBackErrorFlag = false;

			try
			{
				try
				{
					//アップロードファイルを開く
					fsLocal = new FileStream(WebDavLocalFileName, FileMode.Open);
					// The whole file is read into one array. Its length must fit in an Int32, so a
					// file of 2 GiB or more throws here, and that becomes a callback error.
					DataBuffer = new byte[fsLocal.Length];

					//データを全て取り出す
					fsLocal.Read(DataBuffer, 0, Convert.ToInt32(fsLocal.Length));
				}
				catch (Exception ex)
				{
					throw ex;
				}
				finally
				{
					// This finally deletes the local file on every path, including a failed open
					// or a failed read. After any UploadFileEvent, the file named by
					// WebDavLocalFileName no longer exists.
					if (fsLocal != null)
					{
						//ファイルを閉じる
						fsLocal.Close();
						fsLocal = null;
					}
					//一時ファイルを削除する
					File.Delete(WebDavLocalFileName);
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message + " : " + WebDavLocalFileName;
				CallBackErrorFlag = true;
			}
			
			//エラー時はバッファもクリア
			if (CallBackErrorFlag == true)
			{
				// A failing delete also sets the flag, so even a buffer that was read completely
				// is dropped, and the remote side gets null.
				DataBuffer = null;
			}

			//リモートオブジェクト側へイベント通知
			EndCallBackEvent.Set();

            return this;
		}

		//ダウンロードファイルイベント（クライアント側処理関数）
		public object DownloadFileEvent(ref byte[] DataBuffer, string DownloadFileName)
		{
			FileStream fsLocal = null;

			CallBackErrorFlag = false;

			try
			{
				// FileMode.Create replaces any existing file of that name. A null DataBuffer
				// throws on Length, and the outer catch records that as a callback error.
				try
				{
					//ダウンロードファイルを作成する
					fsLocal = new FileStream(DownloadFileName, FileMode.Create);

					//データを書き込む
					fsLocal.Write(DataBuffer, 0, DataBuffer.Length);
				}
				catch (Exception ex)
				{
					// Rethrowing sends the error to the outer catch, which adds the file name to
					// LastError and sets the callback error flag.
					throw ex;
				}
				finally
				{
					// Besides closing the stream, this finally clears the caller's buffer
					// reference on every path.
					if (fsLocal != null)
					{
						//ファイルを閉じる
						fsLocal.Close();
						fsLocal = null;
					}
					//バッファをクリア
					DataBuffer = null;
				}
			}
			catch (Exception ex)
			{
				LastError = ex.Message + " : " + DownloadFileName;
				CallBackErrorFlag = true;
			}

			//リモートオブジェクト側へイベント通知
			EndCallBackEvent.Set();

            return this;
		}

		//CGI呼び出しイベント（クライアント側処理関数）
		public object CgiCallEvent(string RecvMessage, bool EndFlag, out bool AbortFlag)
		{
			//リターンコード初期化
			AbortFlag = false;

			// Without a handler, messages are only appended to RecvMessageBuffer in arrival order,
			// and no progress is computed.
			try
			{
				//進捗処理コールバック
				if (ProgressEvent != null)
				{
					MSSSBaseMessageQueueDataClass.MessageType Mode = MSSSBaseMessageQueueDataClass.MessageType.CgiCall;
					string Message = "";

					//進捗状態の計算
					if (CgiCallType == MSSSWebDavClass.CgiScriptType.SubVerExportRevision)	//スナップショットの場合
					{
						string SearchString;
						int SearchPos;
						int EndSearchPos;
						string ValString;
						long CountNum;

						Mode = MSSSBaseMessageQueueDataClass.MessageType.CgiCall;
						// Snapshot progress always uses 1000 as the total, whatever EndProgress
						// was set to from the revision range.
						EndProgress = 1000;

						// On the final message the counter is forced to the full 1000, even if no
						// marker was seen.
						if (EndFlag == true)
						{
							//処理終了時
							ProgressCounter = EndProgress;
						}
						else
						{
							//コメントから進捗状態カウンタを取得
							SearchString = "<!--Process:";
							// The last "<!--Process:" marker in the message wins, so a chunk that
							// holds several markers reports the newest count. Text between the
							// marker and ":-->" that is not a base-10 number throws. That
							// exception is caught below, and it sets CallBackErrorFlag.
							SearchPos = RecvMessage.LastIndexOf(SearchString);
							// When the message has no marker, or has no ":-->" after the marker,
							// the handler is still called. In that case the message is empty and
							// ProgressCounter keeps its previous value.
							if (SearchPos >= 0)
							{
								// The search for the closing ":-->" starts just past the marker
								// text. Trim allows spaces around the number.
								SearchPos = SearchPos + SearchString.Length ;
								SearchString = ":-->";
								EndSearchPos = RecvMessage.IndexOf(SearchString, SearchPos);
								if (EndSearchPos >= 0)
								{
									ValString = RecvMessage.Substring(SearchPos, EndSearchPos - SearchPos).Trim();
									// CountNum is multiplied by 100 and divided by EndProgress
									// (1000) in integer arithmetic. For example, "<!--Process:
									// 2500 :-->" gives 2500 * 100 / 1000 = 250 out of 1000, and a
									// count of 9 gives 0. Any count above 10000 gives more than
									// 1000, which the cap below brings back to 1000.
									CountNum = Convert.ToInt64(ValString, 10);

									//進捗値を100%の位置にする
									ProgressCounter = Convert.ToInt32(Decimal.Truncate(Convert.ToDecimal((CountNum * 100) / EndProgress)));
									Message = string.Format("処理カウンタ - {0}", CountNum);

									//万一、リビジョン以降の数値だった場合、1000で抑える
									if (ProgressCounter > 1000)
									{
										ProgressCounter = 1000;
									}
								}
							}
						}
					}
					else		//何もしない場合
					{
						// For every other script type, the raw message is passed through unchanged
						// with the NullEvent mode. ProgressCounter and EndProgress keep whatever
						// values the call set up.
						Mode = MSSSBaseMessageQueueDataClass.MessageType.NullEvent;
						Message = RecvMessage;
					}

					// EndProgress is the total passed to the handler. It is 1000 for snapshots.
					// For other script types it keeps the value AdministrationCgiCall set, which
					// is 100 with a revision range and 0 without one, so a handler must accept a
					// total of 0.
					ProgressEvent(this.QueueClient, Mode, ProgressCounter, EndProgress, Message);
				}
				else
				{
					//イベントが定義されていない場合は、処理結果をバッファに取っておく
					RecvMessageBuffer = RecvMessageBuffer + RecvMessage;
				}
			}
			catch (Exception ex)
			{
				// A marker number that does not parse, or a handler that throws, ends up here. The
				// flag makes the waiting AdministrationCgiCall return false, and LastError is
				// tagged with this method's name.
				LastError = ex.Message + " : CgiCallEvent";
				CallBackErrorFlag = true;
			}

			//リモートオブジェクト側へイベント通知
			EndCallBackEvent.Set();

            return this;
		}

	}
}
