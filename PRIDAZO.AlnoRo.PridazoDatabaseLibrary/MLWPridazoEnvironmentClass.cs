using System;
using System.Data;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace PRIDAZO.AlnoRo.PridazoDatabaseLibrary
{
	/// <summary>
	/// 各プロダクトのインストール情報を保持するクラス
	/// </summary>
	public class MLWPridazoEnvironmentClass
	{
		/// <summary>
		/// MJS社プロダクト種別列挙
		/// </summary>
		public enum PridazoProductsType
		{
			NotFound		= 0,	// 見つからない
			MICSNET			= 1000,	// Ver1.0	MIC'S-NET
			ACELINK			= 2000,	// Ver2.0	ACELINK
			ACELINK_NAVI	= 2001,	// NAVIリンク
			PridazoProducts_ACELINK_Small = 2002,	// ACELINK SS
			AceLinkNavi		= 2003,	// インストール一覧のアプリケーション名 (名称で比較)
			MJSLINK			= 2100, // PRIDAZO-LINK
			MJSLINK_AD		= 2101, // PRIDAZO-LINK 操作履歴版
			iCompass		= 2200, // i-Compass
			MJSi			= 2300, // PRIDAZO-i
			Galileopt		= 3000, // Galileopt
			PridazoProducts_Mint_Cloud = 3100, // Mint_Cloud
			// CheckEnvironment sets only NotFound, ACELINK_NAVI and Other, and their names go into DAV paths
			// (ProductsType.ToString()), so no other name may share those values.
			PridazoProducts_Unknown = 9997,		// 不明
			PridazoProducts_Undefined = 9998,	// 該当なし
			Other			= 9999,	// その他
			PridazoProducts_ACELINK = ACELINK,
		}

		const string	MJSNCPATH	= "SOFTWARE\\PRIDAZO\\MJSNC";
		const string	MJSOFFEKEY	= "MJSOFFE";
		const string	ENVKEY		= "EnvKey";
		const string	SERVERPATH	= "ServerPath";
		const string	MJSKEY		= "MJSKEY";
		const string	MJSSERVERINFO="PRIDAZOServerInfo.ini";
		const string	SERVER		= "SERVER";
		const string	OBJECTTYPE	= "ObjectType";
		const string	ACELINKTYPE	= "AceLinkType";

		const string	MJSCOMMONDB		= "MJSCOMMON";
		const string	MJSCOMMONDBFILE = "\\DATA\\MJSCOMMON.DB";

		// Ver2.0- のオブジェクトタイプ
		public int AcelinkType = 0;
		public int ObjectType  = 0;
		public PridazoProductsType ProductsType;

		// MJSLINKスタンドアロンフラグ
		public bool Standalone = false;

		public string EnvKey		= "";
		public string ServerPath	= "";
		public string InstallPath	= "";
		public string DefaultDBName = "";

		public string CommonDBName	= "";
		public string CommonDBFile	= "";

		protected string LastError = "";

		/// <summary>
		/// インスタンスを初期化する
		/// </summary>
		public MLWPridazoEnvironmentClass()
		{

		}
		/// <summary>
		/// 最後に発生したエラーメッセージを返す
		/// </summary>
		/// <returns>エラーメッセージ</returns>
		public string GetLastErrorMessage()
		{
			return LastError;
		}

		/// <summary>
		/// 環境情報を読み込む
		/// </summary>
		/// <returns>true:成功 false:失敗</returns>
		public bool CheckEnvironment()
		{
			bool bRtn = true;

			Microsoft.Win32.RegistryKey hBaseKey = null;
			Microsoft.Win32.RegistryKey hSub	 = null;
			try {
				hBaseKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(MJSNCPATH, false);
				// レジストリ作成なし

				if(null == hBaseKey) {
					// A machine without the MJSNC key is not an error: the method returns true
					// with ProductsType NotFound and every path left empty.
					ProductsType = PridazoProductsType.NotFound;
					return bRtn;
				}

				string[] aryKeyNames = hBaseKey.GetSubKeyNames();

				string		envkey	= "";
				string		svpath	= "";
				bool		bFindOff= false;
				bool		bFindPRIDAZO= false;
				// 設定値名称配列
				foreach(string keyname in aryKeyNames) {
					// Matches any subkey whose name begins with MJSOFFE in any case (key names are
					// case-insensitive, and Mono's registry gives them in lower case); the first
					// match holding both EnvKey and ServerPath wins and later ones are ignored.
					if(MJSOFFEKEY.Length <= keyname.Length && 
						0 == MJSOFFEKEY.CompareTo(keyname.Substring(0,MJSOFFEKEY.Length).ToUpperInvariant())) {
						string fullname = MJSNCPATH + "\\" + keyname;

						envkey = "";
						svpath = "";

						// Closes the previous candidate key before reopening, so only the key that
						// satisfied the search is left in hSub for the MJSKEY check below.
						if(null != hSub) {
							hSub.Close();
							hSub = null;
						}
						hSub = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(fullname, false);
						// レジストリ作成なし

						if(null == hSub)
							continue;

						string[] aryValueNames =  hSub.GetValueNames();

						foreach(string valname in aryValueNames) {
							if(0 == ENVKEY.CompareTo(valname)) {
								envkey = (string)hSub.GetValue(valname, "");
							}
							if(0 == SERVERPATH.CompareTo(valname)) {
								svpath = (string)hSub.GetValue(valname, "");
							}
						}

						if(0 < envkey.Length && 0 <svpath.Length) {
							bFindOff = true;
							break;
						}
					}
				}

				// No usable MJSOFFE subkey also returns true, but ProductsType stays at its
				// previous value rather than being set to NotFound.
				if(false == bFindOff) {
					return bRtn;
				}
				aryKeyNames = hSub.GetSubKeyNames();
				foreach(string keyname in aryKeyNames) {
					if(0 == MJSKEY.CompareTo(keyname.ToUpperInvariant())) {
						bFindPRIDAZO = true;
					}
				}
				// The install folder is ServerPath joined with EnvKey, e.g. \\srv\share and ENV1
				// give \\srv\share\ENV1, where the ini file is read.
				string path = svpath + "\\" + envkey;
				string inipath = path + "\\" + MJSSERVERINFO;
				
				StringBuilder RetVal = new StringBuilder(256);
				string buf = "";

				GetPrivateProfileString(SERVER, ACELINKTYPE, "", RetVal, (uint)RetVal.Capacity, inipath);
				buf = RetVal.ToString();
				// An empty or non-numeric AceLinkType makes Convert.ToInt32 throw, so a missing
				// ini file or key sends control to the catch and the method returns false.
				AcelinkType = Convert.ToInt32(buf, 10);

				RetVal = new StringBuilder(256);

				GetPrivateProfileString(SERVER, OBJECTTYPE, "", RetVal, (uint)RetVal.Capacity, inipath);
				buf = RetVal.ToString();
				ObjectType = Convert.ToInt32(buf, 10);

				// プロダクトタイプの判別
				if(2 == AcelinkType && 0 == ObjectType) {
					ProductsType = PridazoProductsType.ACELINK_NAVI;
				}
				else {
					ProductsType = PridazoProductsType.Other;
				}
				
				// 環境キー
				EnvKey		= envkey;
				// ネットワークパス
				ServerPath	= svpath;
				// インストールパス
				InstallPath = path;
				// データベース名
				DefaultDBName = Environment.MachineName + EnvKey;

				// 共通データベース名
				CommonDBName = MJSCOMMONDB;
				// 共通データベースファイル
				CommonDBFile = InstallPath + MJSCOMMONDBFILE;

				// スタンドアロンモードフラグ
				Standalone = bFindPRIDAZO;
			}
			catch(Exception Err) {
				LastError = Err.Message;
				bRtn = false;
			}
			finally {
				if(null != hSub) {
					hSub.Close();
					hSub = null;
				}
				if(null != hBaseKey) {
					hBaseKey.Close();
					hBaseKey = null;
				}
			}
			return bRtn;
		}

		[DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
		private static extern uint GetPrivateProfileString(
			string lpApplicationName,
			string lpEntryName,
			string lpDefault,
			StringBuilder lpReturnedString,
			uint nSize,
			string lpFileName
			);
	}
}
