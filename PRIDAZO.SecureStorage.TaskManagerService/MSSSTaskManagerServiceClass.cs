/*
 * Runs a Windows service that publishes a task-manager object over .NET Remoting and checks
 * registered tasks every 30 seconds. The service control manager calls OnStart, which opens the
 * log, registers remoting from the config file, publishes the object and starts a background
 * thread. That thread reads the shared RemoteTaskManagerObject field on each pass. OnStop aborts
 * the thread, writes the stop entry and clears the fields. ProjectInstaller registers the service
 * under the same name with automatic start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;

using System.Runtime.Remoting;
using System.Configuration.Install;
using PRIDAZO.SecureStorage.RemoteTaskManagerLibrary;
using PRIDAZO.AlnoRo.LogManagerLightLibrary;

namespace PRIDAZO.SecureStorage.TaskManagerService
{
    // ------------------------------------------------------------------------------
    // タスクマネージャサービスのメインクラス
    // ------------------------------------------------------------------------------
    public class MSSSTaskManagerServiceClass : ServiceBase
    {
        // ------------------------------------------------------------------------------
        // プライベート変数
        // ------------------------------------------------------------------------------
        private static Thread BackgroundThread;

        /// <summary>
        /// The object that is published to remote clients and polled by the background loop; it is
        /// null until OnStart creates it and again after OnStop.
        /// </summary>
        private MSSSRemoteTaskManagerClass RemoteTaskManagerObject;

        /// <summary>
        /// Created in OnStart and used only for the start and stop entries.
        /// </summary>
        MLWLogManagerClass LogFile;

        private IContainer components;

        // ------------------------------------------------------------------------------
        // コンストラクタ
        // ------------------------------------------------------------------------------
        public MSSSTaskManagerServiceClass()
        {
            InitializeComponent();
        }

        // ------------------------------------------------------------------------------
        // メインメソッド
        // ------------------------------------------------------------------------------
        static void Main()
        {
            ServiceBase[]   ServicesToRun;

            ServicesToRun = new ServiceBase[]
            {
                new MSSSTaskManagerServiceClass()
            };

            // Blocks and hands the instance to the service control manager, which then calls
            // OnStart and OnStop.
            ServiceBase.Run(ServicesToRun);
        }

        // ------------------------------------------------------------------------------
        // コンポーネント初期化処理
        // ------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.ServiceName = "MSSSTaskManagerService";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // ------------------------------------------------------------------------------
        // サービス開始処理（開始時に呼ばれる）
        // ------------------------------------------------------------------------------
        protected override void OnStart(string[] args)
        {
            try
            {
                // Resolved against the application base directory so the path does not depend on
                // the process's current directory.
                string  ConfigFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MSSSTaskManagerService.exe.config");

                // ログファイル
                LogFile = new MLWLogManagerClass(MSSSTaskAccessManageClass.LogFileName, AppDomain.CurrentDomain.BaseDirectory);

                if (LogFile != null)
                {
                    LogFile.ReportOut(MSSSTaskAccessManageClass.LogTaskName, "0", "＊＊＊ タスクマネージャサービスを開始 ＊＊＊", MLWLogManagerClass.LogType.TINFO);
                }

                // ------------------------------------- リモートオブジェクト起動 --------------

                // リモート認証のための設定ファイルを読み込んで認証情報を取得
                RemotingConfiguration.Configure(ConfigFile);

                // サーバーのリモートサービス用オブジェクトを生成、リモート接続を受け付け
                RemoteTaskManagerObject = new MSSSRemoteTaskManagerClass();

                // リモートオブジェクトのパブリッシュ
                RemotingServices.Marshal(RemoteTaskManagerObject, "MSSSRemoteTaskManagerClass");

                // リモートオブジェクトと並行して動作する処理を記述するスレッドを起動
                BackgroundThread = new Thread(new ThreadStart(BackgroundTaskCheck));
                // Remoting is configured before the object is published, because the channels
                // registered by Configure are what clients reach the published object through.
                BackgroundThread.Start();
            }
            catch (Exception E)
            {
                // Errors go to the service's event log, and OnStart still returns normally, so the
                // service reports as started even when the remoting setup failed.
                EventLog.WriteEntry(E.Message, EventLogEntryType.Error);
            }
        }

        // ------------------------------------------------------------------------------
        // サービス停止処理（終了時に呼ばれる）
        // ------------------------------------------------------------------------------
        protected override void OnStop()
        {
            // バックグラウンドスレッドの停止
            if (BackgroundThread != null)
            {
                // Raises ThreadAbortException inside BackgroundTaskCheck, including during its
                // 30-second sleep, so stopping does not wait for the interval to end.
                BackgroundThread.Abort();
            }
            BackgroundThread = null;

            if (LogFile != null)
            {
                // The stop entry is written after the thread is aborted and before the logger
                // reference is cleared.
                LogFile.ReportOut(MSSSTaskAccessManageClass.LogTaskName, "0", "＊＊＊ タスクマネージャサービスを終了 ＊＊＊", MLWLogManagerClass.LogType.TINFO);
            }

            // チャネルオブジェクトを削除
            RemoteTaskManagerObject = null;
            LogFile                 = null;
        }

        // ------------------------------------------------------------------------------
        // バックグラウンド処理
        // ------------------------------------------------------------------------------
        // 現状は30秒ごとに登録タスクの動き方をチェックしているだけ
        // ------------------------------------------------------------------------------
        private void BackgroundTaskCheck()
        {
            try
            {
                while (true)
                {
                    // タスク管理オブジェクトが未生成なら無視
                    if (RemoteTaskManagerObject != null)
                    {
                        try
                        {
                            // The task check runs at most once per 30-second pass, and each pass
                            // is followed by a full sleep.
                            RemoteTaskManagerObject.TaskInfoCheck();
                        }
                        catch (ThreadAbortException)
                        {
                            // Rethrown so that an abort is not logged as an error by the handler
                            // below and instead reaches the outer handler, which ends the loop.
                            throw;
                        }
                        catch (Exception E)
                        {
                            // Any other failure is logged, and the loop carries on with the next
                            // pass instead of ending the thread.
                            EventLog.WriteEntry(E.Message, EventLogEntryType.Error);
                        }
                    }

                    // 30000 milliseconds is 30 seconds between checks.
                    Thread.Sleep(30000);
                }
            }
            catch (ThreadAbortException)
            {
                // スレッド停止時にはこの例外が送られてくる
            }
            catch (Exception)
            {
                // 現状は何もしない
            }
        }
    }

    // ----------------------------------------------------------------------------------
    // インストール関連クラス
    // ----------------------------------------------------------------------------------
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private ServiceProcessInstaller MSSSTaskManagerServiceProcessInstaller;
        private ServiceInstaller MSSSTaskManagerServiceInstaller;
        private Container components;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The ServiceName set here must match the one set in the service's InitializeComponent, or
        /// the installer registers a service that ServiceBase.Run cannot match.
        /// </summary>
        private void InitializeComponent()
        {
            this.MSSSTaskManagerServiceProcessInstaller = new ServiceProcessInstaller();
            this.MSSSTaskManagerServiceInstaller = new ServiceInstaller();

            this.MSSSTaskManagerServiceProcessInstaller.Password = null;
            this.MSSSTaskManagerServiceProcessInstaller.Username = null;

            this.MSSSTaskManagerServiceInstaller.ServiceName = "MSSSTaskManagerService";
            this.MSSSTaskManagerServiceInstaller.StartType = ServiceStartMode.Automatic;

            this.Installers.AddRange(new Installer[]
            {
                this.MSSSTaskManagerServiceProcessInstaller,
                this.MSSSTaskManagerServiceInstaller
            });
        }
    }
}
