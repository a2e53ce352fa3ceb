/*
 * Acts as a settings and utility facade for a backup client. It creates one access object per
 * settings store (environment, network, backup directories, file filters, extraction settings) and
 * exposes each stored column as a get/set property. Update methods save a store through SetParam
 * or SetParams. Database-information methods share one sequence: load ParamInfo through GenericDS,
 * check a product environment object, then build an extraction object that reports background
 * events back through this class. The remaining helpers judge drives and folder paths for backup
 * selection, read shell file icons and look for running processes. Failures are recorded in
 * LastError rather than thrown, except in ExtractionBasedYearList.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Runtime.InteropServices;			//インテロップサービスを有効にする
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;

using PRIDAZO.SecureStorage;
using PRIDAZO.AlnoRo.PridazoDatabaseLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;

namespace PRIDAZO.AlnoRo.Library
{
	/// <summary>
	/// ChildLibrary04 の概要の説明です。
	/// </summary>
	public class MLWChildLibrary04Class
	{
		#region 内部クラス
		/// <summary>
		/// DLLを使用する為に使用
		/// </summary>
		public struct SHFILEINFO 
		{
			/// <summary>
			/// The field order and the fixed 260- and 80-character string buffers give the same
			/// layout as the Win32 SHFILEINFO structure, so Marshal.SizeOf in GetFileInfo yields
			/// the buffer size SHGetFileInfo is told to fill. hIcon receives an icon handle that
			/// the caller later passes to ReleaseShellObject.
			/// </summary>
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			[MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst=260)]
			public string szDisplayName;
			[MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst=80)]
			public string szTypeName;
		}
		#endregion

		/// <summary>
		/// Either constructor creates these public access objects. Many property getters below
		/// replace EnvSettingInfo and NetSettingInfo with new instances, so a reference a caller
		/// took from these fields earlier can point to an object this class no longer uses.
		/// </summary>
		public MLWFundamentalESClass		EnvSettingInfo;			//環境データベース情報アクセスクラス
		public MLWFundamentalNSClass		NetSettingInfo;			//ネットワークデータベース情報アクセスクラス
		public MLWFundamentalDSClass		DirSettingInfo;			//バックアップディレクトリデータベース情報アクセスクラス
		public MLWPridazoEnvironmentClass		PridazoEnvInfo;				//MJS環境情報アクセスクラス
		private MLWAuthenticationClass		AuthenticationInfo;		//WebDAV接続情報アクセスクラス
		/// <summary>
		/// ParamInfo is one shared parameter object. GenericDS.LoadData fills it by ref, and the
		/// same instance is then handed to the extraction object or the mail library. For that
		/// reason every method that needs it reloads it first.
		/// </summary>
		private MLWBackupInfoParamClass		ParamInfo;				//パラメータクラス
		private MLWBaseInfoClass			BaseInfo;				//基本情報アクセスクラス
		private MLWErrorDefineClass			ErrorDefineInfo;		//エラー定義メッセージ情報アクセスクラス
		private MLWFundamentalFCClass		FCSettingInfo;			//ファイルフィルタデータベース情報アクセスクラス
		private MLWPridazoDatabaseClass			PridazoDatabaseInfo;		//ACELINKデータベース情報アクセスクラス
		private MLWPridazoDBExtractionClass		PridazoDBExtractionInfo;	//ACELINKデータベース情報取得アクセスクラス
		private MLWFundamentalMDClass		PridazoDatabaseSettingInfo;	//ACELINKデータベース設定情報アクセスクラス
		private MLWMJSInstalledSetClass		PridazoInstalledInfo;		//MJSインストール先情報アクセスクラス
		/// <summary>
		/// GetPridazoDBInfo, UploadPridazoDatabaseInfo and EMailSendTest create GenericDS only when
		/// it is null. GetBasedYearList, GetBasedYearsList and ExtractionBasedYearList always
		/// replace it with a new instance.
		/// </summary>
		private MLWGenericDSClass			GenericDS;				//汎用データベースアクセスクラス
		private MSSSWebDavQueueClientClass	QueueClient;			//WedDAVオブジェクトアクセスクラス
		private MSSSBackGroundErrorEvent		BackGroundErrorEvent;	//バックグラウンド実行エラーイベント
		private MSSSBackGroundProgressEvent	BackGroundProgressEvent;//バックグラウンド実行進捗状況イベント
		//プロキシサーバー参照用
		private	const string					subkey	= @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings";
		private const string					regName		= "ProxyServer";
		/// <summary>
		/// Field initializers run before either constructor body, so this registry read happens
		/// once per instance. Registry.GetValue returns null when the Internet Settings key is
		/// missing, and returns the supplied default string when the key exists but holds no
		/// ProxyServer value. Only the two-argument constructor turns the result into UriInfo.
		/// </summary>
		private	string							regUri			= (string)Microsoft.Win32.Registry.GetValue(subkey, regName , "default");

		/// <summary>
		/// UriInfo stays null in the parameterless constructor and whenever the registry text does
		/// not parse as an absolute URI. DefaultHost and DefaultPort then return an empty string
		/// and zero.
		/// </summary>
		private System.Uri UriInfo;
		/// <summary>
		/// FilterArray holds every filter record read by LoadFilterSetting; null means not yet
		/// loaded. SaveFilterSetting sets it back to null to force a reload. The next two lists are
		/// a partition of its contents.
		/// </summary>
		public ArrayList FilterArray;
		public ArrayList FilterNoFilePathList;
		public ArrayList FilterFilePathOnlyList;

		public MLWFundamentalFSClass FilterSetting;

		/// <summary>
		/// Failing methods write their message here, but no method clears it on success. Text read
		/// through GetLastErrorMessage or LastErrorMessage is therefore only meaningful right after
		/// a call that reported failure.
		/// </summary>
		private string LastError = String.Empty;								//最後のエラーメッセージ
		public MLWPridazoDBInfoDataSet PridazoDBInfoDataSet = new MLWPridazoDBInfoDataSet() ;
		public MLWPridazoDBInfoDataSet.NaviDBRow[] NaviDBRows ;
		
		/// <summary>
		///	日本語版、英語版の、年度定義を入れる
		/// </summary>
		public enum BaseYear
		{
			/// <summary>
			/// BaseYear has a single member, All, with value 0.
			/// </summary>
			All = 0,
		}

		/// <summary>
		/// システム区分の定数
		/// </summary>
		public enum SystemGroup
		{
			/// <summary>
			/// Values run in declaration order from 0 for All to 4 for Other.
			/// </summary>
			All = 0,	//全て
			Corporation,//法人
			Income,		//個人（申告）
			Salary,		//個人（給与）
			Other,		//その他
		}

		/// <summary>
		/// ドライブの種類
		/// </summary>
		public enum DriveType
		{
			/// <summary>
			/// Values 0 to 6 match the codes returned by the Win32 GetDriveType function, so
			/// GetDriveTypeEx can cast its integer result straight to this enum.
			/// </summary>
			UNKNOWN = 0,
			NO_ROOT_DIR = 1,
			REMOVABLE = 2,
			FIXED = 3,
			REMOTE = 4,
			CD_ROM = 5,
			RAM_DISK = 6,
			/// <summary>
			/// FixedDrive and RemoteDrive share the numeric values of FIXED and REMOTE. A switch
			/// over this enum can therefore use only one name of each pair as a case label.
			/// </summary>
			FixedDrive = FIXED,
			RemoteDrive = REMOTE,
		}

		/// <summary>
		/// MLWChildLibrary04 の概要の説明です。
		/// </summary>
		public MLWChildLibrary04Class()
		{
			//基本情報アクセスクラスが内部に未生成なら生成
			if( this.AuthenticationInfo == null )
			{
				// None of the fields tested in this constructor has an initializer. Each check is
				// therefore true at construction, and each access object is created here.
				this.AuthenticationInfo = new MLWAuthenticationClass();
			}
			//基本情報アクセスクラスが内部に未生成なら生成
			if( this.BaseInfo == null )
			{
				this.BaseInfo = new MLWBaseInfoClass();
			}
			//エラー定義メッセージ情報アクセスクラスが内部に未生成なら生成
			if( this.ErrorDefineInfo == null )
			{
				this.ErrorDefineInfo = new MLWErrorDefineClass();
			}
			//バックアップディレクトリデータベース情報アクセスクラスが内部に未生成なら生成
			if( this.DirSettingInfo == null )
			{
				this.DirSettingInfo = new MLWFundamentalDSClass();
			}
			//環境データベース情報アクセスクラスが内部に未生成なら生成
			if( this.EnvSettingInfo == null )
			{
				this.EnvSettingInfo = new MLWFundamentalESClass( true ) ;
			}
			//ファイルフィルタデータベース情報アクセスクラスが内部に未生成なら生成
			if( this.FCSettingInfo == null )
			{
				this.FCSettingInfo = new MLWFundamentalFCClass( true ) ;
			}
			//ネットワークデータベース情報アクセスクラスが内部に未生成なら生成
			if( this.NetSettingInfo == null )
			{
				this.NetSettingInfo = new MLWFundamentalNSClass( true ) ;
			}
			//パラメータクラスが内部に未生成なら生成
			if( this.ParamInfo == null )
			{
				this.ParamInfo = new MLWBackupInfoParamClass();
			}
			//ファイルフィルタデータベース情報アクセスクラスが内部に未生成なら生成
			if( this.FilterSetting == null )
			{
				// This block must stay after the BaseInfo creation, because InstallPath reads
				// this.BaseInfo.InstallPath. Moved earlier, it would throw NullReferenceException.
				this.FilterSetting = new MLWFundamentalFSClass( this.InstallPath ) ;
			}
			//MJSACELINK環境情報アクセスクラスが内部に未生成なら生成
			if( this.PridazoEnvInfo == null )
			{
				this.PridazoEnvInfo = new MLWPridazoEnvironmentClass();
			}
			//ACELINKデータベース情報アクセスクラスが内部に未生成なら生成
			if( this.PridazoDatabaseInfo == null )
			{
				this.PridazoDatabaseInfo = new MLWPridazoDatabaseClass();
			}
			//ACELINKデータベース設定情報アクセスクラスが内部に未生成なら生成
			if( this.PridazoDatabaseSettingInfo == null )
			{
				this.PridazoDatabaseSettingInfo = new MLWFundamentalMDClass( true ) ;
			}
			//MJSインストール先情報アクセスクラスが内部に未生成なら生成
			if( this.PridazoInstalledInfo == null )
			{
				this.PridazoInstalledInfo = new MLWMJSInstalledSetClass();
			}
			//WedDAVオブジェクトアクセスクラスが内部に未生成なら生成
			if( this.QueueClient == null )
			{
				this.QueueClient = new MSSSWebDavQueueClientClass();
			}
		}

		/// <summary>
		/// MLWChildLibrary04 の概要の説明です。
		/// </summary>
		public MLWChildLibrary04Class( MSSSBackGroundErrorEvent ErrorHandler , MSSSBackGroundProgressEvent ProgressHandler )
		{
			//基本情報アクセスクラスが内部に未生成なら生成
			if( this.AuthenticationInfo == null )
			{
				// This runs the same creation sequence as the parameterless constructor, including
				// BaseInfo before FilterSetting. This overload also keeps the two handlers and
				// derives UriInfo from the registry proxy value.
				this.AuthenticationInfo = new MLWAuthenticationClass();
			}
			//基本情報アクセスクラスが内部に未生成なら生成
			if( this.BaseInfo == null )
			{
				this.BaseInfo = new MLWBaseInfoClass();
			}
			//エラー定義メッセージ情報アクセスクラスが内部に未生成なら生成
			if( this.ErrorDefineInfo == null )
			{
				this.ErrorDefineInfo = new MLWErrorDefineClass();
			}
			//バックアップディレクトリデータベース情報アクセスクラスが内部に未生成なら生成
			if( this.DirSettingInfo == null )
			{
				this.DirSettingInfo = new MLWFundamentalDSClass();
			}
			//環境データベース情報アクセスクラスが内部に未生成なら生成
			if( this.EnvSettingInfo == null )
			{
				this.EnvSettingInfo = new MLWFundamentalESClass( true ) ;
			}
			//ファイルフィルタデータベース情報アクセスクラスが内部に未生成なら生成
			if( this.FCSettingInfo == null )
			{
				this.FCSettingInfo = new MLWFundamentalFCClass( true ) ;
			}
			//ネットワークデータベース情報アクセスクラスが内部に未生成なら生成
			if( this.NetSettingInfo == null )
			{
				this.NetSettingInfo = new MLWFundamentalNSClass( true ) ;
			}
			//パラメータクラスが内部に未生成なら生成
			if( this.ParamInfo == null )
			{
				this.ParamInfo = new MLWBackupInfoParamClass();
			}
			//ファイルフィルタデータベース情報アクセスクラスが内部に未生成なら生成
			if( this.FilterSetting == null )
			{
				this.FilterSetting = new MLWFundamentalFSClass( this.InstallPath ) ;
			}
			//MJSACELINK環境情報アクセスクラスが内部に未生成なら生成
			if( this.PridazoEnvInfo == null )
			{
				this.PridazoEnvInfo = new MLWPridazoEnvironmentClass();
			}
			//ACELINKデータベース情報アクセスクラスが内部に未生成なら生成
			if( this.PridazoDatabaseInfo == null )
			{
				this.PridazoDatabaseInfo = new MLWPridazoDatabaseClass();
			}
			//ACELINKデータベース設定情報アクセスクラスが内部に未生成なら生成
			if( this.PridazoDatabaseSettingInfo == null )
			{
				this.PridazoDatabaseSettingInfo = new MLWFundamentalMDClass( true ) ;
			}
			//MJSインストール先情報アクセスクラスが内部に未生成なら生成
			if( this.PridazoInstalledInfo == null )
			{
				this.PridazoInstalledInfo = new MLWMJSInstalledSetClass();
			}
			//WedDAVオブジェクトアクセスクラスが内部に未生成なら生成
			if( this.QueueClient == null )
			{
				this.QueueClient = new MSSSWebDavQueueClientClass();
			}
			// These delegates are what BackGroundError and BackGroundProgress invoke. The
			// parameterless constructor never assigns them.
			this.BackGroundErrorEvent		= ErrorHandler ;
			this.BackGroundProgressEvent	= ProgressHandler ;

			//regUriの先頭に"http:// or https://"が無い場合は付加
			if( this.regUri != null && ( this.regUri.Contains( "http://" ) || this.regUri.Contains( "https://" ) ) )
			{
				// Contains matches the scheme text anywhere in the value, not only at its start.
				// TryCreate leaves UriInfo null when the text is not a valid absolute URI.
				System.Uri.TryCreate( this.regUri, UriKind.Absolute, out this.UriInfo ) ;
			}else{
				this.UriInfo = null ;
				if( this.regUri != null ) { System.Uri.TryCreate( "http://" + this.regUri, UriKind.Absolute, out this.UriInfo ) ; }
			}
		}

		/// <summary>
		/// リソース解放
		/// </summary>
		~MLWChildLibrary04Class()
		{
			
		}

		/// <summary>
		/// 環境データをセットする
		/// </summary>
		/// <returns></returns>
		public bool UpdateEnvSetting()
		{
			// SetParam runs on whatever instance EnvSettingInfo holds at this moment. On a false
			// return, LastError gets the message for that instance's ErrorCode plus the store
			// name; an exception's message goes there instead. Getters such as TempDir replace the
			// instance, so such a getter must not run between the setters and this call.
			bool Value = false;
			try
			{
				if( this.EnvSettingInfo.SetParam() == false )
				{
					this.LastError = this.ErrorDefineInfo.GetErrorMessage( this.EnvSettingInfo.ErrorCode ) + "\r\nデータベース名 : EnvSetting";
					Value = false;
					return Value;
				}
				Value = true;
			}
			catch( Exception ex )
			{
				this.LastError = ex.Message;
				Value = false;
			}
			return Value;
		}

		
		/// <summary>
		/// ネットワーク情報データをセットする
		/// </summary>
		/// <returns></returns>
		public bool UpdateNetworkSetting()
		{
			// This follows the same pattern as UpdateEnvSetting, for NetSettingInfo. Getters such
			// as SSL, Split and Host replace that instance.
			bool Value = false;
			try
			{
				if( this.NetSettingInfo.SetParam() == false )
				{
					this.LastError = this.ErrorDefineInfo.GetErrorMessage( this.NetSettingInfo.ErrorCode ) + "\r\nデータベース名 : NetworkSetting";
					Value = false;
					return Value;
				}
				Value = true;
			}
			catch( Exception ex )
			{
				this.LastError = ex.Message;
				Value = false;
			}
			return Value;
		}


		/// <summary>
		/// ACELINKデータ抽出情報データをセットする
		/// </summary>
		/// <returns></returns>
		public bool UpdatePridazoDatabaseSetting()
		{
			// This is the same save pattern, for PridazoDatabaseSettingInfo. No getter in this
			// class rebuilds that object, so an AutoAdd assignment stays on the instance saved
			// here.
			bool Value = false;
			try
			{
				if( this.PridazoDatabaseSettingInfo.SetParam() == false )
				{
					this.LastError = this.ErrorDefineInfo.GetErrorMessage( this.PridazoDatabaseSettingInfo.ErrorCode ) + "\r\nデータベース名 : MJSDBSetting";
					Value = false;
					return Value;
				}
				Value = true;
			}
			catch( Exception ex )
			{
				this.LastError = ex.Message;
				Value = false;
			}
			return Value;
		}


		/// <summary>
		/// バックアップディレクトリ情報をセットする
		/// </summary>
		/// <returns></returns>
		public bool UpdateDirectorySetting( ArrayList DirectoryList )
		{
			// SetBackupDirectory already writes LastError for its own failures. This method then
			// replaces that text with the message for DirSettingInfo.ErrorCode plus the store
			// name. A null DirectoryList throws in SetBackupDirectory before its try block, and
			// the exception is caught here.
			bool Value = false;
			try
			{
				if( SetBackupDirectory( DirectoryList ) == false )
				{
					this.LastError = this.ErrorDefineInfo.GetErrorMessage( this.DirSettingInfo.ErrorCode ) + "\r\nデータベース名 : DirectorySetting";
					Value = false;
					return Value;
				}
				Value = true;
			}
			catch( Exception ex )
			{
				this.LastError = ex.Message;
				Value = false;
			}
			return Value;
		}

		/// <summary>
		/// Ｅ－メール情報をセットする
		/// </summary>
		/// <returns></returns>
		public bool UpdateEMailSetting()
		{
			// The e-mail properties (EMailUse, EMailAddress, EMailLogViewFlag and the rest) are
			// columns of the environment row. Saving them is therefore the same SetParam call on
			// EnvSettingInfo that UpdateEnvSetting makes.
			bool Value = false;
			try
			{
				if( this.EnvSettingInfo.SetParam() == false )
				{
					this.LastError = this.ErrorDefineInfo.GetErrorMessage( this.EnvSettingInfo.ErrorCode ) + "\r\nデータベース名 : EnvSetting";
					Value = false;
					return Value;
				}
				Value = true;
			}
			catch( Exception ex )
			{
				this.LastError = ex.Message;
				Value = false;
			}
			return Value;
		}

		/// <summary>
		/// 最後に発生したメッセージを取得する
		/// </summary>
		/// <returns></returns>
		public string GetLastErrorMessage()
		{
			// This returns the same field as the LastErrorMessage property.
			return this.LastError;
		}

		/// <summary>
		/// 環境データベース情報アクセスクラスを生成する
		/// </summary>
		private void ConstructEnvSetting()
		{
			// Each call creates a fresh instance and drops the previous one, along with anything
			// assigned to its Row. Every getter that calls this reads from the new instance.
			this.EnvSettingInfo = new MLWFundamentalESClass( true ) ;
		}

		/// <summary>
		/// ネットワークデータベース情報アクセスクラスを生成する
		/// </summary>
		private void ConstructNetSetting()
		{
			// This rebuilds the network object the same way. All network getters except GUIRetry
			// call it before reading.
			this.NetSettingInfo = new MLWFundamentalNSClass( true ) ;
		}

		/// <summary>
		/// ユーザ認証オブジェクトが取得した最後にエラー メッセージを取得する
		/// </summary>
		public string LastErrorMessage
		{
			get { return this.LastError; }
		}

		/// <summary>
		/// 機能:接続テストを行なう。
		/// 引数:なし
		/// 戻値:[bool] 接続テスト結果　false:認証失敗　true:認証成功
		/// </summary>
		public bool ConnectionTest()
		{
			// Only an exception writes LastError here. A plain false result from
			// AuthenticationInfo leaves any earlier message in place.
			bool Value = false;
			try
			{
				Value = this.AuthenticationInfo.ConnectionTest();
			}
			catch( Exception ex )
			{
				this.LastError = ex.Message;
				Value = false;
			}
			return Value;
		}

		/// <summary>
		/// ユーザID
		/// </summary>
		public string SerialCode
		{
			get
			{
				// The getter rebuilds EnvSettingInfo before reading, while the setter writes to
				// the Row that is current at that time. A read right after a set therefore comes
				// from the new instance, not from the one the setter wrote to.
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.SerialCode;
			}
			set
			{
				this.EnvSettingInfo.Row.SerialCode = value;
			}
		}

		/// <summary>
		/// SSL使用状態
		/// </summary>
		public sbyte SSL
		{
			get
			{
				this.ConstructNetSetting();
				// This returns the raw sbyte column; no conversion to bool is applied, unlike
				// ProxyUse.
				return this.NetSettingInfo.Row.SSL;
			}
			set
			{
				this.NetSettingInfo.Row.SSL = value;
			}
		}


		/// <summary>
		/// ファイル分割サイズ
		/// </summary>
		public decimal Split
		{
			get
			{
				this.ConstructNetSetting();
				// Like the other network getters, this rebuilds NetSettingInfo before reading. The
				// setter stores any value and does not check it against Split_Lower or
				// Split_Upper.
				return this.NetSettingInfo.Row.Split;
			}
			set
			{
				this.NetSettingInfo.Row.Split = value;
			}
		}

		/// <summary>
		/// ファイル分割デフォルト値
		/// </summary>
		public decimal Split_Default
		{
			// Split_Default, Split_Upper and Split_Lower are fixed constants for callers to
			// initialise or validate input. No method in this class applies them.
			get { return 10240; }
		}

		/// <summary>
		/// ファイル分割最大値
		/// </summary>
		public decimal Split_Upper
		{
			get { return 102400; }
		}

		/// <summary>
		/// ファイル分割最小値
		/// </summary>
		public decimal Split_Lower
		{
			get { return 1; }
		}

		/// <summary>
		/// 分割データ片ファイルの結合処理単位
		/// </summary>
		public decimal Commit
		{
			get
			{
				this.ConstructNetSetting();
				// The getter rebuilds NetSettingInfo before reading. The setter does not check the
				// value against Commit_Lower (1) or Commit_Upper (1000).
				return this.NetSettingInfo.Row.Commit;
			}
			set
			{
				this.NetSettingInfo.Row.Commit = value;
			}
		}

		/// <summary>
		/// 分割データ片ファイルの結合処理単位デフォルト値
		/// </summary>
		public decimal Commit_Default
		{
			// The default of 50 falls inside the 1 to 1000 range given by the next two properties.
			get { return 50; }
		}

		/// <summary>
		/// 分割データ片ファイルの結合処理単位最大値
		/// </summary>
		public decimal Commit_Upper
		{
			get { return 1000; }
		}

		/// <summary>
		/// 分割データ片ファイルの結合処理単位最小値
		/// </summary>
		public decimal Commit_Lower
		{
			get { return 1; }
		}

		/// <summary>
		///TimeOut
		/// </summary>
		public decimal TimeOut
		{
			get
			{
				this.ConstructNetSetting();
				// The getter rebuilds NetSettingInfo before reading. The setter stores the value
				// unchecked against TimeOut_Lower and TimeOut_Upper.
				return this.NetSettingInfo.Row.TimeOut;
			}
			set
			{
				this.NetSettingInfo.Row.TimeOut = value;
			}
		}

		/// <summary>
		/// TimeOutデフォルト値
		/// </summary>
		public decimal TimeOut_Default
		{
			// The default 600000 lies between the lower bound 1 and the upper bound 1800000
			// defined next.
			get { return 600000; }
		}

		/// <summary>
		/// TimeOut最大値
		/// </summary>
		public decimal TimeOut_Upper
		{
			get { return 1800000; }
		}

		/// <summary>
		/// TimeOut最小値
		/// </summary>
		public decimal TimeOut_Lower
		{
			get { return 1; }
		}

		/// <summary>
		/// 連続エラー時に実行するリトライ回数(画面上)
		/// </summary>
		public int GUIRetry
		{
			get
			{
				this.ConstructEnvSetting();
				return this.NetSettingInfo.Row.GUIRetry;
			}
			set
			{
				this.NetSettingInfo.Row.GUIRetry = value;
			}
		}

		/// <summary>
		///  連続エラー時に実行するリトライ回数(画面上)デフォルト値
		/// </summary>
		public int GUIRetry_Default
		{
			get { return 1; }
		}

		/// <summary>
		///  連続エラー時に実行するリトライ回数(画面上)最大値
		/// </summary>
		public int GUIRetry_Upper
		{
			get { return 1000; }
		}

		/// <summary>
		///  連続エラー時に実行するリトライ回数(画面上)最小値
		/// </summary>
		public int GUIRetry_Lower
		{
			// A lower bound of 0 allows a setting with no GUI retries at all.
			get { return 0; }
		}

		/// <summary>
		/// 連続エラー時に実行するリトライ回数
		/// </summary>
		public int Retry
		{
			get
			{
				this.ConstructNetSetting();
				// The getter rebuilds NetSettingInfo before reading. The setter stores any int,
				// including values outside 0 to 1000.
				return this.NetSettingInfo.Row.Retry;
			}
			set
			{
				this.NetSettingInfo.Row.Retry = value;
			}
		}

		/// <summary>
		/// 連続エラー時に実行するリトライ回数デフォルト値
		/// </summary>
		public int Retry_Default
		{
			// The default of 30 retries falls inside the 0 to 1000 range defined next.
			get { return 30; }
		}

		/// <summary>
		/// 連続エラー時に実行するリトライ回数最大値
		/// </summary>
		public int Retry_Upper
		{
			get { return 1000; }
		}

		/// <summary>
		/// 連続エラー時に実行するリトライ回数最小値
		/// </summary>
		public int Retry_Lower
		{
			get { return 0; }
		}

		/// <summary>
		/// リトライ間隔(msec)
		/// </summary>
		public decimal Interval
		{
			get
			{
				this.ConstructNetSetting();
				// The getter rebuilds NetSettingInfo before reading. The setter does not check the
				// value against the Interval bounds.
				return this.NetSettingInfo.Row.Interval;
			}
			set
			{
				this.NetSettingInfo.Row.Interval = value;
			}
		}

		/// <summary>
		/// リトライ間隔(msec)デフォルト値
		/// </summary>
		public decimal Interval_Default
		{
			// At the millisecond unit given in the summaries, 2000 is two seconds. The upper bound
			// of 1800000 is thirty minutes.
			get { return 2000; }
		}

		/// <summary>
		/// リトライ間隔(msec)最大値
		/// </summary>
		public decimal Interval_Upper
		{
			get { return 1800000; }
		}

		/// <summary>
		/// リトライ間隔(msec)最小値
		/// </summary>
		public decimal Interval_Lower
		{
			get { return 1; }
		}

		/// <summary>
		/// プロキシ使用フラグ
		/// </summary>
		public bool ProxyUse
		{
			get
			{
				this.ConstructNetSetting();
				// Only a stored 1 counts as enabled. Any other value, such as 0, 2 or -1, reads as
				// false.
				if( this.NetSettingInfo.Row.Proxy == 1 )
				{
					return true;
				}
				return false;
			}
			set
			{
				// The setter stores exactly 1 or 0, so a value written here always round-trips
				// through the getter's check.
				this.NetSettingInfo.Row.Proxy = Convert.ToSByte( value ? 1 : 0 ) ;
			}
		}

		/// <summary>
		/// プロキシホスト名
		/// </summary>
		public string Host
		{
			get
			{
				this.ConstructNetSetting();
				// This is the saved proxy host from the network store. DefaultHost below gives the
				// host taken from the Windows proxy setting instead.
				return this.NetSettingInfo.Row.Host;
			}
			set
			{
				this.NetSettingInfo.Row.Host = value;
			}
		}

		/// <summary>
		/// プロキシポート番号
		/// </summary>
		public decimal Port
		{
			get
			{
				this.ConstructNetSetting();
				return this.NetSettingInfo.Row.Port;
			}
			set
			{
				this.NetSettingInfo.Row.Port = value;
			}
		}

		/// <summary>
		/// プロキシユーザ名
		/// </summary>
		public string ProxyUserName
		{
			get
			{
				this.ConstructNetSetting();
				return this.NetSettingInfo.Row.ProxyUserName;
			}
			set
			{
				this.NetSettingInfo.Row.ProxyUserName = value;
			}
		}

		/// <summary>
		/// プロキシユーザパスワード
		/// </summary>
		public string ProxyPassword
		{
			get
			{
				this.ConstructNetSetting();
				return this.NetSettingInfo.Row.ProxyPassword;
			}
			set
			{
				this.NetSettingInfo.Row.ProxyPassword = value;
			}
		}

		/// <summary>
		/// デフォルトプロキシホスト
		/// </summary>
		public string DefaultHost
		{
			get  
			{ 
				// This comes from UriInfo, which is parsed once from the current user's Internet
				// Settings ProxyServer value, not from the stored row. A null UriInfo gives an
				// empty string.
				if( this.UriInfo != null )
				{
					return this.UriInfo.Host ;
				}
				return "";
			}
		}

		/// <summary>
		/// デフォルトポート番号
		/// </summary>
		public int DefaultPort
		{
			get  
			{ 
				if( this.UriInfo != null )
				{
					// This returns the parsed port; a URI built without one reports the scheme
					// default, 80 for http. A null UriInfo gives 0.
					return this.UriInfo.Port ;
				}
				return 0;
			}
		}

		/// <summary>
		/// 引数により、ユーティリティによる処理を行うかを判定する
		/// </summary>
		/// <returns> true : ユーティリティ起動 </returns>
		public bool CheckPridazoAppEnvironment()
		{
			//ユーティリティ起動ではないので、falseを戻す
			return false;
		}

		/// <summary>
		/// ベース年度の一覧を取得する
		/// </summary>
		/// <returns></returns>
		public int[] GetBasedYearList()
		{
			// The sequence is: load ParamInfo through a new GenericDS, check a new environment
			// object, build the extraction object, then ask it for years. Each step that fails
			// stores its own message in LastError and returns null.
			int[] Value = null ;
			try{
				//パラメータ含むハッシュテーブルを取得する為、汎用データベースアクセスクラスを作成する
				this.GenericDS = new MLWGenericDSClass( true );
				//ハッシュテーブルを取得
				if( this.GenericDS.LoadData( ref this.ParamInfo ) == false )
				{
					this.LastError = this.ErrorDefineInfo.GetErrorMessage( this.GenericDS.ErrorCode );
					return null ;
				}

				//MJSACELINKを継続して使用する環境なら、データ抽出クラスを作成する準備をする
				//ACELINK領域のあるなしや、インストールパスが取れるかどうかは@OpenEvidenceのチェックで済ませてあるので、
				//MJSACELINK環境情報アクセスクラスを新規作成してチェックを行う
				this.PridazoEnvInfo = new MLWPridazoEnvironmentClass() ;
				// A new environment object is checked on each call, so a failed check from an
				// earlier call does not carry over.
				if( this.PridazoEnvInfo.CheckEnvironment() == false )
				{
					this.LastError = this.PridazoEnvInfo.GetLastErrorMessage() ;
					return null ;
				}
				// This passes this class's forwarding methods as handlers. Background errors and
				// progress from extraction therefore reach the delegates given to the two-argument
				// constructor.
				this.PridazoDBExtractionInfo = new MLWPridazoDBExtractionClass( this.ParamInfo , this.PridazoEnvInfo ,
					new MSSSBackGroundErrorEvent( BackGroundError ), new MSSSBackGroundProgressEvent( BackGroundProgress ) ) ;

				//ベース年度の一覧を取得する
				Value = this.PridazoDBExtractionInfo.GetBasedYearList();
				// A null year list is reported with the extraction object's own message.
				if( Value == null )
				{
					this.LastError = this.PridazoDBExtractionInfo.GetLastErrorMessage() ;
					return Value;
				}
			}
			catch( Exception ex )
			{
				this.LastError = ex.Message;
				Value = null ;
			}
			return Value;
		}

		/// <summary>
		/// ACELINKのデータベース情報ファイルを取得する
		/// </summary>
		public MLWPridazoDBInfoDataSet GetPridazoDBInfo(
			MLWPridazoDatabaseClass.SystemClassified SystemGroup ,
			int BaseYear)
		{
			// Unlike GetBasedYearList, this reuses existing GenericDS and PridazoEnvInfo objects
			// and creates them only when null. The environment check itself still runs on every
			// call.
			MLWPridazoDBInfoDataSet Value = null ;
			try{
				//パラメータ含むハッシュテーブルを取得する為、汎用データベースアクセスクラスを作成する
				if( this.GenericDS == null )
				{
					this.GenericDS = new MLWGenericDSClass( true );
				}
				//ハッシュテーブルを取得
				if( this.GenericDS.LoadData( ref this.ParamInfo ) == false )
				{
					this.LastError = this.ErrorDefineInfo.GetErrorMessage( this.GenericDS.ErrorCode );
					return null ;
				}

				//MJSACELINKのデータベース情報ファイルを取得する
				if( this.PridazoEnvInfo == null )
				{
					this.PridazoEnvInfo = new MLWPridazoEnvironmentClass() ;
				}
				if( this.PridazoEnvInfo.CheckEnvironment() == false )
				{
					this.LastError = "PRIDAZO アプリケーション環境の確認に失敗しました。";
					return null ;
				}

				//ACELINK版か？チェック
				if( this.PridazoEnvInfo.ProductsType != MLWPridazoEnvironmentClass.PridazoProductsType.ACELINK_NAVI )
				{
					// Only the ACELINK_NAVI product type continues past this check. Any other
					// type, including an unknown one, stops with a fixed message.
					this.LastError = "ACELINK Navi がインストールされていません。" ;
					return null ;
				}

				this.PridazoDBExtractionInfo = new MLWPridazoDBExtractionClass( this.ParamInfo , this.PridazoEnvInfo ,
					new MSSSBackGroundErrorEvent( BackGroundError ), new MSSSBackGroundProgressEvent( BackGroundProgress ) ) ;

				//情報ファイルをダウンロードし、情報を取得する
				Value = this.PridazoDBExtractionInfo.PridazoDBExtraction( SystemGroup , BaseYear ) ;
				// A null extraction result is reported with a fixed message, not the extraction
				// object's own text.
				if( Value == null )
				{
					this.LastError = "PRIDAZO データベース情報の抽出に失敗しました。サービスが停止している可能性があります。" ;
					return null ;
				}

				//Dataセットを引数で渡して、データが更新されるようにする
				if( this.PridazoDBExtractionInfo.PridazoDBInfoDownload( ref Value ,this.AutoAdd ) == false )
				{
					// PridazoDBInfoDownload receives Value by ref, together with AutoAdd from
					// PridazoDatabaseSettingInfo. When it returns false, the whole result is
					// dropped and null is returned, even though Value already held extracted rows.
					this.LastError = "PRIDAZO データベース情報のダウンロードに失敗しました。";
					return null ;
				}
			}
			catch( Exception ex )
			{
				this.LastError = ex.Message;
				Value = null ;
			}
			return Value;
		}

		/// <summary>
		/// ACELINKとNAVIのシステム名取得
		/// </summary>
		/// <param name="SystemCode"></param>
		/// <param name="OptionCode"></param>
		/// <returns></returns>
		public string GetSystemPrefixSub( decimal SystemCode , decimal OptionCode )
		{
			string Value = String.Empty ;
			try{
				// This is a static lookup. If it throws, the method returns String.Empty and the
				// message goes to LastError.
				Value = MLWPridazoDatabaseClass.GetSystemName( SystemCode , OptionCode );
			}
			catch( Exception ex )
			{
				this.LastError = ex.Message;
				Value = String.Empty ;
			}
			return Value;
		}

		/// <summary>
		/// 西暦年を和暦年に変換する
		/// </summary>
		/// <returns></returns>
		public int JapanTypeBaseYear( int WorldTypeBaseYear)
		{
			try{
				// Only positive years are shifted, by subtracting 1988. For example, 1989 becomes
				// 1 and 2005 becomes 17. Zero or a negative input is returned unchanged, and the
				// subtraction cannot throw, so the catch is never reached with these inputs.
				if( WorldTypeBaseYear > 0 )
				{
					WorldTypeBaseYear = WorldTypeBaseYear - 1988;
				}

			}
			catch( Exception ex )
			{
				this.LastError = ex.Message;
				return WorldTypeBaseYear;
			}
			return WorldTypeBaseYear;
		}

		/// <summary>
		/// 引数で渡されたDataTableを、ACELINKのデータベース情報ファイルへUploadする
		/// </summary>
		/// <param name="PridazoDBInfo"></param>
		/// <returns></returns>
		public bool UploadPridazoDatabaseInfo(MLWPridazoDBInfoDataSet PridazoDBInfo )
		{
			// The preparation chain is the same as in GetPridazoDBInfo, with existing GenericDS
			// and PridazoEnvInfo objects reused. No product-type check is made before uploading.
			// Each failure stores a message in LastError and returns false.
			try{
				//パラメータ含むハッシュテーブルを取得する為、汎用データベースアクセスクラスを作成する
				if( this.GenericDS == null )
				{
					this.GenericDS = new MLWGenericDSClass( true );
				}
				//ハッシュテーブルを取得
				if( this.GenericDS.LoadData( ref this.ParamInfo ) == false )
				{
					this.LastError = this.ErrorDefineInfo.GetErrorMessage( this.GenericDS.ErrorCode );
					return false ;
				}

				//MJSACELINKを継続して使用する環境なら、データ抽出クラスを作成する準備をする
				//ACELINK領域のあるなしや、インストールパスが取れるかどうかは@OpenEvidenceのチェックで済ませてあるので、
				//MJSACELINK環境情報アクセスクラスを新規作成してチェックを行う
				if( this.PridazoEnvInfo == null )
				{
					this.PridazoEnvInfo = new MLWPridazoEnvironmentClass() ;
				}
				if( this.PridazoEnvInfo.CheckEnvironment() == false )
				{
					this.LastError = this.PridazoEnvInfo.GetLastErrorMessage() ;
					return false ;
				}

				this.PridazoDBExtractionInfo = new MLWPridazoDBExtractionClass( this.ParamInfo , this.PridazoEnvInfo ,
					new MSSSBackGroundErrorEvent( BackGroundError ), new MSSSBackGroundProgressEvent( BackGroundProgress ) ) ;

				//ACELINKのデータベース情報ファイルへUploadする
				if( this.PridazoDBExtractionInfo.PridazoDBInfoUpload( PridazoDBInfo ) == false )
				{
					this.LastError = this.PridazoDBExtractionInfo.GetLastErrorMessage();
					return false ;
				}
			}
			catch( Exception ex )
			{
				this.LastError = ex.Message;
				return false ;
			}
			return true ;
		}

		/// <summary>
		/// インストールされている製品がACELINKなのかNAVIなのか判定して、色を返す
		/// </summary>
		/// <returns></returns>
		public Color GetProductTypeColor()
		{
			// SystemColors.Control is the result for every failure path and for any product type
			// not mapped below.
			Color result = SystemColors.Control;
			try
			{
				if( this.PridazoEnvInfo == null )
				{
					this.PridazoEnvInfo = new MLWPridazoEnvironmentClass();
				}
				if( this.PridazoEnvInfo.CheckEnvironment() == false )
				{
					this.LastError = this.PridazoEnvInfo.GetLastErrorMessage();
					return SystemColors.Control ;
				}
				switch( this.PridazoEnvInfo.ProductsType )
				{
					case MLWPridazoEnvironmentClass.PridazoProductsType.PridazoProducts_Unknown:
					{
						result = SystemColors.Control;
						break;
					}
						//ACELINK_SS の場合
					case MLWPridazoEnvironmentClass.PridazoProductsType.PridazoProducts_ACELINK_Small:
					// Both ACELINK product types share WhiteSmoke, so they cannot be told apart by
					// colour.
					case MLWPridazoEnvironmentClass.PridazoProductsType.PridazoProducts_ACELINK:
						result = Color.WhiteSmoke;
						break;
						//Mint_Cloud の場合
					case MLWPridazoEnvironmentClass.PridazoProductsType.PridazoProducts_Mint_Cloud:
						result = Color.Lavender;
						break;
						//該当なし、不明の場合
					case MLWPridazoEnvironmentClass.PridazoProductsType.PridazoProducts_Undefined:
					// Undefined, and any value not listed, keeps the initial SystemColors.Control.
					default:
					{
						break;
					}
				}
			}
			catch( Exception ex )
			{
				this.LastError = ex.Message;
				return SystemColors.Control ;
			}
			return result;
		}

		/// <summary>
		/// ベース年度一覧を取得する
		/// </summary>
		/// <returns></returns>
		public int[] GetBasedYearsList()
		{
			// This follows the same steps as GetBasedYearList. The difference is that a null list
			// from the extraction object is returned without writing LastError.
			int[] Value = null ;
			try{
				//パラメータ含むハッシュテーブルを取得する為、汎用データベースアクセスクラスを作成する
				this.GenericDS = new MLWGenericDSClass( true );
				//ハッシュテーブルを取得
				if( this.GenericDS.LoadData( ref this.ParamInfo ) == false )
				{
					this.LastError = this.ErrorDefineInfo.GetErrorMessage( this.GenericDS.ErrorCode );
					return null ;
				}

				//MJSACELINKを継続して使用する環境なら、データ抽出クラスを作成する準備をする
				//ACELINK領域のあるなしや、インストールパスが取れるかどうかは@OpenEvidenceのチェックで済ませてあるので、
				//MJSACELINK環境情報アクセスクラスを新規作成してチェックを行う
				this.PridazoEnvInfo = new MLWPridazoEnvironmentClass() ;
				if( this.PridazoEnvInfo.CheckEnvironment() == false )
				{
					this.LastError = this.PridazoEnvInfo.GetLastErrorMessage() ;
					return null ;
				}

				this.PridazoDBExtractionInfo = new MLWPridazoDBExtractionClass( this.ParamInfo , this.PridazoEnvInfo , 
					new MSSSBackGroundErrorEvent( BackGroundError ), new MSSSBackGroundProgressEvent( BackGroundProgress ) ) ;
				//ベース年度の一覧を取得する
				Value = this.PridazoDBExtractionInfo.GetBasedYearList() ;
			}
			catch( Exception ex )
			{
				this.LastError = ex.Message;
				Value = null ;
			}
			return Value;
		}

		/// <summary>
		/// 非同期用WEBDAVクラスのインスタンスを生成する
		/// </summary>
		private void ConstructQueueClient()
		{
			//非同期用WEBDAVクラスを作る
			this.QueueClient = ( this.QueueClient == null ) ? new MSSSWebDavQueueClientClass() : this.QueueClient ;
		}

		/// <summary>
		/// 非同期用WEBDAVクラスを破棄する
		/// </summary>
		private void DestructQueueClient()
		{
			//非同期用WEBDAVクラスが作られているなら破棄する
			this.QueueClient = ( this.QueueClient != null ) ? null : this.QueueClient ;
		}
		
		/// <summary>
		/// バックグラウンドスレッドの開始設定を行う
		/// </summary>
		private void StartOfBackGroundThread()
		{
			try
			{
				// This registers this class's forwarding methods with the queue thread.
				// QueueClient is non-null after either constructor unless DestructQueueClient has
				// run since.
				this.QueueClient.QueueThreadStart( new MSSSBackGroundErrorEvent( BackGroundError ) , new MSSSBackGroundProgressEvent( BackGroundProgress ) ) ;
			}
			catch( Exception ex )
			{
				this.LastError = ex.Message ;
			}
		}

		/// <summary>
		/// バックグラウンドスレッドの終了設定を行う
		/// </summary>
		private void EndOfBackGroundThread()
		{
			try
			{
				// An exception here is recorded in LastError and otherwise swallowed, so callers
				// get no return value indicating whether the thread ended.
				this.QueueClient.QueueThreadEnd() ;
			}
			catch( Exception ex )
			{
				this.LastError = ex.Message ;
			}
		}

		/// <summary>
		/// リンクバックグラウンドエラー設定関数
		/// </summary>
		/// <param name="sender">送信オブジェクト</param>
		/// <param name="Error">エラーメッセージ</param>
		/// <param name="EventType">イベント内容</param>
		/// <param name="ErrorInfo">エラー詳細情報</param>
		private void BackGroundError( object sender , string Error , MSSSBaseMessageQueueDataClass.MessageType EventType , string ErrorInfo )
		{
			// This requires an instance built with the two-argument constructor. Otherwise the
			// delegate field is null, and invoking it throws NullReferenceException in the calling
			// thread.
			this.BackGroundErrorEvent( sender , Error , EventType , ErrorInfo ) ;
		}

		/// <summary>
		/// リンクバックグラウンド進捗状況を取得する
		/// </summary>
		/// <param name="sender">送信オブジェクト</param>
		/// <param name="EventType">イベント内容</param>
		/// <param name="NowCount">現在件数</param>
		/// <param name="MaxNum">最大件数</param>
		/// <param name="EventInfo">イベント情報。今後の拡張用として</param>
		private void BackGroundProgress( object sender , MSSSBaseMessageQueueDataClass.MessageType EventType , int NowCount , int MaxNum , string EventInfo )
		{
			// This has the same precondition as BackGroundError: the progress delegate is only set
			// by the two-argument constructor.
			this.BackGroundProgressEvent( sender , EventType , NowCount , MaxNum , EventInfo ) ;
		}

		/// <summary>
		///基準年番号の配列
		/// </summary>
		public int[] ExtractionBasedYearList
		{
			// Unlike GetBasedYearList, this getter reports failures by throwing an Exception that
			// carries the message, and never writes LastError. Each read reloads parameters and
			// rebuilds the environment and extraction objects.
			get
			{
				//パラメータ含むハッシュテーブルを取得する為、汎用データベースアクセスクラスを作成する
				this.GenericDS = new MLWGenericDSClass( true );
				//ハッシュテーブルを取得
				if( this.GenericDS.LoadData( ref this.ParamInfo ) == false )
				{
					throw new Exception( this.ErrorDefineInfo.GetErrorMessage( this.GenericDS.ErrorCode ) ); 
				}

				//MJSACELINKを継続して使用する環境なら、データ抽出クラスを作成する準備をする
				//ACELINK領域のあるなしや、インストールパスが取れるかどうかは@OpenEvidenceのチェックで済ませてあるので、
				//MJSACELINK環境情報アクセスクラスを新規作成してチェックを行う
				this.PridazoEnvInfo = new MLWPridazoEnvironmentClass() ;
				if( this.PridazoEnvInfo.CheckEnvironment() == false )
				{
					throw new Exception( this.PridazoEnvInfo.GetLastErrorMessage() ) ;
				}

				this.PridazoDBExtractionInfo = new MLWPridazoDBExtractionClass( this.ParamInfo , this.PridazoEnvInfo , 
					new MSSSBackGroundErrorEvent( BackGroundError ), new MSSSBackGroundProgressEvent( BackGroundProgress ) ) ;
				
				//ベース年度の一覧を取得する
				//基準年番号の配列を取得
				if( this.PridazoDBExtractionInfo.GetBasedYearList() == null )
				{
					return new int[1];	//配列が未生成だと、配列比較時に例外が発生するのを回避する為、生成する
				}
				// The null test above and this returned array come from two separate
				// GetBasedYearList calls on the same extraction object.
				return this.PridazoDBExtractionInfo.GetBasedYearList() ;	//基準年番号の配列
			}
		}

		/// <summary>
		/// MJSシステム識別子
		/// </summary>
		public string PRIDAZOSystemFlag
		{
			get
			{
				// This reads and writes the current EnvSettingInfo row without rebuilding it,
				// unlike most environment getters.
				return this.EnvSettingInfo.Row.PRIDAZOSystemFlag;
			}
			set
			{
				this.EnvSettingInfo.Row.PRIDAZOSystemFlag = value;
			}
		}

		/// <summary>
		/// バックアップ管理情報の自動登録
		/// </summary>
		public bool AutoAdd
		{
			get
			{
				// This reads the current PridazoDatabaseSettingInfo row without rebuilding it.
				// GetPridazoDBInfo passes this value to PridazoDBInfoDownload.
				return this.PridazoDatabaseSettingInfo.Row.AutoAdd;
			}
			set
			{
				this.PridazoDatabaseSettingInfo.Row.AutoAdd = value;
			}
		}

		/// <summary>
		/// ドライブの列挙
		/// </summary>
		/// <returns></returns>
		public string[] GetLogicalDrives()
		{
			try
			{
				// Entries keep their trailing separator, for example C:\; GetLogicalDrives2 strips
				// it.
				return Environment.GetLogicalDrives();
			}
			catch(Exception ex)
			{
				LastError = ex.Message;
				return null;
			}
		}

		/// <summary>
		/// ドライブの列挙
		/// </summary>
		/// <returns></returns>
		public string[] GetLogicalDrives2()
		{
			// This call sits outside the try, so an exception from drive enumeration reaches the
			// caller; only the loop below is guarded.
			string[] drives = Environment.GetLogicalDrives();
			try
			{
				for( int i = 0; i < drives.Length; i++ )
				{
					// Every backslash is removed, so C:\ becomes C:.
					drives[i] = drives[i].Replace( "\\" , String.Empty );
				}
				return drives;
			}
			catch(Exception ex)
			{
				LastError = ex.Message;
				return null;
			}
		}

		/// <summary>
		/// ドライブ情報チェック(GetLogicalDrivesメソッド)
		/// </summary>
		public bool DriveCheckFlg
		{
			set
			{
				// The setter writes to the current row, while the getter below rebuilds
				// EnvSettingInfo first.
				EnvSettingInfo.Row.DriveCheckFlg = value;
			}
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.DriveCheckFlg;
			}
		}

		/// <summary>
		/// ドライブの列挙
		/// </summary>
		/// <returns></returns>
		public string[] GetLogicalDrives3()
		{
			// GetDrives sits outside the try, so an exception from it propagates. The result array
			// is sized to the drive count, giving one entry per drive in the same order.
			System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
			string[] result = new string[drives.Length];
			int i = 0;
			try
			{
				foreach( System.IO.DriveInfo drive in drives )
				{
					string str = drive.Name;
					// "C:\" becomes "C:"; on Mono the root "/" becomes "" (the tree appends "\", and "/\" would read as a UNC path).
					str = str.Replace( "\\" , String.Empty ).TrimEnd( System.IO.Path.DirectorySeparatorChar );
					result[i] = str;
					i++;
				}
				return result;
			}
			catch(Exception ex)
			{
				LastError = ex.Message;
				return null;
			}
		}


		/// <summary>
		/// ドライブの種類
		/// </summary>
		/// <param name="Drive"></param>
		/// <returns></returns>
		public DriveType GetDriveTypeEx( string Drive )
		{
			try
			{
				// The raw Win32 code is cast straight to DriveType. A code outside 0 to 6 still
				// casts to an unnamed enum value rather than throwing.
				return (DriveType)GetDriveType(Drive);
			}
			catch(Exception ex)
			{
				LastError = ex.Message;
				return DriveType.UNKNOWN;
			}
		}

		/// <summary>
		/// ドライブの種類を返す。
		/// </summary>
		/// <param name="nDrive">ドライブのパス</param>
		/// <returns>ドライブの種類</returns>
		[DllImport("kernel32.dll", EntryPoint="GetDriveType", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern int GetDriveType(
			[MarshalAs(UnmanagedType.LPTStr)] 
			string nDrive); 

		/// <summary>
		/// バックアップディレクトリを一覧から取り除く
		/// </summary>
		/// <param name="DirectoryList"></param>
		/// <param name="TargetDirectory"></param>
		public void RemoveBackupDirectory( ArrayList DirectoryList, string TargetDirectory )
		{
			try
			{
				for( int i = 0; ( i < DirectoryList.Count ); i++ )
				{
					// CompareTo gives a culture-sensitive, case-sensitive comparison. Only the
					// first matching entry is removed, because the loop breaks at once. A null
					// TargetDirectory throws, and the exception ends up in LastError with the list
					// untouched.
					if( 0 == TargetDirectory.CompareTo( Convert.ToString( DirectoryList[i] ) ) )
					{
						DirectoryList.Remove ( DirectoryList[i] );
						break;
					}
				}

			}
			catch(Exception ex)
			{
				LastError = ex.Message;
			}

		}

		/// <summary>
		/// バックアップディレクトリを取得する
		/// </summary>
		/// <param name="BackupDirectories"></param>
		/// <returns></returns>
		public bool GetBackupDirectories(out string[] BackupDirectories)
		{
			BackupDirectories = null;
			try
			{
				// DirSettingInfo is rebuilt on every call, using the install path when BaseInfo
				// has one. This makes the list come from the store, not from an earlier in-memory
				// object.
				if( this.BaseInfo.InstallPath == null )
				{
					this.DirSettingInfo = new MLWFundamentalDSClass();
				}
				else
				{
					this.DirSettingInfo = new MLWFundamentalDSClass( this.BaseInfo.InstallPath );
				}
				ArrayList DirParams = null;
				if( this.DirSettingInfo.GetParams( ref DirParams ) == false )
				{
					LastError = ErrorDefineInfo.GetErrorMessage( DirSettingInfo.ErrorCode );
					return false;
				}
				// The output array has one path per stored DirectorySetting, in store order; an
				// empty store yields an empty array and true.
				BackupDirectories = new string[DirParams.Count];
				for( int i = 0; i < DirParams.Count; i ++ )
				{
					MLWFundamentalDSClass.DirectorySetting info = (MLWFundamentalDSClass.DirectorySetting)DirParams[i];
					BackupDirectories[i] = info.BackupPath;
				}
			}
			catch(Exception ex)
			{
				LastError = ex.Message;
				return false;
			}
			return true;
		}

		/// <summary>
		/// バックアップディレクトリを登録する
		/// </summary>
		/// <param name="BackupDirectories"></param>
		/// <returns></returns>
		public bool SetBackupDirectory(ArrayList BackupDirectories)
		{
			// A null BackupDirectories throws here, before the try, so the NullReferenceException
			// reaches the caller.
			ArrayList DirParams = new ArrayList( BackupDirectories.Count );

			try
			{
				for( int i = 0; i < BackupDirectories.Count; i ++ )
				{
					// Assigning BackupPath on an unassigned local struct compiles only because
					// that is the struct's only field, which makes the struct definitely assigned
					// before it is added.
					MLWFundamentalDSClass.DirectorySetting Struct;
					Struct.BackupPath = Convert.ToString( BackupDirectories[i] );
					DirParams.Add( Struct );
				}

				// 保存処理
				if( this.BaseInfo.InstallPath == null )
				{
					// The store object is rebuilt just before saving, in the same way as
					// GetBackupDirectories, so both methods address the same install-path
					// location.
					this.DirSettingInfo = new MLWFundamentalDSClass();
				}
				else
				{
					this.DirSettingInfo = new MLWFundamentalDSClass( this.BaseInfo.InstallPath );
				}
				if( this.DirSettingInfo.SetParams( DirParams ) == false )
				{
					LastError = ErrorDefineInfo.GetErrorMessage( DirSettingInfo.ErrorCode );
					return false;
				}

			}
			catch(Exception ex)
			{
				LastError = ex.Message;
				return false;
			}
			return true;
		}

		/// <summary>
		/// フィルタ設定情報を読み込む
		/// </summary>
		public void LoadFilterSetting()
		{
			// Filters load only once per FilterArray lifetime. Later calls are no-ops until
			// SaveFilterSetting clears FilterArray.
			if( this.FilterArray == null )
			{
				this.FilterArray = new ArrayList();
				this.FilterSetting.GetParams( ref this.FilterArray );
				
				this.FilterNoFilePathList = null;
				this.FilterFilePathOnlyList = null;

				this.FilterNoFilePathList = new ArrayList();
				this.FilterFilePathOnlyList = new ArrayList();

				foreach( MLWFundamentalFSClass.FilterSetting param in this.FilterArray )
				{
					// Records not in FilePathOnly mode, and FilePathOnly records whose type is
					// Path, go to FilterNoFilePathList as they are. Only the remaining
					// FilePathOnly records are wrapped in FilePathFilterClass.
					if( param.nMode != MLWFundamentalFSClass.FilterMode.FilePathOnly )
					{
						this.FilterNoFilePathList.Add( param );
					}
					else if( param.nType == MLWFundamentalFSClass.FilterType.Path )
					{
						this.FilterNoFilePathList.Add( param );
					}
					else
					{
						// Each wrapper holds one filter record. The later Sort depends on how
						// FilePathFilterClass compares its instances.
						FilePathFilterClass so_temp = new FilePathFilterClass();
                        so_temp.filterInfo = param;
						this.FilterFilePathOnlyList.Add( so_temp );
					}
				}

				if( this.FilterFilePathOnlyList.Count > 0 )
				{
					// ArrayList.Sort orders the wrappers through their own comparison. An empty
					// list is not sorted.
					this.FilterFilePathOnlyList.Sort();
				}
			}
		}

		/// <summary>
		/// フィルタ設定情報を保存する
		/// </summary>
		/// <param name="alFilter"></param>
		public void SaveFilterSetting( ref ArrayList alFilter )
		{
			// After saving, FilterArray is set to null so that LoadFilterSetting re-reads the
			// store and rebuilds both partition lists from what was just written.
			this.FilterSetting.SetParams( alFilter );

			this.FilterArray = null;
			this.LoadFilterSetting();
		}

		/// <summary>
		/// 指定ファイルがバックアップ対象となるかを判定する
		/// </summary>
		/// <param name="checkPath"></param>
		/// <returns></returns>
		public bool IsBackupTaregetPath( string[] targetBackupDirs, string checkPath )
		{
			// パスを取る
			string[] checkPathArray = checkPath.Split( new string[]{@"\"}, System.StringSplitOptions.None );
			// The comparison is case-insensitive, component by component. For example, target
			// C:\Data splits to C: and Data, and matches C:\data\a.txt but not C:\DataX\a.txt. A
			// target ending in a backslash has an empty last component, so it only matches paths
			// whose component at that position is also empty.
			bool result = false;
			foreach( string targetBackupDir in targetBackupDirs )
			{
				string[] targetPathArray = targetBackupDir.Split( new string[]{@"\"}, System.StringSplitOptions.None );
				// A target with more components than the checked path cannot be its ancestor, and
				// this length test also keeps the inner loop inside checkPathArray's bounds.
				if( targetPathArray.Length <= checkPathArray.Length )
				{
					bool check = true;
					// チェック数はターゲットパス構成数
					for( int j = 0; j < targetPathArray.Length; j ++ )
					{
						if( String.Compare( targetPathArray[j], checkPathArray[j], true ) != 0 )
						{
							check = false;
							break;
						}
					}
					if( check )
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// フィルター対象フォルダが判定対象フォルダかを判定する。
		/// </summary>
		/// <param name="filterPath"></param>
		/// <param name="checkPath"></param>
		/// <returns></returns>
		public bool IsFilterInPath( string filterPath, string checkPath )
		{
			// パスを取る
			string[] checkPathArray = checkPath.Split( new string[]{@"\"}, System.StringSplitOptions.None );
			// This is a single-filter version of IsBackupTaregetPath, with the same
			// case-insensitive component-prefix rule. For example, filter C:\Data matches C:\Data
			// and C:\Data\Sub.
			string[] filterPathArray = filterPath.Split( new string[]{@"\"}, System.StringSplitOptions.None );
			bool result = false;

			// A filter path with more components than the checked path can never be its prefix,
			// and this early return keeps the loop in bounds.
			if( filterPathArray.Length > checkPathArray.Length ) { return result; }

			bool check = true;
			// チェック数はフィルターパス構成数
			for( int j = 0; j < filterPathArray.Length; j++ )
			{
				if( String.Compare( filterPathArray[j], checkPathArray[j], true ) != 0 )
				{
					check = false;
					break;
				}
			}
			if( check ){ result = true; }

			return result;
		}

		/// <summary>
		/// 指定ファイルのルートフォルダがバックアップ対象となるかを判定する
		/// </summary>
		/// <param name="checkPath"></param>
		/// <returns></returns>
		public bool IsBackupTaregetRootPath( string[] targetBackupDirs, string checkPath )
		{
			// Only a whole-string, case-insensitive match counts here. C:\Data matches c:\data but
			// not C:\Data\ or any subfolder.
			bool result = false;
			foreach( string targetBackupDir in targetBackupDirs )
			{
				if( String.Compare( targetBackupDir, checkPath, true ) == 0 )
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// ツリー上のノードを検索するメソッド
		/// </summary>
		/// <param name="treeNodes">検索を開始するノードコレクション</param>
		/// <param name="fullPath">検索するノードへのフルパス</param>
		/// <returns>検索ノードが見つかったら Node オブジェクト,見つからなかったら null</returns>
		public TreeNode FindTreeNode( TreeNodeCollection treeNodes,string fullPath )
		{
			// TreeNodeCollection.Find searches node Name keys, not FullPath, across all
			// descendants. Nodes must therefore be named with their full path for this lookup to
			// find them.
			TreeNode[] nodes = treeNodes.Find( fullPath, true );
			// Find returns an empty array when nothing matches; the Length test below turns that
			// into null. When several nodes share the key, the first found is returned.
			if( nodes == null )
				return null;

			if( nodes.Length > 0 )
				return nodes[0];

			return null;
		}

		/// <summary>
		/// 指定した2つのディレクトリで、完全一致か、片方が親に、もう片方が子に属する場合true、属さない場合falseを返す。
		/// </summary>
		/// <param name="pathA"></param>
		/// <param name="pathB"></param>
		/// <returns></returns>
		public bool IsRepeatDirectory( string pathA, string pathB )
		{
			try
			{
				//Aの最後の文字が\であれば消去
				if( pathA.EndsWith( @"\" ) )
				{
					// One trailing backslash is trimmed from each path so that C:\Data\ and
					// C:\Data compare alike, and a root such as C:\ becomes C:.
					pathA = pathA.Remove( pathA.Length - 1, 1 );
				}

				//Bの最後の文字が\であれば消去
				if( pathB.EndsWith( @"\" ) )
				{
					pathB = pathB.Remove( pathB.Length - 1, 1 );
				}

				string Val = String.Empty;

				//AにBが含まれているか？
				Val = pathA.Replace( pathB, String.Empty );
				// Replace removes every occurrence of pathB, and a shorter result means pathB
				// occurred in pathA. For example, A C:\Data\Sub with B C:\Data leaves \Sub, which
				// starts with a backslash, so A is a child: true. A C:\DataX with B C:\Data leaves
				// X, which is not treated as a child.
				if( Val.Length != pathA.Length )
				{
					//AはBの部分文字列で完全に一致する
					if( Val == String.Empty )
					{
						this.LastError = IS_SELECTED_DIRECTORY;
						return true;
					}
					//Aは「Bフォルダ」＋「\」なので子フォルダ
					if( Val[0] == '\\' )
					{
						this.LastError = IS_SELECTED_DIRECTORY;
						return true;
					}
				}
			
				//BにAが含まれているか？
				Val = pathB.Replace( pathA, String.Empty );
				// This mirrors the check above with the roles swapped, so the order of the
				// arguments does not matter. Equal paths already returned true in the first block.
				if( Val.Length != pathB.Length )
				{
					//BはAの部分文字列で完全に一致する
					if( Val == String.Empty )
					{
						this.LastError = IS_SELECTED_DIRECTORY;
						return true;
					}
					//Bは「Aフォルダ」＋「\」なので子フォルダ
					if( Val[0] == '\\' )
					{
						this.LastError = IS_SELECTED_DIRECTORY;
						return true;
					}
				}
			}
			catch(Exception ex)
			{
				// Any exception counts as a conflict. This includes the ArgumentException that
				// String.Replace throws when the path to remove is empty, so an empty path is
				// always reported as overlapping.
				LastError = ex.Message;
				return true;
			}

			return false;
		}

		/// <summary>
		/// 指定したディレクトリがルートディレクトリの場合true，そうでない場合はfalseを返す。
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public bool IsRootDirectory( string path )
		{
			try
			{
				//最後の文字が\であれば消去
				if( path.EndsWith( @"\" ) )
				{
					// After one trailing backslash is trimmed, a drive root such as C:\ ends in a
					// colon and is reported as root. A UNC share path never ends in a colon, so it
					// is not reported as root here.
					path = path.Remove( path.Length - 1, 1 );
				}
				//ルートディレクトリの場合true
				if( path.EndsWith( ":" ) )
				{
					this.LastError = IS_ROOT_DIRECTORY;
					return true;
				}
			}
			catch(Exception ex)
			{
				LastError = ex.Message;
				return true;
			}
			return false;
		}

		/// <summary>
		/// 機能　：フォルダのバックアップ対象可否判定処理
		/// 引数　：Drive		[I] ：対象フォルダ名
		/// 戻り値：判定結果：true(可)、false(不可)
		/// </summary>
		/// <param name="Drive"></param>
		/// <returns></returns>
		public bool IsFixed( string Drive )
		{
			try
			{
				//最後の文字が\であれば消去
				if (Drive.EndsWith(@"\"))
				{
					// One trailing backslash is trimmed, so C:\ is queried as C:.
					Drive = Drive.Remove( Drive.Length - 1, 1 );
				}

				// Any type not listed, in practice FIXED, falls through to true. Every rejected
				// type leaves its own message in LastError.
				switch( this.GetDriveTypeEx( Drive ) )
				{
					case DriveType.CD_ROM:
						this.LastError = IS_CD_DRIVE;
						return false;
					case DriveType.NO_ROOT_DIR:
						this.LastError = IS_NO_ROOT;
						return false;
					case DriveType.RAM_DISK:
						this.LastError = IS_RAM_DRIVE;
						return false;
					case DriveType.REMOTE:
						this.LastError = IS_REMOTE_DRIVE;
						return false;
					case DriveType.REMOVABLE:
						this.LastError = IS_REMOVABLE;
						return false;
					case DriveType.UNKNOWN:
						this.LastError = IS_UNKNOWN;
						return false;
				}
			}
			catch(Exception ex)
			{
				LastError = ex.Message;
				return false;
			}

			return true;
		}

		/// <summary>
		/// These are Win32 SHGetFileInfo flag bits. GetFileInfo combines ICON, SMALLICON and
		/// TYPENAME into 0x501, requesting a small icon handle and the type name.
		/// </summary>
		public const uint SHGFI_ICON = 0x100;
		public const uint SHGFI_DISPLAYNAME = 0x200;
		public const uint SHGFI_TYPENAME = 0x400;
		public const uint SHGFI_LARGEICON = 0x0;
		public const uint SHGFI_SMALLICON = 0x1;

		/// <summary>
		/// ファイル情報を取得する
		/// </summary>
		[DllImport("shell32.dll", EntryPoint="SHGetFileInfo")]
		public static extern IntPtr SHGetFileInfo( string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags );

		[DllImport("user32.dll", EntryPoint="DestroyIcon")]
		private static extern bool DestroyIcon( IntPtr hIcon );

		/// <summary>
		/// 指定したパスのファイル情報を取得する
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public SHFILEINFO GetFileInfo( string path , out IntPtr hGlobal )
		{
			hGlobal = IntPtr.Zero;
			SHFILEINFO shfi = new SHFILEINFO();
			// The handle returned by SHGetFileInfo is not examined; the caller reads the filled
			// structure instead. The path is passed with no file attributes.
			IntPtr ptr = SHGetFileInfo( path, 0, ref shfi, (uint)Marshal.SizeOf(shfi),
				SHGFI_ICON | SHGFI_SMALLICON | SHGFI_TYPENAME );
			// The icon handle is handed back through hGlobal. The caller owns it and must pass it
			// to ReleaseShellObject, or the handle stays allocated.
			hGlobal = shfi.hIcon;
			return shfi;
		}

		/// <summary>
		/// 指定したIconを解放する
		/// </summary>
		/// <param name="hGlobal"></param>
		public void ReleaseShellObject( IntPtr hGlobal )
		{
			// DestroyIcon's boolean result is discarded, so a failed release goes unreported.
			DestroyIcon( hGlobal );
		}

		/// <summary>
		/// スケジュール登録可否スケジュールスロットを分?時?日?月?で設定します。
		/// </summary>
		public static bool[] ScheduleFlg = new bool[0];
	 
		/// <summary>
		/// スケジュールを登録
		/// </summary>
		/// <param name="AccountUser">アカウント</param>
		/// <param name="AccountPassword">アカウントパスワード</param>
		/// <param name="ScheduleID">スケジュールID</param>
		/// <param name="ScheduleType">スケジュールタイプ</param>
		/// <param name="ScheduleComment">スケジュールコメント</param>
		/// <param name="ScheduleInterval">スケジュール実行間隔</param>
		/// <param name="ScheduleStartDateTime">スケジュール開始日時</param>
		/// <param name="ExecDayOfWeeks">実行曜日セット</param>
		/// <param name="ExecMonths">実行月セット</param>
		/// <returns></returns>
		public bool AddSchedule(string AccountUser, string AccountPassword, decimal ScheduleID, sbyte ScheduleType, 
			string ScheduleComment, decimal ScheduleInterval, DateTime ScheduleStartDateTime, 
			bool[] ExecDayOfWeeks, bool[] ExecMonths)
		{
			return true;
		}

		/// <summary>
		/// スケジュール削除
		/// </summary>
		/// <param name="ScheduleID">キーとなるスケジュールID</param>
		/// <returns>スケジュール削除値</returns>
		public bool DeleteSchedule(int ScheduleID)
		{
			return true;
		}

		/// <summary>
		/// アカウント
		/// </summary>
		public string AccountUser
		{
			get
			{
				// AccountUser, AccountPassword, SavePassword, Login and LoginPassword read the
				// current EnvSettingInfo row without rebuilding it.
				return this.EnvSettingInfo.Row.AccountUser;
			}
			set
			{
				this.EnvSettingInfo.Row.AccountUser = value;
			}
		}

		/// <summary>
		/// アカウントパスワード
		/// </summary>
		public string AccountPassword
		{
			get
			{
				return this.EnvSettingInfo.Row.AccountPassword;
			}
			set
			{
				this.EnvSettingInfo.Row.AccountPassword = value;
			}
		}

		/// <summary>
		/// パスワードの保存
		/// </summary>
		public bool SavePassword
		{
			get
			{
				return this.EnvSettingInfo.Row.SavePassword;
			}
			set
			{
				this.EnvSettingInfo.Row.SavePassword = value;
			}
		}
		
		/// <summary>
		/// タスク名のベースを取得する
		/// </summary>
		private string TaskName
		{
			get
			{
				// This always yields the fixed text SSS3- followed by the literal word ScheduleID.
				return MLWChildLibrary04Class.TASKNAME + "ScheduleID";
			}
		}

		/// <summary>
		/// バックアップモジュールの存在するディレクトリ
		/// </summary>
		private string ExecModulePath
		{
			get
			{
				// Plain concatenation. For example, install path D:\App gives
				// D:\App\MLWBackup.exe, and a null install path gives \MLWBackup.exe.
				return this.BaseInfo.InstallPath + @"\" + MLWChildLibrary04Class.BACKUP_MODULE_NAME;
			}
		}

		/// <summary>
		/// ログイン
		/// </summary>
		public sbyte Login
		{
			get
			{
				return this.EnvSettingInfo.Row.Login;
			}
			set
			{
				this.EnvSettingInfo.Row.Login = value;
			}
		}

		/// <summary>
		/// ログインパスワード
		/// </summary>
		public string LoginPassword
		{
			get
			{
				return this.EnvSettingInfo.Row.LoginPassword;
			}
			set
			{
				this.EnvSettingInfo.Row.LoginPassword = value;
			}
		}
		
		/// <summary>
		/// The IS_ messages are written to LastError by IsFixed, IsRootDirectory and
		/// IsRepeatDirectory when they reject a folder.
		/// </summary>
		private const string IS_CD_DRIVE		= "CD ドライブ はバックアップフォルダとして有効なフォルダではありません。";
		private const string IS_NO_ROOT			= "ルートなしディレクトリ はバックアップフォルダとして有効なフォルダではありません。";
		private const string IS_RAM_DRIVE		= "RAM ドライブ はバックアップフォルダとして有効なフォルダではありません。";
		private const string IS_REMOTE_DRIVE	= "ネットワークドライブ はバックアップフォルダとして有効なフォルダではありません。";
		private const string IS_REMOVABLE		= "リムーバブルディスク はバックアップフォルダとして有効なフォルダではありません。";
		private const string IS_UNKNOWN			= "不明なドライブ はバックアップフォルダとして有効なフォルダではありません。";
		private const string IS_ROOT_DIRECTORY	= "ルートディレクトリ はバックアップフォルダとして有効なフォルダではありません。";
		private const string IS_SELECTED_DIRECTORY	= "既に設定されている参照ディレクトリと重複しています。";
		private const string TASKNAME			= "SSS3-";
		private const string BACKUP_MODULE_NAME = "MLWBackup.exe";

		/// <summary>
		/// インストールパスを取得する
		/// </summary>
		public string InstallPath
		{
			// This is read by both constructors when creating FilterSetting, so BaseInfo must
			// already exist when it is called.
			get{ return this.BaseInfo.InstallPath ; }
		}

		/// <summary>
		/// バックアップ実行前パス
		/// </summary>
		public string BeforeExecPath
		{
			get
			{
				// Like most environment getters, this rebuilds EnvSettingInfo before reading,
				// while the setter writes to the current row.
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.BeforeExecPath;
			}
			set
			{
				this.EnvSettingInfo.Row.BeforeExecPath = value;
			}
		}

		/// <summary>
		/// バックアップ終了後実行パス
		/// </summary>
		public string AfterExecPath
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.AfterExecPath;
			}
			set
			{
				this.EnvSettingInfo.Row.AfterExecPath = value;
			}
		}

		/// <summary>
		/// 一時ファイルディレクトリ
		/// </summary>
		public string TempDir
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.TempDir;
			}
			set
			{
				this.EnvSettingInfo.Row.TempDir = value;
			}
		}

		/// <summary>
		/// バージョンチェック機能の利用可否
		/// </summary>
		public bool VersionCheck
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.VersionCheck;
			}
			set
			{
				this.EnvSettingInfo.Row.VersionCheck = value;
			}
		}

		/// <summary>
		/// アプリケーション自動再開機能の使用可否フラグ
		/// </summary>
		public bool RestartWebDAV
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.RestartWebDAV;
			}
			set
			{
				this.EnvSettingInfo.Row.RestartWebDAV = value;
			}
		}

		/// <summary>
		/// WebDAV自動再開時の再開待ち時間(ms)
		/// </summary>
		public decimal RestartDelayTime
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.RestartDelayTime;
			}
			set
			{
				this.EnvSettingInfo.Row.RestartDelayTime = value;
			}
		}

		/// <summary>
		/// WebDAV自動再開時の再開待ち時間(ms)初期値
		/// </summary>
		public decimal RestartDelayTime_Default
		{
			// This is a starting value only; RestartDelayTime's setter stores whatever is given.
			get	{ return 1000 ; }
		}

		/// <summary>
		/// ファイルアーカイブの保持世代数
		/// </summary>
		public int KeepGenerations
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.KeepGenerations;
			}
			set
			{
				this.EnvSettingInfo.Row.KeepGenerations = value;
			}
		}

		/// <summary>
		/// 最大レポート行数
		/// </summary>
		public decimal ReportLineMax
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.ReportLineMax;
			}
			set
			{
				this.EnvSettingInfo.Row.ReportLineMax = value;
			}
		}

		/// <summary>
		/// レポートファイルの保管日数
		/// </summary>
		public int ReportSaveDateMax
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.ReportSaveDateMax;
			}
			set
			{
				this.EnvSettingInfo.Row.ReportSaveDateMax = value;
			}
		}
		/// <summary>
		/// ファイルアーカイブ機能の初期値
		/// </summary>
		public int DefaultKeepGenerations
		{
			// Like the other Default properties, this returns a constant and is not written to any
			// row by this class.
			get	{ return 2 ; }
		}

		/// <summary>
		/// 最大レポート行数の初期値
		/// </summary>
		public decimal DefaultReportLineMax
		{
			// The default of 2000 lies between ReportLineMax_Lower (100) and ReportLineMax_Upper
			// (100000).
			get	{ return 2000 ; }
		}

		/// <summary>
		/// 最大レポート行数の上限値
		/// </summary>
		public decimal ReportLineMax_Upper
		{
			get	{ return 100000 ; }
		}

		/// <summary>
		/// 最大レポート行数の下限値
		/// </summary>
		public decimal ReportLineMax_Lower
		{
			get	{ return 100 ; }
		}

		/// <summary>
		/// レポートファイルの保管日数の初期値
		/// </summary>
		public int DefaultReportSaveDateMax
		{
			get	{ return 60 ; }
		}

		/// <summary>
		/// レポートファイルの保管日数の上限値
		/// </summary>
		public int ReportSaveDateMax_Upper
		{
			// 3650 days is ten years of 365 days. With the lower bound of 1 and the default of 60,
			// the setter still does no range check.
			get	{ return 3650; }
		}

		/// <summary>
		/// レポートファイルの保管日数の下限値
		/// </summary>
		public int ReportSaveDateMax_Lower
		{
			get	{ return 1 ; }
		}

		/// <summary>
		/// ベリファイ時の作業用ファイル処理中断フラグ
		/// </summary>
		public bool Verification
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.Verification;
			}
			set
			{
				this.EnvSettingInfo.Row.Verification = value;
			}
		}

		/// <summary>
		/// 圧縮モード
		/// </summary>
		public int ArchiveMode
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.ArchiveMode;
			}
			set
			{
				this.EnvSettingInfo.Row.ArchiveMode = value;
			}
		}

		/// <summary>
		/// 未実行Ｅメール通知
		/// </summary>
		public bool SkipUnfinishFlag
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.SkipUnfinishFlag;
			}
			set
			{
				this.EnvSettingInfo.Row.SkipUnfinishFlag = value;
			}
		}

		/// <summary>
		/// 自動シャットダウン
		/// </summary>
		public bool AutoShutdownFlag
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.AutoShutdownFlag;
			}
			set
			{
				this.EnvSettingInfo.Row.AutoShutdownFlag = value;
			}
		}

		/// <summary>
		/// E-mail使用モード
		/// </summary>
		public bool EMailUse
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.EMailFlag;
			}
			set
			{
				this.EnvSettingInfo.Row.EMailFlag = value;
			}
		}

		/// <summary>
		/// E-mailアドレス
		/// </summary>
		public string EMailAddress
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.EMailAddress;
			}
			set
			{
				this.EnvSettingInfo.Row.EMailAddress = value;
			}
		}

		/// <summary>
		/// バックアップログの確認
		/// </summary>
		public bool EMailLogViewFlag
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.EMailLogViewFlag;
			}
			set
			{
				this.EnvSettingInfo.Row.EMailLogViewFlag = value;
			}
		}

		/// <summary>
		/// バックアップログの期間
		/// </summary>
		public int EMailLogViewTime
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.EMailLogViewTime;
			}
			set
			{
				this.EnvSettingInfo.Row.EMailLogViewTime = value;
			}
		}

		/// <summary>
		/// 受信日時制限値
		/// </summary>
		public int EMailRecieveFlags
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.EMailRecieveFlags;
			}
			set
			{
				this.EnvSettingInfo.Row.EMailRecieveFlags = value;
			}
		}

		/// <summary>
		/// バックアップログ期間のデフォルト値
		/// </summary>
		public int DefaultEMailLogViewTime
		{
			get	{ return 24 ; }
		}

		/// <summary>
		/// 受信日時制限値のデフォルト値
		/// </summary>
		public int DefaultEMailRecieveFlags
		{
			get	{ return 0x3F ; }
		}

		/// <summary>
		/// バックアップ未実行グループの判断日数
		/// </summary>
		public int EMailUnExecWarnTerm
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.EMailUnExecWarnTerm;
			}
			set
			{
				this.EnvSettingInfo.Row.EMailUnExecWarnTerm = value;
			}
		}

		/// <summary>
		/// バックアップ未実行グループの判断日数のデフォルト値
		/// </summary>
		public int DefaultEMailUnExecWarnTerm
		{
			// The default of eight days falls within the 1 to 99 range given by the next two
			// properties.
			get	{ return 8 ; }
		}

		/// <summary>
		/// バックアップ未実行グループの判断日数の最大値
		/// </summary>
		public int EMailUnExecWarnTerm_Upper
		{
			get	{ return 99 ; }
		}

		/// <summary>
		/// バックアップ未実行グループの判断日数の最小値
		/// </summary>
		public int EMailUnExecWarnTerm_Lower
		{
			get	{ return 1 ; }
		}

		/// <summary>
		/// E-mail送信テストを行う
		/// </summary>
		/// <param name="EMailAddress">送信先E-mailアドレス</param>
		/// <returns>メール送信に成功したらtrue</returns>
		public bool EMailSendTest( string EMailAddress )
		{
			// The steps run in a required order: load parameters with false, initialise mail and
			// fetch the fixed test message, then reload with true, re-initialise, and send. Each
			// failure returns false with a message in LastError.
			MLWMailLibraryClass MailInfo = null;
			MLWMailMessageDataClass MessageData = null;
			bool Value = false;
			try
			{
				// 固定メッセージ取得のために通常パラメータを利用する
				if( this.GenericDS == null )
				{
					this.GenericDS = new MLWGenericDSClass( true );
				}
				// The first load uses the false flag. The fixed test message is fetched under this
				// parameter set before ParamInfo is overwritten.
				if( this.GenericDS.LoadData( ref this.ParamInfo, false ) == false )
				{
					this.LastError = ErrorDefineInfo.GetErrorMessage( this.GenericDS.ErrorCode );
					return Value ;
				}

				// メール送信用のライブラリオブジェクトを作る
				MailInfo = new MLWMailLibraryClass();
				if( MailInfo.Initialize( ParamInfo ) == false )
				{
					this.LastError = ErrorDefineInfo.GetErrorMessage( -7990 );//通信初期化失敗
					return Value;
				}

				// テスト用メールのメッセージ情報を作る
				MessageData = MailInfo.GetMailFixedMessage( MLWMailMessageDataClass.MailMessageType.Send_Test );
				// A missing fixed message stops the test before any parameters are reloaded or
				// mail is sent.
				if( MessageData == null )
				{
					this.LastError = ErrorDefineInfo.GetErrorMessage( -8995 );//固定文がみつからない	
					return Value;
				}

				// 送信テスト用の送信オブジェクトの条件にする
				if( this.GenericDS.LoadData( ref this.ParamInfo, true ) == false )
				{
					this.LastError = ErrorDefineInfo.GetErrorMessage( this.GenericDS.ErrorCode );
					return Value ;
				}

				// メール送信用のライブラリオブジェクトを作る
				if( MailInfo.Initialize( ParamInfo ) == false )
				{
					// Initialize runs again because ParamInfo was just reloaded with the true
					// flag. The MessageData fetched earlier is kept.
					this.LastError = ErrorDefineInfo.GetErrorMessage( -7990 );//通信初期化失敗
					return Value;
				}

				// メール送信
				Value = MailInfo.SendMail(
					this.ParamInfo.szCollection,
					this.ParamInfo.szUserID,
					this.ParamInfo.szPassword,
					EMailAddress,
					MessageData,
					String.Empty,
					MLWMailLibraryClass.DefMailSubjectType.MailSubjectType_NoType
					);
				// On failure, the mail library's own message replaces LastError.
				if( Value == false )
				{
					this.LastError = MailInfo.GetLastErrorMessage();
					return Value;
				}
				else
				{
					Value = true;
				}

			}
			catch( Exception ex )
			{
				this.LastError = ex.Message ;
				Value = false ;
			}
			finally
			{
				// These assignments only release the local references.
				MessageData	= null;
				MailInfo	= null;
			}
			return Value;
		}

		/// <summary>
		/// フィルター拡張子
		/// </summary>
		public bool FilterExt
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.FilterExt;
			}
			set
			{
				this.EnvSettingInfo.Row.FilterExt = value;
			}
		}

		/// <summary>
		/// フィルター正規表現
		/// </summary>
		public bool FilterRegExp
		{
			get
			{
				this.ConstructEnvSetting();
				return this.EnvSettingInfo.Row.FilterRegExp;
			}
			set
			{
				this.EnvSettingInfo.Row.FilterRegExp = value;
			}
		}

		/// <summary>
		/// MJSバックアップが実行中であるかを判定する
		/// </summary>
		public bool IsExecutingBackup
		{
			get
			{
				// Matches a process named MLWBackup, given without the .exe extension, belonging
				// to any user.
				return IsExecutingProcess("MLWBackup");
			}
		}

		/// <summary>
		/// MJSリストアが実行中であるかを判定する
		/// </summary>
		public bool IsExecutingRestore
		{
			get
			{
				return IsExecutingProcess("MLWRestore");
			}
		}

		/// <summary>
		/// MJSメンテナンスが実行中であるかを判定する
		/// </summary>
		public bool IsExecutingMaintenance
		{
			get
			{
				return IsExecutingProcess("MLWMaintenance");
			}
		}

		private bool IsExecutingProcess( string ProcessName )
		{
			// This scans every process from Process.GetProcesses and stops at the first whose name
			// compares equal with String.Compare, which is case-sensitive. No match, or an empty
			// list, gives false. An exception during enumeration is recorded in LastError and also
			// gives false.
			bool result = false;
			try
			{
				System.Diagnostics.Process[] procs = System.Diagnostics.Process.GetProcesses();
				foreach( System.Diagnostics.Process proc in procs )
				{
					// result is reassigned for each process, but the break keeps the first true
					// value, so the final result reflects whether any match was found.
					result = ( String.Compare( proc.ProcessName, ProcessName ) == 0 ) ? true : false;
					if( result )
					{
						break;
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				this.LastError = ex.Message;
				return false;
			}
		}
	}
}
