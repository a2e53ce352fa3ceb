/*
 * Registers versioning files, downloads files and text, and runs CGI calls against the WebDAV
 * server set up for a collection key. Each public method passes a delegate to RunWithRetry.
 * RunWithRetry reads the key's settings from AccessWebDavInfo, takes the in-process lock and the
 * named mutex used by the upload methods, builds one client through CreateWebDavClass, and calls
 * the delegate. File downloads and CGI replies go to the remote client stored in AccessClients,
 * through asynchronous delegates whose callback handlers signal EndEvent. Failures come back as
 * false, with the message kept in LastErrorInfo[CollectionKey].
 */
using System;
using System.Collections;
using PRIDAZO.AlnoRo.LogManagerLightLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;

namespace PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary
{
    /// <summary>
    /// WebDAVのリモートキュー処理を行うクラス (バージョニングファイル、ダウンロード、CGI)
    /// </summary>
    public partial class MSSSWebDavRemoteQueueClass : MarshalByRefObject
    {
        // 接続情報からアクセスライブラリを作成する (他のメソッドと同じ手順)
        private MSSSWebDavClass CreateWebDavClass(MSSSWebDavSettingInfoSet InfoSet)
        {
            MSSSWebDavClass WebDav = null;
            // A non-empty ConnectVersioningUrl selects the explicit setup. WebDAVType 0 passes
            // only ConnectUrl, and any other type also passes the versioning and CGI URLs. Only
            // WebDavSetting[0] is ever read.
            if (InfoSet.WebDavSetting[0].ConnectVersioningUrl.Length > 0)
            {
                WebDav = new MSSSWebDavClass();
                if (InfoSet.WebDavSetting[0].WebDAVType == 0)
                    WebDav.SetConnectBaseURL(InfoSet.WebDavSetting[0].ConnectUrl);
                else
                    WebDav.SetConnectBaseURLEx(InfoSet.WebDavSetting[0].ConnectVersioningUrl, InfoSet.WebDavSetting[0].ConnectUrl, InfoSet.WebDavSetting[0].ConnectCgiUrl);
                WebDav.SetUserInfo(InfoSet.WebDavSetting[0].UserID, InfoSet.WebDavSetting[0].Password);
            }
            else
            {
                WebDav = new MSSSWebDavClass(InfoSet.WebDavSetting[0].ConnectUrl, InfoSet.WebDavSetting[0].UserID, InfoSet.WebDavSetting[0].Password);
                // A plain WebDAV client (no versioning URL) keeps its CGI URL: MLWBackupInfoClass lists activities through one.
                WebDav.SetConnectBaseURLEx(InfoSet.WebDavSetting[0].ConnectUrl, "", InfoSet.WebDavSetting[0].ConnectCgiUrl);
            }
            WebDav.SetProxy(GetProxySetting(InfoSet));
            // The client also receives TimeOut and Retry for its own use, while RunWithRetry
            // repeats the call up to Retry more times, so the number of server attempts can
            // multiply.
            WebDav.SetTimeOut(InfoSet.WebDavSetting[0].TimeOut, InfoSet.WebDavSetting[0].Retry);
            WebDav.SetWebDavType((MSSSWebDavClass.WebDAVType)InfoSet.WebDavSetting[0].WebDAVType);
            return WebDav;
        }

