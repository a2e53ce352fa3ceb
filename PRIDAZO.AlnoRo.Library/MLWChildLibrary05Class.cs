/*
 * Wraps backup-management operations for a client. Initialize loads the stored settings, builds
 * the backup-info and database-extraction helpers and checks the application environment. The
 * other public methods then pass work to those helpers to list backup generations, folder and file
 * contents, cache state and data-center usage, or launch the installed MLWBackup, MLWRestore and
 * MLWMaintenance executables as hidden processes. Most public methods report failure by returning
 * false or null and leaving a message in LastError, which GetLastErrorMessage returns.
 * CalculateOptimizeSize walks the optimization version list and reports each version pair's size
 * through a caller-supplied callback; background progress and abort notifications find the current
 * version pair in two shared fields. Initialize has to succeed first, because the helper fields
 * stay null until it runs.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Data;
using System.Threading;

using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.BackupInfoLibrary;
using PRIDAZO.AlnoRo.PridazoDatabaseLibrary;
using PRIDAZO.AlnoRo.OptimizationLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;

namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// Holds one set of helpers built by Initialize and a single LastError string shared by all
    /// methods. That string keeps the message of whichever call failed last, and success paths
    /// never clear it.
    /// </summary>
    public class MLWChildLibrary05Class
    {
        // バックアップ一覧変換クラス
        private MLWBaseInfoClass BaseInfo;          // 日付変換クラス
        private MLWErrorDefineClass ErrorDef;       // エラーメッセージクラス

        // ParameterLibrary関連
        private MLWBackupInfoParamClass ParamInfo;          // 共通設定データ構造体クラス
        private MLWGenericDSClass GenericDS;                // データベース読み込みクラス

        // BackupInfoLibrary関連
        private MLWBackupInfoClass BackupInfo;

        // PridazoDatabaseLibrary関連
        private MLWPridazoEnvironmentClass PridazoEnv;              // Storageサーバ接続情報取得クラス
        private MLWPridazoDBExtractionClass PridazoDBExtract;       // Pridazo-DBファイル情報取得クラス

        // 最適化サイズ算出クラス
        private event MLWCalculateOptimizeSizeEvent CalculateEvent;
        /// <summary>
        /// Version pair currently being calculated. The loop in CalculateOptimizeSize sets it, and
        /// OptimizeBackGroundProgress and AbortCalculateOptimizeSize read it, so their
        /// notifications name the same pair.
        /// </summary>
        private string CalculateTargetVersion = "";
        private string CalculateNextVersion = "";

        // 最終エラー情報
        private string LastError = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MLWChildLibrary05Class()
        {
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~MLWChildLibrary05Class()
        {
            // Drops the references to helpers that Initialize created when the object is
            // finalized.
            BackupInfo      = null;
            GenericDS       = null;
            ParamInfo       = null;
            ErrorDef        = null;
            BaseInfo        = null;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <returns>true=成功 false=エラー</returns>
        public bool Initialize()
        {
            // Builds the helpers in a fixed order: settings must be loaded into ParamInfo before
            // the work folder is adjusted and before BackupInfo, the environment check and
            // PridazoDBExtract use it. Any failure returns false with LastError set and leaves
            // later fields null, so methods that use those fields then fail through their own
            // exception handlers.
            bool Result;

            try
            {
                // 変換クラスの初期化
                BaseInfo = new MLWBaseInfoClass();
                ErrorDef = new MLWErrorDefineClass();

                // 各種クラスの初期化
                ParamInfo = new MLWBackupInfoParamClass();
                GenericDS = new MLWGenericDSClass(false, true);

                // 初期ファイルの存在チェック
                if (GenericDS.ErrorCode != 0)
                {
                    // The database reader's constructor reports problems through ErrorCode rather
                    // than an exception, so ErrorCode is checked before LoadData. The message
                    // joins the numeric code with the text ErrorDef gives for it.
                    Result = false;
                    LastError = string.Format("データベースの読み込みの初期化に失敗しました。\n{0} : {1}",
                        GenericDS.ErrorCode, ErrorDef.GetErrorMessage(GenericDS.ErrorCode));

                    return Result;
                }

                // 初期値書込み処理
                if (!GenericDS.LoadData(ref ParamInfo))
                {
                    // LoadData fills ParamInfo by reference; a false result leaves its reason in
                    // GenericDS.ErrorCode, formatted the same way.
                    Result = false;
                    LastError = string.Format("データベースの読み込みに失敗しました。\n{0} : {1}",
                        GenericDS.ErrorCode, ErrorDef.GetErrorMessage(GenericDS.ErrorCode));

                    return Result;
                }

                // The work folder becomes a DCTemp subfolder of the stored one. This has to happen
                // before BackupInfo and PridazoDBExtract are created from ParamInfo below, so
                // that they see the adjusted path.
                ParamInfo.szWorkFolder =
                    Path.Combine(ParamInfo.szWorkFolder, "DCTemp");

                // バックアップ情報クラスの初期化
                BackupInfo = new MLWBackupInfoClass(ParamInfo);

                PridazoEnv = new MLWPridazoEnvironmentClass();
                // If the environment check fails, PridazoDBExtract stays unset and Initialize
                // returns false.
                if (!PridazoEnv.CheckEnvironment())
                {
                    Result = false;
                    LastError = string.Format("MJSアプリケーション環境の読み込みに失敗しました。\n{0}", PridazoEnv.GetLastErrorMessage());
                    return Result;
                }

                // PridazoDBExtract receives the same ParamInfo, already carrying the DCTemp work
                // folder, together with the environment object that has just passed its check.
                PridazoDBExtract = new MLWPridazoDBExtractionClass(ParamInfo, PridazoEnv, null, null);

                Result = true;
            }
            catch (Exception ex)
            {
                // Exceptions from any constructor or load step end here; helpers created before
                // the exception stay set.
                Result = false;
                LastError = ex.Message;
                return Result;
            }
            return Result;
        }

        /// <summary>
        /// 最終エラーメッセージ取得
        /// </summary>
        /// <returns>エラーメッセージ</returns>
        public string GetLastErrorMessage()
        {
            return LastError;
        }

        /// <summary>
        /// バックアップ情報取得のコールバック処理を登録する
        /// </summary>
        /// <param name="ProgressHandler">進捗表示通知イベント</param>
        public void SetBackupInfoProgressEvent(MSSSBackGroundProgressEvent ProgressHandler)
        {
            // Hands the handler to BackupInfo. There is no try block here, so calling this before
            // a successful Initialize throws NullReferenceException to the caller.
            BackupInfo.SetProgressEvent(ProgressHandler);
        }

        /// <summary>
        /// 世代一覧取得処理
        /// </summary>
        /// <returns>世代一覧(null=エラー)</returns>
        public DataSet GetBackupHistoryList()
        {
            // Returns the MLWBackupInfoList from BackupInfo as a DataSet. Null means failure, with
            // either the helper's message or the exception text in LastError.
            MLWBackupInfoList BackupHistoryList = null;
            string ErrorMsg = "";

            try
            {
                // 指定グループ全体の世代一覧の情報を一覧DataSetに取得
                BackupHistoryList = BackupInfo.GetBackupInfo(ref ErrorMsg);
                if (BackupHistoryList == null)
                {
                    LastError = ErrorMsg;
                    return BackupHistoryList;
                }
            }
            catch (Exception ex)
            {
                BackupHistoryList = null;
                LastError = ex.Message;
                return BackupHistoryList;
            }
            return BackupHistoryList;
        }

        /// <summary>
        /// DataCenter CACHE情報確認処理
        /// </summary>
        /// <param name="CacheFlag">true=CACHEあり false=CACHEなし</param>
        /// <returns>true=成功 false=エラー</returns>
        public bool CheckDCCacheInfo(string ActivityName,
                                     out bool CacheFlag)
        {
            // Builds a throwaway report row that carries only the activity name; the row is
            // created from a new list but never added to it. BackupInfo then decides from that row
            // whether a cache entry exists. The LatestFlag output of the helper is not passed back
            // to the caller.
            MLWBackupInfoList BackupHistoryList = null;

            MLWBackupInfoList.ReportListRow BackupHistory = null;

            // エラーメッセージを格納する
            string ErrorMsg = "";

            // Dataset作成可否
            bool LatestFlag = false;

            // 正常終了フラグ
            bool Result = false;

            // The out parameter gets false up front, so the caller reads false if creating the row
            // throws before the helper runs.
            CacheFlag = false;  // 初期値 CACHEなし

            try
            {
                BackupHistoryList = new MLWBackupInfoList();

                // 最新世代の情報を生成
                BackupHistory = BackupHistoryList.ReportList.NewReportListRow();
                BackupHistory.ActivityName = ActivityName;

                // CACHE情報有無確認メソッドを呼び出す
                Result = BackupInfo.CheckCacheBackupInfo(BackupHistory,
                                                          out CacheFlag,
                                                          out LatestFlag,
                                                          ref ErrorMsg);
                if (Result == false)
                {
                    LastError = ErrorMsg;
                    return Result;
                }
            }
            catch (Exception ex)
            {
                Result = false;
                LastError = ex.Message;
            }
            finally
            {
                // Only drops the local references; Result keeps whatever the try or catch set.
                BackupHistory = null;
                BackupHistoryList = null;
            }
            return Result;
        }

        /// <summary>
        /// フォルダ、ファイル一覧取得処理
        /// </summary>
        /// <param name="VersionName">世代名</param>
        /// <param name="CreateDateTime">作成日時</param>
        /// <returns>フォルダ、ファイル一覧(null=エラー)</returns>
        public DataSet GetFolderAndFileList(string VersionName,
                                            string CreateDateTime,
                                            string GroupBaseActivityName)
        {
            // Asks BackupInfo for the folder and file list of one generation, identified by
            // version name and creation time. Null signals failure with LastError set.
            MLWBackupInfoList ChildItemList = null;
            string ErrorMsg = "";

            try
            {
                // 世代のフォルダーおよびファイル一覧情報を取得
                ChildItemList = BackupInfo.GetFileList(VersionName, CreateDateTime, ref ErrorMsg);
                if (ChildItemList == null)
                {
                    LastError = ErrorMsg;
                    return ChildItemList;
                }
            }
            catch (Exception ex)
            {
                ChildItemList = null;
                LastError = ex.Message;
                return ChildItemList;
            }
            return ChildItemList;
        }

        /// <summary>
        /// ファイル情報取得処理
        /// </summary>
        /// <param name="FileList">フォルダ、ファイル一覧</param>
        /// <param name="Index">一覧内のインデックス番号</param>
        /// <param name="VersionName">世代名</param>
        /// <param name="CreateDateTime">作成日時</param>
        /// <returns>true=成功 false=エラー</returns>
        public bool GetFileInfo(DataSet FileList, int Index,
                          string VersionName, string CreateDateTime)
        {
            // The cast runs before the try block, so a DataSet that is not an MLWBackupInfoList
            // raises InvalidCastException to the caller instead of giving a false result. A null
            // FileList passes through the cast as null.
            MLWBackupInfoList Files = (MLWBackupInfoList)FileList;
            string ErrorMsg = "";
            bool Result = false;

            try
            {
                // Success is only the helper's boolean. The list passed in is the caller's own
                // object, so whatever BackupInfo writes into it is visible to the caller
                // afterwards.
                if (!(BackupInfo.GetFileInfo(Files, Index, VersionName, CreateDateTime, ref ErrorMsg)))
                {
                    LastError = ErrorMsg;
                    Result = false;
                    return Result;
                }
                Result = true;
            }
            catch (Exception ex)
            {
                Result = false;
                LastError = ex.Message;
                return Result;
            }
            return Result;
        }

        /// <summary>
        /// Pridazo-DBファイル情報取得処理
        /// </summary>
        /// <param name="DBFileName">DBファイル名(フルパスで格納されている)</param>
        /// <returns>Pridazo-DBファイル情報(null=エラー)</returns>
        public DataSet GetPridazoDBInfo(string DBFileName)
        {
            // PridazoDBExtract exists only after Initialize has passed the environment check.
            // Otherwise the call below throws NullReferenceException, and the method returns null
            // with that message.
            MLWPridazoDBInfoDataSet PridazoDBInfo = null;

            try
            {
                // 指定DBファイルの情報を格納したMLWPridazoDBInfoDataSetクラスを取得する
                PridazoDBInfo = PridazoDBExtract.GetPridazoDBFileInfo(DBFileName, true);
                if (PridazoDBInfo == null)
                {
                    // On a null result the message comes from the extraction helper's own error
                    // accessor rather than from an out parameter.
                    LastError = PridazoDBExtract.GetLastErrorMessage();
                    return PridazoDBInfo;
                }
            }
            catch (Exception ex)
            {
                PridazoDBInfo = null;
                LastError = ex.Message;
                return PridazoDBInfo;
            }
            return PridazoDBInfo;
        }

        /// <summary>
        /// データセンター使用容量情報取得
        /// </summary>
        /// <param name="MaxCapacitySize">最大容量サイズ</param>
        /// <param name="UsageDavSize">使用容量サイズ(DAV)</param>
        /// <param name="UsageSvnSize">使用容量サイズ(SVN)</param>
        /// <returns>true=成功 false=エラー</returns>
        public bool GetDCUsageSize(out long MaxCapacitySize,
                                   out long UsageDavSize,
                                   out long UsageSvnSize)
        {
            string ErrorMsg = "";
            bool Result;

            // All three outputs are zeroed first, since out parameters must be assigned before any
            // return.
            MaxCapacitySize = 0;
            UsageDavSize    = 0;
            UsageSvnSize    = 0;

            try
            {
                // Mb→byteに変換
                MaxCapacitySize = ParamInfo.lCapacityMax * 1000 * 1000;

                // データセンターの使用容量を取得
                if (!(BackupInfo.GetUsedDCSize(out UsageDavSize,
                                               out UsageSvnSize,
                                               ref ErrorMsg)))
                {
                    // On failure the two usage values hold whatever GetUsedDCSize left in them.
                    LastError = ErrorMsg;
                    Result = false;
                    return Result;
                }
                Result = true;
            }
            catch (Exception ex)
            {
                Result = false;
                LastError = ex.Message;
                return Result;
            }
            return Result;
        }

        /// <summary>
        /// 世代保持数取得処理
        /// </summary>
        /// <returns>世代保持数</returns>
        public int GetKeepGenerations()
        {
            // Reads the loaded setting directly, without a try block; before Initialize, ParamInfo
            // is null and this throws.
            return ParamInfo.iKeepGenerations;
        }

        /// <summary>
        /// バックグラウンド処理エラー発生時の処理
        /// </summary>
        /// <param name="Sender">送信元クラス</param>
        /// <param name="Error">エラーメッセージ</param>
        /// <param name="EventType">イベント種類</param>
        /// <param name="ErrorInfo">対象情報</param>
        private void OptimizeBackGroundError(System.Object Sender, string Error,
                  MSSSBaseMessageQueueDataClass.MessageType EventType, string ErrorInfo)
        {
            // The sender is cast to the WebDAV queue client, so this handler expects events raised
            // by that type. Any reported error aborts all of its queue threads.
            MSSSWebDavQueueClientClass WebDavQ = (MSSSWebDavQueueClientClass)Sender;

            // 全スレッドの中断
            WebDavQ.AbortQueueThread();
        }

        /// <summary>
        /// バックグラウンド処理進捗通知時の処理
        /// </summary>
        /// <param name="Sender">送信元クラス</param>
        /// <param name="EventType">イベント種類</param>
        /// <param name="NowCount">進捗項番</param>
        /// <param name="MaxNum">進捗最大値</param>
        /// <param name="EventInfo">対象情報</param>
        private void OptimizeBackGroundProgress(System.Object Sender,
                    MSSSBaseMessageQueueDataClass.MessageType EventType, int NowCount, int MaxNum, string EventInfo)
        {
            // Converts progress to a whole percentage. With NowCount 25 and MaxNum 200, MaxNum /
            // 100.0 is 2.0, 25 / 2.0 is 12.5, and the cast truncates that to 12. A NowCount of 0
            // gives 0 without dividing.
            int CurCount = 0;

            CurCount = (int)((NowCount == 0)? 0: (NowCount / (MaxNum / 100.0)));

            // Progress is reported with size 0 for the version pair the calculation loop set last,
            // since this callback only knows counts.
            CalculateEvent(this, CalculateTargetVersion,
                                 CalculateNextVersion, 0, CurCount);
        }

        /// <summary>
        /// 最適化サイズ取得処理
        /// </summary>
        /// <param name="ParamEvent">最適化サイズ取得のコールバック</param>
        /// <returns>true=成功 false=エラー</returns>
        public bool CalculateOptimizeSize(MLWCalculateOptimizeSizeEvent ParamEvent)
        {
            // Stores the callback and gets the version list, including the data-center cache. For
            // each entry with a next revision it reports the pair and its size, calculating the
            // size first when the list holds a negative one. Background progress from the
            // optimization class reaches the same callback through OptimizeBackGroundProgress, and
            // any failure ends with AbortCalculateOptimizeSize sending -1 values.
            MLWOptimizationClass OperateClass = null;
            MLWOptimizationDataSet VerListDS = null;

            bool Result = false;

            try
            {
                // Replaces any callback from an earlier calculation; the field holds only the one
                // passed to this call.
                if (ParamEvent != null)
                {
                    CalculateEvent = ParamEvent;
                }
                else
                {
                    CalculateEvent = null;
                }

                // Cleared so that progress or abort notifications sent before the first version is
                // reached carry empty names.
                CalculateTargetVersion = "";
                CalculateNextVersion = "";

                // 最適化クラス生成
                OperateClass = new MLWOptimizationClass(ParamInfo,
                                                        OptimizeBackGroundError,
                                                        OptimizeBackGroundProgress);

                // バージョン一覧取得(DataCenterCACHEを含む)
                VerListDS = OperateClass.GetOptimizationVersionList(true);

                if (VerListDS == null)
                {
                    Result = false;
                    LastError = OperateClass.GetLastErrorMessage();
                    return Result;
                }

                // Entries with an empty NextRevision are skipped, so only versions that have a
                // following revision are reported.
                for (int Index = 0; Index < VerListDS.OptimizationVersionList.Count; Index++)
                {
                    if (VerListDS.OptimizationVersionList[Index].NextRevision.Length > 0)
                    {
                        // Stored before any size work, so the progress handler names this pair
                        // while its file list is being calculated.
                        CalculateTargetVersion = VerListDS.OptimizationVersionList[Index].TargetVersion;
                        CalculateNextVersion   = VerListDS.OptimizationVersionList[Index].NextRevision;

                        // A size of 0 or more is reported at once. A negative size is treated as
                        // not yet known: GetOptimizationFileList works on VerListDS at this index,
                        // and the report afterwards reads OptimizeSize from that same row.
                        if (VerListDS.OptimizationVersionList[Index].OptimizeSize >= 0)
                        {
                            CalculateEvent(this, VerListDS.OptimizationVersionList[Index].TargetVersion,
                                                 VerListDS.OptimizationVersionList[Index].NextRevision,
                                                 VerListDS.OptimizationVersionList[Index].OptimizeSize, 9999);
                        }
                        else
                        {
                            // 該当バージョンの最適化対象ファイル一覧を取得
                            if (!(OperateClass.GetOptimizationFileList(ref VerListDS, Index)))
                            {
                                // A failure in the file-list step stops the whole loop; pairs
                                // reported before it have already reached the callback.
                                Result = false;
                                LastError = OperateClass.GetLastErrorMessage();
                                return Result;
                            }

                            CalculateEvent(this, VerListDS.OptimizationVersionList[Index].TargetVersion,
                                                 VerListDS.OptimizationVersionList[Index].NextRevision,
                                                 VerListDS.OptimizationVersionList[Index].OptimizeSize, 9999);
                        }
                    }
                }
                Result = true;
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Reached when the thread is aborted. The runtime raises ThreadAbortException
                // again after this block, but the finally block still runs first and sends the
                // abort notification.
                Result = false;
                LastError = "最適化サイズ計算処理の中断";
            }
            catch (Exception ex)
            {
                Result = false;
                LastError = ex.Message;
            }
            finally
            {
                // Every failure path, whether an early return, an exception or an abort, ends with
                // a -1, -1 notification for the version pair set last.
                if (Result == false)
                {
                    AbortCalculateOptimizeSize();
                }

                // Only drops the local references; nothing is disposed here.
                if (VerListDS != null)
                {
                    VerListDS = null;
                }
                if (OperateClass != null)
                {
                    OperateClass = null;
                }
            }
            return Result;
        }

        /// <summary>
        /// 最適化サイズ取得処理中断
        /// </summary>
        public void AbortCalculateOptimizeSize()
        {
            try
            {
                // Sends -1 as both size and progress for the current pair. Exceptions from the
                // callback are swallowed, so a failing or missing callback never escapes this
                // method.
                CalculateEvent(this, CalculateTargetVersion,
                                     CalculateNextVersion, -1, -1);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// バックアップ実行(Pridazo-DB用)
        /// </summary>
        /// <returns>true=成功 false=エラー</returns>
        public bool ExecuteBackup()
        {
            // Starts MLWBackup.exe from the install folder with no arguments and does not wait. A
            // true result means only that the process was launched, not that the backup finished
            // or succeeded.
            ProcessStartInfo MLWBackupProc = null;

            bool Result = false;

            try
            {
                MLWBackupProc = new ProcessStartInfo(Path.Combine(ParamInfo.szInstallPath, "MLWBackup.exe"));
                MLWBackupProc.WindowStyle = ProcessWindowStyle.Hidden;  // ウィンドウを隠す
                MLWBackupProc.WorkingDirectory = ParamInfo.szInstallPath;   // 実行ファイルがあるフォルダを指定

                // The returned Process is not kept or waited on, so its exit code never reaches
                // this class.
                Process Proc = Process.Start(MLWBackupProc);

                Result = true;
            }
            catch (Exception ex)
            {
                Result = false;
                LastError = ex.Message;
                return Result;
            }
            return Result;
        }

        /// <summary>
        /// リストア実行(Pridazo-DB用)
        /// </summary>
        /// <param name="RestoreFolder">リストア先フォルダ</param>
        /// <param name="VersionName">世代名</param>
        /// <returns>true=成功 false=エラー</returns>
        public bool ExecuteRestore(string RestoreFolder, string VersionName)
        {
            // Passes an empty shared-memory name, which the three-argument overload treats as
            // absent.
            return ExecuteRestore(RestoreFolder, VersionName, "");
        }

        /// <summary>
        /// リストア実行(Pridazo-DB用)
        /// </summary>
        /// <param name="RestoreFolder">リストア先フォルダ</param>
        /// <param name="VersionName">世代名</param>
        /// <param name="SharedMemory">共有メモリ名</param>
        /// <returns>true=成功 false=エラー</returns>
        public bool ExecuteRestore(string RestoreFolder, string VersionName, string SharedMemory)
        {
            ProcessStartInfo MLWRestoreProc = null;
            string Arg = "";

            bool Result = false;

            try
            {
                // パス末文字を確認( "\"で終わる場合、引数の引用符が解除されないよう"\"を追加する)
                if (RestoreFolder[RestoreFolder.Length - 1] == '\\')
                {
                    RestoreFolder += "\\";
                }

                // With version V1 the arguments become "C:\Restore\\" "V1"; each value is wrapped
                // in quotes but its content is not otherwise escaped.
                Arg = string.Format("\"{0}\" \"{1}\"", RestoreFolder, VersionName);

                // The shared-memory name is added as a third quoted argument only when it is
                // non-empty.
                if (SharedMemory.Length > 0)
                {
                    Arg += string.Format(" \"{0}\"", SharedMemory);
                }

                MLWRestoreProc = new ProcessStartInfo(Path.Combine(ParamInfo.szInstallPath, "MLWRestore.exe"), Arg);
                MLWRestoreProc.WindowStyle = ProcessWindowStyle.Hidden; // ウィンドウを隠す
                MLWRestoreProc.WorkingDirectory = ParamInfo.szInstallPath; // 実行ファイルがあるフォルダを指定

                // As with backup, true only means MLWRestore.exe was started.
                Process Proc = Process.Start(MLWRestoreProc);

                Result = true;
            }
            catch (Exception ex)
            {
                Result = false;
                LastError = ex.Message;
                return Result;
            }
            return Result;
        }

        /// <summary>
        /// 修復実行(Pridazo-DB用)
        /// </summary>
        /// <returns>true=成功 false=エラー</returns>
        public bool ExecuteRepair()
        {
            ProcessStartInfo MaintenanceProc = null;

            bool Result = false;

            try
            {
                // Starts MLWMaintenance.exe with the single switch -REPAIR. The same executable
                // serves optimization and initialization with other switches.
                MaintenanceProc = new ProcessStartInfo(Path.Combine(ParamInfo.szInstallPath, "MLWMaintenance.exe"), "-REPAIR");
                MaintenanceProc.WindowStyle = ProcessWindowStyle.Hidden;    // ウィンドウを隠す
                MaintenanceProc.WorkingDirectory = ParamInfo.szInstallPath; // 実行ファイルがあるフォルダを指定

                Process Proc = Process.Start(MaintenanceProc);

                Result = true;
            }
            catch (Exception ex)
            {
                Result = false;
                LastError = ex.Message;
                return Result;
            }
            return Result;
        }

        /// <summary>
        /// 最適化実行(Pridazo-DB用)
        /// </summary>
        /// <param name="StartVersionName">最適化開始世代名</param>
        /// <param name="EndVersionName">最適化終了世代名</param>
        /// <returns>true=成功 false=エラー</returns>
        public bool ExecuteOptimize(string StartVersionName, string EndVersionName)
        {
            ProcessStartInfo MaintenanceProc = null;

            bool Result = false;

            try
            {
                // The version names are inserted without quotes, so each must be a single token
                // without spaces to arrive as a separate argument. For V10 and V12 the arguments
                // are -OPTIMIZE V10 V12.
                MaintenanceProc = new ProcessStartInfo(Path.Combine(ParamInfo.szInstallPath, "MLWMaintenance.exe"),
                                string.Format("-OPTIMIZE {0} {1}", StartVersionName,
                                                                   EndVersionName));
                MaintenanceProc.WindowStyle = ProcessWindowStyle.Hidden;    // ウィンドウを隠す
                MaintenanceProc.WorkingDirectory = ParamInfo.szInstallPath;

                Process Proc = Process.Start(MaintenanceProc);

                Result = true;
            }
            catch (Exception ex)
            {
                Result = false;
                LastError = ex.Message;
                return Result;
            }
            return Result;
        }

        /// <summary>
        /// 更新用バックアップ世代削除実行(Pridazo-DB用)
        /// </summary>
        /// <returns>true=成功 false=エラー</returns>
        public bool ExecuteInitialize()
        {
            ProcessStartInfo MaintenanceProc = null;

            bool Result = false;

            try
            {
                // Uses the -INITIALIZE switch of the same maintenance executable and, like the
                // other launchers, returns as soon as the process starts.
                MaintenanceProc = new ProcessStartInfo(Path.Combine(ParamInfo.szInstallPath, "MLWMaintenance.exe"),
                                                        "-INITIALIZE");
                MaintenanceProc.WindowStyle = ProcessWindowStyle.Hidden;    // ウィンドウを隠す
                MaintenanceProc.WorkingDirectory = ParamInfo.szInstallPath;

                Process Proc = Process.Start(MaintenanceProc);

                Result = true;
            }
            catch (Exception ex)
            {
                Result = false;
                LastError = ex.Message;
                return Result;
            }
            return Result;
        }

        /// <summary>
        /// Data Centerのキャッシュの削除(個人Cache(旧))
        /// </summary>
        /// <param name="TargetDateTime">削除対象バックアップの作成日時</param>
        /// <returns>処理結果(true=成功 false=失敗)</returns>
        public bool DeleteDataCenterCache(string TargetDateTime)
        {
            // Identifies the cached backup only by its creation date-time string and passes that
            // string straight to BackupInfo. The helper's message becomes LastError when it
            // reports failure.
            string ErrorMsg = "";
            bool Result;

            try
            {
                // CACHE情報削除メソッドを呼び出す
                if (!(BackupInfo.DeleteCacheFile(TargetDateTime, ref ErrorMsg)))
                {
                    LastError = ErrorMsg;
                    Result = false;
                    return Result;
                }
                Result = true;
            }
            catch (Exception ex)
            {
                Result = false;
                LastError = ex.Message;
                return Result;
            }
            return Result;
        }

        /// <summary>
        /// データセンター稼働状況レポート連携
        /// </summary>
        /// <returns>true=成功 false=エラー</returns>
        public bool ReportTransfer()
        {
            MLWLogUploadClass LogUpload = null;

            bool Result = false;

            try
            {
                // A new uploader is created on each call from the current settings. When UploadLog
                // returns false, its own error message, not an exception, is copied into
                // LastError.
                LogUpload = new MLWLogUploadClass(ParamInfo);
                if (!(LogUpload.UploadLog()))
                {
                    LastError = LogUpload.GetLastErrorMessage();
                    Result = false;
                }
                else
                {
                    Result = true;
                }
            }
            catch (Exception ex)
            {
                Result = false;
                LastError = ex.Message;
                return Result;
            }
            finally
            {
                // Only drops the reference to the uploader; Result is already decided.
                LogUpload = null;
            }
            return Result;
        }
    }

    /// <summary>
    /// 最適化サイズ取得のコールバック
    /// </summary>
    /// <param name="Sender">送信元クラス</param>
    /// <param name="Version">バージョン</param>
    /// <param name="NextVersion">次バージョン</param>
    /// <param name="CalculateSize">計算中の最適化サイズ</param>
    /// <param name="EventProgress">処理中の項番</param>
    public delegate void MLWCalculateOptimizeSizeEvent(System.Object Sender, string Version, string NextVersion,
                                                       long CalculateSize, int EventProgress);
}
