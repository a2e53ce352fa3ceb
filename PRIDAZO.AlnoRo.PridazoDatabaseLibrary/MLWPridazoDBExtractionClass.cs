/*
 * Builds a list of database management entries and syncs it with a data center over WebDAV.
 * Entries come from a database connection and from files under the install path, and go into a
 * NaviDB dataset. The constructor sets up two queue clients from ParamInfo. QueueDavClient carries
 * uploads, existence checks, collection creation, property reads and the background queue thread.
 * QueueClient is used here only for the disk usage CGI calls. PridazoDBInfoUpload,
 * PridazoDBInfoDownload and GetPridazoDBFileInfo each start QueueDavClient's queue thread with
 * QueueBackGroundError and QueueBackGroundProgress as callbacks. They end it in a finally,
 * aborting first on failure, and then read the shared QueueError flag. Failures come back as false
 * or null, with the message kept in LastError for GetLastErrorMessage.
 */
using System;
using System.IO;
using System.Collections;
using Microsoft.Win32;

using PRIDAZO.AlnoRo.Library;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;

namespace PRIDAZO.AlnoRo.PridazoDatabaseLibrary
{
	#region MLWPridazoDBExtractionClassクラス

	#region 処理概要
	/// <summary>
	/// MJSデータベース抽出ライブラリクラス定義
	/// </summary>
	#endregion
    public class MLWPridazoDBExtractionClass
    {
		#region private 定数定義

		#endregion

        #region private 変数定義
		/// <summary>
		/// 直近のエラーメッセージ
		/// </summary>
		private string LastError = "";
		/// <summary>
		/// バックアップ時の設定情報
		/// </summary>
		private MLWBackupInfoParamClass ParamInfo = null;
		/// <summary>
		/// バックアップ時のデータセンター接続情報
		/// </summary>
		private MSSSWebDavQueueClientClass QueueDavClient = null;
		/// <summary>
		/// データベース管理情報用データセンター接続情報
		/// </summary>
		private MSSSWebDavQueueClientClass QueueClient = null;
		/// <summary>
		/// MINEJE5環境設定情報
		/// </summary>
		private MLWPridazoEnvironmentClass PridazoEnvironment;
		/// <summary>
		/// データベース管理情報の列挙対象プロパティ定義
		/// </summary>
		private string[] PridazoDBInfoPropNames = {"SysCD","OptCD","DTCD","DBCD","DTCtlCD1","DTCtlCD2","DTCtlCD3","DTCtlCD4",
												  "SProj","EProj","FreeFlg1","FreeFlg2","FreeFlg5","FreeTxt1","FreeItm1"
												  ,"SystemGroup","BaseYear","FiscalPeriod","DataDivision","FormalName"
												  ,"SimpleName","BackupFlg","FileName","SpecialFolder","SpecialFile"};

		#endregion

		#region private プロパティ(イベント)定義
		/// <summary>
		/// エラーイベントハンドラ
		/// </summary>
		private event MSSSBackGroundErrorEvent ErrorEvent = null;
		/// <summary>
		/// 進捗イベントハンドラ
		/// </summary>
		private event MSSSBackGroundProgressEvent ProgressEvent = null;
		#endregion

        #region 処理概要
        /// <summary>
        /// 環境情報設定関数
        /// </summary>
		/// <param name="ParamInfoObject">アプリケーション設定情報</param>
		/// <param name="EnvironmentInfo">MINEJE5環境設定情報</param>
		/// <param name="ErrorHandler">エラーイベントハンドラ</param>
		/// <param name="ProgressHandler">進捗イベントハンドラ</param>
        /// <returns>なし</returns>
        #endregion
		public MLWPridazoDBExtractionClass(MLWBackupInfoParamClass ParamInfoObject,
									   MLWPridazoEnvironmentClass EnvironmentInfo,
									   MSSSBackGroundErrorEvent ErrorHandler,
									   MSSSBackGroundProgressEvent ProgressHandler)
		{
			// Every later step reads ParamInfo: work folder, collection, capacity limit and
			// connection settings. The next lines dereference it, so a null argument throws here.
			ParamInfo = ParamInfoObject;

			//MSSSバックアップ時の通信所値の設定
			QueueDavClient = new MSSSWebDavQueueClientClass();
			// This client gets empty strings for the versioning and CGI URLs and the MINEJE5 type.
			// All per-row WebDAV work and the background queue in this class go through it.
			QueueDavClient.SetEnvironmentEx(ParamInfo.szInstallPath,
											ParamInfo.szWorkFolder,
											ParamInfo.iSplitSize,
											ParamInfo.szConnectUrl,
											"",
											"",
											ParamInfo.szUserID,
											ParamInfo.szPassword,
											ParamInfo.iTimeOut,
											ParamInfo.szProxyAddress,
											ParamInfo.iProxyPort,
											ParamInfo.szProxyUserName,
											ParamInfo.szProxyPassword,
											ParamInfo.iRetry,
											ParamInfo.iInterval,
											ParamInfo.bGlobalProxyUse,
											MSSSWebDavClass.WebDAVType.MINEJE5);

			//MSSSデータベース管理情報用の通信所値の設定
			QueueClient = new MSSSWebDavQueueClientClass();
			// The second client gets the versioning and CGI URLs and the PridazoDBSystem type. In
			// this class its only uses are the two disk usage queries in PridazoDBInfoUpload.
			QueueClient.SetEnvironmentEx(ParamInfo.szInstallPath,
										 ParamInfo.szWorkFolder,
										 ParamInfo.iSplitSize,
										 ParamInfo.szConnectUrl,
										 ParamInfo.szConnectVersioningUrl,
										 ParamInfo.szConnectCgiUrl,
										 ParamInfo.szUserID,
										 ParamInfo.szPassword,
										 ParamInfo.iTimeOut,
										 ParamInfo.szProxyAddress,
										 ParamInfo.iProxyPort,
										 ParamInfo.szProxyUserName,
										 ParamInfo.szProxyPassword,
										 ParamInfo.iRetry,
										 ParamInfo.iInterval,
										 ParamInfo.bGlobalProxyUse,
										 MSSSWebDavClass.WebDAVType.PridazoDBSystem);

			//MINEJE5環境設定情報のコピー
			PridazoEnvironment = EnvironmentInfo;

			//イベントハンドラの保持
			ErrorEvent = ErrorHandler;
			// The handlers are kept as given. Null is allowed, because every place that raises
			// them checks for null first.
			ProgressEvent = ProgressHandler;
		}
        #region 処理概要
        /// <summary>
        /// 解放処理
        /// </summary>
        #endregion
        ~MLWPridazoDBExtractionClass()
        {
			// The finalizer only drops the two client references. It does not disconnect or stop a
			// queue thread; those are ended by the methods that start them.
			if(QueueClient != null){QueueClient = null;}
			if(QueueDavClient != null){QueueDavClient = null;}
        }
        
