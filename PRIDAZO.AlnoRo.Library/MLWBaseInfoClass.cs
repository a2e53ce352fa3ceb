/*
 * Reads and writes the program's settings as values under one fixed HKEY_LOCAL_MACHINE subkey, and
 * adds, checks and removes its entry under the machine-wide Windows Run key, which starts programs
 * at logon. Every public getter and property goes through GetKeyValue, and every setter goes
 * through SetKeyValue. Nothing is cached, so each read opens the registry again and sees the
 * latest stored value. Numeric settings are stored as strings and parsed on read, with -1 meaning
 * the value is missing. Only ExistRunNotify and GetAPServerDataFolderNX catch exceptions; the
 * other methods let registry errors, such as missing write access, reach the caller.
 */
using System;
using Microsoft.Win32;

namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// Base情報  定義クラス
    /// </summary>
    public class MLWBaseInfoClass
    {
        /// <summary>
        /// Used as the value name of the Run entry. It is the same string as the last segment of
        /// the settings subkey path used in GetKeyValue and SetKeyValue.
        /// </summary>
        private const string KEY_ALNORO = "MJSSSS3";
        /// <summary>
        /// Value names under the settings subkey. Each getter or setter passes exactly one of these
        /// to GetKeyValue or SetKeyValue.
        /// </summary>
        private const string INSTALLPATH = "InstallPath";
        private const string REPORTPATH = "ReportPath";
        private const string VERSION = "Version";
        private const string REPORTSIZEMAX = "ReportSizeMax";
        private const string CONVERTVERSION = "ConvertVersion";
        private const string EXAMODE = "ExaMode";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MLWBaseInfoClass()
        {
        }

        /// <summary>
        /// インストールパス
        /// </summary>
        public string InstallPath { get { return this.GetInstallPath(); } }

        /// <summary>
        /// 収集結果出力先
        /// </summary>
        public string ReportPath { get { return this.GetReportPath(); } }

        /// <summary>
        /// ベースバージョン
        /// </summary>
        public string Version { get { return this.GetVersion(); } }

        /// <summary>
        /// 収集結果ファイルの最大値
        /// </summary>
        public int ReportSizeMax { get { return this.GetReportSizeMax(); } }

        /// <summary>
        /// 動作モード
        /// </summary>
        public int ExaMode { get { return this.GetExaMode(); } }

        /// <summary>
        /// インストールパスの取得
        /// </summary>
        /// <returns></returns>
        public string GetInstallPath()
        {
            // Returns null when the subkey or the value is missing, as every string getter here
            // does, so callers must check for null before using the path.
            return GetKeyValue(INSTALLPATH);
        }

        /// <summary>
        /// 収集結果出力先情報取得
        /// </summary>
        /// <returns></returns>
        public string GetReportPath()
        {
            return GetKeyValue(REPORTPATH);
        }

        /// <summary>
        /// バージョン取得
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            return GetKeyValue(VERSION);
        }

        /// <summary>
        /// コンバートバージョン取得
        /// </summary>
        /// <returns></returns>
        public string GetConvertVersion()
        {
            // ConvertVersion has getter and setter methods but no property, unlike the other
            // settings.
            return GetKeyValue(CONVERTVERSION);
        }

        /// <summary>
        /// 収集結果ファイルサイズ最大値取得
        /// </summary>
        /// <returns></returns>
        public int GetReportSizeMax()
        {
            // A missing key or value gives -1 instead of an exception. Stored text that is not a
            // whole number, or is outside the Int32 range, makes Convert.ToInt32 throw. Example:
            // SetReportSizeMax(2048) stores "2048", which this reads back as 2048.
            string value = GetKeyValue(REPORTSIZEMAX);
            if (value == null)
            {
                return -1;
            }
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// 動作モード取得処理
        /// </summary>
        /// <returns>動作モード</returns>
        public int GetExaMode()
        {
            // Parsed the same way as GetReportSizeMax: -1 when ExaMode is absent, otherwise the
            // stored text converted to an int.
            string value = GetKeyValue(EXAMODE);
            if (value == null)
            {
                return -1;
            }
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// 収集結果出力先情報設定
        /// </summary>
        /// <param name="path"></param>
        public void SetReportPath(string path)
        {
            SetKeyValue(REPORTPATH, path);
        }

        /// <summary>
        /// コンバートバージョン設定
        /// </summary>
        /// <param name="version"></param>
        public void SetConvertVersion(string version)
        {
            SetKeyValue(CONVERTVERSION, version);
        }

        /// <summary>
        /// 収集結果ファイルサイズ最大値設定
        /// </summary>
        /// <param name="size"></param>
        public void SetReportSizeMax(int size)
        {
            // The int is written as its decimal string, so the value is stored as text and
            // GetReportSizeMax has to parse it back.
            SetKeyValue(REPORTSIZEMAX, size.ToString());
        }

        /// <summary>
        /// レジストリの起動時起動に登録する
        /// </summary>
        /// <param name="sPath"></param>
        public void SetRunNotify(string sPath)
        {
            RegistryKey regkeyLocalMachine;							// HKEY_LOCAL_MACHINE
            RegistryKey regkeyRun;									// ・・・\SOFTWARE\Microsoft\Windows\CurrentVersion\Run

            regkeyLocalMachine = Registry.LocalMachine;
            // CreateSubKey opens the Run key for writing and creates it if absent, so this call
            // needs write access to HKEY_LOCAL_MACHINE and throws without it.
            regkeyRun = regkeyLocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
            // The path is wrapped in double quotes so that a path containing spaces is read as one
            // program path when Windows starts the entry. Calling this again overwrites the
            // earlier value.
            regkeyRun.SetValue(KEY_ALNORO, string.Format(@"""{0}""", sPath));
            regkeyRun.Close();
        }

        /// <summary>
        /// レジストリの起動時起動に登録されている内容を確認する
        /// </summary>
        /// <param name="bExist"></param>
        public bool ExistRunNotify(out bool bExist)
        {
            RegistryKey regkeyLocalMachine;							// HKEY_LOCAL_MACHINE
            RegistryKey regkeyRun;									// ・・・\SOFTWARE\Microsoft\Windows\CurrentVersion\Run

            // The return value reports whether the lookup ran without an exception, while bExist
            // reports whether the entry was found. A missing Run key gives true with bExist false;
            // any exception gives false with bExist false.
            bool bRetVal = false;
            bExist = false;

            regkeyLocalMachine = Registry.LocalMachine;
            // The key is opened read-only, so this check needs no write access to
            // HKEY_LOCAL_MACHINE.
            regkeyRun = null;

            try
            {
                regkeyRun = regkeyLocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", false);
                if (null != regkeyRun && null != regkeyRun.GetValue(KEY_ALNORO))
                {
                    bExist = true;
                }
                bRetVal = true;
            }
            catch
            {
                bRetVal = false;
            }
            finally
            {
                // Reached on both the success path and the exception path, so the key is closed
                // either way.
                if (null != regkeyRun)
                {
                    regkeyRun.Close();
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// レジストリの起動時起動に登録されている内容を削除する
        /// </summary>
        public void DeleteRunNotify()
        {
            RegistryKey regkeyLocalMachine;							// HKEY_LOCAL_MACHINE
            RegistryKey regkeyRun;									// ・・・\SOFTWARE\Microsoft\Windows\CurrentVersion\Run

            regkeyLocalMachine = Registry.LocalMachine;
            // Opened writable because deleting a value needs write access. With the false
            // argument, DeleteValue does not throw when the entry is already absent.
            regkeyRun = regkeyLocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
            regkeyRun.DeleteValue(KEY_ALNORO, false);
            regkeyRun.Close();
        }

        /// <summary>
        /// APサーバーデータフォルダをレジストリから取得する
        /// </summary>
        /// <param name="sEnvKey"></param>
        public string GetAPServerDataFolderNX(string sEnvKey)
        {
            // Starts empty so that a missing subkey, a missing APServerDataFolder value or any
            // exception all produce the same empty result.
            string sVal = "";
            RegistryKey regkey = null;								// ・・・\SOFTWARE\PRIDAZO\MJSNX

            try
            {
                // sEnvKey is appended as one more path segment, so each environment key names its
                // own subkey under the fixed SOFTWARE path.
                string sSubKey = @"SOFTWARE\PRIDAZO\MJSNX\" + sEnvKey;
                // OpenSubKey with a single argument opens the key read-only, so this lookup needs
                // no write access.
                regkey = Registry.LocalMachine.OpenSubKey(sSubKey);
                if (null != regkey)
                {
                    object obj = regkey.GetValue("APServerDataFolder");
                    if (null != obj)
                    {
                        sVal = obj.ToString();
                    }
                }
            }
            catch
            {
                sVal = "";
            }
            finally
            {
                if (null != regkey)
                {
                    regkey.Close();
                }
            }

            return sVal;
        }

        /// <summary>
        /// レジストリキー情報の取得
        /// </summary>
        /// <param name="KeyName"></param>
        /// <returns></returns>
        private string GetKeyValue(string keyName)
        {
            string subKey = @"SOFTWARE\PRIDAZO\MJSSSS3";
            string keyString = keyName;

            // Opened read-only. OpenSubKey returns null when the subkey does not exist, and this
            // is turned into a null result, the same as a missing value.
            RegistryKey regkey = Registry.LocalMachine.OpenSubKey(subKey, false);

            if (null == regkey)
            {
                return null;
            }
            // GetValue returns null for an absent value name, which callers treat as unset. A
            // present value is read again below and converted to text with ToString.
            if (null == regkey.GetValue(keyString))
            {
                return null;
            }

            return regkey.GetValue(keyString).ToString();
        }

        /// <summary>
        /// レジストリキー情報の設定
        /// </summary>
        /// <param name="KeyName"></param>
        /// <returns></returns>
        private void SetKeyValue(string keyName, object keyValue)
        {
            string subKey = @"SOFTWARE\PRIDAZO\MJSSSS3";
            // CreateSubKey creates the settings subkey if it does not exist yet, so the first
            // write on a machine also creates the key.
            RegistryKey regkey = Registry.LocalMachine.CreateSubKey(subKey);

            // The registry value kind follows the object passed in. All callers here pass strings,
            // so each setting is written as a string value.
            regkey.SetValue(keyName, keyValue);
            regkey.Close();
        }
    }
}
