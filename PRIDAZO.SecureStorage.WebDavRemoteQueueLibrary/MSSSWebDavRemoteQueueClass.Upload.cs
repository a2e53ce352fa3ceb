/*
 * Uploads files and text to a WebDAV server for a collection key, holding both an in-process lock
 * and a named system mutex so these operations run one at a time. UploadFile and UploadBackupFile
 * first start an asynchronous call on the client object stored for the key and wait for its
 * completion event. If that call reports no error, they build a WebDAV client from the first
 * setting entry, make sure the target collection exists when needed, upload a file from the
 * application's Temp folder, then attach metadata properties, retrying as the settings allow.
 * UploadTextData skips the remote call and uploads a string directly. Each method returns a flag
 * instead of throwing and records the latest failure text in LastErrorInfo under the collection
 * key, a table it shares with the class's AccessClients, AccessWebDavInfo and LogFile.
 */
using System;
using System.IO;
using System.Net;
using PRIDAZO.AlnoRo.LogManagerLightLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;

namespace PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary {
    public partial class MSSSWebDavRemoteQueueClass : MarshalByRefObject {
        /// <summary>
        /// Returns true only when the remote step reports no error, the file upload succeeds and
        /// the property update succeeds within the allowed passes. Every failure, including
        /// exceptions, yields false with the reason stored in LastErrorInfo[CollectionKey].
        /// OriginalFileStamp, OriginalFileSize, OriginalFileHash, FileAttributes and ArchiveMode
        /// are sent only in base-and-subversion access mode, and DataBaseFlag only outside it.
        /// </summary>
        public bool UploadFile(
            string CollectionKey, string LocalFileName, string UploadFileName,
            string OriginalFileName, string OriginalFileStamp, long OriginalFileSize, string OriginalFileHash,
            int FileAttributes, bool DataBaseFlag, string ArchiveMode) {
            IMSSSRemoteQueueClient CtrlClient = null;
            MSSSWebDavSettingInfoSet SettingInfoSet = null;
            System.Threading.Mutex CtrlMutex = null;
            // Parallel arrays of property names and values for PropPatch: entry i of one pairs
            // with entry i of the other, and both are sized together below with 3 or 6 entries.
            string[] AfPropName = null;
            string[] AfPropValue = null;
            string WebDavCollectionName = "";
            string TempWorkFileName = "";
            // Passed as the out argument of BeginInvoke; nothing later in this method reads it.
            byte[] OutDataBuffer = null;
            int RetryCounter = 0;
            // Both flags keep their values across retry passes, so a step that already succeeded
            // (collection present, file uploaded) is not repeated when a later step fails.
            bool MakeCollectionOk = false;
            bool UploadFileOk = false;
            // Starts false so that any path that never reaches a success assignment returns false.
            bool ResultFlag = false;

            // The outer try/finally releases the mutex and forces a collection however the method
            // ends; the inner try/catch turns any exception into a logged false result.
            try {
                try {
                    // The in-process lock on the shared block name is held for the whole
                    // operation, so threads of this process queue here before they contend for the
                    // named mutex.
                    lock (MSSSWebDavAccessManageClass.MethodBlockName) {
                        lock (AccessClients) {
                            // If the key has no usable client, the lookup or the delegate creation
                            // below throws, and the outer catch reports that as an ordinary
                            // failure.
                            CtrlClient = (IMSSSRemoteQueueClient)AccessClients[CollectionKey];
                        }

                        lock (AccessWebDavInfo) {
                            // A missing setting set makes the WaitTime line throw before any mutex
                            // is opened, so nothing needs releasing.
                            SettingInfoSet = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
                        }

                        // Worst-case wait in milliseconds: a one-minute margin plus TimeOut for
                        // every retry, counting at least one. For example, TimeOut 30000 with
                        // Retry 3 gives 60000 + 90000 = 150000, and TimeOut 30000 with Retry 0
                        // gives 60000 + 30000 = 90000.
                        int WaitTime = 60000 + (SettingInfoSet.WebDavSetting[0].TimeOut * (SettingInfoSet.WebDavSetting[0].Retry > 0 ? SettingInfoSet.WebDavSetting[0].Retry : 1));
                        // Naming the mutex after the block name lets other processes that open the
                        // same name share it, which extends the exclusion beyond this process. The
                        // false argument means the mutex is not owned when created.
                        CtrlMutex = new System.Threading.Mutex(
                            false, MSSSWebDavAccessManageClass.MethodBlockName);
                        if (!CtrlMutex.WaitOne(WaitTime, false)) {
                            // Dropping the reference before throwing stops the outer finally from
                            // calling ReleaseMutex on a mutex this thread never acquired, which
                            // would raise an exception of its own.
                            CtrlMutex = null;

                            // The message says that exclusive control timed out; the outer catch
                            // stores it as the error for the key.
                            throw (new Exception("排他制御がタイムアウトしました。"));
                        }

                        // The delegate, callback and state are declared outside the try so the
                        // finally can clear them whichever way the block ends.
                        System.AsyncCallback RemoteCallback = null;
                        UploadFileEventHandler RemoteDelegateUpload = null;
                        MSSSRemoteQueueCallBackData RemoteExecuteInfo = null;

                        try {
                            // UploadFileAsyncCallbackHandler receives RemoteExecuteInfo as its
                            // async state. This method relies on that state's EndEvent being
                            // signalled, and its ErrorMessage being set, once the remote call
                            // ends.
                            RemoteCallback = new AsyncCallback(UploadFileAsyncCallbackHandler);
                            RemoteDelegateUpload = new UploadFileEventHandler(CtrlClient.UploadFileEvent);

                            RemoteExecuteInfo = new MSSSRemoteQueueCallBackData();
                            RemoteExecuteInfo.RemoteAsyncDelegateUpload = RemoteDelegateUpload;
                            // The state carries the delegate and the target object together with
                            // the local and WebDAV file names, so the callback has everything tied
                            // to this call.
                            RemoteExecuteInfo.MbrBeingCalled = (MarshalByRefObject)CtrlClient;
                            RemoteExecuteInfo.LocalFileName = LocalFileName;
                            RemoteExecuteInfo.WebDavFileName = UploadFileName;
                            // BeginInvoke runs CtrlClient.UploadFileEvent on a pool thread and
                            // returns at once; completion is seen only through EndEvent below.
                            RemoteDelegateUpload.BeginInvoke(out OutDataBuffer, RemoteCallback, RemoteExecuteInfo);

                            // Uses the same bound as the mutex wait. If the remote step does not
                            // finish in time, the exception aborts the upload before any WebDAV
                            // request is made.
                            if (!RemoteExecuteInfo.EndEvent.WaitOne(60000 +
                                (SettingInfoSet.WebDavSetting[0].TimeOut *
                                (SettingInfoSet.WebDavSetting[0].Retry > 0 ? SettingInfoSet.WebDavSetting[0].Retry : 1)),
                                false)) {
                                throw (new Exception("排他制御がタイムアウトしました。"));
                            }

                            // A non-empty ErrorMessage means the remote step failed: its text
                            // becomes the reported error and no WebDAV client is created.
                            // ErrorMessage must be non-null here because its Length is read.
                            if (RemoteExecuteInfo.ErrorMessage.Length > 0) {
                                lock (LastErrorInfo) {
                                    LastErrorInfo[CollectionKey] = RemoteExecuteInfo.ErrorMessage;
                                }

                                ResultFlag = false;
                            }
                            else {
                                // Only the first WebDavSetting entry configures the client, here
                                // and in every later step.
                                MSSSWebDavClass WebDavClient = null;

                                // When a versioning URL is configured, the client is built empty
                                // and given its base address explicitly: type 0 uses only
                                // ConnectUrl, and any other type also gets the versioning and CGI
                                // URLs. Without a versioning URL, the three-argument constructor
                                // takes the URL and credentials at once.
                                if (SettingInfoSet.WebDavSetting[0].ConnectVersioningUrl.Length > 0) {
                                    WebDavClient = new MSSSWebDavClass();

                                    if (SettingInfoSet.WebDavSetting[0].WebDAVType == 0) {
                                        WebDavClient.SetConnectBaseURL(SettingInfoSet.WebDavSetting[0].ConnectUrl);
                                    }
                                    else {
                                        WebDavClient.SetConnectBaseURLEx(
                                            SettingInfoSet.WebDavSetting[0].ConnectVersioningUrl,
                                            SettingInfoSet.WebDavSetting[0].ConnectUrl,
                                            SettingInfoSet.WebDavSetting[0].ConnectCgiUrl);
                                    }

                                    WebDavClient.SetUserInfo(
                                        SettingInfoSet.WebDavSetting[0].UserID,
                                        SettingInfoSet.WebDavSetting[0].Password);
                                }
                                else {
                                    WebDavClient = new MSSSWebDavClass(
                                        SettingInfoSet.WebDavSetting[0].ConnectUrl,
                                        SettingInfoSet.WebDavSetting[0].UserID,
                                        SettingInfoSet.WebDavSetting[0].Password);
                                }

                                // Proxy, timeout with retry count, server type and activity
                                // information are all set before the first request, so every call
                                // in the retry loop below uses them.
                                WebDavClient.SetProxy(GetProxySetting(SettingInfoSet));

                                WebDavClient.SetTimeOut(
                                    SettingInfoSet.WebDavSetting[0].TimeOut,
                                    SettingInfoSet.WebDavSetting[0].Retry);
                                WebDavClient.SetWebDavType(
                                    (MSSSWebDavClass.WebDAVType)SettingInfoSet.WebDavSetting[0].WebDAVType);
                                WebDavClient.SetActivityInfo(
                                    SettingInfoSet.WebDavSetting[0].ActivityName, SettingInfoSet.WebDavSetting[0].ActivityPath,
                                    SettingInfoSet.WebDavSetting[0].WorkspacePath);

                                // The upload reads a file of the same name from the Temp folder
                                // under the application base directory, not LocalFileName itself.
                                // For example, C:\data\a.bin maps to <base>\Temp\a.bin. That copy
                                // is deleted after the loop.
                                TempWorkFileName =
                                    System.AppDomain.CurrentDomain.BaseDirectory + "Temp\\" +
                                    Path.GetFileName(LocalFileName);

                                // Server paths use forward slashes, so any backslashes in the
                                // target name are converted before it is used for upload or
                                // properties.
                                UploadFileName = UploadFileName.Replace("\\", "/");

                                // The parent collection is found by switching to backslashes for
                                // Path.GetDirectoryName and then back. For example,
                                // "dir/sub/file.dat" becomes "dir\sub\file.dat", then "dir\sub",
                                // then "dir/sub".
                                WebDavCollectionName = UploadFileName.Replace("/", "\\");
                                WebDavCollectionName = Path.GetDirectoryName(WebDavCollectionName);
                                WebDavCollectionName = WebDavCollectionName.Replace("\\", "/");

                                // The access mode chooses the property set. Plain access sends
                                // three properties. Base-and-subversion access sends six and also
                                // switches the client to file repository access.
                                if (!WebDavClient.IsBaseAndSubVersionAccess()) {
                                    AfPropName = new string[3];
                                    AfPropValue = new string[3];
                                    AfPropName[0] = "originalfilename";
                                    // Ampersands are escaped because property values are carried
                                    // in the XML body of a WebDAV PROPPATCH request.
                                    AfPropValue[0] = OriginalFileName.Replace("&", "&amp;");
                                    // The databasefile value is the literal text "true" or "false"
                                    // taken from DataBaseFlag.
                                    if (DataBaseFlag) {
                                        AfPropName[1] = "databasefile";
                                        AfPropValue[1] = "true";
                                    }
                                    else {
                                        AfPropName[1] = "databasefile";
                                        AfPropValue[1] = "false";
                                    }
                                    AfPropName[2] = "transaction";
                                    // The transaction property is always "true" in this
                                    // three-property set.
                                    AfPropValue[2] = "true";
                                }
                                else {
                                    AfPropName = new string[6];
                                    AfPropValue = new string[6];
                                    AfPropName[0] = "originalfilename";
                                    AfPropValue[0] = OriginalFileName.Replace("&", "&amp;");
                                    AfPropName[1] = "originalstamp";
                                    AfPropValue[1] = OriginalFileStamp;
                                    AfPropName[2] = "originalsize";
                                    // Numeric values are sent as base-10 text; for example, a size
                                    // of 1048576 becomes "1048576".
                                    AfPropValue[2] = Convert.ToString(OriginalFileSize, 10);
                                    AfPropName[3] = "originalhash";
                                    AfPropValue[3] = OriginalFileHash;
                                    AfPropName[4] = "file-attributes";
                                    AfPropValue[4] = Convert.ToString(FileAttributes, 10);
                                    AfPropName[5] = "archivemode";
                                    AfPropValue[5] = ArchiveMode;

                                    WebDavClient.SetFileRepositoryAccess(true);
                                }

                                // Allows Retry + 1 passes. With Retry 2 the loop runs at most
                                // three times and sleeps Interval before the second and third
                                // pass. A negative Retry runs no pass at all, so the method
                                // returns false with LastErrorInfo unchanged.
                                while (RetryCounter <= (SettingInfoSet.WebDavSetting[0].Retry)) {
                                    if (RetryCounter > 0)
                                        System.Threading.Thread.Sleep(SettingInfoSet.WebDavSetting[0].Interval);

                                    // The collection check runs only in base-and-subversion mode,
                                    // and only until it has succeeded once.
                                    if (WebDavClient.IsBaseAndSubVersionAccess() && !MakeCollectionOk) {
                                        // IsExist returns whether the check itself worked and sets
                                        // MakeCollectionOk to whether the collection exists. A
                                        // failed check records the error, but the upload attempt
                                        // below still runs in the same pass.
                                        if (!WebDavClient.IsExist(WebDavCollectionName + "/", out MakeCollectionOk)) {
                                            lock (LastErrorInfo) {
                                                LastErrorInfo[CollectionKey] = WebDavClient.GetLastErrorMessage();
                                            }

                                            ResultFlag = false;
                                        }
                                        else {
                                            if (!MakeCollectionOk) {
                                                // A missing collection is created together with any
                                                // missing parent levels. Success is remembered, so
                                                // later passes skip this step.
                                                if (!WebDavClient.RecursiveMakeCollection(WebDavCollectionName)) {
                                                    lock (LastErrorInfo) {
                                                        LastErrorInfo[CollectionKey] = WebDavClient.GetLastErrorMessage();
                                                    }

                                                    ResultFlag = false;
                                                }
                                                else {
                                                    MakeCollectionOk = true;
                                                }
                                            }
                                        }
                                    }

                                    // This step is skipped on passes after a successful upload, so
                                    // a retry caused by a property failure does not send the file
                                    // again.
                                    if (!UploadFileOk) {
                                        if (!WebDavClient.UploadFile(TempWorkFileName, UploadFileName)) {
                                            lock (LastErrorInfo) {
                                                LastErrorInfo[CollectionKey] = WebDavClient.GetLastErrorMessage();
                                            }

                                            ResultFlag = false;

                                            // A failed upload with status 204 No Content is
                                            // treated as final. The error is logged as a possibly
                                            // incomplete upload and the loop ends without retry,
                                            // leaving the result false. Any other failed status
                                            // falls through to another pass.
                                            if (WebDavClient.GetStatusCode() == HttpStatusCode.NoContent) {
                                                if (LogFile != null)
                                                    LogFile.ReportOut(
                                                        MSSSWebDavAccessManageClass.LogTaskName, "0",
                                                        string.Format("UploadFile({0},{1},{2}) : ", LocalFileName,
                                                        UploadFileName, OriginalFileName) +
                                                        (string)LastErrorInfo[CollectionKey] +
                                                        " : ファイルを正常にアップロード出来なかった可能性があります...",
                                                        MLWLogManagerClass.LogType.ERR);

                                                break;
                                            }
                                        }
                                        else {
                                            // ResultFlag is set here, but the property update
                                            // below decides the final value for this pass.
                                            UploadFileOk = true;
                                            ResultFlag = true;
                                        }
                                    }

                                    // Runs in the same pass as a successful upload, and again on
                                    // each later pass until it succeeds.
                                    if (UploadFileOk) {
                                        if (!WebDavClient.PropPatch(
                                            UploadFileName, AfPropName, AfPropValue)) {
                                            lock (LastErrorInfo) {
                                                LastErrorInfo[CollectionKey] = WebDavClient.GetLastErrorMessage();
                                            }

                                            ResultFlag = false;
                                        }
                                        else {
                                            ResultFlag = true;
                                        }
                                    }

                                    // A failure anywhere in this pass (collection, upload or
                                    // properties) leads to another pass while passes remain.
                                    if (ResultFlag)
                                        break;
                                    else
                                        RetryCounter++;

                                    // Logged at info level after each failed pass, with the stored
                                    // error and the number of failed passes so far.
                                    if (LogFile != null)
                                        LogFile.ReportOut(
                                            MSSSWebDavAccessManageClass.LogTaskName, "0",
                                            string.Format("UploadFile({0},{1},{2}) : ", LocalFileName,
                                            UploadFileName, OriginalFileName) +
                                            (string)LastErrorInfo[CollectionKey] +
                                            " : リトライを行います..." + RetryCounter.ToString(),
                                            MLWLogManagerClass.LogType.INF);
                                }

                                // Temp file removal runs after the loop whatever the outcome. A
                                // failed delete is only logged at info level and does not change
                                // the result.
                                WebDavClient = null;

                                try {
                                    File.Delete(TempWorkFileName);
                                }
                                catch (Exception er) {
                                    if (LogFile != null)
                                        LogFile.ReportOut(
                                            MSSSWebDavAccessManageClass.LogTaskName, "0",
                                            string.Format("UploadFile({0},{1},{2}) : ", LocalFileName,
                                            UploadFileName, OriginalFileName) +
                                            "一時ファイルの削除に失敗しました。 : " + er.Message,
                                            MLWLogManagerClass.LogType.INF);
                                }
                            }
                        }
                        catch (Exception er) {
                            // Passes the exception to the outer catch, which does the logging; the
                            // finally below runs first.
                            throw (er);
                        }
                        finally {
                            // Clears the state's references to the delegate, target object, buffer
                            // and file names, so none of them stay reachable through this state
                            // object after the call.
                            if (RemoteExecuteInfo != null) {
                                RemoteExecuteInfo.RemoteAsyncDelegateUpload = null;
                                RemoteExecuteInfo.MbrBeingCalled = null;
                                RemoteExecuteInfo.DataBuffer = null;
                                RemoteExecuteInfo.LocalFileName = null;
                                RemoteExecuteInfo.WebDavFileName = null;
                                RemoteExecuteInfo = null;
                            }

                            if (RemoteDelegateUpload != null) {
                                RemoteDelegateUpload = null;
                            }

                            if (RemoteCallback != null) {
                                RemoteCallback = null;
                            }
                        }
                    }
                }
                catch (Exception er) {
                    // Any exception ends here, including lookup failures, mutex or completion
                    // timeouts and client errors. It is logged with source and stack trace,
                    // recorded for the key, and turned into a false return.
                    if (LogFile != null)
                        LogFile.ReportOut(
                            MSSSWebDavAccessManageClass.LogTaskName, "0",
                            string.Format("UploadFile({0},{1},{2}) : ", LocalFileName,
                            UploadFileName, OriginalFileName) +
                            er.Message + " : " + er.Source + " : " + er.StackTrace,
                            MLWLogManagerClass.LogType.ERR);

                    lock (LastErrorInfo) {
                        LastErrorInfo[CollectionKey] = er.Message;
                    }

                    ResultFlag = false;
                }
            }
            finally {
                // The mutex is released only if WaitOne succeeded. CtrlMutex is reset to null on
                // timeout and stays null if the exception came before the mutex was created.
                if (CtrlMutex != null) {
                    CtrlMutex.ReleaseMutex();
                    CtrlMutex = null;
                }

                // A full garbage collection is forced at the end of every call, success or
                // failure.
                GC.Collect();
            }

            return (ResultFlag);
        }