        #region 処理概要
        /// <summary>
        /// プロパティアクセサ
        /// </summary>
		/// <returns>最終エラーメッセージ</returns>
        #endregion
        public string GetLastErrorMessage()
        {
			// The message is overwritten by each failure and never cleared on success, so after a
			// successful call it can still hold text from an earlier failure.
			return(LastError);
        }

        #region 処理概要
        /// <summary>
        /// エラーイベントハンドラ
        /// </summary>
		/// <param name="Sender">イベント発生オブジェクト</param>
		/// <param name="Error">エラーコード</param>
		/// <param name="EventType">イベント種別</param>
		/// <param name="ErrorInfo">エラー情報</param>
        /// <returns>なし</returns>
        #endregion
		void BackGroundError(Object Sender, string Error, MSSSBaseMessageQueueDataClass.MessageType EventType,string ErrorInfo)
		{
			// The event is re-raised with this object as the sender, so the caller never sees the
			// original sender.
			if(ErrorEvent != null)
			{
				ErrorEvent(this, Error, EventType, ErrorInfo);
			}

			return;
		}

        #region 処理概要
        /// <summary>
        /// 進捗イベントハンドラ
        /// </summary>
		/// <param name="Sender">イベント発生オブジェクト</param>
		/// <param name="EventType">イベント種別</param>
		/// <param name="NowCount">現在値</param>
		/// <param name="MaxNum">最大値</param>
		/// <param name="EventInfo">イベント情報</param>
        /// <returns>なし</returns>
        #endregion
		void BackGroundProgress(Object Sender, MSSSBaseMessageQueueDataClass.MessageType EventType, int NowCount, int MaxNum,string EventInfo)
		{
			// Only the upper bound is clamped. For example, NowCount 120 with MaxNum 110 is
			// reported as 110, while negative values pass through unchanged.
			if(NowCount > MaxNum)
			{
				NowCount = MaxNum;
			}
			if(ProgressEvent != null)
			{
				ProgressEvent(this, EventType, NowCount, MaxNum, EventInfo);
			}

			return;
		}

		#region 処理概要
		// 履歴の時に使用するイベント 
		// 進捗カウント
		private long QueueProcessMax = 0;
		/// <summary>
		/// QueueProcessMax and QueueProcessNow are shared between the upload and download loops and
		/// the queue progress callback. Each of those methods resets them before its loop.
		/// </summary>
		private long QueueProcessNow = 0;
		// バックグラウンドエラー発生フラグ
		private bool QueueError = false;
		#endregion

        #region 処理概要
        /// <summary>
        /// バックグラウンドエラー発生時呼出関数
        /// </summary>
		/// <param name="Sender">イベントオブジェクト</param>
		/// <param name="Error">呼出元識別子</param>
		/// <param name="EventType">イベント種別</param>
		/// <param name="ErrorInfo">エラー情報</param>
		/// <returns>なし</returns>
        #endregion
		void QueueBackGroundError(Object Sender, string Error, MSSSBaseMessageQueueDataClass.MessageType EventType,string ErrorInfo)
		{
			// The cast runs before the Log check, so a sender that is not a queue client throws
			// InvalidCastException even for log messages.
			MSSSWebDavQueueClientClass QueEvtSender = (MSSSWebDavQueueClientClass)Sender;

			// Log messages are dropped here: the queue is not aborted, no handler is raised and
			// QueueError stays as it was.
			if(EventType == MSSSBaseMessageQueueDataClass.MessageType.Log)
			{
				return;
			}

			//キューの実⾏を停⽌
			QueEvtSender.AbortQueueThread();

			//エラーイベント発⽣
			if(ErrorEvent != null)
			{
				ErrorEvent(this, Error, EventType, ErrorInfo);
			}

            // LastError and QueueError are set after the caller's handler runs. The upload and
            // download methods test QueueError only after QueueThreadEnd returns, then turn a
            // success into failure.
            LastError = ErrorInfo;
			QueueError = true;
		}

        #region 処理概要
        /// <summary>
        /// バックグラウンド進捗発生時呼出関数
        /// </summary>
		/// <param name="Sender">イベントオブジェクト</param>
		/// <param name="EventType">イベント種別</param>
		/// <param name="NowCount">現在値</param>
		/// <param name="MaxNum">最大値</param>
		/// <param name="EventInfo">イベント情報</param>
		/// <returns>なし</returns>
        #endregion
		void QueueBackGroundProgress(Object Sender, MSSSBaseMessageQueueDataClass.MessageType EventType, int NowCount, int MaxNum,string EventInfo)
		{
			// Now is a percentage of the rows finished so far, not the progress of a single file.
			int Now = 0;

			//メイン処理進捗全体に対する現在値を算出
			if(EventType == MSSSBaseMessageQueueDataClass.MessageType.DAV_される_PUT
			   || EventType == MSSSBaseMessageQueueDataClass.MessageType.DAV_される_PUT_RETRY)
			{
				// Only a PUT or PUT retry whose NowCount has reached MaxNum counts as one finished
				// object, so partial chunk progress never advances QueueProcessNow.
				if(NowCount >= MaxNum)
				{
					QueueProcessNow++;
				}
			}
			// The percentage is QueueProcessNow / (QueueProcessMax / 100.0). For example, 3 of 12
			// gives 3 / 0.12 = 25. A count of zero gives 0 without dividing.
			Now = (int)((QueueProcessNow == 0) ? 0 : (QueueProcessNow / (QueueProcessMax / 100.0)));

			//メイン処理進捗イベント発生
			if(EventType == MSSSBaseMessageQueueDataClass.MessageType.DAV_される_PUT)
			{
				// Only plain PUT events raise a progress event; retries update the counter
				// silently. The value is scaled to 100 and the label shows the raw count, such as
				// [3/12].
				BackGroundProgress(this, MSSSBaseMessageQueueDataClass.MessageType.DirectEvent, Now, 100,
									 "MJSデータベース管理情報をデータセンターに登録中・・・[" + QueueProcessNow + "/" + QueueProcessMax + "]");
			}

			return;
		}

        #region 処理概要
        /// <summary>
        /// 再起的に配下の全ファイルを取得する,(ローカルフォルダ)
        /// </summary>
        /// <param name="TargetFolder">フォルダパス</param>
		/// <param name="FileList">ファイルパスリスト</param>
        /// <returns>結果(true/false)</returns>
        #endregion
		public bool GetRecursiveFiles(string TargetFolder,ref ArrayList FileList)
		{
			// The method appends the full paths of all files in TargetFolder and every subfolder,
			// depth first. Paths already in FileList are skipped. Each check scans the whole list,
			// so cost grows with the list length.
			DirectoryInfo Directory = null;
			bool Result = false;
			
			try
			{
				// 引数で指定したパスのインスタンスを生成
				Directory = new DirectoryInfo(@TargetFolder);
				
				// ディレクトリ内の全ファイルを格納
				foreach(FileInfo f in Directory.GetFiles())
				{
					// Skipping duplicates lets callers pass the same list through several folders,
					// as the KSM and MOS scans do, without repeating an entry.
					if(!FileList.Contains(f.FullName))
					{
						FileList.Add(f.FullName);
					}
				}

				// ディレクトリ内の全ディレクトリを格納
				foreach(DirectoryInfo d in Directory.GetDirectories())
				{
					// 自分自身を呼び出し
					Result = GetRecursiveFiles(d.FullName,ref FileList);
					// A failing subfolder ends the walk at once. Files already added stay in
					// FileList, and the finally still runs on this early return.
					if(Result == false)
					{
						return(Result);
					}
				}
				// Reaching this line means the folder and all subfolders were listed. An empty
				// folder also gives true.
				Result = true;
			}
			catch(Exception ex)
			{
				// A missing folder makes GetFiles throw DirectoryNotFoundException, which ends up
				// here. The walk then returns false with the exception message in LastError.
				LastError = ex.Message;
				Result = false;
			}
			finally
			{
				Directory = null;
			}

			return(Result);
		}

