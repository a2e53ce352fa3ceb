/*
 * Keeps a local cache of backup history and per-version file lists from a versioning WebDAV
 * server, and uses it to build a file image of the newest backup. GetBackupInfo first brings the
 * history cache (REPORT_CACHE.dat) into line with the server. GetFileList, GetChangePathList and
 * GetFileInfo then fill per-activity FILE_ and CHANGE_ caches on demand and set flags in the
 * matching history record. CreateNewImageCacheMain chains these calls: it starts from the newest
 * cached file list, replays later change lists forward, writes the result as the newest activity's
 * list and can then fill in per-file details. The FileListInfo dataset is shared scratch space
 * that only creates detached rows. Separately, GetTotalExpSize and ClearExpandInfo keep an
 * ExpandList text file of per-activity expanded sizes on the server through a second,
 * non-versioning client.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Collections.Generic;

using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.StringRecordLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using System.Text;
using System.Web;

namespace PRIDAZO.AlnoRo.BackupInfoLibrary
{
    /// <summary>
    /// Public methods report failure by returning null or false and leaving a message in the ref
    /// szErrorStr. Most of them wrap their work in try/catch and turn an exception into that
    /// message. Progress reaches callers only through the single handler set with SetProgressEvent.
    /// </summary>
    public class MLWBackupInfoClass
    {
        /// <summary>
        /// Client set up with both the plain and the versioning server URLs and the
        /// VersioningCollection access type. All history, version-property, versioned file-list and
        /// disk-usage requests in this class go through it.
        /// </summary>
        MSSSWebDavQueueClientClass QueueClient = null;
        /// <summary>
        /// Client built from the same parameters but with no versioning URL and the General access
        /// type. It reads and writes the ExpandList text, lists activities, writes the CCInfo
        /// property and lists one activity's files. It is the only client whose queue thread this
        /// class starts and ends.
        /// </summary>
        MSSSWebDavQueueClientClass QueueDavClient = null;
        /// <summary>
        /// Connection, retry, collection and size-check settings, read by the constructor and by
        /// several methods later on.
        /// </summary>
        MLWBackupInfoParamClass ParamInfo = null;
        /// <summary>
        /// Used only to look up the TOTAL_SIZE property name that GetTotalExpSize writes.
        /// </summary>
        ZENVEFENPropertyClass PropertyInfo = null;
        /// <summary>
        /// Serves only as a factory for the detached row that GetFileInfo(string, ...) fills and
        /// returns; that row is never added to this list.
        /// </summary>
        MLWBackupInfoList BackupListInfo = null;
        /// <summary>
        /// Row factory for cache records. Methods create detached rows from its tables and hand
        /// them to the record files for reading and writing. Each method's finally block clears the
        /// set and replaces it with a fresh one.
        /// </summary>
        MSSSWebDavFileListSet FileListInfo = null;
        /// <summary>
        /// Reset to false just before QueueDavClient's queue thread starts, and set by
        /// QueueBackGroundError. It is checked after QueueThreadEnd, so an error from a queued
        /// upload or property write turns an otherwise successful call into a failure.
        /// </summary>
        bool BackgroundErrorFlag = false;

#region 定数定義
        //----------------------------------------------------
        // 定数定義
        //----------------------------------------------------
        const string ExpandListName = "ExpandList";                // 圧縮前容量情報ファイル名
        const string ActivityTotal = "ActivityTotal";               // 圧縮前容量情報名
        const string CacheFolder = @"Cache";                        // キャッシュフォルダ名
        const string ReportCacheName = @"REPORT_CACHE.dat";         // 履歴情報のキャッシュファイル名
        /// <summary>
        /// The {0} is filled with an activity name, giving one file per activity.
        /// SearchAndDeleteCacheFile also fills it with "*" to build a folder search pattern, and
        /// with a cutoff name to compare file names against.
        /// </summary>
        const string FileCacheName = @"FILE_{0}.dat";               // ファイル情報のキャッシュファイル名
                                                                    // （{0} : ActivityName）
        const string ChangeCacheName = @"CHANGE_{0}.dat";           // 差分情報のキャッシュファイル名
                                                                    // （{0} : ActivityName）
        const int ReportCacheRecSize = 896;                         // 履歴情報のキャッシュ固定レコードサイズ
        /// <summary>
        /// SearchAndDeleteCacheFile opens every file it deletes with ReportCacheRecSize. That size
        /// matches the other two only because all three are 896.
        /// </summary>
        const int FileCacheRecSize = 896;                           // ファイル情報のキャッシュ固定レコードサイズ
        const int ChangeCacheRecSize = 896;                         // 差分情報のキャッシュ固定レコードサイズ
        /// <summary>
        /// Records are separated by this character. Comments are written with it replaced by a
        /// space, which keeps it out of record text.
        /// </summary>
        const char CacheSeparate = '\n';                            // キャッシュセパレータ
        /// <summary>
        /// Assigned by SetProgressEvent and raised through BackGroundProgress. GetFileList also
        /// passes it straight to QueueClient.FileList, so that request reports progress to the same
        /// handler.
        /// </summary>
        private event MSSSBackGroundProgressEvent ProgressEvent;    // バックグラウンド進捗情報用デリゲート
#endregion

#region クラスプロパティ
        //----------------------------------------------------
        // クラスプロパティ
        //----------------------------------------------------
        private string CacheTargetFolder = "";
#endregion

#region クラス初期化
 //----------------------------------------------------
 // クラス初期化
 //----------------------------------------------------
        public MLWBackupInfoClass(MLWBackupInfoParamClass param)
        {
            // Both clients are configured here and the cache folder is created. Later methods
            // therefore open record files under CacheTargetFolder without checking that the folder
            // exists.
            ParamInfo = param;
            PropertyInfo = new ZENVEFENPropertyClass();

            QueueClient = new MSSSWebDavQueueClientClass();
            QueueClient.SetEnvironmentEx(
                param.szInstallPath,                                        // [in]インストールパス
                ParamInfo.szWorkFolder,                                     // [in]ワークフォルダ
                ParamInfo.iSplitSize,                                       // [in]ファイル分割サイズ
                ParamInfo.szConnectUrl,                                     // [in]ServerURL String
                ParamInfo.szConnectVersioningUrl,                           // [in]ServerURL String
                ParamInfo.szConnectCgiUrl,                                  // [in]ServerURL String
                ParamInfo.szUserID,                                         // [in]WebDAVユーザID
                ParamInfo.szPassword,                                       // [in]WebDAVパスワード
                ParamInfo.iTimeOut,                                         // [in]WebDAVタイムアウト
                ParamInfo.szProxyAddress,                                   // [in]プロキシサーバアドレス
                ParamInfo.iProxyPort,                                       // [in]プロキシポート
                ParamInfo.szProxyUserName,                                  // [in]プロキシユーザ名
                ParamInfo.szProxyPassword,                                  // [in]プロキシパスワード
                ParamInfo.iRetry,                                           // [in]リトライ回数
                ParamInfo.iInterval,                                        // [in]リトライ間隔
                ParamInfo.bGlobalProxyUse,                                  // [in]プロキシ情報取得
                MSSSWebDavClass.WebDAVType.VersioningCollection);           // [in]アクセスタイプ
            
            // Same arguments as the first client except an empty versioning URL and the General
            // access type.
            QueueDavClient = new MSSSWebDavQueueClientClass();
            QueueDavClient.SetEnvironmentEx(
                ParamInfo.szInstallPath,                                    // [in]インストールパス
                ParamInfo.szWorkFolder,                                     // [in]ワークフォルダ
                ParamInfo.iSplitSize,                                       // [in]ファイル分割サイズ
                ParamInfo.szConnectUrl,                                     // [in]ServerURL String
                "",                                                         // [in]ServerURL String
                ParamInfo.szConnectCgiUrl,                                  // [in]ServerURL String
                ParamInfo.szUserID,                                         // [in]WebDAVユーザID
                ParamInfo.szPassword,                                       // [in]WebDAVパスワード
                ParamInfo.iTimeOut,                                         // [in]WebDAVタイムアウト
                ParamInfo.szProxyAddress,                                   // [in]プロキシサーバアドレス
                ParamInfo.iProxyPort,                                       // [in]プロキシポート
                ParamInfo.szProxyUserName,                                  // [in]プロキシユーザ名
                ParamInfo.szProxyPassword,                                  // [in]プロキシパスワード
                ParamInfo.iRetry,                                           // [in]リトライ回数
                ParamInfo.iInterval,                                        // [in]リトライ間隔
                ParamInfo.bGlobalProxyUse,                                  // [in]プロキシ情報取得
                MSSSWebDavClass.WebDAVType.General);                        // [in]アクセスタイプ

            // Only a row source for GetFileInfo(string, ...); it is never filled with results.
            BackupListInfo = new MLWBackupInfoList();
            FileListInfo = new MSSSWebDavFileListSet();

            //キャッシュフォルダパス作成
            CacheTargetFolder = Path.Combine(ParamInfo.szInstallPath, CacheFolder);

            //キャッシュフォルダが無い場合は作る
            if (!Directory.Exists(CacheTargetFolder))
            {
                // CreateDirectory also creates any missing parent folders of the install path. An
                // invalid or unwritable path throws here, and the constructor does not catch it.
                Directory.CreateDirectory(CacheTargetFolder);
            }
        }

        /// <summary>
        /// Only drops references and clears the shared dataset; it touches no files and makes no
        /// server calls.
        /// </summary>
        ~MLWBackupInfoClass()
        {
            QueueClient = null;
            QueueDavClient = null;
            PropertyInfo = null;
            ParamInfo = null;
            BackupListInfo = null;

            if (FileListInfo != null)
            {
                FileListInfo.Clear();
                FileListInfo = null;
            }
        }
#endregion

#region バックグラウンドスレッドイベント定義
 //----------------------------------------------------
 // バックグラウンドスレッドイベント定義（プログレス情報）
 //----------------------------------------------------
        private void BackGroundProgress(object Sender, MSSSBaseMessageQueueDataClass.MessageType EventType, int NowCount, int MaxNum, String EventInfo)
        {
            // Clamps the count so handlers never see more than the maximum; for example a call
            // with 120 of 100 is forwarded as 100 of 100.
            if (NowCount > MaxNum)
            {
                NowCount = MaxNum;
            }

            // With no handler set, progress is silently dropped.
            if (ProgressEvent != null)
            {
                ProgressEvent(this, EventType, NowCount, MaxNum, EventInfo);
            }
        }

 //----------------------------------------------------
 // バックグラウンドスレッドイベント設定（プログレス情報）
 //----------------------------------------------------
        public void SetProgressEvent(MSSSBackGroundProgressEvent ProgressHandler)
        {
            // Plain assignment: a second call replaces the first handler rather than adding to it.
            ProgressEvent = ProgressHandler;
        }
#endregion

#region キュークラスイベント定義
 //----------------------------------------------------
 // バックグラウンドスレッドイベント定義（エラー情報）
 //----------------------------------------------------
        void QueueBackGroundError(Object Sender, String Error, MSSSBaseMessageQueueDataClass.MessageType EventType, String ErrorInfo)
        {
            // Sender is cast to the queue client that raised the error; only QueueDavClient
            // registers this handler, in GetTotalExpSize and ClearExpandInfo.
            MSSSWebDavQueueClientClass cl = (MSSSWebDavQueueClientClass)Sender;
            // LogClearMessage events are not errors and leave both the thread and the flag alone.
            if (EventType == MSSSBaseMessageQueueDataClass.MessageType.LogClearMessage)
            {
                return;
            }

            // Any other event aborts that client's queue thread and sets BackgroundErrorFlag,
            // which the caller reads after QueueThreadEnd.
            cl.AbortQueueThread();
            BackgroundErrorFlag = true;
        }

# region キュー進捗イベント定義
 //----------------------------------------------------
 // バックグラウンドスレッドイベント定義（プログレス情報）
 //----------------------------------------------------
        void QueueBackGroundProgress(Object Sender, MSSSBaseMessageQueueDataClass.MessageType EventType, int NowCount, int MaxNum, String EventInfo)
        {

        }
#endregion
#endregion

#region キャッシュ管理

#region バックアップ情報
 //----------------------------------------------------
 // バックアップ情報を取得する（キャッシュデータ作成＆更新）
 //----------------------------------------------------
        public MLWBackupInfoList GetBackupInfo(ref String szErrorStr)
        {
            // Brings REPORT_CACHE.dat into line with the server and returns the history newest
            // first. The server gives two bounds: the entry for szEndVerName (ReportList[0], the
            // lower bound) and the newest entry of the whole history (WebDAVReportList[0], the
            // upper bound). The cache holds one record per activity in that range, oldest first,
            // with consecutive decimal version numbers. A cache that matches at the lower bound is
            // extended with only the versions after its newest record and then filtered. Otherwise
            // it is deleted and rebuilt from the lower to the upper version.
            MLWStringRecordClass NewReportCache = null;
            MLWBackupInfoList RstList = null;
            MSSSWebDavFileListSet ReportList = null;
            MSSSWebDavFileListSet WebDAVReportList = null;
            MSSSWebDavFileListSet ReportSet = null;
            MSSSWebDavFileListSet.WebDAVReportListRow[] Rows = null;
            MSSSWebDavFileListSet.CacheReportListRow Record = null;
            MLWBackupInfoList.ReportListRow Row = null;
            ArrayList AddRecordList = null;

            // Carries the start date of the current run of rows while StartDateTime is propagated
            // at the end; MinValue means no run is open.
            DateTime PrevDateTime = DateTime.MinValue;

            String szActivityName = "";
            String szStrVerName = "";
            String szCurActivity = "";
            String szComment = "";
            String szEndVerName = "";
            String szDateTimeString = "";
            String szNewVersionseqNo = "";
            int iActivityNum = 0;
            int iSplitNum = 0;
            int iNowCount = 0;
            int iNowProg = 0;
            // StrNum and EndNum are the first and last version numbers of the range being fetched;
            // iCurNo is the first version of the next batch of ten.
            int StrNum = -1;
            int EndNum = -1;
            int iCurNo = -1;
            int Index = -1;
            long lNewReportCount = 0;
            long ReportCacheIndex = 0;
            long RecNo = 0;
            // SameThreadCheckFlag means the cache is deleted and rebuilt from the server.
            // CheckCacheFlag means the existing records are filtered and renumbered in place.
            bool SameThreadCheckFlag = false;
            bool CheckCacheFlag = false;

            try
            {
                //履歴情報のキャッシュを扱うクラスを作る
                NewReportCache = new MLWStringRecordClass(CacheTargetFolder, ReportCacheName, ReportCacheRecSize, CacheSeparate);
                // Created up front so the no-history case below can return an empty list rather
                // than null.
                RstList = new MLWBackupInfoList();

                //キャッシュのレコード総数を取得する
                lNewReportCount = NewReportCache.GetRecordCount();

                //いかなる場合でも最新のバックアップ情報のバージョンを取得する
                if (!QueueClient.GetActivityInfo(
                    out szStrVerName, 
                    out szCurActivity, 
                    out szComment, 
                    out szEndVerName,
                    out szDateTimeString,
                    out iActivityNum))
                {
                    // Without the activity info there are no bounds, so nothing is read from the
                    // cache.
                    RstList = null;
                    szErrorStr = QueueClient.GetLastErrorMessage();
                    return RstList;
                }

                // An empty end version is treated as version 1, so the lower bound falls back to
                // the first version.
                if (szEndVerName.Length == 0)
                {
                    szEndVerName = "1";
                }

                //最新のバックアップ履歴情報を取得する
                ReportList = QueueClient.ReportList(
                    szEndVerName, szEndVerName, false);
                // This request asks for the single version szEndVerName; its first row is the
                // lower bound used throughout.
                if (ReportList == null)
                {
                    RstList = null;
                    szErrorStr = QueueClient.GetLastErrorMessage();
                    return RstList;
                }

                // With no history at the lower bound the cache is deleted and the empty list
                // returned. Only a failed delete turns the result into null.
                if (ReportList.WebDAVReportList.Count <= 0)
                {
                    //履歴リストがない場合はキャッシュファイルを削除する
                    if (!NewReportCache.DeleteFile())
                    {
                        RstList = null;
                        szErrorStr = NewReportCache.GetLastErrorMessage();
                    }
                    return RstList;
                }

                //全体のバックアップ履歴情報を取得する
                WebDAVReportList = QueueClient.ReportList(
                    "", "", true);
                // Whole-history request; its first row is read as the newest activity and version,
                // the upper bound.
                if (WebDAVReportList == null)
                {
                    RstList = null;
                    szErrorStr = QueueClient.GetLastErrorMessage();
                    return RstList;
                }

                //キャッシュファイルに1件以上のレコードがある場合
                if (lNewReportCount > 0)
                {
                    //最新のバックアップ履歴に対応するキャッシュレコードを検索する
                    Record = FileListInfo.CacheReportList.NewCacheReportListRow();
                    // The code reads Record's other fields after a hit, so the search fills them
                    // from the matching cache record.
                    Record.ActivityName = ReportList.WebDAVReportList[0].ActivityName;

                    // A negative result, whether not found or an error, goes to the rebuild branch
                    // below.
                    ReportCacheIndex = NewReportCache.SearchRecord(Record, 4);
                    if (ReportCacheIndex >= 0)
                    {
                        // Set whenever the lower bound is cached. If its cached version differs
                        // from the server's, nothing is fetched and the rewrite pass below
                        // renumbers the records.
                        CheckCacheFlag = true;

                        //キャッシュレコードと最新のバックアップ履歴データのバージョン番号が一致する場合
                        if (Record.VersionName.CompareTo(
                            ReportList.WebDAVReportList[0].VersionName) == 0)
                        {
                            //----------------------------------
                            // 最新キャッシュ情報更新チェック
                            //----------------------------------

                            //最新のキャッシュレコードを取得しアクティビティ名を比較する
                            Record = FileListInfo.CacheReportList.NewCacheReportListRow();

                            // Records are stored oldest first, so index lNewReportCount - 1 is the
                            // newest cached activity.
                            if (!NewReportCache.ReadRecord(
                                Record, 
                                (lNewReportCount - 1)))
                            {
                                RstList = null;
                                szErrorStr = NewReportCache.GetLastErrorMessage();
                                return RstList;
                            }

                            //キャッシュの最新情報のアクティビティ名が、
                            //全体の最新情報のアクティビティ名と異なる場合は、
                            //不足している情報を取得する
                            if (Record.ActivityName.CompareTo(
                                WebDAVReportList.WebDAVReportList[0].ActivityName) != 0)
                            {
                                // Only versions after the newest cached one are fetched and
                                // appended. Example: newest cached version 57 and server newest 63
                                // give iCurNo 58 and one batch covering 58 to 63.
                                try
                                {
                                    StrNum = Convert.ToInt32(Record.VersionName, 10);
                                    EndNum = Convert.ToInt32(WebDAVReportList.WebDAVReportList[0].VersionName, 10);
                                }
                                catch (System.Exception e)
                                {
                                    RstList = null;
                                    szErrorStr = e.Message;
                                    return RstList;
                                }

                                // Starts one past the cached newest, so the cached record is not
                                // written twice.
                                iCurNo = StrNum + 1;
                                iSplitNum = EndNum;

                                //10件ずつWebDAVでバージョン情報を取得する
                                while (iCurNo <= EndNum)
                                {
                                    // Progress uses the absolute version number. At iCurNo 58 with
                                    // EndNum 63, 58 / 0.63 gives 92, while the text shows 1/6
                                    // (58-57 of 63-57).
                                    iNowCount = iCurNo;

                                    //進捗情報
                                    iNowProg = (int)((iNowCount == 0) ? 0 :
                                        (iNowCount / ((double)iSplitNum / 100)));

                                    BackGroundProgress(
                                        this,
                                        MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                                        iNowProg,
                                        100,
                                        String.Format("{0}/{1} 履歴情報を取得中・・・",
                                        (iNowCount - StrNum),
                                        (iSplitNum - StrNum)));

                                    // Batches span ten versions with inclusive ends, and the last
                                    // one is cut at EndNum. Example: 58 with EndNum 63 gives the
                                    // single batch 58-63; 1 with EndNum 25 gives 1-10, 11-20,
                                    // 21-25.
                                    Index = iCurNo + 9;
                                    if (Index > EndNum)
                                    {
                                        Index = EndNum;
                                    }

                                    // Versions are sent as decimal strings; both ends are
                                    // inclusive, which the next start of Index + 1 relies on.
                                    ReportSet = QueueClient.ReportList(
                                        iCurNo.ToString(), Index.ToString(), false);

                                    if (ReportSet == null)
                                    {
                                        RstList = null;
                                        szErrorStr = QueueClient.GetLastErrorMessage();
                                        return RstList;
                                    }

                                    if (ReportSet.WebDAVReportList.Count > 0)
                                    {
                                        //バックアップ登録日時順にバックアップ履歴情報を取得する
                                        Rows = (MSSSWebDavFileListSet.WebDAVReportListRow[])ReportSet.WebDAVReportList.Select("", "ActivityName DESC");

                                        for (RecNo = Rows.Length - 1; RecNo >= 0; RecNo--)
                                        {
                                            Record = FileListInfo.CacheReportList.NewCacheReportListRow();
                                            Record.VersionName = Rows[RecNo].VersionName;
                                            Record.CreateDateTime = Rows[RecNo].CreateDateTime;
                                            // Line breaks in a comment would split the record, so
                                            // they become spaces.
                                            Record.Comment = Rows[RecNo].Comment.Replace(CacheSeparate, (char)0x20);
                                            Record.Complete = Rows[RecNo].Complete;
                                            Record.ActivityName = Rows[RecNo].ActivityName;
                                            // Sizes start at -1 (not yet computed) and both cache
                                            // flags at false. GetFileList and GetChangePathList
                                            // therefore build this activity's lists fresh.
                                            Record.OptimizeSize = -1;
                                            Record.CacheFlag = false;
                                            Record.ChangeCacheFlag = false;
                                            Record.StartDateTime = Rows[RecNo].StartDateTime;
                                            Record.EndDateTime = Rows[RecNo].EndDateTime;
                                            Record.RestoreSize = -1;
                                            Record.DCUsedSize = -1;
                                            // Index -1 appends at the end of the file.
                                            NewReportCache.WriteRecord(Record, -1);

                                            Record = null;
                                        }
                                    }

                                    // Each batch's set is cleared and dropped before the next
                                    // request, so only one batch is held at a time.
                                    iCurNo = Index + 1;
                                    if (ReportSet != null)
                                    {
                                        ReportSet.Clear();
                                    }

                                    ReportSet = null;
                                }

                                // Closes the progress at 100% with the full count, whatever the
                                // last computed percentage was.
                                BackGroundProgress(
                                    this,
                                    MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                                    100,
                                    100,
                                    String.Format("{0}/{1} 履歴情報を取得中・・・",
                                    (iSplitNum - StrNum), 
                                    (iSplitNum - StrNum)));
                            }
                            //キャッシュの最新情報のアクティビティ名が、
                            //全体の最新情報のアクティビティ名と等しく、
                            //先頭レコードの場合はチェック不要
                            else if (ReportCacheIndex == 0)
                            {
                                // The newest activities match and the lower bound is already the
                                // first record. The file then holds exactly the needed range with
                                // correct numbers, so the rewrite pass is skipped.
                                CheckCacheFlag = false;
                            }
                        }

                        //----------------------------------
                        // キャッシュレコード取得＆再作成処理
                        //----------------------------------
                        if (CheckCacheFlag)
                        {
                            //キャッシュレコード数取得
                            lNewReportCount = NewReportCache.GetRecordCount();

                            //有効範囲のレコードを集める
                            AddRecordList = new ArrayList();
                            // The count is read again just above because the append loop may have
                            // grown the file. Every record is then visited oldest first.
                            for (RecNo = 0; RecNo < lNewReportCount; RecNo++)
                            {
                                //キャッシュファイルのデータを取得する
                                Record = FileListInfo.CacheReportList.NewCacheReportListRow();
                                if (!NewReportCache.ReadRecord(Record, RecNo))
                                {
                                    RstList = null;
                                    szErrorStr = NewReportCache.GetLastErrorMessage();
                                    return RstList;
                                }

                                //最新情報から全体の最新情報までのアクティビティを残す
                                if ((Record.ActivityName.CompareTo(
                                    ReportList.WebDAVReportList[0].ActivityName) >= 0) &&
                                    (Record.ActivityName.CompareTo(
                                    WebDAVReportList.WebDAVReportList[0].ActivityName) <= 0))
                                {
                                    // Records between the two bounds, inclusive, are kept and
                                    // renumbered. The lower bound takes the server's version and
                                    // each later kept record takes one more. Example: lower bound
                                    // at 40 and three kept records give 40, 41, 42.
                                    if (Record.ActivityName.CompareTo(
                                        ReportList.WebDAVReportList[0].ActivityName) == 0)
                                    {
                                        szNewVersionseqNo = ReportList.WebDAVReportList[0].VersionName;
                                    }
                                    else if (szNewVersionseqNo.Length > 0)
                                    {
                                        try
                                        {
                                            // A version string that is not a decimal number ends
                                            // the pass and forces a full rebuild.
                                            szNewVersionseqNo = Convert.ToString(Convert.ToInt64(szNewVersionseqNo, 10) + 1);
                                        }
                                        catch
                                        {
                                            SameThreadCheckFlag = true;
                                            break;
                                        }
                                    }

                                    //最終のバージョン番号が一致しない場合は作り直す
                                    if ((Record.ActivityName.CompareTo(
                                        WebDAVReportList.WebDAVReportList[0].ActivityName) == 0) &&
                                        (szNewVersionseqNo.CompareTo(
                                        WebDAVReportList.WebDAVReportList[0].VersionName) != 0))
                                    {
                                        // At the newest activity the running number must equal the
                                        // server's newest version. A gap, such as a missing record
                                        // making it 41 instead of 42, forces a full rebuild.
                                        SameThreadCheckFlag = true;
                                        break;
                                    }

                                    //バージョン番号が変わった場合はサイズ情報をクリアする
                                    if (Record.VersionName.CompareTo(szNewVersionseqNo) != 0)
                                    {
                                        // A record whose number changes loses its three sizes,
                                        // which were stored for the old number; its cache flags
                                        // are kept.
                                        Record.VersionName = szNewVersionseqNo;
                                        Record.OptimizeSize = -1;
                                        Record.RestoreSize = -1;
                                        Record.DCUsedSize = -1;
                                    }
                                    AddRecordList.Add(Record);
                                }
                            }

                            //古いキャッシュファイルを削除して、集めたレコードを書き直す
                            if (!SameThreadCheckFlag)
                            {
                                // The file is deleted and the kept records are written back at
                                // positions 0 to n-1. This drops every record older than the lower
                                // bound.
                                if (!NewReportCache.DeleteFile())
                                {
                                    RstList = null;
                                    szErrorStr = NewReportCache.GetLastErrorMessage();
                                    return RstList;
                                }
                                for (RecNo = 0; RecNo < AddRecordList.Count; RecNo++)
                                {
                                    Record = (MSSSWebDavFileListSet.CacheReportListRow)AddRecordList[(int)RecNo];

                                    NewReportCache.WriteRecord(Record, RecNo);
                                    Record = null;
                                }
                            }
                        }
                    }
                    //キャッシュがない場合は削除してコレクション情報からバックアップ情報を取得する
                    else
                    {
                        // The lower bound is not in the cache (or the search failed), so the cache
                        // cannot be extended.
                        SameThreadCheckFlag = true;
                    }
                }
                else
                {
                    // Empty cache: everything is fetched.
                    SameThreadCheckFlag = true;
                }

                //キャッシュを作り直す場合
                if (SameThreadCheckFlag)
                {
                    // Full rebuild: the file is deleted and every version from the lower to the
                    // upper bound is fetched. The batches of ten and the order match the append
                    // loop above.
                    if (!NewReportCache.DeleteFile())
                    {
                        RstList = null;
                        szErrorStr = NewReportCache.GetLastErrorMessage();
                        return RstList;
                    }

                    //バックアップ履歴情報を取得する
                    try
                    {
                        StrNum = Convert.ToInt32(ReportList.WebDAVReportList[0].VersionName, 10);
                        EndNum = Convert.ToInt32(WebDAVReportList.WebDAVReportList[0].VersionName, 10);
                    }
                    catch (System.Exception e)
                    {
                        RstList = null;
                        szErrorStr = e.Message;
                        return RstList;
                    }

                    // Unlike the append loop, the range starts at the lower bound itself, not one
                    // past it.
                    iCurNo = StrNum;
                    iSplitNum = EndNum;

                    //10件ずつWebDAVでバージョン情報を取得する
                    while (iCurNo <= EndNum)
                    {
                        iNowCount = iCurNo;

                        //進捗情報
                        iNowProg = (int)((iNowCount == 0) ? 0 :
                            (iNowCount / ((double)iSplitNum / 100)));

                        BackGroundProgress(
                            this,
                            MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                            iNowProg,
                            100,
                            String.Format("{0}/{1} 履歴情報を取得中・・・",
                            (iNowCount - StrNum),
                            (iSplitNum - StrNum)));

                        Index = iCurNo + 9;
                        if (Index > EndNum)
                        {
                            Index = EndNum;
                        }

                        ReportSet = QueueClient.ReportList(iCurNo.ToString(), Index.ToString(), false);
                        
                        if (ReportSet == null)
                        {
                            RstList = null;
                            szErrorStr = QueueClient.GetLastErrorMessage();
                            return RstList;
                        }

                        //バックアップ登録日時順にバックアップ履歴情報を取得する
                        Rows =  (MSSSWebDavFileListSet.WebDAVReportListRow[])ReportSet.WebDAVReportList.Select("", "ActivityName DESC");

                        // An empty batch yields an empty array, so nothing is written for it.
                        for (RecNo = Rows.Length - 1; RecNo >= 0; RecNo--)
                        {
                            Record = FileListInfo.CacheReportList.NewCacheReportListRow();
                            Record.VersionName = Rows[RecNo].VersionName;
                            Record.CreateDateTime = Rows[RecNo].CreateDateTime;
                            Record.Comment = Rows[RecNo].Comment.Replace(CacheSeparate, (char)0x20);
                            Record.Complete = Rows[RecNo].Complete;
                            Record.ActivityName = Rows[RecNo].ActivityName;
                            Record.OptimizeSize = -1;
                            Record.CacheFlag = false;
                            Record.ChangeCacheFlag = false;
                            Record.StartDateTime = Rows[RecNo].StartDateTime;
                            Record.EndDateTime = Rows[RecNo].EndDateTime;
                            Record.RestoreSize = -1;
                            Record.DCUsedSize = -1;
                            NewReportCache.WriteRecord(Record, -1);

                            Record = null;
                        }
                        iCurNo = Index + 1;
                        if (ReportSet != null)
                        {
                            ReportSet.Clear();
                        }

                        ReportSet = null;
                    }
                    BackGroundProgress(
                        this,
                        MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                        100,
                        100,
                        String.Format("{0}/{1} 履歴情報を取得中・・・",
                        (iSplitNum - StrNum),
                        (iSplitNum - StrNum)));
                }

                // Read again because the file may have been rewritten above.
                lNewReportCount = NewReportCache.GetRecordCount();

                // Walks the file backwards, so RstList comes out newest first and index 0 is the
                // newest activity.
                for (RecNo = lNewReportCount - 1; RecNo >= 0; RecNo--)
                {
                    //キャッシュファイルのデータを取得する
                    Record = FileListInfo.CacheReportList.NewCacheReportListRow();
                    if (!NewReportCache.ReadRecord(Record, RecNo))
                    {
                        RstList = null;
                        szErrorStr = NewReportCache.GetLastErrorMessage();
                        return RstList;
                    }

                    //バックアップ情報を取得したらリストに入れる
                    Row = RstList.ReportList.NewReportListRow();
                    Row.ActivityName = Record.ActivityName;
                    Row.Comment = Record.Comment.Replace(CacheSeparate, (char)0x20);
                    Row.Complete = Record.Complete;
                    Row.CreateDateTime = Record.CreateDateTime;
                    Row.OptimizeSize = Record.OptimizeSize;
                    Row.VersionName = Record.VersionName;

                    // If reading a size or date field throws, for example because the record holds
                    // no value for it, the field falls back to -1 or DateTime.MinValue.
                    try
                    {
                        Row.RestoreSize = Record.RestoreSize;
                    }
                    catch
                    {
                        Row.RestoreSize = -1;
                    }

                    try
                    {
                        Row.DCUsedSize = Record.DCUsedSize;
                    }
                    catch
                    {
                        Row.DCUsedSize = -1;
                    }

                    try
                    {
                        Row.StartDateTime = Record.StartDateTime;
                    }
                    catch
                    {
                        Row.StartDateTime = DateTime.MinValue;
                    }

                    try
                    {
                        Row.EndDateTime = Record.EndDateTime;
                    }
                    catch
                    {
                        Row.EndDateTime = DateTime.MinValue;
                    }

                    RstList.ReportList.AddReportListRow(Row);
                    Record = null;
                    Row = null;
                }

                //最も古いアクティビティ名を取得し、それより古いキャッシュファイルを削除する
                Row = RstList.ReportList[RstList.ReportList.Count - 1];
                szActivityName = Row.ActivityName;
                Row = null;

                if (!DeleteCacheFile(szActivityName, ref szErrorStr))
                {
                    return null;
                }

                //開始日付が代わる前までのデータに同一の日付を付ける
                //履歴情報ファイルは、新しい順で格納されているので、格納順を逆に
                //してチェックする
                PrevDateTime = DateTime.MinValue;
                // Walks oldest to newest and gives every row the StartDateTime of the first row of
                // its run; a Complete row ends the run. Example, oldest first: R1 (t1), R2 (t2),
                // R3 (t3, complete), R4 (t4) become t1, t1, t1, t4.
                for (Index = RstList.ReportList.Count - 1;
                    Index >= 0; Index--)
                {
                    // A row whose own start is MinValue opens no run, so the next row keeps its
                    // own date.
                    if (PrevDateTime == DateTime.MinValue)
                    {
                        PrevDateTime = RstList.ReportList[Index].StartDateTime;
                    }
                    else
                    {
                        RstList.ReportList[Index].StartDateTime = PrevDateTime;
                    }
                    
                    //日付の切れ目が取得出来たらクリアする
                    if (RstList.ReportList[Index].Complete)
                    {
                        // The Complete row already carries the run's date; clearing here makes the
                        // next row start a new run.
                        PrevDateTime = DateTime.MinValue;
                    }
                }

                // Success is reported with an empty message, not left at the caller's previous
                // text.
                szErrorStr = "";
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                return null;
            }
            finally
            {
                //変数情報をクリアする
                if (WebDAVReportList != null)
                {
                    WebDAVReportList.Clear();
                }
                if (ReportList != null)
                {
                    ReportList.Clear();
                }
                if (ReportSet != null)
                {
                    ReportSet.Clear();
                }
                // The shared dataset is rebuilt even on success, so no rows or state carry over to
                // the next call.
                if (FileListInfo != null)
                {
                    FileListInfo.Clear();
                    FileListInfo = new MSSSWebDavFileListSet();
                }

                Row = null;
                Record = null;
                WebDAVReportList = null;
                ReportList = null;
                AddRecordList = null;
                Rows = null;
                ReportSet = null;
                NewReportCache = null;
            }

            return RstList;
        }

 //----------------------------------------------------
 // バックアップ情報キャッシュを書き込む
 //----------------------------------------------------
        public bool WriteCacheBackupInfo(MLWBackupInfoList.ReportListRow ReportRow, ref String szErrorStr)
        {
            // Inserts or updates the history record for ReportRow.ActivityName with the row's
            // version, dates, comment, completion state and sizes.
            MLWStringRecordClass CacheFileInfo = null;
            MSSSWebDavFileListSet.CacheReportListRow Record = null;
            long Number = 0;
            bool ret = false;

            try
            {
                //キャッシュフォルダにあるキャッシュファイルをチェックする
                CacheFileInfo = new MLWStringRecordClass(CacheTargetFolder, ReportCacheName, ReportCacheRecSize, CacheSeparate);

                //キャッシュレコードを取得する
                Record = FileListInfo.CacheReportList.NewCacheReportListRow();
                Record.ActivityName = ReportRow.ActivityName;

                // -1 is a file error; -2 means no record for this activity. On a hit the search
                // fills Record, so its CacheFlag and ChangeCacheFlag are written back unchanged.
                Number = CacheFileInfo.SearchRecord(Record, 4);
                if (Number == -1)
                {
                    szErrorStr = CacheFileInfo.GetLastErrorMessage();
                    return ret;
                }
                else if (Number == -2)
                {
                    // Not found becomes -1, which makes WriteRecord append the record at the end
                    // of the file.
                    Number = -1;
                }
                Record.VersionName = ReportRow.VersionName;
                Record.CreateDateTime = ReportRow.CreateDateTime;
                Record.Comment = ReportRow.Comment.Replace(CacheSeparate, (char)0x20);
                Record.Complete = ReportRow.Complete;
                Record.ActivityName = ReportRow.ActivityName;
                Record.OptimizeSize = ReportRow.OptimizeSize;
                Record.StartDateTime = ReportRow.StartDateTime;
                Record.EndDateTime = ReportRow.EndDateTime;
                Record.RestoreSize = ReportRow.RestoreSize;
                Record.DCUsedSize = ReportRow.DCUsedSize;

                // Overwrites the record at the found index, or appends when Number is -1.
                CacheFileInfo.WriteRecord(Record, Number);

                ret = true;
                Record = null;
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                return false;
            }
            finally
            {
                if (FileListInfo != null)
                {
                    FileListInfo.Clear();
                    FileListInfo = new MSSSWebDavFileListSet();
                }

                Record = null;
                CacheFileInfo = null;
            }

            return ret;
        }
#endregion

#region バックアップ情報チェック
 //----------------------------------------------------
 // バックアップ情報キャッシュをチェックする
 //----------------------------------------------------
        public bool CheckCacheBackupInfo(MLWBackupInfoList.ReportListRow ReportRow, out bool CacheFlag, out bool ChangeCacheFlag, ref String szErrorStr)
        {
            // Reads the two per-activity cache flags from the history record. CacheFlag marks a
            // complete FILE_ cache and ChangeCacheFlag a complete CHANGE_ cache.
            MLWStringRecordClass CacheFileInfo = null;
            MSSSWebDavFileListSet.CacheReportListRow Record = null;
            long Number = 0;
            bool ret = false;

            CacheFlag = false;
            ChangeCacheFlag = false;

            try
            {
                //キャッシュフォルダにあるキャッシュファイルをチェックする
                CacheFileInfo = new MLWStringRecordClass(CacheTargetFolder, ReportCacheName, ReportCacheRecSize, CacheSeparate);

                //キャッシュレコードを取得する
                Record = FileListInfo.CacheReportList.NewCacheReportListRow();
                Record.ActivityName = ReportRow.ActivityName;

                Number = CacheFileInfo.SearchRecord(Record, 4);
                if (Number == -1)
                {
                    szErrorStr = CacheFileInfo.GetLastErrorMessage();
                    return ret;
                }
                else if (Number == -2)
                {
                    // Unlike WriteCacheBackupInfo, a missing record is a failure here with its own
                    // message.
                    szErrorStr = "指定された履歴情報は存在しません。";
                    return ret;
                }

                CacheFlag = Record.CacheFlag;
                ChangeCacheFlag = Record.ChangeCacheFlag;

                ret = true;
                Record = null;
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                return false;
            }
            finally
            {
                if (FileListInfo != null)
                {
                    FileListInfo.Clear();
                    FileListInfo = new MSSSWebDavFileListSet();
                }

                Record = null;
                CacheFileInfo = null;
            }

            return ret;
        }
#endregion

#region バックアップ情報リスト
 //----------------------------------------------------
 // アクティビティ情報リストを取得する（キャッシュデータ作成＆更新）
 //----------------------------------------------------
        public MLWBackupInfoList GetFileList(string szVersionName, string szActivityName, ref String szErrorStr)
        {
            // Defaults to the basic list, without per-file details.
            return GetFileList(szVersionName, szActivityName, false, ref szErrorStr);
        }

        public MLWBackupInfoList GetFileList(string szVersionName, string szActivityName, bool bDetailInfo, ref String szErrorStr)
        {
            // Returns the file list of one version and keeps it in FILE_<activity>.dat. The
            // history record for the activity must already exist; its CacheFlag decides whether
            // the file cache is reused. A missing cache is fetched from the server, written in
            // URL-encoded name order and flagged. The output is always built from the cache file.
            // If every file carries a DavFilePath, their original sizes are summed and stored as
            // the activity's RestoreSize.
            MLWStringRecordClass CacheInfo = null;
            MLWStringRecordClass NewCacheInfo = null;
            MSSSWebDavFileListSet SetList = null;
            SortedList<string, MSSSWebDavFileListSet.WebDavFileListRow>
                DictDic = new SortedList<string, MSSSWebDavFileListSet.WebDavFileListRow>();
            MLWBackupInfoList RstList = null;

            MSSSWebDavFileListSet.CacheReportListRow CacheReport = null;
            MSSSWebDavFileListSet.CacheFileListRow CacheFileInfo = null;
            MLWBackupInfoList.FileListRow NewFileInfo = null;

            string szCacheFileName = @"";

            long lRestoreSize = 0;
            long lCacheFileRow = 0;
            long lNewCacheFileRow = 0;
            long RecNo = 0;
            System.DateTime dtNull = new System.DateTime();


            try
            {
                //キャッシュフォルダにあるキャッシュファイルをチェックする
                CacheInfo = new MLWStringRecordClass(CacheTargetFolder, ReportCacheName, ReportCacheRecSize, CacheSeparate);
                // Each activity has its own file; the version name is used only for the server
                // request.
                szCacheFileName = String.Format(FileCacheName, szActivityName);

                //返却情報作成
                RstList = new MLWBackupInfoList();

                //対象情報取得
                CacheReport = FileListInfo.CacheReportList.NewCacheReportListRow();
                CacheReport.ActivityName = szActivityName;
                
                //履歴情報を検索
                lCacheFileRow = CacheInfo.SearchRecord(CacheReport, 4);
                // An error (-1) and a missing record (-2) give the same message, since the cache
                // flags live in that record.
                if (lCacheFileRow < 0)
                {
                    RstList = null;
                    szErrorStr = "履歴情報のキャッシュファイルが作成されていません。";
                    return null;
                }

                //存在チェック
                NewCacheInfo = new MLWStringRecordClass(CacheTargetFolder, szCacheFileName, FileCacheRecSize, CacheSeparate);
                // With bDetailInfo an existing file cache is deleted so the list is fetched again
                // with details. Otherwise a cache whose history record has CacheFlag false is
                // deleted, as it is not marked complete, while a flagged cache is reused as it is.
                lNewCacheFileRow = NewCacheInfo.GetRecordCount();

                //ファイル情報更新チェック
                if (bDetailInfo)
                {
                    if (lNewCacheFileRow > 0)
                    {
                        //詳細情報を取得する場合はキャッシュを削除
                        if (!NewCacheInfo.DeleteFile())
                        {
                            RstList = null;
                            szErrorStr = NewCacheInfo.GetLastErrorMessage();
                            return RstList;
                        }
                    }
                }
                else
                {
                    //キャッシュ未作成チェック
                    if ((!CacheReport.CacheFlag) && (!NewCacheInfo.DeleteFile()))
                    {
                        //作成されていなければキャッシュを削除
                        RstList = null;
                        // Reached only when CacheFlag was false and the delete failed; the &&
                        // means a flagged cache is never deleted here.
                        szErrorStr = NewCacheInfo.GetLastErrorMessage();
                        return RstList;
                    }
                }
                

                //存在チェック
                lNewCacheFileRow = NewCacheInfo.GetRecordCount();

                //キャッシュファイルがない場合は取得＆作成
                if (lNewCacheFileRow == 0)
                {
                    // Fetches the whole tree from "/" at this version and passes the progress
                    // handler straight to the client.
                    SetList = QueueClient.FileList("/", szVersionName, true, bDetailInfo, ProgressEvent);
                    if (SetList == null)
                    {
                        RstList = null;
                        szErrorStr = QueueClient.GetLastErrorMessage();
                        return null;
                    }

                    // The SortedList is keyed by URL-encoded name, so records are written in that
                    // key order. A repeated name makes Add throw, which ends the call with null
                    // through the outer catch.
                    foreach (MSSSWebDavFileListSet.WebDavFileListRow TpRow
                        in SetList.WebDavFileList)
                    {
                        //名前でソートの準備
                        DictDic.Add(HttpUtility.UrlEncode(TpRow.FileName), TpRow);
                    }

                    //フォルダ／ファイル毎の情報をキャッシュに書き込む
                    foreach (MSSSWebDavFileListSet.WebDavFileListRow Row
                        in DictDic.Values)
                    {
                        //情報をキャッシュに保存
                        CacheFileInfo = FileListInfo.CacheFileList.NewCacheFileListRow();

                        // Detailed mode stores every field from the server row.
                        if (bDetailInfo)
                        {
                            CacheFileInfo.FileName = Row.FileName;
                            CacheFileInfo.Collection = Row.Collection;
                            CacheFileInfo.DavFilePath = Row.DavFilePath;
                            CacheFileInfo.OriginalFileStamp = Row.OriginalStamp;
                            CacheFileInfo.OriginalFileSize = Row.OriginalSize;
                            CacheFileInfo.OriginalFileHash = Row.OriginalHash;
                            CacheFileInfo.ActivityName = Row.ActivityName;
                            CacheFileInfo.ArchiveSize = Row.ArchiveSize;
                            CacheFileInfo.UpdateType = Row.UpdateType;
                            CacheFileInfo.FileAttributes = Row.Attributes;
                            CacheFileInfo.ArchiveMode = Row.ArchiveMode;
                        }
                        else
                        {
                            // Basic records keep only name, collection flag and activity. The
                            // empty DavFilePath marks them as lacking details, which GetFileInfo
                            // and the restore-size sum below check.
                            CacheFileInfo.FileName = Row.FileName;
                            CacheFileInfo.Collection = Row.Collection;
                            CacheFileInfo.DavFilePath = "";
                            CacheFileInfo.OriginalFileStamp = dtNull;
                            CacheFileInfo.OriginalFileSize = 0;
                            CacheFileInfo.OriginalFileHash = "";
                            CacheFileInfo.ActivityName = Row.ActivityName;
                            CacheFileInfo.ArchiveSize = 0;
                            CacheFileInfo.UpdateType = 0;
                            CacheFileInfo.FileAttributes = 0;
                            CacheFileInfo.ArchiveMode = "";
                        }

                        NewCacheInfo.WriteRecord(CacheFileInfo, -1);
                        CacheFileInfo = null;
                    }
                    
                    //キャッシュ生成フラグを書き込む
                    CacheReport.CacheFlag = true;
                    // Marks the history record so later calls reuse this file; it is written back
                    // at the index the search returned.
                    CacheInfo.WriteRecord(CacheReport, lCacheFileRow);
                }

                //出力データ作成＆リスト化
                lNewCacheFileRow = NewCacheInfo.GetRecordCount();
                try
                {
                    // A RestoreSize already stored (0 or more) sets lRestoreSize to -1 so it is
                    // not computed again. If reading it throws, lRestoreSize stays 0 and the sum
                    // is computed.
                    if (CacheReport.RestoreSize >= 0)
                    {
                        lRestoreSize = -1;
                    }
                }
                catch
                {
                }

                // Copies every cached record into the output, in file order.
                for (RecNo = 0; RecNo < lNewCacheFileRow; RecNo++)
                {
                    CacheFileInfo = FileListInfo.CacheFileList.NewCacheFileListRow();
                    if (!NewCacheInfo.ReadRecord(CacheFileInfo, RecNo))
                    {
                        RstList = null;
                        szErrorStr = NewCacheInfo.GetLastErrorMessage();
                        return RstList;
                    }

                    //格納用データ作成
                    NewFileInfo = RstList.FileList.NewFileListRow();
                    NewFileInfo.ActivityName = CacheFileInfo.ActivityName;
                    NewFileInfo.ArchiveSize = CacheFileInfo.ArchiveSize;
                    NewFileInfo.Collection = CacheFileInfo.Collection;
                    NewFileInfo.DavFilePath = CacheFileInfo.DavFilePath;
                    NewFileInfo.FileAttributes = CacheFileInfo.FileAttributes;
                    NewFileInfo.FileName = CacheFileInfo.FileName;
                    NewFileInfo.OriginalFileHash = CacheFileInfo.OriginalFileHash;
                    NewFileInfo.OriginalFileSize = CacheFileInfo.OriginalFileSize;
                    NewFileInfo.OriginalFileStamp = CacheFileInfo.OriginalFileStamp;
                    NewFileInfo.UpdateType = CacheFileInfo.UpdateType;
                    NewFileInfo.ArchiveMode = CacheFileInfo.ArchiveMode;

                    //格納
                    RstList.FileList.AddFileListRow(NewFileInfo);

                    //取得可能な場合は展開量を加算
                    if ((lRestoreSize >= 0) && (!NewFileInfo.Collection))
                    {
                        // Only non-folder entries count. One file without a DavFilePath sets the
                        // sum to -1 for good. Example: files of 100 and 250 with paths give 350;
                        // if one of them lacked a path the result would be -1.
                        if (NewFileInfo.DavFilePath.Length == 0)
                        {
                            lRestoreSize = -1;
                        }
                        else
                        {
                            lRestoreSize += NewFileInfo.OriginalFileSize;
                        }
                    }

                    //破棄
                    CacheFileInfo = null;
                    NewFileInfo = null;
                }

                // A complete sum is stored in the history record, which then keeps CacheFlag true
                // as set above.
                if (lRestoreSize >= 0)
                {
                    CacheReport.RestoreSize = lRestoreSize;
                    CacheInfo.WriteRecord(CacheReport, lCacheFileRow);
                }

                szErrorStr = "";
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                return null;
            }
            finally
            {
                //変数情報をクリアする
                if (SetList != null)
                {
                    SetList.Clear();
                }
                if (FileListInfo != null)
                {
                    FileListInfo.Clear();
                    FileListInfo = new MSSSWebDavFileListSet();
                }

                NewFileInfo = null;
                CacheFileInfo = null;
                DictDic = null;
                SetList = null;
                NewCacheInfo = null;
                CacheInfo = null;
            }

            return RstList;
        }
#endregion

#region バックアップ情報リスト書き込み
 //----------------------------------------------------
 // アクティビティファイルリスト情報を書き込む
 //----------------------------------------------------
        public bool WriteFileList(
            MLWBackupInfoList WriteFileList,
            string szVersionName, 
            string szActivityName,
            ref String szErrorStr)
        {
            // Replaces an activity's FILE_ cache with the rows of WriteFileList and marks the
            // history record complete. CreateNewImageCacheMain uses this to store a list it
            // rebuilt from changes. The history record must already exist.
            MLWStringRecordClass CacheInfo = null;
            MLWStringRecordClass NewCacheInfo = null;
            SortedList<string, MLWBackupInfoList.FileListRow>
                DictDic = new SortedList<string, MLWBackupInfoList.FileListRow>();
            MSSSWebDavFileListSet.CacheReportListRow CacheReport = null;
            MSSSWebDavFileListSet.CacheFileListRow CacheFileInfo = null;

            string szCacheFileName = @"";

            long lCacheFileRow = 0;

            bool ret = false;

            try
            {
                //キャッシュフォルダにあるキャッシュファイルをチェックする
                CacheInfo = new MLWStringRecordClass(CacheTargetFolder, ReportCacheName, ReportCacheRecSize, CacheSeparate);
                // Same per-activity file name as GetFileList, so a later GetFileList reads what is
                // written here.
                szCacheFileName = String.Format(FileCacheName, szActivityName);

                //対象情報取得
                CacheReport = FileListInfo.CacheReportList.NewCacheReportListRow();
                CacheReport.ActivityName = szActivityName;
                
                //履歴情報を検索
                lCacheFileRow = CacheInfo.SearchRecord(CacheReport, 4);
                if (lCacheFileRow < 0)
                {
                    szErrorStr = "履歴情報のキャッシュファイルが作成されていません。";
                    return ret;
                }

                //存在チェック
                NewCacheInfo = new MLWStringRecordClass(CacheTargetFolder, szCacheFileName, FileCacheRecSize, CacheSeparate);
                
                //既存のキャッシュを削除する
                if (!NewCacheInfo.DeleteFile())
                {
                    // The old cache is always deleted first, so the file ends up holding exactly
                    // WriteFileList's rows.
                    szErrorStr = NewCacheInfo.GetLastErrorMessage();
                    return ret;
                }
                
                foreach (MLWBackupInfoList.FileListRow TpRow 
                    in WriteFileList.FileList)
                {
                    //名前でソートの準備
                    DictDic.Add(HttpUtility.UrlEncode(TpRow.FileName), TpRow);
                }

                //フォルダ／ファイル毎の情報をキャッシュに書き込む
                foreach (MLWBackupInfoList.FileListRow Row
                    in DictDic.Values)
                {
                    //情報をキャッシュに保存
                    CacheFileInfo = FileListInfo.CacheFileList.NewCacheFileListRow();

                    // All fields are copied, detailed or not, so rows with an empty DavFilePath
                    // stay marked as lacking details.
                    CacheFileInfo.FileName = Row.FileName;
                    CacheFileInfo.Collection = Row.Collection;
                    CacheFileInfo.DavFilePath = Row.DavFilePath;
                    CacheFileInfo.OriginalFileStamp = Row.OriginalFileStamp;
                    CacheFileInfo.OriginalFileSize = Row.OriginalFileSize;
                    CacheFileInfo.OriginalFileHash = Row.OriginalFileHash;
                    CacheFileInfo.ActivityName = Row.ActivityName;
                    CacheFileInfo.ArchiveSize = Row.ArchiveSize;
                    CacheFileInfo.UpdateType = Row.UpdateType;
                    CacheFileInfo.FileAttributes = Row.FileAttributes;
                    CacheFileInfo.ArchiveMode = Row.ArchiveMode;

                    NewCacheInfo.WriteRecord(CacheFileInfo, -1);
                    CacheFileInfo = null;
                }
                
                //キャッシュ生成フラグを書き込む
                CacheReport.CacheFlag = true;
                // Without this flag the next GetFileList would delete the file just written.
                CacheInfo.WriteRecord(CacheReport, lCacheFileRow);
                
                szErrorStr = "";
                ret = true;
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                return false;
            }
            finally
            {
                //変数情報をクリアする
                if (FileListInfo != null)
                {
                    FileListInfo.Clear();
                    FileListInfo = new MSSSWebDavFileListSet();
                }

                CacheFileInfo = null;
                DictDic = null;
                NewCacheInfo = null;
                CacheInfo = null;
            }

            return ret;
        }
#endregion

#region バックアップ情報チェック
 //----------------------------------------------------
 // アクティビティ情報キャッシュをチェックする
 //----------------------------------------------------
        public bool GetFileInfoChache(MLWBackupInfoList.FileListRow fileRow,
            String szVersionName, String szActivityName, ref String szErrorStr,
            ref bool bExistFlag)
        {
            // Looks up one file in the activity's FILE_ cache without contacting the server. It
            // returns true unless an exception occurs, and bExistFlag tells whether usable details
            // were copied into fileRow. CreateNewImageCacheMainMutliReq uses it to decide which
            // files still need a server request.
            MLWStringRecordClass NewCacheInfo = null;
            MSSSWebDavFileListSet.CacheFileListRow newRow = null;

            //ファイル情報作成
            string szCacheFileName = @"";
            long lCacheFileRow = -1;

            try
            {
                //存在チェック
                bExistFlag = false;
                // The folder built below is the same one as CacheTargetFolder.
                szCacheFileName = String.Format(FileCacheName, szActivityName);
                NewCacheInfo = new MLWStringRecordClass(
                    Path.Combine(ParamInfo.szInstallPath, CacheFolder), 
                    szCacheFileName, 
                    FileCacheRecSize, 
                    CacheSeparate);

                //キャッシュがある場合
                if (NewCacheInfo.GetRecordCount() > 0)
                {
                    //キャッシュを検索
                    newRow = FileListInfo.CacheFileList.NewCacheFileListRow();
                    // Looked up by FileName; on a hit the search fills newRow from the cache
                    // record.
                    newRow.FileName = fileRow.FileName;
                    lCacheFileRow =
                        NewCacheInfo.SearchRecord(newRow, 0);

                    if (lCacheFileRow >= 0)
                    {
                        //取得ファイルの場合は情報転記
                        if (newRow.DavFilePath.Length > 0)
                        {
                            // A non-empty DavFilePath means the record already has details, so all
                            // of them are copied into the caller's row.
                            fileRow.ActivityName = newRow.ActivityName;
                            fileRow.ArchiveSize = newRow.ArchiveSize;
                            fileRow.Collection = newRow.Collection;
                            fileRow.DavFilePath = newRow.DavFilePath;
                            fileRow.FileAttributes = newRow.FileAttributes;
                            fileRow.OriginalFileHash = newRow.OriginalFileHash;
                            fileRow.OriginalFileSize = newRow.OriginalFileSize;
                            fileRow.OriginalFileStamp = newRow.OriginalFileStamp;
                            fileRow.UpdateType = newRow.UpdateType;
                            fileRow.ArchiveMode = newRow.ArchiveMode;

                            bExistFlag = true;

                            return true;
                        }
                        else
                        {
                            //コレクションの場合は情報転記
                            if (newRow.Collection)
                            {
                                // Folders have no DavFilePath, but their record is complete as it
                                // is, so it is copied too.
                                fileRow.ActivityName = newRow.ActivityName;
                                fileRow.ArchiveSize = newRow.ArchiveSize;
                                fileRow.Collection = newRow.Collection;
                                fileRow.DavFilePath = newRow.DavFilePath;
                                fileRow.FileAttributes = newRow.FileAttributes;
                                fileRow.OriginalFileHash = newRow.OriginalFileHash;
                                fileRow.OriginalFileSize = newRow.OriginalFileSize;
                                fileRow.OriginalFileStamp = newRow.OriginalFileStamp;
                                fileRow.UpdateType = newRow.UpdateType;
                                fileRow.ArchiveMode = newRow.ArchiveMode;

                                bExistFlag = true;

                                return true;
                            }
                        }

                        // The record was found but has no details: reported as absent so the
                        // caller fetches it.
                        bExistFlag = false;
                        return true;
                    }
                    else if (lCacheFileRow == -2)
                    {
                        // The name is not in the cache at all.
                        bExistFlag = false;
                        return true;
                    }
                }
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                return false;
            }
            finally
            {
                //変数情報をクリアする
                if (FileListInfo != null)
                {
                    FileListInfo.Clear();
                    FileListInfo = new MSSSWebDavFileListSet();
                }

                NewCacheInfo = null;
            }

            // Also reached when the cache is empty or the search fails with another code; the
            // result is true with bExistFlag false.
            return true;
        }

        public bool GetFileInfo(MLWBackupInfoList fileList, Int32 iIndex,
            string szVersionName, string szActivityName, ref String szErrorStr)
        {
            // Passes the row at iIndex, so fileList is filled in place. An index out of range
            // throws here, outside any try.
            return GetFileInfo(fileList.FileList[iIndex], 
                szVersionName, szActivityName, ref szErrorStr);
        }

        public bool GetFileInfo(MLWBackupInfoList.FileListRow fileRow,
            string szVersionName, string szActivityName, ref String szErrorStr)
        {
            // Same as the full overload, with the cached-or-written result discarded.
            bool ret = false;
            return GetFileInfo(fileRow, szVersionName, szActivityName, 
                ref szErrorStr, ref ret);
        }

        public bool GetFileInfo(MLWBackupInfoList.FileListRow fileRow,
            string szVersionName, string szActivityName, ref String szErrorStr,
            ref bool bExistFlag)
        {
            // Fills fileRow with the details of one file at szVersionName, from the activity's
            // FILE_ cache when possible and from the server otherwise. Details fetched for a name
            // already in the cache are written back to that record. bExistFlag is true only when
            // the row's details now match a cache record.
            MLWStringRecordClass NewCacheInfo = null;
            MSSSWebDavFileListSet.CacheFileListRow newRow = null;

            //ファイル情報作成
            string szCacheFileName = @"";
            long lCacheFileRow = -1;

            try
            {
                //存在チェック
                bExistFlag = false;
                szCacheFileName = String.Format(FileCacheName, szActivityName);
                NewCacheInfo = new MLWStringRecordClass(
                    Path.Combine(ParamInfo.szInstallPath, CacheFolder), 
                    szCacheFileName, 
                    FileCacheRecSize, 
                    CacheSeparate);

                //キャッシュがある場合
                if (NewCacheInfo.GetRecordCount() > 0)
                {
                    //キャッシュを検索
                    newRow = FileListInfo.CacheFileList.NewCacheFileListRow();
                    newRow.FileName = fileRow.FileName;
                    lCacheFileRow =
                        NewCacheInfo.SearchRecord(newRow, 0);

                    // Same cache test as GetFileInfoChache: a detailed record or a folder record
                    // is used directly.
                    if (lCacheFileRow >= 0)
                    {
                        //取得ファイルの場合は情報転記
                        if (newRow.DavFilePath.Length > 0)
                        {
                            fileRow.ActivityName = newRow.ActivityName;
                            fileRow.ArchiveSize = newRow.ArchiveSize;
                            fileRow.Collection = newRow.Collection;
                            fileRow.DavFilePath = newRow.DavFilePath;
                            fileRow.FileAttributes = newRow.FileAttributes;
                            fileRow.OriginalFileHash = newRow.OriginalFileHash;
                            fileRow.OriginalFileSize = newRow.OriginalFileSize;
                            fileRow.OriginalFileStamp = newRow.OriginalFileStamp;
                            fileRow.UpdateType = newRow.UpdateType;
                            fileRow.ArchiveMode = newRow.ArchiveMode;

                            bExistFlag = true;

                            return true;
                        }
                        else
                        {
                            //コレクションの場合は情報転記
                            if (newRow.Collection)
                            {
                                fileRow.ActivityName = newRow.ActivityName;
                                fileRow.ArchiveSize = newRow.ArchiveSize;
                                fileRow.Collection = newRow.Collection;
                                fileRow.DavFilePath = newRow.DavFilePath;
                                fileRow.FileAttributes = newRow.FileAttributes;
                                fileRow.OriginalFileHash = newRow.OriginalFileHash;
                                fileRow.OriginalFileSize = newRow.OriginalFileSize;
                                fileRow.OriginalFileStamp = newRow.OriginalFileStamp;
                                fileRow.UpdateType = newRow.UpdateType;
                                fileRow.ArchiveMode = newRow.ArchiveMode;

                                bExistFlag = true;

                                return true;
                            }
                        }
                    }
                    else if (lCacheFileRow == -2)
                    {
                        // The name is not in a non-empty cache. It is reported as absent without a
                        // server request, and fileRow keeps only what the caller set.
                        bExistFlag = false;
                        return true;
                    }

                    //なければ取得
                }

                //ファイル情報を取得
                MSSSVersioningInfoDataClass FileInfo = null;

                // Reached when the cache is empty, the record lacks details and is not a folder,
                // or the search failed otherwise; one property request is made for this file.
                FileInfo = QueueClient.GetVersioningProperty(fileRow.FileName, szVersionName);
                if (FileInfo == null)
                {
                    szErrorStr = QueueClient.GetLastErrorMessage();
                    return false;
                }
                else
                {
                    //ファイル情報を作成
                    fileRow.DavFilePath = FileInfo.DavFilePath;
                    fileRow.ActivityName = FileInfo.ActivityName;
                    fileRow.OriginalFileSize = FileInfo.OriginalFileSize;
                    fileRow.OriginalFileHash = FileInfo.OriginalFileHash;
                    fileRow.UpdateType = FileInfo.UpdateType;
                    fileRow.ArchiveSize = FileInfo.ArchiveSize;

                    if (FileInfo.OriginalFileStamp.Length > 0)
                    {
                        // DateTime.Parse reads the stamp with the current culture; a text it
                        // cannot read throws and the call returns false. An empty stamp becomes
                        // DateTime(0).
                        fileRow.OriginalFileStamp = DateTime.Parse(FileInfo.OriginalFileStamp);
                    }
                    else
                    {
                        fileRow.OriginalFileStamp = new System.DateTime(0);
                    }
                    fileRow.FileAttributes = FileInfo.FileAttributes;
                    fileRow.ArchiveMode = FileInfo.ArchiveMode;

                    // Only an existing record is updated, at its own index. With an empty cache
                    // the row is filled but nothing is written and bExistFlag stays false. The
                    // write does not change the record's name or folder flag.
                    if (lCacheFileRow >= 0)
                    {
                        newRow.ActivityName = fileRow.ActivityName;
                        newRow.ArchiveSize = fileRow.ArchiveSize;
                        newRow.DavFilePath = fileRow.DavFilePath;
                        newRow.FileAttributes = fileRow.FileAttributes;
                        newRow.OriginalFileHash = fileRow.OriginalFileHash;
                        newRow.OriginalFileSize = fileRow.OriginalFileSize;
                        newRow.OriginalFileStamp = fileRow.OriginalFileStamp;
                        newRow.UpdateType = fileRow.UpdateType;
                        newRow.ArchiveMode = fileRow.ArchiveMode;

                        NewCacheInfo.WriteRecord(newRow, lCacheFileRow);
                        bExistFlag = true;
                    }
                }
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                return false;
            }
            finally
            {
                //変数情報をクリアする
                if (FileListInfo != null)
                {
                    FileListInfo.Clear();
                    FileListInfo = new MSSSWebDavFileListSet();
                }

                NewCacheInfo = null;
            }

            return true;
        }

        public MLWBackupInfoList.FileListRow GetFileInfo(string fileName,
            string szVersionName, string szActivityName, ref String szErrorStr, ref bool bExistFlag)
        {
            MLWBackupInfoList.FileListRow rstRow = null;

            try
            {
                // The new row is detached: it takes the list's columns but is never added to
                // BackupListInfo.
                rstRow = BackupListInfo.FileList.NewFileListRow();
                rstRow.FileName = fileName;
                if (!GetFileInfo(rstRow, szVersionName, szActivityName, 
                    ref szErrorStr, ref bExistFlag))
                {
                    // A failed lookup returns null, with the message left in szErrorStr.
                    rstRow = null;
                }
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                return null;
            }

            return rstRow;
        }
#endregion

#region バックアップ情報リスト書き込み
 //----------------------------------------------------
 // アクティビティファイル情報を取得してキャッシュに書き込む
 //----------------------------------------------------
        public bool GetFileInfoList(
            ref MSSSWebDavFileListSet fileListSet,
            string szVersionName,
            string szActivityName,
            ref String szErrorStr)
        {
            // Fetches details for a batch of files in one GetVersioningPropertyList call, which
            // fills fileListSet.CacheFileList. Each returned row whose name already has a record
            // in the activity's FILE_ cache is then written over that record. Rows without a
            // record are returned to the caller but not cached.
            MLWStringRecordClass NewCacheInfo = null;
            MSSSWebDavFileListSet.CacheFileListRow newRow = null;

            //ファイル情報作成
            string szCacheFileName = @"";
            long lCacheFileRow = -1;

            try
            {
                //キャッシュファイルを開く
                szCacheFileName = String.Format(FileCacheName, szActivityName);
                NewCacheInfo = new MLWStringRecordClass(
                    Path.Combine(ParamInfo.szInstallPath, CacheFolder), 
                    szCacheFileName, 
                    FileCacheRecSize, 
                    CacheSeparate);

                //ファイルリストを取得
                if (!QueueClient.GetVersioningPropertyList(
                    szVersionName, ref fileListSet))
                {
                    szErrorStr = QueueClient.GetLastErrorMessage();
                    return false;
                }

                //キャッシュがある場合
                if (NewCacheInfo.GetRecordCount() > 0)
                {
                    // Each name is looked up with its own search. With an empty cache nothing is
                    // written and the fetched rows are returned only through fileListSet.
                    int i;
                    for(i = 0; i < fileListSet.CacheFileList.Count ; i++)
                    {
                        //キャッシュを検索
                        newRow = FileListInfo.CacheFileList.NewCacheFileListRow();
                        newRow.FileName = fileListSet.CacheFileList[i].FileName;
                        lCacheFileRow =
                            NewCacheInfo.SearchRecord(newRow, 0);

                        if (lCacheFileRow >= 0)
                        {   //取得ファイルの場合は書き込み
                            // The fetched row replaces the whole record at that index, name
                            // included.
                            NewCacheInfo.WriteRecord(fileListSet.CacheFileList[i], lCacheFileRow);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                return false;
            }
            finally
            {
                //変数情報をクリアする
                if (FileListInfo != null)
                {
                    FileListInfo.Clear();
                    FileListInfo = new MSSSWebDavFileListSet();
                }

                NewCacheInfo = null;
            }

            return true;
        }
#endregion

#region 差分アクティビティ情報取得
 //----------------------------------------------------
 // 差分アクティビティ情報リストを取得する
 //----------------------------------------------------
        public MLWBackupInfoList GetChangePathList(string szVersionName, string szActivityName,
            string szPrevVersionName, ref String szErrorStr)
        {
            // Defaults to detailed entries and leaves out added paths.
            return GetChangePathList(szVersionName, szActivityName, szPrevVersionName, true, false, ref szErrorStr);
        }

        public MLWBackupInfoList GetChangePathList(
            string szVersionName, 
            string szActivityName,
            string szPrevVersionName, 
            bool DetailFlag,
            bool AddInfoFlag, 
            ref String szErrorStr)
        {
            // Returns the paths changed in one version and keeps them in CHANGE_<activity>.dat,
            // flagged through ChangeCacheFlag in the history record. With DetailFlag, paths that
            // existed before the change carry their previous state from szPrevVersionName. With
            // AddInfoFlag false, added paths are left out of the output but still kept in the
            // cache. The history record must already exist.
            MLWStringRecordClass CacheInfo = null;
            MLWStringRecordClass NewCacheInfo = null;
            SortedList<string, MSSSWebDavFileListSet.WebDAVChangePathsRow> DictDic =
                new SortedList<string, MSSSWebDavFileListSet.WebDAVChangePathsRow>();
            MLWBackupInfoList RstList = null;

            MSSSWebDavFileListSet.CacheReportListRow CacheReport = null;
            MSSSWebDavFileListSet.CacheChangePathsRow CacheFileInfo = null;
            MLWBackupInfoList.ChangePathsRow NewFileInfo = null;
            MSSSVersioningInfoDataClass VersionInfo = null;

            MSSSWebDavFileListSet vSetListWebDav = null;

            String szCacheFileName = @"";

            long lCacheFileRow = 0;
            long lNewCacheFileRow = 0;
            long RecNo = 0;


            try
            {
                //キャッシュフォルダにあるキャッシュファイルをチェックする
                CacheInfo = new MLWStringRecordClass(CacheTargetFolder, ReportCacheName, ReportCacheRecSize, CacheSeparate);
                // One change cache per activity, named like the FILE_ cache.
                szCacheFileName = String.Format(ChangeCacheName, szActivityName);
                
                //返却情報作成
                RstList = new MLWBackupInfoList();

                //対象情報取得
                CacheReport = FileListInfo.CacheReportList.NewCacheReportListRow();
                CacheReport.ActivityName = szActivityName;

                //履歴情報を検索
                lCacheFileRow = CacheInfo.SearchRecord(CacheReport, 4);
                if (lCacheFileRow < 0)
                {
                    RstList = null;
                    szErrorStr = "履歴情報のキャッシュファイルが作成されていません。";
                    return null;
                }

                //存在チェック
                NewCacheInfo = new MLWStringRecordClass(CacheTargetFolder, szCacheFileName, ChangeCacheRecSize, CacheSeparate);

                //更新チェック
                if ( (!CacheReport.ChangeCacheFlag) && (!NewCacheInfo.DeleteFile()))
                {
                    //作成されていなければキャッシュを削除
                    RstList = null;
                    // Reached only when ChangeCacheFlag was false and that delete failed; a
                    // flagged change cache is reused.
                    szErrorStr = NewCacheInfo.GetLastErrorMessage();
                    return RstList;
                }

                //存在チェック
                lNewCacheFileRow = NewCacheInfo.GetRecordCount();

                //キャッシュファイルがない場合は取得＆作成
                if (lNewCacheFileRow == 0)
                {
                    // Change paths are read from WebDAVChangePaths of this single-version request
                    // and sorted by URL-encoded path as in GetFileList; a repeated path throws and
                    // the call returns null.
                    vSetListWebDav = QueueClient.ReportList(
                        szVersionName, szVersionName, false, true);
                    if (vSetListWebDav == null)
                    {
                        RstList = null;
                        szErrorStr = QueueClient.GetLastErrorMessage();
                        return null;
                    }

                    foreach (MSSSWebDavFileListSet.WebDAVChangePathsRow TpRow
                        in vSetListWebDav.WebDAVChangePaths)
                    {
                        //名前でソートの準備
                        DictDic.Add(HttpUtility.UrlEncode(TpRow.ChangePath), TpRow);
                    }

                    //フォルダ／ファイル毎の情報をキャッシュに書き込む
                    foreach (MSSSWebDavFileListSet.WebDAVChangePathsRow Row
                        in DictDic.Values)
                    {
                        //情報をキャッシュに保存
                        CacheFileInfo = FileListInfo.CacheChangePaths.NewCacheChangePathsRow();

                        //属性をチェック
                        if ((VersionInfo =
                            QueueClient.GetVersioningProperty(Row.ChangePath, szVersionName)) == null)
                        {
                            RstList = null;
                            szErrorStr = QueueClient.GetLastErrorMessage();
                            return null;
                        }

                        // Every change path costs one property request at szVersionName, and that
                        // result's UpdateType is used only when it is Replaced. Example: 30
                        // changed paths with DetailFlag cost up to 60 property requests when the
                        // cache is first built.
                        if (VersionInfo.UpdateType == Convert.ToInt32(
                                MSSSWebDavClass.VersionUpdateType.Replaced))
                        {
                            //削除フォルダなどの場合はイベント日付の古いプロパティを使用している
                            //場合があるのでWEBDAVから取得した情報を使用する
                            CacheFileInfo.UpdateType = VersionInfo.UpdateType;
                        }
                        else
                        {
                            CacheFileInfo.UpdateType = Row.UpdateType;
                        }

                        //詳細の取得
                        if (DetailFlag && (CacheFileInfo.UpdateType != (int)MSSSWebDavClass.VersionUpdateType.Added))
                        {
                            //属性をチェック
                            if ((VersionInfo =
                                QueueClient.GetVersioningProperty(Row.ChangePath, szPrevVersionName)) == null)
                            {
                                RstList = null;
                                szErrorStr = QueueClient.GetLastErrorMessage();
                                return null;
                            }

                            // In the detail branch the folder flag, path and sizes come from
                            // szPrevVersionName, so they describe the path before this change. In
                            // the other branch the folder flag comes from szVersionName and the
                            // details are left blank.
                            CacheFileInfo.FileName = Row.ChangePath;
                            CacheFileInfo.Collection = VersionInfo.Collection;
                            CacheFileInfo.DavFilePath = VersionInfo.DavFilePath;
                            CacheFileInfo.OriginalFileSize = VersionInfo.OriginalFileSize;
                            CacheFileInfo.ArchiveSize = VersionInfo.ArchiveSize;
                        }
                        else
                        {
                            CacheFileInfo.FileName = Row.ChangePath;
                            CacheFileInfo.Collection = VersionInfo.Collection;
                            CacheFileInfo.DavFilePath = "";
                            CacheFileInfo.OriginalFileSize = 0;
                            CacheFileInfo.ArchiveSize = 0;
                        }

                        NewCacheInfo.WriteRecord(CacheFileInfo, -1);
                        CacheFileInfo = null;
                    }
                    
                    //キャッシュ生成フラグを書き込む
                    CacheReport.ChangeCacheFlag = true;
                    // The flag is set only after every path is written, so an interrupted build is
                    // deleted on the next call.
                    CacheInfo.WriteRecord(CacheReport, lCacheFileRow);
                }

                //出力データ作成＆リスト化
                lNewCacheFileRow = NewCacheInfo.GetRecordCount();
                // Rows are filtered as they are read: an added path appears only when AddInfoFlag
                // is set.
                for (RecNo = 0; RecNo < lNewCacheFileRow; RecNo++)
                {
                    CacheFileInfo = FileListInfo.CacheChangePaths.NewCacheChangePathsRow();
                    if (!NewCacheInfo.ReadRecord(CacheFileInfo, RecNo))
                    {
                        RstList = null;
                        szErrorStr = NewCacheInfo.GetLastErrorMessage();
                        return RstList;
                    }

                    //格納用データ作成
                    if ((AddInfoFlag) || (CacheFileInfo.UpdateType != (int)MSSSWebDavClass.VersionUpdateType.Added))
                    {
                        // A record stored without details is upgraded here when DetailFlag is set.
                        // Its properties are read at szPrevVersionName and written back at the
                        // same index, so the next call finds them cached.
                        if (DetailFlag && (CacheFileInfo.DavFilePath.Length == 0))
                        {
                            //属性をチェック
                            if ((VersionInfo =
                                QueueClient.GetVersioningProperty(CacheFileInfo.FileName, szPrevVersionName)) == null)
                            {
                                RstList = null;
                                szErrorStr = QueueClient.GetLastErrorMessage();
                                return null;
                            }

                            CacheFileInfo.Collection = VersionInfo.Collection;
                            CacheFileInfo.DavFilePath = VersionInfo.DavFilePath;
                            CacheFileInfo.OriginalFileSize = VersionInfo.OriginalFileSize;
                            CacheFileInfo.ArchiveSize = VersionInfo.ArchiveSize;

                            NewCacheInfo.WriteRecord(CacheFileInfo, RecNo);
                        }

                        //詳細情報をリストに設定
                        NewFileInfo = RstList.ChangePaths.NewChangePathsRow();
                        NewFileInfo.FileName = CacheFileInfo.FileName;
                        NewFileInfo.Collection = CacheFileInfo.Collection;
                        NewFileInfo.DavFilePath = CacheFileInfo.DavFilePath;
                        NewFileInfo.OriginalFileSize = CacheFileInfo.OriginalFileSize;
                        NewFileInfo.ArchiveSize = CacheFileInfo.ArchiveSize;
                        NewFileInfo.UpdateType = CacheFileInfo.UpdateType;

                        //格納
                        RstList.ChangePaths.AddChangePathsRow(NewFileInfo);

                        //破棄
                        CacheFileInfo = null;
                        NewFileInfo = null;
                    }
                }

                szErrorStr = "";
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                return null;
            }
            finally
            {
                //変数情報をクリアする
                if (vSetListWebDav != null)
                {
                    vSetListWebDav.Clear();
                }

                //変数情報をクリアする
                if (FileListInfo != null)
                {
                    FileListInfo.Clear();
                    FileListInfo = new MSSSWebDavFileListSet();
                }

                NewFileInfo = null;
                CacheFileInfo = null;
                DictDic = null;
                vSetListWebDav = null;
                NewCacheInfo = null;
                CacheInfo = null;
            }

            return RstList;
        }
#endregion

#region 使用容量取得
 //----------------------------------------------------
 // サーバの使用容量を取得する
 //----------------------------------------------------
        public bool GetUsedDCSize(out long lUsageDavSize, out long lUsageSvnSize, ref String szErrorStr)
        {
            // Reports server usage in two parts: the DAV figure (or, in size-check mode 1, the
            // summed expanded size) and the SVN figure. Both outputs start at 0.
            long lnSize = 0;
            bool ret = false;

            lUsageDavSize = 0;
            lUsageSvnSize = 0;

            try
            {
                //DAV容量
                if (!QueueClient.CGICallDiskUsageSizeDAV(
                    ParamInfo.szCollection, out lnSize))
                {
                    szErrorStr = QueueClient.GetLastErrorMessage();
                    return false;
                }

                //展開前容量計算（取得に時間がかかる）
                if (ParamInfo.iSizeCheckMode == 1)
                {
                    // When iSizeCheckMode is 1 the DAV figure is replaced by GetTotalExpSize's
                    // total. That call can be slow, since it may list every activity, and it also
                    // re-uploads ExpandList and writes the CCInfo property.
                    if (!GetTotalExpSize(out lnSize, ref szErrorStr))
                    {
                        return false;
                    }
                }

                // lUsageDavSize is set before the SVN request, so a failure there still leaves the
                // DAV figure in it while returning false.
                lUsageDavSize = lnSize;

                //SVN容量
                if (!QueueClient.CGICallDiskUsageSizeSVN(
                    ParamInfo.szCollection, out lnSize))
                {
                    szErrorStr = QueueClient.GetLastErrorMessage();
                    return false;
                }

                lUsageSvnSize = lnSize;
                ret = true;
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                ret = false;
            }

            return ret;
        }
#endregion

#region キャッシュファイルを削除する
 //----------------------------------------------------
 // 履歴情報のキャッシュファイルを削除する
 //----------------------------------------------------
        public bool DeleteReportCacheFile(ref String szErrorStr)
        {
            // Deletes REPORT_CACHE.dat only; FILE_ and CHANGE_ caches are untouched.
            MLWStringRecordClass CacheInfo = null;
            bool ret = false;

            try
            {
                CacheInfo = new MLWStringRecordClass(CacheTargetFolder, ReportCacheName, ReportCacheRecSize, CacheSeparate);
                if (!CacheInfo.DeleteFile())
                {
                    ret = false;
                    szErrorStr = CacheInfo.GetLastErrorMessage();
                    return ret;
                }

                ret = true;
            }
            catch (System.Exception e)
            {
                ret = false;
                szErrorStr = e.Message;
                return ret;
            }
            finally
            {
                CacheInfo = null;
            }

            return ret;
        }

 //----------------------------------------------------
 // 指定したアクティビティ名より古いキャッシュファイルを削除する
 //----------------------------------------------------
        public bool DeleteCacheFile(String TargetDateTime, ref String szErrorStr)
        {
            // TargetDateTime holds an activity name; GetBackupInfo passes its oldest one. A
            // non-empty name deletes only FILE_ and CHANGE_ files that sort before that activity's
            // files. An empty name also deletes the history cache and every other file the *.*
            // search finds, which wipes the cache folder.
            String szTargetFilePattern = ""; //削除対象
            bool ret = false;

            try
            {
                //履歴情報キャッシュ削除
                if ((TargetDateTime.Length == 0) &&
                    (!DeleteReportCacheFile(ref szErrorStr)))
                {
                    ret = false;
                    return ret;
                }

                //ファイル情報キャッシュ削除
                szTargetFilePattern = FileCacheName;
                if (!SearchAndDeleteCacheFile(CacheTargetFolder, szTargetFilePattern, TargetDateTime, ref szErrorStr))
                {
                    ret = false;
                    return ret;
                }

                //差分情報キャッシュ削除
                szTargetFilePattern = ChangeCacheName;
                if (!SearchAndDeleteCacheFile(CacheTargetFolder, szTargetFilePattern, TargetDateTime, ref szErrorStr))
                {
                    ret = false;
                    return ret;
                }

                //トランザクション情報
                if (TargetDateTime.Length == 0)
                {
                    // Formatted with "*" this becomes "*.*". With an empty name nothing is
                    // skipped, so every file found is deleted.
                    szTargetFilePattern = @"*.{0}";
                    if (!SearchAndDeleteCacheFile(CacheTargetFolder, szTargetFilePattern, TargetDateTime, ref szErrorStr))
                    {
                        ret = false;
                        return ret;
                    }
                }

                ret = true;
            }
            catch (System.Exception e)
            {
                ret = false;
                szErrorStr = e.Message;
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Deletes the files in TargetFolder that match TargetPattern. When TargetDateTime is
        /// non-empty, only names that sort before the pattern filled with TargetDateTime are
        /// deleted. It stops at the first file that fails to delete.
        /// </summary>
        private bool SearchAndDeleteCacheFile(
            String TargetFolder, String TargetPattern, 
            String TargetDateTime, ref String szErrorStr)
        {
            MLWStringRecordClass CacheInfo = null;

            String szTargetFilePattern = "";
            String szDeleteTarget = "";

            bool ret = false;

            try
            {
                // Example: "FILE_{0}.dat" gives the search pattern "FILE_*.dat" and, for a name
                // 0200, the cutoff "FILE_0200.dat".
                szTargetFilePattern = String.Format(TargetPattern, @"*");
                szDeleteTarget = String.Format(TargetPattern, TargetDateTime);

                //キャッシュファイルを検索
                foreach (string szTarget in
                    Directory.GetFiles(TargetFolder, szTargetFilePattern))
                {
                    // String.CompareTo compares with the current culture. Files that compare
                    // greater than or equal to the cutoff are kept: with cutoff FILE_0200.dat,
                    // FILE_0200.dat and FILE_0300.dat stay and FILE_0100.dat is deleted.
                    string szDeleteFileName = Path.GetFileName(szTarget);

                    //キャッシュファイルの日付チェック
                    if ((TargetDateTime.Length > 0) &&
                        (szDeleteFileName.CompareTo(szDeleteTarget) >= 0 ))
                    {
                        //新しいor同じキャッシュファイルはスキップ
                        continue;
                    }

                    //古いキャッシュ履歴を削除
                    CacheInfo = new MLWStringRecordClass(Path.Combine(ParamInfo.szInstallPath, CacheFolder), szDeleteFileName, ReportCacheRecSize, CacheSeparate);
                    // Deletion goes through the record class; the first failure ends the loop and
                    // leaves later files in place.
                    if (!CacheInfo.DeleteFile())
                    {
                        ret = false;
                        szErrorStr = CacheInfo.GetLastErrorMessage();
                        return ret;
                    }
                    CacheInfo = null;
                }

                ret = true;
            }
            catch (System.Exception e)
            {
                ret = false;
                szErrorStr = e.Message;
                return ret;
            }
            finally
            {
                CacheInfo = null;
            }

            return ret;
        }
#endregion

#region キャッシュイメージを作成する
 //----------------------------------------------------
 // 履歴情報のキャッシュイメージを作成する
 //----------------------------------------------------
        public MLWStringRecordClass CreateNewImageCache(ref String szErrorStr)
        {
            // Defaults to a detailed image, in which every file of the newest version gets its
            // details.
            return CreateNewImageCache(true, ref szErrorStr);
        }

        public MLWStringRecordClass CreateNewImageCache(bool DetailFlag, ref String szErrorStr)
        {
            // Runs the builder up to ParamInfo.iRetry times. The first attempt updates the caches;
            // after any failure the error is reported as progress and later attempts start with
            // RecreateFlag, which wipes the cache folder first. Example: iRetry 3 gives one normal
            // try and up to two rebuilds. An iRetry of 0 or less makes no attempt and returns
            // null.
            MLWStringRecordClass NewImageCache = null;

            //リトライ例外対策
            bool bRecreateFlag = false;
            for (int i = 0; i < ParamInfo.iRetry ; i++)
            {
                NewImageCache = CreateNewImageCacheMain(DetailFlag, bRecreateFlag, ref szErrorStr);
                if (NewImageCache != null)
                {
                    break;
                }

                //おそらくキャッシュが壊れている（リトライで再作成）
                BackGroundProgress(this,
                    MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                    100,
                    100,
                    "キャッシュ生成エラー : " + szErrorStr);
                bRecreateFlag = true;
            }

            return NewImageCache;
        }

        public MLWStringRecordClass CreateNewImageCacheMain(bool DetailFlag, ref String szErrorStr)
        {
            // Builds without wiping the caches first.
            return CreateNewImageCacheMain(DetailFlag, false, ref szErrorStr);
        }

        public MLWStringRecordClass CreateNewImageCacheMain(
            bool DetailFlag, bool RecreateFlag, ref String szErrorStr)
        {
            // Builds the FILE_ cache of the newest activity, which is the image returned. If an
            // older activity's file list is cached with no completed version after it, that list
            // is updated with each newer version's changes and stored as the newest list.
            // Otherwise the newest list is fetched whole from the server. With DetailFlag every
            // file then gets its details. Progress percentages restart at each stage.
            MLWBackupInfoList FileList = null;
            MLWBackupInfoList NewImageFileList = null;
            MLWBackupInfoList ChangePathList = null;
            MLWBackupInfoList ReportList = null;
            MLWStringRecordClass NewImageCache = null;

            String szCacheFileName = "";
            String szNewActivityName = "";
            int iTotalCnt = 0;
            int iCurCnt = 0;
            int iProg = 0;

            int EndCacheCheckIndex = -1;
            int RecNo = 0;

            try
            {
                BackGroundProgress(this,
                    MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                    0,
                    100,
                    "バックアップ情報のキャッシュを生成します");

                //バックアップ履歴情報を取得（情報の取得に時間がかかるー進捗出力）
                ReportList = this.GetBackupInfo(ref szErrorStr);
                // GetBackupInfo has already left its message in szErrorStr.
                if (ReportList == null)
                {
                    return null;
                }

                //キャッシュを作成する
                //キャッシュを作成開始するバックアップ履歴を取得する
                BackGroundProgress(this,
                    MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                    25,
                    100,
                    "バックアップ履歴情報をチェックしています・・・");

                // With no history the name is 17 nines, which only serves as a file name for an
                // empty image; the code notes that no update is needed.
                if (ReportList.ReportList.Count == 0)
                {
                    //履歴情報がない場合は、キャッシュ更新が不要
                    szNewActivityName = String.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6:D3}",
                        9999, 99, 99, 99, 99, 99, 999);
                }
                else
                {
                    //最新のバックアップ履歴名取得
                    szNewActivityName = ReportList.ReportList[0].ActivityName;
                    
                    int EndCheckIndexParam = 0;
                    // A rebuild wipes every cache file and fetches the history again, so the
                    // newest list is later fetched whole from the server.
                    if (RecreateFlag)
                    {
                        BackGroundProgress(this,
                            MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                            25,
                            100,
                            "キャッシュ情報を再生成します・・・");

                        if (!DeleteCacheFile("", ref szErrorStr))
                        {
                            return null;
                        }

                        EndCacheCheckIndex = -1;
                        ReportList = null;
                        ReportList = this.GetBackupInfo(ref szErrorStr);
                    }
                    else
                    { //キャッシュを見ながら更新
                      //最新バックアップ履歴情報がキャッシュにあれば（キャッシュチェック数の位置を取得）
                        for (RecNo = 0; RecNo < ReportList.ReportList.Count; RecNo++)
                        {
                            // Scans newest first for the first activity whose file list is cached;
                            // that becomes the base for replaying changes.
                            bool CacheFlag = false;
                            bool ChangeCacheFlag = false;

                            if (!this.CheckCacheBackupInfo(ReportList.ReportList[RecNo], out CacheFlag, out ChangeCacheFlag, ref szErrorStr))
                            {
                                return null;
                            }

                            if (CacheFlag)
                            {
                                EndCacheCheckIndex = RecNo;
                                break;
                            }
                            else
                            {
                                // Counts completed versions passed over before the base, not
                                // counting the newest at index 0.
                                if ((RecNo > 0) && ReportList.ReportList[RecNo].Complete)
                                {
                                    EndCheckIndexParam++;
                                }
                            }
                        }

                        //差分の中に完了したバージョン履歴がある場合はすべてキャッシュ更新
                        if (EndCheckIndexParam > 0)
                        {
                            // Any completed version between the newest and the base forces a full
                            // fetch. Example: newest not cached, index 1 complete and not cached,
                            // index 2 cached gives a count of 1 and a full fetch. With index 1
                            // incomplete, the base is 2 and versions 1 and 0 are replayed.
                            EndCacheCheckIndex = -1;
                        }
                    }
                }

                // The image file is always the newest activity's FILE_ cache, which GetFileList
                // and WriteFileList write.
                szCacheFileName = String.Format(FileCacheName, szNewActivityName);
                //存在チェック
                NewImageCache = new MLWStringRecordClass(
                    Path.Combine(ParamInfo.szInstallPath, CacheFolder), szCacheFileName, FileCacheRecSize, CacheSeparate);

                //キャッシュファイルを削除する
                if (EndCacheCheckIndex == -1)
                {
                    // Without a base, the newest activity's list is deleted so that the later
                    // GetFileList fetches it from the server.
                    NewImageCache.DeleteFile();
                }

                //履歴情報がない場合は終了
                if (ReportList.ReportList.Count == 0)
                {
                    // With no history the empty placeholder cache is returned rather than null.
                    return NewImageCache;
                }

                //キャッシュを更新する場合
                if (EndCacheCheckIndex != -1)
                {
                    //情報取得用
                    MLWBackupInfoList.FileListRow FileRow = null;
                    // The default DateTime is the blank stamp for added and changed entries,
                    // matching the basic records of GetFileList.
                    DateTime DtParam = new System.DateTime();

                    //最新情報以外を取得する（差分情報取得に時間がかかる -進捗情報出力）（アクティビティ作成日時ソート順）
                    //キャッシュ済みの情報から新しい履歴の差分を順に反映する
                    BackGroundProgress(this,
                        MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                        50,
                        100,
                        "バックアップファイルリストを取得しています・・・");

                    // The base list comes from the cached FILE_ file, since its CacheFlag is set.
                    FileList = this.GetFileList(
                        ReportList.ReportList[EndCacheCheckIndex].VersionName, 
                        ReportList.ReportList[EndCacheCheckIndex].ActivityName, ref szErrorStr);
                    BackGroundProgress(this,
                        MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                       100,
                       100,
                       "バックアップファイルリストを取得しました");

                    // Example: a base at index 4 shows 0/4, 1/4, 2/4 and 3/4, or 0, 25, 50 and 75
                    // percent.
                    iTotalCnt = EndCacheCheckIndex;
                    iCurCnt = 0;

                    // History is newest first, so walking from EndCacheCheckIndex - 1 down to 0
                    // applies each newer version's changes in order.
                    for (RecNo = EndCacheCheckIndex - 1; RecNo >= 0; RecNo--)
                    {
                        //進捗情報
                        iProg = (int)((iCurCnt == 0) ? 0 :
                            (iCurCnt / ((double)iTotalCnt / 100)));

                        BackGroundProgress(this,
                            MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                            iProg,
                            100,
                            String.Format("{0}/{1} 履歴情報のキャッシュを生成中・・・",
                            iCurCnt,
                            iTotalCnt));

                        iCurCnt++;

                        if (ChangePathList != null)
                        {
                            ChangePathList.Clear();
                        }
                        // Change lists are read without details and with added paths included,
                        // since only names, folder flags and update types are applied here.
                        ChangePathList = null;
                        
                        //次の履歴情報の差分ファイルを取得
                        ChangePathList =
                            this.GetChangePathList(ReportList.ReportList[RecNo].VersionName,
                            ReportList.ReportList[RecNo].ActivityName, "", false, true, ref szErrorStr);
                        
                        //追加分＆修正分はキャッシュ更新
                        foreach (MLWBackupInfoList.ChangePathsRow AddRow
                            in ChangePathList.ChangePaths)
                        {
                            MLWBackupInfoList.FileListRow[] Rows = null;
                            //ルートフォルダは読み飛ばす
                            if (AddRow.FileName.CompareTo("/") == 0)
                            {
                            }
                            else if (AddRow.UpdateType == (int)MSSSWebDavClass.VersionUpdateType.Added)
                            {
                                // An added path becomes a basic row with no details, like those
                                // GetFileList writes in basic mode.
                                FileRow = FileList.FileList.NewFileListRow();
                                FileRow.FileName = AddRow.FileName;
                                FileRow.Collection = AddRow.Collection;
                                FileRow.DavFilePath = "";
                                FileRow.OriginalFileStamp = DtParam;
                                FileRow.OriginalFileSize = 0;
                                FileRow.OriginalFileHash = "";
                                FileRow.ActivityName = "";
                                FileRow.ArchiveSize = 0;
                                FileRow.UpdateType = AddRow.UpdateType;
                                FileRow.FileAttributes = 0;
                                FileRow.ArchiveMode = "";

                                FileList.FileList.AddFileListRow(FileRow);
                                FileRow = null;
                            }
                            else
                            {
                                //更新されたファイル情報を取得
                                Rows = (MLWBackupInfoList.FileListRow[])FileList.FileList.Select(
                                    String.Format("FileName = '{0}'", AddRow.FileName.Replace("'", "''")));

                                // The filter doubles single quotes so a name such as it's.txt
                                // stays a valid DataTable expression. No match means the base list
                                // and the changes disagree, so the replay is abandoned and the
                                // newest list is later fetched from the server.
                                if (Rows.Length == 0)
                                {
                                    EndCacheCheckIndex = -1;
                                    break;
                                }

                                // A changed path keeps its row but loses its details, so they are
                                // fetched again for the new version.
                                if (AddRow.UpdateType == (int)MSSSWebDavClass.VersionUpdateType.Changed)
                                {
                                    Rows[0].Collection = AddRow.Collection;
                                    Rows[0].DavFilePath = "";
                                    Rows[0].OriginalFileStamp = DtParam;
                                    Rows[0].OriginalFileSize = 0;
                                    Rows[0].OriginalFileHash = "";
                                    Rows[0].ActivityName = "";
                                    Rows[0].ArchiveSize = 0;
                                    Rows[0].UpdateType = AddRow.UpdateType;
                                    Rows[0].FileAttributes = 0;
                                    Rows[0].ArchiveMode = "";
                                }
                                else if (AddRow.UpdateType == (int)MSSSWebDavClass.VersionUpdateType.Deleted)
                                {
                                    // A deleted path's row is removed from the list; other update
                                    // types leave the row as it is.
                                    Rows[0].Delete();
                                }
                            }
                        }

                        // An abandoned replay stops the outer loop as well.
                        if (EndCacheCheckIndex == -1)
                        {
                            break;
                        }
                    }

                    //最新キャッシュを書き込む
                    if (EndCacheCheckIndex != -1)
                    {
                        // Stores the replayed list as the newest activity's file list and sets its
                        // CacheFlag, so the GetFileList call below reads it rather than fetching
                        // it.
                        if (!this.WriteFileList(FileList, 
                            ReportList.ReportList[0].VersionName, 
                            ReportList.ReportList[0].ActivityName, ref szErrorStr))
                        {
                            return null;
                        }
                    }
                }

                //最新情報を取得する（進捗＆FALSEによる情報再取得）    
                BackGroundProgress(this,
                    MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                    0,
                    100,
                    "最新履歴のバックアップファイルリストを取得しています・・・");

                // Reads the newest list without details: from the replayed or already flagged
                // cache, or from the server when the cache was deleted or not flagged.
                NewImageFileList = this.GetFileList(
                    ReportList.ReportList[0].VersionName, szNewActivityName, ref szErrorStr);
                if (NewImageFileList == null)
                {
                    return null;
                }

                BackGroundProgress(this,
                    MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                    0,
                    100,
                    "最新履歴のバックアップファイルリストを取得しました");

                //DETAILモード
                if (DetailFlag)
                {
                    //最新情報のファイル情報を取得（進捗情報表示付）
                    iTotalCnt = NewImageFileList.FileList.Count;
                    // Each file goes through GetFileInfo, which uses cached details or makes one
                    // server request and writes the result back. A thousand files with no cached
                    // details can mean a thousand requests in a row.
                    iCurCnt = 0;
                    foreach (MLWBackupInfoList.FileListRow FileRow
                        in NewImageFileList.FileList)
                    {
                        //進捗情報
                        iProg = (int)((iCurCnt == 0) ? 0 :
                            (iCurCnt / ((double)iTotalCnt / 100)));

                        BackGroundProgress(this,
                            MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                            iProg,
                            100,
                            String.Format("{0}/{1} ファイル詳細情報のキャッシュを生成中・・・",
                            iCurCnt,
                            iTotalCnt));

                        iCurCnt++;
                        if (!this.GetFileInfo(FileRow, 
                            ReportList.ReportList[0].VersionName, 
                            szNewActivityName, ref szErrorStr))
                        {
                            return null;
                        }
                    }

                    //詳細情報付きのキャッシュをいれる
                    if (this.GetFileList(
                            ReportList.ReportList[0].VersionName, 
                            szNewActivityName, ref szErrorStr) == null)
                    {
                        return null;
                    }
                }

                // The GetFileList call just above re-reads the now-detailed cache. Besides
                // checking for failure, it stores RestoreSize in the history record when every
                // file has a DavFilePath.
                BackGroundProgress(this,
                    MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                    100,
                    100,
                    "キャッシュ生成完了");
            }
            catch (System.Exception e)
            {
                // Source and stack trace are appended, so CreateNewImageCache's retry progress
                // message carries them.
                szErrorStr = e.Message + ":" + e.Source + ":" + e.StackTrace;
                return null;
            }
            finally
            {
                if (FileList != null)
                {
                    FileList.Clear();
                }
                if (ChangePathList != null)
                {
                    ChangePathList.Clear();
                }
                if (ReportList != null)
                {
                    ReportList.Clear();
                }
                if (NewImageFileList != null)
                {
                    NewImageFileList.Clear();
                }

                ChangePathList = null;
                NewImageFileList = null;
                FileList = null;
                
                ReportList = null;
            }

            // The returned record file still refers to the newest FILE_ cache on disk; the lists
            // used to build it are cleared above.
            return NewImageCache;
        }

        public MLWStringRecordClass CreateNewImageCacheMainMutliReq(int MultiReqs, 
            bool DetailFlag, bool RecreateFlag, ref String szErrorStr)
        {
            // Same steps as CreateNewImageCacheMain up to the detail pass. There, files whose
            // details are not cached are gathered and fetched in batches of up to MultiReqs
            // through GetFileInfoList, instead of one request per file. The fetched details are
            // copied back into the in-memory list and, for names already in the cache, into the
            // FILE_ records.
            MLWBackupInfoList FileList = null;
            MLWBackupInfoList NewImageFileList = null;
            MLWBackupInfoList ChangePathList = null;
            MLWBackupInfoList ReportList = null;
            MLWStringRecordClass NewImageCache = null;
            MSSSWebDavFileListSet ParamFileListInfo = null;
            ArrayList ParamID = null;

            String szCacheFileName = "";
            String szNewActivityName = "";
            int iTotalCnt = 0;
            int iCurCnt = 0;
            int iProg = 0;

            int EndCacheCheckIndex = -1;
            int RecNo = 0;
            // Batch size. With MultiReqs of 1 or less every miss is fetched on its own, since one
            // queued file already reaches the limit.
            int MultiCounter = MultiReqs;
            int iMultiIndex=0;
            // Set by GetFileInfoChache: false means the file still needs a server request.
            bool bExistFlag = false;

            try
            {
                BackGroundProgress(this,
                    MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                    0,
                    100,
                    "バックアップ情報のキャッシュを生成します");

                //バックアップ履歴情報を取得（情報の取得に時間がかかる-進捗出力-）
                ReportList = this.GetBackupInfo(ref szErrorStr);
                if (ReportList == null)
                {
                    return null;
                }

                //キャッシュを作成する
                //キャッシュを作成開始するバックアップ履歴を取得する
                BackGroundProgress(this,
                    MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                    25,
                    100,
                    "バックアップ履歴情報をチェックしています・・・");

                if (ReportList.ReportList.Count == 0)
                {
                    //履歴情報がない場合は、キャッシュ更新が不要
                    szNewActivityName = String.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6:D3}",
                        9999, 99, 99, 99, 99, 99, 999);
                }
                else
                {
                    //最新のバックアップ履歴名取得
                    szNewActivityName = ReportList.ReportList[0].ActivityName;
                    
                    int EndCheckIndexParam = 0;
                    if (RecreateFlag)
                    {
                        BackGroundProgress(this,
                            MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                            25,
                            100,
                            "キャッシュ情報を再生成します・・・");

                        if (!DeleteCacheFile("", ref szErrorStr))
                        {
                            return null;
                        }

                        EndCacheCheckIndex = -1;
                        ReportList = null;
                        ReportList = this.GetBackupInfo(ref szErrorStr);
                    }
                    else
                    { //キャッシュファイルを見ながら更新
                      //最新バックアップ履歴情報がキャッシュにあれば（キャッシュチェック数の位置を取得）
                        for (RecNo = 0; RecNo < ReportList.ReportList.Count; RecNo++)
                        {
                            bool CacheFlag = false;
                            bool ChangeCacheFlag = false;

                            if (!this.CheckCacheBackupInfo(ReportList.ReportList[RecNo], out CacheFlag, out ChangeCacheFlag, ref szErrorStr))
                            {
                                return null;
                            }

                            if (CacheFlag)
                            {
                                EndCacheCheckIndex = RecNo;
                                break;
                            }
                            else
                            {
                                if ((RecNo > 0) && ReportList.ReportList[RecNo].Complete)
                                {
                                    EndCheckIndexParam++;
                                }
                            }
                        }

                        //差分の中に完了したバージョン履歴がある場合はすべてキャッシュ更新
                        if (EndCheckIndexParam > 0)
                        {
                            EndCacheCheckIndex = -1;
                        }
                    }
                }

                szCacheFileName = String.Format(FileCacheName, szNewActivityName);
                //存在チェック
                NewImageCache = new MLWStringRecordClass(
                    Path.Combine(ParamInfo.szInstallPath, CacheFolder), szCacheFileName, 
                    FileCacheRecSize, CacheSeparate);

                //キャッシュファイルを削除する
                if (EndCacheCheckIndex == -1)
                {
                    NewImageCache.DeleteFile();
                }

                //履歴情報がない場合は終了
                if (ReportList.ReportList.Count == 0)
                {
                    return NewImageCache;
                }

                //キャッシュを更新する場合
                if (EndCacheCheckIndex != -1)
                {
                    //情報取得用
                    MLWBackupInfoList.FileListRow FileRow = null;
                    DateTime DtParam = new System.DateTime();

                    //最新情報以外を取得する（差分情報取得に時間がかかる -進捗情報出力-）（アクティビティ作成日時ソート順）
                    //キャッシュ済みの情報から新しい履歴の差分を順に反映する
                    BackGroundProgress(this,
                        MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                        50,
                        100,
                        "バックアップファイルリストを取得しています・・・");

                    FileList = this.GetFileList(
                        ReportList.ReportList[EndCacheCheckIndex].VersionName, 
                        ReportList.ReportList[EndCacheCheckIndex].ActivityName, ref szErrorStr);
                    BackGroundProgress(this,
                        MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                       100,
                       100,
                       "バックアップファイルリストを取得しました");

                    iTotalCnt = EndCacheCheckIndex;
                    iCurCnt = 0;

                    for (RecNo = EndCacheCheckIndex - 1; RecNo >= 0; RecNo--)
                    {
                        //進捗情報
                        iProg = (int)((iCurCnt == 0) ? 0 :
                            (iCurCnt / ((double)iTotalCnt / 100)));

                        BackGroundProgress(this,
                            MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                            iProg,
                            100,
                            String.Format("{0}/{1} 履歴情報のキャッシュを生成中・・・",
                            iCurCnt,
                            iTotalCnt));

                        iCurCnt++;

                        if (ChangePathList != null)
                        {
                            ChangePathList.Clear();
                        }
                        ChangePathList = null;
                        
                        //次の履歴情報の差分ファイルを取得
                        ChangePathList =
                            this.GetChangePathList(ReportList.ReportList[RecNo].VersionName,
                            ReportList.ReportList[RecNo].ActivityName, "", false, true, ref szErrorStr);
                        
                        //追加分＆修正分はキャッシュ更新
                        foreach (MLWBackupInfoList.ChangePathsRow AddRow
                            in ChangePathList.ChangePaths)
                        {
                            MLWBackupInfoList.FileListRow[] Rows = null;
                            //ルートフォルダは読み飛ばす
                            if (AddRow.FileName.CompareTo("/") == 0)
                            {
                            }
                            else if (AddRow.UpdateType == (int)MSSSWebDavClass.VersionUpdateType.Added)
                            {
                                FileRow = FileList.FileList.NewFileListRow();
                                FileRow.FileName = AddRow.FileName;
                                FileRow.Collection = AddRow.Collection;
                                FileRow.DavFilePath = "";
                                FileRow.OriginalFileStamp = DtParam;
                                FileRow.OriginalFileSize = 0;
                                FileRow.OriginalFileHash = "";
                                FileRow.ActivityName = "";
                                FileRow.ArchiveSize = 0;
                                FileRow.UpdateType = AddRow.UpdateType;
                                FileRow.FileAttributes = 0;
                                FileRow.ArchiveMode = "";

                                FileList.FileList.AddFileListRow(FileRow);
                                FileRow = null;
                            }
                            else
                            {
                                //更新されたファイル情報を取得
                                Rows = (MLWBackupInfoList.FileListRow[])FileList.FileList.Select(
                                    String.Format("FileName = '{0}'", AddRow.FileName.Replace("'", "''")));

                                if (Rows.Length == 0)
                                {
                                    EndCacheCheckIndex = -1;
                                    break;
                                }

                                if (AddRow.UpdateType == (int)MSSSWebDavClass.VersionUpdateType.Changed)
                                {
                                    Rows[0].Collection = AddRow.Collection;
                                    Rows[0].DavFilePath = "";
                                    Rows[0].OriginalFileStamp = DtParam;
                                    Rows[0].OriginalFileSize = 0;
                                    Rows[0].OriginalFileHash = "";
                                    Rows[0].ActivityName = "";
                                    Rows[0].ArchiveSize = 0;
                                    Rows[0].UpdateType = AddRow.UpdateType;
                                    Rows[0].FileAttributes = 0;
                                    Rows[0].ArchiveMode = "";
                                }
                                else if (AddRow.UpdateType == (int)MSSSWebDavClass.VersionUpdateType.Deleted)
                                {
                                    Rows[0].Delete();
                                }
                            }
                        }

                        if (EndCacheCheckIndex == -1)
                        {
                            break;
                        }
                    }

                    //最新キャッシュを書き込む
                    if (EndCacheCheckIndex != -1)
                    {
                        if (!this.WriteFileList(FileList, 
                            ReportList.ReportList[0].VersionName, 
                            ReportList.ReportList[0].ActivityName, ref szErrorStr))
                        {
                            return null;
                        }
                    }
                }

                //最新情報を取得する（進捗＆FALSEによる情報再取得）    
                BackGroundProgress(this,
                    MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                    0,
                    100,
                    "最新履歴のバックアップファイルリストを取得しています・・・");

                NewImageFileList = this.GetFileList(
                    ReportList.ReportList[0].VersionName, szNewActivityName, ref szErrorStr);
                if (NewImageFileList == null)
                {
                    return null;
                }

                BackGroundProgress(this,
                    MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                    0,
                    100,
                    "最新履歴のバックアップファイルリストを取得しました");

                //DETAILモード
                if (DetailFlag)
                {
                    //最新情報のファイル情報を取得（進捗情報表示付）
                    iTotalCnt = NewImageFileList.FileList.Count;
                    iCurCnt = 0;
                    // Detail pass: details already cached are copied by GetFileInfoChache, and
                    // misses are queued together with their index in the list.
                    for (int Counter = 0; Counter < NewImageFileList.FileList.Count; Counter++)
                    {
                        //進捗情報
                        iProg = (int)((iCurCnt == 0) ? 0 :
                            (iCurCnt / ((double)iTotalCnt / 100)));

                        BackGroundProgress(this,
                            MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                            iProg,
                            100,
                            String.Format("{0}/{1} ファイル詳細情報のキャッシュを生成中・・・",
                            iCurCnt,
                            iTotalCnt));

                        iCurCnt++;
                        if (!this.GetFileInfoChache(NewImageFileList.FileList[Counter], 
                            ReportList.ReportList[0].VersionName, 
                            szNewActivityName, ref szErrorStr,
                            ref bExistFlag))
                        {
                            return null;
                        }

                        if (!bExistFlag)
                        {
                            if (iMultiIndex == 0)
                            {
                                // A batch starts with a fresh set and index list. Each queued row
                                // carries only name and folder flag, with the rest blank for
                                // GetFileInfoList to fill.
                                ParamFileListInfo = new MSSSWebDavFileListSet();
                                ParamID = new ArrayList();
                            }

                            //ファイル情報を作成
                            ParamFileListInfo.CacheFileList.AddCacheFileListRow(
                                NewImageFileList.FileList[Counter].FileName,
                                NewImageFileList.FileList[Counter].Collection,
                                "",
                                new DateTime(0),
                                0,
                                "",
                                "",
                                0,
                                0,
                                0,
                                "");

                            iMultiIndex++;
                            ParamID.Add(Counter);
                        }

                        if (iMultiIndex > 0)
                        {
                            // A batch is sent when it reaches MultiCounter files or the last file
                            // of the list is reached. Example: 120 misses among 300 files with
                            // MultiReqs 50 give batches of 50, 50 and 20.
                            if ((iMultiIndex >= MultiCounter) || (Counter + 1 >= NewImageFileList.FileList.Count))
                            {
                                //キャッシュにない項目はまとめて取得
                                if (!this.GetFileInfoList(
                                    ref ParamFileListInfo,
                                    ReportList.ReportList[0].VersionName,
                                    szNewActivityName,
                                    ref szErrorStr))
                                {
                                    return null;
                                }

                                //取得情報からファイルリストを更新
                                for (int BatchIndex = 0;
                                    BatchIndex < ParamFileListInfo.CacheFileList.Count;
                                    BatchIndex++)
                                {
                                    // The Nth returned row is paired with the Nth recorded index,
                                    // so the rows must come back in the order they were sent.
                                    int ListIndex = (int)ParamID[BatchIndex];
                                    NewImageFileList.FileList[ListIndex].Collection =
                                        ParamFileListInfo.CacheFileList[BatchIndex].Collection;
                                    NewImageFileList.FileList[ListIndex].DavFilePath =
                                        ParamFileListInfo.CacheFileList[BatchIndex].DavFilePath;
                                    NewImageFileList.FileList[ListIndex].OriginalFileStamp =
                                        ParamFileListInfo.CacheFileList[BatchIndex].OriginalFileStamp;
                                    NewImageFileList.FileList[ListIndex].OriginalFileSize =
                                        ParamFileListInfo.CacheFileList[BatchIndex].OriginalFileSize;
                                    NewImageFileList.FileList[ListIndex].OriginalFileHash =
                                        ParamFileListInfo.CacheFileList[BatchIndex].OriginalFileHash;
                                    NewImageFileList.FileList[ListIndex].ActivityName =
                                        ParamFileListInfo.CacheFileList[BatchIndex].ActivityName;
                                    NewImageFileList.FileList[ListIndex].ArchiveSize =
                                        ParamFileListInfo.CacheFileList[BatchIndex].ArchiveSize;
                                    NewImageFileList.FileList[ListIndex].UpdateType =
                                        ParamFileListInfo.CacheFileList[BatchIndex].UpdateType;
                                    NewImageFileList.FileList[ListIndex].FileAttributes =
                                        ParamFileListInfo.CacheFileList[BatchIndex].FileAttributes;
                                    NewImageFileList.FileList[ListIndex].ArchiveMode =
                                        ParamFileListInfo.CacheFileList[BatchIndex].ArchiveMode;
                                }

                                // The next miss starts a new set and index list.
                                iMultiIndex = 0;

                                ParamFileListInfo.Clear();
                                ParamID = null;
                            }
                        }
                    }

                    //詳細情報付きのキャッシュをいれる
                    if (this.GetFileList(
                            ReportList.ReportList[0].VersionName, 
                            szNewActivityName, ref szErrorStr) == null)
                    {
                        return null;
                    }
                }

                BackGroundProgress(this,
                    MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                    100,
                    100,
                    "キャッシュ生成完了");
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message + ":" + e.Source + ":" + e.StackTrace;
                return null;
            }
            finally
            {
                if (FileList != null)
                {
                    FileList.Clear();
                }
                if (ChangePathList != null)
                {
                    ChangePathList.Clear();
                }
                if (ReportList != null)
                {
                    ReportList.Clear();
                }
                if (NewImageFileList != null)
                {
                    NewImageFileList.Clear();
                }

                ChangePathList = null;
                NewImageFileList = null;
                FileList = null;
                
                ReportList = null;
            }

            return NewImageCache;
        }
#endregion
 #region 削除対象ファイルリスト作成
 //----------------------------------------------------
 // 削除対象ファイルリストを作る
 //----------------------------------------------------
        public ArrayList GetDeleteFileList(
            MLWStringRecordClass NewImageCache, 
            ArrayList BackupList, 
            ref String szErrorStr)
        {
            // Lists the DAV names of files in the image cache whose local path is not in
            // BackupList; folders are skipped. An empty cache gives an empty list, and a read
            // failure gives null.
            MSSSWebDavFileListSet.CacheFileListRow NewImageInfo = null;

            ArrayList DeleteFileList = null;
            String szImageInfoFileName = "";

            String[] szSepStrings = {"/"};
            
            long lRecordCount = 0;
            long RecNo = 0;
            String[] szPathList = null;


            try
            {
                DeleteFileList = new ArrayList();

                //キャッシュにレコードがなければ終了
                lRecordCount = NewImageCache.GetRecordCount();
                // Nothing cached means nothing to delete.
                if (lRecordCount == 0)
                {
                    return DeleteFileList;
                }

                //イメージ情報を検索する
                for (RecNo = 0; RecNo < lRecordCount; RecNo++)
                {
                    //ローカルファイルパス作成
                    String szLocalFilePath = "";

                    NewImageInfo = FileListInfo.CacheFileList.NewCacheFileListRow();
                    if (!NewImageCache.ReadRecord(NewImageInfo, RecNo))
                    {
                        szErrorStr = NewImageCache.GetLastErrorMessage();
                        DeleteFileList = null;
                        return DeleteFileList;
                    }

                    //フォルダだったらはじく
                    if (NewImageInfo.Collection)
                    {
                        // Only files are compared; folders never go into the result.
                        continue;
                    }

                    //ファイル名を取得して、表示ファイル名文字列に修正する
                    szImageInfoFileName = NewImageInfo.FileName;

                    //要検索なので、バックスラッシュ表記に直す
                    szPathList = szImageInfoFileName.Split(szSepStrings[0].ToCharArray());

                    // Converts a DAV path to a local one: the first non-empty segment becomes the
                    // drive with '_' turned into ':', and the rest are joined with backslashes.
                    // For example, "/C_/data/a.txt" becomes "C:\data\a.txt" (on Mono "/data/a.txt" stays).
                    foreach (String szPath in szPathList)
                    {
                        if (szLocalFilePath.Length == 0)
                        {
                            if (szPath.Length == 0)
                            {
                                continue;
                            }

                            szLocalFilePath = Path.DirectorySeparatorChar == '/' ? "/" + szPath : szPath.Replace('_', ':');
                        }
                        else
                        {
                            szLocalFilePath += Path.DirectorySeparatorChar;
                            szLocalFilePath += szPath;
                        }
                    }

                    //ソート済みのバックアップリストを2分探索する
                    if (BackupList.BinarySearch(szLocalFilePath) < 0)
                    {
                        // BackupList.BinarySearch needs BackupList sorted with the default
                        // comparer. A negative result means the local path is missing, and the DAV
                        // name, not the local path, is recorded.
                        DeleteFileList.Add(szImageInfoFileName);
                    }

                    NewImageInfo = null;
                }
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                return null;
            }
            finally
            {
                //変数情報をクリアする
                if (FileListInfo != null)
                {
                    FileListInfo.Clear();
                    FileListInfo = new MSSSWebDavFileListSet();
                }
            }

            return DeleteFileList;
        }
#endregion
#endregion

#region 展開後サイズを取得
 //----------------------------------------------------
 // 展開後サイズを取得する（高速化版）
 //----------------------------------------------------
        public bool GetTotalExpSize(out long TotalSize, ref String szErrorStr)
        {
            // Keeps sizes already recorded in ExpandList and computes only the missing ones.
            return GetTotalExpSize(out TotalSize, ref szErrorStr, false);
        }

        public bool GetTotalExpSize(out long TotalSize, ref String szErrorStr, bool Recomputation)
        {
            // Sums the expanded size of every activity on the server, reusing sizes recorded in
            // ExpandList and listing only activities recorded as -1, or all of them when
            // Recomputation is set. The updated list is uploaded as "name:size" lines, and the
            // total is written as the TOTAL_SIZE property of /CCInfo.
            ArrayList ExpandInfoList = null;
            ArrayList ActivityList = null;
            // The single property name written to /CCInfo, paired with vchSetPropertyValue below.
            String[] vchSetPropertyName = new String[] { PropertyInfo.ccInfoNames[(int)ZENVEFENPropertyClass.CCINFO_INFOSEQ.TOTAL_SIZE] };
            String[] vchSetPropertyValue = null;
            String szActivityString = "";
            // Never changed from -1, so the property is written whenever TotalSize is not -1.
            long lnTotalSize = -1;
            
            int iSplitNum = 0;
            int iNowCount = 0;
            int iNowProg = 0;
            bool ret = false;

            TotalSize = 0;

            try
            {
                //登録されている履歴名を取る
                ActivityList = QueueDavClient.CGICallActivityList(ParamInfo.szCollection);
                if (ActivityList == null)
                {
                    szErrorStr = QueueDavClient.GetLastErrorMessage();
                    ret = false;
                    return ret;
                }
                else
                {
                    //名前でソート
                    ActivityList.Sort();
                }
                
                //登録されている情報を取る
                ExpandInfoList = this.GetExpandInfoList(ActivityList, ref szErrorStr);
                // GetExpandInfoList consumes ActivityList, removing each name it matches. The
                // result keeps ExpandList order, followed by the remaining names in sorted order.
                iSplitNum = ExpandInfoList.Count;
                iNowCount = 0;
                foreach (MLWActivityInfoClass Info in ExpandInfoList)
                {
                    //進捗情報
                    iNowProg = (int)((iNowCount == 0) ? 0 : 
                        (iNowCount / ((double)iSplitNum / 100)));

                    BackGroundProgress(
                        this,
                        MSSSBaseMessageQueueDataClass.MessageType.BackupInfoMessage,
                        iNowProg,
                        100,
                        String.Format("{0}/{1} 圧縮前のサイズを計算中・・・",
                        iNowCount, iSplitNum));
                    iNowCount++;

                    //展開後サイズの計算が未実施のバージョンを計算させる
                    long ActivityTotalSize = 0;
                    // Example: ExpandList "A:100" and "B:-1", with A, B and C on the server, keeps
                    // 100 for A and lists B and C to size them. With Recomputation all three are
                    // listed.
                    if ((Recomputation) || (Info.ActivitySize == -1))
                    {
                        if (!GetActivityExpSize(Info.ActivityName, out ActivityTotalSize, ref szErrorStr))
                        {
                            ret = false;
                            return ret;
                        }
                        Info.ActivitySize = ActivityTotalSize;
                    }
                    else
                    {
                        ActivityTotalSize = Info.ActivitySize;
                    }

                    TotalSize = TotalSize + ActivityTotalSize;
                    // The uploaded text holds one "name:size" line per activity, in the same order
                    // as ExpandInfoList.
                    szActivityString += Info.ActivityName + ":" + Convert.ToString(Info.ActivitySize, 10) + "\n";
                }

                //情報設定
                BackgroundErrorFlag = false;

                //キューセッティング	
                QueueDavClient.QueueThreadStart(new MSSSBackGroundErrorEvent(QueueBackGroundError), new MSSSBackGroundProgressEvent(QueueBackGroundProgress));

                //WebDAV経由でアップロード
                if (!QueueDavClient.UploadTextData(
                    @"/" + ExpandListName,
                    System.Text.Encoding.GetEncoding("Shift_JIS"),
                    szActivityString))
                {
                    // The upload and the property write run on QueueDavClient after its queue
                    // thread has started with this class's error and progress handlers.
                    szErrorStr = QueueDavClient.GetLastErrorMessage();
                    ret = false;
                    return ret;
                }


                if (lnTotalSize != TotalSize)
                {
                    vchSetPropertyValue = new String[vchSetPropertyName.Length];
                    vchSetPropertyValue[0] = Convert.ToString(TotalSize, 10);
                    if (!QueueDavClient.SetProperty(
                        @"/CCInfo",
                        vchSetPropertyName,
                        vchSetPropertyValue))
                    {
                        szErrorStr = QueueDavClient.GetLastErrorMessage();
                        ret = false;
                        return ret;
                    }
                }

                //クローズ
                QueueDavClient.QueueThreadEnd();

                //プロパティ設定チェック
                if (BackgroundErrorFlag)
                {
                    // BackgroundErrorFlag is read only after QueueThreadEnd. An error raised by
                    // QueueBackGroundError during the queued work therefore turns the call into a
                    // failure with this fixed message.
                    szErrorStr = "CCInfoプロパティ設定エラー";
                    ret = false;
                }
                else
                {
                    ret = true;
                }
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                ret = false;

                return ret;
            }
            finally
            {
                if (ActivityList != null)
                {
                    ActivityList = null;
                }

                if (ExpandInfoList != null)
                {
                    ExpandInfoList = null;
                }

                if (vchSetPropertyValue != null)
                {
                    vchSetPropertyValue = null;
                }
            }

            return ret;
        }
#endregion

#region 各アクティビティ毎の展開後サイズを取得
 //----------------------------------------------------
 // アクティビティの展開後サイズを取得する
 //----------------------------------------------------
        public bool GetActivityExpSize(String ActivityName, out long ActivitySize, ref String szErrorStr)
        {
            // Lists every entry under "/<activity>/" through the plain client and adds up the
            // original sizes of all non-folder entries. The result starts at 0, so an empty
            // activity gives 0.
            MSSSWebDavFileListSet FileList = null;
            bool ret = false;

            ActivitySize = 0;
            try
            {
                FileList = QueueDavClient.FileList(
                    "/" + ActivityName + "/", "", true, true);
                if (FileList == null)
                {
                    szErrorStr = QueueDavClient.GetLastErrorMessage();
                    ret = false;
                    return ret;
                }

                foreach (MSSSWebDavFileListSet.WebDavFileListRow Row 
                    in FileList.WebDavFileList )
                {
                    //フォルダじゃなければ容量加算
                    if (!Row.Collection)
                    {
                        // Folders are skipped; only file entries add their original size.
                        ActivitySize += Row.OriginalSize;
                    }
                }

                ret = true;
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Parses ExpandList into MLWActivityInfoClass items, keeping file order, then appends
        /// server activities not yet in the file with size -1. It removes each recorded name from
        /// ActivityList, so the caller's list is changed. Names recorded in the file but no longer
        /// on the server are left out of the result. Returns null if the download fails.
        /// </summary>
        private ArrayList GetExpandInfoList(ArrayList ActivityList, ref String szErrorStr)
        {
            MLWActivityInfoClass Act = null;
            ArrayList ExpandInfoList = null;
            String[] vchActivityList = null;
            String[] vchInfoList = null;

            String szExpandData = "";

            char[] cSepDef = { '\n' };
            char[] cSepInfo = { ':' };

            try
            {
                // A failed download returns null. The callers read the result without checking it,
                // so their catch blocks report the resulting exception.
                if (!QueueDavClient.DownloadTextData(
                    @"/" + ExpandListName, System.Text.Encoding.GetEncoding("Shift_JIS"), 
                    ref szExpandData))
                {
                    szErrorStr = QueueDavClient.GetLastErrorMessage();
                    ExpandInfoList = null;
                    return ExpandInfoList;
                }

                ExpandInfoList = new ArrayList();
                // Empty lines, including the one after the final newline, are skipped below.
                vchActivityList = szExpandData.Split(cSepDef);    // 1行ずつの配列に切り出し
                foreach (String szLine in vchActivityList)
                {
                    if (szLine.Length != 0)
                    {
                        int iRmvIndex = -1;

                        //展開
                        vchInfoList = szLine.Split(cSepInfo);

                        //グローバルリスト登録
                        Act = new MLWActivityInfoClass();
                        // A line with no ':' makes vchInfoList[1] throw, which the inner catch
                        // turns into size -1, as it does for a non-numeric size. Example: "A:100"
                        // gives A with 100, and "B" gives B with -1.
                        Act.ActivityName = vchInfoList[0];
                        try
                        {
                            Act.ActivitySize = Convert.ToInt64(vchInfoList[1], 10);
                        }
                        catch
                        {
                            Act.ActivitySize = -1;
                        }

                        //重複する要素を削除
                        iRmvIndex = ActivityList.IndexOf(Act.ActivityName);
                        // A name repeated in the file is kept only once: its first line removes it
                        // from ActivityList, so later lines find no match.
                        if(iRmvIndex >= 0)
                        {
                            ExpandInfoList.Add(Act);
                            ActivityList.RemoveAt(iRmvIndex);
                        }
                    }
                }

                //サイズが未計算の追加分
                foreach (String szLine in ActivityList)
                {
                    // The names left over are server activities with no ExpandList line yet; they
                    // keep the caller's sorted order and are sized later.
                    if (szLine.Length != 0)
                    {
                        //グローバルリスト登録
                        Act = new MLWActivityInfoClass();
                        Act.ActivityName = szLine;
                        Act.ActivitySize = -1;
                        ExpandInfoList.Add(Act);
                    }
                }
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                ExpandInfoList = null;
            }
            finally
            {
                if (vchActivityList != null)
                {
                    vchActivityList = null;
                }

                if (vchInfoList != null)
                {
                    vchInfoList = null;
                }
            }

            return ExpandInfoList;
        }

        public bool ClearExpandInfo(ArrayList TargetActivityList, ref String szErrorStr)
        {
            // Marks the named activities as unsized (-1) in ExpandList and uploads it again, so
            // the next GetTotalExpSize recomputes them. Activities no longer on the server drop
            // out of the file. The CCInfo total is not changed here.
            ArrayList ExpandInfoList = null;
            ArrayList ActivityList = null;
            String szActivityString = "";
            bool ret = false;
            
            try
            {
                //登録されている履歴名を取る
                ActivityList = QueueDavClient.CGICallActivityList(ParamInfo.szCollection);
                if (ActivityList == null)
                {
                    szErrorStr = QueueDavClient.GetLastErrorMessage();
                    ret = false;
                    return ret;
                }
                else
                {
                    //名前でソート
                    ActivityList.Sort();
                }
                
                //登録されている情報を取る
                ExpandInfoList = this.GetExpandInfoList(ActivityList, ref szErrorStr);

                //更新データを作る
                foreach (MLWActivityInfoClass Info in ExpandInfoList)
                {
                    // Matches by exact name; names in TargetActivityList that are not in the list
                    // are ignored.
                    if (TargetActivityList.IndexOf(Info.ActivityName) >= 0)
                    {
                        Info.ActivitySize = -1;
                    }
                    // Written in the same "name:size" line format that GetExpandInfoList parses.
                    szActivityString += Info.ActivityName + ":" + Convert.ToString(Info.ActivitySize, 10) + "\n";
                }

                //情報設定
                BackgroundErrorFlag = false;

                //キューセッティング	
                QueueDavClient.QueueThreadStart(new MSSSBackGroundErrorEvent(QueueBackGroundError), new MSSSBackGroundProgressEvent(QueueBackGroundProgress));

                //WebDAV経由でアップロード
                if (!QueueDavClient.UploadTextData(
                    @"/" + ExpandListName,
                    System.Text.Encoding.GetEncoding("Shift_JIS"),
                    szActivityString))
                {
                    // Same queued upload as in GetTotalExpSize; a failure reported by the error
                    // handler is read only after QueueThreadEnd.
                    szErrorStr = QueueDavClient.GetLastErrorMessage();
                    ret = false;
                    return ret;
                }

                //クローズ
                QueueDavClient.QueueThreadEnd();

                //アップロード結果チェック
                if (BackgroundErrorFlag)
                {
                    // The queue thread reported an error during the upload.
                    szErrorStr = "ExpandList設定エラー";
                    ret = false;
                }
                else
                {
                    ret = true;
                }
            }
            catch (System.Exception e)
            {
                szErrorStr = e.Message;
                ret = false;

                return ret;
            }
            finally
            {
                if (ActivityList != null)
                {
                    ActivityList = null;
                }

                if (ExpandInfoList != null)
                {
                    ExpandInfoList = null;
                }
            }

            return ret;
        }
#endregion
    }
}
