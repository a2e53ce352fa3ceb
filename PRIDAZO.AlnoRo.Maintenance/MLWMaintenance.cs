/*
 * Command-line maintenance program that either rebuilds, converts, optimizes or wipes the data
 * center storage it reaches through WebDAV clients, or computes its used capacity, as chosen by
 * the first argument. Main parses the mode, registers a task with the task manager, waits for the
 * task lock, loads the base settings into biPrm and dispatches through ExecRepair to one worker
 * method. All state lives in static fields: the log and error objects, the task client, biPrm, the
 * mode flags and the progress counters. The task client must exist before any progress update or
 * DetailLogOutE call, because both send progress through it. Background queue callbacks feed the
 * same progress counters and set flags that the workers read, and a true return from a progress
 * update is treated as a stop request.
 */
using System;
using System.Text;
using System.Runtime.Remoting;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using PRIDAZO.AlnoRo.LogManagerLibrary;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.SecureStorage.TaskManagerClientLibrary;
using PRIDAZO.AlnoRo.RepairLibrary;
using PRIDAZO.AlnoRo.OptimizationLibrary;
using PRIDAZO.AlnoRo.BackupInfoLibrary;
using System.Security.Principal;
using System.Data;



namespace PRIDAZO.AlnoRo.Maintenance
{
    /// <summary>
    /// Static-only class: every field below is shared by Main, the worker methods and the queue
    /// callbacks, so the order in which Main fills them matters.
    /// </summary>
    class MLWMaintenance
    {
        #region 再構築・最適化処理メイン

        #region 変数定義

        /// <summary>
        /// ログマネージャ
        /// </summary>
        private static MLWLogManagerClass log = null;

        /// <summary>
        /// エラーインスタンス
        /// </summary>
        private static MLWErrorDefineClass err = null;

        /// <summary>
        /// 最後の処理名
        /// </summary>
        public static string sProcName = "";

        /// <summary>
        /// 最後のエラーメッセージ
        /// </summary>
        public static string sErrorStr;

        /// <summary>
        /// 進行状況フォームフィルタ
        /// </summary>
        private static string sPrg_Filter = "";

        /// <summary>
        /// 進行状況ループカウンタ
        /// </summary>
        private static int iPrg_LoopCnt;

        /// <summary>
        /// 進行状況処理カウンタ
        /// </summary>
        private static int iPrg_ProcCnt;

        /// <summary>
        /// 進行状況現在位置
        /// </summary>
        private static int iPrg_Check = -1;

        /// <summary>
        /// 進行状況最大値
        /// </summary>
        public static int iPrg_LoopMax;

        /// <summary>
        /// 進行状況タイトル
        /// </summary>
        private static string sPrg_Caption;

        /// <summary>
        /// 進行状況パス
        /// </summary>
        private static string sPrg_Pass;

        /// <summary>
        /// 進行状況最終フラグ
        /// </summary>
        private static bool bPrg_EndFlg = false;

        /// <summary>
        /// 動作モード
        /// </summary>
        private static string sMode;

        /// <summary>
        /// 実行中断フラグ
        /// </summary>
        private static bool bAbortFlag = false;

        /// <summary>
        /// DAVエラーフラグ
        /// </summary>
        private static bool bDavErrFlg = false;

        /// <summary>
        /// Selects the run kind; ProgressHandler reads it to decide whether an abort request must
        /// also be passed on to the repair object.
        /// </summary>
        public enum ProcessType
        {
            /// <summary>
            /// Value before Main has parsed the mode argument.
            /// </summary>
            _null_,
            Repair,
            Convert,
            Optimize,
            Initialize,
            Calc
        }

        /// <summary>
        /// Set by Main from the mode argument, together with sProcName.
        /// </summary>
        public static ProcessType ProcessMode = ProcessType._null_;

        /// <summary>
        /// 基本情報
        /// </summary>
        private static MLWBackupInfoParamClass biPrm = null;

        /// <summary>
        /// タスククライアント
        /// </summary>
        private static MSSSTaskManagerClientClass tcTaskClient = null;

        /// <summary>
        /// 再構築失敗フラグ
        /// </summary>
        private static bool DoOptimize = false;

        /// <summary>
        /// データセンター使用容量 割合、絶対値
        /// </summary>
        private static string DCUsedSize_String = "";

        /// <summary>
        /// バックアップ使用容量　割合、絶対値
        /// </summary>
        private static string BackupSize_String = "";

        /// <summary>
        /// 最適化可能領域　割合、絶対値
        /// </summary>
        private static string OptimizedSize_String = "";

        /// <summary>
        /// Passed as the message id for every normal log line written by ReportOutN.
        /// </summary>
        public const string sNORMAL_ID = "0";
        /// <summary>
        /// Mode arguments are compared to these with ordinal string equality, so case and the
        /// leading dash must match exactly.
        /// </summary>
        public const string sMODE_REPAIR = "-REPAIR";
        public const string sMODE_CONVERT = "-CONVERT";
        public const string sMODE_OPTIMIZE = "-OPTIMIZE";
        public const string sMODE_INITIALIZE = "-INITIALIZE";
        public const string sMODE_CALC = "-CALC";

        #endregion

        #region LOG処理

        /// <summary>
        /// ログファイル出力呼び出し
        /// </summary>
        /// <param name="sReportMsg">ログメッセージ</param>
        private static void ReportOutN(string sReportMsg)
        {
            // Uses the current sProcName, so lines logged before Main sets the process name carry
            // an empty process name.
            log.ReportOut(sProcName, MLWMaintenance.sNORMAL_ID, sReportMsg, MLWLogManagerClass.LogType.NORMAL);
        }

        /// <summary>
        /// ログファイル出力呼び出し
        /// </summary>
        /// <param name="sReportMsg">ログメッセージ</param>
        private static void DetailLogOutN(string sReportMsg)
        {
            // A zero code marks the line as normal; the same text goes in both the message and the
            // detail slot.
            Int32 iErrorNo = 0;
            log.DetailLogOut(sProcName, iErrorNo.ToString(), sReportMsg, sReportMsg, MLWLogManagerClass.LogType.NORMAL);
        }