        #region 処理概要
        /// <summary>
        /// 基準年一覧取得関数
        /// </summary>
        /// <returns>基準年配列</returns>
        #endregion
		public int[] GetBasedYearList()
		{
			// The method connects, queries the base years and disconnects in the finally. It has
			// no catch, so unlike the other methods an exception reaches the caller instead of
			// LastError.
			MLWPridazoDatabaseClass PridazoDBClass = null;
			int[] Result = null;
			bool ConnectFlag = false;

			try
			{
				PridazoDBClass = new MLWPridazoDatabaseClass();
				//MJSデータベーａへ接続
				if(!PridazoDBClass.Connect(
										PridazoEnvironment.DefaultDBName,
										PridazoEnvironment.CommonDBName,
										PridazoEnvironment.CommonDBFile,
										"MJSSESSION","<SESSION_PASSWORD>","MJSDBOWNER","<DBOWNER_PASSWORD>"))
				{
					this.LastError = PridazoDBClass.GetLastErrorMessage();
					Result = null;
					return(Result);
				}
				// ConnectFlag is set only after Connect succeeds, so the finally calls Disconnect
				// only on an open connection.
				ConnectFlag = true;

				// MJSデータベースから基準年一覧情報の取得
				Result = PridazoDBClass.QueryBasedYearList();
				// A null result from the query means failure, and null is returned with the
				// database object's message.
				if(Result == null)
				{
					this.LastError = PridazoDBClass.GetLastErrorMessage();
					return(Result);
				}
			}
			finally
			{
				if(PridazoDBClass != null)
				{
					// This runs on every exit, including the early returns above.
					if(ConnectFlag){PridazoDBClass.Disconnect();}
					PridazoDBClass = null;
				}
			}

			// On success this is the array from QueryBasedYearList as returned, with no sorting or
			// filtering here.
			return(Result);
		}

        #region 処理概要
        /// <summary>
        /// 抽出処理メイン
        /// </summary>
		/// <param name="SystemClass">システム区分</param>
		/// <param name="BaseYear">基準年</param>
        /// <returns>MJSDB情報データセット</returns>
        #endregion
		public MLWPridazoDBInfoDataSet PridazoDBExtraction(MLWPridazoDatabaseClass.SystemClassified SystemClass,int BaseYear)
		{
			// This overload passes BackupFlag as false, so special folders get only their summary
			// rows and no per-file rows.
			return(PridazoDBExtraction(SystemClass,BaseYear,false));
		}

		#region 処理概要
		/// <summary>
		/// 抽出処理メイン
		/// </summary>
		/// <param name="SystemClass">システム区分</param>
		/// <param name="BaseYear">基準年</param>
		/// <param name="BackupFlag">バックアップ指定フラグ(SpecialFile用)</param>
		/// <returns>MJSDB情報データセット</returns>
		#endregion
		public MLWPridazoDBInfoDataSet PridazoDBExtraction(MLWPridazoDatabaseClass.SystemClassified SystemClass,int BaseYear,bool BackupFlag)
		{
			// Progress runs on a 0 to 110 scale. Steps 0 and 10 cover the connection and the
			// common database search, and 10 plus 0 to 100 covers the row loop. Any failure
			// returns null with LastError set, and the connection is closed in the finally.
			MLWPridazoDatabaseClass PridazoDBClass = null;
			MLWPridazoCommonDataSet PridazoDBCommonDataset = null;
			MLWPridazoDBInfoDataSet Result = null;
			ArrayList NaviItemKey = null;
			ArrayList ExtFileList = null;
			long DBCount = 0;
			long DBCountNow = 0;
			int Now = 0;
			bool ConnectFlag = false;

			try
			{
				//MJSデータベースの抽出経過情報通知
				BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.DirectEvent,0,110,"MJSデータベースに接続中・・・");
				
                //MJSデータベーａへ接続
				PridazoDBClass = new MLWPridazoDatabaseClass();
				if(!PridazoDBClass.Connect(
										PridazoEnvironment.DefaultDBName,
										PridazoEnvironment.CommonDBName,
										PridazoEnvironment.CommonDBFile,
										"MJSSESSION","<SESSION_PASSWORD>","MJSDBOWNER","<DBOWNER_PASSWORD>"))
				{
					this.LastError = PridazoDBClass.GetLastErrorMessage();
					Result = null;
					return(Result);
				}
				ConnectFlag = true;

				//MJSデータベースの抽出経過情報通知
				BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.DirectEvent,10,110,"MJS共通データベースを検索中・・・");

                // MSJデータベースからSDT_DCTL情報の取得
                PridazoDBCommonDataset = new MLWPridazoCommonDataSet();
				// The query fills and returns a dataset, or returns null on failure. The earlier
				// new instance is just what is passed in to be filled.
				PridazoDBCommonDataset = PridazoDBClass.QuerySDT_DCTLCommand(PridazoDBCommonDataset,SystemClass,BaseYear);
                if (PridazoDBCommonDataset == null)
                {
                    LastError = PridazoDBClass.GetLastErrorMessage();
                    Result = null;
                    return (Result);
                }
				// DBCount counts every row, including those later skipped by the empty-name or
				// system filters, so progress follows rows read and not rows added.
				DBCount = PridazoDBCommonDataset.SDT_DCTL.Count;

				//返信用情報の作成
				Result = new MLWPridazoDBInfoDataSet();

				//ナビメニュー管理用ハッシュの初期化
				NaviItemKey = new ArrayList();

				#region MJSシステム情報
				// Each SDT_DCTL row becomes at most one NaviDB row, chosen by the filters below.
				foreach (MLWPridazoCommonDataSet.SDT_DCTLRow row in PridazoDBCommonDataset.SDT_DCTL)
				{
					//戻り値の初期化
					string SystemGroup = "";
					// These are reset for every row so values from the previous row never carry
					// over.
					int BaseYearValue = 0;
					string FiscalPeriod = "";
					string DataDivision = "";
					string FormalName = "";
					string SimpleName = "";
					string FileName = "";

					//MJS共通データベースの抽出経過情報通知(PRIDAZO Addon)
					Now = (int)((DBCountNow == 0) ? 0 : (DBCountNow / (DBCount / 100.0)));
					DBCountNow++;
					BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.DirectEvent,Now+10,110,"MJSデータベース情報を抽出中・・・[" +DBCountNow+"/"+ DBCount+"]");

