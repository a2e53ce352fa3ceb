/*
 * Exposes settings checks and read-only properties for login and serial-code flags, trial-period
 * tests, version and update details, network reachability and the last backup time. Many answers
 * come straight from the environment settings row held in EnvSetting. The last backup time needs a
 * two-step WebDAV lookup: the queue client is first set up with the stored FC credentials to fetch
 * and decrypt connection details for the serial code, then set up again with those details to read
 * a property under /CCInfo. Failing calls store a message in LastError, which callers read
 * afterwards through GetLastErrorMessage or LastErrorMessage.
 */
using System;
using System.Text;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using System.Data;
using System.IO;
using System.Xml;

namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// MLWChild.dll用の共通クラスライブラリです。
    /// 
    /// 2009.01.06
    /// </summary>
    public class MLWChildLibrary01Class
    {
        #region Constructor

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public MLWChildLibrary01Class()
        {
        }

        /// <summary>
        /// デストラクタです。
        /// </summary>
        ~MLWChildLibrary01Class()
        {
            // The finalizer drops the references to every helper object, including QueueClient.
            Authentication = null;
            BaseInfo = null;
            ErrorDef = null;
            Encrypt = null;
            EnvSetting = null;
            FCSetting = null;
            NetSetting = null;
            PropDef = null;
            UpdateInfo = null;

            QueueClient = null;
        }

        #endregion

        #region Variable
        //--------------------------------------------------
        // メンバ変数
        //--------------------------------------------------
        private MSSSWebDavQueueClientClass QueueClient;

        /// <summary>
        /// Each instance builds its own helpers when it is constructed. EnvSetting is later
        /// replaced by the server-only property getters, so the checks that read EnvSetting.Row see
        /// whichever instance was created last.
        /// </summary>
        private MLWAuthenticationClass Authentication = new MLWAuthenticationClass();
        private MLWBaseInfoClass BaseInfo = new MLWBaseInfoClass();
        private MLWErrorDefineClass ErrorDef = new MLWErrorDefineClass();
        private MLWEncryptClass Encrypt = new MLWEncryptClass();
        private MLWFundamentalESClass EnvSetting = new MLWFundamentalESClass(true);
        private MLWFundamentalFCClass FCSetting = new MLWFundamentalFCClass(true);
        private MLWFundamentalNSClass NetSetting = new MLWFundamentalNSClass(true);
        private ZENVEFENPropertyClass PropDef = new ZENVEFENPropertyClass();
        private MLWUpdateInfoClass UpdateInfo = new MLWUpdateInfoClass();

        private string PropVal = String.Empty;
        /// <summary>
        /// Shared error slot written by every failing path. Success never clears it, so after a
        /// successful call it can still hold an older message.
        /// </summary>
        private string LastError = string.Empty;

        /// <summary>ログインパスワードの使用 (MLWFundamentalESClass の Login 値)</summary>
        public enum LoginFlag { OFF = 0, ON = 1 }
        #endregion

        #region Method, Function

        //--------------------------------------------------
        // メソッド，関数
        //--------------------------------------------------

        /// <summary>
        /// ログイン可能かを判定する関数です。
        /// </summary>
        /// <returns>
        /// 1(ログイン判定：ON)ならtrueを返却します。
        /// </returns>
        public Boolean InvalidLogin()
        {
            // Returns true only when Login equals LoginFlag.ON (1). Any other stored value, such
            // as 0 or 2, gives false.
            if (EnvSetting.Row.Login != (int)LoginFlag.ON)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// シリアルコードが存在するかを判定する関数です。
        /// </summary>
        /// <returns>
        /// シリアルコードが存在する場合はtrueを返却します。
        /// </returns>
        public Boolean InvalidSerialCode()
        {
            // Only an exactly empty string gives false. A null SerialCode is not equal to
            // String.Empty, so it gives true.
            if (EnvSetting.Row.SerialCode == String.Empty)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// バージョンチェックを実行する関数です。
        /// </summary>
        /// <returns>
        /// 実行に成功した場合はtrueを返却します。
        /// </returns>
        public Boolean CheckVersion2(out Boolean IsUpdate)
        {
            IsUpdate = false;

            // UpdateInfo assigns IsUpdate through the out parameter. On failure its message is
            // copied into LastError so this class reports it like its own errors.
            if (!UpdateInfo.CheckVersion2(out IsUpdate))
            {
                LastError = UpdateInfo.LastErrorMessage;
                return false;
            }

            return true;
        }

        /// <summary>
        /// ネットワークの疎通をチェックする関数です。
        /// </summary>
        /// <returns>
        /// 疎通できる場合はtrueを返却します。
        /// </returns>
        public Boolean ConnectionTest()
        {
            // The error text comes from mapping Authentication's error code through ErrorDef.
            // ConnectionTest2 runs the same test but always stores one fixed message.
            if (!Authentication.ConnectionTest())
            {
                LastError = ErrorDef.GetErrorMessage(Authentication.GetErrorCode());
                return false;
            }
            return true;
        }

        /// <summary>
        /// ネットワークの疎通をチェックする関数です。
        /// </summary>
        /// <returns>
        /// 疎通できる場合はtrueを返却します。
        /// </returns>
        public Boolean ConnectionTest2()
        {
            // Stores a fixed message asking the user to check the network settings, whatever the
            // reason for the failure.
            if (!Authentication.ConnectionTest())
            {
                LastError = "接続できません。\nネットワークの設定を確認してください。";
                return false;
            }
            return true;
        }

        /// <summary>
        /// トライアルが期限内であるかを判定する関数です。
        /// </summary>
        /// <returns>
        /// トライアルが期限内である場合はtrueを返却します。
        /// </returns>
        public Boolean CheckTrialState()
        {
            // Both bounds are inclusive and compared against local DateTime.Now. A trial that
            // began yesterday and ends tomorrow passes, one whose end time has already gone by
            // fails, and one whose start is still ahead fails.
            if (EnvSetting.Row.EndDateTimeCA < DateTime.Now)
            {
                return false;
            }
            if (EnvSetting.Row.BeginningDateTimeCA > DateTime.Now)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// トライアルが期限内であるかを判定する関数です。
        /// </summary>
        /// <returns>
        /// トライアルが期限内である場合はtrueを返却します。
        /// </returns>
        public Boolean CheckTrialState2()
        {
            // EndDateTime and BeginningDateTime read the same EnvSetting fields as
            // CheckTrialState, so the result matches it. DateTime.Now is read separately for each
            // comparison.
            if (EndDateTime < DateTime.Now)
            {
                return false;
            }
            if (BeginningDateTime > DateTime.Now)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 最終のエラーメッセージを取得する関数です。
        /// </summary>
        /// <returns>
        /// 最終のエラーメッセージを返却します。
        /// </returns>
        public String GetLastErrorMessage()
        {
            return LastError;
        }
        #endregion

        #region QueueClient operation

        private void ConstructQueueClient()
        {
            // Reuses an existing client, so the second SetEnvironmentEx in a lookup reconfigures
            // the same object instead of creating another.
            QueueClient = QueueClient != null ? QueueClient : new MSSSWebDavQueueClientClass();
        }

        private void DestructQueueClient()
        {
            // Either branch leaves QueueClient null, so the next ConstructQueueClient always
            // creates a fresh client.
            QueueClient = QueueClient != null ? null : QueueClient;
        }

        #endregion

        #region QueueClient procedure

        private void SetEnvironmentEx(string DavUrl, string UserID, string Password)
        {
            ConstructQueueClient();

            // DavUrl is passed by ref, so whatever SetSecureSocketLayer leaves in it, according to
            // the SSL setting, is the URL given to the client.
            Authentication.SetSecureSocketLayer(NetSetting.Row.SSL, ref DavUrl);
            // Convert.ToInt32 on Split, TimeOut, Port and Interval throws if a value is not
            // numeric; the callers catch this inside their try blocks. The proxy flag is true only
            // when Proxy equals UseProxy.Use.
            QueueClient.SetEnvironmentEx
            (
                BaseInfo.InstallPath,
                Path.Combine(EnvSetting.Row.TempDir, "GUITemp"),
                Convert.ToInt32(NetSetting.Row.Split),
                DavUrl,
                String.Empty,
                String.Empty,
                UserID,
                Password,
                Convert.ToInt32(NetSetting.Row.TimeOut),
                NetSetting.Row.Host,
                Convert.ToInt32(NetSetting.Row.Port),
                NetSetting.Row.ProxyUserName,
                NetSetting.Row.ProxyPassword,
                NetSetting.Row.GUIRetry,
                Convert.ToInt32(NetSetting.Row.Interval),
                NetSetting.Row.Proxy == (int)MLWFundamentalNSClass.UseProxy.Use ? true : false,
                PRIDAZO.SecureStorage.WebDavLibrary.MSSSWebDavClass.WebDAVType.TRIALUpdate
            );
            // Runs after every environment setup, so a client reconfigured for a new server starts
            // with an empty request cache.
            QueueClient.RequestCacheClear();
        }
        #endregion

        #region Method, Function

        /// <summary>
        /// 最終バックアップ実行日時を取得する関数です。
        /// </summary>
        /// <returns>
        /// 最終バックアップ実行日時を返却します。
        /// </returns>
        private DateTime GetLastBackupDateTime()
        {
            ConstructQueueClient();

            String[] EncodeFCInfo = new String[PropDef.fcInfoNames.Length];
            String PropertyValue = String.Empty;


            try
            {
                // First stage connects with the FC domain plus collection and the stored FC
                // account to read the per-serial-code resource.
                SetEnvironmentEx(FCSetting.Row.DomainFC + FCSetting.Row.CollectionFC, FCSetting.Row.DavIdFC, FCSetting.Row.DavPwdFC);
                // The serial code is encrypted before it is used in the resource path.
                // GetProperty, by contrast, uses the SerialCode argument as given.
                String SerialCode = Encrypt.EncodeEncryptString(EnvSetting.Row.SerialCode, true);
                if (!QueueClient.GetProperties("/" + SerialCode, PropDef.fcInfoNames, out EncodeFCInfo))
                {
                    LastError = QueueClient.GetLastErrorMessage();
                    // On any failure this method returns DateTime.MinValue (no backup known) and
                    // leaves the reason in LastError.
                    return DateTime.MinValue;
                }
                // A value that fails to decode keeps its encoded text and the loop goes on.
                // LastError keeps the decode message even if every later step succeeds and a date
                // is returned.
                for (int i = 0; i < EncodeFCInfo.Length; i++)
                {
                    if (Encrypt.DecodeEncryptString(EncodeFCInfo[i]) == null)
                    {
                        LastError = Encrypt.GetLastErrorMessage();
                    }
                    else
                    {
                        EncodeFCInfo[i] = Encrypt.DecodeEncryptString(EncodeFCInfo[i]);
                    }
                }
                // Second stage builds the URL from decoded elements 1 and 4 and takes the user and
                // password from elements 5 and 6. If fewer than seven values come back, the index
                // error is caught and DateTime.MinValue is returned.
                SetEnvironmentEx(EncodeFCInfo[1] + EncodeFCInfo[4], EncodeFCInfo[5], EncodeFCInfo[6]);


                // The backup time is read as the LastBackupDateTimeCA property of /CCInfo on the
                // server reached in the second stage.
                if (!QueueClient.GetProperty("/CCInfo", "LastBackupDateTimeCA", out PropertyValue))
                {
                    LastError = QueueClient.GetLastErrorMessage();
                    return DateTime.MinValue;
                }
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return DateTime.MinValue;
            }
            finally
            {
                // The finally block also runs after the early returns, so the client is released
                // on every path, including exceptions.
                DestructQueueClient();
            }
            // Convert.ToDateTime parses PropertyValue under the current culture, because a format
            // specifier has no effect on a string argument. This line is outside the try block, so
            // an unparseable value throws to the caller instead of returning DateTime.MinValue.
            return Convert.ToDateTime(String.Format("{0:yyyy/MM/dd HH:mm:ss}", PropertyValue));
        }
        #endregion

        #region Method, Function
        //-------------------------------------------------
        // メソッド，関数
        //-------------------------------------------------

        /// <summary>
        /// プロパティを取得する
        /// </summary>
        /// <param name="SerialCode">シリアルコード</param>
        /// <param name="PropertyName">プロパティ名</param>
        /// <param name="PropertyValue">プロパティ値</param>
        /// <returns>正常終了時はTrueを返します。</returns>
        private Boolean GetProperty(String SerialCode, String PropertyName, out String PropertyValue)
        {
            // Follows the same two-stage lookup as GetLastBackupDateTime, but it returns false on
            // failure and reads the property named by PropertyName.
            ConstructQueueClient();

            PropertyValue = String.Empty;
            String[]    EncodeFCInfo = new String[PropDef.fcInfoNames.Length];

            try
            {
                SetEnvironmentEx(FCSetting.Row.DomainFC + FCSetting.Row.CollectionFC, FCSetting.Row.DavIdFC, FCSetting.Row.DavPwdFC);
                // SerialCode goes into the path unchanged. Passing the encrypted form keeps this
                // the same resource that GetLastBackupDateTime reads.
                if (!QueueClient.GetProperties("/" + SerialCode, PropDef.fcInfoNames, out EncodeFCInfo))
                {
                    LastError = QueueClient.GetLastErrorMessage();
                    return false;
                }
                // As in GetLastBackupDateTime, a decode failure leaves the encoded text in place
                // and only records the message.
                for (int i = 0; i < EncodeFCInfo.Length; i++)
                {
                    if (Encrypt.DecodeEncryptString(EncodeFCInfo[i]) == null)
                    {
                        LastError = Encrypt.GetLastErrorMessage();
                    }
                    else
                    {
                        EncodeFCInfo[i] = Encrypt.DecodeEncryptString(EncodeFCInfo[i]);
                    }
                }
                // The decoded values in elements 1, 4, 5 and 6 become the URL, user and password
                // for the second connection.
                SetEnvironmentEx(EncodeFCInfo[1] + EncodeFCInfo[4], EncodeFCInfo[5], EncodeFCInfo[6]);

                if (!QueueClient.GetProperty("/CCInfo", PropertyName, out PropertyValue))
                {
                    LastError = QueueClient.GetLastErrorMessage();
                    return false;
                }
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return false;
            }
            finally
            {
                DestructQueueClient();
            }
            // PropertyValue holds the server value only on this path. Every false return leaves it
            // empty, or as GetProperty left it.
            return true;
        }
        #endregion

        #region Public Property
        //-------------------------------------------------
        // パブリックプロパティ
        //-------------------------------------------------

        /// <summary>
        /// バージョンを取得するプロパティです。
        /// </summary>
        public string Version
        {
            get
            {
                return BaseInfo.Version;
            }
        }

        /// <summary>
        /// 最終バックアップ実行日時を取得するプロパティです。
        /// </summary>
        public DateTime LastBackupDateTime
        {
            get
            {
                // Each read runs the full two-connection lookup again. Nothing is cached.
                return GetLastBackupDateTime();
            }
        }

        /// <summary>
        /// トライアルかどうかを取得するプロパティです。
        /// </summary>
        public bool TrialCA
        {
            get
            {
                return EnvSetting.Row.TrialCA;
            }
        }

        /// <summary>
        /// トライアルの開始日付を取得するプロパティです。
        /// </summary>
        public DateTime BeginningDateTimeCA
        {
            get
            {
                return EnvSetting.Row.BeginningDateTimeCA;
            }
        }

        /// <summary>
        /// トライアルの終了日付を取得するプロパティです。
        /// </summary>
        public DateTime EndDateTimeCA
        {
            get
            {
                return EnvSetting.Row.EndDateTimeCA;
            }
        }

        /// <summary>
        /// トライアルかどうかを取得するプロパティです。
        /// </summary>
        public Boolean Trial
        {
            get
            {
                return EnvSetting.Row.TrialCA;
            }
        }

        /// <summary>
        /// トライアルの開始日付を取得するプロパティです。
        /// </summary>
        public DateTime BeginningDateTime
        {
            get
            {
                return EnvSetting.Row.BeginningDateTimeCA;
            }
        }

        /// <summary>
        /// トライアルの終了日付を取得するプロパティです。
        /// </summary>
        public DateTime EndDateTime
        {
            get
            {
                return EnvSetting.Row.EndDateTimeCA;
            }
        }

        /// <summary>
        /// アップデートURLを取得するプロパティです。
        /// </summary>
        public string UpdateUrl
        {
            get
            {
                return UpdateInfo.UpdateUrl;
            }
        }


        /// <summary>
        /// アップデートバージョンを取得するプロパティです。
        /// </summary>
        public string UpdateVersion
        {
            get
            {
                return UpdateInfo.UpdateVersion;
            }
        }

        /// <summary>
        /// アップデートコメントを取得するプロパティです。
        /// </summary>
        public string Comment
        {
            get
            {
                return UpdateInfo.Comment;
            }
        }

        /// <summary>
        /// アップデート履歴を取得するプロパティです。
        /// </summary>
        public DataSet History
        {
            get
            {
                // Any failure, including an empty or malformed XML string that makes ReadXml
                // throw, yields a fresh empty dataset, never a partly filled one.
                MLWUpdateHistoryDataSet ds = new MLWUpdateHistoryDataSet();
                string xml = UpdateInfo.History;
                MemoryStream memStream = new MemoryStream();
                StreamWriter sw = null;
                XmlDocument doc = new XmlDocument();

                try
                {
                    // データセットに変換（XML）
                    sw = new StreamWriter(memStream, UTF8Encoding.UTF8);
                    sw.Write(xml);
                    sw.Flush();
                    // The writer leaves the stream positioned at its end, so it is rewound before
                    // ReadXml reads from the start.
                    memStream.Position = 0;
                    ds.ReadXml(memStream);
                }
                catch
                {
                    ds = new MLWUpdateHistoryDataSet();
                }
                return ds;
            }
        }
        #endregion

        #region Server Only Public Property
        //--------------------------------------------------
        // サーバーにしかないパブリックプロパティです。
        //--------------------------------------------------

        /// <summary>
        /// シリアルコードを取得するプロパティです。
        /// </summary>
        public String SerialCode
        {
            get
            {
                // Re-creating the settings object makes each read reflect the stored settings at
                // that moment. It also replaces the instance used by InvalidLogin, CheckTrialState
                // and the other EnvSetting readers.
                EnvSetting = new MLWFundamentalESClass(true);
                return EnvSetting.Row.SerialCode;
            }
        }

        /// <summary>
        /// ログインの有無を取得するプロパティです。
        /// </summary>
        public Boolean Login
        {
            get
            {
                EnvSetting = new MLWFundamentalESClass(true);
                // Same rule as InvalidLogin: true only for LoginFlag.ON, but read from a freshly
                // created settings object.
                if (EnvSetting.Row.Login != (int)LoginFlag.ON)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// ログインパスワードを取得するプロパティです。
        /// </summary>
        public String LoginPassword
        {
            get
            {
                EnvSetting = new MLWFundamentalESClass(true);
                return EnvSetting.Row.LoginPassword;
            }
        }

        /// <summary>
        /// バージョンチェックを取得するプロパティです。
        /// </summary>
        public Boolean VersionCheck
        {
            get
            {
                EnvSetting = new MLWFundamentalESClass(true);
                return EnvSetting.Row.VersionCheck;
            }
        }

        /// <summary>
        /// 最終のエラーメッセージを取得するプロパティです。
        /// </summary>
        public String LastErrorMessage
        {
            get
            {
                return LastError;
            }
            set
            {
                // Lets callers overwrite or clear the shared error slot, for example before a
                // call, so the message read afterwards belongs to that call.
                LastError = value;
            }
        }

        #endregion
    }
}
