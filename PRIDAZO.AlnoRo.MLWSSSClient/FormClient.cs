/*
 * Main window of a Windows Forms client. The top labels and the menus load one child screen at a
 * time into panelChild. Menu and label enablement follows a login flag stored in the AppDomain,
 * and a background thread polls the task manager client twice a second to show running tasks. Main
 * configures Remoting and reads the URLs. The constructor exits if another copy is running, and
 * FormClient_Load restores window geometry from appSettings, opens Home and starts the poller.
 * Closing saves settings and geometry to the config file, stops the poller and kills every process
 * with this process's name.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Configuration;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.Controls;
using PRIDAZO.SecureStorage.TaskManagerClientLibrary;
using PRIDAZO.SecureStorage.RemoteTaskManagerLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;

namespace PRIDAZO.AlnoRo.MLWSSSClient
{
    /// <summary>
    /// MLWSSSClient の概要の説明です。
    /// </summary>
    public class FormClient : MLWSSSBaseFormClass
    {
        #region "列挙型設定"

        /// <summary>
        /// 子コントロールの列挙型です。
        /// </summary>
        private enum ChildControls : uint
        {
            /// <summary>ホーム</summary>
            Home = 0x00000001,
            /// <summary>バックアップウィザード</summary>
            BackupWizard = 0x00000000,
            /// <summary>データセンター情報</summary>
            DataCenterInfo = 0x00000005,
            /// <summary>各種設定</summary>
            Setting = 0x00000004,
            /// <summary>レポート情報</summary>
            Report = 0x00000003,
        }

        /// <summary>
        /// 選択されたメニュー列挙型です。
        /// </summary>
        private enum SelectMenu
        {
            /// <summary>
            /// Decides only which top label paints as selected. Its values are separate from
            /// ChildControls, so Setting is 2 here but 4 in that enum, and the two are never
            /// converted into each other.
            /// </summary>
            Home = 0,
            DataCenter = 1,
            Setting = 2,
            Report = 3,
        }

        #endregion

        #region "構成コントロール"

        /// <summary>
        /// Designer-created controls built in InitializeComponent. The four lb* labels inside
        /// pnlTop act as the tab buttons, and their look comes from their Paint handlers rather
        /// than from any button state.
        /// </summary>
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem menuFile;
        private System.Windows.Forms.MenuItem menuFileLogin;
        private System.Windows.Forms.MenuItem menuFileLogoff;
        private System.Windows.Forms.MenuItem menuFileExit;
        private System.Windows.Forms.MenuItem menuView;
        private System.Windows.Forms.MenuItem menuViewProgress;
        private System.Windows.Forms.MenuItem menuExecute;
        private System.Windows.Forms.MenuItem menuHelp;
        private System.Windows.Forms.MenuItem menuHelpAbout;
        private System.Windows.Forms.MenuItem menuExecuteNowBackup;
        private System.Windows.Forms.Panel merginBottom;
        private System.Windows.Forms.MenuItem menuFileSeparator1;
        private System.Windows.Forms.MenuItem menuHelpSeparator1;
        private System.Windows.Forms.MenuItem menuHelpSSSHelp;
        private System.Windows.Forms.MenuItem menuExecuteMaintenance;
        private System.Windows.Forms.MenuItem menuViewHome;
        private System.Windows.Forms.MenuItem menuViewBackupWizard;
        private System.Windows.Forms.MenuItem menuViewDataCenter;
        private System.Windows.Forms.MenuItem menuViewSetting;
        private System.Windows.Forms.MenuItem menuViewReport;
        private System.Windows.Forms.MenuItem menuViewSeparator2;
        private System.Windows.Forms.MenuItem menuViewSeparator1;
        private System.Windows.Forms.MenuItem menuViewDCCacheClear;
        private System.Windows.Forms.Panel merginRight;
        private System.Windows.Forms.MenuItem menuViewRefresh;
        private System.Windows.Forms.MenuItem menuViewSeparator3;
        private System.Windows.Forms.MenuItem menuViewSaveLocation;
        private System.Windows.Forms.MenuItem menuReportTransfer;
        private System.Windows.Forms.MenuItem menuReportExport;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.StatusBarPanel statusBarPanel1;
        /// <summary>
        /// Images for the tab labels. The Paint handlers use index 3 for the selected tab, 4 for
        /// the idle or disabled look and 5 for hover.
        /// </summary>
        private System.Windows.Forms.ImageList labelImageList;
        /// <summary>
        /// Status images. Only index 4 is read, by the poller's UI callback when no task is
        /// running.
        /// </summary>
        private System.Windows.Forms.ImageList ilImageList;
        private System.Windows.Forms.MenuItem menuHelpOnlineSupport;
        private System.Windows.Forms.MenuItem menuHelpNews;
        private System.Windows.Forms.MenuItem menuExecuteClear;
        /// <summary>
        /// Right-aligned status text in the top strip. BackgroundTaskInfoCheck rewrites it every
        /// 500 ms through BeginInvoke, and clicking it opens the progress dialog.
        /// </summary>
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Button btnBackupWizard;
        private System.Windows.Forms.PictureBox picStatusImg;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lbReport;
        private System.Windows.Forms.Label lbSetting;
        private System.Windows.Forms.Label lbDataCenterInfo;
        private System.Windows.Forms.Label lbHome;
        private System.Windows.Forms.PictureBox picTop;
        private System.Windows.Forms.Panel merginLeft;
        private System.Windows.Forms.Panel merginTop;
        /// <summary>
        /// Host for the current child screen. SetChildControl keeps it at a single control, and
        /// UpdateSettingData reads Controls[0] on that basis.
        /// </summary>
        private System.Windows.Forms.Panel panelChild;
        #endregion

        #region "定数"

        /// <summary>フレーム内子コントロール総数です。</summary>
        private const int CHILD_CONTROLS = 8;

        /// <summary>
        /// ホーム画面をロードしているメッセージ
        /// </summary>
        private const string LOAD_HOME = "ホーム画面をロードしています...";

        /// <summary>
        /// データセンター情報画面をロードしているメッセージ
        /// </summary>
        private const string LOAD_DC = "データセンター情報画面をロードしています...";

        /// <summary>
        /// 各種設定画面をロードしているメッセージ
        /// </summary>
        private const string LOAD_SETTING = "各種設定画面をロードしています...";

        /// <summary>
        /// レポート画面をロードしているメッセージ
        /// </summary>
        private const string LOAD_REPORT = "レポート画面をロードしています...";

        /// <summary>ログイン認証を知らせるためのドメインです。</summary>
        private const string LOGIN_DOMAIN = "MSSS30_Login";

        #endregion

        #region "プロパティ"

        /// <summary>
        /// オンラインサポート URL
        /// </summary>
        private static string OnlineSupportURL { get; set; }

        /// <summary>
        /// メンテナンスサイト URL
        /// </summary>
        private static string MaintenanceSiteURL { get; set; }


        #endregion

        #region "フィールド"

        /// <summary>データセンター情報・各種設定・レポートメニューの幅を変更可能にするために使用する。</summary>
        public static MLWDialogControl00Class DlgControl00 = new MLWDialogControl00Class();

        /// <summary>選択されたメニュー（「ホーム」、「データセンター情報」、「各種設定」、「レポート情報」）</summary>
        FormClient.SelectMenu SelectedMenu { get; set; }
        /// <summary>
        /// Hover flags, one per tab label. MouseEnter and MouseLeave set them and the Paint
        /// handlers read them to choose image 5. SelectLabelButton clears all four whenever the
        /// selection changes.
        /// </summary>
        private bool lbHome_Mouseover;
        private bool lbDataCenter_Mouseover;
        private bool lbSetting_Mouseover;
        private bool lbReport_Mouseover;

        /// <summary>ホーム画面・データセンター情報画面の上部にある各種ボタン操作の可否</summary>
        bool TopMenuEnable = true;
        /// <summary>
        /// Container passed to the main menu and both image lists; Dispose releases them through
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>背景色と枠の色として利用する SolidBrush クラスの インスタンスの参照値を格納するテーブルクラス</summary>
        Hashtable ht = new Hashtable();

        /// <summary>ベース情報クラスの取得</summary>
        /// <remarks>利用者がインストールしたフォルダの取得やバージョン情報の取得</remarks>
        MLWBaseInfoClass BaseInfo = new MLWBaseInfoClass();
        /// <summary>後台处理线程</summary>
        Thread BackGroundThread;
        /// <summary>
        /// Poller thread, started at the end of FormClient_Load and aborted and joined in
        /// FormClient_Closing.
        /// </summary>
        Thread BackgroundTaskInfoThread;

        /// <summary>
        /// Which child screen is showing, as a ChildControls value. menuViewRefresh_Click switches
        /// on it, and UpdateSettingData saves only when it equals Setting. It starts as Home,
        /// matching the placeholder SetDefault installs.
        /// </summary>
        private uint UsingChildControl = (uint)FormClient.ChildControls.Home;

        #region "画面の位置情報"

        /// <summary>データセンター情報の上下分割位置</summary>
        private int DcSplitY;

        /// <summary>データセンター情報の左右分割位置</summary>
        private int DcSplitX;

        #endregion

        /// <summary>
        /// Stays true only through the first btnHome_Click made by FormClient_Load, so that first
        /// home control keeps its own InitializeFlag default. Load clears it right after that call,
        /// and every later home load sets InitializeFlag false.
        /// </summary>
        private bool Control01InitFlag = true;

        #endregion

        #region "イベント"

        /// <summary>
        /// ログインしてなければならないメニューに対してメニュー操作可能にします。
        /// </summary>
        public override void LoginEvent()
        {
            // クライアント用子コントロールにログインしたことを知らせるためにアプリケーションドメインにフラグをセットする
            System.AppDomain.CurrentDomain.SetData(LOGIN_DOMAIN, true);

            // EnableMenu sets menuFileLogin to the inverse of its argument, so this call greys
            // Login while enabling Logoff, the view items and the execute items.
            EnableMenu(true);

            // Sets TopMenuEnable and repaints pnlTop. The tab labels leave their white disabled
            // look, and tab clicks and hovers start responding again.
            EnableButtons(true);
        }

        /// <summary>
        /// ログインしてなければならないメニューに対してメニュー操作不可にします。
        /// </summary>
        public override void LogoffEvent()
        {
            // クライアント用子コントロールにログオフしたことを知らせるためにアプリケーションドメインにフラグをセットする
            System.AppDomain.CurrentDomain.SetData(LOGIN_DOMAIN, false);
        }

        /// <summary>
        /// 認証シリアルを取得後、ログインしてなければならないメニューに対してメニュー操作不可にします。
        /// </summary>
        public override void AuthenticationEvent()
        {
            // Same enabling as LoginEvent, but the AppDomain login flag is left untouched. The
            // next btnHome_Click therefore recomputes enablement from whatever that flag holds.
            EnableMenu(true);

            EnableButtons(true);
        }


        /// <summary>
        /// ステータスバーに指定したテキストを表示します。
        /// </summary>
        /// <param name="Message">表示するテキスト</param>
        public override void SetStatusMessageEvent(string Message)
        {
            // Panel 0 is the status bar's only panel, and its Spring auto-size makes it fill the
            // bar.
            statusBar.Panels[0].Text = Message;
        }

        /// <summary>
        /// 指定したフォームにプログレスバー部品を追加し、ステータスバーにテキストを表示します。
        /// </summary>
        /// <param name="Message">表示するテキスト</param>
        /// <param name="Progress">追加するプログレスバー</param>
        public void ProgressEvent(string Message, ProgressBar Progress)
        {
            Progress.Visible = true;
            statusBar.Panels[0].Text = Message;

            // The progress bar becomes a child of the status bar itself, then gets a fixed 200 x
            // 12 size at its top-left corner.
            statusBar.Controls.Add(Progress);

            Progress.Size = new System.Drawing.Size(200, 12);
            Progress.Location = new Point(1, 1);
            Progress.Anchor = AnchorStyles.Bottom;
            Progress.Anchor = AnchorStyles.Right;
            // Visible is set true at the start and false here, so the bar is hidden when this
            // method returns.
            Progress.Visible = false;
        }

        /// <summary>
        /// ホーム画面を再読み込みします。
        /// </summary>
        public override void HomeReloadEvent()
        {

            // Unlike btnHome_Click, this skips the TopMenuEnable guard, the cache clear, the
            // settings save and the menu updates. It always sets InitializeFlag false. It leaves
            // UsingChildControl and the selected tab as they were.
            MLWChildControl01Class ChildControl = new MLWChildControl01Class(this);

            ChildControl.BaseForm = this;
            ChildControl.InitializeFlag = false;
            ChildControl.LoadingFlag = false;

            // 子コントロールを配置する
            SetChildControl(ChildControl, LOAD_HOME);

        }

        /// <summary>
        /// データセンター情報画面の再読み込みのイベントです。
        /// </summary>
        public override void DataCenterReloadEvent()
        {
            // Reloads without the TopMenuEnable guard and the UpdateSettingData call that
            // btnDataCenterInfo_Click makes, so it also works while the top buttons are disabled.
            MLWChildControl05Class ChildControl = new MLWChildControl05Class();

            UsingChildControl = (uint)FormClient.ChildControls.DataCenterInfo;

            // 子コントロールを配置する
            SetChildControl(ChildControl, LOAD_DC);

            // SelectLabelButton is async. For DataCenter it may keep waiting, in one-second steps,
            // until lbDataCenterInfo is enabled before it repaints the tabs.
            SelectLabelButton(FormClient.SelectMenu.DataCenter);
        }

        /// <summary>
        /// シリアルコードが無効ならメニュー操作不可にします。
        /// </summary>
        public override void InvalidLoginPasswordEvent()
        {
            // btnHome_Click calls this when the new home control reports Login false. It greys
            // Logoff after EnableMenu may have just enabled it.
            MenuFileLogoffEnables(false);
        }

        /// <summary>
        /// シリアルコードが無効ならメニュー操作不可にします。
        /// </summary>
        public override void InvalidSerialCodeEvent()
        {
            // btnHome_Click calls this when the home control's SerialCode is empty. Login stays
            // greyed until a later EnableMenu(false) turns it back on.
            MenuFileLoginEnables(false);
        }

        /// <summary>
        /// 「試用時間」が残っているなら、バックアップと最適化を実行できます。
        /// </summary>
        public override void TrialStateEvent()
        {
            // Re-enables only immediate backup and rebuild. The initialize item and all other
            // menus keep their state.
            TrialStateMenuEnables();
        }

        /// <summary>
        /// 「試用時間」が無くなったら、バックアップと最適化を実行できません。
        /// </summary>
        public override void TrialStateEndEvent()
        {
            // Greys immediate backup and rebuild. A later EnableMenu(true), from a login or a home
            // load, turns them on again.
            TrialStateEndMenuEnables();
        }

        /// <summary>
        /// メイン画面の上段のボタンを操作できるようにします。
        /// </summary>
        public override void TopButtonEnableEvent()
        {
            // Unlike EnableButtons(true), this also re-enables the four top-level menus.
            EnableTopButtons();
        }

        /// <summary>
        /// メイン画面の上段のボタンを操作できないようにします。
        /// </summary>
        public override void TopButtonDisableEvent()
        {
            // Clears TopMenuEnable, so tab clicks, hovers and the status clicks all return early,
            // and greys the four top-level menus.
            DisableTopButtons();
        }

        #region "データセンター情報・各種設定・レポートメニューの幅を変更可能にするためのイベント"

        /// <summary>
        /// データセンター情報・各種設定・レポートメニューの幅を変更可能にするため、データセンター情報の上下分割位置を取得する。
        /// </summary>
        /// <returns>データセンター情報の上下分割位置</returns>
        public override int GetDcSplitY()
        {
            // DcSplitY comes from appSettings at load. It is 200 if the setting is unreadable and
            // 0 if the saved window was taller than the screen, and it is written back on close.
            return DcSplitY;
        }

        /// <summary>
        /// データセンター情報・各種設定・レポートメニューの幅を変更可能にするため、データセンター情報の左右分割位置を取得する。
        /// </summary>
        /// <returns>データセンター情報の左右分割位置</returns>
        public override int GetDcSplitX()
        {
            // DcSplitX stays 0 when its setting cannot be read and is zeroed when the saved width
            // exceeded the screen. It is written back on close.
            return DcSplitX;
        }

        /// <summary>
        /// データセンター情報・各種設定・レポートメニューの幅を変更可能にするため、データセンター情報の上下分割位置を設定する。
        /// </summary>
        /// <param name="Pos">データセンター情報の上下分割位置</param>
        public override void SetDcSplitY(int Pos)
        {
            // Kept in memory only; UpdateConfigFile writes it to the config file during closing.
            DcSplitY = Pos;
        }

        /// <summary>
        /// データセンター情報・各種設定・レポートメニューの幅を変更可能にするため、データセンター情報の左右分割位置を設定する。
        /// </summary>
        /// <param name="Pos">データセンター情報の左右分割位置</param>
        public override void SetDcSplitX(int Pos)
        {
            // Like SetDcSplitY, the value reaches the config file only when the form closes.
            DcSplitX = Pos;
        }

        #endregion

        #endregion

        #region "デストラクタ"

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~FormClient()
        {
            try
            {
                // DlgControl00 is a static field shared by every FormClient, so this assignment
                // clears it for the whole process, not just this instance.
                if (DlgControl00 != null)
                {
                    DlgControl00 = null;
                }
                if (BaseInfo != null)
                {
                    BaseInfo = null;
                }
                // Only the reference is dropped here; nothing stops or joins that thread.
                if (BackGroundThread != null)
                {
                    BackGroundThread = null;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region "Windows フォーム デザイナで生成されたコード"

        /// <summary>
        /// 使用されているリソースを解放します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the main menu and image lists. The child controls in Controls are
            // disposed by the base Form.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormClient));
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuFileLogin = new System.Windows.Forms.MenuItem();
            this.menuFileLogoff = new System.Windows.Forms.MenuItem();
            this.menuFileSeparator1 = new System.Windows.Forms.MenuItem();
            this.menuFileExit = new System.Windows.Forms.MenuItem();
            this.menuView = new System.Windows.Forms.MenuItem();
            this.menuViewHome = new System.Windows.Forms.MenuItem();
            this.menuViewBackupWizard = new System.Windows.Forms.MenuItem();
            this.menuViewDataCenter = new System.Windows.Forms.MenuItem();
            this.menuViewSetting = new System.Windows.Forms.MenuItem();
            this.menuViewReport = new System.Windows.Forms.MenuItem();
            this.menuViewSeparator1 = new System.Windows.Forms.MenuItem();
            this.menuViewDCCacheClear = new System.Windows.Forms.MenuItem();
            this.menuViewSeparator2 = new System.Windows.Forms.MenuItem();
            this.menuViewSaveLocation = new System.Windows.Forms.MenuItem();
            this.menuViewRefresh = new System.Windows.Forms.MenuItem();
            this.menuViewSeparator3 = new System.Windows.Forms.MenuItem();
            this.menuViewProgress = new System.Windows.Forms.MenuItem();
            this.menuExecute = new System.Windows.Forms.MenuItem();
            this.menuExecuteNowBackup = new System.Windows.Forms.MenuItem();
            this.menuExecuteClear = new System.Windows.Forms.MenuItem();
            this.menuExecuteMaintenance = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuReportExport = new System.Windows.Forms.MenuItem();
            this.menuReportTransfer = new System.Windows.Forms.MenuItem();
            this.menuHelp = new System.Windows.Forms.MenuItem();
            this.menuHelpSSSHelp = new System.Windows.Forms.MenuItem();
            this.menuHelpOnlineSupport = new System.Windows.Forms.MenuItem();
            this.menuHelpNews = new System.Windows.Forms.MenuItem();
            this.menuHelpSeparator1 = new System.Windows.Forms.MenuItem();
            this.menuHelpAbout = new System.Windows.Forms.MenuItem();
            this.labelImageList = new System.Windows.Forms.ImageList(this.components);
            this.merginRight = new System.Windows.Forms.Panel();
            this.merginBottom = new System.Windows.Forms.Panel();
            this.ilImageList = new System.Windows.Forms.ImageList(this.components);
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnBackupWizard = new System.Windows.Forms.Button();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.picStatusImg = new System.Windows.Forms.PictureBox();
            this.lbReport = new System.Windows.Forms.Label();
            this.lbSetting = new System.Windows.Forms.Label();
            this.lbDataCenterInfo = new System.Windows.Forms.Label();
            this.lbHome = new System.Windows.Forms.Label();
            this.picTop = new System.Windows.Forms.PictureBox();
            this.merginLeft = new System.Windows.Forms.Panel();
            this.merginTop = new System.Windows.Forms.Panel();
            this.panelChild = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picStatusImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTop)).BeginInit();
            this.SuspendLayout();
            // 
            // statusBar
            // 
            this.statusBar.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.statusBar.Location = new System.Drawing.Point(0, 718);
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel1});
            this.statusBar.ShowPanels = true;
            this.statusBar.Size = new System.Drawing.Size(1016, 22);
            this.statusBar.SizingGrip = false;
            this.statusBar.TabIndex = 0;
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarPanel1.Name = "statusBarPanel1";
            this.statusBarPanel1.Width = 1016;
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFile,
            this.menuView,
            this.menuExecute,
            this.menuHelp});
            // 
            // menuFile
            // 
            this.menuFile.Index = 0;
            this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFileLogin,
            this.menuFileLogoff,
            this.menuFileSeparator1,
            this.menuFileExit});
            this.menuFile.Text = "ファイル(&F)";
            // 
            // menuFileLogin
            // 
            this.menuFileLogin.Index = 0;
            this.menuFileLogin.Text = "ロックを解除する(&R)...";
            this.menuFileLogin.Click += new System.EventHandler(this.menuFileLogin_Click);
            // 
            // menuFileLogoff
            // 
            this.menuFileLogoff.Enabled = false;
            this.menuFileLogoff.Index = 1;
            this.menuFileLogoff.Text = "ロックする(&L)";
            this.menuFileLogoff.Click += new System.EventHandler(this.menuFileLogoff_Click);
            // 
            // menuFileSeparator1
            // 
            this.menuFileSeparator1.Index = 2;
            this.menuFileSeparator1.Text = "-";
            // 
            // menuFileExit
            // 
            this.menuFileExit.Index = 3;
            this.menuFileExit.Text = "終了(&X)";
            this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
            // 
            // menuView
            // 
            this.menuView.Index = 1;
            this.menuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuViewHome,
            this.menuViewBackupWizard,
            this.menuViewDataCenter,
            this.menuViewSetting,
            this.menuViewReport,
            this.menuViewSeparator1,
            this.menuViewDCCacheClear,
            this.menuViewSeparator2,
            this.menuViewSaveLocation,
            this.menuViewRefresh,
            this.menuViewSeparator3,
            this.menuViewProgress});
            this.menuView.Text = "表示(&V)";
            // 
            // menuViewHome
            // 
            this.menuViewHome.Index = 0;
            this.menuViewHome.Text = "ホーム(&H)";
            this.menuViewHome.Click += new System.EventHandler(this.menuViewHome_Click);
            // 
            // menuViewBackupWizard
            // 
            this.menuViewBackupWizard.Index = 1;
            this.menuViewBackupWizard.Text = "バックアップウィザード(&W)";
            this.menuViewBackupWizard.Visible = false;
            this.menuViewBackupWizard.Click += new System.EventHandler(this.menuViewBackupWizard_Click);
            // 
            // menuViewDataCenter
            // 
            this.menuViewDataCenter.Index = 2;
            this.menuViewDataCenter.Text = "データセンター情報(&I)";
            this.menuViewDataCenter.Click += new System.EventHandler(this.menuViewDataCenterInfo_Click);
            // 
            // menuViewSetting
            // 
            this.menuViewSetting.Index = 3;
            this.menuViewSetting.Text = "各種設定(&S)";
            this.menuViewSetting.Click += new System.EventHandler(this.menuViewSetting_Click);
            // 
            // menuViewReport
            // 
            this.menuViewReport.Index = 4;
            this.menuViewReport.Text = "レポート(&R)";
            this.menuViewReport.Click += new System.EventHandler(this.menuViewReport_Click);
            // 
            // menuViewSeparator1
            // 
            this.menuViewSeparator1.Index = 5;
            this.menuViewSeparator1.Text = "-";
            // 
            // menuViewDCCacheClear
            // 
            this.menuViewDCCacheClear.Index = 6;
            this.menuViewDCCacheClear.Text = "データセンターキャッシュのクリア(&C)";
            this.menuViewDCCacheClear.Click += new System.EventHandler(this.menuViewDCCacheClear_Click);
            // 
            // menuViewSeparator2
            // 
            this.menuViewSeparator2.Index = 7;
            this.menuViewSeparator2.Text = "-";
            // 
            // menuViewSaveLocation
            // 
            this.menuViewSaveLocation.Index = 8;
            this.menuViewSaveLocation.Text = "現在の位置を保存する(&L)";
            this.menuViewSaveLocation.Visible = false;
            // 
            // menuViewRefresh
            // 
            this.menuViewRefresh.Index = 9;
            this.menuViewRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.menuViewRefresh.Text = "最新の情報に更新(&R)";
            this.menuViewRefresh.Click += new System.EventHandler(this.menuViewRefresh_Click);
            // 
            // menuViewSeparator3
            // 
            this.menuViewSeparator3.Index = 10;
            this.menuViewSeparator3.Text = "-";
            // 
            // menuViewProgress
            // 
            this.menuViewProgress.Index = 11;
            this.menuViewProgress.Text = "状況表示画面(&P)...";
            this.menuViewProgress.Click += new System.EventHandler(this.menuViewProgress_Click);
            // 
            // menuExecute
            // 
            this.menuExecute.Index = 2;
            this.menuExecute.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuExecuteNowBackup,
            this.menuExecuteClear,
            this.menuExecuteMaintenance,
            this.menuItem2,
            this.menuReportExport,
            this.menuReportTransfer});
            this.menuExecute.Text = "実行(&R)";
            // 
            // menuExecuteNowBackup
            // 
            this.menuExecuteNowBackup.Enabled = false;
            this.menuExecuteNowBackup.Index = 0;
            this.menuExecuteNowBackup.Text = "バックアップの即時実行(&E)";
            this.menuExecuteNowBackup.Click += new System.EventHandler(this.menuExecuteNowBackup_Click);
            // 
            // menuExecuteClear
            // 
            this.menuExecuteClear.Enabled = false;
            this.menuExecuteClear.Index = 1;
            this.menuExecuteClear.Text = "バックアップデータの初期化(&C)";
            this.menuExecuteClear.Click += new System.EventHandler(this.menuExecuteClear_Click);
            // 
            // menuExecuteMaintenance
            // 
            this.menuExecuteMaintenance.Enabled = false;
            this.menuExecuteMaintenance.Index = 2;
            this.menuExecuteMaintenance.Text = "バックアップ情報の再構築(&M)";
            this.menuExecuteMaintenance.Click += new System.EventHandler(this.menuExecuteMaintenance_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 3;
            this.menuItem2.Text = "-";
            // 
            // menuReportExport
            // 
            this.menuReportExport.Enabled = false;
            this.menuReportExport.Index = 4;
            this.menuReportExport.Text = "レポート出力(&R)";
            this.menuReportExport.Visible = false;
            this.menuReportExport.Click += new System.EventHandler(this.menuReportTransfer_Click);
            // 
            // menuReportTransfer
            // 
            this.menuReportTransfer.Index = 5;
            this.menuReportTransfer.Text = "レポートの送信(&T)";
            this.menuReportTransfer.Click += new System.EventHandler(this.menuReportTransfer_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.Index = 3;
            this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuHelpSSSHelp,
            this.menuHelpOnlineSupport,
            this.menuHelpNews,
            this.menuHelpSeparator1,
            this.menuHelpAbout});
            this.menuHelp.Text = "ヘルプ(&H)";
            // 
            // menuHelpSSSHelp
            // 
            this.menuHelpSSSHelp.Index = 0;
            this.menuHelpSSSHelp.Text = "マニュアル(PDF)を見る(&M)";
            this.menuHelpSSSHelp.Click += new System.EventHandler(this.menuHelpSSSHelp_Click);
            // 
            // menuHelpOnlineSupport
            // 
            this.menuHelpOnlineSupport.Index = 1;
            this.menuHelpOnlineSupport.Text = "オンラインサポート(&S)";
            this.menuHelpOnlineSupport.Click += new System.EventHandler(this.menuHelpOnlineSupport_Click);
            // 
            // menuHelpNews
            // 
            this.menuHelpNews.Index = 2;
            this.menuHelpNews.Text = "メンテナンス情報(&I)";
            this.menuHelpNews.Click += new System.EventHandler(this.menuHelpNews_Click);
            // 
            // menuHelpSeparator1
            // 
            this.menuHelpSeparator1.Index = 3;
            this.menuHelpSeparator1.Text = "-";
            // 
            // menuHelpAbout
            // 
            this.menuHelpAbout.Index = 4;
            this.menuHelpAbout.Text = "バージョン情報(&A)";
            this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
            // 
            // labelImageList
            // 
            this.labelImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("labelImageList.ImageStream")));
            this.labelImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.labelImageList.Images.SetKeyName(0, "bar改_OnClick.png");
            this.labelImageList.Images.SetKeyName(1, "bar改_OnMouse.png");
            this.labelImageList.Images.SetKeyName(2, "bar改.PNG");
            this.labelImageList.Images.SetKeyName(3, "bar_curreent_bg.png");
            this.labelImageList.Images.SetKeyName(4, "bar_non_select_bg.png");
            this.labelImageList.Images.SetKeyName(5, "bar_hover_bg.png");
            this.labelImageList.Images.SetKeyName(6, "bar_pushed_bg.png");
            // 
            // merginRight
            // 
            this.merginRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.merginRight.Location = new System.Drawing.Point(1015, 35);
            this.merginRight.Name = "merginRight";
            this.merginRight.Size = new System.Drawing.Size(1, 683);
            this.merginRight.TabIndex = 0;
            // 
            // merginBottom
            // 
            this.merginBottom.BackColor = System.Drawing.Color.White;
            this.merginBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.merginBottom.Location = new System.Drawing.Point(1, 714);
            this.merginBottom.Name = "merginBottom";
            this.merginBottom.Size = new System.Drawing.Size(1014, 4);
            this.merginBottom.TabIndex = 0;
            // 
            // ilImageList
            // 
            this.ilImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImageList.ImageStream")));
            this.ilImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ilImageList.Images.SetKeyName(0, "");
            this.ilImageList.Images.SetKeyName(1, "");
            this.ilImageList.Images.SetKeyName(2, "");
            this.ilImageList.Images.SetKeyName(3, "");
            this.ilImageList.Images.SetKeyName(4, "");
            // 
            // lbStatus
            // 
            this.lbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbStatus.BackColor = System.Drawing.Color.Transparent;
            this.lbStatus.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbStatus.ForeColor = System.Drawing.Color.FromArgb(24, 63, 124);
            this.lbStatus.Location = new System.Drawing.Point(910, 2);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(96, 30);
            this.lbStatus.TabIndex = 5;
            this.lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbStatus.Click += new System.EventHandler(this.lbStatus_Click);
            // 
            // btnBackupWizard
            // 
            this.btnBackupWizard.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnBackupWizard.Location = new System.Drawing.Point(648, 0);
            this.btnBackupWizard.Name = "btnBackupWizard";
            this.btnBackupWizard.Size = new System.Drawing.Size(8, 25);
            this.btnBackupWizard.TabIndex = 4;
            this.btnBackupWizard.Text = "バックアップウィザード";
            this.btnBackupWizard.Visible = false;
            this.btnBackupWizard.Click += new System.EventHandler(this.btnBackupWizard_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.White;
            this.pnlTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlTop.Controls.Add(this.lbStatus);
            this.pnlTop.Controls.Add(this.picStatusImg);
            this.pnlTop.Controls.Add(this.btnBackupWizard);
            this.pnlTop.Controls.Add(this.lbReport);
            this.pnlTop.Controls.Add(this.lbSetting);
            this.pnlTop.Controls.Add(this.lbDataCenterInfo);
            this.pnlTop.Controls.Add(this.lbHome);
            this.pnlTop.Controls.Add(this.picTop);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1016, 35);
            this.pnlTop.TabIndex = 0;
            // 
            // picStatusImg
            // 
            this.picStatusImg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picStatusImg.Location = new System.Drawing.Point(838, 0);
            this.picStatusImg.Name = "picStatusImg";
            this.picStatusImg.Size = new System.Drawing.Size(32, 32);
            this.picStatusImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picStatusImg.TabIndex = 7;
            this.picStatusImg.TabStop = false;
            this.picStatusImg.Visible = false;
            this.picStatusImg.Click += new System.EventHandler(this.picStatusImg_Click);
            // 
            // lbReport
            // 
            this.lbReport.BackColor = System.Drawing.Color.Transparent;
            this.lbReport.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbReport.ForeColor = System.Drawing.Color.White;
            this.lbReport.ImageIndex = 4;
            this.lbReport.ImageList = this.labelImageList;
            this.lbReport.Location = new System.Drawing.Point(396, 5);
            this.lbReport.Name = "lbReport";
            this.lbReport.Size = new System.Drawing.Size(130, 30);
            this.lbReport.TabIndex = 3;
            this.lbReport.Text = "レポート";
            this.lbReport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbReport.Click += new System.EventHandler(this.btnReport_Click);
            this.lbReport.Paint += new System.Windows.Forms.PaintEventHandler(this.lbReport_Paint);
            this.lbReport.MouseEnter += new System.EventHandler(this.lbReport_MouseEnter);
            this.lbReport.MouseLeave += new System.EventHandler(this.lbReport_MouseLeave);
            // 
            // lbSetting
            // 
            this.lbSetting.BackColor = System.Drawing.Color.Transparent;
            this.lbSetting.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbSetting.ForeColor = System.Drawing.Color.White;
            this.lbSetting.ImageIndex = 4;
            this.lbSetting.ImageList = this.labelImageList;
            this.lbSetting.Location = new System.Drawing.Point(265, 5);
            this.lbSetting.Name = "lbSetting";
            this.lbSetting.Size = new System.Drawing.Size(130, 30);
            this.lbSetting.TabIndex = 2;
            this.lbSetting.Text = "各種設定";
            this.lbSetting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbSetting.Click += new System.EventHandler(this.btnSetting_Click);
            this.lbSetting.Paint += new System.Windows.Forms.PaintEventHandler(this.lbSetting_Paint);
            this.lbSetting.MouseEnter += new System.EventHandler(this.lbSetting_MouseEnter);
            this.lbSetting.MouseLeave += new System.EventHandler(this.lbSetting_MouseLeave);
            // 
            // lbDataCenterInfo
            // 
            this.lbDataCenterInfo.BackColor = System.Drawing.Color.Transparent;
            this.lbDataCenterInfo.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbDataCenterInfo.ForeColor = System.Drawing.Color.White;
            this.lbDataCenterInfo.ImageIndex = 4;
            this.lbDataCenterInfo.ImageList = this.labelImageList;
            this.lbDataCenterInfo.Location = new System.Drawing.Point(134, 5);
            this.lbDataCenterInfo.Name = "lbDataCenterInfo";
            this.lbDataCenterInfo.Size = new System.Drawing.Size(130, 30);
            this.lbDataCenterInfo.TabIndex = 1;
            this.lbDataCenterInfo.Text = "データセンター情報";
            this.lbDataCenterInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbDataCenterInfo.Click += new System.EventHandler(this.btnDataCenterInfo_Click);
            this.lbDataCenterInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.lbDataCenterInfo_Paint);
            this.lbDataCenterInfo.MouseEnter += new System.EventHandler(this.lbDataCenterInfo_MouseEnter);
            this.lbDataCenterInfo.MouseLeave += new System.EventHandler(this.lbDataCenterInfo_MouseLeave);
            // 
            // lbHome
            // 
            this.lbHome.BackColor = System.Drawing.Color.Transparent;
            this.lbHome.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbHome.ForeColor = System.Drawing.Color.White;
            this.lbHome.ImageIndex = 4;
            this.lbHome.ImageList = this.labelImageList;
            this.lbHome.Location = new System.Drawing.Point(3, 5);
            this.lbHome.Name = "lbHome";
            this.lbHome.Size = new System.Drawing.Size(130, 30);
            this.lbHome.TabIndex = 0;
            this.lbHome.Text = "ホーム";
            this.lbHome.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbHome.Click += new System.EventHandler(this.btnHome_Click);
            this.lbHome.Paint += new System.Windows.Forms.PaintEventHandler(this.lbHome_Paint);
            this.lbHome.MouseEnter += new System.EventHandler(this.lbHome_MouseEnter);
            this.lbHome.MouseLeave += new System.EventHandler(this.lbHome_MouseLeave);
            // 
            // picTop
            // 
            this.picTop.BackColor = System.Drawing.Color.White;
            this.picTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picTop.ErrorImage = null;
            this.picTop.InitialImage = null;
            this.picTop.Location = new System.Drawing.Point(0, 0);
            this.picTop.Margin = new System.Windows.Forms.Padding(0);
            this.picTop.Name = "picTop";
            this.picTop.Size = new System.Drawing.Size(1016, 35);
            this.picTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picTop.TabIndex = 8;
            this.picTop.TabStop = false;
            // 
            // merginLeft
            // 
            this.merginLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.merginLeft.Location = new System.Drawing.Point(0, 35);
            this.merginLeft.Name = "merginLeft";
            this.merginLeft.Size = new System.Drawing.Size(1, 683);
            this.merginLeft.TabIndex = 0;
            // 
            // merginTop
            // 
            this.merginTop.BackColor = System.Drawing.Color.FromArgb(24, 63, 124);
            this.merginTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.merginTop.Location = new System.Drawing.Point(1, 35);
            this.merginTop.Name = "merginTop";
            this.merginTop.Size = new System.Drawing.Size(1014, 4);
            this.merginTop.TabIndex = 0;
            // 
            // panelChild
            // 
            this.panelChild.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelChild.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelChild.Location = new System.Drawing.Point(1, 39);
            this.panelChild.Name = "panelChild";
            this.panelChild.Size = new System.Drawing.Size(1014, 675);
            this.panelChild.TabIndex = 0;
            // 
            // FormClient
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1016, 740);
            this.Controls.Add(this.panelChild);
            this.Controls.Add(this.merginBottom);
            this.Controls.Add(this.merginTop);
            this.Controls.Add(this.merginRight);
            this.Controls.Add(this.merginLeft);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.statusBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(2000, 1500);
            this.Menu = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "FormClient";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PRIDAZO セキュアストレージサービス - 3.xx.xxxx";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormClient_Closing);
            this.Load += new System.EventHandler(this.FormClient_Load);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picStatusImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTop)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        #region "フォームイベント"

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormClient()
        {
            // IsExecuting counts processes with this process's name. More than one means another
            // copy is running, and the process exits before any window is built.
            if (IsExecuting)
            {
                Environment.Exit(Environment.ExitCode);
            }

            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
        }

        /// <summary>
        /// フォーム読み込み時のイベントです。
        /// </summary>
        private void FormClient_Load(object sender, System.EventArgs e)
        {
            //ちらつき防止
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);

            string szData = "";
            bool bWinMaximize = false;
            //各初期値を設定
            int nDispHeight = 0;
            int nDispWidth = 0;
            int nDispPosX = 0;
            int nDispPosY = 0;
            try
            {
                // Must come first. It sets the title and the 800 x 600 size that the geometry
                // defaults below are read from. It also places a loading-state home control in
                // panelChild, so the first SetChildControl has a control to replace.
                SetDefault();

                // Geometry starts from the current form bounds. An empty setting keeps the value;
                // a missing or malformed one goes to that block's catch.
                nDispHeight = this.Size.Height;
                nDispWidth = this.Size.Width;
                nDispPosX = this.Location.X;
                nDispPosY = this.Location.Y;

                // 画面最大化の取得
                try
                {
                    // AppSettings returns null for a missing key, so the Length check throws and
                    // the catch supplies that setting's fallback; every block below uses the same
                    // pattern.
                    szData = System.Configuration.ConfigurationManager.AppSettings["WindowMaximize"];

                    if (szData.Length > 0)
                    {
                        // Convert.ToBoolean accepts True or False in any letter case. Any other
                        // text throws, and the catch leaves maximize off.
                        bWinMaximize = Convert.ToBoolean(szData);
                    }
                }
                catch (System.Exception se)
                {
                    bWinMaximize = false;
                }

                // 高さの取得
                try
                {
                    szData = System.Configuration.ConfigurationManager.AppSettings["WindowHeight"];

                    if (szData.Length > 0)
                    {
                        // Parsed as base 10. Non-numeric text or a missing key falls back to 768
                        // in the catch.
                        nDispHeight = Convert.ToInt32(szData, 10);
                    }
                }
                catch (System.Exception se)
                {
                    nDispHeight = 768;
                }

                // 幅の取得
                try
                {
                    szData = System.Configuration.ConfigurationManager.AppSettings["WindowWidth"];

                    if (szData.Length > 0)
                    {
                        // Same rule as the height, with 1024 as the fallback width.
                        nDispWidth = Convert.ToInt32(szData, 10);
                    }
                }
                catch (System.Exception se)
                {
                    nDispWidth = 1024;
                }

                // 左上Ｘ座標の取得
                try
                {
                    szData = System.Configuration.ConfigurationManager.AppSettings["WindowPosX"];

                    if (szData.Length > 0)
                    {
                        // Negative values are clamped to 0. The catch has no fallback, so a
                        // missing or malformed X keeps the current position.
                        nDispPosX = Convert.ToInt32(szData, 10);

                        // 位置情報が負の場合は初期化
                        if (nDispPosX < 0)
                        {
                            nDispPosX = 0;
                        }
                    }
                }
                catch (System.Exception se)
                {
                }

                // 左上Ｙ座標の取得
                try
                {
                    szData = System.Configuration.ConfigurationManager.AppSettings["WindowPosY"];

                    if (szData.Length > 0)
                    {
                        // Same handling as X: negatives become 0, and a bad value keeps the
                        // current Y.
                        nDispPosY = Convert.ToInt32(szData, 10);

                        // 位置情報が負の場合は初期化
                        if (nDispPosY < 0)
                        {
                            nDispPosY = 0;
                        }
                    }
                }
                catch (System.Exception se)
                {
                }

                // データセンター情報の分割位置情報（上下）の取得
                try
                {
                    szData = System.Configuration.ConfigurationManager.AppSettings["DcSplitY"];

                    if (szData.Length > 0)
                    {
                        // A missing or malformed value gives 200. An empty value keeps the field's
                        // initial 0.
                        DcSplitY = Convert.ToInt32(szData, 10);
                    }
                }
                catch (System.Exception se)
                {
                    DcSplitY = 200;
                }

                // データセンター情報の分割位置情報（左右）の取得
                try
                {
                    szData = System.Configuration.ConfigurationManager.AppSettings["DcSplitX"];

                    if (szData.Length > 0)
                    {
                        // Unlike DcSplitY there is no fallback, so a bad value leaves DcSplitX at
                        // 0.
                        DcSplitX = Convert.ToInt32(szData, 10);
                    }
                }
                catch (System.Exception se)
                {
                }

                //横幅の調整
                if ((nDispPosX + nDispWidth) > Screen.PrimaryScreen.Bounds.Width)
                {
                    // Example: X 900 with width 1024 on a 1280-wide primary screen gives 1924 >
                    // 1280, so X becomes 0 and the width stays 1024. A saved width of 1600 exceeds
                    // 1280, so it drops to MinimumSize.Width 800 and the horizontal split resets
                    // to 0.
                    nDispPosX = 0;

                    if (nDispWidth > Screen.PrimaryScreen.Bounds.Width)
                    {
                        nDispWidth = MinimumSize.Width;
                        DcSplitX = 0;
                    }
                }

                //縦幅の調整
                if ((nDispPosY + nDispHeight) > Screen.PrimaryScreen.Bounds.Height)
                {
                    // Same rule vertically. If the bottom edge passes the primary screen height, Y
                    // becomes 0. A height taller than the screen becomes MinimumSize.Height 600
                    // and DcSplitY resets to 0.
                    nDispPosY = 0;

                    if (nDispHeight > Screen.PrimaryScreen.Bounds.Height)
                    {
                        nDispHeight = MinimumSize.Height;
                        DcSplitY = 0;
                    }
                }

                //ウィンドウの位置の調整
                this.SetDesktopBounds(nDispPosX, nDispPosY, nDispWidth, nDispHeight);

                //フルスクリーンで起動
                if (bWinMaximize)
                {
                    // Applied after the bounds are set, so the window opens maximized whatever
                    // size was saved.
                    this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                }

                // btnHome_Click replaces the SetDefault placeholder with a full home screen while
                // Control01InitFlag is still true.
                SelectedMenu = FormClient.SelectMenu.Home;
                btnHome_Click(sender, e);

                // From here on, every home load sets InitializeFlag false on its new control.
                Control01InitFlag = false;

                //バックグラウンドで実行中タスクの監視する
                BackgroundTaskInfoThread = new Thread(new ThreadStart(BackgroundTaskInfoCheck));
                // The thread is marked as a background thread, so it cannot keep the process
                // alive after the form has closed. FormClient_Closing still aborts it and joins it.
                BackgroundTaskInfoThread.IsBackground = true;
                // Started only after the home screen is placed; a failure anywhere above skips it,
                // and the poller never runs.
                BackgroundTaskInfoThread.Start();

            }
            //エラー発生時
            catch (System.Exception Ex)
            {
                // Ex.TargetSite names the method that threw; ShowErrorMessage shows it in brackets
                // above the message. Every handler in this form reports errors this way.
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// フォームを閉じる時のイベントです。
        /// </summary>
        private void FormClient_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // When base.UsePostMessage is true, the question is skipped; it is reset to false
                // further down. Answering No cancels the close and skips all cleanup.
                if ((!base.UsePostMessage) && MessageBox.Show("セキュアストレージサービス を終了しますか？",
                                                              "確認", MessageBoxButtons.YesNo,
                                                              MessageBoxIcon.Question,
                                                              MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }

                try
                {

                    MLWBackupInfoParamClass BackupInfo = new MLWBackupInfoParamClass();
                    MLWGenericDSClass GenericDsClass = new MLWGenericDSClass(false);

                    // The data load here only decides whether to warn. On failure, an error
                    // message is shown unless the code is -8998, and closing continues either way.
                    if (!GenericDsClass.LoadData(ref BackupInfo))
                    {
                        //エラーコードが認証シリアル無効化( -8998 ) 以外の場合はエラー表示
                        if (GenericDsClass.ErrorCode != -8998)
                        {
                            MLWErrorDefineClass SSSErr = new MLWErrorDefineClass();
                            MessageBox.Show(SSSErr.GetErrorMessage(-7986), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                catch (System.Exception Ex)
                {
                    string message = "例外エラーが発生しました。[" + Ex.Message + "]";
                    // An exception from the load is shown but does not stop the close sequence.
                    ShowException(message);
                }

                // Cleared before the saves, so a later close of this form asks for confirmation
                // again.
                base.UsePostMessage = false;
                // ユーザの設定を記録
                UpdateSettingData();

                // 設定ファイル更新
                UpdateConfigFile();

                //バックグラウンドで実行タスクの監視スレッド終了と終了処理
                if (BackgroundTaskInfoThread != null)
                {
                    //スレッドの一時中断状態を解除する
                    if (BackgroundTaskInfoThread.IsAlive)
                        BackgroundTaskInfoThread.Abort();

                    // Join blocks until the aborted thread has run its catch and finally blocks,
                    // so no further status updates are queued after this point.
                    BackgroundTaskInfoThread.Join();
                    BackgroundTaskInfoThread = null;
                }

                // メインクライアント exe ファイルのプロセスをすべて終了
                try
                {
                    Process CurrentProcess = Process.GetCurrentProcess();
                    // Every process with this process's name on the machine is killed, and that
                    // list includes the current process.
                    foreach (Process Process in Process.GetProcessesByName(CurrentProcess.ProcessName, Environment.MachineName))
                    {
                        Process.Kill();
                    }
                }
                catch (System.Exception Ex)
                {
                    //ウィンドウを閉じるので、エラーを表示しません。
                }
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        #endregion

        #region "メニューメソッド"

        #region "[ファイル]"

        /// <summary>
        /// [ファイル]-[ログイン]メニューがクリックされたときの処理
        /// </summary>
        /// <remarks>
        /// ダイアログコントロールの表示を先に配置し、親ウィンドウはダイアログコントロールが閉じたら、子コントロールを配置する。
        /// </remarks>
        private void menuFileLogin_Click(object sender, System.EventArgs e)
        {
            try
            {
                //バックアップの認証シリアルを入力
                MLWDialogControl01Class DlgCtr01 = new MLWDialogControl01Class();
                // Any result other than OK ends the handler here, with no change to the login
                // state or the screens.
                if (DlgCtr01.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                DlgCtr01.Dispose();

                //ログイン後の処理
                LoginEvent();

                //Login完了後にホーム画面の更新
                HomeReloadEvent();

                // Lets the repaints queued by the reload run before the handler returns.
                System.Windows.Forms.Application.DoEvents();

            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [ファイル]-[ログオフ]メニューがクリックされたときの処理
        /// </summary>
        /// <remarks>
        /// ダイアログコントロールの表示を先に配置し、親ウィンドウはダイアログコントロールが閉じたら、子コントロールを配置する。
        /// </remarks>
        private void menuFileLogoff_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The AppDomain flag is cleared first. The btnHome_Click that follows reads false
                // and disables the login-only menus and the top buttons.
                LogoffEvent();

                //Logoff完了後にホーム画面の更新
                btnHome_Click(sender, e);

                System.Windows.Forms.Application.DoEvents();

            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [ファイル]-[終了]メニューがクリックされたときの処理
        /// </summary>
        private void menuFileExit_Click(object sender, System.EventArgs e)
        {
            // Close raises FormClient_Closing, which asks for confirmation and may cancel.
            try
            {
                // ウィンドウを閉じる
                this.Close();
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        #endregion

        #region "[表示]"

        /// <summary>
        /// [表示]-[最新の情報に更新]メニューがクリックされたときの処理
        /// </summary>
        private void menuViewRefresh_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Disabled during the reload so a repeated F5, the shortcut set in the designer,
                // cannot start a second one.
                menuViewRefresh.Enabled = false;

                // Setting falls to the default case and does nothing. btnSetting_Click also hides
                // this item while the settings screen is shown.
                switch (UsingChildControl)
                {
                    case (uint)FormClient.ChildControls.Home:
                        {
                            btnHome_Click(sender, e);
                            break;
                        }
                    case (uint)FormClient.ChildControls.DataCenterInfo:
                        {
                            btnDataCenterInfo_Click(sender, e);
                            break;
                        }
                    case (uint)FormClient.ChildControls.Report:
                        {
                            btnReport_Click(sender, e);
                            break;
                        }
                    case (uint)FormClient.ChildControls.BackupWizard:
                        {
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }

                menuViewRefresh.Enabled = true;
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [表示]-[状況表示]メニューがクリックされたときの処理
        /// </summary>
        private void menuViewProgress_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Shown modeless; each click creates another dialog instance.
                PRIDAZO.AlnoRo.Controls.MLWDialogControl80Class DlgCtr80 = new MLWDialogControl80Class();
                DlgCtr80.Show();
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }


        /// <summary>
        /// [表示]-[ホーム]メニューがクリックされたときの処理
        /// </summary>
        private void menuViewHome_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Same as clicking the Home tab, including its TopMenuEnable guard and its own
                // error handling.
                btnHome_Click(sender, e);
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }
        /// <summary>
        /// [表示]-[バックアップウィザード]メニューがクリックされたときの処理
        /// </summary>
        private void menuViewBackupWizard_Click(object sender, System.EventArgs e)
        {
            try
            {
                btnBackupWizard_Click(sender, e);
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [表示]-[データセンター情報]メニューがクリックされたときの処理
        /// </summary>
        private void menuViewDataCenterInfo_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Same as clicking the data-center tab; nothing happens while TopMenuEnable is
                // false.
                btnDataCenterInfo_Click(sender, e);
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [表示]-[各種設定]メニューがクリックされたときの処理
        /// </summary>
        private void menuViewSetting_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Goes through the settings tab handler, so the running-task checks apply here
                // too.
                btnSetting_Click(sender, e);
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [表示]-[レポート]メニューがクリックされたときの処理
        /// </summary>
        private void menuViewReport_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Goes through the report tab handler, which also writes the report count to the
                // status bar.
                btnReport_Click(sender, e);
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [表示]-[データセンターキャッシュのクリア]メニューがクリックされたときの処理
        /// </summary>
        private void menuViewDCCacheClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The default button is No, so pressing Enter cancels.
                if (MessageBox.Show(
                    "データセンター情報のキャッシュデータをクリアします。\nよろしいですか？",
                    "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }

                MSSSWebDavQueueClientClass DavClient = new MSSSWebDavQueueClientClass();
                // The server-side cache clear is requested first; DeleteDataCenterCache then
                // clears the local data and shows its own result message.
                DavClient.RequestCacheClear();

                // データセンター情報のキャッシュをクリアします。
                DeleteDataCenterCache();
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
            finally
            {
            }
        }

        #endregion

        #region "[実行]"

        /// <summary>
        /// [実行]-[バックアップの即時実行]メニューがクリックされたときの処理
        /// </summary>
        private void menuExecuteNowBackup_Click(object sender, System.EventArgs e)
        {
            try
            {
                DialogResult Result = DialogResult.None;
                // Result is No only when the user declines. After an error message it stays Yes,
                // so the data-center screen still opens.
                ExecuteBackup(out Result);

                if (Result == DialogResult.No)
                {
                    return;
                }

                // データセンターを表示  
                btnDataCenterInfo_Click(sender, e);
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [実行]-[バックアップ情報の再構築]メニューがクリックされたときの処理
        /// </summary>
        private void menuExecuteMaintenance_Click(object sender, System.EventArgs e)
        {
            try
            {
                DialogResult Result = DialogResult.None;
                // ExecuteRepair asks for confirmation itself, shows the progress dialog and
                // requests the rebuild.
                ExecuteRepair(out Result);
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [実行]-[データセンターの初期化]メニューがクリックされたときの処理
        /// </summary>
        private void menuExecuteClear_Click(object sender, System.EventArgs e)
        {
            // Two confirmations come before the reset, and the second defaults to No. There is no
            // try/catch here: Initialize catches its own exceptions and returns their message
            // through Errmsg.
            string Errmsg = "";

            // 初期化確認メッセージを表示
            if (MessageBox.Show(
                "データセンターを初期状態にします。\nこれまでバックアップしたデータは復元する事が出来なくなります。\n\n初期化を行いますか？",
                "初期化の実行", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            //OP05_00696_LW_NC_プログラム_機能追加_02_ 変更開始 (2014/06/23)
            // もう一度確認
            if (MessageBox.Show(
                "本当にバックアップデータを初期化してもよろしいですか？",
                "初期化の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,
                MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            //OP05_00696_LW_NC_プログラム_機能追加_02_ 変更開始 (2014/06/23)

            if (!Initialize(out Errmsg))
            {
                MessageBox.Show(Errmsg, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region "[ヘルプ]"

        /// <summary>
        /// [ヘルプ]-[バージョン情報]メニューがクリックされたときの処理
        /// </summary>
        private void menuHelpAbout_Click(object sender, System.EventArgs e)
        {
            try
            {
                //バージョン情報ダイアログを表示
                MLWDialogControl99Class DlgCtr99 = new MLWDialogControl99Class();

                // ウィンドウを閉じる
                DlgCtr99.ShowDialog(this);
                // ShowDialog is modal, so Dispose runs only after the version dialog closes.
                DlgCtr99.Dispose();

                System.Windows.Forms.Application.DoEvents();

            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [ヘルプ]-[メンテナンス情報]メニューがクリックされたときの処理
        /// </summary>
        private void menuHelpNews_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                // Hands the URL that Main read from appSettings to the shell. A missing key leaves
                // it null; Process.Start then throws for the empty file name and the catch shows
                // the error.
                startInfo.FileName = MaintenanceSiteURL;
                startInfo.UseShellExecute = true;
                System.Diagnostics.Process.Start(startInfo);
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [ヘルプ]-[オンラインサポート]メニューがクリックされたときの処理
        /// </summary>
        private void menuHelpOnlineSupport_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                // Same shell launch as the maintenance link, using the OnlineSupport value.
                startInfo.FileName = OnlineSupportURL;
                startInfo.UseShellExecute = true;
                System.Diagnostics.Process.Start(startInfo);
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [ヘルプ]-[インストールフォルダに格納しているマニュアルを、ダブルクリック時に起動されるソフトウェアで起動する]メニューがクリックされたときの処理
        /// </summary>
        private void menuHelpSSSHelp_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                // The target is the path Manual inside BaseInfo.InstallPath, opened by the shell
                // with the open verb.
                startInfo.FileName = System.IO.Path.Combine(BaseInfo.InstallPath, "Manual");
                startInfo.UseShellExecute = true;
                startInfo.Verb = "open";
                System.Diagnostics.Process.Start(startInfo);
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        #endregion

        #endregion

        #region "ラベルボタンイベント"

        /// <summary>
        /// [ホーム]ラベルのペイントイベントです。
        /// </summary>
        private void lbHome_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Label states: disabled, or buttons off, gives image 4 in white regular text; not
            // selected gives image 5 on hover, otherwise image 4, in dark blue regular text;
            // selected gives image 3 in white bold text. The font is set only when its style
            // changes (here and in the three handlers below): Mono repaints a label on every Font
            // assignment, so a paint that sets it repaints forever and DoEvents never returns.
            if (this.lbHome.Enabled == false || TopMenuEnable == false)
            {
                this.lbHome.ImageIndex = 4;
                this.lbHome.ForeColor = Color.White;
                if (lbHome.Font.Style != FontStyle.Regular) this.lbHome.Font = new Font(lbHome.Font.FontFamily, lbHome.Font.Size, FontStyle.Regular);
                return;
            }

            //画面非アクティブ or ラベルが選択されていない
            if (!(SelectedMenu == FormClient.SelectMenu.Home))
            {
                //マウスオーバー
                if (lbHome_Mouseover)
                {
                    this.lbHome.ImageIndex = 5;
                    this.lbHome.ForeColor = Color.FromArgb(24, 63, 124);
                    if (lbHome.Font.Style != FontStyle.Regular) lbHome.Font = new Font(lbHome.Font.FontFamily, lbHome.Font.Size, FontStyle.Regular);
                }
                else
                {
                    this.lbHome.ImageIndex = 4;
                    this.lbHome.ForeColor = Color.FromArgb(24, 63, 124);
                    if (lbHome.Font.Style != FontStyle.Regular) lbHome.Font = new Font(lbHome.Font.FontFamily, lbHome.Font.Size, FontStyle.Regular);
                }
            }
            else
            {
                this.lbHome.ImageIndex = 3;
                this.lbHome.ForeColor = Color.White;
                if (lbHome.Font.Style != FontStyle.Bold) lbHome.Font = new Font(lbHome.Font.FontFamily, lbHome.Font.Size, FontStyle.Bold);
            }
        }

        /// <summary>
        /// [データセンター情報]ラベルのペイントイベントです。
        /// </summary>
        private void lbDataCenterInfo_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Same three-state rule as the Home label, keyed on SelectMenu.DataCenter and
            // lbDataCenter_Mouseover.
            if (lbDataCenterInfo.Enabled == false || TopMenuEnable == false)
            {
                lbDataCenterInfo.ImageIndex = 4;
                lbDataCenterInfo.ForeColor = Color.White;
                if (lbDataCenterInfo.Font.Style != FontStyle.Regular) lbDataCenterInfo.Font = new Font(lbDataCenterInfo.Font.FontFamily, lbDataCenterInfo.Font.Size, FontStyle.Regular);
                return;
            }

            //画面非アクティブ or ラベルが選択されていない
            if (!(SelectedMenu == FormClient.SelectMenu.DataCenter))
            {
                if (lbDataCenter_Mouseover)
                {
                    this.lbDataCenterInfo.ImageIndex = 5;
                    this.lbDataCenterInfo.ForeColor = Color.FromArgb(24, 63, 124);
                    if (lbDataCenterInfo.Font.Style != FontStyle.Regular) lbDataCenterInfo.Font = new Font(lbDataCenterInfo.Font.FontFamily, lbDataCenterInfo.Font.Size, FontStyle.Regular);
                }
                else
                {
                    this.lbDataCenterInfo.ImageIndex = 4;
                    this.lbDataCenterInfo.ForeColor = Color.FromArgb(24, 63, 124);
                    if (lbDataCenterInfo.Font.Style != FontStyle.Regular) lbDataCenterInfo.Font = new Font(lbDataCenterInfo.Font.FontFamily, lbDataCenterInfo.Font.Size, FontStyle.Regular);
                }
            }
            else
            {
                this.lbDataCenterInfo.ImageIndex = 3;
                this.lbDataCenterInfo.ForeColor = Color.White;
                if (lbDataCenterInfo.Font.Style != FontStyle.Bold) lbDataCenterInfo.Font = new Font(lbDataCenterInfo.Font.FontFamily, lbDataCenterInfo.Font.Size, FontStyle.Bold);
            }

        }

        /// <summary>
        /// [各種設定]ラベルのペイントイベントです。
        /// </summary>
        private void lbSetting_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Same three-state rule as the Home label, keyed on SelectMenu.Setting and
            // lbSetting_Mouseover.
            if (lbSetting.Enabled == false || TopMenuEnable == false)
            {
                lbSetting.ImageIndex = 4;
                lbSetting.ForeColor = Color.White;
                if (lbSetting.Font.Style != FontStyle.Regular) lbSetting.Font = new Font(lbSetting.Font.FontFamily, lbSetting.Font.Size, FontStyle.Regular);
                return;
            }

            if (!(SelectedMenu == FormClient.SelectMenu.Setting))
            {
                if (lbSetting_Mouseover)
                {
                    this.lbSetting.ImageIndex = 5;
                    this.lbSetting.ForeColor = Color.FromArgb(24, 63, 124);
                    if (lbSetting.Font.Style != FontStyle.Regular) lbSetting.Font = new Font(lbSetting.Font.FontFamily, lbSetting.Font.Size, FontStyle.Regular);
                }
                else
                {
                    this.lbSetting.ImageIndex = 4;
                    this.lbSetting.ForeColor = Color.FromArgb(24, 63, 124);
                    if (lbSetting.Font.Style != FontStyle.Regular) lbSetting.Font = new Font(lbSetting.Font.FontFamily, lbSetting.Font.Size, FontStyle.Regular);
                }
            }
            else
            {
                this.lbSetting.ImageIndex = 3;
                this.lbSetting.ForeColor = Color.White;
                if (lbSetting.Font.Style != FontStyle.Bold) lbSetting.Font = new Font(lbSetting.Font.FontFamily, lbSetting.Font.Size, FontStyle.Bold);
            }
        }

        /// <summary>
        /// [レポート]ラベルのペイントイベントです。
        /// </summary>
        private void lbReport_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Same three-state rule as the Home label, keyed on SelectMenu.Report and
            // lbReport_Mouseover.
            if (lbReport.Enabled == false || TopMenuEnable == false)
            {
                lbReport.ImageIndex = 4;
                lbReport.ForeColor = Color.White;
                if (lbReport.Font.Style != FontStyle.Regular) lbReport.Font = new Font(lbReport.Font.FontFamily, lbReport.Font.Size, FontStyle.Regular);
                return;
            }

            if (!(SelectedMenu == FormClient.SelectMenu.Report))
            {
                if (lbReport_Mouseover)
                {
                    this.lbReport.ImageIndex = 5;
                    this.lbReport.ForeColor = Color.FromArgb(24, 63, 124);
                    if (lbReport.Font.Style != FontStyle.Regular) lbReport.Font = new Font(lbReport.Font.FontFamily, lbReport.Font.Size, FontStyle.Regular);
                }
                else
                {
                    this.lbReport.ImageIndex = 4;
                    this.lbReport.ForeColor = Color.FromArgb(24, 63, 124);
                    if (lbReport.Font.Style != FontStyle.Regular) lbReport.Font = new Font(lbReport.Font.FontFamily, lbReport.Font.Size, FontStyle.Regular);
                }
            }
            else
            {
                this.lbReport.ImageIndex = 3;
                this.lbReport.ForeColor = Color.White;
                if (lbReport.Font.Style != FontStyle.Bold) lbReport.Font = new Font(lbReport.Font.FontFamily, lbReport.Font.Size, FontStyle.Bold);
            }
        }

        /// <summary>
        /// [ホーム]ラベルのクリックイベントです。
        /// </summary>
        private void btnHome_Click(object sender, System.EventArgs e)
        {
            // Guard shared by all four tab handlers. While the top buttons are disabled, tab
            // clicks and the menu items that forward to them do nothing.
            if (TopMenuEnable == false)
            {
                return;
            }

            try
            {
                // サーバキャッシュのクリア
                MSSSWebDavQueueClientClass DavClient = new MSSSWebDavQueueClientClass();
                // Only the Home path asks the server to clear its cache before loading.
                DavClient.RequestCacheClear();

                // 各種設定画面のユーザ変更を反映
                UpdateSettingData();

                // UpdateSettingData must run before this assignment, because it saves the settings
                // screen only while UsingChildControl still says Setting.
                UsingChildControl = (uint)FormClient.ChildControls.Home;

                // 操作ボタンの更新
                menuViewRefresh.Visible = true;
                menuViewSeparator3.Visible = true;
                // Disabled during the load, which also paints the tabs white; the AppDomain flag
                // decides the final state below.
                EnableButtons(false);
                EnableMenu(false);

                MLWChildControl01Class ChildControl = new MLWChildControl01Class(this);

                ChildControl.BaseForm = this;

                if (!Control01InitFlag)
                {
                    ChildControl.InitializeFlag = false;
                }
                // The SetDefault placeholder has LoadingFlag true; every home screen placed
                // through SetChildControl gets false.
                ChildControl.LoadingFlag = false;

                // 子コントロールを配置する
                SetChildControl(ChildControl, LOAD_HOME);

                // GetData returns null before the first login or logoff, and
                // Convert.ToBoolean(null) is false. The buttons and login-only menus therefore
                // stay disabled until a login.
                bool Enables = Convert.ToBoolean(System.AppDomain.CurrentDomain.GetData(LOGIN_DOMAIN));

                EnableButtons(Enables);
                EnableMenu(Convert.ToBoolean(System.AppDomain.CurrentDomain.GetData(LOGIN_DOMAIN)));

                SelectLabelButton(FormClient.SelectMenu.Home);

                // These checks run after the enabling above and override it. A missing login greys
                // Logoff again, and an empty serial greys Login.
                if (ChildControl.Login == false)
                {
                    InvalidLoginPasswordEvent();
                }

                if (ChildControl.SerialCode == string.Empty)
                {
                    InvalidSerialCodeEvent();
                }
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
            finally
            {
            }
        }

        /// <summary>
        /// [バックアップウィザード]ラベルのクリックイベントです。
        /// </summary>
        private void btnBackupWizard_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// [データセンター情報]ラベルのクリックイベントです。
        /// </summary>
        private void btnDataCenterInfo_Click(object sender, System.EventArgs e)
        {
            if (TopMenuEnable == false)
            {
                return;
            }

            try
            {
                // 各種設定画面のユーザ変更を反映
                UpdateSettingData();

                // Set after UpdateSettingData for the same reason as on the Home path.
                UsingChildControl = (uint)FormClient.ChildControls.DataCenterInfo;

                //操作ボタンの更新 [→][←][新]ボタン
                menuViewRefresh.Visible = true;
                menuViewSeparator3.Visible = true;
                // No EnableButtons(true) follows on this path, so TopMenuEnable stays false until
                // EnableButtons, EnableTopButtons, LoginEvent or AuthenticationEvent runs.
                EnableButtons(false);

                // SetChildControl disposes the previous screen before adding this one.
                MLWChildControl05Class ChildControl = new MLWChildControl05Class();

                // 子コントロールを配置する
                SetChildControl(ChildControl, LOAD_DC);

                SelectLabelButton(FormClient.SelectMenu.DataCenter);
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [各種設定]ラベルのクリックイベントです。
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            if (TopMenuEnable == false)
            {
                return;
            }

            //バックアップ、リストア、最適化 中は、画面遷移させない
            try
            {
                // Checked in order: a running backup, then restore, then maintenance task. Only
                // the first match is reported. Each check queries the task manager anew.
                if (IsBackupExecute())
                {
                    MessageBox.Show("バックアップ実行中は各種設定画面へ移動できません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if (IsRestoreExecute())
                {
                    MessageBox.Show("リストア実行中は各種設定画面へ移動できません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if (IsOptimizeExecute())
                {
                    MessageBox.Show("最適化実行中は各種設定画面へ移動できません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                // 各種設定画面のユーザ変更を反映
                UpdateSettingData();

                UsingChildControl = (uint)FormClient.ChildControls.Setting;

                //操作ボタンの更新 [→][←][新]ボタン
                menuViewRefresh.Visible = false;
                // The refresh item and its separator are hidden only for the settings screen; the
                // other tabs show them again.
                menuViewSeparator3.Visible = false;
                EnableButtons(false);

                // While this screen is current, UsingChildControl is Setting, so the next tab
                // change or close saves its data first.
                MLWChildControl04Class ChildControl = new MLWChildControl04Class();

                // 子コントロールを配置する
                SetChildControl(ChildControl, LOAD_SETTING);

                //Enableボタン
                EnableButtons(true);

                SelectLabelButton(FormClient.SelectMenu.Setting);
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }

        }

        /// <summary>
        /// [レポート]ラベルのクリックイベントです。
        /// </summary>
        private void btnReport_Click(object sender, System.EventArgs e)
        {
            if (TopMenuEnable == false)
            {
                return;
            }

            try
            {
                // 各種設定画面のユーザ変更を反映
                UpdateSettingData();

                UsingChildControl = (uint)FormClient.ChildControls.Report;

                //操作ボタンの更新 [→][←][新]ボタン
                menuViewRefresh.Visible = true;
                menuViewSeparator3.Visible = true;
                EnableButtons(false);

                // Created without a form reference, unlike the home screen.
                MLWChildControl03Class ChildControl = new MLWChildControl03Class();

                // 子コントロールを配置する
                SetChildControl(ChildControl, LOAD_REPORT);

                // Replaces the empty text SetChildControl left in the status bar; for example, 12
                // items reads "12 件のレポート".
                statusBar.Panels[0].Text = string.Format("{0} 件のレポート", ChildControl.ListViewItemCount);

                //Enableボタン
                EnableButtons(true);
                
                SelectLabelButton(FormClient.SelectMenu.Report);
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [実行]-[レポートの送信]メニューがクリックされたときの処理です。レポートをデータセンターへ送信します。
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuReportTransfer_Click(object sender, EventArgs e)
        {
            MLWChildLibrary05Class DcLibrary = null;

            try
            {
                // Same blocking order as the settings tab, but shown as errors.
                if (IsBackupExecute())
                {
                    MessageBox.Show("バックアップ処理実行中にレポートを送信する事はできません。", "送信エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else if (IsRestoreExecute())
                {
                    MessageBox.Show("リストア処理実行中にレポートを送信する事はできません。", "送信エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else if (IsOptimizeExecute())
                {
                    MessageBox.Show("最適化・復旧・初期化処理等を実行中にレポートを送信する事はできません。", "送信エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Anything but Yes cancels, and the default button is No.
                if (MessageBox.Show("レポートをデータセンターへ送信します。よろしいですか？", "送信確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }
                DcLibrary = new MLWChildLibrary05Class();
                // Initialize must succeed before ReportTransfer. Each failure shows the library's
                // last error message and stops before the success box.
                if (!DcLibrary.Initialize())
                {
                    ShowException(DcLibrary.GetLastErrorMessage());
                    return;
                }
                if (!DcLibrary.ReportTransfer())
                {
                    ShowException(DcLibrary.GetLastErrorMessage());
                    return;
                }

                MessageBox.Show("データセンターにレポートを送信しました。", "送信完了", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
            finally
            {
                if (DcLibrary != null)
                {
                    DcLibrary = null;
                }
            }
        }

        /// <summary>
        /// 実行中のタスクを監視し、ステータスラベルに表示します。
        /// </summary>
        private void BackgroundTaskInfoCheck()
        {
            MSSSTaskManagerClientClass TaskManagerClient = null;
            bool bRunning = false;

            try
            {
                // One client instance is reused for every poll.
                TaskManagerClient = new MSSSTaskManagerClientClass();

                // Loops until the thread is aborted or a call throws. Either way the catches end
                // the thread quietly, and lbStatus keeps the last text it was given.
                while (true)
                {
                    bRunning = false;

                    // When several tasks are unfinished, each one overwrites the text, so the
                    // last unfinished row in the table is what stays shown. Its ApplicationName is
                    // followed by "中".
                    string szStatusText = "";
                    // The task list is fetched again on every pass, and only rows whose EndFlag is
                    // false count as running.
                    foreach (MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow TaskInfo in TaskManagerClient.GetTaskInfoList().TaskClientInfoTable)
                    {
                        if (!TaskInfo.EndFlag)
                        {
                            szStatusText = TaskInfo.ApplicationName + "中";
                            bRunning = true;
                        }
                    }

                    // Copied to a fresh local each pass so the queued delegate sees this pass's
                    // value; szStatusText is declared inside the loop for the same reason.
                    bool bShowRunning = bRunning;
                    // BeginInvoke queues the update on the UI thread without waiting. If the
                    // form's handle is gone it throws, the general catch absorbs it, and polling
                    // stops.
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        if (bShowRunning)
                        {
                            lbStatus.ForeColor = Color.Blue;
                            lbStatus.Text = szStatusText;
                        }
                        //実行中のタスクがない
                        else
                        {
                            lbStatus.ForeColor = Color.Black;
                            lbStatus.Text = "";
                            // The image is assigned only in the idle case; the running branch
                            // leaves it unchanged.
                            picStatusImg.Image = ilImageList.Images[4];
                        }
                    });

                    // 500 ms between polls, so the status lags a task's start or end by up to half
                    // a second plus the query time.
                    Thread.Sleep(500);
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
                TaskManagerClient = null;
            }
        }

        /// <summary>
        /// ステータスラベルのクリックイベントです。状況表示画面を表示します。
        /// </summary>
        private void lbStatus_Click(object sender, EventArgs e)
        {
            // Ignored while the top buttons are disabled, as the tabs are.
            if (TopMenuEnable == false)
            {
                return;
            }

            //[状況表示]メニューと同じ処理
            menuViewProgress_Click(sender, e);
        }

        /// <summary>
        /// ステータス画像のクリックイベントです。状況表示画面を表示します。
        /// </summary>
        private void picStatusImg_Click(object sender, EventArgs e)
        {
            // Same guard and action as clicking the status text.
            if (TopMenuEnable == false)
            {
                return;
            }

            //[状況表示]メニューと同じ処理
            menuViewProgress_Click(sender, e);
        }
        #endregion

        #region "マウスイベント"

        /// <summary>
        /// [ホーム]ラベルのマウスエンターイベントです。
        /// </summary>
        private void lbHome_MouseEnter(object sender, EventArgs e)
        {
            // Hover is tracked only for an enabled, unselected label while the top buttons are on.
            // Refresh paints at once, so the Paint handler picks image 5.
            if (TopMenuEnable == false)
            {
                return;
            }

            if (((System.Windows.Forms.Label)sender).Enabled == true)
            {
                if (SelectedMenu != FormClient.SelectMenu.Home)
                {
                    //マウスがorver
                    lbHome_Mouseover = true;
                    lbHome.Refresh();
                }
            }
        }

        /// <summary>
        /// [データセンター情報]ラベルのマウスエンターイベントです。
        /// </summary>
        private void lbDataCenterInfo_MouseEnter(object sender, EventArgs e)
        {
            // Same hover rule as Home, for the data-center label.
            if (TopMenuEnable == false)
            {
                return;
            }

            if (((System.Windows.Forms.Label)sender).Enabled == true)
            {
                if (SelectedMenu != FormClient.SelectMenu.DataCenter)
                {
                    //マウスがorver
                    lbDataCenter_Mouseover = true;
                    lbDataCenterInfo.Refresh();
                }
            }

        }

        /// <summary>
        /// [各種設定]ラベルのマウスエンターイベントです。
        /// </summary>
        private void lbSetting_MouseEnter(object sender, EventArgs e)
        {
            // Same hover rule as Home, for the settings label.
            if (TopMenuEnable == false)
            {
                return;
            }

            if (((System.Windows.Forms.Label)sender).Enabled == true)
            {
                if (SelectedMenu != FormClient.SelectMenu.Setting)
                {
                    //マウスがorver
                    lbSetting_Mouseover = true;
                    lbSetting.Refresh();
                }
            }

        }

        /// <summary>
        /// [レポート]ラベルのマウスエンターイベントです。
        /// </summary>
        private void lbReport_MouseEnter(object sender, EventArgs e)
        {
            // Same hover rule as Home, for the report label.
            if (TopMenuEnable == false)
            {
                return;
            }

            if (((System.Windows.Forms.Label)sender).Enabled == true)
            {
                if (SelectedMenu != FormClient.SelectMenu.Report)
                {
                    //マウスがorver
                    lbReport_Mouseover = true;
                    lbReport.Refresh();
                }
            }
        }

        /// <summary>
        /// [ホーム]ラベルのマウスリーブイベントです。
        /// </summary>
        private void lbHome_MouseLeave(object sender, EventArgs e)
        {
            // Clears the hover flag. For the selected label nothing changes, since
            // SelectLabelButton already cleared it.
            if (TopMenuEnable == false)
            {
                return;
            }

            if (((System.Windows.Forms.Label)sender).Enabled == true)
            {
                if (SelectedMenu != FormClient.SelectMenu.Home)
                {
                    lbHome_Mouseover = false;
                    lbHome.Refresh();
                }
            }
        }

        /// <summary>
        /// [データセンター情報]ラベルのマウスリーブイベントです。
        /// </summary>
        private void lbDataCenterInfo_MouseLeave(object sender, EventArgs e)
        {
            // Same leave rule as Home, for the data-center label.
            if (TopMenuEnable == false)
            {
                return;
            }

            if (((System.Windows.Forms.Label)sender).Enabled == true)
            {
                if (SelectedMenu != FormClient.SelectMenu.DataCenter)
                {
                    lbDataCenter_Mouseover = false;
                    lbDataCenterInfo.Refresh();
                }
            }
        }

        /// <summary>
        /// [各種設定]ラベルのマウスリーブイベントです。
        /// </summary>
        private void lbSetting_MouseLeave(object sender, EventArgs e)
        {
            // Same leave rule as Home, for the settings label.
            if (TopMenuEnable == false)
            {
                return;
            }

            if (((System.Windows.Forms.Label)sender).Enabled == true)
            {
                if (SelectedMenu != FormClient.SelectMenu.Setting)
                {
                    lbSetting_Mouseover = false;
                    lbSetting.Refresh();
                }
            }
        }

        /// <summary>
        /// [レポート]ラベルのマウスリーブイベントです。
        /// </summary>
        private void lbReport_MouseLeave(object sender, EventArgs e)
        {
            // Same leave rule as Home, for the report label.
            if (TopMenuEnable == false)
            {
                return;
            }

            if (((System.Windows.Forms.Label)sender).Enabled == true)
            {
                if (SelectedMenu != FormClient.SelectMenu.Report)
                {
                    lbReport_Mouseover = false;
                    lbReport.Refresh();
                }
            }
        }

        #endregion

        #region "独自メソッド"

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="LastError">返却用のエラー文字列</param>
        /// <returns>正常終了時には true、エラー発生時には false を返します。</returns>
        private bool Initialize(out string LastError)
        {

            LastError = "";
            ProcessStartInfo ExecInfo = null;

            bool ReturnValue = false;

            try
            {
                // The program is started from the install folder, by its absolute path there (set
                // below once the settings are read): Mono does not look for it in WorkingDirectory.
                ExecInfo = new ProcessStartInfo("MLWMaintenance.exe", "-INITIALIZE");
                // The maintenance program runs without a visible window; progress is shown through
                // the dialog opened below.
                ExecInfo.WindowStyle = ProcessWindowStyle.Hidden;

                MLWBackupInfoParamClass BackupInfo = new MLWBackupInfoParamClass();
                // The loaded BackupInfo supplies the install folder used for both the working
                // directory and the executable path.
                MLWGenericDSClass GenericDsClass = new MLWGenericDSClass(false, true);
                MLWErrorDefineClass SSSErr = new MLWErrorDefineClass();

                if (!GenericDsClass.LoadData(ref BackupInfo))
                {
                    ReturnValue = false;
                    // The error text joins the library's numeric code and its message with a
                    // colon.
                    LastError = "データベースの読み込みに失敗しました。\n" + GenericDsClass.ErrorCode + " : " + SSSErr.GetErrorMessage(GenericDsClass.ErrorCode);
                    return ReturnValue;
                }

                ExecInfo.WorkingDirectory = BackupInfo.szInstallPath;
                ExecInfo.FileName = Path.Combine(BackupInfo.szInstallPath, ExecInfo.FileName);
                // Started without waiting. True is returned as soon as the process launches and
                // the progress dialog shows, not when the initialization finishes.
                Process.Start(ExecInfo);

                // 「メンテナンス実行中」ダイアログコントロールを表示
                PRIDAZO.AlnoRo.Controls.MLWDialogControl80Class DlgCtr80 = new MLWDialogControl80Class();
                DlgCtr80.Show();

                ReturnValue = true;

            }
            catch (System.Exception Ex)
            {
                ReturnValue = false;
                LastError = Ex.Message;
                return ReturnValue;
            }

            return ReturnValue;
        }

        /// <summary>
        /// フォームのデフォルト値を設定します。
        /// </summary>
        private void SetDefault()
        {
            try
            {
                //タイトル
                this.Text = "PRIDAZO セキュアストレージサービス - " + BaseInfo.Version;

                // Fixed size that FormClient_Load reads back as its geometry defaults.
                this.Width = 800;
                this.Height = 600;

                //「ホーム画面」を子コントロールとして活性化させる起動途中なので、処理を無効にして活性化する。
                MLWChildControl01Class ChildControl = new MLWChildControl01Class(DlgControl00, this);
                ChildControl.BaseForm = this;
                ChildControl.InitializeFlag = false;
                // LoadingFlag is true only for this startup placeholder.
                ChildControl.LoadingFlag = true;

                // Added directly, so panelChild already holds one control when the first
                // SetChildControl removes index 0.
                this.panelChild.Controls.Add(ChildControl);
                ChildControl.Dock = System.Windows.Forms.DockStyle.Fill;

            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// 子コントロールを配置する。
        /// </summary>
        /// <param name="ChildControl">配置する子コントロール</param>
        /// <param name="LoadMessage">表示するメッセージ内容の文字列</param>
        private void SetChildControl(Control ChildControl, string LoadMessage)
        {
            try
            {
                //プログレスバーを表示
                ChangePanelEffect(true, LoadMessage);
                // Lets the wait cursor and loading message appear before the removal and load
                // start.
                System.Windows.Forms.Application.DoEvents();

                //0(1番目)の領域を削除する。
                if (panelChild.Controls.Count > 0)
                {
                    // The current control is removed and disposed before the new one is added:
                    // its Dispose stops the worker threads that MLWChildControl05Class keeps in
                    // static fields, which the new control's Load (run by the Add) starts again.
                    // This keeps panelChild at one control, and UpdateSettingData relies on that
                    // when it casts Controls[0].
                    Control OldControl = panelChild.Controls[0];
                    panelChild.Controls.RemoveAt(0);
                    OldControl.Dispose();
                }
                panelChild.Controls.Add(ChildControl);
                ChildControl.Dock = System.Windows.Forms.DockStyle.Fill;


                //プログレスバーを非表示
                ChangePanelEffect(false, string.Empty);
            }
            //エラー発生時
            catch (System.Exception Ex)
            {
                // On an exception, the wait cursor and loading message stay, because the reset
                // step is skipped.
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// 子コントロール左上のステータスバーに表示するメッセージ内容とマウスカーソルの表示を変更する。
        /// </summary>
        /// <param name="IsStarted">true:get.busy false:ready</param>
        /// <param name="Message">表示するメッセージ内容の文字列</param>
        private void ChangePanelEffect(bool IsStarted, string Message)
        {
            try
            {
                statusBar.Panels[0].Text = Message;
                // The cursor is set on the whole form; DoEvents repaints the status text at once.
                this.Cursor = IsStarted == true ? Cursors.WaitCursor : Cursors.Default;
                System.Windows.Forms.Application.DoEvents();
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        #region "データセンター情報のキャッシュをクリアします。【データセンター情報のキャッシュをクリア】"

        /// <summary>
        /// データセンターキャッシュを削除する処理を実行する
        /// </summary>
        private void DeleteDataCenterCache()
        {
            MLWChildLibrary05Class clsSvrLib = null;

            try
            {
                clsSvrLib = new MLWChildLibrary05Class();
                // Initialize must succeed before the delete. Either failure shows the library's
                // last error message and skips the success box.
                if (!clsSvrLib.Initialize())
                {
                    ShowException(clsSvrLib.GetLastErrorMessage());
                    return;                                                     // 例外が発生した場合は強制終了
                }

                if (!clsSvrLib.DeleteDataCenterCache(string.Empty))
                {
                    ShowException(clsSvrLib.GetLastErrorMessage());
                    return;                                                     // 例外が発生した場合は強制終了
                }

                // Reached only when both library calls return true.
                MessageBox.Show("データセンター情報のキャッシュデータをクリアしました。", "クリア完了", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            //エラー発生時
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
            finally
            {
                if (clsSvrLib != null)
                {
                    clsSvrLib = null;
                }
            }
        }

        #endregion

        #region "今すぐバックアップを行います。【バックアップの即時実行】"

        /// <summary>
        /// 処理を実行する
        /// </summary>
        private void ExecuteBackup(out DialogResult Result)
        {
            // Result stays Yes unless the user declines; errors do not change it.
            Result = DialogResult.Yes;

            if (MessageBox.Show("今すぐバックアップを行いますか？",
                "バックアップの実行", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                Result = DialogResult.No;
                return;
            }

            MLWChildLibrary05Class clsSvrLib = null;

            try
            {
                // 「バックアップ実行中」ダイアログコントロールを表示
                MLWDialogControl80Class dlg = new MLWDialogControl80Class();
                // The progress dialog is shown modeless before the request and remains open after
                // an error.
                dlg.Show();

                clsSvrLib = new MLWChildLibrary05Class();

                // Initialize must succeed before ExecuteBackup; on failure the request is never
                // sent.
                if (!clsSvrLib.Initialize())
                {
                    // エラー終了
                    ShowException(clsSvrLib.GetLastErrorMessage());
                    // 例外が発生した場合は強制終了
                    return;
                }

                //セントラルにバックアップ実行を依頼する。
                if (!clsSvrLib.ExecuteBackup())
                {
                    //依頼に失敗した場合はエラー
                    ShowException(clsSvrLib.GetLastErrorMessage());
                }
            }
            //エラー発生時
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
            finally
            {
                if (clsSvrLib != null)
                {
                    clsSvrLib = null;
                }
            }
        }

        #endregion

        #region "再構築処理を実行します。【バックアップ情報の再構築】"

        /// <summary>
        /// 再構築処理を実行する処理を行う
        /// </summary>
        private void ExecuteRepair(out DialogResult Result)
        {
            // Same contract as ExecuteBackup: only declining the warning sets Result to No.
            Result = DialogResult.Yes;

            //処理の前に確認メッセージを表示するように
            if (MessageBox.Show(
                "再構築処理を実行する前に次の２点について確認してください。" + Environment.NewLine + Environment.NewLine +
                "・再構築には時間が掛かる場合があります。" + Environment.NewLine +
                " （再構築中にバックアップやリストアを行わないでください）" + Environment.NewLine +
                Environment.NewLine +
                "・再構築処理を中断した場合、その状態でバックアップを実行すると" + Environment.NewLine +
                "　正常にバックアップされない場合があります。" + Environment.NewLine +
                Environment.NewLine + "再構築処理を実行しますか？",
                "確認メッセージ", MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                Result = DialogResult.No;
                return;
            }



            MLWChildLibrary05Class clsSvrLib = null;

            try
            {
                // 「メンテナンス実行中」ダイアログコントロールを表示
                MLWDialogControl80Class dlg = new MLWDialogControl80Class();
                // Opened before the library is initialized, so it appears even when the request
                // then fails.
                dlg.Show();

                clsSvrLib = new MLWChildLibrary05Class();

                if (!clsSvrLib.Initialize())
                {
                    // エラー終了
                    ShowException(clsSvrLib.GetLastErrorMessage());
                    // 例外が発生した場合は強制終了
                    return;
                }

                //セントラルに再構築を依頼する
                if (!clsSvrLib.ExecuteRepair())
                {
                    ShowException(clsSvrLib.GetLastErrorMessage());
                }
            }
            //エラー発生時
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
            finally
            {
                if (clsSvrLib != null)
                {
                    clsSvrLib = null;
                }
            }
        }

        #endregion

        /// <summary>
        /// 各コントロールの操作を可能にします。
        /// </summary>
        private void EnableTopButtons()
        {
            try
            {
                //操作可能フラグを立てる
                TopMenuEnable = true;

                menuFile.Enabled = true;
                menuView.Enabled = true;
                menuExecute.Enabled = true;
                menuHelp.Enabled = true;

                // Refresh repaints pnlTop and its child labels, whose Paint handlers read
                // TopMenuEnable.
                pnlTop.Refresh();
                System.Windows.Forms.Application.DoEvents();
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// 各コントロールの操作を不可能にします。
        /// </summary>
        private void DisableTopButtons()
        {
            try
            {
                //操作不可フラグを立てる
                TopMenuEnable = false;

                menuFile.Enabled = false;
                menuView.Enabled = false;
                menuExecute.Enabled = false;
                menuHelp.Enabled = false;

                //ボタンを再描画する
                pnlTop.Refresh();
                System.Windows.Forms.Application.DoEvents();
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// ボタンの操作を可能にします。
        /// </summary>
        /// <param name="Enables">Boolean</param>
        private void EnableButtons(bool Enables)
        {
            try
            {
                // Unlike EnableTopButtons, the top-level menus are left as they are.
                TopMenuEnable = Enables;
                pnlTop.Refresh();
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// ラベルボタンの操作を可能します。
        /// </summary>
        /// <param name="menu">操作するメニューのSelectMenu列挙型</param>
        private async void SelectLabelButton(FormClient.SelectMenu menu)
        {
            // async void, so the caller resumes at the first await and may run before the repaint.
            // Home and DataCenter poll once a second until their label is enabled; Setting and
            // Report repaint at once.
            try
            {
                switch (menu)
                {
                    case (FormClient.SelectMenu.Home):
                        {
                            // SelectedMenu changes before any wait, so the Paint handlers and
                            // hover guards see the new tab immediately.
                            SelectedMenu = FormClient.SelectMenu.Home;
                            lbHome_Mouseover = false;
                            lbDataCenter_Mouseover = false;
                            lbSetting_Mouseover = false;
                            lbReport_Mouseover = false;
                            // Checks the label's own Enabled property, not TopMenuEnable; a label
                            // that is never enabled keeps this loop waiting.
                            while (lbHome.Enabled == false)
                            {
                                await Task.Delay(1000);
                            }
                            lbHome.Refresh();
                            lbDataCenterInfo.Refresh();
                            lbSetting.Refresh();
                            lbReport.Refresh();
                            break;
                        }
                    case (FormClient.SelectMenu.DataCenter):
                        {
                            SelectedMenu = FormClient.SelectMenu.DataCenter;
                            lbHome_Mouseover = false;
                            lbDataCenter_Mouseover = false;
                            lbSetting_Mouseover = false;
                            lbReport_Mouseover = false;
                            while (lbDataCenterInfo.Enabled == false)
                            {
                                await Task.Delay(1000);
                            }
                            lbHome.Refresh();
                            lbDataCenterInfo.Refresh();
                            lbSetting.Refresh();
                            lbReport.Refresh();
                            break;
                        }
                    case (FormClient.SelectMenu.Setting):
                        {
                            SelectedMenu = FormClient.SelectMenu.Setting;
                            lbHome_Mouseover = false;
                            lbDataCenter_Mouseover = false;
                            lbSetting_Mouseover = false;
                            lbReport_Mouseover = false;
                            lbHome.Refresh();
                            lbDataCenterInfo.Refresh();
                            lbSetting.Refresh();
                            lbReport.Refresh();
                            break;
                        }
                    case (FormClient.SelectMenu.Report):
                        {
                            SelectedMenu = FormClient.SelectMenu.Report;
                            lbHome_Mouseover = false;
                            lbDataCenter_Mouseover = false;
                            lbSetting_Mouseover = false;
                            lbReport_Mouseover = false;
                            lbHome.Refresh();
                            lbDataCenterInfo.Refresh();
                            lbSetting.Refresh();
                            lbReport.Refresh();
                            break;
                        }
                }
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [ファイル][表示][実行]のメニュー操作を可能にします。
        /// </summary>
        /// <param name="Enables">Boolean</param>
        private void EnableMenu(bool Enables)
        {
            try
            {
                //[ファイル]
                menuFileLogin.Enabled = !Enables;
                // Login is always the inverse of the others: EnableMenu(true) greys Login, and
                // EnableMenu(false) enables it.
                menuFileLogoff.Enabled = Enables;

                //[表示]
                menuViewHome.Enabled = Enables;
                // Enabled or disabled with the rest even though the designer hides this item.
                menuViewBackupWizard.Enabled = Enables;
                menuViewDataCenter.Enabled = Enables;
                menuViewSetting.Enabled = Enables;
                menuViewReport.Enabled = Enables;
                menuViewDCCacheClear.Enabled = Enables;

                //[実行]
                menuExecuteNowBackup.Enabled = Enables;
                menuExecuteMaintenance.Enabled = Enables;
                menuExecuteClear.Enabled = Enables;

            }
            //エラー発生時
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
            }
        }

        /// <summary>
        /// [ログイン]メニューの操作を可能にする。
        /// </summary>
        /// <param name="Enables">Boolean</param>
        private void MenuFileLoginEnables(bool Enables)
        {
            //[ファイル]
            menuFileLogin.Enabled = Enables;
        }
        /// <summary>
        /// [ログオフ]メニューの操作を可能にする。
        /// </summary>
        /// <param name="Enables">Boolean</param>
        private void MenuFileLogoffEnables(bool Enables)
        {
            //[ファイル]
            menuFileLogoff.Enabled = Enables;
        }

        /// <summary>
        /// [期間終了]
        /// </summary>
        private void TrialStateMenuEnables()
        {
            menuExecuteNowBackup.Enabled = true;
            menuExecuteMaintenance.Enabled = true;
        }

        /// <summary>
        /// [期間終了]
        /// </summary>
        private void TrialStateEndMenuEnables()
        {
            menuExecuteNowBackup.Enabled = false;
            menuExecuteMaintenance.Enabled = false;
        }

        
        /// <summary>
        /// 指定した名称の処理が存在しているのかを返します。
        /// </summary>
        /// <param name="CheckTaskName">チェックする処理名</param>
        /// <returns>存在しているなら true、していないなら false。</returns>
        public bool CheckTaskInfo(string CheckTaskName)
        {
            // A new client is created per call. Exceptions propagate to the Is...Execute callers,
            // which report them and answer false.
            MSSSTaskManagerClientClass TaskManagerClient = new MSSSTaskManagerClientClass();

            bool bResult = false;

            foreach (MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow TaskInfo in TaskManagerClient.GetTaskInfoList().TaskClientInfoTable)
            {
                // Finished tasks are skipped; only unfinished rows can match.
                if (TaskInfo.EndFlag) continue;

                // CompareTo uses the current culture's comparison, and 0 means equal. For example,
                // an unfinished row named MLWBackup makes IsBackupExecute true.
                if (TaskInfo.ProcessName.CompareTo(CheckTaskName) == 0)
                {
                    bResult = true;
                    break;
                }
            }
            return bResult;
        }

        /// <summary>
        /// バックアップ処理実行中か？
        /// </summary>
        /// <returns>バックアップ処理実行中─true ║ 非実行中─false</returns>
        public override bool IsBackupExecute()
        {
            bool bResult = false;

            try
            {
                // An error is shown to the user and then counts as not running, so callers go
                // ahead.
                bResult = CheckTaskInfo("MLWBackup");
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// リストア処理実行中か？
        /// </summary>
        /// <returns>リストア処理実行中─true ║ 非実行中─false</returns>
        public override bool IsRestoreExecute()
        {
            bool bResult = false;

            try
            {
                bResult = CheckTaskInfo("MLWRestore");
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
                bResult = false;
            }

            return bResult;
        }
        
        /// <summary>
        /// 整理・復旧・初期化処理実行中か？
        /// </summary>
        /// <returns>実行中─true ║ 非実行中─false</returns>
        public override bool IsOptimizeExecute()
        {
            bool bResult = false;

            try
            {
                bResult = CheckTaskInfo("MLWMaintenance");
            }
            catch (System.Exception Ex)
            {
                ShowErrorMessage(Ex.TargetSite.Name.ToString(), Ex.Message);
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// 指定したメッセージ文字列を表示します。
        /// </summary>
        /// <param name="ExceptionMessage">表示するメッセージ文字列</param>
        private void ShowException(string ExceptionMessage)
        {
            // Titled with the product name; used for library error texts that need no method name.
            MessageBox.Show(ExceptionMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 指定した対象場所と対象場所で起こったメッセージ文字列を表示します。
        /// </summary>
        /// <param name="TargetSiteName">発生した対象場所</param>
        /// <param name="Message">対象場所で起こったメッセージ文字列</param>
        private void ShowErrorMessage(string TargetSiteName, string Message)
        {
            // Example: method LoadData with message X shows "[LoadData]", a new line, then X,
            // titled with the product name.
            MessageBox.Show(string.Format("[{0}]" + Environment.NewLine + "{1}", TargetSiteName, Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #region "独自フィールド"

        /// <summary>
        /// メインプロセスがすでに実行中かどうかを返します。
        /// </summary>
        /// <returns>
        /// すでに実行中なら true、プロセスが 1 つなら false。
        /// </returns>
        private bool IsExecuting
        {
            get
            {
                // 自身の実行ファイル名をもつプロセスを取得する。
                if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
                {
                    return true;
                }

                return false;
            }
        }
        #endregion

        #region "ユーザの設定を記録"
        /// <summary>
        /// ユーザの設定を記録
        /// </summary>
        private void UpdateSettingData()
        {
            // Acts only when the settings screen is current. Controls[0] is then that screen,
            // because SetChildControl keeps one control in panelChild.
            if (UsingChildControl == (uint)FormClient.ChildControls.Setting)
            {
                MLWChildControl04Class ChildSetting;

                if (panelChild.Controls.Count <= 0)
                {
                    // 各種設定画面がまだロードされていない（最初に設定画面を開いた直後にデータセンター情報を開いた場合）
                    return;
                }

                try
                {
                    // The cast throws if another control is there; the catch returns without
                    // saving.
                    ChildSetting = (MLWChildControl04Class)panelChild.Controls[0];
                    ChildSetting.UpdateSettingData();
                }
                catch (Exception e)
                {
                    // メインウィンドウクローズ時に INVALID_HANDLE エラーが発生するが、処理の中断を防ぐため握り潰す
                    return;
                }
                finally
                {
                }
            }
        }
        #endregion

        #region "設定ファイルの記録"
        /// <summary>
        /// 設定ファイル（MLWSSSClient.exe.config）に保存情報を書き出し
        /// </summary>
        private void UpdateConfigFile()
        {
            //全てのアプリケーションが共有して利用できる領域（システム領域）
            string szDirPos;

            //'C:\ExecutableFile\MLWSSSClient.exe.config'
            string szFileName;

            //ConfigでのXML用
            System.Xml.XmlDocument xmlConfig = null;

            System.Xml.XmlNode appSettingsNode = null;
            System.Xml.XmlElement systemAppSetting = null;

            // Set true only if the window is maximized at save time. The window is then restored
            // to Normal, so DesktopBounds records the restored size rather than the full screen.
            bool bWinMaxmize = false;

            // アプリケーションの場所を啖む
            szDirPos = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            // 設定用の書式ファイル名取得.
            szFileName = szDirPos + @"\MLWSSSClient.exe.config";

            xmlConfig = new System.Xml.XmlDocument();

            // The path is built from the executing assembly's folder. Load throws if the file is
            // missing, and Closing's outer catch shows the error, skipping the steps after it.
            xmlConfig.Load(szFileName);

            // appSettings エレメントの取得
            appSettingsNode = xmlConfig["configuration"]["appSettings"];

            // 余分なエレメントを削除し、新規に appSettings エレメントを作成
            if (appSettingsNode != null)
            {
                // The whole appSettings element is rebuilt, so any key not written below is
                // dropped on save.
                xmlConfig["configuration"].RemoveChild(appSettingsNode);
            }

            systemAppSetting = xmlConfig.CreateElement("appSettings");
            xmlConfig["configuration"].AppendChild(systemAppSetting);

            // appSettings エレメントの取得
            appSettingsNode = xmlConfig["configuration"]["appSettings"];

            // 最大化状態かチェック
            if (WindowState == FormWindowState.Maximized)
            {
                //最大化op
                bWinMaxmize = true;
                // 一度、ウィンドウを消して変に再描画されないように発生させる
                Opacity = 0;
                // 描画できるようにフォーム再表示
                System.Windows.Forms.Application.DoEvents();
                // 最大化状態を解除（アプリケーションのビジュアルスタイル解除）
                WindowState = FormWindowState.Normal;
            }

            // オンラインサポートサイト URL
            systemAppSetting = xmlConfig.CreateElement("add");
            systemAppSetting.SetAttribute("key", "OnlineSupport");
            systemAppSetting.SetAttribute("value", OnlineSupportURL);
            appSettingsNode.AppendChild(systemAppSetting);

            // メンテナンスサイト URL
            systemAppSetting = xmlConfig.CreateElement("add");
            systemAppSetting.SetAttribute("key", "MaintenanceSite");
            systemAppSetting.SetAttribute("value", MaintenanceSiteURL);
            appSettingsNode.AppendChild(systemAppSetting);

            systemAppSetting = xmlConfig.CreateElement("add");
            systemAppSetting.SetAttribute("key", "WindowMaximize");
            // bool.ToString gives True or False, which Convert.ToBoolean reads back at load.
            systemAppSetting.SetAttribute("value", bWinMaxmize.ToString());
            appSettingsNode.AppendChild(systemAppSetting);

            systemAppSetting = xmlConfig.CreateElement("add");
            systemAppSetting.SetAttribute("key", "WindowHeight");
            // Example: a 1024 x 768 window at (100, 50) is saved as WindowHeight 768, WindowWidth
            // 1024, WindowPosX 100 and WindowPosY 50. The next load restores it unchanged if it
            // fits the primary screen.
            systemAppSetting.SetAttribute("value", DesktopBounds.Height.ToString());
            appSettingsNode.AppendChild(systemAppSetting);

            systemAppSetting = xmlConfig.CreateElement("add");
            systemAppSetting.SetAttribute("key", "WindowWidth");
            systemAppSetting.SetAttribute("value", DesktopBounds.Width.ToString());
            appSettingsNode.AppendChild(systemAppSetting);

            systemAppSetting = xmlConfig.CreateElement("add");
            systemAppSetting.SetAttribute("key", "WindowPosX");
            systemAppSetting.SetAttribute("value", DesktopBounds.X.ToString());
            appSettingsNode.AppendChild(systemAppSetting);

            systemAppSetting = xmlConfig.CreateElement("add");
            systemAppSetting.SetAttribute("key", "WindowPosY");
            systemAppSetting.SetAttribute("value", DesktopBounds.Y.ToString());
            appSettingsNode.AppendChild(systemAppSetting);

            systemAppSetting = xmlConfig.CreateElement("add");
            systemAppSetting.SetAttribute("key", "DcSplitY");
            // Splitter positions are saved as last set through SetDcSplitY and SetDcSplitX, or as
            // adjusted at load.
            systemAppSetting.SetAttribute("value", DcSplitY.ToString());
            appSettingsNode.AppendChild(systemAppSetting);

            systemAppSetting = xmlConfig.CreateElement("add");
            systemAppSetting.SetAttribute("key", "DcSplitX");
            systemAppSetting.SetAttribute("value", DcSplitX.ToString());
            appSettingsNode.AppendChild(systemAppSetting);

            // Saved back to the same path it was loaded from.
            xmlConfig.Save(szFileName);
        }
        #endregion

        #endregion

        #region "エントリーポイント"

        /// <summary>
        /// アプリケーションのメインエントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            //メインフォーム
            Form mainForm = null;

            // The static URLs and the Remoting configuration are set before the first FormClient,
            // so its Load and menu handlers can rely on them.
            try
            {
                // 像ファイルの存在するパスを取得
                string CurrentPath = Directory.GetCurrentDirectory();

                //互いのプロセスにフォームのハンドルを参照できるようにし、メッセージを送るための専用スレッドになっているかどうかをフォームに教えるためのIDを渡す。
                System.AppDomain.CurrentDomain.SetData("MSSS30_Security_Code", "{00000000-0000-0000-0000-000000000000}");

                // .NET Remoting 環境設定ファイルを読み込み（メインクライアント ⇔ サービスプロセスで通信する際に必要）
                System.Runtime.Remoting.RemotingConfiguration.Configure("MLWSSSClient.exe.config", false);

                // サポートサイト URL 取得
                OnlineSupportURL = System.Configuration.ConfigurationManager.AppSettings["OnlineSupport"];

                // メンテナンスサイト URL 取得
                MaintenanceSiteURL = System.Configuration.ConfigurationManager.AppSettings["MaintenanceSite"];

                //アプリケーションのビジュアルスタイルを有効にする
                System.Windows.Forms.Application.EnableVisualStyles();

                System.Windows.Forms.Application.DoEvents();

                // The constructor may end the process here if another copy is already running,
                // before any splash appears.
                mainForm = new FormClient();
                // スプラッシュ表示
                DlgControl00.ShowSplash(mainForm);

                // If Application.Run throws, the exception is dropped and a fresh FormClient runs;
                // a normal return breaks out. The static DlgControl00 is shared by every form made
                // here.
                while (true)
                {
                    try
                    {
                        //メインエントリウィンドウの実行
                        System.Windows.Forms.Application.Run(mainForm);
                        break;
                    }
                    catch (System.Exception e)
                    {
                    }

                    // The new instance repeats the duplicate-process check and the full Load,
                    // including reading geometry back from the config file.
                    mainForm = new FormClient();
                }
            }
            catch (System.Exception Ex)
            {
                // Only failures outside Application.Run reach here, and the box shows just
                // Ex.Message.
                MessageBox.Show(Ex.Message, "エラーが発生しました", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        #endregion
    }
}