        /// <summary>
        /// バックアップオブジェクトアップロードメソッドです。
        /// </summary>
        /// <param name="CollectionKey">コレクションキー</param>
        /// <param name="LocalFileName">アップロードするローカルファイル名</param>
        /// <param name="UploadFileName">サーバにアップロードするファイル名</param>
        /// <param name="OriginalFileName">データオブジェクトの名称</param>
        /// <param name="OriginalFileStamp">データオブジェクトの作成日時</param>
        /// <param name="OriginalFileSize">データオブジェクトのファイルサイズ</param>
        /// <param name="OriginalFileHash">データオブジェクトのファイル情報ハッシュ値</param>
        /// <param name="FileAttributes">データオブジェクトのファイルアリビュート</param>
        /// <param name="DataBaseFlag">データファイルかどうかのフラグ</param>
        /// <param name="ArchiveMode">データオブジェクトのアーカイブモード（DB，BACKUP）</param>
        /// <returns>処理結果</returns>
        public bool UploadBackupFile(
            string CollectionKey, string LocalFileName, string UploadFileName,
            string OriginalFileName, string OriginalFileStamp, long OriginalFileSize, string OriginalFileHash,
            int FileAttributes, bool DataBaseFlag, string ArchiveMode) {
            // Works like UploadFile in every step except how a failed file upload is handled
            // inside the retry loop.
            IMSSSRemoteQueueClient CtrlClient = null;
            MSSSWebDavSettingInfoSet SettingInfoSet = null;
            System.Threading.Mutex CtrlMutex = null;
            string[] AfPropName = null;
            string[] AfPropValue = null;
            string WebDavCollectionName = "";
            string TempWorkFileName = "";
            byte[] OutDataBuffer = null;
            int RetryCounter = 0;
            bool MakeCollectionOk = false;
            bool UploadFileOk = false;
            bool ResultFlag = false;

            try {
                try {
                    lock (MSSSWebDavAccessManageClass.MethodBlockName) {
                        lock (AccessClients) {
                            CtrlClient = (IMSSSRemoteQueueClient)AccessClients[CollectionKey];
                        }

                        lock (AccessWebDavInfo) {
                            SettingInfoSet = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
                        }

                        // Same bound as in UploadFile: one minute plus TimeOut times Retry, with
                        // Retry counted as at least 1.
                        int WaitTime = 60000 + (SettingInfoSet.WebDavSetting[0].TimeOut * (SettingInfoSet.WebDavSetting[0].Retry > 0 ? SettingInfoSet.WebDavSetting[0].Retry : 1));
                        CtrlMutex = new System.Threading.Mutex(
                            false, MSSSWebDavAccessManageClass.MethodBlockName);
                        // On timeout the reference is cleared first, so the outer finally does not
                        // release a mutex this thread does not own.
                        if (!CtrlMutex.WaitOne(WaitTime, false)) {
                            CtrlMutex = null;

                            throw (new Exception("排他制御がタイムアウトしました。"));
                        }

                        System.AsyncCallback RemoteCallback = null;
                        UploadFileEventHandler RemoteDelegateUpload = null;
                        MSSSRemoteQueueCallBackData RemoteExecuteInfo = null;

                        try {
                            RemoteCallback = new AsyncCallback(UploadFileAsyncCallbackHandler);
                            RemoteDelegateUpload = new UploadFileEventHandler(CtrlClient.UploadFileEvent);

                            RemoteExecuteInfo = new MSSSRemoteQueueCallBackData();
                            RemoteExecuteInfo.RemoteAsyncDelegateUpload = RemoteDelegateUpload;
                            RemoteExecuteInfo.MbrBeingCalled = (MarshalByRefObject)CtrlClient;
                            RemoteExecuteInfo.LocalFileName = LocalFileName;
                            RemoteExecuteInfo.WebDavFileName = UploadFileName;
                            // The remote step is started asynchronously, and its result is read
                            // only after EndEvent below.
                            RemoteDelegateUpload.BeginInvoke(out OutDataBuffer, RemoteCallback, RemoteExecuteInfo);

                            if (!RemoteExecuteInfo.EndEvent.WaitOne(60000 +
                                (SettingInfoSet.WebDavSetting[0].TimeOut *
                                (SettingInfoSet.WebDavSetting[0].Retry > 0 ? SettingInfoSet.WebDavSetting[0].Retry : 1)),
                                false)) {
                                throw (new Exception("排他制御がタイムアウトしました。"));
                            }

                            // A remote error ends the call with that message and no WebDAV request
                            // is made.
                            if (RemoteExecuteInfo.ErrorMessage.Length > 0) {
                                lock (LastErrorInfo) {
                                    LastErrorInfo[CollectionKey] = RemoteExecuteInfo.ErrorMessage;
                                }

                                ResultFlag = false;
                            }
                            else {
                                MSSSWebDavClass WebDavClient = null;

                                // Client construction and configuration match UploadFile and use
                                // only the first setting entry.
                                if (SettingInfoSet.WebDavSetting[0].ConnectVersioningUrl.Length > 0) {
                                    WebDavClient = new MSSSWebDavClass();

                                    if (SettingInfoSet.WebDavSetting[0].WebDAVType == 0) {
                                        WebDavClient.SetConnectBaseURL(SettingInfoSet.WebDavSetting[0].ConnectUrl);
                                    }
                                    else {
                                        WebDavClient.SetConnectBaseURLEx(
                                            SettingInfoSet.WebDavSetting[0].ConnectVersioningUrl,
                                            SettingInfoSet.WebDavSetting[0].ConnectUrl,
                                            SettingInfoSet.WebDavSetting[0].ConnectCgiUrl);
                                    }

                                    WebDavClient.SetUserInfo(
                                        SettingInfoSet.WebDavSetting[0].UserID,
                                        SettingInfoSet.WebDavSetting[0].Password);
                                }
                                else {
                                    WebDavClient = new MSSSWebDavClass(
                                        SettingInfoSet.WebDavSetting[0].ConnectUrl,
                                        SettingInfoSet.WebDavSetting[0].UserID,
                                        SettingInfoSet.WebDavSetting[0].Password);
                                }

                                WebDavClient.SetProxy(GetProxySetting(SettingInfoSet));

                                WebDavClient.SetTimeOut(
                                    SettingInfoSet.WebDavSetting[0].TimeOut,
                                    SettingInfoSet.WebDavSetting[0].Retry);
                                WebDavClient.SetWebDavType(
                                    (MSSSWebDavClass.WebDAVType)SettingInfoSet.WebDavSetting[0].WebDAVType);
                                WebDavClient.SetActivityInfo(
                                    SettingInfoSet.WebDavSetting[0].ActivityName, SettingInfoSet.WebDavSetting[0].ActivityPath,
                                    SettingInfoSet.WebDavSetting[0].WorkspacePath);

                                // The file uploaded is the Temp-folder copy named after
                                // LocalFileName, which is deleted afterwards.
                                TempWorkFileName =
                                    System.AppDomain.CurrentDomain.BaseDirectory + "Temp\\" +
                                    Path.GetFileName(LocalFileName);

                                UploadFileName = UploadFileName.Replace("\\", "/");

                                // Derives the parent collection the same way as UploadFile; for
                                // example, "a/b/c.bak" gives "a/b".
                                WebDavCollectionName = UploadFileName.Replace("/", "\\");
                                WebDavCollectionName = Path.GetDirectoryName(WebDavCollectionName);
                                WebDavCollectionName = WebDavCollectionName.Replace("\\", "/");

                                // Property sets match UploadFile: three entries for plain access,
                                // six plus file repository access otherwise.
                                if (!WebDavClient.IsBaseAndSubVersionAccess()) {
                                    AfPropName = new string[3];
                                    AfPropValue = new string[3];
                                    AfPropName[0] = "originalfilename";
                                    AfPropValue[0] = OriginalFileName.Replace("&", "&amp;");
                                    if (DataBaseFlag) {
                                        AfPropName[1] = "databasefile";
                                        AfPropValue[1] = "true";
                                    }
                                    else {
                                        AfPropName[1] = "databasefile";
                                        AfPropValue[1] = "false";
                                    }
                                    AfPropName[2] = "transaction";
                                    AfPropValue[2] = "true";
                                }
                                else {
                                    AfPropName = new string[6];
                                    AfPropValue = new string[6];
                                    AfPropName[0] = "originalfilename";
                                    AfPropValue[0] = OriginalFileName.Replace("&", "&amp;");
                                    AfPropName[1] = "originalstamp";
                                    AfPropValue[1] = OriginalFileStamp;
                                    AfPropName[2] = "originalsize";
                                    AfPropValue[2] = Convert.ToString(OriginalFileSize, 10);
                                    AfPropName[3] = "originalhash";
                                    AfPropValue[3] = OriginalFileHash;
                                    AfPropName[4] = "file-attributes";
                                    AfPropValue[4] = Convert.ToString(FileAttributes, 10);
                                    AfPropName[5] = "archivemode";
                                    AfPropValue[5] = ArchiveMode;

                                    WebDavClient.SetFileRepositoryAccess(true);
                                }

                                // Allows at most Retry + 1 passes, with an Interval pause before
                                // each pass after the first.
                                while (RetryCounter <= (SettingInfoSet.WebDavSetting[0].Retry)) {
                                    if (RetryCounter > 0)
                                        System.Threading.Thread.Sleep(SettingInfoSet.WebDavSetting[0].Interval);

                                    if (WebDavClient.IsBaseAndSubVersionAccess() && !MakeCollectionOk) {
                                        // In base-and-subversion mode, the collection is checked
                                        // and created as needed until that succeeds once.
                                        if (!WebDavClient.IsExist(WebDavCollectionName + "/", out MakeCollectionOk)) {
                                            lock (LastErrorInfo) {
                                                LastErrorInfo[CollectionKey] = WebDavClient.GetLastErrorMessage();
                                            }

                                            ResultFlag = false;
                                        }
                                        else {
                                            if (!MakeCollectionOk) {
                                                if (!WebDavClient.RecursiveMakeCollection(WebDavCollectionName)) {
                                                    lock (LastErrorInfo) {
                                                        LastErrorInfo[CollectionKey] = WebDavClient.GetLastErrorMessage();
                                                    }

                                                    ResultFlag = false;
                                                }
                                                else {
                                                    MakeCollectionOk = true;
                                                }
                                            }
                                        }
                                    }

                                    if (!UploadFileOk) {
                                        // Unlike UploadFile, any failed upload here is logged as
                                        // possibly incomplete and ends the loop, whatever the
                                        // status code. The file is therefore never sent twice, and
                                        // later passes happen only after a successful upload whose
                                        // property update failed.
                                        if (!WebDavClient.UploadFile(TempWorkFileName, UploadFileName)) {
                                            lock (LastErrorInfo) {
                                                LastErrorInfo[CollectionKey] = WebDavClient.GetLastErrorMessage();
                                            }

                                            ResultFlag = false;

                                            if (LogFile != null)
                                                LogFile.ReportOut(
                                                    MSSSWebDavAccessManageClass.LogTaskName, "0",
                                                    string.Format("UploadFile({0},{1},{2}) : ", LocalFileName,
                                                    UploadFileName, OriginalFileName) +
                                                    (string)LastErrorInfo[CollectionKey] +
                                                    " : ファイルを正常にアップロード出来なかった可能性があります...",
                                                    MLWLogManagerClass.LogType.ERR);

                                            break;
                                        }
                                        else {
                                            UploadFileOk = true;
                                            ResultFlag = true;
                                        }
                                    }

                                    // After a successful upload, the properties are patched on
                                    // this pass and on each later pass until the patch succeeds.
                                    if (UploadFileOk) {
                                        if (!WebDavClient.PropPatch(
                                            UploadFileName, AfPropName, AfPropValue)) {
                                            lock (LastErrorInfo) {
                                                LastErrorInfo[CollectionKey] = WebDavClient.GetLastErrorMessage();
                                            }

                                            ResultFlag = false;
                                        }
                                        else {
                                            ResultFlag = true;
                                        }
                                    }

                                    // A successful property update ends the loop; otherwise the
                                    // pass counter advances and the retry is logged.
                                    if (ResultFlag)
                                        break;
                                    else
                                        RetryCounter++;

                                    if (LogFile != null)
                                        LogFile.ReportOut(
                                            MSSSWebDavAccessManageClass.LogTaskName, "0",
                                            string.Format("UploadFile({0},{1},{2}) : ", LocalFileName,
                                            UploadFileName, OriginalFileName) +
                                            (string)LastErrorInfo[CollectionKey] +
                                            " : リトライを行います..." + RetryCounter.ToString(),
                                            MLWLogManagerClass.LogType.INF);
                                }

                                WebDavClient = null;

                                try {
                                    // The Temp copy is removed after the loop, and a failed delete
                                    // is only logged.
                                    File.Delete(TempWorkFileName);
                                }
                                catch (Exception er) {
                                    if (LogFile != null)
                                        LogFile.ReportOut(
                                            MSSSWebDavAccessManageClass.LogTaskName, "0",
                                            string.Format("UploadFile({0},{1},{2}) : ", LocalFileName,
                                            UploadFileName, OriginalFileName) +
                                            "一時ファイルの削除に失敗しました。 : " + er.Message,
                                            MLWLogManagerClass.LogType.INF);
                                }
                            }
                        }
                        catch (Exception er) {
                            throw (er);
                        }
                        finally {
                            // Drops the references held by the callback state once the call is
                            // over.
                            if (RemoteExecuteInfo != null) {
                                RemoteExecuteInfo.RemoteAsyncDelegateUpload = null;
                                RemoteExecuteInfo.MbrBeingCalled = null;
                                RemoteExecuteInfo.DataBuffer = null;
                                RemoteExecuteInfo.LocalFileName = null;
                                RemoteExecuteInfo.WebDavFileName = null;
                                RemoteExecuteInfo = null;
                            }

                            if (RemoteDelegateUpload != null) {
                                RemoteDelegateUpload = null;
                            }

                            if (RemoteCallback != null) {
                                RemoteCallback = null;
                            }
                        }
                    }
                }
                catch (Exception er) {
                    // Exceptions are logged, stored for the key and turned into a false return, as
                    // in UploadFile.
                    if (LogFile != null)
                        LogFile.ReportOut(
                            MSSSWebDavAccessManageClass.LogTaskName, "0",
                            string.Format("UploadFile({0},{1},{2}) : ", LocalFileName,
                            UploadFileName, OriginalFileName) +
                            er.Message + " : " + er.Source + " : " + er.StackTrace,
                            MLWLogManagerClass.LogType.ERR);

                    lock (LastErrorInfo) {
                        LastErrorInfo[CollectionKey] = er.Message;
                    }

                    ResultFlag = false;
                }
            }
            finally {
                // Releases the mutex only when it was acquired, then forces a garbage collection.
                if (CtrlMutex != null) {
                    CtrlMutex.ReleaseMutex();
                    CtrlMutex = null;
                }

                GC.Collect();
            }

            return (ResultFlag);
        }

