/*
 * Rebuilds backup information from the data center, optionally after turning the plain file
 * repository into versioning entries. ExecuteRepair requests a cache clear, runs
 * ConvertVersionInfo when asked, then deletes the local backup caches and rebuilds them through
 * MLWBackupInfoClass, forwarding progress to the caller's handler. Conversion lists the repository
 * through a plain WebDAV client, groups split parts by original name, opens one activity on the
 * versioning client, queues one versioned upload per file, and merges the activity only if no
 * abort or background error occurred. RepairAbort sets a flag that is checked between steps.
 */
using System;
using System.Collections;
using PRIDAZO.AlnoRo.Library;

using PRIDAZO.AlnoRo.BackupInfoLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;

namespace PRIDAZO.AlnoRo.RepairLibrary{
	/// <summary>
	/// Rebuilds the backup information of MLWMaintenance -REPAIR / -CONVERT. The repair drops the
	/// local caches and builds them anew from the data center. The convert first writes a version
	/// entry for every file the file repository holds (its parts carry the original name and,
	/// when uploaded with versioning, stamp, size, hash and attributes) in one new activity.
	/// </summary>
	public class MLWRepairClass{
		PRIDAZO.AlnoRo.Library.MLWBackupInfoParamClass	ParamInfo = null;
		PRIDAZO.AlnoRo.BackupInfoLibrary.MLWBackupInfoClass	BackupInfo = null;
		/// <summary>
		/// QueueClient works against the versioning server (activities, versioned uploads);
		/// QueueDavClient only reads the plain repository tree and its properties.
		/// </summary>
		MSSSWebDavQueueClientClass	QueueClient = null;
		MSSSWebDavQueueClientClass	QueueDavClient = null;
		string	LastError = "";
		bool	AbortFlag = false;
		/// <summary>
		/// Set from the queue thread by QueueBackGroundError and read after QueueThreadEnd to
		/// choose between merging and deleting the activity.
		/// </summary>
		bool	BackgroundErrorFlag = false;
		// 元ファイル毎のアーカイブモード（キー：DavFilePath）
		Hashtable	ArchiveModeList = new Hashtable();

		private MSSSBackGroundErrorEvent	BackGroundErrorHandler;
		private MSSSBackGroundProgressEvent	BackGroundProgressHandler;

		/// <summary>
		/// GetRepairFileList reads PropertyValues by position 0 to 5, so this order must match
		/// those reads.
		/// </summary>
		string[]	RepairPropNames = new string[]{
			"originalfilename",
			"originalstamp",
			"originalsize",
			"originalhash",
			"file-attributes",
			"archivemode"
		};

		/// <summary>
		/// 機能
		///		再構築ライブラリコンストラクタ
		/// 引数
		///		ParamInfoObject		：パラメータクラス
		///		ErrorHandler		：バックグラウンドエラー受信先
		///		ProgressHandler		：進捗状態受信先
		/// </summary>
		public MLWRepairClass(MLWBackupInfoParamClass ParamInfoObject,MSSSBackGroundErrorEvent ErrorHandler,MSSSBackGroundProgressEvent ProgressHandler){
			ParamInfo = ParamInfoObject;
			BackupInfo = new MLWBackupInfoClass(ParamInfo);

			QueueClient = new MSSSWebDavQueueClientClass();
			QueueClient.SetEnvironmentEx(	ParamInfo.szInstallPath,ParamInfo.szWorkFolder,ParamInfo.iSplitSize,
											ParamInfo.szConnectUrl,ParamInfo.szConnectVersioningUrl,ParamInfo.szConnectCgiUrl,
											ParamInfo.szUserID, ParamInfo.szPassword,ParamInfo.iTimeOut,
											ParamInfo.szProxyAddress,ParamInfo.iProxyPort,ParamInfo.szProxyUserName,ParamInfo.szProxyPassword,
											ParamInfo.iRetry,ParamInfo.iInterval,ParamInfo.bGlobalProxyUse,
											MSSSWebDavClass.WebDAVType.VersioningCollection);
			QueueDavClient = new MSSSWebDavQueueClientClass();
			QueueDavClient.SetEnvironmentEx(ParamInfo.szInstallPath,ParamInfo.szWorkFolder,ParamInfo.iSplitSize,
											ParamInfo.szConnectUrl,"","",
											ParamInfo.szUserID, ParamInfo.szPassword,ParamInfo.iTimeOut,
											ParamInfo.szProxyAddress,ParamInfo.iProxyPort,ParamInfo.szProxyUserName,ParamInfo.szProxyPassword,
											ParamInfo.iRetry,ParamInfo.iInterval,ParamInfo.bGlobalProxyUse,
											MSSSWebDavClass.WebDAVType.WEBDAV);

			BackGroundErrorHandler		= ErrorHandler;
			BackGroundProgressHandler	= ProgressHandler;
		}

