using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Text;
using System.Collections;
using PRIDAZO.SecureStorage.ZipLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.HashCodeLibrary;
using PRIDAZO.AlnoRo.StringRecordLibrary;
using PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary;

namespace PRIDAZO.SecureStorage.WebDavQueueClientLibrary
{
	/// <summary>
	/// Instance state is shared between the caller's thread and the worker thread. MessageQueue and
	/// WebDavInfo double as the lock objects for that sharing, and everything else is read or
	/// written without a lock.
	/// </summary>
	public class MSSSWebDavQueueClientClass
	{       
        public static           int FileAttrNoCompress = 0x10000000;
        // リストアの接続種別 (バックアップと同じくバージョン管理URLとファイルリポジトリを使う)
        public static           MSSSWebDavClass.WebDAVType DAV_RESTORE = MSSSWebDavClass.WebDAVType.SUBVERSION;
        
        /// <summary>
        /// Holds message objects derived from MSSSBaseMessageQueueDataClass. Producers lock this
        /// object around Enqueue, and the worker locks it around Count and Dequeue; that pairing is
        /// the only synchronisation for the queue's contents.
        /// </summary>
        private Queue           MessageQueue;
        /// <summary>
        /// Set after each enqueue so that an idle worker wakes at once instead of waiting out its
        /// poll interval.
        /// </summary>
        private AutoResetEvent  AddQueueEvent;
        /// <summary>
        /// Set only by AbortQueueThread. The worker tests it without blocking at the top of each
        /// loop pass.
        /// </summary>
        private AutoResetEvent  AbortQueueEvent;
        /// <summary>
        /// Created by QueueThreadStart and cleared by QueueThreadEnd after Join. QueueThreadEnd
        /// calls Join on it directly, so it must have been started first.
        /// </summary>
        private Thread          QueueThread;
        /// <summary>
        /// Connection settings holding one WebDavSetting row. It is the configuration handed to
        /// every remote client, and also the lock object that keeps the caller-side and worker-side
        /// AttachWebDavInfo calls from running at the same moment.
        /// </summary>
        private MSSSWebDavSettingInfoSet WebDavInfo;
        /// <summary>
        /// Split size given to MSSSZipClass both when archiving uploads and when extracting
        /// downloads on the worker.
        /// </summary>
        private int             ArchiveSplitSize;
        /// <summary>
        /// Passed to MSSSZipClass.SetInstallPath before each archive or extract operation.
        /// </summary>
        private string          InstallPathName    = "";
        /// <summary>
        /// Local staging root. Archive parts are written under it before upload, downloaded parts
        /// are saved into it before extraction, and QueueThreadEnd empties it.
        /// </summary>
        private string          ArchiveWorkFolder  = "";
        /// <summary>
        /// Raised from the worker thread, so its handlers run on that thread and not on the thread
        /// that queued the work.
        /// </summary>
        private event MSSSBackGroundErrorEvent    ErrorEvent;
        /// <summary>
        /// Raised from the worker after each successful message. Its current value is also copied
        /// into dump-load messages when they are enqueued.
        /// </summary>
        private event MSSSBackGroundProgressEvent ProgressEvent;

        /// <summary>
        /// Written from both the caller's methods and the worker, so GetLastErrorMessage returns
        /// whichever message was stored last, whichever thread stored it.
        /// </summary>
        private string          LastError = "";


        /// <summary>
        /// Creates the queue, the events and an empty settings set, but no settings row. One of the
        /// SetEnvironment methods must run before anything reads WebDavSetting[0].
        /// </summary>
        public MSSSWebDavQueueClientClass()
		{        
            this.MessageQueue  = new Queue();
            this.AddQueueEvent = new AutoResetEvent(false);
            this.AbortQueueEvent = new AutoResetEvent(false);
            this.WebDavInfo = new MSSSWebDavSettingInfoSet();
        }

        /// <summary>
        /// Finaliser releases the wait handles. Handlers are only unreferenced, and the worker
        /// thread is not stopped here.
        /// </summary>
        ~MSSSWebDavQueueClientClass()
        {
            if(this.ErrorEvent != null)
            {
                this.ErrorEvent = null;
            }
            if(this.ProgressEvent != null)
            {
                this.ProgressEvent = null;
            }
            if(this.MessageQueue != null)
            {
                this.MessageQueue = null;
            }
            if(this.AddQueueEvent != null)
            {
                // Dispose releases the operating-system wait handle behind each event.
                this.AddQueueEvent.Dispose();
                this.AddQueueEvent = null;
            }
            if(this.AbortQueueEvent != null)
            {
                this.AbortQueueEvent.Dispose();
                this.AbortQueueEvent = null;
            }
            if(this.QueueThread != null)
            {
                this.QueueThread = null;
            }
            if(this.WebDavInfo != null)
            {
                this.WebDavInfo.Clear();
                this.WebDavInfo = null;
            }
        }

		/// <summary>
		/// Runs on the worker thread. When no error handler was given to QueueThreadStart, the
		/// failure is visible only through GetLastErrorMessage.
		/// </summary>
		private void OnBackGroundError(string Error, MSSSBaseMessageQueueDataClass.MessageType EventType, string ErrorInfo)
		{
			if(this.ErrorEvent != null)
			{
                this.ErrorEvent(this, Error, EventType, ErrorInfo);
            }
		}

        /// <summary>
        /// Reports one finished message as NowCount of MaxNum with an info text, usually a
        /// slash-separated path. It does nothing when no progress handler is set.
        /// </summary>
        private void OnBackGroundProgress(MSSSBaseMessageQueueDataClass.MessageType EventType, int NowCount, int MaxNum, string EventInfo)
        {
            if (this.ProgressEvent != null)
            {
                this.ProgressEvent(this, EventType, NowCount, MaxNum, EventInfo);
            }
        }

        /// <summary>
        /// Converts the string to EncDest bytes and base64-encodes them. With RevisionFlag false
        /// the '=' padding is removed. For example, "ab" encodes to "YWI=" and is returned as
        /// "YWI". Characters that EncDest cannot represent are replaced by that encoding's
        /// fallback.
        /// </summary>
        private string EncodeToBase64(string Source, Encoding EncSrc, Encoding EncDest, bool RevisionFlag)
        {
            byte[] SrcByte  = null;
            string DestStr  = "";
            SrcByte = EncSrc.GetBytes(Source);
            DestStr = Convert.ToBase64String(Encoding.Convert(EncSrc, EncDest, SrcByte));
            if (RevisionFlag == false)
            {
                DestStr = DestStr.Replace("=", "");
            }
            return DestStr;
        }

        /// <summary>
        /// Inverse of EncodeToBase64, but Convert.FromBase64String requires the padding, so text
        /// produced with RevisionFlag false may not decode here unless its length is already a
        /// multiple of 4.
        /// </summary>
        private string EncodeFromBase64(string Source, Encoding EncSrc, Encoding EncDest)
        {
            byte[] Temp  = null;
            byte[] Dest  = null;
            // FromBase64String throws FormatException on text that is not valid base64. Nothing
            // here catches it, so the caller receives the exception.
            Temp = Convert.FromBase64String(Source);
            Dest = Encoding.Convert(EncSrc, EncDest, Temp);
            return EncDest.GetString(Dest);
        }

        /// <summary>
        /// Returns an empty string until some call has failed.
        /// </summary>
        public string GetLastErrorMessage()
        {
            return this.LastError;
        }

        /// <summary>
        /// Rebuilds the queue, events and connection settings from scratch, so this must be called
        /// before QueueThreadStart and not while a worker is running, because the worker would keep
        /// the old queue and events. An empty WorkFolder throws, and the work folder becomes
        /// WorkFolder\\DAV.
        /// </summary>
        public void SetEnvironment(string InstallPath, string WorkFolder, int SplitSize, string ConnectUrl, string UserID, string Password, int TimeOut, string ProxyAddress, int ProxyPort, string ProxyUserName, string ProxyPassword, int Retry, int Interval)
        {
            this.MessageQueue    = null;
            this.AddQueueEvent   = null;
            this.AbortQueueEvent = null;
            if(this.WebDavInfo != null)
            {
                this.WebDavInfo.Dispose();
                this.WebDavInfo = null;
            }
            
            this.MessageQueue    = new Queue();
            this.AddQueueEvent   = new AutoResetEvent(false);
            this.AbortQueueEvent = new AutoResetEvent(false);
            this.WebDavInfo      = new MSSSWebDavSettingInfoSet();

            this.InstallPathName = InstallPath;
            // Everything above has already been replaced when an empty WorkFolder throws. A failed
            // call therefore still leaves a fresh queue, new events and an empty settings set with
            // no row, and a later read of WebDavSetting[0] fails.
            if (WorkFolder.Length == 0)
            {
                throw(new System.Exception("作業フォルダが指定されていません。"));
            }
            // For example, a WorkFolder of C:\work gives a staging root of C:\work\DAV.
            this.ArchiveWorkFolder = Path.Combine(WorkFolder, "DAV");
            this.ArchiveSplitSize = SplitSize;
           
            // A single settings row is created. Every other member reads WebDavSetting[0], so
            // exactly one row is assumed.
            this.WebDavInfo.WebDavSetting.AddWebDavSettingRow(ConnectUrl, UserID, Password, TimeOut, ProxyAddress, ProxyPort, Retry, Interval, true, Convert.ToInt32(MSSSWebDavClass.WebDAVType.WEBDAV), "", "", "", "", "", ProxyUserName, ProxyPassword, MSSSWebDavClass.ArchiveModeList[2]);
            // CreateDirectory also creates any missing parent folders. The Exists test only skips
            // the call when the folder is already there.
            if (!Directory.Exists(this.ArchiveWorkFolder))
            {
                Directory.CreateDirectory(this.ArchiveWorkFolder);
            }

        }

        /// <summary>
        /// Like SetEnvironment, but the caller chooses the connection type, the versioning URL, the
        /// script URL and the global proxy flag instead of the fixed WEBDAV type and true. The
        /// archive mode is still ArchiveModeList[2].
        /// </summary>
        public void SetEnvironmentEx(string InstallPath, string WorkFolder, int SplitSize, string ConnectWebDavUrl, string ConnectVersioningUrl, string ConnectCgiUrl, string UserID, string Password, int TimeOut, string ProxyAddress, int ProxyPort, string ProxyUserName, string ProxyPassword, int Retry, int Interval, bool GlobalProxyUse, MSSSWebDavClass.WebDAVType WebDAVType)
        {
            this.MessageQueue    = null;
            this.AddQueueEvent   = null;
            this.AbortQueueEvent = null;
            if(this.WebDavInfo != null)
            {
                this.WebDavInfo.Dispose();
                this.WebDavInfo = null;
            }
            
            this.MessageQueue    = new Queue();
            this.AddQueueEvent   = new AutoResetEvent(false);
            this.AbortQueueEvent = new AutoResetEvent(false);
            this.WebDavInfo      = new MSSSWebDavSettingInfoSet();
            
            this.InstallPathName = InstallPath;
            if (WorkFolder.Length == 0)
            {
                throw(new System.Exception("作業フォルダが指定されていません。"));
            }
            this.ArchiveWorkFolder = Path.Combine(WorkFolder, "DAV");
            this.ArchiveSplitSize = SplitSize;
           
            // The WebDAVType enum is stored as its integer value. The upload methods compare the
            // row's WebDAVType with Convert.ToInt32(WebDAVType.SUBVERSION) to decide whether
            // version records are built and queued.
            this.WebDavInfo.WebDavSetting.AddWebDavSettingRow(ConnectWebDavUrl, UserID, Password, TimeOut, ProxyAddress, ProxyPort, Retry, Interval, GlobalProxyUse, Convert.ToInt32(WebDAVType), ConnectVersioningUrl, ConnectCgiUrl, "", "", "", ProxyUserName, ProxyPassword, MSSSWebDavClass.ArchiveModeList[2]);
            if (!Directory.Exists(this.ArchiveWorkFolder))
            {
                Directory.CreateDirectory(this.ArchiveWorkFolder);
            }
        }

        /// <summary>
        /// Same as SetEnvironmentEx, but it uses a separate BAK work folder and takes the archive
        /// mode as an index into ArchiveModeList. An index outside that list throws.
        /// </summary>
        public void SetEnvironmentBackup(string InstallPath, string WorkFolder, int SplitSize, string ConnectWebDavUrl, string ConnectVersioningUrl, string ConnectCgiUrl, string UserID, string Password, int TimeOut, string ProxyAddress, int ProxyPort, string ProxyUserName, string ProxyPassword, int Retry, int Interval, bool GlobalProxyUse, MSSSWebDavClass.WebDAVType WebDAVType, int ArchiveMode)
        {
            this.MessageQueue    = null;
            this.AddQueueEvent   = null;
            this.AbortQueueEvent = null;
            if(this.WebDavInfo != null)
            {
                this.WebDavInfo.Dispose();
                this.WebDavInfo = null;
            }
            
            this.MessageQueue    = new Queue();
            this.AddQueueEvent   = new AutoResetEvent(false);
            this.AbortQueueEvent = new AutoResetEvent(false);
            this.WebDavInfo      = new MSSSWebDavSettingInfoSet();
            
            this.InstallPathName = InstallPath;
            if (WorkFolder.Length == 0)
            {
                throw(new System.Exception("作業フォルダが指定されていません。"));
            }
            // BAK keeps backup staging apart from the DAV folder used by the other setup methods,
            // so QueueThreadEnd on this instance empties only the BAK folder.
            this.ArchiveWorkFolder = Path.Combine(WorkFolder, "BAK");
            this.ArchiveSplitSize = SplitSize;
           
            // The string chosen here by ArchiveMode later selects the compression mode in
            // UploadFileWithOverflowCheckExpand and is also recorded in each version record.
            this.WebDavInfo.WebDavSetting.AddWebDavSettingRow(ConnectWebDavUrl, UserID, Password, TimeOut, ProxyAddress, ProxyPort, Retry, Interval, GlobalProxyUse, Convert.ToInt32(WebDAVType), ConnectVersioningUrl, ConnectCgiUrl, "", "", "", ProxyUserName, ProxyPassword, MSSSWebDavClass.ArchiveModeList[ArchiveMode]);
            if (!Directory.Exists(this.ArchiveWorkFolder))
            {
                Directory.CreateDirectory(this.ArchiveWorkFolder);
            }
        }

        /// <summary>
        /// Handlers replace any earlier ones instead of being added. A null handler disables that
        /// event. Each call starts a new worker thread.
        /// </summary>
        public void QueueThreadStart(MSSSBackGroundErrorEvent ErrorHandler, MSSSBackGroundProgressEvent ProgressHandler)
        {
            if (ErrorHandler != null)
            {
                this.ErrorEvent = ErrorHandler;
            }
            else
            {
                this.ErrorEvent = null;
            }
            if (ProgressHandler != null)
            {
                this.ProgressEvent = ProgressHandler;
            }
            else
            {
                this.ProgressEvent = null;
            }
            // A new Thread is a foreground thread by default, so it keeps the process alive until
            // QueueThreadEnd or an abort makes QueueWorker return.
            this.QueueThread = new Thread(new ThreadStart(this.QueueWorker));
            this.QueueThread.Start();
        }

