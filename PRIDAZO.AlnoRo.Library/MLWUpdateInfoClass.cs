/*
 * Fetches update information from the WebDAV location given by the FC settings and decides whether
 * it names a newer version than the installed one. CheckVersion2 loads the environment, FC and
 * network settings, builds a queue client for that URL, reads the version, URL and comment
 * properties of /UDInfo plus its History property, and stores them in fields that the read-only
 * properties expose. The fields start empty and are only set by CheckVersion2; on failure
 * LastErrorMessage holds the reason.
 */
using System;
using System.IO;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;

namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// アップデート情報クラス
    /// Reads the update information (the properties of /UDInfo) from the registration site set
    /// in the FC settings and compares its version with the installed one.
    /// </summary>
    public class MLWUpdateInfoClass
    {
        private const string UDInfoPath = "/UDInfo";
        private const string HistoryName = "History";

        /// <summary>
        /// Supplies the install path for the queue client and the installed version that the
        /// fetched one is compared against.
        /// </summary>
        private MLWBaseInfoClass BaseInfo = new MLWBaseInfoClass();
        /// <summary>
        /// Supplies udInfoNames, whose first three values are read below as version, URL and
        /// comment.
        /// </summary>
        private ZENVEFENPropertyClass PropDef = new ZENVEFENPropertyClass();

        private string LastError = string.Empty;
        private string updateVersion = string.Empty;
        private string updateUrl = string.Empty;
        private string comment = string.Empty;
        private string history = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MLWUpdateInfoClass()
        {
        }

        /// <summary>
        /// アップデート情報を取得し、インストール済みのバージョンより新しければ IsUpdate を true にする
        /// </summary>
        public bool CheckVersion2(out bool IsUpdate)
        {
            IsUpdate = false;
            try
            {
                MLWFundamentalESClass EnvSetting = new MLWFundamentalESClass(true);
                MLWFundamentalFCClass FCSetting = new MLWFundamentalFCClass(true);
                MLWFundamentalNSClass NetSetting = new MLWFundamentalNSClass(true);
                // The URL is the FC domain followed by its collection; SetSecureSocketLayer may
                // rewrite it according to the SSL network setting.
                string DavUrl = FCSetting.Row.DomainFC + FCSetting.Row.CollectionFC;
                new MLWAuthenticationClass().SetSecureSocketLayer(NetSetting.Row.SSL, ref DavUrl);

                MSSSWebDavQueueClientClass QueueClient = new MSSSWebDavQueueClientClass();
                // Work files go to a GUITemp folder under the configured temp directory;
                // versioning and CGI URLs are left empty because only property reads are made.
                QueueClient.SetEnvironmentEx(BaseInfo.InstallPath, Path.Combine(EnvSetting.Row.TempDir, "GUITemp"),
                    Convert.ToInt32(NetSetting.Row.Split), DavUrl, String.Empty, String.Empty,
                    FCSetting.Row.DavIdFC, FCSetting.Row.DavPwdFC, Convert.ToInt32(NetSetting.Row.TimeOut),
                    NetSetting.Row.Host, Convert.ToInt32(NetSetting.Row.Port), NetSetting.Row.ProxyUserName, NetSetting.Row.ProxyPassword,
                    NetSetting.Row.GUIRetry, Convert.ToInt32(NetSetting.Row.Interval),
                    NetSetting.Row.Proxy == (int)MLWFundamentalNSClass.UseProxy.Use,
                    MSSSWebDavClass.WebDAVType.TRIALUpdate);

                string[] Values;
                // Both reads must succeed; the history read runs only when the first succeeded,
                // and either failure reports the client's last error.
                if (!QueueClient.GetProperties(UDInfoPath, PropDef.udInfoNames, out Values)
                    || !QueueClient.GetProperty(UDInfoPath, HistoryName, out history))
                {
                    LastError = QueueClient.GetLastErrorMessage();
                    return false;
                }
                // Values follow the order of udInfoNames, so reordering those names changes which
                // field receives which value.
                updateVersion = Values[0];
                updateUrl = Values[1];
                comment = Values[2];
                // An empty fetched version never counts as an update; otherwise it must compare
                // greater, e.g. "2.1.0" against an installed "2.0.5" gives IsUpdate true.
                IsUpdate = updateVersion.Length > 0 && CompareVersion(updateVersion, BaseInfo.Version) > 0;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// バージョン文字列の比較（数値として比較できなければ文字列として比較）
        /// </summary>
        private static int CompareVersion(string Left, string Right)
        {
            Version LeftVersion, RightVersion;
            // When both parse as Version they compare numerically, so "1.10" is greater than
            // "1.9"; a null installed version becomes "", which does not parse.
            if (Version.TryParse(Left, out LeftVersion) && Version.TryParse(Right ?? "", out RightVersion))
                return LeftVersion.CompareTo(RightVersion);
            // Ordinal fallback, where "1.10" sorts before "1.9"; the caller only looks at whether
            // the result is positive.
            return string.CompareOrdinal(Left, Right ?? "");
        }

        /// <summary>
        /// 最終エラーメッセージ
        /// </summary>
        public string LastErrorMessage
        {
            get { return LastError; }
        }

        /// <summary>
        /// アップデートURL
        /// </summary>
        public string UpdateUrl
        {
            get { return updateUrl; }
        }

        /// <summary>
        /// アップデートバージョン
        /// </summary>
        public string UpdateVersion
        {
            get { return updateVersion; }
        }

        /// <summary>
        /// アップデートコメント
        /// </summary>
        public string Comment
        {
            get { return comment; }
        }

        /// <summary>
        /// アップデート履歴（MLWUpdateHistoryDataSet の XML）
        /// </summary>
        public string History
        {
            get { return history; }
        }
    }
}
