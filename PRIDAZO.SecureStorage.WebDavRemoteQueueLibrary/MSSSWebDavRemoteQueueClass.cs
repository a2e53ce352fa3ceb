/*
 * Exposes WebDAV property operations to remoting callers through one MarshalByRefObject. A caller
 * first calls AttachClient, which stores its connection settings under the remoting object URI of
 * the caller's callback object and returns that URI as the collection key; every later call passes
 * the key back. Each operation looks up the settings for the key, then holds an in-process lock on
 * a shared name and a named system mutex of the same name, so only one guarded operation runs at a
 * time across threads and processes. Each one builds a fresh WebDAV client from the settings,
 * retries with pauses, and records the latest failure text per key in LastErrorInfo, where
 * GetLastErrorMessage reads it.
 */
using System;
using System.Net;
using System.IO;
using System.Threading;
using System.Runtime.Remoting;
using System.ServiceProcess;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.AlnoRo.LogManagerLightLibrary;

namespace PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary
{
    public partial class MSSSWebDavRemoteQueueClass : MarshalByRefObject
    {
        /// <summary>
        /// Set in the constructor and cleared by the finalizer. Every logging call below checks it
        /// for null, so a cleared log only suppresses reporting and does not throw.
        /// </summary>
        public MLWLogManagerClass LogFile;

        public MSSSWebDavRemoteQueueClass()
        {
            // Every instance gets the shared log file name and the application base directory.
            LogFile = new MLWLogManagerClass(MSSSWebDavAccessManageClass.LogFileName, AppDomain.CurrentDomain.BaseDirectory);
        }

        ~MSSSWebDavRemoteQueueClass()
        {
            LogFile = null;
        }

        /// <summary>
        /// Forwards to a static setting on MSSSWebDavClass, so no collection key or instance state
        /// is involved.
        /// </summary>
        public static void SetRequestCacheNum(int CacheNum)
        {
            MSSSWebDavClass.SetRequestCacheNum(CacheNum);
        }

