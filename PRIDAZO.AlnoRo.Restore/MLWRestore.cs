/*
 * Runs a restore as a console task: it registers with a task manager and reads the restore folder,
 * the version and an optional shared-memory selection from the command line. It then takes a read
 * lock, loads settings, sets up a WebDAV queue client and downloads each file of the chosen backup
 * version into the restore folder. All state lives in static fields shared by Main, RestoreMain
 * and the background download callbacks, so the logger, error table and task client must exist
 * before any logging or progress call. Progress goes to the UI through UpdateProgress, and each
 * call also returns whether the UI asked to stop. Each file's download runs between its own start
 * and end of the queue thread, and the callbacks check the finished file against its stored hash
 * and advance progress.
 */
using System;
using System.Collections;
using System.IO;
using PRIDAZO.AlnoRo.LogManagerLibrary;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.BackupInfoLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using PRIDAZO.SecureStorage.TaskManagerClientLibrary;
using PRIDAZO.SecureStorage.HashCodeLibrary;

namespace PRIDAZO.AlnoRo.Restore
{
	/// <summary>
	/// MLWRestore の概要の説明です。
	/// </summary>
	internal class MLWRestore
	{
		#region 初期化（共有変数）
		/// <summary>
		/// Logger used by every log helper; Main creates it before the first log call.
		/// </summary>
		static private MLWLogManagerClass log = null;
		/// <summary>
		/// Maps error numbers to message text for the log helpers and progress captions.
		/// </summary>
		static private MLWErrorDefineClass err = null;
		/// <summary>
		/// Settings filled by GetGenericInfo; InitDav and RestoreMain read connection, retry and
		/// interval values from it, so it must be loaded first.
		/// </summary>
		static private MLWBackupInfoParamClass biPrm = null;
		/// <summary>
		/// Download queue client created in InitDav and used for each file's queue thread and
		/// download.
		/// </summary>
		static private MSSSWebDavQueueClientClass queueClient = null;
		/// <summary>
		/// Task manager client; UpdateProgress sends through it, so DetailLogOutE and any progress
		/// call need Main to have assigned it.
		/// </summary>
		static private MSSSTaskManagerClientClass tcTaskClient = null;
		/// <summary>
		/// Hash generator used by ProgressHandler to check a finished download.
		/// </summary>
		static private MSSSHashCodeClass hc = null;
		/// <summary>
		/// Expected hash for each download, keyed by full local path; RestoreMain fills it before
		/// each download and ProgressHandler reads it.
		/// </summary>
		static private Hashtable hashTbl = null;
		/// <summary>
		/// Set by ErrorHandler during a download and cleared by StartDavThread, so it covers only
		/// the current file's queue run.
		/// </summary>
		static private bool bDavErrFlg = false;
		#endregion
		#region 変更禁止項目
		/// <summary>
		/// Task name passed to the task registration and to every log call.
		/// </summary>
		public const string	sMYTASK_NAME= "リストア処理";
		public const string	sNORMAL_ID	= "0";
		/// <summary>
		/// When a file's stored hash equals this marker, ProgressHandler skips the hash comparison.
		/// </summary>
		public const string sCONVERT_STR= "*** Ver 2.xx convert ***";
		#endregion
		/// <summary>
		/// Last error text set by GetGenericInfo.
		/// </summary>
		public static string	sErrorStr;

		#region 進捗情報管理
		/// <summary>
		/// Event type name that ProgressHandler counts; while it is empty, events of every type are
		/// counted.
		/// </summary>
		static string sPrg_Filter = "";
		/// <summary>
		/// Phase number sent with each update; BeginProgress raises it by one and EndProgress
		/// raises it once more.
		/// </summary>
		static int iPrg_Check = -1;
		/// <summary>
		/// LoopCnt counts whole units and ProcCnt counts hundredths of a unit; the maximum sent to
		/// the UI is LoopMax*100.
		/// </summary>
		static int iPrg_LoopCnt;
		static int iPrg_ProcCnt;
		public	static int iPrg_LoopMax;
		static string sPrg_Caption;
		static string sPrg_Pass;
		/// <summary>
		/// Once true, updates carry a blank status instead of the count text.
		/// </summary>
		static bool bPrg_EndFlg = false;
		/// <summary>
		/// Set by ProgressHandler when the UI asks to stop during a download; the download loop
		/// checks it before each file.
		/// </summary>
		static bool bAbortFlag = false;
		/// <summary>
		/// 停止時のLogOut
		/// </summary>
		private static void StopLogOut()
		{
			// ユーザー指示により処理中断
			DetailLogOutW( -44, " ユーザー指示により処理中断" );

			// The caption becomes the stop message so the last update shows why the run ended;
			// count 0 with no unit leaves the counters where they were.
			sPrg_Caption = err.GetErrorMessage( -44 );

			// 停止のUpdate
			UpdateProgress( false, "", 0, false );
		}

		/// <summary>
		/// 通常ログ出力
		/// </summary>
		/// <param name="sReportMsg">報告書用メッセージ</param>
		private static void ReportOutN(string sReportMsg)
		{
			log.ReportOut(sMYTASK_NAME, sNORMAL_ID, sReportMsg, MLWLogManagerClass.LogType.ltNORMAL);
		}

