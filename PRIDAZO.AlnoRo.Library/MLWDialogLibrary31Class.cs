/*
 * Validates a user name, domain and password against Windows and reports whether that account
 * belongs to the built-in Administrators group. The public class only forwards to an internal
 * static helper, which calls LogonUser through P/Invoke with an interactive logon and the default
 * provider. CheckAccount treats a successful logon as proof that the credentials are good and
 * closes the token at once. IsAdministrators first asks IsAdmin to test the logon token directly;
 * if that says no, it looks for a UAC-limited token, switches to its linked full token or to a
 * duplicate of the original, and tests that for the Administrator role. Failures inside either
 * check come back as false rather than as exceptions.
 */
using System;
using System.Runtime.InteropServices; //P/Invokeに必要
using System.ComponentModel; //Win32Exceptionに必要

namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// Holds no state; each method passes the same three strings to MLWImpersonation and returns
    /// its answer unchanged.
    /// </summary>
    public class MLWDialogLibrary31Class
    {

        public MLWDialogLibrary31Class()
        {

        }

        /// <summary>
        /// The finalizer is empty because instances hold no handles; every token is opened and
        /// closed inside a single static call.
        /// </summary>
        ~MLWDialogLibrary31Class()
        {

        }

        public bool CheckAccount(string sUserName, string sDomain, string sPassword)
        {
            return MLWImpersonation.CheckAccount(sUserName, sDomain, sPassword);
        }

        /// <summary>
        /// Gives true for a full administrator, or for a UAC-filtered account whose linked token is
        /// in Administrators; gives false for bad credentials or when a token step fails.
        /// </summary>
        public bool IsAdministrators(string sUserName, string sDomain, string sPassword)
        {
            return MLWImpersonation.IsAdministrators(sUserName, sDomain, sPassword);
        }

    }

    class MLWImpersonation
    {
        private const uint TOKEN_DUPLICATE = 0x0002;
        private const uint TOKEN_IMPERSONATE = 0x0004;
        private const uint TOKEN_QUERY = 0x0008;

        //今回使うLogonUser関数のオプション
        private const int LOGON32_PROVIDER_DEFAULT = 0;
        /// <summary>
        /// Type 2 requests the same kind of interactive logon a user gets at the console, so the
        /// token reflects UAC filtering the way a desktop session would.
        /// </summary>
        private const int LOGON32_LOGON_INTERACTIVE = 2;

        //...DLLのインポート
        //advapi32.dllのLogonUserWを使う
        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool LogonUser(String lpszUsername, String lpszDomain, String lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        //kernel32.dllのCloseHandle使う
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Used only as a fallback in IsAdministrators, to get a copy of the logon token at
        /// identification level, which is enough for the role check.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool DuplicateToken(IntPtr ExistingTokenHandle, int SECURITY_IMPERSONATION_LEVEL,
            ref IntPtr DuplicateTokenHandle);


        //Impersonationメソッド
        internal static bool CheckAccount(string sUserName, string sDomainName, string sPassword)
        {
            // Only the LogonUser result decides the answer: false means the name, domain or
            // password was rejected, and on success the token is used for nothing but being
            // closed.
            bool bOK = false;
            IntPtr phToken = System.IntPtr.Zero;
            IntPtr phDupToken = System.IntPtr.Zero; //DuplicateToken()で必要

            try
            {
                //指定したUser/Passを元にtoken取得
                if (LogonUser(sUserName, sDomainName, sPassword, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, ref phToken) == false)
                {
                    return bOK;  //ダメだったらボタンなし（失敗）
                }

                // Close the token once the logon has succeeded, so the check leaves no open handle
                // behind.
                if (phToken != System.IntPtr.Zero)
                {
                    CloseHandle(phToken); //token処理後は閉じておく
                }


                //通っただbOK（成功）
                bOK = true;
            }

            catch
            {
                // Any exception becomes a failed check, so callers only ever see true or false.
                bOK = false;
            }

            return bOK;
        }

        /// <summary>
        /// Values follow the Win32 SECURITY_IMPERSONATION_LEVEL and are passed to DuplicateToken as
        /// a plain int.
        /// </summary>
        private enum SECURITY_IMPERSONATION_LEVEL : int
        {
            SecurityAnonymous = 0,
            SecurityIdentification = 1,
            SecurityImpersonation = 2,
            SecurityDelegation = 3
        }

        /// <summary>
        /// Limited (3) marks a UAC-filtered token, which has a full linked token that can be
        /// fetched with TokenLinkedToken.
        /// </summary>
        private enum TOKEN_ELEVATION_TYPE : int
        {
            TokenElevationTypeDefault = 1,
            TokenElevationTypeFull = 2,
            TokenElevationTypeLimited = 3
        }

        /// <summary>
        /// The numbering must match the Win32 TOKEN_INFORMATION_CLASS because the value goes
        /// straight to GetTokenInformation; only TokenElevationType (18) and TokenLinkedToken (19)
        /// are requested here.
        /// </summary>
        private enum TOKEN_INFORMATION_CLASS : int
        {
            TokenUser = 1,
            TokenGroups = 2,
            TokenPrivileges = 3,
            TokenOwner = 4,
            TokenPrimaryGroup = 5,
            TokenDefaultDacl = 6,
            TokenSource = 7,
            TokenType = 8,
            TokenImpersonationLevel = 9,
            TokenStatistics = 10,
            TokenRestrictedSids = 11,
            TokenSessionId = 12,
            TokenGroupsAndPrivileges = 13,
            TokenSessionReference = 14,
            TokenSandBoxInert = 15,
            TokenAuditPolicy = 16,
            TokenOrigin = 17,
            TokenElevationType = 18,
            TokenLinkedToken = 19,
            TokenElevation = 20,
            TokenHasRestrictions = 21,
            TokenAccessInformation = 22,
            TokenVirtualizationAllowed = 23,
            TokenVirtualizationEnabled = 24,
            TokenIntegrityLevel = 25,
            TokenUIAccess = 26,
            TokenMandatoryPolicy = 27,
            TokenLogonSid = 28,
            MaxTokenInfoClass = 29
        }

        /// <summary>
        /// Writes the requested token data into a caller-allocated buffer of TokenInformationLength
        /// bytes and reports the size it needed in ReturnLength.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool GetTokenInformation(IntPtr TokenHandle,
            TOKEN_INFORMATION_CLASS TokenInformationClass, IntPtr TokenInformation,
            uint TokenInformationLength, out uint ReturnLength);


        internal static bool IsAdministrators(string sUserName, string sDomainName, string sPassword)
        {
            IntPtr phToken = System.IntPtr.Zero;
            IntPtr phDupToken = System.IntPtr.Zero; //DuplicateToken()で必要
            bool bOK = false;
            // hToken takes the logon token so that the finally block can close it; hDupToken ends
            // up holding either the linked token or the duplicate.
            IntPtr hToken = IntPtr.Zero;
            IntPtr hDupToken = IntPtr.Zero;
            IntPtr pTokenElevationType = IntPtr.Zero;
            IntPtr pLinkedToken = IntPtr.Zero;
            uint cbSize = 0;


            // First check: a token that is already unfiltered and in Administrators gives true
            // with no elevation lookup; if it fails, the code below logs on again with the same
            // credentials.
            if (IsAdmin(sUserName, sDomainName, sPassword) == true) //完全に管理者（適用スタートアップ起動）なら、true;
            {
                return true;
            }

            try
            {
                //指定したUser/Passを元にtoken取得
                if (LogonUser(sUserName, sDomainName, sPassword, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, ref phToken) == false)
                {
                    return false;  //ダメだったらボタンなし（失敗）
                }


                System.Security.Principal.WindowsIdentity oWindowsIdentity = new System.Security.Principal.WindowsIdentity(phToken);
                hToken = phToken;


                //Vistaの場合、LUA状態で接続しても所属グループはAdministratorsにならないため、
                //別途リンクトークンを用いて判定する必要がある

                if (System.Environment.OSVersion.Version.Major >= 6) //バージョン6以上か
                {
                    // 現在のTokenがどのタイプなのか調べる
                    cbSize = sizeof(uint);
                    // The buffer holds one 32-bit value because the elevation type is int-sized;
                    // cbSize doubles as the length out-parameter.
                    pTokenElevationType = Marshal.AllocHGlobal((int)cbSize);
                    if (pTokenElevationType == System.IntPtr.Zero) // 失敗
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }

                    if (GetTokenInformation(
                        hToken,
                        TOKEN_INFORMATION_CLASS.TokenElevationType,
                        pTokenElevationType,
                        cbSize, out cbSize) == false) // 失敗
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }

                    //現在のTokenタイプがLimitedだった場合
                    if ((TOKEN_ELEVATION_TYPE)Marshal.ReadInt32(pTokenElevationType) == TOKEN_ELEVATION_TYPE.TokenElevationTypeLimited)
                    {
                        //制限のない元のTokenを取得
                        cbSize = (uint)IntPtr.Size;
                        // The linked token comes back as a handle, so the buffer is pointer-sized:
                        // 8 bytes in a 64-bit process, 4 in a 32-bit one.
                        pLinkedToken = Marshal.AllocHGlobal((int)cbSize);
                        if (pLinkedToken == IntPtr.Zero) // 失敗
                        {
                            throw new Win32Exception(Marshal.GetLastWin32Error());
                        }

                        if (GetTokenInformation(
                            hToken,
                            TOKEN_INFORMATION_CLASS.TokenLinkedToken,
                            pLinkedToken,
                            cbSize, out cbSize) == false) // 失敗
                        {
                            throw new Win32Exception(Marshal.GetLastWin32Error());
                        }
                        // The handle read here is a new token owned by this method, which is why
                        // the finally block closes hDupToken.
                        hDupToken = Marshal.ReadIntPtr(pLinkedToken);
                    }
                }

                //リンクトークンの取得に失敗したら、DuplicateToken関数で取得
                if (hDupToken == IntPtr.Zero &&
                    (DuplicateToken(hToken, (int)SECURITY_IMPERSONATION_LEVEL.SecurityIdentification, ref hDupToken) == false))
                {
                    // Reached only when DuplicateToken fails; the Win32 error is thrown and the
                    // catch turns it into false.
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                //管理者権限の有無を調べる
                System.Security.Principal.WindowsIdentity oAdminIdentity = new System.Security.Principal.WindowsIdentity(hDupToken);
                System.Security.Principal.WindowsPrincipal oAdminPrincipal = new System.Security.Principal.WindowsPrincipal(oAdminIdentity);
                // For a Limited token this tests the full linked token, so a UAC-filtered member
                // of Administrators gives true; otherwise it tests a copy of the logon token.
                bOK = oAdminPrincipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);

            }
            catch
            {
                bOK = false;
            }
            finally
            {
                //Linkedトークン用のヒープを解放
                if (pLinkedToken != IntPtr.Zero)
                {
                    // The linked handle was already read into hDupToken before this buffer is
                    // freed, so freeing it does not lose the token.
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(pLinkedToken);
                    pLinkedToken = IntPtr.Zero;
                }

                //複製したToken用のヒープを解放
                if (pTokenElevationType != IntPtr.Zero)
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(pTokenElevationType);
                    pTokenElevationType = IntPtr.Zero;
                }

                //今までのtokenを解放
                if (hToken != IntPtr.Zero)
                {
                    // Both token handles are closed here on success and failure alike, and zeroed
                    // so they cannot be closed twice.
                    CloseHandle(hToken);
                    hToken = IntPtr.Zero;
                }

                //複製したtoken解放
                if (hDupToken != IntPtr.Zero)
                {
                    CloseHandle(hDupToken);
                    hDupToken = IntPtr.Zero;
                }
            }

            return bOK;
        }


        //IsAdministrators用メソッド
        static bool IsAdmin(string sUserName, string sDomainName, string sPassword)
        {
            IntPtr hToken = IntPtr.Zero;
            IntPtr hDupToken = IntPtr.Zero;
            bool bOK = false;


            //...Chk1-1（今のアカウントのハンドル値取得）
            bOK = LogonUser(sUserName, sDomainName, sPassword, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, ref hToken);
            // A false result here means the credentials were rejected, and IsAdministrators then
            // makes its own LogonUser call.
            if (bOK == false)
            {
                return false;  //ダメだったらボタンなし（失敗）
            }

            //...Chk1-2（ハンドル値をwindowsidentity型に変換しadminが含まれているかを確認）
            System.Security.Principal.WindowsIdentity oWindowsIdentity = new System.Security.Principal.WindowsIdentity(hToken);

            //hTokenをクローズ
            if (hToken != IntPtr.Zero)
            {
                // After this point only the identity object is used; the raw handle is closed
                // before the role check.
                CloseHandle(hToken);
            }


            if (oWindowsIdentity != null)
            {
                // Under UAC a filtered admin token carries Administrators as deny-only, so
                // IsInRole gives false here and IsAdministrators goes on to check the linked
                // token.
                System.Security.Principal.WindowsPrincipal oWindowsPrincipal = new System.Security.Principal.WindowsPrincipal(oWindowsIdentity);
                //...InRoleメソッドで含まれているかを判別
                bOK = oWindowsPrincipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
            }
            else
            {
                bOK = false;
            }

            return bOK;
        }
    }
}
