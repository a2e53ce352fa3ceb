using System;
using System.Collections;
using System.Text;
using PRIDAZO.SecureStorage.WebDavLibrary;

namespace PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary
{
    public partial class MSSSWebDavRemoteQueueClass : MarshalByRefObject
    {
        // A published singleton: the lease never runs out.
        public override object InitializeLifetimeService()
        {
            return null;
        }

        // Download, versioning upload and CGI calls of the queue client: not written yet. A call
        // throws, and the client reports the message as its error result.
        public bool UploadVersioningFile(string CollectionKey, string VersioningFileName, string UploadFileName, string DavFilePath, string OriginalFileStamp, long OriginalFileSize, string OriginalFileHash, long ArchiveSize, int UpdateType, int FileAttributes, string ArchiveMode) { throw new NotImplementedException(); }
        public bool DownloadFile(string CollectionKey, string LocalFileName, string DownloadFileName) { throw new NotImplementedException(); }
        public bool DownloadTextData(string CollectionKey, string DownloadFile, Encoding TextEncode, ref string TextData) { throw new NotImplementedException(); }
        public bool AdministrationCgiCall(string CollectionKey, MSSSWebDavClass.CgiScriptType CgiType, Hashtable ParamData) { throw new NotImplementedException(); }
    }
}
