/*
 * Home-screen user control that works out the client's state on a background task and then
 * switches its labels, links and panels into one of several layouts: serial code missing,
 * password-locked, update available, up to date, or connection error. The Load handler stores the
 * manual path and runs SetDefault on the thread pool; SetDefault queues SetHtmlScript onto the UI
 * thread with BeginInvoke and checks the trial state on the worker thread. SetHtmlScript reads
 * Cld01, runs the version check the first time, picks the layout and fills the history list
 * through SetUpdateHistoryMessage. Static flags carry the check result and the upgrade-prompt
 * state across every instance in the process. Link and button handlers open dialogs or shell
 * targets, then ask the parent form to raise its login and home-reload events.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.LogManagerLibrary;
using PRIDAZO.AlnoRo.Controls;
using PRIDAZO.AlnoRo.Forms.CommonControl;

using System.IO;

// このモジュールは、MLWChildLibray01.dll を使用します。

namespace PRIDAZO.AlnoRo.Controls {
    public partial class MLWChildControl01Class : UserControl
    {
        #region 定数定義
        /// <summary>
        /// HTML lock message whose anchor points at DLG01, so a click on it is caught by
        /// webBrowser1_Navigating and opens the password dialog instead of navigating.
        /// </summary>
        private const string LOGIN_MSG = "パスワードによるロックが有効になっています。 <br>ロックを解除するには <a href=\"http://MLWDialogControl01/\">こちら</a> からパスワードの入力を行って下さい。";
        private const string INVALID_SERIALCODE_MSG = "データセンターへ認証する為のシリアルコードが未入力です。<br>以下のリンクをクリックして入力を行って下さい。";
        /// <summary>
        /// Pseudo addresses that are never loaded; webBrowser1_Navigating compares them ignoring
        /// case and opens the matching dialog instead.
        /// </summary>
        private const string DLG01 = "http://MLWDialogControl01/";
        private const string DLG51 = "http://MLWDialogControl51/";
        /// <summary>
        /// Key of an AppDomain data slot read in SetHtmlScript; Convert.ToBoolean turns an unset
        /// slot (null) into false, which selects the locked layout.
        /// </summary>
        private const string LOGIN_DOMAIN = "MSSS30_Login";
        /// <summary>
        /// Path relative to the install folder; Load joins the two into verupHelpLink.
        /// </summary>
        private const string VERUP_HELP = "Manual\\MJSセキュアストレージサービス バージョンアップ手順書.pdf";
        /// <summary>
        /// Pseudo address matched case-sensitively in webBrowser1_Navigating; it opens the local
        /// manual at verupHelpLink.
        /// </summary>
        private const string VERUP_HELP_URL = "http://veruphelp/";
        #endregion
        #region イベント
        #endregion
        #region デリゲート
        /// <summary>
        /// Signature used with BeginInvoke so SetHtmlScript runs on the control's UI thread rather
        /// than on the Task.Run worker.
        /// </summary>
        delegate void SetDefaultDelegate();
        #endregion
        #region 変数定義
        private static Thread BackGroundThread = null;
        /// <summary>
        /// Static, so it is shared by every instance: once one instance has run the version check,
        /// later instances in the same process skip it until InitializeFlag is set back to false.
        /// </summary>
        private static bool InitFlag = false;
        /// <summary>
        /// Static result of the first version check; it starts true and keeps its value until the
        /// check runs again.
        /// </summary>
        private static bool connectResult = true;
        private static bool LoadFlag = false;
        /// <summary>
        /// Static guard that lets ConnectionTest ask about an upgrade at most once per process,
        /// however many times the home screen is rebuilt.
        /// </summary>
        private static bool VerUpCheckFlag = false;
        /// <summary>
        /// Body background colour used in the markup that DocumentCompleted builds.
        /// </summary>
        private string backcolor = "#FFFFFF";
        private string MAINTENANCE_URL = "https://info.support.example/securestorage/";
        /// <summary>
        /// Source of serial code, login, version, history and trial data; the SerialCode, Login and
        /// LoginPassword getters replace this instance, so other code reads whichever instance was
        /// assigned last.
        /// </summary>
        private MLWChildLibrary01Class Cld01 = new MLWChildLibrary01Class();
        public MLWSSSBaseFormClass BaseForm;
        private MLWDialogControl00Class splash;
        /// <summary>
        /// Both dialogs are created once per control and reused for every ShowDialog call.
        /// </summary>
        private MLWDialogControl01Class Dlg01 = new MLWDialogControl01Class();
        private MLWDialogControl51Class Dlg51 = new MLWDialogControl51Class();
        private MLWLogManagerClass LogManager;
        private string serialCodeMsg = string.Empty;
        private string loginMsg = string.Empty;
        private string verupHelpLink = string.Empty;
        private string updateMsg = string.Empty;
        private string historyMsg = string.Empty;
        private string errorMsg = "";

        /// <summary>
        /// Filled through the out parameter of Cld01.CheckVersion2 on each call, so it always holds
        /// the result of the latest call.
        /// </summary>
        bool isUpdate;   //アップデートが必要ならtrue

        /// <summary>
        /// Draws btMaintenance in its Paint event; it is built after InitializeComponent because it
        /// needs the button instance.
        /// </summary>
        CustomButtonHelper MaintenanceButtonHelper;
        #endregion
        #region プロパティ
        /// <summary>
        /// Each getter builds a new library object before reading, so the value reflects the state
        /// at the time of the read, and Cld01 is replaced as a side effect.
        /// </summary>
        public string SerialCode
        {
            get
            {
                Cld01 = new MLWChildLibrary01Class();
                return Cld01.SerialCode;
            }
        }

        public bool Login
        {
            get
            {
                Cld01 = new MLWChildLibrary01Class();
                return Cld01.Login;
            }
        }

        public string LoginPassword
        {
            get
            {
                Cld01 = new MLWChildLibrary01Class();
                return Cld01.LoginPassword;
            }
        }

		/// <summary>
		/// Exposes the static InitFlag; setting it to false makes the next SetHtmlScript run repeat
		/// the version and connection check.
		/// </summary>
		public bool InitializeFlag
		{
			get
			{
				return InitFlag;
			}
			set
			{
				InitFlag = value;
			}
		}

		/// <summary>
		/// Exposes the static LoadFlag; nothing else in this class reads or writes the flag.
		/// </summary>
		public bool LoadingFlag
		{
			get
			{
				return LoadFlag;
			}
			set
			{
				LoadFlag = value;
			}
		}
        #endregion
        #region コンストラクタ
        // ----------------------------------------------
        // 機　能：デフォルトコンストラクタ
        // 戻り値：なし
        // ----------------------------------------------
        public MLWChildControl01Class()
        {
            // InitializeComponent must run first because btMaintenance is null until the designer
            // code creates it.
            InitializeComponent();

            MaintenanceButtonHelper = new CustomButtonHelper(this.btMaintenance);
		}

        // ----------------------------------------------
        // 機　能：コンストラクタ(Splash画面の制御指示あり"
        // 戻り値：なし
        // ----------------------------------------------
        public MLWChildControl01Class(MLWDialogControl00Class pSplashDlg)
        {
            // Keeps the splash dialog for CloseSplash; the other constructors leave splash null.
            this.splash = pSplashDlg;

            InitializeComponent();

            MaintenanceButtonHelper = new CustomButtonHelper(this.btMaintenance);
        }

        // ----------------------------------------------
        // 機　能：コンストラクタ(親フォーム指示あり）
        // 戻り値：なし
        // ----------------------------------------------
        public MLWChildControl01Class(Form pParentForm)
        {
            // The parent must be an MLWSSSBaseFormClass or a derived type, or this cast throws
            // InvalidCastException; SetHtmlScript and the link handlers call events on BaseForm.
            this.BaseForm = (MLWSSSBaseFormClass)pParentForm;

            InitializeComponent();

            MaintenanceButtonHelper = new CustomButtonHelper(this.btMaintenance);
        }

        // ----------------------------------------------
        // 機　能：コンストラクタ(Splash画面の制御指示、親フォーム指示あり"
        // 戻り値：なし
        // ----------------------------------------------
        public MLWChildControl01Class(MLWDialogControl00Class pSplashDlg, Form pParentForm)
        {
            this.BaseForm = (MLWSSSBaseFormClass)pParentForm;
            this.splash = pSplashDlg;

            InitializeComponent();

            MaintenanceButtonHelper = new CustomButtonHelper(this.btMaintenance);
        }
        #endregion
        #region メソッド
        #endregion
        #region 関数
        #endregion
        #region 各コントロール関連関数(各イベント呼び出し含む)
        // ----------------------------------------------
        // 機　能：Load
        // 戻り値：なし
        // ----------------------------------------------
        private async void MLWChildControl01Class_LoadAsync(object sender, EventArgs e)
        {
            // ResizeRedraw repaints the whole control on every resize, and UserPaint lets it paint
            // itself instead of leaving this to the system.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);

            //Manualパスの初期化
            MLWBaseInfoClass baseInfo1 = new MLWBaseInfoClass();
            // Path.Combine adds a separator between the install path and the relative manual path
            // if one is missing.
            verupHelpLink = Path.Combine(baseInfo1.GetInstallPath(), VERUP_HELP);
            baseInfo1 = null;

            // Awaiting the worker keeps the UI thread free while the library calls run; an
            // exception thrown by SetDefault resurfaces at this await inside an async void
            // handler.
            await Task.Run(
                () =>
                {
                    this.SetDefault();
                });
        }

        // ----------------------------------------------
        // 機　能：WebbrowserのDocumentCompletedイベント
        // 戻り値：なし
        // ----------------------------------------------
        private void DocumentCompleted()
        {
            //接続に失敗している場合
            if (connectResult == false) return;

            // Builds the home page markup from the three status messages and the history text,
            // using images from the install folder's Image directory.
            string bkColor;
            string fnColor;

            string addr;

            MLWBaseInfoClass baseInfo = new MLWBaseInfoClass();

			bkColor = backcolor;
            fnColor = "#444444";

            // Plain concatenation, so the install path must already end with a separator for the
            // image addresses to be valid.
            addr = baseInfo.GetInstallPath() + "Image\\";

            string html;

            html = "<html><head topmargin=\"0\" leftmargin=\"0\">" +
                "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=Shift_JIS\">" +
                "<meta http-equiv=\"Content-Style-Type\" content=\"text/css\">" +
                "<style type=\"text/css\"><!--" +
                " body " +
                "{ " +
                "margin:0px;" +
                "padding:0px;" +
                "} " +
                "div " +
                "{" +
                "border:none;" +
                "padding:20px;" +
                "} " +
                "--> </style>" +
                "<title>PRIDAZO セキュアストレージサービス - ホーム</title>" +
	            "<p style=\"background-image : url('" + addr + "homelogo_right.PNG');\">" +
	          "<img width=\"610\" height=\"40\" src=\"" + addr + "homelogo.PNG\">" +
                "</p></head>" +
                "<style>" +
                "body,td,a,p,.h{font-family:Arial,sans-serif}.h{font-size:20px}.h{color:#3366cc}.q{color:#00c}.ts td{padding:0}.ts{border-collapse:collapse}#gbar{float:left;font-weight:bold;height:22px;padding-left:2px}.gbh,.gb2 div{border-top:1px solid #c9d7f1;font-size:0;height:0}.gbh{position:absolute;top:24px;width:100%}.gb2 div{margin:5px}#gbi{background:#fff;border:1px solid;border-color:#c9d7f1 #36c #36c #a2bae7;top:24px;z-index:1000}#guser{padding-bottom:7px !important}#gbar,#guser{font-size:13px;padding-top:1px !important}@media all{.gb1,.gb3{height:22px;margin-right:.73em;vertical-align:top}.gb2 a{display:block;padding:.2em .5em}}#gbi,.gb2{left:0;position:absolute;visibility:hidden}.gb2{z-index:1001}#gbar a,#gbar a:active,#gbar a:visited{color:#00c;font-weight:normal}.gb2 a,.gb3 a{text-decoration:none}#gbar .gb2 a:hover{background:#36c;color:#fff;display:block}" +
                "</style>" +
                "<body bgcolor=" + bkColor + " text=" + fnColor + " vlink=\"#0022FF\" alink=\"#FF0022\" link=\"#0022FF\">" +
                "<div>" +
                "<font color=\"#004080\">" +
                "<div><style>background-color:gray</style>" +
                serialCodeMsg + loginMsg + updateMsg +
                "</div></font>" +
                historyMsg +
                "</div></body></html>";

            string msg;

            msg = serialCodeMsg + "\r\n" + loginMsg + "\r\n" + updateMsg;
            msg = historyMsg;
        }
        #endregion
		#region イベント関連関数

		private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
            // The third argument true makes the comparison ignore case, so the pseudo address
            // matches in any letter case.
            if (string.Compare(e.Url.ToString(), DLG01, true) == 0)
            {
                // The navigation is cancelled whatever the result; on OK, BaseForm is taken again
                // from ParentForm and the login and home-reload events are raised.
                if (this.Dlg01.ShowDialog(this) != DialogResult.OK)
                {
                    e.Cancel = true;
                }
                else
                {
                    this.BaseForm = (MLWSSSBaseFormClass)this.ParentForm;
                    this.BaseForm.LoginEvent();
                    this.BaseForm.HomeReloadEvent();
                    e.Cancel = true;
                }
            }
            else if (string.Compare(e.Url.ToString(), DLG51, true) == 0)
            {
                if (this.Dlg51.ShowDialog(this) != DialogResult.OK)
                {
                    e.Cancel = true;
                }
                else
                {
                    this.BaseForm = (MLWSSSBaseFormClass)this.ParentForm;
                    this.BaseForm.LoginEvent();
                    this.BaseForm.HomeReloadEvent();

                    // After a serial code is entered, a password lock reported by the library is
                    // also flagged to the parent as an invalid password.
                    if (!Cld01.Login) this.BaseForm.InvalidLoginPasswordEvent();
                    e.Cancel = true;
                }
            }
            else
            {
                // Update and manual addresses are handled only after the first check has run and
                // the connection succeeded; any other address navigates normally.
                if (InitFlag && connectResult)
                {
                    // Exact, case-sensitive match with the library's update address; the default
                    // button is No, and Yes launches the address through the shell before the
                    // application exits.
                    if (string.Compare(e.Url.ToString(), Cld01.UpdateUrl) == 0)
                    {
                        e.Cancel = true;
                        if (MessageBox.Show("インストールにはアプリケーションを終了する必要があります。\r\nアプリケーションを終了しますか？", "アプリケーションの終了", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            System.Diagnostics.Process.Start(e.Url.ToString());

							Application.Exit();
						}
                    }

                    if (string.Compare(e.Url.ToString(), VERUP_HELP_URL) == 0)
                    {
                        e.Cancel = true;
                        // The manual opens through the shell's file association instead of inside
                        // the browser.
                        System.Diagnostics.Process.Start(verupHelpLink);
                    }
                }
            }
		}

		private void webBrowser1_NewWindow(object sender, CancelEventArgs e)
		{
            // Every request to open a new window is cancelled, so links never open a separate
            // browser window.
            e.Cancel = true;
		}

		#endregion
        #region 内部処理関数
		/// <summary>
		/// Runs on the thread-pool worker. BeginInvoke only queues SetHtmlScript onto the UI thread
		/// and returns at once, so CheckTrialState may run before, during or after the layout work.
		/// </summary>
		private void SetDefault()
		{
			try
			{
				this.BeginInvoke(new SetDefaultDelegate(this.SetHtmlScript));

                CheckTrialState();
            }
            catch (System.Exception errException)
            {
				// Wraps the error as "[MethodName]", a newline and the message, keeping the
				// original as InnerException; the same pattern repeats in the other helpers.
				throw new Exception("[" + errException.TargetSite.Name + "]" + Environment.NewLine + errException.Message, errException);
			}
		}

        // ----------------------------------------------
        // 機　能：ローカル情報を取得して、サーバ情報と比較して結果を返す。
        // 戻り値：true           :　正常
        //          false          :　異常
        // ----------------------------------------------
        private bool ConnectionTest()
        {
			// Returns false when the version check or the log write fails; a needed update on its
			// own still returns true.
			bool ret = true;    //返り値

			bool exec;      //EXEファイルの更新の必要性を確認

			try
			{
				// A failed check shows the error panel but still goes on to test exec, which the
				// out parameter always assigns.
				if (!Cld01.CheckVersion2(out exec))
				{
					this.ShowErrorMessage(Cld01.GetLastErrorMessage());
					ret = false;
				}

				// exec true means a newer version exists: an information log entry records the
				// current and latest versions before the user is asked.
				if (exec)
				{
					LogManager = new MLWLogManagerClass();

					// 12.0.0対応 Start
					// ログ出力するメッセージを見直し

					string category;
					string kind;
					string title;
					string message;
					MLWLogManagerClass.LogType type;

					category = "SSS クライアント";
					kind = "0000";
					title = "アプリケーションが最新バージョンではありません。";
					message = "現在のバージョン : " + Cld01.Version + "\r\n"
						+ "最新バージョン : " + Cld01.UpdateVersion;
					type = MLWLogManagerClass.LogType.Information;
					// 12.0.0対応 End

					if(!LogManager.DetailLogOut(category, kind, title, message, type))
					{
						// A failed log write shows the error and returns false without asking
						// about the upgrade.
						ShowErrorMessage(LogManager.GetLastErrorMessage());
						ret = false;
						return ret;
					}

					if (VerUpCheckFlag == false)
					{
						VerUpCheckFlag = true;

						// DefaultDesktopOnly shows the box on the default desktop, and Yes is the
						// default button.
						if (MessageBox.Show("新しいバージョン Ver." + Cld01.UpdateVersion + " が見つかりました。" +
							"バージョンアップを行いますか？\nバージョンアップを行うにはアプリケーションを終了する必要があります。",
							"バージョンアップの確認", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1,
							MessageBoxOptions.DefaultDesktopOnly) == DialogResult.Yes)
						{
							// The update address is launched first; the message posted to the
							// control's own window, and the success result stored in
							// BaseForm.UsePostMessage, come before Application.Exit.
							System.Diagnostics.Process.Start(Cld01.UpdateUrl);
                            BaseForm.UsePostMessage = PostMessage(this.Handle, 0x0010, new IntPtr(0), new IntPtr(0));

                            Application.Exit();
                        }
					}
				}

				// Reached with true when the check succeeded, whether or not an update was offered
				// and accepted.
				return ret;
			}
			catch (System.Exception errException)
			{
				throw new Exception("[" + errException.TargetSite.Name + "]" + Environment.NewLine + errException.Message, errException);
			}
		}

        private void CheckTrialState()
        {
            try
            {
                // Only trial clients are checked: an expired trial raises the end event with a
                // status message, an active trial raises the trial event and clears the status,
                // and other clients do nothing.
                if (Cld01.TrialCA == true)
                {
                    if(Cld01.CheckTrialState() == false)
                    {
                        this.BaseForm.TrialStateEndEvent();
                        this.BaseForm.SetStatusMessageEvent("体験版の試用可能期間が終了しました。");
                    }
                    else
                    {
                        this.BaseForm.TrialStateEvent();
                        this.BaseForm.SetStatusMessageEvent("");
                    }
                }
            }
            catch (System.Exception errException)
            {
                throw new Exception("[" + errException.TargetSite.Name + "]" + Environment.NewLine + errException.Message, errException);
            }
        }

		private void SetWebBrowserDefault()
		{
        }

        // ----------------------------------------------
        // 機　能：HTMLスクリプトを設定する。
        // 戻り値：なし
        // ----------------------------------------------
        private void SetHtmlScript()
        {
			// Picks the layout on the UI thread. With no serial code it shows the serial-entry
			// layout. With a password lock that is not unlocked it shows the locked layout.
			// Otherwise it shows error, update or up-to-date. Every exception here is swallowed.
			try
			{
				if (Cld01.SerialCode != string.Empty)
				{
					// First run only: with VersionCheck on, the full ConnectionTest runs, which
					// may log and prompt; otherwise only CheckVersion2 decides connectResult and
					// fills isUpdate as a side effect.
					if (InitFlag == false)
					{
						if (Cld01.VersionCheck)
							connectResult = this.ConnectionTest();
						else
                            if (!Cld01.CheckVersion2(out isUpdate))
							    connectResult = false;

						InitFlag = true;
					}

                    serialCodeMsg = string.Empty;

					if (Cld01.Login == true)
					{
						// True only when something in the process has stored a true value under
						// LOGIN_DOMAIN; then the screen counts as unlocked.
						if (Convert.ToBoolean(AppDomain.CurrentDomain.GetData(LOGIN_DOMAIN)) == true)
						{
							this.BaseForm.LoginEvent();
							// An unlocked session with an empty stored password is still flagged
							// as an invalid password to the parent form.
							if (Cld01.LoginPassword == string.Empty) this.BaseForm.InvalidLoginPasswordEvent();
                            loginMsg = string.Empty;
							// Returning leaves the error panel shown and skips the history; the
							// finally block still hides the loading label.
							if (connectResult == false)
							{
								this.ShowErrorMessage(Cld01.GetLastErrorMessage());
								return;
							}
						}
						else
						{
                            // Locked layout: only the lock message remains, and the error panel is
                            // hidden even when the connection check failed, so the lock takes
                            // precedence.
                            this.BaseForm.LogoffEvent();
							this.BaseForm.InvalidLoginPasswordEvent();

                            lbHome1.Text = "パスワードによるロックが有効になっています。";
                            
                            lbHome2.Visible = false;
                            lbVersion.Visible = false;
                            lbBackupDate.Visible = false;
                            pictureBox2.Visible = false;
                            linklbHome.Visible = false;
                            linklbHome.Enabled = false;
                            linklbVersionuplink.Visible = false;
                            linklbVersionuplink.Enabled = false;
                            plHistory.Visible = false;
                            lbHistoryTitle.Visible = false;
                            panel8.Visible = false;
                            linklbDetail.Visible = false;
                            btMaintenance.Visible = false;
                            btMaintenance.Enabled = false;
                            
                            DisableErrerMessage();

                            return;
						}

						if (connectResult == false)
						{
							this.ShowErrorMessage(Cld01.GetLastErrorMessage());
							return;
						}

						// Called on every run, even when InitFlag skipped the first-time check, so
						// isUpdate reflects the current server state.
						if (!Cld01.CheckVersion2(out isUpdate))
						{
							this.ShowErrorMessage(Cld01.GetLastErrorMessage());
							return;
						}

                        if (isUpdate)
                        {
                            // The update layout is chosen only when this second call also reports
                            // an update; otherwise the current-version layout is shown.
                            if (!Cld01.CheckVersion2(out isUpdate))
                            {
                                this.ShowErrorMessage(Cld01.GetLastErrorMessage());
                                return;
                            }

                            //新しいバージョンがある場合"
                            if (isUpdate)
                            {
                                //新しいホーム画面レイアウト用
                                lbHome1.Text = Cld01.Comment.Replace("<BR>", "");

                                // With an update of, say, "15.0.0", the link reads "セキュアストレージサービス
                                // Ver15.0.0 のインストール"; because a serial code exists, clicking it
                                // takes the install path in linklbHome_LinkClicked.
                                linklbHome.Text = "セキュアストレージサービス Ver" + Cld01.UpdateVersion + " のインストール";
                                linklbHome.Visible = true;
                                linklbHome.Enabled = true;

                                lbHome2.Visible = false;
                                lbVersion.Visible = false;
                                lbBackupDate.Visible = false;

                                linklbPassword.Visible = false;
                                linklbPassword.Enabled = false;

                                linklbVersionuplink.Visible = true;
                                linklbVersionuplink.Enabled = true;

                                //エラー情報非表示
                                DisableErrerMessage();
                            }
                            else
                            {
                                //新しいホーム画面レイアウト用
                                lbHome1.Text = "現在のアプリケーションバージョン";
                                // Plain version here; only the branch with no update adds the
                                // "latest installed" suffix.
                                lbVersion.Text = Cld01.Version;

                                lbHome2.Text = "最終バックアップ実行日時";
                                // Both placeholders format the same value, giving "yyyy/MM/dd
                                // HH:mm:ss" with a single space between date and time.
                                lbBackupDate.Text = string.Format("{0:yyyy/MM/dd} {1:HH:mm:ss}", Cld01.LastBackupDateTime, Cld01.LastBackupDateTime);

                                linklbHome.Visible = false;
                                linklbHome.Enabled = false;

                                linklbVersionuplink.Visible = true;
                                linklbVersionuplink.Enabled = true;

                                linklbPassword.Visible = false;
                                linklbPassword.Enabled = false;

                                // These later assignments win, so in this branch the manual link
                                // ends up hidden and disabled.
                                linklbVersionuplink.Visible = false;
                                linklbVersionuplink.Enabled = false;

                                //エラー情報非表示
                                DisableErrerMessage();
                            }
						}
						else
						{
							//最新版だった場合"

                            //新しいホーム画面レイアウト用
                            lbHome1.Text = "現在のアプリケーションバージョン";
                            lbVersion.Text = Cld01.Version + "（最新版がインストールされています）";

                            lbHome2.Text = "最終バックアップ実行日時";
                            lbBackupDate.Text = string.Format("{0:yyyy/MM/dd} {1:HH:mm:ss}", Cld01.LastBackupDateTime, Cld01.LastBackupDateTime);

                            linklbHome.Visible = false;
                            linklbHome.Enabled = false;

                            linklbPassword.Visible = false;
                            linklbPassword.Enabled = false;

                            linklbVersionuplink.Visible = false;
                            linklbVersionuplink.Enabled = false;

                            //エラー情報非表示
                            DisableErrerMessage();
                        }
					}
					else
					{
						// Without a password lock, the login and invalid-password events are both
						// raised before the connection result is checked.
						this.BaseForm.LoginEvent();
						this.BaseForm.InvalidLoginPasswordEvent();


						if (connectResult == false)
						{
							this.ShowErrorMessage(Cld01.GetLastErrorMessage());
							return;
						}

						if (!Cld01.CheckVersion2(out isUpdate))
						{
                            this.ShowErrorMessage(Cld01.GetLastErrorMessage());
                            return;
						}

						if (isUpdate)
						{
							if (!Cld01.CheckVersion2(out isUpdate))
							{
								this.ShowErrorMessage(Cld01.GetLastErrorMessage());
								return;
							}

							if (isUpdate)
							{
                                //新しいホーム画面レイアウト用
                                lbHome1.Text = Cld01.Comment.Replace("<BR>", "");

                                linklbHome.Text = "セキュアストレージサービス Ver" + Cld01.UpdateVersion + " のインストール";
                                linklbHome.Visible = true;
                                linklbHome.Enabled = true;

                                lbHome2.Visible = false;
                                lbVersion.Visible = false;
                                lbBackupDate.Visible = false;

                                linklbVersionuplink.Visible = true;
                                linklbVersionuplink.Enabled = true;

                                pictureBox2.Visible = false;
                                linklbPassword.Visible = false;
                                linklbPassword.Enabled = false;

                                //エラー情報非表示
                                DisableErrerMessage();
                            }
							else
							{
                                //新しいホーム画面レイアウト用
                                lbHome1.Text = "現在のアプリケーションバージョン";
                                lbVersion.Text = Cld01.Version;

                                lbHome2.Text = "最終バックアップ実行日時";
                                lbBackupDate.Text = string.Format("{0:yyyy/MM/dd} {1:HH:mm:ss}", Cld01.LastBackupDateTime, Cld01.LastBackupDateTime);

                                linklbHome.Visible = false;
                                linklbHome.Enabled = false;

                                linklbVersionuplink.Visible = true;
                                linklbVersionuplink.Enabled = true;

                                linklbPassword.Visible = false;
                                linklbPassword.Enabled = false;

                                //エラー情報非表示
                                DisableErrerMessage();
                            }
						}
						else
						{
							//最新版だった場合"

                            //新しいホーム画面レイアウト用
                            lbHome1.Text = "現在のアプリケーションバージョン";
                            lbVersion.Text = Cld01.Version + "（最新版がインストールされています）"; ;

                            lbHome2.Text = "最終バックアップ実行日時";
                            lbBackupDate.Text = string.Format("{0:yyyy/MM/dd} {1:HH:mm:ss}", Cld01.LastBackupDateTime, Cld01.LastBackupDateTime);

                            linklbHome.Visible = false;
                            linklbHome.Enabled = false;

                            linklbPassword.Visible = false;
                            linklbPassword.Enabled = false;

                            linklbVersionuplink.Visible = false;
                            linklbVersionuplink.Enabled = false;

                            //エラー情報非表示
                            DisableErrerMessage();
                        }
					}

					// Reached only by the update and up-to-date layouts; the error and locked
					// paths return before the history is filled.
					SetUpdateHistoryMessage();
				}
				else
				{
					// Serial-entry layout: the home link becomes the serial code entry, and every
					// version, history and maintenance control is hidden.
					this.BaseForm.LogoffEvent();
					this.BaseForm.InvalidSerialCodeEvent();

					// 12.0.0対応 Start
					// メッセージを修正
					lbHome1.Text = "データセンターへ認証するためのシリアルコードが未入力です。\n以下のリンクをクリックして入力を行ってください。";
                    linklbHome.Text = "シリアルコードの入力";
                    linklbHome.Visible = true;
                    linklbHome.Enabled = true;
					// 12.0.0対応 End

                    lbHome2.Visible = false;
                    linklbPassword.Visible = false;
                    linklbPassword.Enabled = false;
                    pictureBox2.Visible = false;
                    lbVersion.Visible = false;
                    lbBackupDate.Visible = false;
                    linklbVersionuplink.Visible = false;
                    plHistory.Visible = false;
                    lbHistoryTitle.Visible = false;
                    panel8.Visible = false;
                    linklbDetail.Visible = false;
                    btMaintenance.Visible = false;
                    btMaintenance.Enabled = false;

                    DisableErrerMessage();
                }
            }
            catch (ThreadAbortException)
            {

            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Runs on every exit, including early returns and swallowed exceptions, so the
                // loading overlay never stays over the screen.
                lblLoading.Visible = false;
            }
        }

        /// <summary>
        /// Hides the error panel and its sections; it does not re-show panel2, plHistory or panel8,
        /// which ShowErrorMessage hides.
        /// </summary>
        private void DisableErrerMessage()
        {
            pnlError.Visible = false;
            pnlError.Enabled = false;

            panel3.Visible = false;
            panel4.Visible = false;
            panel6.Visible = false;
            lbErrorBottom1.Visible = false;
        }

        private void CloseSplash()
        {
            try
            {
                // Needs splash, which only the constructors taking a splash dialog set.
                this.splash.Dlg00.CloseSplash();
            }
            catch (System.Exception errException)
            {
                throw new Exception("[" + errException.TargetSite.Name + "]" + Environment.NewLine + errException.Message, errException);
            }
        }

        // ----------------------------------------------
        // 機　能：アップデート履歴情報内部メッセージ情報表示
        // 戻り値：なし
        // ----------------------------------------------
        private void SetUpdateHistoryMessage()
        {
            MLWUpdateHistoryDataSet ds = null;
            MLWUpdateHistoryDataSet.HistoryRow[] rows1 = null;
            MLWUpdateHistoryDataSet.VersionInfoRow[] rows2 = null;

            string updateVersionFilter = "";

            try
            {
                this.historyMsg = "";

                ds = (MLWUpdateHistoryDataSet)this.Cld01.History;

                // With no history rows at all it returns early, leaving the history controls as
                // they were.
                if (ds.History.Count <= 0)
                {
                    return;
                }
                MLWBaseInfoClass mlbic = new MLWBaseInfoClass();
                // ExaMode 999 applies no filter, so every history row is listed.
                if (mlbic.ExaMode == 999)
                {
                    updateVersionFilter = "";
                }
                else if (Cld01.Version.CompareTo(Cld01.UpdateVersion) == 0)
                {
                    updateVersionFilter = string.Format("Version <= '{0}'", this.Cld01.Version);
                }
                else
                {
                    updateVersionFilter = string.Format("Version > '{0}' AND Version <= '{1}'", this.Cld01.Version, this.Cld01.UpdateVersion);
                }


                // The filter has no placeholders left, so this second Format leaves it unchanged.
                // The sort puts the newest version first, then higher Level, then Title in
                // ascending order.
                rows1 = (MLWUpdateHistoryDataSet.HistoryRow[])ds.History.Select(string.Format(updateVersionFilter, this.Cld01.Version, this.Cld01.UpdateVersion), "Version DESC, Level DESC, Title ASC");

                // No matching entries hides the whole history area together with the maintenance
                // button.
                if (rows1.Length == 0)
                {
                    plHistory.Visible = false;
                    lbHistoryTitle.Visible = false;
                    panel8.Visible = false;
                    linklbDetail.Visible = false;
                    btMaintenance.Visible = false;
                    btMaintenance.Enabled = false;
                    
                    this.historyMsg = "";
                    return;
                }

                MLWUpdateHistoryDataSet.HistoryRow row1 = rows1[0];
                // Looks up the release date of the newest listed version; the heading is "Version
                // x" plus " (UpdateDate)" only when a VersionInfo row exists.
                rows2 = (MLWUpdateHistoryDataSet.VersionInfoRow[])ds.VersionInfo.Select(string.Format("Version = '{0}'", row1.Version));

                this.historyMsg += string.Format("Version {0}", row1.Version);
                if (rows2.Length != 0)
                {
                    this.historyMsg += string.Format(" ({0})", rows2[0].UpdateDate);
                }
                lbHistoryTitle.Text = this.historyMsg;
                lbContent.Text = "";

                // Rows are sorted by version, so stopping at the first different version lists
                // exactly the newest version's entries.
                foreach (MLWUpdateHistoryDataSet.HistoryRow row in rows1)
                {
                    if (row.Version != row1.Version)
                    {
                        break;
                    }
                    lbContent.Text += row.Title + "\n";
                    // The comment is split on CRLF, blank or whitespace-only lines are dropped and
                    // each kept line is indented four spaces; title "A" with comment "x\r\n\r\ny"
                    // adds "A\n    x\n    y\n\n".
                    foreach (string line in row.Comment.Split(new string[] { "\r\n" }, StringSplitOptions.None))
                    {
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            lbContent.Text += "    " +  line + "\n";
                        }
                    }
                    lbContent.Text += "\n";
                }
            }
            catch (System.Exception errException)
            {
                throw new Exception("[" + errException.TargetSite.Name + "]" + Environment.NewLine + errException.Message, errException);
            }
            finally
            {
                rows1 = null;
                ds = null;
            }
        }

        //14.0.0対応　エラー情報の表示
        private void ShowErrorMessage(string ErrorMessage)
        {
            // Shows the fixed-text connection-error panel and hides the version, history and list
            // panels.
            try
            {
                MLWBaseInfoClass baseInfo = new MLWBaseInfoClass();
                string addr;

                addr = baseInfo.GetInstallPath() + "Image\\";

                pnlError.Visible = true;
                pnlError.Enabled = true;

                panel3.Visible = true;
                panel4.Visible = true;
                panel6.Visible = true;
                lbErrorBottom1.Visible = true;

                plHistory.Visible = false;
                panel8.Visible = false;
                panel2.Visible = false;

                // BringToFront puts the panel above the overlapping home controls, and Refresh
                // paints it at once instead of waiting for the next paint cycle.
                this.pnlError.BringToFront();
                this.pnlError.Refresh();
            }
            catch (Exception ex)
            {
                // Failures here only show a message box; they do not reach the caller.
                MessageBox.Show(ex.Message);
            }
		}

        // 15.0.0対応 Start
        // 更新履歴リンクのクリックイベントを追加
        private void linklbDetail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the online update history page through the shell's default handler.
            System.Diagnostics.Process.Start("https://secure.example/history/update.html");

        }
        // 15.0.0対応 End
        //パスワード入力画面の起動（パスワードがかかっている場合    
        private void linklbPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Cancel leaves the screen unchanged; OK raises the login event, shows the loading
            // overlay again and asks the parent to rebuild the home screen.
            if (Dlg01.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            this.BaseForm = (MLWSSSBaseFormClass)this.ParentForm;
            this.BaseForm.LoginEvent();
            lblLoading.Visible = true;
            this.BaseForm.HomeReloadEvent();
        }
        //バージョンアップ案内
        private void linklbHome_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //シリアルコードが未確認
            if (Cld01.SerialCode == string.Empty)
            {
                // The same link serves two layouts: with no serial code it opens the serial-entry
                // dialog, otherwise it starts the update install.
                if (Dlg51.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                this.BaseForm = (MLWSSSBaseFormClass)this.ParentForm;
                this.BaseForm.LoginEvent();
                lblLoading.Visible = true;
                this.BaseForm.HomeReloadEvent();

                // Cld01 here is the instance assigned last, so a lock it reports after the serial
                // code is entered is also flagged as an invalid password.
                if (!Cld01.Login) this.BaseForm.InvalidLoginPasswordEvent();
            }
            else
            {
                // No is the default button; Yes launches the update address, posts the message to
                // the control's window and exits, in the same order as ConnectionTest.
                if (MessageBox.Show("インストールにはアプリケーションを終了する必要があります。\r\nアプリケーションを終了しますか？", "アプリケーションの終了", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start(Cld01.UpdateUrl);


                    BaseForm.UsePostMessage = PostMessage(this.Handle, 0x0010, new IntPtr(0), new IntPtr(0));


                    Application.Exit();
                }
            }
        }

        private void btMaintenance_Click(object sender, EventArgs e)
        {
            // Opens the maintenance information page through the shell's default handler.
            System.Diagnostics.Process.Start(MAINTENANCE_URL);
        }

        /// <summary>
        /// Win32 PostMessage queues a message and returns at once, returning true when it was
        /// queued; SetLastError lets Marshal.GetLastWin32Error report a failure.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        private void linklbVersionuplink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Uses the path built in Load; before Load runs, verupHelpLink is still empty.
            System.Diagnostics.Process.Start(verupHelpLink);
        }

        private void btMaintenance_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Painting is handed to the helper, and any exception is shown in a message box
                // instead of leaving the paint handler.
                MaintenanceButtonHelper.CustomButtonPaint(e, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion   
    }
}
