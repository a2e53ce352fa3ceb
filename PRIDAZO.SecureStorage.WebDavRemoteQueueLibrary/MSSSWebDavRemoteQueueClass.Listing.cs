/*
 * Runs WebDAV listing, version-report, transfer and name-lookup requests for remote callers. Each
 * request is keyed by a collection key, which selects stored connection settings, a remote queue
 * client and a slot in the shared LastErrorInfo table. Every method follows the same path: read
 * the settings under locks, serialize with an in-process lock plus a named system mutex, and
 * configure a fresh MSSSWebDavClass. It then calls the library (in a retry loop for all but
 * DavTransfer), records failures in LastErrorInfo and the log, releases the mutex in a finally
 * block, forces a garbage collection and returns. Exceptions raised inside the work are caught and
 * become a null or false return.
 */
using System;
using System.ServiceProcess;
using PRIDAZO.SecureStorage.WebDavLibrary;

namespace PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary
{
    public partial class MSSSWebDavRemoteQueueClass : MarshalByRefObject
    {
        /// <summary>
        /// Lists the entries under TargetCollection, as they stood at the baseline named by
        /// VersionLabel when one is given, or at the plain connect URL when the label is empty. On
        /// failure it returns null and leaves the reason in LastErrorInfo[CollectionKey]. When
        /// CallBackEvent is true, the library receives NotifyCallbackEvent and this key's remote
        /// queue client, so it can raise notifications through them while it builds the list.
        /// </summary>
        public PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavFileListSet FileList(
                                             string CollectionKey, 
                                             string TargetCollection, 
                                             string VersionLabel, 
                                             bool RecursiveSearch,
                                             bool DetailInfo,
                                             bool CallBackEvent)
        {
            IMSSSRemoteQueueClient RemoteQueueClient = null;
            PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavFileListSet RetFileList = null;
            MSSSWebDavSettingInfoSet WebDavSettingInfo = null;
            PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass WebDavObj;
            // These are filled by the two version-lookup stages. BaseLinePath stays empty when no
            // label is given, and that later leaves the client's base URL unchanged.
            string VersionControledPath = "";
            string BaseLinePath = "";
            string CheckedInVersion = "";
            int RetryCount = 0;
            // Index of the next stage to run (0 = find the versioned path, 1 = find the baseline,
            // 2 = list). It keeps its value across retries, so a stage that already succeeded is
            // not repeated on the next attempt.
            int FunctionNo = 0;
            // Stays null until WaitOne succeeds, so the finally block only releases a mutex that
            // this thread owns.
            System.Threading.Mutex MethodMutex = null;

            // The inner catch turns any exception into a null result, and the outer finally runs
            // after it. The mutex is therefore released on success, on failure and after a caught
            // timeout.
            try
            {
                try
                {
                    // This in-process lock and the named mutex below use the same name. Calls are
                    // serialized between threads here and, through the operating-system mutex,
                    // with anything else that opens that name. All four methods in this file use
                    // it, so they never overlap.
                    lock (MSSSWebDavAccessManageClass.MethodBlockName)
                    {
                        // The queue client and the settings are looked up by the same key, each
                        // under its own table's lock.
                        lock (AccessClients) RemoteQueueClient = (IMSSSRemoteQueueClient)AccessClients[CollectionKey];
                        lock (AccessWebDavInfo) WebDavSettingInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];

                        // The wait allows one minute plus one library timeout per retry, with at
                        // least one timeout counted. For example, TimeOut 30000 and Retry 3 give
                        // 60000 + 30000 * 3 = 150000 ms; Retry 0 gives 60000 + 30000 = 90000 ms.
                        int WaitTime = 60000 + WebDavSettingInfo.WebDavSetting[0].TimeOut * (WebDavSettingInfo.WebDavSetting[0].Retry > 0 ? WebDavSettingInfo.WebDavSetting[0].Retry : 1);
                        // The mutex is opened without initial ownership, and WaitOne acquires it.
                        // The false argument to WaitOne only concerns leaving a synchronization
                        // context before the wait.
                        MethodMutex = new System.Threading.Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
                        if (!MethodMutex.WaitOne(WaitTime, false))
                        {
                            // Cleared before throwing so the finally block skips ReleaseMutex,
                            // which throws when the calling thread does not own the mutex.
                            MethodMutex = null;
                            throw new Exception("排他制御がタイムアウトしました。");
                        }
                        
                        WebDavObj = null;
                        // A non-empty versioning URL selects the default constructor followed by
                        // explicit URL and credential setup. Otherwise the URL and credentials go
                        // straight into the constructor.
                        if (WebDavSettingInfo.WebDavSetting[0].ConnectVersioningUrl.Length != 0)
                        {
                            WebDavObj = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass();
                            // Type 0 registers only the plain connect URL. Any other type
                            // registers the versioning, connect and CGI URLs together.
                            if (WebDavSettingInfo.WebDavSetting[0].WebDAVType == 0)
                            {
                                WebDavObj.SetConnectBaseURL(WebDavSettingInfo.WebDavSetting[0].ConnectUrl);
                            }
                            else
                            {
                                WebDavObj.SetConnectBaseURLEx(
                                    WebDavSettingInfo.WebDavSetting[0].ConnectVersioningUrl,
                                    WebDavSettingInfo.WebDavSetting[0].ConnectUrl,
                                    WebDavSettingInfo.WebDavSetting[0].ConnectCgiUrl);
                            }
                            WebDavObj.SetUserInfo(
                                WebDavSettingInfo.WebDavSetting[0].UserID,
                                WebDavSettingInfo.WebDavSetting[0].Password);
                        }
                        else
                        {
                            WebDavObj = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass(
                                WebDavSettingInfo.WebDavSetting[0].ConnectUrl,
                                WebDavSettingInfo.WebDavSetting[0].UserID,
                                WebDavSettingInfo.WebDavSetting[0].Password);
                        }
                        // The proxy, timeout and retry, server type and activity settings are
                        // applied the same way on both construction paths. WebDAVType is stored as
                        // an integer and cast to the library's enum.
                        WebDavObj.SetProxy(GetProxySetting(WebDavSettingInfo));
                        WebDavObj.SetTimeOut(
                            WebDavSettingInfo.WebDavSetting[0].TimeOut,
                            WebDavSettingInfo.WebDavSetting[0].Retry);
                        WebDavObj.SetWebDavType(
                            (PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass.WebDAVType)WebDavSettingInfo.WebDavSetting[0].WebDAVType);
                        WebDavObj.SetActivityInfo(
                            WebDavSettingInfo.WebDavSetting[0].ActivityName,
                            WebDavSettingInfo.WebDavSetting[0].ActivityPath,
                            WebDavSettingInfo.WebDavSetting[0].WorkspacePath);

                        // Backslashes become forward slashes so a Windows-style path can be sent
                        // as a WebDAV path; for example, "docs\sub" becomes "docs/sub".
                        TargetCollection = TargetCollection.Replace("\\", "/");
                        // Runs at most Retry + 1 attempts, with RetryCount counting from 0 through
                        // Retry. For example, Retry 2 allows three attempts.
                        while (RetryCount <= WebDavSettingInfo.WebDavSetting[0].Retry)
                        {
                            if (RetryCount > 0)
                            {
                                // The pause of Interval milliseconds comes before every attempt
                                // except the first.
                                System.Threading.Thread.Sleep(WebDavSettingInfo.WebDavSetting[0].Interval);
                            }

                            if (FunctionNo == 0)
                            {
                                // Without a label, stages 0 and 1 simply advance FunctionNo, and
                                // the same attempt goes on to the listing stage.
                                if (VersionLabel.Length != 0)
                                {
                                    // The versioned path is always looked up from the root. A
                                    // failure records the library's message and falls through to
                                    // the retry count, leaving FunctionNo at 0.
                                    if (!WebDavObj.GetVersionControlled("/", out VersionControledPath))
                                    {
                                        lock (LastErrorInfo) LastErrorInfo[CollectionKey] = WebDavObj.GetLastErrorMessage();
                                    }
                                    else FunctionNo++;
                                }
                                else FunctionNo++;
                            }

                            if (FunctionNo == 1)
                            {
                                if (VersionLabel.Length != 0)
                                {
                                    // Resolves the label against the versioned path found in stage
                                    // 0. It yields the baseline path used to rebase the URL, plus
                                    // a checked-in version that this method does not use further.
                                    if (!WebDavObj.GetBaseLineCollection(VersionControledPath, VersionLabel, out BaseLinePath, out CheckedInVersion))
                                    {
                                        lock (LastErrorInfo) LastErrorInfo[CollectionKey] = WebDavObj.GetLastErrorMessage();
                                    }
                                    else FunctionNo++;
                                }
                                else FunctionNo++;
                            }

                            if (FunctionNo == 2)
                            {
                                // With a baseline, the client is re-pointed at the versioning URL
                                // with BaseLinePath appended, or at the connect URL with it
                                // appended when no versioning URL exists. TargetCollection is then
                                // resolved inside that baseline. Repeating this on a retry sets
                                // the same value again.
                                if (BaseLinePath.Length != 0)
                                {
                                    if (WebDavSettingInfo.WebDavSetting[0].ConnectVersioningUrl.Length != 0)
                                    {
                                        WebDavObj.SetConnectBaseURL(
                                            WebDavSettingInfo.WebDavSetting[0].ConnectVersioningUrl + BaseLinePath);
                                    }
                                    else
                                    {
                                        WebDavObj.SetConnectBaseURL(
                                            WebDavSettingInfo.WebDavSetting[0].ConnectUrl + BaseLinePath);
                                    }
                                }
                                // The delegate and client are passed only when the caller asked
                                // for callbacks. Otherwise the three-argument overload is used.
                                if (CallBackEvent)
                                {
                                    RetFileList = WebDavObj.FileList(TargetCollection, RecursiveSearch, DetailInfo,
                                                                         new PRIDAZO.SecureStorage.WebDavLibrary.MSSSNotifyCallBackEvent(NotifyCallbackEvent), 
                                                                         RemoteQueueClient);
                                }
                                else
                                {
                                    RetFileList = WebDavObj.FileList(TargetCollection, RecursiveSearch, DetailInfo);
                                }
                                // A null list counts as failure. The message is stored and the
                                // loop continues, while a non-null list ends the loop at once.
                                if (RetFileList == null)
                                {
                                    lock (LastErrorInfo) LastErrorInfo[CollectionKey] = WebDavObj.GetLastErrorMessage();
                                }
                                if (RetFileList != null) break;
                            }

                            // The warning is written after every failed attempt, including the
                            // last one, so the final count in the log equals the number of
                            // attempts made. When all attempts fail, the loop ends with
                            // RetFileList null and the last message in LastErrorInfo.
                            RetryCount++;
                            if (LogFile != null)
                            {
                                LogFile.ReportOut(
                                    MSSSWebDavAccessManageClass.LogTaskName,
                                    "0",
                                    "FileList(" + TargetCollection + "," +
                                                  VersionLabel + "," +
                                                  RecursiveSearch.ToString() + "," +
                                                  DetailInfo.ToString() + ") : " +
                                    (string)LastErrorInfo[CollectionKey] +
                                    " : リトライを行います..." + RetryCount.ToString(),
                                    PRIDAZO.AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.WARN);
                            }
                        }
                        WebDavObj = null;
                    }
                }
                catch (Exception Ex)
                {
                    // Exceptions from any step, including the mutex timeout and the library calls,
                    // are logged as ERROR with message, source and stack trace.
                    if (LogFile != null)
                    {
                        LogFile.ReportOut(
                            MSSSWebDavAccessManageClass.LogTaskName,
                            "0",
                            "FileList(" + TargetCollection + ") : " +
                            Ex.Message + " : " +
                            Ex.Source + " : " +
                            Ex.StackTrace,
                            PRIDAZO.AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.ERROR);
                    }
                    // The exception message replaces any message an earlier attempt stored, so
                    // callers read the cause that stopped the call.
                    lock (LastErrorInfo) LastErrorInfo[CollectionKey] = Ex.Message;
                    RetFileList = null;
                }
            }
            finally
            {
                if (MethodMutex != null)
                {
                    // Releasing in finally hands the named mutex to the next waiting caller in any
                    // process, whatever the outcome.
                    MethodMutex.ReleaseMutex();
                    MethodMutex = null;
                }
            }
            
