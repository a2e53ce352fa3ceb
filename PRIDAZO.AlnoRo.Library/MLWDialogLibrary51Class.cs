/*
 * Handles a serial code for a dialog. It filters key presses, checks that a code is 16 characters
 * long, writes a new code through GenericDS by loading, changing, saving and reloading ParamInfo,
 * and blanks the code held in EnvSettingInfo. The SerialCode property reads EnvSettingInfo, while
 * SetSerialCode writes through ParamInfo. Every method catches its exceptions and stores a message
 * in LastError instead of throwing, so callers test the Boolean result and then read
 * LastErrorMessage or GetLastErrorMessage.
 */
using System;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;

namespace PRIDAZO.AlnoRo.Library
{
    public class MLWDialogLibrary51Class
    {
        private MLWErrorDefineClass ErrorDefineInfo = new MLWErrorDefineClass();
        private MLWFundamentalESClass EnvSettingInfo;
        private MLWGenericDSClass GenericDS;
        private MLWBackupInfoParamClass ParamInfo;
        /// <summary>
        /// Holds the most recent failure message; no method clears it on success, so after a later
        /// success it still shows the earlier failure.
        /// </summary>
        private String LastError = String.Empty;

        public MLWDialogLibrary51Class()
        {
            // Creates each dependency that is still null; ErrorDefineInfo already has an instance
            // from its field initializer.
            if (ErrorDefineInfo == null) ErrorDefineInfo = new MLWErrorDefineClass();
            if (EnvSettingInfo == null) EnvSettingInfo = new MLWFundamentalESClass(true);
            if (GenericDS == null) GenericDS = new MLWGenericDSClass(true, true);
            if (ParamInfo == null) ParamInfo = new MLWBackupInfoParamClass();
        }

        ~MLWDialogLibrary51Class()
        {
            if(ErrorDefineInfo != null) ErrorDefineInfo = null;
            if (GenericDS != null) GenericDS = null;
            if (ParamInfo != null) ParamInfo = null;
        }

        public string SerialCode
        {
            get { return EnvSettingInfo.Row.SerialCode; }
        }

        public string LastErrorMessage
        {
            get { return LastError; }
        }

        public void KeyCharBlock(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // Lets through only ASCII digits 0x30–0x39, lowercase 0x61–0x7A, uppercase
                // 0x41–0x5A and backspace; for example '-' (0x2D) fails all four tests and is
                // suppressed.
                if ((e.KeyChar < 0x30 || e.KeyChar > 0x39) &&
                    (e.KeyChar < 0x61 || e.KeyChar > 0x7A) &&
                    (e.KeyChar < 0x41 || e.KeyChar > 0x5A) &&
                    (e.KeyChar != '\b'))
                {
                    e.Handled = true;
                }
            }
            catch (Exception OExec)
            {
                LastError = OExec.Message;
            }
        }

        public Boolean SetSerialCode(String SerialCode)
        {
            MSSSWebDavQueueClientClass WebDavManager = null;

            try
            {
                WebDavManager = new MSSSWebDavQueueClientClass();
                // Clears the request cache before the first load.
                WebDavManager.RequestCacheClear();
                #region 기존 정보 확보
                // Fills ParamInfo by reference so that the save below keeps its other values, and
                // only szSerialCode changes.
                if (!GenericDS.LoadData(ref ParamInfo, false)) // 서버에서 최신 정보를 로드해 옴
                {
                    LastError = ErrorDefineInfo.GetErrorMessage(GenericDS.ErrorCode);
                    return false;
                }
                #endregion

                #region 일련번호 갱신 및 적용
                ParamInfo.szSerialCode = SerialCode;

                if (!GenericDS.SaveData(ParamInfo))
                {
                    LastError = ErrorDefineInfo.GetErrorMessage(GenericDS.ErrorCode);
                    return false;
                }
                #endregion

                #region 일련번호 확인 및 적용
                // Reloads after the save so that ParamInfo holds the stored state; the save has
                // already happened even if this reload fails and false is returned.
                if (!GenericDS.LoadData(ref ParamInfo, true)) // 서버에서 최신 정보를 로드
                {
                    LastError = ErrorDefineInfo.GetErrorMessage(GenericDS.ErrorCode);
                    return false;
                }
                #endregion
            }
            catch (Exception OExec)
            {
                LastError = OExec.Message;
                return false;
            }
            finally
            {
                WebDavManager = null;
            }
            return true;
        }

        public Boolean CheckCodeLength(String SerialCode)
        {
            try
            {
                // For example, "ABCD1234" (length 8) gives the invalid-key message; a null
                // argument throws inside the try and its exception message becomes LastError.
                if (SerialCode.Length != 16)
                {
                    LastError = ErrorDefineInfo.GetErrorMessage(Convert.ToInt32(MLWErrorDefineClass.Authentication.ERROR_AUTHENTICATION_INVALID_KEY));
                    return false;
                }
            }
            catch (Exception OExec)
            {
                LastError = OExec.Message;
                return false;
            }
            return true;
        }

        public Boolean ResetSerialCode()
        {
            try
            {
                // Blanks the code in memory, and SetParam then persists it; on failure, the
                // ErrorCode of EnvSettingInfo is turned into the message.
                EnvSettingInfo.Row.SerialCode = "";
                if (!EnvSettingInfo.SetParam())
                {
                    LastError = ErrorDefineInfo.GetErrorMessage(EnvSettingInfo.ErrorCode);
                    return false;
                }
            }
            catch (Exception OExec)
            {
                LastError = OExec.Message;
                return false;
            }
            return true;
        }

        public String GetLastErrorMessage()
        {
            return LastError;
        }
    }
}