        // 排他を取り、Retry+1回まで(Onceなら1回)処理を繰り返す。失敗時はエラーを記録してfalseを返す。
        private bool RunWithRetry(string CollectionKey, string MethodName, bool Once, Func<MSSSWebDavSettingInfoSet, MSSSWebDavClass, bool> Process)
        {
            MSSSWebDavSettingInfoSet InfoSet = null;
            System.Threading.Mutex Mtxs = null;
            bool Result = false;
            try
            {
                lock (MSSSWebDavAccessManageClass.MethodBlockName)
                {
                    // A key with no entry leaves InfoSet null. The next line then throws into the
                    // catch, and the method returns false.
                    lock (AccessWebDavInfo) InfoSet = (MSSSWebDavSettingInfoSet)AccessWebDavInfo[CollectionKey];
                    // The mutex wait bound is 60000 ms plus one TimeOut per retry, with a Retry of
                    // 0 counted as 1. For example, TimeOut 30000 and Retry 0 give 90000 ms.
                    int WaitTime = 60000 + (InfoSet.WebDavSetting[0].TimeOut * (InfoSet.WebDavSetting[0].Retry > 0 ? InfoSet.WebDavSetting[0].Retry : 1));
                    // The mutex shares its name with the lock above and with the upload methods,
                    // so these calls and the uploads never overlap, even across processes.
                    Mtxs = new System.Threading.Mutex(false, MSSSWebDavAccessManageClass.MethodBlockName);
                    if (!Mtxs.WaitOne(WaitTime, false))
                    {
                        // The reference is cleared on timeout so the finally block does not call
                        // ReleaseMutex on a mutex this thread never owned.
                        Mtxs = null;
                        throw new Exception("排他制御がタイムアウトしました。");
                    }
                    MSSSWebDavClass WebDav = CreateWebDavClass(InfoSet);
                    // With Once, the loop makes one pass. Otherwise it makes Retry + 1 passes, so
                    // Retry 2 means three calls and two sleeps of Interval ms. The same client is
                    // reused on every pass.
                    for (int RetryCnt = 0; RetryCnt <= (Once ? 0 : InfoSet.WebDavSetting[0].Retry); RetryCnt++)
                    {
                        if (RetryCnt > 0) System.Threading.Thread.Sleep(InfoSet.WebDavSetting[0].Interval);
                        // An exception from Process leaves the loop at once without a retry, and
                        // the catch stores e.Message.
                        Result = Process(InfoSet, WebDav);
                        if (Result) break;
                        // After each false result, the client's last error is stored and a WARN
                        // line is logged. The line is written even after the final pass, when no
                        // retry follows.
                        lock (LastErrorInfo) LastErrorInfo[CollectionKey] = WebDav.GetLastErrorMessage();
                        if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0",
                            MethodName + " : " + (string)LastErrorInfo[CollectionKey] + " : リトライを行います..." + (RetryCnt + 1).ToString(),
                            MLWLogManagerClass.LogType.WARN);
                    }
                }
            }
            catch (Exception e)
            {
                if (LogFile != null) LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0",
                    MethodName + " : " + e.Message + " : " + e.Source + " : " + e.StackTrace, MLWLogManagerClass.LogType.ERROR);
                lock (LastErrorInfo) LastErrorInfo[CollectionKey] = e.Message;
                Result = false;
            }
            finally
            {
                if (Mtxs != null)
                {
                    Mtxs.ReleaseMutex();
                    Mtxs = null;
                }
            }
            return Result;
        }

        /// <summary>
        /// 開いている活動領域へバージョニングファイル(ファイルリポジトリにある実体を指す)を登録する
        /// </summary>
        public bool UploadVersioningFile(string CollectionKey, string VersioningFileName, string UploadFileName, string DavFilePath,
                                         string OriginalFileStamp, long OriginalFileSize, string OriginalFileHash, long ArchiveSize,
                                         int UpdateType, int FileAttributes, string ArchiveMode)
        {
            return RunWithRetry(CollectionKey, string.Format("UploadVersioningFile({0},{1})", UploadFileName, DavFilePath), false, delegate(MSSSWebDavSettingInfoSet InfoSet, MSSSWebDavClass WebDav)
            {
                WebDav.SetActivityInfo(InfoSet.WebDavSetting[0].ActivityName, InfoSet.WebDavSetting[0].ActivityPath, InfoSet.WebDavSetting[0].WorkspacePath);
                return WebDav.UploadVersioningFile(UploadFileName, DavFilePath, OriginalFileStamp, OriginalFileSize, OriginalFileHash,
                                                   ArchiveSize, UpdateType, FileAttributes, ArchiveMode);
            });
        }

        /// <summary>
        /// ファイルをダウンロードし、クライアントのDownloadFileEventでローカルファイルへ書き込ませる
        /// </summary>
        public bool DownloadFile(string CollectionKey, string LocalFileName, string DownloadFileName)
        {
            IMSSSRemoteQueueClient CtrlClient = null;
            // CtrlClient is read before the lock is taken. If it is missing, creating the delegate
            // throws inside Process, but only after the server download has already succeeded.
            lock (AccessClients) CtrlClient = (IMSSSRemoteQueueClient)AccessClients[CollectionKey];
            return RunWithRetry(CollectionKey, string.Format("DownloadFile({0},{1})", LocalFileName, DownloadFileName), false, delegate(MSSSWebDavSettingInfoSet InfoSet, MSSSWebDavClass WebDav)
            {
                byte[] DataBuffer = null;
                // Base-and-sub-version servers are read through the file repository, and the
                // server path uses forward slashes.
                if (WebDav.IsBaseAndSubVersionAccess()) WebDav.SetFileRepositoryAccess(true);
                if (!WebDav.DownloadFile(DownloadFileName.Replace('\\', '/'), out DataBuffer)) return false;

                MSSSRemoteQueueCallBackData CallBackData = new MSSSRemoteQueueCallBackData();
                DownloadFileEventHandler DownloadDelegate = new DownloadFileEventHandler(CtrlClient.DownloadFileEvent);
                CallBackData.RemoteAsyncDelegateDownload = DownloadDelegate;
                CallBackData.MbrBeingCalled = (MarshalByRefObject)CtrlClient;
                CallBackData.LocalFileName = LocalFileName;
                CallBackData.WebDavFileName = DownloadFileName;
                // クライアントへデータを渡す (書込み先はクライアントのローカルファイル名)
                DownloadDelegate.BeginInvoke(ref DataBuffer, LocalFileName, new AsyncCallback(DownloadFileAsyncCallbackHandler), CallBackData);
                if (!CallBackData.EndEvent.WaitOne(60000 + (InfoSet.WebDavSetting[0].TimeOut * (InfoSet.WebDavSetting[0].Retry > 0 ? InfoSet.WebDavSetting[0].Retry : 1)), false))
                {
                    throw new Exception("データ受信がタイムアウトしました。");
                }
                // A client-side failure is thrown rather than returned as false, so it ends the
                // retry loop. A failed server download returns false and is retried.
                if (CallBackData.ErrorMessage.Length > 0) throw new Exception(CallBackData.ErrorMessage);
                return true;
            });
        }

        /// <summary>
        /// テキストファイルをダウンロードする
        /// </summary>
        public bool DownloadTextData(string CollectionKey, string DownloadFile, System.Text.Encoding TextEncode, ref string TextData)
        {
            string Text = "";
            bool Result = RunWithRetry(CollectionKey, string.Format("DownloadTextData({0})", DownloadFile), false, delegate(MSSSWebDavSettingInfoSet InfoSet, MSSSWebDavClass WebDav)
            {
                if (WebDav.IsBaseAndSubVersionAccess()) WebDav.SetFileRepositoryAccess(true);
                return WebDav.DownloadTextData(DownloadFile.Replace('\\', '/'), TextEncode, out Text);
            });
            // TextData is overwritten even when Result is false, with whatever the last attempt
            // left in Text.
            TextData = Text;
            return Result;
        }

        /// <summary>
        /// データセンターのCGIを呼び出し、応答をクライアントのCgiCallEventへ順に渡す (再試行しない)
        /// </summary>
        public bool AdministrationCgiCall(string CollectionKey, MSSSWebDavClass.CgiScriptType CgiType, Hashtable ParamData)
        {
            IMSSSRemoteQueueClient CtrlClient = null;
            lock (AccessClients) CtrlClient = (IMSSSRemoteQueueClient)AccessClients[CollectionKey];
            // Once is true, so the CGI request is sent a single time. CgiCallbackEvent expects the
            // request state's CallBackParam to hold an IMSSSRemoteQueueClient, and it returns true
            // to abort when the client asks to stop or the relay fails.
            return RunWithRetry(CollectionKey, string.Format("AdministrationCgiCall({0})", CgiType), true, delegate(MSSSWebDavSettingInfoSet InfoSet, MSSSWebDavClass WebDav)
            {
                return WebDav.CgiCall(CgiType, ParamData, new MSSSCgiCallBackEvent(CgiCallbackEvent), CtrlClient);
            });
        }
    }
}