            // A full garbage collection is forced on every return path, after the mutex has been
            // released.
            System.GC.Collect();
            return (RetFileList);
        }


        /// <summary>
        /// Reports changes between two versions of the repository's checked-in baseline. An empty
        /// set means no versioned path or a checked-in version of "0", and null means failure. With
        /// NewOnlyFlag set, only the current checked-in version is reported. Otherwise a blank
        /// MaxVersion becomes the current version and a blank MinVersion becomes "1". This method
        /// takes no callback and does not look up the queue client.
        /// </summary>
        public PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavFileListSet ReportList(
            string CollectionKey,
            string MinVersion, 
            string MaxVersion,
            bool NewOnlyFlag,
            bool ChangePaths)
        {
            PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavFileListSet RetFileList = null;
            MSSSWebDavSettingInfoSet WebDavSettingInfo = null;
            PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass WebDavObj;

            string VersionControledPath = "";
            string BaseLinePath = "";
            // BaseLineLabel receives the first output of GetBaseLineCollection. It, rather than
            // BaseLinePath, is what identifies the baseline to the final report call.
            string BaseLineLabel = "";
            string CheckedInVersion = "";
            // The caller's bounds start as the report range, and stage 3 may replace either one.
            string ReportVersionNew = MaxVersion;
            string ReportVersionOld = MinVersion;
            int RetryCount = 0;
            int FunctionNo = 0;
            System.Threading.Mutex MethodMutex = null;
            try
            {
                try
                {
                    lock (MSSSWebDavAccessManageClass.MethodBlockName)
                    {
                        lock (AccessWebDavInfo) WebDavSettingInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];

                        // The wait is sized and acquired in the same way as in FileList, under the
                        // same in-process lock and mutex name.
                        int WaitTime = 60000 + WebDavSettingInfo.WebDavSetting[0].TimeOut * (WebDavSettingInfo.WebDavSetting[0].Retry > 0 ? WebDavSettingInfo.WebDavSetting[0].Retry : 1);
                        MethodMutex = new System.Threading.Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
                        if (!MethodMutex.WaitOne(WaitTime, false))
                        {
                            MethodMutex = null;
                            throw new Exception("排他制御がタイムアウトしました。");
                        }

                        WebDavObj = null;
                        if (WebDavSettingInfo.WebDavSetting[0].ConnectVersioningUrl.Length != 0)
                        {
                            WebDavObj = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass();
                            if (WebDavSettingInfo.WebDavSetting[0].WebDAVType == 0)
                            {
                                WebDavObj.SetConnectBaseURL(WebDavSettingInfo.WebDavSetting[0].ConnectUrl);
                            }
                            else
                            {
                                WebDavObj.SetConnectBaseURLEx(
                                    WebDavSettingInfo.WebDavSetting[0].ConnectVersioningUrl,
                                    WebDavSettingInfo.WebDavSetting[0].ConnectUrl,
                                    WebDavSettingInfo.WebDavSetting[0].ConnectCgiUrl);
                            }
                            WebDavObj.SetUserInfo(
                                WebDavSettingInfo.WebDavSetting[0].UserID,
                                WebDavSettingInfo.WebDavSetting[0].Password);
                        }
                        else
                        {
                            WebDavObj = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass(
                                WebDavSettingInfo.WebDavSetting[0].ConnectUrl,
                                WebDavSettingInfo.WebDavSetting[0].UserID,
                                WebDavSettingInfo.WebDavSetting[0].Password);
                        }
                        WebDavObj.SetProxy(GetProxySetting(WebDavSettingInfo));
                        WebDavObj.SetTimeOut(
                            WebDavSettingInfo.WebDavSetting[0].TimeOut,
                            WebDavSettingInfo.WebDavSetting[0].Retry);
                        WebDavObj.SetWebDavType(
                            (PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass.WebDAVType)WebDavSettingInfo.WebDavSetting[0].WebDAVType);
                        WebDavObj.SetActivityInfo(
                            WebDavSettingInfo.WebDavSetting[0].ActivityName,
                            WebDavSettingInfo.WebDavSetting[0].ActivityPath,
                            WebDavSettingInfo.WebDavSetting[0].WorkspacePath);

                        // Four stages (versioned path, checked-in resource, baseline, report)
                        // share one attempt budget of Retry + 1. FunctionNo again keeps completed
                        // stages from running a second time.
                        while (RetryCount <= WebDavSettingInfo.WebDavSetting[0].Retry)
                        {
                            if (RetryCount > 0)
                            {
                                System.Threading.Thread.Sleep(WebDavSettingInfo.WebDavSetting[0].Interval);
                            }

                            if (FunctionNo == 0)
                            {
                                // Unlike FileList, the versioned-path lookup always runs here
                                // because the report needs the baseline.
                                if (!WebDavObj.GetVersionControlled("/", out VersionControledPath))
                                {
                                    lock (LastErrorInfo) LastErrorInfo[CollectionKey] = WebDavObj.GetLastErrorMessage();
                                }
                                else
                                {
                                    FunctionNo++;
                                    // A successful lookup that returns an empty path means there
                                    // is nothing under version control. The method returns an
                                    // empty set immediately, without a warning.
                                    if (VersionControledPath.Length == 0)
                                    {
                                        RetFileList = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavFileListSet();
                                        break;
                                    }
                                }
                            }

                            if (FunctionNo == 1)
                            {
                                // The checked-in resource of the versioned path is written into
                                // BaseLinePath and becomes the input to the baseline lookup.
                                if (!WebDavObj.GetCheckedIn(VersionControledPath, out BaseLinePath))
                                {
                                    lock (LastErrorInfo) LastErrorInfo[CollectionKey] = WebDavObj.GetLastErrorMessage();
                                }
                                else FunctionNo++;
                            }

                            if (FunctionNo == 2)
                            {
                                // An empty label asks for the baseline of the checked-in resource
                                // itself. This yields the label used by the report and the current
                                // checked-in version number.
                                if (!WebDavObj.GetBaseLineCollection(
                                    BaseLinePath,
                                    "",
                                    out BaseLineLabel,
                                    out CheckedInVersion))
                                {
                                    lock (LastErrorInfo) LastErrorInfo[CollectionKey] = WebDavObj.GetLastErrorMessage();
                                }
                                else
                                {
                                    FunctionNo++;
                                    // Version "0" means nothing has been checked in yet, so an
                                    // empty set is returned instead of requesting a report.
                                    if (CheckedInVersion.CompareTo("0") == 0)
                                    {
                                        RetFileList = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavFileListSet();
                                        break;
                                    }
                                }
                            }
                            if (FunctionNo == 3)
                            {
                                // For example, with checked-in version "7": NewOnlyFlag gives the
                                // range 7..7, and blank bounds without the flag give 1..7. Bounds
                                // that the caller supplied are kept as given, and NewOnlyFlag
                                // overrides them.
                                if (NewOnlyFlag)
                                {
                                    ReportVersionNew = CheckedInVersion;
                                    ReportVersionOld = CheckedInVersion;
                                }
                                else
                                {
                                    if (MaxVersion.Length == 0) ReportVersionNew = CheckedInVersion;
                                    if (MinVersion.Length == 0) ReportVersionOld = "1";
                                }
                                // The newer bound is passed before the older one, and ChangePaths
                                // is forwarded unchanged. A null result is treated as a failed
                                // attempt and retried from this stage only.
                                RetFileList = WebDavObj.ReportList(BaseLineLabel, ReportVersionNew, ReportVersionOld, ChangePaths);
                                if (RetFileList == null)
                                {
                                    lock (LastErrorInfo) LastErrorInfo[CollectionKey] = WebDavObj.GetLastErrorMessage();
                                }
                                if (RetFileList != null) break;
                            }

                            RetryCount++;
                            // This warning carries only the stored error and the attempt count,
                            // with no arguments.
                            if (LogFile != null)
                            {
                                LogFile.ReportOut(
                                    MSSSWebDavAccessManageClass.LogTaskName,
                                    "0",
                                    "ReportList() : " +
                                    (string)LastErrorInfo[CollectionKey] +
                                    " : リトライを行います..." + RetryCount.ToString(),
                                    PRIDAZO.AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.WARN);
                            }
                        }
                        WebDavObj = null;
                    }
                }
                catch (Exception Ex)
                {
                    if (LogFile != null)
                    {
                        // As in FileList, a caught exception is logged with source and stack
                        // trace, and the method returns null.
                        LogFile.ReportOut(
                            MSSSWebDavAccessManageClass.LogTaskName,
                            "0",
                            "ReportList() : " +
                            Ex.Message + " : " +
                            Ex.Source + " : " +
                            Ex.StackTrace,
                            PRIDAZO.AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.ERROR);
                    }
                    lock (LastErrorInfo) LastErrorInfo[CollectionKey] = Ex.Message;
                    RetFileList = null;
                }
            }
            finally
            {
                if (MethodMutex != null)
                {
                    MethodMutex.ReleaseMutex();
                    MethodMutex = null;
                }
            }
            // Collection is forced after the mutex is released, on every path.
            System.GC.Collect();
            return (RetFileList);
        }


        /// <summary>
        /// Performs one transfer described by TransferInfo and returns true on success. On failure
        /// it returns false with the reason stored under the key. There is no retry loop here, so a
        /// failed call is logged once as ERROR.
        /// </summary>
        public bool DavTransfer(string CollectionKey,
                                PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavTransferSettingClass TransferInfo, 
                                bool CallBackEvent)
        {
            IMSSSRemoteQueueClient RemoteQueueClient = null;
            MSSSWebDavSettingInfoSet WebDavSettingInfo = null;
            PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass WebDavObj;
            bool RetValue = false;
            System.Threading.Mutex MethodMutex = null;
            
            try
            {
                try
                {
                    lock (MSSSWebDavAccessManageClass.MethodBlockName)
                    {
                        // The queue client is needed only when CallBackEvent is true, but it is
                        // read unconditionally along with the settings.
                        lock (AccessClients) RemoteQueueClient = (IMSSSRemoteQueueClient)AccessClients[CollectionKey];
                        lock (AccessWebDavInfo) WebDavSettingInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
                        // The wait is sized the same way as in the other methods, even though only
                        // a single library call follows.
                        int WaitTime = 60000 + WebDavSettingInfo.WebDavSetting[0].TimeOut * (WebDavSettingInfo.WebDavSetting[0].Retry > 0 ? WebDavSettingInfo.WebDavSetting[0].Retry : 1);
                        MethodMutex = new System.Threading.Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
                        if (!MethodMutex.WaitOne(WaitTime, false))
                        {
                            MethodMutex = null;
                            throw new Exception("排他制御がタイムアウトしました。");
                        }
                        
                        // The client is always built with the extended three-URL setup, whatever
                        // ConnectVersioningUrl and WebDAVType hold. No activity information is set
                        // before the transfer.
                        WebDavObj = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass();
                        WebDavObj.SetConnectBaseURLEx(
                            WebDavSettingInfo.WebDavSetting[0].ConnectVersioningUrl,
                            WebDavSettingInfo.WebDavSetting[0].ConnectUrl,
                            WebDavSettingInfo.WebDavSetting[0].ConnectCgiUrl);
                        WebDavObj.SetUserInfo(
                            WebDavSettingInfo.WebDavSetting[0].UserID,
                            WebDavSettingInfo.WebDavSetting[0].Password);
                        WebDavObj.SetTimeOut(
                            WebDavSettingInfo.WebDavSetting[0].TimeOut,
                            WebDavSettingInfo.WebDavSetting[0].Retry);
                        WebDavObj.SetWebDavType(
                            (PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass.WebDAVType)WebDavSettingInfo.WebDavSetting[0].WebDAVType);

                        if (CallBackEvent)
                        {
                            // The transfer runs against the root path "/", and the queue client is
                            // passed so the library can raise notifications through
                            // NotifyCallbackEvent.
                            RetValue = WebDavObj.DavTransfer(
                                TransferInfo,
                                "/",
                                new PRIDAZO.SecureStorage.WebDavLibrary.MSSSNotifyCallBackEvent(NotifyCallbackEvent),
                                RemoteQueueClient);
                        }
                        else
                        {
                            // Without callbacks, both the delegate and the client are passed as
                            // null.
                            RetValue = WebDavObj.DavTransfer(
                                TransferInfo,
                                "/",
                                null, null);
                        }
                        // A false return stores the library's message and logs it with the source
                        // and destination URLs.
                        if (!RetValue)
                        {
                            lock (LastErrorInfo) LastErrorInfo[CollectionKey] = WebDavObj.GetLastErrorMessage();
                            if (LogFile != null)
                            {
                                LogFile.ReportOut(
                                    MSSSWebDavAccessManageClass.LogTaskName,
                                    "0",
                                    "DavTransfer(" + TransferInfo.SourceURL + "," +
                                                     TransferInfo.DestinationURL + ") : " +
                                    (string)LastErrorInfo[CollectionKey],
                                    PRIDAZO.AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.ERROR);
                            }
                        }
                        WebDavObj = null;
                    }
                }
                catch (Exception Ex)
                {
                    if (LogFile != null)
                    {
                        LogFile.ReportOut(
                            MSSSWebDavAccessManageClass.LogTaskName,
                            "0",
                            "DavTransfer(" + TransferInfo.SourceURL + "," +
                                             TransferInfo.DestinationURL + ") : " +
                            Ex.Message + " : " +
                            Ex.Source + " : " +
                            Ex.StackTrace,
                            PRIDAZO.AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.ERROR);
                    }
                    // A caught exception overrides any library message and forces the result to
                    // false.
                    lock (LastErrorInfo) LastErrorInfo[CollectionKey] = Ex.Message;
                    RetValue = false;
                }
            }
            finally
            {
                if (MethodMutex != null)
                {
                    MethodMutex.ReleaseMutex();
                    MethodMutex = null;
                }
            }

            // Collection is forced on every path, after the mutex has been released.
            System.GC.Collect();
            return (RetValue);
        }


        /// <summary>
        /// Resolves TargetFile through the library's OriginalNameToPhysicalList and returns the
        /// list it produces. The method retries until it gets a non-null list or the budget runs
        /// out, and returns null after the last failure or after a caught exception.
        /// </summary>
        public System.Collections.ArrayList OriginalNameToPhysicalList(string CollectionKey, string TargetFile)
        {
            System.Collections.ArrayList RetValue = null;
            MSSSWebDavSettingInfoSet WebDavSettingInfo = null;
            int RetryCount = 0;
            System.Threading.Mutex MethodMutex = null;

            try
            {
                try
                {
                    lock (MSSSWebDavAccessManageClass.MethodBlockName)
                    {
                        lock (AccessWebDavInfo) WebDavSettingInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];

                        // The mutex wait is sized as in the methods above.
                        int WaitTime = 60000 + WebDavSettingInfo.WebDavSetting[0].TimeOut * (WebDavSettingInfo.WebDavSetting[0].Retry > 0 ? WebDavSettingInfo.WebDavSetting[0].Retry : 1);
                        MethodMutex = new System.Threading.Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
                        if (!MethodMutex.WaitOne(WaitTime, false))
                        {
                            MethodMutex = null;
                            throw new Exception("排他制御がタイムアウトしました。");
                        }

                        // The client is configured exactly as in FileList, including proxy and
                        // activity settings.
                        PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass WebDavObj = null;
                        if (WebDavSettingInfo.WebDavSetting[0].ConnectVersioningUrl.Length != 0)
                        {
                            WebDavObj = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass();
                            if (WebDavSettingInfo.WebDavSetting[0].WebDAVType == 0)
                            {
                                WebDavObj.SetConnectBaseURL(WebDavSettingInfo.WebDavSetting[0].ConnectUrl);
                            }
                            else
                            {
                                WebDavObj.SetConnectBaseURLEx(
                                    WebDavSettingInfo.WebDavSetting[0].ConnectVersioningUrl,
                                    WebDavSettingInfo.WebDavSetting[0].ConnectUrl,
                                    WebDavSettingInfo.WebDavSetting[0].ConnectCgiUrl);
                            }
                            WebDavObj.SetUserInfo(
                                WebDavSettingInfo.WebDavSetting[0].UserID,
                                WebDavSettingInfo.WebDavSetting[0].Password);
                        }
                        else
                        {
                            WebDavObj = new PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass(
                                WebDavSettingInfo.WebDavSetting[0].ConnectUrl,
                                WebDavSettingInfo.WebDavSetting[0].UserID,
                                WebDavSettingInfo.WebDavSetting[0].Password);
                        }
                        WebDavObj.SetProxy(GetProxySetting(WebDavSettingInfo));
                        WebDavObj.SetTimeOut(
                            WebDavSettingInfo.WebDavSetting[0].TimeOut,
                            WebDavSettingInfo.WebDavSetting[0].Retry);
                        WebDavObj.SetWebDavType(
                            (PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass.WebDAVType)WebDavSettingInfo.WebDavSetting[0].WebDAVType);
                        WebDavObj.SetActivityInfo(
                            WebDavSettingInfo.WebDavSetting[0].ActivityName,
                            WebDavSettingInfo.WebDavSetting[0].ActivityPath,
                            WebDavSettingInfo.WebDavSetting[0].WorkspacePath);

                        // Slashes are normalized once, before the retries, so every attempt and
                        // log line uses the converted name.
                        TargetFile = TargetFile.Replace("\\", "/");
                        // The library is switched to file-repository access only when it reports
                        // base-and-sub-version access. The switch is made before the retry loop,
                        // so every attempt uses the same mode.
                        if (WebDavObj.IsBaseAndSubVersionAccess())
                        {
                            WebDavObj.SetFileRepositoryAccess(true);
                        }
                        // Retry + 1 attempts are allowed, with Interval milliseconds of sleep
                        // before each attempt after the first.
                        while (RetryCount <= WebDavSettingInfo.WebDavSetting[0].Retry)
                        {
                            if (RetryCount > 0)
                            {
                                System.Threading.Thread.Sleep(WebDavSettingInfo.WebDavSetting[0].Interval);
                            }
                            // Only a null return counts as failure. An empty list ends the loop as
                            // a success.
                            RetValue = WebDavObj.OriginalNameToPhysicalList(TargetFile);
                            if (RetValue == null)
                            {
                                lock (LastErrorInfo) LastErrorInfo[CollectionKey] = WebDavObj.GetLastErrorMessage();
                            }
                            if (RetValue != null) break;

                            RetryCount++;
                            // The warning carries the converted file name, the stored error and
                            // the number of attempts so far.
                            if (LogFile != null)
                            {
                                LogFile.ReportOut(
                                    MSSSWebDavAccessManageClass.LogTaskName,
                                    "0",
                                    "OriginalNameToPhysicalList(" + TargetFile + ") : " +
                                    (string)LastErrorInfo[CollectionKey] +
                                    " : リトライを行います..." + RetryCount.ToString(),
                                    PRIDAZO.AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.WARN);
                            }
                        }
                        WebDavObj = null;
                    }
                }
                catch (Exception Ex)
                {
                    if (LogFile != null)
                    {
                        LogFile.ReportOut(
                            MSSSWebDavAccessManageClass.LogTaskName,
                            "0",
                            "OriginalNameToPhysicalList(" + TargetFile + ") : " +
                            Ex.Message + " : " +
                            Ex.Source + " : " +
                            Ex.StackTrace,
                            PRIDAZO.AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.ERROR);
                    }
                    // The exception message is stored under the key, and the result is forced to
                    // null.
                    lock (LastErrorInfo) LastErrorInfo[CollectionKey] = Ex.Message;
                    RetValue = null;
                }
            }
            finally
            {
                if (MethodMutex != null)
                {
                    MethodMutex.ReleaseMutex();
                    MethodMutex = null;
                }
            }

            // A full collection runs before the list is returned, as in the other three methods.
            System.GC.Collect();
            return (RetValue);
        }
    }
}