        /// <summary>
        /// テキストデータアップロードメソッドです。
        /// </summary>
        /// <param name="CollectionKey">コレクションキー</param>
        /// <param name="UploadFile">サーバにアップロードするファイル名</param>
        /// <param name="TextEncode">テキストコード種別</param>
        /// <param name="TextData">アップロードするテキストデータ</param>
        /// <returns>処理結果</returns>
        public bool UploadTextData(
            string CollectionKey, string UploadFile, System.Text.Encoding TextEncode, string TextData) {
            MSSSWebDavSettingInfoSet SettingInfoSet = null;
            System.Threading.Mutex CtrlMutex = null;
            // Each pass calls UploadTextData while this is 0, and nothing in this method changes
            // it; its value appears in the retry log text.
            int ProcessCounter = 0;
            int RetryCounter = 0;
            bool ResultFlag = false;

            try {
                try {
                    // Same in-process lock and named mutex as the file uploads. No client lookup
                    // is needed because there is no remote step.
                    lock (MSSSWebDavAccessManageClass.MethodBlockName) {
                        lock (AccessWebDavInfo) {
                            SettingInfoSet = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
                        }

                        // A missing setting set throws here and becomes a false result through the
                        // catch below.
                        int WaitTime = 60000 + (SettingInfoSet.WebDavSetting[0].TimeOut * (SettingInfoSet.WebDavSetting[0].Retry > 0 ? SettingInfoSet.WebDavSetting[0].Retry : 1));
                        CtrlMutex = new System.Threading.Mutex(
                            false, MSSSWebDavAccessManageClass.MethodBlockName);
                        if (!CtrlMutex.WaitOne(WaitTime, false)) {
                            CtrlMutex = null;

                            throw (new Exception("排他制御がタイムアウトしました。"));
                        }

                        // Configured like the file-upload client, but without activity
                        // information.
                        MSSSWebDavClass WebDavClient = null;

                        if (SettingInfoSet.WebDavSetting[0].ConnectVersioningUrl.Length > 0) {
                            WebDavClient = new MSSSWebDavClass();

                            if (SettingInfoSet.WebDavSetting[0].WebDAVType == 0) {
                                WebDavClient.SetConnectBaseURL(SettingInfoSet.WebDavSetting[0].ConnectUrl);
                            }
                            else {
                                WebDavClient.SetConnectBaseURLEx(
                                    SettingInfoSet.WebDavSetting[0].ConnectVersioningUrl,
                                    SettingInfoSet.WebDavSetting[0].ConnectUrl,
                                    SettingInfoSet.WebDavSetting[0].ConnectCgiUrl);
                            }

                            WebDavClient.SetUserInfo(
                                SettingInfoSet.WebDavSetting[0].UserID,
                                SettingInfoSet.WebDavSetting[0].Password);
                        }
                        else {
                            WebDavClient = new MSSSWebDavClass(
                                SettingInfoSet.WebDavSetting[0].ConnectUrl,
                                SettingInfoSet.WebDavSetting[0].UserID,
                                SettingInfoSet.WebDavSetting[0].Password);
                        }

                        WebDavClient.SetProxy(GetProxySetting(SettingInfoSet));

                        WebDavClient.SetTimeOut(
                            SettingInfoSet.WebDavSetting[0].TimeOut,
                            SettingInfoSet.WebDavSetting[0].Retry);
                        WebDavClient.SetWebDavType(
                            (MSSSWebDavClass.WebDAVType)SettingInfoSet.WebDavSetting[0].WebDAVType);

                        // Switches to file repository access in base-and-subversion mode, matching
                        // the file uploads.
                        if (WebDavClient.IsBaseAndSubVersionAccess())
                            WebDavClient.SetFileRepositoryAccess(true);

                        // Makes up to Retry + 1 attempts; with Retry 1 there are two attempts and
                        // one Interval pause between them.
                        while (RetryCounter <= (SettingInfoSet.WebDavSetting[0].Retry)) {
                            if (RetryCounter > 0)
                                System.Threading.Thread.Sleep(SettingInfoSet.WebDavSetting[0].Interval);

                            if (ProcessCounter == 0) {
                                // The client receives the target path, the encoding and the text
                                // in one call, so no local or temp file is involved.
                                ResultFlag = WebDavClient.UploadTextData(
                                    UploadFile, TextEncode, TextData);

                                if (ResultFlag)
                                    break;
                            }

                            // After a failed attempt, the client's last error becomes the stored
                            // error for the key before the retry is logged.
                            if (!ResultFlag) {
                                lock (LastErrorInfo) {
                                    LastErrorInfo[CollectionKey] = WebDavClient.GetLastErrorMessage();
                                }
                            }
                            RetryCounter++;

                            if (LogFile != null)
                                LogFile.ReportOut(
                                    MSSSWebDavAccessManageClass.LogTaskName, "0",
                                    string.Format("UploadTextData() 処理カウンタ(" + ProcessCounter + ") : ") +
                                    (string)LastErrorInfo[CollectionKey] +
                                    " : リトライを行います..." + RetryCounter.ToString(),
                                    MLWLogManagerClass.LogType.INF);
                        }

                        // The client is released after the loop; the result is the outcome of the
                        // last attempt.
                        WebDavClient = null;
                    }
                }
                catch (Exception er) {
                    // Any exception, including a mutex timeout, is logged with source and stack
                    // trace and stored for the key, and the method returns false.
                    if (LogFile != null)
                        LogFile.ReportOut(
                            MSSSWebDavAccessManageClass.LogTaskName, "0",
                            string.Format("UploadTextData() : ") +
                            er.Message + " : " + er.Source + " : " + er.StackTrace,
                            MLWLogManagerClass.LogType.ERR);

                    lock (LastErrorInfo) {
                        LastErrorInfo[CollectionKey] = er.Message;
                    }

                    ResultFlag = false;
                }
            }
            finally {
                // Releases the mutex only when WaitOne succeeded. Unlike the file uploads, no
                // garbage collection is forced here.
                if (CtrlMutex != null) {
                    CtrlMutex.ReleaseMutex();
                    CtrlMutex = null;
                }
            }

            return (ResultFlag);
        }
    }
}
