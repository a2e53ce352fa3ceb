/*
 * Sends WebDAV/DeltaV requests for versioned storage and POSTs jobs to the data center's CGI
 * scripts, through the class's shared BaseURL, CgiURL, credentials, TimeOut, StatusCode and
 * LastError. Hrefs go through VersioningURL to become request URLs, and hrefs the server returns
 * go through VersioningHref to lose the base path. The activity calls each send one DeltaV step:
 * GetActivityCollectionSet yields the collection that MakeActivity names an activity in, and
 * CheckOut and MergeActivity take that activity's path. Reading uses a depth-0 PROPFIND for single
 * properties, REPORT log-report for revision history, and PROPFIND of each file's custom
 * properties. CgiCall streams a reply to a callback in decoded chunks; failures set LastError and
 * return false or null.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace PRIDAZO.SecureStorage.WebDavLibrary
{
    /// <summary>
    /// Versioning part (Subversion over WebDAV/DeltaV as mod_dav_svn serves it) and the data
    /// center's CGI calls. Hrefs taken and returned are relative to the versioning base URL.
    /// </summary>
    public partial class MSSSWebDavClass
    {
        // Subversionの名前空間 (svn:log 等)
        private const string SvnNameSpace = "http://subversion.tigris.org/xmlns/svn/";

        // バージョン管理ファイルの独自プロパティ
        private static readonly string[] VersioningPropertyNames = { "davfilepath", "originalstamp", "originalsize", "originalhash", "activityname", "archivesize", "updatetype", "file-attributes", "archivemode" };

        // Location of the last reply (CHECKOUT)
        private string ResponseLocation = "";

        //----------------------------------------------------------------------------
        // hrefとURL
        //----------------------------------------------------------------------------
        private string VersioningURL(string Href)
        {
            return Href.StartsWith("http") ? Href : BaseURL.TrimEnd('/') + "/" + Href.TrimStart('/');
        }

        private string VersioningHref(string Href)
        {
            // An absolute URL is cut down to its path, which is still percent-escaped as
            // Uri.AbsolutePath gives it.
            string Path = Href.StartsWith("http") ? new Uri(Href).AbsolutePath : Href;
            string Root = new Uri(BaseURL).AbsolutePath.TrimEnd('/');
            // The base path is stripped when the path starts with it, e.g. base "/repo" and
            // "/repo/act/1" give "/act/1"; other paths come back unchanged.
            return Path.StartsWith(Root) ? Path.Substring(Root.Length) : Path;
        }

        private static XmlDocument LoadXml(byte[] Reply)
        {
            XmlDocument Doc = new XmlDocument();
            // Loading from the raw bytes lets XmlDocument use the encoding the reply declares.
            Doc.Load(new MemoryStream(Reply));
            return Doc;
        }

        // DAV: properties of one versioning resource (depth 0); an href value comes back relative.
        private bool DeltaVPropFind(string Href, string Label, string[] PropertyNames, out string[] PropertyValues)
        {
            // The array is created first, so the out value exists even on failure, with null
            // entries then; callers index it without checking the result.
            PropertyValues = new string[PropertyNames.Length];
            StringBuilder Body = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><D:propfind xmlns:D=\"DAV:\"><D:prop>");
            // Each name becomes an element name in the DAV: namespace without escaping, so names
            // must be valid XML names.
            foreach (string Name in PropertyNames) Body.Append("<D:").Append(Name).Append("/>");
            Body.Append("</D:prop></D:propfind>");
            string Url = VersioningURL(Href);
            string[] Headers = { "Depth", "0", "Content-Type", "text/xml; charset=utf-8", "Label", Label };
            // With an empty Label the array is cut to four entries, dropping the Label header
            // pair, e.g. {"Depth","0","Content-Type",...}.
            if (Label.Length == 0) Array.Resize(ref Headers, 4);
            try
            {
                byte[] Reply;
                // Only 207 Multi-Status is accepted; any other status fails.
                if (!Accept("PROPFIND", Url, Send("PROPFIND", Url, Headers, Body.ToString(), out Reply), (HttpStatusCode)207)) return false;
                XmlDocument Doc = LoadXml(Reply);
                XmlNamespaceManager Manager = Names(Doc);
                // Depth 0 yields one response, so only the first one is read.
                XmlNode Response = Doc.SelectSingleNode("/D:multistatus/D:response", Manager);
                for (int i = 0; i < PropertyNames.Length; i++)
                {
                    PropertyValues[i] = PropertyValue(Response, Manager, PropertyNames[i], "D");
                    XmlNode Node = Response.SelectSingleNode("D:propstat/D:prop/D:" + PropertyNames[i] + "/D:href", Manager);
                    // A property holding a D:href child, such as checked-in, is replaced by that
                    // href made relative to the base.
                    if (Node != null && PropertyValues[i].Length > 0) PropertyValues[i] = VersioningHref(Node.InnerText);
                }
                return true;
            }
            catch (Exception Exp)
            {
                LastError = Exp.Message;
                return false;
            }
        }

        private bool DeltaVPropFind(string Href, string Label, string PropertyName, out string PropertyValue)
        {
            string[] Values;
            bool Result = DeltaVPropFind(Href, Label, new string[] { PropertyName }, out Values);
            // On failure Values[0] is null, so PropertyValue is null as well.
            PropertyValue = Values[0];
            return Result;
        }

        //----------------------------------------------------------------------------
        // アクティビティとチェックアウト
        //----------------------------------------------------------------------------
        public bool GetActivityCollectionSet(string TargetFile, out string ActivityCollection)
        {
            ActivityCollection = "";
            string Url = VersioningURL(TargetFile);
            try
            {
                byte[] Reply;
                string Body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><D:options xmlns:D=\"DAV:\"><D:activity-collection-set/></D:options>";
                // The OPTIONS body asks for the activity-collection-set; only 200 is accepted.
                if (!Accept("OPTIONS", Url, Send("OPTIONS", Url, new string[] { "Content-Type", "text/xml; charset=utf-8" }, Body, out Reply), HttpStatusCode.OK)) return false;
                XmlDocument Doc = LoadXml(Reply);
                XmlNode Node = Doc.SelectSingleNode("//D:activity-collection-set/D:href", Names(Doc));
                if (Node == null)
                {
                    LastError = "OPTIONS " + Url + " : activity-collection-set がありません。";
                    return false;
                }
                ActivityCollection = VersioningHref(Node.InnerText);
                return true;
            }
            catch (Exception Exp)
            {
                LastError = Exp.Message;
                return false;
            }
        }

        public bool MakeActivity(string ActivityCollection, string Name, out string Path)
        {
            byte[] Reply;
            // The name is escaped into a single path segment; Path is cleared again if MKACTIVITY
            // does not return 201 Created.
            Path = ActivityCollection.TrimEnd('/') + "/" + Uri.EscapeDataString(Name);
            string Url = VersioningURL(Path);
            if (Accept("MKACTIVITY", Url, Send("MKACTIVITY", Url, null, (Stream)null, out Reply), HttpStatusCode.Created)) return true;
            Path = "";
            return false;
        }

        public bool GetVersionControlled(string TargetFile, out string VersionControlled)
        {
            return DeltaVPropFind(TargetFile, "", "version-controlled-configuration", out VersionControlled);
        }

        public bool GetCheckedIn(string TargetFile, out string CheckedIn)
        {
            return DeltaVPropFind(TargetFile, "", "checked-in", out CheckedIn);
        }

        // Baseline collection and version name of a baseline, or of the VCC at a Label ("0": empty repository).
        public bool GetBaseLineCollection(string TargetFile, string Label, out string BaseLineCollection, out string VersionName)
        {
            string[] Values;
            bool Result = DeltaVPropFind(TargetFile, Label, new string[] { "baseline-collection", "version-name" }, out Values);
            BaseLineCollection = Values[0];
            VersionName = Values[1];
            return Result;
        }

        public bool CheckOut(string VersionHref, string Activity, out string WorkingHref)
        {
            WorkingHref = "";
            byte[] Reply;
            string Url = VersioningURL(VersionHref);
            // The activity-set href must be a server path, so the relative activity href is
            // widened to a URL and reduced to its path, then escaped for XML.
            string Body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><D:checkout xmlns:D=\"DAV:\"><D:activity-set><D:href>" +
                          SecurityElement.Escape(new Uri(VersioningURL(Activity)).AbsolutePath) + "</D:href></D:activity-set></D:checkout>";
            if (!Accept("CHECKOUT", Url, Send("CHECKOUT", Url, new string[] { "Content-Type", "text/xml; charset=utf-8" }, Body, out Reply), HttpStatusCode.Created)) return false;
            // ResponseLocation holds the Location header of the CHECKOUT reply, which names the
            // working resource.
            WorkingHref = VersioningHref(ResponseLocation);
            return true;
        }

        public bool SetUpdateLogMessage(string TargetFile, string LogMessage)
        {
            byte[] Reply;
            string Url = VersioningURL(TargetFile);
            // The message is XML-escaped before it goes into the log property.
            string Body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><D:propertyupdate xmlns:D=\"DAV:\" xmlns:S=\"" + SvnNameSpace + "\"><D:set><D:prop><S:log>" +
                          SecurityElement.Escape(LogMessage) + "</S:log></D:prop></D:set></D:propertyupdate>";
            HttpStatusCode Status = Send("PROPPATCH", Url, new string[] { "Content-Type", "text/xml; charset=utf-8" }, Body, out Reply);
            // A 207 body can still report a failed property, so the body is checked as well as the
            // status.
            if (!Accept("PROPPATCH", Url, Status, (HttpStatusCode)207, HttpStatusCode.OK)) return false;
            // A body that holds any "HTTP/1.1 2" status, or no body at all, counts as success;
            // e.g. a body with only "HTTP/1.1 403" fails and is copied into LastError.
            if (Encoding.UTF8.GetString(Reply).IndexOf("HTTP/1.1 2") >= 0 || Reply.Length == 0) return true;
            LastError = "PROPPATCH " + Url + " : " + Encoding.UTF8.GetString(Reply);
            return false;
        }

        // Commits the activity's changes: a new revision.
        public bool MergeActivity(string TargetFile, string Activity)
        {
            byte[] Reply;
            string Url = VersioningURL(TargetFile);
            // The activity path is the merge source; the prop element asks for checked-in and
            // version-name, but the reply is not read here.
            string Body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><D:merge xmlns:D=\"DAV:\"><D:source><D:href>" +
                          SecurityElement.Escape(new Uri(VersioningURL(Activity)).AbsolutePath) +
                          "</D:href></D:source><D:no-auto-merge/><D:no-checkout/><D:prop><D:checked-in/><D:version-name/></D:prop></D:merge>";
            // Only the status decides the result.
            return Accept("MERGE", Url, Send("MERGE", Url, new string[] { "Content-Type", "text/xml; charset=utf-8" }, Body, out Reply), HttpStatusCode.OK);
        }

        // A placeholder of a file kept in the file repository, put into the open activity with its properties.
        public bool UploadVersioningFile(string UploadFileName, string DavFilePath, string OriginalStamp, long OriginalSize, string OriginalHash,
                                         long ArchiveSize, int UpdateType, int FileAttributes, string ArchiveMode)
        {
            string Path = UploadFileName.Replace('\\', '/');
            int Separator = Path.LastIndexOf('/');
            // Backslashes become slashes, then parent collections are made, e.g. "a\b\c.txt"
            // creates "a/b"; a name with no slash, or only a leading one, skips this.
            if (Separator > 0 && !RecursiveMakeCollection(Path.Substring(0, Separator))) return false;
            // The placeholder's body is the DAV file path as UTF-8 text.
            if (!Put(MakeURL(Path), new MemoryStream(Encoding.UTF8.GetBytes(DavFilePath)))) return false;
            // The order must match VersioningPropertyNames; "&" in the path is written as "&amp;",
            // which VersioningProperties turns back. ActivityName comes from the class field, not
            // from a parameter.
            string[] Values = { DavFilePath.Replace("&", "&amp;"), OriginalStamp, Convert.ToString(OriginalSize), OriginalHash, ActivityName,
                                Convert.ToString(ArchiveSize), Convert.ToString(UpdateType), Convert.ToString(FileAttributes), ArchiveMode };
            return PropPatch(Path, VersioningPropertyNames, Values);
        }

        //----------------------------------------------------------------------------
        // 履歴とバージョン管理ファイルのプロパティ
        //----------------------------------------------------------------------------
        // Revisions NewVersion down to OldVersion (REPORT log-report) with the root's backup properties.
        public MSSSWebDavFileListSet ReportList(string BaseLineCollection, string NewVersion, string OldVersion, bool ChangePaths)
        {
            string Url = VersioningURL(BaseLineCollection);
            // Revision numbers are inserted unescaped, newest first; discover-changed-paths asks
            // for the changed-path elements read below.
            string Body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><S:log-report xmlns:S=\"svn:\"><S:start-revision>" + NewVersion +
                          "</S:start-revision><S:end-revision>" + OldVersion + "</S:end-revision>" + (ChangePaths ? "<S:discover-changed-paths/>" : "") + "</S:log-report>";
            string[] RootNames = { "BackupComplete", "ActivityName", "StartDateTime", "EndDateTime" };
            string Collections = BaseLineCollection.TrimEnd('/');
            // The parent of the baseline collection, e.g. "/r/bc/5/" gives "/r/bc/", so each
            // revision's root is read as "/r/bc/" + version + "/".
            Collections = Collections.Substring(0, Collections.LastIndexOf('/') + 1);
            try
            {
                byte[] Reply;
                if (!Accept("REPORT", Url, Send("REPORT", Url, new string[] { "Content-Type", "text/xml; charset=utf-8" }, Body, out Reply), HttpStatusCode.OK)) return null;
                XmlDocument Doc = LoadXml(Reply);
                XmlNamespaceManager Manager = Names(Doc);
                // The log-report elements use the "svn:" namespace, bound to S for this reply
                // only.
                Manager.AddNamespace("S", "svn:");
                MSSSWebDavFileListSet ReportSet = new MSSSWebDavFileListSet();
                foreach (XmlNode Item in Doc.SelectNodes("/S:log-report/S:log-item", Manager))
                {
                    string Version = Item.SelectSingleNode("D:version-name", Manager).InnerText;
                    XmlNode Comment = Item.SelectSingleNode("D:comment", Manager);
                    XmlNode Date = Item.SelectSingleNode("S:date", Manager);
                    // One more PROPFIND per log item; if any of them fails, the whole report
                    // returns null.
                    XmlDocument Root = PropFindXml(VersioningURL(Collections + Version + "/"), "0", RootNames);
                    if (Root == null) return null;
                    XmlNode Response = Root.SelectSingleNode("/D:multistatus/D:response", Names(Root));
                    string[] Values = new string[RootNames.Length];
                    for (int i = 0; i < RootNames.Length; i++) Values[i] = PropertyValue(Response, Names(Root), RootNames[i], "C");
                    DateTime Start, End;
                    // Start and End are DateTime.MinValue when a stamp is missing or cannot be
                    // parsed.
                    DateTime.TryParse(Values[2], out Start);
                    DateTime.TryParse(Values[3], out End);
                    // A missing date gives tick 0; BackupComplete is true only for the exact text
                    // "true".
                    ReportSet.WebDAVReportList.AddWebDAVReportListRow(Version, Date == null ? new DateTime(0) : XmlConvert.ToDateTime(Date.InnerText, XmlDateTimeSerializationMode.Local),
                        Comment == null ? "" : Comment.InnerText, Values[0] == "true", Values[1], Start, End);
                    foreach (XmlNode Changed in Item.SelectNodes("S:added-path|S:modified-path|S:deleted-path|S:replaced-path", Manager))
                    {
                        // The XPath selects only four element names, so anything that is not
                        // added, modified or deleted is replaced-path.
                        VersionUpdateType Type = Changed.LocalName == "added-path" ? VersionUpdateType.Added : Changed.LocalName == "modified-path" ? VersionUpdateType.Changed
                                               : Changed.LocalName == "deleted-path" ? VersionUpdateType.Deleted : VersionUpdateType.Replaced;
                        ReportSet.WebDAVChangePaths.AddWebDAVChangePathsRow(Version, Changed.InnerText, (int)Type);
                    }
                }
                return ReportSet;
            }
            catch (Exception Exp)
            {
                LastError = Exp.Message;
                return null;
            }
        }

        private bool VersioningProperties(string TargetFile, out bool Collection, out string[] Values)
        {
            Collection = false;
            Values = new string[VersioningPropertyNames.Length];
            try
            {
                // The URL comes from MakeURL, as in UploadVersioningFile, so reads address the
                // same place the upload wrote.
                XmlDocument Doc = PropFindXml(MakeURL(TargetFile), "0", VersioningPropertyNames);
                if (Doc == null) return false;
                XmlNamespaceManager Manager = Names(Doc);
                XmlNode Response = Doc.SelectSingleNode("/D:multistatus/D:response", Manager);
                // A resource is a collection when its resourcetype value contains "collection".
                Collection = PropertyValue(Response, Manager, "resourcetype", "D").IndexOf("collection") >= 0;
                // This undoes the "&amp;" escaping done by UploadVersioningFile.
                for (int i = 0; i < Values.Length; i++) Values[i] = PropertyValue(Response, Manager, VersioningPropertyNames[i], "C").Replace("&amp;", "&");
                return true;
            }
            catch (Exception Exp)
            {
                LastError = Exp.Message;
                return false;
            }
        }

        private static long ToLong(string Value)
        {
            long Number;
            // An empty or non-numeric value gives 0.
            return long.TryParse(Value, out Number) ? Number : 0;
        }

        public bool VersioningPropFind(string TargetFile, out bool Collection, out string OriginalStamp, out string OriginalSize, out string OriginalHash,
                                       out string DavFilePath, out string ActivityName, out string ArchiveSize, out VersionUpdateType UpdateType,
                                       out string FileAttributes, out string ArchiveMode)
        {
            string[] Values;
            bool Result = VersioningProperties(TargetFile, out Collection, out Values);
            // Not in the baseline collection /!svn/bc/N/ because revision N deleted it: as it stood in N-1, update type Deleted.
            Match Baseline = Regex.Match(BaseURL, "/!svn/bc/([1-9][0-9]*)/");
            // StatusCode is the one the failed PROPFIND left behind.
            bool Deleted = !Result && StatusCode == HttpStatusCode.NotFound && Baseline.Success;
            if (Deleted)
            {
                string Url = BaseURL;
                // BaseURL is swapped for the retry and put back right after.
                BaseURL = Url.Replace(Baseline.Value, "/!svn/bc/" + (long.Parse(Baseline.Groups[1].Value) - 1) + "/");
                // Deleted stays true only if the earlier revision has the file; otherwise the
                // result is false.
                Deleted = Result = VersioningProperties(TargetFile, out Collection, out Values);
                BaseURL = Url;
            }
            // Entries are null when both reads failed, so each is replaced by "".
            DavFilePath = Values[0] ?? "";
            OriginalStamp = Values[1] ?? "";
            OriginalSize = Values[2] ?? "";
            OriginalHash = Values[3] ?? "";
            ActivityName = Values[4] ?? "";
            ArchiveSize = Values[5] ?? "";
            // Deleted overrides the stored update type; otherwise the stored number is cast, and 0
            // when missing.
            UpdateType = Deleted ? VersionUpdateType.Deleted : (VersionUpdateType)(int)ToLong(Values[6]);
            FileAttributes = Values[7] ?? "";
            ArchiveMode = Values[8] ?? "";
            return Result;
        }

        // Fills each CacheFileList row (FileName given) with its versioning properties.
        public bool VersioningPropFindList(ref MSSSWebDavFileListSet VersionPropList)
        {
            foreach (MSSSWebDavFileListSet.CacheFileListRow Row in VersionPropList.CacheFileList)
            {
                bool Collection;
                string[] Values;
                // The first failing row stops the loop with false; rows before it are already
                // filled.
                if (!VersioningProperties(Row.FileName, out Collection, out Values)) return false;
                DateTime Stamp;
                // A stamp that cannot be parsed becomes DateTime.MinValue.
                DateTime.TryParse(Values[1], out Stamp);
                Row.Collection = Collection;
                Row.DavFilePath = Values[0];
                Row.OriginalFileStamp = Stamp;
                Row.OriginalFileSize = ToLong(Values[2]);
                Row.OriginalFileHash = Values[3];
                Row.ActivityName = Values[4];
                Row.ArchiveSize = ToLong(Values[5]);
                Row.UpdateType = (int)ToLong(Values[6]);
                Row.FileAttributes = (int)ToLong(Values[7]);
                Row.ArchiveMode = Values[8];
            }
            return true;
        }

        //----------------------------------------------------------------------------
        // CGI
        //----------------------------------------------------------------------------
        // Script of the CGI URL for a job; the job's name goes as the query string.
        private static string CgiScript(CgiScriptType ScriptType)
        {
            switch (ScriptType)
            {
                case CgiScriptType.WEBDAV_REPOSITORY_DISKUSAGE_CALC:
                case CgiScriptType.WEBDAV_REPOSITORY_DISKUSAGE_SUM: return "diskusage.cgi";
                case CgiScriptType.SUBVERSION_REPOSITORY_DUMPOUT:
                case CgiScriptType.SUBVERSION_REPOSITORY_DUMPLOAD:
                case CgiScriptType.SUBVERSION_REPOSITORY_DUMPDELETE:
                case CgiScriptType.DUMP_LIST_SUBVERSION: return "dump.cgi";
                case CgiScriptType.SUBVERSION_ACTIVITY_CACHE: return "activity.cgi";
                case CgiScriptType.WAVE_SENDGRUOP: return "sendmail.cgi";
                // Every job type not listed above goes to repository.cgi.
                default: return "repository.cgi";
            }
        }

        // POSTs the parameters to the job's script and streams the reply to CallBack (last call EndFlag true).
        public bool CgiCall(CgiScriptType ScriptType, Hashtable ParamData, MSSSCgiCallBackEvent CallBack, object CallBackParam)
        {
            MSSSHttpRequestState State = new MSSSHttpRequestState();
            State.CallBackParam = CallBackParam;
            // The query string is the enum member's name, e.g.
            // ".../dump.cgi?DUMP_LIST_SUBVERSION".
            string Url = CgiURL.TrimEnd('/') + "/" + CgiScript(ScriptType) + "?" + ScriptType.ToString();
            StringBuilder Form = new StringBuilder();
            // Hashtable order is unspecified, so parameter order in the body can vary; a null
            // value becomes an empty string.
            foreach (DictionaryEntry Entry in ParamData)
            {
                if (Form.Length > 0) Form.Append('&');
                Form.Append(Uri.EscapeDataString(Entry.Key.ToString())).Append('=').Append(Uri.EscapeDataString(Convert.ToString(Entry.Value)));
            }
            HttpWebResponse Response = null;
            // StatusCode is reset so that a failure before any reply leaves 0 instead of an older
            // code.
            StatusCode = 0;
            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(Url);
                Request.Method = "POST";
                Request.Proxy = Proxy;
                Request.Timeout = TimeOut;
                Request.ReadWriteTimeout = TimeOut;
                Request.ContentType = "application/x-www-form-urlencoded";
                if (UserID.Length > 0)
                {
                    // The Basic credentials go with the first request instead of waiting for a
                    // challenge; user and password are joined by ":" and encoded as UTF-8 bytes.
                    Request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(UserID + ":" + Password));
                }
                // EscapeDataString output is ASCII, so ASCII encoding keeps every byte.
                byte[] Data = Encoding.ASCII.GetBytes(Form.ToString());
                Request.ContentLength = Data.Length;
                using (Stream Out = Request.GetRequestStream()) Out.Write(Data, 0, Data.Length);
                Response = (HttpWebResponse)Request.GetResponse();
                StatusCode = Response.StatusCode;
                string CharSet = Response.CharacterSet;
                // The reply's charset is used, or UTF-8 when it names none; the Decoder carries a
                // multi-byte character split across two 8192-byte reads into the next call.
                Decoder Decode = (CharSet == null || CharSet.Length == 0 ? Encoding.UTF8 : Encoding.GetEncoding(CharSet)).GetDecoder();
                byte[] Buffer = new byte[8192];
                char[] Chars = new char[Buffer.Length];
                using (Stream In = Response.GetResponseStream())
                {
                    int Read;
                    while ((Read = In.Read(Buffer, 0, Buffer.Length)) > 0)
                    {
                        int Count = Decode.GetChars(Buffer, 0, Read, Chars, 0);
                        // A true return stops the transfer; LastError takes the callback's
                        // ErrorInfo if it set ErrorFlag, otherwise an "interrupted" message.
                        if (CallBack(State, new string(Chars, 0, Count), false, TimeOut, Retry))
                        {
                            LastError = State.ErrorFlag ? State.ErrorInfo : "POST " + Url + " : 中断しました。";
                            return false;
                        }
                    }
                }
                // The final call has empty text and EndFlag true; its return value is ignored, and
                // ErrorFlag alone decides the result, with LastError "" on success.
                CallBack(State, "", true, TimeOut, Retry);
                LastError = State.ErrorInfo;
                return !State.ErrorFlag;
            }
            catch (Exception Exp)
            {
                // GetResponse throws for 4xx and 5xx replies as well, and StatusCode then stays 0.
                LastError = string.Format("POST {0} : {1}", Url, Exp.Message);
                return false;
            }
            finally
            {
                // Closing the response frees the connection on every path, including an aborted
                // stream.
                if (Response != null) Response.Close();
            }
        }
    }
}
