/*
 * Shows a data center's backup history, the folders and files inside a chosen history, the
 * database files found under /MJSDB/, and capacity figures, and sends backup, restore, optimize
 * and initialize requests through MLWChildLibrary05Class. Load starts one worker that rebuilds the
 * history list and then starts a second worker that fills per-row sizes through
 * CalculateOptimizeSizeEvent. Load also starts a third thread that polls the task manager and sets
 * ReloadEvent, which timerEvent_Tick checks every second before asking the parent form to reload.
 * Choosing a new history row fetches its file list on a worker and then builds the tree with
 * ShowFolderTree; choosing a tree node runs BackgroundFileInfo for that folder. The selection
 * fields written by lvBackupInfoList_SelectedIndexChanged feed those workers and the restore and
 * optimize handlers. Workers coordinate with Dispose through the ChildObject lock, AbortFlag and
 * UnReleaseFlag, and the thread fields and parent form reference are static.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.Forms;
using PRIDAZO.AlnoRo.Forms.CommonControl;
using PRIDAZO.AlnoRo.BackupInfoLibrary;
using PRIDAZO.AlnoRo.PridazoDatabaseLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using PRIDAZO.SecureStorage.TaskManagerClientLibrary;
using PRIDAZO.SecureStorage.RemoteTaskManagerLibrary;
using System.Threading;
using System.Globalization;
using System.Web.UI;

// 生成したオブジェクトを取得する為のクラスを参照します
using PRIDAZO.AlnoRo.Controls;

namespace PRIDAZO.AlnoRo.Controls
{
    /// <summary>
    /// MLWChildControl05Class は、データセンター情報を表す Windows フォームです
    /// </summary>
    public class MLWChildControl05Class : System.Windows.Forms.UserControl
    {
        #region デザイナ変数定義
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Shared image list for both list views, the tree and the tab pages. The ImageIdx_*
        /// constants are indexes into it; for example, 14 is the drive image given to top-level
        /// tree nodes and 13 the image for trace rows.
        /// </summary>
        private System.Windows.Forms.ImageList imageList2;
        /// <summary>
        /// Chooses the restore destination. Its SelectedPath is passed to ExecuteRestore only after
        /// the user confirms with OK.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDlg;
        private System.Windows.Forms.Panel panelTop1;
        private System.Windows.Forms.Panel panelTop2;
        /// <summary>
        /// Backup history list, newest first. Each item carries twelve sub-items, seven of them
        /// shown, and the rest hold versions, creation text, base activity and a size total that
        /// other methods read back by index.
        /// </summary>
        private MLWDCListView lvBackupInfoList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.Panel panelBodyBack;
        private System.Windows.Forms.Panel panelAll;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panelTreeView;
        /// <summary>
        /// Folder hierarchy of the selected history. PathSeparator is "/", so a node's FullPath is
        /// a relative path such as "a/b", which the handlers wrap in slashes.
        /// </summary>
        private System.Windows.Forms.TreeView tvFolderTree;
        private System.Windows.Forms.Panel panelFooter;
        private System.Windows.Forms.Button btOptimize;
        private System.Windows.Forms.Button btBackup;
        /// <summary>
        /// Status line written by workers and UI handlers alike. It holds step messages, error
        /// notices and the outcome of the last request, and an empty text means no step is running.
        /// </summary>
        private System.Windows.Forms.Label lbWorkingMessage;
        private System.Windows.Forms.Button btAbort;
        private System.Windows.Forms.Label lbDCUsedRate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btRestore;
        /// <summary>
        /// Contents of the folder selected in tvFolderTree. The fourth sub-item is a hidden sort
        /// key, read by the comparer set in Load and by lvFileList_DoubleClick.
        /// </summary>
        private MLWDCListView lvFileList;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Panel panelMJSDB1;
        private System.Windows.Forms.Panel panelMJSDB2;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        /// <summary>
        /// One row per database file found under BasePridazoDBPath. Sub-items 9 to 11 are hidden
        /// codes that serve as sort keys.
        /// </summary>
        private MLWDCListView lvPridazoDBList;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.TabPage FolderInfoPage;
        private System.Windows.Forms.TabPage PridazoDBTabPage;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        /// <summary>
        /// Ticks every 1000 ms on the UI thread and checks ReloadEvent each time.
        /// </summary>
        private System.Windows.Forms.Timer timerEvent;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        /// <summary>
        /// One menu shared by the file list and the tree. Its Popup handler changes the item's text
        /// and enabled state depending on which control opened it.
        /// </summary>
        private System.Windows.Forms.ContextMenu ctxPopupMenu;
        private System.Windows.Forms.MenuItem menuItemSelectRestore;
        private System.Windows.Forms.Splitter splitterX;
        private System.Windows.Forms.Splitter splitterY;
        private System.Windows.Forms.TabControl tcTabPage;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        /// <summary>
        /// Two-segment capacity bar. Value is the used rate and Segment2StartThreshold the fixed
        /// rate, so the part between the two is the space that can be freed.
        /// </summary>
        private PRIDAZO.AlnoRo.Forms.MLWSegmentProgressBar pbDCUsedSize;
        private System.Windows.Forms.Label lbDCFixRate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox picDCUsedRateColor;
        private System.Windows.Forms.PictureBox picDCFixRateColor;
        private System.Windows.Forms.Label lbDCUsableRate;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Activity bar shown only while a step runs. Its Maximum is switched between 100 and 200
        /// depending on which step owns it.
        /// </summary>
        private PRIDAZO.AlnoRo.Forms.MLWSegmentProgressBar pbWorking;
        /// <summary>必要なデザイナ変数です。</summary>
        private System.ComponentModel.IContainer components;
        #endregion

        #region プライベート変数定義
        #region メンバー変数定義
        /// <summary>親フォームクラスオブジェクト</summary>
        static MLWSSSBaseFormClass ParentFormObject;
        /// <summary>子コントロール制御クラスオブジェクト</summary>
        MLWChildLibrary05Class ChildObject;
        /// <summary>処理制御スレッド</summary>
        static private Thread BackgroundThread;
        /// <summary>最適化計算処理制御スレッド</summary>
        static private Thread BackgroundCalculateOptimizeSizeThread;
        /// <summary>タスク管理情報確認スレッド</summary>
        static private Thread BackgroundTaskInfoThread;
        /// <summary>リロードイベント実行制御変数</summary>
        static private AutoResetEvent ReloadEvent;
        #endregion

        #region ディスク管理情報データセット定義
        /// <summary>バックアップ情報のデータセットオブジェクト</summary>
        MLWBackupInfoList BackupInfoSet;
        #endregion

        #region グローバル変数定義
        /// <summary>選択日時のイメージ変数</summary>
        int SelectImageIndex;
        /// <summary>ファイルリストのキャッシュフラグ</summary>
        bool FileListCacheFlag;
        /// <summary>使用領域情報 - 使用ディスク容量</summary>
        long UseDCSize;
        /// <summary>使用領域情報 - 最適化可能サイズ容量</summary>
        long OptimizeSize;
        /// <summary>操作実行中断処理フラグ</summary>
        bool AbortFlag;
        /// <summary>リリース不可フラグ</summary>
        bool UnReleaseFlag;

        /// <summary>ListView共通設定ヘルパー</summary>
        private ListViewHelper ListViewHelper;
        /// <summary>バックアップボタン共通設定ヘルパー</summary>
        private CustomButtonHelper btnBackupHelper;
        /// <summary>リストアボタン共通設定ヘルパー</summary>
        private CustomButtonHelper btnRestoreHelper;
        /// <summary>最適化ボタン共通設定ヘルパー</summary>
        private CustomButtonHelper btnOptimuzeHeloer;

        #endregion

        #region 定数定義
        /// <summary>DB情報表示対象パス名称</summary>
        private const string BasePridazoDBPath = "/MJSDB/";
        /// <summary>完了状態名称</summary>
        private const string BackupStatusComplete = "完了";
        /// <summary>未完状態名称</summary>
        private const string BackupStatusUnFinished = "未完";
        /// <summary>過去状態名称</summary>
        private const string BackupStatusTrace = "↑";
        /// <summary>最低保存世代フラグ</summary>
        private const string SaveFlagImportant = "○";
        /// <summary>バックアップ情報一覧項目インデックス - 名称</summary>
        private const int BackupInfoList_CommentColumn = 0;
        /// <summary>バックアップ情報一覧項目インデックス - 状態</summary>
        private const int BackupInfoList_CompleteColumn = 1;
        /// <summary>バックアップ情報一覧項目インデックス - 完了日</summary>
        private const int BackupInfoList_CompleteDateTimeColumn = 2;
        /// <summary>バックアップ情報一覧項目インデックス - データサイズ</summary>
        private const int BackupInfoList_RestoreSizeColumn = 3;
        /// <summary>バックアップ情報一覧項目インデックス - 使用ディスク容量</summary>
        private const int BackupInfoList_DCUsedSizeColumn = 4;
        /// <summary>バックアップ情報一覧項目インデックス - 保護</summary>
        private const int BackupInfoList_ProtectColumn = 5;
        /// <summary>バックアップ情報一覧項目インデックス - 最適化サイズ</summary>
        private const int BackupInfoList_OptimizeSizeColumn = 6;
        /// <summary>バックアップ情報一覧項目インデックス - 開始バージョン</summary>
        private const int BackupInfoList_StartVersionColumn = 7;
        /// <summary>バックアップ情報一覧項目インデックス - 終了バージョン</summary>
        private const int BackupInfoList_EndVersionColumn = 8;
        /// <summary>バックアップ情報一覧項目インデックス - 作成日時</summary>
        private const int BackupInfoList_CreateTimeColumn = 9;
        /// <summary>バックアップ情報一覧項目インデックス - ベース活動名称</summary>
        private const int BackupInfoList_BaseActivityName = 10;
        /// <summary>バックアップ情報一覧項目インデックス - 使用容量計算用ワーク</summary>
        private const int BackupInfoList_SizeCalcWork = 11;
        /// <summary>子項目画像インデックス - 処理完了</summary>
        private const int ImageIdx_Complete = 2;
        /// <summary>子項目画像インデックス - 処理未完了</summary>
        private const int ImageIdx_UnFinished = 1;
        /// <summary>子項目画像インデックス - 過去情報</summary>
        private const int ImageIdx_Tree = 13;
        /// <summary>子項目画像インデックス - フォルダ[閉じ]</summary>
        private const int ImageIdx_FolderClose = 3;
        /// <summary>子項目画像インデックス - フォルダ[開く]</summary>
        private const int ImageIdx_FolderOpen = 4;
        /// <summary>子項目画像インデックス - グラフ</summary>
        private const int ImageIdx_Graph = 8;
        /// <summary>子項目画像インデックス - ファイル</summary>
        private const int ImageIdx_File = 6;
        /// <summary>子項目画像インデックス - MJSDB</summary>
        private const int ImageIdx_MJSDB = 11;
        /// <summary>子項目画像インデックス - ドライブ</summary>
        private const int ImageIdx_Drive = 14;
        #endregion

        #region プロパティ定義
        /// <summary>開始日時文字列</summary>
        private string StartDateTimeText = "";
        /// <summary>終了日時文字列</summary>
        private string EndDateTimeText = "";
        /// <summary>直近バージョン名取得変数</summary>
        private string MaxVersionName = "";
        /// <summary>除く基本バージョン以前開始バージョン名取得変数</summary>
        private string StartVersionName = "";
        /// <summary>選択バージョン名取得変数</summary>
        private string EndVersionName = "";
        /// <summary>バージョン作成日時取得変数</summary>
        private string VersionCreateDateTime = "";
        /// <summary>基本バージョン名取得変数</summary>
        private string GroupBaseActivityName = "";
        /// <summary>完了状態取得変数</summary>
        private string CompleteStatus = "";
        /// <summary>最低保存世代フラグ取得変数</summary>
        private string SaveFlag = "";
        /// <summary>同日リストア時事前取得用のフォルダパス取得変数</summary>
        private string PreSelectFolderName = "";
        /// <summary>選択フォルダパス取得変数</summary>
        private string SelectFolderName = "";
        #endregion
        #endregion

        #region パブリック定義
        /// <summary>初期化処理</summary>
        public MLWChildControl05Class()
        {
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            // Listviewの共通設定初期化
            ListViewHelper = new PRIDAZO.AlnoRo.Forms.CommonControl.ListViewHelper();
            // The first column's width given here does not last: BackgroundHistoryList resizes
            // that column to fill the space left by the other six columns.
            ListViewHelper.InitListView(
                lvBackupInfoList,
                new List<string>() { "バックアップ開始日時", "状況", "完了日時", "復旧時サイズ", "DC使用容量", "保護", "最適化サイズ" },
                new List<int>() { 250, 55, 205, 100, 100, 55, 100 },
                new List<int>() { 1, 0, 1, 2, 2, 0, 2 }
            );
            // The column order here must match the sub-items BackgroundFileInfo adds: name, size
            // text, time text, then the hidden sort key.
            ListViewHelper.InitListView(
                lvFileList,
                new List<string>() { "ファイル名", "サイズ", "更新日時" },
                new List<int>() { 250, 100, 120 },
                new List<int>() { 0, 2, 1 }
            );

            // Each helper is bound to one button and is used only by that button's Paint handler,
            // so all three must exist before the control first paints.
            btnBackupHelper = new CustomButtonHelper(btBackup);
            btnRestoreHelper = new CustomButtonHelper(btRestore);
            btnOptimuzeHeloer = new CustomButtonHelper(btOptimize);
        }
        #endregion

        #region 共通関数定義
        #region プロパティクラスのリソースを後始末する
        /// <summary>
        /// 使用中のすべてのリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Calls from the designer and the framework may arrive at any time during shutdown, so
            // every exception here is swallowed.
            try
            {
                // Everything except base.Dispose runs only on an explicit dispose. A finalizer
                // call goes straight to the base class.
                if (disposing)
                {
                    // 実行中のスレッドを停止する
                    if (UnReleaseFlag)
                    {
                        // While a selection handler is waiting on a worker and pumping messages,
                        // this call returns at once, so it does not stop threads, clear the
                        // library object, release components or call base.Dispose.
                        return;
                    }
                    // Workers that poll AbortControl stop at their next step boundary once this is
                    // set. That makes their exit shorter before the aborts below.
                    AbortFlag = true;

                    // Stop the size calculation thread before taking the lock. Its abort handler
                    // calls into ChildObject, which is cleared below.
                    if (BackgroundCalculateOptimizeSizeThread != null)
                    {
                        if (BackgroundCalculateOptimizeSizeThread.IsAlive)
                        {
                            BackgroundCalculateOptimizeSizeThread.Abort();
                        }
                        // Join waits until the aborted thread's catch block has run, so its call
                        // into ChildObject has finished before ChildObject is cleared below.
                        BackgroundCalculateOptimizeSizeThread.Join();
                        BackgroundCalculateOptimizeSizeThread = null;
                    }
                    // Taking this lock waits for any worker or UI handler that is inside its own
                    // lock on ChildObject, so the list rebuilds are not cut off halfway by the
                    // teardown.
                    lock (ChildObject)
                    {
                        // ネットワークストリームの切断を行う為に設定をヌルに上書き 
                        BackupInfoSet = null;

                        if (BackgroundThread != null)
                        {
                            if (BackgroundThread.IsAlive)
                            {
                                BackgroundThread.Abort();
                            }
                            // Joining after Abort lets the worker's finally block, which
                            // re-enables the buttons and hides the progress bar, finish before the
                            // field is cleared.
                            BackgroundThread.Join();
                            BackgroundThread = null;
                        }
                        // The task polling thread loops until it is aborted, so it must be ended
                        // here the same way or it would keep polling after the control is gone.
                        if (BackgroundTaskInfoThread != null)
                        {
                            if (BackgroundTaskInfoThread.IsAlive)
                            {
                                BackgroundTaskInfoThread.Abort();
                            }
                            BackgroundTaskInfoThread.Join();
                            BackgroundTaskInfoThread = null;
                        }

                        if (ChildObject != null)
                        {
                            ChildObject = null;
                        }
                    }

                    if (components != null)
                    {
                        // Releases the image lists and the timer that InitializeComponent
                        // registered with the components container, which also stops further
                        // reload checks.
                        components.Dispose();
                    }
                }
                // Also reached on a finalizer call. Any exception in the steps above skips it,
                // because the catch swallows everything.
                base.Dispose(disposing);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MLWChildControl05Class));
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.panelTop1 = new System.Windows.Forms.Panel();
            this.panelTop2 = new System.Windows.Forms.Panel();
            this.lvBackupInfoList = new PRIDAZO.AlnoRo.Controls.MLWDCListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.panelBodyBack = new System.Windows.Forms.Panel();
            this.tcTabPage = new System.Windows.Forms.TabControl();
            this.FolderInfoPage = new System.Windows.Forms.TabPage();
            this.panelAll = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.lvFileList = new PRIDAZO.AlnoRo.Controls.MLWDCListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.ctxPopupMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemSelectRestore = new System.Windows.Forms.MenuItem();
            this.splitterX = new System.Windows.Forms.Splitter();
            this.panelTreeView = new System.Windows.Forms.Panel();
            this.tvFolderTree = new System.Windows.Forms.TreeView();
            this.panelFooter = new System.Windows.Forms.Panel();
            this.btAbort = new System.Windows.Forms.Button();
            this.pbWorking = new PRIDAZO.AlnoRo.Forms.MLWSegmentProgressBar();
            this.lbDCUsableRate = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.picDCUsedRateColor = new System.Windows.Forms.PictureBox();
            this.picDCFixRateColor = new System.Windows.Forms.PictureBox();
            this.lbDCFixRate = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pbDCUsedSize = new PRIDAZO.AlnoRo.Forms.MLWSegmentProgressBar();
            this.btOptimize = new System.Windows.Forms.Button();
            this.btBackup = new System.Windows.Forms.Button();
            this.lbWorkingMessage = new System.Windows.Forms.Label();
            this.lbDCUsedRate = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btRestore = new System.Windows.Forms.Button();
            this.PridazoDBTabPage = new System.Windows.Forms.TabPage();
            this.panelMJSDB1 = new System.Windows.Forms.Panel();
            this.panelMJSDB2 = new System.Windows.Forms.Panel();
            this.lvPridazoDBList = new PRIDAZO.AlnoRo.Controls.MLWDCListView();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.splitterY = new System.Windows.Forms.Splitter();
            this.timerEvent = new System.Windows.Forms.Timer(this.components);
            this.panelTop1.SuspendLayout();
            this.panelTop2.SuspendLayout();
            this.panelBodyBack.SuspendLayout();
            this.tcTabPage.SuspendLayout();
            this.FolderInfoPage.SuspendLayout();
            this.panelAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelTreeView.SuspendLayout();
            this.panelFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDCUsedRateColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDCFixRateColor)).BeginInit();
            this.PridazoDBTabPage.SuspendLayout();
            this.panelMJSDB1.SuspendLayout();
            this.panelMJSDB2.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "Abort01_16px.png");
            this.imageList2.Images.SetKeyName(2, "Drive01.png");
            this.imageList2.Images.SetKeyName(3, "Folder01.png");
            this.imageList2.Images.SetKeyName(4, "Folder02.png");
            this.imageList2.Images.SetKeyName(5, "");
            this.imageList2.Images.SetKeyName(6, "File01.png");
            this.imageList2.Images.SetKeyName(7, "");
            this.imageList2.Images.SetKeyName(8, "");
            this.imageList2.Images.SetKeyName(9, "");
            this.imageList2.Images.SetKeyName(10, "");
            this.imageList2.Images.SetKeyName(11, "");
            this.imageList2.Images.SetKeyName(12, "");
            this.imageList2.Images.SetKeyName(13, "");
            this.imageList2.Images.SetKeyName(14, "01_backup_drive.png");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            // 
            // folderBrowserDlg
            // 
            this.folderBrowserDlg.Description = "リストア先フォルダーを選択してください。";
            // 
            // panelTop1
            // 
            this.panelTop1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelTop1.Controls.Add(this.panelTop2);
            this.panelTop1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop1.Location = new System.Drawing.Point(0, 0);
            this.panelTop1.Name = "panelTop1";
            this.panelTop1.Size = new System.Drawing.Size(786, 120);
            this.panelTop1.TabIndex = 47;
            // 
            // panelTop2
            // 
            this.panelTop2.BackColor = System.Drawing.Color.Gray;
            this.panelTop2.Controls.Add(this.lvBackupInfoList);
            this.panelTop2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop2.Location = new System.Drawing.Point(0, 0);
            this.panelTop2.Name = "panelTop2";
            this.panelTop2.Padding = new System.Windows.Forms.Padding(1);
            this.panelTop2.Size = new System.Drawing.Size(786, 120);
            this.panelTop2.TabIndex = 0;
            // 
            // lvBackupInfoList
            // 
            this.lvBackupInfoList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvBackupInfoList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader17,
            this.columnHeader18,
            this.columnHeader19,
            this.columnHeader8,
            this.columnHeader12});
            this.lvBackupInfoList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBackupInfoList.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lvBackupInfoList.FullRowSelect = true;
            this.lvBackupInfoList.HideSelection = false;
            this.lvBackupInfoList.Location = new System.Drawing.Point(1, 1);
            this.lvBackupInfoList.MultiSelect = false;
            this.lvBackupInfoList.Name = "lvBackupInfoList";
            this.lvBackupInfoList.Size = new System.Drawing.Size(784, 118);
            this.lvBackupInfoList.SmallImageList = this.imageList2;
            this.lvBackupInfoList.TabIndex = 45;
            this.lvBackupInfoList.UseCompatibleStateImageBehavior = false;
            this.lvBackupInfoList.View = System.Windows.Forms.View.Details;
            this.lvBackupInfoList.SelectedIndexChanged += new System.EventHandler(this.lvBackupInfoList_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "バックアップ開始日時";
            this.columnHeader1.Width = 220;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "状況";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "完了日時";
            this.columnHeader17.Width = 200;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "復旧時サイズ";
            this.columnHeader18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader18.Width = 100;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "DC使用容量";
            this.columnHeader19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader19.Width = 100;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "保護";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "最適化サイズ";
            this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader12.Width = 100;
            // 
            // panelBodyBack
            // 
            this.panelBodyBack.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panelBodyBack.Controls.Add(this.tcTabPage);
            this.panelBodyBack.Controls.Add(this.panelFooter);
            this.panelBodyBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBodyBack.Location = new System.Drawing.Point(0, 120);
            this.panelBodyBack.Name = "panelBodyBack";
            this.panelBodyBack.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.panelBodyBack.Size = new System.Drawing.Size(786, 357);
            this.panelBodyBack.TabIndex = 48;
            // 
            // tcTabPage
            // 
            this.tcTabPage.Controls.Add(this.FolderInfoPage);
            this.tcTabPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcTabPage.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tcTabPage.ImageList = this.imageList2;
            this.tcTabPage.Location = new System.Drawing.Point(0, 5);
            this.tcTabPage.Name = "tcTabPage";
            this.tcTabPage.SelectedIndex = 0;
            this.tcTabPage.Size = new System.Drawing.Size(786, 272);
            this.tcTabPage.TabIndex = 44;
            // 
            // FolderInfoPage
            // 
            this.FolderInfoPage.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.FolderInfoPage.Controls.Add(this.panelAll);
            this.FolderInfoPage.ImageIndex = 2;
            this.FolderInfoPage.Location = new System.Drawing.Point(4, 23);
            this.FolderInfoPage.Name = "FolderInfoPage";
            this.FolderInfoPage.Size = new System.Drawing.Size(778, 245);
            this.FolderInfoPage.TabIndex = 0;
            this.FolderInfoPage.Text = "フォルダー単位バックアップ情報表示";
            // 
            // panelAll
            // 
            this.panelAll.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelAll.Controls.Add(this.panel1);
            this.panelAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAll.Location = new System.Drawing.Point(0, 0);
            this.panelAll.Name = "panelAll";
            this.panelAll.Padding = new System.Windows.Forms.Padding(2);
            this.panelAll.Size = new System.Drawing.Size(778, 245);
            this.panelAll.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(774, 241);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panelRight);
            this.panel2.Controls.Add(this.splitterX);
            this.panel2.Controls.Add(this.panelTreeView);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(5, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(764, 231);
            this.panel2.TabIndex = 2;
            // 
            // panelRight
            // 
            this.panelRight.BackColor = System.Drawing.Color.Gray;
            this.panelRight.Controls.Add(this.lvFileList);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRight.Location = new System.Drawing.Point(265, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Padding = new System.Windows.Forms.Padding(1);
            this.panelRight.Size = new System.Drawing.Size(499, 231);
            this.panelRight.TabIndex = 16;
            // 
            // lvFileList
            // 
            this.lvFileList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvFileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader6});
            this.lvFileList.ContextMenu = this.ctxPopupMenu;
            this.lvFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFileList.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lvFileList.FullRowSelect = true;
            this.lvFileList.HideSelection = false;
            this.lvFileList.Location = new System.Drawing.Point(1, 1);
            this.lvFileList.Name = "lvFileList";
            this.lvFileList.Size = new System.Drawing.Size(497, 229);
            this.lvFileList.SmallImageList = this.imageList2;
            this.lvFileList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvFileList.TabIndex = 2;
            this.lvFileList.UseCompatibleStateImageBehavior = false;
            this.lvFileList.View = System.Windows.Forms.View.Details;
            this.lvFileList.DoubleClick += new System.EventHandler(this.lvFileList_DoubleClick);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "ファイル名";
            this.columnHeader3.Width = 260;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "サイズ";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader4.Width = 100;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "更新日時";
            this.columnHeader6.Width = 110;
            // 
            // ctxPopupMenu
            // 
            this.ctxPopupMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemSelectRestore});
            this.ctxPopupMenu.Popup += new System.EventHandler(this.ctxPopupMenu_Popup);
            // 
            // menuItemSelectRestore
            // 
            this.menuItemSelectRestore.Index = 0;
            this.menuItemSelectRestore.Text = "選択フォルダーおよびファイルをリストア";
            this.menuItemSelectRestore.Click += new System.EventHandler(this.menuItemSelectRestore_Click);
            // 
            // splitterX
            // 
            this.splitterX.Location = new System.Drawing.Point(260, 0);
            this.splitterX.Name = "splitterX";
            this.splitterX.Size = new System.Drawing.Size(5, 231);
            this.splitterX.TabIndex = 0;
            this.splitterX.TabStop = false;
            this.splitterX.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitterX_SplitterMoved);
            // 
            // panelTreeView
            // 
            this.panelTreeView.BackColor = System.Drawing.Color.Gray;
            this.panelTreeView.Controls.Add(this.tvFolderTree);
            this.panelTreeView.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTreeView.Location = new System.Drawing.Point(0, 0);
            this.panelTreeView.Name = "panelTreeView";
            this.panelTreeView.Padding = new System.Windows.Forms.Padding(1);
            this.panelTreeView.Size = new System.Drawing.Size(260, 231);
            this.panelTreeView.TabIndex = 14;
            // 
            // tvFolderTree
            // 
            this.tvFolderTree.ContextMenu = this.ctxPopupMenu;
            this.tvFolderTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvFolderTree.FullRowSelect = true;
            this.tvFolderTree.HideSelection = false;
            this.tvFolderTree.ImageIndex = 3;
            this.tvFolderTree.ImageList = this.imageList2;
            this.tvFolderTree.Indent = 27;
            this.tvFolderTree.ItemHeight = 16;
            this.tvFolderTree.Location = new System.Drawing.Point(1, 1);
            this.tvFolderTree.Name = "tvFolderTree";
            this.tvFolderTree.PathSeparator = "/";
            this.tvFolderTree.SelectedImageIndex = 4;
            this.tvFolderTree.ShowRootLines = false;
            this.tvFolderTree.Size = new System.Drawing.Size(258, 229);
            this.tvFolderTree.Sorted = true;
            this.tvFolderTree.TabIndex = 1;
            this.tvFolderTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFolderTree_AfterSelect);
            this.tvFolderTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvFolderTree_MouseDown);
            // 
            // panelFooter
            // 
            this.panelFooter.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panelFooter.Controls.Add(this.btAbort);
            this.panelFooter.Controls.Add(this.pbWorking);
            this.panelFooter.Controls.Add(this.lbDCUsableRate);
            this.panelFooter.Controls.Add(this.label3);
            this.panelFooter.Controls.Add(this.picDCUsedRateColor);
            this.panelFooter.Controls.Add(this.picDCFixRateColor);
            this.panelFooter.Controls.Add(this.lbDCFixRate);
            this.panelFooter.Controls.Add(this.label2);
            this.panelFooter.Controls.Add(this.pbDCUsedSize);
            this.panelFooter.Controls.Add(this.btOptimize);
            this.panelFooter.Controls.Add(this.btBackup);
            this.panelFooter.Controls.Add(this.lbWorkingMessage);
            this.panelFooter.Controls.Add(this.lbDCUsedRate);
            this.panelFooter.Controls.Add(this.label1);
            this.panelFooter.Controls.Add(this.btRestore);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(0, 277);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(786, 80);
            this.panelFooter.TabIndex = 43;
            // 
            // btAbort
            // 
            this.btAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btAbort.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btAbort.Location = new System.Drawing.Point(359, 70);
            this.btAbort.Name = "btAbort";
            this.btAbort.Size = new System.Drawing.Size(48, 8);
            this.btAbort.TabIndex = 32;
            this.btAbort.Text = "中断";
            this.btAbort.Visible = false;
            // 
            // pbWorking
            // 
            this.pbWorking.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pbWorking.BackColor = System.Drawing.Color.Transparent;
            this.pbWorking.ColorThresholds = false;
            this.pbWorking.Location = new System.Drawing.Point(9, 69);
            this.pbWorking.Name = "pbWorking";
            this.pbWorking.Segment1Color = PRIDAZO.AlnoRo.Forms.MLWSegmentProgressBar.ProgressBarColors.Transparent;
            this.pbWorking.Segment2Color = PRIDAZO.AlnoRo.Forms.MLWSegmentProgressBar.ProgressBarColors.Transparent;
            this.pbWorking.Segment3Color = PRIDAZO.AlnoRo.Forms.MLWSegmentProgressBar.ProgressBarColors.Transparent;
            this.pbWorking.Size = new System.Drawing.Size(400, 10);
            this.pbWorking.TabIndex = 43;
            this.pbWorking.Value = 40D;
            // 
            // lbDCUsableRate
            // 
            this.lbDCUsableRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDCUsableRate.Font = new System.Drawing.Font("Meiryo UI", 8F);
            this.lbDCUsableRate.Location = new System.Drawing.Point(733, 51);
            this.lbDCUsableRate.Name = "lbDCUsableRate";
            this.lbDCUsableRate.Size = new System.Drawing.Size(40, 12);
            this.lbDCUsableRate.TabIndex = 0;
            this.lbDCUsableRate.Text = "100%";
            this.lbDCUsableRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Font = new System.Drawing.Font("Meiryo UI", 8F);
            this.label3.Location = new System.Drawing.Point(623, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(115, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "自動最適化可能領域:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picDCUsedRateColor
            // 
            this.picDCUsedRateColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.picDCUsedRateColor.BackColor = System.Drawing.Color.Transparent;
            this.picDCUsedRateColor.Image = ((System.Drawing.Image)(resources.GetObject("picDCUsedRateColor.Image")));
            this.picDCUsedRateColor.Location = new System.Drawing.Point(607, 51);
            this.picDCUsedRateColor.Name = "picDCUsedRateColor";
            this.picDCUsedRateColor.Size = new System.Drawing.Size(12, 12);
            this.picDCUsedRateColor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picDCUsedRateColor.TabIndex = 42;
            this.picDCUsedRateColor.TabStop = false;
            // 
            // picDCFixRateColor
            // 
            this.picDCFixRateColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.picDCFixRateColor.BackColor = System.Drawing.Color.Transparent;
            this.picDCFixRateColor.Image = ((System.Drawing.Image)(resources.GetObject("picDCFixRateColor.Image")));
            this.picDCFixRateColor.Location = new System.Drawing.Point(457, 51);
            this.picDCFixRateColor.Name = "picDCFixRateColor";
            this.picDCFixRateColor.Size = new System.Drawing.Size(12, 12);
            this.picDCFixRateColor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picDCFixRateColor.TabIndex = 41;
            this.picDCFixRateColor.TabStop = false;
            // 
            // lbDCFixRate
            // 
            this.lbDCFixRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDCFixRate.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbDCFixRate.Location = new System.Drawing.Point(558, 51);
            this.lbDCFixRate.Name = "lbDCFixRate";
            this.lbDCFixRate.Size = new System.Drawing.Size(40, 12);
            this.lbDCFixRate.TabIndex = 0;
            this.lbDCFixRate.Text = "100%";
            this.lbDCFixRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(474, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "バックアップデータ:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbDCUsedSize
            // 
            this.pbDCUsedSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbDCUsedSize.BackColor = System.Drawing.Color.Transparent;
            this.pbDCUsedSize.ColorThresholds = false;
            this.pbDCUsedSize.Location = new System.Drawing.Point(457, 34);
            this.pbDCUsedSize.Name = "pbDCUsedSize";
            this.pbDCUsedSize.Segment1Color = PRIDAZO.AlnoRo.Forms.MLWSegmentProgressBar.ProgressBarColors.Transparent;
            this.pbDCUsedSize.Segment2Color = PRIDAZO.AlnoRo.Forms.MLWSegmentProgressBar.ProgressBarColors.CornflowerBlue;
            this.pbDCUsedSize.Segment2StartThreshold = 40D;
            this.pbDCUsedSize.Segment3Color = PRIDAZO.AlnoRo.Forms.MLWSegmentProgressBar.ProgressBarColors.DeepSkyBlue;
            this.pbDCUsedSize.Segment3StartThreshold = 100D;
            this.pbDCUsedSize.SegmentCount = PRIDAZO.AlnoRo.Forms.MLWSegmentProgressBar.ProgressBarSegments.TwoSegments;
            this.pbDCUsedSize.Size = new System.Drawing.Size(316, 13);
            this.pbDCUsedSize.TabIndex = 0;
            this.pbDCUsedSize.Value = 80D;
            // 
            // btOptimize
            // 
            this.btOptimize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btOptimize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btOptimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btOptimize.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btOptimize.ForeColor = System.Drawing.Color.White;
            this.btOptimize.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btOptimize.ImageList = this.imageList1;
            this.btOptimize.Location = new System.Drawing.Point(242, 5);
            this.btOptimize.Name = "btOptimize";
            this.btOptimize.Size = new System.Drawing.Size(112, 28);
            this.btOptimize.TabIndex = 31;
            this.btOptimize.Text = "最適化(&O)";
            this.btOptimize.UseVisualStyleBackColor = false;
            this.btOptimize.Click += new System.EventHandler(this.btOptimize_Click);
            this.btOptimize.Paint += new System.Windows.Forms.PaintEventHandler(this.btOptimize_Paint);
            // 
            // btBackup
            // 
            this.btBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btBackup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btBackup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btBackup.FlatAppearance.BorderColor = System.Drawing.Color.Navy;
            this.btBackup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btBackup.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btBackup.ForeColor = System.Drawing.Color.White;
            this.btBackup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btBackup.ImageList = this.imageList1;
            this.btBackup.Location = new System.Drawing.Point(2, 5);
            this.btBackup.Name = "btBackup";
            this.btBackup.Size = new System.Drawing.Size(112, 28);
            this.btBackup.TabIndex = 29;
            this.btBackup.Text = "バックアップ(&B)";
            this.btBackup.UseVisualStyleBackColor = false;
            this.btBackup.Click += new System.EventHandler(this.btBackup_Click);
            this.btBackup.Paint += new System.Windows.Forms.PaintEventHandler(this.btBackup_Paint);
            // 
            // lbWorkingMessage
            // 
            this.lbWorkingMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbWorkingMessage.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbWorkingMessage.Location = new System.Drawing.Point(9, 39);
            this.lbWorkingMessage.Name = "lbWorkingMessage";
            this.lbWorkingMessage.Size = new System.Drawing.Size(442, 28);
            this.lbWorkingMessage.TabIndex = 38;
            this.lbWorkingMessage.Text = "データセンター情報を取得中・・・";
            // 
            // lbDCUsedRate
            // 
            this.lbDCUsedRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDCUsedRate.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbDCUsedRate.Location = new System.Drawing.Point(571, 11);
            this.lbDCUsedRate.Name = "lbDCUsedRate";
            this.lbDCUsedRate.Size = new System.Drawing.Size(43, 24);
            this.lbDCUsedRate.TabIndex = 0;
            this.lbDCUsedRate.Text = "80%";
            this.lbDCUsedRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(455, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "データセンター使用容量:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btRestore
            // 
            this.btRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btRestore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btRestore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Aqua;
            this.btRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btRestore.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btRestore.ForeColor = System.Drawing.Color.White;
            this.btRestore.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btRestore.ImageList = this.imageList1;
            this.btRestore.Location = new System.Drawing.Point(122, 5);
            this.btRestore.Name = "btRestore";
            this.btRestore.Size = new System.Drawing.Size(112, 28);
            this.btRestore.TabIndex = 30;
            this.btRestore.Text = "リストア(&R)";
            this.btRestore.UseVisualStyleBackColor = false;
            this.btRestore.Click += new System.EventHandler(this.btRestore_Click);
            this.btRestore.Paint += new System.Windows.Forms.PaintEventHandler(this.btRestore_Paint);
            // 
            // PridazoDBTabPage
            // 
            this.PridazoDBTabPage.BackColor = System.Drawing.Color.WhiteSmoke;
            this.PridazoDBTabPage.Controls.Add(this.panelMJSDB1);
            this.PridazoDBTabPage.ImageIndex = 1;
            this.PridazoDBTabPage.Location = new System.Drawing.Point(4, 23);
            this.PridazoDBTabPage.Name = "PridazoDBTabPage";
            this.PridazoDBTabPage.Size = new System.Drawing.Size(778, 285);
            this.PridazoDBTabPage.TabIndex = 1;
            this.PridazoDBTabPage.Text = "MJSデータベース参照表示";
            this.PridazoDBTabPage.Visible = false;
            // 
            // panelMJSDB1
            // 
            this.panelMJSDB1.Controls.Add(this.panelMJSDB2);
            this.panelMJSDB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMJSDB1.Location = new System.Drawing.Point(0, 0);
            this.panelMJSDB1.Name = "panelMJSDB1";
            this.panelMJSDB1.Padding = new System.Windows.Forms.Padding(7);
            this.panelMJSDB1.Size = new System.Drawing.Size(778, 285);
            this.panelMJSDB1.TabIndex = 0;
            // 
            // panelMJSDB2
            // 
            this.panelMJSDB2.BackColor = System.Drawing.Color.Gray;
            this.panelMJSDB2.Controls.Add(this.lvPridazoDBList);
            this.panelMJSDB2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMJSDB2.Location = new System.Drawing.Point(7, 7);
            this.panelMJSDB2.Name = "panelMJSDB2";
            this.panelMJSDB2.Padding = new System.Windows.Forms.Padding(1);
            this.panelMJSDB2.Size = new System.Drawing.Size(764, 271);
            this.panelMJSDB2.TabIndex = 0;
            // 
            // lvPridazoDBList
            // 
            this.lvPridazoDBList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvPridazoDBList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader5,
            this.columnHeader7,
            this.columnHeader11,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16});
            this.lvPridazoDBList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPridazoDBList.FullRowSelect = true;
            this.lvPridazoDBList.HideSelection = false;
            this.lvPridazoDBList.Location = new System.Drawing.Point(1, 1);
            this.lvPridazoDBList.MultiSelect = false;
            this.lvPridazoDBList.Name = "lvPridazoDBList";
            this.lvPridazoDBList.Size = new System.Drawing.Size(762, 269);
            this.lvPridazoDBList.SmallImageList = this.imageList2;
            this.lvPridazoDBList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvPridazoDBList.TabIndex = 0;
            this.lvPridazoDBList.UseCompatibleStateImageBehavior = false;
            this.lvPridazoDBList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "システム名";
            this.columnHeader9.Width = 140;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "データ名称";
            this.columnHeader10.Width = 260;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "コード";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader5.Width = 50;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "年度";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader7.Width = 50;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "期間";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader11.Width = 120;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "データ区分";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader13.Width = 120;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "ファイル名";
            this.columnHeader14.Width = 300;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "サイズ";
            this.columnHeader15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader15.Width = 100;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "更新日時";
            this.columnHeader16.Width = 110;
            // 
            // splitterY
            // 
            this.splitterY.BackColor = System.Drawing.Color.White;
            this.splitterY.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterY.Location = new System.Drawing.Point(0, 120);
            this.splitterY.Name = "splitterY";
            this.splitterY.Size = new System.Drawing.Size(786, 5);
            this.splitterY.TabIndex = 49;
            this.splitterY.TabStop = false;
            this.splitterY.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitterY_SplitterMoved);
            // 
            // timerEvent
            // 
            this.timerEvent.Enabled = true;
            this.timerEvent.Interval = 1000;
            this.timerEvent.Tick += new System.EventHandler(this.timerEvent_Tick);
            // 
            // MLWChildControl05Class
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.splitterY);
            this.Controls.Add(this.panelBodyBack);
            this.Controls.Add(this.panelTop1);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "MLWChildControl05Class";
            this.Size = new System.Drawing.Size(786, 477);
            this.Load += new System.EventHandler(this.MLWChildControl05Class_Load);
            this.Leave += new System.EventHandler(this.MLWChildControl05Class_Leave);
            this.panelTop1.ResumeLayout(false);
            this.panelTop2.ResumeLayout(false);
            this.panelBodyBack.ResumeLayout(false);
            this.tcTabPage.ResumeLayout(false);
            this.FolderInfoPage.ResumeLayout(false);
            this.panelAll.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.panelTreeView.ResumeLayout(false);
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDCUsedRateColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDCFixRateColor)).EndInit();
            this.PridazoDBTabPage.ResumeLayout(false);
            this.panelMJSDB1.ResumeLayout(false);
            this.panelMJSDB2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region 操作制御処理
        /// <summary>
        /// 各操作ボタンの操作可否を切り替える
        /// </summary>
        /// <param name="Enabled">操作可能にする場合 true</param>
        private void ButtonEnableChange(bool Enabled)
        {
            // All three action buttons are switched together while background work owns the lists.
            btBackup.Enabled = Enabled;
            // Called both from the UI thread and from the workers' finally blocks, which turn the
            // buttons back on however the worker ended.
            btRestore.Enabled = Enabled;
            btOptimize.Enabled = Enabled;
        }

        /// <summary>
        /// 中断要求の有無を確認する
        /// </summary>
        /// <returns>中断要求がある場合は true</returns>
        private bool AbortControl()
        {
            // Workers poll this between steps. The flag is set by Dispose and by the selection
            // handlers before they join BackgroundThread.
            bool Result = false;
            if (AbortFlag)
            {
                Result = true;
            }
            // The flag is only read here, never cleared, so every later check in the same worker
            // also returns true until a handler resets AbortFlag before starting the next worker.
            return Result;
        }
        #endregion

        #region バックアップ情報メモリ情報プッシュ通知イベント処理
        /// <summary>
        /// バックアップ情報メモリ情報プッシュ通知イベント関数
        /// </summary>
        /// <param name="Sender">コールバック延べ先Sender(未チェック)</param>
        /// <param name="EventType">コールバック通知メッセージの型(Sender,Info)</param>
        /// <param name="NowCount">コールバック延べ先現在番号</param>
        /// <param name="MaxNum">コールバック延べ先最大番号</param>
        /// <param name="EventInfo">コールバック延べ先通知文字列</param>
        private void BackupInfoProgressEvent(
            object Sender,
            MSSSBaseMessageQueueDataClass.MessageType EventType,
            int NowCount,
            int MaxNum,
            String EventInfo)
        {
            // Every event replaces the working label with its text, whatever the event type, so
            // the label always shows the library's latest message.
            lbWorkingMessage.Text = EventInfo;
            if (EventType == MSSSBaseMessageQueueDataClass.MessageType.BACKUPINFO_BACKGROUND_PROGRESS)
            {
                // Background progress events carry no count, so the bar just advances and wraps to
                // 0 at Maximum as an activity indicator.
                pbWorking.Value++;
                // With Maximum at 100, a value of 99 is raised to 100 and reset to 0 in the same
                // call, so the bar never sits full.
                if (pbWorking.Value >= pbWorking.Maximum)
                {
                    pbWorking.Value = 0;
                }
            }
            else
            {
                // Other event types report an absolute position in NowCount.
                pbWorking.Value = NowCount;
            }
            // Update repaints invalidated areas right away, so the new text and bar position
            // appear before the library continues with its work.
            this.Update();
        }
        #endregion

        #region バックグラウンドでの処理実行
        #region バックアップ情報一覧及び最適化可能サイズの取得
        /// <summary>
        /// バックアップ情報一覧及び最適化可能サイズの取得
        /// </summary>
        private void BackgroundHistoryList()
        {
            MLWBackupInfoList BackupInfo = null;
            MLWBackupInfoList.ReportListRow[] TabRows = null;
            MLWSSSBaseFormClass ParentForm = null;
            long TotalSpace = 0;
            long UsedSpace = 0;
            long FreeSpace = 0;
            long UseSize = 0;
            int UseRate = 0;

            try
            {
                if (ParentFormObject != null)
                {
                    // The parent's top buttons stay disabled for the whole rebuild, including the
                    // network calls and the dialogs shown on failure.
                    ParentFormObject.TopButtonDisableEvent();
                }
                // Holding the ChildObject lock makes Dispose and the selection handlers wait until
                // the list rebuild finishes. Dispose also takes this lock before it clears
                // ChildObject.
                lock (ChildObject)
                {
                    // 各操作ボタンを操作不可にする
                    ButtonEnableChange(false);

                    // 各情報表示一覧及びワーク変数の初期化
                    lvBackupInfoList.Items.Clear();
                    tvFolderTree.Nodes.Clear();
                    // The database and file lists belong to an earlier history selection, so they
                    // are cleared with the tree and only refilled by a new selection.
                    lvPridazoDBList.Items.Clear();
                    lvFileList.Items.Clear();

                    // 進捗状況表示の初期化
                    pbWorking.Visible = true;
                    pbWorking.Value = 0;
                    // A history selection raises Maximum to 200, so it is set back to 100 here for
                    // the 0 and 100 positions used by this method.
                    pbWorking.Maximum = 100;
                    lbWorkingMessage.Text = "";

                    // データセンター使用状況情報の初期化
                    pbDCUsedSize.Value = 0;
                    // A threshold of 0 shows no fixed segment until
                    // BackgroundCalculateOptimizeSize sets the real fixed rate.
                    pbDCUsedSize.Segment2StartThreshold = 0;
                    lbDCUsedRate.Text = "";
                    lbDCFixRate.Text = "";
                    lbDCUsableRate.Text = "";

                    // 各一覧情報カラムサイズの調整
                    int VScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
                    int ListSizeAdjustment = 0;
                    // The first column takes whatever width the fixed columns and a vertical
                    // scroll bar leave over.
                    ListSizeAdjustment =
                            lvBackupInfoList.ClientSize.Width
                            - lvBackupInfoList.Columns[1].Width
                            - lvBackupInfoList.Columns[2].Width
                            - lvBackupInfoList.Columns[3].Width
                            - lvBackupInfoList.Columns[4].Width
                            - lvBackupInfoList.Columns[5].Width
                            - lvBackupInfoList.Columns[6].Width
                            - VScrollBarWidth;
                    // Example: with the other columns at 55, 205, 100, 100, 55 and 100 pixels, a
                    // 784-pixel client width and a 17-pixel scroll bar leave 784 − 615 − 17 = 152
                    // pixels for the date column.
                    lvBackupInfoList.Columns[BackupInfoList_CommentColumn].Width = ListSizeAdjustment;

                    ListSizeAdjustment =
                             lvFileList.ClientSize.Width
                             - lvFileList.Columns[1].Width
                             - lvFileList.Columns[2].Width
                             - VScrollBarWidth;
                    // The column-0 constant of the history list is reused for the file list.
                    // Example: 497 − 100 − 120 − 17 leaves 260 pixels for the name column.
                    lvFileList.Columns[BackupInfoList_CommentColumn].Width = ListSizeAdjustment;

                    // AbortFlag is polled between network steps so that a new selection or Dispose
                    // can end this thread at a step boundary.
                    if (AbortControl())
                    {
                        // Returning from inside the lock still runs finally, which re-enables the
                        // buttons and hides the bar, and skips starting the size calculation
                        // thread.
                        return;
                    }
                    // ネットワーク初期化処理
                    lbWorkingMessage.Text = "ネットワーク初期処理中・・・";
                    pbWorking.Value = 0;
                    this.Update();
                    // Initialize runs on every history load, before the progress callback is
                    // registered and before any other library call in this method. On failure, the
                    // dialog shows the library's own error text.
                    if (!ChildObject.Initialize())
                    {
                        System.Windows.Forms.MessageBox.Show(
                                String.Format("ネットワークの初期処理でエラーが発生しました。\n{0}", ChildObject.GetLastErrorMessage()),
                                "エラー",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                        lbWorkingMessage.Text = "エラーが発生しました。";
                        return;
                    }
                    // From this point, the library's progress reports update the working label and
                    // bar through BackupInfoProgressEvent.
                    ChildObject.SetBackupInfoProgressEvent(BackupInfoProgressEvent);

                    // バックアップ情報履歴の取得
                    lbWorkingMessage.Text = "バックアップ履歴情報を取得中・・・";
                    pbWorking.Value = 0;
                    this.Update();
                    if (AbortControl())
                    {
                        return;
                    }
                    // A null result passes the cast and is reported just below. Any other
                    // exception leaves through the general catch without a message.
                    BackupInfo = (MLWBackupInfoList)ChildObject.GetBackupHistoryList();
                    // Checked right after the long fetch, so an abort requested during it stops
                    // before the result is used.
                    if (AbortControl())
                    {
                        return;
                    }
                    if (BackupInfo == null)
                    {
                        System.Windows.Forms.MessageBox.Show(
                                "バックアップ履歴情報の取得でエラーが発生しました。",
                                "エラー",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                        lbWorkingMessage.Text = "エラーが発生しました。";
                        return;
                    }
                    pbWorking.Value = 100;
                    // Sort oldest first by creation time. The loops below walk the array
                    // backwards.
                    TabRows = (MLWBackupInfoList.ReportListRow[])BackupInfo.ReportList.Select("", "CreateDateTime ASC");
                    // The ja-JP culture makes the "ddd" format give Japanese short weekday names
                    // for the dates in the start and completion columns.
                    IFormatProvider mFormat = new CultureInfo("ja-JP");

                    // 最適化済みサイズ情報を織り込んだリスト生成
                    String CommentStr = "";
                    String ListCompleteStr = "";
                    String BackupVersionName = "";
                    String ActivityName = "";
                    String CreateTime = "";
                    String TempSizeStr = "";
                    String ListCompleteState = BackupStatusComplete;
                    String ListSizeStr = "";
                    DateTime BackupCompleteDate = DateTime.MinValue;
                    DateTime BackupstartDate = DateTime.MinValue;
                    long RestoreSize = 0;
                    // Doubles as the item's image index: 2 equals ImageIdx_Complete and 1 equals
                    // ImageIdx_UnFinished, and trace rows replace it with ImageIdx_Tree.
                    int ListCompleteFlag = 2;
                    // Stays -1 when the history holds no completed backup, which switches the list
                    // to the all-rows trace layout and keeps the generation count at 0.
                    int LastCompleteListIndex = -1;
                    int ProtectiveGenCount = 0;
                    bool FindedComplete = false;
                    // Stays true until the first row is added when some completed row exists.
                    // After that, incomplete rows are skipped and their version is folded into the
                    // next older completed row.
                    bool AllCompleteFlag = true;

                    // Find the newest completed backup. TabRows is sorted oldest first, so
                    // scanning from the end finds it quickly. If no row is complete, the index
                    // stays -1 and every row after the first is shown as an indented "↑" trace
                    // row.
                    for (int i = (TabRows.Length - 1); i >= 0; i--)
                    {
                        // Only the index matters here: later code checks it against -1 and never
                        // uses it to reach a particular row.
                        if (TabRows[i].Complete)
                        {
                            LastCompleteListIndex = i;
                            break;
                        }
                    }

                    // 一覧表示用リストの生成と比較計算を行うためのワーク情報にキャッシュデータサイズを入れ込む
                    for (int i = (TabRows.Length - 1); i >= 0; i--)
                    {
                        if (AbortControl())
                        {
                            return;
                        }
                        MLWBackupInfoList.ReportListRow Row = null;
                        ListViewItem Item = null;
                        String ProtectiveState = "";
                        if (TabRows.Length == 0)
                        {
                            break;
                        }
                        // レポートデータ行の取得
                        Row = TabRows[i];

                        // The newest row's version is kept as MaxVersionName. Optimizing the row
                        // with this end version resets the whole data center instead of trimming
                        // history.
                        if (i == (TabRows.Length - 1))
                        {
                            MaxVersionName = Row.VersionName;
                        }
                        // 完了していないバックアップの場合はログを吐かない
                        if ((AllCompleteFlag == false) && (Row.Complete == false))
                        {
                            // The first skipped version seen, which is the newest in a run of
                            // incomplete rows, is kept as the end version for the next completed
                            // row below it.
                            if (TempSizeStr.Length == 0)
                            {
                                TempSizeStr = Row.VersionName;
                            }
                            continue;
                        }

                        // バックアップ情報一覧表示情報の生成
                        FindedComplete = Row.Complete;

                        BackupVersionName = Row.VersionName;
                        // For a row with no folded incomplete rows, the start and end versions are
                        // the same, so its range holds a single version.
                        if (TempSizeStr.Length == 0)
                        {
                            TempSizeStr = Row.VersionName;
                        }
                        CommentStr = Row.Comment;
                        // Stored as the hidden base-activity column. Selection uses it to spot a
                        // reselect of the same group, and the cache pruning call uses the oldest
                        // row's value.
                        ActivityName = Row.ActivityName;
                        // This text becomes hidden column 9, which selection later passes as
                        // VersionCreateDateTime to the cache check and the folder and file
                        // fetches.
                        CreateTime = Row.ActivityName;
                        BackupstartDate = Row.StartDateTime;
                        BackupCompleteDate = Row.EndDateTime;
                        // DateTime.MinValue marks a missing start time. The row then keeps
                        // Row.Comment as its label instead of a formatted date.
                        if (BackupstartDate != DateTime.MinValue)
                        {
                            // The label is a four-digit year, two-digit month and day, the weekday
                            // in parentheses, and two-digit hour, minute and second, each followed
                            // by its Japanese unit character.
                            CommentStr = String.Format("{0:D4}年{1:D2}月{2:D2}日({3}) {4:D2}時{5:D2}分{6:D2}秒",
                                    BackupstartDate.Year,
                                    BackupstartDate.Month,
                                    BackupstartDate.Day,
                                    BackupstartDate.ToString("ddd", mFormat),
                                    BackupstartDate.Hour,
                                    BackupstartDate.Minute,
                                    BackupstartDate.Second);
                        }
                        // A restore size of -1 from the library means unknown, and the size cell
                        // is left empty for that row.
                        if (Row.RestoreSize == -1)
                        {
                            ListSizeStr = "";
                        }
                        else
                        {
                            // Convert bytes to KB, rounding a non-zero size under 1 KB up to 1.
                            // For example, 500 bytes shows as 1 KB and 2,560 bytes as 2 KB. A size
                            // of -1 leaves the cell blank instead.
                            RestoreSize = (long)(Row.RestoreSize == 0 ? 0 : Row.RestoreSize / (long)1024);
                            if ((Row.RestoreSize > 0) && (RestoreSize == 0))
                            {
                                RestoreSize = 1;
                            }
                            // The #,##0 format adds thousands separators, so 1234567 KB shows as
                            // 1,234,567 KB.
                            ListSizeStr = String.Format("{0:#,##0} KB", RestoreSize);
                        }
                        if (FindedComplete == false)
                        {
                            ListCompleteFlag = 1;
                            ListCompleteState = BackupStatusUnFinished;
                        }
                        else
                        {
                            ListCompleteFlag = 2;
                            ListCompleteState = BackupStatusComplete;
                            // Only completed rows advance the generation count. With
                            // GetKeepGenerations() returning 3, the three newest completed rows,
                            // and any rows listed before the third, get the protected mark "○".
                            if (LastCompleteListIndex != -1)
                            {
                                ProtectiveGenCount++;
                            }
                        }

                        // When no row is complete, the count never moves from 0, so every row gets
                        // the mark whenever GetKeepGenerations() returns 0 or more.
                        if (ChildObject.GetKeepGenerations() >= ProtectiveGenCount)
                        {
                            ProtectiveState = SaveFlagImportant;
                        }

                        // While AllCompleteFlag holds, the first row processed ends the "no
                        // skipping" phase when a completed backup exists. If none exists, later
                        // rows are indented and given the trace image and status instead.
                        if (AllCompleteFlag)
                        {
                            if (LastCompleteListIndex == -1)
                            {
                                // The newest row keeps its normal date and status. Only older rows
                                // become indented trace rows.
                                if (i < (TabRows.Length - 1))
                                {
                                    if (BackupstartDate != DateTime.MinValue)
                                    {
                                        CommentStr = String.Format("  {0:D4}年{1:D2}月{2:D2}日({3}) {4:D2}時{5:D2}分{6:D2}秒",
                                        BackupstartDate.Year,
                                        BackupstartDate.Month,
                                        BackupstartDate.Day,
                                        BackupstartDate.ToString("ddd", mFormat),
                                        BackupstartDate.Hour,
                                        BackupstartDate.Minute,
                                        BackupstartDate.Second);
                                    }

                                    // Trace rows use image 13 and the "↑" status. The two leading
                                    // spaces in their label indent the date under the newest row.
                                    ListCompleteFlag = ImageIdx_Tree;
                                    ListCompleteState = BackupStatusTrace;
                                }
                            }
                            else
                            {
                                // Reached on the first row processed when a completed backup
                                // exists, so from the next row on, incomplete rows are folded
                                // instead of listed.
                                AllCompleteFlag = false;
                            }
                        }

                        // The sub-items must stay in the order of the BackupInfoList_* column
                        // constants. Columns 7 to 11 are hidden working values read back by index
                        // in the selection and size calculation code. Column 11 starts at "0".
                        Item = lvBackupInfoList.Items.Add(CommentStr, ListCompleteFlag);
                        // Lets each sub-item keep its own ForeColor, which
                        // CalculateOptimizeSizeEvent later sets to blue, black or red in the
                        // optimize size column.
                        Item.UseItemStyleForSubItems = false;
                        if (BackupCompleteDate != DateTime.MinValue)
                        {
                            ListCompleteStr = String.Format("{0:D4}年{1:D2}月{2:D2}日({3}) {4:D2}時{5:D2}分{6:D2}秒",
                                    BackupCompleteDate.Year,
                                    BackupCompleteDate.Month,
                                    BackupCompleteDate.Day,
                                    BackupCompleteDate.ToString("ddd", mFormat),
                                    BackupCompleteDate.Hour,
                                    BackupCompleteDate.Minute,
                                    BackupCompleteDate.Second);
                        }
                        else
                        {
                            ListCompleteStr = "";
                        }
                        Item.SubItems.Add(ListCompleteState);
                        Item.SubItems.Add(ListCompleteStr);
                        Item.SubItems.Add(ListSizeStr);
                        // The DC usage and optimize size cells start empty and are filled by the
                        // size calculation once it reports each version.
                        Item.SubItems.Add("");
                        Item.SubItems.Add(ProtectiveState);
                        Item.SubItems.Add("");
                        Item.SubItems.Add(BackupVersionName);
                        Item.SubItems.Add(TempSizeStr);
                        Item.SubItems.Add(ActivityName);
                        Item.SubItems.Add(CreateTime);
                        Item.SubItems.Add("0");
                        // Cleared after each listed row, so the next completed row starts a fresh
                        // range from its own skipped incomplete rows.
                        TempSizeStr = "";
                    }

                    if (lvBackupInfoList.Items.Count > 0)
                    {
                        // The cache is pruned using the base activity of the oldest listed row. An
                        // empty name is passed when the history is empty.
                        ChildObject.DeleteDataCenterCache(lvBackupInfoList.Items[lvBackupInfoList.Items.Count - 1].SubItems[BackupInfoList_BaseActivityName].Text);
                    }
                    else
                    {
                        ChildObject.DeleteDataCenterCache("");
                    }

                    // データセンター使用状況情報の取得
                    lbWorkingMessage.Text = "データセンター使用サイズを取得中・・・";
                    pbWorking.Value = 100;
                    this.Update();
                    if (AbortControl())
                    {
                        return;
                    }
                    // The three figures come back through out parameters. The code treats
                    // UsedSpace plus FreeSpace as the data center usage and divides by 1024 for KB
                    // display.
                    if (!ChildObject.GetDCUsageSize(out TotalSpace,
                                out UsedSpace,
                                out FreeSpace))
                    {
                        System.Windows.Forms.MessageBox.Show(
                                "データセンター使用サイズの取得でエラーが発生しました。",
                                "エラー",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                        lbWorkingMessage.Text = "エラーが発生しました。";
                        return;
                    }
                    if (AbortControl())
                    {
                        return;
                    }

                    // データセンター使用状況情報の確定
                    // DCサイズ用のパーセント位置の確定
                    if ((UsedSpace + FreeSpace) > TotalSpace)
                    {
                        // 面倒なのでキャッシュ含め容量超過の場合は100％とする・・・。
                        UseRate = 100;
                    }
                    else
                    {
                        // Example: 300 of 1,000 gives 300 / 10 = 30. 4 of 1,000 gives 0.4, which
                        // truncates to 0 and is raised to 1. A TotalSpace of 0 never reaches this
                        // division, because any usage then takes the 100 branch.
                        UseRate = (int)((UsedSpace + FreeSpace) == 0 ? 0 : (UsedSpace + FreeSpace) / ((double)TotalSpace / 100));
                        if ((UseRate == 0) && (UsedSpace + FreeSpace) > 0)
                        {
                            UseRate = 1;
                        }
                    }

                    // キャッシュサイズを除いたデータセンターの使用サイズをユーザー側の単位に変更
                    UseDCSize = (long)(UsedSpace + FreeSpace);
                    // The remaining capacity for the status bar is total minus used, in KB, and
                    // never shown below 0.
                    UseSize = (long)(TotalSpace - UseDCSize);
                    // A usage at or above the total gives a remaining size of 0 or less, which the
                    // else branch shows as 0.
                    if (UseSize > 0)
                    {
                        // Example: 5,242,880 remaining gives 5,120 KB. The cast to long drops any
                        // fraction of a kilobyte.
                        UseSize = (long)((double)UseSize / (double)1024);
                    }
                    else
                    {
                        UseSize = 0;
                    }

                    // ユーザー画面の残サイズ表示を更新
                    ParentForm = (MLWSSSBaseFormClass)this.TopLevelControl;
                    // Reads the top-level form again instead of using the static ParentFormObject,
                    // and skips the status text when the control has no top-level form.
                    if (ParentForm != null)
                    {
                        ParentForm.SetStatusMessageEvent(String.Format("残容量 : {0:#,##0} KB", UseSize));
                    }
                    // 使用ディスク % を取得
                    pbDCUsedSize.Value = (double)UseRate;
                    // The bar and the label show the same whole-number percentage computed above.
                    lbDCUsedRate.Text = string.Format("{0}%", UseRate);
                    // The fixed and usable rates are filled in later by
                    // BackgroundCalculateOptimizeSize. When nothing is used, there is nothing to
                    // calculate, so both show 0%.
                    if (UseRate > 0)
                    {
                        // These placeholders stay until BackgroundCalculateOptimizeSize writes the
                        // fixed and usable rates, or for good if that thread stops early.
                        lbDCFixRate.Text = "計算中";
                        lbDCUsableRate.Text = "計算中";
                    }
                    else
                    {
                        lbDCFixRate.Text = String.Format("{0}%", 0);
                        lbDCUsableRate.Text = String.Format("{0}%", 0);
                    }
                    // Cleared only on success. The error paths above leave their error notice in
                    // the label.
                    lbWorkingMessage.Text = "";
                    this.Update();
                }
                // 画面の再描画
                Application.DoEvents();
                
                // 最適化可能サイズを取得するスレッドを起動する
                BackgroundCalculateOptimizeSizeThread = new Thread(
                        new ThreadStart(BackgroundCalculateOptimizeSize));
                // Reached only when every step above completed. An early return or exception skips
                // it, so no size calculation runs for that load.
                BackgroundCalculateOptimizeSizeThread.Start();
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                // The finally block always re-enables the parent's top buttons and these buttons,
                // including after an abort or an early return.
                if (ParentFormObject != null)
                {
                    // Runs on every exit, including returns from inside the lock, after the lock
                    // has been released.
                    ParentFormObject.TopButtonEnableEvent();
                }
                // 各操作ボタンを操作可能にする
                ButtonEnableChange(true);
                if (BackupInfo != null)
                {
                    BackupInfo = null;
                }
                // 進捗状況表示の初期化
                pbWorking.Visible = false;
            }
        }
        #endregion

        #region フォルダ管理情報一覧及びデータベースセット管理一覧情報の取得
        /// <summary>
        /// フォルダ管理情報一覧及びデータベースセット管理一覧情報の取得
        /// </summary>
        private void BackgroundFolderAndFileList()
        {
            MLWBackupInfoList BackupInfo = null;
            try
            {
                if (ParentFormObject != null)
                {
                    // The top buttons stay disabled while the folder and file list is fetched, and
                    // the finally block turns them back on.
                    ParentFormObject.TopButtonDisableEvent();
                }

                // 個別ファイル情報取得用のデータセットをクリア
                if (BackupInfoSet != null)
                {
                    // A fresh set replaces the previous history's data, so Merge below does not
                    // mix two histories.
                    BackupInfoSet = null;
                }
                // The set is replaced before the lock is taken, so ShowFolderTree and
                // BackgroundFileInfo read only this history's rows once the fetch ends.
                BackupInfoSet = new MLWBackupInfoList();
                // フォルダとファイルの情報を取得する
                lbWorkingMessage.Text = "フォルダーとファイルのリスト情報を取得中・・・";
                pbWorking.Value = 0;
                this.Update();
                if (AbortControl())
                {
                    return;
                }
                // Taken only around the library call and the merge. A history rebuild or Dispose
                // holding the lock makes this worker wait here.
                lock (ChildObject)
                {
                    // StartVersionName, VersionCreateDateTime and GroupBaseActivityName come from
                    // the row selected in lvBackupInfoList_SelectedIndexChanged.
                    BackupInfo = (MLWBackupInfoList)ChildObject.GetFolderAndFileList(
                         StartVersionName,
                         VersionCreateDateTime,
                         GroupBaseActivityName);
                    // Checked after the fetch, so an abort requested during it leaves
                    // BackupInfoSet empty instead of merging.
                    if (AbortControl())
                    {
                        return;
                    }
                    if (BackupInfo == null)
                    {
                        System.Windows.Forms.MessageBox.Show(
                                "フォルダー情報取得でエラーが発生しました。",
                                "エラー",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                        lbWorkingMessage.Text = "エラーが発生しました。";
                        return;
                    }
                    // DataSet.Merge adds the fetched rows into BackupInfoSet. Later readers refer
                    // to rows by position, so the row order from the library is the order they
                    // see.
                    BackupInfoSet.Merge(BackupInfo);
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception e)
            {
                // An unexpected error shows its message in the working label instead of a dialog,
                // and the tree build that follows then finds an empty set.
                lbWorkingMessage.Text = e.Message;
            }
            finally
            {
                if (ParentFormObject != null)
                {
                    ParentFormObject.TopButtonEnableEvent();
                }
                // 各操作ボタンを操作可能にする
                ButtonEnableChange(true);
                if (BackupInfo != null)
                {
                    BackupInfo = null;
                }
                // 進捗状況表示の初期化
                pbWorking.Visible = false;
            }
        }
        #endregion

        #region フォルダ管理情報ツリー表示処理
        /// <summary>
        /// フォルダ管理情報ツリー表示処理
        /// </summary>
        private void ShowFolderTree()
        {
            long FileCount = 0;
            long FileCounter = 0;
            int ProgressValue = 0;
            try
            {
                lock (ChildObject)
                {
                    // Disabled while the tree is rebuilt and re-enabled in finally, whether the
                    // build finished, returned early or threw.
                    tvFolderTree.Enabled = false;

                    // 各情報表示一覧及びワーク変数の初期化
                    tvFolderTree.Nodes.Clear();
                    lvPridazoDBList.Items.Clear();
                    lvFileList.Items.Clear();

                    // 進捗状況表示の初期化
                    pbWorking.Visible = true;
                    pbWorking.Value = 0;
                    lbWorkingMessage.Text = "";

                    // ページ情報タブの画像イメージの変更
                    foreach (TabPage tabpg in tcTabPage.TabPages)
                    {
                        // Only the folder tab is changed. Its image becomes the selected row's
                        // status image and its text shows the start and completion dates of that
                        // row.
                        if (tabpg.Name.CompareTo("FolderInfoPage") == 0)
                        {
                            tabpg.ImageIndex = SelectImageIndex;
                            tabpg.Text = StartDateTimeText + " ～ " + EndDateTimeText;
                        }
                    }
                    TreeNodeCollection SearchNodeSet = null;
                    TreeNode AddNode = null;
                    // Tracks the row's position in FileList, which GetFileInfo takes as its index.
                    // It is advanced before every continue, so it stays aligned with the foreach.
                    int FileIdx = -1;
                    char[] SplitChar = { '/' };

                    // 対象ファイル件数の取得
                    FileCount = BackupInfoSet.FileList.Count;
                    FileCounter = 0;

                    foreach (MLWBackupInfoList.FileListRow FileListRow in BackupInfoSet.FileList)
                    {
                        bool Consumed = false;
                        FileIdx++;

                        if (AbortControl())
                        {
                            return;
                        }
                        // Progress is the count done as a share of the total. For example, 50 of
                        // 200 entries gives 25. The first entry reports 0.
                        ProgressValue = (int)(FileCounter == 0 ? 0 : FileCounter / ((double)FileCount / 100));
                        FileCounter++;
                        pbWorking.Value = ProgressValue;
                        // This method runs on the UI thread, so DoEvents lets the window repaint
                        // and handle input between entries.
                        Application.DoEvents();


                        if (BackupInfoSet == null)
                        {
                            return;
                        }
                        // DB情報取得の対象かチェックする
                        if (FileListRow.FileName.Length >= BasePridazoDBPath.Length)
                        {
                            // Only paths that begin with BasePridazoDBPath are treated as database
                            // files. For example, "/MJSDB/x.db" matches, while "/Data/x.db" goes
                            // on to the folder tree.
                            if (BasePridazoDBPath.CompareTo(FileListRow.FileName.Substring(0, BasePridazoDBPath.Length)) == 0)
                            {
                                // Folders under the database path are skipped entirely, so they
                                // appear neither in the database list nor in the tree.
                                if (FileListRow.Collection) // フォルダ形式の情報は表示しない
                                {
                                    continue;
                                }
                                MLWPridazoDBInfoDataSet PridazoData = null;
                                
                                // データベース情報を取得する
                                PridazoData = (MLWPridazoDBInfoDataSet)ChildObject.GetPridazoDBInfo(FileListRow.FileName);

                                // A null result ends the whole build after the dialog. Rows
                                // already added stay, and the sort and tree expansion steps are
                                // skipped.
                                if (PridazoData == null)
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                            "MJSデータベース情報取得でエラーが発生しました。",
                                            "エラー",
                                            System.Windows.Forms.MessageBoxButtons.OK,
                                            System.Windows.Forms.MessageBoxIcon.Error);
                                    lbWorkingMessage.Text = "エラーが発生しました。";
                                    // Returning here skips the sort and the selection of the first
                                    // node, so the file list stays empty until the user picks a
                                    // folder.
                                    return;
                                }

                                // A database file without NaviDB rows adds no list row but is
                                // still marked as consumed below.
                                if (PridazoData.NaviDB.Count > 0) // データベース情報が存在する場合のみ処理を行う
                                {
                                    String SystemName = "";
                                    String TempStr = "";
                                    long FileSize = 0;

                                    // 更新日時情報及びサイズ情報を取得する
                                    if (!ChildObject.GetFileInfo(BackupInfoSet, FileIdx, StartVersionName, VersionCreateDateTime))
                                    {
                                        System.Windows.Forms.MessageBox.Show(
                                                "ファイル詳細情報取得でエラーが発生しました。",
                                                "エラー",
                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                                        lbWorkingMessage.Text = "エラーが発生しました。";
                                        return;
                                    }

                                    // システム名称変換処理
                                    SystemName = MLWPridazoDatabaseClass.GetSystemName(PridazoData.NaviDB[0].SysCD, PridazoData.NaviDB[0].OptCD);

                                    // 表示部品に情報を追加する
                                    ListViewItem NewItem = lvPridazoDBList.Items.Add(SystemName, ImageIdx_MJSDB);
                                    // Only the first NaviDB row is shown for each file. It
                                    // supplies the name, codes, year, period and data division
                                    // columns.
                                    NewItem.SubItems.Add(PridazoData.NaviDB[0].FormalName);
                                    NewItem.SubItems.Add(PridazoData.NaviDB[0].DTCD.ToString());
                                    NewItem.SubItems.Add(PridazoData.NaviDB[0].BaseYear.ToString());
                                    NewItem.SubItems.Add(PridazoData.NaviDB[0].FiscalPeriod.ToString());
                                    NewItem.SubItems.Add(PridazoData.NaviDB[0].DataDivision.ToString());
                                    // Swapping in backslashes lets Path.GetFileName take the last
                                    // segment. For example, "/MJSDB/a/b.dat" gives "b.dat".
                                    TempStr = System.IO.Path.GetFileName(FileListRow.FileName.Replace("/", "\\"));
                                    NewItem.SubItems.Add(TempStr);
                                    // Sizes are shown in KB, with any non-zero size under 1 KB
                                    // rounded up to 1. A size of 0 or less shows as 0 KB.
                                    if (FileListRow.OriginalFileSize > 0)
                                    {
                                        FileSize = (long)(FileListRow.OriginalFileSize / (long)1024);
                                        if (FileSize == 0) { FileSize = 1; }
                                    }
                                    TempStr = String.Format("{0:#,##0} KB", FileSize);
                                    NewItem.SubItems.Add(TempStr);
                                    DateTime DTSet = FileListRow.OriginalFileStamp;
                                    // The time is shown as year/month/day hour:minute with zero
                                    // padding, and seconds are dropped.
                                    TempStr = string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}",
                                        DTSet.Year,
                                        DTSet.Month,
                                        DTSet.Day,
                                        DTSet.Hour,
                                        DTSet.Minute);
                                    NewItem.SubItems.Add(TempStr);
                                    // These hidden columns 9 to 11 are the sort keys used by
                                    // MLWPridazoDBListViewItemComparer.
                                    NewItem.SubItems.Add(PridazoData.NaviDB[0].SysCD.ToString());
                                    NewItem.SubItems.Add(PridazoData.NaviDB[0].OptCD.ToString());
                                    NewItem.SubItems.Add(PridazoData.NaviDB[0].DTCD.ToString());
                                }
                                // Every non-folder entry under the database path is consumed, even
                                // one that added no row, so it never reaches the folder tree.
                                Consumed = true;
                            }
                        }

                        // Only folder entries build the tree. Plain files outside the database
                        // path are listed later by BackgroundFileInfo when their folder is
                        // selected.
                        if (!Consumed) // 格納先のフォルダ名表示
                        {
                            if (FileListRow.Collection)
                            {
                                const char pathSep = '/';
                                string Path = FileListRow.FileName;

                                // An empty path adds nothing, and the next check also drops a bare
                                // "/".
                                if (Path.Length == 0)
                                {
                                    continue;
                                }
                                // A path such as "/a/b/" becomes "a/b" and then ["a", "b"]. Empty
                                // paths and a bare "/" add nothing.
                                if (Path[0] == pathSep)
                                {
                                    Path = Path.Remove(0, 1);
                                }
                                if (Path.Length == 0)
                                {
                                    continue;
                                }
                                // 末尾の区切り文字を取り除く
                                if (Path[Path.Length - 1] == pathSep)
                                {
                                    Path = Path.Remove(Path.Length - 1, 1);
                                }
                                string[] Elements = Path.Split(SplitChar);
                                if (Elements.Length == 0)
                                {
                                    continue;
                                }
                                if (Elements[0].Length == 0)
                                {
                                    continue;
                                }
                                // Walk down the tree, reusing nodes with the same text and adding
                                // missing ones, so each folder appears once. Top-level nodes use
                                // the drive image.
                                SearchNodeSet = tvFolderTree.Nodes;
                                // Each element moves one level down, so "a/b" reuses or adds "a"
                                // at the root and then "b" beneath it.
                                for (int x = 0; x < Elements.Length; x++)
                                {
                                    bool Finded = false;
                                    foreach (TreeNode Node in SearchNodeSet)
                                    {
                                        // Matching is by exact text at each level, so folders with
                                        // the same name under different parents stay separate
                                        // nodes.
                                        if (Node.Text.CompareTo(Elements[x]) == 0)
                                        {
                                            AddNode = Node;
                                            SearchNodeSet = Node.Nodes;
                                            Finded = true;
                                            break;
                                        }
                                    }
                                    if (!Finded)
                                    {
                                        AddNode = SearchNodeSet.Add(Elements[x]);
                                        if (SearchNodeSet == tvFolderTree.Nodes)
                                        {
                                            AddNode.ImageIndex = ImageIdx_Drive;
                                            AddNode.SelectedImageIndex = ImageIdx_Drive;
                                        }
                                        SearchNodeSet = AddNode.Nodes;
                                    }
                                }
                            }
                        }
                    }
                }
                // Uses the MLWPridazoDBListViewItemComparer assigned in Load, after all rows are
                // in.
                lvPridazoDBList.Sort();
                pbWorking.Value = 100;
                lbWorkingMessage.Text = "";
                this.Update();
                // フォルダノードを展開状態に変更
                if (tvFolderTree.Nodes.Count > 0)
                {
                    // Selecting the first root node raises AfterSelect, which loads that folder's
                    // file list.
                    tvFolderTree.ExpandAll();
                    tvFolderTree.SelectedNode = tvFolderTree.Nodes[0];
                }
            }
            catch (Exception e)
            {
                // An exception leaves the tree partly built, with its message in the working
                // label.
                lbWorkingMessage.Text = e.Message;
            }
            finally
            {
                // 進捗状況表示の初期化
                pbWorking.Visible = false;
                tvFolderTree.Enabled = true;
            }
        }
        #endregion

        #region ファイル管理情報一覧表示処理
        /// <summary>
        /// ファイル管理情報一覧表示処理
        /// </summary>
        private void BackgroundFileInfo()
        {
            ArrayList SearchTempSet = null;
            ArrayList SearchNodeSet = null;
            long FileCount = 0;
            long FileCounter = 0;
            int ProgressValue = 0;
            try
            {
                // The whole scan runs under the lock, so a history rebuild or Dispose waits until
                // the file list is complete.
                lock (ChildObject)
                {
                    SearchTempSet = new ArrayList();
                    SearchNodeSet = new ArrayList();

                    // ファイル情報一覧及びワーク変数の初期化
                    lvFileList.Items.Clear();

                    // 進捗状況表示の初期化
                    pbWorking.Visible = true;
                    pbWorking.Value = 0;
                    // Set back to 100 because the history selection raised it to 200 for the fetch
                    // and tree build.
                    pbWorking.Maximum = 100;
                    lbWorkingMessage.Text = "";

                    lbWorkingMessage.Text = "ファイルの詳細情報を取得中・・・";
                    pbWorking.Value = 0;
                    this.Update();
                    if (AbortControl())
                    {
                        return;
                    }
                    // start indexes SearchTempSet in the second pass, and list is the FileList row
                    // it names.
                    int start, list;
                    start = 0;

                    // The first pass collects the indexes of all entries under SelectFolderName.
                    // The folder itself is left out because its path is no longer than the prefix.
                    for (; start < BackupInfoSet.FileList.Count; start++)
                    {
                        if (AbortControl())
                        {
                            return;
                        }
                        if (BackupInfoSet == null)
                        {
                            return;
                        }
                        String TempStr = BackupInfoSet.FileList[start].FileName;
                        if (TempStr.Length == 0)
                        {
                            continue;
                        }
                        if (TempStr.Length <= SelectFolderName.Length)
                        {
                            continue;
                        }

                        // Example: with SelectFolderName "/a/", both "/a/b.txt" and "/a/c/" are
                        // collected, while "/a/" and "/ab/x" are not.
                        if (SelectFolderName.CompareTo(TempStr.Substring(0, SelectFolderName.Length)) == 0)
                        {
                            SearchTempSet.Add(start);
                        }
                    }
                    // 対象ファイル件数の取得
                    FileCount = SearchTempSet.Count;
                    FileCounter = 0;

                    // Painting is paused while items are added. The finally block calls EndUpdate
                    // on every exit.
                    lvFileList.BeginUpdate();
                    for (start = 0; start < SearchTempSet.Count; start++)
                    {

                        if (AbortControl())
                        {
                            return;
                        }
                        // Holds the FileList row index saved by the first pass, so later lookups
                        // and GetFileInfo work on the same row.
                        list = (int)SearchTempSet[start];

                        // Example: the fourth of twelve entries has a count of 3 done, and 3 /
                        // 0.12 gives 25.
                        ProgressValue = (int)(FileCounter == 0 ? 0 : FileCounter / ((double)FileCount / 100));
                        FileCounter++;
                        pbWorking.Value = ProgressValue;

                        if (BackupInfoSet == null)
                        {
                            return;
                        }
                        // The same length and prefix tests as the first pass are repeated on each
                        // collected row before it is used.
                        String TempStr = BackupInfoSet.FileList[list].FileName;
                        if (TempStr.Length == 0)
                        {
                            continue;
                        }
                        if (TempStr.Length <= SelectFolderName.Length)
                        {
                            continue;
                        }

                        if (SelectFolderName.CompareTo(TempStr.Substring(0, SelectFolderName.Length)) == 0)
                        {
                            // Folder rows become folder items without any detail fetch. Only file
                            // rows need GetFileInfo for size and time.
                            if (BackupInfoSet.FileList[list].Collection)
                            {
                                // ディレクトリの各階層を区切る文字を配列にする
                                char[] SplitChar = { '/' };
                                // The remainder after the prefix splits as "sub/" → ["sub", ""],
                                // which is an immediate child folder. "sub/x/" gives three
                                // elements and is left out.
                                string[] Elements = TempStr.Remove(0, SelectFolderName.Length).Split(SplitChar);

                                // ディレクトリが配下の最下段にある場合のみ追加する
                                if (Elements.Length < 3)
                                {
                                    // Names are compared URL-encoded, both in SearchNodeSet and
                                    // against the existing list items, so each name is listed at
                                    // most once.
                                    if ((SearchNodeSet.Contains(HttpUtility.UrlEncode(Elements[0]))) == false)
                                    {
                                        if (FileListItemUniqueCheck(Elements[0]))
                                        {
                                            SearchNodeSet.Add(HttpUtility.UrlEncode(Elements[0]));
                                            // Folder items use ImageIdx_FolderClose, which
                                            // menuItemSelectRestore_Click checks to send them with
                                            // the folder flag.
                                            ListViewItem NewItem = lvFileList.Items.Add(Elements[0], ImageIdx_FolderClose);
                                            NewItem.SubItems.Add("");
                                            NewItem.SubItems.Add("");
                                            // Column 3 is a sort key. "0_" puts folders before
                                            // files ("1_"), and lvFileList_DoubleClick uses it to
                                            // tell folders apart.
                                            NewItem.SubItems.Add("0_" + NewItem.Text);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A file name that still contains '/' after the prefix lies in a
                                // deeper folder and is not listed here.
                                if (TempStr.Remove(0, SelectFolderName.Length).IndexOf('/') >= 0)
                                {
                                    continue;
                                }
                                if (AbortControl())
                                {
                                    return;
                                }
                                // 更新日時情報及びサイズ情報を取得する
                                if (!ChildObject.GetFileInfo(BackupInfoSet, list, StartVersionName, VersionCreateDateTime))
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                            "ファイル詳細情報の取得でエラーが発生しました。",
                                            "エラー",
                                            System.Windows.Forms.MessageBoxButtons.OK,
                                            System.Windows.Forms.MessageBoxIcon.Error);
                                    lbWorkingMessage.Text = "エラーが発生しました。";
                                    // On a detail fetch failure the list keeps its partial items
                                    // unsorted. The finally block still ends the update and hides
                                    // the bar.
                                    return;
                                }
                                if (AbortControl())
                                {
                                    return;
                                }

                                // The shown name is the last path segment. For example, "/a/b.txt"
                                // gives "b.txt".
                                String FileName = System.IO.Path.GetFileName(TempStr.Replace("/", "\\"));
                                if ((SearchNodeSet.Contains(HttpUtility.UrlEncode(FileName))) == false)
                                {
                                    if (FileListItemUniqueCheck(FileName))
                                    {
                                        SearchNodeSet.Add(HttpUtility.UrlEncode(FileName));
                                        ListViewItem NewItem = lvFileList.Items.Add(FileName, ImageIdx_File);
                                        long FileSize = 0;
                                        // Same KB rounding as the database list: 1 to 1,023 bytes
                                        // show as 1 KB, and 2,048 bytes as 2 KB.
                                        if (BackupInfoSet.FileList[list].OriginalFileSize > 0)
                                        {
                                            FileSize = (long)(BackupInfoSet.FileList[list].OriginalFileSize / (long)1024);
                                            if (FileSize == 0) { FileSize = 1; }
                                        }
                                        FileName = String.Format("{0:#,##0} KB", FileSize);
                                        NewItem.SubItems.Add(FileName);
                                        DateTime DTSet = BackupInfoSet.FileList[list].OriginalFileStamp;
                                        // Shown as year/month/day hour:minute, matching the time
                                        // format in the database list.
                                        FileName = string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}",
                                            DTSet.Year,
                                            DTSet.Month,
                                            DTSet.Day,
                                            DTSet.Hour,
                                            DTSet.Minute);
                                        NewItem.SubItems.Add(FileName);
                                        NewItem.SubItems.Add("1_" + NewItem.Text);
                                    }
                                }
                            }
                        }
                    }
                    // Sorting by the hidden key column puts folders first and then files, each
                    // group ordered by its shown name.
                    lvFileList.Sort();
                    pbWorking.Value = 100;
                    lbWorkingMessage.Text = "";
                    this.Update();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on every exit path that reaches the try, including returns from inside the
                // lock, so painting resumes.
                lvFileList.EndUpdate();
                if (SearchNodeSet != null)
                {
                    SearchNodeSet = null;
                }
                if (SearchTempSet != null)
                {
                    SearchTempSet = null;
                }
                // 進捗状況表示の初期化
                pbWorking.Visible = false;
            }
        }
        /// <summary>
        /// ファイルリスト一意チェック処理
        /// </summary>
        /// <param name="FileName">ファイル名</param>
        /// <returns>同一ファイル名を含む場合はfalse、含まない場合はtrue</returns>
        private bool FileListItemUniqueCheck(String FileName)
        {
            // Both names are compared in URL-encoded form, matching the form stored in
            // SearchNodeSet.
            String EncodeFileName = HttpUtility.UrlEncode(FileName);
            foreach (ListViewItem Item in lvFileList.Items)
            {
                if (EncodeFileName.CompareTo(HttpUtility.UrlEncode(Item.Text)) == 0)
                {
                    return false;
                }
            }
            // An empty list always yields true, so the first item of any name is accepted.
            return true;
        }
        #endregion

        #region 最適化可能サイズ取得処理
        /// <summary>
        /// 最適化可能サイズを各リストコンテナに返すメソッド
        /// </summary>
        /// <param name="Sender">送信者オブジェクト</param>
        /// <param name="Version">バージョン番号</param>
        /// <param name="NextVersion">次バージョン番号</param>
        /// <param name="CalculateSize">計算サイズ</param>
        /// <param name="EventProgress">進捗状況</param>
        private void CalculateOptimizeSizeEvent(
                object Sender,
                String Version,
                String NextVersion,
                long CalculateSize,
                int EventProgress)
        {
            // Rows are matched by numeric version, so version names must parse as base-10
            // integers. Events with an unparsable version are ignored.
            int VersionNumer;

            try
            {
                // The version is parsed in base 10. For example, "0042" gives 42, and a name with
                // letters makes the event do nothing.
                VersionNumer = Convert.ToInt32(Version, 10);
            }
            catch (Exception)
            {
                return;
            }
            // Every row whose version range contains this version is updated, not only the first
            // match.
            for (int i = 0; i < lvBackupInfoList.Items.Count; i++)
            {
                ListViewItem item = lvBackupInfoList.Items[i];
                int StartVersion = 0;
                int EndVersion = 0;
                try
                {
                    // Column 7 holds the row's own version and column 8 the newest incomplete
                    // version folded into it. If either fails to parse it stays 0, and the row
                    // then matches no version above 0.
                    StartVersion = Convert.ToInt32(item.SubItems[BackupInfoList_StartVersionColumn].Text, 10);
                    // Both bounds are parsed for every row on every event, because ranges are kept
                    // only as text in the hidden columns.
                    EndVersion = Convert.ToInt32(item.SubItems[BackupInfoList_EndVersionColumn].Text, 10);
                }
                catch (Exception)
                {
                }

                // Example: a row with start 40 and end 42 handles events for 40, 41 and 42, and no
                // other row should contain those versions.
                if ((StartVersion <= VersionNumer) && (VersionNumer <= EndVersion))
                {
                    // A progress value of 9999 marks a finished version. Its CalculateSize is
                    // added to the running OptimizeSize total, so each row shows the cumulative
                    // size up to and including its own end version.
                    if (EventProgress == 9999)
                    {
                        // Only the event for the row's end version writes the totals. Finished
                        // events for earlier versions in the range just add to OptimizeSize.
                        if (VersionNumer == EndVersion)
                        {
                            long ChangeVersionSize = 0;
                            // OptimizeSize carries the running total from one event to the next,
                            // so each finished version's size adds onto all earlier ones.
                            OptimizeSize += CalculateSize;
                            // Example: 150,000 bytes gives 146 KB by integer division, while 500
                            // bytes gives 0 and is raised to 1 below.
                            ChangeVersionSize = OptimizeSize == 0 ? 0 : OptimizeSize / 1024;
                            if ((OptimizeSize > 0) && (ChangeVersionSize == 0))
                            {
                                ChangeVersionSize = 1;
                            }
                            item.SubItems[BackupInfoList_OptimizeSizeColumn].Text = String.Format("{0:#,##0} KB", ChangeVersionSize);
                            // Black marks a finished figure, replacing the blue used while the row
                            // was being calculated.
                            item.SubItems[BackupInfoList_OptimizeSizeColumn].ForeColor = Color.Black;
                            // The raw byte total is kept in column 11 so that the next newer row
                            // can subtract it.
                            item.SubItems[BackupInfoList_SizeCalcWork].Text = String.Format("{0}", OptimizeSize);

                            // A row's DC usage is its cumulative total minus the next older row's
                            // cumulative total. For example, 300,000 − 100,000 = 200,000 bytes
                            // shows as 195 KB.
                            if (i < (lvBackupInfoList.Items.Count - 1))
                            {
                                String BackupVersionSizeCalc = "";
                                long NextVersionCalcWork = 0;
                                long DifferenceSize = 0;
                                try
                                {
                                    // Row i + 1 is the next older backup, because rows were added
                                    // newest first.
                                    BackupVersionSizeCalc = lvBackupInfoList.Items[(i + 1)].SubItems[BackupInfoList_SizeCalcWork].Text;
                                    if (BackupVersionSizeCalc.Length > 0)
                                    {
                                        NextVersionCalcWork = Convert.ToInt64(BackupVersionSizeCalc, 10);
                                        NextVersionCalcWork = OptimizeSize - NextVersionCalcWork;
                                        // A negative difference stays negative and is shown as
                                        // such. Only a positive value under 1 KB is raised to 1.
                                        DifferenceSize = NextVersionCalcWork == 0 ? 0 : NextVersionCalcWork / 1024;
                                        if ((NextVersionCalcWork > 0) && (DifferenceSize == 0))
                                        {
                                            DifferenceSize = 1;
                                        }
                                        // A parse failure in the older row's total leaves this
                                        // row's DC usage cell empty, because the catch skips the
                                        // update.
                                        item.SubItems[BackupInfoList_DCUsedSizeColumn].Text = String.Format("{0:#,##0} KB", DifferenceSize);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else
                            {
                                // The oldest row has no older neighbour, so its DC usage equals
                                // its cumulative size.
                                item.SubItems[BackupInfoList_DCUsedSizeColumn].Text = String.Format("{0:#,##0} KB", ChangeVersionSize);
                            }

                            // The next newer row is marked as "calculating". Row 0 is excluded
                            // because BackgroundCalculateOptimizeSize fills it from UseDCSize.
                            if (i > 1)
                            {
                                lvBackupInfoList.Items[(i - 1)].SubItems[BackupInfoList_OptimizeSizeColumn].Text = "* 計算中 * 0%";
                                lvBackupInfoList.Items[(i - 1)].SubItems[BackupInfoList_OptimizeSizeColumn].ForeColor = Color.Blue;
                            }
                        }
                        else
                        {
                            // Versions before the row's end version add their size silently, so
                            // the row's final figure includes them.
                            OptimizeSize += CalculateSize;
                        }
                    }
                    else if (EventProgress >= 0)
                    {
                        int Progress = 0;       // 対象履歴全体の進捗イメージ用変数
                        int ProSegment = 0;     // 対象履歴内の変化量を進捗率にする変数

                        // Each version in the row's range gets an equal share of 100%. With three
                        // versions, the share is 33. At 50% through the second version, the row
                        // shows 33×1 + 16 = 49%. A single-version range uses the full 100.
                        int ProSegmentCount = (StartVersion == EndVersion) ? 100 : (100 / (EndVersion - StartVersion + 1));
                        ProSegment = (int)((double)ProSegmentCount / (double)(100) * EventProgress);
                        Progress = (ProSegmentCount * (VersionNumer - StartVersion) + ProSegment);
                        // The percentage text uses blue while the row is being calculated.
                        item.SubItems[BackupInfoList_OptimizeSizeColumn].Text = String.Format("* 計算中 * {0}%", Progress);
                        item.SubItems[BackupInfoList_OptimizeSizeColumn].ForeColor = Color.Blue;
                    }
                    else
                    {
                        // A negative progress value marks a stopped calculation, and the row shows
                        // that notice in red.
                        item.SubItems[BackupInfoList_OptimizeSizeColumn].Text = "計算を中断";
                        item.SubItems[BackupInfoList_OptimizeSizeColumn].ForeColor = Color.Red;
                    }
                }
            }
            return;
        }
        /// <summary>
        /// 最適化可能サイズを計算するメソッド
        /// </summary>
        private void BackgroundCalculateOptimizeSize()
        {
            try
            {
                // 履歴情報一覧表示情報構築の後処理が完了するまで待つ
                Thread.Sleep(1000);

                // サイズ計算の前に、
                // 最上位行の「最適化サイズ」に最適化カラムを0KBにしてから、
                // 2番目の行を改めて取得し、「DC使用容量」にバックアップ情報履歴の
                // 「最適化サイズ」カラムの改めて幅甚したサイズ容量のデータをセットする必要があります。

                int TempListIndex = 0;
                // The index of the oldest row, or -1 when the history list is empty.
                TempListIndex = lvBackupInfoList.Items.Count - 1;
                // With an empty history, there is nothing to calculate.
                if (TempListIndex < 0)
                {
                    return;
                }
                // 最終行の表示状況の修正
                long UserUsedSize = (long)(UseDCSize / (long)1024);
                // Same rounding as elsewhere: any non-zero usage under 1 KB is shown as 1 KB.
                if ((UseDCSize > 0) && (UserUsedSize == 0))
                {
                    UserUsedSize = 1;
                }

                // Row 0, the newest backup, shows the whole measured usage as its optimize size
                // instead of a calculated total.
                lvBackupInfoList.Items[0].SubItems[BackupInfoList_OptimizeSizeColumn].Text =
                          String.Format("{0:#,##0} KB", UserUsedSize);
                // With a single row, no per-version calculation runs, and only the row 0 figure
                // and the fixed rate below are set.
                if (lvBackupInfoList.Items.Count > 1)
                {
                    // The last row is the oldest backup. Nothing older can be optimized away, so
                    // it starts at 0 KB.
                    lvBackupInfoList.Items[TempListIndex].SubItems[BackupInfoList_OptimizeSizeColumn].Text = "0 KB";
                    // 過去のキャッシュの情報を計算する処理を起動する
                    if (!ChildObject.CalculateOptimizeSize(CalculateOptimizeSizeEvent))
                    {
                        // A failed start leaves the rows as they are and skips the fixed-rate
                        // update below.
                        return;
                    }
                    String BackupVersionSizeCalc = "";
                    long NextVersionCalcWork = 0;
                    long DifferenceSize = 0;
                    try
                    {
                        // Read after CalculateOptimizeSize returns. If row 1 got no total, its
                        // column 11 still holds the "0" written when the list was built.
                        BackupVersionSizeCalc = lvBackupInfoList.Items[1].SubItems[BackupInfoList_SizeCalcWork].Text;
                        if (BackupVersionSizeCalc.Length > 0)
                        {
                            NextVersionCalcWork = Convert.ToInt64(BackupVersionSizeCalc, 10);
                            // Row 0 uses the measured UseDCSize instead of a calculated total. Its
                            // DC usage is what remains after subtracting row 1's cumulative size.
                            NextVersionCalcWork = UseDCSize - NextVersionCalcWork;
                            // Example: a UseDCSize of 1,048,576 and a row 1 total of 524,288 leave
                            // 524,288 bytes, shown as 512 KB.
                            DifferenceSize = NextVersionCalcWork == 0 ? 0 : NextVersionCalcWork / 1024;
                            if ((NextVersionCalcWork > 0) && (DifferenceSize == 0))
                            {
                                DifferenceSize = 1;
                            }
                            lvBackupInfoList.Items[0].SubItems[BackupInfoList_DCUsedSizeColumn].Text = String.Format("{0:#,##0} KB", DifferenceSize);
                            // Row 0's work column now holds the measured usage, so the sum below
                            // starts from the same figure.
                            lvBackupInfoList.Items[0].SubItems[BackupInfoList_SizeCalcWork].Text = String.Format("{0}", UseDCSize);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                long TotalUseWork = 0;
                // Sum each protected row's own usage, newest first. The loop stops at the first
                // row without the protected mark, so only protected generations count toward the
                // fixed rate.
                for (int i = 0; i < lvBackupInfoList.Items.Count; i++)
                {
                    ListViewItem item = lvBackupInfoList.Items[i];
                    String BackupVersionSizeCalc = "";
                    long BackupVersionSizeCalcWork = 0;
                    try
                    {
                        // ファイルが格納されていない見出し行の場合は計算の対象外とする
                        if (lvBackupInfoList.Items[i].SubItems[BackupInfoList_ProtectColumn].Text.Length == 0)
                        {
                            break;
                        }
                        BackupVersionSizeCalc = lvBackupInfoList.Items[i].SubItems[BackupInfoList_SizeCalcWork].Text;
                        if (BackupVersionSizeCalc.Length > 0)
                        {
                            // A value that does not parse drops this row's contribution, because
                            // the inner catch skips the addition.
                            BackupVersionSizeCalcWork = Convert.ToInt64(BackupVersionSizeCalc, 10);

                            // 一番末尾の画面のキャッシュ使用容量は実使用容量とみなし、この値を基準に計算を行う
                            if (i == 0)
                            {
                                // With a single row, column 11 still holds "0", so this
                                // replacement is what gives row 0 the measured usage.
                                BackupVersionSizeCalcWork = UseDCSize;
                            }
                        }

                        // The oldest row has no older neighbour, so its whole cumulative total
                        // counts.
                        if (i < (lvBackupInfoList.Items.Count - 1))
                        {
                            String NextVersionSizeCalc = "";
                            long NextVersionSizeCalcWork = 0;
                            try
                            {
                                NextVersionSizeCalc = lvBackupInfoList.Items[(i + 1)].SubItems[BackupInfoList_SizeCalcWork].Text;
                                if (NextVersionSizeCalc.Length > 0)
                                {
                                    NextVersionSizeCalcWork = Convert.ToInt64(NextVersionSizeCalc, 10);
                                    // Each row contributes its cumulative size minus the next
                                    // older row's. Over consecutive rows, the sum reduces to
                                    // UseDCSize minus the cumulative size of the row after the
                                    // last protected one.
                                    BackupVersionSizeCalcWork = BackupVersionSizeCalcWork - NextVersionSizeCalcWork;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Example: totals 1,000, 600 and 250 for rows 0 to 2, with only rows 0 and
                        // 1 marked, give (1,000 − 600) + (600 − 250) = 750.
                        TotalUseWork += BackupVersionSizeCalcWork;
                    }
                    catch (Exception)
                    {
                    }
                }
                long TotalSpace = 0;
                long UsedSpace = 0;
                long FreeSpace = 0;
                // データセンター状況からバックアップ履歴一覧の関係情報の表示を確定させる
                if (!ChildObject.GetDCUsageSize(out TotalSpace,
                            out UsedSpace,
                            out FreeSpace))
                {
                    // If the usage query fails, the fixed and usable labels keep what
                    // BackgroundHistoryList set, normally 計算中.
                    return;
                }
                int UseRate = 0;
                // Protected usage above the total shows as 100%, the same cap used for the used
                // rate.
                if (TotalUseWork > TotalSpace)
                {
                    UseRate = 100;
                }
                else
                {
                    // The fixed rate is the protected usage as a share of total space, capped at
                    // 100, with at least 1 when non-zero. For example, 450 of 1,000 gives 45.
                    UseRate = (int)(TotalUseWork == 0 ? 0 : TotalUseWork / ((double)TotalSpace / 100));
                    if ((TotalUseWork > 0) && (UseRate == 0))
                    {
                        UseRate = 1;
                    }
                }

                lbDCFixRate.Text = string.Format("{0}%", UseRate);
                // The boundary between the two bar segments moves to the fixed rate, so the second
                // segment spans the usable part.
                pbDCUsedSize.Segment2StartThreshold = UseRate;
                // The usable rate is the used rate minus the fixed rate. For example, 60% used
                // with 45% fixed shows 15%.
                lbDCUsableRate.Text = String.Format("{0}%", (pbDCUsedSize.Value - pbDCUsedSize.Segment2StartThreshold));
            }
            catch (System.Threading.ThreadAbortException)
            {
                // On abort, the library-side calculation is stopped as well. This call needs
                // ChildObject, so Dispose aborts this thread before clearing ChildObject.
                ChildObject.AbortCalculateOptimizeSize();
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region タスク状食確認処理
        /// <summary>
        /// タスク状食確認処理
        /// </summary>
        private void BackgroundTaskInfoCheck()
        {
            MSSSTaskManagerClientClass TaskManagerObject = null;
            ArrayList TaskAccessKeyList = null;
            try
            {
                // This thread uses its own task manager client and drops it in finally when
                // polling ends.
                TaskManagerObject = new MSSSTaskManagerClientClass();
                // Holds the access keys of tasks seen running and not yet seen ending.
                TaskAccessKeyList = new ArrayList();
                MSSSTaskManagerClientInfoSet TaskInfo = null;
                while (true)
                {
                    // Each poll fetches the full task table again and walks every row, so the
                    // watch list is rebuilt from live state.
                    TaskInfo = TaskManagerObject.GetTaskInfoList();
                    // A task is only watched once it has been seen running. Tasks that are already
                    // finished on the first poll never trigger a reload.
                    foreach (MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow Info in TaskInfo.TaskClientInfoTable)
                    {
                        // 終了フラグが立っている場合は監視対象から除く。
                        if (Info.EndFlag)
                        {
                            // Only keys already on the watch list react. An ended task seen for
                            // the first time is ignored.
                            if (TaskAccessKeyList.Contains(Info.AccessKey))
                            {
                                // When a watched backup, optimize or other non-restore task ends,
                                // a reload is requested. A finished restore only clears the
                                // working message.
                                if (Info.ProcessName.CompareTo("MLWRestore") != 0)
                                {
                                    // The lock on ReloadEvent pairs with timerEvent_Tick, so a Set
                                    // and the timer's check do not overlap.
                                    lock (ReloadEvent)
                                    {
                                        // リストアプロセス以外の情報を送信する
                                        ReloadEvent.Set();
                                    }
                                }
                                else
                                {
                                    // BeginInvoke posts the label change to the UI thread and does
                                    // not wait for it.
                                    this.BeginInvoke((MethodInvoker)delegate { lbWorkingMessage.Text = ""; });
                                }
                                // Removing the key means the same ended task does not trigger
                                // again on later polls.
                                TaskAccessKeyList.Remove(Info.AccessKey);
                            }
                        }
                        else
                        {
                            if (!TaskAccessKeyList.Contains(Info.AccessKey))
                            {
                                // A running task is added once, and duplicate keys are not added
                                // on later polls.
                                TaskAccessKeyList.Add(Info.AccessKey);
                            }
                        }
                    }
                    // Poll the task manager every two seconds until the thread is aborted.
                    Thread.Sleep(2000);
                }
            }
            catch (ThreadAbortException)
            {
                // An abort from Load or Dispose ends the polling loop here.
                return;
            }
            catch (Exception)
            {
                // Any other failure also stops polling, and nothing restarts it until the next
                // Load.
                return;
            }
            finally
            {
                TaskAccessKeyList = null;
                TaskManagerObject = null;
            }
        }
        #endregion
        #endregion

        #region MLWChildControl05Class フォームイベントの処理

        /// <summary>
        /// ロードイベント処理
        /// </summary>
        /// <param name="sender">呼出元部品</param>
        /// <param name="e">イベント引数</param>
        private void MLWChildControl05Class_Load(object sender, System.EventArgs e)
        {
            // The thread fields are static and shared by every instance. Any threads left over
            // from an earlier instance are aborted here before new ones start.
            ParentFormObject = (MLWSSSBaseFormClass)this.TopLevelControl;

            // ChildObject also serves as the lock shared by the workers and Dispose, so it must
            // exist before any thread below starts.
            ChildObject = new MLWChildLibrary05Class();
            // A fresh empty set replaces any earlier one for the new instance.
            BackupInfoSet = new MLWBackupInfoList();

            // リロードイベント実行制御用のオブジェクトを取得する
            ReloadEvent = new AutoResetEvent(false);

            // ファイルリスト一覧の並び順のクラスをセット
            lvFileList.ListViewItemSorter = new MLWFileListViewItemComparer(3);

            // MJSDB一覧の並び順のクラスをセット
            lvPridazoDBList.ListViewItemSorter = new MLWPridazoDBListViewItemComparer(9, 10, 11);

            // ツリービューの表示枠けを切っておく
            tvFolderTree.BorderStyle = BorderStyle.None;

            if (BackgroundThread != null)
            {
                BackgroundThread.Abort();
            }
            // Cleared so the field no longer refers to the aborted thread before a new one is
            // assigned.
            BackgroundThread = null;
            if (BackgroundCalculateOptimizeSizeThread != null)
            {
                BackgroundCalculateOptimizeSizeThread.Abort();
            }
            if (BackgroundTaskInfoThread != null)
            {
                BackgroundTaskInfoThread.Abort();
            }
            // Cleared for the same reason before the new watcher is created below.
            BackgroundTaskInfoThread = null;

            // 最適化サイズ取得用スレッド変数の整合性確保用にヌルにしておく
            BackgroundCalculateOptimizeSizeThread = null;

            // 中断フラグをリセットしておく
            AbortFlag = false;

            // バックグラウンド処理の起動
            BackgroundThread = new Thread(new ThreadStart(BackgroundHistoryList));
            // Starts the history rebuild, which itself starts the size calculation thread when it
            // succeeds.
            BackgroundThread.Start();

            // タスク管理情報確認スレッドを起動する
            BackgroundTaskInfoThread = new Thread(
                    new ThreadStart(BackgroundTaskInfoCheck));
            // The task watcher runs for the control's whole lifetime, independent of history loads
            // and selections.
            BackgroundTaskInfoThread.Start();
            int DcSize = 0;

            // A saved splitter position of 0 means none was stored, so the designer size is kept.
            DcSize = ParentFormObject.GetDcSplitY();
            DcSize = (DcSize == 0) ? panelTop1.Size.Height : DcSize;
            // BoundsSpecified.Height changes only the height, so the zero location and width
            // arguments are ignored.
            panelTop1.SetBounds(0, 0, 0, DcSize, BoundsSpecified.Height);

            DcSize = ParentFormObject.GetDcSplitX();
            DcSize = (DcSize == 0) ? panelTreeView.Size.Width : DcSize;
            // Only the width is applied, so the panel's docking keeps its other bounds.
            panelTreeView.SetBounds(0, 0, DcSize, 0, BoundsSpecified.Width);
        }
        /// <summary>
        /// Runs when focus moves out of the control. The next history selection creates a new set
        /// in BackgroundFolderAndFileList.
        /// </summary>
        private void MLWChildControl05Class_Leave(object sender, System.EventArgs e)
        {
            // ネットワークストリームの切断を行う為に設定をヌルに上書き 
            BackupInfoSet = null;
        }
        #endregion

        #region バックアップ情報一覧及びバックアップデータ表示コンテナ関数
        /// <summary>
        /// 履歴情報選択処理
        /// </summary>
        /// <param name="sender">呼出元部品</param>
        /// <param name="e">イベント引数</param>
        private void lvBackupInfoList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedIndexChanged also fires when the selection is cleared, and that case does
            // nothing.
            if (lvBackupInfoList.SelectedItems.Count == 0)
            {
                return;
            }
            // From here to the end, UnReleaseFlag keeps Dispose from tearing down while this
            // handler waits and pumps messages. Every return path clears it.
            UnReleaseFlag = true;
            // A running worker is told to stop at its next AbortControl check and joined, so it
            // has ended before the selection fields change.
            if (BackgroundThread != null)
            {
                AbortFlag = true;
                BackgroundThread.Join();
            }
            // Cleared together with AbortFlag, so the next worker does not see a stale abort
            // request and stop at once.
            BackgroundThread = null;
            AbortFlag = false;

            // Held while reading the row and checking the cache, so a history rebuild in progress
            // finishes first.
            lock (ChildObject)
            {
                // MultiSelect is false on this list, so the loop sees at most one item.
                foreach (ListViewItem Item in lvBackupInfoList.SelectedItems)
                {
                    String SelectBaseActivityName = Item.SubItems[BackupInfoList_BaseActivityName].Text;
                    // Reselecting a row in the same base activity group keeps the tree and file
                    // list as they are. Incomplete rows folded into a completed row share its
                    // group.
                    if (GroupBaseActivityName.CompareTo(SelectBaseActivityName) == 0)
                    {
                        UnReleaseFlag = false;
                        return;
                    }
                    StartDateTimeText = Item.SubItems[BackupInfoList_CommentColumn].Text;
                    EndDateTimeText = Item.SubItems[BackupInfoList_CompleteDateTimeColumn].Text;
                    // StartVersionName is the row's own version and EndVersionName the newest
                    // folded version. Restore sends the start, and optimize sends the end.
                    StartVersionName = Item.SubItems[BackupInfoList_StartVersionColumn].Text;
                    EndVersionName = Item.SubItems[BackupInfoList_EndVersionColumn].Text;
                    // Hidden column 9 is passed on as VersionCreateDateTime to the cache check and
                    // to both fetches.
                    VersionCreateDateTime = Item.SubItems[BackupInfoList_CreateTimeColumn].Text;
                    // Saved before the cache check, so answering No below still leaves this group
                    // as the current one, and a later click on the same row returns early.
                    GroupBaseActivityName = Item.SubItems[BackupInfoList_BaseActivityName].Text;
                    CompleteStatus = Item.SubItems[BackupInfoList_CompleteColumn].Text;
                    SaveFlag = Item.SubItems[BackupInfoList_ProtectColumn].Text;
                    // The row's status image becomes the folder tab's image in ShowFolderTree.
                    SelectImageIndex = Item.ImageIndex;
                }
                // FileListCacheFlag reports whether the library already holds a file list cache
                // for this history. Without a cache, building the lists can be slow, so the user
                // is asked first.
                if (!ChildObject.CheckDCCacheInfo(VersionCreateDateTime, out FileListCacheFlag))
                {
                    // Cleared before the dialog, so disposal is not held off while the error is
                    // shown.
                    UnReleaseFlag = false;
                    System.Windows.Forms.MessageBox.Show(
                            "キャッシュファイルのチェックでエラーが発生しました。",
                            "エラー",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                    lbWorkingMessage.Text = "エラーが発生しました。";
                    return;
                }
            }
            if (FileListCacheFlag == false)
            {
                // Button2 makes No the default, so pressing Enter keeps the row selected without
                // building the lists.
                if (System.Windows.Forms.MessageBox.Show(
                        "選択された履歴はキャッシュデータが作成されていません。\n全ての表示が行われるまで、時間が掛かる場合があります。\nフォルダーとファイルリストの表示を行いますか？\n※表示せずに履歴を選択状態にする場合は「いいえ」を選んでください。",
                        "表示確認",
                        System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Question,
                        System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                {
                    // ツリー情報のクリア
                    tvFolderTree.Nodes.Clear();

                    // ファイル情報一覧及びワーク変数の初期化
                    lvFileList.Items.Clear();
                    // Only the tree and file list are cleared. The database list keeps whatever
                    // the previous selection left.
                    UnReleaseFlag = false;
                    return;
                }
            }

            try
            {
                // 各操作ボタンを操作不可にする
                ButtonEnableChange(false);

                // 各情報表示一覧及びワーク変数の初期化
                tvFolderTree.Nodes.Clear();
                // Cleared on the UI thread before the worker starts, so no rows from the previous
                // history stay visible during the fetch.
                lvPridazoDBList.Items.Clear();
                lvFileList.Items.Clear();

                // 進捗状況表示の初期化
                pbWorking.Visible = true;
                pbWorking.Value = 0;
                // Progress runs to 200, covering the list fetch and the tree build.
                pbWorking.Maximum = 200;
                lbWorkingMessage.Text = "";

                // バックグラウンド処理の起動
                BackgroundThread = new Thread(new ThreadStart(BackgroundFolderAndFileList));
                // BackgroundFolderAndFileList re-enables the buttons in its finally, so the tree
                // build that follows runs with them enabled.
                BackgroundThread.Start();
                // Joining in 100 ms steps while pumping messages keeps the window responsive. The
                // worker updates controls as it runs.
                while (BackgroundThread.Join(100) == false)
                {
                    // DoEvents keeps the window responsive and can also deliver other clicks and
                    // selections while this handler is still waiting.
                    Application.DoEvents();
                }
                // The tree is built on the UI thread only after the fetch worker has finished
                // filling BackupInfoSet.
                ShowFolderTree();
                // Not reached when an exception is caught below, in which case the flag stays set.
                UnReleaseFlag = false;
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region フォルダリスト表示コンテナ処理

        /// <summary>
        /// フォルダツリーマウス押下時処理
        /// フォルダツリー選択時の対象名称の退避処理
        /// </summary>
        /// <param name="sender">呼出元部品</param>
        /// <param name="e">イベント引数</param>
        private void tvFolderTree_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TreeNode SelectNode = null;
            try
            {
                if (tvFolderTree.Nodes == null)
                {
                    return;
                }
                if (tvFolderTree.Nodes.Count == 0)
                {
                    return;
                }
                SelectNode = tvFolderTree.GetNodeAt(e.X, e.Y);
                // A click on empty space gives null and keeps the previously saved folder.
                if (SelectNode == null)
                {
                    return;
                }
                // The folder is saved on mouse down because a right-click opens the context menu
                // without changing the selection. It uses the same "/a/b/" form as
                // SelectFolderName.
                PreSelectFolderName = "/" + SelectNode.FullPath + "/";
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// フォルダツリー情報選択処理
        /// </summary>
        /// <param name="sender">呼出元部品</param>
        /// <param name="e">イベント引数</param>
        private void tvFolderTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Set before joining the old worker, so Dispose does not tear down while this handler
            // waits.
            UnReleaseFlag = true;
            try
            {
                // バックグラウンド処理の中止
                if (BackgroundThread != null)
                {
                    // The running worker stops at its next AbortControl check, and Join waits for
                    // its finally block.
                    AbortFlag = true;
                    BackgroundThread.Join();
                }
                BackgroundThread = null;

                // 変数の初期化
                AbortFlag = false;
            }
            catch (Exception)
            {
            }
            // 表示を行うフォルダパスの退避
            SelectFolderName = "/" + e.Node.FullPath + "/";

            // ファイル詳細情報構築用スレッドの起動
            try
            {
                // バックグラウンド処理の起動
                BackgroundThread = new Thread(new ThreadStart(BackgroundFileInfo));
                // BackgroundFileInfo reads SelectFolderName, set just above from the node path.
                // For a node path "a/b", it is "/a/b/".
                BackgroundThread.Start();
                // Joining in 100 ms steps while pumping messages keeps the UI responsive during
                // the file list build.
                while (BackgroundThread.Join(100) == false)
                {
                    // Pumping messages here lets further tree clicks arrive, and each one joins
                    // this worker before starting its own.
                    Application.DoEvents();
                }

            }
            catch (Exception)
            {
            }
            // Cleared after the worker ends, whether or not starting it threw.
            UnReleaseFlag = false;
        }
        #endregion

        /// <summary>
        /// Asks for confirmation, shows a status dialog, stops any running size calculation, then
        /// asks the library to start a backup. The task watcher and ReloadEvent pick up the
        /// finished backup later.
        /// </summary>
        private void btBackup_Click(object sender, System.EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show(
                    "今すぐバックアップを行いますか？",
                    "バックアップの実行",
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {
                return;
            }
            try
            {
                // バックアップダイアログ生成
                MLWDialogControl80Class BackupDialog = new MLWDialogControl80Class();

                // ダイアログ表示
                BackupDialog.Show();

                // 最適化サイズ取得用スレッド変数の整合性確保用にヌルにしておく
                if (BackgroundCalculateOptimizeSizeThread != null)
                {
                    if (BackgroundCalculateOptimizeSizeThread.IsAlive)
                    {
                        BackgroundCalculateOptimizeSizeThread.Abort();
                    }
                    // Aborting and then joining lets the calculation's abort handler stop the
                    // library-side calculation before the backup request is sent.
                    BackgroundCalculateOptimizeSizeThread.Join();
                    BackgroundCalculateOptimizeSizeThread = null;
                }
                // バックアップを実行する
                if (!(ChildObject.ExecuteBackup()))
                {
                    // エラーが発生した場合はエラーメッセージを表示して
                    // コントロールに復帰する
                    System.Windows.Forms.MessageBox.Show(
                            ChildObject.GetLastErrorMessage(),
                            "エラー",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                    lbWorkingMessage.Text = "エラーが発生しました。";
                    return;
                }

                // リモートタスクマネージャによる実際のバックアップ処理が終了したら
                // バックアップの完了通知を行い、履歴の表示を更新する。

                lbWorkingMessage.Text = "バックアップを実行しました。状況表示画面で確認できます。";
                // Success only means the request was accepted, and the label points the user to
                // the status screen.
                this.Update();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                        ex.Message,
                        "エラー",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                lbWorkingMessage.Text = "エラーが発生しました。";
            }
        }

        #region リストアクリック
        /// <summary>
        /// リストアクリック処理
        /// </summary>
        /// <param name="sender">呼出元部品</param>
        /// <param name="e">イベント引数</param>
        private void btRestore_Click(object sender, System.EventArgs e)
        {
            // Empty arguments mean a full restore of the selected history with no shared memory
            // file list.
            RestoreProcess("", "");
        }
        /// <summary>
        /// リストア処理共通呼出関数
        /// </summary>
        /// <param name="SharedMemory">共有メモリファイル名</param>
        /// <param name="SelectFolder">リストア対象フォルダ名</param>
        private void RestoreProcess(String SharedMemory,
                String SelectFolder)
        {
            String Mesg = "";

            // 現在の対象履歴を選択していなければ警告表示
            if (StartVersionName.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show(
                        "バックアップ履歴一覧からリストア対象を選択してください。",
                        "リストアの実行",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                // StartVersionName stays empty until a history row has been selected, so a restore
                // needs a selection first.
                return;
            }
            try
            {
                // Trim removes the indent spaces that trace rows carry in their start text.
                Mesg = String.Format("\n\n・リストア対象日時\n\n　バックアップ開始日時:{0}\n　バックアップ完了日時:{1}",
                                StartDateTimeText.Trim(), EndDateTimeText.Trim());

                // A non-empty folder comes from the context menu, which also supplies the shared
                // memory name. The restore button passes both empty.
                if (SelectFolder.Length > 0)
                {
                    Mesg = Mesg + String.Format("\n\n・リストア対象\n\n　[{0}]以下のフォルダー、ファイル", SelectFolder);
                }
                else
                {
                    Mesg = Mesg + "\n\n・リストア対象\n\n　選択された履歴の全てのフォルダー、ファイル";
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                        ex.Message,
                        "エラー",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                lbWorkingMessage.Text = "エラーが発生しました。";
                return;
            }

            // 現在の対象履歴の完了状況を確認する
            if (CompleteStatus.CompareTo(BackupStatusComplete) == 0)
            {
                // The test compares status text, so trace rows marked "↑" and 未完 rows both take
                // the warning branch.
                if (System.Windows.Forms.MessageBox.Show(
                        "リストアを行いますか？" + Mesg,
                        "リストアの実行",
                        System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
            }
            else // 未完了であれば警告表示
            {
                // The warning dialog has no default button set, so Yes is the default here, unlike
                // the optimize prompts.
                if (System.Windows.Forms.MessageBox.Show(
                        "選択された履歴は完全にバックアップされたデータではありません。\nリストアを行いますか？" + Mesg,
                        "リストアの実行",
                        System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
            }
            try
            {
                // ファイル一時保存先設定ダイアログ生成
                if (folderBrowserDlg.ShowDialog(this) != DialogResult.OK)
                {
                    // Cancelling the folder dialog stops before any status dialog is shown or any
                    // thread is touched.
                    return;
                }

                // リストアダイアログ生成
                MLWDialogControl80Class RestoreDialog = new MLWDialogControl80Class();

                // ダイアログ表示
                RestoreDialog.Show();

                // 最適化サイズ取得用スレッド変数の整合性確保用にヌルにしておく
                if (BackgroundCalculateOptimizeSizeThread != null)
                {
                    if (BackgroundCalculateOptimizeSizeThread.IsAlive)
                    {
                        BackgroundCalculateOptimizeSizeThread.Abort();
                    }
                    // Join lets the abort handler stop the library-side calculation before the
                    // restore request goes out.
                    BackgroundCalculateOptimizeSizeThread.Join();
                    BackgroundCalculateOptimizeSizeThread = null;
                }
                // データセンターリストアクライアントの生成し、リストアを行う
                if (!(ChildObject.ExecuteRestore(folderBrowserDlg.SelectedPath,
                            StartVersionName,
                            SharedMemory)))
                {
                    // エラーが発生した場合はエラーメッセージを表示して
                    // コントロールに復帰する
                    System.Windows.Forms.MessageBox.Show(
                            ChildObject.GetLastErrorMessage(),
                            "エラー",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                    // The library error text is shown, and the status dialog opened above stays
                    // open.
                    lbWorkingMessage.Text = "エラーが発生しました。";
                    return;
                }

                // リモートタスクマネージャによる実際のリストア処理が終了したら
                // リストアの完了通知を行う。

                lbWorkingMessage.Text = "リストアを実行しました。状況表示画面で確認できます。";
                // Success only means the request was accepted. The task watcher clears this label
                // when the restore task ends.
                this.Update();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                        ex.Message,
                        "エラー",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                lbWorkingMessage.Text = "エラーが発生しました。";
            }
        }
        #endregion
        #region 最適化クリック
        /// <summary>
        /// 最適化クリック
        /// </summary>
        /// <param name="sender">呼出元部品</param>
        /// <param name="e">イベント引数</param>
        private void btOptimize_Click(object sender, System.EventArgs e)
        {
            // Set only after both initialize confirmations, so the branch below calls
            // ExecuteInitialize instead of ExecuteOptimize.
            bool InitalizeMode = false;
            // 現在の対象履歴を選択していなければ警告表示
            if (EndVersionName.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show(
                        "バックアップ履歴一覧から最適化対象を選択してください。",
                        "最適化の実行",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            // Optimizing the newest row would remove every generation, so it is treated as a full
            // initialization and confirmed twice, with No as the default.
            if (EndVersionName.CompareTo(MaxVersionName) == 0)
            {
                // The first initialize prompt has no default button set, so Yes is its default.
                // The second prompt defaults to No.
                if (System.Windows.Forms.MessageBox.Show(
                       "この履歴を最適化すると、全てのバックアップデータを削除して、\nデータセンターを初期状態にします。\nこれまでバックアップしたデータは復元する事が出来なくなります。\n\n初期化を行いますか？",
                       "初期化の実行",
                       System.Windows.Forms.MessageBoxButtons.YesNo,
                       System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                if (System.Windows.Forms.MessageBox.Show(
                        "本当にバックアップデータを初期化してもよろしいですか？",
                        "初期化の確認",
                        System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Warning,
                        System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                // An initialize needs no version range, so the range lookup in the optimize branch
                // is skipped.
                InitalizeMode = true;
            }
            else
            {
                // Both this prompt and the confirmation after it default to No.
                if (System.Windows.Forms.MessageBox.Show(
                        "指定された履歴から過去の差分ファイルを全て削除して、\nデータセンターの空き容量を増やすことが出来ます。\n削除されたファイルは復元する事が出来ません。\n\n最適化を行いますか？",
                        "最適化の実行",
                        System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Question,
                        System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                // Rows inside the minimum kept generations carry "○" and get a stronger
                // confirmation.
                if (SaveFlag.CompareTo(SaveFlagImportant) == 0)
                {
                    // Trace rows never get a different mark, so the protected prompt depends only
                    // on the "○" copied from the selected row.
                    if (System.Windows.Forms.MessageBox.Show(
                            String.Format("選択された履歴は「最低保存世代数」の範囲内です。\n\n削除対象履歴\n開始日時： {0}\n完了日時： {1}\n及びそれ以前の履歴\n\n本当によろしいですか？", StartDateTimeText.Trim(), EndDateTimeText.Trim()),
                            "最適化の確認",
                            System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxIcon.Warning,
                            System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }
                }
                else
                {
                    if (System.Windows.Forms.MessageBox.Show(
                            String.Format("データセンター側のデータを削除します。\n\n削除対象履歴\n開始日時： {0}\n完了日時： {1}\n及びそれ以前の履歴\n\nよろしいですか？", StartDateTimeText.Trim(), EndDateTimeText.Trim()),
                            "最適化の確認",
                            System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxIcon.Warning,
                            System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }
                }
            }

            try
            {
                // 最適化ダイアログ生成
                MLWDialogControl80Class OptimizeDialog = new MLWDialogControl80Class();

                // ダイアログ表示
                OptimizeDialog.Show();

                // 最適化サイズ取得用スレッド変数の整合性確保用にヌルにしておく
                if (BackgroundCalculateOptimizeSizeThread != null)
                {
                    if (BackgroundCalculateOptimizeSizeThread.IsAlive)
                    {
                        BackgroundCalculateOptimizeSizeThread.Abort();
                    }
                    // Join lets the calculation's abort handler stop the library side before the
                    // initialize or optimize request is sent.
                    BackgroundCalculateOptimizeSizeThread.Join();
                    BackgroundCalculateOptimizeSizeThread = null;
                }
                // 初期化または最適化を実行する
                if (InitalizeMode == true)
                {
                    if (!(ChildObject.ExecuteInitialize()))
                    {
                        // エラーが発生した場合はエラーメッセージを表示して
                        // コントロールに復帰する
                        System.Windows.Forms.MessageBox.Show(
                                ChildObject.GetLastErrorMessage(),
                                "エラー",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                        lbWorkingMessage.Text = "エラーが発生しました。";
                        return;
                    }
                    // Like the other requests, success means the task was accepted, and its end is
                    // picked up by the task watcher.
                    lbWorkingMessage.Text = "初期化を実行しました。状況表示画面で確認できます。";
                    this.Update();
                }
                else
                {
                    // A selection can only exist while the list has rows, so the last row read
                    // below is present.
                    String OldestVersionName = "";

                    // 一覧の一番最後の行を取得
                    OldestVersionName = lvBackupInfoList.Items[lvBackupInfoList.Items.Count - 1].SubItems[BackupInfoList_StartVersionColumn].Text;
                    // The range runs from the oldest listed row's start version to the selected
                    // row's end version. For example, an oldest start of 10 and a selected end of
                    // 25 send 10 and 25.
                    if (!(ChildObject.ExecuteOptimize(OldestVersionName, EndVersionName)))
                    {
                        // エラーが発生した場合はエラーメッセージを表示して
                        // コントロールに復帰する
                        System.Windows.Forms.MessageBox.Show(
                                ChildObject.GetLastErrorMessage(),
                                "エラー",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                        lbWorkingMessage.Text = "エラーが発生しました。";
                        return;
                    }

                    // リモートタスクマネージャによる実際の最適化処理が終了したら
                    // 最適化の完了通知を行う。

                    lbWorkingMessage.Text = "最適化を実行しました。状況表示画面で確認できます。";
                    // The task watcher later sets ReloadEvent when this non-restore task ends,
                    // which reloads the history.
                    this.Update();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                        ex.Message,
                        "エラー",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                lbWorkingMessage.Text = "エラーが発生しました。";
            }
        }
        #endregion

        #region ファイル一覧Double_Click
        /// <summary>
        /// ファイルリストの画像がフォルダーの場合にダブルクリックでツリーを該当フォルダに移動する。
        /// </summary>
        /// <param name="sender">送信元コントロール</param>
        /// <param name="e">イベント引数</param>
        private void lvFileList_DoubleClick(object sender, System.EventArgs e)
        {
            // 選択したリストのサブアイテムを取得する
            String SetText = "";
            String SubItemText = "";
            foreach (ListViewItem Item in lvFileList.SelectedItems)
            {
                // Column 0 is the shown name and column 3 the hidden sort key, which begins with
                // "0_" for folders.
                SetText = Item.SubItems[0].Text;
                SubItemText = Item.SubItems[3].Text;
            }

            // With nothing selected, both strings stay empty and the handler ends here.
            if (SubItemText.Length == 0)
            {
                return;
            }
            // Only items with the "0_" folder key navigate. Selecting the matching child node
            // raises AfterSelect, which reloads the file list. With several items selected, the
            // last one is used.
            if (SubItemText.Substring(0, 2).CompareTo("0_") != 0)
            {
                return;
            }

            // SelectedNode must be the folder whose contents lvFileList shows, because folder
            // items are looked up among its children.
            foreach (TreeNode Node in tvFolderTree.SelectedNode.Nodes)
            {
                if (Node.Text.CompareTo(SetText) == 0)
                {
                    // AfterSelect then stops and joins any running file list worker before it
                    // loads the new folder.
                    tvFolderTree.SelectedNode = Node;
                    return;
                }
            }
        }
        #endregion

        #region リロード実行
        /// <summary>
        /// リロードのタイマーイベント関数
        /// 待機イベント状態を監視しシグナルを検出した場合は、
        /// リロード処理イベント関数を起動させる
        /// </summary>
        /// <param name="sender">送信者オブジェクト</param>
        /// <param name="e">イベント</param>
        private void timerEvent_Tick(object sender, System.EventArgs e)
        {
            bool ExecFlag = false;
            try
            {
                // Locks the same object the task watcher locks around Set, so a check and a Set do
                // not overlap.
                lock (ReloadEvent)
                {
                    // 待機イベントを調査することで、
                    // バックグラウンド処理の終了を検出
                    if (ReloadEvent.WaitOne(1, false))
                    {
                        // バックグラウン処理が終了していた場合は、
                        // 親フォームクラスのリロード処理用関数に処理を移譲する

                        ExecFlag = true;
                    }
                }
                // An AutoResetEvent resets itself when WaitOne succeeds, so several tasks ending
                // between two ticks still cause one reload.
                if (ExecFlag)
                {
                    // The reload itself is handed over to the parent form.
                    if (ParentFormObject != null)
                    {
                        // The parent form decides how the reload is done. This control only
                        // reports that one is needed.
                        ParentFormObject.DataCenterReloadEvent();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region サイド部品の見上げクリック
        /// <summary>
        /// コンテキストメニューシステム関数
        /// </summary>
        /// <param name="sender">送信者オブジェクト</param>
        /// <param name="e">イベント</param>
        private void ctxPopupMenu_Popup(object sender, System.EventArgs e)
        {
            // SourceControl tells which of the two controls opened the shared menu.
            ContextMenu ownerMenu = (ContextMenu)sender;

            try
            {
                if (ownerMenu.SourceControl == lvFileList)
                {
                    menuItemSelectRestore.Text = "選択したフォルダーおよびファイルをリストア";

                    // 選択状況が無い場合は、入力を拒否するように変更処理
                    // ファイルリストの選択サイズを調べる
                    if (lvFileList.SelectedItems.Count < 1)
                    {
                        // With nothing selected the item is disabled, so a click on it from the
                        // file list always has a selection.
                        menuItemSelectRestore.Enabled = false;
                    }
                    else
                    {
                        menuItemSelectRestore.Enabled = true;
                    }
                }
                else if (ownerMenu.SourceControl == tvFolderTree)
                {
                    menuItemSelectRestore.Text = "選択したフォルダーをリストア";
                    // This check uses the selected node, while the restore itself uses the node
                    // under the mouse saved in PreSelectFolderName.
                    if (tvFolderTree.SelectedNode == null)
                    {
                        menuItemSelectRestore.Enabled = false;
                    }
                    else
                    {
                        menuItemSelectRestore.Enabled = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// リストアコンテキストメニュー処理
        /// </summary>
        /// <param name="sender">送信者オブジェクト</param>
        /// <param name="e">イベント</param>
        private void menuItemSelectRestore_Click(object sender, System.EventArgs e)
        {
            // The menu item is the sender, and its context menu tells which control the request
            // came from.
            MenuItem MenuCall = (MenuItem)sender;
            MSSSTaskManagerClientClass TaskManager = null;
            MSSSTaskManagerSharedMemory ShareMem = null;
            String SelectFolder = "";
            String SelectMemFile = "";
            try
            {
                // リストアの対象フォルダが選ばれていない場合は警告表示する
                if (this.tvFolderTree.SelectedNode == null)
                {
                    System.Windows.Forms.MessageBox.Show(
                            "リストア対象のフォルダーを選択してください。",
                            "リストア",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Information);
                    // The tree must have a selected node even when the request comes from the file
                    // list.
                    return;
                }
                // リストア対象ファイル受け渡し用のクラスを生成する
                TaskManager = new MSSSTaskManagerClientClass();
                // The shared memory object holds the list of paths to restore and is disposed in
                // finally.
                ShareMem = new MSSSTaskManagerSharedMemory();
                // File items are relative to the folder on show, so they are prefixed with
                // SelectFolderName.
                SelectFolder = SelectFolderName;
                // GetContextMenu returns the menu that owns this item, and its SourceControl tells
                // whether the file list or the tree opened it.
                if (MenuCall.GetContextMenu().SourceControl == lvFileList)
                {
                    foreach (ListViewItem Item in lvFileList.SelectedItems)
                    {
                        // Folder items are sent with a trailing "/" and the folder flag, matching
                        // the path form used for SelectFolderName.
                        if (Item.ImageIndex == ImageIdx_FolderClose)
                        {
                            // Example: folder item "sub" under "/a/" is sent as "/a/sub/" with the
                            // folder flag true.
                            ShareMem.ResotreFileList.AddResotreFileListRow(SelectFolder + Item.Text + "/", true);
                        }
                        else
                        {
                            // Example: file item "x.txt" under "/a/" is sent as "/a/x.txt" with
                            // the flag false.
                            ShareMem.ResotreFileList.AddResotreFileListRow(SelectFolder + Item.Text, false);
                        }
                    }
                }
                else if (MenuCall.GetContextMenu().SourceControl == tvFolderTree)
                {
                    // For the tree, the folder saved on mouse down is used, because a right-click
                    // leaves the selected node unchanged.
                    SelectFolder = PreSelectFolderName;
                    // A tree request sends one folder entry. The same path is shown in the
                    // confirmation message as the restore target.
                    ShareMem.ResotreFileList.AddResotreFileListRow(SelectFolder, true);
                }
                //　一時メモリファイル部品の格納先のファイルを取得する
                SelectMemFile = String.Format("RestoreFileList_{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6:D3}",
                          DateTime.Now.Year, DateTime.Now.Month,
                          DateTime.Now.Day, DateTime.Now.Hour,
                          DateTime.Now.Minute, DateTime.Now.Second,DateTime.Now.Millisecond);
                // The name is built from the current time down to the millisecond, as
                // RestoreFileList_ followed by 17 digits.
                if(!(TaskManager.SetSharedMemory(SelectMemFile,ShareMem))){
                    System.Windows.Forms.MessageBox.Show(TaskManager.GetLastErrorMessage(),
                            "エラー",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                        lbWorkingMessage.Text = "エラーが発生しました。";
                        return;
                }
                // RestoreProcess runs while ShareMem is still alive. It is disposed in finally
                // only after RestoreProcess returns, including when the user cancels.
                RestoreProcess(SelectMemFile, SelectFolder);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (ShareMem != null)
                {
                    // Disposed after RestoreProcess returns, whether the restore was sent,
                    // cancelled or failed.
                    ShareMem.Dispose();
                    ShareMem = null;
                }
                if (TaskManager != null)
                {
                    TaskManager = null;
                }
            }
            return;
        }
        #endregion

        #region スプリッター位置の取得の開始

        /// <summary>
        /// Fires after the user drags splitterY. The saved value is the history panel's height in
        /// pixels.
        /// </summary>
        private void splitterY_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The split sizes are stored on the parent form so that the next Load can restore
            // them.
            ParentFormObject.SetDcSplitY(panelTop1.Size.Height);
        }

        private void splitterX_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Saves the tree panel's width in pixels, which Load reads back through GetDcSplitX.
            ParentFormObject.SetDcSplitX(panelTreeView.Size.Width);
        }

        #endregion

        #region オーナードローによる描画処理

        /// <summary>
        /// Draws the backup button through its helper on every paint. All three buttons pass true
        /// as the second argument.
        /// </summary>
        private void btBackup_Paint(object sender, PaintEventArgs e)
        {
            btnBackupHelper.CustomButtonPaint(e, true);
        }

        /// <summary>
        /// Draws the restore button through the helper created for it in the constructor.
        /// </summary>
        private void btRestore_Paint(object sender, PaintEventArgs e)
        {
            btnRestoreHelper.CustomButtonPaint(e, true);
        }

        /// <summary>
        /// Draws the optimize button through the helper created for it in the constructor.
        /// </summary>
        private void btOptimize_Paint(object sender, PaintEventArgs e)
        {
            btnOptimuzeHeloer.CustomButtonPaint(e, true);
        }

        #endregion
        #endregion
    }

}