		/// <summary>
		/// 機能
		///		LastError取得
		/// </summary>
		public string	GetLastErrorMessage(){
			return(LastError);
		}

		/// <summary>
		/// 機能
		///		中断要求（処理の区切りで中断する）
		/// </summary>
		public void	RepairAbort(){
			AbortFlag = true;
		}

		private void BackGroundProgress(object Sender,MSSSBaseMessageQueueDataClass.MessageType EventType ,int NowCount ,int MaxNum,string EventInfo) {
			// Counts above the maximum are clamped, so the caller never sees more than the
			// maximum.
			if(NowCount > MaxNum){
				NowCount = MaxNum;
			}
			if(BackGroundProgressHandler != null){
				BackGroundProgressHandler(this,EventType ,NowCount, MaxNum,EventInfo);
			}
		}

		/// <summary>
		/// Any error other than ABORT stops the sender's queue thread so no further queued uploads
		/// run, forwards the error to the caller's handler and marks the run as failed.
		/// </summary>
		private void QueueBackGroundError(object Sender,string Error,MSSSBaseMessageQueueDataClass.MessageType EventType,string ErrorInfo){
			// ABORT is raised by AbortQueueThread itself.
			if(EventType == MSSSBaseMessageQueueDataClass.MessageType.ABORT){
				return;
			}
			((MSSSWebDavQueueClientClass)Sender).AbortQueueThread();
			if(BackGroundErrorHandler != null){
				BackGroundErrorHandler(this,Error,EventType,ErrorInfo);
			}
			BackgroundErrorFlag = true;
		}
		/// <summary>
		/// Queue progress is discarded; ConvertVersionInfo reports one progress step per file
		/// itself.
		/// </summary>
		private void QueueBackGroundProgress(object Sender,MSSSBaseMessageQueueDataClass.MessageType EventType ,int NowCount ,int MaxNum,string EventInfo){
		}

