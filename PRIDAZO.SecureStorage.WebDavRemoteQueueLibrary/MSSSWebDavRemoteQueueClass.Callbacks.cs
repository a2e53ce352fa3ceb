/*
 * Relays progress notifications and CGI responses from this service to remote queue clients
 * through .NET Remoting delegates, and collects the results of asynchronous upload and download
 * calls. NotifyCallbackEvent and CgiCallbackEvent each wrap a client method in a delegate and
 * start it with BeginInvoke, passing a fresh MSSSRemoteQueueCallBackData as the state. Each then
 * blocks on that object's EndEvent. The matching static handler runs when the remote call
 * finishes: it calls EndInvoke, records any exception text in ErrorMessage, and sets EndEvent so
 * the waiting thread can read the outcome. The upload handler also writes a returned byte buffer
 * into a Temp folder under the application base directory, and exceptions are logged to the file
 * named by MSSSWebDavAccessManageClass instead of propagating.
 */
using System;
using System.Collections;

using PRIDAZO.AlnoRo.LogManagerLightLibrary;
using System.ServiceProcess;
using PRIDAZO.SecureStorage.WebDavLibrary;

namespace PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary
{
    public partial class MSSSWebDavRemoteQueueClass : MarshalByRefObject
    {
        // クライアント通知
        private static Hashtable AccessClients = new Hashtable();
        // アクセス先情報
        private static Hashtable AccessWebDavInfo = new Hashtable();
        // ラストエラー情報
        private static Hashtable LastErrorInfo = new Hashtable();

