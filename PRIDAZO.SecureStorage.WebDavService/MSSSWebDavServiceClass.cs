/*
 * Runs a Windows service that, on start, configures .NET Remoting from the config file beside the
 * executable, reads a request cache count and a TLS setting from appSettings, and then publishes
 * one queue object under a fixed URI. Main hands a single instance to the service control manager,
 * and OnStart then runs its setup steps in order. Each step is logged through a log file object
 * that is created first. Any exception that escapes these steps is written to the event log, so
 * OnStart still returns normally. OnStop logs the shutdown and clears both references.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Runtime.Remoting;        //Remotingを使用する際には必要です。
using System.Runtime.Remoting.Channels;
using PRIDAZO.AlnoRo.LogManagerLightLibrary;
using PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary;

namespace PRIDAZO.SecureStorage.WebDavService
{
	public class MSSSWebDavServiceClass : System.ServiceProcess.ServiceBase
	{
		/// <summary>
		/// オブジェクトのデザイナ変数の選択
		/// </summary>
		private MSSSWebDavRemoteQueueClass WebDavQueueObject;
		/// <summary>
		/// Created in OnStart and cleared in OnStop. Every use checks it for null, so logging is
		/// skipped whenever it is unset.
		/// </summary>
		private MLWLogManagerClass LogFile;
		private System.ComponentModel.Container components;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MSSSWebDavServiceClass()
		{
			// この呼び出しは Windows.Forms Component Designer に必要です。
			InitializeComponent();
		}

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		/// <returns>なし</returns>
		[STAThread]
		static void Main()
		{
			// サービスを定義します。
			System.ServiceProcess.ServiceBase.Run(new ServiceBase[] { new MSSSWebDavServiceClass() });
		}

		/// <summary>
		/// デザイナ サポートが必要な初期化メソッドをここで定義します。
		/// </summary>
		/// <returns>なし</returns>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

			// 
			// MSSSWebDavServiceClass
			this.ServiceName = "MSSSWebDavService";
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container is disposed only on an explicit Dispose call, not when running from a
			// finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// この関数は、サービスが SCM (サービスコントロールマネージャ) から開始されたときに EXE ファイルによって実行されるスレッドにあるコードを実行します。
		/// </summary>
		protected override void OnStart(string[] args)
		{
			try
			{
				// Built from the application base directory, so the Remoting configuration is
				// found next to the executable whatever the working directory is.
				string ConfigPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "MSSSWebDavService.exe.config");
				string ReqCacheNum = "";
				int RequestCacheNum = 0;
				// This default applies when TlsVersion is missing or empty, and it enables TLS
				// 1.0, 1.1 and 1.2 together.
				string version = "1.0+";

				LogFile = new MLWLogManagerClass(MSSSWebDavAccessManageClass.LogFileName, System.AppDomain.CurrentDomain.BaseDirectory);
				if (LogFile != null)
				{
					LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "＊＊＊ WebDAVサービスを開始 ＊＊＊", MLWLogManagerClass.LogType.NORMAL);
				}

				//--- .NET Cnfigファイルの読込 ---//
				System.Runtime.Remoting.RemotingConfiguration.Configure(ConfigPath, false);

				//--- キャッシュ数の読み込み ---//
				ReqCacheNum = System.Configuration.ConfigurationManager.AppSettings["RequestCacheNum"];
				// A value that is not a base-10 integer, such as "12x", throws here and falls back
				// to 0. The log below records the raw string, not the parsed number.
				try
				{
					RequestCacheNum = System.Convert.ToInt32(ReqCacheNum, 10);
				}
				catch (Exception)
				{
					RequestCacheNum = 0;
				}
				// The count is set before the queue object is created and published at the end of
				// OnStart.
				MSSSWebDavRemoteQueueClass.SetRequestCacheNum(RequestCacheNum);
				if (LogFile != null)
				{
					LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("RequestCacheNum : [{0}]", ReqCacheNum), MLWLogManagerClass.LogType.NORMAL);
				}

				//--- TLSバージョンの読み込み ---//
				try
				{
					System.Object ver = System.Configuration.ConfigurationManager.AppSettings["TlsVersion"];
					if ((ver != null) && (ver.ToString().Length > 0))
					{
						version = ver.ToString();
					}
				}
				catch (Exception e)
				{
					if (LogFile != null)
					{
						LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("config読み取りエラー : [{0}]", e.Message), MLWLogManagerClass.LogType.NORMAL);
					}
				}
				if (LogFile != null)
				{
					LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("TlsVersion : [{0}]", version), MLWLogManagerClass.LogType.NORMAL);
				}
				// These are exact string matches. A value such as "1.2+" or " 1.2" matches no
				// branch, so SecurityProtocol keeps its previous value, yet that value is still
				// logged above as the TlsVersion.
				if (version == "1.0")
				{
					System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
					if (LogFile != null)
					{
						LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "暗号通信バージョン : TLS 1.0", MLWLogManagerClass.LogType.NORMAL);
					}
				}
				else if (version == "1.1")
				{
					System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls11;
					if (LogFile != null)
					{
						LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "暗号通信バージョン : TLS 1.1", MLWLogManagerClass.LogType.NORMAL);
					}
				}
				else if (version == "1.2")
				{
					System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
					if (LogFile != null)
					{
						LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "暗号通信バージョン : TLS 1.2", MLWLogManagerClass.LogType.NORMAL);
					}
				}
				else if (version == "1.3")
				{
					// If this assignment throws, the error is logged and startup continues with
					// SecurityProtocol unchanged.
					try
					{
						System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls13;
						if (LogFile != null)
						{
							LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "暗号通信バージョン : TLS 1.3", MLWLogManagerClass.LogType.NORMAL);
						}
					}
					catch (Exception e)
					{
						if (LogFile != null)
						{
							LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", string.Format("SecurityProtocol設定エラー : [{0}]", e.Message), MLWLogManagerClass.LogType.NORMAL);
						}
					}
				}
				else if (version == "1.0+")
				{
					System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
					if (LogFile != null)
					{
						LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "暗号通信バージョン : TLS 1.0以上", MLWLogManagerClass.LogType.NORMAL);
					}
				}
				else if (version == "1.1+")
				{
					System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
					if (LogFile != null)
					{
						LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "暗号通信バージョン : TLS 1.1以上", MLWLogManagerClass.LogType.NORMAL);
					}
				}

				// One instance is published under this URI, so remote clients reaching it through
				// the channels set up by Configure all share the same object.
				WebDavQueueObject = new MSSSWebDavRemoteQueueClass();
				RemotingServices.Marshal(WebDavQueueObject, "MSSSWebDavRemoteQueueClass");
			}
			catch (Exception e)
			{
				// Only the message is recorded. Any failure above skips every later step,
				// including publishing the queue object.
				EventLog.WriteEntry(e.Message, EventLogEntryType.Error);
			}
		}
		/// <summary>
		/// この関数は、サービスが SCM から停止命令を得たときに実行されるコードを含みます。
		/// </summary>
		protected override void OnStop()
		{
			if (LogFile != null)
			{
				LogFile.ReportOut(MSSSWebDavAccessManageClass.LogTaskName, "0", "＊＊＊ WebDAVサービスを終了 ＊＊＊", MLWLogManagerClass.LogType.NORMAL);
			}
			// Both fields are cleared only after the stop message has been written, so that
			// message still goes out through LogFile.
			WebDavQueueObject = null;
			LogFile = null;
		}
	}
}
