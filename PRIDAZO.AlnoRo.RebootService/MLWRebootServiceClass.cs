/*
 * Asks for confirmation in a dialog, then restarts two Windows services from the console: the
 * WebDAV service and the task manager service are each stopped if running, then each is started if
 * stopped. Both stops finish before either start. Every exit after a service step waits for Enter,
 * so the console messages stay readable.
 */
using System;
using System.ServiceProcess;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PRIDAZO.AlnoRo.RebootService {
	class MLWRebootServiceClass {
		/// <summary>
		/// Windows Forms dialogs such as the confirmation box need a single-threaded apartment on
		/// the calling thread.
		/// </summary>
		[STAThread]
		static void Main(string[] args) {
			// In the dialog below, Button2 (No) is the default, so pressing Enter alone exits
			// without touching any service.
			Console.WriteLine("セキュアストレージのサービスを再起動します...");

			// メッセージボックスの表示	
			if(MessageBox.Show("セキュアストレージのサービスを再起動します。\nよろしいですか？","再起動確認",
				MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button2) == DialogResult.No) {
				// サービスの再起動はやめて終了
				return;
			}

			// WEBDAVのプロセスを登録
			ServiceController webdavSrv = new ServiceController();
			webdavSrv.ServiceName = "PRIDAZOSecureStorageWebDavService";

			// Status is read once here and then cached, so a service found in a pending state is
			// neither stopped here nor started below.
			if( webdavSrv.Status == ServiceControllerStatus.Running ) {
				// WEBDAVサービスを停止
				Console.WriteLine("WebDAVサービスを停止しています...");
				try {
					webdavSrv.Stop();
					// WaitForStatus without a timeout refreshes the status repeatedly and blocks
					// until the service reports Stopped, however long that takes.
					webdavSrv.WaitForStatus(ServiceControllerStatus.Stopped);

					if(webdavSrv.Status == ServiceControllerStatus.Stopped) {
						Console.WriteLine("WebDAVサービスを停止しました。");
					}else {
						Console.WriteLine("WebDAVサービスを停止できませんでした。\nコンピュータの再起動を行ってください。");
						Console.WriteLine("Enterキーで終了します。");
						Console.ReadLine();
						return;
					}
				}catch( Exception e0 ) {
					Console.WriteLine("WebDAVサービスを停止時に例外エラーが発生しました。\n{0}",e0.Message);
					Console.WriteLine("Enterキーで終了します。");
					Console.ReadLine();
					return;
				}			
			}

			// タスクマネージャのプロセスを登録
			ServiceController TMSrv = new ServiceController();
			TMSrv.ServiceName = "MSSSTaskManagerService";

			if( TMSrv.Status == ServiceControllerStatus.Running ) {
				// タスクマネージャサービスを停止
				Console.WriteLine("TaskManagerサービスを停止しています...");
				try {
					TMSrv.Stop();
					TMSrv.WaitForStatus(ServiceControllerStatus.Stopped);

					if(TMSrv.Status == ServiceControllerStatus.Stopped) {
						Console.WriteLine("TaskManagerサービスを停止しました。");
					}else {
						Console.WriteLine("TaskManagerサービスを停止できませんでした。\nコンピュータの再起動を行ってください。");
						Console.WriteLine("Enterキーで終了します。");
						Console.ReadLine();
						return;
					}
				}catch( Exception e0 ) {
					Console.WriteLine("TaskManagerサービスを停止時に例外エラーが発生しました。\n{0}",e0.Message);
					Console.WriteLine("Enterキーで終了します。");
					Console.ReadLine();
					return;
				}			
			}

			// WaitForStatus above refreshed the cached status, so a service just stopped reads
			// Stopped here; a service that was already stopped at launch is started too.
			if(webdavSrv.Status == ServiceControllerStatus.Stopped) {
				// WEBDAVサービスを開始
				Console.WriteLine("WebDAVサービスを開始しています...");
				try {
					webdavSrv.Start();
					// At most 240 polls of 250 ms each, so the wait for Running is capped at 60
					// seconds; Refresh is needed because Status otherwise keeps returning the
					// cached value.
					for(int i = 0; i < 240 && webdavSrv.Status != ServiceControllerStatus.Running; i++) {
						System.Threading.Thread.Sleep(250);
						webdavSrv.Refresh();
					}

					// If the 60 seconds run out, the service may still be StartPending, and that
					// is reported as a failure.
					if(webdavSrv.Status == ServiceControllerStatus.Running) {
						Console.WriteLine("WebDAVサービスを開始しました。");
					}else {
						Console.WriteLine("WebDAVサービスを開始できませんでした。\nコンピュータの再起動を行ってください。");
						Console.WriteLine("Enterキーで終了します。");
						Console.ReadLine();
						return;
					}
				}catch( Exception e1 ) {
					Console.WriteLine("WebDAVサービスを開始時に例外エラーが発生しました。\n{0}",e1.Message);
					Console.WriteLine("Enterキーで終了します。");
					Console.ReadLine();
					return;
				}			
			}

			// This is reached only after WebDAV reports Running or needed no start.
			if(TMSrv.Status == ServiceControllerStatus.Stopped) {
				// タスクマネージャサービスを開始
				Console.WriteLine("TaskManagerサービスを開始しています...");
				try {
					TMSrv.Start();
					for(int i = 0; i < 240 && TMSrv.Status != ServiceControllerStatus.Running; i++) {
						System.Threading.Thread.Sleep(250);
						TMSrv.Refresh();
					}

					if(TMSrv.Status == ServiceControllerStatus.Running) {
						Console.WriteLine("TaskManagerサービスを開始しました。");
					}else {
						Console.WriteLine("TaskManagerサービスを開始できませんでした。\nコンピュータの再起動を行ってください。");
						Console.WriteLine("Enterキーで終了します。");
						Console.ReadLine();
						return;
					}
				}catch( Exception e1 ) {
					Console.WriteLine("TaskManagerサービスを開始時に例外エラーが発生しました。\n{0}",e1.Message);
					Console.WriteLine("Enterキーで終了します。");
					Console.ReadLine();
					return;
				}			
			}
			
			// The success path also waits for Enter so the results stay on screen.
			Console.WriteLine("Enterキーで終了します。");
			Console.ReadLine();
		}
	}
}
