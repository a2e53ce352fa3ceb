/*
 * Runs a Windows service that publishes a WebDAV request queue object over .NET Remoting, and
 * installs that service. On start it opens a log, loads the Remoting setup from the service's
 * config file, and passes the RequestCacheNum setting to the queue class. It then sets the
 * process-wide TLS protocol from the TlsVersion setting and marshals one queue instance under a
 * fixed name. Stopping logs the event and drops both references. ProjectInstaller registers the
 * service to run as LocalSystem and start automatically.
 */
using System;
using System.ServiceProcess;
using System.Diagnostics;
using System.Collections.Generic;
using System.Resources;
using System.Configuration;
using PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary;
using PRIDAZO.AlnoRo.LogManagerLightLibrary;

namespace PRIDAZO.SecureStorage.WebDavService
{
    /// <summary>
    /// MSSSWebDav のサービス クラスです。
    /// </summary>
    public class MSSSWebDavServiceClass : System.ServiceProcess.ServiceBase
    {
        //========================================================================
        //プロパティー変数
        //========================================================================
        #region プロパティー変数

        /// <summary>
        /// WebDAV要求を処理するキューのRemotingオブジェクト
        /// </summary>
        private MSSSWebDavRemoteQueueClass WebDavQueueObject;        //WebDAV要求を処理するキューのRemotingオブジェクト

        /// <summary>
        /// WebDAVサーバの動作ログを送信する、ログ管理のRemotingオブジェクト
        /// </summary>
        private MLWLogManagerClass LogFile;                                                       //WebDAVサーバの動作ログを送信する、ログ管理のRemotingオブジェクト

        /// <summary>コンポーネント コンテナ</summary>
        private System.ComponentModel.Container components = null;

        #endregion

        //========================================================================
        //コンストラクタ
        //========================================================================
        /// <summary>
        /// MSSSWebDav サービス クラスのコンストラクタです。
        /// </summary>
        public MSSSWebDavServiceClass()
        {
            //この呼び出しは、コンポーネント デザイナで必要です。
            InitializeComponent();
        }
        
        //========================================================================
        //メインメソッド
        //========================================================================
        /// <summary>
        /// サービス クラスのエントリ ポイント
        /// </summary>
        static void Main()
        {
            // The process does nothing beyond hosting this one service, so all real work begins
            // when the service control manager calls OnStart.
            ServiceBase.Run(new MSSSWebDavServiceClass());
        }

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            this.ServiceName = "MSSSWebDavService";
		}
		#endregion

        //========================================================================
        //リソースクリーンアップ
        //========================================================================
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
		protected override void Dispose(bool disposing )
		{
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            // The base class releases its own service resources whether or not disposing is true.
            base.Dispose( disposing );
		}

        //========================================================================
        //サービス開始
        //========================================================================
        /// <summary>
        /// サービスが開始したときのエントリ ポイント
        /// </summary>
        protected override void OnStart(string[] args)
        {
            // Any exception escaping the steps below goes to the service's event log and OnStart
            // returns normally, so the steps after the failing one are skipped while the service
            // stays running.
            try
            {
                //config配置パスを設定
                string vPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MSSSWebDavService.exe.config");

                /* キャッシュの利用件数の設定読み込み */
                // 文字列    
                string requestCache = "";

                //キャッシュの利用件数
                int numRequestCacheNum = 0;
                
                // This default stays in effect when TlsVersion is missing, empty or unreadable,
                // and it selects TLS 1.0, 1.1 and 1.2 together.
                string tlsVersion = "1.0+";

                //ログファイルを作成
                LogFile = new MLWLogManagerClass(MSSSWebDavAccessManageClass.LogFileName, AppDomain.CurrentDomain.BaseDirectory);
                // The log is created first so every later step can report; each write is guarded
                // against a null LogFile.
                if (LogFile != null)
                {
                    // Remoting must be configured from the config file before the queue object is
                    // marshaled at the end, because Marshal publishes on the channels that
                    // configuration sets up.
                    LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "＊＊＊ WebDAVサービスを開始 ＊＊＊", MLWLogManagerClass.LogType.Standard);
                }

                //Remotingの設定
                System.Runtime.Remoting.RemotingConfiguration.Configure(vPath, false);

                // -------------------------------------------------
                // リクエストキャッシュ数の設定読み取りと設定
                // -------------------------------------------------
                requestCache = System.Configuration.ConfigurationManager.AppSettings["RequestCacheNum"];

                // Int32に変換
                try
                {
                    // A missing key gives null, which this conversion turns into 0; text such as
                    // "abc" throws and the catch also gives 0.
                    numRequestCacheNum = System.Convert.ToInt32(requestCache, 10);
                }
                catch (Exception)
                {
                    //変換できない場合は0を設定
                    numRequestCacheNum = 0;
                }

                // 設定する
                MSSSWebDavRemoteQueueClass.SetRequestCacheNum(numRequestCacheNum);

                //ファイルのログに記録する「RequestCacheNum」
                if (LogFile != null)
                {
                    // The raw setting text is logged, not the parsed number, so a value of "abc"
                    // is logged as [abc] although 0 was applied.
                    LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("RequestCacheNum : [{0}]", requestCache), MLWLogManagerClass.LogType.Standard);
                }

