/*
 * Plans and carries out the pruning of backup history kept on a versioning WebDAV server, and
 * resumes a multi-stage repository rebuild run through server CGI calls.
 * GetOptimizationVersionList reads the backup report list, applies the keep-generation and mode
 * rules, and builds one row per version, grouped at complete syncs. GetOptimizationFileList then
 * fills the file rows for one chosen row, and ExecuteOptimize deletes the files of flagged rows
 * and records a counter on the ActivityInfo collection. RepairOptimizeProcess stores its current
 * stage through SetOptimizeDumpInfo before each step, so an interrupted run can be found by
 * CheckOptimizeProcess and resumed by another call. The two queue clients and the cached
 * ReportList are shared state; failures return false or null and leave their message in LastError.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PRIDAZO.AlnoRo.Library;

using PRIDAZO.AlnoRo.BackupInfoLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;

using System.Collections;

namespace PRIDAZO.AlnoRo.OptimizationLibrary{
	public class MLWOptimizationClass{
		/// <summary>
		/// Connection and policy settings from the constructor; read for keep generations, the
		/// sub-version and mirror-delete modes, the size check mode and the collection name.
		/// </summary>
		PRIDAZO.AlnoRo.Library.MLWBackupInfoParamClass	ParamInfo = null;
		/// <summary>
		/// Reads report lists, file information and changed paths, and writes cached report rows;
		/// built from the same ParamInfo.
		/// </summary>
		PRIDAZO.AlnoRo.BackupInfoLibrary.MLWBackupInfoClass	BackupInfo = null;
		/// <summary>
		/// Cached report list. GetOptimizationVersionList and ExecuteOptimize reload it, and
		/// GetOptimizationFileList loads it only while it is still null.
		/// </summary>
		PRIDAZO.AlnoRo.BackupInfoLibrary.MLWBackupInfoList ReportList = null;
		/// <summary>
		/// Configured with the versioning URL and the CGI URL under API_VERSIONING; used for
		/// activity info, report lists and every CGI call of the repair process.
		/// </summary>
		PRIDAZO.SecureStorage.WebDavQueueClientLibrary.MSSSWebDavQueueClientClass QueueClient = null;
		/// <summary>
		/// Configured with only the base URL and empty versioning and CGI URLs under WEBDAV; used
		/// for ActivityInfo property reads and writes and for physical-path lookup.
		/// </summary>
		PRIDAZO.SecureStorage.WebDavQueueClientLibrary.MSSSWebDavQueueClientClass QueueDavClient = null;
		/// <summary>
		/// Overwritten by each failing step and never cleared on success, so it is only meaningful
		/// right after a false or null return.
		/// </summary>
		string	LastError = "";

		/// <summary>
		/// Assigned directly in the constructor; the private events below give thread-safe add and
		/// remove over the same fields.
		/// </summary>
		private MSSSBackGroundErrorEvent	BackGroundErrorHandler;
		private MSSSBackGroundProgressEvent	BackGroundProgressHandler;
		/// <summary>
		/// Lock-free add: reads the current delegate, builds the combined one, and publishes it
		/// with CompareExchange only if the field still holds the value it started from.
		/// </summary>
		private event MSSSBackGroundErrorEvent	ErrorEvent
		{
			add
			{
				MSSSBackGroundErrorEvent	OldHandler = BackGroundErrorHandler;
				MSSSBackGroundErrorEvent	AssumedValue;
				do{
					AssumedValue = OldHandler;
					MSSSBackGroundErrorEvent	NewHandler = (MSSSBackGroundErrorEvent)Delegate.Combine(AssumedValue, value);
					// CompareExchange returns what the field held; if another thread changed it in
					// the meantime, the loop retries with that newer value, so no subscription is
					// lost.
					OldHandler = System.Threading.Interlocked.CompareExchange( ref BackGroundErrorHandler, NewHandler, AssumedValue);
				}while(OldHandler != AssumedValue);
			}
			// Mirrors add, using Delegate.Remove in the same compare-and-swap loop.
			remove
			{
				MSSSBackGroundErrorEvent	OldHandler = BackGroundErrorHandler;
				MSSSBackGroundErrorEvent	AssumedValue;
				do{
					AssumedValue = OldHandler;
					MSSSBackGroundErrorEvent	NewHandler = (MSSSBackGroundErrorEvent)Delegate.Remove(AssumedValue, value);
					OldHandler = System.Threading.Interlocked.CompareExchange( ref BackGroundErrorHandler, NewHandler, AssumedValue);
				}while(OldHandler != AssumedValue);
			}
		}
		/// <summary>
		/// Same compare-and-swap pattern as ErrorEvent, applied to the progress handler field.
		/// </summary>
		private event MSSSBackGroundProgressEvent	ProgressEvent
		{
			add
			{
				MSSSBackGroundProgressEvent	OldHandler = BackGroundProgressHandler;
				MSSSBackGroundProgressEvent	AssumedValue;
				do{
					AssumedValue = OldHandler;
					MSSSBackGroundProgressEvent	NewHandler = (MSSSBackGroundProgressEvent)Delegate.Combine(AssumedValue, value);
					OldHandler = System.Threading.Interlocked.CompareExchange( ref BackGroundProgressHandler, NewHandler, AssumedValue);
				}while(OldHandler != AssumedValue);
			}
			remove
			{
				MSSSBackGroundProgressEvent	OldHandler = BackGroundProgressHandler;
				MSSSBackGroundProgressEvent	AssumedValue;
				do{
					AssumedValue = OldHandler;
					MSSSBackGroundProgressEvent	NewHandler = (MSSSBackGroundProgressEvent)Delegate.Remove(AssumedValue, value);
					OldHandler = System.Threading.Interlocked.CompareExchange( ref BackGroundProgressHandler, NewHandler, AssumedValue);
				}while(OldHandler != AssumedValue);
			}
		}

		/// <summary>
		/// Set by QueueBackGroundError when a queue thread reports a non-ABORT error;
		/// RepairOptimizeProcess clears it before loading dumps and checks it after each load call.
		/// </summary>
		bool	BackgroundErrorFlag = false;

		/// <summary>
		/// Server collection whose properties hold both the optimize counter
		/// (ActivityInfoPropNames) and the repair stage (DumpPropertyNames).
		/// </summary>
		const	string		ActivityInfo_Collection		= "/ActivityInfo/";

		/// <summary>
		/// Position matters: SetOptimizeInfo and GetOptimizeInfo address these values by index 0, 1
		/// and 2.
		/// </summary>
		string[]	ActivityInfoPropNames = new string[]{
			"OldVersionName",
			"OldActivityName",
			"OptimizeCount"
		};

		/// <summary>
		/// Index 0 holds the stage constant, index 1 the version being processed in that stage.
		/// </summary>
		string[]	DumpPropertyNames = new string[]{
			"DUMP_ProcessInfo",
			"DUMP_NowVersion"
		};
		/// <summary>
		/// Stage values kept in DUMP_ProcessInfo. RepairOptimizeProcess moves through them in the
		/// order DUMP_OUT, SVN_RECREATE, DUMP_LOAD, DUMP_DELETE, and then stores an empty string,
		/// meaning no repair is pending.
		/// </summary>
		const	string	ProcessInfo_DumpOut		= "OPT_DUMP_OUT";
		const	string	ProcessInfo_SvnRecreate	= "OPT_SVN_RECREATE";
		const	string	ProcessInfo_DumpLoad	= "OPT_DUMP_LOAD";
		const	string	ProcessInfo_DumpDelete	= "OPT_DUMP_DELETE";


		/// <summary>
		/// 機能
		///		LeWin最適化ライブラリコンストラクタ
		/// 引数
		///		ParamInfoObject		：パラメータクラス
		///		ErrorHandler		：バックグラウンドエラー受信先
		///		ProgressHandler		：進捗状態受信先
		/// </summary>
		public MLWOptimizationClass(PRIDAZO.AlnoRo.Library.MLWBackupInfoParamClass ParamInfoObject,
													PRIDAZO.SecureStorage.WebDavQueueClientLibrary.MSSSBackGroundErrorEvent ErrorHandler,
													PRIDAZO.SecureStorage.WebDavQueueClientLibrary.MSSSBackGroundProgressEvent ProgressHandler){

			ParamInfo = ParamInfoObject;
			// Built before the clients because every later method reads reports and file info
			// through it.
			BackupInfo = new PRIDAZO.AlnoRo.BackupInfoLibrary.MLWBackupInfoClass(ParamInfo);

			QueueClient = new PRIDAZO.SecureStorage.WebDavQueueClientLibrary.MSSSWebDavQueueClientClass();
			// This client gets the versioning and CGI URLs, which the report-list and CGI calls in
			// the repair process go through.
			QueueClient.SetEnvironmentEx(	ParamInfo.szInstallPath,
											ParamInfo.szWorkFolder,
											ParamInfo.iSplitSize,
											ParamInfo.szConnectUrl,
											ParamInfo.szConnectVersioningUrl,
											ParamInfo.szConnectCgiUrl,
											ParamInfo.szUserID, ParamInfo.szPassword,
											ParamInfo.iTimeOut,
											ParamInfo.szProxyAddress,ParamInfo.iProxyPort,ParamInfo.szProxyUserName,ParamInfo.szProxyPassword,
											ParamInfo.iRetry,
											ParamInfo.iInterval,
											ParamInfo.bGlobalProxyUse,
											PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass.WebDAVType.API_VERSIONING);
			// This client gets empty versioning and CGI URLs and the plain WEBDAV type; it serves
			// property access and physical-path lookup.
			QueueDavClient = new PRIDAZO.SecureStorage.WebDavQueueClientLibrary.MSSSWebDavQueueClientClass();
			QueueDavClient.SetEnvironmentEx(ParamInfo.szInstallPath,
											ParamInfo.szWorkFolder,
											ParamInfo.iSplitSize,
											ParamInfo.szConnectUrl,
											"",
											"",
											ParamInfo.szUserID, ParamInfo.szPassword,
											ParamInfo.iTimeOut,
											ParamInfo.szProxyAddress,ParamInfo.iProxyPort,ParamInfo.szProxyUserName,ParamInfo.szProxyPassword,
											ParamInfo.iRetry,
											ParamInfo.iInterval,
											ParamInfo.bGlobalProxyUse,
											PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass.WebDAVType.WEBDAV);

			// Stored without going through the event accessors; either handler may be null, which
			// BackGroundError and BackGroundProgress check before invoking.
			BackGroundErrorHandler		= ErrorHandler;
			BackGroundProgressHandler	= ProgressHandler;

		}


		/// <summary>
		/// 機能
		///		LeWin最適化ライブラリデストラクタ
		/// 引数
		///		なし
		/// 戻り値
		///		なし
		/// </summary>
		~MLWOptimizationClass(){
			// Only drops the references; no close or abort method is called on either client here.
			if(QueueClient != null){
				QueueClient = null;
			}
			if(QueueDavClient != null){
				QueueDavClient = null;
			}
			if(ReportList != null){
				ReportList = null;
			}
			if(BackupInfo != null){
				BackupInfo = null;
			}
		}

		/// <summary>
		/// 機能
		///		LastError取得
		/// 引数
		///		なし
		/// 戻り値
		///		LastError
		/// </summary>
		public string	GetLastErrorMessage(){
			return(LastError);
		}

		/// <summary>
		/// 機能
		///		バックグラウンドエラーイベント
		/// 引数
		///		object		呼び元オブジェクト
		///		string		エラーメッセージ
		///		MessageType	メッセージタイプ
		/// 戻り値
		///		なし
		/// </summary>
		private void BackGroundError(object	Sender,string Error,MSSSBaseMessageQueueDataClass.MessageType EventType,string ErrorInfo){
			if(BackGroundErrorHandler != null){
				// Forwards with this instance as sender, not the Sender it received.
				BackGroundErrorHandler(this,Error,EventType,ErrorInfo);
			}
		}

		/// <summary>
		/// 機能
		///		バックグラウンド進捗状態イベント
		/// 引数
		///		object		呼び元オブジェクト
		///		MessageType	メッセージタイプ
		///		int			現在位置
		///		int			現在アイテム
		/// 戻り値
		///		なし
		/// </summary>
		private void BackGroundProgress(object Sender,MSSSBaseMessageQueueDataClass.MessageType EventType ,int NowCount ,int MaxNum,string EventInfo) {
			// Clamps the count so a handler never sees it above MaxNum; callers pass 100 as
			// MaxNum, so a computed 101 percent is reported as 100.
			if(NowCount > MaxNum){
				NowCount = MaxNum;
			}
			if(BackGroundProgressHandler != null){
				BackGroundProgressHandler(this,EventType ,NowCount, MaxNum,EventInfo);
			}
		}

		/// <summary>
		/// 機能
		///		Queue用バックグラウンドエラーイベント
		/// 引数
		///		object		呼び元オブジェクト
		///		string		エラーメッセージ
		///		MessageType	メッセージタイプ
		/// 戻り値
		///		なし
		/// </summary>
		private void QueueBackGroundError(object Sender,string Error,MSSSBaseMessageQueueDataClass.MessageType EventType,string ErrorInfo){
			// Casts the sender to a queue client, so this handler only suits events raised by
			// MSSSWebDavQueueClientClass.
			MSSSWebDavQueueClientClass	QueueClient = (MSSSWebDavQueueClientClass)Sender;

			// ABORT events are dropped without forwarding and without setting BackgroundErrorFlag.
			if(EventType == MSSSBaseMessageQueueDataClass.MessageType.ABORT){
				return;
			}
			// Any other error stops the sending client's queue thread first, then reaches the
			// caller's handler, and then marks the flag that RepairOptimizeProcess polls.
			QueueClient.AbortQueueThread();
			if(BackGroundErrorHandler != null){
				BackGroundErrorHandler(this,Error,EventType,ErrorInfo);
			}
			BackgroundErrorFlag = true;
		}
		/// <summary>
		/// Progress from queue threads is discarded; the loops in this class report their own
		/// progress instead.
		/// </summary>
		private void QueueBackGroundProgress(object Sender,MSSSBaseMessageQueueDataClass.MessageType EventType ,int NowCount ,int MaxNum,string EventInfo){
		}



		/// <summary>
		/// 機能
		///		最適化リスト作成用内部メソッド
		/// 引数
		///		CompleteList				：完全同期単位のリスト
		/// 戻り値
		///		true						：生成成功
		///		false						：生成失敗
		/// </summary>
		private bool	GroupingCompleteList(ref ArrayList	CompleteList)
		{
			// Walks the groups from last to first. Every row of the group before a non-empty group
			// gets NextVersion set to the TargetVersion of that group's last row. Then every row
			// of the final group gets NextVersion "". Example: groups [v1], [v2,v3], [v4] leave v1
			// pointing at v3, v2 and v3 at v4, and v4 at "". An empty group leaves the group
			// before it unchanged. An empty outer list makes CompleteList[-1] throw, which the
			// catch turns into false.
			bool	RetValue = false;
			try{
				for(int Index=CompleteList.Count-1;Index >= 0;Index--)
				{
					ArrayList	NowList = null;
					ArrayList	PrevList = null;
					MLWOptimizationDataSet.OptimizationVersionListRow	UpdateRow = null;
					int			PrevIndex = 0;

					NowList = (ArrayList)CompleteList[Index];
					if(NowList.Count == 0){
						// 通常無し
						continue;
					}
					UpdateRow = (MLWOptimizationDataSet.OptimizationVersionListRow)NowList[NowList.Count-1];
					PrevIndex = Index-1;
					if(PrevIndex >= 0){
						// 前回アイテムあり
						PrevList = (ArrayList)CompleteList[PrevIndex];
						foreach(MLWOptimizationDataSet.OptimizationVersionListRow PreRow in PrevList){
							PreRow.NextVersion = UpdateRow.TargetVersion;
						}
					}
				}
				{
					ArrayList	NowList = null;
					NowList = (ArrayList)CompleteList[CompleteList.Count-1];
					foreach(MLWOptimizationDataSet.OptimizationVersionListRow NowRow in NowList){
						// 通常リスト最終
						NowRow.NextVersion = "";
					}
				}
				RetValue = true;
			}catch(Exception e){
				LastError = e.Message;
				RetValue = false;
			}
			return(RetValue);
		}


		/// <summary>
		/// 機能
		///		最適化作成メソッド
		/// 引数
		///		ManualOperation					：手動操作
		/// 戻り値
		///		最適化リスト					：最適化リスト
		/// 備考
		///		削除対象ファイル未作成
		/// </summary>
		public MLWOptimizationDataSet	GetOptimizationVersionList(bool	ManualOperation){
			// Returns null with LastError set when the report list cannot be read or the mode
			// rules forbid pruning; otherwise returns one version row per report, oldest first,
			// with no row flagged for optimization.
			MLWOptimizationDataSet		RetValue = null;
			ArrayList					AllList = null;
			ArrayList					CompleteList = null;
			string						ErrorMsg = "";
			int							CompleteCount = 0;
			int							NowCompleteCount = 0;
			
			try{
				// Always reloads, and caches the result in ReportList for GetOptimizationFileList
				// and later calls.
				ReportList = BackupInfo.GetBackupInfo(ref ErrorMsg);
				if(ReportList == null){
					LastError = ErrorMsg;
					RetValue = null;
					return(RetValue);
				}

				foreach(MLWBackupInfoList.ReportListRow ReportObj in ReportList.ReportList){
					if(ReportObj.Complete){
						CompleteCount++;
					}
				}
				// NowCompleteCount is lowered inside the loop once a complete report has been
				// passed, so while a report is handled it counts the complete syncs from that
				// report onward.
				NowCompleteCount = CompleteCount;

				// 削除対象作成
				if(ParamInfo.bSubVersion){
					// 縮退運転有り
					if(ManualOperation){
						// 手動オペレーション可能
					}else{
						// Automatic mode: with no complete sync nothing can be pruned. Example for
						// iKeepGenerations 3: four complete syncs proceed; exactly three proceed
						// only when the first row of ReportList is not complete; two or fewer are
						// rejected.
						if(CompleteCount < 1){
							// 完全同期が１回未満であり、何も作業が出来ない
							LastError = "バックアップデータが存在しません。最適化する事はできませんでした。";
							RetValue = null;
							return(RetValue);
						}
						// The CompleteCount > 1 test also rejects a single complete sync when
						// iKeepGenerations is 0.
						if(CompleteCount > ParamInfo.iKeepGenerations && CompleteCount > 1){
							// 手動オペ不可、保存世代超、２履歴以上
						}else if(CompleteCount == ParamInfo.iKeepGenerations){
							// 最適化ライブラリを通した履歴作成時
							// 丁度保存世代数で、最終反映情報は完全同期ではない場合は、その情報が
							// 反映を取り消された情報である可能性がある。
							// その判断は難しいので、以下の条件を書いて判断しなくする。
							if(ReportList.ReportList[0].Complete){
								// 最終反映情報が完全同期である場合はリジェクトする
								LastError = "重要なバックアップ情報のみ存在する為、履歴データを最適化して空き容量を増やす事ができません。";
								RetValue = null;
								return(RetValue);
							}
						}else{
							// 手動オペ不可、保存世代未満
							LastError = "重要なバックアップ情報のみ存在する為、履歴データを最適化して空き容量を増やす事ができません。";
							RetValue = null;
							return(RetValue);
						}
					}
				}else{
					// 縮退運転無し
					if(ParamInfo.bMirrorDelete){
						// 手動削除有り
						LastError = "手動削除が指定されている為、自動最適化による空き容量確保は行いませんでした。";
						RetValue = null;
						return(RetValue);
					}else{
						// 完全運転のみ可能
						if(CompleteCount < 1){
							// 完全同期が１回未満であり、何も作業が出来ない
							LastError = "バックアップデータが存在しません。最適化する事はできませんでした。";
							RetValue = null;
							return(RetValue);
						}
						if(CompleteCount <= 1){
							// 完全同期が１回分のみ
							LastError = "バックアップ履歴が1回分しかない為、最適化して空き容量を増やす事ができません。";
							RetValue = null;
							return(RetValue);
						}
					}
				}

				RetValue = new MLWOptimizationDataSet();
				MLWBackupInfoList.ReportListRow[]	AllSelect = null;

				string	PrevVersion			= "";
				string	PrevComment			= "";
				string	PrevDateTime		= "";
				string	PrevActivityName	= "";
				long	OptimizeSize		= 0;
				bool	PrevComplete		= false;
				bool	PrevSaveFlag		= false;
				DateTime	StartDate		= DateTime.MinValue;
				DateTime	EndDate			= DateTime.MinValue;
				DateTime	Date			= DateTime.MinValue;

				// 全報告情報リスト作成(先頭から)
				AllList			= new ArrayList();
				CompleteList	= new ArrayList();

				// An empty filter selects every row; sorting on CreateDateTime ascending puts the
				// oldest report first.
				AllSelect = (MLWBackupInfoList.ReportListRow[])ReportList.ReportList.Select("","CreateDateTime ASC");

				foreach(MLWBackupInfoList.ReportListRow ReportObj in AllSelect){
					// TargetVersionを作成
					MLWOptimizationDataSet.OptimizationVersionListRow listRow = null;
					// Each report's row is emitted one iteration later, once the following report
					// is known. With reports v1, v2, v3, iteration v2 emits target v1 with next
					// v2, iteration v3 emits v2 with next v3, and the block after the loop emits
					// v3 with next "".
					if(PrevVersion.Length > 0){
						// 一件目で無い場合
						listRow = RetValue.OptimizationVersionList.NewOptimizationVersionListRow();
						listRow.TargetVersion	= PrevVersion;
						listRow.NextVersion		= ReportObj.VersionName;
						listRow.NextRevision	= ReportObj.VersionName;
						listRow.Comment			= PrevComment;
						listRow.OptimizeSize	= OptimizeSize;
						listRow.OptmizeFlag		= false;
						listRow.SaveFlag		= PrevSaveFlag;
						listRow.CompleteFlag	= PrevComplete;
						listRow.CreateDateTime	= PrevDateTime;
						listRow.ActivityName	= PrevActivityName;
						listRow.StartDateTime	= StartDate;
						listRow.EndDateTime		= EndDate;
						listRow.CreateDateTimeFull= Date;
					}
					PrevVersion			= ReportObj.VersionName;
					PrevComment			= ReportObj.Comment;
					// Formats a 17-digit sortable stamp: four-digit year, two digits each for
					// month, day, hour, minute and second, and three for milliseconds.
					PrevDateTime		= string.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6:D3}",
											ReportObj.CreateDateTime.Year,
											ReportObj.CreateDateTime.Month,
											ReportObj.CreateDateTime.Day,
											ReportObj.CreateDateTime.Hour,
											ReportObj.CreateDateTime.Minute,
											ReportObj.CreateDateTime.Second,
											ReportObj.CreateDateTime.Millisecond);
					PrevActivityName	= ReportObj.ActivityName;
					OptimizeSize		= ReportObj.OptimizeSize;
					StartDate			= ReportObj.StartDateTime;
					EndDate				= ReportObj.EndDateTime;
					Date				= ReportObj.CreateDateTime;
					// A row whose report was complete closes the current group. With C marking
					// complete, v1(C) v2 v3(C) v4 gives the groups [v1], [v2,v3], [v4], so every
					// group except possibly the last ends at a complete sync.
					if(PrevComplete){
						NowCompleteCount--;

						// 完全同期
						if(listRow != null){
							CompleteList.Add(listRow);
						}
						AllList.Add(CompleteList);
						CompleteList = null;
						CompleteList = new ArrayList();
					}
					else {
						if(listRow != null){
							CompleteList.Add(listRow);
						}
					}

					// Decides SaveFlag for the current report; it is applied to the row emitted on
					// the next iteration. With sub-version mode and iKeepGenerations 2, a report
					// with 3 complete syncs from it onward is not saved, with exactly 2 it is
					// saved only if it is itself complete, and with 1 or 0 it is saved.
					if(ParamInfo.bSubVersion){
						// 縮退有効
						if(NowCompleteCount <= ParamInfo.iKeepGenerations){
							// 保存世代以下
							PrevSaveFlag = true;
							if(NowCompleteCount > ParamInfo.iKeepGenerations - 1){
								// 保存世代前のリスト
								if(!ReportObj.Complete){
									// 次が未完全同期
									PrevSaveFlag = false;
								}else {
									// 次が完全同期
									PrevSaveFlag = true;
								}
							}
						}else{
							// 保存世代以上
							PrevSaveFlag = false;
						}

					}else{
						// 縮退無効
						if(NowCompleteCount<=1){
							// バージョンが未完全
							PrevSaveFlag = true;
						}else{
							// バージョンが完成している
							PrevSaveFlag = false;
						}
					}

					// Updated last because the grouping step above must still see whether the
					// previous report was complete.
					PrevComplete		= ReportObj.Complete;
					listRow				= null;
				}
				// 最終行
				if(PrevVersion.Length > 0){
					// ループの行を修正
					MLWOptimizationDataSet.OptimizationVersionListRow listRow = null;

					listRow = RetValue.OptimizationVersionList.NewOptimizationVersionListRow();
					listRow.TargetVersion	= PrevVersion;
					listRow.NextVersion		= "";
					listRow.NextRevision	= "";
					listRow.Comment			= PrevComment;
					listRow.OptimizeSize	= OptimizeSize;
					listRow.OptmizeFlag		= false;
					listRow.SaveFlag		= true;
					listRow.CompleteFlag	= PrevComplete;
					listRow.CreateDateTime	= PrevDateTime;
					listRow.ActivityName	= PrevActivityName;
					listRow.StartDateTime	= StartDate;
					listRow.EndDateTime		= EndDate;
					listRow.CreateDateTimeFull= Date;

					if(listRow != null){
						CompleteList.Add(listRow);
					}
					AllList.Add(CompleteList);
				}

				// Rewrites NextVersion across groups; NextRevision keeps the immediately following
				// version, which GetOptimizationFileList relies on.
				if(!GroupingCompleteList(ref AllList)){
					RetValue = null;
					return(RetValue);
				}

				// TargetVersion作成完了
				foreach(ArrayList VersionList in AllList)
				{
					foreach(MLWOptimizationDataSet.OptimizationVersionListRow VersionPartition in VersionList){
						RetValue.OptimizationVersionList.AddOptimizationVersionListRow(VersionPartition);
					}
				}
				
			}catch(Exception e){
				LastError = e.Message;
				RetValue = null;
			}finally{
				if(CompleteList != null){
					CompleteList = null;
				}
				if(AllList != null){
					AllList = null;
				}
			}

			return(RetValue);
		}


		/// <summary>
		/// 機能
		///		最適化リスト作成用内部メソッド
		/// 引数
		///		OptimizationList				：最適化リスト
		///		VersionListRow					：バージョンリスト行
		///		OptimizeSize					：削除サイズ
		///		ProcessMax						：プロセスMAX
		///		ProcessNow						：現在プロセス
		///		TargetList						：比較対象リスト
		/// 戻り値
		///		true							：生成成功
		///		false							：生成失敗
		/// </summary>
		private bool	RecursiveOptimizationFileList(ref	MLWOptimizationDataSet						OptimizationList,
													  ref	MLWOptimizationDataSet.OptimizationVersionListRow	VersionListRow,
													  ref	long										OptimizeSize,
													  ref	long										ProcessMax,
													  ref	long										ProcessNow,
													  MLWBackupInfoList									TargetList,
													  MLWBackupInfoList.ReportListRow					TargetReportRow,
													  MLWBackupInfoList.ReportListRow					NextReportRow){

			// For each non-collection file in TargetList, looks the file up in the target version
			// and then in the next version. It lists the file for deletion when it is absent from
			// the next version, or when its DAV path or activity differs there, and the server
			// still holds at least one physical copy. ProcessMax is reset to the file count, while
			// ProcessNow continues from the caller's value.
			bool	RetValue = false;
			string	ErrorMsg = "";
			int		Percent = 0;
			try{
				ProcessMax = TargetList.FileList.Count;
				foreach(MLWBackupInfoList.FileListRow FileListRow in TargetList.FileList){
					string	FilePath = FileListRow.FileName;
					MLWBackupInfoList.FileListRow	NextFileRow = null;
					ArrayList	DavList = null;
					bool	SizeCheck = false;
					bool	PathCheck = false;

					try{
						// Example: ProcessNow 25 of ProcessMax 200 gives 25 / 2.0 = 12 percent; a
						// carried-over ProcessNow above ProcessMax is clamped to 100 by
						// BackGroundProgress.
						Percent = (int)(ProcessNow==0 ? 0 : ProcessNow/ (ProcessMax/100d));
						BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.CHCECK,Percent,100
							,string.Format("{0} ファイル情報のチェック中・・・",FileListRow.FileName));
						ProcessNow++;
						if(FileListRow.Collection){
							continue;
						}
						// 現在のバージョン内のファイル検索キーアクティビティも
						if(!BackupInfo.GetFileInfo(FileListRow,TargetReportRow.VersionName,TargetReportRow.ActivityName,ref ErrorMsg,ref SizeCheck)){
							LastError = ErrorMsg;
							RetValue = false;
							return(RetValue);
						}
						// WebDAVファイルパスが存在しない場合は無視
						if(FileListRow.DavFilePath.Length == 0){
							// WebDA存在しないパス
							continue;
						}else {
							// パスが存在する場合は削除の確立あり
							// 遡り、次のファイル情報が一致しているかを調査
							NextFileRow = BackupInfo.GetFileInfo(FilePath,NextReportRow.VersionName,NextReportRow.ActivityName,ref ErrorMsg,ref SizeCheck);
							if(NextFileRow == null){
								LastError = ErrorMsg;
								RetValue = false;
								return(RetValue);
							}
							// A false SizeCheck from the next-version lookup is treated as the
							// file being absent from that version.
							if(!SizeCheck){
								// 次のバージョンにファイルが存在しない
								PathCheck = true;
							}
							else if(FileListRow.DavFilePath.CompareTo(NextFileRow.DavFilePath) != 0){
								// パス違う 
								PathCheck = true;
							}
							else if(FileListRow.ActivityName.CompareTo(NextFileRow.ActivityName) != 0) {
								// アクティビティが違う
								PathCheck = true;
							}
							if(PathCheck){
								// パス違うので削除
								// DAVの物理アドレス取得
								DavList = QueueDavClient.OriginalNameToPhysicalList(FileListRow.DavFilePath);
								if(DavList == null){
									LastError = QueueDavClient.GetLastErrorMessage();
									RetValue = false;
									return(RetValue);
								}
								if(DavList.Count == 0){
									continue;
								}else{
									long	DeleteSize = 0;
									// Mode 1 counts the original file size; any other value counts
									// the archived size.
									if(ParamInfo.iSizeCheckMode == 1){
										DeleteSize = FileListRow.OriginalFileSize;
									}else {
										DeleteSize = FileListRow.ArchiveSize;
									}
									OptimizeSize += DeleteSize;
									OptimizationList.OptimizationFileList.AddOptimizationFileListRow(VersionListRow,FileListRow.DavFilePath,DeleteSize);
								}
							}
						}
					}finally{
						if(NextFileRow != null){
							NextFileRow = null;
						}
					}
				}
				RetValue = true;
			}catch(Exception e){
				LastError = e.Message;
				RetValue = false;
			}
			return(RetValue);
		}


		public bool	GetOptimizationFileList(ref MLWOptimizationDataSet	OptimizationList,int TargetVersionIndex){
			bool	RetValue = false;

			MLWBackupInfoList						AllList = null;
			MLWBackupInfoList.ReportListRow			ReportTarget = null;
			MLWBackupInfoList.ReportListRow			ReportNext	 = null;
			MLWOptimizationDataSet.OptimizationVersionListRow	VersionListRow = null;

			string	TargetVersion = "";
			string	NextVersion	  = "";
			string	ErrorMessage  = "";
			long	FileSize	  = 0;

			try{
				// Takes the row at TargetVersionIndex in table order, as built by
				// GetOptimizationVersionList, and adds file rows for the paths that changed
				// between its version and the immediately following one.
				VersionListRow = OptimizationList.OptimizationVersionList[TargetVersionIndex];
				TargetVersion = VersionListRow.TargetVersion;
				NextVersion   = VersionListRow.NextRevision;
				// The newest row has an empty NextRevision, so it can never be given a file list.
				if(NextVersion.Length == 0){
					LastError = string.Format("[{0}] この履歴データから最適化リストを作成する事はできません。",VersionListRow.Comment);
					RetValue = false;
					return(RetValue);
				}

				// レポートリスト取得
				if(ReportList == null){
					ReportList = BackupInfo.GetBackupInfo(ref ErrorMessage);
					if(ReportList == null){
						LastError = ErrorMessage;
						RetValue = false;
						return(RetValue);
					}
				}
				// レポートから比較対象のレポート取得
				foreach(MLWBackupInfoList.ReportListRow ReportRow in ReportList.ReportList){
					if(ReportRow.VersionName.CompareTo(TargetVersion)==0){
						// バージョンを比較するリスト
						ReportTarget = ReportRow;
					}
					if(ReportRow.VersionName.CompareTo(NextVersion)==0){
						// この他で世代を確認する為の情報
						ReportNext = ReportRow;
					}
				}

				// WebDAVバージョンのVersionリスト取得
				AllList = BackupInfo.GetChangePathList(NextVersion,ReportNext.ActivityName,TargetVersion,ref ErrorMessage);
				if(AllList == null){
					LastError = ErrorMessage;
					RetValue = false;
					return(RetValue);
				}
				// 更新ファイルを最適化リストに追加
				foreach(MLWBackupInfoList.ChangePathsRow ChangePathsRow in AllList.ChangePaths){
					// Skips collections, the root "/", and entries whose update type is EQUAL,
					// since an unchanged entry is still shared with the next version.
					if(ChangePathsRow.Collection == false &&
						ChangePathsRow.FileName.CompareTo("/") != 0 &&
						ChangePathsRow.UpdateType != Convert.ToInt32(MSSSWebDavClass.VersionUpdateType.EQUAL)){

						long	DeleteSize = 0;
						if(ParamInfo.iSizeCheckMode == 1){
							DeleteSize = ChangePathsRow.OriginalFileSize;
						}else {
							DeleteSize = ChangePathsRow.ArchiveSize;
						}
						OptimizationList.OptimizationFileList.AddOptimizationFileListRow(VersionListRow,ChangePathsRow.DavFilePath,DeleteSize);
						FileSize += DeleteSize;
					}
				}
				// The total is written both to the version row and to the report row, so the
				// cached report info shown later carries the new size.
				VersionListRow.OptimizeSize = FileSize;
				ReportTarget.OptimizeSize	= FileSize;

				// A failed cache write returns false even though the file rows have already been
				// added to OptimizationList.
				if(!BackupInfo.WriteCacheBackupInfo(ReportTarget,ref ErrorMessage)){
					LastError = ErrorMessage;
					RetValue = false;
					return(RetValue);
				}
				BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.CHCECK,100,100
					,string.Format("{0} ファイル情報チェック完了",OptimizationList.OptimizationVersionList[TargetVersionIndex].Comment));
				RetValue = true;
			}catch(Exception e){
				LastError = e.Message;
				RetValue = false;
			}finally{
				if(VersionListRow != null){
					VersionListRow = null;
				}
			}
			return(RetValue);
		}

		public bool	SetOptimizeInfo(string OldVersionName,string OldActivityName,int	OptimizeCount){
			string[]	PropValue = new string[ActivityInfoPropNames.Length];
			bool		ApiStatus = false;
			bool		RetValue = false;

			try{
				// The property write goes through the client's queue thread, so it is started
				// first. ApiStatus stays true until QueueThreadEnd, so any early return or
				// exception aborts the thread in finally.
				QueueDavClient.QueueThreadStart(new MSSSBackGroundErrorEvent(QueueBackGroundError),
					new MSSSBackGroundProgressEvent(QueueBackGroundProgress));
				ApiStatus = true;

				PropValue[0] = OldVersionName;
				PropValue[1] = OldActivityName;
				// Stored as a decimal string; GetOptimizeInfo converts it back and falls back to
				// 0.
				PropValue[2] = Convert.ToString(OptimizeCount);

				if(!QueueDavClient.SetProperty(ActivityInfo_Collection,ActivityInfoPropNames,PropValue)){
					LastError = QueueDavClient.GetLastErrorMessage();
					RetValue = false;
					return(RetValue);
				}
				ApiStatus = false;
				QueueDavClient.QueueThreadEnd();

				RetValue = true;
				
			}catch(Exception e){
				LastError = e.Message;
				RetValue = false;
			}finally{
				if(ApiStatus){
					QueueDavClient.AbortQueueThread();
				}
			}
			return(RetValue);
		}

		public bool	GetOptimizeInfo(out string OldVersionName,out string OldActivityName,out int OptimizeCount){
			string[]	PropValue = new string[ActivityInfoPropNames.Length];
			bool		RetValue = false;

			OldVersionName	= "";
			OldActivityName = "";
			OptimizeCount	= 0;

			try{
				// Reads directly without starting a queue thread; the outputs were already reset,
				// so a failure leaves them empty and 0.
				if(!QueueDavClient.GetProperties(ActivityInfo_Collection,ActivityInfoPropNames,out PropValue)){
					LastError = QueueDavClient.GetLastErrorMessage();
					RetValue = false;
					return(RetValue);
				}
				OldVersionName	= PropValue[0];
				OldActivityName	= PropValue[1];
				try{
					// A count that does not parse as a number becomes 0 instead of failing the
					// read.
					OptimizeCount	= Convert.ToInt32(PropValue[2]);
				}catch(Exception){
					OptimizeCount = 0;
				}
				RetValue = true;
			}catch(Exception e){
				LastError = e.Message;
				RetValue = false;
			}
			return(RetValue);
		}
		public bool SetOptimizeDumpInfo(string ProcessInfo,string NowVersion){
			string[]	PropValue = new string[DumpPropertyNames.Length];
			bool		ApiStatus = false;
			bool		RetValue = false;

			try{
				// Same start, write, end and abort-on-failure pattern as SetOptimizeInfo. Passing
				// two empty strings clears the stored stage, which CheckOptimizeProcess reads as
				// no pending repair.
				QueueDavClient.QueueThreadStart(new MSSSBackGroundErrorEvent(QueueBackGroundError),
					new MSSSBackGroundProgressEvent(QueueBackGroundProgress));
				ApiStatus = true;

				PropValue[0] = ProcessInfo;
				PropValue[1] = NowVersion;

				if(!QueueDavClient.SetProperty(ActivityInfo_Collection,DumpPropertyNames,PropValue)){
					LastError = QueueDavClient.GetLastErrorMessage();
					RetValue = false;
					return(RetValue);
				}
				ApiStatus = false;
				QueueDavClient.QueueThreadEnd();

				RetValue = true;
				
			}catch(Exception e){
				LastError = e.Message;
				RetValue = false;
			}finally{
				if(ApiStatus){
					QueueDavClient.AbortQueueThread();
				}
			}
			return(RetValue);
		}

		public bool	GetOptimizeDumpInfo(out string ProcessInfo,out string NowVersion,out string DumpStart,out string DumpEnd){
			MSSSWebDavFileListSet	DavList	= null;
			string[]	PropValue = new string[DumpPropertyNames.Length];
			int			Index = 0;
			ArrayList	DumpList = null;
			bool		PropExist = false;
			bool		RetValue = false;

			ProcessInfo		= "";
			NowVersion		= "";
			DumpStart		= "";
			DumpEnd			= "";

			try{
				// プロパティ存在チェック
				if(!QueueDavClient.IsExist(ActivityInfo_Collection,out PropExist)){
					LastError = QueueDavClient.GetLastErrorMessage();
					RetValue = false;
					return(RetValue);
				}
				if(PropExist == false){
					RetValue = true;
					return(RetValue);
				}
				// プロパティ情報取得
				if(!QueueDavClient.GetProperties(ActivityInfo_Collection,DumpPropertyNames,out PropValue)){
					LastError = QueueDavClient.GetLastErrorMessage();
					RetValue = false;
					return(RetValue);
				}
				ProcessInfo	= PropValue[0];
				NowVersion	= PropValue[1];
				// SVN比較
				DumpList = GetOptimizeDumpList();
				if(DumpList == null){
					RetValue = false;
					return(RetValue);
				}
				if(DumpList.Count > 0){
					// リロード中なら残りのwebdavのバージョンを圧縮ファイルから計算
					if(ProcessInfo.CompareTo(ProcessInfo_DumpLoad) == 0){
						DavList = QueueClient.ReportList("","",true,false);
						if(DavList == null){
							LastError = QueueClient.GetLastErrorMessage();
							RetValue = false;
							return(RetValue);
						}
						if(DavList.WebDAVReportList.Count > 0){
							Index = Convert.ToInt32(DavList.WebDAVReportList[0].VersionName,10);
							if(Index < DumpList.Count){
								NowVersion = Convert.ToString((int)DumpList[Index],10);
							}else{
								NowVersion = Convert.ToString((int)DumpList[DumpList.Count-1] + 1,10);
							}
						}
					}
					// Smallest and largest dump versions; both stay empty when no dump exists.
					DumpStart	= Convert.ToString((int)DumpList[0],10);
					DumpEnd		= Convert.ToString((int)DumpList[DumpList.Count-1],10);
				}

				RetValue = true;
			}catch(Exception e){
				LastError = e.Message;
				RetValue = false;
			}finally{
				DumpList = null;
			}
			return(RetValue);
		}

		public System.Collections.ArrayList	GetOptimizeDumpList()
		{
			string[]	DumpList = null;
			char[]		DumpSplit = {'-'};
			ArrayList	RetValue = null;

			try{
				// Asks the server CGI for the dump names of the collection; a failure returns
				// null, while a success with no usable names returns an empty list.
				if(!QueueClient.CGICallDumpListSVN(ParamInfo.szCollection,out DumpList)){
					LastError = QueueClient.GetLastErrorMessage();
					RetValue = null;
					return(RetValue);
				}
				RetValue = new ArrayList();
				foreach(string DumpPath in DumpList){
					string[]	DumpInfo = null;
					try{
						string[]	DumpSplitList = null;
						string	VersionInfo = "";
						int		IntVersion = -1;
						try{
							// Removes "dump" and splits the rest on '-', adding each number once.
							// Example: "dump10-12" adds 10 and 12. In "dump10-x" the 10 is kept,
							// and the exception on "x" skips the rest of that name.
							VersionInfo = DumpPath.Replace("dump","");
							DumpSplitList = VersionInfo.Split(DumpSplit);
							foreach(string DumpVersion in DumpSplitList){
								if(DumpVersion.Length > 0){
									IntVersion = Convert.ToInt32(DumpVersion,10);
									if(RetValue.Contains(IntVersion) == false){
										RetValue.Add(IntVersion);
									}
								}
							}
						}catch(Exception) {
							continue;
						}
					}finally{
						DumpInfo = null;
					}
				}
				// ソート
				if(RetValue.Count > 0){
					// Sorts the boxed ints ascending, so index 0 is the oldest dump and the last
					// index the newest; callers rely on this order.
					RetValue.Sort();
				}
			}catch(Exception e){
				LastError = e.Message;
				RetValue = null;
			}finally{
				DumpList = null;
			}
			return(RetValue);
		}




		/// <summary>
		/// 機能
		///		最適化メソッド
		/// 引数
		///		OptimizeList					：対象リスト
		/// 戻り値
		///		正常終了						：true
		///		異常終了						：false
		/// </summary>
		public bool	ExecuteOptimize(MLWOptimizationDataSet	OptimizeList){
			// Requires at least one row flagged in OptimizeList. Deletes the physical files of
			// every flagged version, clears those flags, removes activity collections that end up
			// with no files, and stores the optimize counter. Any failed lookup or delete stops at
			// once, leaving the files deleted so far gone.
			bool		RetValue				= false;
			string		ErrorMsg				= "";
			string		ReportListErrorMsg		= "";
			string		TargetVersion			= "";
			string		ActivityName			= "";
			string		ReportListVersion		= "";
			string		ReportListActivityName	= "";
			int			ReportListCount			= 0;
			int			MaxNum					= 0;
			int			NowPos					= 0;
			int			Percent					= 0;
			int			MaxDelete				= 0;
			MLWOptimizationDataSet.OptimizationFileListRow[] ArrowList = null;
			bool		ClientAbort				= false;
			bool		DeleteComplete			= false;
			bool		ChangeFlag				= false;

			try{
				// 現在の情報を取得
				if(!QueueClient.GetActivityInfo(out TargetVersion,out ActivityName,
													out ReportListErrorMsg,out ReportListVersion,
													out ReportListActivityName,out ReportListCount)){
					LastError = QueueClient.GetLastErrorMessage();
					RetValue = false;
					return(RetValue);
				}

				// 履歴(セッション)から１つでも削除フラグが立ってるものが無いか
				foreach(MLWOptimizationDataSet.OptimizationVersionListRow VersionRow in OptimizeList.OptimizationVersionList){
					if(VersionRow.OptmizeFlag){
						ChangeFlag = true;
						break;
					}
				}
				if(!ChangeFlag){
					LastError = "最適化対象の履歴が指定されていません。";
					RetValue = false;
					return(RetValue);
				}
				MaxNum = OptimizeList.OptimizationVersionList.Count;
				NowPos = 0;
				ReportListVersion = "";
				ReportListActivityName = "";
				// Counts this run, so the stored count rises by one per successful call.
				ReportListCount ++;

				// First pass: sums file rows of flagged versions for the progress maximum, and
				// records the first unflagged version that follows a flagged one. Example:
				// v1(flag) v2(flag) v3 v4 records v3; if no unflagged row follows, an empty
				// version is stored.
				foreach(MLWOptimizationDataSet.OptimizationVersionListRow VersionRow in OptimizeList.OptimizationVersionList){

					Percent = (int)(NowPos==0 ? 0 : NowPos/ (MaxNum/100d));
					BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.CHCECK,Percent,100
						,string.Format("{0} 履歴情報をチェック中・・・",VersionRow.Comment));
					NowPos++;
					if(VersionRow.OptmizeFlag){
						// 削除フラグが立っている
						ArrowList = VersionRow.GetOptimizationFileListRows();
						MaxDelete	+= ArrowList.Length;
						DeleteComplete = true;
					}else if(DeleteComplete){
						// 削除フラグが立っていない場合
						// かつ、１つでも削除対象が発見されている場合
						if(ReportListVersion.Length==0){
							// 且つ、未だ最新の情報が反映されていない場合。
							ReportListVersion = VersionRow.TargetVersion;
							ReportListActivityName = VersionRow.ActivityName;
						}
					}
				}

				MSSSWebDavQueueClientClass	RepairQueueDavClient = null;
				MSSSWebDavFileListSet		DavList = null;
				ArrayList					RepairList = null;
				ArrayList					ScanActivity = null;
				char[]						DeleteSplit = {'/'};
				try{
					// A separate WEBDAV client whose queue thread runs only during the deletes,
					// independent of QueueDavClient, which SetOptimizeInfo starts and ends itself.
					RepairQueueDavClient = new PRIDAZO.SecureStorage.WebDavQueueClientLibrary.MSSSWebDavQueueClientClass();
					RepairQueueDavClient.SetEnvironmentEx(ParamInfo.szInstallPath,
											ParamInfo.szWorkFolder,
											ParamInfo.iSplitSize,
											ParamInfo.szConnectUrl,
											"",
											"",
											ParamInfo.szUserID, ParamInfo.szPassword,
											ParamInfo.iTimeOut,
											ParamInfo.szProxyAddress,ParamInfo.iProxyPort,ParamInfo.szProxyUserName,ParamInfo.szProxyPassword,
											ParamInfo.iRetry,
											ParamInfo.iInterval,
											ParamInfo.bGlobalProxyUse,
											PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass.WebDAVType.WEBDAV);

					MaxNum = MaxDelete;
					NowPos = 0;
					RepairList	 = new ArrayList();
					ScanActivity = new ArrayList();
					// Second pass, one queue thread per flagged version: every file's physical
					// paths are resolved and deleted one by one. ClientAbort marks the running
					// thread so the finally block aborts it on an early return.
					foreach(MLWOptimizationDataSet.OptimizationVersionListRow VersionRow in OptimizeList.OptimizationVersionList){
						if(VersionRow.OptmizeFlag){
							RepairList.Add(VersionRow);
							// アクティビティリスト作成
							if(ScanActivity.Contains(VersionRow.ActivityName)==false){
								ScanActivity.Add(VersionRow.ActivityName);
							}

							ArrowList = VersionRow.GetOptimizationFileListRows();
							RepairQueueDavClient.QueueThreadStart(new MSSSBackGroundErrorEvent(QueueBackGroundError),
								new MSSSBackGroundProgressEvent(QueueBackGroundProgress));
							ClientAbort = true;
							foreach(MLWOptimizationDataSet.OptimizationFileListRow FileRow in ArrowList){
								ArrayList	WebDavPath = null;

								Percent = (int)(NowPos==0 ? 0 : NowPos/ (MaxNum/100d));
								BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.CHCECK,Percent,100
									,string.Format("{0} ファイルを削除中・・・",FileRow.DavFilePath));
								NowPos++;
								
								// DAVの物理アドレス取得
								WebDavPath = RepairQueueDavClient.OriginalNameToPhysicalList(FileRow.DavFilePath,true);
								if(WebDavPath == null){
									LastError = RepairQueueDavClient.GetLastErrorMessage();
									RetValue = false;
									return(RetValue);
								}
								foreach(string WebDavRow in WebDavPath){
									string[]	WebDAVSplit = null;
									// The second '/' segment of a physical path is taken as an
									// activity name. Example: "/a1/b/c" splits to "", "a1", …,
									// adding "a1" to the activities to rescan.
									WebDAVSplit = WebDavRow.Split(DeleteSplit);
									if(WebDAVSplit.Length > 1){
										if(WebDAVSplit[1].Length > 0){
											if(ScanActivity.Contains(WebDAVSplit[1])==false){
												ScanActivity.Add(WebDAVSplit[1]);
											}
										}
									}
									if(!RepairQueueDavClient.DeleteFile(WebDavRow)){
										LastError = RepairQueueDavClient.GetLastErrorMessage();
										RetValue = false;
										return(RetValue);
									}
								}
								WebDavPath = null;
							}
							ClientAbort = false;
							RepairQueueDavClient.QueueThreadEnd();
						}
					}

					RepairQueueDavClient.QueueThreadStart(new MSSSBackGroundErrorEvent(QueueBackGroundError),
						new MSSSBackGroundProgressEvent(QueueBackGroundProgress));
					ClientAbort = true;

					// Clears the flags in the caller's dataset, so a repeated call without
					// reflagging reports that nothing is flagged.
					foreach(MLWOptimizationDataSet.OptimizationVersionListRow Version in RepairList){
						Version.OptmizeFlag = false;
					}
					if(!BackupInfo.ClearExpandInfo(ScanActivity,ref ErrorMsg)){
						LastError = ErrorMsg;
						RetValue = false;
						return(RetValue);
					}
					// Each touched activity collection, such as "/a1/" for "a1", is listed; it is
					// deleted when it holds no non-collection entry. In either case the server's
					// cache for that activity is refreshed.
					foreach(string Activity in ScanActivity){
						string	BackupInfoPath = "/" + Activity + "/";
						DavList = RepairQueueDavClient.FileList(BackupInfoPath,"",true,false);
						bool	EmptyFlag = true;
						foreach(MSSSWebDavFileListSet.WebDavFileListRow DavRow in DavList.WebDavFileList){
							if(DavRow.Collection == false){
								EmptyFlag = false;
								break;
							}
						}
						if(EmptyFlag){
							RepairQueueDavClient.DeleteFile(BackupInfoPath);
						}
						QueueClient.CGICallActivityCacheRefresh(ParamInfo.szCollection,Activity);
					}

					ClientAbort = false;
					RepairQueueDavClient.QueueThreadEnd();

					// 削除対象変更
					// アクティビティ情報取得
					// 1.復元元アクティビティ情報保持情報
					if(!SetOptimizeInfo(ReportListVersion,ReportListActivityName,ReportListCount)){
						RetValue = false;
						return(RetValue);
					}

					// Webdavリスト更新
					ReportList = BackupInfo.GetBackupInfo(ref ErrorMsg);
					if(ReportList == null){
						LastError = ErrorMsg;
						RetValue = false;
						return(RetValue);
					}
					try{
						if(ReportListVersion.Length > 0){
							Convert.ToInt32(ReportListVersion,10);
						}
					}catch(Exception){
					}

					BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.CHCECK,100,100
						,string.Format("{0} 最適化完了",ParamInfo.szCollection));


					RetValue = true;
				}finally{
					// True only when an exit happened between QueueThreadStart and QueueThreadEnd.
					if(ClientAbort){
						RepairQueueDavClient.AbortQueueThread();
					}
					if(RepairQueueDavClient != null){
						RepairQueueDavClient = null;
					}
					if(DavList != null){
						DavList = null;
					}
					if(RepairList != null){
						RepairList = null;
					}
					if(ScanActivity != null){
						ScanActivity = null;
					}
				}
			}catch(Exception e){
				LastError = e.Message;
				RetValue = false;
			}
			return(RetValue);
		}

		public bool	CheckOptimizeProcess(out bool RepairFlag){
			// RepairFlag is true when a stage is stored on the server; the method returns false
			// only when reading the stage fails, with LastError kept from that read.
			string		ProcessInfo	= "";
			string		NowVersion	= "";
			string		DumpStart	= "";
			string		DumpEnd		= "";
			bool		RetValue	= false;

			RepairFlag = false;
			try{
				if(!GetOptimizeDumpInfo(out ProcessInfo,out NowVersion,out DumpStart,out DumpEnd)){
					// 情報取得エラー
					return(RetValue);
				}
				if(ProcessInfo.Length > 0){
					// 情報あり
					RepairFlag = true;
				}
				RetValue = true;
			}catch(Exception e){
				LastError = e.Message;
				RetValue = false;
			}
			return(RetValue);
		}
		public bool	RepairOptimizeProcess(){
			MLWBackupInfoList	Report = null;
			ArrayList			DumpList = null;
			string		ProcessInfo	= "";
			string		NowVersion	= "";
			string		DumpStart	= "";
			string		DumpEnd		= "";
			string		ErrorMsg	= "";
			int			MaxProcess	= 0;
			int			NowProcess	= 0;
			int			Percent		= 0;
			bool		RetValue	= false;

			try{
				// Starts from the stage stored on the server; with none stored, the loop below
				// does not run and the method returns true.
				if(GetOptimizeDumpInfo(out ProcessInfo,out NowVersion,out DumpStart,out DumpEnd)){
					// 情報取得成功
				}else{
					// 情報取得エラー
					return(RetValue);
				}
				// Each stage, on success, stores the next stage on the server and updates the
				// local ProcessInfo, so the following if-blocks run in the same pass. DUMP_DELETE
				// stores and sets "", which ends the loop.
				while((ProcessInfo.Length > 0)){	
					if(ProcessInfo.CompareTo(ProcessInfo_DumpOut) == 0){
						// DUMP出力中なら
						Report = BackupInfo.GetBackupInfo(ref ErrorMsg);
						if(Report == null){
							LastError = ErrorMsg;
							RetValue = false;
							return(RetValue);
						}
						MaxProcess = Report.ReportList.Count;
						NowProcess = 0;
						string	Incremental = "";
						int	NowVersionInt = -1;
						int	NextVersionInt = -1;
						// Without a stored version NextVersionInt stays -1, so every report
						// version is dumped.
						if(NowVersion.Length > 0){
							try{NextVersionInt = Convert.ToInt32(NowVersion,10);}catch(Exception){}
						}
						if(DumpEnd.Length > 0){
							Incremental = "--incremental";
						}
						foreach(MLWBackupInfoList.ReportListRow Reportlist in (MLWBackupInfoList.ReportListRow[])Report.ReportList.Select("","CreateDateTime ASC")){
							Percent = (int)(NowProcess==0 ? 0 : NowProcess/ (MaxProcess/100d));
							BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.CHCECK,Percent,100
								,string.Format("{0} 履歴情報の最適化ファイル作成中・・・",Reportlist.Comment));
							NowProcess++;

							try{
								NowVersionInt = Convert.ToInt32(Reportlist.VersionName,10);
							}catch(Exception e){
								LastError = e.Message;
								RetValue = false;
								return(RetValue);
							}
							// Example: stored version "7" with reports 5, 6, 7, 8 dumps 7 and 8.
							// The version is stored before its dump, so a restart redoes it.
							if(NowVersionInt >= NextVersionInt){
								// 現在のバージョンが更新対象以上の物
								// DUMP_ProcessInfo更新
								if(!SetOptimizeDumpInfo(ProcessInfo_DumpOut,Reportlist.VersionName)){
									RetValue = false;
									return(RetValue);
								}
								// CGICall
								if(!QueueClient.CGICallDumpOutSVN(ParamInfo.szCollection,Reportlist.VersionName,Reportlist.VersionName,Incremental)){
									LastError = QueueClient.GetLastErrorMessage();
									RetValue = false;
									return(RetValue);
								}
								if(Incremental.Length == 0){
									Incremental = "--incremental";
								}
							}
						}
						if(!SetOptimizeDumpInfo(ProcessInfo_SvnRecreate,"")){
							RetValue = false;
							return(RetValue);
						}
						ProcessInfo = ProcessInfo_SvnRecreate;
						NowVersion = "";
					}
					// Rebuilds the repository through the CGI call, then moves to DUMP_LOAD with
					// no version, which GetOptimizeDumpInfo later derives from the server.
					if(ProcessInfo.CompareTo(ProcessInfo_SvnRecreate) == 0){
						// DUMP出力済みのSVNリポジトリ再作成

						BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.CHCECK,100,100
							,string.Format("{0} リポジトリ再作成中・・・",ParamInfo.szCollection));
						//   fall though
						// DUMP_ProcessInfo更新
						// 再構成SVNCgi
						if(!QueueClient.CGICallRecreateSVN(ParamInfo.szCollection)){
							LastError = QueueClient.GetLastErrorMessage();
							RetValue = false;
							return(RetValue);
						}
						if(!SetOptimizeDumpInfo(ProcessInfo_DumpLoad,"")){
							RetValue = false;
							return(RetValue);
						}
						ProcessInfo = ProcessInfo_DumpLoad;
						NowVersion = "";
					}
					if(ProcessInfo.CompareTo(ProcessInfo_DumpLoad) == 0){
						// リポジトリ再作成中
						//   fall though
						// DUMP_ProcessInfo更新
						DumpList = GetOptimizeDumpList();
						if(DumpList == null){
							RetValue = false;
							return(RetValue);
						}
						// Rereads the stage so that, under DUMP_LOAD, NowVersion is computed from
						// the rebuilt repository and loading resumes at the first dump not yet
						// loaded.
						if(!GetOptimizeDumpInfo(out ProcessInfo,out NowVersion,out DumpStart,out DumpEnd)){
							RetValue = false;
							return(RetValue);
						}
						int	NowVersionInt = -1;
						bool QueueAbortFlag = false;
						if(NowVersion.Length > 0){
							try{NowVersionInt = Convert.ToInt32(NowVersion,10);}catch(Exception){}
						}
						// Reportのバージョン以下の物をDumpリストから削除
						MaxProcess = DumpList.Count;
						NowProcess = 0;
						BackgroundErrorFlag = false;
						// Example: dumps [3,5,8] with NowVersion "5" load 5 and 8; when NowVersion
						// is empty, NowVersionInt stays -1 and every dump is loaded.
						foreach(int DumpListInt in DumpList){
							Percent = (int)(NowProcess==0 ? 0 : NowProcess/ (MaxProcess/100d));
							BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.CHCECK,Percent,100
								,string.Format("{0} 履歴情報の最適化ファイル読み込み中・・・",DumpListInt));
							NowProcess++;
							// Fileの進捗状況

							if(DumpListInt >= NowVersionInt){
								// 対象のDUMPファイルのリポジトリ読み込み作業
								string	DumpTarget = "";
								DumpTarget = Convert.ToString(DumpListInt,10);
								// DUMP_ProcessInfo更新
								if(!SetOptimizeDumpInfo(ProcessInfo_DumpLoad,DumpTarget)){
									RetValue = false;
									return(RetValue);
								}
								// CGICall
								try{
									// Each load runs with a queue thread on QueueClient.
									// QueueAbortFlag makes the finally block abort that thread
									// when the CGI call fails or throws.
									QueueClient.QueueThreadStart(new MSSSBackGroundErrorEvent(QueueBackGroundError),
																 new MSSSBackGroundProgressEvent(QueueBackGroundProgress));
									QueueAbortFlag = true;
									if(!QueueClient.CGICallDumpLoadSVN(ParamInfo.szCollection,DumpTarget,DumpTarget)){
										LastError = QueueClient.GetLastErrorMessage();
										RetValue = false;
										return(RetValue);
									}
									QueueAbortFlag = false;
									QueueClient.QueueThreadEnd();
								}finally{
									if(QueueAbortFlag){
										QueueClient.AbortQueueThread();
									}
								}
								// エラー監視
								if(BackgroundErrorFlag){
									LastError = QueueClient.GetLastErrorMessage();
									RetValue = false;
									return(RetValue);
								}
							}
						}
						if(!SetOptimizeDumpInfo(ProcessInfo_DumpDelete,"")){
							RetValue = false;
							return(RetValue);
						}
						ProcessInfo = ProcessInfo_DumpDelete;
						NowVersion = "";
					}

					// Removes the intermediate dump files, clears the stored stage with empty
					// strings, and refreshes the activity cache for the whole collection by
					// passing an empty activity.
					if(ProcessInfo.CompareTo(ProcessInfo_DumpDelete) == 0){
						BackGroundProgress(this,MSSSBaseMessageQueueDataClass.MessageType.CHCECK,100,100
							,string.Format("{0} リポジトリ中間ファイル削除中・・・",ParamInfo.szCollection));
						//   fall though
						// DUMP出力管理ファイル削除
						if(!QueueClient.CGICallDumpDeleteSVN(ParamInfo.szCollection,"","")){
							LastError = QueueClient.GetLastErrorMessage();
							RetValue = false;
							return(RetValue);
						}
						if(!SetOptimizeDumpInfo("","")){
							RetValue = false;
							return(RetValue);
						}
						QueueClient.CGICallActivityCacheRefresh(ParamInfo.szCollection,"");
						ProcessInfo = "";
						NowVersion = "";
					}
				}
				RetValue = true;
			}catch(Exception e){
				LastError = e.Message;
				RetValue = false;
			}finally{
				DumpList = null;
			}
			return(RetValue);
		}
	}
}