		/// <summary>
		/// 詳細ログ出力
		/// </summary>
		/// <param name="sReportMsg">報告書用メッセージ</param>
		private static void DetailLogOutN(string sReportMsg)
		{
			int iErr = 0;
			// Logged with error number 0, and the same text is used as both message and detail.
			log.DetailLogOut( sMYTASK_NAME, iErr.ToString() , sReportMsg, sReportMsg, MLWLogManagerClass.LogType.ltNORMAL );
		}

		/// <summary>
		/// 詳細ログ出力(Warning)
		/// </summary>
		private static void DetailLogOutW( int iErrorNo , string sReportMsg )
		{
			// The message text comes from the error table and sReportMsg is the detail; unlike
			// DetailLogOutE, this does not touch progress.
			log.DetailLogOut( sMYTASK_NAME, iErrorNo.ToString() , err.GetErrorMessage( iErrorNo ), sReportMsg, MLWLogManagerClass.LogType.ltWARNING );
		}

		/// <summary>
		/// 詳細ログ出力(Error)
		/// </summary>
		private static void DetailLogOutE( int iErrorNo , string sReportMsg )
		{
			// After logging, the error message becomes the progress caption and is sent with the
			// error flag, which leaves the counters unchanged.
			log.DetailLogOut( sMYTASK_NAME, iErrorNo.ToString() , err.GetErrorMessage( iErrorNo ), sReportMsg, MLWLogManagerClass.LogType.ltERROR );

			// エラーステータス表示のUpdate
			UpdateProgress( err.GetErrorMessage( iErrorNo ) );
		}

		/// <summary>
		/// 進捗状況管理の初期化
		/// </summary>
		public static void BeginProgress(string sTitle, string sPass, int iMax)
		{
			// An empty title keeps the current caption, so a later phase can change only the
			// status text.
			if(sTitle!="") sPrg_Caption = sTitle;
			sPrg_Pass = sPass;
			iPrg_LoopMax = iMax;
			// The counters start one step below zero because the UpdateProgress call below adds 1
			// and 100, so the first update shows 0/iMax. For iMax 4, four more UpdateProgress()
			// calls reach 4/4 with ProcCnt 400, which equals the maximum of 4*100.
			iPrg_LoopCnt = -1;
			iPrg_ProcCnt = -100;
			iPrg_Check++;
			UpdateProgress();
		}

		/// <summary>
		/// 進捗状況のタイトル変更
		/// </summary>
		/// <param name="sCaption">タイトル</param>
		/// <param name="sPass">処理の状態</param>
		public static void ChangeTitleProgress(string sCaption, string sPass)
		{
			// Empty strings keep the current values; nothing is sent until the next update.
			if(sCaption!="") sPrg_Caption = sCaption;
			if(sPass!="") sPrg_Pass = sPass;
		}

		/// <summary>
		/// 内部状態の報告と主経由停止処理
		/// </summary>
		/// <returns>TRUE:主から停止指示有り / FALSE:主から停止指示無し</returns>
		public static bool UpdateProgress()
		{
			// One whole step: one unit and 100 hundredths.
			return UpdateProgress(false, "", 100, true);
		}

		/// <summary>
		/// 進捗状況の更新(内部状態の報告と主経由停止処理)
		/// </summary>
		/// <param name="sErrMsg">エラーメッセージ</param>
		/// <returns>TRUE:主から停止指示有り / FALSE:主から停止指示無し</returns>
		public static bool UpdateProgress(string sErrMsg)
		{
			// The error flag makes the call send without moving the counters.
			sPrg_Caption = sErrMsg;
			return UpdateProgress(true, "", 100, true);
		}

		/// <summary>
		/// 進捗状況の更新(内部状態の報告と主経由停止処理)
		/// </summary>
		/// <param name="bErrFlg">エラーフラグ</param>
		/// <param name="sFileName">ファイル名</param>
		/// <param name="iCountUp">プロセス数の増分</param>
		/// <param name="bProcFlg">進行状況の単位を増やすフラグ</param>
		/// <returns>TRUE:主から停止指示有り / FALSE:主から停止指示無し</returns>
		public static bool UpdateProgress(bool bErrFlg, string sFileName, int iCountUp, bool bProcFlg)
		{
			bool bStopFlg = false;

			// カウンタアップ
			if(!bErrFlg)
			{
				// Counters move only on updates without an error; bProcFlg decides whether the
				// unit count moves, while iCountUp is always added to the hundredths.
				if(bProcFlg)
				{
					iPrg_LoopCnt++;
				}
				iPrg_ProcCnt += iCountUp;
			}

			// 表示メッセージの作成
			string sMsg = " ";
			// After EndProgress the count text is replaced by a blank.
			if(!bPrg_EndFlg) sMsg = string.Format("進行状況：{0}/{1}", iPrg_LoopCnt, iPrg_LoopMax);

			// 進捗状態をUIへ送信
			tcTaskClient.SendProgressInfo(sPrg_Caption, sMsg, sPrg_Pass, sFileName, iPrg_ProcCnt, iPrg_LoopMax*100, iPrg_Check, bPrg_EndFlg, bErrFlg, out bStopFlg);
			// The stop request comes back from the task manager through the out parameter, and the
			// caller decides how to stop.
			return bStopFlg;
		}