                // A failure while reading TlsVersion is only logged; the default "1.0+" is then
                // kept.
                try
                {
                    //TlsVersionの設定を文字列で読み取る
                    Object tlsVersionConfigReadTmp = ConfigurationManager.AppSettings["TlsVersion"];
                    if (tlsVersionConfigReadTmp != null)
                    {
                        // An empty string does not replace the default.
                        if (0 < tlsVersionConfigReadTmp.ToString().Length)
                        {
                            tlsVersion = tlsVersionConfigReadTmp.ToString();
                        }
                    }
                }
                catch (Exception exc)
                {
                    if (LogFile != null)
                    {
                        LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("config読み取りエラー : [{0}]", exc.Message), MLWLogManagerClass.LogType.Standard);
                    }
                }

                //ファイルのログに記録する「TlsVersion」
                if (LogFile != null)
                {
                    // The value is logged before matching, so an unrecognized value still appears
                    // here even though no branch below handles it.
                    LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("TlsVersion : [{0}]", tlsVersion), MLWLogManagerClass.LogType.Standard);
                }

                // Matching is exact and case-sensitive; any value other than the six listed, such
                // as "1.2+" or " 1.2", leaves ServicePointManager.SecurityProtocol at its previous
                // value, and no protocol line is logged.
                if (tlsVersion == "1.0")                           
                {
                    //Tlsのみ対応
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;

                    //ファイルのログに記録する「通信暗号化バージョン」
                    if (LogFile != null)
                    {
                        // Each branch logs its chosen protocol only after the assignment succeeds.
                        LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "暗号通信バージョン : TLS 1.0", MLWLogManagerClass.LogType.Standard);
                    }
                }
                else if (tlsVersion == "1.1")
                {
                    //Tls 1.1のみ対応
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls11;

                    //ファイルのログに記録する「通信暗号化バージョン」
                    if (LogFile != null)
                    {
                        LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "暗号通信バージョン : TLS 1.1", MLWLogManagerClass.LogType.Standard);
                    }
                }
                else if (tlsVersion == "1.2")
                {
                    //Tls 1.2のみ対応
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                    //ファイルのログに記録する「通信暗号化バージョン」
                    if (LogFile != null)
                    {
                        LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "暗号通信バージョン : TLS 1.2", MLWLogManagerClass.LogType.Standard);
                    }
                }
                else if (tlsVersion == "1.3")
                {
                    //Tls 1.3のみ対応
                    try
                    {
                        // Setting TLS 1.3 can throw where the runtime or OS lacks support; the
                        // catch keeps start-up going with the earlier protocol setting.
                        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls13;

                        //ファイルのログに記録する「通信暗号化バージョン」
                        if (LogFile != null)
                        {
                            LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "暗号通信バージョン : TLS 1.3", MLWLogManagerClass.LogType.Standard);
                        }
                    }
                    catch (Exception exc)
                    {
                        if (LogFile != null)               
                        {
                            // The failure is logged with the exception message, and no protocol
                            // line is logged for this case.
                            LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("SecurityProtocol設定エラー : [{0}]", exc.Message), MLWLogManagerClass.LogType.Standard);
                        }
                    }
                }
                else if (tlsVersion == "1.0+")
                {
                    //Tls1.0以上に対応
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

                    //ファイルのログに記録する「通信暗号化バージョン」
                    if (LogFile != null)
                    {
                        // "1.0+" is the same set that the default selects when no setting is
                        // given.
                        LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "暗号通信バージョン : TLS 1.0以上", MLWLogManagerClass.LogType.Standard);
                    }
                }
                else if (tlsVersion == "1.1+")
                {
                    //Tls1.1以上に対応
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

                    //ファイルのログに記録する「通信暗号化バージョン」
                    if (LogFile != null)
                    {
                        // "1.1+" drops TLS 1.0 but still allows 1.1 and 1.2; neither "+" option
                        // includes TLS 1.3.
                        LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "暗号通信バージョン : TLS 1.1以上", MLWLogManagerClass.LogType.Standard);
                    }
                }

                //WebDAV要求を処理するキューのRemotingオブジェクトを作成
                WebDavQueueObject = new MSSSWebDavRemoteQueueClass();

                //WebDAV要求を処理するキューのRemotingオブジェクトをリモート化する
                System.Runtime.Remoting.RemotingServices.Marshal(WebDavQueueObject, "MSSSWebDavRemoteQueueClass");
            }
            catch(Exception exc)
            {
                // Written through the ServiceBase event log rather than LogFile, which may not
                // exist if its own creation failed.
                EventLog.WriteEntry(exc.Message, EventLogEntryType.Error);
            }
        }

        //========================================================================
        //サービス停止
        //========================================================================
        /// <summary>
        /// サービスが停止したときのエントリ ポイント
        /// </summary>
        protected override void OnStop()
        {
            //ファイルのログに記録する
            if (LogFile != null)
            {
                // OnStop only logs and clears references; nothing here removes the marshaled queue
                // object from Remoting.
                LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "＊＊＊ WebDAVサービスを終了 ＊＊＊", MLWLogManagerClass.LogType.Standard);
            }
        
            //WebDAV要求を処理するキューのRemotingオブジェクトを削除
            WebDavQueueObject = null;

            //ログ管理のRemotingオブジェクトを削除
            LogFile = null;
        }
    }

    /// <summary>
    /// プロジェクト インストーラ オブジェクトの作成
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class ProjectInstaller : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Sets the account the service process runs under; LocalSystem needs no user name or
        /// password, so both are null.
        /// </summary>
        private System.ServiceProcess.ServiceProcessInstaller MSSSWebDavServiceProcessInstaller;
        /// <summary>
        /// Its ServiceName must equal the name set in the service class's InitializeComponent, or
        /// the installed entry will not match the running service.
        /// </summary>
        private System.ServiceProcess.ServiceInstaller MSSSWebDavServiceInstaller;
        /// <summary>
        /// Only disposed when not null; the installer never creates it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// プロジェクト インストーラ オブジェクトの作成
        /// </summary>
        public ProjectInstaller()
        {
            // この呼び出しは、コンポーネント デザイナで必要です。
            InitializeComponent();
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
		protected override void Dispose(bool disposing )
		{
			// As in the service class, components are released only on an explicit Dispose.
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// The base Installer disposes its own resources in every case.
			base.Dispose(disposing);
		}
		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.MSSSWebDavServiceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.MSSSWebDavServiceInstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // MSSSWebDavServiceProcessInstaller
            // 
            this.MSSSWebDavServiceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.MSSSWebDavServiceProcessInstaller.Password = null;
            this.MSSSWebDavServiceProcessInstaller.Username = null;
            // 
            // MSSSWebDavServiceInstaller
            // 
            this.MSSSWebDavServiceInstaller.ServiceName = "MSSSWebDavService";
            this.MSSSWebDavServiceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.MSSSWebDavServiceProcessInstaller,
            this.MSSSWebDavServiceInstaller});
		}
		#endregion
	}
}