        /// <summary>
        /// ログファイル出力呼び出し
        /// </summary>
        /// <param name="iErrorNo">エラーNo</param>
        /// <param name="sReportMsg">ログメッセージ</param>
        private static void DetailLogOutW(Int32 iErrorNo, string sReportMsg)
        {
            // The message text comes from the error table lookup for iErrorNo, and sReportMsg
            // becomes the detail.
            log.DetailLogOut(sProcName, iErrorNo.ToString(), err.GetErrorMessage(iErrorNo), sReportMsg, MLWLogManagerClass.LogType.DetailWARNING);
        }

        /// <summary>
        /// ログファイル出力呼び出し
        /// </summary>
        /// <param name="iErrorNo">エラーNo</param>
        /// <param name="sReportMsg">ログメッセージ</param>
        private static void DetailLogOutE(Int32 iErrorNo, string sReportMsg)
        {
            // Besides logging, an error is shown on the progress display; this needs tcTaskClient,
            // so it must not run before Main has created it.
            log.DetailLogOut(sProcName, iErrorNo.ToString(), err.GetErrorMessage(iErrorNo), sReportMsg, MLWLogManagerClass.LogType.DetailERROR);
            UpdateProgress(err.GetErrorMessage(iErrorNo));
        }

        #endregion

        #region 進行状況フォーム制御

        /// <summary>
        /// 進行状況開始
        /// </summary>
        /// <param name="sTitle">タイトル</param>
        /// <param name="sPass">パス</param>
        /// <param name="iMax">最大値</param>
        public static void BeginProgress(string sTitle, string sPass, int iMax)
        {

            // An empty title keeps the previous caption, while the detail text is always replaced.
            if (sTitle != "") sPrg_Caption = sTitle;
            sPrg_Pass = sPass;
            iPrg_LoopMax = iMax;
            // Counters start at -1 so that the UpdateProgress call below raises them to 0; for
            // example BeginProgress("", "x", 4) sends 0/4.
            iPrg_LoopCnt = -1;
            iPrg_ProcCnt = -1;
            // iPrg_Check starts at -1, so the first BeginProgress sends step 0 and each later one
            // moves to the next step.
            iPrg_Check++;
            UpdateProgress();
        }

        /// <summary>
        /// 進行状況のタイトルを変更する
        /// </summary>
        /// <param name="sCaption">タイトル</param>
        /// <param name="sPass">パス</param>
        public static void ChangeTitleProgress(string sCaption, string sPass)
        {
            // Changes only the texts; empty arguments leave the current caption or detail text in
            // place, and nothing is sent until the next update.
            if (sCaption != "") sPrg_Caption = sCaption;
            if (sPass != "") sPrg_Pass = sPass;
        }

        /// <summary>
        /// 進行状況更新
        /// </summary>
        /// <returns>中止コマンド有無</returns>
        public static bool UpdateProgress()
        {
            // One step forward: adds 1 to both counters and sends, without an error flag or a file
            // name.
            return UpdateProgress(false, "", 1, true);
        }

        /// <summary>
        /// 進行状況更新
        /// </summary>
        /// <param name="sErrMsg">エラーメッセージ</param>
        /// <returns>中止コマンド有無</returns>
        public static bool UpdateProgress(string sErrMsg)
        {
            // The error message replaces the caption, and the error flag keeps the counters where
            // they are.
            sPrg_Caption = sErrMsg;
            return UpdateProgress(true, "", 1, true);
        }

        /// <summary>
        /// 進行状況更新
        /// </summary>
        /// <param name="bErrFlg">エラーフラグ</param>
        /// <param name="sFileName">パス文字列</param>
        /// <param name="iCountUp">カウント値</param>
        /// <param name="bProcFlg">カウント加算フラグ</param>
        /// <returns>中止コマンド有無</returns>
        public static bool UpdateProgress(bool bErrFlg, string sFileName, int iCountUp, bool bProcFlg)
        {
            // Filled by the task client; callers treat true as a stop request and then clear it
            // with SetProgressAbortFlag.
            bool bRebootFlag = false;
            // カウンタの加算
            if (!bErrFlg)
            {
                // bProcFlg decides whether the visible loop count moves; the processed count
                // always grows by iCountUp.
                if (bProcFlg)
                {
                    iPrg_LoopCnt++;
                }
                iPrg_ProcCnt += iCountUp;
            }
            string sLoopDate = " ";
            // After EndProgress the status text is a single space instead of the count.
            if (!bPrg_EndFlg)
            {
                sLoopDate = String.Format("進行状況：{0}/{1}", iPrg_LoopCnt, iPrg_LoopMax);
            }
            // DAVの更新
            tcTaskClient.SendProgressInfo(sPrg_Caption, sLoopDate, sPrg_Pass, sFileName, iPrg_ProcCnt, iPrg_LoopMax, iPrg_Check, bPrg_EndFlg, bErrFlg, out bRebootFlag);
            return bRebootFlag;
        }

        /// <summary>
        /// Variant for the queue callbacks: it either counts one step or copies an absolute
        /// position into both counters.
        /// </summary>
        public static bool UpdateProgress2(bool bErrFlg, string sFileName, int iCountUp, bool bProcFlg)
        {
            bool bRebootFlag = false;
            // カウンタの加算
            if (!bErrFlg)
            {
                if (bProcFlg)
                {
                    // Initialize mode: each callback is one finished item, so both counters go up
                    // by one.
                    iPrg_ProcCnt+=1;
                    iPrg_LoopCnt+=1;
                }
                else
                {
                    // Other modes: the callback reports the current position, so with NowCount 7
                    // both counters become 7.
                    iPrg_ProcCnt = iCountUp;
                    iPrg_LoopCnt = iCountUp;
                }
            }
            string sLoopDate = " ";
            if (!bPrg_EndFlg)
            {
                sLoopDate = String.Format("進行状況：{0}/{1}", iPrg_LoopCnt, iPrg_LoopMax);
            }
            // DAVの更新
            tcTaskClient.SendProgressInfo(sPrg_Caption, sLoopDate, sPrg_Pass, sFileName, iPrg_ProcCnt, iPrg_LoopMax, iPrg_Check, bPrg_EndFlg, bErrFlg, out bRebootFlag);
            return bRebootFlag;
        }