		/// <summary>
		/// 進行状態の終了処理
		/// </summary>
		/// <param name="sTitle">タイトル</param>
		/// <param name="sPass">処理状態</param>
		public static void EndProgress(string sTitle, string sPass)
		{
			// The end flag is set before BeginProgress so that its update already carries no count
			// text.
			bPrg_EndFlg = true;
			// タイトルを表示するため再描画する。
			BeginProgress(sTitle, sPass, 100);
			// Marks the final update as a phase separate from the one BeginProgress just sent.
			iPrg_Check++;

			bPrg_EndFlg = true;
			// With a maximum of 100 units, the next UpdateProgress adds 1 and 100, giving 100/100
			// and ProcCnt 10000, the full 100*100.
			iPrg_LoopCnt = 99;
			iPrg_ProcCnt = 9900;
			UpdateProgress();
		}
		#endregion

		#region DAV制御 コールバック関数
		/// <summary>
		/// 背景でのダウンロード時のエラーを受け取る
		/// </summary>
		/// <param name="Sender">起動モジュール</param>
		/// <param name="Error">エラーファイル</param>
		/// <param name="EventType">エラーのタイプ</param>
		/// <param name="ErrorInfo">エラー情報</param>
		private static void ErrorHandler( object Sender, string Error, MSSSBaseMessageQueueDataClass.MessageType EventType, string ErrorInfo )
		{
			// Every error from the queue thread is logged and shown, and the flag makes
			// EndDavThread fail for this file.
			DetailLogOutE( -7986, Error + " " + ErrorInfo );
			bDavErrFlg = true;
		}

		/// <summary>
		/// 背景ダウンロード時の進捗状略をもらう
		/// </summary>
		/// <param name="Sender">起動モジュール</param>
		/// <param name="EventType">処理内容</param>
		/// <param name="NowCount">現在値</param>
		/// <param name="MaxNum">最大値</param>
		/// <param name="EventInfo">処理情報（できればファイル名）</param>
		private static void ProgressHandler( object Sender, MSSSBaseMessageQueueDataClass.MessageType EventType, int NowCount, int MaxNum, string EventInfo )
		{
			// Each callback is written to the report before filtering.
			ReportOutN( " CallBack EventInfo[" + EventInfo + "] NowCount[" + NowCount.ToString() + "] MaxCount[" +  MaxNum.ToString() + "]" );
			if(sPrg_Filter == "" || EventType.ToString() == sPrg_Filter)
			{
				// One file's events share 100 hundredths, and the last event also takes the
				// remainder. For MaxNum 3 the steps are 33, 33, then 33+1 = 34, which totals 100.
				int iProgress = 100 / MaxNum;
				bool bEndFlag = false;
				if(NowCount == MaxNum)
				{
					iProgress += 100 % MaxNum;
					// The unit count moves only on the last event, so a finished file adds one
					// unit.
					bEndFlag = true;
				}

				// ダウンロード完了の場合
				if(EventType == MSSSBaseMessageQueueDataClass.MessageType.Download)
				{
					// ハッシュの事前定義値があれば比較
					string sStr = hashTbl[Path.GetFullPath( EventInfo )].ToString();
					// Looked up with the same full-path key that RestoreMain stored. A mismatch is
					// logged as an error and shown, but the file is kept and the restore goes on.
					if(sStr != sCONVERT_STR )
					{
						string sHashCodeStr = hc.GenerateHash( EventInfo );
						if(sStr != sHashCodeStr )
						{
							// 正しくダウンロードされませんでした。
							DetailLogOutE( -7991, "[" + EventInfo + "]は正しくダウンロードされませんでした。" );
						}
					}
				}

				// A stop request cannot end the run from inside the callback, so it is passed on
				// through bAbortFlag.
				if(UpdateProgress(false, EventInfo, iProgress, bEndFlag))
				{
					bAbortFlag = true;
				}
			}
		}

		/// <summary>
		/// 背景ダウンロードのスレッドを起動させる
		/// </summary>
		/// <returns>true:スレッド起動成功 / false:スレッド起動失敗</returns>
		private static bool StartDavThread()
		{
			// The flag is cleared first so that an error from an earlier file cannot fail this
			// one.
			try
			{
				// オペレータに伝えるエラーは無い
				bDavErrFlg = false;

				// Registers ErrorHandler and ProgressHandler as the queue's error and progress
				// callbacks.
				queueClient.QueueThreadStart( new MSSSBackGroundErrorEvent( ErrorHandler ), new MSSSBackGroundProgressEvent( ProgressHandler ) );
			}
			catch ( Exception e )
			{
				DetailLogOutE( -7990, e.Message );
				// The exception is logged and false is returned; RestoreMain then ends the whole
				// restore.
				return false;
			}
			return true;
		}

		/// <summary>
		/// 背景ダウンロードを中断させる
		/// </summary>
		/// <returns>true:中断成功 / false:中断失敗</returns>
		private static bool StopDavThread()
		{
			try
			{
				// Aborts the queue and then ends its thread; an exception from either call is
				// logged and returns false.
				queueClient.AbortQueueThread();
				queueClient.QueueThreadEnd();
			}
			catch ( Exception e )
			{
				DetailLogOutE( -7989, e.Message );
				return false;
			}
			return true;
		}

