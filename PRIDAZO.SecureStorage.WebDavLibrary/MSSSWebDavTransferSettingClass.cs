using System;

namespace PRIDAZO.SecureStorage.WebDavLibrary
{
    /// <summary>
    /// Source and destination repository URLs of a DavTransfer.
    /// </summary>
    [Serializable]
    public class MSSSWebDavTransferSettingClass
    {
        public string SourceURL = "";
        public string DestinationURL = "";
    }
}
