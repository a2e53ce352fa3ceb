/*
 * Runs WebDAV requests over HttpWebRequest. Each public operation builds an escaped URL from the
 * root that RootURL picks, sends one request through Send, and then either checks the status in
 * Accept or, for PROPFIND, parses the 207 multistatus XML. The root depends on instance state that
 * the setters fill in (BaseURL or DavURL, FileRepositoryAccess and the activity fields), so that
 * setup has to come before any request. PROPFIND replies go into a static cache that all instances
 * share; SetRequestCacheNum bounds it, and Accept empties it on every method other than GET or
 * PROPFIND. Most failures come back as false or null, with LastError and StatusCode left on the
 * instance, and recursive listing, collection creation, commit and transfer are built from these
 * primitives.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace PRIDAZO.SecureStorage.WebDavLibrary
{
    /// <summary>
    /// WebDAV (RFC 4918) client of the data center. Every request method returns false on a
    /// failure and keeps the reason for GetLastErrorMessage and the HTTP status for GetStatusCode.
    /// </summary>
    public partial class MSSSWebDavClass
    {
        // WebDAV種別 (0: 通常のWebDAV, 2: Subversionのバージョン管理付き)
        public enum WebDAVType
        {
            /// <summary>
            /// Every alias on this line has the value 0 and so compares equal to WEBDAV; a switch
            /// or equality check cannot tell them apart.
            /// </summary>
            WEBDAV = 0, WebDAV = 0, DAV = 0, General = 0, Normal = 0, MINEJE5 = 0, TRIALUpdate = 0,
            /// <summary>
            /// Every alias here has the value 2, so each one passes the DavType ==
            /// WebDAVType.SUBVERSION test in IsBaseAndSubVersionAccess.
            /// </summary>
            SUBVERSION = 2, Backup = 2, VersioningCollection = 2, API_VERSIONING = 2, Management_VS15 = 2, PridazoDBSystem = 2
        }

        // バージョニング更新種別
        public enum VersionUpdateType
        {
            /// <summary>
            /// Only NEW_FILE has an explicit value; the rest follow as 1 to 8 in order, so
            /// inserting a member shifts every later value.
            /// </summary>
            NEW_FILE = 0, UPLOAD, OVERWRITE, UPLOAD_SKIP, EQUAL, Added, Changed, Deleted, Replaced
        }

        // データセンターのCGIスクリプト種別
        public enum CgiScriptType
        {
            /// <summary>
            /// The values run from 0 in declaration order (WEBDAV_REPOSITORY_DELETE is 1, and so
            /// on), so reordering or inserting members changes their numbers.
            /// </summary>
            WEBDAV_REPOSITORY_CREATE_WITH_INIT = 0, WEBDAV_REPOSITORY_DELETE, WEBDAV_REPOSITORY_RECREATE,
            WEBDAV_REPOSITORY_DISKUSAGE_CALC, WEBDAV_REPOSITORY_DISKUSAGE_SUM,
            SUBVERSION_REPOSITORY_DELETE, SUBVERSION_REPOSITORY_RECREATE, SUBVERSION_REPOSITORY_DUMPOUT,
            SUBVERSION_REPOSITORY_DUMPLOAD, SUBVERSION_REPOSITORY_DUMPDELETE, DUMP_LIST_SUBVERSION,
            SUBVERSION_ACTIVITY_CACHE, SubVerExportRevision, WAVE_SENDGRUOP, WAVE_USERINFO, WAVE_USERLIST
        }

        // アーカイブモード (0: 7-Zip, 1: 非圧縮, 2: Zip, 3: バックアップ)
        public static string[] ArchiveModeList = { "PHOTO", "STORE", "COMMON", "BACKUP" };

        // 独自プロパティの名前空間 (mod_dav_svn はこれ以外を受け付けない)
        public const string PropertyNameSpace = "http://subversion.tigris.org/xmlns/custom/";

        // PROPFIND応答のキャッシュ (全インスタンス共通、0件で無効)
        private static Hashtable RequestCache = new Hashtable();
        /// <summary>
        /// Limit on the number of cached PROPFIND replies. Zero turns caching off: PropFindXml
        /// stores nothing, and SetRequestCacheNum(0) empties the table. It is read and written
        /// under the RequestCache lock.
        /// </summary>
        private static int RequestCacheNum = 0;

        /// <summary>
        /// BaseURL is the versioning URL, DavURL the file repository and CgiURL the script
        /// endpoint; RootURL chooses between the first two.
        /// </summary>
        private string BaseURL = "";
        private string DavURL = "";
        private string CgiURL = "";
        private string UserID = "";
        private string Password = "";
        private WebProxy Proxy = null;
        /// <summary>
        /// Milliseconds, applied by Send to both the connect and the read/write timeout; the
        /// default is 100 seconds.
        /// </summary>
        private int TimeOut = 100000;
        /// <summary>
        /// The count is not used in Send; here it is only handed to the notify callbacks together
        /// with TimeOut.
        /// </summary>
        private int Retry = 0;
        private WebDAVType DavType = WebDAVType.WEBDAV;
        /// <summary>
        /// The activity fields stay empty until SetActivityInfo is called. While they are empty,
        /// RootURL falls back to the plain BaseURL or DavURL.
        /// </summary>
        private string ActivityName = "";
        private string ActivityPath = "";
        private string WorkspacePath = "";
        private bool FileRepositoryAccess = false;
        /// <summary>
        /// LastError and StatusCode belong to the instance and are overwritten by the next request,
        /// so read them right after the call that failed.
        /// </summary>
        private string LastError = "";
        private HttpStatusCode StatusCode = 0;

        public MSSSWebDavClass()
        {
        }

        public MSSSWebDavClass(string Url, string User, string Pass)
        {
            SetConnectBaseURL(Url);
            SetUserInfo(User, Pass);
        }

        /// <summary>
        /// Negative or zero values become 0, which disables caching. Lowering the limit evicts
        /// entries at once: with 5 cached and a new limit of 3, two of the oldest entries are
        /// removed.
        /// </summary>
        public static void SetRequestCacheNum(int CacheNum)
        {
            lock (RequestCache)
            {
                RequestCacheNum = CacheNum > 0 ? CacheNum : 0;
                while (RequestCache.Count > RequestCacheNum) RemoveOldestCache();
            }
        }

        public static void RequestCacheClear()
        {
            lock (RequestCache) RequestCache.Clear();
        }

        /// <summary>
        /// Callers must already hold the RequestCache lock. The method does a linear scan for the
        /// earliest AccessTime and removes at most one entry, and does nothing when the table is
        /// empty.
        /// </summary>
        private static void RemoveOldestCache()
        {
            object Oldest = null;
            DateTime OldestTime = DateTime.MaxValue;
            foreach (DictionaryEntry Entry in RequestCache)
            {
                MSSSRequestCacheRecordClass Record = (MSSSRequestCacheRecordClass)Entry.Value;
                if (Record.AccessTime < OldestTime) { OldestTime = Record.AccessTime; Oldest = Entry.Key; }
            }
            if (Oldest != null) RequestCache.Remove(Oldest);
        }

        public void SetConnectBaseURL(string Url) { BaseURL = Url; }

        /// <summary>
        /// Setting the file repository URL here is what allows SetFileRepositoryAccess and
        /// IsBaseAndSubVersionAccess to take effect; SetConnectBaseURL alone leaves DavURL empty.
        /// </summary>
        public void SetConnectBaseURLEx(string VersioningUrl, string WebDavUrl, string CgiUrl)
        {
            BaseURL = VersioningUrl;
            DavURL = WebDavUrl;
            CgiURL = CgiUrl;
        }

        public void SetUserInfo(string User, string Pass) { UserID = User; Password = Pass; }
        public void SetProxy(WebProxy ProxyInfo) { Proxy = ProxyInfo; }
        /// <summary>
        /// RetryCount is stored next to the timeout and then passed to the callbacks given to
        /// FileList and DavTransfer.
        /// </summary>
        public void SetTimeOut(int MilliSeconds, int RetryCount) { TimeOut = MilliSeconds; Retry = RetryCount; }
        public void SetWebDavType(WebDAVType Type) { DavType = Type; }

        /// <summary>
        /// A non-empty Workspace sends versioning URLs through VersioningURL(Workspace), and a
        /// non-empty Name selects a sub-collection on the file repository. Pass empty strings to
        /// close the activity.
        /// </summary>
        public void SetActivityInfo(string Name, string Path, string Workspace)
        {
            ActivityName = Name;
            ActivityPath = Path;
            WorkspacePath = Workspace;
        }

        // trueの間は、バージョン管理URLではなくファイルリポジトリ(WebDAV URL)へアクセスする
        public void SetFileRepositoryAccess(bool Flag) { FileRepositoryAccess = Flag; }

        // バージョン管理URLとファイルリポジトリの両方を使う設定か
        public bool IsBaseAndSubVersionAccess()
        {
            // All three conditions are needed: DavType must have the value 2, and both the
            // versioning URL and the file repository URL must be set.
            return DavType == WebDAVType.SUBVERSION && BaseURL.Length > 0 && DavURL.Length > 0;
        }

        public string GetLastErrorMessage() { return LastError; }
        public HttpStatusCode GetStatusCode() { return StatusCode; }

        //----------------------------------------------------------------------------
        // URLと要求
        //----------------------------------------------------------------------------
        // With an open activity (SetActivityInfo) the versioning URL is read and written through
        // its working collection; a fixed revision's baseline collection (/!svn/bc/N) is read as is.
        // On the file repository an open activity's files go into its collection (/<ActivityName>),
        // the path the versioning info's DavFilePath names and MLWBackup's verify looks up.
        private string RootURL()
        {
            // The file repository takes precedence over the workspace, but only when DavURL is
            // set; with an empty DavURL the flag has no effect and the versioning root is used.
            if (FileRepositoryAccess && DavURL.Length > 0) return ActivityName.Length > 0 ? MakeURL(DavURL, ActivityName) : DavURL;
            // A BaseURL containing "/!svn/" is used unchanged even when a workspace is open, so a
            // fixed revision URL is never redirected.
            return WorkspacePath.Length > 0 && BaseURL.IndexOf("/!svn/") < 0 ? VersioningURL(WorkspacePath) : BaseURL;
        }

        // Joins the root and a relative path, escaping each segment; a trailing '/' is kept.
        private string MakeURL(string Root, string Path)
        {
            // For example, the path "a b\c/" joined to root ".../dav/" gives ".../dav/a%20b/c/".
            // Backslashes become slashes, empty segments are dropped (so "//" collapses), and each
            // segment is escaped on its own.
            StringBuilder Url = new StringBuilder(Root.TrimEnd('/'));
            foreach (string Segment in Path.Replace('\\', '/').Split('/'))
            {
                if (Segment.Length > 0) Url.Append('/').Append(Uri.EscapeDataString(Segment));
            }
            // An empty path, or one made only of separators, also gets the slash, so MakeURL(root,
            // "") names the root collection as ".../dav/".
            if (Path.EndsWith("/") || Path.EndsWith("\\") || Path.Trim('/', '\\').Length == 0) Url.Append('/');
            return Url.ToString();
        }

        private string MakeURL(string Path) { return MakeURL(RootURL(), Path); }

        // Sends one request and reads the whole reply; the status is 0 when no reply came.
        private HttpStatusCode Send(string Method, string Url, string[] Headers, Stream Body, out byte[] Reply)
        {
            // Resetting the reply and status first means a request that throws before any reply
            // arrives leaves status 0 and an empty reply, which Accept and the callers read as "no
            // reply".
            Reply = new byte[0];
            StatusCode = 0;
            HttpWebResponse Response = null;
            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(Url);
                Request.Method = Method;
                Request.Proxy = Proxy;
                Request.Timeout = TimeOut;
                Request.ReadWriteTimeout = TimeOut;
                // Redirects are not followed, so a 3xx status comes back to the caller, and the
                // Location header is kept in ResponseLocation.
                Request.AllowAutoRedirect = false;
                Request.KeepAlive = false;
                if (UserID.Length > 0)
                {
                    // Basic credentials are sent on the first request, encoded as UTF-8, without
                    // waiting for a challenge.
                    Request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(UserID + ":" + Password));
                }
                // Headers is a flat list of name, value pairs; a trailing name without a value is
                // ignored.
                for (int i = 0; Headers != null && i + 1 < Headers.Length; i += 2)
                {
                    // Content-Type has to be set through the property, because HttpWebRequest does
                    // not allow setting that header through the Headers collection.
                    if (Headers[i] == "Content-Type") Request.ContentType = Headers[i + 1];
                    else Request.Headers[Headers[i]] = Headers[i + 1];
                }
                if (Body != null)
                {
                    // Only the bytes from the stream's current position to its end are sent, so
                    // the body must be seekable and positioned beforehand. With buffering turned
                    // off the length must be exact, because the data is streamed as it is written.
                    Request.ContentLength = Body.Length - Body.Position;
                    Request.AllowWriteStreamBuffering = false;
                    using (Stream Out = Request.GetRequestStream()) Body.CopyTo(Out);
                }
                try
                {
                    Response = (HttpWebResponse)Request.GetResponse();
                }
                catch (WebException Exp)
                {
                    // Statuses of 4xx and 5xx arrive as a WebException that carries the response.
                    // Unwrapping it lets the caller read the real status and body, for example 404
                    // or 207.
                    Response = Exp.Response as HttpWebResponse;
                    // Without a response (no connection, DNS failure, timeout) the exception goes
                    // to the outer catch, and the status stays 0.
                    if (Response == null) throw;
                }
                StatusCode = Response.StatusCode;
                ResponseLocation = Response.Headers["Location"] ?? "";
                using (Stream In = Response.GetResponseStream())
                using (MemoryStream Buffer = new MemoryStream())
                {
                    In.CopyTo(Buffer);
                    Reply = Buffer.ToArray();
                }
                // Any reply clears the error, even an error status; Accept or PropFindXml then
                // writes the message that describes the status.
                LastError = "";
            }
            catch (Exception Exp)
            {
                // The message has the form "PUT <url> : <exception message>".
                LastError = string.Format("{0} {1} : {2}", Method, Url, Exp.Message);
            }
            finally
            {
                if (Response != null) Response.Close();
            }
            return StatusCode;
        }

        private HttpStatusCode Send(string Method, string Url, string[] Headers, string Body, out byte[] Reply)
        {
            // A null body sends no request body and no Content-Length, which is how MKCOL, DELETE,
            // COPY, MOVE and GET are sent.
            MemoryStream BodyStream = Body == null ? null : new MemoryStream(Encoding.UTF8.GetBytes(Body));
            return Send(Method, Url, Headers, BodyStream, out Reply);
        }

        // Checks the status against the accepted ones; a write empties the request cache.
        private bool Accept(string Method, string Url, HttpStatusCode Status, params HttpStatusCode[] Accepted)
        {
            // The cache is cleared before the status is checked, so even a failed write or a write
            // with no reply empties it for all instances. That keeps later PROPFINDs from
            // returning state from before the write.
            if (Method != "PROPFIND" && Method != "GET") RequestCacheClear();
            // Status 0 means Send already recorded the exception text, so it is not overwritten
            // here.
            if (Status == 0) return false;
            if (Array.IndexOf(Accepted, Status) >= 0) return true;
            // Produces, for example, "DELETE <url> : 404 NotFound".
            LastError = string.Format("{0} {1} : {2} {3}", Method, Url, (int)Status, Status);
            return false;
        }

        // PROPFIND to a parsed multistatus; null with the status set when the reply is not 207.
        private XmlDocument PropFindXml(string Url, string Depth, string[] PropertyNames)
        {
            // resourcetype, getcontentlength and getlastmodified are always requested; the
            // caller's names are added under the C prefix, which is the custom property namespace.
            StringBuilder Body = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><D:propfind xmlns:D=\"DAV:\" xmlns:C=\"" + PropertyNameSpace + "\"><D:prop><D:resourcetype/><D:getcontentlength/><D:getlastmodified/>");
            foreach (string Name in PropertyNames) Body.Append("<C:").Append(Name).Append("/>");
            Body.Append("</D:prop></D:propfind>");
            // The key covers credentials, URL, depth and the full request body, so a different
            // user or property set never shares a cache entry.
            string Key = string.Join("\n", UserID, Password, Url, Depth, Body.ToString());
            lock (RequestCache)
            {
                MSSSRequestCacheRecordClass Cached = (MSSSRequestCacheRecordClass)RequestCache[Key];
                if (Cached != null)
                {
                    // A cache hit returns without a network request and sets the status to 207, as
                    // if the server had answered.
                    StatusCode = (HttpStatusCode)207;
                    return Cached.CacheData;
                }
            }
            byte[] Reply;
            HttpStatusCode Status = Send("PROPFIND", Url, new string[] { "Depth", Depth, "Content-Type", "text/xml; charset=utf-8" }, Body.ToString(), out Reply);
            // Any status other than 207 gives null, including a plain 200. For example, a 404
            // leaves StatusCode at NotFound, which IsExist and OriginalNameToPhysicalList rely on.
            if ((int)Status != 207)
            {
                if (Status != 0) LastError = string.Format("PROPFIND {0} : {1} {2}", Url, (int)Status, Status);
                return null;
            }
            XmlDocument Doc = new XmlDocument();
            // A reply that is not well-formed XML throws here, and the public callers catch it
            // into LastError.
            Doc.Load(new MemoryStream(Reply));
            lock (RequestCache)
            {
                // Entries are stored only while caching is on. The >= check makes room first, so
                // with a limit of 2 and two entries, one is evicted and the count is back at 2
                // after the add.
                if (RequestCacheNum > 0)
                {
                    while (RequestCache.Count >= RequestCacheNum) RemoveOldestCache();
                    MSSSRequestCacheRecordClass Record = new MSSSRequestCacheRecordClass();
                    Record.SetCache(Doc);
                    RequestCache[Key] = Record;
                }
            }
            return Doc;
        }

        /// <summary>
        /// Binds the D and C prefixes used in every XPath in this class to the DAV: namespace and
        /// the custom property namespace.
        /// </summary>
        private static XmlNamespaceManager Names(XmlDocument Doc)
        {
            XmlNamespaceManager Manager = new XmlNamespaceManager(Doc.NameTable);
            Manager.AddNamespace("D", "DAV:");
            Manager.AddNamespace("C", PropertyNameSpace);
            return Manager;
        }

        // Path of a response's href relative to the root: "/" for the root, no trailing '/'.
        private string RelativeName(string Href)
        {
            // The root is reduced to its unescaped path with no trailing slash, so that it can be
            // compared with hrefs, which servers send as paths or as absolute URLs.
            string RootPath = Uri.UnescapeDataString(new Uri(RootURL()).AbsolutePath).TrimEnd('/');
            string Path = Uri.UnescapeDataString(Href.StartsWith("http") ? new Uri(Href).AbsolutePath : Href).TrimEnd('/');
            // For example, with a root path of "/repo/ws" the href "/repo/ws/a%20b/" becomes "/a
            // b", and the root's own href becomes "/".
            if (Path.StartsWith(RootPath)) Path = Path.Substring(RootPath.Length);
            return Path.Length == 0 ? "/" : Path;
        }

        // Value of a property found with a 2xx status in a response, "" when it is missing.
        private static string PropertyValue(XmlNode Response, XmlNamespaceManager Manager, string Name, string Prefix)
        {
            foreach (XmlNode PropStat in Response.SelectNodes("D:propstat", Manager))
            {
                XmlNode Status = PropStat.SelectSingleNode("D:status", Manager);
                // A propstat whose status text lacks " 2", such as "HTTP/1.1 404 Not Found", is
                // skipped, so unknown properties read as "". A propstat with no status element is
                // accepted.
                if (Status != null && Status.InnerText.IndexOf(" 2") < 0) continue;
                XmlNode Node = PropStat.SelectSingleNode("D:prop/" + Prefix + ":" + Name, Manager);
                // resourcetype returns its inner XML, because a collection is marked by an empty
                // <D:collection/> element whose text is empty; callers then search that markup for
                // "collection".
                if (Node != null) return Prefix == "D" && Name == "resourcetype" ? Node.InnerXml : Node.InnerText;
            }
            return "";
        }

        //----------------------------------------------------------------------------
        // WebDAV操作
        //----------------------------------------------------------------------------
        public bool IsExist(string TargetFile, out bool ExistFlag)
        {
            ExistFlag = false;
            string Url = MakeURL(TargetFile);
            try
            {
                XmlDocument Doc = PropFindXml(Url, "0", new string[0]);
                // A 207 reply means the resource exists. A 404 still counts as success, with
                // ExistFlag false, and any other status or exception returns false.
                if (Doc != null) { ExistFlag = true; return true; }
                return StatusCode == HttpStatusCode.NotFound;
            }
            catch (Exception Exp)
            {
                LastError = Exp.Message;
                return false;
            }
        }

        public bool MakeCollection(string CollectionName)
        {
            byte[] Reply;
            // The URL always ends in a slash. Only 201 counts as success, so any other status
            // returns false, including the one returned when the collection already exists.
            string Url = MakeURL(CollectionName.TrimEnd('/', '\\') + "/");
            return Accept("MKCOL", Url, Send("MKCOL", Url, null, (Stream)null, out Reply), HttpStatusCode.Created);
        }

        public bool RecursiveMakeCollection(string CollectionName)
        {
            string Path = "";
            // Walks every prefix: "a/b/c" checks "/a/", "/a/b/" and "/a/b/c/" and creates each
            // missing one. An empty path makes no requests and returns true.
            foreach (string Segment in CollectionName.Replace('\\', '/').Split('/'))
            {
                if (Segment.Length == 0) continue;
                Path += "/" + Segment;
                bool Exist;
                if (!IsExist(Path + "/", out Exist)) return false;
                // Each MKCOL clears the shared cache through Accept, so the next IsExist sees the
                // new state instead of a cached reply.
                if (!Exist && !MakeCollection(Path)) return false;
            }
            return true;
        }

        public bool DeleteFile(string TargetFile)
        {
            byte[] Reply;
            string Url = MakeURL(TargetFile);
            // A 207 multistatus, which signals that part of a collection delete failed, is not in
            // the accepted list and returns false.
            return Accept("DELETE", Url, Send("DELETE", Url, null, (Stream)null, out Reply), HttpStatusCode.OK, HttpStatusCode.NoContent);
        }

        private bool CopyOrMove(string Method, string SourceFile, string DestFile)
        {
            byte[] Reply;
            string Url = MakeURL(SourceFile);
            // The destination is a full escaped URL under the same root. Overwrite T replaces an
            // existing target, which is why 204 is accepted next to 201.
            string[] Headers = { "Destination", MakeURL(DestFile), "Overwrite", "T" };
            return Accept(Method, Url, Send(Method, Url, Headers, (Stream)null, out Reply), HttpStatusCode.Created, HttpStatusCode.NoContent);
        }

        public bool CopyFile(string SourceFile, string DestFile) { return CopyOrMove("COPY", SourceFile, DestFile); }
        public bool MoveFile(string SourceFile, string DestFile) { return CopyOrMove("MOVE", SourceFile, DestFile); }

        private bool Put(string Url, Stream Body)
        {
            byte[] Reply;
            // The body is read from its current position, and the caller keeps ownership of the
            // stream.
            return Accept("PUT", Url, Send("PUT", Url, null, Body, out Reply), HttpStatusCode.OK, HttpStatusCode.Created, HttpStatusCode.NoContent);
        }

        public bool UploadFile(string LocalFileName, string UploadFileName)
        {
            try
            {
                // FileShare.Read lets other readers open the file during the upload. An exception
                // from opening it is reported with the local path appended.
                using (FileStream Local = new FileStream(LocalFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return Put(MakeURL(UploadFileName), Local);
                }
            }
            catch (Exception Exp)
            {
                LastError = Exp.Message + " : " + LocalFileName;
                return false;
            }
        }

        public bool UploadTextData(string UploadFile, Encoding TextEncode, string TextData)
        {
            // The encoding's GetBytes writes no byte order mark, so the stored file starts
            // directly with the encoded text.
            return Put(MakeURL(UploadFile), new MemoryStream(TextEncode.GetBytes(TextData)));
        }

        public bool DownloadFile(string DownloadFile, out byte[] DataBuffer)
        {
            string Url = MakeURL(DownloadFile);
            // Only 200 succeeds. On a failure DataBuffer can still hold the server's error body,
            // because Send fills the reply for any response.
            return Accept("GET", Url, Send("GET", Url, null, (Stream)null, out DataBuffer), HttpStatusCode.OK);
        }

        public bool DownloadTextData(string DownloadFile, Encoding TextEncode, out string TextData)
        {
            byte[] DataBuffer;
            bool Result = this.DownloadFile(DownloadFile, out DataBuffer);
            // On failure the text is "", not the decoded error body.
            TextData = Result ? TextEncode.GetString(DataBuffer) : "";
            return Result;
        }

        // Values are sent as given: callers escape '&' themselves.
        public bool PropPatch(string TargetFile, string[] PropertyNames, string[] PropertyValues)
        {
            // Names and values go into the XML without escaping, so both must already be valid
            // element names and XML text.
            StringBuilder Body = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><D:propertyupdate xmlns:D=\"DAV:\" xmlns:C=\"" + PropertyNameSpace + "\"><D:set><D:prop>");
            for (int i = 0; i < PropertyNames.Length; i++)
            {
                // Values are read at the same index as the names, so PropertyValues must be at
                // least as long as PropertyNames.
                Body.AppendFormat("<C:{0}>{1}</C:{0}>", PropertyNames[i], PropertyValues[i]);
            }
            Body.Append("</D:prop></D:set></D:propertyupdate>");
            byte[] Reply;
            string Url = MakeURL(TargetFile);
            HttpStatusCode Status = Send("PROPPATCH", Url, new string[] { "Content-Type", "text/xml; charset=utf-8" }, Body.ToString(), out Reply);
            if (!Accept("PROPPATCH", Url, Status, (HttpStatusCode)207, HttpStatusCode.OK)) return false;
            string Text = Encoding.UTF8.GetString(Reply);
            // A 207 can still report per-property failures, so the raw reply is scanned for
            // "HTTP/1.1 4" and "HTTP/1.1 5", and the whole reply becomes the error text.
            foreach (string Code in new string[] { " 4", " 5" })
            {
                if (Text.IndexOf("HTTP/1.1" + Code) >= 0)
                {
                    LastError = string.Format("PROPPATCH {0} : {1}", Url, Text);
                    return false;
                }
            }
            return true;
        }

        public bool PropFind(string TargetFile, string PropertyName, out string PropertyValue)
        {
            string[] Values;
            bool Result = PropsFind(TargetFile, new string[] { PropertyName }, out Values);
            // The single value is "" when the property is missing; that only shows as a failure
            // through the return value when the request itself failed.
            PropertyValue = Result ? Values[0] : "";
            return Result;
        }

        public bool PropsFind(string TargetFile, string[] PropertyNames, out string[] PropertyValues)
        {
            PropertyValues = new string[PropertyNames.Length];
            try
            {
                XmlDocument Doc = PropFindXml(MakeURL(TargetFile), "0", PropertyNames);
                if (Doc == null) return false;
                XmlNamespaceManager Manager = Names(Doc);
                // Depth 0 returns one response, and values are filled in the same order as
                // PropertyNames, with "" for each missing property.
                XmlNode Response = Doc.SelectSingleNode("/D:multistatus/D:response", Manager);
                for (int i = 0; i < PropertyNames.Length; i++)
                {
                    PropertyValues[i] = PropertyValue(Response, Manager, PropertyNames[i], "C");
                }
                return true;
            }
            catch (Exception Exp)
            {
                LastError = Exp.Message;
                return false;
            }
        }

        // Properties of the collection and its members (depth 1), or null on a failure.
        public ArrayList PropFindList(string TargetFile, string[] PropertyNames)
        {
            try
            {
                // The trailing slash and depth 1 return the collection itself, named "/", together
                // with its direct members. Each container shares the caller's PropertyNames array.
                XmlDocument Doc = PropFindXml(MakeURL(TargetFile.TrimEnd('/') + "/"), "1", PropertyNames);
                if (Doc == null) return null;
                XmlNamespaceManager Manager = Names(Doc);
                ArrayList List = new ArrayList();
                foreach (XmlNode Response in Doc.SelectNodes("/D:multistatus/D:response", Manager))
                {
                    MSSSPropertyContainerClass Container = new MSSSPropertyContainerClass();
                    Container.FileName = RelativeName(Response.SelectSingleNode("D:href", Manager).InnerText);
                    // The check for a collection is a substring search of the resourcetype markup
                    // that PropertyValue returns.
                    Container.Collection = PropertyValue(Response, Manager, "resourcetype", "D").IndexOf("collection") >= 0;
                    Container.PropertyNames = PropertyNames;
                    Container.PropertyValues = new string[PropertyNames.Length];
                    for (int i = 0; i < PropertyNames.Length; i++)
                    {
                        Container.PropertyValues[i] = PropertyValue(Response, Manager, PropertyNames[i], "C");
                    }
                    List.Add(Container);
                }
                return List;
            }
            catch (Exception Exp)
            {
                LastError = Exp.Message;
                return null;
            }
        }

        public MSSSWebDavFileListSet FileList(string TargetCollection, bool RecursiveSearch, bool DetailInfo)
        {
            return FileList(TargetCollection, RecursiveSearch, DetailInfo, null, null);
        }

        // Lists the collection itself and its members (all levels when RecursiveSearch), or null.
        public MSSSWebDavFileListSet FileList(string TargetCollection, bool RecursiveSearch, bool DetailInfo, MSSSNotifyCallBackEvent CallBack, object CallBackParam)
        {
            MSSSWebDavFileListSet FileListSet = new MSSSWebDavFileListSet();
            // The listing is breadth-first: each dequeued collection gets one depth-1 PROPFIND,
            // and its sub-collections are queued when RecursiveSearch is set.
            Queue Collections = new Queue();
            Collections.Enqueue(TargetCollection);
            try
            {
                while (Collections.Count > 0)
                {
                    string Collection = (string)Collections.Dequeue();
                    XmlDocument Doc = PropFindXml(MakeURL(Collection.TrimEnd('/') + "/"), "1", DetailInfo ? VersioningPropertyNames : new string[0]);
                    // A failure at any level drops everything collected so far and returns null.
                    if (Doc == null) return null;
                    XmlNamespaceManager Manager = Names(Doc);
                    foreach (XmlNode Response in Doc.SelectNodes("/D:multistatus/D:response", Manager))
                    {
                        string Name = RelativeName(Response.SelectSingleNode("D:href", Manager).InnerText);
                        bool IsCollection = PropertyValue(Response, Manager, "resourcetype", "D").IndexOf("collection") >= 0;
                        // Each depth-1 reply repeats the listed collection itself, which its
                        // parent already added, so names already in the table are skipped. Quotes
                        // are doubled for the DataTable filter syntax.
                        if (FileListSet.WebDavFileList.Select("FileName = '" + Name.Replace("'", "''") + "'").Length > 0) continue;
                        // Comparing with the relative name of the collection being listed keeps it
                        // from queuing itself again.
                        if (IsCollection && Name != RelativeName(MakeURL(Collection)) && RecursiveSearch) Collections.Enqueue(Name);
                        DateTime Stamp = new DateTime(0);
                        long Size = 0;
                        // Detail: the versioning properties where the file has them (else its own stamp and length).
                        string[] Values = new string[VersioningPropertyNames.Length];
                        // Without DetailInfo every value stays "". With it, values come back still
                        // holding "&amp;", which is turned back into "&".
                        for (int i = 0; i < Values.Length; i++) Values[i] = DetailInfo ? PropertyValue(Response, Manager, VersioningPropertyNames[i], "C").Replace("&amp;", "&") : "";
                        if (DetailInfo)
                        {
                            // For example, an empty or unparsable Values[1] falls back to
                            // getlastmodified; if that also fails to parse, Stamp is left at the
                            // default DateTime.
                            if (!DateTime.TryParse(Values[1], out Stamp)) DateTime.TryParse(PropertyValue(Response, Manager, "getlastmodified", "D"), out Stamp);
                            long.TryParse(PropertyValue(Response, Manager, "getcontentlength", "D"), out Size);
                        }
                        // Values[2] and Values[5] fall back to the resource's own content length
                        // when they are empty, so a file without versioning properties still
                        // reports a size.
                        FileListSet.WebDavFileList.AddWebDavFileListRow(Name, IsCollection, Values[0], Stamp, Values[2].Length > 0 ? ToLong(Values[2]) : Size, Values[3], Values[4],
                            Values[5].Length > 0 ? ToLong(Values[5]) : Size, (int)ToLong(Values[6]), (int)ToLong(Values[7]), Values[8]);
                        // The callback receives the number of rows so far and 0 as the total,
                        // which is not known while the listing runs. Returning false stops the
                        // listing with null.
                        if (CallBack != null && !CallBack(CallBackParam, Name, FileListSet.WebDavFileList.Count, 0, TimeOut, Retry))
                        {
                            LastError = "FileList : " + Name + " : 通知に失敗しました。";
                            return null;
                        }
                    }
                }
                return FileListSet;
            }
            catch (Exception Exp)
            {
                LastError = Exp.Message;
                return null;
            }
        }

        // Physical files in the parent collection whose originalfilename is the given file's name.
        public ArrayList OriginalNameToPhysicalList(string TargetFile)
        {
            string Path = TargetFile.Replace('\\', '/').TrimEnd('/');
            int Separator = Path.LastIndexOf('/');
            // "docs/report.txt" gives the parent "docs" and the name "report.txt". A path with no
            // slash, or one like "/x", gives the parent "/".
            string Parent = Separator > 0 ? Path.Substring(0, Separator) : "/";
            string Name = Path.Substring(Separator + 1);
            ArrayList List = PropFindList(Parent, new string[] { "originalfilename" });
            if (List == null)
            {
                // A missing parent collection means no physical files, so the result is an empty
                // list; other failures return null.
                if (StatusCode == HttpStatusCode.NotFound) return new ArrayList();
                return null;
            }
            ArrayList Physical = new ArrayList();
            foreach (MSSSPropertyContainerClass Container in List)
            {
                // Collections are excluded, and the stored name is compared after turning "&amp;"
                // back into "&".
                if (!Container.Collection && Container.PropertyValues[0].Replace("&amp;", "&") == Name) Physical.Add(Container.FileName);
            }
            return Physical;
        }

        // Releases a collection made under transaction: transaction=false on it and all members.
        public bool TransactionCommit(string TargetCollection)
        {
            // The listing includes the collection itself, so it is patched too. Collections get a
            // trailing slash, and the first failed PROPPATCH stops the loop with the rest left
            // unchanged.
            MSSSWebDavFileListSet FileListSet = FileList(TargetCollection, true, false);
            if (FileListSet == null) return false;
            foreach (MSSSWebDavFileListSet.WebDavFileListRow Row in FileListSet.WebDavFileList)
            {
                if (!PropPatch(Row.FileName + (Row.Collection ? "/" : ""), new string[] { "transaction" }, new string[] { "false" })) return false;
            }
            return true;
        }

        // Copies every collection and file under TargetPath from SourceURL to DestinationURL.
        public bool DavTransfer(MSSSWebDavTransferSettingClass TransferInfo, string TargetPath, MSSSNotifyCallBackEvent CallBack, object CallBackParam)
        {
            string SavedBase = BaseURL;
            // Both values are restored in the finally block, even when the transfer returns early
            // or throws.
            bool SavedAccess = FileRepositoryAccess;
            try
            {
                // Access to the file repository is turned off so that RootURL reads BaseURL. With
                // a workspace open and no "/!svn/" in the URL, it goes through VersioningURL
                // instead.
                FileRepositoryAccess = false;
                BaseURL = TransferInfo.SourceURL;
                MSSSWebDavFileListSet FileListSet = FileList(TargetPath, true, false);
                if (FileListSet == null) return false;
                int Count = 0;
                foreach (MSSSWebDavFileListSet.WebDavFileListRow Row in FileListSet.WebDavFileList)
                {
                    byte[] DataBuffer = null;
                    BaseURL = TransferInfo.SourceURL;
                    // BaseURL is switched for every row, because MakeURL inside DownloadFile and
                    // Put reads it. Each file is held in memory in full between the GET and the
                    // PUT.
                    if (!Row.Collection && !DownloadFile(Row.FileName, out DataBuffer)) return false;
                    BaseURL = TransferInfo.DestinationURL;
                    // Collections are created with every missing parent; the listed root itself is
                    // "/", which makes no request.
                    if (Row.Collection ? !RecursiveMakeCollection(Row.FileName) : !Put(MakeURL(Row.FileName), new MemoryStream(DataBuffer))) return false;
                    Count++;
                    // The callback receives the number transferred and the total row count;
                    // returning false aborts with the current file in LastError.
                    if (CallBack != null && !CallBack(CallBackParam, Row.FileName, Count, FileListSet.WebDavFileList.Count, TimeOut, Retry))
                    {
                        LastError = "DavTransfer : " + Row.FileName + " : 通知に失敗しました。";
                        return false;
                    }
                }
                return true;
            }
            finally
            {
                BaseURL = SavedBase;
                FileRepositoryAccess = SavedAccess;
            }
        }
    }
}