        /// <summary>
        /// 進行状況終了
        /// </summary>
        /// <param name="sTitle">タイトル</param>
        /// <param name="sPass">パス</param>
        public static void EndProgress(string sTitle, string sPass)
        {
            // The flag is set first so that the update sent from BeginProgress already shows the
            // blank status text.
            bPrg_EndFlg = true;
            // BeginProgress resets the counters and sends 0 of 100 as a new step.
            BeginProgress(sTitle, sPass, 100);
            iPrg_Check++;
            bPrg_EndFlg = true;
            // The next UpdateProgress raises these to 100, so the final message reports 100 of 100
            // on a step after the one BeginProgress opened.
            iPrg_LoopCnt = 99;
            iPrg_ProcCnt = 99;
            UpdateProgress();
        }
        #endregion

        /// <summary>
        /// バックグラウンダエラーイベント
        /// </summary>
        /// <param name="Sender">オブジェクト</param>
        /// <param name="Error">エラーメッセージ</param>
        /// <param name="EventType">型種別</param>
        /// <param name="ErrorInfo">エラー情報</param>
        private static void ErrorHandler(object Sender, string Error, MSSSBaseMessageQueueDataClass.MessageType EventType, string ErrorInfo)
        {
            // Runs on the queue's background thread; the flag makes ExecInitalize report failure
            // once the queue has ended.
            DetailLogOutE(-7986, Error + " " + ErrorInfo);
            bDavErrFlg = true;
        }

        /// <summary>
        /// バックグラウンダ進捗度イベント
        /// </summary>
        /// <param name="Sender">オブジェクト</param>
        /// <param name="EventType">型種別</param>
        /// <param name="NowCount">現在数</param>
        /// <param name="MaxNum">最大数</param>
        /// <param name="EventInfo">イベント情報</param>
        private static void ProgressHandler(object Sender, MSSSBaseMessageQueueDataClass.MessageType EventType, int NowCount, int MaxNum, string EventInfo)
        {
            // Every callback is logged, before the progress display is updated.
            ReportOutN(" CallBack EventInfo[" + EventInfo + "] NowCount[" + NowCount.ToString() + "] MaxCount[" + MaxNum.ToString() + "]");

            bool bDoneWait = false;
            // In initialize mode the maximum set by BeginProgress from the file list count is
            // kept, and each callback counts one deletion; other modes take the callback's maximum
            // and absolute position.
            if (sMode.CompareTo(sMODE_INITIALIZE) == 0)
            {
                bDoneWait = true;
            }
            else
            {
                iPrg_LoopMax = MaxNum;
            }

            // A true result means a stop was requested: the flag is cleared on the task manager
            // and bAbortFlag is set for the worker to see.
            if (UpdateProgress2(false, EventInfo, NowCount, bDoneWait))
            {
                tcTaskClient.SetProgressAbortFlag("", false);
                bAbortFlag = true;
                // Only in repair and convert mode is the sender cast to MLWRepairClass and told to
                // stop; other modes rely on bAbortFlag alone.
                if (ProcessMode == ProcessType.Repair || ProcessMode == ProcessType.Convert)
                {
                    ((MLWRepairClass)Sender).RepairAbort();
                }
            }
        }