        // ■クライアント通知コールバックイベントハンドラー
        public static bool NotifyCallbackEvent(object Sender, string EventMessage, int Count, int TotalCount,int TimeOut, int Retry)
        {
            // The result is true only if the client call finishes within the wait and reports no
            // error; the branches below and the outer catch set it otherwise.
            bool endflag = true;

            try
            {
                // A Sender that does not implement IMSSSRemoteQueueClient becomes null here, so
                // creating the delegate below throws, and the method logs the exception and
                // returns false.
                PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary.IMSSSRemoteQueueClient sender = Sender as PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary.IMSSSRemoteQueueClient;

                AsyncCallback asyncCallback = null;
                NotifyEventHandler NotifyDelegate = null;
                MSSSRemoteQueueCallBackData CallBackData = null;
                try
                {
                    // The callback runs on a worker thread when the remote NotifyEvent returns;
                    // CallBackData, passed as the async state, is the only link between that
                    // thread and this one.
                    asyncCallback = new AsyncCallback(NotifyAsyncCallbackHandler);
                    NotifyDelegate = new NotifyEventHandler(sender.NotifyEvent);

                    // MbrBeingCalled holds the client proxy while the call is in flight; this
                    // field and the delegate are released in the finally block once the wait ends.
                    CallBackData = new MSSSRemoteQueueCallBackData();
                    CallBackData.RemoteAsyncDelegateNotify = NotifyDelegate;
                    CallBackData.MbrBeingCalled = (MarshalByRefObject)sender;
                    CallBackData.EventMessage = EventMessage;
                    CallBackData.Count = Count;
                    CallBackData.TotalCount = TotalCount;

                    // 非同期呼び出し
                    // まずはっきりさせとかないといけないのは.netでリモート処理を行えるのは全てのオブジェクトではないってこと。
                    // この仕組みの上で呼び出しが行えるオブジェクトは「リモート処理をサポートするオブジェクト」と呼ばれています。
                    // .netのフレームワークのあらゆる部分が、リモートをサポートしているのですが、リモート処理をサポートしていないクラスを使った場合、
                    // .netが勝手にXMLにして送ってくれる処理が動作しなくなります。
                    // この考え方は単純に言えば「渡したいみんなが何から何まで同じフレームワークを使ってるならリモート処理出来るよね！」って事です。
                    // ■まとめ
                    // .netで一般的な方法でリモート処理をする場合は以下二点を守らないとダメ
                    // 1.送るクラスを全てシリアライズする
                    // 2.受け取る側もちゃんと.netで受け取る
                    NotifyDelegate.BeginInvoke(EventMessage, Count, TotalCount,
                                    asyncCallback, CallBackData);
 
                    // Blocks for 60000 ms plus TimeOut times Retry, with a Retry of zero or less
                    // counted as 1; e.g. TimeOut 30000 and Retry 3 gives 150000 ms. EndEvent
                    // belongs to this call, so only its own callback handler releases it.
                    if (!CallBackData.EndEvent.WaitOne(60000 + (TimeOut * (Retry > 0 ? Retry : 1)), false))
                    {
                        // After a timeout the remote call may still be running. This exception
                        // goes through the inner catch to the outer one, which logs it and returns
                        // false.
                        throw new Exception("データ受信がタイムアウトしました。");
                    }

                    // ErrorMessage is filled only by NotifyAsyncCallbackHandler when EndInvoke
                    // throws, so a non-empty value means the client call failed.
                    if (CallBackData.ErrorMessage.Length > 0)
                    {
                        endflag = false;
                    }
                    else
                    {
                        endflag = true;
                    }
                }
                catch (Exception ex)
                {
                    // Rethrowing passes the exception to the outer catch after the finally block
                    // runs. Because throw ex resets the stack trace to this line, the logged
                    // StackTrace starts here.
                    throw ex;
                }
                finally
                {
                    // Drops the references to the delegate and client proxy held by the state
                    // object once this call has its answer or has given up waiting.
                    if (CallBackData != null)
                    {
                        CallBackData.RemoteAsyncDelegateNotify = null;
                        CallBackData.MbrBeingCalled = null;
                        CallBackData = null;
                    }
                    if (NotifyDelegate != null)
                    {
                        NotifyDelegate = null;
                    }
                    if (asyncCallback != null)
                    {
                        asyncCallback = null;
                    }
                }
            }
            catch (Exception e)
            {
                // Each failure creates a new log manager for the shared log file in the
                // application base directory, then joins message, source and stack trace into one
                // error entry.
                MLWLogManagerClass LogManager = new MLWLogManagerClass(MSSSWebDavAccessManageClass.LogFileName, AppDomain.CurrentDomain.BaseDirectory);
                if (LogManager != null)
                {
                    LogManager.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("NotifyCallbackEvent() : ") + e.Message + " : " + e.Source + " : " + e.StackTrace,
                                            MLWLogManagerClass.LogType.ERROR_LOG);
                    LogManager = null;
                }
                endflag = false;
            }
            return endflag;
        }