        /// <summary>
        /// Stops the worker after all previously queued messages have run, then empties the work
        /// folder. Deletion is retried up to Retry+1 times, sleeping Interval between attempts.
        /// After the last failure, the last exception message is rethrown. A missing work folder
        /// counts as success.
        /// </summary>
        public void QueueThreadEnd()
        {
            MSSSEndMessageDataClass EndMessage = new MSSSEndMessageDataClass();
            int RetryCounter = 0;
            bool DeleteSts = false;
            lock (this.MessageQueue)
            {
                // EndMessage goes to the back of the queue, so earlier uploads, deletes and
                // commits finish before Join returns.
                this.MessageQueue.Enqueue(EndMessage);
            }
            // Wakes an idle worker so that it sees the end marker at once instead of after its
            // one-second poll.
            this.AddQueueEvent.Set();
            EndMessage = null;

            // Join blocks the caller until the worker exits. If the worker is busy with a long
            // upload, this call waits for it.
            this.QueueThread.Join();
            this.QueueThread = null;
            // Anything enqueued after the end marker is discarded here, because the worker stopped
            // without processing it.
            this.MessageQueue.Clear();

            // With Retry = 2 the loop makes at most 3 attempts. The condition is RetryCounter <=
            // Retry, and the counter only advances on an exception.
            while (RetryCounter <= this.WebDavInfo.WebDavSetting[0].Retry)
            {
                try
                {
                    if (!Directory.Exists(this.ArchiveWorkFolder))
                    {
                        DeleteSts = false;
                        break;
                    }
                    // Only the contents are removed. The work folder itself stays, so later
                    // SetEnvironment calls find it already present.
                    string[] Files = Directory.GetFiles(this.ArchiveWorkFolder);
                    foreach (string FileName in Files)
                    {
                        // File.Delete throws on a read-only file or on a file another process
                        // holds open. Either case sends control to the retry path below.
                        File.Delete(FileName);
                    }
                    string[] Dirs = Directory.GetDirectories(this.ArchiveWorkFolder);
                    foreach (string DirName in Dirs)
                    {
                        DirectoryInfo Dir = new DirectoryInfo(DirName);
                        // The recursive delete removes each subfolder with its contents, such as
                        // the collection folders that uploads mirrored under the staging root.
                        Dir.Delete(true);
                    }
                    DeleteSts = false;
                }
                catch (System.Exception Exp)
                {
                    // DeleteSts is set on every failure and cleared on success, so only the
                    // outcome of the final attempt decides whether the method throws.
                    DeleteSts = true;
                    this.LastError = Exp.Message;
                    RetryCounter++;
                    // The sleep also follows the last failed attempt, so a persistent failure
                    // costs Retry+1 intervals before the exception. With Retry 2 and Interval 1000
                    // that is three failures and 3 seconds of sleeping.
                    Thread.Sleep(this.WebDavInfo.WebDavSetting[0].Interval);
                    continue;
                }
                break;
            }
            if (DeleteSts == true)
            {
                // The new Exception carries only the message text. The type and stack trace of the
                // underlying failure are not kept.
                throw(new System.Exception(this.LastError));
            }
        }

        /// <summary>
        /// Signals the worker to discard pending messages and stop after its current message. It
        /// does not wait for the thread and does not clean the work folder.
        /// </summary>
        public void AbortQueueThread()
        {
            // When the worker notices the abort, it clears the queue and returns. Messages
            // enqueued after that stay in a queue that nothing reads.
            this.AbortQueueEvent.Set();
        }

        /// <summary>
        /// Returns the full staging path, including the DAV or BAK suffix chosen by the setup
        /// method.
        /// </summary>
        public string GetArchiveWokerFolder()
        {
            return this.ArchiveWorkFolder;
        }

        /// <summary>
        /// Short form with an empty archive mode and no cache, so the remote file's existence is
        /// always asked of the server.
        /// </summary>
        private MSSSVersioningInfoDataClass CreateVersioningInfo(string LocalFile, string UploadFile)
        {
            return CreateVersioningInfo(LocalFile, UploadFile, "", null);
        }

        private MSSSVersioningInfoDataClass CreateVersioningInfo(string LocalFile, string UploadFile, MLWStringRecordClass CacheFile)
        {
            return CreateVersioningInfo(LocalFile, UploadFile, "", null);
        }

        /// <summary>
        /// Builds the version record used to decide between UPLOAD_SKIP, OVERWRITE and UPLOAD. When
        /// CacheFile has a matching record with a non-empty DavFilePath, the server lookup is
        /// avoided. Otherwise the server is asked whether the file exists and for its properties.
        /// Returns null if either server call fails, and on any exception, with LastError set.
        /// </summary>
        private MSSSVersioningInfoDataClass CreateVersioningInfo(string LocalFile, string UploadFile, string ArchiveMode, MLWStringRecordClass CacheFile)
        {
            MSSSVersioningInfoDataClass             VersioningInfo = null;
            string                                  FileStamp      = "";
            long                                    FileSize       = 0;
            string                                  FileHash       = "";
            MSSSWebDavClass.VersionUpdateType       SetStatus      = 0;
            int                                     Attributes     = 0;
            bool                                    ExistFlag      = false;

            try
            {
                // An empty or absent cache falls straight through to the server lookup below.
                if (CacheFile != null && CacheFile.GetRecordCount() > 0)
                {
                    MSSSWebDavFileListSet.CacheFileListRow CacheFileList = null;
                    // A throwaway dataset supplies a typed row to serve as the search key. After a
                    // hit, the row's other columns are read as the cached record.
                    MSSSWebDavFileListSet CacheFileListSet = new MSSSWebDavFileListSet();
                    CacheFileList = CacheFileListSet.CacheFileList.NewCacheFileListRow();
                    // Cache records are keyed by the upload path with forward slashes, so the
                    // lookup key is normalised the same way.
                    CacheFileList.FileName = UploadFile.Replace('\\', '/');
                    // A negative result means that no cached record exists for this path.
                    if (CacheFile.SearchRecord(CacheFileList, 0) >= 0)
                    {
                        // A cached row with an empty DavFilePath counts as a miss, and the server
                        // is asked instead.
                        if (CacheFileList.DavFilePath.Length > 0)
                        {
                            VersioningInfo = new MSSSVersioningInfoDataClass();
                            VersioningInfo.Collection = CacheFileList.Collection;
                            VersioningInfo.ActivityName = CacheFileList.ActivityName;
                            VersioningInfo.ArchiveMode = CacheFileList.ArchiveMode;
                            VersioningInfo.ArchiveSize = CacheFileList.ArchiveSize;
                            VersioningInfo.DavFilePath = CacheFileList.DavFilePath;
                            VersioningInfo.FileAttributes = CacheFileList.FileAttributes;
                            VersioningInfo.OriginalFileHash = CacheFileList.OriginalFileHash;
                            VersioningInfo.OriginalFileSize = CacheFileList.OriginalFileSize;
                            // The cached stamp is turned into text here, so it must format exactly
                            // like the local LastWriteTime text for the skip test below to match.
                            VersioningInfo.OriginalFileStamp = CacheFileList.OriginalFileStamp.ToString();
                            VersioningInfo.UpdateType = CacheFileList.UpdateType;
                            // ExistFlag true here makes a changed file an OVERWRITE instead of an
                            // UPLOAD, with no server existence check.
                            ExistFlag = true;
                        }
                    }
                }

                if (VersioningInfo == null)
                {
                    // A false return means the existence query itself failed. IsExist has already
                    // set LastError, so null is returned without overwriting that message.
                    if (this.IsExist(UploadFile, out ExistFlag) == false)
                    {
                        return null;
                    }
                    // When the remote file is absent, VersioningInfo stays null and the file is
                    // classed below as a new UPLOAD.
                    if (ExistFlag == true)
                    {
                        // A failed property read returns null, with LastError already set by
                        // GetVersioningProperty.
                        VersioningInfo = GetVersioningProperty(UploadFile, "");
                        if (VersioningInfo == null)
                        {
                            return null;
                        }
                    }
                }

                FileInfo LocalFileInfo = new FileInfo(LocalFile);
                MSSSHashCodeClass Hash = new MSSSHashCodeClass();
                DateTime LastWriteTime = new DateTime(0);
                bool SkipUploadFlag = false;

                LastWriteTime = LocalFileInfo.LastWriteTime;
                FileStamp = LastWriteTime.ToString();
                // Reading Length throws for a missing local file. The catch below turns that into
                // a null result with LastError set.
                FileSize  = LocalFileInfo.Length;
                // The whole local file is hashed on every call, even when a cached record exists.
                // The cost grows with file size.
                FileHash = Hash.GenerateHash(LocalFile);
                // Attributes are stored as the integer value of the FileAttributes flags. For
                // example, a file with only Archive set stores 32.
                Attributes = Convert.ToInt32(LocalFileInfo.Attributes);

                if (VersioningInfo != null)
                {
                    // Skip only when stamp, size and hash all match. The stamp is compared as the
                    // DateTime.ToString text, so it depends on the current culture's date format
                    // matching the one the stored stamp was written with.
                    if (VersioningInfo.OriginalFileStamp.CompareTo(FileStamp) == 0 &&
                        VersioningInfo.OriginalFileSize == FileSize && VersioningInfo.OriginalFileHash.CompareTo(FileHash) == 0)
                    {
                        SkipUploadFlag = true;
                    }
                }
               
                // All three matching gives UPLOAD_SKIP. Otherwise, an existing remote file,
                // whether found in the cache or on the server, gives OVERWRITE, and a missing one
                // gives UPLOAD.
                if (SkipUploadFlag == true)
                {
                    SetStatus = MSSSWebDavClass.VersionUpdateType.UPLOAD_SKIP;
                }
                else
                {
                    if (ExistFlag == true)
                    {
                        SetStatus = MSSSWebDavClass.VersionUpdateType.OVERWRITE;
                    }
                    else
                    {
                        SetStatus = MSSSWebDavClass.VersionUpdateType.UPLOAD;
                    }
                }
                // A fresh record replaces any fetched or cached one, so only the fields set below
                // survive. Values read from the server, such as ActivityName and ArchiveSize, are
                // not carried over.
                VersioningInfo = new MSSSVersioningInfoDataClass();
                VersioningInfo.Collection = false;
                // DavFilePath is built as "/" + ActivityName + UploadFile, so UploadFile is
                // expected to begin with a separator.
                VersioningInfo.DavFilePath = "/" + this.WebDavInfo.WebDavSetting[0].ActivityName + UploadFile;
                VersioningInfo.OriginalFileStamp = FileStamp;
                VersioningInfo.OriginalFileSize  = FileSize;
                VersioningInfo.OriginalFileHash  = FileHash;
                VersioningInfo.UpdateType = Convert.ToInt32(SetStatus);
                VersioningInfo.FileAttributes = Attributes;
                // ArchiveMode comes from the caller, so the short overloads record an empty mode.
                VersioningInfo.ArchiveMode = ArchiveMode;
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                VersioningInfo = null;
            }
            return VersioningInfo;
        }

        /// <summary>
        /// Same decision as CreateVersioningInfo, but the stamp, size and hash are supplied by the
        /// caller instead of being read from a local file, and no cache is consulted.
        /// </summary>
        private MSSSVersioningInfoDataClass CreateVersioningInfoFromDavFile(string VersioningFilePath, string DavFilePath, string OriginalStamp,
                                                                            long OriginalSize, string OriginalHash, int FileAttributes, string ArchiveMode)
        {
            MSSSVersioningInfoDataClass VersioningInfo = null;
            MSSSWebDavClass.VersionUpdateType SetStatus = 0;
            bool ExistFlag = false;

            try
            {
                // The existence check targets VersioningFilePath. The record's DavFilePath is
                // taken from the caller as given, without the ActivityName prefix that
                // CreateVersioningInfo adds for local files.
                if (this.IsExist(VersioningFilePath, out ExistFlag) == false)
                {
                    return null;
                }
                if (ExistFlag == true)
                {
                    VersioningInfo = GetVersioningProperty(VersioningFilePath, "");
                    if (VersioningInfo == null)
                    {
                        return null;
                    }
                }

                bool SkipUploadFlag = false;
                if (VersioningInfo != null)
                {
                    if (VersioningInfo.OriginalFileStamp.CompareTo(OriginalStamp) == 0 &&
                        VersioningInfo.OriginalFileSize == OriginalSize && VersioningInfo.OriginalFileHash.CompareTo(OriginalHash) == 0)
                    {
                        SkipUploadFlag = true;
                    }
                }
               
                if (SkipUploadFlag == true)
                {
                    SetStatus = MSSSWebDavClass.VersionUpdateType.UPLOAD_SKIP;
                }
                else
                {
                    if (ExistFlag == true)
                    {
                        SetStatus = MSSSWebDavClass.VersionUpdateType.OVERWRITE;
                    }
                    else
                    {
                        SetStatus = MSSSWebDavClass.VersionUpdateType.UPLOAD;
                    }
                }
                VersioningInfo = new MSSSVersioningInfoDataClass();
                VersioningInfo.Collection = false;
                VersioningInfo.DavFilePath = DavFilePath;
                VersioningInfo.OriginalFileStamp = OriginalStamp;
                VersioningInfo.OriginalFileSize  = OriginalSize;
                VersioningInfo.OriginalFileHash  = OriginalHash;
                VersioningInfo.UpdateType = Convert.ToInt32(SetStatus);
                VersioningInfo.FileAttributes = FileAttributes;
                VersioningInfo.ArchiveMode = ArchiveMode;
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                VersioningInfo = null;
            }
            return VersioningInfo;
        }