        /// <summary>
        /// データセンター初期化処理
        /// </summary>
        private static bool ExecInitalize()
        {
            // Two clients are used in turn: first one of the management type for the cache clear
            // and the recreate call, then a normal one for listing and deleting.
            MSSSWebDavQueueClientClass wdavClient = null;
            PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavFileListSet msfSet = null;

            //DAV情報を確定
            try
            {
                // Progress.Step
                BeginProgress("", "DAVの初期設定を行っています...", 4);

                // The stored size figures are cleared and sent with the account status before
                // anything is deleted.
                biPrm.sDCUsedSize = "";
                biPrm.sBackupSize = "";
                biPrm.sCanOptimizeSize = "";
                biPrm.lUsedSizeCA = 0;

                //ステイタスを送信
                new MLWAuthenticationClass().SendAccountStatus(biPrm, true, true);

                //復旧の場合はQueueClient新設(初期化済みの場合がある為)
                wdavClient = new MSSSWebDavQueueClientClass();
                // The client is built from the connection, credential, proxy, retry and timeout
                // settings loaded into biPrm, with the management WebDAV type.
                wdavClient.SetEnvironmentEx(biPrm.szInstallPath, biPrm.szWorkFolder, biPrm.iSplitSize, biPrm.szConnectUrl, biPrm.szConnectVersioningUrl, biPrm.szConnectCgiUrl,
                    biPrm.szUserID, biPrm.szPassword, biPrm.iTimeOut, biPrm.szProxyAddress, biPrm.iProxyPort, biPrm.szProxyUserName, biPrm.szProxyPassword,
                    biPrm.iRetry, biPrm.iInterval, biPrm.bGlobalProxyUse, PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass.WebDAVType.Management_VS15);
                UpdateProgress();

                //キャッシュクリアを追加
                wdavClient.RequestCacheClear();
                // A failed recreate stops the run before any file is listed or deleted; the
                // client's last error is logged.
                if (!wdavClient.CGICallRecreateSVN(biPrm.szCollection))
                {
                    DetailLogOutE(-7999, wdavClient.GetLastErrorMessage());
                    return false;
                }
                UpdateProgress();
                wdavClient = null;

                // A fresh client of the normal type is built for the listing and the deletions.
                wdavClient = new MSSSWebDavQueueClientClass();
                wdavClient.SetEnvironmentEx(biPrm.szInstallPath, biPrm.szWorkFolder, biPrm.iSplitSize, biPrm.szConnectUrl, biPrm.szConnectVersioningUrl, biPrm.szConnectCgiUrl,
                    biPrm.szUserID, biPrm.szPassword, biPrm.iTimeOut, biPrm.szProxyAddress, biPrm.iProxyPort, biPrm.szProxyUserName, biPrm.szProxyPassword,
                    biPrm.iRetry, biPrm.iInterval, biPrm.bGlobalProxyUse, PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass.WebDAVType.Normal);
                UpdateProgress();

                //　DC内情報を全件削除
                //　ファイルリスト取得
                msfSet = wdavClient.FileList("/", "", false, false);
                if (msfSet == null)
                {
                    DetailLogOutE(-7981, wdavClient.GetLastErrorMessage());
                    return false;
                }
                UpdateProgress();

                // Opens a new progress step sized to the number of listed entries.
                BeginProgress("", "初期化しています...", msfSet.WebDavFileList.Count);
                // The queue thread must be started before DeleteFile is called; ErrorHandler and
                // ProgressHandler then run on it.
                wdavClient.QueueThreadStart(ErrorHandler, ProgressHandler);

                foreach (PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavFileListSet.WebDavFileListRow msfRow in msfSet.WebDavFileList)
                {
                    // The root entry and the /CCInfo entry are kept; they advance the progress
                    // directly because no queue callback will count them.
                    if (msfRow.FileName.CompareTo("/") == 0)
                    {
                        UpdateProgress();
                        continue;
                    }
                    if (msfRow.FileName.CompareTo("/CCInfo") == 0)
                    {
                        UpdateProgress();
                        continue;
                    }
                    // Queues the deletion; its result arrives later through ErrorHandler or
                    // ProgressHandler.
                    wdavClient.DeleteFile(msfRow.FileName);
                }

                // QueueThreadEnd is reached only on success. On an exception the thread is aborted
                // instead. A deletion the queue reported as failed, or an abort the user asked for
                // meanwhile, fails the initialization.
                wdavClient.QueueThreadEnd();
                // Success needs no error reported by the queue and no stop request.
                return !(bDavErrFlg || bAbortFlag);
            }
            catch (Exception ex)
            {
                DetailLogOutE(-7999, ex.Message);
                if (wdavClient != null)
                {
                    // On an exception the queue thread is aborted instead of being waited for.
                    wdavClient.AbortQueueThread();
                }
                return false;
            }
            finally
            {
                if (wdavClient != null)
                {
                    wdavClient = null;
                }
            }
        }