					// MJSデータベースからナビメニュー一覧取得
					if (!PridazoDBClass.ExtractionPridazoDBInfo(row,
														out SystemGroup,
														out BaseYearValue,
														out FiscalPeriod,
														out DataDivision,
														out FormalName,
														out SimpleName,
														out FileName))
					{
						// A single failed row ends the whole extraction with null, and rows
						// already added are thrown away with Result.
						this.LastError = PridazoDBClass.GetLastErrorMessage();
						Result = null;
						return (Result);
					}

					//取得情報がなかったら次の処理へ
					if(SimpleName.Length == 0 || SystemGroup.Length == 0)
					{
						// Rows with no simple name or no system group are left out.
						continue;
					}

					//対象システムを限定する
					if(SystemClass != MLWPridazoDatabaseClass.SystemClassified.None)
					{
						// With a specific system requested, the enum's name text must equal
						// SystemGroup exactly. Otherwise the row is skipped.
						if(SystemClass.ToString().CompareTo(SystemGroup) != 0)
						{
							continue;
						}
					}

					//ナビメニュー管理情報
					if (!NaviItemKey.Contains(SimpleName))
					{
						// The first row for a SimpleName wins, and later rows with the same
						// SimpleName are dropped even when their codes differ. Null database
						// fields become DateTime(0), 0 or an empty string. BackupFlg,
						// SpecialFolder and SpecialFile are all false for database rows.
						NaviItemKey.Add(SimpleName);
						// Rowの追加
						Result.NaviDB.AddNaviDBRow(
											row.SysCD,
											row.OptCD,
											row.DTCD,
											row.DBCD,
											row.DTCtlCD1,
											row.DTCtlCD2,
											row.DTCtlCD3,
											row.DTCtlCD4,
											row.IsSProjNull() ? new DateTime(0) : row.SProj,
											row.IsEProjNull() ? new DateTime(0) : row.EProj,
											row.IsFreeFlg1Null() ? (decimal)0.0 : row.FreeFlg1,
											row.IsFreeFlg2Null() ? (decimal)0.0 : row.FreeFlg2,
											row.IsFreeFlg5Null() ? (decimal)0.0 : row.FreeFlg5,
											row.IsFreeTxt1Null() ? "" : row.FreeTxt1,
											row.IsFreeItm1Null() ? (decimal)0.0 : row.FreeItm1,
											SystemGroup,
											BaseYearValue,
											FiscalPeriod,
											DataDivision,
											FormalName,
											SimpleName,
											false,
											FileName,
											false,
											false
											);
                    }
				}
				#endregion

				// 特殊なファイルの情報取得
				if(SystemClass == MLWPridazoDatabaseClass.SystemClassified.None || 
				   SystemClass == MLWPridazoDatabaseClass.SystemClassified.OTHER)
				{
					#region 特殊なファイル
					// This block runs only for None or OTHER, so a specific system gets no
					// file-based entries.
					string TargetFolder = "";
					string WorkFileName = "";

					//KSMとMOSは同じ様に形状になるので事務所フォルダ扱いにする
					ExtFileList = new ArrayList();
					TargetFolder = "";

					//KSM形式(JPD)事務所リスト
					TargetFolder = System.IO.Path.Combine(PridazoEnvironment.InstallPath,"DATA\\KSM");
					// A missing KSM or MOS folder fails GetRecursiveFiles, so the whole extraction
					// returns null with that exception's message.
					if(!GetRecursiveFiles(TargetFolder,ref ExtFileList))
					{
						Result = null;
						return(Result);
					}

					//MOS形式(GPD)事務所リスト
					TargetFolder = System.IO.Path.Combine(PridazoEnvironment.InstallPath,"DATA\\MOS");
					if(!GetRecursiveFiles(TargetFolder,ref ExtFileList))
					{
						Result = null;
						return(Result);
					}

					//リストの登録
					if(ExtFileList.Count > 0)
					{
						// This is one summary row for the folder, with SpecialFolder true and
						// SpecialFile false. It is added only when at least one file was found.
						Result.NaviDB.AddNaviDBRow(
												   4810,
												   0,
												   0,
												   0,
												   0,
												   0,
												   0,
												   0,
												   new DateTime(0),
												   new DateTime(0),
												   0,
												   0,
												   0,
												   "",
												   0,
												   "OTHER",
												   0,
												   "",
												   "",
												   "事務所管理データ",
												   "事務所管理データ",
												   false,
												   "DATA\\KSM",
												   true,
												   false
												);
						//登録データにもファイルの一覧を作成する
						if(BackupFlag)
						{
							// With BackupFlag set, each found file also gets its own row, with
							// SpecialFile true and SpecialFolder false.
							foreach (string FilePath in ExtFileList)
							{
								WorkFileName = "";
								// The path is made relative by removing the install path and one
								// separator. For example, install path C:\App and file
								// C:\App\DATA\KSM\a.jpd give DATA\KSM\a.jpd.
								WorkFileName = FilePath.Remove(0,PridazoEnvironment.InstallPath.Length+1);

								Result.NaviDB.AddNaviDBRow(
														   4810,
														   0,
														   0,
														   0,
														   0,
														   0,
														   0,
														   0,
														   new DateTime(0),
														   new DateTime(0),
														   0,
														   0,
														   0,
														   "",
														   0,
														   "OTHER",
														   0,
														   "",
														   "",
														   "事務所管理データ",
														   "事務所管理データ",
														   false,
														   WorkFileName,
														   false,
														   true
														   );
							}
						}
					}

					//ETX形式(Ｅｔｘ)電子申告関連リスト
					ExtFileList.Clear();
					// The list is cleared first so KSM and MOS paths are not registered again
					// under the ETX entry.
					TargetFolder = "";
					TargetFolder = System.IO.Path.Combine(PridazoEnvironment.InstallPath,"DATA\\ETX");
					if(!GetRecursiveFiles(TargetFolder,ref ExtFileList))
					{
						Result = null;
						return(Result);
					}

					//リストの登録
					if(ExtFileList.Count > 0)
					{
						// This works like the KSM/MOS block: one summary row for DATA\ETX when
						// files exist, plus per-file rows when BackupFlag is set.
						Result.NaviDB.AddNaviDBRow(
												   4860,
												   0,
												   0,
												   0,
												   0,
												   0,
												   0,
												   0,
												   new DateTime(0),
												   new DateTime(0),
												   0,
												   0,
												   0,
												   "",
												   0,
												   "OTHER",
												   0,
												   "",
												   "",
												   "電子申告関連データ",
												   "電子申告データ",
												   false,
												   "DATA\\ETX",
												   true,
												   false
												   );
						// Per-file rows here also strip the install path plus one separator to get
						// a path relative to the install folder.
						if(BackupFlag)
						{
							//登録データにもファイルの一覧を作成する
							foreach (string FilePath in ExtFileList)
							{
								WorkFileName = "";
								WorkFileName = FilePath.Remove(0,PridazoEnvironment.InstallPath.Length+1);

								Result.NaviDB.AddNaviDBRow(
														   4860,
														   0,
														   0,
														   0,
														   0,
														   0,
														   0,
														   0,
														   new DateTime(0),
														   new DateTime(0),
														   0,
														   0,
														   0,
														   "",
														   0,
														   "OTHER",
														   0,
														   "",
														   "",
														   "電子申告関連データ",
														   "電子申告データ",
														   false,
														   WorkFileName,
														   false,
														   true
														   );
							}
						}
					}
					#endregion
				}