        /// <summary>
        /// Runs synchronously on the caller's thread with its own remote client, so it neither
        /// waits for nor blocks queued work.
        /// </summary>
        public bool RequestCacheClear()
        {
            MSSSRemoteQueueClientClass  DavClient = new MSSSRemoteQueueClientClass();
            bool                        Result    = false;
            try
            {
                // The lock keeps this attach from running at the same moment as the worker's
                // attach on the shared settings. Every synchronous wrapper below follows the same
                // pattern.
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Result = DavClient.RequestCacheClear();
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            finally
            {
                if (DavClient != null)
                {
                    // The per-call client is disposed in finally on every path, including early
                    // failure returns, and the same holds for the other wrappers.
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        /// <summary>
        /// The out values are reset first, so callers see empty strings on every failure path,
        /// including an exception.
        /// </summary>
        public bool MakeActivity(string TargetFile,  string ActivityName, string LogMessage, out string ActivityPath, out string WorkspacePath)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            bool                        Result      = false;
            ActivityPath  = "";
            WorkspacePath = "";
            
            try
            {
                // Callers may pass either separator. This wrapper always hands the remote client
                // backslashes.
                TargetFile = TargetFile.Replace("/", "\\");
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                // The returned activity is not stored in settings row 0. SetActivityInfo must be
                // called with these values before later uploads build DavFilePath from them.
                Result = DavClient.MakeActivity(TargetFile, ActivityName, LogMessage, out ActivityPath, out WorkspacePath);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        /// <summary>
        /// The short forms pass DateTime.MinValue for both times, and this one also passes true for
        /// CompleteFlag.
        /// </summary>
        public bool MergeActivity(string TargetFile, string ActivityPath)
        {
            return MergeActivity(TargetFile, ActivityPath, DateTime.MinValue, DateTime.MinValue, true);
        }

        public bool MergeActivity(string TargetFile, string ActivityPath, bool CompleteFlag)
        {
            return MergeActivity(TargetFile, ActivityPath, DateTime.MinValue, DateTime.MinValue, CompleteFlag);
        }

        public bool MergeActivity(string TargetFile, string ActivityPath, DateTime StartDateTime, DateTime EndDateTime, bool CompleteFlag)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            bool                        Result      = false;

            try
            {
                TargetFile = TargetFile.Replace("/", "\\");
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                // The times and the completion flag go to the remote client unchanged. This
                // wrapper neither checks nor formats them.
                Result = DavClient.MergeActivity(TargetFile, ActivityPath, StartDateTime, EndDateTime, CompleteFlag);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        /// <summary>
        /// Unlike MergeActivity, no separator conversion is applied to ActivityName or
        /// ActivityPath.
        /// </summary>
        public bool DeleteActivity(string ActivityName, string ActivityPath)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            bool                        Result      = false;

            try
            {
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Result = DavClient.DeleteActivity(ActivityName, ActivityPath);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        /// <summary>
        /// Drops the old-version, old-activity and optimize-count outputs of the full overload.
        /// </summary>
        public bool GetActivityInfo(out string ActivityName, out string ActivityPath, out string WorkspacePath)
        {
            string                      OldVersionName   = "";
            string                      OldActivityName  = "";
            int                         OptimizeCount    = 0;
            return GetActivityInfo(out ActivityName, out ActivityPath, out WorkspacePath, out OldVersionName, out OldActivityName, out OptimizeCount);
        }

        /// <summary>
        /// Every out value is initialised before the try, so a thrown exception still leaves empty
        /// strings and a zero count.
        /// </summary>
        public bool GetActivityInfo(out string ActivityName, out string ActivityPath, out string WorkspacePath, out string OldVersionName, out string OldActivityName, out int OptimizeCount)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            bool                        Result      = false;

            ActivityName     = "";
            ActivityPath     = "";
            WorkspacePath    = "";
            OldVersionName   = "";
            OldActivityName  = "";
            OptimizeCount    = 0;
            try
            {
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Result = DavClient.GetActivityInfo(out ActivityName, out ActivityPath, out WorkspacePath, out OldVersionName, out OldActivityName, out OptimizeCount);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        /// <summary>
        /// The activity can only be set while none is present. Call ClearActivityInfo first to
        /// replace it. The values are written straight into settings row 0, which later uploads use
        /// for DavFilePath.
        /// </summary>
        public bool SetActivityInfo(string ActivityName, string ActivityPath, string WorkspacePath)
        {
            bool                        Result      = false;

            try
            {
                // An empty ActivityPath is the marker for no activity. ActivityName alone does not
                // count.
                if (this.WebDavInfo.WebDavSetting[0].ActivityPath.Length == 0)
                {
                    this.WebDavInfo.WebDavSetting[0].ActivityName  = ActivityName;
                    this.WebDavInfo.WebDavSetting[0].ActivityPath  = ActivityPath;
                    this.WebDavInfo.WebDavSetting[0].WorkspacePath = WorkspacePath;
                    Result = true;
                }
                else
                {
                    this.LastError = "既にアクティビティが設定されています。";
                    Result = false;
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Fails with LastError set when no activity path is present. A second clear in a row
        /// therefore returns false.
        /// </summary>
        public bool ClearActivityInfo()
        {
            bool                        Result      = false;
            if (this.WebDavInfo.WebDavSetting[0].ActivityPath.Length > 0)
            {
                this.WebDavInfo.WebDavSetting[0].ActivityName  = "";
                this.WebDavInfo.WebDavSetting[0].ActivityPath  = "";
                this.WebDavInfo.WebDavSetting[0].WorkspacePath = "";
                Result = true;
            }
            else
            {
                this.LastError = "アクティビティ情報が設定されていません。";
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Queued as a property patch. The worker applies it in queue order, after anything already
        /// queued for the same target.
        /// </summary>
        public bool SetProperty(string TargetFile, string[] PropertyNames, string[] PropertyValues)
        {
            MSSSPropPatchMessageDataClass   PropPatchMessage    = null;
            bool                            Result              = false;

            try
            {
                TargetFile = TargetFile.Replace("/", "\\");
                PropPatchMessage = new MSSSPropPatchMessageDataClass();
                PropPatchMessage.TargetCollectionName = TargetFile;
                PropPatchMessage.PropertyNames  = PropertyNames;
                PropPatchMessage.PropertyValues = PropertyValues;
                lock (this.MessageQueue)
                {
                    this.MessageQueue.Enqueue(PropPatchMessage);
                }
                this.AddQueueEvent.Set();
                PropPatchMessage = null;
                Result = true;
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Synchronous single-property read. PropertyValue starts as an empty string, and the
        /// remote client's output replaces it.
        /// </summary>
        public bool GetProperty(string TargetFile, string PropertyName, out string PropertyValue)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            bool                        Result      = false;

            PropertyValue = "";
            try
            {
                TargetFile = TargetFile.Replace("/", "\\");
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Result = DavClient.PropFind(TargetFile, PropertyName, out PropertyValue);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        public bool GetProperties(string TargetFile, string[] PropertyNames, out string[] PropertyValues)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            bool                        Result      = false;

            // The pre-sized array is replaced by PropsFind's out value, or by null if an exception
            // is thrown.
            PropertyValues = new string[PropertyNames.Length];
            try
            {
                TargetFile = TargetFile.Replace("/", "\\");
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                // The second argument is left empty here, while ReportList passes a version name
                // in the same position.
                Result = DavClient.PropsFind(TargetFile, "", PropertyNames, out PropertyValues);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                PropertyValues = null;
                Result = false;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        /// <summary>
        /// An empty listing gives a zero-length array, and a failure gives null.
        /// </summary>
        public MSSSPropertyContainerClass[] GetPropertyList(string TargetFile, string[] PropertyNames)
        {
            MSSSRemoteQueueClientClass  DavClient       = new MSSSRemoteQueueClientClass();
            ArrayList                   List            = null;
            MSSSPropertyContainerClass[] Return         = null;
            int                         Counter         = 0;
            
            try
            {
                TargetFile = TargetFile.Replace("/", "\\");
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                List = DavClient.PropFindList(TargetFile, "", PropertyNames);
                if (List == null)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }
                else
                {
                    // The ArrayList is copied into a typed array in enumeration order.
                    Return = new MSSSPropertyContainerClass[List.Count];
                    // The foreach cast throws InvalidCastException if any element is not a
                    // MSSSPropertyContainerClass. The catch then yields null.
                    foreach(MSSSPropertyContainerClass ListObj in List)
                    {
                        Return[Counter] = ListObj;
                        Counter++;
                    }
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Return = null;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Return;
        }
        
        /// <summary>
        /// VersionPropList is passed by ref, so the remote client may fill the caller's dataset or
        /// replace it.
        /// </summary>
        public bool GetVersioningPropertyList(string VersionName, ref MSSSWebDavFileListSet VersionPropList)
        {
            MSSSRemoteQueueClientClass  DavClient       = new MSSSRemoteQueueClientClass();
            bool                        Result          = false;

            try
            {
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Result = DavClient.VersioningPropFindList(VersionName, ref VersionPropList);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        /// <summary>
        /// Reads the versioning properties of a remote file. Numeric properties that fail to parse
        /// become 0 instead of failing the call. Returns null only when the property request itself
        /// fails or throws.
        /// </summary>
        public MSSSVersioningInfoDataClass GetVersioningProperty(string TargetFile, string VersionName)
        {
            MSSSRemoteQueueClientClass              DavClient       = new MSSSRemoteQueueClientClass();
            MSSSVersioningInfoDataClass             VersioningData  = new MSSSVersioningInfoDataClass();
            bool                                    CollectionFlag  = false;
            string                                  OriginalStamp   = "";
            string                                  OriginalSize    = "";
            string                                  OriginalHash    = "";
            string                                  TargetFileName  = "";
            string                                  ActivityName    = "";
            string                                  ArchiveSize     = "";
            MSSSWebDavClass.VersionUpdateType       UpdateType      = 0;
            string                                  FileAttributes  = "";
            string                                  ArchiveMode     = "";

            try
            {
                TargetFile = TargetFile.Replace("/", "\\");
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                // Everything except the collection flag and the update type comes back as text and
                // is converted below.
                if (!DavClient.VersioningPropFind(TargetFile, VersionName, out CollectionFlag, out OriginalStamp, out OriginalSize, out OriginalHash, out TargetFileName, out ActivityName, out ArchiveSize,
                                                    out UpdateType, out FileAttributes, out ArchiveMode))
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                    VersioningData = null;
                }
                else
                {
                    try
                    {
                        VersioningData.Collection = CollectionFlag;
                        // DavFilePath takes the name the server reports, not TargetFile.
                        VersioningData.DavFilePath = TargetFileName;
                        VersioningData.OriginalFileStamp = OriginalStamp;
                        try
                        {
                            // Size, archive size and attributes arrive as text and are parsed in
                            // base 10. Empty or malformed text yields 0.
                            VersioningData.OriginalFileSize = Convert.ToInt64(OriginalSize, 10);
                        }
                        catch (System.Exception)
                        {
                            VersioningData.OriginalFileSize = 0;
                        }
                        VersioningData.OriginalFileHash = OriginalHash;
                        VersioningData.ActivityName = ActivityName;
                        try
                        {
                            VersioningData.ArchiveSize = Convert.ToInt64(ArchiveSize, 10);
                        }
                        catch (System.Exception)
                        {
                            VersioningData.ArchiveSize = 0;
                        }
                        try
                        {
                            // UpdateType is already an enum value, so this only converts it to its
                            // integer.
                            VersioningData.UpdateType = Convert.ToInt32(UpdateType);
                        }
                        catch (System.Exception)
                        {
                            VersioningData.UpdateType = 0;
                        }
                        try
                        {
                            VersioningData.FileAttributes = Convert.ToInt32(FileAttributes, 10);
                        }
                        catch (System.Exception)
                        {
                            VersioningData.FileAttributes = 0;
                        }
                        VersioningData.ArchiveMode = ArchiveMode;
                    }
                    catch (System.Exception)
                    {
                        // A failure outside the per-field catches yields a blank record instead of
                        // null.
                        VersioningData = new MSSSVersioningInfoDataClass();
                    }
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                VersioningData = null;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return VersioningData;
        }

        /// <summary>
        /// There are two results. The return value says whether the query succeeded, and ExistFlag
        /// says whether the target exists, so callers check the return before reading ExistFlag.
        /// </summary>
        public bool IsExist(string TargetFile, out bool ExistFlag)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            bool                        Result      = false;

            ExistFlag = false;
            try
            {
                TargetFile = TargetFile.Replace("/", "\\");
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Result = DavClient.IsExist(TargetFile, out ExistFlag);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        /// <summary>
        /// Same listing without a progress handler.
        /// </summary>
        public MSSSWebDavFileListSet FileList(string TargetName, string VersionName, bool RecursiveSearch, bool DetailInfo)
        {
            return FileList(TargetName, VersionName, RecursiveSearch, DetailInfo, null);
        }

        /// <summary>
        /// This ProgressHandler goes straight to the remote client for this listing and is separate
        /// from the handler given to QueueThreadStart.
        /// </summary>
        public MSSSWebDavFileListSet FileList(string TargetName, string VersionName, bool RecursiveSearch, bool DetailInfo, MSSSBackGroundProgressEvent ProgressHandler)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            MSSSWebDavFileListSet       Return      = null;

            try
            {
                TargetName = TargetName.Replace("/", "\\");
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Return = DavClient.FileList(TargetName, VersionName, RecursiveSearch, DetailInfo, ProgressHandler);
                if (Return == null)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Return = null;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Return;
        }

        /// <summary>
        /// Merges the detailed listings of every physical part. A failure on any part returns null
        /// instead of a partial result.
        /// </summary>
        public MSSSWebDavFileListSet OriginalFileList(string TargetName, bool RecursiveSearch)
        {
            MSSSWebDavFileListSet       Return      = new MSSSWebDavFileListSet();
            MSSSWebDavFileListSet       TempList    = null;
            ArrayList                   List        = null;
            
            // The name is converted to forward slashes here and back to backslashes inside
            // OriginalNameToPhysicalList, so either separator works.
            TargetName = TargetName.Replace("\\", "/");
            List = this.OriginalNameToPhysicalList(TargetName);
            if (List == null)
            {
                Return = null;
                return Return;
            }
            foreach (string PhysicalName in List)
            {
                // Each part is listed with details. DataSet.Merge adds its rows to the combined
                // set, and rows whose primary key matches, where the table defines one, are merged
                // instead of duplicated.
                TempList = FileList(PhysicalName, "", RecursiveSearch, true);
                if (TempList == null)
                {
                    Return = null;
                    return Return;
                }
                Return.Merge(TempList);
            }
            return Return;
        }

        public ArrayList OriginalNameToPhysicalList(string TargetFile)
        {
            return OriginalNameToPhysicalList(TargetFile, false);
        }

        /// <summary>
        /// bReverse sorts the physical names in descending order with MSSSStrDescComparer. Without
        /// it, the server's order is kept.
        /// </summary>
        public ArrayList OriginalNameToPhysicalList(string TargetFile, bool bReverse)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            ArrayList                   Return      = null;

            try
            {
                TargetFile = TargetFile.Replace("/", "\\");
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                // Resolves an original name to the physical part paths stored for it. Callers in
                // this class treat an empty list as meaning no such file exists.
                Return = DavClient.OriginalNameToPhysicalList(TargetFile);
                if (Return == null)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }
                if (bReverse == true && Return != null)
                {
                    MSSSStrDescComparer comp = new MSSSStrDescComparer();
                    Return.Sort(comp);
                    comp = null;
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Return = null;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Return;
        }

        /// <summary>
        /// Lists all versions with no range, no new-only filter and no changed-path details.
        /// </summary>
        public MSSSWebDavFileListSet ReportList()
        {
            return ReportList("", "", false, false);
        }

        public MSSSWebDavFileListSet ReportList(string MinVersion, string MaxVersion, bool NewOnlyFlag)
        {
            return ReportList(MinVersion, MaxVersion, NewOnlyFlag, false);
        }

        /// <summary>
        /// Lists versions, then fetches the BackupComplete, ActivityName, StartDateTime and
        /// EndDateTime properties of "/" for each version. A single failed property fetch makes the
        /// whole result null.
        /// </summary>
        public MSSSWebDavFileListSet ReportList(string MinVersion, string MaxVersion, bool NewOnlyFlag, bool ChangePaths)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            MSSSWebDavFileListSet       Return      = null;

            try
            {
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Return = DavClient.ReportList(MinVersion, MaxVersion, NewOnlyFlag, ChangePaths);
                
                if (Return == null)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                    return Return;
                }

                string[] PropertyNames = {"BackupComplete", "ActivityName", "StartDateTime", "EndDateTime"};
                // Rows are updated in place while iterating. Only column values change, so the
                // enumeration is not disturbed.
                foreach (MSSSWebDavFileListSet.WebDAVReportListRow Report in Return.WebDAVReportList)
                {
                    string VersionName = Report.VersionName;
                    string[] PropertyValues = { "", "", "", "" };
                    // The properties of "/" are read for each listed version, one request per
                    // version, so the time grows with the number of versions.
                    if (DavClient.PropsFind("/", VersionName, PropertyNames, out PropertyValues) == false)
                    {
                        this.LastError = DavClient.GetLastErrorMessage();
                        Return = null;
                        return Return;
                    }

                    Report.Complete = false;
                    // Complete is true only for the exact lower-case text "true". A missing or
                    // differently cased value leaves it false.
                    if (PropertyValues[0] != null && PropertyValues[0].CompareTo("true") == 0)
                    {
                        Report.Complete = true;
                    }

                    Report.ActivityName = PropertyValues[1];
                    
                    // Empty or null date text leaves the column at whatever value the listing set.
                    if (PropertyValues[2] != null && PropertyValues[2].Length > 0)
                    {
                        // Convert.ToDateTime uses the current culture, so the stored date text
                        // must be in a format that culture can parse. Otherwise the exception
                        // discards the whole report.
                        Report.StartDateTime = Convert.ToDateTime(PropertyValues[2]);
                    }

                    if (PropertyValues[3] != null && PropertyValues[3].Length > 0)
                    {
                        Report.EndDateTime = Convert.ToDateTime(PropertyValues[3]);
                    }
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Return = null;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Return;
        }
        
        /// <summary>
        /// Synchronous. The handler is given directly to the remote client for this transfer only
        /// and is separate from the queue's events.
        /// </summary>
        public bool DavTransfer(MSSSWebDavTransferSettingClass TransferInfo, MSSSBackGroundProgressEvent ProgressHandler)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            bool                        Result      = false;

            try
            {
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Result = DavClient.DavTransfer(TransferInfo, ProgressHandler);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        /// <summary>
        /// Queued. A collection queued before uploads into it is created before those uploads run,
        /// because the worker keeps queue order.
        /// </summary>
        public bool MakeCollection(string CollectionName)
		{
            MSSSMakeCollectionMessageDataClass  MkColMessage    = null;
            bool                                Result          = false;

			try
			{
                CollectionName = CollectionName.Replace("/", "\\");
                MkColMessage = new MSSSMakeCollectionMessageDataClass();
                MkColMessage.CollectionName = CollectionName;
                lock (this.MessageQueue)
                {
                    this.MessageQueue.Enqueue(MkColMessage);
                }
                this.AddQueueEvent.Set();
                MkColMessage = null;
                Result = true;
            }
			catch(System.Exception Exp)
			{
				this.LastError = Exp.Message;
				Result = false;
			}
            return Result;
        }

        /// <summary>
        /// The copy is queued; true means queued. An existing destination is first queued for
        /// deletion, so in the worker the delete runs before the copy.
        /// </summary>
        public bool CopyFile(string SourceFile, string DestFile)
		{
            return CopyFile(SourceFile, DestFile, 1, 1);
        }

        /// <summary>
        /// NowCount and MaxNum only feed the progress event that the worker raises after the copy.
        /// </summary>
        public bool CopyFile(string SourceFile, string DestFile, int NowCount, int MaxNum)
		{
            MSSSFileCopyMessageDataClass        FileCopyMessage = null;
            bool                                Result          = false;
            bool                                DeleteExist     = false;
			try
			{
                SourceFile = SourceFile.Replace("/", "\\");
                DestFile = DestFile.Replace("/", "\\");
                // If the existence check fails, nothing is queued, and LastError comes from that
                // check.
                if (this.IsExist(DestFile, out DeleteExist) == false)
                {
                    return Result;
                }

                if (DeleteExist == true)
                {
                    // The return value of DeleteFile is ignored. If queueing the delete fails, the
                    // copy is still queued.
                    this.DeleteFile(DestFile);
                }
                
                FileCopyMessage = new MSSSFileCopyMessageDataClass();
                FileCopyMessage.SourceFileName = SourceFile;
                FileCopyMessage.DestFileName   = DestFile;
                FileCopyMessage.NowCount       = NowCount;
                FileCopyMessage.MaxNum         = MaxNum;
                lock (this.MessageQueue)
                {
                    this.MessageQueue.Enqueue(FileCopyMessage);
                }
                this.AddQueueEvent.Set();
                FileCopyMessage = null;
                Result = true;
            }
			catch(System.Exception Exp)
			{
				this.LastError = Exp.Message;
				Result = false;
			}
            return Result;
        }

        /// <summary>
        /// The short forms report progress as 1 of 1 and leave PureMoveFlag false unless it is
        /// given.
        /// </summary>
        public bool MoveFile(string SourceFile, string DestFile)
		{
            return MoveFile(SourceFile, DestFile, 1, 1, false);
        }

        public bool MoveFile(string SourceFile, string DestFile, bool PureFlag)
		{
            return MoveFile(SourceFile, DestFile, 1, 1, PureFlag);
        }
        
        public bool MoveFile(string SourceFile, string DestFile, int NowCount, int MaxNum, bool PureFlag)
		{
            MSSSFileMoveMessageDataClass        FileMoveMessage = null;
            bool                                Result          = false;
            bool                                DeleteExist     = false;
            try
			{
                SourceFile = SourceFile.Replace("/", "\\");
                DestFile = DestFile.Replace("/", "\\");
                // Same existence probe as CopyFile. A failed probe queues nothing and returns
                // false.
                if (this.IsExist(DestFile, out DeleteExist) == false)
                {
                    return Result;
                }
                
                if (DeleteExist == true)
                {
                    this.DeleteFile(DestFile);
                }
                
                FileMoveMessage = new MSSSFileMoveMessageDataClass();
                FileMoveMessage.SourceFileName = SourceFile;
                FileMoveMessage.DestFileName   = DestFile;
                FileMoveMessage.NowCount       = NowCount;
                FileMoveMessage.MaxNum         = MaxNum;
                FileMoveMessage.PureMoveFlag   = PureFlag;
                lock (this.MessageQueue)
                {
                    this.MessageQueue.Enqueue(FileMoveMessage);
                }
                this.AddQueueEvent.Set();
                FileMoveMessage = null;
                Result = true;
            }
			catch(System.Exception Exp)
			{
				this.LastError = Exp.Message;
				Result = false;
			}
            return Result;
        }

        /// <summary>
        /// Copies every physical part behind an original name into the destination folder, keeping
        /// each part's physical name. The destination's own name is not used for the parts. Any
        /// existing parts of the destination are queued for deletion first.
        /// </summary>
        public bool CopyOriginalFile(string SourceFile, string DestFile)
        {
            SourceFile = SourceFile.Replace("\\", "/");
            DestFile   = DestFile.Replace("\\", "/");
            // DestFile must contain a '/' after conversion. Otherwise LastIndexOf returns -1 and
            // Substring(0, -1) throws out of this method. For example, /backup/doc.txt gives
            // DestFolder /backup.
            int         Index       = DestFile.LastIndexOf('/');
            string      DestFolder  = DestFile.Substring(0, Index);
            string      OriginalName = DestFile.Substring(Index + 1);
            string      PhysicalName = "";
            ArrayList   List        = null;
            int         FileCount   = 0;
            int         NowCount    = 0;
            // The source parts are resolved synchronously before anything is queued, so a lookup
            // failure leaves the queue untouched.
            List = this.OriginalNameToPhysicalList(SourceFile);
            if (List == null)
            {
                return false;
            }
            if (List.Count == 0)
            {
                this.LastError = "コピー元ファイルが存在しません。";
                return false;
            }
            // The result of deleting the old destination is ignored, so a destination that does
            // not exist yet does not stop the copy.
            this.DeleteOriginalFile(DestFile);
            FileCount = List.Count;
            foreach (string FileName in List)
            {
                NowCount++;
                // For example, the part /src/p1 is copied to DestFolder/p1, and MaxNum is the part
                // count, so progress runs from 1 of N to N of N.
                Index = FileName.LastIndexOf('/');
                PhysicalName = FileName.Substring(Index + 1);
                // Stopping at the first part that fails to queue leaves the earlier parts already
                // queued, and they still run.
                if (this.CopyFile(FileName, DestFolder + "/" + PhysicalName, NowCount, FileCount) == false)
                {
                    return false;
                }
            }
            return true;
        }

        public bool DeleteFile(string TargetFile)
		{
            return DeleteFile(TargetFile, 1, 1);
        }

        public bool DeleteFile(string TargetFile, int NowCount, int MaxNum)
		{
            MSSSFileDeleteMessageDataClass      FileDeleteMessage   = null;
            bool                                Result              = false;
			try
			{
                // No existence check is made here. The outcome is known only when the worker
                // reports it through the events.
                TargetFile = TargetFile.Replace("/", "\\");
                FileDeleteMessage = new MSSSFileDeleteMessageDataClass();
                FileDeleteMessage.TargetFileName = TargetFile;
                FileDeleteMessage.NowCount = NowCount;
                FileDeleteMessage.MaxNum = MaxNum;
                lock (this.MessageQueue)
                {
                    this.MessageQueue.Enqueue(FileDeleteMessage);
                }
                this.AddQueueEvent.Set();
                FileDeleteMessage = null;
                Result = true;
            }
			catch(System.Exception Exp)
			{
				this.LastError = Exp.Message;
				Result = false;
			}
            return Result;
        }

        /// <summary>
        /// Queues deletion of every physical part behind an original name, numbering them 1..N for
        /// progress. No parts at all counts as a failure.
        /// </summary>
        public bool DeleteOriginalFile(string TargetFile)
        {
            ArrayList   List            = null;
            int         FileCount       = 0;
            int         NowCount        = 0;
            // TargetFile is passed without separator conversion, because
            // OriginalNameToPhysicalList converts it.
            List = this.OriginalNameToPhysicalList(TargetFile);
            if (List == null)
            {
                return false;
            }
            if (List.Count == 0)
            {
                this.LastError = "削除対象ファイルが存在しません。";
                return false;
            }
            FileCount = List.Count;
            foreach (string FileName in List)
            {
                NowCount++;
                // Returns false at the first part that fails to queue, leaving the earlier deletes
                // queued.
                if (this.DeleteFile(FileName, NowCount, FileCount) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same as CopyOriginalFile but queues moves. PureMoveFlag is false for every part.
        /// </summary>
        public bool MoveOriginalFile(string SourceFile, string DestFile)
        {
            // DestFile needs a '/' separator for the same reason as in CopyOriginalFile.
            SourceFile = SourceFile.Replace("\\", "/");
            DestFile   = DestFile.Replace("\\", "/");
            int         Index       = DestFile.LastIndexOf('/');
            string      DestFolder  = DestFile.Substring(0, Index);
            string      OriginalName = DestFile.Substring(Index + 1);
            string      PhysicalName = "";
            ArrayList   List        = null;
            int         FileCount   = 0;
            int         NowCount    = 0;
            List = this.OriginalNameToPhysicalList(SourceFile);
            if (List == null)
            {
                return false;
            }
            if (List.Count == 0)
            {
                this.LastError = "移動元ファイルが存在しません。";
                return false;
            }
            // The old destination parts are queued for deletion before the moves, so the worker
            // removes them first. As in CopyOriginalFile, this result is ignored.
            this.DeleteOriginalFile(DestFile);
            FileCount = List.Count;
            foreach (string FileName in List)
            {
                NowCount++;
                Index = FileName.LastIndexOf('/');
                PhysicalName = FileName.Substring(Index + 1);
                if (this.MoveFile(FileName, DestFolder + "/" + PhysicalName, NowCount, FileCount, false) == false)
                {
                    return false;
                }
            }
            return true;
		}

        /// <summary>
        /// Runs after whatever was enqueued before it, so a commit requested after a batch of
        /// uploads runs once those uploads have been attempted. A failed upload does not stop the
        /// commit.
        /// </summary>
        public bool TransactionCommit(string TargetCollection)
		{
            MSSSTranCommitMessageDataClass      TranCommitMessage   = null;
            bool                                Result              = false;
			try
			{
                TargetCollection = TargetCollection.Replace("/", "\\");
                TranCommitMessage = new MSSSTranCommitMessageDataClass();
                TranCommitMessage.TargetCollectionName = TargetCollection;
                lock (this.MessageQueue)
                {
                    this.MessageQueue.Enqueue(TranCommitMessage);
                }
                this.AddQueueEvent.Set();
                TranCommitMessage = null;
                Result = true;
            }
			catch(System.Exception Exp)
			{
				this.LastError = Exp.Message;
				Result = false;
			}
            return Result;
        }        

        /// <summary>
        /// Simplest upload: no free-space check and no cache, and OverflowFlag is discarded.
        /// </summary>
        public bool UploadFile(string LocalFileName, string UploadCollection, bool DataBaseFlag, bool ArchiveFlag, out long ArchiveSize, out string[] ArchiveFileList)
        {
            bool    OverflowFlag = false;
            return UploadFileWithOverflowCheck(LocalFileName, UploadCollection, DataBaseFlag, ArchiveFlag, false, 0, out OverflowFlag, out ArchiveSize, out ArchiveFileList);
        }

        public bool UploadFileWithOverflowCheck(string LocalFileName, string UploadCollection, bool DataBaseFlag, bool ArchiveFlag, bool OverflowCheck, long FreeSpace, out bool OverflowFlag, out long ArchiveSize, out string[] ArchiveFileList)
        {
            return UploadFileWithOverflowCheck(LocalFileName, UploadCollection, DataBaseFlag, ArchiveFlag, OverflowCheck, FreeSpace, null, out OverflowFlag, out ArchiveSize, out ArchiveFileList);
        }

        /// <summary>
        /// Passes ExpandFlag and BackupFlag as false, so any free-space test compares against the
        /// archive size.
        /// </summary>
        public bool UploadFileWithOverflowCheck(string LocalFileName, string UploadCollection, bool DataBaseFlag, bool ArchiveFlag, bool OverflowCheck, long FreeSpace, MLWStringRecordClass CacheFile, out bool OverflowFlag, out long ArchiveSize, out string[] ArchiveFileList)
        {
            long    ExpandSize = 0;
            return UploadFileWithOverflowCheckExpand(LocalFileName, UploadCollection, DataBaseFlag, ArchiveFlag, OverflowCheck, false, false, FreeSpace, CacheFile, out OverflowFlag, out ArchiveSize, out ExpandSize, out ArchiveFileList);
        }
        
        /// <summary>
        /// Queues one local file for upload. The steps are: decide the local work subfolder; for
        /// SUBVERSION, build version info and queue a skip message if the file is unchanged;
        /// archive or copy into the work folder; sum the sizes; optionally check free space; queue
        /// the versioning message; then queue one upload message per archive part. A return of true
        /// means everything was queued, not that anything was uploaded. Failures before queueing
        /// leave LastError set and return false.
        /// </summary>
        public bool UploadFileWithOverflowCheckExpand(string LocalFileName, string UploadCollection, bool DataBaseFlag, bool ArchiveFlag, bool OverflowCheck, bool ExpandFlag, bool BackupFlag, long FreeSpace, MLWStringRecordClass CacheFile, out bool OverflowFlag, out long ArchiveSize, out long ExpandSize, out string[] ArchiveFileList)
        {
            MSSSUploadMessageDataClass          UploadMessage = null;
            MSSSUploadSkipMessageDataClass      UploadSkipMessage = null;
            MSSSVersioningUploadMessageDataClass VersioningUploadMessage = null;
            MSSSVersioningInfoDataClass         VersioningInfo = null;
            MSSSZipClass                        ZipClient = null;
            FileInfo                            LocalFileInfo = null;
            string                              UploadFile = "";
            string                              LocalFolder = "";
            // The remote name is built from this bare file name, so the folders in LocalFileName
            // do not appear remotely.
            string                              OriginalName = Path.GetFileName(LocalFileName);
            int                                 FileCount = 0;
            bool                                Result = false;

            OverflowFlag = false;
            ArchiveSize = 0;
            ExpandSize = 0;
            ArchiveFileList = null;
            
            try
            {
                ZipClient = new MSSSZipClass();

                //ファイルのサイズ取得
                LocalFileInfo = new System.IO.FileInfo(LocalFileName);
                // ExpandSize is the uncompressed length. Reading it first means a missing local
                // file fails here, before any folder is created.
                ExpandSize = LocalFileInfo.Length;

                //ローカル側の保存先及び転送先を決定
                UploadCollection = UploadCollection.Replace("/", "\\");
                // The remote collection path is mirrored under ArchiveWorkFolder. "\\" maps to the
                // work folder itself. A leading backslash is stripped so that Path.Combine does
                // not treat the collection as rooted and discard the work folder. For example,
                // "\\a\\b" becomes WorkFolder\\DAV\\a\\b.
                if (UploadCollection.CompareTo("\\") == 0)
                {
                    LocalFolder = this.ArchiveWorkFolder;
                }
                else if (UploadCollection.Substring(0, 1).CompareTo("\\") == 0)
                {
                    // An empty UploadCollection has already thrown at the Substring test above,
                    // and the outer catch reports it as an upload error.
                    LocalFolder = Path.Combine(this.ArchiveWorkFolder, UploadCollection.Substring(1));
                }
                else
                {
                    LocalFolder = Path.Combine(this.ArchiveWorkFolder, UploadCollection);
                }
                if (!Directory.Exists(LocalFolder))
                {
                    // The mirrored folder is created even if the file is later skipped or fails to
                    // archive, and it stays until QueueThreadEnd empties the staging root.
                    Directory.CreateDirectory(LocalFolder);
                }

                //アーカイブされたファイル一覧を初期化
                string[] ArchiveNames = null;

                //DAVの場合はバージョン情報の作成とアップロードの前にSVNとの重複をチェック
                if (WebDavInfo.WebDavSetting[0].WebDAVType == Convert.ToInt32(MSSSWebDavClass.WebDAVType.SUBVERSION))
                {
                    // Version info must be built before archiving, so that an unchanged file (same
                    // stamp, size and hash) is short-circuited without compressing it.
                    VersioningInfo = CreateVersioningInfo(LocalFileName, Path.Combine(UploadCollection, OriginalName), this.WebDavInfo.WebDavSetting[0].ArchiveMode, CacheFile);
                    // A null record means the existence or property query failed. LastError
                    // already holds the reason, and nothing has been queued.
                    if (VersioningInfo == null)
                    {
                        return Result;
                    }
                    // For a skipped file nothing is archived. ArchiveFileList is set to an empty
                    // array, not null, so callers can iterate it without a null check.
                    if (VersioningInfo.UpdateType == Convert.ToInt32(MSSSWebDavClass.VersionUpdateType.UPLOAD_SKIP))
                    {
                        VersioningUploadMessage = null;
                        UploadSkipMessage = new MSSSUploadSkipMessageDataClass();
                        UploadSkipMessage.LocalFile = LocalFileName;
                        UploadSkipMessage.OriginalFile = OriginalName;
                        UploadSkipMessage.DataBaseFlag = DataBaseFlag;
                        // A skip is always a single step, reported as 1 of 1.
                        UploadSkipMessage.NowCount = 1;
                        UploadSkipMessage.MaxNum = 1;
                        lock (this.MessageQueue)
                        {
                            this.MessageQueue.Enqueue(UploadSkipMessage);
                        }
                        this.AddQueueEvent.Set();
                        UploadSkipMessage = null;
                        ArchiveFileList = new string[0];
                        Result = true;
                        return Result;
                    }
                }
               
                // ArchiveFlag false stages the file as one unchanged part. True lets the zip
                // client write the archive into LocalFolder, possibly as several parts bounded by
                // ArchiveSplitSize.
                if (ArchiveFlag == true)
                {
                    //ファイルをアーカイブの作業用フォルダへ分割
                    ZipClient.SetInstallPath(this.InstallPathName);
                    ZipClient.SetSplitSize(this.ArchiveSplitSize);
                    // ArchiveModeList[0] selects PHOTO and [1] selects STORE. Any other mode
                    // string falls back to COMMON. The same mapping is used when extracting in
                    // QueueWorker, so the two must stay in step.
                    MSSSZipClass.CompressMode ZipModeFlag = MSSSZipClass.CompressMode.COMMON;
                    if (this.WebDavInfo.WebDavSetting[0].ArchiveMode.CompareTo(MSSSWebDavClass.ArchiveModeList[0]) == 0)
                    {
                        ZipModeFlag = MSSSZipClass.CompressMode.PHOTO;
                    }
                    if (this.WebDavInfo.WebDavSetting[0].ArchiveMode.CompareTo(MSSSWebDavClass.ArchiveModeList[1]) == 0)
                    {
                        ZipModeFlag = MSSSZipClass.CompressMode.STORE;
                    }
                    // The returned names are opened as local files for sizing, and their file
                    // names become the remote names of the parts.
                    ArchiveNames = ZipClient.ArchiveFileMode(LocalFileName, LocalFolder, ZipModeFlag);
                    if (ArchiveNames == null)
                    {
                        this.LastError = string.Format("圧縮エラー : {0} : {1}", LocalFileName, ZipClient.GetLastErrorMessage());
                        return Result;
                    }
                }
                else
                {
                    ArchiveNames = new string[1];
                    ArchiveNames[0] = Path.Combine(LocalFolder, Path.GetFileName(LocalFileName));
                    // Without archiving, the file is still copied into the work folder,
                    // overwriting any earlier copy. The queued upload then reads the copy, not the
                    // caller's file, which may change afterwards.
                    File.Copy(LocalFileName, ArchiveNames[0], true);
                }

                //作業フォルダにアーカイブされたファイルのサイズを計算
                foreach (string TempName in ArchiveNames)
                {
                    FileInfo       ArchiveInfo = new System.IO.FileInfo(TempName);
                    // ArchiveSize is the total of all split parts actually written. For example,
                    // parts of 10 MB, 10 MB and 3 MB give 23 MB. This is the size compared against
                    // FreeSpace when ExpandFlag is false.
                    ArchiveSize = ArchiveSize + Convert.ToInt64(ArchiveInfo.Length);
                    ArchiveInfo = null;
                }

                //DAVの場合は圧縮sizeを設定して再度バージョン情報を作成
                if (WebDavInfo.WebDavSetting[0].WebDAVType == Convert.ToInt32(MSSSWebDavClass.WebDAVType.SUBVERSION) && VersioningInfo.UpdateType != Convert.ToInt32(MSSSWebDavClass.VersionUpdateType.UPLOAD_SKIP))
                {
                    //OverflowCheckだった場合はリポジトリオーバーチェックを行う
                    if (OverflowCheck == true)
                    {
                        // ExpandFlag chooses which size must fit: the original length (ExpandSize)
                        // or the compressed total (ArchiveSize). For example, FreeSpace 100 with
                        // ArchiveSize 120 sets OverflowFlag and returns false before anything is
                        // queued.
                        if (ExpandFlag == true && (FreeSpace - ExpandSize) < 0)
                        {
                            OverflowFlag = true;
                            this.LastError = string.Format("{0}のサイズ[{1}]は、残容量[{2}]をオーバーしました。", LocalFileName, LocalFileInfo.Length, FreeSpace);
                            Result = false;
                            return Result;
                        }
                        else if (ExpandFlag == false && (FreeSpace - ArchiveSize) < 0)
                        {
                            OverflowFlag = true;
                            this.LastError = string.Format("{0}のサイズ[{1}]は、残容量[{2}]をオーバーしました。", LocalFileName, ArchiveSize, FreeSpace);
                            Result = false;
                            return Result;
                        }
                    }
                    // The version message is enqueued before the part uploads, so the worker
                    // processes it before any of this file's parts.
                    VersioningUploadMessage = new MSSSVersioningUploadMessageDataClass();
                    VersioningUploadMessage.VersioningFile = OriginalName;
                    VersioningUploadMessage.UploadFile = Path.Combine(UploadCollection, OriginalName);
                    // ArchiveSize is filled in now that the parts exist. CreateVersioningInfo did
                    // not set it.
                    VersioningInfo.ArchiveSize = ArchiveSize;
                    // The same VersioningInfo object is also attached to every part's upload
                    // message below, so all messages for this file share one record.
                    VersioningUploadMessage.VersioningInfo = VersioningInfo;
                    lock (this.MessageQueue)
                    {
                        this.MessageQueue.Enqueue(VersioningUploadMessage);
                    }
                    this.AddQueueEvent.Set();
                    VersioningUploadMessage = null;
                }

                //転送予定が分割ファイルになるのでオーバーフローチェックをその物に対して行う
                if (OverflowCheck == true)
                {
                    // For SUBVERSION connections the identical test has already run above, so this
                    // one can fail only for other connection types. In that case nothing has been
                    // queued yet.
                    if (ExpandFlag == true && (FreeSpace - ExpandSize) < 0)
                    {
                        OverflowFlag = true;
                        this.LastError = string.Format("{0}のサイズ[{1}]は、残容量[{2}]をオーバーしました。", LocalFileName, LocalFileInfo.Length, FreeSpace);
                        Result = false;
                        return Result;
                    }
                    else if (ExpandFlag == false && (FreeSpace - ArchiveSize) < 0)
                    {
                        OverflowFlag = true;
                        this.LastError = string.Format("{0}のサイズ[{1}]は、残容量[{2}]をオーバーしました。", LocalFileName, ArchiveSize, FreeSpace);
                        Result = false;
                        return Result;
                    }
                }
                
                //アーカイブされたファイルをアップロードキューに登録
                foreach (string LocalName in ArchiveNames)
                {
                    FileCount++;
                    UploadMessage = new MSSSUploadMessageDataClass();
                    UploadMessage.LocalFile = LocalName;
                    // Each part is uploaded under its own generated file name inside the
                    // collection. OriginalFile carries the user-visible name, so the parts can
                    // later be resolved back through OriginalNameToPhysicalList.
                    UploadFile = Path.Combine(UploadCollection, Path.GetFileName(LocalName));
                    UploadMessage.UploadFile = UploadFile;
                    UploadMessage.OriginalFile = OriginalName;
                    // SourceFullPath is the caller's path, used only in the progress and error
                    // text the worker raises.
                    UploadMessage.SourceFullPath = LocalFileName;
                    UploadMessage.DataBaseFlag = DataBaseFlag;
                    UploadMessage.BackupFlag = BackupFlag;
                    UploadMessage.VersioningInfo = VersioningInfo;
                    UploadMessage.NowCount = FileCount;
                    // NowCount/MaxNum give 1..N of N per part, which is what the progress event
                    // reports for each part.
                    UploadMessage.MaxNum = ArchiveNames.Length;
                    lock (this.MessageQueue)
                    {
                        this.MessageQueue.Enqueue(UploadMessage);
                    }
                    // Setting the event for each part lets the worker start on the first part
                    // while later parts are still being queued.
                    this.AddQueueEvent.Set();
                    UploadMessage = null;
                }
                // The caller receives the same local part paths that were queued as LocalFile.
                ArchiveFileList = ArchiveNames;
                ArchiveNames = null;
                Result = true;
            }
			catch(System.Exception Exp)
			{
				// The stored text combines a fixed prefix, the local file name and the exception
				// message.
				this.LastError = string.Format("アップロードエラー : {0} : {1}", LocalFileName, Exp.Message);
				Result = false;
			}
            finally
            {
                // Clearing these locals has no effect on the queued messages, which the queue
                // still references.
                UploadMessage           = null;
                UploadSkipMessage       = null;
                VersioningUploadMessage = null;
                VersioningInfo          = null;
                ZipClient               = null;
                LocalFileInfo           = null;
            }
            return Result;
        }

        /// <summary>
        /// The text and its encoding travel in the message, and the text is encoded and sent on the
        /// worker. Unlike most queued paths, UploadFile is not converted to backslashes here.
        /// </summary>
        public bool UploadTextData(string UploadFile, Encoding TextEncode, string TextData)
        {
            MSSSUploadTextMessageDataClass      UploadTextMessage = null;
            bool                                Result = false;

            try
            {
                UploadTextMessage = new MSSSUploadTextMessageDataClass();
                UploadTextMessage.UploadFile = UploadFile;
                UploadTextMessage.TextEncode = TextEncode;
                UploadTextMessage.TextData   = TextData;
                lock (this.MessageQueue)
                {
                    this.MessageQueue.Enqueue(UploadTextMessage);
                }
                this.AddQueueEvent.Set();
                UploadTextMessage = null;
                Result = true;
            }
			catch(System.Exception Exp)
			{
				this.LastError = Exp.Message;
				Result = false;
			}
            return Result;
        }

        /// <summary>
        /// Only SUBVERSION connections queue anything. For other types the call returns true
        /// without doing any work.
        /// </summary>
        public bool UploadVersioningFile(string VersioningFilePath, string DavFilePath, string OriginalStamp, long OriginalSize, long ArchiveSize, string OriginalHash, int FileAttributes, string ArchiveMode)
        {
            MSSSVersioningUploadMessageDataClass                    VersioningUploadMessage = null;
            MSSSVersioningInfoDataClass                             VersioningInfo = null;
            string                                                  VersioningFileName = "";
            bool                                                    Result = false;

            try
            {
                if (WebDavInfo.WebDavSetting[0].WebDAVType == Convert.ToInt32(MSSSWebDavClass.WebDAVType.SUBVERSION))
                {
                    // Existence and properties are checked synchronously before queueing, so this
                    // call waits on the server even though the version upload itself is queued.
                    VersioningInfo = CreateVersioningInfoFromDavFile(VersioningFilePath, DavFilePath, OriginalStamp, OriginalSize, OriginalHash, FileAttributes, ArchiveMode);
                    if (VersioningInfo == null)
                    {
                        return Result;
                    }

                    VersioningFileName = Path.GetFileName(VersioningFilePath.Replace("/", "\\"));
            
                    VersioningUploadMessage = new MSSSVersioningUploadMessageDataClass();
                    VersioningUploadMessage.VersioningFile = VersioningFileName;
                    VersioningUploadMessage.UploadFile = VersioningFilePath;
                    VersioningInfo.ArchiveSize = ArchiveSize;
                    VersioningUploadMessage.VersioningInfo = VersioningInfo;
                    lock (this.MessageQueue)
                    {
                        this.MessageQueue.Enqueue(VersioningUploadMessage);
                    }
                    this.AddQueueEvent.Set();
                    VersioningUploadMessage = null;
                }
                Result = true;
            }
			catch(System.Exception Exp)
			{
				this.LastError = Exp.Message;
				Result = false;
			}
            return Result;
        }
        
        /// <summary>
        /// The physical parts are downloaded synchronously into the work folder. Only the
        /// extraction is queued, and only when at least one part exists. No parts still returns
        /// true.
        /// </summary>
        public bool DownloadFileEx(string LocalFolder, string DownloadFile, string ArchiveMode)
        {
            MSSSDownloadMessageDataClass        DownloadMessage = null;
            MSSSRemoteQueueClientClass          DavClient       = new MSSSRemoteQueueClientClass();
            ArrayList                           List            = null;
            string                              PhysicalName    = "";
            bool                                SubResult       = false;
            bool                                Result          = false;
            
            try
            {
                DownloadFile = DownloadFile.Replace("/", "\\");
                LocalFolder  = LocalFolder.Replace("/", "\\");
                string SimpleName = Path.GetFileName(DownloadFile);
                // DownloadFile is already in backslash form here, and OriginalNameToPhysicalList
                // accepts either separator.
                List = this.OriginalNameToPhysicalList(DownloadFile);
                if (List == null)
                {
                    return Result;
                }
                // The staging root is recreated if it was removed after setup.
                if (!Directory.Exists(this.ArchiveWorkFolder))
                {
                    Directory.CreateDirectory(this.ArchiveWorkFolder);
                }

                lock (WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                foreach (string FileName in List)
                {
                    PhysicalName = FileName.Replace("/", "\\");
                    // Parts are saved under their bare file names in the work folder, so parts
                    // with the same name from different folders would overwrite each other.
                    PhysicalName = Path.Combine(ArchiveWorkFolder, Path.GetFileName(PhysicalName));
                    // The arguments are the local destination first and the remote source second.
                    SubResult = DavClient.DownloadFile(PhysicalName, FileName);
                    if (SubResult == false)
                    {
                        this.LastError = DavClient.GetLastErrorMessage();
                        // A failed part stops the loop. The parts already downloaded stay in the
                        // staging root, and no extraction is queued.
                        return SubResult;
                    }
                }
                if (List.Count > 0)
                {
                    DownloadMessage = new MSSSDownloadMessageDataClass();
                    // For example, downloading /x/report.doc queues the staging path ending in
                    // report.doc. The worker then extracts report.doc.zip from the staging root
                    // into LocalFolder.
                    DownloadMessage.DownloadFile = Path.Combine(ArchiveWorkFolder, Path.GetFileName(DownloadFile));
                    DownloadMessage.OriginalFolder = LocalFolder;
                    // ArchiveMode selects the extraction mode on the worker, using the same
                    // list-to-mode mapping as uploads.
                    DownloadMessage.ArchiveMode = ArchiveMode;
                    lock (this.MessageQueue)
                    {
                        this.MessageQueue.Enqueue(DownloadMessage);
                    }
                    this.AddQueueEvent.Set();
                    DownloadMessage = null;
                }
                Result = true;
            }
            catch(System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;	
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        public bool DownloadFile(string LocalFolder, string DownloadFile)
        {
            // Plain download assumes ArchiveModeList[1], which maps to STORE extraction.
            return DownloadFileEx(LocalFolder, DownloadFile, MSSSWebDavClass.ArchiveModeList[1]);
        }

        /// <summary>
        /// Synchronous, with no separator conversion. TextData starts empty and is emptied again if
        /// an exception is thrown, while a plain false result leaves whatever the remote client
        /// wrote.
        /// </summary>
        public bool DownloadTextData(string DownloadFile, Encoding TextEncode, ref string TextData)
        {
            MSSSRemoteQueueClientClass DavClient = new MSSSRemoteQueueClientClass();
            bool Result = false;
            TextData = "";

            try
            {
                lock (WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Result = DavClient.DownloadTextData(DownloadFile, TextEncode, ref TextData);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                TextData = "";
                Result = false;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        //リポジトリを作成する。
        public bool CGICallCreateDAVandSVN(string TargetRepository)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            string                      CgiResult   = "";
            bool                        Result      = false;
            
            try
            {
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                // The three empty strings fill the version-range and option positions that the
                // dump calls use, and the null fills the progress-handler position.
                Result = DavClient.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.WEBDAV_REPOSITORY_CREATE_WITH_INIT, TargetRepository, "", "", "", null, out CgiResult);
                if (Result == false)
                {
                    // This message is replaced by the response body whenever the completion marker
                    // is absent below.
                    this.LastError = DavClient.GetLastErrorMessage();
                }

                // Success is decided from the page body containing "<p>完了</p>". When it is
                // present, the result is true regardless of the call's own return value.
                if (CgiResult.LastIndexOf("<p>完了</p>") < 0)
                {
                    // The whole response body becomes LastError, so a failure message may be a
                    // full HTML page.
                    this.LastError = CgiResult;
                    Result = false;
                }
                else
                {
                    Result = true;
                }
            }
            catch(System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;	
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        //WebDAVのリポジトリを削除する。
        public bool CGICallDeleteDAV(string TargetRepository)
        {
            // Same request-and-marker pattern as repository creation, using the WebDAV delete
            // script type.
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            string                      CgiResult   = "";
            bool                        Result      = false;
            
            try
            {
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Result = DavClient.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.WEBDAV_REPOSITORY_DELETE, TargetRepository, "", "", "", null, out CgiResult);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }

                if (CgiResult.LastIndexOf("<p>完了</p>") < 0)
                {
                    this.LastError = CgiResult;
                    Result = false;
                }
                else
                {
                    Result = true;
                }
            }
            catch(System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;	
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        //SubVersionのリポジトリを削除する。
        public bool CGICallDeleteSVN(string TargetRepository)
        {
            // Same pattern, using the versioning-repository delete script type.
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            string                      CgiResult   = "";
            bool                        Result      = false;
            
            try
            {
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Result = DavClient.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.SUBVERSION_REPOSITORY_DELETE, TargetRepository, "", "", "", null, out CgiResult);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }

                if (CgiResult.LastIndexOf("<p>完了</p>") < 0)
                {
                    this.LastError = CgiResult;
                    Result = false;
                }
                else
                {
                    Result = true;
                }
            }
            catch(System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;	
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        //WebDAVのリポジトリを再作成する。
        public bool CGICallRecreateDAV(string TargetRepository)
        {
            // Same pattern, using the WebDAV recreate script type.
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            string                      CgiResult   = "";
            bool                        Result      = false;

            try
            {
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Result = DavClient.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.WEBDAV_REPOSITORY_RECREATE, TargetRepository, "", "", "", null, out CgiResult);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }

                if (CgiResult.LastIndexOf("<p>完了</p>") < 0)
                {
                    this.LastError = CgiResult;
                    Result = false;
                }
                else
                {
                    Result = true;
                }
            }
            catch(System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;	
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        //SubVersionのリポジトリを再作成する。
        public bool CGICallRecreateSVN(string TargetRepository)
        {
            // Same pattern, using the versioning-repository recreate script type.
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            string                      CgiResult   = "";
            bool                        Result      = false;

            try
            {
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Result = DavClient.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.SUBVERSION_REPOSITORY_RECREATE, TargetRepository, "", "", "", null, out CgiResult);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }

                if (CgiResult.LastIndexOf("<p>完了</p>") < 0)
                {
                    this.LastError = CgiResult;
                    Result = false;
                }
                else
                {
                    Result = true;
                }
            }
            catch(System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;	
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        //SubVersionのリポジトリをダンプした場合のデータ量(ダンプ実績ファイル一覧の取得)
        public bool CGICallDumpListSVN(string TargetRepository, out string[] DumpFileList)
        {
            MSSSRemoteQueueClientClass  DavClient       = new MSSSRemoteQueueClientClass();
            ArrayList                   ReturnArray     = null;
            string                      Response        = "";
            string[]                    ResField        = null;
            char[]                      Separator       = { '\n' };
            int                         Counter         = 0;
            bool                        Result          = false;
            // DumpFileList stays null on every failure path. It is assigned only after parsing
            // completes.
            DumpFileList = null;

            try
            {
                ReturnArray = new ArrayList();
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Result = DavClient.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.DUMP_LIST_SUBVERSION, TargetRepository, "", "", "", null, out Response);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                    Result = false;
                    return Result;
                }

                // Success here is a complete HTML page, detected by its closing tag, not by the
                // completion marker that the action scripts use.
                if (Response.LastIndexOf("</html>") < 0)
                {
                    this.LastError = Response;
                    Result = false;
                    return Result;
                }
                // The response is split on newlines, and each row containing "<tr><td>"
                // contributes the text of its first cell. The header row "ファイル名" is skipped, and
                // rows that do not have a second cell are ignored by the catch.
                ResField = Response.Split(Separator);
                for (Counter = 0; Counter < ResField.Length; Counter++)
                {
                    string      Field       = "";
                    int         Length      = 0;
                    int         Index       = 0;
                    Field = ResField[Counter];
                    Index = Field.IndexOf("<tr><td>");
                    if (Index >= 0)
                    {
                        try
                        {
                            // 8 is the length of "<tr><td>". The cell text starts right after it.
                            Index = Index + 8;
                            Length = Field.Length - Index;
                            Field = Field.Substring(Index, Length);

                            // For example, the line "<tr><td>r1</td><td>9</td></tr>" is first cut
                            // to "r1</td><td>9</td></tr>" and then to "r1".
                            Index = Field.IndexOf("</td><td>");
                            Length = Field.Length - Index;
                            Field = Field.Remove(Index, Length);

                            if (Field.CompareTo("ファイル名") == 0)
                            {
                                continue;
                            }
                        }
                        catch(System.Exception)
                        {
                            continue;
                        }
                        ReturnArray.Add(Field);
                    }
                }
                // Copied into a string array in response order. Unlike the activity list, no
                // sorting is applied.
                DumpFileList = new string[ReturnArray.Count];
                for (Counter = 0; Counter < ReturnArray.Count; Counter++)
                {
                    DumpFileList[Counter] = (string)ReturnArray[Counter];
                }
                Result = true;
            }
            catch(System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;	
            }
            finally
            {
                ResField    = null;
                ReturnArray = null;
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        //WebDAVのリポジトリのディスク使用量(KByte)を取得する。
        public bool CGICallDiskUsageSizeDAV(string TargetRepository, out long DiskUsageSize)
        {
            // Defaults to the cached, summed figure.
            DiskUsageSize = 0;
            return CGICallDiskUsageSizeDAV(TargetRepository, out DiskUsageSize, true);
        }

        /// <summary>
        /// Asks the server script for the repository's disk usage and converts it to bytes. Up to
        /// Retry+1 attempts are made, sleeping Interval before every attempt except the first.
        /// CacheFlag true uses the summed cached value, and false forces a recalculation on the
        /// server.
        /// </summary>
        public bool CGICallDiskUsageSizeDAV(string TargetRepository, out long DiskUsageSize, bool CacheFlag)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            string                      Response    = "";
            string                      Size        = "";
            int                         Start       = 0;
            int                         Length      = 0;
            int                         RetryCounter = 0;
            bool                        Result      = false;
            DiskUsageSize = 0;
            try
            {
                while (RetryCounter <= this.WebDavInfo.WebDavSetting[0].Retry)
                {
                    if (RetryCounter > 0)
                    {
                        Thread.Sleep(this.WebDavInfo.WebDavSetting[0].Interval);
                    }
                    try
                    {
                        MSSSWebDavClass.CgiScriptType CgiType = MSSSWebDavClass.CgiScriptType.WEBDAV_REPOSITORY_DISKUSAGE_SUM;
                        if (CacheFlag == false)
                        {
                            CgiType = MSSSWebDavClass.CgiScriptType.WEBDAV_REPOSITORY_DISKUSAGE_CALC;
                        }
                        // The same client object is reused across retries and attached again on
                        // each attempt.
                        lock (this.WebDavInfo)
                        {
                            DavClient.AttachWebDavInfo(this.WebDavInfo);
                        }
                        Result = DavClient.AdministrationCgiCall(CgiType, TargetRepository, "", "", "", null, out Response);
                        if (Result == false)
                        {
                            // A false return is retried just like an exception. The loop ends
                            // early only on a parsed value.
                            this.LastError = DavClient.GetLastErrorMessage();
                        }
                        else
                        {
                            // The number is the text between the last "<p>" and the last "
                            // KByte<BR>". For example, "...<p>2048 KByte<BR>..." gives 2048 * 1024
                            // = 2097152 bytes. If either marker is missing, the index arithmetic
                            // throws and that attempt counts as a failure.
                            Start = Response.LastIndexOf(" KByte<BR>");
                            Length = Response.Length - Start;
                            Size = Response.Remove(Start, Length);
                            Start = Size.LastIndexOf("<p>") + 3;
                            Length = Size.Length - Start;
                            Size = Size.Substring(Start, Length);
                            DiskUsageSize = Convert.ToInt64(Size) * 1024;
                            Result = true;
                            break;
                        }
                    }
                    catch (System.Exception Exp)
                    {
                        this.LastError = Exp.Message;
                        Result = false;
                    }
                    // The counter rises after each failed attempt. With Retry 0, exactly one
                    // attempt is made.
                    RetryCounter++;
                }
            }
            finally
            {
                // The outer block has only a finally, so an exception outside an attempt, such as
                // reading a missing settings row, reaches the caller after the client is disposed.
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        //SubVersionのリポジトリのディスク使用量(KByte)を取得する。
        public bool CGICallDiskUsageSizeSVN(string TargetRepository, out long DiskUsageSize)
        {
            bool    Result = true;
            DiskUsageSize = 0;
            return Result;
        }

        //SubVersionのリポジトリをダンプする。
        public bool CGICallDumpOutSVN(string TargetRepository, string StartVersion, string EndVersion, string DumpOption)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            string                      CgiResult   = "";
            bool                        Result      = false;

            try
            {
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                // StartVersion, EndVersion and DumpOption fill the positions that the other script
                // calls leave empty.
                Result = DavClient.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.SUBVERSION_REPOSITORY_DUMPOUT, TargetRepository, StartVersion, EndVersion, DumpOption, null, out CgiResult);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }

                if (CgiResult.LastIndexOf("<p>完了</p>") < 0)
                {
                    this.LastError = CgiResult;
                    Result = false;
                }
                else
                {
                    Result = true;
                }
            }
            catch(System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;	
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }
        
        //SubVersionのリポジトリをロードする。
        public bool CGICallDumpLoadSVN(string TargetRepository, string StartVersion, string EndVersion)
        {
            // Unlike the other CGI calls, the load is queued and runs on the worker. True only
            // means it was queued, and failures arrive through ErrorEvent.
            MSSSCgiCallMessageDataClass CgiMessage = null;
            bool                        Result     = false;
            try
            {
                CgiMessage = new MSSSCgiCallMessageDataClass();
                CgiMessage.CgiType = MSSSWebDavClass.CgiScriptType.SUBVERSION_REPOSITORY_DUMPLOAD;
                // The repository and the revisions are not checked here. Any error surfaces only
                // when the worker runs the call.
                CgiMessage.TargetRepository = TargetRepository;
                CgiMessage.StartRevision = StartVersion;
                CgiMessage.EndRevision = EndVersion;
                // If QueueThreadStart has not been called yet, this is null, and the load runs
                // without progress reports.
                CgiMessage.ProgressHandler = this.ProgressEvent;
                lock (this.MessageQueue)
                {
                    this.MessageQueue.Enqueue(CgiMessage);
                }
                this.AddQueueEvent.Set();
                CgiMessage = null;
                Result = true;
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            return Result;
        }
        
        //SubVersionのリポジトリのダンプファイルを削除する
        public bool CGICallDumpDeleteSVN(string TargetRepository, string StartVersion, string EndVersion)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            string                      CgiResult   = "";
            bool                        Result      = false;

            try
            {
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                // Same marker check as the dump-out call, with the revision range passed and the
                // option position empty.
                Result = DavClient.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.SUBVERSION_REPOSITORY_DUMPDELETE, TargetRepository, StartVersion, EndVersion, "", null, out CgiResult);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }

                if (CgiResult.LastIndexOf("<p>完了</p>") < 0)
                {
                    this.LastError = CgiResult;
                    Result = false;
                }
                else
                {
                    Result = true;
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            finally
            {
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }
        
        //SubVersionのリポジトリのアクティビティに対応するアクティビティキャッシュの更新
        public bool CGICallActivityCacheRefresh(string TargetRepository, string Activity)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            Hashtable                   Data        = null;
            string                      Command     = "refresh";
            string                      CgiResult   = "";
            bool                        Result      = false;

            try
            {
                // The capacity matches the three keys added below.
                Data = new Hashtable(3);
                // An empty Activity turns the request into a delete of the cache entry instead of
                // a refresh.
                if (Activity.Length == 0)
                {
                    Command = "delete";
                }
                Data.Add("TargetRepository", TargetRepository);
                Data.Add("Activity", Activity);
                Data.Add("Command", Command);

                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                // This overload takes the request fields as a Hashtable instead of positional
                // strings.
                Result = DavClient.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.SUBVERSION_ACTIVITY_CACHE, Data, null, out CgiResult);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }

                if (CgiResult.LastIndexOf("<p>完了</p>") < 0)
                {
                    this.LastError = CgiResult;
                    Result = false;
                }
                else
                {
                    Result = true;
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            finally
            {
                Data = null;
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        //SubVersionのリポジトリに存在するアクティビティのリストを取得する
        public ArrayList CGICallActivityList(string TargetRepository)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            Hashtable                   Data        = null;
            string                      Command     = "list";
            string                      CgiResult   = "";
            string[]                    ResField    = null;
            char[]                      Separator   = { '\n' };
            int                         Counter     = 0;
            ArrayList                   ReturnArray = null;

            try
            {
                Data = new Hashtable(3);
                Data.Add("TargetRepository", TargetRepository);
                // Only two keys are sent. A list request has no Activity key.
                Data.Add("Command", Command);
                
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                if (DavClient.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.SUBVERSION_ACTIVITY_CACHE, Data, null, out CgiResult) == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                    // Returns null on failure, which callers can tell apart from an empty list
                    // when the page has no rows.
                    return ReturnArray;
                }
                if (CgiResult.LastIndexOf("</html>") < 0)
                {
                    this.LastError = CgiResult;
                    return ReturnArray;
                }

                // Same row parsing as the dump list. The header cell "アクティビティ" is dropped, and the
                // result is sorted ordinally by the default comparer.
                ResField    = CgiResult.Split(Separator);
                ReturnArray = new ArrayList();
                for (Counter = 0; Counter < ResField.Length; Counter++)
                {
                    string      Field       = "";
                    int         Length      = 0;
                    int         Index       = 0;
                    Field = ResField[Counter];
                    Index = Field.IndexOf("<tr><td>");
                    if (Index >= 0)
                    {
                        try
                        {
                            Index = Index + 8;
                            Length = Field.Length - Index;
                            Field = Field.Substring(Index, Length);

                            Index = Field.IndexOf("</td><td>");
                            Length = Field.Length - Index;
                            Field = Field.Remove(Index, Length);

                            if (Field.CompareTo("アクティビティ") == 0)
                            {
                                continue;
                            }
                        }
                        catch(System.Exception)
                        {
                            continue;
                        }
                        ReturnArray.Add(Field);
                    }
                }
                ReturnArray.Sort();
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                ReturnArray = null;
            }
            finally
            {
                Data = null;
                ResField = null;
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return ReturnArray;
        }

        //リポジトリの利用者リストにメールを送る(wave呼び出し)
        public bool CGICallSendMail(string TargetRepository, string Address, string Title, string Message, string Footer, string ViewFile, int Validity, string Version)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            Hashtable                   Data        = null;
            string                      CgiResult   = "";
            bool                        Result      = false;
            
            try
            {
                Data = new Hashtable();
                // A null text argument makes GetBytes throw inside EncodeToBase64, so the call
                // fails in the catch before any request is sent.
                Data.Add("TargetRepository", TargetRepository);

                // Text fields are re-encoded from UTF-8 to Shift_JIS bytes and then base64-encoded
                // without padding, so the server script must decode them the same way.
                Data.Add("Address",  this.EncodeToBase64(Address,  Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));
                Data.Add("Title",    this.EncodeToBase64(Title,    Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));
                Data.Add("Message",  this.EncodeToBase64(Message,  Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));
                Data.Add("Footer",   this.EncodeToBase64(Footer,   Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));
                Data.Add("ViewFile", this.EncodeToBase64(ViewFile, Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));
                // Validity is sent as an integer, without encoding, unlike the other fields.
                Data.Add("Validity", Validity);
                Data.Add("Version",  this.EncodeToBase64(Version,  Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));

                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                Result = DavClient.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.WAVE_SENDGRUOP, Data, null, out CgiResult);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                }

                // The send-mail script reports success with its own marker text instead of
                // "<p>完了</p>".
                if (CgiResult.LastIndexOf("<p> --- Send Complete --- </p>") < 0)
                {
                    // The response body replaces LastError whenever the marker is missing, even
                    // when the request itself reported success.
                    this.LastError = CgiResult;
                    Result = false;
                }
                else
                {
                    Result = true;
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            finally
            {
                Data = null;
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        //リポジトリの利用者リストを取得する(wave呼び出し)
        public Hashtable CGICallCCInfoList(string TargetRepository, string SerialCode)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            Hashtable                   Data        = null;
            Hashtable                   ReturnData  = null;
            string                      CgiResult   = "";
            string[]                    ResField    = null;
            string[]                    SubField    = null;
            char[]                      Separator   = { '\n' };
            char[]                      ExtChar     = { ':' };
            int                         Counter     = 0;

            try
            {
                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }

                // "=" is removed from the serial code to match EncodeToBase64 with RevisionFlag
                // false, which strips base64 padding the same way.
                SerialCode = SerialCode.Replace("=", "");
                Data = new Hashtable();
                Data.Add("TargetRepository", TargetRepository);
                Data.Add("SerialCode", SerialCode);
                if (DavClient.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.WAVE_USERLIST, Data, null, out CgiResult) == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                    return ReturnData;
                }
                if (CgiResult.LastIndexOf("</html>") < 0)
                {
                    this.LastError = CgiResult;
                    return ReturnData;
                }

                ResField    = CgiResult.Split(Separator);
                // A page with no matching rows gives an empty table. Null means the request or the
                // parse failed.
                ReturnData = new Hashtable();
                for (Counter = 0; Counter < ResField.Length; Counter++)
                {
                    string      Field       = "";
                    long        TempVal     = 0;
                    int         Length      = 0;
                    int         Index       = 0;
                    Field = ResField[Counter];
                    Index = Field.IndexOf("<tr><td>");
                    if (Index >= 0)
                    {
                        try
                        {
                            Index = Index + 8;
                            Length = Field.Length - Index;
                            Field  = Field.Substring(Index, Length);

                            // Rows here are single-cell "id:value" entries ending in "</td></tr>".
                            // Entries are split on ':', and a non-numeric value after the colon is
                            // stored as 0.
                            Index  = Field.IndexOf("</td></tr>");
                            Length = Field.Length - Index;
                            Field  = Field.Remove(Index, Length);

                            if (Field.CompareTo("ユーザーIDと更新日時") == 0)
                            {
                                continue;
                            }
                        }
                        catch(System.Exception)
                        {
                            continue;
                        }
                        // For example, "u01:42" stores 42 under u01, "a:1:2" stores 1 under a, and
                        // a line with no colon is skipped because it yields only one field.
                        SubField = Field.Split(ExtChar);
                        if (SubField.Length > 1)
                        {
                            try
                            {
                                TempVal = Convert.ToInt64(SubField[1], 10);
                            }
                            catch(System.Exception)
                            {
                                TempVal = 0;
                            }
                            // Hashtable.Add throws on a repeated id. That exception ends the whole
                            // parse in the outer catch, and null is returned.
                            ReturnData.Add(SubField[0], TempVal); 
                        }
                    }
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                ReturnData = null;
            }
            finally
            {
                Data = null;
                ResField = null;
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return ReturnData;
        }

        //リポジトリの利用者情報を更新する(wave呼び出し)
        public bool CGICallUserInfo(string TargetRepository, string Command, Hashtable UserData)
        {
            MSSSRemoteQueueClientClass  DavClient   = new MSSSRemoteQueueClientClass();
            Hashtable                   Data        = null;
            string                      TargetData  = "";
            string                      CgiResult   = "";
            bool                        Result      = false;

            try
            {
                Data = new Hashtable();
                Data.Add("TargetRepository", TargetRepository);
                Data.Add("Command", Command);

                // Each key below must be present with a string value. A missing key gives null and
                // EncodeToBase64 then throws, while a non-string value fails the cast; either way
                // the call fails before any request is sent.
                TargetData = (string)UserData["SerialCode"];
                Data.Add("SerialCode", this.EncodeToBase64(TargetData, Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));

                TargetData = (string)UserData["UserName"];
                Data.Add("UserName", this.EncodeToBase64(TargetData, Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));
                
                TargetData = (string)UserData["Version"];
                Data.Add("Version", this.EncodeToBase64(TargetData, Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));

                TargetData = (string)UserData["LastResult"];
                Data.Add("LastResult", this.EncodeToBase64(TargetData, Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));
                
                TargetData = (string)UserData["LastDateTime"];
                Data.Add("LastDateTime", this.EncodeToBase64(TargetData, Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));
                
				TargetData = (string)UserData["MaxCapacity"];
                Data.Add("MaxCapacity", this.EncodeToBase64(TargetData, Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));
                
				TargetData = (string)UserData["UsedSize"];
                Data.Add("UsedSize", this.EncodeToBase64(TargetData, Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));
                
				TargetData = (string)UserData["TrialFlag"];
                Data.Add("TrialFlag", this.EncodeToBase64(TargetData, Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));
                
				TargetData = (string)UserData["TrialBegin"];
                Data.Add("TrialBegin", this.EncodeToBase64(TargetData, Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));
                
				TargetData = (string)UserData["TrialEnd"];
                Data.Add("TrialEnd", this.EncodeToBase64(TargetData, Encoding.UTF8, Encoding.GetEncoding("Shift_JIS"), false));

                lock (this.WebDavInfo)
                {
                    DavClient.AttachWebDavInfo(this.WebDavInfo);
                }
                // Success is judged only by receiving a complete HTML page, without any marker
                // text inside it.
                Result = DavClient.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.WAVE_USERINFO, Data, null, out CgiResult);
                if (Result == false)
                {
                    this.LastError = DavClient.GetLastErrorMessage();
                    // A failed request returns at once here and keeps the client's message in
                    // LastError, unlike the action scripts, which overwrite it with the response
                    // body.
                    return Result;
                }
                if (CgiResult.LastIndexOf("</html>") < 0)
                {
                    this.LastError = CgiResult;
                    Result = false;
                }
                else
                {
                    Result = true;
                }
            }
            catch (System.Exception Exp)
            {
                this.LastError = Exp.Message;
                Result = false;
            }
            finally
            {
                Data = null;
                if (DavClient != null)
                {
                    DavClient.Dispose();
                    DavClient = null;
                }
            }
            return Result;
        }

        //メッセージキューの仕事
        public void QueueWorker()
		{
            // The worker keeps one remote client for its whole life and attaches the current
            // settings before each remote message.
            MSSSRemoteQueueClientClass  DavClient       = new MSSSRemoteQueueClientClass();
            // Holds the message being processed. It is read only in a pass where IdleFlag is
            // false.
            MSSSBaseMessageQueueDataClass MsgObject      = null;
            // Set by the branches on failure to name the paths involved, and passed to ErrorEvent
            // as its third argument.
            string                      SourceFile      = "";
            bool                        Result          = false;
            bool                        IdleFlag        = true;
			
            // The loop ends only on an abort signal or an end message.
            while(true)
            {
	            // Abort is checked before every dequeue with a zero timeout, so it takes effect
	            // between messages, never in the middle of one. Any pending work is discarded and
	            // no ErrorEvent is raised for it.
	            if(this.AbortQueueEvent.WaitOne(0, false))
	            {
                    lock (this.MessageQueue)
                    {
		                this.MessageQueue.Clear();
                    }
	                break;
	            }
	            // The lock covers only the Count check and the Dequeue, so producers can keep
	            // enqueueing while a message is being processed on this thread.
	            lock(this.MessageQueue)
	            {
		            if(this.MessageQueue.Count == 0)
		            {
                        IdleFlag = true;
		            }
		            else
		            {
                        MsgObject = (MSSSBaseMessageQueueDataClass)this.MessageQueue.Dequeue();
                        IdleFlag = false;
		            }
	            }
	            if(IdleFlag)
	            {
	                // The one-second timeout means the abort flag is still polled even if no
	                // AddQueueEvent.Set arrives. AutoResetEvent also collapses several Set calls
	                // into one wake-up, so the loop relies on re-checking Count rather than on
	                // counting signals.
	                this.AddQueueEvent.WaitOne(1000, false);
	            }
	            else
	            {
                    // EndMessage leaves the loop without clearing anything queued after it.
                    // Everything queued before it has already been processed in order, which is
                    // what lets QueueThreadEnd act as a drain-and-stop.
                    if(MsgObject.QueueType == MSSSBaseMessageQueueDataClass.MessageType.EndEvent)
                    {
		                break;
                    }
                    // Result is reset per message so that a type handled by the empty default
                    // branch is reported through ErrorEvent.
                    Result = false;
                    
                    switch(MsgObject.QueueType)
			        {
							case MSSSBaseMessageQueueDataClass.MessageType.UploadFile:{
                                    MSSSUploadMessageDataClass          UploadMessageObj = (MSSSUploadMessageDataClass)MsgObject;
                                    lock (WebDavInfo)
                                    {
                                        DavClient.AttachWebDavInfo(this.WebDavInfo);
                                    }
                                    // LocalFile is the staged part in the work folder, UploadFile
                                    // its remote path and OriginalFile the user-visible name.
                                    // VersioningInfo is null for connections other than
                                    // SUBVERSION.
                                    Result = DavClient.UploadFile(UploadMessageObj.LocalFile, UploadMessageObj.UploadFile, UploadMessageObj.OriginalFile, UploadMessageObj.VersioningInfo, UploadMessageObj.DataBaseFlag, UploadMessageObj.BackupFlag);
                                    if (Result == true)
                                    {
                                        string Info = string.Format("データセンターへ転送しました。{0}", UploadMessageObj.SourceFullPath);
                                        // Progress shows part NowCount of MaxNum with the caller's
                                        // path, so a three-part file raises three events, 1 of 3
                                        // through 3 of 3.
                                        OnBackGroundProgress(MsgObject.QueueType, UploadMessageObj.NowCount, UploadMessageObj.MaxNum, Info);
                                    }
                                    else
                                    {
                                        // For example, a SourceFullPath of C:\data\a.txt and an
                                        // UploadFile of \col\p1 give the context "C:\data\a.txt :
                                        // /col/p1".
                                        SourceFile = UploadMessageObj.SourceFullPath + " : " + UploadMessageObj.UploadFile.Replace("\\", "/");
                                    }
                                    UploadMessageObj = null;
                                } break;
                            case MSSSBaseMessageQueueDataClass.MessageType.UploadFileSkip:{
                                    MSSSUploadSkipMessageDataClass     UploadMessageObj = (MSSSUploadSkipMessageDataClass)MsgObject;
                                    // A skip needs no server work and always succeeds, so it only
                                    // raises progress.
                                    Result = true;
                                    string Info = string.Format("更新はありませんでした。{0}", UploadMessageObj.LocalFile);
                                    OnBackGroundProgress(MsgObject.QueueType, UploadMessageObj.NowCount, UploadMessageObj.MaxNum, Info);
                                    UploadMessageObj = null;
                                } break;
                            case MSSSBaseMessageQueueDataClass.MessageType.UploadVersioningFile:{
                                    MSSSVersioningUploadMessageDataClass       VersioningUploadMessageObj = (MSSSVersioningUploadMessageDataClass)MsgObject;
                                    lock (WebDavInfo)
                                    {
                                        DavClient.AttachWebDavInfo(this.WebDavInfo);
                                    }
                                    // The record is sent with VersioningFile as the bare file name
                                    // and UploadFile as the remote path the caller built.
                                    Result = DavClient.UploadVersioningFile(VersioningUploadMessageObj.VersioningFile, VersioningUploadMessageObj.UploadFile, VersioningUploadMessageObj.VersioningInfo);
                                    if (Result == true)
                                    {
                                        string Info = VersioningUploadMessageObj.UploadFile.Replace("\\", "/");
                                        // Single-step operations report progress as 1 of 1.
                                        OnBackGroundProgress(MsgObject.QueueType, 1, 1, Info);
                                    }
                                    else
                                    {
                                        SourceFile = VersioningUploadMessageObj.VersioningFile + " : " + VersioningUploadMessageObj.UploadFile.Replace("\\", "/");
                                    }
                                    VersioningUploadMessageObj = null;
                                } break;
                            case MSSSBaseMessageQueueDataClass.MessageType.MakeCollection:{
                                    MSSSMakeCollectionMessageDataClass  MkColMessageObj = (MSSSMakeCollectionMessageDataClass)MsgObject;
                                    lock (WebDavInfo)
                                    {
                                        DavClient.AttachWebDavInfo(this.WebDavInfo);
                                    }
                                    Result = DavClient.MakeCollection(MkColMessageObj.CollectionName);
                                    if (Result == true)
                                    {
                                        string Info = MkColMessageObj.CollectionName.Replace("\\", "/");
                                        OnBackGroundProgress(MsgObject.QueueType, 1, 1, Info);
                                    }
                                    else
                                    {
                                        SourceFile = MkColMessageObj.CollectionName.Replace("\\", "/");
                                    }
                                    MkColMessageObj = null;
                                } break;
                            case MSSSBaseMessageQueueDataClass.MessageType.FileCopy:{
                                    MSSSFileCopyMessageDataClass        FileCopyMessageObj = (MSSSFileCopyMessageDataClass)MsgObject;
                                    lock (WebDavInfo)
                                    {
                                        DavClient.AttachWebDavInfo(this.WebDavInfo);
                                    }
                                    Result = DavClient.CopyFile(FileCopyMessageObj.SourceFileName, FileCopyMessageObj.DestFileName);
                                    if (Result == true)
                                    {
                                        string Info = FileCopyMessageObj.DestFileName.Replace("\\", "/");
                                        OnBackGroundProgress(MsgObject.QueueType, FileCopyMessageObj.NowCount, FileCopyMessageObj.MaxNum, Info);
                                    }
                                    else
                                    {
                                        SourceFile = FileCopyMessageObj.SourceFileName.Replace("\\", "/") + " : " + FileCopyMessageObj.DestFileName.Replace("\\", "/");
                                    }
                                    FileCopyMessageObj = null;
                                } break;
                            case MSSSBaseMessageQueueDataClass.MessageType.FileDelete:{
                                    MSSSFileDeleteMessageDataClass      FileDeleteMessageObj = (MSSSFileDeleteMessageDataClass)MsgObject;
                                    lock (WebDavInfo)
                                    {
                                        DavClient.AttachWebDavInfo(this.WebDavInfo);
                                    }
                                    Result = DavClient.DeleteFile(FileDeleteMessageObj.TargetFileName);
                                    if (Result == true)
                                    {
                                        string Info = FileDeleteMessageObj.TargetFileName.Replace("\\", "/");
                                        OnBackGroundProgress(MsgObject.QueueType, FileDeleteMessageObj.NowCount, FileDeleteMessageObj.MaxNum, Info);
                                    }
                                    else
                                    {
                                        SourceFile = FileDeleteMessageObj.TargetFileName.Replace("\\", "/");
                                    }
                                    FileDeleteMessageObj = null;
                                } break;
                            case MSSSBaseMessageQueueDataClass.MessageType.FileMove:{
                                    MSSSFileMoveMessageDataClass        FileMoveMessageObj = (MSSSFileMoveMessageDataClass)MsgObject;
                                    lock (WebDavInfo)
                                    {
                                        DavClient.AttachWebDavInfo(this.WebDavInfo);
                                    }
                                    Result = DavClient.MoveFile(FileMoveMessageObj.SourceFileName, FileMoveMessageObj.DestFileName, FileMoveMessageObj.PureMoveFlag);
                                    if (Result == true)
                                    {
                                        string Info = FileMoveMessageObj.DestFileName.Replace("\\", "/");
                                        OnBackGroundProgress(MsgObject.QueueType, FileMoveMessageObj.NowCount, FileMoveMessageObj.MaxNum, Info);
                                    }
                                    else
                                    {
                                        SourceFile = FileMoveMessageObj.SourceFileName.Replace("\\", "/") + " : " + FileMoveMessageObj.DestFileName.Replace("\\", "/");
                                    }  
                                    FileMoveMessageObj = null;
                                } break;
                            case MSSSBaseMessageQueueDataClass.MessageType.TransactionCommit:{
                                    MSSSTranCommitMessageDataClass      TranCommitMessageObj = (MSSSTranCommitMessageDataClass)MsgObject;
                                    lock (WebDavInfo)
                                    {
                                        DavClient.AttachWebDavInfo(this.WebDavInfo);
                                    }
                                    // A commit failure is reported like any other failure, and the
                                    // messages after it still run.
                                    Result = DavClient.TransactionCommit(TranCommitMessageObj.TargetCollectionName);
                                    if (Result == true)
                                    {
                                        string Info = TranCommitMessageObj.TargetCollectionName.Replace("\\", "/");
                                        OnBackGroundProgress(MsgObject.QueueType, 1, 1, Info);
                                    }
                                    else
                                    {
                                        SourceFile = TranCommitMessageObj.TargetCollectionName.Replace("\\", "/");
                                    }
                                    TranCommitMessageObj = null;
                                } break;
                            case MSSSBaseMessageQueueDataClass.MessageType.DownloadFile:{
                                    MSSSDownloadMessageDataClass        DownloadMessageObj = (MSSSDownloadMessageDataClass)MsgObject;
                                    // This is the only branch that uses the zip client on the
                                    // worker. A new client is created for each download message.
                                    MSSSZipClass                        ZipClient = new MSSSZipClass();
                                    string                              TargetFolder = DownloadMessageObj.OriginalFolder;
                                    try
                                    {
                                        ZipClient.SetInstallPath(this.InstallPathName);
                                        ZipClient.SetSplitSize(this.ArchiveSplitSize);

                                        // The caller's target folder is created on the worker,
                                        // just before extraction, if it does not exist.
                                        if (!Directory.Exists(TargetFolder))
                                        {
                                            Directory.CreateDirectory(TargetFolder);
                                        }
                                        MSSSZipClass.CompressMode   ZipModeFlag = MSSSZipClass.CompressMode.COMMON;
                                        if (DownloadMessageObj.ArchiveMode.CompareTo(MSSSWebDavClass.ArchiveModeList[0]) == 0)
                                        {
                                            ZipModeFlag = MSSSZipClass.CompressMode.PHOTO;
                                        }
                                        if (DownloadMessageObj.ArchiveMode.CompareTo(MSSSWebDavClass.ArchiveModeList[1]) == 0)
                                        {
                                            ZipModeFlag = MSSSZipClass.CompressMode.STORE;
                                        }
                                        // Extraction always looks for DownloadFile plus ".zip" in
                                        // the work folder. This is the name DownloadFileEx builds
                                        // from the work folder and the original file name.
                                        Result = ZipClient.ExtractFileMode(DownloadMessageObj.DownloadFile + ".zip", TargetFolder, ZipModeFlag);
                                        if (Result == false)
                                        {
                                            this.LastError = ZipClient.GetLastErrorMessage();
                                        }
                                        else
                                        {
                                            // The progress text names the expected extracted path:
                                            // the target folder plus the original file name.
                                            string Info = Path.Combine(TargetFolder, Path.GetFileName(DownloadMessageObj.DownloadFile));
                                            OnBackGroundProgress(MsgObject.QueueType, 1, 1, Info);
                                        }
                                    }
                                    catch(System.Exception Exp)
                                    {
                                        Result = false;
                                        SourceFile = "ダウンロードエラー : " + Exp.Message;
                                    }
                                    finally
                                    {
                                        ZipClient = null;
                                    }
                                } break;
                            case MSSSBaseMessageQueueDataClass.MessageType.PropPatch:{
                                    MSSSPropPatchMessageDataClass       PropPatchMessageObj = (MSSSPropPatchMessageDataClass)MsgObject;
                                    lock (WebDavInfo)
                                    {
                                        DavClient.AttachWebDavInfo(this.WebDavInfo);
                                    }
                                    Result = DavClient.PropPatch(PropPatchMessageObj.TargetCollectionName, PropPatchMessageObj.PropertyNames, PropPatchMessageObj.PropertyValues);
                                    if (Result == true)
                                    {
                                        string Info = PropPatchMessageObj.TargetCollectionName.Replace("\\", "/");
                                        OnBackGroundProgress(MsgObject.QueueType, 1, 1, Info);
                                    }
                                    else
                                    {
                                        SourceFile = PropPatchMessageObj.TargetCollectionName.Replace("\\", "/");
                                    }
                                    PropPatchMessageObj = null;
                                } break;
                            case MSSSBaseMessageQueueDataClass.MessageType.CgiCall:{
                                    MSSSCgiCallMessageDataClass         CgiMessageObj = (MSSSCgiCallMessageDataClass)MsgObject;
                                    string                              CgiResult = "";
                                    lock (WebDavInfo)
                                    {
                                        DavClient.AttachWebDavInfo(this.WebDavInfo);
                                    }
                                    // The progress handler captured at enqueue time is passed
                                    // through, so the dump load reports progress through the
                                    // handler that was current when CGICallDumpLoadSVN was called.
                                    Result = DavClient.AdministrationCgiCall(CgiMessageObj.CgiType, CgiMessageObj.TargetRepository, 
                                                CgiMessageObj.StartRevision, CgiMessageObj.EndRevision, "", CgiMessageObj.ProgressHandler, out CgiResult);
                                    // Success is the call's return value alone. No marker text is
                                    // checked, unlike the synchronous script calls, and the
                                    // response text is not kept.
                                    if (Result == false)
                                    {
                                        SourceFile = "CGI呼び出し" + CgiMessageObj.CgiType.ToString() + " : " + CgiMessageObj.TargetRepository;
                                    }
                                } break;
                            case MSSSBaseMessageQueueDataClass.MessageType.UploadTextData:{
                                    MSSSUploadTextMessageDataClass      UploadTextMessageObj = (MSSSUploadTextMessageDataClass)MsgObject;
                                    lock (WebDavInfo)
                                    {
                                        DavClient.AttachWebDavInfo(this.WebDavInfo);
                                    }
                                    Result = DavClient.UploadTextData(UploadTextMessageObj.UploadFile, UploadTextMessageObj.TextEncode, UploadTextMessageObj.TextData);
                                    if (Result == true)
                                    {
                                        string Info = UploadTextMessageObj.UploadFile.Replace("\\", "/");
                                        OnBackGroundProgress(MsgObject.QueueType, 1, 1, Info);
                                    }
                                    else
                                    {
                                        SourceFile = UploadTextMessageObj.UploadFile.Replace("\\", "/");
                                    }
                                    UploadTextMessageObj = null;
                                } break;
					        default:{
							}break;
					}
                    // DownloadFile failures already set LastError from the zip client or wrap the
                    // exception text in SourceFile. For those, DavClient's last error is not read,
                    // because it would describe an earlier operation.
                    if (Result == false)
                    {
                        if (MsgObject.QueueType != MSSSBaseMessageQueueDataClass.MessageType.DownloadFile)
                        {
                            this.LastError = DavClient.GetLastErrorMessage();
                        }
                        // The error event carries LastError, the message type and the SourceFile
                        // context. Processing then continues with the next message, so one failure
                        // does not stop the queue.
                        OnBackGroundError(this.LastError, MsgObject.QueueType, SourceFile);
                    }
                }
            }
            // Reached after an abort or an end message. The client is disposed on this thread.
            if (DavClient != null)
            {
                DavClient.Dispose();
                DavClient = null;
            }
        }
    }    
}
