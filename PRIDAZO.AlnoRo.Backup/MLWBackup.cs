/*
 * Runs one backup pass: it registers with the task manager, takes the task lock, loads account and
 * local settings, and then drives a WebDAV queue client through server-side activities. Inside
 * those activities it deletes stale remote files, creates collections and uploads changed files,
 * merging the activity at commit intervals. Nearly all state lives in static fields shared by
 * Main, the progress helpers and the queue callbacks. The steps therefore have to run in the order
 * Main calls them: settings before InitDav, InitDav before any activity call, and the cache thread
 * joined before strRecord is read. Progress goes to the task manager through UpdateProgress, and
 * an abort answer sets bAbortFlag. Most failure paths log an error, record a failed status through
 * UpdateAccountInfo and return; finally blocks then run the after-command, release the lock, start
 * a usage recalculation or the shutdown commands, and unregister the task.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using PRIDAZO.AlnoRo.LogManagerLibrary;
using PRIDAZO.AlnoRo.Library; //フレームワーク基本ライブラリ
using PRIDAZO.AlnoRo.BackupInfoLibrary; //バックアップ設定ライブラリ
using PRIDAZO.AlnoRo.StringRecordLibrary;
using PRIDAZO.AlnoRo.DataBaseLibrary;
using PRIDAZO.AlnoRo.OptimizationLibrary;
using PRIDAZO.AlnoRo.PridazoDatabaseLibrary;
using PRIDAZO.SecureStorage.TaskManagerClientLibrary; //タスク管理クライアントライブラリ
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary; //WebDAVキュー通信クライアントライブラリ
using PRIDAZO.SecureStorage.WebDavLibrary;
using System.ServiceProcess;

//【.NetFramework4.0化時、Microsoft.VisualBasicを参照追加しました】

namespace PRIDAZO.AlnoRo.Backup
{
    /// <summary>
    /// アップロードバックアップタスククラス
    /// </summary>
    class MLWBackup
    {
        /// <summary>
        /// The task name is used to register with the task manager and is passed on every report
        /// and detail log call, so all entries of one run share it.
        /// </summary>
        public const string sMYTASK_NAME = "バックアップ処理";
        /// <summary>
        /// Id string written with normal report and detail log entries, where warnings and errors
        /// write their error number instead.
        /// </summary>
        public const string sNORMAL_ID = "0";
        /// <summary>
        /// Root prefix for collections in database mode. MakeCollections puts it before each file's
        /// directory, and UploadFiles builds "\" + root + "\" + directory as the target collection.
        /// </summary>
        public const string sMJSDB_ROOT_COLLECTION = "MJSDB\\ACELINK_NAVI\\Database"; //MJSデータべースアップロード時のルートコレクション
        /// <summary>
        /// Name of the report that UpdateAccountInfo uploads. When bEMailLogViewFlag is set,
        /// SendMail also passes it with each mail.
        /// </summary>
        public const string sREPORT_VIEW_NAME = "Report.html"; //メール送信に使用される作業報告

        /// <summary>
        /// Folder list filled by PickupFiles from the directory settings. Folders found missing are
        /// removed from the stored settings, not from this array.
        /// </summary>
        private static string[] sBackupFolders = null;
        /// <summary>
        /// Shared file list. PickupFiles or PickupPridazoDataBase replace it, Main sorts it, and
        /// MakeCollections and UploadFiles read it. In normal mode the entries are full local
        /// paths; in database mode they are relative to the install path.
        /// </summary>
        private static ArrayList lstFiles = null; //アップロードファイル一覧
        /// <summary>
        /// Created first in Main. Every ReportOutN and DetailLogOut* call goes through it, so no
        /// logging can happen before that point.
        /// </summary>
        private static MLWLogManagerClass log = null;
        /// <summary>
        /// Maps error numbers to message text for the logs and the progress caption. It is created
        /// in Main right after log.
        /// </summary>
        public static MLWErrorDefineClass err = null;
        /// <summary>
        /// Account and backup settings loaded by GetGenericInfo. Almost every step reads it, and
        /// UpdateAccountInfo writes the result fields back into it before sending them.
        /// </summary>
        private static MLWBackupInfoParamClass biPrm = null;
        /// <summary>
        /// Second settings set, always loaded without authentication. SendMail uses it only to
        /// fetch the fixed mail text.
        /// </summary>
        private static MLWBackupInfoParamClass biLobbyPrm = null;
        /// <summary>
        /// Created by InitDav. Every activity, collection, delete and upload call uses this one
        /// client, so InitDav must run before any of them.
        /// </summary>
        private static MSSSWebDavQueueClientClass queueClient = null;
        /// <summary>
        /// Registered at the start of Main. Every gauge update is sent through it, so progress
        /// calls can only be made after it exists.
        /// </summary>
        private static MSSSTaskManagerClientClass tcTaskClient = null;
        /// <summary>
        /// Environment read by the database-mode paths: PickupPridazoDataBase, ServiceControl, and
        /// UploadFiles when bPridazoDbMode is true.
        /// </summary>
        private static PRIDAZO.AlnoRo.PridazoDatabaseLibrary.MLWPridazoEnvironmentClass pridazoEnv = null;

        /// <summary>
        /// Set by GetGenericInfo and GetParamInfo to their failure text. Main declares a local with
        /// the same name, so inside Main the local is the one passed by ref.
        /// </summary>
        public static string sErrorStr;

        //WebDAV通信用
        private static int iPrg_NotifyCnt = 0; //MJSデータベースバックアップ時に進行状況のゲージが動かない問題を解消するためのカウンタ
        private static string sPrg_Filter = ""; //ゲージ進行管理に使用する転送モードのフィルタ
        /// <summary>
        /// Set by ErrorHandler or PridazoDbErrorHandler on a queue error. StartDavThread clears it
        /// and EndDavThread returns false while it is set; this is how a queue error reaches the
        /// caller.
        /// </summary>
        private static bool bDavErrFlg = false;
        /// <summary>
        /// Stage counter sent with every progress update. BeginProgress adds one per stage and
        /// EndProgress adds one more.
        /// </summary>
        private static int iPrg_Check = -1;
        /// <summary>
        /// Set only by EndProgress. While it is true, the step text sent with each update is a
        /// blank instead of "進行状況：n/m".
        /// </summary>
        private static bool bPrg_EndFlg = false;
        /// <summary>
        /// Steps completed in the current stage. BeginProgress sets it to -1 so that its own
        /// UpdateProgress call brings it to 0.
        /// </summary>
        private static int iPrg_LoopCnt;
        /// <summary>
        /// Gauge position in hundredths of a step. BeginProgress sets it to -100 so that the first
        /// update lands on 0.
        /// </summary>
        private static int iPrg_ProcCnt;
        /// <summary>
        /// Set when the task manager answers an update with abort, when the file search is aborted,
        /// or by Main itself. UploadFiles, MakeCollections, UpdateAccountInfo and the finally
        /// blocks in Main test it.
        /// </summary>
        private static bool bAbortFlag = false; //処理中断指示有り無しフラグ

        /// <summary>
        /// Read from the network settings by GetParamInfo. UploadFiles merges the activity once
        /// this many changed files have been uploaded; with 0, every changed file triggers a merge.
        /// </summary>
        private static decimal dCommitInterval = 0; //活動のマージ間隔
        /// <summary>
        /// Both command paths come from the environment settings through GetParamInfo. An empty
        /// string skips the command; otherwise Main starts it and waits for it to exit.
        /// </summary>
        private static string sBeforeExecPath = ""; //実行前コマンド
        private static string sAfterExecPath = ""; //実行後コマンド

        /// <summary>
        /// Copied from the RestartWebDAV setting. While it is false, RestartDavService returns true
        /// at once.
        /// </summary>
        private static bool bRestartWebDAV;
        /// <summary>
        /// Milliseconds RestartDavService sleeps once the service is running. GetParamInfo sets it
        /// to 10000; the RestartDelayTime setting is only written to the report.
        /// </summary>
        private static decimal dRestartDelayTime;

        /// <summary>
        /// UploadFiles sets this only when free space is above the warning threshold as uploads
        /// start. As a result, UpdateAccountInfo sends a capacity warning only when this run
        /// crosses the threshold.
        /// </summary>
        private static bool bCapacityWarningCheck = false;

        //キャッシュ処理の進捗状況に関して
        private static bool bCacheError;
        /// <summary>
        /// Failure text from the cache build, written by CacheThread together with bCacheError.
        /// Main reads both after the thread has finished.
        /// </summary>
        private static string szCacheErrorStr;
        /// <summary>
        /// Image cache record built by CacheThread. GetDeleteFileList and every upload call take
        /// it, so it may be read only after the cache thread has been joined.
        /// </summary>
        private static MLWStringRecordClass strRecord;
        /// <summary>
        /// False while the file search runs; PridazoDbProgressHandler ignores cache events until
        /// it turns true.
        /// </summary>
        private static bool bCacheProgress;

        /// <summary>
        /// Count of files left out by exclusion settings. It is copied from the file finder after
        /// the search and printed in the upload summary.
        /// </summary>
        private static int nExclusionCnt = 0;

        /// <summary>
        /// Number of steps in the current stage. UpdateProgress sends it times 100 as the gauge
        /// length, and PridazoDbProgressHandler overwrites it with each event's maximum.
        /// </summary>
        public static int iPrg_LoopMax;
        /// <summary>
        /// Caption sent with every update. StopLogOut and error logging overwrite it with a
        /// message, and BeginProgress keeps the old caption when it is given an empty title.
        /// </summary>
        private static string sPrg_Caption;
        /// <summary>
        /// Second line of the progress text, replaced on every BeginProgress call.
        /// </summary>
        private static string sPrg_Pass;

        /// <summary>
        /// Start time of this run. MergeActivity passes it, together with the current time, as the
        /// span of each merged activity.
        /// </summary>
        private static DateTime dtStartDate;
        /// <summary>
        /// Time of the last activity create or merge. MakeActivity and MergeActivity sleep a second
        /// when less than a second has passed, so consecutive activity operations are at least a
        /// second apart.
        /// </summary>
        private static DateTime dtPreMakeActTime = DateTime.Now;
        /// <summary>
        /// Set once an automatic optimization has removed old versions. The inner finally in Main
        /// then starts the usage recalculation, and the outer finally clears the flag.
        /// </summary>
        private static bool DoOptimize = false;

        /// <summary>
        /// Files skipped over the whole run: PickupFiles adds the finder's skips and UploadFiles
        /// adds its upload skips. With bSkipUnfinish set, any value above 0 makes the run end as
        /// unfinished.
        /// </summary>
        private static long lSkipFileCnt = 0;

        [STAThread]
        private static void Main(string[] args)
        {
            //Remotingの設定ファイル読み込み
            System.AppDomain ad = System.AppDomain.CurrentDomain;
            ad.SetData("MSSS30_Security_Code", "{00000000-0000-0000-0000-000000000000}");
            // Loads the remoting settings from MLWBackup.exe.config in the application folder. The
            // second argument, false, is the ensureSecurity flag of
            // RemotingConfiguration.Configure.
            System.Runtime.Remoting.RemotingConfiguration.Configure(ad.BaseDirectory + "MLWBackup.exe.config", false);

            //初期化
            log = new MLWLogManagerClass();
            err = new MLWErrorDefineClass();
            // The start time is taken before registration and settings, so the span sent with each
            // merge covers the whole run.
            dtStartDate = DateTime.Now;
            // Reset here so that no capacity mail can be sent unless UploadFiles later finds room
            // above the threshold.
            bCapacityWarningCheck = false;
            DetailLogOutN("バックアップ処理 開始しました。");
            try
            {
                try
                {
                    // The memory figures are only reported; the inner catch keeps a failure here
                    // from ending the run.
                    Microsoft.VisualBasic.Devices.ComputerInfo ci = new Microsoft.VisualBasic.Devices.ComputerInfo();
                    ReportOutN(String.Format("合計物理メモリ:{0:N0}バイト", ci.TotalPhysicalMemory));
                    ReportOutN(String.Format("利用可能物理メモリ:{0:N0}バイト", ci.AvailablePhysicalMemory));
                    ReportOutN(String.Format("合計仮想メモリ:{0:N0}バイト", ci.TotalVirtualMemory));
                    ReportOutN(String.Format("利用可能仮想メモリ:{0:N0}バイト", ci.AvailableVirtualMemory));
                }
                catch (Exception e)
                {
                    ReportOutN(String.Format("メモリ状況の取得で例外エラーが発生:{0}", e.Message));
                }

                ReportOutN("タスク登録　開始");
                // Registration comes before the lock. If it fails the method returns with nothing
                // to undo, and the outer finally that unregisters is never reached.
                tcTaskClient = new MSSSTaskManagerClientClass();
                if (!tcTaskClient.RegisterTask(sMYTASK_NAME))
                {
                    DetailLogOutE((int)MLWErrorDefineClass.Common.M46_TASKMANAGER, tcTaskClient.GetLastErrorMessage());
                    return;
                }

                // A first argument is read as a schedule key, and that schedule's last execution
                // time is set to now. A value Convert.ToInt32 cannot parse throws; the catch below
                // logs it as a task manager error and ends the run. The same argument count later
                // blocks automatic shutdown.
                if (args.Length >= 1)
                {
                    int iSchKey = Convert.ToInt32(args[0]);
                    MLWScTaskClass scTask = new MLWScTaskClass();
                    scTask.SetLastExecTime(iSchKey, DateTime.Now);
                }
            }
            catch (Exception e)
            {
                DetailLogOutE((int)MLWErrorDefineClass.Common.M46_TASKMANAGER, e.Message);
                return;
            }

            // The hard drive id is only written to the report.
            MLWEncryptClass Encrypt = new MLWEncryptClass();
            ReportOutN(String.Format("HardDriveID=[{0}]", Encrypt.GetHardDrvieID()));

            // A true result from UpdateProgress means the task manager reported an abort. Up to
            // the lock nothing needs undoing, so only the stop is logged.
            BeginProgress("バックアップ処理中です...", "初期処理を行っています...", 5);
            if (UpdateProgress())
            {
                bAbortFlag = true;
                StopLogOut();
                return;
            }

            // This try's finally, which handles automatic shutdown and unregistering, runs on
            // every return below, including a failed or busy lock.
            try
            {
                ReportOutN("排他制御　開始");

                bool bLockFlag = false;
                // Waits for the task lock. A true bLockFlag means another instance holds it; the
                // run then stops with a busy error, skipping the after-command and the lock
                // release, which belong to the inner try.
                if (!tcTaskClient.LockWait(MSSSTaskManagerClientClass.LockType.Task, "", 1, out bLockFlag))
                {
                    DetailLogOutE((int)MLWErrorDefineClass.Common.M49_TASKMANAGER_LOCK, tcTaskClient.GetLastErrorMessage());
                    return;
                }
                if (bLockFlag == true)
                {
                    //既に起動中
                    DetailLogOutE((int)MLWErrorDefineClass.Common.M38_BUSY_ERROR, "他で起動中です。");
                    return;
                }

                if (UpdateProgress())
                {
                    bAbortFlag = true;
                    StopLogOut();
                    return;
                }

                // From here on, the inner finally runs the after-command and releases the lock on
                // every exit.
                try
                {
                    //初期化処理 開始
                    int iError = 0;
                    string sErrorStr = "";
                    bool bError = false;

                    ReportOutN("基本情報取得　開始");
                    // The first load passes false for authentication. The second load, after the
                    // optional WebDAV restart, passes true and loads biPrm again.
                    if (!GetGenericInfo(false, ref iError, ref sErrorStr))
                    {
                        DetailLogOutE(iError, sErrorStr);
                        return;
                    }

                    _ = biLobbyPrm.iRetry;
                    _ = biLobbyPrm.iInterval;

                    if (UpdateProgress())
                    {
                        bAbortFlag = true;
                        StopLogOut();
                        // From this point, failures call UpdateAccountInfo with status -1 and the
                        // last known used size. That records the failed run and may send an error
                        // mail.
                        UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                        return;
                    }

                    ReportOutN("ローカル設定情報取得　開始");
                    // This first call writes every setting to the report. The second call, after
                    // the authenticated reload, only refreshes the values.
                    if (!GetParamInfo(true))
                    {
                        UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                        return;
                    }

                    ReportOutN("スケジュール設定取得  開始");
                    MLWScTaskClass tcSC = new MLWScTaskClass();
                    // The array is sized from GetScCount before GetScXMLs fills it. The schedules
                    // are only listed in the report, and a failed read does not stop the run.
                    MLWScTaskClass.ScheduleList[] xmlSchedule = new MLWScTaskClass.ScheduleList[tcSC.GetScCount()];
                    if (tcSC.GetScXMLs(ref xmlSchedule))
                    {
                        if (xmlSchedule.Length > 0)
                        {
                            foreach (MLWScTaskClass.ScheduleList scd in xmlSchedule)
                            {
                                ReportOutN(String.Format("Schedule[Comment][{0}]", scd.Comment.ToString()));
                            }
                        }
                        else
                            ReportOutN("スケジュール設定なし");
                        ReportOutN("スケジュール設定取得　完了");
                    }
                    else
                        ReportOutN("スケジュール設定取得　失敗");
                    ReportOutN("ローカル設定情報取得　完了");

                    if (UpdateProgress())
                    {
                        bAbortFlag = true;
                        StopLogOut();
                        UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                        return;
                    }

                    // The before-command runs to completion before the WebDAV restart. If it
                    // cannot be started, the failure is logged as -41 and the run goes on.
                    if (sBeforeExecPath != "")
                    {
                        try
                        {
                            ReportOutN("処理前実行[" + sBeforeExecPath + "]");
                            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(sBeforeExecPath))
                            {
                                process.WaitForExit();
                            }
                        }
                        catch (Exception e)
                        {
                            DetailLogOutE(-41, e.Message);
                        }
                    }

                    // A false result means either an abort or a failed service stop or start; both
                    // were already logged or marked by RestartDavService.
                    if (!RestartDavService())
                    {
                        StopLogOut();
                        UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                        return;
                    }

                    ReportOutN("基本情報の取得");
                    // Second load, with authentication. Its failure ends the run without calling
                    // UpdateAccountInfo.
                    if (!GetGenericInfo(true, ref iError, ref sErrorStr))
                    {
                        ReportOutN(String.Format("エラー コード[{0}] メッセージ[{1}]", iError, sErrorStr));
                        bError = true;
                    }
                    else
                    {
                        ReportOutN("基本情報の取得が成功");
                        bError = false;
                    }
                    if (bError)
                    {
                        DetailLogOutE(iError, sErrorStr);
                        return;
                    }

                    ReportOutN("ネットワーク設定情報を取得します。");
                    if (!GetParamInfo(false))
                    {
                        UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                        return;
                    }

                    ReportOutN("データセンターメンテナンスチェックを行います。");
                    // While the data center is in maintenance, the run stops before the account is
                    // marked as running. The server's own message replaces the default text when
                    // it is not empty.
                    if (biPrm.bDCMaintenanceFlag)
                    {
                        //メンテ中は実行しない
                        MLWErrorDefineClass err = new MLWErrorDefineClass();
                        string msg = "";
                        msg = err.GetErrorMessage(-7969); //"データセンターのメンテナンス中です";
                        if (biPrm.sDCMaintenanceMsg.Length > 0)
                            msg = biPrm.sDCMaintenanceMsg;
                        DetailLogOutE((int)MLWErrorDefineClass.Dav.FAIL_DC_MAINTENANCE, msg);
                        UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                        return;
                    }

                    // Trial accounts run only from dtBeginningDateTime through dtEndDateTime, both
                    // ends included. Outside that window the run ends with -8991.
                    if (biPrm.bTrial)
                    {
                        // 体験版の場合
                        if (DateTime.Now.CompareTo(biPrm.dtBeginningDateTime) < 0 || DateTime.Now.CompareTo(biPrm.dtEndDateTime) > 0)
                        {
                            DetailLogOutE(-8991, "体験版の試用期限が過ぎています。継続して使用する場合は正式版を導入してください。");
                            UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                            return;
                        }
                    }

                    // Marks the account as backing up (lBackupStatus 1) without checking mail. If
                    // the report upload or the status send fails, the run stops here.
                    bool bFlag = UpdateAccountInfo(false, 0, 0, false);
                    if (bFlag == false)
                        return;

                    if (UpdateProgress())
                    {
                        bAbortFlag = true;
                        StopLogOut();
                        UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                        return;
                    }

                    BeginProgress("", "データーセンターの状況を確認しています...", 1);

                    // This optimizer reports through the database-mode handlers.
                    // PridazoDbProgressHandler ignores its events while bCacheProgress is false,
                    // which it still is at this point.
                    MLWOptimizationClass acOP = new MLWOptimizationClass(biPrm
                                                    , new MSSSBackGroundErrorEvent(PridazoDbErrorHandler)
                                                    , new MSSSBackGroundProgressEvent(PridazoDbProgressHandler));
                    if (UpdateProgress())
                    {
                        bAbortFlag = true;
                        StopLogOut();
                        UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                        return;
                    }
                    //最適化待ちチェック(最適化処理中のリカバリ処理)
                    bool bBreak = false;
                    // Only a true bBreak leads to RepairOptimizeProcess. Either failure is logged
                    // with the optimizer's own message and ends the run before any new data is
                    // sent.
                    if (!acOP.CheckOptimizeProcess(out bBreak))
                    {
                        UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                        DetailLogOutE(-7970, acOP.GetLastErrorMessage());
                        return;
                    }
                    if (bBreak == true)
                    {
                        if (!acOP.RepairOptimizeProcess())
                        {
                            UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                            DetailLogOutE(-7977, acOP.GetLastErrorMessage());
                            return;
                        }
                    }

                    // Four steps, one each for InitDav, CheckActivity, GetUsageSize and
                    // MakeActivity, each followed by an abort check.
                    BeginProgress("", "通信設定を確認しています...", 4);

                    ReportOutN("WebDAV初期化　開始");
                    // InitDav must come before CheckActivity and every later activity call, since
                    // all of them use queueClient.
                    if (!InitDav())
                    {
                        UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                        return;
                    }

                    if (UpdateProgress())
                    {
                        bAbortFlag = true;
                        StopLogOut();
                        UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                        return;
                    }

                    ReportOutN("Activityチェック　開始");
                    // Deletes an activity that an earlier run recorded but never merged, so this
                    // run starts with none pending.
                    if (!CheckActivity(false))
                    {
                        UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                        return;
                    }

                    if (UpdateProgress())
                    {
                        bAbortFlag = true;
                        StopLogOut();
                        UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                        return;
                    }

                    ReportOutN("使用容量取得　開始");
                    // Used size plus version size, in bytes. Any negative value means GetUsageSize
                    // has already logged the error.
                    long lUsageSize = GetUsageSize();
                    if (lUsageSize < 0)
                    {
                        UpdateAccountInfo(true, -1, biPrm.lUsedSizeCA);
                        return;
                    }

                    if (UpdateProgress())
                    {
                        bAbortFlag = true;
                        StopLogOut();
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    ReportOutN("Activity生成（初回）　開始");
                    string szActivityPath = "";
                    // The path returned here is what the next MergeActivity commits.
                    if (!MakeActivity(out szActivityPath))
                    {
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    if (UpdateProgress())
                    {
                        bAbortFlag = true;
                        StopLogOut();
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    ReportOutN("キャッシュ生成　開始");
                    // The cache build runs on a background thread while PickupFiles searches.
                    // bCacheProgress stays false during the search so that cache events do not
                    // move the search gauge.
                    bCacheProgress = false;
                    Thread mt = new Thread(CacheThread);
                    mt.IsBackground = true;
                    mt.Start();

                    BeginProgress("", "バックアップファイルを検索しています...", 1);
                    ReportOutN("ローカルファイル検索　開始");
                    if (!PickupFiles(false))
                    {
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    BeginProgress("", "キャッシュを生成しています...", 1);
                    // From now on, cache progress events drive the gauge. Join waits for
                    // CacheThread, so strRecord, bCacheError and szCacheErrorStr are final before
                    // they are read.
                    bCacheProgress = true;
                    ReportOutN("キャッシュ生成　待機中");
                    mt.Join();
                    if (bCacheError)
                    {
                        DetailLogOutE(-7973, szCacheErrorStr);
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    // The file list is sorted once, here. GetDeleteFileList, MakeCollections and
                    // UploadFiles then see the files in that order.
                    lstFiles.Sort();
                    MLWBackupInfoClass tcBIInfo = new MLWBackupInfoClass(biPrm);

                    // Builds the delete list from the cache record and the found files. A null
                    // result is a failure; an empty list skips the delete stage.
                    ArrayList alDeleteList = tcBIInfo.GetDeleteFileList(strRecord, lstFiles, ref szCacheErrorStr);
                    if (alDeleteList == null)
                    {
                        DetailLogOutE(-7972, tcTaskClient.GetLastErrorMessage());
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    if (alDeleteList.Count > 0)
                    {
                        // Only DeleteFileCompleted events move the gauge during this stage, one
                        // step per deleted file.
                        sPrg_Filter = MSSSBaseMessageQueueDataClass.MessageType.DeleteFileCompleted.ToString();
                        BeginProgress("", "不要なバックアップファイルを削除しています...", alDeleteList.Count);

                        int iDeleteCount = 0;
                        foreach (string strDeleteFileName in alDeleteList)
                        {
                            //中間マージ
                            if (iDeleteCount >= biPrm.iCommit)
                            {
                                // After biPrm.iCommit deletions the activity is merged and a new
                                // one created. With iCommit 50 and 120 deletions, merges happen
                                // before the 51st and the 101st deletion, plus the final merge
                                // after the loop.
                                ReportOutN("Activityマージ（ファイル削除中）開始");
                                if (!MergeActivity(szActivityPath, false))
                                {
                                    UpdateAccountInfo(true, -1, lUsageSize);
                                    return;
                                }

                                ReportOutN("Activity生成（ファイル削除中）開始");
                                szActivityPath = "";
                                if (!MakeActivity(out szActivityPath))
                                {
                                    UpdateAccountInfo(true, -1, lUsageSize);
                                    return;
                                }

                                iDeleteCount = 0;
                            }
                            // Each delete runs in its own queue thread session. If EndDavThread
                            // returns false because a queue error was reported, the run ends
                            // without calling UpdateAccountInfo.
                            if (!StartDavThread())
                            {
                                return;
                            }
                            if (!queueClient.DeleteFile(strDeleteFileName))
                            {
                                DetailLogOutE(-7971, tcTaskClient.GetLastErrorMessage());
                                UpdateAccountInfo(true, -1, lUsageSize);
                                return;
                            }
                            if (!EndDavThread())
                            {
                                return;
                            }

                            iDeleteCount++;
                        }

                        //最終マージ
                        ReportOutN("Activityマージ（ファイル削除後）開始");
                        // The remaining deletions are merged, and a fresh activity is made for the
                        // collection stage.
                        if (!MergeActivity(szActivityPath, false))
                        {
                            UpdateAccountInfo(true, -1, lUsageSize);
                            return;
                        }

                        ReportOutN("Activity生成（ファイル削除後）開始");
                        szActivityPath = "";
                        if (!MakeActivity(out szActivityPath))
                        {
                            UpdateAccountInfo(true, -1, lUsageSize);
                            return;
                        }
                    }

                    ReportOutN("コレクション作成　開始");
                    // Creates every ancestor collection of each file's directory on the server
                    // before any upload starts.
                    if (!MakeCollections(false))
                    {
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    ReportOutN("Activityマージ（コレクション保存）　開始");
                    // This merge commits the created collections before uploads start; a new
                    // activity then receives the uploads.
                    if (!MergeActivity(szActivityPath, false))
                    {
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    ReportOutN("Activity生成（コレクション保存後）　開始");
                    szActivityPath = "";
                    if (!MakeActivity(out szActivityPath))
                    {
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    ReportOutN("ファイルアップロード　開始");
                    // UploadFiles updates lUsageSize and szActivityPath by reference as it merges
                    // and recreates activities.
                    if (!UploadFiles(ref lUsageSize, ref szActivityPath, false))
                    {
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    string sActID, sActPath, sActInfo;
                    // Reads the activity recorded now. An empty id means none is recorded, as
                    // after RetryUpload gave up and deleted it, so a new one is made for the merge
                    // below.
                    if (!queueClient.GetActivityInfo(out sActID, out sActPath, out sActInfo))
                    {
                        DetailLogOutE(-7998, queueClient.GetLastErrorMessage());
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    if (sActID.Length == 0)
                    {
                        ReportOutN("Activity生成（最終トランザクションのUpload不可の場合）　開始");
                        if (!MakeActivity(out sActPath))
                        {
                            UpdateAccountInfo(true, -1, lUsageSize);
                            return;
                        }
                    }

                    ReportOutN("Activityマージ（FileUpload後）　開始");
                    // Merges the last upload batch.
                    if (!MergeActivity(sActPath, false))
                    {
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    ReportOutN("Activity生成（完了）　開始");
                    szActivityPath = "";
                    if (!MakeActivity(out szActivityPath))
                    {
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    // When unfinished files may be skipped and some were, the last activity is
                    // merged without the complete flag; otherwise it is merged with bComplete
                    // true.
                    if (biPrm.bSkipUnfinish && lSkipFileCnt > 0)
                    {
                        ReportOutN("Activityマージ（未完了）　開始");
                        if (!MergeActivity(szActivityPath, false))
                        {
                            UpdateAccountInfo(true, -1, lUsageSize);
                            return;
                        }
                    }
                    else
                    {
                        ReportOutN("Activityマージ（完了）　開始");
                        if (!MergeActivity(szActivityPath, true))
                        {
                            UpdateAccountInfo(true, -1, lUsageSize);
                            return;
                        }
                    }

                    ReportOutN("キャッシュの再生成　開始");
                    BeginProgress("", "キャッシュを再生成しています...", 1);

                    // Clearing the filter lets every event type move the gauge during the rebuild.
                    sPrg_Filter = "";

                    bCacheProgress = true;
                    // The second cache build runs synchronously on this thread, after the last
                    // merge.
                    CacheThread(true);
                    if (bCacheError)
                    {
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    BeginProgress("", "終了処理を行っています...", 2);

                    // When files were skipped and bSkipUnfinish is set, the run is logged as -53
                    // and recorded with status -1, although the uploads were merged.
                    if (biPrm.bSkipUnfinish && lSkipFileCnt > 0)
                    {
                        ReportOutN(" スキップしたファイル数[" + lSkipFileCnt.ToString() + "]");
                        DetailLogOutE(-53, "スキップしたファイルがあるため、バックアップは未完了状態で終了しました。");
                        UpdateAccountInfo(true, -1, lUsageSize);
                        return;
                    }

                    DetailLogOutN("バックアップが完了しました。");
                    UpdateProgress();

                    // Status 0 records success and may send a completion mail. If this fails,
                    // EndProgress is not reached.
                    if (!UpdateAccountInfo(true, 0, lUsageSize))
                    {
                        return;
                    }

                    UpdateProgress();
                    // EndProgress brings the gauge to full and sets the end flag.
                    EndProgress("バックアップ処理は完了しました。", "完了しました。");

                    ReportOutN("アカウント情報を更新しました。");
                    return;
                }
                finally
                {
                    //後処理
                    if (sAfterExecPath != "")
                    {
                        // The after-command runs on every exit from the inner try once the lock
                        // was taken, including failures and aborts. A start failure is logged as
                        // -41.
                        try
                        {
                            ReportOutN("処理後実行[" + sAfterExecPath + "]");
                            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(sAfterExecPath))
                            {
                                process.WaitForExit();
                            }
                        }
                        catch (Exception e)
                        {
                            DetailLogOutE(-41, e.Message);
                        }
                    }

                    try
                    {
                        ReportOutN("排他制御終了　開始");
                        // Releases the lock taken by LockWait. A failure is logged and does not
                        // stop the remaining cleanup.
                        if (!tcTaskClient.LockRelease())
                        {
                            DetailLogOutE((int)MLWErrorDefineClass.Common.M48_TASKMANAGER_RELEASE, tcTaskClient.GetLastErrorMessage());
                        }
                    }
                    catch (Exception e)
                    {
                        DetailLogOutE((int)MLWErrorDefineClass.Common.M48_TASKMANAGER_RELEASE, e.Message);
                    }

                    //最適化が行われた場合は使用容量の再計算を行う
                    if (biPrm != null && !biPrm.bAutoShutdown && DoOptimize && !bAbortFlag)
                    {
                        // Runs only when an automatic optimization happened, the run was not
                        // aborted and auto shutdown is off. The settings are loaded again to find
                        // the install folder, and MLWMaintenance.exe -CALC is started hidden
                        // without waiting for it.
                        System.Diagnostics.ProcessStartInfo psi = null;
                        try
                        {
                            psi = new System.Diagnostics.ProcessStartInfo("MLWMaintenance.exe", "-CALC");
                            psi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                            MLWBackupInfoParamClass biMaintePrm = new MLWBackupInfoParamClass();
                            MLWGenericDSClass gdsMainte = new MLWGenericDSClass(false, true);
                            MLWErrorDefineClass errMainte = new MLWErrorDefineClass();
                            if (!gdsMainte.LoadData(ref biMaintePrm))
                            {
                                DetailLogOutE(gdsMainte.ErrorCode, errMainte.GetErrorMessage(gdsMainte.ErrorCode));
                            }
                            else
                            {
                                psi.WorkingDirectory = biMaintePrm.szInstallPath;
                                // Mono does not look in WorkingDirectory: the program is started by its absolute path.
                                psi.FileName = System.IO.Path.Combine(biMaintePrm.szInstallPath, "MLWMaintenance.exe");
                                System.Diagnostics.Process.Start(psi);
                            }
                        }
                        catch (Exception e)
                        {
                            DetailLogOutE(-41, e.Message);
                        }
                    }
                }
            }
            finally
            {
                // Cleared before the shutdown step, whatever the inner finally did.
                DoOptimize = false;

                //自動シャットダウン
                if (biPrm != null && args.Length == 0 && biPrm.bAutoShutdown && !bAbortFlag)
                {
                    // Runs only when there was no command-line argument, bAutoShutdown is on and
                    // no abort happened. Each non-empty line of MLWShutdown.txt in the install
                    // folder is copied to the report. Unless it starts with '#', it is also run
                    // through the ComSpec shell, with its output added to the report.
                    try
                    {
                        DetailLogOutN("【自動シャットダウン】");
                        string sShutdownFile = Path.Combine(biPrm.szInstallPath, "MLWShutdown.txt");
                        if (File.Exists(sShutdownFile))
                        {
                            StreamReader sr = null;
                            try
                            {
                                try
                                {
                                    sr = new StreamReader(sShutdownFile, System.Text.Encoding.UTF8);
                                    // Peek returns -1 at the end of the stream, which ends the
                                    // loop. An exception stops the remaining lines and is logged
                                    // as -54.
                                    while (sr.Peek() > -1)
                                    {
                                        string sLine = sr.ReadLine();
                                        if (sLine.Length != 0)
                                        {
                                            ReportOutN(sLine);
                                            //先頭が#の行はコメント
                                            if (sLine[0] != '#')
                                            {
                                                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                                                proc.StartInfo.FileName = Environment.GetEnvironmentVariable("ComSpec");
                                                proc.StartInfo.UseShellExecute = false;
                                                proc.StartInfo.RedirectStandardOutput = true;
                                                proc.StartInfo.RedirectStandardInput = false;
                                                proc.StartInfo.CreateNoWindow = false;
                                                // The whole line is wrapped in quotes after /c. The
                                                // loop waits for each command to exit before reading
                                                // the next line.
                                                proc.StartInfo.Arguments = "/c \"" + sLine + "\"";
                                                proc.Start();
                                                ReportOutN(proc.StandardOutput.ReadToEnd());
                                                proc.WaitForExit();
                                                proc.Close();
                                            }
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    DetailLogOutE(-54, e.Message);
                                }
                            }
                            finally
                            {
                                // The reader is closed in finally even when a command throws.
                                if (sr != null)
                                {
                                    sr.Close();
                                    sr = null;
                                }
                            }
                        }
                        else
                        {
                            // A missing shutdown file is written to the report and logged as -54,
                            // and no command runs.
                            string sMsg = "自動シャットダウンテキストファイルが存在しません。" + sShutdownFile;
                            ReportOutN(sMsg);
                            DetailLogOutE(-54, sMsg);
                        }
                    }
                    catch (Exception e)
                    {
                        DetailLogOutE(-54, e.Message);
                    }
                }

                // Unregistering runs last on every path that reached the outer try, including a
                // busy or failed lock.
                try
                {
                    ReportOutN("タスク登録解除　開始");
                    if (!tcTaskClient.UnregisterTask())
                    {
                        DetailLogOutE((int)MLWErrorDefineClass.Common.M45_TASKMANAGER_UNREGIST, tcTaskClient.GetLastErrorMessage());
                    }
                }
                catch (Exception e)
                {
                    DetailLogOutE((int)MLWErrorDefineClass.Common.M45_TASKMANAGER_UNREGIST, e.Message);
                }

                ReportOutN("バックアップ処理　終了");
            }
        }

        /// <summary>
        /// Logs the stop as warning -44, shows that message as the caption and resends progress
        /// without moving it. It does not set bAbortFlag; callers set it themselves.
        /// </summary>
        public static void StopLogOut()
        {
            MLWBackup.DetailLogOutW(-44, " ユーザー指示により処理中断");
            MLWBackup.sPrg_Caption = err.GetErrorMessage(-44);
            MLWBackup.UpdateProgress(false, "", 0, false);
        }

        //Report用汎用メソッド
        private static void ReportOutN(string sReportMsg)
        {
            // Writes a normal-level report line under the task name with the normal id. No
            // progress update is made.
            log.ReportOut(MLWBackup.sMYTASK_NAME, MLWBackup.sNORMAL_ID, sReportMsg, MLWLogManagerClass.LogType.Normal);
        }

        //DetailLog用汎用メソッド:通常ログ
        private static void DetailLogOutN(string sReportMsg)
        {
            // The message fills both the summary and the detail. Warning and error entries use the
            // error table text as the summary instead.
            log.DetailLogOut(MLWBackup.sMYTASK_NAME, sNORMAL_ID.ToString(), sReportMsg, sReportMsg, MLWLogManagerClass.LogType.Normal);
        }

        //DetailLog用汎用メソッド：ワーニングログ
        private static void DetailLogOutW(int iErrorNo, string sReportMsg)
        {
            // Warnings log the table message for iErrorNo plus the detail text and leave the
            // progress display unchanged.
            log.DetailLogOut(MLWBackup.sMYTASK_NAME,
                             iErrorNo.ToString(),
                             err.GetErrorMessage(iErrorNo),
                             sReportMsg,
                             MLWLogManagerClass.LogType.Warning);
        }

        //DetailLog用汎用メソッド：エラーログ
        private static void DetailLogOutE(int iErrorNo, string sReportMsg)
        {
            // Errors are logged the same way as warnings, but with the Error type.
            log.DetailLogOut(MLWBackup.sMYTASK_NAME,
                             iErrorNo.ToString(),
                             err.GetErrorMessage(iErrorNo),
                             sReportMsg,
                             MLWLogManagerClass.LogType.Error);
            // The error text then becomes the caption and is sent with the error flag set. The
            // counters do not move, and the abort answer is ignored.
            UpdateProgress(err.GetErrorMessage(iErrorNo));
        }

        //-------------------------------------------------------------------------------------------------special（特別な設計）

        //進行状況 開始
        public static void BeginProgress(string sTitle, string sPass, int iMax)
        {
            // An empty title keeps the previous caption, so later stages pass "" and inherit
            // either the first caption or an error caption.
            if (sTitle != "")
                sPrg_Caption = sTitle;
            sPrg_Pass = sPass;
            //進ちょくMaxを保存
            MLWBackup.iPrg_LoopMax = iMax;
            // Starting at -1 and -100 makes the UpdateProgress call below land on step 0 and
            // position 0. For BeginProgress with 5 steps, the display starts at 0/5 with a gauge
            // length of 500. Each later UpdateProgress() adds one step and 100 units, so five
            // calls reach 5/5 and 500.
            iPrg_LoopCnt = -1;
            iPrg_ProcCnt = -100;
            // iPrg_Check goes up by one per stage and is sent with every update of that stage.
            iPrg_Check++;

            UpdateProgress();
        }

        //進行状況タイトル名及びパスのみ変更
        public static void ChangeTitleProgress(string sCaption, string sPass)
        {
            // Empty arguments keep the current text. Nothing is sent until the next update.
            if (sCaption != "")
                sPrg_Caption = sCaption;
            if (sPass != "")
                sPrg_Pass = sPass;

        }

        //進行状況 更新（通常）
        public static bool UpdateProgress()
        {
            // Normal update: one step and 100 gauge units. It returns true when the task manager
            // asks to abort.
            return UpdateProgress(false, "", 100, true);
        }

        //進行状況 更新（エラーメッセージ用）
        public static bool UpdateProgress(string sErrMsg)
        {
            // Error update: the caption is replaced by the message and sent with the error flag.
            // Because bErrFlg is true, both counters stay where they are.
            sPrg_Caption = sErrMsg; //エラー発生時のみ新タイトルをセットする
            return UpdateProgress(true, "", 100, true);
        }

        //進行状況 更新（描画だけ更新する場合）
        public static bool UpdateProgressRefresh()
        {
            // Resends the current state without moving it: iCountUp 0 and bProcFlg false leave
            // both counters unchanged, but the abort answer is still returned.
            return UpdateProgress(false, "", 0, false);

        }

        //進行状況 更新
        // bErrorFlg		進ちょく表示にエラーフラグをセットするか
        // sFileName		ファイル名(to Be Use WebDAV Mode)
        // iCountUp			進ちょくを何％進めるか
        // bProcFlg			進ちょくを進めるかどうか
        public static bool UpdateProgress(bool bErrFlg, string sFileName, int iCountUp, bool bProcFlg)
        {
            // SendProgressInfo fills bAbort, and every wrapper returns it so that callers can
            // stop.
            bool bAbort = false; //中止フラグ

            // Error updates never move the gauge. Otherwise bProcFlg adds one whole step to the
            // text count, and iCountUp moves the gauge, which is iPrg_LoopMax × 100 units long.
            if (!bErrFlg)
            {
                if (bProcFlg == true)
                {
                    iPrg_LoopCnt++; //ループカウンタを上げる
                }
                iPrg_ProcCnt = iPrg_ProcCnt + iCountUp; //処理件数をUP
            }

            String sExecInfo = " "; //進ちょく情報（処理件数：jstTask内を参照してください）
            // After EndProgress, the step text is a blank.
            if (bPrg_EndFlg == false)
            {
                sExecInfo = String.Format("進行状況：{0}/{1}", iPrg_LoopCnt, iPrg_LoopMax);
            }

            // Position and length are in hundredths of a step. With iPrg_LoopMax 3 and two
            // completed steps, the gauge sits at 200 of 300.
            tcTaskClient.SendProgressInfo(sPrg_Caption, //進行状況
            sExecInfo, //進行情報（ファイル数など）
            sPrg_Pass, //処理経路
            sFileName, //ファイル名
            iPrg_ProcCnt, //プログレス場所
            iPrg_LoopMax * 100, //プログレス長さ
            iPrg_Check, //プログレスチェック
            bPrg_EndFlg, //プロセスエンドフラグ
            bErrFlg, //エラーフラグ
            out bAbort);

            return bAbort;
        }

        //進行状況 終了
        public static void EndProgress(string sTitle, string sPass)
        {
            // Sets the end flag and starts a 100-step stage, which sends position 0. It then adds
            // a second stage id and jumps to step 99 and position 9900, so the final
            // UpdateProgress sends step 100 at 10000 of 10000, a full gauge.
            bPrg_EndFlg = true;
            BeginProgress(sTitle, sPass, 100);
            iPrg_Check++;
            bPrg_EndFlg = true;
            iPrg_LoopCnt = 99;
            iPrg_ProcCnt = 9900;
            UpdateProgress();
        }


        #region MSG-Netバックアップ用

        //MJSデータベースバックアップ用進行状況更新
        public static bool PridazoDbUpdateProgress(bool bErrFlg, string sFileName, int iCountUp, bool bProcFlg)
        {

            bool bAbort = false; //中止フラグ

            // Unlike UpdateProgress, the count here is absolute: iCountUp replaces both the step
            // and the position. The gauge length is iPrg_LoopMax itself, not times 100, so count
            // 37 with a maximum of 100 shows 37 of 100.
            if (!bErrFlg)
            {
                if (bProcFlg)
                {
                    iPrg_LoopCnt = iCountUp;
                }
                iPrg_ProcCnt = iCountUp;
            }

            String sExecInfo = " "; //進ちょく情報（処理件数：jstTask内を参照してください）
            if (bPrg_EndFlg == false)
            {
                sExecInfo = String.Format("進行状況：{0}/{1}", iPrg_LoopCnt, iPrg_LoopMax);
            }

            tcTaskClient.SendProgressInfo(sPrg_Caption,		//進行状況
                                            sExecInfo,		//進行情報（ファイル数など）
                                            sPrg_Pass,		//処理経路
                                            sFileName,		//ファイル名
                                            iPrg_ProcCnt,	//プログレス場所
                                            iPrg_LoopMax,	//プログレス長さ
                                            iPrg_Check,		//プログレスチェック
                                            bPrg_EndFlg,		//プロセスエンドフラグ
                                            bErrFlg,			//エラーフラグ
                                            out bAbort);

            return bAbort;

        }

        #endregion

        //WebDAV通信 エラーイベント
        private static void ErrorHandler(object Sender, string Error, MSSSBaseMessageQueueDataClass.MessageType EventType, string ErrorInfo)
        {
            // Only the first queue error of a session is logged, as -7986. Later errors just keep
            // the flag set until StartDavThread clears it.
            if (!bDavErrFlg)
            {
                DetailLogOutE(-7986, Error + " " + ErrorInfo);
            }
            bDavErrFlg = true;
        }

        //WebDAV通信 進行状況イベント
        private static void ProgressHandler(object Sender, MSSSBaseMessageQueueDataClass.MessageType EventType, int NowCount, int MaxNum, string EventInfo)
        {
            // Every event is written to the report before the filter is applied.
            ReportOutN("  CallBack EventInfo[" + EventInfo + "] NowCount[" + NowCount.ToString() + "] MaxCount[" + MaxNum.ToString() + "]");

            // An event passes when no filter is set, when its type equals the filter, or when the
            // filter is UploadFileCompleted and the event is UploadFileProgress. Partial upload
            // progress therefore moves the gauge too.
            if (sPrg_Filter == ""
                || EventType.ToString() == sPrg_Filter
                || (sPrg_Filter == MSSSBaseMessageQueueDataClass.MessageType.UploadFileCompleted.ToString()
                    && EventType == MSSSBaseMessageQueueDataClass.MessageType.UploadFileProgress))
            {
                // Each event moves the gauge by 100/MaxNum units, and the last one adds the
                // remainder and counts a step. With MaxNum 3 the moves are 33, 33 and 33+1 = 34,
                // which totals 100, or one step.
                int iCountUp = 100 / MaxNum;
                bool bProcFlg = false;
                if (NowCount == MaxNum)
                {
                    iCountUp += 100 % MaxNum;
                    bProcFlg = true;
                }
                // An abort answer only sets bAbortFlag here. UploadFiles and MakeCollections test
                // that flag before their next item.
                if (UpdateProgress(false, EventInfo, iCountUp, bProcFlg))
                {
                    bAbortFlag = true;
                }
            }
        }

        //MJSデータベースバックアップ用 エラーイベント
        private static void PridazoDbErrorHandler(object Sender, string Error, MSSSBaseMessageQueueDataClass.MessageType EventType, string ErrorInfo)
        {
            // Works like ErrorHandler and shares bDavErrFlg with it. It is handed to the optimizer
            // in Main and to the database extraction object.
            if (!bDavErrFlg)
            {
                DetailLogOutE(-7986, Error + " " + ErrorInfo);
            }
            bDavErrFlg = true;
        }

        //MJSデータベースバックアップ用 進行状況イベント
        private static void PridazoDbProgressHandler(object Sender, MSSSBaseMessageQueueDataClass.MessageType EventType, int NowCount, int MaxNum, string EventInfo)
        {
            ReportOutN("  CallBack EventInfo[" + EventInfo + "] NowCount[" + NowCount.ToString() + "] MaxCount[" + MaxNum.ToString() + "]");
            // Events are dropped while bCacheProgress is false, so the cache thread cannot
            // overwrite the file search gauge.
            if (!bCacheProgress)
                return;

            // For CacheProgress events, the counts are replaced with a counter out of 100 that
            // runs 1 to 99 and then wraps to 0. Each such event moves the gauge by one unit, and
            // it starts over after 99.
            if (EventType == MSSSBaseMessageQueueDataClass.MessageType.CacheProgress)
            {
                //ゲージが止まらないように循環させる
                MaxNum = 100;
                iPrg_NotifyCnt++;
                if (iPrg_NotifyCnt >= 100)
                    iPrg_NotifyCnt = 0;
                NowCount = iPrg_NotifyCnt;
            }

            if (sPrg_Filter == ""
                || EventType.ToString() == sPrg_Filter
                || (sPrg_Filter == MSSSBaseMessageQueueDataClass.MessageType.UploadFileCompleted.ToString()
                    && EventType == MSSSBaseMessageQueueDataClass.MessageType.UploadFileProgress))
            {
                // The event's maximum becomes the stage length. PridazoDbUpdateProgress then sets
                // both the step and the position to NowCount.
                iPrg_LoopMax = MaxNum;
                if (PridazoDbUpdateProgress(false, EventInfo, NowCount, true))
                {
                    bAbortFlag = true;
                }
            }
        }

        //WebDAVキュースレッド開始
        private static bool StartDavThread()
        {
            // Clears the error flag and starts the queue thread with ErrorHandler and
            // ProgressHandler. Each start is paired with EndDavThread, or with StopDavThread when
            // MakeCollection fails, around one queue request.
            try
            {
                bDavErrFlg = false;
                queueClient.QueueThreadStart(new MSSSBackGroundErrorEvent(ErrorHandler), new MSSSBackGroundProgressEvent(ProgressHandler));
            }
            catch (Exception e)
            {
                DetailLogOutE(-7990, e.Message);
                return false;
            }
            return true;
        }

        //WebDAVキュースレッド中断
        private static bool StopDavThread()
        {
            try
            {
                // Aborts pending queue work before ending the thread. A failure is logged as
                // -7989.
                queueClient.AbortQueueThread();
                queueClient.QueueThreadEnd();
            }
            catch (Exception e)
            {
                DetailLogOutE(-7989, e.Message);
                return false;
            }
            return true;
        }

        //WebDAVキュースレッド終了
        private static bool EndDavThread()
        {
            // Returns false if ending the thread throws, which is logged as -7988. It also returns
            // false if a handler reported an error during the session; that error was already
            // logged by the handler.
            try
            {
                queueClient.QueueThreadEnd();
            }
            catch (Exception e)
            {
                DetailLogOutE(-7988, e.Message);
                return false;
            }
            if (bDavErrFlg)
                return false;
            return true;
        }

        //基本情報の取得
        private static bool GetGenericInfo(bool bAuthentication, ref int refErrorCode, ref string refErrorStr)
        {
            // Loads biPrm with the given authentication flag, and biLobbyPrm without it, from one
            // MLWGenericDSClass. On failure the code comes from the loader, or is -9998 for an
            // exception. The message goes into both the static sErrorStr and the ref argument.
            try
            {
                MLWGenericDSClass gds = new MLWGenericDSClass(false);
                if (!gds.LoadData(ref biPrm, bAuthentication))
                {
                    sErrorStr = "基本情報が取得できませんでした。";
                    refErrorCode = gds.ErrorCode;
                    refErrorStr = sErrorStr;
                    return false;
                }
                if (!gds.LoadData(ref biLobbyPrm, false))
                {
                    sErrorStr = "基本情報が取得できませんでした。";
                    refErrorCode = gds.ErrorCode;
                    refErrorStr = sErrorStr;
                    return false;
                }
            }
            catch (Exception e)
            {
                sErrorStr = "基本情報が取得できませんでした。例外[" + e.Message + "]";
                refErrorCode = -9998;
                refErrorStr = sErrorStr;
                return false;
            }
            return true;
        }

        //ローカル設定情報の取得
        private static bool GetParamInfo(bool DoReportOut = false)
        {
            try
            {
                // Network settings supply the commit interval. Environment settings supply the
                // before and after commands, the WebDAV restart flag and the values listed in the
                // report.
                MLWFundamentalNSClass fundNS = new MLWFundamentalNSClass(biPrm.szInstallPath);
                fundNS.GetParam();
                MLWDataBaseSet.NetworkSettingRow nsRow = fundNS.Row;
                dCommitInterval = nsRow.Commit;

                MLWFundamentalESClass fundES = new MLWFundamentalESClass(biPrm.szInstallPath);
                fundES.GetParam();
                MLWDataBaseSet.EnvSettingRow esRow = fundES.Row;
                sBeforeExecPath = esRow.BeforeExecPath;
                sAfterExecPath = esRow.AfterExecPath;

                MLWBaseInfoClass baseInfo = new MLWBaseInfoClass();
                bool bRunNotify = false;
                // The run-notify flag and the filter settings are read only for the report. When a
                // read fails, "取得失敗" is printed in place of the value.
                bool bRunNotifyResult = baseInfo.ExistRunNotify(out bRunNotify);

                MLWDialogLibrary53Class dialogLib = new MLWDialogLibrary53Class();
                MLWDataBaseSet dsFilter = null;
                bool bFilterResult = dialogLib.GetFilterSetting(out dsFilter);

                // Only the first call from Main passes true, so the settings appear once in the
                // report.
                if (DoReportOut)
                {
                    ReportOutN(String.Format("NSParams[{0}][{1}]", "SSL", nsRow.SSL.ToString()));
                    ReportOutN(String.Format("NSParams[{0}][{1}]", "MaxSize", nsRow.Split.ToString()));
                    ReportOutN(String.Format("NSParams[{0}][{1}]", "Commit", nsRow.Commit.ToString()));
                    ReportOutN(String.Format("NSParams[{0}][{1}]", "TimeOut", nsRow.TimeOut.ToString()));
                    ReportOutN(String.Format("NSParams[{0}][{1}]", "GUIRetry", nsRow.GUIRetry.ToString()));
                    ReportOutN(String.Format("NSParams[{0}][{1}]", "Retry", nsRow.Retry.ToString()));
                    ReportOutN(String.Format("NSParams[{0}][{1}]", "Interval", nsRow.Interval.ToString()));
                    ReportOutN(String.Format("NSParams[{0}][{1}]", "GlobalProxyUse", nsRow.Proxy.ToString()));
                    ReportOutN(String.Format("NSParams[{0}][{1}]", "ProxyAddress", nsRow.Host.ToString()));
                    ReportOutN(String.Format("NSParams[{0}][{1}]", "ProxyPort", nsRow.Port.ToString()));

                    ReportOutN(String.Format("ESParams[{0}][{1}]", "BeforeExecPath", esRow.BeforeExecPath.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "AfterExecPath", esRow.AfterExecPath.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "TempDir", esRow.TempDir.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "VersionCheck", esRow.VersionCheck.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "RestartWebDAV", esRow.RestartWebDAV.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "RestartDelayTime", esRow.RestartDelayTime.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "KeepGenerations", esRow.KeepGenerations.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "Verification", esRow.Verification.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "AchiveMode", esRow.ArchiveMode.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "SkipUnfinishFlag", esRow.SkipUnfinishFlag.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "ReportLineMax", esRow.ReportLineMax.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "ReportSaveDateMax", esRow.ReportSaveDateMax.ToString()));
                    if (bRunNotifyResult)
                        ReportOutN(String.Format("ESParams[{0}][{1}]", "RunNotfy", bRunNotify.ToString()));
                    else
                        ReportOutN(String.Format("ESParams[{0}][{1}]", "RunNotfy", "取得失敗"));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "AutoShutdown", esRow.AutoShutdownFlag.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "SavePassword", esRow.SavePassword.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "PRIDAZOSystemFlags", esRow.PRIDAZOSystemFlag.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "EMailFlag", esRow.EMailFlag.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "EMailLogViewFlag", esRow.EMailLogViewFlag.ToString()));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "EMailLogViewTime", esRow.EMailLogViewTime.ToString()));
                    // The mail receive flags are printed in binary, one digit per flag bit.
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "EMailRecieveFlags", Convert.ToString(esRow.EMailRecieveFlags, 2)));
                    ReportOutN(String.Format("ESParams[{0}][{1}]", "EMailUnExecWarnTerm", esRow.EMailUnExecWarnTerm.ToString()));

                    ReportOutN(String.Format("ESParams[{0}][{1}]", "FilterExt", esRow.FilterExt.ToString()));
                    if (bFilterResult)
                    {
                        // Mode 1 rows are listed as extension filters and mode 0 rows as regular
                        // expressions; only checked rows are printed.
                        foreach (MLWDataBaseSet.FilterSettingRow row in dsFilter.FilterSetting)
                        {
                            if (row.Mode == 1 && row.Check)
                                ReportOutN(String.Format("Filter[{0}][{1}]", "Extension", row.Filter));
                        }
                    }
                    else
                        ReportOutN(String.Format("Filter[{0}][{1}]", "Extension", "取得失敗"));

                    ReportOutN(String.Format("ESParams[{0}][{1}]", "FilterRegExp", esRow.FilterRegExp.ToString()));
                    if (bFilterResult)
                    {
                        foreach (MLWDataBaseSet.FilterSettingRow row in dsFilter.FilterSetting)
                        {
                            if (row.Mode == 0 && row.Check)
                                ReportOutN(String.Format("Filter[{0}][{1}]", "RegularExp", row.Filter));
                        }
                    }
                    else
                        ReportOutN(String.Format("Filter[{0}][{1}]", "RegularExp", "取得失敗"));
                }

                bRestartWebDAV = esRow.RestartWebDAV;
                dRestartDelayTime = 10000;
            }
            catch (Exception e)
            {
                // Any exception while reading settings is logged as -9998 and makes the caller end
                // the run.
                sErrorStr = "設定情報が取得できませんでした。例外[" + e.Message + "]";
                DetailLogOutE(-9998, sErrorStr);
                return false;
            }
            return true;
        }

        //WebDAV初期化
        private static bool InitDav()
        {
            try
            {
                // Builds the queue client from biPrm for the Backup WebDAV type and clears its
                // request cache before any request is queued. An exception is logged as -7999.
                queueClient = new MSSSWebDavQueueClientClass();
                queueClient.SetEnvironmentBackup(biPrm.szInstallPath, biPrm.szWorkFolder, biPrm.iSplitSize,
                                                 biPrm.szConnectUrl, biPrm.szConnectVersioningUrl, biPrm.szConnectCgiUrl,
                                                 biPrm.szUserID, biPrm.szPassword, biPrm.iTimeOut,
                                                 biPrm.szProxyAddress, biPrm.iProxyPort, biPrm.szProxyUserName, biPrm.szProxyPassword,
                                                 biPrm.iRetry, biPrm.iInterval, biPrm.bGlobalProxyUse,
                                                 MSSSWebDavClass.WebDAVType.Backup, biPrm.iArchiveMode);
                queueClient.RequestCacheClear();
            }
            catch (Exception e)
            {
                DetailLogOutE(-7999, e.Message);
                return false;
            }
            return true;
        }

        //WebDAVサービスの再起動
        private static bool RestartDavService()
        {
            if (!bRestartWebDAV)
                return true;

            ReportOutN("WebDAVサービスを再起動します。");
            // A three-step stage: abort checks come before the stop, after the stop, and after the
            // delay.
            BeginProgress("", "転送サービスを再起動しています...", 3);
            if (UpdateProgress())
            {
                bAbortFlag = true;
                return false;
            }

            ServiceController sc = new ServiceController();
            sc.ServiceName = "PRIDAZOSecureStorageWebDavService";

            ReportOutN("WebDAVサービス状態チェック(1)");
            // The service is stopped only if it is running. In any other state the stop is
            // skipped, and the next check decides whether to start it.
            if (sc.Status == ServiceControllerStatus.Running)
            {
                try
                {
                    ReportOutN("WebDAVサービスが実行中な為、停止します。");
                    sc.Stop();
                    // WaitForStatus is called without a timeout, so this blocks until the service
                    // reports Stopped.
                    sc.WaitForStatus(ServiceControllerStatus.Stopped);
                    if (sc.Status != ServiceControllerStatus.Stopped)
                    {
                        DetailLogOutE(-7999, "WebDavサービスの停止に失敗しました。");
                        return false;
                    }
                }
                catch (Exception e)
                {
                    DetailLogOutE(-7999, "WebDavサービスの停止に失敗しました。(" + e.Message + ")");
                    return false;
                }
            }

            if (UpdateProgress())
            {
                bAbortFlag = true;
                return false;
            }

            ReportOutN("WebDAVサービス状態チェック(2)");
            // Start is issued only when the service is now Stopped. A service in a pending state
            // is left alone, and the method goes on to the delay.
            if (sc.Status == ServiceControllerStatus.Stopped)
            {
                try
                {
                    ReportOutN("WebDAVサービスを開始します。");
                    sc.Start();
                    // Polls every 250 ms for at most 240 tries, about 60 seconds. Refresh is
                    // needed because Status keeps a cached value until refreshed.
                    for (int i = 0; i < 240 && sc.Status != ServiceControllerStatus.Running; i++)
                    {
                        Thread.Sleep(250);
                        sc.Refresh();
                    }
                    if (sc.Status != ServiceControllerStatus.Running)
                    {
                        DetailLogOutE(-7999, "WebDavサービスの開始に失敗しました。");
                        return false;
                    }
                }
                catch (Exception e)
                {
                    DetailLogOutE(-7999, "WebDavサービスの開始に失敗しました。(" + e.Message + ")");
                    return false;
                }
            }

            ReportOutN("サービス再起動後の遅延時間[" + dRestartDelayTime.ToString() + "]");
            // Sleeps dRestartDelayTime, 10000 ms, after the restart before continuing.
            Thread.Sleep(Convert.ToInt32(dRestartDelayTime));

            if (UpdateProgress())
            {
                bAbortFlag = true;
                return false;
            }
            return true;
        }

        //前回の中断Activityの確認と削除
        private static bool CheckActivity(bool bRetry = false)
        {
            try
            {
                // Reads the id and path recorded by SetActivityInfo. An empty id means nothing is
                // pending, and the method returns true.
                string sActID = "";
                string sActPath = "";
                string sActInfo = "";
                if (!queueClient.GetActivityInfo(out sActID, out sActPath, out sActInfo))
                {
                    DetailLogOutE(-7998, queueClient.GetLastErrorMessage());
                    return false;
                }

                if (sActID.Length > 0)
                {
                    try
                    {
                        if (!queueClient.DeleteActivity(sActID, sActPath))
                        {
                            DetailLogOutE(-7995, queueClient.GetLastErrorMessage());
                            return false;
                        }

                        // The interrupted-backup mail is sent only on the first check of a run
                        // (bRetry false) and only if that mail type is enabled. It is also skipped
                        // when EMailSendFlags already holds the error mail flag. A failed send
                        // ends the run.
                        if (!bRetry
                            && MLWMailLibraryClass.CheckUseMailType(biPrm.EMailFlags, MLWMailMessageDataClass.MailMessageType.BackupInterrupted)
                            && !MLWMailLibraryClass.CheckUseMailType(biPrm.EMailSendFlags, MLWMailMessageDataClass.MailMessageType.BackupError)
                            && !SendMail(MLWMailMessageDataClass.MailMessageType.BackupInterrupted))
                        {
                            DetailLogOutE(-7995, queueClient.GetLastErrorMessage());
                            return false;
                        }
                    }
                    catch (Exception e)
                    {
                        DetailLogOutE(-7995, e.Message);
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                DetailLogOutE(-7998, e.Message);
                return false;
            }
            return true;
        }

        //データセンターの使用容量取得
        private static long GetUsageSize()
        {
            // Returns used size plus version size, in bytes. It returns -1 when GetUsedDCSize
            // reports failure and -2 on an exception; both are already logged, so callers only
            // test for a negative value.
            string sErrMsg = "";
            long lUsedSize = 0;
            long lVersionSize = 0;
            try
            {
                MLWBackupInfoClass biInfo = new MLWBackupInfoClass(biPrm);
                if (!biInfo.GetUsedDCSize(out lUsedSize, out lVersionSize, ref sErrMsg))
                {
                    DetailLogOutE(-7993, sErrMsg);
                    return -1;
                }
            }
            catch (Exception e)
            {
                DetailLogOutE(-7993, e.Message);
                return -2;
            }
            return lUsedSize + lVersionSize;
        }

        //Activity生成
        private static bool MakeActivity(out string sActivityPath)
        {
            // Activity ids are the current time to the millisecond, formatted as yyyyMMddHHmmssfff
            // (17 digits). The comment text is the same time in Japanese form.
            sActivityPath = "";
            try
            {
                //同一時刻のActivityを作らないように間隔をあける
                TimeSpan ts = DateTime.Now - dtPreMakeActTime;
                // If less than a second has passed since the last activity call, it sleeps a full
                // second, so consecutive ids from this process differ.
                if (ts.TotalSeconds < 1)
                {
                    Thread.Sleep(1000);
                }
                dtPreMakeActTime = DateTime.Now;

                DateTime dtNow = DateTime.Now;
                dtNow = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, dtNow.Hour, dtNow.Minute, dtNow.Second, dtNow.Millisecond);
                string sActID = dtNow.ToString("yyyyMMddHHmmssfff");
                string sComment = dtNow.ToString("yyyy年MM月dd日 HH時mm分ss秒 にバックアップ");
                string sActInfo = "";
                // The server creates the activity under "/" and returns its path and info.
                // SetActivityInfo then records the id, path and info, so that CheckActivity,
                // VerifyFiles and MergeActivity can find them, and a later run can delete an
                // activity this one never merged.
                if (!queueClient.MakeActivity("/", sActID, sComment, out sActivityPath, out sActInfo))
                {
                    DetailLogOutE(-7997, queueClient.GetLastErrorMessage());
                    return false;
                }
                if (!queueClient.SetActivityInfo(sActID, sActivityPath, sActInfo))
                {
                    DetailLogOutE(-7997, queueClient.GetLastErrorMessage());
                    return false;
                }
            }
            catch (Exception e)
            {
                DetailLogOutE(-7997, e.Message);
                return false;
            }
            return true;
        }

        //Activityマージ
        private static bool MergeActivity(string sActivityPath, bool bComplete)
        {
            string sActID = "";
            string sActPath = "";
            string sActInfo = "";
            try
            {
                // The same one-second spacing as in MakeActivity applies before a merge.
                if ((DateTime.Now - dtPreMakeActTime).TotalSeconds < 1)
                {
                    Thread.Sleep(1000);
                }
                dtPreMakeActTime = DateTime.Now;

                // When an activity is recorded, its cache in the user's collection is refreshed
                // before the merge. A failed lookup just skips this step.
                if (queueClient.GetActivityInfo(out sActID, out sActPath, out sActInfo))
                {
                    queueClient.CGICallActivityCacheRefresh(biPrm.szCollection, sActID);
                }

                // Merges the given path with the run's start time and the current time. Main
                // passes bComplete true only for the final merge of a run with no unfinished
                // skips.
                if (!queueClient.MergeActivity("/", sActivityPath, dtStartDate, DateTime.Now, bComplete))
                {
                    DetailLogOutE(-7996, "Path:" + sActivityPath + "(" + queueClient.GetLastErrorMessage());
                    return false;
                }
            }
            catch (Exception e)
            {
                DetailLogOutE(-7996, e.Message);
                return false;
            }

            try
            {
                // After a successful merge the record is cleared, so CheckActivity finds nothing
                // to delete. A failure here is logged as -7994.
                if (!queueClient.ClearActivityInfo())
                {
                    DetailLogOutE(-7994, queueClient.GetLastErrorMessage());
                    return false;
                }
            }
            catch (Exception e)
            {
                DetailLogOutE(-7994, e.Message);
                return false;
            }
            return true;
        }

        //バックアップ対象ファイルの検索
        private static bool PickupFiles(bool bPridazoDBMode)
        {
            // Replaces lstFiles with the results of searching each configured backup folder.
            // bPridazoDBMode only changes how an empty folder list is treated.
            try
            {
                lstFiles = new ArrayList();

                MLWGenericDSClass gds = new MLWGenericDSClass(false);
                gds.GetDirectorySetting(ref sBackupFolders);
                // With no folders configured, database mode logs a note and succeeds with an empty
                // list, while normal mode fails with -37.
                if (sBackupFolders.Length == 0)
                {
                    if (bPridazoDBMode)
                    {
                        DetailLogOutN("バックアップ対象フォルダが１つも設定されていません。通常ファイルのバックアップは行われません。");
                        return true;
                    }
                    DetailLogOutE(-37, "バックアップ対象フォルダが１つも設定されていません。");
                    return false;
                }

                // A copy of the folders is kept so that missing ones can be removed and the rest
                // written back to the settings.
                ArrayList lstFolders = new ArrayList();
                foreach (string sFolder in sBackupFolders)
                {
                    lstFolders.Add(sFolder);
                }

                MLWFindFile findFile = new MLWFindFile(log, biPrm);
                bool bSearched = false;
                // Drives are listed once, for all folders.
                DriveInfo[] drives = DriveInfo.GetDrives();
                foreach (string sFolder in sBackupFolders)
                {
                    int iResult;
                    // With bCheckDrive set, each folder's root must match a present drive by
                    // case-insensitive name. A network drive must also exist as a directory, or
                    // the search fails with -52; a root that matches no drive fails with -51.
                    // Either result stops the whole search.
                    if (biPrm.bCheckDrive)
                    {
                        string sRoot = Path.GetPathRoot(sFolder);
                        bool bDriveFound = false;
                        foreach (DriveInfo drive in drives)
                        {
                            ReportOutN(" ドライブの確認[" + drive.Name.ToUpper() + "] = [" + sRoot.ToUpper() + "]");
                            if (drive.Name.ToUpper().CompareTo(sRoot.ToUpper()) == 0)
                            {
                                bDriveFound = true;
                                if (drive.DriveType != DriveType.Network)
                                    break;

                                ReportOutN(" ネットワークドライブの検出");
                                if (Directory.Exists(sRoot))
                                    break;

                                iResult = -52;
                                DetailLogOutE(iResult, err.GetErrorMessage(iResult) + " [" + sRoot + "]のネットワークドライブを参照することができません。");
                                return false;
                            }
                        }
                        if (!bDriveFound)
                        {
                            iResult = -51;
                            DetailLogOutE(iResult, err.GetErrorMessage(iResult) + " [" + sFolder + "]のドライブを参照することができません。");
                            return false;
                        }
                    }

                    // A result of -32 ends the search. Any other non-zero result only skips this
                    // folder with a warning.
                    iResult = findFile.CheckProhibitionString(sFolder);
                    if (iResult == -32)
                    {
                        DetailLogOutE(iResult, err.GetErrorMessage(iResult));
                        return false;
                    }

                    if (iResult != 0)
                    {
                        log.DetailLogOut(sMYTASK_NAME, iResult.ToString(), err.GetErrorMessage(iResult) + " [" + sFolder + "]",
                                         "[" + sFolder + "]はフォルダ名に問題がある為バックアップ対象外としました。",
                                         MLWLogManagerClass.LogType.Warning);
                    }
                    else if (!Directory.Exists(sFolder))
                    {
                        //存在しないフォルダは設定から削除する
                        lstFolders.Remove(sFolder);
                        // The remaining folders are written back at once. Path filters that lie
                        // inside the missing folder are then removed from the filter settings.
                        gds.SetDirectorySetting((string[])lstFolders.ToArray(typeof(string)));

                        MLWFundamentalFSClass fundFS = new MLWFundamentalFSClass(biPrm.szInstallPath);
                        ArrayList lstFilters = null;
                        fundFS.GetParams(ref lstFilters);
                        // The loop runs backwards so that RemoveAt does not shift entries not yet
                        // checked.
                        for (int i = lstFilters.Count - 1; i >= 0; i--)
                        {
                            MLWFundamentalFSClass.FilterSetting filter = (MLWFundamentalFSClass.FilterSetting)lstFilters[i];
                            if (filter.nMode == MLWFundamentalFSClass.FilterMode.Path && MLWFindFile.IsFilterInPath(sFolder, filter.sFilter))
                            {
                                lstFilters.RemoveAt(i);
                            }
                        }
                        fundFS.SetParams(lstFilters);

                        // The removal is logged as warning -36, and the search goes on with the
                        // next folder.
                        DetailLogOutW(-36, "[" + sFolder + "]バックアップ対象フォルダが存在しません。バックアップ設定から削除しました。");
                    }
                    else
                    {
                        ReportOutN(" BackupFolderの検索開始[" + sFolder + "]");

                        MLWFundamentalFSClass fundFS = new MLWFundamentalFSClass(biPrm.szInstallPath);
                        ArrayList lstFilters = null;
                        fundFS.GetParams(ref lstFilters);
                        // Path filters whose target has changed kind are only reported: an
                        // excluded file that is now a folder (-35), or an excluded folder that is
                        // now a file (-36). The warning text states that the item is now backed
                        // up.
                        for (int i = 0; i < lstFilters.Count; i++)
                        {
                            MLWFundamentalFSClass.FilterSetting filter = (MLWFundamentalFSClass.FilterSetting)lstFilters[i];
                            if (filter.nMode == MLWFundamentalFSClass.FilterMode.Path)
                            {
                                if (filter.nType == MLWFundamentalFSClass.FilterType.File && !File.Exists(filter.sFilter) && Directory.Exists(filter.sFilter))
                                {
                                    int iWarn = -35;
                                    log.DetailLogOut(sMYTASK_NAME, iWarn.ToString(), err.GetErrorMessage(iWarn) + " [" + filter.sFilter + "]",
                                                     "[" + filter.sFilter + "]は除外していたファイルがフォルダになっている為、バックアップ対象としました。",
                                                     MLWLogManagerClass.LogType.Warning);
                                }
                                if (filter.nType == MLWFundamentalFSClass.FilterType.Folder && !Directory.Exists(filter.sFilter) && File.Exists(filter.sFilter))
                                {
                                    int iWarn = -36;
                                    log.DetailLogOut(sMYTASK_NAME, iWarn.ToString(), err.GetErrorMessage(iWarn) + " [" + filter.sFilter + "]",
                                                     "[" + filter.sFilter + "]は除外していたフォルダがファイルになっている為、バックアップ対象としました。",
                                                     MLWLogManagerClass.LogType.Warning);
                                }
                            }
                        }

                        // Search appends matches for "*.*" to lstFiles. On failure, the finder's
                        // abort flag is copied into bAbortFlag, which affects the mail and the
                        // cleanup in Main.
                        if (!findFile.Search(sFolder, "*.*", lstFiles))
                        {
                            bAbortFlag = findFile.bAbort;
                            return false;
                        }
                        bSearched = true;
                    }
                }

                // The exclusion and skip counts are read after all folders, so they cover every
                // search made with this finder.
                nExclusionCnt = findFile.nExclusionCnt;
                lSkipFileCnt += findFile.nSkipCnt;
                ReportOutN(" スキップしたファイル数[" + lSkipFileCnt.ToString() + "]");

                // If every folder was skipped or missing, the run ends with warning -37.
                if (!bSearched)
                {
                    DetailLogOutW(-37, "バックアップ対象フォルダが１つも存在しません。");
                    return false;
                }
            }
            catch (Exception e)
            {
                DetailLogOutE(-47, e.Message);
                return false;
            }
            return true;
        }

        //コレクション作成
        private static bool MakeCollections(bool bPridazoDbMode)
        {
            try
            {
                // The first pass builds the sorted set of collection paths, advancing one progress
                // step per file. The second pass creates them, one queue request each.
                sPrg_Filter = "";
                BeginProgress("", "コレクションを検索しています...", lstFiles.Count);

                ArrayList lstCollections = new ArrayList();
                foreach (string sFile in lstFiles)
                {
                    string sDir;
                    if (bPridazoDbMode)
                        sDir = sMJSDB_ROOT_COLLECTION + "\\" + Path.GetDirectoryName(sFile);
                    else
                        sDir = Path.GetDirectoryName(sFile);

                    // Every ancestor becomes its own collection, with ':' replaced by '_'. For
                    // example, "C:\a\b" yields "\C_", "\C_\a" and "\C_\a\b"; "/a/b" (Mono) yields "\a" and "\a\b".
                    string[] sDirs = sDir.Split(new char[] { '\\', Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
                    string sCollection = "";
                    foreach (string sName in sDirs)
                    {
                        sCollection += "\\";
                        sCollection += sName;
                        sCollection = sCollection.Replace(":", "_");
                        // BinarySearch needs a sorted list, so the list is sorted after each
                        // insert. A path sorts before any longer path that starts with it, so a
                        // parent collection is created before its children.
                        if (lstCollections.BinarySearch(sCollection) < 0)
                        {
                            ReportOutN(" 作成対象フォルダ追加[" + sCollection + "]");
                            lstCollections.Add(sCollection);
                            lstCollections.Sort();
                            if (bAbortFlag)
                            {
                                StopLogOut();
                                return false;
                            }
                        }
                    }

                    if (UpdateProgress())
                    {
                        bAbortFlag = true;
                        StopLogOut();
                        return false;
                    }
                }

                // During creation, only MakeCollectionCompleted events move the gauge, through
                // ProgressHandler. UpdateProgressRefresh after each collection checks for an abort
                // without moving the gauge again.
                sPrg_Filter = MSSSBaseMessageQueueDataClass.MessageType.MakeCollectionCompleted.ToString();
                BeginProgress("", "コレクションを作成しています...", lstCollections.Count);
                foreach (string sCollection in lstCollections)
                {
                    if (!StartDavThread())
                        return false;

                    ReportOutN(" Collection作成[" + sCollection + "]");
                    if (!queueClient.MakeCollection(sCollection))
                    {
                        // On failure, the queue work started for this request is aborted before
                        // the error is logged as -7992.
                        StopDavThread();
                        DetailLogOutE(-7992, queueClient.GetLastErrorMessage());
                        return false;
                    }

                    if (!EndDavThread())
                        return false;

                    if (UpdateProgressRefresh())
                    {
                        bAbortFlag = true;
                        StopLogOut();
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                DetailLogOutE(-7992, e.Message);
                return false;
            }
            return true;
        }

        //ファイルアップロード
        private static bool UploadFiles(ref long lUsageSize, ref string sActivityPath, bool bPridazoDbMode)
        {
            try
            {
                // dCommitCnt counts changed files since the last merge. lSkipCnt counts skips in
                // the current batch and lTotalSkipCnt the skips already carried over.
                // lstLocalFiles, lstUploadingFiles and lstVerifyFiles describe the uncommitted
                // batch that a retry would resend or verify.
                decimal dCommitCnt = 0;
                long lSkipCnt = 0;
                long lTotalSkipCnt = 0;
                long lUploadCnt = 0;
                long lNoUpdateCnt = 0;
                ArrayList lstUploadingFiles = new ArrayList();
                ArrayList lstVerifyFiles = new ArrayList();

                // Capacity is in megabytes of 1,000,000 bytes. lCapacityMax 100 with 30,000,000
                // bytes used gives 70,000,000 bytes free.
                long lRemainSize = biPrm.lCapacityMax * 1000L * 1000L - lUsageSize;
                ReportOutN("　現在の空き容量[" + lRemainSize.ToString() + "]");
                ReportOutN("　容量不足警告しきい値[" + biPrm.lSizeBorderLine.ToString() + "]MB");

                //容量不足警告メールの判定を行うか
                if (MLWMailLibraryClass.CheckUseMailType(biPrm.EMailFlags, MLWMailMessageDataClass.MailMessageType.CapacityWarning) && biPrm.lSizeBorderLine != 0)
                {
                    // A threshold of 0 turns the warning off. With a threshold of 50, the check is
                    // armed only if more than 50,000,000 bytes are free now.
                    long lBorderSize = biPrm.lSizeBorderLine * 1000L * 1000L;
                    if (lRemainSize > lBorderSize)
                        bCapacityWarningCheck = true;
                }

                // With the UploadFileCompleted filter, the handlers also let UploadFileProgress
                // events through.
                sPrg_Filter = MSSSBaseMessageQueueDataClass.MessageType.UploadFileCompleted.ToString();
                BeginProgress("", "ファイルを転送しています...", lstFiles.Count);

                string sCollection = "";
                ArrayList lstLocalFiles = new ArrayList();
                foreach (string sFile in lstFiles)
                {
                    // An abort set by a progress callback stops the run before the next file.
                    if (bAbortFlag)
                    {
                        StopLogOut();
                        return false;
                    }

                    string sFileName = Path.GetFileName(sFile);
                    string sLocalPath;
                    if (bPridazoDbMode)
                    {
                        // In database mode the file name is relative: the collection goes under
                        // the database root and the local file under the install path. A missing
                        // file is only warned about (-35) and advances one step; it is not counted
                        // as a skip.
                        sCollection = "\\" + sMJSDB_ROOT_COLLECTION + "\\" + Path.GetDirectoryName(sFile);
                        sLocalPath = pridazoEnv.InstallPath + "\\" + sFile;
                        if (!File.Exists(sLocalPath))
                        {
                            DetailLogOutW(-35, sLocalPath + " は存在しません。");
                            UpdateProgress();
                            continue;
                        }
                    }
                    else
                    {
                        sCollection = "\\" + Path.GetDirectoryName(sFile).TrimStart(Path.DirectorySeparatorChar); // "/a/b" (Mono) gives "\a/b", as MakeCollections
                        sLocalPath = sFile;
                    }
                    sCollection = sCollection.Replace(":", "_");

                    long lReqSize = 0;
                    long lExpSize = 0;
                    string[] sArchiveFiles = null;

                    if (!StartDavThread())
                        return false;

                    bool bOverflow = false;
                    bool bSkip = false;
                    bool bExpSizeMode = false;
                    // In size check mode 1, the expected size reported by the upload replaces the
                    // required size for capacity accounting.
                    if (biPrm.iSizeCheckMode == 1)
                        bExpSizeMode = true;

                    int iRetry = 0;
                    bool bRetryOver = false;
                    // iRetry counts queue errors. With biPrm.iRetry 2 there can be up to three
                    // tries, each after a queue error ended the previous session. A try that ends
                    // cleanly breaks out with bRetryOver false.
                    while (iRetry <= biPrm.iRetry)
                    {
                        bRetryOver = false;
                        if (iRetry > 0)
                            DetailLogOutN("再アップロードを行います(" + iRetry.ToString() + ")");

                        ReportOutN("　Uploading sFile[" + sLocalPath + "] sCollection[" + sCollection + "] RemainSize[" + lRemainSize.ToString() + "]");
                        // The upload is checked against lRemainSize using the cache record. A
                        // false result with bOverflow means not enough room; without bOverflow,
                        // the file could not be uploaded.
                        if (!queueClient.UploadFileWithOverflowCheckExpand(sLocalPath, sCollection, false, true, true, bExpSizeMode, true, lRemainSize, strRecord,
                                                                           out bOverflow, out lReqSize, out lExpSize, out sArchiveFiles))
                        {
                            if (bExpSizeMode)
                                lReqSize = lExpSize;

                            if (bOverflow)
                            {
                                DetailLogOutN("容量が不足した為、保護データを除いて最適化を行います。 必要サイズ[" + lReqSize.ToString() + "] 残容量[" + lRemainSize.ToString() + "]");
                                bool bRetryUploadFlg = true;
                                // Before optimizing, the pending files are verified. If
                                // verification fails they are resent in a new activity; if that
                                // also fails, the batch is dropped and counted as skipped.
                                // TryOptimization is then told not to merge, because RetryUpload
                                // has already tried to delete the activity.
                                if (biPrm.bVerification && !VerifyFiles(lstVerifyFiles))
                                {
                                    EndDavThread();
                                    if (!RetryUpload(lstLocalFiles, lstUploadingFiles, ref lUsageSize, ref lSkipCnt, ref sActivityPath))
                                    {
                                        lSkipCnt = lstLocalFiles.Count;
                                        bRetryUploadFlg = false;
                                        lstUploadingFiles.Clear();
                                        lstLocalFiles.Clear();
                                        lstVerifyFiles.Clear();
                                    }
                                    sPrg_Filter = MSSSBaseMessageQueueDataClass.MessageType.UploadFileCompleted.ToString();
                                    BeginProgress("", "ファイルを転送しています...", lstFiles.Count - (int)lUploadCnt);
                                    StartDavThread();
                                }

                                // TryOptimization frees space by removing old versions and opens a
                                // new activity. The continue then retries the same file without
                                // using up a retry.
                                if (!TryOptimization(lReqSize, ref lRemainSize, ref sActivityPath, ref lstLocalFiles, bRetryUploadFlg))
                                {
                                    EndDavThread();
                                    return false;
                                }
                                DoOptimize = true;
                                DetailLogOutN("最適化が完了しました。 残容量[" + lRemainSize.ToString() + "]");
                                // If optimization still leaves less room than the file needs, the
                                // run fails with -7987.
                                if (lRemainSize >= lReqSize)
                                    continue;

                                EndDavThread();
                                DetailLogOutE(-7987, queueClient.GetLastErrorMessage());
                                return false;
                            }

                            // A failure without overflow skips this file with warning -7991, and
                            // the queue session still ends normally below.
                            int iWarn = -7991;
                            log.DetailLogOut(sMYTASK_NAME, iWarn.ToString(), err.GetErrorMessage(iWarn) + " [" + sLocalPath + "]",
                                             queueClient.GetLastErrorMessage(), MLWLogManagerClass.LogType.Warning);
                            lSkipCnt++;
                            bSkip = true;
                        }

                        if (bExpSizeMode)
                            lReqSize = lExpSize;

                        // A true EndDavThread ends the loop. False means a queue error during the
                        // session, so RetryUpload resends and verifies the uncommitted batch
                        // before the next try.
                        if (EndDavThread())
                            break;

                        if (!RetryUpload(lstLocalFiles, lstUploadingFiles, ref lUsageSize, ref lSkipCnt, ref sActivityPath))
                        {
                            lSkipCnt = lstLocalFiles.Count;
                            lstUploadingFiles.Clear();
                            lstLocalFiles.Clear();
                            lstVerifyFiles.Clear();
                            // When RetryUpload gives up, the batch is cleared and the run stops.
                            return false;
                        }
                        sPrg_Filter = MSSSBaseMessageQueueDataClass.MessageType.UploadFileCompleted.ToString();
                        BeginProgress("", "ファイルを転送しています...", lstFiles.Count - (int)lUploadCnt);
                        StartDavThread();
                        iRetry++;
                        bRetryOver = true;
                    }

                    if (bRetryOver)
                    {
                        EndDavThread();
                        DetailLogOutE(-7991, queueClient.GetLastErrorMessage());
                        return false;
                    }

                    // A skipped file still advances one step, with the queue's error text shown as
                    // the file name.
                    if (bSkip)
                    {
                        UpdateProgress(false, queueClient.GetLastErrorMessage(), 100, true);
                    }
                    else
                    {
                        lUploadCnt++;
                        // An empty sArchiveFiles is counted as not updated (lNoUpdateCnt). Such a
                        // file is neither added to the batch nor charged against free space.
                        if (sArchiveFiles.Length != 0)
                        {
                            lstUploadingFiles.Add(sCollection + "\\" + sFileName);
                            foreach (string sArchiveFile in sArchiveFiles)
                            {
                                // The archive worker folder prefix is cut off, leaving the path
                                // that VerifyFiles checks under the activity.
                                string sVerifyFile = sArchiveFile.Remove(0, queueClient.GetArchiveWokerFolder().Length);
                                lstVerifyFiles.Add(sVerifyFile);
                            }
                            lstLocalFiles.Add(sFile);
                            // Usage and free space are adjusted by this file's size, so later
                            // overflow checks include it.
                            lUsageSize = lUsageSize + lReqSize;
                            lRemainSize -= lReqSize;
                            dCommitCnt++;

                            //コミットインターバル到達時の中間マージ
                            if (dCommitCnt >= dCommitInterval)
                            {
                                // With dCommitInterval 100, the batch is verified and merged after
                                // every 100th changed file. If verification and the retry both
                                // fail, the batch is not merged and its files count as skipped.
                                bool bMerge = true;
                                if (biPrm.bVerification && !VerifyFiles(lstVerifyFiles))
                                {
                                    if (!RetryUpload(lstLocalFiles, lstUploadingFiles, ref lUsageSize, ref lSkipCnt, ref sActivityPath))
                                    {
                                        lSkipCnt = lstLocalFiles.Count;
                                        bMerge = false;
                                    }
                                    sPrg_Filter = MSSSBaseMessageQueueDataClass.MessageType.UploadFileCompleted.ToString();
                                    BeginProgress("", "ファイルを転送しています...", lstFiles.Count - (int)lUploadCnt);
                                }

                                if (bMerge)
                                {
                                    ReportOutN("コミットインターバル(" + dCommitInterval.ToString() + ")到達: Activityマージ 開始");
                                    if (!MergeActivity(sActivityPath, false))
                                        return false;
                                }

                                // Batch skips are added to the total and the batch lists are
                                // reset. Usage is then read from the server again rather than kept
                                // from the running estimate.
                                lTotalSkipCnt += lSkipCnt;
                                lSkipCnt = 0;
                                lstLocalFiles.Clear();
                                lstUploadingFiles.Clear();
                                lstVerifyFiles.Clear();

                                lUsageSize = GetUsageSize();
                                lRemainSize = biPrm.lCapacityMax * 1000L * 1000L - lUsageSize;
                                ReportOutN("　使用容量[" + lUsageSize.ToString() + "] 空き容量[" + lRemainSize.ToString() + "]");

                                ReportOutN("コミットインターバル(" + dCommitInterval.ToString() + ")到達: Activity再作成 開始");
                                // A fresh activity receives the next batch.
                                if (!MakeActivity(out sActivityPath))
                                    return false;

                                dCommitCnt = 0;
                            }
                        }
                        else
                        {
                            lNoUpdateCnt++;
                        }
                        ReportOutN("　Upload後使用容量 TOTAL[" + lUsageSize.ToString() + "] REMAIN[" + lRemainSize.ToString() + "] 今回使用[" + lReqSize.ToString() + "]");
                    }
                }

                // The last, unmerged batch is verified here. If both verification and retry fail,
                // its files are added to the skip total; Main merges the batch afterwards.
                if (biPrm.bVerification && !VerifyFiles(lstVerifyFiles)
                    && !RetryUpload(lstLocalFiles, lstUploadingFiles, ref lUsageSize, ref lSkipCnt, ref sActivityPath))
                {
                    lTotalSkipCnt += lstUploadingFiles.Count;
                }
                lTotalSkipCnt += lSkipCnt;

                string sModeName;
                if (bPridazoDbMode)
                    sModeName = "【MJSデータベースバックアップ】";
                else
                    sModeName = "【通常バックアップ】";

                lSkipFileCnt += lTotalSkipCnt;
                // The summary counts files found minus files skipped, so unchanged files are
                // included in the backed-up number. lSkipFileCnt also includes skips from the
                // search.
                DetailLogOutN(sModeName + Convert.ToString(lstFiles.Count - lTotalSkipCnt, 10) + "個のファイルをバックアップしました。("
                              + lNoUpdateCnt.ToString() + "個のファイルは未更新) ※" + lSkipFileCnt.ToString() + "個のファイルはアクセス不可等の理由によりスキップしました。");
                DetailLogOutN("※" + nExclusionCnt.ToString() + "個のファイルは例外設定によりバックアップ対象から除外されました。");
            }
            catch (Exception e)
            {
                DetailLogOutE(-7991, e.Message);
                return false;
            }
            return true;
        }

        //容量不足時の自動最適化
        private static bool TryOptimization(long lReqSize, ref long lRemainSize, ref string sActivityPath, ref ArrayList lstUploadingFiles, bool bRetryUploadFlg)
        {
            // Frees server space by optimizing old versions one at a time, until lReqSize fits in
            // lRemainSize or nothing more can be removed. On success it ends by creating a new
            // activity. Callers compare the sizes again, since success does not guarantee enough
            // room.
            MLWOptimizationClass acOP = new MLWOptimizationClass(biPrm
                                            , new MSSSBackGroundErrorEvent(ErrorHandler)
                                            , new MSSSBackGroundProgressEvent(ProgressHandler));

            // The current batch is merged first when the caller still has an activity to merge.
            if (bRetryUploadFlg)
            {
                ReportOutN("最適化: Activityマージ 開始");
                if (!MergeActivity(sActivityPath, false))
                    return false;
            }

            while (lReqSize > lRemainSize)
            {
                // The version list is fetched again each round, after the previous round has
                // changed it.
                MLWOptimizationDataSet dsOptimize = acOP.GetOptimizationVersionList(false);
                if (dsOptimize == null)
                {
                    DetailLogOutE(-7987, acOP.GetLastErrorMessage());
                    return false;
                }

                ReportOutN("最適化: 最適化対象履歴数[" + dsOptimize.OptimizationVersionList.Count.ToString() + "]");
                bool bOptimized = false;
                // The first entry that has a NextVersion and no SaveFlag is optimized, and one
                // entry is removed per round; entries with SaveFlag are kept. Example: 50 needed
                // with 10 free; the first entry frees 30, giving 40; the next round frees 20,
                // giving 60, and the loop ends.
                for (int i = 0; i < dsOptimize.OptimizationVersionList.Count; i++)
                {
                    if (dsOptimize.OptimizationVersionList[i].NextVersion.Length <= 0)
                        continue;

                    if (dsOptimize.OptimizationVersionList[i].SaveFlag)
                    {
                        ReportOutN("最適化: 保存対象履歴[" + i.ToString() + "]");
                        continue;
                    }

                    if (!acOP.GetOptimizationFileList(ref dsOptimize, i))
                    {
                        DetailLogOutE(-7984, acOP.GetLastErrorMessage());
                        return false;
                    }
                    dsOptimize.OptimizationVersionList[i].OptmizeFlag = true;
                    bOptimized = true;
                    ReportOutN("最適化: 最適化対象履歴[" + i.ToString() + "]");

                    if (!acOP.ExecuteOptimize(dsOptimize))
                    {
                        DetailLogOutE(-7983, acOP.GetLastErrorMessage());
                        return false;
                    }

                    try
                    {
                        Microsoft.VisualBasic.Devices.ComputerInfo ci = new Microsoft.VisualBasic.Devices.ComputerInfo();
                        ReportOutN(String.Format("利用可能仮想メモリ:{0:N0}バイト", ci.AvailableVirtualMemory));
                    }
                    catch (Exception e)
                    {
                        ReportOutN(String.Format("メモリ状況の取得で例外エラーが発生:{0}", e.Message));
                    }

                    DateTime dtVersion;
                    // Entries without an end time are reported with their creation time.
                    if (dsOptimize.OptimizationVersionList[i].EndDateTime == DateTime.MinValue)
                        dtVersion = dsOptimize.OptimizationVersionList[i].CreateDateTimeFull;
                    else
                        dtVersion = dsOptimize.OptimizationVersionList[i].EndDateTime;

                    DetailLogOutN("[" + dtVersion.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "]に作成した過去の世代データを自動削除しました。（自動最適化）");
                    lRemainSize = lRemainSize + dsOptimize.OptimizationVersionList[i].OptimizeSize;
                    ReportOutN("最適化サイズ[" + dsOptimize.OptimizationVersionList[i].OptimizeSize.ToString() + "] 残容量[" + lRemainSize.ToString() + "]");
                    break;
                }

                dsOptimize.Clear();
                dsOptimize = null;

                // A round that finds nothing to optimize stops the loop and leaves lRemainSize
                // below lReqSize.
                if (!bOptimized)
                    break;
            }

            ReportOutN("最適化: Activity再生成 開始");
            if (!MakeActivity(out sActivityPath))
                return false;

            return true;
        }

        //アカウント情報更新
        private static bool UpdateAccountInfo(bool bFullUpdate, int iStatus, long lUsageSize)
        {
            return UpdateAccountInfo(bFullUpdate, iStatus, lUsageSize, true);
        }

        //アカウント情報更新
        private static bool UpdateAccountInfo(bool bFullUpdate, int iStatus, long lUsageSize, bool MailCheckFlag)
        {
            // The report is uploaded first. If that fails, neither mail nor status is sent.
            int iSendFlags = 0;

            MLWLogUploadClass logUpload = new MLWLogUploadClass(biPrm);
            if (!logUpload.UploadReportView(sREPORT_VIEW_NAME))
                return false;

            // The passed size is replaced by a fresh GetUsageSize result before it is compared or
            // stored.
            lUsageSize = GetUsageSize();

            if (MailCheckFlag)
            {
                if (bCapacityWarningCheck)
                {
                    // Example: capacity 100, threshold 20 and 85,000,000 bytes used leave
                    // 15,000,000 bytes free. That is at or below 20,000,000, so a capacity warning
                    // is sent and its flag recorded.
                    long lRemainSize = biPrm.lCapacityMax * 1000L * 1000L - lUsageSize;
                    long lBorderSize = biPrm.lSizeBorderLine * 1000L * 1000L;
                    if (lRemainSize <= lBorderSize)
                    {
                        if (!SendMail(MLWMailMessageDataClass.MailMessageType.CapacityWarning))
                            return false;
                        iSendFlags |= MLWMailMessageDataClass.TypeFlagCapacityWarning;
                    }
                }

                // Status 0 selects the completion mail and -1 the error mail. The mail is sent
                // only if that type is enabled in EMailFlags, and a failed send returns false
                // before the status is sent.
                MLWMailMessageDataClass.MailMessageType mailType = MLWMailMessageDataClass.MailMessageType.None;
                int iTypeFlag = 0;
                // An aborted run sends no status mail but records the BackupError flag in
                // iSendFlags. That is the flag CheckActivity tests in EMailSendFlags before
                // sending an interrupted mail.
                if (bAbortFlag)
                {
                    iSendFlags |= MLWMailMessageDataClass.TypeFlagBackupError;
                }
                else if (iStatus == 0)
                {
                    mailType = MLWMailMessageDataClass.MailMessageType.BackupCompleted;
                    iTypeFlag = MLWMailMessageDataClass.TypeFlagBackupCompleted;
                }
                else if (iStatus == -1)
                {
                    mailType = MLWMailMessageDataClass.MailMessageType.BackupError;
                    iTypeFlag = MLWMailMessageDataClass.TypeFlagBackupError;
                }

                if (MLWMailLibraryClass.CheckUseMailType(biPrm.EMailFlags, mailType))
                {
                    if (!SendMail(mailType))
                        return false;
                    iSendFlags |= iTypeFlag;
                }
            }

            // A full update stores the time, result, usage and sent mail flags and sets
            // lBackupStatus to 0. Otherwise only lBackupStatus is set, to 1, which Main does once
            // before the backup starts.
            if (bFullUpdate)
            {
                biPrm.dtLastBackupDateTime = DateTime.Now;
                biPrm.iExecResultCA = iStatus;
                biPrm.lUsedSizeCA = lUsageSize;
                biPrm.lBackupStatus = 0;
                biPrm.EMailSendFlags = iSendFlags;
            }
            else
            {
                biPrm.lBackupStatus = 1;
            }

            MLWAuthenticationClass tcAuth = new MLWAuthenticationClass();
            if (!tcAuth.SendAccountStatus(biPrm, bFullUpdate, false))
                return false;

            return true;
        }

        //メール送信
        private static bool SendMail(MLWMailMessageDataClass.MailMessageType MailType)
        {
            //定型メッセージはロビー側の設定で取得する
            MLWMailLibraryClass mailLib = new MLWMailLibraryClass();
            // Two library instances are used: the one set up with the lobby settings fetches the
            // text, and a second one, set up with biPrm, sends it to szEMailAddress.
            if (!mailLib.Initialize(biLobbyPrm))
                return false;

            MLWMailMessageDataClass mailMessage = mailLib.GetMailFixedMessage(MailType);
            if (mailMessage == null)
                return false;

            mailLib = new MLWMailLibraryClass();
            if (!mailLib.Initialize(biPrm))
                return false;

            // The report name is passed only when bEMailLogViewFlag is set; otherwise an empty
            // name is passed.
            if (!mailLib.SendMail(biPrm.szCollection, biPrm.szUserID, biPrm.szPassword, biPrm.szEMailAddress, mailMessage,
                                  biPrm.bEMailLogViewFlag ? sREPORT_VIEW_NAME : "", biPrm.iEMailLogTime))
                return false;

            return true;
        }

        //アップロードファイルのベリファイ
        private static bool VerifyFiles(ArrayList lstFiles)
        {
            // Uses a separate client of the Normal WebDAV type to check that each file exists
            // under the current activity as /activity-id/path. The first missing file or error
            // returns false. On success the caller's list is cleared.
            try
            {
                MSSSWebDavQueueClientClass verifyClient = new MSSSWebDavQueueClientClass();
                verifyClient.SetEnvironmentBackup(biPrm.szInstallPath, biPrm.szWorkFolder, biPrm.iSplitSize,
                                                  biPrm.szConnectUrl, biPrm.szConnectVersioningUrl, biPrm.szConnectCgiUrl,
                                                  biPrm.szUserID, biPrm.szPassword, biPrm.iTimeOut,
                                                  biPrm.szProxyAddress, biPrm.iProxyPort, biPrm.szProxyUserName, biPrm.szProxyPassword,
                                                  biPrm.iRetry, biPrm.iInterval, biPrm.bGlobalProxyUse,
                                                  MSSSWebDavClass.WebDAVType.Normal, biPrm.iArchiveMode);

                foreach (string sFile in lstFiles)
                {
                    string sActID, sActPath, sActInfo;
                    // The activity id is read again for each file.
                    if (!queueClient.GetActivityInfo(out sActID, out sActPath, out sActInfo))
                    {
                        DetailLogOutE(-7974, queueClient.GetLastErrorMessage());
                        return false;
                    }

                    // The first character is dropped, and the rest is joined after the activity
                    // id.
                    string sPath = sFile.Remove(0, 1);
                    bool bExist = false;
                    if (!verifyClient.IsExist("/" + sActID + "/" + sPath, out bExist))
                    {
                        DetailLogOutE(-7974, verifyClient.GetLastErrorMessage());
                        return false;
                    }
                    if (!bExist)
                    {
                        DetailLogOutW(-7974, sPath + " のベリファイに失敗しました。");
                        return false;
                    }
                    ReportOutN("Verify(/" + sActID + "/" + sPath + ") CHECK OK!");
                }
                lstFiles.Clear();
            }
            catch (Exception e)
            {
                DetailLogOutE(-7974, e.Message);
                return false;
            }
            return true;
        }

        //MJSデータベースのバックアップ対象ファイル抽出
        private static bool PickupPridazoDataBase(ref bool bPridazoBackupMode)
        {
            try
            {
                // Database mode is on only when an installed entry named after AceLinkNavi is
                // enabled. Otherwise the method returns true with the flag false and lstFiles left
                // as it was.
                bPridazoBackupMode = false;
                // A failed environment check returns false without logging here.
                if (!pridazoEnv.CheckEnvironment())
                    return false;

                MLWFundamentalMDClass fundMD = new MLWFundamentalMDClass(false);
                if (!fundMD.GetParam())
                {
                    DetailLogOutE(-6996, "パラメータの取得に失敗しました(Fundamental)");
                }
                bool bAutoAdd = fundMD.Row.AutoAdd;

                MLWMJSInstalledSetClass installedSet = new MLWMJSInstalledSetClass();
                MLWMJSInstalledSetClass.PRIDAZOInstalledList[] installedList = new MLWMJSInstalledSetClass.PRIDAZOInstalledList[0];
                installedSet.GetMdXMLs(ref installedList);
                foreach (MLWMJSInstalledSetClass.PRIDAZOInstalledList installed in installedList)
                {
                    if (installed.ApplicationName.CompareTo(MLWPridazoEnvironmentClass.PridazoProductsType.AceLinkNavi.ToString()) == 0 && installed.Enabled)
                    {
                        bPridazoBackupMode = true;
                    }
                }
                if (!bPridazoBackupMode)
                    return true;

                MLWPridazoDBExtractionClass extraction = new MLWPridazoDBExtractionClass(biPrm, pridazoEnv
                                                        , new MSSSBackGroundErrorEvent(PridazoDbErrorHandler)
                                                        , new MSSSBackGroundProgressEvent(PridazoDbProgressHandler));
                MLWPridazoDatabaseClass.SystemClassified classified = MLWPridazoDatabaseClass.SystemClassified.All;
                // The extracted file information is downloaded and, when AutoAdd is on, uploaded
                // back before the list is built.
                MLWPridazoDBInfoDataSet dsDBInfo = extraction.PridazoDBExtraction(classified, 16, true);
                if (dsDBInfo == null)
                {
                    DetailLogOutE(-6999, "MJSデータベースファイル情報の抽出に失敗しました。");
                    return false;
                }

                if (!extraction.PridazoDBInfoDownload(ref dsDBInfo, bAutoAdd))
                {
                    DetailLogOutE(-6998, "MJSデータベース情報のダウンロードに失敗しました。");
                    return false;
                }

                if (bAutoAdd && !extraction.PridazoDBInfoUpload(dsDBInfo))
                {
                    DetailLogOutE(-6997, "MJSデータベース情報のアップロードに失敗しました。");
                    return false;
                }

                // lstFiles becomes the file names of rows that are not special folders and are
                // flagged for backup.
                lstFiles = new ArrayList();
                foreach (MLWPridazoDBInfoDataSet.NaviDBRow row in dsDBInfo.NaviDB)
                {
                    if (!row.SpecialFolder && row.BackupFlg)
                    {
                        lstFiles.Add(row.FileName);
                    }
                }
            }
            catch (Exception e)
            {
                DetailLogOutE(-6996, e.Message);
                return false;
            }
            return true;
        }

        //データベースサービスの開始・停止
        private static bool ServiceControl(bool bMode)
        {
            // bMode true starts the database service and false stops it. Nothing is done unless
            // PRIDAZOSystemFlag is "1".
            try
            {
                MLWFundamentalESClass fundES = new MLWFundamentalESClass(biPrm.szInstallPath);
                if (!fundES.GetParam())
                {
                    int iErrorCode = fundES.ErrorCode;
                    DetailLogOutE(-6995, "サービス停止設定フラグの取得に失敗しました(" + iErrorCode.ToString() + ")");
                    return false;
                }

                if (fundES.Row.PRIDAZOSystemFlag != "1")
                {
                    DetailLogOutN("サービス停止未設定のため、ASA-DBのサービスは停止しません");
                    return true;
                }

                // The service name is built from pridazoEnv.DefaultDBName.
                ServiceController sc = new ServiceController(String.Format("Adaptive Server Anywhere - {0}", pridazoEnv.DefaultDBName));
                Exception exLast = null;
                bool bError = false;
                // Up to 20 tries, 500 ms apart, each failure logged as a warning. If the last try
                // fails, its exception is rethrown and logged as -6995.
                for (int i = 0; i < 20; i++)
                {
                    bError = false;
                    try
                    {
                        if (bMode)
                            sc.Start();
                        else
                            sc.Stop();
                        break;
                    }
                    catch (Exception e)
                    {
                        exLast = e;
                        bError = true;
                        DetailLogOutW(-6995, String.Format("{0} リトライします({1})", e.Message, i + 1));
                        Thread.Sleep(500);
                    }
                }
                if (bError)
                    throw exLast;

                return true;
            }
            catch (Exception e)
            {
                DetailLogOutE(-6995, e.Message);
                return false;
            }
        }

        //キャッシュ生成スレッド
        private static void CacheThread()
        {
            // Parameterless entry point for the Thread constructor; it builds the detailed cache.
            CacheThread(true);
        }

        //キャッシュ生成
        private static void CacheThread(bool bDetailFlg)
        {
            // Resets the error state and builds a new image cache into strRecord, sending progress
            // through PridazoDbProgressHandler. In size check mode 1 it also computes the total
            // expected size. A failure sets bCacheError, with the text in szCacheErrorStr, for
            // Main to read.
            long lTotalExpSize = 0;
            bCacheError = false;
            szCacheErrorStr = "";

            MLWBackupInfoClass biInfo = new MLWBackupInfoClass(biPrm);
            biInfo.SetProgressEvent(new MSSSBackGroundProgressEvent(PridazoDbProgressHandler));

            ReportOutN("MLWBackupInfoClass::CreateNewImageCache CALL(" + bDetailFlg.ToString() + ")");
            // A null record marks failure.
            strRecord = biInfo.CreateNewImageCache(bDetailFlg, ref szCacheErrorStr);
            if (strRecord == null)
            {
                bCacheError = true;
                return;
            }

            ReportOutN("残容量チェックモード [" + biPrm.iSizeCheckMode.ToString() + "]");
            if (biPrm.iSizeCheckMode == 1)
            {
                ReportOutN("MLWBackupInfoClass::GetTotalExpSize CALL()");
                if (!biInfo.GetTotalExpSize(out lTotalExpSize, ref szCacheErrorStr))
                {
                    bCacheError = true;
                    return;
                }
            }
        }

        //ベリファイ失敗時の再アップロード
        private static bool RetryUpload(ArrayList lstLocalFiles, ArrayList lstUploadingFiles, ref long lUsageSize, ref long lUploadSkipCnt, ref string sActivityPath)
        {
            // Makes up to biPrm.iRetry attempts, 5 seconds apart, to resend a batch: delete the
            // current activity, clear its record, make a new one, upload again and verify. With
            // iRetry 0 no attempt is made, and the method fails at once.
            bool bSuccess = false;
            lUploadSkipCnt = 0;
            ArrayList lstVerifyFiles = new ArrayList();

            for (int iRetry = 1; iRetry <= biPrm.iRetry; iRetry++)
            {
                DetailLogOutN("再アップロードを行います(" + iRetry.ToString() + ")");
                // CheckActivity(true) deletes the recorded activity without sending the
                // interrupted mail.
                if (!CheckActivity(true))
                {
                    Thread.Sleep(5000);
                    continue;
                }
                if (!queueClient.ClearActivityInfo())
                {
                    Thread.Sleep(5000);
                    continue;
                }
                if (!MakeActivity(out sActivityPath))
                {
                    Thread.Sleep(5000);
                    continue;
                }
                if (!RetryUploadFiles(lstLocalFiles, ref lUsageSize, ref lUploadSkipCnt, ref sActivityPath, ref lstVerifyFiles))
                {
                    Thread.Sleep(5000);
                    continue;
                }
                if (!VerifyFiles(lstVerifyFiles))
                {
                    Thread.Sleep(5000);
                    continue;
                }
                bSuccess = true;
                break;
            }

            // On failure the activity is deleted and its record cleared, so nothing partial is
            // merged later. Each file of the batch is logged as a -7991 warning.
            if (!bSuccess)
            {
                CheckActivity(true);
                queueClient.ClearActivityInfo();
                for (int i = 0; i < lstLocalFiles.Count; i++)
                {
                    int iWarn = -7991;
                    log.DetailLogOut(sMYTASK_NAME, iWarn.ToString(), err.GetErrorMessage(iWarn) + " [" + lstLocalFiles[i]?.ToString() + "]",
                                     "ベリファイに失敗した為[" + lstLocalFiles[i]?.ToString() + "]はアップロードできませんでした。",
                                     MLWLogManagerClass.LogType.Warning);
                }
                return false;
            }
            return true;
        }

        //ファイルの再アップロード
        private static bool RetryUploadFiles(ArrayList lstUploadFiles, ref long lUsageSize, ref long lUploadSkipCnt, ref string sActivityPath, ref ArrayList lstVerifyFiles)
        {
            // Reads usage again, then uploads each file of the batch into the current activity,
            // optimizing when space runs out. Archive paths of uploaded files are added to
            // lstVerifyFiles for the caller to verify.
            lUsageSize = GetUsageSize();
            long lRemainSize = biPrm.lCapacityMax * 1000L * 1000L - lUsageSize;
            ReportOutN("　使用容量[" + lUsageSize.ToString() + "] 空き容量[" + lRemainSize.ToString() + "]");

            sPrg_Filter = MSSSBaseMessageQueueDataClass.MessageType.UploadFileCompleted.ToString();
            BeginProgress("バックアップ処理中です...", "ファイルを再転送しています...", lstUploadFiles.Count);

            ArrayList lstUploadingFiles = new ArrayList();
            foreach (string sFile in lstUploadFiles)
            {
                long lReqSize = 0;
                long lExpSize = 0;
                string[] sArchiveFiles = null;
                string sFileName = Path.GetFileName(sFile);

                if (!StartDavThread())
                    return false;

                bool bOverflow = false;
                bool bExpSizeMode = false;
                if (biPrm.iSizeCheckMode == 1)
                    bExpSizeMode = true;

                string sCollection = "\\" + Path.GetDirectoryName(sFile).TrimStart(Path.DirectorySeparatorChar);
                sCollection = sCollection.Replace(":", "_");

                // Loops until the upload succeeds, a failure without overflow skips the file, or
                // optimization cannot free enough room.
                while (true)
                {
                    ReportOutN("　Uploading sFile[" + sFile + "] sCollection[" + sCollection + "] RemainSize[" + lRemainSize.ToString() + "]");
                    if (queueClient.UploadFileWithOverflowCheckExpand(sFile, sCollection, false, true, true, bExpSizeMode, true, lRemainSize, strRecord,
                                                                      out bOverflow, out lReqSize, out lExpSize, out sArchiveFiles))
                        break;

                    if (bExpSizeMode)
                        lReqSize = lExpSize;

                    if (!bOverflow)
                    {
                        int iWarn = -7991;
                        log.DetailLogOut(sMYTASK_NAME, iWarn.ToString(), err.GetErrorMessage(iWarn) + " [" + sFile + "]",
                                         queueClient.GetLastErrorMessage(), MLWLogManagerClass.LogType.Warning);
                        lUploadSkipCnt = lUploadSkipCnt + 1;
                        break;
                    }

                    DetailLogOutN("容量が不足した為、保護データを除いて最適化を行います。 必要サイズ[" + lReqSize.ToString() + "] 残容量[" + lRemainSize.ToString() + "]");
                    // Pending files are verified before optimizing, because TryOptimization merges
                    // the current activity. A verification failure ends this retry attempt.
                    if (biPrm.bVerification)
                    {
                        if (!VerifyFiles(lstVerifyFiles))
                        {
                            EndDavThread();
                            return false;
                        }
                        lstVerifyFiles.Clear();
                    }

                    if (!TryOptimization(lReqSize, ref lRemainSize, ref sActivityPath, ref lstUploadingFiles, true))
                    {
                        EndDavThread();
                        return false;
                    }
                    DoOptimize = true;
                    DetailLogOutN("最適化が完了しました。 残容量[" + lRemainSize.ToString() + "]");

                    if (lRemainSize < lReqSize)
                    {
                        EndDavThread();
                        DetailLogOutE(-7987, queueClient.GetLastErrorMessage());
                        return false;
                    }
                }

                lstUploadingFiles.Add(sCollection + "\\" + sFileName);
                foreach (string sArchiveFile in sArchiveFiles)
                {
                    string sVerifyFile = sArchiveFile.Remove(0, queueClient.GetArchiveWokerFolder().Length);
                    lstVerifyFiles.Add(sVerifyFile);
                }

                // A queue error reported during the session fails the whole retry attempt.
                if (!EndDavThread())
                    return false;
            }
            return true;
        }
    }
}
