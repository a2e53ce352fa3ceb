/*
 * Authenticates a backup client against a WebDAV server, then reads or writes account properties
 * stored there. CheckAuthentication encrypts the serial code to get a resource name and checks
 * that the resource exists. It reads and decrypts the connection properties, re-points the queue
 * client at the account's collection, reads the CCInfo properties and matches the registration
 * code, then copies everything into the caller's parameter object and the local environment
 * settings. The other public methods configure the client from an already filled parameter object,
 * confirm CCInfo exists, then read or write selected properties on it. Each operation creates the
 * client, sets its environment, checks existence, wraps any property write between starting and
 * stopping the background queue thread, and drops the client in a finally block.
 */
using System.IO;
using System;
using System.Security.Cryptography;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using PRIDAZO.AlnoRo.DataBaseLibrary;
using PRIDAZO.AlnoRo.LogManagerLightLibrary;

namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// Instances keep the last error code, the last existence result and the current queue client
    /// in fields, so calls made on one instance share them. GetErrorCode reads whatever the most
    /// recent failing step stored.
    /// </summary>
    public class MLWAuthenticationClass
    {
        private MLWBaseInfoClass ClsBaseInfo = new MLWBaseInfoClass();
        private MLWEncryptClass ClsEncrypt = new MLWEncryptClass();
        private MLWErrorDefineClass ClsErrorDefine = new MLWErrorDefineClass();
        /// <summary>
        /// Created by the constructor or by ConstructQueueClient and set back to null in each
        /// operation's finally block, so a later operation normally starts with a newly constructed
        /// client.
        /// </summary>
        private MSSSWebDavQueueClientClass ClsQueueClient = null;
        /// <summary>
        /// Settings objects constructed with true. ConnectionTest replaces all three through
        /// CosntructDataBaseObject. CheckAuthentication writes account values into
        /// ClsEnvSetting.Row before saving it with SetParam.
        /// </summary>
        private MLWFundamentalFCClass ClsFcSetting = new MLWFundamentalFCClass(true);
        private MLWFundamentalNSClass ClsNetworkSetting = new MLWFundamentalNSClass(true);
        private MLWFundamentalESClass ClsEnvSetting = new MLWFundamentalESClass(true);
        /// <summary>
        /// Built from the parameter object only on the first pass through CheckAuthentication that
        /// gets past the registration check, and then kept, so later passes on this instance reuse
        /// the same uploader.
        /// </summary>
        private MLWLogUploadClass ClsLogUpload = null;
        private ZENVEFENPropertyClass ClsPropInfo = new ZENVEFENPropertyClass();
        /// <summary>
        /// Created lazily by CheckAuthentication or CheckRegistCode. Until then every ReportOut
        /// call in this class is skipped by its null check, so methods run before authentication
        /// write no log lines.
        /// </summary>
        private MLWLogManagerClass ClsLogFile = null;
        /// <summary>
        /// Receives the out result of every IsExist call. It is only meaningful right after the
        /// call that set it, because IsExist separately returns whether the request itself
        /// succeeded.
        /// </summary>
        private bool IsExist = false;
        private string ErrorMessage = string.Empty;
        /// <summary>
        /// Last error code. CheckAuthentication resets it at the start, but the other methods only
        /// overwrite it on failure, so a success there leaves an earlier code in place.
        /// </summary>
        private int ErrorCode = 0;
        /// <summary>
        /// Encrypted serial code, used as the resource name of the account's connection record on
        /// the server.
        /// </summary>
        private string fileName = string.Empty;
        /// <summary>
        /// Task name passed as the first argument of every ReportOut call from this class.
        /// </summary>
        private const string LogTaskName = "MLWAuthenticationLibrary";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MLWAuthenticationClass()
        {
            // Field initializers have already run, so the queue client, which starts as null, is
            // the only object these checks actually create; the other checks find their objects
            // already built.
            if (ClsQueueClient == null)
            {
                ClsQueueClient = new MSSSWebDavQueueClientClass();
            }
            if (ClsBaseInfo == null)
            {
                ClsBaseInfo = new MLWBaseInfoClass();
            }
            if (ClsEncrypt == null)
            {
                ClsEncrypt = new MLWEncryptClass();
            }
            if (ClsErrorDefine == null)
            {
                ClsErrorDefine = new MLWErrorDefineClass();
            }
            if (ClsFcSetting == null)
            {
                ClsFcSetting = new MLWFundamentalFCClass(true);
            }
            if (ClsNetworkSetting == null)
            {
                ClsNetworkSetting = new MLWFundamentalNSClass(true);
            }
            if (ClsEnvSetting == null)
            {
                ClsEnvSetting = new MLWFundamentalESClass(true);
            }
            if (ClsPropInfo == null)
            {
                ClsPropInfo = new ZENVEFENPropertyClass();
            }
        }

        /// <summary>
        /// デコンストラクタ
        /// </summary>
        ~MLWAuthenticationClass()
        {
            // Only clears references; the finalizer does not dispose or close any of these
            // objects.
            if (ClsQueueClient != null)
            {
                ClsQueueClient = null;
            }
            if (ClsBaseInfo != null)
            {
                ClsBaseInfo = null;
            }
            if (ClsEncrypt != null)
            {
                ClsEncrypt = null;
            }
            if (ClsErrorDefine != null)
            {
                ClsErrorDefine = null;
            }
            if (ClsFcSetting != null)
            {
                ClsFcSetting = null;
            }
            if (ClsNetworkSetting != null)
            {
                ClsNetworkSetting = null;
            }
            if (ClsEnvSetting != null)
            {
                ClsEnvSetting = null;
            }
            if (ClsPropInfo != null)
            {
                ClsPropInfo = null;
            }
            if (ClsLogUpload != null)
            {
                ClsLogUpload = null;
            }
            if (ClsLogFile != null)
            {
                ClsLogFile = null;
            }
        }

        /// <summary>
        /// Full authentication pass that fills Param with server values on success. Every early
        /// exit returns false with a specific ErrorCode, and an exception in the body ends as
        /// COMPLTED_ERROR.
        /// </summary>
        public bool CheckAuthentication(ref MLWBackupInfoParamClass Param, bool IsGUI)
        {
            // The log manager is created on the first call only, with line and retention limits
            // taken from the environment settings; later calls reuse it.
            if (ClsLogFile == null)
            {
                ClsLogFile = new MLWLogManagerClass(Path.Combine(ClsBaseInfo.InstallPath, @"Log"));
                ClsLogFile.SetReportLimit(Convert.ToInt32(ClsEnvSetting.Row.ReportLineMax), ClsEnvSetting.Row.ReportSaveDateMax);
            }
            if (ClsLogFile != null)
                ClsLogFile.ReportOut(LogTaskName, "0", "認証処理開始", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
            // Ensures a queue client exists; the finally block below drops it again.
            ConstructQueueClient();
            // Sized from the property name lists, but GetProperties replaces both arrays through
            // its out parameter.
            string[] FCInfoValues = new string[ClsPropInfo.fcInfoNames.Length];
            string[] CCInfoValues = new string[ClsPropInfo.ccInfoNames.Length];
            // Reset to success at the start, so a completed pass reports COMPLTED.
            ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED);
            // An empty serial returns before the try block, so the finally block's
            // DestructQueueClient does not run and the client stays in the field.
            if (Param.szSerialCode.Length == 0)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Authentication.CHECK_ERR_NOT_SERIAL);
                return false;
            }
            // The first environment comes straight from Param and only has to reach the record
            // named by the encrypted serial; SetEnvironmentEx2 re-points the client later.
            // SetEnvironmentEx catches its own exceptions, so a failure there surfaces at the
            // IsExist call.
            try
            {
                // 環境設定
                SetEnvironmentEx(Param, false);

                // The serial is masked with one asterisk per character, so an 8-character code
                // logs as ********.
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("シリアルコードの暗号化 [{0}]", new string('*', Param.szSerialCode.Length)), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                // ファイル名取得
                if (ClsEncrypt.EncodeEncryptString(Param.szSerialCode, true) == null)
                {
                    // Reached when encrypting the serial code returns null, which is reported as a
                    // serial error.
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Authentication.CHECK_ERR_SERIAL);
                    return false;
                }
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", "シリアルコードの暗号化 (2)", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                // The same encryption is run again; a null result here stops with the literal code
                // -8993 rather than a named constant.
                if (ClsEncrypt.EncodeEncryptString(Param.szSerialCode, true) == null)
                {
                    ErrorCode = -8993;
                    return false;
                }
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", "シリアルコードの暗号化 (3)", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                // The encrypted serial becomes the resource name, and the lookups below address it
                // as "/" + fileName. The checks above tested the same input for a null result.
                fileName = ClsEncrypt.EncodeEncryptString(Param.szSerialCode, true);
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("シリアルコードの暗号化ファイル名 [{0}] ", fileName), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                // IsExist returns false when the request fails, which is reported as a connection
                // error with the client's last message logged. Only a successful request leaves
                // IsExist meaningful, and that value then separates registered from not
                // registered.
                if (!ClsQueueClient.IsExist("/" + fileName, out IsExist))
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Dav.CHECK_ERR_CONNECT);
                    if (ClsLogFile != null)
                        ClsLogFile.ReportOut(LogTaskName, "0", string.Format("ファイルチェックエラー [{0}]", ClsQueueClient.GetLastErrorMessage()), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    return false;
                }
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("シリアルコード存在確認 [{0}] ", IsExist), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                // The request worked but the encrypted serial has no resource on the server, so
                // the serial is treated as not registered.
                if (!IsExist)
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Authentication.CHECK_ERR_NON_REGIST);
                    return false;
                }
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", "プロパティ取得", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                // Reads the properties named in fcInfoNames from the serial's resource. Values
                // come back in the same order as the names and are still encrypted.
                if (!ClsQueueClient.GetProperties("/" + fileName,
                    ClsPropInfo.fcInfoNames, out FCInfoValues))
                {
                    if (ClsLogFile != null)
                        ClsLogFile.ReportOut(LogTaskName, "0", string.Format("コレクションへの接続情報チェックエラー [{0}]", ClsQueueClient.GetLastErrorMessage()), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Authentication.CHECK_ERR_EXIST_PROPERTIES);
                    return false;
                }
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", "プロパティ完了", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                // Each value is decrypted in place. If decrypting any entry yields null, the pass
                // stops with CHECK_ERR_DECODE and the entries before it stay decrypted.
                for (int i = 0; i < FCInfoValues.Length; i++)
                {
                    if (ClsEncrypt.DecodeEncryptString(FCInfoValues[i]) == null)
                    {
                        ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Authentication.CHECK_ERR_DECODE);
                        return false;
                    }
                    FCInfoValues[i] = ClsEncrypt.DecodeEncryptString(FCInfoValues[i]);
                }
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", "プロパティ完了(2)", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                // Positions in the decrypted array are fixed: 0 serial, 1 DAV URL, 2 versioning
                // URL, 3 CGI URL, 4 collection, 5 user ID, 6 password. When Param.bySSL is 1 the
                // three URLs are switched to https in place, and SetParameter later copies these
                // rewritten strings into Param.
                SetSecureSocketLayer(Param, ref FCInfoValues[1], ref FCInfoValues[2], ref FCInfoValues[3]);
                // Re-points the queue client at the account's own collection (DAV URL plus
                // collection) using the credentials read from the server. From here on "/CCInfo"
                // is requested through this environment.
                SetEnvironmentEx2(Param, FCInfoValues[1], FCInfoValues[2], FCInfoValues[3], FCInfoValues[4], FCInfoValues[5], FCInfoValues[6]);

                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", "CCInfoの存在確認", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                // A failed request counts as a connection error; a successful request that finds
                // no CCInfo is reported as CHECK_ERR_REGIST_USER.
                if (!ClsQueueClient.IsExist("/" + "CCInfo", out IsExist))
                {
                    if (ClsLogFile != null)
                        ClsLogFile.ReportOut(LogTaskName, "0", string.Format("コレクション側のプロパティ設定ファイルチェックエラー [{0}]", ClsQueueClient.GetLastErrorMessage()), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.CHECK_ERR_CONNECT);
                    return false;
                }
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("CCInfoの存在確認 [{0}]", IsExist), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                if (!IsExist)
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Authentication.CHECK_ERR_REGIST_USER);
                    return false;
                }
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", "CCInfoのプロパティ確認", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                // Values come back in ccInfoNames order. SetParameter and CheckRegistCode index
                // this array by position (10 registration code, 12 last backup, up to 34), so the
                // name list and those indices must stay aligned.
                if (!ClsQueueClient.GetProperties("/" + "CCInfo", ClsPropInfo.ccInfoNames, out CCInfoValues))
                {
                    if (ClsLogFile != null)
                        ClsLogFile.ReportOut(LogTaskName, "0", string.Format("ユーザーの詳細情報チェックエラー [{0}]", ClsQueueClient.GetLastErrorMessage()), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Authentication.CHECK_ERR_EXIST_PROPERTIES);
                    return false;
                }
                // Every CCInfo name and its value are written to the log when logging is
                // available.
                if (ClsLogFile != null)
                {
                    for (int i = 0; i < ClsPropInfo.ccInfoNames.Length; i++)
                    {
                        ClsLogFile.ReportOut(LogTaskName, "0", string.Format("ccInfoValues [{0}] [{1}]", ClsPropInfo.ccInfoNames[i], CCInfoValues[i]), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    }
                    ClsLogFile.ReportOut(LogTaskName, "0", "登録コードの確認", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                }
                // Entry 10 holds the registration code stored on the server. CheckRegistCode
                // either stores the local code there when it is blank or compares the two codes.
                // It may overwrite CCInfoValues[10] in this shared array, and SetParameter then
                // copies that entry into Param.szRegistCode.
                if (!CheckRegistCode(CCInfoValues[10], CCInfoValues))
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Authentication.CHECK_ERR_REGIST_MISMATCH);
                    return false;
                }
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", "登録コードのチェック完了", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                // Copies server values into Param. SetParameter catches its own exceptions, so a
                // bad value leaves Param partly updated without stopping this method.
                SetParameter(Param, FCInfoValues, CCInfoValues);
                // The uploader is built from Param only after SetParameter has filled it.
                if (ClsLogUpload == null)
                {
                    ClsLogUpload = new MLWLogUploadClass(Param);
                }
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("ログアップロードレベル [{0}]", ClsLogUpload.LogUploadLevel), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                // Level 1 uploads once and then writes 0 back to the kept uploader; level 2
                // uploads on every pass; any other level does nothing.
                switch (ClsLogUpload.LogUploadLevel)
                {
                    case 1:
                        // The level is reset only on the uploader object kept in ClsLogUpload;
                        // Param.iLogUploadLevel is not changed here.
                        ClsLogUpload.UploadLog();
                        ClsLogUpload.LogUploadLevel = 0;
                        break;
                    case 2:
                        ClsLogUpload.UploadLog();
                        break;
                }

                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", "データベースに書き込む", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                // Copies the account values into the environment row first; UpdateEnvSetting then
                // saves that row, so the two calls must stay in this order.
                UpdateAccountInfoCache(Param);
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", "環境設定の書き込み", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                UpdateEnvSetting();
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", "認証チェック完了", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
            }
            catch (Exception ex)
            {
                // Any exception thrown in the steps above lands here; helper methods that catch
                // their own exceptions never reach it.
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("CheckAuthentication 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.ERROR);
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                return false;
            }
            finally
            {
                // Runs on every exit from the try, including the early false returns, and drops
                // the queue client.
                DestructQueueClient();
            }
            return true;
        }

        /// <summary>
        /// Same check with IsGUI set to false.
        /// </summary>
        public bool CheckAuthentication(ref MLWBackupInfoParamClass Param)
        {
            return CheckAuthentication(ref Param, false);
        }

        /// <summary>
        /// Writes seven status values to CCInfo under the names in accountStatusNames. The value
        /// array below is positional, so it must match that list in count and order.
        /// </summary>
        public bool SendAccountStatus(MLWBackupInfoParamClass Param)
        {
            ConstructQueueClient();
            string[] FCInfoValues = new string[ClsPropInfo.fcInfoNames.Length];

            // Dates and numbers become text through Convert.ToString, so the date follows the
            // current culture's format. EMailSendFlags is written in binary, so 19 becomes
            // "10011".
            string[] CCInfoValues = {
                Param.szRegistCode,
                Param.szVersionCA,
                Convert.ToString(Param.dtLastBackupDateTime),
                Convert.ToString(Param.iExecResultCA),
                Convert.ToString(Param.lUsedSizeCA),
                Convert.ToString(Param.lBackupStatus),
                Convert.ToString(Param.EMailSendFlags, 2)};
            try
            {
                // Unlike CheckAuthentication, this uses the URLs and credentials already held in
                // Param, such as the values SetParameter stored during an earlier authentication.
                ClsQueueClient.SetEnvironmentEx(Param.szInstallPath, Param.szWorkFolder, Param.iSplitSize, Param.szConnectUrl, Param.szConnectVersioningUrl, Param.szConnectCgiUrl, Param.szUserID, Param.szPassword, Param.iTimeOut, Param.szProxyAddress, Param.iProxyPort, Param.szProxyUserName, Param.szProxyPassword, Param.iRetry, Param.iInterval, Param.bGlobalProxyUse, MSSSWebDavClass.WebDAVType.DAV);
                // A failed request is reported as CHECK_ERR_CONNECT and a missing CCInfo as
                // COMPLTED_ERROR.
                if (!ClsQueueClient.IsExist("/" + "CCInfo", out IsExist))
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.CHECK_ERR_CONNECT);
                    return false;
                }
                if (!IsExist)
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                    if (ClsLogFile != null)
                        ClsLogFile.ReportOut(LogTaskName, "0", "SendAccountStatus CCInfoチェックエラー", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    return false;
                }
                // The property write runs between starting and stopping the queue's background
                // thread, with BackGroundError and BackGroundProgress as its callbacks.
                StartBackGroundThread();
                // accountStatusNames must hold seven entries in the same order as the values
                // array, since SetProperty pairs names and values by position.
                if (!ClsQueueClient.SetProperty("/" + "CCInfo", ClsPropInfo.accountStatusNames, CCInfoValues))
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Authentication.CHECK_ERR_EXIST_PROPERTIES);
                    return false;
                }
                StopBackGroundThread();
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("SendAccountStatus 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                return false;
            }
            finally
            {
                // Clears the local array and drops the queue client whether or not the write
                // succeeded.
                CCInfoValues = null;
                DestructQueueClient();
            }
            return true;
        }

        /// <summary>
        /// Writes a chosen subset of CCInfo properties. FullStatus selects the full status set, and
        /// DoSendCalcResult adds the three size values to it. Without FullStatus, only the
        /// registration code, version and backup status are sent.
        /// </summary>
        public bool SendAccountStatus(MLWBackupInfoParamClass Param, bool FullStatus, bool DoSendCalcResult = false)
        {
            ConstructQueueClient();
            string[] FCInfoValues = new string[ClsPropInfo.fcInfoNames.Length];

            string[] CCInfoValues = null;
            string[] Items = null;
            if (FullStatus)
            {
                // Name indices pair by position with the values below: 10 registration code, 11
                // version, 12 last backup time, 13 exec result, 14 used size, 15 backup status, 25
                // mail send flags, 32 to 34 the size strings. That makes ten names with
                // DoSendCalcResult and seven without.
                Items = DoSendCalcResult ? new string[] {
                    ClsPropInfo.ccInfoNames[10],
                    ClsPropInfo.ccInfoNames[11],
                    ClsPropInfo.ccInfoNames[12],
                    ClsPropInfo.ccInfoNames[13],
                    ClsPropInfo.ccInfoNames[14],
                    ClsPropInfo.ccInfoNames[15],
                    ClsPropInfo.ccInfoNames[25],
                    ClsPropInfo.ccInfoNames[32],
                    ClsPropInfo.ccInfoNames[33],
                    ClsPropInfo.ccInfoNames[34]
                } : new string[]{
                    ClsPropInfo.ccInfoNames[10],
                    ClsPropInfo.ccInfoNames[11],
                    ClsPropInfo.ccInfoNames[12],
                    ClsPropInfo.ccInfoNames[13],
                    ClsPropInfo.ccInfoNames[14],
                    ClsPropInfo.ccInfoNames[15],
                    ClsPropInfo.ccInfoNames[25]};
                // Each value pairs by position with the name list above. DoSendCalcResult drives
                // both conditional choices, so the two arrays always take the same branch and have
                // equal length.
                CCInfoValues = DoSendCalcResult ? new string[] {
                    Param.szRegistCode,
                    Param.szVersionCA,
                    Convert.ToString(Param.dtLastBackupDateTime),
                    Convert.ToString(Param.iExecResultCA),
                    Convert.ToString(Param.lUsedSizeCA),
                    Convert.ToString(Param.lBackupStatus),
                    Convert.ToString(Param.EMailSendFlags, 2),
                    Param.sDCUsedSize,
                    Param.sBackupSize,
                    Param.sCanOptimizeSize
                    } : new string[] {
                    Param.szRegistCode,
                    Param.szVersionCA,
                    Convert.ToString(Param.dtLastBackupDateTime),
                    Convert.ToString(Param.iExecResultCA),
                    Convert.ToString(Param.lUsedSizeCA),
                    Convert.ToString(Param.lBackupStatus),
                    Convert.ToString(Param.EMailSendFlags, 2) };
            }
            else
            {
                // Short update: names 10, 11 and 15, paired with the registration code, the
                // version and the backup status.
                Items = new string[]{
                    ClsPropInfo.ccInfoNames[10],
                    ClsPropInfo.ccInfoNames[11],
                    ClsPropInfo.ccInfoNames[15] };
                CCInfoValues = new string[] {
                    Param.szRegistCode,
                    Param.szVersionCA,
                    Convert.ToString(Param.lBackupStatus) };
            }
            try
            {
                // Configured from Param, as in the other overload.
                ClsQueueClient.SetEnvironmentEx(Param.szInstallPath, Param.szWorkFolder, Param.iSplitSize, Param.szConnectUrl, Param.szConnectVersioningUrl, Param.szConnectCgiUrl, Param.szUserID, Param.szPassword, Param.iTimeOut, Param.szProxyAddress, Param.iProxyPort, Param.szProxyUserName, Param.szProxyPassword, Param.iRetry, Param.iInterval, Param.bGlobalProxyUse, MSSSWebDavClass.WebDAVType.DAV);
                if (!ClsQueueClient.IsExist("/" + "CCInfo", out IsExist))
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.CHECK_ERR_CONNECT);
                    return false;
                }
                if (!IsExist)
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                    if (ClsLogFile != null)
                        ClsLogFile.ReportOut(LogTaskName, "0", "SendAccountStatus (2) CCInfoチェックエラー", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    return false;
                }
                StartBackGroundThread();
                // Items and CCInfoValues were built by the same branch above, so they line up by
                // position.
                if (!ClsQueueClient.SetProperty("/" + "CCInfo", Items, CCInfoValues))
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Authentication.CHECK_ERR_EXIST_PROPERTIES);
                    return false;
                }
                StopBackGroundThread();
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("SendAccountStatus (2) 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                return false;
            }
            finally
            {
                CCInfoValues = null;
                DestructQueueClient();
            }
            return true;
        }

        /// <summary>
        /// Reads the account status properties back from CCInfo into typed out values. Every output
        /// gets a default first (empty strings, DateTime.MinValue, -1 for the exec result, 0 for
        /// the numbers), so every exit, failures included, leaves them assigned.
        /// </summary>
        private bool GetAccountStatus(MLWBackupInfoParamClass Param, out string RegistCode
            , out string VersionCA, out DateTime LastBackupDateTimeCA
            , out int ExecResultCA, out long UsedSizeCA
            , out long BackupStatus, out int EMailSendFlags
            , out string DCUsedSize, out string BackupSize, out string OptimizeSize)
        {
            RegistCode = string.Empty;
            VersionCA = string.Empty;
            LastBackupDateTimeCA = DateTime.MinValue;
            ExecResultCA = -1;
            UsedSizeCA = 0;
            BackupStatus = 0;
            EMailSendFlags = 0;
            DCUsedSize = "";
            BackupSize = "";
            OptimizeSize = "";
            ConstructQueueClient();
            string[] FCInfoValues = new string[ClsPropInfo.fcInfoNames.Length];
            // Sized from accountStatusNames, though GetProperties supplies the array through its
            // out parameter.
            string[] CCInfoValues = new string[ClsPropInfo.accountStatusNames.Length];
            try
            {
                ClsQueueClient.SetEnvironmentEx(Param.szInstallPath, Param.szWorkFolder, Param.iSplitSize, Param.szConnectUrl, Param.szConnectVersioningUrl, Param.szConnectCgiUrl, Param.szUserID, Param.szPassword, Param.iTimeOut, Param.szProxyAddress, Param.iProxyPort, Param.szProxyUserName, Param.szProxyPassword, Param.iRetry, Param.iInterval, Param.bGlobalProxyUse, MSSSWebDavClass.WebDAVType.DAV);
                // Here a failed request and a missing CCInfo both report COMPLTED_ERROR.
                if (!ClsQueueClient.IsExist("/" + "CCInfo", out IsExist))
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                    if (ClsLogFile != null)
                        ClsLogFile.ReportOut(LogTaskName, "0", string.Format("GetAccountStatus CCInfoチェックエラー [{0}]", ClsQueueClient.GetLastErrorMessage()), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    return false;
                }
                if (!IsExist)
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                    if (ClsLogFile != null)
                        ClsLogFile.ReportOut(LogTaskName, "0", "GetAccountStatus CCInfoチェックエラー", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    
                    return false;
                }
                // Values return in accountStatusNames order, and the position reads below depend
                // on it: 0 registration code, 1 version, 2 last backup, 3 exec result, 4 used
                // size, 5 backup status, 6 mail send flags.
                if (!ClsQueueClient.GetProperties("/" + "CCInfo", ClsPropInfo.accountStatusNames, out CCInfoValues))
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Authentication.CHECK_ERR_EXIST_PROPERTIES);
                    return false;
                }
                RegistCode = CCInfoValues[0];
                VersionCA = CCInfoValues[1];
                // The argument is already a string, so the format pattern has no effect and
                // Convert.ToDateTime parses the raw text with the current culture. Text that does
                // not parse throws and ends in the catch block.
                LastBackupDateTimeCA = Convert.ToDateTime(string.Format("{0:yyyy/MM/dd HH:mm:ss}", CCInfoValues[2]));
                ExecResultCA = Convert.ToInt32(CCInfoValues[3]);
                UsedSizeCA = Convert.ToInt64(CCInfoValues[4]);
                BackupStatus = Convert.ToInt64(CCInfoValues[5]);
                // Mail send flags are stored as binary text, so "10011" parses to 19.
                EMailSendFlags = Convert.ToInt32(CCInfoValues[6], 2);
                // When the array has fewer than eight entries, the three size outputs stay blank;
                // otherwise entries 7, 8 and 9 are read.
                DCUsedSize = CCInfoValues.Length < 8 ? "" : CCInfoValues[7];
                BackupSize = CCInfoValues.Length < 8 ? "" : CCInfoValues[8];
                OptimizeSize = CCInfoValues.Length < 8 ? "" : CCInfoValues[9];
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("GetAccountStatus 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                return false;
            }
            finally
            {
                CCInfoValues = null;
                DestructQueueClient();
            }
            return true;
        }

        /// <summary>
        /// 接続テスト
        /// </summary>
        /// <returns></returns>
        public bool ConnectionTest()
        {
            // Tests the connection with values from the local settings objects rather than a
            // parameter object. The DAV URL is the domain followed by the collection, switched to
            // https when SSL is 1, and the test passes when the root "/" of that URL exists.
            string szConnectUrl = "";
            try
            {
                ConstructQueueClient();
                // Replaces the three settings objects with new ones before reading them, so the
                // test uses what those constructors load now rather than the objects built with
                // this instance.
                CosntructDataBaseObject();
                szConnectUrl = ClsFcSetting.Row.DomainFC + ClsFcSetting.Row.CollectionFC;
                SetSecureSocketLayer(ClsNetworkSetting.Row.SSL, ref szConnectUrl);
                // The work folder is the environment's temp directory plus \MSSSWebDAV, and the
                // retry count is GUIRetry. The proxy is used only when the Proxy setting equals 1.
                // No versioning or CGI URL is set, because only an existence check follows.
                ClsQueueClient.SetEnvironmentEx(ClsBaseInfo.InstallPath, ClsEnvSetting.Row.TempDir + @"\MSSSWebDAV", Convert.ToInt32(ClsNetworkSetting.Row.Split), szConnectUrl, "", "", ClsFcSetting.Row.DavIdFC, ClsFcSetting.Row.DavPwdFC, Convert.ToInt32(ClsNetworkSetting.Row.TimeOut), ClsNetworkSetting.Row.Host, Convert.ToInt32(ClsNetworkSetting.Row.Port), ClsNetworkSetting.Row.ProxyUserName, ClsNetworkSetting.Row.ProxyPassword, ClsNetworkSetting.Row.GUIRetry, Convert.ToInt32(ClsNetworkSetting.Row.Interval), ClsNetworkSetting.Row.Proxy == 1 ? true : false, MSSSWebDavClass.WebDAVType.DAV);
                // A failed request gives the DAV connection error; a root that does not exist
                // gives COMPLTED_ERROR.
                if (!ClsQueueClient.IsExist("/", out IsExist))
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Dav.CHECK_ERR_CONNECT);
                    return false;
                }
                if (!IsExist)
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                    if (ClsLogFile != null)
                        ClsLogFile.ReportOut(LogTaskName, "0", "ConnectionTest LOBBYチェックエラー", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("ConnectionTest 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                return false;
            }
            finally
            {
                DestructQueueClient();
            }
            return true;
        }

        /// <summary>
        /// 予備情報を登録する
        /// </summary>
        /// <param name="Param">バックアップ情報</param>
        /// <param name="SetRsv01">予約01を登録する</param>
        /// <param name="SetRsv02">予約02を登録する</param>
        /// <param name="SetRsv03">予約03を登録する</param>
        /// <returns></returns>
        public bool SetReservation(MLWBackupInfoParamClass Param,
                                                 bool SetRsv01, bool SetRsv02, bool SetRsv03)
        {
            // Both arrays are built from the three flags below and must match in length and order,
            // since SetProperty pairs them by position.
            string[] CCInfoItems = null;
            string[] CCInfoValues = null;
            try
            {
                ConstructQueueClient();
                // Configured from Param. Here a failed request gives COMPLTED_ERROR and a missing
                // CCInfo gives CHECK_ERR_CONNECT, the opposite pairing from SendAccountStatus.
                ClsQueueClient.SetEnvironmentEx(Param.szInstallPath, Param.szWorkFolder, Param.iSplitSize, Param.szConnectUrl, Param.szConnectVersioningUrl, Param.szConnectCgiUrl, Param.szUserID, Param.szPassword, Param.iTimeOut, Param.szProxyAddress, Param.iProxyPort, Param.szProxyUserName, Param.szProxyPassword, Param.iRetry, Param.iInterval, Param.bGlobalProxyUse, MSSSWebDavClass.WebDAVType.DAV);
                if (!ClsQueueClient.IsExist("/" + "CCInfo", out IsExist))
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                    if (ClsLogFile != null)
                        ClsLogFile.ReportOut(LogTaskName, "0", string.Format("SetReservation CCInfoチェックエラー [{0}]", ClsQueueClient.GetLastErrorMessage()), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    return false;
                }
                if (!IsExist)
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.CHECK_ERR_CONNECT);
                    return false;
                }
                // Each of the seven flag combinations writes only the chosen properties; for
                // example, SetRsv01 and SetRsv03 without SetRsv02 write Reservation01 and
                // Reservation03. These names are literal strings, not entries of ccInfoNames.
                if (SetRsv01)
                {
                    if (SetRsv02)
                    {
                        if (SetRsv03)
                        {
                            CCInfoItems = new string[]{
                                "Reservation01",
                                "Reservation02",
                                "Reservation03"};
                            CCInfoValues = new string[]{
                                Param.szReservation01,
                                Param.szReservation02,
                                Param.szReservation03};
                        }
                        else
                        {
                            CCInfoItems = new string[]{
                                "Reservation01",
                                "Reservation02"};
                            CCInfoValues = new string[]{
                                Param.szReservation01,
                                Param.szReservation02};
                        }
                    }
                    else if (SetRsv03)
                    {
                        CCInfoItems = new string[]{
                            "Reservation01",
                            "Reservation03"};
                        CCInfoValues = new string[]{
                            Param.szReservation01,
                            Param.szReservation03};
                    }
                    else
                    {
                        CCInfoItems = new string[]{
                            "Reservation01"};
                        CCInfoValues = new string[]{
                            Param.szReservation01};
                    }
                }
                else if (SetRsv02)
                {
                    if (SetRsv03)
                    {
                        CCInfoItems = new string[]{
                            "Reservation02",
                            "Reservation03"};
                        CCInfoValues = new string[]{
                            Param.szReservation02,
                            Param.szReservation03};
                    }
                    else
                    {
                        CCInfoItems = new string[]{
                            "Reservation02"};
                        CCInfoValues = new string[]{
                            Param.szReservation02};
                    }
                }
                else if (SetRsv03)
                {
                    CCInfoItems = new string[]{
                            "Reservation03"};
                    CCInfoValues = new string[]{
                            Param.szReservation03};
                }
                else
                    return true;
                // Reached only when at least one flag is set. With no flag set the method has
                // already returned true without writing, though the finally block still drops the
                // client.
                StartBackGroundThread();
                if (!ClsQueueClient.SetProperty("/" + "CCInfo", CCInfoItems, CCInfoValues))
                {
                    // A refused write is reported as CHECK_ERR_UPDATE_PROPERTIES.
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Authentication.CHECK_ERR_UPDATE_PROPERTIES);
                    return false;
                }
                StopBackGroundThread();
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("SetReservation 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                return false;
            }
            finally
            {
                DestructQueueClient();
                if (CCInfoItems != null)
                    CCInfoItems = null;
                if (CCInfoValues != null)
                    CCInfoValues = null;
            }
            return true;
        }

        /// <summary>
        /// Writes the mail address, the mail flags and the warning term to CCInfo. While
        /// Param.dtSettingUpdateDate is still DateTime.MinValue, it also writes the settings update
        /// date.
        /// </summary>
        public bool SetMailInfo(MLWBackupInfoParamClass Param, string EMailAddress, int EMailFlags)
        {
            string[] CCInfoItems = null;
            string[] CCInfoValues = null;
            try
            {
                ConstructQueueClient();
                ClsQueueClient.SetEnvironmentEx(Param.szInstallPath, Param.szWorkFolder, Param.iSplitSize, Param.szConnectUrl, Param.szConnectVersioningUrl, Param.szConnectCgiUrl, Param.szUserID, Param.szPassword, Param.iTimeOut, Param.szProxyAddress, Param.iProxyPort, Param.szProxyUserName, Param.szProxyPassword, Param.iRetry, Param.iInterval, Param.bGlobalProxyUse, MSSSWebDavClass.WebDAVType.DAV);
                if (!ClsQueueClient.IsExist("/" + "CCInfo", out IsExist))
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                    if (ClsLogFile != null)
                        ClsLogFile.ReportOut(LogTaskName, "0", string.Format("SetMailInfo CCInfoチェックエラー [{0}]", ClsQueueClient.GetLastErrorMessage()), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    return false;
                }
                if (!IsExist)
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.CHECK_ERR_CONNECT);
                    return false;
                }
                // Names 21, 22 and 30 are always written. Name 31 is added only when no update
                // date is set yet, giving four values instead of three.
                if (Param.dtSettingUpdateDate == DateTime.MinValue)
                {
                    CCInfoItems = new string[]{
                            ClsPropInfo.ccInfoNames[21],
                            ClsPropInfo.ccInfoNames[22],
                            ClsPropInfo.ccInfoNames[30],
                            ClsPropInfo.ccInfoNames[31]
                        };
                }
                else
                {
                    CCInfoItems = new string[]{
                        ClsPropInfo.ccInfoNames[21],
                        ClsPropInfo.ccInfoNames[22],
                        ClsPropInfo.ccInfoNames[30]
                    };
                }
                // Values are sized to the chosen names, so index 3 exists only in the four-name
                // case handled below.
                CCInfoValues = new string[CCInfoItems.Length];
                // Flags go out as binary text, so 19 becomes "10011"; the warning term is written
                // in base 10.
                CCInfoValues[0] = EMailAddress;
                CCInfoValues[1] = Convert.ToString(EMailFlags, 2);

                CCInfoValues[2] = Convert.ToString(Param.EMailUnExecWarnTerm, 10);
                // The date is set on Param as well, so the caller's object keeps it and a later
                // call sends only the other three values.
                if (Param.dtSettingUpdateDate == DateTime.MinValue)
                {
                    Param.dtSettingUpdateDate = System.DateTime.Now;
                    CCInfoValues[3] = Convert.ToString(Param.dtSettingUpdateDate);
                }


                StartBackGroundThread();
                if (!ClsQueueClient.SetProperty("/" + "CCInfo", CCInfoItems, CCInfoValues))
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Authentication.CHECK_ERR_UPDATE_PROPERTIES);
                    return false;
                }
                StopBackGroundThread();
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("SetMailInfo 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                return false;
            }
            finally
            {
                DestructQueueClient();
                if (CCInfoItems != null)
                    CCInfoItems = null;
                if (CCInfoValues != null)
                    CCInfoValues = null;
            }
            return true;
        }

        /// <summary>
        /// エラーコードを返す
        /// </summary>
        /// <returns>エラーコード</returns>
        public int GetErrorCode()
        {
            return ErrorCode;
        }

        /// <summary>
        /// ネットワーク接続用クラスの生成
        /// </summary>
        /// <returns></returns>
        private void ConstructQueueClient()
        {
            // Creates the client only when none exists. An exception is logged and recorded in
            // ErrorCode and ErrorMessage, and the field stays null.
            try
            {
                if (ClsQueueClient == null)
                {
                    ClsQueueClient = new MSSSWebDavQueueClientClass();
                }
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("ConstructQueueClient 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// ネットワーク接続用クラスの破棄
        /// </summary>
        /// <returns></returns>
        private void DestructQueueClient()
        {
            // Only clears the field; nothing on the client is closed or stopped here.
            try
            {
                if (ClsQueueClient != null)
                {
                    ClsQueueClient = null;
                }
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                ErrorMessage = ex.Message;
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("DestructQueueClient 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
            }
        }

        /// <summary>
        /// 環境設定
        /// Webdav接続に必要な情報をクラスに設定する
        /// </summary>
        /// <returns></returns>
        private void SetEnvironmentEx(MLWBackupInfoParamClass Param, bool IsGUI)
        {
            // With IsGUI true the GUI retry count is used, otherwise the normal retry count.
            // Exceptions are logged and kept in ErrorCode and ErrorMessage, and the caller carries
            // on.
            try
            {
                ClsQueueClient.SetEnvironmentEx(Param.szInstallPath,
                                                Param.szWorkFolder,
                                                Param.iSplitSize,
                                                Param.szConnectUrl,
                                                Param.szConnectVersioningUrl,
                                                Param.szConnectCgiUrl,
                                                Param.szUserID,
                                                Param.szPassword,
                                                Param.iTimeOut,
                                                Param.szProxyAddress,
                                                Param.iProxyPort,
                                                Param.szProxyUserName,
                                                Param.szProxyPassword,
                                                IsGUI ? Param.iGUIRetry : Param.iRetry,
                                                Param.iInterval,
                                                Param.bGlobalProxyUse,
                                              MSSSWebDavClass.WebDAVType.DAV);
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                ErrorMessage = ex.Message;
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("SetEnvironmentEx 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
            }
        }

        /// <summary>
        /// Non-GUI form.
        /// </summary>
        private void SetEnvironmentEx(MLWBackupInfoParamClass Param)
        {
            SetEnvironmentEx(Param, false);
        }

        /// <summary>
        /// 環境設定2
        /// 派遣先からの環境設定（認証情報をもとに）
        /// DavクラスにWebdav接続に必要な情報をクラスに設定する
        /// </summary>
        /// <returns></returns>
        private void SetEnvironmentEx2(MLWBackupInfoParamClass Param, string DavUrl, string SvnUrl, string CgiUrl, string Collection, string UserID, string Password, bool IsGUI)
        {
            // Builds the connection from server-supplied values. The DAV and versioning URLs each
            // get the collection appended, so URL "A/" with collection "B" gives "A/B". The CGI
            // URL is used as given, and the other settings still come from Param.
            try
            {
                ClsQueueClient.SetEnvironmentEx(Param.szInstallPath,
                                           Param.szWorkFolder,
                                           Param.iSplitSize,
                                           DavUrl + Collection,
                                           SvnUrl + Collection,
                                           CgiUrl,
                                           UserID,
                                           Password,
                                           Param.iTimeOut,
                                           Param.szProxyAddress,
                                           Param.iProxyPort,
                                           Param.szProxyUserName,
                                           Param.szProxyPassword,
                                           IsGUI ? Param.iGUIRetry : Param.iRetry,
                                           Param.iInterval,
                                           Param.bGlobalProxyUse,
                                          MSSSWebDavClass.WebDAVType.DAV);
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                ErrorMessage = ex.Message;
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("SetEnvironmentEx2 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
            }
        }

        /// <summary>
        /// Non-GUI form.
        /// </summary>
        private void SetEnvironmentEx2(MLWBackupInfoParamClass Param, string DavUrl, string SvnUrl, string CgiUrl, string Collection, string UserID, string Password)
        {
            SetEnvironmentEx2(Param, DavUrl, SvnUrl, CgiUrl, Collection, UserID, Password, false);
        }

        private void SetSecureSocketLayer(MLWBackupInfoParamClass Param, ref string DavUrl, ref string SvnUrl, ref string CgiUrl)
        {
            // Takes the SSL mode from Param, narrowed to sbyte.
            SetSecureSocketLayer((sbyte)Param.bySSL, ref DavUrl, ref SvnUrl, ref CgiUrl);
        }

        // SSL通信の設定を行う。
        public void SetSecureSocketLayer(sbyte SSLMode, ref string DavUrl)
        {
            // This caller only needs the DAV URL; the other two are blank strings that pass
            // through unchanged.
            string SvnUrl = "";
            string CgiUrl = "";
            SetSecureSocketLayer(SSLMode, ref DavUrl, ref SvnUrl, ref CgiUrl);
        }


        public void SetSecureSocketLayer(sbyte SSLMode, ref string DavUrl, ref string SvnUrl, ref string CgiUrl)
        {
            try
            {
                DavUrl = (SSLMode == 1) ? DavUrl.Replace("http:", "https:") : DavUrl;
                SvnUrl = (SSLMode == 1) ? SvnUrl.Replace("http:", "https:") : SvnUrl;
                CgiUrl = (SSLMode == 1) ? CgiUrl.Replace("http:", "https:") : CgiUrl;
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                ErrorMessage = ex.Message;
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("SetSecureSocketLayer 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
            }
        }

        private void StartBackGroundThread()
        {
            try
            {
                // Passes the two callbacks below; BackGroundError aborts the queue thread on any
                // reported error.
                ClsQueueClient.QueueThreadStart(BackGroundError, BackGroundProgress);
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                ErrorMessage = ex.Message;
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("StartBackGroundThread 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
            }
        }

        private void StopBackGroundThread()
        {
            try
            {
                // Ends the background queue thread started by StartBackGroundThread; exceptions
                // are only logged and recorded.
                ClsQueueClient.QueueThreadEnd();
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                ErrorMessage = ex.Message;
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("StopBackGroundThread 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
            }
        }

        /// <summary>
        /// Compares or stores the registration code kept on the server. A blank server code means
        /// first registration: the local code from GetRegistCode2 is written to the RegistCode2
        /// property and copied into CCInfoValues[10]. A non-blank server code must equal the local
        /// code; otherwise CHECK_ERR_REGIST_USER is set.
        /// </summary>
        private bool CheckRegistCode(string RegistCode, string[] CCInfoValues)
        {
            try
            {
                // Creates a log manager without report limits if CheckAuthentication has not
                // already made one.
                if (ClsLogFile == null)
                    ClsLogFile = new MLWLogManagerClass(Path.Combine(ClsBaseInfo.InstallPath, @"Log"));

                // 登録コード２をチェック
                if (RegistCode == null || RegistCode == string.Empty)
                {
                    // A null local code, which GetRegistCode2 returns on an exception, fails the
                    // check.
                    RegistCode = GetRegistCode2();
                    if (RegistCode == null)
                        return false;
                    if (ClsLogFile != null)
                        ClsLogFile.ReportOut(LogTaskName, "0", string.Format("CheckRegistCode 登録コード [{0}]", RegistCode), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    StartBackGroundThread();

                    string[] Items = { "RegistCode2" };
                    string[] Values = { RegistCode };

                    // The write uses the literal name RegistCode2 and runs between starting and
                    // stopping the background thread.
                    if (!ClsQueueClient.SetProperty("/" + "CCInfo", Items, Values))
                    {
                        ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                        if (ClsLogFile != null)
                            ClsLogFile.ReportOut(LogTaskName, "0", string.Format("CheckRegistCode CCInfoチェックエラー [{0}]", ClsQueueClient.GetLastErrorMessage()), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                        return false;
                    }
                    StopBackGroundThread();
                    // Updates the caller's array so that SetParameter stores the new code in
                    // Param.szRegistCode.
                    CCInfoValues[10] = RegistCode;
                }
                //既に登録されている場合
                else
                {
                    RegistCode = GetRegistCode2();
                    if (RegistCode == null)
                        return false;
                    if (ClsLogFile != null)
                    {
                        ClsLogFile.ReportOut(LogTaskName, "0", string.Format("CheckRegistCode 登録コード [{0}]", RegistCode), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                        ClsLogFile.ReportOut(LogTaskName, "0", string.Format("CheckRegistCode サーバーコード [{0}]", CCInfoValues[10]), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    }

                    // C# string inequality is an ordinal comparison, so any difference, including
                    // case or whitespace, counts as a mismatch.
                    if (RegistCode != CCInfoValues[10])
                    {
                        if (ClsLogFile != null)
                            ClsLogFile.ReportOut(LogTaskName, "0", "CheckRegistCode 登録コードの不一致", LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                        ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Authentication.CHECK_ERR_REGIST_USER);
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("CheckRegistCode 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                return false;
            }
            // Reached after a successful first-time registration.
            return true;
        }

        /// <summary>
        /// Matches the queue's error callback signature. The sender is cast to the queue client
        /// type and its thread is aborted, whatever the error type.
        /// </summary>
        private void BackGroundError(object sender, string error, MSSSBaseMessageQueueDataClass.MessageType eventType, string errorInfo)
        {
            ((MSSSWebDavQueueClientClass)sender).AbortQueueThread();
        }

        /// <summary>
        /// Progress callback required by QueueThreadStart; it ignores every event.
        /// </summary>
        private void BackGroundProgress(object sender,
                                            MSSSBaseMessageQueueDataClass.MessageType eventType,
                                            int nowCount, int maxNum, string eventInfo)
        {
        }

        /// <summary>
        /// Copies decrypted connection values and CCInfo values into Param by fixed position.
        /// Entries 0 to 16 are converted without blank checks; later entries are applied only when
        /// non-empty, otherwise Param keeps its existing value. Entries 11 and 30 are not read
        /// here. A conversion that throws stops the copy at that entry, and the catch keeps the
        /// failure from reaching the caller.
        /// </summary>
        private void SetParameter(MLWBackupInfoParamClass Param, string[] FCInfo, string[] CCInfo)
        {
            try
            {
                Param.szSerialCode = FCInfo[0];
                // The connect and versioning URLs get the collection appended, matching what
                // SetEnvironmentEx2 used; the CGI URL is taken as is.
                Param.szConnectUrl = FCInfo[1] + FCInfo[4];
                Param.szConnectVersioningUrl = FCInfo[2] + FCInfo[4];
                Param.szConnectCgiUrl = FCInfo[3];
                Param.szCollection = FCInfo[4];
                Param.szUserID = FCInfo[5];
                Param.szPassword = FCInfo[6];
                Param.lCapacityMax = Convert.ToInt64(CCInfo[0]);
                Param.szMasterName = CCInfo[1];
                Param.dUserNumber = Convert.ToDecimal(CCInfo[2]);
                Param.szComment = CCInfo[3];
                // Only the exact text "1" marks a trial; anything else gives false.
                Param.bTrial = CCInfo[4] == "1" ? true : false;
                // The format pattern has no effect on a string argument, so the raw text is parsed
                // with the current culture.
                Param.dtBeginningDateTime = Convert.ToDateTime(string.Format("{0:yyyy/MM/dd HH:mm:ss}", CCInfo[5]));
                Param.dtEndDateTime = Convert.ToDateTime(string.Format("{0:yyyy/MM/dd HH:mm:ss}", CCInfo[6]));
                Param.szReservation01 = CCInfo[7];
                Param.szReservation02 = CCInfo[8];
                Param.szReservation03 = CCInfo[9];
                Param.szRegistCode = CCInfo[10];
                Param.dtLastBackupDateTime = Convert.ToDateTime(string.Format("{0:yyyy/MM/dd HH:mm:ss}", CCInfo[12]));
                Param.iExecResultCA = Convert.ToInt32(CCInfo[13]);
                Param.lUsedSizeCA = Convert.ToInt64(CCInfo[14]);
                Param.lBackupStatus = Convert.ToInt64(CCInfo[15]);
                // Entry 16 sets Param.iLogUploadLevel. A blank value throws here and stops the
                // copy before entry 17.
                Param.iLogUploadLevel = Convert.ToInt32(CCInfo[16]);
                if (CCInfo[17].Length > 0)
                    Param.iRecreateRepositoryTime = Convert.ToInt32(CCInfo[17]);
                if (CCInfo[18].Length > 0)
                    Param.lUsedSizeExpCA = Convert.ToInt64(CCInfo[18]);
                if (CCInfo[19].Length > 0)
                {
                    // The text "UNCOMPRESS" selects size check mode 1 and any other non-empty text
                    // selects 0; a blank entry leaves the mode unchanged.
                    if (CCInfo[19].CompareTo("UNCOMPRESS") == 0)
                        Param.iSizeCheckMode = 1;
                    else
                        Param.iSizeCheckMode = 0;
                }
                // A blank border line defaults to 100.
                if (CCInfo[20].Length > 0)
                    Param.lSizeBorderLine = Convert.ToInt64(CCInfo[20]);
                else
                    Param.lSizeBorderLine = 100;
                if (CCInfo[21].Length > 0)
                    Param.szEMailAddress = CCInfo[21];
                // Mail flags are binary text, so "10011" is 19. When blank, "11111" gives 31, with
                // all five low bits set.
                if (CCInfo[22].Length > 0)
                    Param.EMailFlags = Convert.ToInt32(CCInfo[22], 2);
                else
                    Param.EMailFlags = Convert.ToInt32("11111", 2);
                if (CCInfo[23].Length > 0)
                    Param.szSupportMessage = CCInfo[23];
                // Convert.ToBoolean accepts "True" or "False" in any letter case; any other text
                // throws and ends the copy.
                if (CCInfo[24].Length > 0)
                    Param.bMessageAttach = Convert.ToBoolean(CCInfo[24]);
                if (CCInfo[25].Length > 0)
                {
                    Param.EMailSendFlags = Convert.ToInt32(CCInfo[25], 2);
                }
                if (CCInfo[26].Length > 0)
                    Param.bDCMaintenanceFlag = Convert.ToBoolean(CCInfo[26]);
                if (CCInfo[27].Length > 0)
                    Param.sDCMaintenanceMode = CCInfo[27];
                if (CCInfo[28].Length > 0)
                    Param.sDCMaintenanceMsg = CCInfo[28];
                if (CCInfo[29].Length > 0)
                    Param.sSpecialCommand = CCInfo[29];
                // Once this date parses, Param no longer holds DateTime.MinValue, so SetMailInfo
                // stops adding the date on its next write.
                if (CCInfo[31].Length > 0)
                    Param.dtSettingUpdateDate = Convert.ToDateTime(string.Format("{0:yyyy/MM/dd HH:mm:ss}", CCInfo[31]));
                if (CCInfo[32].Length > 0)
                    Param.sDCUsedSize = CCInfo[32];
                if (CCInfo[33].Length > 0)
                    Param.sBackupSize = CCInfo[33];
                if (CCInfo[34].Length > 0)
                    Param.sCanOptimizeSize = CCInfo[34];
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                ErrorMessage = ex.Message;
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("SetParameter 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
            }
        }

        /// <summary>
        /// Copies account details from Param into the in-memory environment row; nothing is saved
        /// until UpdateEnvSetting calls SetParam.
        /// </summary>
        private void UpdateAccountInfoCache(MLWBackupInfoParamClass Param)
        {
            try
            {
                ClsEnvSetting.Row.CapacityMaxCA = Param.lCapacityMax;
                ClsEnvSetting.Row.MasterNameCA = Param.szMasterName;
                ClsEnvSetting.Row.UserNumberCA = Param.dUserNumber;
                ClsEnvSetting.Row.CommentCA = Param.szComment;
                ClsEnvSetting.Row.TrialCA = Param.bTrial;
                ClsEnvSetting.Row.BeginningDateTimeCA = Param.dtBeginningDateTime;
                ClsEnvSetting.Row.EndDateTimeCA = Param.dtEndDateTime;
                ClsEnvSetting.Row.Reservation01CA = Param.szReservation01;
                ClsEnvSetting.Row.Reservation02CA = Param.szReservation02;
                ClsEnvSetting.Row.Reservation03CA = Param.szReservation03;
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                ErrorMessage = ex.Message;
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("UpdateAccountInfoCache 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
            }
        }

        /// <summary>
        /// Saves the environment settings through the base class SetParam. On failure, the base
        /// class error code is copied into ErrorCode.
        /// </summary>
        private bool UpdateEnvSetting()
        {
            try
            {
                if (!((MLWFundamentalBaseClass)ClsEnvSetting).SetParam())
                {
                    ErrorCode = ((MLWFundamentalBaseClass)ClsEnvSetting).ErrorCode;
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                ErrorMessage = ex.Message;
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("UpdateEnvSetting 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the drive ID from ClsEncrypt, or null when the ID is empty or the call throws.
        /// The ID is requested twice, once for the check and once for the return value.
        /// </summary>
        private string GetHardDriveID()
        {
            try
            {
                if (ClsEncrypt.GetHardDrvieID() == string.Empty)
                {
                    ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                    if (ClsLogFile != null)
                        ClsLogFile.ReportOut(LogTaskName, "0", string.Format("GetHardDriveIDチェックエラー [{0}]", ClsEncrypt.GetLastErrorMessage()), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                    return null;
                }
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("GetHardDriveID 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                return null;
            }
            return ClsEncrypt.GetHardDrvieID();
        }

        /// <summary>
        /// Returns the local registration code from ClsEncrypt and logs that class's last error
        /// message even on success. An exception returns null, which CheckRegistCode treats as a
        /// failed check.
        /// </summary>
        private string GetRegistCode2()
        {
            string RegistCode = "";
            try
            {
                RegistCode = ClsEncrypt.GetRegistCode2();
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("GetRegistCode2 エラーメッセージ[{0}]", ClsEncrypt.GetLastErrorMessage()), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("GetRegistCode2 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
                return null;
            }
            return RegistCode;
        }

        /// <summary>
        /// Replaces the three settings objects with new instances constructed with true. An
        /// exception is logged and recorded, and any objects assigned before it stay replaced.
        /// </summary>
        private void CosntructDataBaseObject()
        {
            // データベースオブジェクトの生成
            try
            {
                ClsFcSetting = new MLWFundamentalFCClass(true);
                ClsNetworkSetting = new MLWFundamentalNSClass(true);
                ClsEnvSetting = new MLWFundamentalESClass(true);
            }
            catch (Exception ex)
            {
                ErrorCode = Convert.ToInt32(MLWErrorDefineClass.Common.COMPLTED_ERROR);
                ErrorMessage = ex.Message;
                if (ClsLogFile != null)
                    ClsLogFile.ReportOut(LogTaskName, "0", string.Format("CosntructDataBaseObject 例外エラー [{0}][{1}][{2}]", ex.Message, ex.Source, ex.StackTrace), LogManagerLightLibrary.MLWLogManagerClass.LogType.INFO);
            }
        }
    }
}