        /// <summary>
        /// Returns the stored text for the key. It is an empty string right after attach, and later
        /// the message of the last failed request or caught exception. No operation shown here
        /// resets it after a success, so a stale message can remain after a later call succeeds.
        /// </summary>
        public string GetLastErrorMessage(string CollectionKey)
        {
            string Rtn = "";
            lock (LastErrorInfo)
            {
                Rtn = (string)LastErrorInfo[CollectionKey];
            }
            return Rtn;
        }
        /// <summary>
        /// Registers a caller and returns the key that all other methods expect. It returns an
        /// empty string on failure. It takes the same mutex as the WebDAV operations, so
        /// registration never overlaps a running request.
        /// </summary>
        public string AttachClient(string ClientName, IMSSSRemoteQueueClient RemoteClient, MSSSWebDavSettingInfoSet WebDavInfo)
        {
            Mutex MethodLock = null;
            string Rtn = "";
            try
            {
                lock (MSSSWebDavAccessManageClass.MethodBlockName)
                {
                    MethodLock = new Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
                    // The wait covers one minute plus the time a full retry run could take. For
                    // example, TimeOut 30000 and Retry 3 give 60000 + 30000 * 3 = 150000 ms. Retry
                    // 0 counts as one attempt, giving 90000 ms. WaitOne reads the value as
                    // milliseconds.
                    if (MethodLock.WaitOne(60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1)), false) == false)
                    {
                        // Clearing the reference keeps the finally block from releasing a mutex
                        // this thread never acquired, which would throw.
                        MethodLock = null;
                        throw new Exception("排他制御がタイムアウトしました。");
                    }
                    // RemoteClient must be a MarshalByRefObject, or this cast throws and the
                    // method returns an empty key. The object URI is used as the key, so one
                    // remoting object maps to one entry.
                    Rtn = RemotingServices.GetObjectUri((MarshalByRefObject)RemoteClient);

                    // The three tables share this key, so DetachClient must remove it from all of
                    // them. Attaching the same object again overwrites its settings and resets its
                    // error text to empty.
                    lock (AccessClients)
                    {
                        AccessClients[Rtn] = RemoteClient;
                    }

                    lock (AccessWebDavInfo)
                    {
                        AccessWebDavInfo[Rtn] = WebDavInfo;
                    }

                    lock (LastErrorInfo)
                    {
                        LastErrorInfo[Rtn] = "";
                    }

                }

            }
            catch (Exception e)
            {
                if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("AttachClient({0}) : ", ClientName) + e.Message + " : " + e.Source + " : " + e.StackTrace, MLWLogManagerClass.LogType.ERROR);
                // DetachClient returns at once on an empty key, so passing it this failed result
                // has no effect.
                Rtn = "";
            }
            finally
            {
                // The reference is non-null only when the wait succeeded. The release runs in
                // finally on the same thread that acquired the mutex, which a Mutex requires.
                if (MethodLock != null)
                {
                    MethodLock.ReleaseMutex();
                    MethodLock = null;
                }
            }
            return Rtn;
        }

        /// <summary>
        /// Removes the key's settings, callback and error text, each under its own table lock. It
        /// takes no mutex, so it can run while an operation for the same key is in progress. That
        /// operation already holds its own copy of the settings reference.
        /// </summary>
        public void DetachClient(string CollectionKey)
        {
            if (CollectionKey.Length == 0) return;

            lock (AccessWebDavInfo)
            {
                AccessWebDavInfo.Remove(CollectionKey);
            }

            lock (AccessClients)
            {
                AccessClients.Remove(CollectionKey);
            }

            lock (LastErrorInfo)
            {
                LastErrorInfo.Remove(CollectionKey);
            }
        }

        /// <summary>
        /// Changes the process-wide WebRequest.DefaultWebProxy, not just one client. With proxy use
        /// on and an address given, it builds an explicit proxy with optional credentials. With no
        /// address, it reuses the proxy that a new request to ConnectUrl picks up. With proxy use
        /// off, it clears the default proxy.
        /// </summary>
        private void SetProxySetting(MSSSWebDavSettingInfoSet WebDavInfo)
        {
            WebProxy Proxy = null;
            if (WebDavInfo.WebDavSetting[0].ProxyUse)
            {
                if (WebDavInfo.WebDavSetting[0].ProxyAddress.Length > 0)
                {
                    Proxy = new WebProxy(WebDavInfo.WebDavSetting[0].ProxyAddress, WebDavInfo.WebDavSetting[0].ProxyPort);
                    if (WebDavInfo.WebDavSetting[0].ProxyUserName.Length > 0)
                    {
                        Proxy.Credentials = new NetworkCredential(WebDavInfo.WebDavSetting[0].ProxyUserName, WebDavInfo.WebDavSetting[0].ProxyPassword);
                    }
                }

                else
                {
                    // Creates a request only to read its Proxy property; no request is sent here.
                    Proxy = (WebProxy)((HttpWebRequest)WebRequest.Create(WebDavInfo.WebDavSetting[0].ConnectUrl)).Proxy;
                }

                WebRequest.DefaultWebProxy = Proxy;
            }
            else
            {
                WebRequest.DefaultWebProxy = null;
            }
            Proxy = null;
        }

        /// <summary>
        /// Per-client counterpart of SetProxySetting that leaves global state untouched. It returns
        /// null when proxy use is off or the address is empty; that null is passed to
        /// MSSSWebDavClass.SetProxy as is. Credentials are attached only when a user name is set;
        /// the password is passed as stored.
        /// </summary>
        private WebProxy GetProxySetting(MSSSWebDavSettingInfoSet WebDavInfo)
        {
            WebProxy Proxy = null;
            if (WebDavInfo.WebDavSetting[0].ProxyUse)
            {
                if (WebDavInfo.WebDavSetting[0].ProxyAddress.Length > 0)
                {
                    Proxy = new WebProxy(WebDavInfo.WebDavSetting[0].ProxyAddress, WebDavInfo.WebDavSetting[0].ProxyPort);
                    if (WebDavInfo.WebDavSetting[0].ProxyUserName.Length > 0)
                    {
                        Proxy.Credentials = new NetworkCredential(WebDavInfo.WebDavSetting[0].ProxyUserName, WebDavInfo.WebDavSetting[0].ProxyPassword);
                    }
                }
            }
            return Proxy;

        }

        /// <summary>
        /// Clears the request cache kept by MSSSWebDavClass while holding the shared mutex. The key
        /// is used only to size the wait and to record a failure message. It returns true once the
        /// clear call returns.
        /// </summary>
        public bool WebDAVRequestCacheClear(string CollectionKey)
        {
            MSSSWebDavSettingInfoSet WebDavInfo = null;
            Mutex MethodLock = null;
            bool Rtn = false;
            try
            {
                lock (MSSSWebDavAccessManageClass.MethodBlockName)
                {
                    lock (AccessWebDavInfo)
                    {
                        //WebDAVアクセス情報取得
                        WebDavInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
                    }

                    // The settings must be read before the mutex because the wait time comes from
                    // that key's TimeOut and Retry.
                    int WaitTime = 60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1));
                    MethodLock = new Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
                    if (MethodLock.WaitOne(WaitTime, false) == false)
                    {
                        MethodLock = null;
                        throw new Exception("排他制御がタイムアウトしました。");
                    }

                    if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "WebDAVRequestCacheClear()", MLWLogManagerClass.LogType.DEBUG);

                    // Called as a static member, so it acts on MSSSWebDavClass itself and not on a
                    // client built from this key's settings.
                    MSSSWebDavClass.RequestCacheClear();

                    Rtn = true;

                }
            }
            catch (Exception e)
            {

                if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("WebDAVRequestCacheClear() : ") + e.Message + " : " + e.Source + " : " + e.StackTrace, MLWLogManagerClass.LogType.ERROR);

                lock (LastErrorInfo)
                {
                    // The error is recorded under the caller's key so that GetLastErrorMessage can
                    // report it.
                    LastErrorInfo[CollectionKey] = e.Message;
                }

                Rtn = false;

            }
            finally
            {
                if (MethodLock != null)
                {
                    MethodLock.ReleaseMutex();
                    MethodLock = null;
                }
            }

            return Rtn;

        }

        /// <summary>
        /// Sets the given WebDAV properties on TargetFile and returns whether the final attempt
        /// succeeded. PropertyNames and PropertyValues are handed to the client unchanged, so any
        /// pairing rule between the two arrays is applied by MSSSWebDavClass. For WebDAVType 2 a
        /// second patch, with file repository access enabled, must also succeed.
        /// </summary>
        public bool PropPatch(string CollectionKey, string TargetFile, string[] PropertyNames, string[] PropertyValues)
        {
            MSSSWebDavSettingInfoSet WebDavInfo = null;
            Mutex MethodLock = null;

            // i records the stage already completed and j counts attempts. Because i survives
            // across attempts, a retry resumes at the failed stage and does not repeat a finished
            // one.
            int i = 0;
            int j = 0;

            bool Rtn = false;

            try
            {

                lock (MSSSWebDavAccessManageClass.MethodBlockName)
                {

                    lock (AccessWebDavInfo)
                    {
                        //WebDAVアクセス情報取得
                        WebDavInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
                    }

                    int WaitTime = 60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1));
                    MethodLock = new Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
                    if (MethodLock.WaitOne(WaitTime, false) == false)
                    {
                        MethodLock = null;
                        throw new Exception("排他制御がタイムアウトしました。");
                    }

                    // With a versioning URL, type 0 still connects only to ConnectUrl. Other types
                    // get the versioning, plain and CGI URLs together. Without a versioning URL,
                    // the constructor receives ConnectUrl and the credentials directly.
                    MSSSWebDavClass MyClient = null;
                    if (WebDavInfo.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
                    {

                        MyClient = new MSSSWebDavClass();

                        if (WebDavInfo.WebDavSetting[0].WebDAVType == 0)
                        {
                            MyClient.SetConnectBaseURL(WebDavInfo.WebDavSetting[0].ConnectUrl);
                        }
                        else
                        {
                            MyClient.SetConnectBaseURLEx(WebDavInfo.WebDavSetting[0].ConnectVersioningUrl, WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].ConnectCgiUrl);
                        }

                        MyClient.SetUserInfo(WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);

                    }
                    else
                    {
                        MyClient = new MSSSWebDavClass(WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);
                    }
                    // Proxy, timeout, retry, type and activity settings are applied before any
                    // request is sent. The WebDAVType integer is cast straight to the client's
                    // enum.
                    MyClient.SetProxy(GetProxySetting(WebDavInfo));
                    MyClient.SetTimeOut(WebDavInfo.WebDavSetting[0].TimeOut, WebDavInfo.WebDavSetting[0].Retry);
                    MyClient.SetWebDavType((MSSSWebDavClass.WebDAVType)WebDavInfo.WebDavSetting[0].WebDAVType);
                    MyClient.SetActivityInfo(WebDavInfo.WebDavSetting[0].ActivityName, WebDavInfo.WebDavSetting[0].ActivityPath, WebDavInfo.WebDavSetting[0].WorkspacePath);

                    // Local-style paths become URL paths, so "docs\\a.txt" is sent as
                    // "docs/a.txt".
                    TargetFile = TargetFile.Replace("\\", "/");

                    // The loop runs at most Retry + 1 times. For example, Retry 2 allows three
                    // attempts with an Interval sleep before the second and the third. A negative
                    // Retry sends nothing and returns false without updating the error text.
                    while (j <= WebDavInfo.WebDavSetting[0].Retry)
                    {

                        if (j > 0) Thread.Sleep(WebDavInfo.WebDavSetting[0].Interval);

                        if (i == 0)
                        {
                            Rtn = MyClient.PropPatch(TargetFile, PropertyNames, PropertyValues);
                            if (Rtn == false)
                            {
                                lock (LastErrorInfo)
                                {
                                    LastErrorInfo[CollectionKey] = MyClient.GetLastErrorMessage();
                                }
                            }
                            else
                            {
                                i++;
                            }
                        }

                        if (i == 1)
                        {
                            // For type 2, once the first patch has succeeded, only this repository
                            // patch is repeated on later attempts. Repository access stays
                            // switched on in the client from then on.
                            if (WebDavInfo.WebDavSetting[0].WebDAVType == 2)
                            {
                                MyClient.SetFileRepositoryAccess(true);
                                Rtn = MyClient.PropPatch(TargetFile, PropertyNames, PropertyValues);
                                if (Rtn == false)
                                {
                                    lock (LastErrorInfo)
                                    {
                                        LastErrorInfo[CollectionKey] = MyClient.GetLastErrorMessage();
                                    }
                                }

                                if (Rtn) break;
                            }
                            else
                            {
                                // Other types are done as soon as the first patch succeeds.
                                if (Rtn) break;
                            }

                        }

                        j++;

                        // The warning is written after every failed attempt, including the last
                        // one, with the error text stored for the key.
                        if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("PropPatch({0}) : ", TargetFile) + (string)LastErrorInfo[CollectionKey] + " : リトライを行います..." + j.ToString() + "", MLWLogManagerClass.LogType.WARN);

                    }

                    MyClient = null;

                }

            }
            catch (Exception e)
            {

                // Exceptions include a missing or broken settings entry and a mutex timeout. Both
                // are logged and stored as the key's error, and the method returns false.
                if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("PropPatch({0}) : ", TargetFile) + e.Message + " : " + e.Source + " : " + e.StackTrace, MLWLogManagerClass.LogType.ERROR);

                lock (LastErrorInfo)
                {
                    LastErrorInfo[CollectionKey] = e.Message;
                }

                Rtn = false;

            }
            finally
            {
                if (MethodLock != null)
                {
                    MethodLock.ReleaseMutex();
                    MethodLock = null;
                }
            }

            return Rtn;
        }

        /// <summary>
        /// Reads one property of TargetFile, with the same client setup and retry count as
        /// PropPatch but in a single stage. PropertyValue is whatever the client's last PropFind
        /// call returned through its out parameter.
        /// </summary>
        public bool PropFind(string CollectionKey, string TargetFile, string PropertyName, out string PropertyValue)
        {
            MSSSWebDavSettingInfoSet WebDavInfo = null;
            Mutex MethodLock = null;

            int i = 0;
            bool Rtn = false;
            // Set before the try block so the out parameter is empty if the method fails before
            // any request.
            PropertyValue = "";

            try
            {
                lock (MSSSWebDavAccessManageClass.MethodBlockName)
                {

                    lock (AccessWebDavInfo)
                    {
                        //WebDAVアクセス情報取得
                        WebDavInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
                    }

                    int WaitTime = 60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1));
                    MethodLock = new Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
                    if (MethodLock.WaitOne(WaitTime, false) == false)
                    {
                        MethodLock = null;
                        throw new Exception("排他制御がタイムアウトしました。");
                    }

                    MSSSWebDavClass MyClient = null;
                    if (WebDavInfo.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
                    {
                        MyClient = new MSSSWebDavClass();

                        if (WebDavInfo.WebDavSetting[0].WebDAVType == 0)
                        {
                            MyClient.SetConnectBaseURL(WebDavInfo.WebDavSetting[0].ConnectUrl);
                        }
                        else
                        {
                            MyClient.SetConnectBaseURLEx(WebDavInfo.WebDavSetting[0].ConnectVersioningUrl, WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].ConnectCgiUrl);
                        }

                        MyClient.SetUserInfo(WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);

                    }
                    else
                    {
                        MyClient = new MSSSWebDavClass(WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);
                    }
                    MyClient.SetProxy(GetProxySetting(WebDavInfo));
                    MyClient.SetTimeOut(WebDavInfo.WebDavSetting[0].TimeOut, WebDavInfo.WebDavSetting[0].Retry);
                    MyClient.SetWebDavType((MSSSWebDavClass.WebDAVType)WebDavInfo.WebDavSetting[0].WebDAVType);
                    MyClient.SetActivityInfo(WebDavInfo.WebDavSetting[0].ActivityName, WebDavInfo.WebDavSetting[0].ActivityPath, WebDavInfo.WebDavSetting[0].WorkspacePath);

                    TargetFile = TargetFile.Replace("\\", "/");

                    // Attempts continue until one succeeds or Retry + 1 attempts have been made.
                    // The value from the last attempt, successful or not, is left in
                    // PropertyValue.
                    while (i <= WebDavInfo.WebDavSetting[0].Retry)
                    {

                        // The pause comes before each retry, not after a failure, so no time is
                        // spent once the last attempt has failed.
                        if (i > 0) Thread.Sleep(WebDavInfo.WebDavSetting[0].Interval);

                        Rtn = MyClient.PropFind(TargetFile, PropertyName, out PropertyValue);
                        if (Rtn == false)
                        {
                            lock (LastErrorInfo)
                            {
                                LastErrorInfo[CollectionKey] = MyClient.GetLastErrorMessage();
                            }
                        }

                        if (Rtn) break;

                        i++;

                        // i has already been incremented, so the number logged is the count of
                        // failed attempts so far.
                        if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("PropFind({0}) : ", TargetFile) + (string)LastErrorInfo[CollectionKey] + " : リトライを行います..." + i.ToString() + "", MLWLogManagerClass.LogType.WARN);


                    }

                    MyClient = null;

                }

            }
            catch (Exception e)
            {

                if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("PropFind({0}) : ", TargetFile) + e.Message + " : " + e.Source + " : " + e.StackTrace, MLWLogManagerClass.LogType.ERROR);

                lock (LastErrorInfo)
                {
                    LastErrorInfo[CollectionKey] = e.Message;
                }

                Rtn = false;

            }
            finally
            {
                if (MethodLock != null)
                {
                    MethodLock.ReleaseMutex();
                    MethodLock = null;
                }
            }

            return Rtn;

        }

        /// <summary>
        /// Reads several properties of TargetFile, either from the current content or from the
        /// labelled baseline when VersionLabel is not empty. A labelled read resolves the
        /// version-controlled resource of "/", then the baseline collection for the label. It then
        /// points the client at the returned workspace path before the property read.
        /// </summary>
        public bool PropsFind(string CollectionKey, string TargetFile, string VersionLabel, string[] PropertyNames, out string[] PropertyValues)
        {
            MSSSWebDavSettingInfoSet WebDavInfo = null;
            Mutex MethodLock = null;

            string StrVersion = "";
            string WorkspacePath = "";
            string BaseLinePath = "";
            int i = 0;
            int j = 0;

            bool Rtn = false;
            // This runs before the try block, so a null PropertyNames throws straight to the
            // caller. The pre-sized array is replaced by the client's output once a property read
            // runs.
            PropertyValues = new string[PropertyNames.Length];

            try
            {
                lock (MSSSWebDavAccessManageClass.MethodBlockName)
                {

                    lock (AccessWebDavInfo)
                    {
                        //WebDAVアクセス情報取得
                        WebDavInfo = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
                    }

                    int WaitTime = 60000 + (WebDavInfo.WebDavSetting[0].TimeOut * (WebDavInfo.WebDavSetting[0].Retry > 0 ? WebDavInfo.WebDavSetting[0].Retry : 1));
                    MethodLock = new Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
                    if (MethodLock.WaitOne(WaitTime, false) == false)
                    {
                        MethodLock = null;
                        throw new Exception("排他制御がタイムアウトしました。");
                    }

                    MSSSWebDavClass MyClient = null;
                    if (WebDavInfo.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
                    {
                        MyClient = new MSSSWebDavClass();

                        if (WebDavInfo.WebDavSetting[0].WebDAVType == 0)
                        {
                            MyClient.SetConnectBaseURL(WebDavInfo.WebDavSetting[0].ConnectUrl);
                        }
                        else
                        {
                            MyClient.SetConnectBaseURLEx(WebDavInfo.WebDavSetting[0].ConnectVersioningUrl, WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].ConnectCgiUrl);
                        }

                        MyClient.SetUserInfo(WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);

                    }
                    else
                    {
                        MyClient = new MSSSWebDavClass(WebDavInfo.WebDavSetting[0].ConnectUrl, WebDavInfo.WebDavSetting[0].UserID, WebDavInfo.WebDavSetting[0].Password);
                    }
                    MyClient.SetProxy(GetProxySetting(WebDavInfo));
                    MyClient.SetTimeOut(WebDavInfo.WebDavSetting[0].TimeOut, WebDavInfo.WebDavSetting[0].Retry);
                    MyClient.SetWebDavType((MSSSWebDavClass.WebDAVType)WebDavInfo.WebDavSetting[0].WebDAVType);
                    MyClient.SetActivityInfo(WebDavInfo.WebDavSetting[0].ActivityName, WebDavInfo.WebDavSetting[0].ActivityPath, WebDavInfo.WebDavSetting[0].WorkspacePath);

                    TargetFile = TargetFile.Replace("\\", "/");

                    while (j <= WebDavInfo.WebDavSetting[0].Retry)
                    {

                        if (j > 0) Thread.Sleep(WebDavInfo.WebDavSetting[0].Interval);

                        // Stage 0 resolves the version-controlled resource of the root. Without a
                        // label, it is skipped by advancing i.
                        if (i == 0)
                        {

                            if (VersionLabel.Length > 0)
                            {

                                Rtn = MyClient.GetVersionControlled("/", out StrVersion);
                                if (Rtn == false)
                                {
                                    lock (LastErrorInfo)
                                    {
                                        LastErrorInfo[CollectionKey] = MyClient.GetLastErrorMessage();
                                    }
                                }
                                else
                                {
                                    i++;
                                }

                            }
                            else
                            {
                                i++;
                            }

                        }

                        // Stage 1 uses the version string from stage 0 and the label to find the
                        // workspace and baseline paths. Without a label, it is skipped and
                        // WorkspacePath stays empty.
                        if (i == 1)
                        {

                            if (VersionLabel.Length > 0)
                            {

                                Rtn = MyClient.GetBaseLineCollection(StrVersion, VersionLabel, out WorkspacePath, out BaseLinePath);
                                if (Rtn == false)
                                {
                                    lock (LastErrorInfo)
                                    {
                                        LastErrorInfo[CollectionKey] = MyClient.GetLastErrorMessage();
                                    }
                                }
                                else
                                {
                                    i++;
                                }

                            }
                            else
                            {
                                i++;
                            }
                        }

                        if (i == 2)
                        {
                            // An empty WorkspacePath keeps the base URL chosen during client
                            // setup. Otherwise the base becomes the versioning URL, or ConnectUrl
                            // when no versioning URL is set, with the workspace path appended. It
                            // is rebuilt from settings on each attempt, so retries do not append
                            // the path twice.
                            if (WorkspacePath.Length > 0)
                            {
                                if (WebDavInfo.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
                                {
                                    MyClient.SetConnectBaseURL(WebDavInfo.WebDavSetting[0].ConnectVersioningUrl + WorkspacePath);
                                }
                                else
                                {
                                    MyClient.SetConnectBaseURL(WebDavInfo.WebDavSetting[0].ConnectUrl + WorkspacePath);

                                }
                            }

                            // TargetFile is resolved against whichever base URL is current, so a
                            // labelled read fetches the baseline copy and not the current file.
                            Rtn = MyClient.PropsFind(TargetFile, PropertyNames, out PropertyValues);
                            if (Rtn == false)
                            {
                                lock (LastErrorInfo)
                                {
                                    LastErrorInfo[CollectionKey] = MyClient.GetLastErrorMessage();
                                }
                            }

                            if (Rtn) break;

                        }

                        j++;

                        // The warning shows the stored error of whichever stage failed on this
                        // attempt.
                        if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("PropFind({0}) : ", TargetFile) + (string)LastErrorInfo[CollectionKey] + " : リトライを行います..." + j.ToString() + "", MLWLogManagerClass.LogType.WARN);


                    }

                    MyClient = null;

                }

            }
            catch (Exception e)
            {

                if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("PropFind({0}) : ", TargetFile) + e.Message + " : " + e.Source + " : " + e.StackTrace, MLWLogManagerClass.LogType.ERROR);

                lock (LastErrorInfo)
                {
                    LastErrorInfo[CollectionKey] = e.Message;
                }

                // On an exception, callers receive null rather than a partly filled array.
                PropertyValues = null;

                Rtn = false;

            }
            finally
            {
                if (MethodLock != null)
                {
                    MethodLock.ReleaseMutex();
                    MethodLock = null;
                }
            }

            return Rtn;

        }

    }
}
