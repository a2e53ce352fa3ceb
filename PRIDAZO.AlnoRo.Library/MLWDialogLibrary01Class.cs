/*
 * Reads the login password from the base EnvSetting settings. The settings reader is built from
 * the install path when DataBase\EnvSetting.xml exists there, and through its boolean constructor
 * otherwise. GetLoginPassword reports success through its bool result; on failure it leaves a
 * message in m_sErrorMessage for the caller to read afterwards.
 */
using System;
using System.IO;

namespace PRIDAZO.AlnoRo.Library
{
    public class MLWDialogLibrary01Class
    {
        /// <summary>
        /// Holds the message from the most recent failed call, and a later successful call does not
        /// clear it, so read it only after a false result.
        /// </summary>
        private string _m_sErrorMessage;
        public string m_sErrorMessage { get { return (_m_sErrorMessage); } }

        public MLWDialogLibrary01Class()
        {
            _m_sErrorMessage = "";
        }
        ~MLWDialogLibrary01Class()
        {
        }

        /// <summary>
        /// [親管理画面]ログインパスワードの取得
        /// </summary>
        /// <param name="sLoginPassword">ログインパスワード</param>
        /// <returns>処理結果</returns>
        public bool GetLoginPassword(out string sLoginPassword)
        {
            bool bResult = false;
            MLWBaseInfoClass oBaseInfo = null;
            MLWErrorDefineClass oErrorDefine = null;
            MLWFundamentalESClass oParam = null;
            // The out value is set to empty first, so a caller never sees a value from an earlier
            // call when this call fails.
            sLoginPassword = "";

            try
            {
                //------------------------------
                // 初期設定
                //------------------------------
                oBaseInfo = new MLWBaseInfoClass();
                oErrorDefine = new MLWErrorDefineClass();
                //------------------------------
                // 基本EnvSetting情報の取得
                // ⇒DataBase\EnvSetting.xml
                //------------------------------
                if (File.Exists(Path.Combine(oBaseInfo.InstallPath, "DataBase\\EnvSetting.xml")))
                {
                    oParam = new MLWFundamentalESClass(oBaseInfo.InstallPath);
                }
                else
                {
                    // Falls back to the boolean overload when the settings file is absent at the
                    // install path.
                    oParam = new MLWFundamentalESClass(true);
                }
                //------------------------------
                // 基本EnvSetting情報取得
                //------------------------------
                if (oParam.GetParam() == false)
                {
                    //エラー：基本EnvSetting情報が取得できない場合
                    _m_sErrorMessage = oErrorDefine.GetErrorMessage(oParam.ErrorCode);
                }
                else
                {
                    // Row is read only after GetParam has reported success.
                    sLoginPassword = oParam.Row.LoginPassword;
                    //------------------------------
                    // 処理成功
                    //------------------------------
                    bResult = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the file check or a constructor, is kept as
                // its message and leaves the result false.
                _m_sErrorMessage = ex.Message;
            }
            finally
            {
                //インスタンス解放
                if (oBaseInfo != null)
                {
                    oBaseInfo = null;
                }
                //インスタンス解放
                if (oErrorDefine != null)
                {
                    oErrorDefine = null;
                }
                //インスタンス解放
                if (oParam != null)
                {
                    oParam = null;
                }
            }
            // True only when GetParam succeeded and nothing was thrown.
            return (bResult);
        }

    }
}