        // ■通知非同期コールバックイベントハンドラー
        public static void NotifyAsyncCallbackHandler(IAsyncResult asyncResult)
        {
            // AsyncState is the object passed as the last argument to BeginInvoke, so this cast
            // needs every caller to pass an MSSSRemoteQueueCallBackData.
            MSSSRemoteQueueCallBackData CallBackData = (MSSSRemoteQueueCallBackData)asyncResult.AsyncState;
            try
            {
                // EndInvoke completes the call and rethrows any exception raised in the remote
                // client; the catch turns that exception into ErrorMessage.
                CallBackData.RemoteAsyncDelegateNotify.EndInvoke(asyncResult);
            }
            catch (Exception e)
            {
                MLWLogManagerClass LogManager = new MLWLogManagerClass(MSSSWebDavAccessManageClass.LogFileName, AppDomain.CurrentDomain.BaseDirectory);
                if (LogManager != null)
                {
                    LogManager.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("NotifyAsyncCallbackHandler() : ") + e.Message + " : " + e.Source + " : " + e.StackTrace,
                                            MLWLogManagerClass.LogType.ERROR_LOG);
                    LogManager = null;
                }
                CallBackData.ErrorMessage = e.Message;
            }
            CallBackData.DataBuffer = null;
            // The event is set after ErrorMessage is written, so the thread woken in
            // NotifyCallbackEvent sees the error.
            CallBackData.EndEvent.Set();
        }

        // ■ファイルアップロード非同期コールバックイベントハンドラー
        public static void UploadFileAsyncCallbackHandler(IAsyncResult asyncResult)
        {
            MSSSRemoteQueueCallBackData CallBackData = (MSSSRemoteQueueCallBackData)asyncResult.AsyncState;
            try
            {
                // The upload delegate returns the file bytes through its out parameter straight
                // into CallBackData.DataBuffer. A null buffer skips the file write and only
                // signals completion.
                CallBackData.RemoteAsyncDelegateUpload.EndInvoke(out CallBackData.DataBuffer, asyncResult);
                if (CallBackData.DataBuffer != null)
                {
                    // The Temp subfolder is created on first use.
                    string TempFolder = AppDomain.CurrentDomain.BaseDirectory + "Temp";
                    try
                    {
                        if (System.IO.Directory.Exists(TempFolder) == false)
                        {
                            System.IO.Directory.CreateDirectory(TempFolder);
                        }
                        // Only the file-name part of LocalFileName is kept. For example,
                        // C:\work\report.pdf becomes Temp\report.pdf, so uploads with the same
                        // name from different folders go to one temp file.
                        string FileName = TempFolder + "\\" + System.IO.Path.GetFileName(CallBackData.LocalFileName);
                        System.IO.FileStream FileStream = null;
                        try
                        {
                            // FileMode.Create replaces any existing file of the same name.
                            FileStream = new System.IO.FileStream(FileName, System.IO.FileMode.Create);
                            FileStream.Write(CallBackData.DataBuffer, 0, CallBackData.DataBuffer.Length);
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                        finally
                        {
                            if (FileStream != null)
                            {
                                // Closing in finally releases the file handle even when Write
                                // throws.
                                FileStream.Close();
                                FileStream = null;
                            }
                        }
                        // The buffer is cleared only after a successful write; if the write
                        // throws, execution jumps past this line and DataBuffer keeps the bytes.
                        CallBackData.DataBuffer = null;
                    }
                    catch (Exception e)
                    {
                        MLWLogManagerClass LogManager = new MLWLogManagerClass(MSSSWebDavAccessManageClass.LogFileName, AppDomain.CurrentDomain.BaseDirectory);
                        if (LogManager != null)
                        {
                            // This entry adds the local, temp-folder and WebDAV names, so a failed
                            // write can be traced to its file.
                            LogManager.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("UploadFileAsyncCallbackHandler() LocalFileName[{0}] , TempFolder[{1}] , WebDAVFile[{2}]: ", CallBackData.LocalFileName, TempFolder, CallBackData.WebDavFileName) + e.Message + " : " + e.Source + " : " + e.StackTrace,
                                                    MLWLogManagerClass.LogType.ERROR_LOG);
                            LogManager = null;
                        }
                        CallBackData.ErrorMessage = e.Message;
                    }
                }
            }
            catch (Exception e)
            {
                MLWLogManagerClass LogManager = new MLWLogManagerClass(MSSSWebDavAccessManageClass.LogFileName, AppDomain.CurrentDomain.BaseDirectory);
                if (LogManager != null)
                {
                    LogManager.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("UploadFileAsyncCallbackHandler() : ") + e.Message + " : " + e.Source + " : " + e.StackTrace,
                                            MLWLogManagerClass.LogType.ERROR_LOG);
                    LogManager = null;
                }
                // Errors from EndInvoke itself, such as a failure in the remote client, arrive
                // here rather than in the inner catch.
                CallBackData.ErrorMessage = e.Message;
            }
            // Signalled whether or not the write succeeded, so the waiting side must check
            // ErrorMessage.
            CallBackData.EndEvent.Set();
        }

        // ■ファイルダウンロード非同期コールバックイベントハンドラー
        public static void DownloadFileAsyncCallbackHandler(IAsyncResult asyncResult)
        {
            MSSSRemoteQueueCallBackData CallBackData = (MSSSRemoteQueueCallBackData)asyncResult.AsyncState;
            try
            {
                // DataBuffer is passed by ref and holds the client's buffer after EndInvoke. It is
                // set to null right after, so this handler keeps no downloaded bytes.
                CallBackData.RemoteAsyncDelegateDownload.EndInvoke(ref CallBackData.DataBuffer, asyncResult);
            }
            catch (Exception e)
            {
                MLWLogManagerClass LogManager = new MLWLogManagerClass(MSSSWebDavAccessManageClass.LogFileName, AppDomain.CurrentDomain.BaseDirectory);
                if (LogManager != null)
                {
                    LogManager.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("DownloadFileAsyncCallbackHandler() : ") + e.Message + " : " + e.Source + " : " + e.StackTrace,
                                            MLWLogManagerClass.LogType.ERROR_LOG);
                    LogManager = null;
                }
                CallBackData.ErrorMessage = e.Message;
            }
            CallBackData.DataBuffer = null;
            // Set on both the success and the error path, after ErrorMessage is recorded.
            CallBackData.EndEvent.Set();
        }

        // ■CGI通信コールバックイベントハンドラー
        public static bool CgiCallbackEvent(object Sender, string RecvMessage, bool EndFlag, int TimeOut, int Retry)
        {
            PRIDAZO.SecureStorage.WebDavLibrary.MSSSHttpRequestState httpClient = null;
            // A true result tells the caller to abort the HTTP exchange. It stays true on every
            // failure path and becomes false only when the client answers without error and
            // without asking to abort.
            bool abortflag = true;

            try
            {
                httpClient = Sender as PRIDAZO.SecureStorage.WebDavLibrary.MSSSHttpRequestState;
                // The client to call is carried in the request state's CallBackParam, not in
                // Sender itself.
                IMSSSRemoteQueueClient sender = httpClient.CallBackParam as IMSSSRemoteQueueClient;

                AsyncCallback asyncCallback = null;
                CgiCallEventHandler CgiDelegate = null;
                MSSSRemoteQueueCallBackData CallBackData = null;
                try
                {
                    // CgiAsyncCallbackHandler finishes the call on a worker thread and fills
                    // AbortFlag and ErrorMessage on the shared CallBackData.
                    asyncCallback = new AsyncCallback(CgiAsyncCallbackHandler);
                    CgiDelegate = new CgiCallEventHandler(sender.CgiCallEvent);

                    CallBackData = new MSSSRemoteQueueCallBackData();
                    CallBackData.RemoteAsyncDelegateCgiCall = CgiDelegate;
                    CallBackData.MbrBeingCalled = (MarshalByRefObject)sender;
                    CallBackData.RecvMessage = RecvMessage;
                    // The out AbortFlag argument given to BeginInvoke receives nothing. The
                    // client's value arrives only through EndInvoke in CgiAsyncCallbackHandler,
                    // before EndEvent is set.
                    CallBackData.EndFlag = EndFlag;

                    // 非同期呼び出し
                    // まずはっきりさせとかないといけないのは.netでリモート処理を行えるのは全てのオブジェクトではないってこと。
                    // この仕組みの上で呼び出しが行えるオブジェクトは「リモート処理をサポートするオブジェクト」と呼ばれています。
                    // .netのフレームワークのあらゆる部分が、リモートをサポートしているのですが、リモート処理をサポートしていないクラスを使った場合、
                    // .netが勝手にXMLにして送ってくれる処理が動作しなくなります。
                    // この考え方は単純に言えば「渡したいみんなが何から何まで同じフレームワークを使ってるならリモート処理出来るよね！」って事です。
                    // ■まとめ
                    // .netで一般的な方法でリモート処理をする場合は以下二点を守らないとダメ
                    // 1.送るクラスを全てシリアライズする
                    // 2.受け取る側もちゃんと.netで受け取る
                    CgiDelegate.BeginInvoke(RecvMessage, EndFlag, out CallBackData.AbortFlag,
                                    asyncCallback, CallBackData);

                    // This uses the same wait as NotifyCallbackEvent. For example, TimeOut 10000
                    // and Retry 0 gives 60000 + 10000 × 1 = 70000 ms.
                    if (!CallBackData.EndEvent.WaitOne(60000 + (TimeOut * (Retry > 0 ? Retry : 1)), false))
                    {
                        throw new Exception("データ受信がタイムアウトしました。");
                    }

                    // A remote failure marks the request as failed and aborts it; otherwise
                    // abortflag is set from AbortFlag, whether the client asked to abort.
                    if (CallBackData.ErrorMessage.Length > 0)
                    {
                        // The remote error is copied onto the request state so the HTTP side can
                        // report it.
                        httpClient.ErrorInfo = CallBackData.ErrorMessage;
                        httpClient.ErrorFlag = true;
                        abortflag = true;
                    }
                    else if (CallBackData.AbortFlag)
                    {
                        abortflag = true;
                    }
                    else
                    {
                        abortflag = false;
                    }
                }
                catch (Exception ex)
                {
                    // Passes the exception, including the timeout above, to the outer catch once
                    // the finally block has cleared the references.
                    throw ex;
                }
                finally
                {
                    if (CallBackData != null)
                    {
                        // Clears the delegate and proxy references once the wait has ended.
                        CallBackData.RemoteAsyncDelegateCgiCall = null;
                        CallBackData.MbrBeingCalled = null;
                        CallBackData = null;
                    }
                    if (CgiDelegate != null)
                    {
                        CgiDelegate = null;
                    }
                    if (asyncCallback != null)
                    {
                        asyncCallback = null;
                    }
                }
            }
            catch (Exception e)
            {
                MLWLogManagerClass LogManager = new MLWLogManagerClass(MSSSWebDavAccessManageClass.LogFileName, AppDomain.CurrentDomain.BaseDirectory);
                if (LogManager != null)
                {
                    LogManager.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("CgiCallbackEvent() : ") + e.Message + " : " + e.Source + " : " + e.StackTrace,
                                            MLWLogManagerClass.LogType.ERROR_LOG);
                    LogManager = null;
                }
                // Any exception, including a timeout, marks the request as failed with the
                // exception text and returns true to abort.
                httpClient.ErrorFlag = true;
                httpClient.ErrorInfo = e.Message;
                abortflag = true;
            }
            return abortflag;
        }

        // ■CGI非同期コールバックイベントハンドラー
        public static void CgiAsyncCallbackHandler(IAsyncResult asyncResult)
        {
            // The async state is the CallBackData built in CgiCallbackEvent.
            MSSSRemoteQueueCallBackData CallBackData = (MSSSRemoteQueueCallBackData)asyncResult.AsyncState;
            try
            {
                // The client's abort decision is written into AbortFlag here, which is where
                // CgiCallbackEvent reads it after waking.
                CallBackData.RemoteAsyncDelegateCgiCall.EndInvoke(out CallBackData.AbortFlag, asyncResult);
            }
            catch(Exception e)
            {
                MLWLogManagerClass LogManager = new MLWLogManagerClass(MSSSWebDavAccessManageClass.LogFileName, AppDomain.CurrentDomain.BaseDirectory);
                if (LogManager != null)
                {
                    LogManager.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("CgiAsyncCallbackHandler() : ") + e.Message + " : " + e.Source + " : " + e.StackTrace,
                                            MLWLogManagerClass.LogType.ERROR_LOG);
                    LogManager = null;
                }
                CallBackData.ErrorMessage = e.Message;
            }
            // EndEvent is set on both the success and the error path, so the waiting
            // CgiCallbackEvent wakes as soon as the remote call ends.
            CallBackData.EndEvent.Set();
        }
    }
}
