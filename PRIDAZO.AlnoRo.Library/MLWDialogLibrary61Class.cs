/*
 * Lets a dialog read and edit a network-setting record (host, port, proxy flag and proxy
 * credentials), and reads the current user's Internet Settings ProxyServer registry value to offer
 * a default host and port. The constructor creates the error-message helper and the settings
 * object, then parses the registry value into a Uri. Property setters write straight into
 * NetworkSettingInfo.Row, and Update hands the record to SetParam. When Update fails, it stores a
 * message that LastErrorMessage returns.
 */
using System;
using Microsoft.Win32;
using PRIDAZO.AlnoRo.Library;

namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
	///  네트웍 셋팅을 위한 Dlg
	/// </summary>
    public class MLWDialogLibrary61Class
    {
        MLWErrorDefineClass ErrorDefineInfo;
        MLWFundamentalNSClass NetworkSettingInfo;

        /// <summary>
        /// Starts empty and is only overwritten on failure or through the setter, so a successful
        /// Update leaves any earlier message in place.
        /// </summary>
        private string LastError = string.Empty;

        const string subkey = "HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";
        const string regName = "ProxyServer";
        /// <summary>
        /// This field initializer runs before the constructor body, so regUri is already set when
        /// the constructor parses it; Registry.GetValue returns null when the key itself does not
        /// exist.
        /// </summary>
        string regUri = (string)Registry.GetValue(subkey, regName, "default");
        private Uri UriInfo;

        public MLWDialogLibrary61Class()
        {
            if (ErrorDefineInfo == null)
            {
                ErrorDefineInfo = new MLWErrorDefineClass();
            }

            if (NetworkSettingInfo == null)
			{
                NetworkSettingInfo = new MLWFundamentalNSClass(true);
			}

            if (UriInfo == null && !string.IsNullOrEmpty(regUri))
            {
                if (regUri.Contains("http://") || regUri.Contains("https://"))
                    Uri.TryCreate(regUri, UriKind.Absolute, out UriInfo);
                else
                    Uri.TryCreate("http://"+regUri, UriKind.Absolute, out UriInfo);
            }
        }

        /// <summary>
        /// Only drops the references to the helper objects and the parsed Uri.
        /// </summary>
        ~MLWDialogLibrary61Class()
        {
            if (ErrorDefineInfo != null)
            {
                ErrorDefineInfo = null;
            }

            if (NetworkSettingInfo != null)
			{
				NetworkSettingInfo = null;
			}

            if (UriInfo != null)
            {
                UriInfo = null;
            }
        }

        /// <summary>
		///  Registry를 최신 값으로 Update 와 (업그레이드 일 경우)
		/// </summary>
		public bool Update()
		{
			try
			{
                // A false result is turned into a readable message by looking up the settings
                // object's ErrorCode.
                if (!NetworkSettingInfo.SetParam())
                {
                    LastError = ErrorDefineInfo.GetErrorMessage(NetworkSettingInfo.ErrorCode);

                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are caught so callers only see a false return and read the reason
                // from LastErrorMessage.
                LastError = ex.Message;

                return false;
            }

            return true;
        }

        /// <summary>
        ///  기본값 호스트
        /// </summary>
        public string DefaultHost
        {
            get
            {
                // Empty when the registry value was missing or did not parse.
                if (UriInfo != null)
                    return UriInfo.Host;
                else return string.Empty;
            }
        }

        /// <summary>
        ///  기본값 포트
        /// </summary>
        public int DefalutPort
        {
            get
            {
                if (UriInfo != null)
                    return UriInfo.Port;
                else return 0;
            }
        }

        /// <summary>
        ///  호스트
        /// </summary>
        public string Host
        {
            set
            {
                // Changes stay on Row until Update passes them to SetParam.
                NetworkSettingInfo.Row.Host = value;
            }

            get
            {
                return NetworkSettingInfo.Row.Host;
            }
        }

        /// <summary>
        ///  포트
        /// </summary>
        public decimal Port
        {
            set
            {
                NetworkSettingInfo.Row.Port = value;
            }

            get
            {
                return NetworkSettingInfo.Row.Port;
            }
        }

        /// <summary>
        ///  프록시 유저명
        /// </summary>
        public string ProxyUserName
        {
            set
            {
                NetworkSettingInfo.Row.ProxyUserName = value;
            }

            get
            {
                return NetworkSettingInfo.Row.ProxyUserName;
            }
        }

        /// <summary>
        ///  프록시 비밀번호
        /// </summary>
        public string ProxyPassword
        {
            set
            {
                NetworkSettingInfo.Row.ProxyPassword = value;
            }

            get
            {
                return NetworkSettingInfo.Row.ProxyPassword;
            }
        }

        /// <summary>
        ///  프록시 서버의 사용유무
        /// </summary>
		public bool ProxyUse
        {
            set
            {
                // Stored as 1 for true and 0 for false.
                NetworkSettingInfo.Row.Proxy = Convert.ToSByte((value == true) ? 1 : 0);
            }

            get
            {
                // Only the stored value 1 counts as enabled; any other value reads as false.
                if (NetworkSettingInfo.Row.Proxy == 1)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        ///  마지막 에러 메시지
        /// </summary>
		public string LastErrorMessage
        {
            set
            {
                LastError = value;
            }

            get
            {
                return LastError;
            }
        }
    }
}