				// The two fixed rows below are added for None or OTHER whether or not the files
				// exist. Their SysCD and OptCD are -1, and their FileName values are relative to
				// the install folder.
				if(SystemClass == MLWPridazoDatabaseClass.SystemClassified.None || 
				   SystemClass == MLWPridazoDatabaseClass.SystemClassified.OTHER)
				{
					#region 共通なファイル
					//MJS標準
					Result.NaviDB.AddNaviDBRow(
											   -1,
											   -1,
											   0,
											   0,
											   0,
											   0,
											   0,
											   0,
											   new DateTime(0),
											   new DateTime(0),
											   0,
											   0,
											   0,
											   "",
											   0,
											   "OTHER",
											   0,
											   "",
											   "",
											   "MJSシステム標準データベースファイル",
											   "MJS標準DBファイル",
											   false,
											   "MJSDEFAULT.DB",
											   false,
											   false
											   );
					//MJS共通
					Result.NaviDB.AddNaviDBRow(
											   -1,
											   -1,
											   0,
											   0,
											   0,
											   0,
											   0,
											   0,
											   new DateTime(0),
											   new DateTime(0),
											   0,
											   0,
											   0,
											   "",
											   0,
											   "OTHER",
											   0,
											   "",
											   "",
											   "MJSシステム共通データベースファイル",
											   "MJS共通DBファイル",
											   false,
											   "DATA\\MJSCOMMON.DB",
											   false,
											   false
											   );
					#endregion
				}
				//MJSデータベースの抽出経過情報通知(PRIDAZO Addon)
				Now = (int)((DBCountNow == 0) ? 0 : (DBCountNow / (DBCount / 100.0)));
				// After the loop DBCountNow equals DBCount, so with rows present this reports 110
				// of 110. With zero rows Now stays 0 and the report is 10 of 110.
				BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.DirectEvent,Now+10,110,"MJSデータベース情報を抽出中・・・[" +DBCountNow+"/"+ DBCount+"]");
			}
			#region Catch例外処理
			catch(Exception ex)
			{
				// Any exception, including one from the progress handler, returns null with its
				// message.
				LastError = ex.Message;
				Result = null;
			}
			#endregion
			finally
			{
				//処理用オブジェクトの解放
				if(PridazoDBCommonDataset != null){PridazoDBCommonDataset = null;}
				// The connection is closed only when it was opened, on both early returns and
				// exceptions.
				if(PridazoDBClass != null)
				{
					if(ConnectFlag){PridazoDBClass.Disconnect();}
					PridazoDBClass = null;
				}
			}

			//戻り値をコールの関数に返します。
			return (Result);
		}

        #region 処理概要
        /// <summary>
        /// MJSDB情報アップロード処理関数
        /// </summary>
		/// <param name="dbInfoSet">アップデータ情報</param>
        /// <returns>結果(true/false)</returns>
        #endregion
		public bool PridazoDBInfoUpload(MLWPridazoDBInfoDataSet dbInfoSet)
		{
            // The method checks free capacity, then handles each non-special row in turn. It
            // writes the row alone to an XML file under the work folder and makes sure its remote
            // collection exists. It then compares the stored properties and uploads when the
            // object is missing or changed, setting the properties afterwards. Any failure returns
            // false with LastError set.
            string remotePath = "";
			string workFolder = "";
            long CapacityNow = 0;
            long CapacitySVN = 0;
            long AvailableCapacity = 0;
			bool ResultFlag = false;
			
			try
			{
                //リモート先パスの作成
				remotePath = "/MJSDBSystem/" + PridazoEnvironment.ProductsType.ToString() + "/Database/";
								
				//作業ディレクトリの作成
				workFolder = System.IO.Path.Combine(ParamInfo.szWorkFolder,"MJSDB");

				//容量チェック用関数
				if (!QueueClient.CGICallDiskUsageSizeDAV(ParamInfo.szCollection, out CapacityNow))
                {
                    LastError = QueueClient.GetLastErrorMessage();
					ResultFlag = false;
                    return (ResultFlag);
                }
                if (!QueueClient.CGICallDiskUsageSizeSVN(ParamInfo.szCollection, out CapacitySVN))
				{
                    LastError = QueueClient.GetLastErrorMessage();
					ResultFlag = false;
					return(ResultFlag);
				}
				// The limit is scaled by one million and both usages are subtracted. For example,
				// a limit of 100 with 30,000,000 and 10,000,000 in use leaves 60,000,000.
				AvailableCapacity = (ParamInfo.lCapacityMax * 1000 * 1000) - CapacityNow - CapacitySVN;

				#region バックグラウンドマルチスレッドでのアップロード開始
				//バックグラウンド処理エラー発生フラグ初期化
				QueueError = false;
				//バックグラウンドマルチスレッド処理開始
				QueueDavClient.QueueThreadStart(this.QueueBackGroundError,
												this.QueueBackGroundProgress);
				#endregion

				// The inner try makes sure the queue thread is ended and the work folder removed
				// on every exit from the loop, including early returns.
				try
				{
					//返信用情報の作成
					MLWPridazoDBInfoDataSet DBInfoSet = null;
					ArrayList ResultList = null;
					string WorkLocal = "";
					string WorkDAVPath = "";
					string WorkRemote = "";
					string[] PurposeDirs = null;
					string[] UploadedFiles = null;
					string[] DBInfoValues = null;
					char[] Delimiter = {'/'};

					//作業変数と進捗カウントの初期化
					long SizeList = 0;
					bool Full = false;
					bool ExUpdate = false;
					bool NotExistCollection = false;
					// The maximum counts every row, including SpecialFile rows that the loop
					// skips, so those rows never advance QueueProcessNow.
					QueueProcessMax = dbInfoSet.NaviDB.Count;
					QueueProcessNow = 0;

					foreach (MLWPridazoDBInfoDataSet.NaviDBRow Dbrow in dbInfoSet.NaviDB)
					{
						// Per-file rows from special folders are never uploaded here. Only their
						// folder's summary row is.
						if(Dbrow.SpecialFile == true)
						{
							continue;
						}

						//戻り値の初期化
						DBInfoSet = new MLWPridazoDBInfoDataSet();
						ResultList = null;
						WorkLocal = "";
						WorkDAVPath = "";
						WorkRemote = "";
						PurposeDirs = null;
						UploadedFiles = null;
						// One string per property name, in PridazoDBInfoPropNames order, which is
						// the order later sent to SetProperty.
						DBInfoValues = new string[PridazoDBInfoPropNames.Length];
						SizeList = 0;
						Full = false;
						NotExistCollection = false;
						ExUpdate = false;

						//ローカルファイル名
						WorkLocal = System.IO.Path.Combine(workFolder,Dbrow.FileName);
						// For example, FileName DATA\MJSCOMMON.DB gives
						// <work>\MJSDB\DATA\MJSCOMMON.DB.xml, and its folder is created below if
						// missing.
						WorkLocal += ".xml";
						string localFolder = System.IO.Path.GetDirectoryName(WorkLocal);

						//リモートオブジェクトの指定名
						WorkDAVPath = remotePath + System.IO.Path.GetDirectoryName(Dbrow.FileName) + (System.IO.Path.GetDirectoryName(Dbrow.FileName).Length > 0 ? "/" : "");
						WorkDAVPath = WorkDAVPath.Replace("\\","/");
						WorkRemote = WorkDAVPath + System.IO.Path.GetFileName(WorkLocal);
								
						if(!System.IO.Directory.Exists(localFolder))
						{
							System.IO.Directory.CreateDirectory(localFolder);
						}
						//ローカルファイルを作成する
						DBInfoSet.NaviDB.AddNaviDBRow(
													  Dbrow.SysCD,
													  Dbrow.OptCD,
													  Dbrow.DTCD,
													  Dbrow.DBCD,
													  Dbrow.DTCtlCD1,
													  Dbrow.DTCtlCD2,
													  Dbrow.DTCtlCD3,
													  Dbrow.DTCtlCD4,
													  Dbrow.SProj,
													  Dbrow.EProj,
													  Dbrow.FreeFlg1,
													  Dbrow.FreeFlg2,
													  Dbrow.FreeFlg5,
													  Dbrow.FreeTxt1,
													  Dbrow.FreeItm1,
													  Dbrow.SystemGroup,
													  Dbrow.BaseYear,
													  Dbrow.FiscalPeriod,
													  Dbrow.DataDivision,
													  Dbrow.FormalName,
													  Dbrow.SimpleName,
													  Dbrow.BackupFlg,
													  Dbrow.FileName,
													  Dbrow.SpecialFolder,
													  Dbrow.SpecialFile);
						for(int DBI=0;DBI<PridazoDBInfoPropNames.Length;DBI++)
						{
							// Values are read back from row 0 of the copy as strings, so nulls and
							// dates take their string forms before being stored as properties.
							DBInfoValues[DBI] = DBInfoSet.NaviDB.Rows[0][PridazoDBInfoPropNames[DBI]].ToString();
						}
						// An existing file of the same name is overwritten.
						DBInfoSet.WriteXml(WorkLocal);
						DBInfoSet = null;

						//指定対象のコレクションが見つからなければ、作る
						if(!QueueDavClient.IsExist(WorkDAVPath,out NotExistCollection))
						{
                            LastError = QueueDavClient.GetLastErrorMessage();
							ResultFlag = false;
							return(ResultFlag);
						}
				
						if(!NotExistCollection)
						{
							// 存在しないのはコレクションな訳だから
							string WorkURI = "/";
							// The path is walked segment by segment, parents first. For example,
							// /MJSDBSystem/X/Database/DATA/ checks /MJSDBSystem/, then
							// /MJSDBSystem/X/, and so on, creating each missing level before its
							// child.
							PurposeDirs = WorkDAVPath.Split(Delimiter);
							
							foreach(string Folder in PurposeDirs)
							{
								if(Folder.Length != 0)
								{
									WorkURI = WorkURI +  Folder + "/";
                                    if(!QueueDavClient.IsExist(WorkURI, out NotExistCollection))
                                    {
                                        LastError = QueueDavClient.GetLastErrorMessage();
                                        ResultFlag = false;
                                        return (ResultFlag);
                                    }

                                    if (!NotExistCollection)
                                    {
                                        if(!QueueDavClient.MakeCollection(WorkURI))
                                        {
                                            LastError = QueueDavClient.GetLastErrorMessage();
                                            ResultFlag = false;
                                            return (ResultFlag);
                                        }
                                    }
                                }
                            }
                        }
						
						#region レコードのデータを更新する
						// The original name is mapped to stored physical names. Null means the
						// lookup failed, and an empty list means nothing is stored yet.
						ResultList = QueueDavClient.OriginalNameToPhysicalList(WorkRemote);
                        if (ResultList == null)
                        {
                            LastError = QueueDavClient.GetLastErrorMessage();
                            ResultFlag = false;
                            return (ResultFlag);
                        }

						//データベースのデータに差分があるかチェックする
						if(ResultList.Count > 0)
						{
							string[] BeforeValues = null;
							// Only the first physical name is read, and its values are expected
							// back in PridazoDBInfoPropNames order.
							if(!QueueDavClient.GetProperties(ResultList[0].ToString(),PridazoDBInfoPropNames,out BeforeValues))
							{
                                LastError = QueueDavClient.GetLastErrorMessage();
                                ResultFlag = false;
                                return (ResultFlag);
							}
							for(int DBI=0;DBI<PridazoDBInfoPropNames.Length;DBI++)
							{
								// The first property whose string form differs from the stored
								// value marks the row for re-upload. The comparison uses Dbrow
								// directly, not the copy.
								if(Dbrow[PridazoDBInfoPropNames[DBI]].ToString().CompareTo(BeforeValues[DBI]) != 0)
								{
									ExUpdate = true;
									break;
								}
							}
							BeforeValues = null;
							
							// A changed object is deleted before upload. If nothing changed, the
							// else branch further down reports a finished PUT of 1 of 1, so the
							// row count still advances.
							if(ExUpdate)
							{
								//バックアップ更新のために一度削除する。
								if(!QueueDavClient.DeleteOriginalFile(WorkRemote))
								{
                                    LastError = QueueDavClient.GetLastErrorMessage();
                                    ResultFlag = false;
                                    return (ResultFlag);
                                }
							}
						}
						else
						{
							// A missing object is always uploaded.
							ExUpdate = true;
						}
                        #endregion

						//同じ名前のファイルがレコード上ないか差分があるならアップロードして情報を入れる
						if(ExUpdate)
						{
                            #region アップロード指示
                            //アップロード指示
                            if (!QueueDavClient.UploadFileWithOverflowCheck(WorkLocal, WorkDAVPath, false, true, true,
                                                           AvailableCapacity, out Full, out SizeList, out UploadedFiles))
                            {
                                LastError = QueueDavClient.GetLastErrorMessage();
                                ResultFlag = false;
                                return (ResultFlag);
                            }
							// Full means the file would not fit in AvailableCapacity. Nothing more
							// is uploaded, and the method fails with the fixed message.
							if(Full)
							{
                                LastError = "空き容量が足りないため、データセンターに管理情報を作成することが出来ませんでした。";
                                ResultFlag = false;
								return(ResultFlag);
							}
							// The remaining capacity shrinks by what this upload used, so each
							// later row is checked against what is left.
							AvailableCapacity -= SizeList;
							#endregion

							#region アップロード情報のセット
							//プロパティの設定
							WorkRemote = WorkDAVPath + System.IO.Path.GetFileName(UploadedFiles[0]);
                            // Properties are set on the first uploaded physical name, built from
                            // WorkDAVPath, not on the original name.
                            if (!QueueDavClient.SetProperty(WorkRemote, PridazoDBInfoPropNames, DBInfoValues))
                            {
                                LastError = QueueDavClient.GetLastErrorMessage();
                                ResultFlag = false;
                                return (ResultFlag);
                            }
							#endregion
						}
						else
						{
							//なにもない場合は処理の進捗情報だけ通知する
							QueueBackGroundProgress(this, MSSSBaseMessageQueueDataClass.MessageType.DAV_される_PUT, 1,1 ,"");
						}
						// The per-row references are cleared before the next row is built.
						ResultList = null;
						DBInfoValues = null;
					}
					//処理成功
					ResultFlag = true;
				}
				finally
				{
					#region バックグラウンド処理の終了処理
					//このブロック内で処理に失敗した時はキューの実行を中止する
					if(ResultFlag == false)
					{
						// The queue is aborted only when the loop did not finish. QueueThreadEnd
						// then runs in every case, and the work folder is deleted recursively. An
						// exception from that delete goes to the outer catch and gives false.
						QueueDavClient.AbortQueueThread();
					}
					//メモリにたまった残りを吐き出す
					QueueDavClient.QueueThreadEnd();
					#endregion

					//終了前に一時フォルダを削除
					System.IO.Directory.Delete(workFolder,true);
				}
				//アップロードの途中でバックグランドエラーが来ていたら
				if(QueueError == true)
				{
					// A background error reported during the run turns an otherwise finished loop
					// into failure.
					ResultFlag = false;
				}
			}
			catch(Exception ex)
			{
				// The message of any exception, including one from the inner finally, is kept and
				// false is returned.
				this.LastError = ex.Message;
				ResultFlag = false;
			}
			return(ResultFlag);
        }

        #region 処理概要
        /// <summary>
        /// MJSDB情報ダウンロード処理関数
        /// </summary>
		/// <param name="dbInfoSet">ダウンロードDB情報格納先</param>
		/// <param name="AutoAddFlag">特設ファイルの自動更新フラグ判定</param>
        /// <returns>結果(true/false)</returns>
        #endregion
		public bool PridazoDBInfoDownload(ref MLWPridazoDBInfoDataSet dbInfoSet, bool AutoAddFlag)
		{
            // The method fills BackupFlg on the rows of the given dataset instead of building a
            // new one. Non-special rows take the flag from the server's BackupFlg property. Rows
            // with no server object keep their flag unless AutoAddFlag turns it on. SpecialFile
            // rows then take their flag from the special-folder settings.
            MLWPridazoDBSpecialFolderClass specialInfo = null;
            string remotePath = "";
            string workFolder = "";
			long cntNow = 0;
			long cntMax = 0;
			int nowCnt = 0;
			bool ResultFlag = false;

			try
			{
				// The same settings object serves both loops, so the second loop's reads come
				// after all SetBackupFlag calls of the first.
				specialInfo = new MLWPridazoDBSpecialFolderClass();

				//リモート指定パスの作成
				remotePath = "/MJSDBSystem/" + PridazoEnvironment.ProductsType.ToString() + "/Database/";
				
				//作業ディレクトリの作成
				workFolder = System.IO.Path.Combine(ParamInfo.szWorkFolder,"MJSDB");

				//初期化
				QueueError = false;
				//バックグラウンドでの情報収集も開始する。
				QueueDavClient.QueueThreadStart(this.QueueBackGroundError,
												this.QueueBackGroundProgress);
				
				// Only the BackupFlg property is requested from the server.
				string[] AreaTypes = {"BackupFlg"};
				
				try
				{
					//進捗カウントの初期化
					QueueProcessMax = dbInfoSet.NaviDB.Count;
					QueueProcessNow = 0;
					// cntMax counts every row, including SpecialFile rows that the loop skips.
					cntMax = QueueProcessMax;

					foreach (MLWPridazoDBInfoDataSet.NaviDBRow Dbrow in dbInfoSet.NaviDB)
					{
						if(Dbrow.SpecialFile == true)
						{
							continue;
						}

						//戻り値の初期化
						ArrayList ResultList = null;
						string WorkLocal = "";
						string WorkDAVPath = "";
						string WorkRemote = "";
						string[] AreaValues = null;
						
						//ローカルファイル名
						WorkLocal = System.IO.Path.Combine(workFolder,Dbrow.FileName);
						WorkLocal += ".xml";
						string localFolder = System.IO.Path.GetDirectoryName(WorkLocal);
						//リモートオブジェクトの指定名
						WorkDAVPath = remotePath + Dbrow.FileName + ".xml";

						//対象オブジェクトの取得
						ResultList = QueueDavClient.OriginalNameToPhysicalList(WorkDAVPath);
                        // The object name is remotePath plus FileName as stored, plus .xml. Null
                        // means the lookup failed, and an empty list means the server has no
                        // object for this row.
                        if (ResultList == null)
                        {
                            LastError = QueueDavClient.GetLastErrorMessage();
                            ResultFlag = false;
                            return (ResultFlag);
                        }

						//フラグ情報はサーバから取ります
						if (ResultList.Count > 0)
						{
							WorkRemote = (string)ResultList[0];

                            // エリア情報を取る前にリモートオブジェクトは存在するか
                            if (!QueueDavClient.GetProperties(ResultList[0].ToString(), AreaTypes, out AreaValues))
                            {
                                LastError = QueueDavClient.GetLastErrorMessage();
                                ResultFlag = false;
                                return (ResultFlag);
                            }

							// Convert.ToBoolean accepts True or False in any letter case. Any
							// other text throws FormatException, which the outer catch turns into
							// false.
							Dbrow.BackupFlg = System.Convert.ToBoolean(AreaValues[0]);
						}
						else
						{
							// Only rows with no server object advance QueueProcessNow here. When
							// AutoAddFlag is false, such a row keeps the BackupFlg it already had.
							QueueProcessNow++;
							if(AutoAddFlag)
							{
								Dbrow.BackupFlg = true;
							}
						}
						
						//ローカルにもバックアップフラグ情報を保持させる
						if(Dbrow.SpecialFolder)
						{
							// Summary rows for special folders store their flag under FileName in
							// the local settings.
							specialInfo.SetBackupFlag(Dbrow.FileName,Dbrow.BackupFlg);
						}

						//ダウンロード情報通知
						cntNow++;
						// The count is incremented first. For example, the 5th of 20 rows gives 5
						// / 0.2 = 25.
						nowCnt = (int)((cntNow == 0) ? 0 : (cntNow / (cntMax / 100.0)));
						BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.DirectEvent,nowCnt,100,"MJSデータベース管理情報をデータセンターから取得中・・・[" +cntNow+"/"+ cntMax+"]");
						
					}

					//特殊ファイルの情報は設定ファイルに保持されています
					foreach (MLWPridazoDBInfoDataSet.NaviDBRow Dbrow in dbInfoSet.NaviDB)
					{
						if(Dbrow.SpecialFile == true)
						{
							// This runs only after the first loop has finished, so flags stored
							// for special folders in this call come before these reads.
							Dbrow.BackupFlg = specialInfo.GetBackupFlag(Dbrow.FileName);
						}
					}
					// ResultFlag is set only after both loops finish, so the finally aborts the
					// queue on any early return or exception.
					ResultFlag = true;
				}
				finally
				{
					#region バックグラウンド処理の終了処理
					//このブロック内で処理に失敗した時はキューの実行を中止する
					if(ResultFlag == false)
					{
						// QueueThreadEnd still runs after an abort, so the thread is ended on
						// every path.
						QueueDavClient.AbortQueueThread();
					}
					//メモリにたまった残りを吐き出す
					QueueDavClient.QueueThreadEnd();
					#endregion
				}
				//ダウンロードの途中でバックグランドエラーが来ていたら
				if(QueueError == true)
				{
					// A background error makes the method return false, even though the rows may
					// already hold updated flags.
					ResultFlag = false;
					return(ResultFlag);
				}
			}
			catch(Exception ex)
			{
				// The rows of dbInfoSet may already be partly updated when an exception lands
				// here.
				LastError = ex.Message;
				ResultFlag = false;
			}
			finally
			{
				specialInfo = null;
			}
            return (ResultFlag);
        }


        #region 処理概要
        /// <summary>
        /// 個人用のMJSDBファイル情報取得関数
        /// </summary>
		/// <param name="DBFileName">システムフォルダから相対のＤＢファイル名(フルパス対応)</param>
		/// <param name="FullPathFlag">DBFileNameがフルパスかの判定</param>
        /// <returns>結果(null/MJSDB情報データセット)</returns>
        #endregion
        public MLWPridazoDBInfoDataSet GetPridazoDBFileInfo(string DBFileName, bool FullPathFlag)
        {
            // The method looks up one stored object and returns its properties as a single NaviDB
            // row. An empty non-null dataset means no object exists, and null means failure with
            // LastError set.
            MLWPridazoDBInfoDataSet dbInfoSet = null;
			MLWPridazoDBSpecialFolderClass specialInfo = null;
            string remotePath = "";
            string dbRootPath = "/MJSDB/";
			
            try
            {
				dbInfoSet =	new MLWPridazoDBInfoDataSet();
				// The special-folder settings decide whether a file's entry is redirected to
				// another stored path.
				specialInfo = new MLWPridazoDBSpecialFolderClass();

				//リモート指定パスの作成
				remotePath = "/MJSDBSystem/" + PridazoEnvironment.ProductsType.ToString() + "/Database/";
				
				//初期化
				QueueError = false;

				//バックグラウンドでの情報収集も開始する。
				QueueDavClient.QueueThreadStart(this.QueueBackGroundError,
												this.QueueBackGroundProgress);
				
				//戻り値の初期化
				try
				{
					ArrayList ResultList = null;
					string  WorkPath = "",BackupPath = "",WorkRemote = "";
					string[] DBValues = null;
					//対象ファイルのリモートパスを作成
					if(FullPathFlag)
					{
						// The first seven characters, the length of /MJSDB/, are removed without
						// checking their text. For example, /MJSDB/X/Database/A.DB gives
						// /MJSDBSystem/X/Database/A.DB.xml. A shorter name throws, and the catch
						// turns that into null.
						WorkPath = "/MJSDBSystem/" + DBFileName.Substring(dbRootPath.Length) + ".xml";
					}
					else
					{
						WorkPath = remotePath + DBFileName + ".xml";
					}
					//特設の場合用にバックアップ先の情報を取る
					BackupPath = WorkPath.Remove(0,remotePath.Length);
					
					BackupPath = specialInfo.CheckSpecialFolder(BackupPath);
					if (BackupPath.Length > 0)
					{
						WorkPath = remotePath + BackupPath + ".xml";
					}

					//対象オブジェクトの取得
					ResultList = QueueDavClient.OriginalNameToPhysicalList(WorkPath);
					// Null means the lookup failed. Setting dbInfoSet to null here also makes the
					// finally abort the queue.
					if(ResultList == null)
					{
						LastError = QueueDavClient.GetLastErrorMessage();
						dbInfoSet = null;
						return(dbInfoSet);
					}

					// An empty list leaves dbInfoSet empty but not null, which is returned as no
					// object.
					if (ResultList.Count > 0)
					{
						WorkRemote = (string)ResultList[0];

						//エリア情報を取る前にリモートオブジェクトは存在するか
						if(!QueueDavClient.GetProperties(ResultList[0].ToString(),PridazoDBInfoPropNames,out DBValues))
						{
                            LastError = QueueDavClient.GetLastErrorMessage();
							dbInfoSet = null;
							return(dbInfoSet);
						}
						//行を作成
						MLWPridazoDBInfoDataSet.NaviDBRow NewPridazoDB = null;
						NewPridazoDB = dbInfoSet.NaviDB.NewNaviDBRow();
						// Every property is copied by name in PridazoDBInfoPropNames order, which
						// must match the order GetProperties returned.
						for(int DBI=0;DBI<PridazoDBInfoPropNames.Length;DBI++)
						{
							// Every value arrives as a string and is converted to the column's
							// type on assignment. A conversion failure throws, and the catch turns
							// it into null.
							NewPridazoDB[PridazoDBInfoPropNames[DBI]] = DBValues[DBI];
						}
						// At most one row is added, built from the first physical name only.
						dbInfoSet.NaviDB.AddNaviDBRow(NewPridazoDB);
					}
                }
                finally
                {
                    // The queue is aborted only when the result is already null, then ended in
                    // every case.
                    if (dbInfoSet == null)
                    {
                        QueueDavClient.AbortQueueThread();
                    }
                    //メモリにたまった残りを吐き出す
                    QueueDavClient.QueueThreadEnd();
                }
                //ダウンロードの途中でバックグランドエラーが来ていたら
				if(QueueError == true)
				{
					// A background error discards the row that was read and returns null.
					dbInfoSet = null;
					return(dbInfoSet);
				}
            }

            catch (Exception ex)
            {
                // Any exception, including a cast or conversion failure above, returns null with
                // its message.
                LastError = ex.Message;
                dbInfoSet = null;
            }
			finally
			{
				specialInfo = null;
			}
            return (dbInfoSet);
        }
    }
	#endregion
}