		/// <summary>
		/// 背景ダウンロードのスレッド終了
		/// </summary>
		/// <returns>true:スレッド正常終了 / false:スレッド異常終了</returns>
		private static bool EndDavThread()
		{
			try
			{
				// Ends the queue thread for the current file; an exception is logged and returns
				// false.
				queueClient.QueueThreadEnd();
			}
			catch ( Exception e )
			{
				DetailLogOutE( -7988, e.Message );
				return false;
			}

			// A clean end still counts as failure when ErrorHandler fired during this run.
			if(bDavErrFlg == true) return false;

			return true;
		}
		#endregion

		#region 処理関数
		/// <summary>
		/// 共通定義等の取得
		/// </summary>
		/// <returns>TRUE:成功 / FALSE:失敗</returns>
		private static bool GetGenericInfo()
		{
			// 汎用情報を作成
			try
			{
				MLWGenericDSClass cMyGenericDataClass = new MLWGenericDSClass(false);
				// LoadData fills biPrm by reference; on failure the loader's own error code is
				// logged.
				if(!cMyGenericDataClass.LoadData(ref biPrm))
				{
					sErrorStr = "MLWGenericDSClass.LOAD で失敗";	// 変更禁止
					DetailLogOutE( cMyGenericDataClass.ErrorCode, sErrorStr );
					return false;
				}
			}
			catch ( Exception e )
			{
				// An exception while loading is logged under a fixed code and also gives false.
				sErrorStr = "基本情報が取得できませんでした。例外[" + e.Message + "]";
				DetailLogOutE( -9998, sErrorStr );
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// WebDAVの初期化処理
		/// </summary>
		/// <returns>TRUE:成功 / FALSE:失敗</returns>
		private static bool InitDav()
		{
			// WebDAV制御の領域確保
			try
			{
				queueClient = new MSSSWebDavQueueClientClass();
				// All connection, proxy, retry and archive settings come from biPrm, so
				// GetGenericInfo must run first; the client is set up in restore mode.
				queueClient.SetEnvironmentBackup(
					biPrm.szInstallPath,
					biPrm.szWorkFolder,
					biPrm.iSplitSize,
					biPrm.szConnectUrl,
					biPrm.szConnectVersioningUrl,
					biPrm.szConnectCgiUrl,
					biPrm.szUserID,
					biPrm.szPassword,
					biPrm.iTimeOut,
					biPrm.szProxyAddress,
					biPrm.iProxyPort,
					biPrm.szProxyUserName,
					biPrm.szProxyPassword,
					biPrm.iRetry,
					biPrm.iInterval,
					biPrm.bGlobalProxyUse,
					MSSSWebDavQueueClientClass.DAV_RESTORE,
					biPrm.iArchiveMode );

				// キャッシュ削除(同じPCに複数の認証情報は設定不可のため) ※中断はしない為、ログは出力しない
				queueClient.RequestCacheClear( );

			}
			catch ( Exception e )
			{
				// Any exception while creating or configuring the client ends setup with false.
				DetailLogOutE( -7999, e.Message );
				return false;
			}
			return true;
		}

		/// <summary>
		/// ローカル上にフォルダがなければ作成する
		/// </summary>
		/// <returns>TRUE:成功 / FALSE:失敗</returns>
		private static bool MakeLocalFolder(string sFullPath)
		{
			// Builds the path one level at a time: for "C:\a\b" it checks "C:", then "C:\a", then
			// "C:\a\b", and creates each level that is missing.
			char[] aSplit = {'\\'};
			string[] asStr = sFullPath.Split(aSplit);
			string sChkStr = "";
			try
			{
				// If the full path already exists, the method returns at once without walking the
				// levels.
				if (Directory.Exists(sFullPath))
				{
					return true;
				}
				foreach(string sNowStr in asStr)
				{
					sChkStr += sNowStr;		// 1階層追加する。
					// なければ作成(マイコンピュータがなくてもエラーにならない)
					if (!Directory.Exists(sChkStr))
					{ 
						Directory.CreateDirectory(sChkStr); //フォルダ作成
					}
					sChkStr += "\\";		// 次の階層用に\を追加する。
				}
			}
			catch (Exception e)
			{
				// sChkStr holds the prefix reached when the exception happened, so the log shows
				// which level failed.
				DetailLogOutE( (int)MLWErrorDefineClass.Common.FAIL_MAKE_FOLDER, string.Format( "[{0}] ローカルフォルダの作成に失敗しました({1})", sChkStr, e.Message ) );
				return false;
			}
			return true;
		}

		/// <summary>
		/// パスが指定フォルダの配下にあるか判定する
		/// </summary>
		/// <returns>TRUE:配下にある / FALSE:配下にない</returns>
		private static bool IsInsideFolder(string sBaseFolder, string sPath)
		{
			try
			{
				// A separator is added before normalising, so the base ends in one and any ".."
				// parts are resolved in both paths. For example, base "D:\Web" does not accept
				// "D:\WebData\x", and "D:\Web\..\x" resolves to "D:\x" and is rejected.
				string sBase = Path.GetFullPath( sBaseFolder + Path.DirectorySeparatorChar );
				if(!sBase.EndsWith( Path.DirectorySeparatorChar.ToString() )) sBase += Path.DirectorySeparatorChar;
				string sFull = Path.GetFullPath( sPath );
				return sFull.StartsWith( sBase, StringComparison.OrdinalIgnoreCase );
			}
			catch ( Exception )
			{
				// A path that cannot be normalised counts as outside, so its file is skipped.
				return false;
			}
		}

		/// <summary>
		/// リストア処理の制御メイン
		/// </summary>
		/// <param name="sRestoreFolder">リストア先のフォルダー</param>
		/// <param name="sRestoreVersion">リストアするバージョン情報</param>
		/// <param name="dsSharedMem">タスク間でパラメータを渡す共有メモリ</param>
		/// <returns>TRUE:リストア成功 / FALSE:リストア失敗</returns>
		private static bool RestoreMain(string sRestoreFolder, string sRestoreVersion, MSSSTaskManagerSharedMemory dsSharedMem)
		{
			// バックアップ情報クラスを作成する
			string sErrStr = "";
			MLWBackupInfoClass cBkInfo = new MLWBackupInfoClass(biPrm);

			// リストア処理を実行するバージョンの日付けの取得
			string sActivityName = "";

			// 報告書に記載するログ
			BeginProgress("", "バックアップ履歴を検索しています...", 4);

			// 中断確認
			if(UpdateProgress()) {StopLogOut();return true;}

			// 基本情報の取得
			ReportOutN("バックアップ履歴の取得　開始");
			// Each of the four stop checks in this phase moves progress one unit of the 4 set
			// above. A stop request ends the method with true after StopLogOut, while a null list
			// means failure with the reason in sErrStr.
			MLWBackupInfoList dsBackupInfo = cBkInfo.GetBackupInfo( ref sErrStr );
			if(dsBackupInfo == null)
			{
				DetailLogOutE( -7999, sErrStr );
				return false;
			}

			// 中断確認
			if(UpdateProgress()) {StopLogOut();return true;}

			// 対象のバージョンが、履歴にあるかチェック。
			bool bFindVersionFlg = false;
			// CompareTo on strings is culture-sensitive; the first matching row supplies the
			// activity name used for the file list and file info calls.
			foreach(MLWBackupInfoList.ReportListRow drReport in dsBackupInfo.ReportList)
			{
				if(drReport.VersionName.CompareTo( sRestoreVersion ) == 0)
				{	
					sActivityName = drReport.ActivityName;
					ReportOutN("バックアップ履歴に該当バージョンを発見しました");
					bFindVersionFlg = true;
					break;
				}
			}
			
			// なければここで処理を終了する
			if(!bFindVersionFlg)
			{
				// 指定バージョンのリストアは出来ません(V=" + sRestoreVersion + ")
				DetailLogOutE( -7979, "該当バージョンの履歴は存在しません。[" + sRestoreVersion + "]" );
				// An unknown version ends the restore with false before any download.
				return false;
			}

			// 中断確認
			if(UpdateProgress()) {StopLogOut();return true;}

			// リストア対象のファイルを特定する
			MLWBackupInfoList dsBackupListInfo = cBkInfo.GetFileList( sRestoreVersion, sActivityName, ref sErrStr );
			if(dsBackupListInfo == null)
			{
				DetailLogOutE( -7981, sErrStr );
				return false;
			}

			// 中断確認
			if(UpdateProgress()) {StopLogOut();return true;}

			// リストアすべきでないファイルを除外する
			for ( int i=dsBackupListInfo.FileList.Count-1; i >= 0; i-- )
			{
				// 選択したフォルダでこれはコレクションでしたＤｅｌ
				if( dsBackupListInfo.FileList[i].Collection == true )
				{
					// The loop runs from the end so that deleting a row does not shift the rows
					// not yet visited; every collection row is dropped.
					ReportOutN( string.Format( "Download({0}) Dav[{1}] これはコレクションなので対象外です", i, dsBackupListInfo.FileList[i].FileName ) );
					dsBackupListInfo.FileList[i].Delete( );
					continue;
				}
				// 選択したファイルでなければＤｅｌ
				else if( dsSharedMem != null )
				{
					// Without shared memory all non-collection files stay; otherwise a file stays
					// only if it matches a selected entry.
					bool bDelFlag = false;
					foreach(MSSSTaskManagerSharedMemory.ResotreFileListRow drShared in dsSharedMem.ResotreFileList)
					{
						// A selected collection matches every file whose name starts with its
						// name, so "/docs/" keeps "/docs/a.txt"; the length check keeps
						// String.Compare within the file name.
						if(drShared.Collection) // バックアップ情報は最後の/があるので、注意
						{
							if(dsBackupListInfo.FileList[i].FileName.Length >= drShared.FileName.Length)
							{
								if(String.Compare( dsBackupListInfo.FileList[i].FileName, 0, drShared.FileName, 0, drShared.FileName.Length ) == 0)
								{
									bDelFlag = true;
									break;
								}
							}
						}
						else
						{
							// A selected file must match the whole name.
							if(dsBackupListInfo.FileList[i].FileName.CompareTo( drShared.FileName ) == 0)
							{
								bDelFlag = true;
								break;
							}
						}
					}

					if(bDelFlag == false)
					{
						dsBackupListInfo.FileList[i].Delete();
					}
				}
			}

			// ここから一つづつDownload
			hashTbl = new Hashtable();
			// The progress maximum is the file count, so each finished file moves the count by one
			// unit through ProgressHandler.
			BeginProgress("", "ファイルをダウンロードしています...", dsBackupListInfo.FileList.Count);	// ファイルをダウンロードしています...

			ReportOutN(string.Format( "Download対象数 [{0}]", dsBackupListInfo.FileList.Count ) );
			// Most per-file failures skip to the next file; only a queue start or end failure and
			// a stop request end the loop.
			for ( int i=0; i < dsBackupListInfo.FileList.Count; i++ )
			{
				// 停止指示がきたら処理中断
				if(bAbortFlag)
				{
					// A stop during the downloads returns false, so Main skips EndProgress and the
					// completion log.
					StopLogOut();
					return false;
				}

				// 選択したフォルダでこれはコレクションでしたＤｅｌ
				if( dsBackupListInfo.FileList[i].Collection == true )
				{
					ReportOutN( string.Format( "Download({0}) Dav[{1}] これはコレクションなので対象外です", i, dsBackupListInfo.FileList[i].DavFilePath ) );
					continue;
				}

				// 復元するファイルをDownload
				if(!cBkInfo.GetFileInfo( dsBackupListInfo, i, sRestoreVersion, sActivityName, ref sErrStr ))
				{
					// A failure to get file info skips only this file.
					DetailLogOutE( -7980, "ファイル情報が取得できませんでした(" + sErrStr + ")" );
					continue;
				}

				// ローカルフォルダの作成
				string sLocalFolder = sRestoreFolder
										+ System.IO.Path.GetDirectoryName( dsBackupListInfo.FileList[i].FileName.Replace("/", "\\") );

				// The local path is the restore folder joined with the stored name after "/"
				// becomes "\": "D:\WebData" plus "/a/b.txt" gives "D:\WebData\a\b.txt".
				string sDownFileName = sRestoreFolder
										+ dsBackupListInfo.FileList[i].FileName.Replace("/", "\\");

				// リストア先フォルダの外を指すファイルは対象外
				if(!IsInsideFolder( sRestoreFolder, sDownFileName ))
				{
					// Names that resolve outside the restore folder are rejected before any
					// download.
					DetailLogOutE( -7979, string.Format( "[{0}] リストア先フォルダの外を指すファイルのため、リストアできません", dsBackupListInfo.FileList[i].FileName ) );
					continue;
				}

				// 圧縮モードの初期値
				string archiveMode = MSSSWebDavClass.ArchiveModeList[2];
				// noCompless is true when the no-compress attribute bit is clear.
				bool noCompless = ( (dsBackupListInfo.FileList[i].FileAttributes & MSSSWebDavQueueClientClass.FileAttrNoCompress) == 0 ) ? true : false;

				// キュー制御開始
				if(!StartDavThread())
				{
					// If the queue will not start, the whole restore ends.
					return false;
				}

				// ハッシュの事前定義
				hashTbl[Path.GetFullPath( sDownFileName )] = dsBackupListInfo.FileList[i].OriginalFileHash;

				// Download開始
				ReportOutN( string.Format( "Download({0}) Dav[{1}] LocalFolder[{2}]", i, dsBackupListInfo.FileList[i].DavFilePath, sLocalFolder ) );
				// The file that the timestamp and attributes are applied to, built from the local
				// folder and the stored file name.
				string sDestDownFullName = Path.Combine( sLocalFolder, Path.GetFileName(dsBackupListInfo.FileList[i].FileName.Replace("/", "\\")));

				// The mode is index 2 by default and index 0 when the no-compress bit is set; a
				// non-empty ArchiveMode on the file overrides both.
				if( !noCompless ) archiveMode = MSSSWebDavClass.ArchiveModeList[0];
				if( dsBackupListInfo.FileList[i].ArchiveMode.Length > 0 ) archiveMode = dsBackupListInfo.FileList[i].ArchiveMode;
				ReportOutN( string.Format( "圧縮モード[{0}]", archiveMode ) );

				// Tracks the download result and is then reused by both retry loops.
				bool bErrFlag = false;
				// DownloadFileEx gets only the local folder; sDestDownFullName assumes the file
				// arrives there under its stored name.
				if(!queueClient.DownloadFileEx( sLocalFolder, dsBackupListInfo.FileList[i].DavFilePath, archiveMode ))
				{
					bErrFlag = true;
					// Downloadできなかった場合
					DetailLogOutE( -7979, string.Format( "[{0}]ファイルのダウンロードができませんでした({1})", dsBackupListInfo.FileList[i].DavFilePath, queueClient.GetLastErrorMessage() ) );
					// After a failed download the code only checks for a stop, then goes on to end
					// the queue and skips the timestamp and attributes.
					if(UpdateProgress())
					{
						StopLogOut();
						return true;
					}
				}

				// キュー制御終了
				if(!EndDavThread())
				{
					// EndDavThread fails when ErrorHandler fired, and that ends the whole restore
					// with false.
					return false;
				}

				if( !bErrFlag )
				{
					// ファイル更新時刻の復元
					for ( int ii=0; ii<biPrm.iRetry; ii++ )
					{
						// Makes up to iRetry tries, sleeping iInterval milliseconds after each
						// failure; when iRetry is 0 no try runs and no warning is logged.
						try
						{
							ReportOutN( string.Format( "ファイルのタイムスタンプを設定 -> [{0}] ", sDestDownFullName ) );
							System.IO.FileInfo LocalStringInfo = new System.IO.FileInfo( sDestDownFullName );
							// Only the last write time is restored.
							LocalStringInfo.LastWriteTime = dsBackupListInfo.FileList[i].OriginalFileStamp;
							bErrFlag = false;
						}
						catch ( Exception e )
						{
							ReportOutN( string.Format( "[{0}] ファイルタイムスタンプの設定に失敗しました({1}) リトライ回数[{2}]", sDestDownFullName, e.Message, ii ) );
							bErrFlag = true;
						}

						if(!bErrFlag) break;

						// リトライのためのインターバル
						System.Threading.Thread.Sleep(biPrm.iInterval);
					}
					// Failing after all tries is only a warning, and the restored file is kept.
					if(bErrFlag)
					{
						// ファイル更新時刻の修正に失敗しました
						DetailLogOutW( -7979, string.Format( "[{0}] ファイルタイムスタンプの設定に失敗しました", sDestDownFullName ) );
					}

					// ファイル属性の復元
					bErrFlag = false;
					for ( int ii=0; ii<biPrm.iRetry; ii++ )
					{
						try
						{
							//Add 2018/03/08 Win10対策 ---Start
							FileAttributes wrkFileAttributes = (FileAttributes)(dsBackupListInfo.FileList[i].FileAttributes & 0x0FFFFFFF);
							// The top four bits are cleared before the cast, so only the lower 28
							// bits are applied; the raw value is logged in hex alongside the
							// applied flags.
							ReportOutN(string.Format("ファイル 属性 [{0:X}]", dsBackupListInfo.FileList[i].FileAttributes));
							ReportOutN(string.Format("ファイル 属性 [{0}]", wrkFileAttributes));

							System.IO.File.SetAttributes( sDestDownFullName, wrkFileAttributes );
							//Add 2018/03/08 Win10対策 ---End

							bErrFlag = false;
						}
						catch ( Exception e )
						{
							ReportOutN( string.Format( "[{0}] ファイル属性の設定に失敗しました({1}) リトライ回数[{2}]", sDestDownFullName, e.Message, ii ) );
							bErrFlag = true;
						}

						if(!bErrFlag) break;

						// リトライのためのインターバル
						System.Threading.Thread.Sleep(biPrm.iInterval);
					}
					// As with the timestamp, a failure here is only a warning.
					if(bErrFlag)
					{
						// ファイル属性の設定に失敗しました
						DetailLogOutW( -7979, string.Format( "[{0}] ファイル属性の設定に失敗しました", sDestDownFullName ) );
					}
				}
			}
			// Also true when some files were skipped or had errors logged.
			return true;
		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// コマンドライン
		///  MLWRestore * Restore_TC00000001 D:\\WebData "20051031160243"
		///    * : ロックディレクトリ
		///    * : キューID
		///    * : リストアフォルダ
		///    * : リストア対象バージョン
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			//Add 2013/04/24 コンフィグファイルの切り替えのための追加 ---Start
			AppDomain domain = AppDomain.CurrentDomain;
			domain.SetData("MSSS30_Security_Code", "{00000000-0000-0000-0000-000000000000}");
			// Remoting settings are loaded from the config file before any client object is
			// created.
			System.Runtime.Remoting.RemotingConfiguration.Configure("MLWRestore.exe.config");
			//Add 2013/04/24 --- End

			MSSSTaskManagerSharedMemory dsSharedMem = null;
			string sRestoreFolder = "";
			string sRestoreVersion = "";
			string sShareMemKey = "";

			// ログ情報を作成する
			log = new MLWLogManagerClass();
			// The logger and error table come first because every log helper uses them;
			// DetailLogOutE also needs tcTaskClient, which is set only inside the try below.
			err = new MLWErrorDefineClass();

			// ハッシュコード用
			hc = new MSSSHashCodeClass();
			
			// 開始
			DetailLogOutN( "リストア処理 開始しました。" );
			try
			{
				// アプリ稼動のための初期処理
				try
				{
					// タスクの登録
					ReportOutN("タスク登録　開始");
					tcTaskClient = new MSSSTaskManagerClientClass();
					// A failed registration still reaches the outer finally, which calls
					// UnregisterTask.
					if(!tcTaskClient.RegisterTask(sMYTASK_NAME))
					{
						DetailLogOutE( (int)MLWErrorDefineClass.Common.M46_TASKMANAGER, tcTaskClient.GetLastErrorMessage() );
						return;
					}

					// パラメータチェック
					ReportOutN( string.Format("パラメータ個数:{0}", args.Length ) );
					// args[0] is the restore folder and args[1] the version; an optional args[2]
					// is the shared-memory key.
					if ( args.Length < 2 )
					{
						DetailLogOutE( (int)MLWErrorDefineClass.Common.M50_INTERNAL_ERROR, "パラメータの指定に誤りがあります。" );
						return;
					}
					sRestoreFolder = args[0];
					sRestoreVersion = args[1];
					ReportOutN( string.Format("リストアフォルダ[{0}]", sRestoreFolder ) );
					ReportOutN( string.Format("リストア対象バージョン[{0}]", sRestoreVersion ) );

					if ( args.Length > 2 )
					{
						sShareMemKey = args[2];
						// The selection is read and then removed from the task manager at once; if
						// either step fails, the run ends.
						dsSharedMem = tcTaskClient.GetSharedMemory( sShareMemKey );
						if(dsSharedMem == null)
						{
							DetailLogOutE( (int)MLWErrorDefineClass.Common.M50_INTERNAL_ERROR, "共有メモリにアクセス出来ませんでした。" ); 
							return;
						}

						if(!tcTaskClient.DeleteSharedMemory( sShareMemKey ))
						{
							DetailLogOutE( (int)MLWErrorDefineClass.Common.M50_INTERNAL_ERROR, "共有メモリの解放に失敗しました。" ); 
							return;
						}

						foreach(MSSSTaskManagerSharedMemory.ResotreFileListRow drShared in dsSharedMem.ResotreFileList)
						{
							ReportOutN( string.Format("選択リストア[{0}]", drShared.FileName) );
						}
					}
				}
				catch ( Exception e )
				{
					// Any exception during setup is logged under the task manager code and ends
					// the run.
					DetailLogOutE( (int)MLWErrorDefineClass.Common.M46_TASKMANAGER, e.Message );
					return;
				}
				// Main's phase has four stop checks, one per step, reaching 4/4 before RestoreMain
				// begins its own phase.
				BeginProgress("リストア処理中です...", "初期処理を行っています...", 4);	// リストア処理中です。
				if(UpdateProgress()) {StopLogOut();return;}

				// 排他制御開始(読み込みと書き込み の実行)
				{
					bool bLockFlag;
					try
					{
						ReportOutN("排他制御　開始");
						bLockFlag = false;	// 共有ロック取得要求
						// Requests a read lock; bLockFlag comes back true when another instance
						// holds the lock, and the run then ends with a warning.
						if(!tcTaskClient.LockWait(MSSSTaskManagerClientClass.LockType.Read, "", 1, out bLockFlag))
						{
							DetailLogOutE( (int)MLWErrorDefineClass.Common.M49_TASKMANAGER_LOCK, tcTaskClient.GetLastErrorMessage() );
							return;
						}
						// These returns come before the inner try, so LockRelease is never called
						// for a lock that was not taken.
						if(bLockFlag)
						{
							DetailLogOutW( -38, "他で起動中です。" );
							return;
						}
					}
					catch ( Exception e )
					{
						DetailLogOutE( (int)MLWErrorDefineClass.Common.M46_TASKMANAGER, e.Message );
						return;
					}
					if(UpdateProgress()) {StopLogOut();return;}

					try
					{
						// 基本情報を設定する
						ReportOutN("基本情報取得　開始");
						// GetGenericInfo must come before InitDav, which reads biPrm.
						if(!GetGenericInfo())
						{
							return;
						}
						if(UpdateProgress()) {StopLogOut();return;}

						// WebDAVのを初期化
						ReportOutN("WebDAV初期化　開始");
						if(!InitDav())
						{
							return;
						}
						if(UpdateProgress()) {StopLogOut();return;}

						// リストア実行
						if(!RestoreMain(sRestoreFolder, sRestoreVersion, dsSharedMem))
						{
							// A false result ends the run without EndProgress; the finally still
							// releases the lock.
							return;
						}

						// 処理終了
						EndProgress("リストア処理が完了しました。", "完了しました。");	// リストアが完了しました。
						DetailLogOutN( "リストア処理 完了しました。" );
					}
					catch ( Exception e )
					{
						// An exception from any of these steps is logged, and the finally below
						// still runs.
						DetailLogOutE( -7986, e.Message );
						return;
					}
					finally
					{
						try
						{
							ReportOutN("排他制御終了　開始");
							// The lock is released whether the steps succeeded, returned early or
							// threw.
							if(!tcTaskClient.LockRelease())
							{
								DetailLogOutE( (int)MLWErrorDefineClass.Common.M48_TASKMANAGER_RELEASE, tcTaskClient.GetLastErrorMessage() );
							}
						}
						catch ( Exception e )
						{
							DetailLogOutE( (int)MLWErrorDefineClass.Common.M48_TASKMANAGER_RELEASE, e.Message );
						}
					}
				}
			}
			finally
			{
				try
				{
					ReportOutN( "タスク登録解除　開始" );
					// Runs on every exit after logging starts, including early returns.
					if(!tcTaskClient.UnregisterTask())
					{
						DetailLogOutE( (int)MLWErrorDefineClass.Common.M45_TASKMANAGER_UNREGIST, tcTaskClient.GetLastErrorMessage() );
					}
				}
				catch ( Exception e )
				{
					DetailLogOutE( (int)MLWErrorDefineClass.Common.M45_TASKMANAGER_UNREGIST, e.Message );
				}
				ReportOutN( "リストア処理　終了" );
			}
		}
	}
}