		/// <summary>
		/// 機能
		///		再構築実行
		/// 引数
		///		ConvertMode		：true ファイルリポジトリからバージョン情報を作成してから再構築
		/// 戻り値
		///		true			：成功
		///		false			：失敗（GetLastErrorMessage）
		/// </summary>
		public bool	ExecuteRepair(bool ConvertMode){
			string	ErrorMsg = "";
			try{
				AbortFlag = false;
				QueueClient.RequestCacheClear();
				if(ConvertMode && !ConvertVersionInfo()){
					return(false);
				}
				// Checked before the caches are deleted, so an abort requested up to this point
				// leaves them untouched.
				if(AbortFlag){
					LastError = "再構築処理が中断されました。";
					return(false);
				}
				// キャッシュを全て削除して作り直す
				BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.Repair,0,100,"バックアップ情報のキャッシュを削除しています・・・");
				// A failed deletion stops before the rebuild, with ErrorMsg as the reason.
				if(!BackupInfo.DeleteCacheFile("",ref ErrorMsg)){
					LastError = ErrorMsg;
					return(false);
				}
				// Rebuild progress goes through BackGroundProgress, so it is clamped like the
				// other progress reports.
				BackupInfo.SetProgressEvent(new MSSSBackGroundProgressEvent(BackGroundProgress));
				// A null result signals failure, with the reason in ErrorMsg.
				if(BackupInfo.CreateNewImageCacheMain(true,ref ErrorMsg) == null){
					LastError = ErrorMsg;
					return(false);
				}
				BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.Repair,100,100,"バックアップ情報を再構築しました。");
			}catch(Exception e){
				LastError = e.Message;
				return(false);
			}
			return(true);
		}

		/// <summary>
		/// 機能
		///		ファイルリポジトリの分割ファイルを元のファイル毎にまとめる
		///		（履歴のコレクション /<ActivityName>/ 内のファイルは、その下のパスをバージョン管理のパスとし、
		///		　同じパスが複数あれば新しい履歴のものを使う）
		/// 戻り値
		///		ZENVEFENRepairFileVersionInfoClassのリスト（null：失敗）
		/// </summary>
		private ArrayList	GetRepairFileList(){
			ArrayList	ActivityList = QueueClient.CGICallActivityList(ParamInfo.szCollection);
			MSSSWebDavFileListSet	DavList = QueueDavClient.FileList("/","",true,true);
			// If either list failed, the failing client's message is reported, the activity list's
			// taking precedence.
			if(ActivityList == null || DavList == null){
				LastError = ActivityList == null ? QueueClient.GetLastErrorMessage() : QueueDavClient.GetLastErrorMessage();
				return(null);
			}
			// Maps every listed path to its archive size; entries that have properties but were
			// not listed are skipped below.
			Hashtable	PartSize = new Hashtable();
			foreach(MSSSWebDavFileListSet.WebDavFileListRow Row in DavList.WebDavFileList){
				PartSize[Row.FileName] = Row.ArchiveSize;
			}
			SortedList	DavFileList = new SortedList();
			foreach(MSSSWebDavFileListSet.WebDavFileListRow Row in DavList.WebDavFileList){
				// Properties are requested once per collection; non-collection rows only served to
				// fill PartSize.
				if(!Row.Collection){
					continue;
				}
				MSSSPropertyContainerClass[]	PropList = QueueDavClient.GetPropertyList(Row.FileName,RepairPropNames);
				if(PropList == null){
					LastError = QueueDavClient.GetLastErrorMessage();
					return(null);
				}
				foreach(MSSSPropertyContainerClass Prop in PropList){
					// 元ファイル名を持たないファイル（CCInfo等）は対象外
					if(Prop.Collection || Prop.PropertyValues[0].Length == 0 || !PartSize.ContainsKey(Prop.FileName)){
						continue;
					}
					// The logical path is the part's folder plus its original name with "&amp;"
					// turned back into "&", e.g. part "/Docs/a.001" named "R&amp;D.txt" gives
					// "/Docs/R&D.txt"; all parts sharing that path merge into one entry.
					string	DavFilePath = Prop.FileName.Substring(0,Prop.FileName.LastIndexOf('/')) + "/" + Prop.PropertyValues[0].Replace("&amp;","&");
					ZENVEFENRepairFileVersionInfoClass	Info = (ZENVEFENRepairFileVersionInfoClass)DavFileList[DavFilePath];
					if(Info == null){
						Info = new ZENVEFENRepairFileVersionInfoClass();
						Info.DavFilePath = DavFilePath;
						Info.VersioningFilePath = DavFilePath;
						// When the first segment is an activity name, e.g. "/Act1/Docs/a.txt" with
						// Act1 listed, the versioning path becomes "/Docs/a.txt"; otherwise the
						// path stays as it is.
						int	Separator = DavFilePath.IndexOf('/',1);
						if(Separator > 0 && ActivityList.Contains(DavFilePath.Substring(1,Separator - 1))){
							Info.VersioningFilePath = DavFilePath.Substring(Separator);
						}
						// Metadata comes from the first part seen for the path, later parts only
						// add size; unparsable size or attributes become 0 through TryParse.
						Info.OriginalStamp = Prop.PropertyValues[1];
						long.TryParse(Prop.PropertyValues[2],out Info.OriginalSize);
						Info.OriginalHash = Prop.PropertyValues[3];
						int.TryParse(Prop.PropertyValues[4],out Info.FileAttributes);
						DavFileList[DavFilePath] = Info;
						// An empty archive mode falls back to entry 2 of the WebDAV class's mode
						// list.
						ArchiveModeList[DavFilePath] = Prop.PropertyValues[5].Length > 0 ? Prop.PropertyValues[5] : MSSSWebDavClass.ArchiveModeList[2];
					}
					// Part sizes add up, e.g. parts of 100, 100 and 40 give an archive size of
					// 240.
					Info.ArchiveSize += (long)PartSize[Prop.FileName];
				}
			}
			// 履歴名（日時）順に上書きし、最新の履歴のファイルを残す（履歴外のファイルは最も古い扱い）
			SortedList	FileList = new SortedList();
			// DavFileList is sorted by DavFilePath, so activity folders are visited in name order
			// and a later one replaces an earlier one for the same versioning path; a file outside
			// every activity never replaces an entry already present.
			foreach(ZENVEFENRepairFileVersionInfoClass Info in DavFileList.Values){
				if(Info.DavFilePath == Info.VersioningFilePath && FileList.ContainsKey(Info.VersioningFilePath)){
					continue;
				}
				FileList[Info.VersioningFilePath] = Info;
			}
			// The result is ordered by versioning path.
			return(new ArrayList(FileList.Values));
		}

		/// <summary>
		/// 機能
		///		コンバート：ファイルリポジトリの内容を１つの履歴としてバージョン管理へ登録する
		/// </summary>
		private bool	ConvertVersionInfo(){
			string	ActivityPath = "";
			string	WorkspacePath = "";
			bool	ClientAbort = false;
			DateTime	StartDateTime = DateTime.Now;
			try{
				BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.Repair,0,100,"ファイルリポジトリを検索しています・・・");
				ArrayList	RepairList = GetRepairFileList();
				if(RepairList == null){
					return(false);
				}
				if(RepairList.Count == 0){
					return(true);
				}
				// The start time to the millisecond serves as the activity name, so names of later
				// converts sort after earlier ones.
				string	ActivityName = StartDateTime.ToString("yyyyMMddHHmmssfff");
				// Both creating the activity and recording its info must succeed before anything
				// is queued.
				if(!QueueClient.MakeActivity("/",ActivityName,StartDateTime.ToString("yyyy年MM月dd日 HH時mm分ss秒 にコンバート"),out ActivityPath,out WorkspacePath)
					|| !QueueClient.SetActivityInfo(ActivityName,ActivityPath,WorkspacePath)){
					LastError = QueueClient.GetLastErrorMessage();
					return(false);
				}
				// Reset before the thread starts so only errors from this run count.
				BackgroundErrorFlag = false;
				QueueClient.QueueThreadStart(new MSSSBackGroundErrorEvent(QueueBackGroundError),new MSSSBackGroundProgressEvent(QueueBackGroundProgress));
				// From here until the queue is ended normally, the finally aborts the queue
				// thread, so an exception or early return does not leave it running.
				ClientAbort = true;
				// The abort flag is checked before each file; an abort only stops queuing and is
				// handled once the thread has ended.
				for(int Index = 0;Index < RepairList.Count && !AbortFlag;Index++){
					ZENVEFENRepairFileVersionInfoClass	Info = (ZENVEFENRepairFileVersionInfoClass)RepairList[Index];
					BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.Repair,Index,RepairList.Count,Info.VersioningFilePath);
					// A failed enqueue returns at once; the finally then aborts the queue thread
					// and neither merge nor delete runs.
					if(!QueueClient.UploadVersioningFile(Info.VersioningFilePath,Info.DavFilePath,Info.OriginalStamp,Info.OriginalSize,Info.ArchiveSize,
						Info.OriginalHash,Info.FileAttributes,(string)ArchiveModeList[Info.DavFilePath])){
						LastError = QueueClient.GetLastErrorMessage();
						return(false);
					}
				}
				ClientAbort = false;
				QueueClient.QueueThreadEnd();
				// 中断・エラー時はマージせずにアクティビティを破棄する
				if(AbortFlag || BackgroundErrorFlag){
					QueueClient.DeleteActivity(ActivityName,ActivityPath);
					LastError = AbortFlag ? "コンバート処理が中断されました。" : "バージョン情報の登録に失敗しました。";
					return(false);
				}
				// The merge runs only after the thread has finished every queued upload; on
				// success the stored activity info is cleared.
				if(!QueueClient.MergeActivity("/",ActivityPath,StartDateTime,DateTime.Now,true)){
					LastError = QueueClient.GetLastErrorMessage();
					return(false);
				}
				QueueClient.ClearActivityInfo();
			}finally{
				if(ClientAbort){
					QueueClient.AbortQueueThread();
				}
			}
			return(true);
		}
	}
}