        /// <summary>
        /// 容量計算
        /// </summary>
        private static bool ExecCalc()
        {
            // The three rates are filled by CalcUsedSize; what gets sent are the formatted strings
            // it leaves in the static fields.
            int iUsedRate = 0;          // データセンター使用容量
            int iBackupRate = 0;        // バックアップ容量
            int iCanOptimizeRate = 0;   // 差分削除可能容量

            //容量計算を行う
            if (!CalcUsedSize(ref iUsedRate, ref iBackupRate, ref iCanOptimizeRate))
            {
                return false;
            }
            //割合を送信する
            if (!SendUsedRate(DCUsedSize_String, BackupSize_String, OptimizedSize_String))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 基本情報取得
        /// </summary>
        /// <returns>false:エラー、他は成功</returns>
        private static bool GetGenericInfo()
        {
            try
            {
                // Loads the base settings into biPrm; every later step reads biPrm, so Main stops
                // when this fails.
                MLWGenericDSClass gds = new MLWGenericDSClass(false);

                if (!gds.LoadData(ref biPrm))
                {
                    // A false result from LoadData is logged under the loader's own error code; an
                    // exception is logged under -9998.
                    sErrorStr = "MLWGenericDSClass.LOAD で失敗";
                    DetailLogOutE(gds.ErrorCode, sErrorStr);
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                sErrorStr = "基本情報が取得できませんでした。例外[" + ex.Message + "]";
                DetailLogOutE(-9998, sErrorStr);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 使用容量を返す
        /// </summary>
        /// <returns></returns>
        private static long GetUsageSize()
        {
            // This local hides the static field of the same name and is copied to it only on
            // failure.
            string sErrorStr = "";
            long lUsedSizeCA = 0;
            long lUsedSizeDS = 0;
            try
            {
                // Sums two usage figures returned by GetUsedDCSize; a false result gives -1 and an
                // exception gives -2, so callers treat any negative value as failure.
                if (!new MLWBackupInfoClass(biPrm).GetUsedDCSize(out lUsedSizeCA, out lUsedSizeDS, ref sErrorStr))
                {
                    MLWMaintenance.sErrorStr = sErrorStr;
                    DetailLogOutE(-7993, MLWMaintenance.sErrorStr);
                    return -1;
                }
            }
            catch (Exception ex)
            {
                DetailLogOutE(-7993, ex.Message);
                return -2;
            }
            finally
            {
            }
            // For example 200,000,000 and 100,000,000 give 300,000,000.
            return lUsedSizeCA + lUsedSizeDS;
        }
        /// <summary>
        /// 使用済みの割合を管理サーバに送る
        /// </summary>
        /// <param name="DSUsedRate">現在の使用率</param>
        /// <param name="BackupRate">バックアップ容量</param>
        /// <param name="CanOptimizeRate">差分削除可能容量</param>
        /// <returns></returns>
        private static bool SendUsedRate(string DSUsedRate, string BackupRate, string CanOptimizeRate)
        {
            //使用率をセットする
            biPrm.sDCUsedSize = DSUsedRate;
            // The values are "rate,size" pairs such as "60,300000000", written into biPrm so that
            // SendAccountStatus sends them.
            biPrm.sBackupSize = BackupRate;
            biPrm.sCanOptimizeSize = CanOptimizeRate;
            //ステートタスを送信する
            if (
                !new MLWAuthenticationClass().SendAccountStatus(biPrm, true, true)
                )
            {
                // A failure here is written to the normal log only, not to the progress display.
                sErrorStr = "MLWAuthenticationClass.SendAccountStatus で失敗";
                ReportOutN(sErrorStr);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 容量計算
        /// </summary>
        private static bool CalcUsedSize(ref int DSUsedRate, ref int BackupRate, ref int CanOptimizeRate)
        {
            // Computes three percentages of the capacity and leaves their "rate,size" text in the
            // static fields; only DSUsedRate is set when there is at most one history row.
            MLWOptimizationDataSet optSet = null;
            MLWBackupInfoClass bClass = new MLWBackupInfoClass(biPrm);
            try
            {
                ReportOutN("容量計算：バックアップ履歴取得開始");
                string errStr = "";
                MLWBackupInfoList bInfo = bClass.GetBackupInfo(ref errStr);
                ReportOutN("容量計算：バックアップ履歴取得終了");
                if (bInfo == null)
                {
                    ReportOutN(errStr);
                    return false;
                }

                ReportOutN("容量計算：日付順にソート開始");
                // Sorts the backup history newest first; only the row count is used below, to
                // decide whether the optimization figures are computed.
                MLWBackupInfoList.ReportListRow[] sortlist = (MLWBackupInfoList.ReportListRow[])bInfo.ReportList.Select("", "CreateDateTime DESC");
                ReportOutN("容量計算：日付順にソート完了");

                ReportOutN("容量計算：データセンター使用容量取得開始");
                // GetUsageSize returns -1 or -2 on failure, already logged; the calculation ends
                // there and nothing is sent.
                long lUsageSize = GetUsageSize();
                if (lUsageSize < 0)
                {
                    return false;
                }
                ReportOutN("容量計算：データセンター使用容量取得完了");

                ReportOutN("容量計算：データセンター使用容量割合計算開始");
                // Scales the capacity setting by 1,000,000 to compare it with the usage total; for
                // example 500 gives 500,000,000.
                long lMaxCapa = biPrm.lCapacityMax * 1000 * 1000; //Mで割る
                // Usage above the capacity is capped at 100, which also covers a capacity of 0
                // with any usage.
                if (lUsageSize > lMaxCapa)
                {
                    DSUsedRate = 100;
                }
                else
                {
                    // For example 123,456,789 / (500,000,000 / 100.0) = 24.69, truncated to 24;
                    // any nonzero usage that truncates to 0 is raised to 1.
                    DSUsedRate = (int)((lUsageSize == 0) ? 0 : lUsageSize / (lMaxCapa / 100.0));
                    if ((DSUsedRate == 0) && (lUsageSize > 0))
                    {
                        DSUsedRate = 1;
                    }
                }
                ReportOutN("容量計算：データセンター使用容量割合計算完了");

                // With one history row or none, nothing below runs and the method still returns
                // true, leaving the rate strings as they are.
                if (sortlist.Length > 1)
                {

                    ReportOutN("容量計算：最適化オブジェクト生成開始");
                    // The optimization object gets handlers that only abort its queue on error and
                    // ignore progress.
                    MLWOptimizationClass opt = new MLWOptimizationClass(biPrm, OptimizeBackGroundError, OptimizeBackGroundProgress);
                    ReportOutN("容量計算：最適化オブジェクト生成完了");

                    ReportOutN("容量計算：最適化履歴リスト取得開始");
                    optSet = opt.GetOptimizationVersionList(true);
                    ReportOutN("容量計算：最適化履歴リスト取得完了");

                    ReportOutN("容量計算：最適化履歴ファイルリスト取得・最適化可能領域計算開始");
                    long lOptSize = 0;
                    // One progress step per history row; the user can stop the calculation at any
                    // row.
                    BeginProgress("差分キャッシュを生成しています", "差分キャッシュを生成しています…", optSet.OptimizationVersionList.Rows.Count);
                    for (int i = 0; i < optSet.OptimizationVersionList.Rows.Count; i++)
                    {
                        if (UpdateProgress())
                        {
                            tcTaskClient.SetProgressAbortFlag("", false);
                            ReportOutN("容量計算が中断されました。");
                            return false;
                        }

                        //最適化対象のファイルリストを取得する
                        if (!opt.GetOptimizationFileList(ref optSet, i))
                        {
                            //最新版の次バージョンには対象ファイルリストは存在しないので
                            //エラーが戻っても処理を続行します。
                            if (i < optSet.OptimizationVersionList.Rows.Count - 1)
                            {
                                DetailLogOutE(-7984, opt.GetLastErrorMessage());
                                return false;
                            }
                            continue;
                        }
                        object[] oRow = optSet.OptimizationVersionList.Rows[i].ItemArray;
                        // Only rows whose column 6 reads "False" and whose column 4 is positive
                        // add their column 4 value to the optimizable size.
                        if ((oRow[6].ToString() == "False") && (Convert.ToInt64(oRow[4]) > 0))
                        {
                            lOptSize += (Convert.ToInt64(oRow[4]));
                        }
                    }
                    ReportOutN("容量計算：最適化履歴ファイルリスト取得・最適化可能領域計算完了");

                    ReportOutN("容量計算：最適化可能領域割合・バックアップ容量・割合計算開始");
                    // Backup rate is the usage minus the optimizable size, as a percentage: usage
                    // 300,000,000, optimizable 100,000,000 and capacity 500,000,000 give 40.
                    BackupRate = (int)((lUsageSize - lOptSize == 0) ? 0 : (lUsageSize - lOptSize) / (lMaxCapa / 100.0));
                    if ((lUsageSize - lOptSize > 0) && (BackupRate == 0))
                    {
                        BackupRate = 1;
                    }
                    // With the numbers above, DSUsedRate 60 minus BackupRate 40 leaves 20; a
                    // negative difference is clamped to 0.
                    CanOptimizeRate = DSUsedRate - BackupRate;
                    if (CanOptimizeRate < 0)
                    {
                        CanOptimizeRate = 0;
                    }
                    ReportOutN("容量計算：最適化可能領域割合・バックアップ容量・割合計算完了");

                    ReportOutN("データセンター使用容量:" + DSUsedRate.ToString());
                    ReportOutN("バックアップ使用容量:" + BackupRate.ToString());
                    ReportOutN("最適化可能領域:" + CanOptimizeRate.ToString());

                    // Each string is "percent,absolute", e.g. "60,300000000", "40,200000000" and
                    // "20,100000000" for the example above.
                    DCUsedSize_String = String.Format("{0},{1}", DSUsedRate.ToString(), lUsageSize.ToString());
                    BackupSize_String = String.Format("{0},{1}", BackupRate.ToString(), (lUsageSize - lOptSize).ToString());
                    OptimizedSize_String = String.Format("{0},{1}", CanOptimizeRate.ToString(), lOptSize.ToString());
                }
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions go to the normal log only and end the calculation with false.
                ReportOutN(ex.Message);
                return false;
            }
            finally
            {
                bClass = null;
            }
        }
        /// <summary>
        /// 最適化イベントエラー
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="Error"></param>
        /// <param name="EventType"></param>
        /// <param name="ErrorInfo"></param>
        private static void OptimizeBackGroundError(object Sender, string Error, MSSSBaseMessageQueueDataClass.MessageType EventType, string ErrorInfo)
        {
            ((MSSSWebDavQueueClientClass)Sender).AbortQueueThread();
        }
        /// <summary>
        /// 最適化進捗イベント
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="EventType"></param>
        /// <param name="NowCount"></param>
        /// <param name="MaxNum"></param>
        /// <param name="EventInfo"></param>
        private static void OptimizeBackGroundProgress(object Sender, MSSSBaseMessageQueueDataClass.MessageType EventType, int NowCount, int MaxNum, string EventInfo)
        {
            if (NowCount != 0)
            {
                // The value is computed only when NowCount is nonzero, which avoids computing
                // anything for the first callback.
                double x = (double)NowCount / ((double)MaxNum / 100);
            }
        }
        /// <summary>
        /// 再構築イベントエラー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="error"></param>
        /// <param name="eventType"></param>
        /// <param name="errorInfo"></param>
        private static void BackGroundError(object sender, string error, MSSSBaseMessageQueueDataClass.MessageType eventType, string errorInfo)
        {
            ((MSSSWebDavQueueClientClass)sender).AbortQueueThread();
        }
        /// <summary>
        /// 再構築進捗イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventType"></param>
        /// <param name="nowCount"></param>
        /// <param name="maxNum"></param>
        /// <param name="eventInfo"></param>
        private static void BackGroundProgress(object sender, MSSSBaseMessageQueueDataClass.MessageType eventType, int nowCount, int maxNum, string eventInfo)
        {
        }
        /// <summary>
        /// 最適化実行
        /// </summary>
        /// <param name="sOptStart">最適化開始</param>
        /// <param name="sOptEnd">最適化終了</param>
        /// <returns></returns>
        private static bool TryOptimization(string sOptStart, string sOptEnd)
        {
            // The optimization object reports through the same handlers as repair, so its progress
            // reaches the task manager and an error sets bDavErrFlg.
            MLWOptimizationClass opt = new MLWOptimizationClass(biPrm, ErrorHandler, ProgressHandler);
            MLWOptimizationDataSet optSet = null;

            DateTime tDT = DateTime.MinValue;
            try
            {
                //最適化可能な最適化の履歴を取得する
                optSet = opt.GetOptimizationVersionList(true);
                if (optSet == null)
                {
                    DetailLogOutE(-7985, opt.GetLastErrorMessage());
                    return false;
                }
                ReportOutN("最適化: 最適化対象履歴数[" + optSet.OptimizationVersionList.Count.ToString() + "]");
                bool bDoOpt = false;
                for (Int32 i = 0; i < optSet.OptimizationVersionList.Count; i++)
                {
                    // Keeps rows whose TargetVersion lies in the inclusive range from sOptStart to
                    // sOptEnd; with "3" and "5", versions 3, 4 and 5 are candidates. The values
                    // are parsed as Int32, and a non-numeric one throws.
                    if ((Convert.ToInt32(optSet.OptimizationVersionList[i].TargetVersion) < Convert.ToInt32(sOptStart))
                        || (Convert.ToInt32(optSet.OptimizationVersionList[i].TargetVersion) > Convert.ToInt32(sOptEnd)))
                    {
                        ReportOutN("最適化: 最適化対象外の履歴[" + i.ToString() + "]");
                    }
                    else
                    {
                        ReportOutN("最適化: 最適化対象候補[" + i.ToString() + "]");
                        // A candidate without a next revision is logged as an error but does not
                        // stop the loop; only the others are marked for optimization.
                        if (optSet.OptimizationVersionList[i].NextRevision.Length > 0)
                        {
                            ReportOutN(String.Format("  Idx{0} Ver{1}を最適化対象とします。", i, optSet.OptimizationVersionList[i].TargetVersion));
                            //最適化対象のファイルリストを取得する
                            if (!opt.GetOptimizationFileList(ref optSet, i))
                            {
                                DetailLogOutE(-7984, opt.GetLastErrorMessage());
                                return false;
                            }
                            // The flag marks the row so that ExecuteOptimize works on it; each
                            // marked row needs its file list fetched first.
                            optSet.OptimizationVersionList[i].OptmizeFlag = true;
                            bDoOpt = true;
                            // tDT keeps the time of the last marked row: its end time, or its
                            // creation time when no end time was recorded.
                            if (optSet.OptimizationVersionList[i].EndDateTime == DateTime.MinValue)
                            {
                                tDT = optSet.OptimizationVersionList[i].CreateDateTimeFull;
                            }
                            else
                            {
                                tDT = optSet.OptimizationVersionList[i].EndDateTime;
                            }
                        }
                        else
                        {
                            sErrorStr = String.Format("{0} は最適化できない履歴です。", optSet.OptimizationVersionList[i].TargetVersion);
                            DetailLogOutE(-7983, sErrorStr);
                        }
                    }
                }
                if (bDoOpt)
                {
                    ReportOutN("最適化: 最適化を実行します。");
                    // All marked rows are optimized in a single ExecuteOptimize call after the
                    // loop.
                    if (!opt.ExecuteOptimize(optSet))
                    {
                        DetailLogOutE(-7983, opt.GetLastErrorMessage());
                        return false;
                    }
                    // The completion log names the time taken from the last marked row.
                    DetailLogOutN("[" + tDT.ToString("yyyy年M月dd日 HH時mm分ss秒") + "]に完了した差分を最適化処理により削除しました。");
                }
                else
                {
                    ReportOutN("最適化: 最適化対象の履歴がありませんでした。");
                }
            }
            finally
            {
                optSet = null;
                opt = null;
            }
            return true;
        }
        /// <summary>
        /// 再構築・最適化実行
        /// </summary>
        /// <param name="sMode">実行モード</param>
        /// <param name="sOptStart">最適化開始</param>
        /// <param name="sOptEnd">最適化終了</param>
        /// <returns></returns>
        private static bool ExecRepair(string sMode, string sOptStart, string sOptEnd)
        {
            // Repair and convert share one class and differ only in the flag passed to
            // ExecuteRepair and in the error code logged on failure.
            if ((sMode == sMODE_REPAIR) || (sMode == sMODE_CONVERT))
            {
                MLWRepairClass repair = new MLWRepairClass(biPrm, ErrorHandler, ProgressHandler);
                bool bMode;
                Int32 iError;
                if (sMode == sMODE_REPAIR)
                {
                    bMode = false;
                    iError = -7977;
                }
                else
                {
                    bMode = true;
                    iError = -7976;
                }
                if (!repair.ExecuteRepair(bMode))
                {
                    DetailLogOutE(iError, repair.GetLastErrorMessage());
                    return false;
                }

            }
            else if (sMode == sMODE_OPTIMIZE)
            {
                if (!TryOptimization(sOptStart, sOptEnd))
                {
                    return false;
                }
            }

            else if (sMode == sMODE_INITIALIZE)
            {
                if (!ExecInitalize())
                {
                    return false;
                }
            }
            else if (sMode == sMODE_CALC)
            {
                if (!ExecCalc())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Main
        /// </summary>
        /// <param name="args">パラメータリスト</param>
        [STAThread]
        static void Main(string[] args)
        {
            //起動パラメータチェック
            string sOptStart = "";
            string sOptEnd = "";

            // The value is placed in the application domain before remoting is configured and
            // before any library object is created.
            AppDomain.CurrentDomain.SetData("MSSS30_Security_Code", "{00000000-0000-0000-0000-000000000000}");

            // Loads the .NET Remoting configuration from this file, with ensureSecurity set to
            // false.
            System.Runtime.Remoting.RemotingConfiguration.Configure("MLWMaintenance.exe.config", false);



            //ログマネージャをインスタンス化
            log = new MLWLogManagerClass();
            // The log and error objects are created first because every log helper, including the
            // parameter checks below, needs them.
            err = new MLWErrorDefineClass();

            ReportOutN(String.Format("パラメータ個数:{0}", args.Length));

            // Parameter errors are logged with log.DetailLogOut directly, because DetailLogOutE would
            // call UpdateProgress before tcTaskClient exists.
            if (args.Length < 1)
            {
                log.DetailLogOut(sProcName, ((Int32)MLWErrorDefineClass.Common.M50_INTERNAL_ERROR).ToString(), err.GetErrorMessage((Int32)MLWErrorDefineClass.Common.M50_INTERNAL_ERROR), "パラメータの指定に誤りがあります。", MLWLogManagerClass.LogType.DetailERROR);
                return;
            }
            ReportOutN(String.Format("モード:{0}", args[0]));
            // Kept in the static field so that ProgressHandler can see the mode later.
            sMode = args[0];

            if (sMode == sMODE_REPAIR)
            {
                sProcName = "再構築処理";
                ProcessMode = ProcessType.Repair;
            }
            else if (sMode == sMODE_CONVERT)
            {
                sProcName = "コンバート処理";
                ProcessMode = ProcessType.Convert;
            }
            else if (sMode == sMODE_OPTIMIZE)
            {
                sProcName = "最適化処理";
                ProcessMode = ProcessType.Optimize;
                // Optimize mode needs two more arguments, the start and end versions, which
                // TryOptimization parses as integers.
                if (args.Length < 3)
                {
                    log.DetailLogOut(sProcName, ((Int32)MLWErrorDefineClass.Common.M50_INTERNAL_ERROR).ToString(), err.GetErrorMessage((Int32)MLWErrorDefineClass.Common.M50_INTERNAL_ERROR), "パラメータの指定に誤りがあります。", MLWLogManagerClass.LogType.DetailERROR);
                    return;
                }
                sOptStart = args[1];
                sOptEnd = args[2];
                ReportOutN(String.Format("開始:{0} 終了:{1}", sOptStart, sOptEnd));
            }
            else if (sMode == sMODE_INITIALIZE)
            {
                sProcName = "初期化処理";
                ProcessMode = ProcessType.Initialize;
            }
            else if (sMode == sMODE_CALC)
            {
                sProcName = "容量計算処理";
                ProcessMode = ProcessType.Calc;
            }
            else
            {
                log.DetailLogOut(sProcName, ((Int32)MLWErrorDefineClass.Common.M50_INTERNAL_ERROR).ToString(), err.GetErrorMessage((Int32)MLWErrorDefineClass.Common.M50_INTERNAL_ERROR), "パラメータの指定に誤りがあります。[" + sMode + "]", MLWLogManagerClass.LogType.DetailERROR);
                return;
            }

            if (sMode == sMODE_CALC)
            {
                DetailLogOutN(String.Format("{0} 開始しました。", sProcName));
            }
            else
            {
                DetailLogOutN(String.Format("{0} 開始しました。", sProcName));
            }

            // Registration happens before any progress call; failures here are logged directly
            // because tcTaskClient cannot carry progress yet.
            try
            {
                //タスク登録
                ReportOutN("タスク登録　開始");
                tcTaskClient = new MSSSTaskManagerClientClass();
                if (!tcTaskClient.RegisterTask(MLWMaintenance.sProcName))
                {
                    log.DetailLogOut(MLWMaintenance.sProcName, ((Int32)MLWErrorDefineClass.Common.M46_TASKMANAGER).ToString(), err.GetErrorMessage((Int32)MLWErrorDefineClass.Common.M46_TASKMANAGER), tcTaskClient.GetLastErrorMessage(), MLWLogManagerClass.LogType.DetailERROR);
                    return;
                }
            }
            catch (Exception ex)
            {
                log.DetailLogOut(MLWMaintenance.sProcName, ((Int32)MLWErrorDefineClass.Common.M46_TASKMANAGER).ToString(), err.GetErrorMessage((Int32)MLWErrorDefineClass.Common.M46_TASKMANAGER), ex.Message, MLWLogManagerClass.LogType.DetailERROR);
                return;
            }
            try
            {
                // Progress.Step
                BeginProgress(sProcName + "中です...", "初期処理を行っています...", 3);
                if (UpdateProgress())
                {
                    tcTaskClient.SetProgressAbortFlag("", false);
                    return;
                }

                try
                {
                    // Lock.Wait
                    ReportOutN("排他制御　開始");
                    // Filled by LockWait; true means another run holds the lock, and this run ends
                    // with a warning.
                    bool bBusyFlg = false;
                    //ダイアログの制御中はロックフラグオンにしておく
                    if (!tcTaskClient.LockWait(MSSSTaskManagerClientClass.LockType.Task, "", 1, out bBusyFlg))
                    {
                        DetailLogOutE((Int32)MLWErrorDefineClass.Common.M49_TASKMANAGER_LOCK, tcTaskClient.GetLastErrorMessage());
                        return;
                    }
                    // Busy Flag Check
                    if (bBusyFlg)
                    {
                        DetailLogOutW((Int32)MLWErrorDefineClass.Common.M38_BUSY_ERROR, "他で起動中です。");
                        return;
                    }
                }
                catch (Exception ex)
                {
                    DetailLogOutE((Int32)MLWErrorDefineClass.Common.M46_TASKMANAGER, ex.Message);
                    return;
                }
                if (UpdateProgress())
                {
                    tcTaskClient.SetProgressAbortFlag("", false);
                    return;
                }
                // From here on every exit, including failures and stop requests, passes through
                // the finally that releases the lock.
                try
                {
                    ReportOutN("基本情報取得　開始");
                    if (!GetGenericInfo())
                    {
                        return;
                    }

                    if (UpdateProgress())
                    {
                        tcTaskClient.SetProgressAbortFlag("", false);
                        return;
                    }

                    //メンテナンスフラグ判定
                    if (biPrm.bDCMaintenanceFlag)
                    {
                        MLWErrorDefineClass err_ = new MLWErrorDefineClass();
                        string sMaintenanceMsg = "";
                        sMaintenanceMsg = err_.GetErrorMessage(-7969);
                        if (biPrm.sDCMaintenanceMsg.Length > 0)
                        {
                            sMaintenanceMsg = biPrm.sDCMaintenanceMsg;
                        }
                        DetailLogOutE((Int32)MLWErrorDefineClass.Dav.FAIL_DC_MAINTENANCE, sMaintenanceMsg);
                        return;
                    }
                    // Progress.Step
                    BeginProgress(sProcName + "中です...", sProcName + "を実行しています...", 1);
                    ReportOutN(String.Format("メイン処理　開始(mode:{0})", sMode));
                    if (!ExecRepair(sMode, sOptStart, sOptEnd))
                    {
                        //エラーでもファイナライズは行う
                        return;
                    }
                    if (sMode == sMODE_CALC)
                    {
                        DetailLogOutN(String.Format("{0} 終了しました。", sProcName));
                    }
                    else
                    {
                        DetailLogOutN(String.Format("{0} 終了しました。", sProcName));
                    }
                    // EndProgress runs only after a successful run, so a failed run leaves the
                    // last progress message showing the error.
                    EndProgress(sProcName + "は完了しました。", "完了しました");
                    return;
                }
                finally
                {
                    try
                    {
                        // Lock.Release
                        ReportOutN("排他制御終了　開始");
                        // Release errors are only logged, so unregistration below is still
                        // attempted.
                        if (!tcTaskClient.LockRelease())
                        {
                            DetailLogOutE((Int32)MLWErrorDefineClass.Common.M48_TASKMANAGER_RELEASE, tcTaskClient.GetLastErrorMessage());
                        }
                    }
                    catch (Exception ex)
                    {
                        DetailLogOutE((Int32)MLWErrorDefineClass.Common.M48_TASKMANAGER_RELEASE, ex.Message);
                    }
                }
            }
            finally
            {
                try
                {
                    ReportOutN("タスク登録解除　開始");
                    // Runs on every exit once the task was registered; its errors are logged, not
                    // thrown.
                    if (!tcTaskClient.UnregisterTask())
                    {
                        DetailLogOutE((Int32)MLWErrorDefineClass.Common.M45_TASKMANAGER_UNREGIST, tcTaskClient.GetLastErrorMessage());
                    }
                }
                catch (Exception ex)
                {
                    DetailLogOutE((Int32)MLWErrorDefineClass.Common.M45_TASKMANAGER_UNREGIST, ex.Message);
                }
            }
        }
        #endregion
    }
}
