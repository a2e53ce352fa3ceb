namespace PRIDAZO.AlnoRo.Controls
{
    partial class MLWChildControl04Class
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DataGridView mlwScheduleDataGrid1;
        private System.Windows.Forms.ImageList imageList04;

        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn ScheduleID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ScheduleContent;
        private System.Windows.Forms.DataGridViewTextBoxColumn PastExecDate;
        private System.Windows.Forms.TabPage tabPridazoDataBaseSetting;
        private System.Windows.Forms.Panel pnlPridazoDataBaseSetting;
        private System.Windows.Forms.Label lblNotInstalledMsg;
        private System.Windows.Forms.ProgressBar prgStatus;
        private System.Windows.Forms.Button btnSetBackupTarget;
        private System.Windows.Forms.Label lblYear;
        private System.Windows.Forms.Label lblPridazoCommonInfoCheckedItem;
        private System.Windows.Forms.Label lblPridazoDataBaseSetting1;
        private System.Windows.Forms.Button btnPridazoDataBaseSettingOption;
        private System.Windows.Forms.GroupBox linePridazoDataBaseSetting1;
        private System.Windows.Forms.Label lblSystemGroup;
        private System.Windows.Forms.Label lblBaseYear;
        private System.Windows.Forms.ComboBox cmbBaseYear;
        private System.Windows.Forms.ComboBox cmbSystemGroup;
        private System.Windows.Forms.Label lblStatusMessage;
        private System.Windows.Forms.ListView lvPridazoCommonInfo;
        private System.Windows.Forms.ColumnHeader chSysName;
        private System.Windows.Forms.ColumnHeader chSimpleName;
        private System.Windows.Forms.ColumnHeader chDataCode;
        private System.Windows.Forms.ColumnHeader chYear;
        private System.Windows.Forms.ColumnHeader chMasInterval;
        private System.Windows.Forms.ColumnHeader chDataType;
        private System.Windows.Forms.Panel pnlPridazoDataBaseSettingOption;
        private System.Windows.Forms.GroupBox grpPridazoDataBaseSettingOption;
        private System.Windows.Forms.CheckBox chkAutoAdd;
        private System.Windows.Forms.CheckBox chkStopDataBase;

        private System.Windows.Forms.ToolTip toolTip;

        private System.Windows.Forms.MenuItem scheduleListMenuAdd;
        private System.Windows.Forms.MenuItem scheduleListMenuEdit;
        private System.Windows.Forms.MenuItem scheduleListMenuDelete;
        private System.Windows.Forms.ContextMenu scheduleListMenu;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.HelpProvider helpProvider2;
        private System.Windows.Forms.BindingSource element1BindingSource;
        private System.Windows.Forms.Button btnExceptSetting;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnMailSetting;
        private System.Windows.Forms.Button btnPridazoServiceSetting;
        private System.Windows.Forms.Button btnScheduleSetting;
        private System.Windows.Forms.Button btnPasswordSetting;
        private System.Windows.Forms.Button btnExtensionSetting;
        private System.Windows.Forms.Button btnBackupSetting;
        private System.Windows.Forms.Button btnConnectSetting;
        private System.Windows.Forms.Panel pnlConnectSetting;
        private System.Windows.Forms.Label lblProxyServer;
        private System.Windows.Forms.Label lblNetwork;
        private System.Windows.Forms.Label lblSerialCode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtProxyPassword;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtProxyUser;
        private System.Windows.Forms.Label lblGuiRetry2;
        private System.Windows.Forms.GroupBox verticalLine1;
        private System.Windows.Forms.Label lblGuiRetry3;
        private System.Windows.Forms.TextBox txtGuiRetry;
        private System.Windows.Forms.Label lblGuiRetry1;
        private System.Windows.Forms.Label lblCommit1;
        private System.Windows.Forms.Label lblCommit2;
        private System.Windows.Forms.TextBox txtCommit;
        private System.Windows.Forms.GroupBox lineProxyServer;
        private System.Windows.Forms.GroupBox lineNetwork;
        private System.Windows.Forms.GroupBox lineSerialCode;
        private System.Windows.Forms.Button btnTestConnection;
        private System.Windows.Forms.Label lblHyphen1;
        private System.Windows.Forms.TextBox txtSerial1;
        private System.Windows.Forms.Label lblSetSerialCode;
        private System.Windows.Forms.Button btnChangeSerialCode;
        private System.Windows.Forms.TextBox txtSerial4;
        private System.Windows.Forms.Label lblHyphen3;
        private System.Windows.Forms.TextBox txtSerial3;
        private System.Windows.Forms.Label lblHyphen2;
        private System.Windows.Forms.TextBox txtSerial2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtRetry;
        private System.Windows.Forms.TextBox txtTimeOut;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblRetry2;
        private System.Windows.Forms.Label lblInterval2;
        private System.Windows.Forms.Label lblRetry3;
        private System.Windows.Forms.CheckBox chkSSLUse;
        private System.Windows.Forms.Label lblInterval1;
        private System.Windows.Forms.Label lblRetry1;
        private System.Windows.Forms.TextBox txtInterval;
        private System.Windows.Forms.TextBox txtSplit;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.CheckBox chkProxyUse;
        private System.Windows.Forms.Button btnGetBrowserSetting;
        private System.Windows.Forms.TextBox txtHost;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label lblHost;
        private System.Windows.Forms.Panel pnlBackupFolderSetting;
        private System.Windows.Forms.CheckBox chkDriveCheck;
        private System.Windows.Forms.Label label5;
        private MLWTreeViewEx tvBackupSetting1;
        private System.Windows.Forms.ListView lvBackupSetting1;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnSize;
        private System.Windows.Forms.ColumnHeader columnModified;
        private System.Windows.Forms.Panel pnlExtensionSetting;
        private System.Windows.Forms.Button btnRefBeforeExecPath;
        private System.Windows.Forms.Button btnRefAfterExecPath;
        private System.Windows.Forms.Button btnRefTempDir;
        private System.Windows.Forms.Label lblExt3;
        private System.Windows.Forms.Label lblExt2;
        private System.Windows.Forms.Label lblExt1;
        private System.Windows.Forms.CheckBox chkAutoShutdown;
        private System.Windows.Forms.CheckBox chkSkipUnfinish;
        private System.Windows.Forms.ComboBox cmbArchiveMode;
        private System.Windows.Forms.Label lblArchiveModeTitle;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox chkRunNotify;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.CheckBox chkRestartWebDAV;
        private System.Windows.Forms.CheckBox chkVerification;
        private System.Windows.Forms.GroupBox lineExt3;
        private System.Windows.Forms.GroupBox lineExt2;
        private System.Windows.Forms.TextBox txtKeepGenerations;
        private System.Windows.Forms.GroupBox lineExt1;
        private System.Windows.Forms.Label lblReportSaveDateMax;
        private System.Windows.Forms.TextBox txtReportSaveDateMax;
        private System.Windows.Forms.Label lblReportSaveDateMaxTitle;
        private System.Windows.Forms.Label lblReportLineMax;
        private System.Windows.Forms.TextBox txtReportLineMax;
        private System.Windows.Forms.Label lblReportLineMaxTitle;
        private System.Windows.Forms.Label lblKeepGeneration;
        private System.Windows.Forms.Label lblKeepGenerationsTitle;
        private System.Windows.Forms.CheckBox chkVersionCheck;
        private System.Windows.Forms.Label lblAfterExecFile;
        private System.Windows.Forms.Label lblBeforeExecFile;
        private System.Windows.Forms.TextBox txtAfterExecPath;
        private System.Windows.Forms.TextBox txtBeforeExecPath;
        private System.Windows.Forms.Label lblWorkFolder;
        private System.Windows.Forms.TextBox txtTempDir;
        private System.Windows.Forms.TextBox txtRestartDelayTime;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel pnlPasswordSetting;
        private System.Windows.Forms.Button btnChangePassword;
        private System.Windows.Forms.CheckBox chkUsePassword;
        private System.Windows.Forms.Label lblPasswordSetting1;
        private System.Windows.Forms.GroupBox linePasswordSetting1;
        private System.Windows.Forms.Panel pnlScheduleSetting;
        private System.Windows.Forms.Button btnDeleteSchedule;
        private System.Windows.Forms.Button btnAddSchedule;
        private System.Windows.Forms.Button btnEditSchedule;
        private System.Windows.Forms.Label lblScheduleTitle;
        private System.Windows.Forms.GroupBox lineScheduleSetting1;
        private System.Windows.Forms.Label lblScheduleNoItem;
        private System.Windows.Forms.Panel pnlPridazoServiceSetting;
        private System.Windows.Forms.CheckBox chkTrashTxdx;
        private System.Windows.Forms.CheckBox chkServiceTxdx;
        private System.Windows.Forms.CheckBox chkServiceMlxDx;
        private System.Windows.Forms.CheckBox chkTrashTxp;
        private System.Windows.Forms.CheckBox chkServiceTxp;
        private System.Windows.Forms.CheckBox chkServiceMlxPlus;
        private System.Windows.Forms.CheckBox chkTrashNxt;
        private System.Windows.Forms.CheckBox chkServiceNxt;
        private System.Windows.Forms.CheckBox chkServiceVkz;
        private System.Windows.Forms.CheckBox chkTrashNxi;
        private System.Windows.Forms.CheckBox chkServiceNxi;
        private System.Windows.Forms.CheckBox chkServiceMlx;
        private System.Windows.Forms.CheckBox chkTrashNxk;
        private System.Windows.Forms.CheckBox chkServiceNxk;
        private System.Windows.Forms.CheckBox chkTrashNxj;
        private System.Windows.Forms.CheckBox chkServiceNxj;
        private System.Windows.Forms.CheckBox chkServiceNad;
        private System.Windows.Forms.CheckBox chkServiceNmb;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkServiceAdb;
        private System.Windows.Forms.CheckBox chkServiceMlb;
        private System.Windows.Forms.CheckBox chkServiceNvk;
        private System.Windows.Forms.CheckBox chkServiceIck;
        private System.Windows.Forms.CheckBox chkServiceAlk;
        private System.Windows.Forms.CheckBox chkServiceAlj;
        private System.Windows.Forms.CheckBox chkServiceNvj;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel pnlMailSetting;
        private System.Windows.Forms.ComboBox cmbLinkDay;
        private System.Windows.Forms.LinkLabel lkbMailHelpLink;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtEMailUnExecTerm;
        private System.Windows.Forms.CheckBox chkEMailFlagUnExec;
        private System.Windows.Forms.CheckBox chkEMailFlagBackupComplete;
        private System.Windows.Forms.CheckBox chkEMailFlagBackupError;
        private System.Windows.Forms.CheckBox chkEMailFlagNews;
        private System.Windows.Forms.CheckBox chkEMailFlagWarning;
        private System.Windows.Forms.Button btnEMailTest;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox chkEMailUse;
        private System.Windows.Forms.TextBox txtEMailAddress;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox chkLogViewFlag;
        private System.Windows.Forms.Panel pnlExceptSetting;
        private System.Windows.Forms.Label lblExceptSetting;
        private System.Windows.Forms.Button btnExceptRegularExpDetail;
        private System.Windows.Forms.CheckBox chkExceptRegularExp;
        private System.Windows.Forms.Button btnExceptExtentionDetail;
        private System.Windows.Forms.CheckBox chkExceptExtention;
        private System.Windows.Forms.GroupBox groupBox8;
        private Dataset1 dataSet1;
        private Dataset1 ScDataSet;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlTab;
        private System.Windows.Forms.PictureBox picBackup;
        private System.Windows.Forms.PictureBox picDataBase;
        private System.Windows.Forms.PictureBox picExtension;
        private System.Windows.Forms.PictureBox picException;
        private System.Windows.Forms.PictureBox picMail;
        private System.Windows.Forms.PictureBox picPassword;
        private System.Windows.Forms.PictureBox picSchedule;
        private System.Windows.Forms.PictureBox picConnect;

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MLWChildControl04Class));
            this.mlwScheduleDataGrid1 = new System.Windows.Forms.DataGridView();
            this.ScheduleID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ScheduleContent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PastExecDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imageList04 = new System.Windows.Forms.ImageList(this.components);
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.tabPridazoDataBaseSetting = new System.Windows.Forms.TabPage();
            this.pnlPridazoDataBaseSetting = new System.Windows.Forms.Panel();
            this.lblNotInstalledMsg = new System.Windows.Forms.Label();
            this.prgStatus = new System.Windows.Forms.ProgressBar();
            this.btnSetBackupTarget = new System.Windows.Forms.Button();
            this.lblYear = new System.Windows.Forms.Label();
            this.lblPridazoCommonInfoCheckedItem = new System.Windows.Forms.Label();
            this.lblPridazoDataBaseSetting1 = new System.Windows.Forms.Label();
            this.btnPridazoDataBaseSettingOption = new System.Windows.Forms.Button();
            this.linePridazoDataBaseSetting1 = new System.Windows.Forms.GroupBox();
            this.lblSystemGroup = new System.Windows.Forms.Label();
            this.lblBaseYear = new System.Windows.Forms.Label();
            this.cmbBaseYear = new System.Windows.Forms.ComboBox();
            this.cmbSystemGroup = new System.Windows.Forms.ComboBox();
            this.lblStatusMessage = new System.Windows.Forms.Label();
            this.lvPridazoCommonInfo = new System.Windows.Forms.ListView();
            this.chSysName = new System.Windows.Forms.ColumnHeader();
            this.chSimpleName = new System.Windows.Forms.ColumnHeader();
            this.chDataCode = new System.Windows.Forms.ColumnHeader();
            this.chYear = new System.Windows.Forms.ColumnHeader();
            this.chMasInterval = new System.Windows.Forms.ColumnHeader();
            this.chDataType = new System.Windows.Forms.ColumnHeader();
            this.pnlPridazoDataBaseSettingOption = new System.Windows.Forms.Panel();
            this.grpPridazoDataBaseSettingOption = new System.Windows.Forms.GroupBox();
            this.chkAutoAdd = new System.Windows.Forms.CheckBox();
            this.chkStopDataBase = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.scheduleListMenuAdd = new System.Windows.Forms.MenuItem();
            this.scheduleListMenuEdit = new System.Windows.Forms.MenuItem();
            this.scheduleListMenuDelete = new System.Windows.Forms.MenuItem();
            this.scheduleListMenu = new System.Windows.Forms.ContextMenu();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.helpProvider2 = new System.Windows.Forms.HelpProvider();
            this.element1BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnExceptSetting = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnMailSetting = new System.Windows.Forms.Button();
            this.btnPridazoServiceSetting = new System.Windows.Forms.Button();
            this.btnScheduleSetting = new System.Windows.Forms.Button();
            this.btnPasswordSetting = new System.Windows.Forms.Button();
            this.btnExtensionSetting = new System.Windows.Forms.Button();
            this.btnBackupSetting = new System.Windows.Forms.Button();
            this.btnConnectSetting = new System.Windows.Forms.Button();
            this.pnlConnectSetting = new System.Windows.Forms.Panel();
            this.lblProxyServer = new System.Windows.Forms.Label();
            this.lblNetwork = new System.Windows.Forms.Label();
            this.lblSerialCode = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtProxyPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtProxyUser = new System.Windows.Forms.TextBox();
            this.lblGuiRetry2 = new System.Windows.Forms.Label();
            this.verticalLine1 = new System.Windows.Forms.GroupBox();
            this.lblGuiRetry3 = new System.Windows.Forms.Label();
            this.txtGuiRetry = new System.Windows.Forms.TextBox();
            this.lblGuiRetry1 = new System.Windows.Forms.Label();
            this.lblCommit1 = new System.Windows.Forms.Label();
            this.lblCommit2 = new System.Windows.Forms.Label();
            this.txtCommit = new System.Windows.Forms.TextBox();
            this.lineProxyServer = new System.Windows.Forms.GroupBox();
            this.lineNetwork = new System.Windows.Forms.GroupBox();
            this.lineSerialCode = new System.Windows.Forms.GroupBox();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.lblHyphen1 = new System.Windows.Forms.Label();
            this.txtSerial1 = new System.Windows.Forms.TextBox();
            this.lblSetSerialCode = new System.Windows.Forms.Label();
            this.btnChangeSerialCode = new System.Windows.Forms.Button();
            this.txtSerial4 = new System.Windows.Forms.TextBox();
            this.lblHyphen3 = new System.Windows.Forms.Label();
            this.txtSerial3 = new System.Windows.Forms.TextBox();
            this.lblHyphen2 = new System.Windows.Forms.Label();
            this.txtSerial2 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtRetry = new System.Windows.Forms.TextBox();
            this.txtTimeOut = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblRetry2 = new System.Windows.Forms.Label();
            this.lblInterval2 = new System.Windows.Forms.Label();
            this.lblRetry3 = new System.Windows.Forms.Label();
            this.chkSSLUse = new System.Windows.Forms.CheckBox();
            this.lblInterval1 = new System.Windows.Forms.Label();
            this.lblRetry1 = new System.Windows.Forms.Label();
            this.txtInterval = new System.Windows.Forms.TextBox();
            this.txtSplit = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.chkProxyUse = new System.Windows.Forms.CheckBox();
            this.btnGetBrowserSetting = new System.Windows.Forms.Button();
            this.txtHost = new System.Windows.Forms.TextBox();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.lblHost = new System.Windows.Forms.Label();
            this.pnlBackupFolderSetting = new System.Windows.Forms.Panel();
            this.chkDriveCheck = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tvBackupSetting1 = new MLWTreeViewEx();
            this.lvBackupSetting1 = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnSize = new System.Windows.Forms.ColumnHeader();
            this.columnModified = new System.Windows.Forms.ColumnHeader();
            this.pnlExtensionSetting = new System.Windows.Forms.Panel();
            this.btnRefBeforeExecPath = new System.Windows.Forms.Button();
            this.btnRefAfterExecPath = new System.Windows.Forms.Button();
            this.btnRefTempDir = new System.Windows.Forms.Button();
            this.lblExt3 = new System.Windows.Forms.Label();
            this.lblExt2 = new System.Windows.Forms.Label();
            this.lblExt1 = new System.Windows.Forms.Label();
            this.chkAutoShutdown = new System.Windows.Forms.CheckBox();
            this.chkSkipUnfinish = new System.Windows.Forms.CheckBox();
            this.cmbArchiveMode = new System.Windows.Forms.ComboBox();
            this.lblArchiveModeTitle = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.chkRunNotify = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.chkRestartWebDAV = new System.Windows.Forms.CheckBox();
            this.chkVerification = new System.Windows.Forms.CheckBox();
            this.lineExt3 = new System.Windows.Forms.GroupBox();
            this.lineExt2 = new System.Windows.Forms.GroupBox();
            this.txtKeepGenerations = new System.Windows.Forms.TextBox();
            this.lineExt1 = new System.Windows.Forms.GroupBox();
            this.lblReportSaveDateMax = new System.Windows.Forms.Label();
            this.txtReportSaveDateMax = new System.Windows.Forms.TextBox();
            this.lblReportSaveDateMaxTitle = new System.Windows.Forms.Label();
            this.lblReportLineMax = new System.Windows.Forms.Label();
            this.txtReportLineMax = new System.Windows.Forms.TextBox();
            this.lblReportLineMaxTitle = new System.Windows.Forms.Label();
            this.lblKeepGeneration = new System.Windows.Forms.Label();
            this.lblKeepGenerationsTitle = new System.Windows.Forms.Label();
            this.chkVersionCheck = new System.Windows.Forms.CheckBox();
            this.lblAfterExecFile = new System.Windows.Forms.Label();
            this.lblBeforeExecFile = new System.Windows.Forms.Label();
            this.txtAfterExecPath = new System.Windows.Forms.TextBox();
            this.txtBeforeExecPath = new System.Windows.Forms.TextBox();
            this.lblWorkFolder = new System.Windows.Forms.Label();
            this.txtTempDir = new System.Windows.Forms.TextBox();
            this.txtRestartDelayTime = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.pnlPasswordSetting = new System.Windows.Forms.Panel();
            this.btnChangePassword = new System.Windows.Forms.Button();
            this.chkUsePassword = new System.Windows.Forms.CheckBox();
            this.lblPasswordSetting1 = new System.Windows.Forms.Label();
            this.linePasswordSetting1 = new System.Windows.Forms.GroupBox();
            this.pnlScheduleSetting = new System.Windows.Forms.Panel();
            this.btnDeleteSchedule = new System.Windows.Forms.Button();
            this.btnAddSchedule = new System.Windows.Forms.Button();
            this.btnEditSchedule = new System.Windows.Forms.Button();
            this.lblScheduleTitle = new System.Windows.Forms.Label();
            this.lineScheduleSetting1 = new System.Windows.Forms.GroupBox();
            this.lblScheduleNoItem = new System.Windows.Forms.Label();
            this.pnlPridazoServiceSetting = new System.Windows.Forms.Panel();
            this.chkTrashTxdx = new System.Windows.Forms.CheckBox();
            this.chkServiceTxdx = new System.Windows.Forms.CheckBox();
            this.chkServiceMlxDx = new System.Windows.Forms.CheckBox();
            this.chkTrashTxp = new System.Windows.Forms.CheckBox();
            this.chkServiceTxp = new System.Windows.Forms.CheckBox();
            this.chkServiceMlxPlus = new System.Windows.Forms.CheckBox();
            this.chkTrashNxt = new System.Windows.Forms.CheckBox();
            this.chkServiceNxt = new System.Windows.Forms.CheckBox();
            this.chkServiceVkz = new System.Windows.Forms.CheckBox();
            this.chkTrashNxi = new System.Windows.Forms.CheckBox();
            this.chkServiceNxi = new System.Windows.Forms.CheckBox();
            this.chkServiceMlx = new System.Windows.Forms.CheckBox();
            this.chkTrashNxk = new System.Windows.Forms.CheckBox();
            this.chkServiceNxk = new System.Windows.Forms.CheckBox();
            this.chkTrashNxj = new System.Windows.Forms.CheckBox();
            this.chkServiceNxj = new System.Windows.Forms.CheckBox();
            this.chkServiceNad = new System.Windows.Forms.CheckBox();
            this.chkServiceNmb = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chkServiceAdb = new System.Windows.Forms.CheckBox();
            this.chkServiceMlb = new System.Windows.Forms.CheckBox();
            this.chkServiceNvk = new System.Windows.Forms.CheckBox();
            this.chkServiceIck = new System.Windows.Forms.CheckBox();
            this.chkServiceAlk = new System.Windows.Forms.CheckBox();
            this.chkServiceAlj = new System.Windows.Forms.CheckBox();
            this.chkServiceNvj = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnlMailSetting = new System.Windows.Forms.Panel();
            this.cmbLinkDay = new System.Windows.Forms.ComboBox();
            this.lkbMailHelpLink = new System.Windows.Forms.LinkLabel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtEMailUnExecTerm = new System.Windows.Forms.TextBox();
            this.chkEMailFlagUnExec = new System.Windows.Forms.CheckBox();
            this.chkEMailFlagBackupComplete = new System.Windows.Forms.CheckBox();
            this.chkEMailFlagBackupError = new System.Windows.Forms.CheckBox();
            this.chkEMailFlagNews = new System.Windows.Forms.CheckBox();
            this.chkEMailFlagWarning = new System.Windows.Forms.CheckBox();
            this.btnEMailTest = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.chkEMailUse = new System.Windows.Forms.CheckBox();
            this.txtEMailAddress = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.chkLogViewFlag = new System.Windows.Forms.CheckBox();
            this.pnlExceptSetting = new System.Windows.Forms.Panel();
            this.lblExceptSetting = new System.Windows.Forms.Label();
            this.btnExceptRegularExpDetail = new System.Windows.Forms.Button();
            this.chkExceptRegularExp = new System.Windows.Forms.CheckBox();
            this.btnExceptExtentionDetail = new System.Windows.Forms.Button();
            this.chkExceptExtention = new System.Windows.Forms.CheckBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.dataSet1 = new PRIDAZO.AlnoRo.Controls.Dataset1();
            this.ScDataSet = new PRIDAZO.AlnoRo.Controls.Dataset1();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlTab = new System.Windows.Forms.Panel();
            this.picBackup = new System.Windows.Forms.PictureBox();
            this.picDataBase = new System.Windows.Forms.PictureBox();
            this.picExtension = new System.Windows.Forms.PictureBox();
            this.picException = new System.Windows.Forms.PictureBox();
            this.picMail = new System.Windows.Forms.PictureBox();
            this.picPassword = new System.Windows.Forms.PictureBox();
            this.picSchedule = new System.Windows.Forms.PictureBox();
            this.picConnect = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.mlwScheduleDataGrid1)).BeginInit();
            this.tabPridazoDataBaseSetting.SuspendLayout();
            this.pnlPridazoDataBaseSetting.SuspendLayout();
            this.pnlPridazoDataBaseSettingOption.SuspendLayout();
            this.grpPridazoDataBaseSettingOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.element1BindingSource)).BeginInit();
            this.pnlConnectSetting.SuspendLayout();
            this.pnlBackupFolderSetting.SuspendLayout();
            this.pnlExtensionSetting.SuspendLayout();
            this.pnlPasswordSetting.SuspendLayout();
            this.pnlScheduleSetting.SuspendLayout();
            this.pnlPridazoServiceSetting.SuspendLayout();
            this.pnlMailSetting.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.pnlExceptSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScDataSet)).BeginInit();
            this.pnlTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBackup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDataBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picExtension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picException)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSchedule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picConnect)).BeginInit();
            this.SuspendLayout();
            // 
            // mlwScheduleDataGrid1
            // 
            this.mlwScheduleDataGrid1.AllowUserToAddRows = false;
            this.mlwScheduleDataGrid1.AllowUserToDeleteRows = false;
            this.mlwScheduleDataGrid1.AllowUserToResizeRows = false;
            this.mlwScheduleDataGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mlwScheduleDataGrid1.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mlwScheduleDataGrid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.mlwScheduleDataGrid1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ScheduleID,
            this.ScheduleContent,
            this.PastExecDate});
            this.mlwScheduleDataGrid1.EnableHeadersVisualStyles = false;
            this.mlwScheduleDataGrid1.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.mlwScheduleDataGrid1.Location = new System.Drawing.Point(192, 44);
            this.mlwScheduleDataGrid1.MultiSelect = false;
            this.mlwScheduleDataGrid1.Name = "mlwScheduleDataGrid1";
            this.mlwScheduleDataGrid1.ReadOnly = true;
            this.mlwScheduleDataGrid1.RowHeadersVisible = false;
            this.mlwScheduleDataGrid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mlwScheduleDataGrid1.Size = new System.Drawing.Size(553, 400);
            this.mlwScheduleDataGrid1.TabIndex = 4;
            this.mlwScheduleDataGrid1.TabStop = false;
            this.mlwScheduleDataGrid1.CurrentCellChanged += new System.EventHandler(this.mlwScheduleDataGrid1_CurrentCellChanged);
            this.mlwScheduleDataGrid1.DoubleClick += new System.EventHandler(this.mlwScheduleDataGrid1_DoubleClick);
            // 
            // ScheduleID
            // 
            this.ScheduleID.HeaderText = "スケジュールID";
            this.ScheduleID.Name = "ScheduleID";
            this.ScheduleID.ReadOnly = true;
            // 
            // ScheduleContent
            // 
            this.ScheduleContent.HeaderText = "スケジュール内容";
            this.ScheduleContent.Name = "ScheduleContent";
            this.ScheduleContent.ReadOnly = true;
            this.ScheduleContent.Width = 400;
            // 
            // PastExecDate
            // 
            this.PastExecDate.HeaderText = "前回の実行日時";
            this.PastExecDate.Name = "PastExecDate";
            this.PastExecDate.ReadOnly = true;
            this.PastExecDate.Width = 210;
            // 
            // imageList04
            // 
            this.imageList04.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList04.ImageStream")));
            this.imageList04.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList04.Images.SetKeyName(0, "00_connect.bmp");
            this.imageList04.Images.SetKeyName(1, "01_backup.bmp");
            this.imageList04.Images.SetKeyName(2, "01_backup_drive.png");
            this.imageList04.Images.SetKeyName(3, "01_backup_file.png");
            this.imageList04.Images.SetKeyName(4, "01_backup_folderclose.png");
            this.imageList04.Images.SetKeyName(5, "01_backup_folderopen.png");
            this.imageList04.Images.SetKeyName(6, "02_extention.bmp");
            this.imageList04.Images.SetKeyName(7, "03_password.bmp");
            this.imageList04.Images.SetKeyName(8, "04_schedule.bmp");
            this.imageList04.Images.SetKeyName(9, "05_mjsdb.ico");
            this.imageList04.Images.SetKeyName(10, "06_mail.ico");
            this.imageList04.Images.SetKeyName(11, "except.ico");
            this.imageList04.Images.SetKeyName(12, "01_network_drive.png");
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.DataGrid = null;
            this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "スケジュールID";
            this.dataGridTextBoxColumn1.MappingName = "ID";
            this.dataGridTextBoxColumn1.Width = 75;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            this.dataGridTextBoxColumn2.HeaderText = "スケジュール内容";
            this.dataGridTextBoxColumn2.MappingName = "Name";
            this.dataGridTextBoxColumn2.Width = 200;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.FormatInfo = null;
            this.dataGridTextBoxColumn3.HeaderText = "次回の実行予定日時";
            this.dataGridTextBoxColumn3.MappingName = "PreDateTime";
            this.dataGridTextBoxColumn3.Width = 120;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.FormatInfo = null;
            this.dataGridTextBoxColumn4.HeaderText = "前回の実行日時";
            this.dataGridTextBoxColumn4.MappingName = "EpiDateTime";
            this.dataGridTextBoxColumn4.Width = 120;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.Format = "";
            this.dataGridTextBoxColumn5.FormatInfo = null;
            this.dataGridTextBoxColumn5.HeaderText = "ステータス";
            this.dataGridTextBoxColumn5.MappingName = "Status";
            this.dataGridTextBoxColumn5.Width = 75;
            // 
            // tabPridazoDataBaseSetting
            // 
            this.tabPridazoDataBaseSetting.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPridazoDataBaseSetting.Controls.Add(this.pnlPridazoDataBaseSetting);
            this.tabPridazoDataBaseSetting.Controls.Add(this.pnlPridazoDataBaseSettingOption);
            this.tabPridazoDataBaseSetting.ImageIndex = 1;
            this.tabPridazoDataBaseSetting.Location = new System.Drawing.Point(4, 23);
            this.tabPridazoDataBaseSetting.Name = "tabPridazoDataBaseSetting";
            this.tabPridazoDataBaseSetting.Size = new System.Drawing.Size(774, 447);
            this.tabPridazoDataBaseSetting.TabIndex = 4;
            this.tabPridazoDataBaseSetting.Text = "PRIDAZO データベース設定";
            // 
            // pnlPridazoDataBaseSetting
            // 
            this.pnlPridazoDataBaseSetting.Controls.Add(this.lblNotInstalledMsg);
            this.pnlPridazoDataBaseSetting.Controls.Add(this.prgStatus);
            this.pnlPridazoDataBaseSetting.Controls.Add(this.btnSetBackupTarget);
            this.pnlPridazoDataBaseSetting.Controls.Add(this.lblYear);
            this.pnlPridazoDataBaseSetting.Controls.Add(this.lblPridazoCommonInfoCheckedItem);
            this.pnlPridazoDataBaseSetting.Controls.Add(this.lblPridazoDataBaseSetting1);
            this.pnlPridazoDataBaseSetting.Controls.Add(this.btnPridazoDataBaseSettingOption);
            this.pnlPridazoDataBaseSetting.Controls.Add(this.linePridazoDataBaseSetting1);
            this.pnlPridazoDataBaseSetting.Controls.Add(this.lblSystemGroup);
            this.pnlPridazoDataBaseSetting.Controls.Add(this.lblBaseYear);
            this.pnlPridazoDataBaseSetting.Controls.Add(this.cmbBaseYear);
            this.pnlPridazoDataBaseSetting.Controls.Add(this.cmbSystemGroup);
            this.pnlPridazoDataBaseSetting.Controls.Add(this.lblStatusMessage);
            this.pnlPridazoDataBaseSetting.Controls.Add(this.lvPridazoCommonInfo);
            this.pnlPridazoDataBaseSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPridazoDataBaseSetting.Location = new System.Drawing.Point(0, 0);
            this.pnlPridazoDataBaseSetting.Name = "pnlPridazoDataBaseSetting";
            this.pnlPridazoDataBaseSetting.Size = new System.Drawing.Size(774, 375);
            this.pnlPridazoDataBaseSetting.TabIndex = 0;
            // 
            // lblNotInstalledMsg
            // 
            this.lblNotInstalledMsg.BackColor = System.Drawing.SystemColors.Window;
            this.lblNotInstalledMsg.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblNotInstalledMsg.Location = new System.Drawing.Point(16, 184);
            this.lblNotInstalledMsg.Name = "lblNotInstalledMsg";
            this.lblNotInstalledMsg.Size = new System.Drawing.Size(744, 54);
            this.lblNotInstalledMsg.TabIndex = 0;
            this.lblNotInstalledMsg.Text = "ACELINK Navi が インストールされていません。";
            this.lblNotInstalledMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNotInstalledMsg.Visible = false;
            // 
            // prgStatus
            // 
            this.prgStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.prgStatus.Location = new System.Drawing.Point(160, 356);
            this.prgStatus.Name = "prgStatus";
            this.prgStatus.Size = new System.Drawing.Size(400, 12);
            this.prgStatus.TabIndex = 0;
            this.prgStatus.Visible = false;
            // 
            // btnSetBackupTarget
            // 
            this.btnSetBackupTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSetBackupTarget.Enabled = false;
            this.btnSetBackupTarget.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetBackupTarget.Location = new System.Drawing.Point(608, 345);
            this.btnSetBackupTarget.Name = "btnSetBackupTarget";
            this.btnSetBackupTarget.Size = new System.Drawing.Size(152, 23);
            this.btnSetBackupTarget.TabIndex = 8;
            this.btnSetBackupTarget.Text = "バックアップ対象に設定(&S)";
            this.btnSetBackupTarget.Click += new System.EventHandler(this.btnSetBackupTarget_Click);
            // 
            // lblYear
            // 
            this.lblYear.AutoSize = true;
            this.lblYear.Location = new System.Drawing.Point(294, 35);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new System.Drawing.Size(17, 12);
            this.lblYear.TabIndex = 0;
            this.lblYear.Text = "年";
            this.lblYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPridazoCommonInfoCheckedItem
            // 
            this.lblPridazoCommonInfoCheckedItem.AutoSize = true;
            this.lblPridazoCommonInfoCheckedItem.Location = new System.Drawing.Point(656, 35);
            this.lblPridazoCommonInfoCheckedItem.Name = "lblPridazoCommonInfoCheckedItem";
            this.lblPridazoCommonInfoCheckedItem.Size = new System.Drawing.Size(99, 12);
            this.lblPridazoCommonInfoCheckedItem.TabIndex = 0;
            this.lblPridazoCommonInfoCheckedItem.Text = "選択件数 : 25/100";
            this.lblPridazoCommonInfoCheckedItem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblPridazoCommonInfoCheckedItem.Visible = false;
            // 
            // lblPridazoDataBaseSetting1
            // 
            this.lblPridazoDataBaseSetting1.AutoSize = true;
            this.lblPridazoDataBaseSetting1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblPridazoDataBaseSetting1.Location = new System.Drawing.Point(32, 11);
            this.lblPridazoDataBaseSetting1.Name = "lblPridazoDataBaseSetting1";
            this.lblPridazoDataBaseSetting1.Size = new System.Drawing.Size(113, 12);
            this.lblPridazoDataBaseSetting1.TabIndex = 0;
            this.lblPridazoDataBaseSetting1.Text = "PRIDAZO データベース設定";
            this.lblPridazoDataBaseSetting1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnPridazoDataBaseSettingOption
            // 
            this.btnPridazoDataBaseSettingOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPridazoDataBaseSettingOption.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPridazoDataBaseSettingOption.Location = new System.Drawing.Point(16, 345);
            this.btnPridazoDataBaseSettingOption.Name = "btnPridazoDataBaseSettingOption";
            this.btnPridazoDataBaseSettingOption.Size = new System.Drawing.Size(100, 23);
            this.btnPridazoDataBaseSettingOption.TabIndex = 3;
            this.btnPridazoDataBaseSettingOption.Text = "オプション(&O) ≫";
            this.btnPridazoDataBaseSettingOption.Click += new System.EventHandler(this.btnPridazoDataBaseSettingOption_Click);
            // 
            // linePridazoDataBaseSetting1
            // 
            this.linePridazoDataBaseSetting1.Location = new System.Drawing.Point(19, 16);
            this.linePridazoDataBaseSetting1.Name = "linePridazoDataBaseSetting1";
            this.linePridazoDataBaseSetting1.Size = new System.Drawing.Size(734, 3);
            this.linePridazoDataBaseSetting1.TabIndex = 0;
            this.linePridazoDataBaseSetting1.TabStop = false;
            // 
            // lblSystemGroup
            // 
            this.lblSystemGroup.AutoSize = true;
            this.lblSystemGroup.Location = new System.Drawing.Point(16, 35);
            this.lblSystemGroup.Name = "lblSystemGroup";
            this.lblSystemGroup.Size = new System.Drawing.Size(67, 12);
            this.lblSystemGroup.TabIndex = 0;
            this.lblSystemGroup.Text = "システム分類";
            this.lblSystemGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBaseYear
            // 
            this.lblBaseYear.AutoSize = true;
            this.lblBaseYear.Location = new System.Drawing.Point(195, 35);
            this.lblBaseYear.Name = "lblBaseYear";
            this.lblBaseYear.Size = new System.Drawing.Size(29, 12);
            this.lblBaseYear.TabIndex = 0;
            this.lblBaseYear.Text = "年度";
            this.lblBaseYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbBaseYear
            // 
            this.cmbBaseYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaseYear.Enabled = false;
            this.cmbBaseYear.Location = new System.Drawing.Point(230, 32);
            this.cmbBaseYear.Name = "cmbBaseYear";
            this.cmbBaseYear.Size = new System.Drawing.Size(60, 20);
            this.cmbBaseYear.TabIndex = 1;
            this.cmbBaseYear.SelectedIndexChanged += new System.EventHandler(this.cmbBaseYear_SelectedIndexChanged);
            this.cmbBaseYear.SelectionChangeCommitted += new System.EventHandler(this.cmbBaseYear_SelectionChangeCommitted);
            // 
            // cmbSystemGroup
            // 
            this.cmbSystemGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSystemGroup.Location = new System.Drawing.Point(91, 32);
            this.cmbSystemGroup.MaxDropDownItems = 4;
            this.cmbSystemGroup.Name = "cmbSystemGroup";
            this.cmbSystemGroup.Size = new System.Drawing.Size(90, 20);
            this.cmbSystemGroup.TabIndex = 0;
            this.cmbSystemGroup.SelectionChangeCommitted += new System.EventHandler(this.cmbSystemGroup_SelectionChangeCommitted);
            // 
            // lblStatusMessage
            // 
            this.lblStatusMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblStatusMessage.AutoSize = true;
            this.lblStatusMessage.Location = new System.Drawing.Point(160, 341);
            this.lblStatusMessage.Name = "lblStatusMessage";
            this.lblStatusMessage.Size = new System.Drawing.Size(145, 12);
            this.lblStatusMessage.TabIndex = 0;
            this.lblStatusMessage.Text = "MJSデータベースに接続中･･･";
            this.lblStatusMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblStatusMessage.Visible = false;
            // 
            // lvPridazoCommonInfo
            // 
            this.lvPridazoCommonInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPridazoCommonInfo.CheckBoxes = true;
            this.lvPridazoCommonInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSysName,
            this.chSimpleName,
            this.chDataCode,
            this.chYear,
            this.chMasInterval,
            this.chDataType});
            this.lvPridazoCommonInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lvPridazoCommonInfo.FullRowSelect = true;
            this.lvPridazoCommonInfo.HideSelection = false;
            this.lvPridazoCommonInfo.Location = new System.Drawing.Point(6, 64);
            this.lvPridazoCommonInfo.Name = "lvPridazoCommonInfo";
            this.lvPridazoCommonInfo.Size = new System.Drawing.Size(764, 272);
            this.lvPridazoCommonInfo.TabIndex = 2;
            this.lvPridazoCommonInfo.UseCompatibleStateImageBehavior = false;
            this.lvPridazoCommonInfo.View = System.Windows.Forms.View.Details;
            this.lvPridazoCommonInfo.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPridazoCommonInfo_ColumnClick);
            this.lvPridazoCommonInfo.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvPridazoCommonInfo_ItemCheck);
            // 
            // chSysName
            // 
            this.chSysName.Text = "システム名";
            this.chSysName.Width = 143;
            // 
            // chSimpleName
            // 
            this.chSimpleName.Text = "データ名称";
            this.chSimpleName.Width = 308;
            // 
            // chDataCode
            // 
            this.chDataCode.Text = "コード";
            this.chDataCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chDataCode.Width = 50;
            // 
            // chYear
            // 
            this.chYear.Text = "年度";
            this.chYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chYear.Width = 47;
            // 
            // chMasInterval
            // 
            this.chMasInterval.Text = "期間";
            this.chMasInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chMasInterval.Width = 101;
            // 
            // chDataType
            // 
            this.chDataType.Text = "データ区分";
            this.chDataType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chDataType.Width = 111;
            // 
            // pnlPridazoDataBaseSettingOption
            // 
            this.pnlPridazoDataBaseSettingOption.Controls.Add(this.grpPridazoDataBaseSettingOption);
            this.pnlPridazoDataBaseSettingOption.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPridazoDataBaseSettingOption.Location = new System.Drawing.Point(0, 375);
            this.pnlPridazoDataBaseSettingOption.Name = "pnlPridazoDataBaseSettingOption";
            this.pnlPridazoDataBaseSettingOption.Size = new System.Drawing.Size(774, 72);
            this.pnlPridazoDataBaseSettingOption.TabIndex = 0;
            this.pnlPridazoDataBaseSettingOption.Visible = false;
            // 
            // grpPridazoDataBaseSettingOption
            // 
            this.grpPridazoDataBaseSettingOption.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpPridazoDataBaseSettingOption.Controls.Add(this.chkAutoAdd);
            this.grpPridazoDataBaseSettingOption.Controls.Add(this.chkStopDataBase);
            this.grpPridazoDataBaseSettingOption.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpPridazoDataBaseSettingOption.Location = new System.Drawing.Point(8, -3);
            this.grpPridazoDataBaseSettingOption.Name = "grpPridazoDataBaseSettingOption";
            this.grpPridazoDataBaseSettingOption.Size = new System.Drawing.Size(758, 67);
            this.grpPridazoDataBaseSettingOption.TabIndex = 0;
            this.grpPridazoDataBaseSettingOption.TabStop = false;
            // 
            // chkAutoAdd
            // 
            this.chkAutoAdd.Checked = true;
            this.chkAutoAdd.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkAutoAdd.Location = new System.Drawing.Point(16, 42);
            this.chkAutoAdd.Name = "chkAutoAdd";
            this.chkAutoAdd.Size = new System.Drawing.Size(320, 16);
            this.chkAutoAdd.TabIndex = 5;
            this.chkAutoAdd.Text = "データベースが追加された場合にバックアップ対象に追加する(&A)";
            this.chkAutoAdd.CheckedChanged += new System.EventHandler(this.chkAutoAdd_CheckedChanged);
            this.chkAutoAdd.Leave += new System.EventHandler(this.chkAutoAdd_Leave);
            // 
            // chkStopDataBase
            // 
            this.chkStopDataBase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkStopDataBase.Checked = true;
            this.chkStopDataBase.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkStopDataBase.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkStopDataBase.Location = new System.Drawing.Point(16, 16);
            this.chkStopDataBase.Name = "chkStopDataBase";
            this.chkStopDataBase.Size = new System.Drawing.Size(256, 16);
            this.chkStopDataBase.TabIndex = 4;
            this.chkStopDataBase.Text = "バックアップ中はデータベースエンジンを停止する(&S)";
            this.chkStopDataBase.CheckedChanged += new System.EventHandler(this.chkStopDataBase_CheckedChanged);
            this.chkStopDataBase.Leave += new System.EventHandler(this.chkStopDataBase_Leave);
            // 
            // scheduleListMenuAdd
            // 
            this.scheduleListMenuAdd.Index = 0;
            this.scheduleListMenuAdd.Text = "スケジュールを追加(&A)...";
            this.scheduleListMenuAdd.Click += new System.EventHandler(this.scheduleListMenuAdd_Click);
            // 
            // scheduleListMenuEdit
            // 
            this.scheduleListMenuEdit.Index = 1;
            this.scheduleListMenuEdit.Text = "スケジュールを編集(&E)...";
            this.scheduleListMenuEdit.Click += new System.EventHandler(this.scheduleListMenuEdit_Click);
            // 
            // scheduleListMenuDelete
            // 
            this.scheduleListMenuDelete.Index = 2;
            this.scheduleListMenuDelete.Text = "スケジュールを削除(&D)";
            this.scheduleListMenuDelete.Click += new System.EventHandler(this.scheduleListMenuDelete_Click);
            // 
            // scheduleListMenu
            // 
            this.scheduleListMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.scheduleListMenuAdd,
            this.scheduleListMenuEdit,
            this.scheduleListMenuDelete});
            this.scheduleListMenu.Popup += new System.EventHandler(this.scheduleListMenu_Popup);
            // 
            // element1BindingSource
            // 
            this.element1BindingSource.DataMember = "element1";
            // 
            // btnExceptSetting
            // 
            this.btnExceptSetting.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnExceptSetting.FlatAppearance.BorderSize = 0;
            this.btnExceptSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnExceptSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExceptSetting.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnExceptSetting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnExceptSetting.ImageKey = "sub_tab_no_hover_whbg.png";
            this.btnExceptSetting.ImageList = this.imageList1;
            this.btnExceptSetting.Location = new System.Drawing.Point(672, 0);
            this.btnExceptSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnExceptSetting.Name = "btnExceptSetting";
            this.btnExceptSetting.Size = new System.Drawing.Size(96, 30);
            this.btnExceptSetting.TabIndex = 107;
            this.btnExceptSetting.TabStop = false;
            this.btnExceptSetting.Text = "     例外設定";
            this.btnExceptSetting.UseVisualStyleBackColor = true;
            this.btnExceptSetting.Click += new System.EventHandler(this.btnExceptSetting_Click);
            this.btnExceptSetting.MouseEnter += new System.EventHandler(this.btnExceptSetting_MouseEnter);
            this.btnExceptSetting.MouseLeave += new System.EventHandler(this.btnExceptSetting_MouseLeave);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "sub_tab_no_hover.png");
            this.imageList1.Images.SetKeyName(1, "sub_tab_current&hover_whbg.png");
            this.imageList1.Images.SetKeyName(2, "sub_tab_pushed_whbg.png");
            // 
            // btnMailSetting
            // 
            this.btnMailSetting.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnMailSetting.FlatAppearance.BorderSize = 0;
            this.btnMailSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMailSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMailSetting.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnMailSetting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnMailSetting.ImageKey = "sub_tab_no_hover_whbg.png";
            this.btnMailSetting.ImageList = this.imageList1;
            this.btnMailSetting.Location = new System.Drawing.Point(576, 0);
            this.btnMailSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnMailSetting.Name = "btnMailSetting";
            this.btnMailSetting.Size = new System.Drawing.Size(96, 30);
            this.btnMailSetting.TabIndex = 106;
            this.btnMailSetting.TabStop = false;
            this.btnMailSetting.Text = "     メール通知";
            this.btnMailSetting.UseVisualStyleBackColor = true;
            this.btnMailSetting.Click += new System.EventHandler(this.btnMailSetting_Click);
            this.btnMailSetting.MouseEnter += new System.EventHandler(this.btnMailSetting_MouseEnter);
            this.btnMailSetting.MouseLeave += new System.EventHandler(this.btnMailSetting_MouseLeave);
            // 
            // btnPridazoServiceSetting
            // 
            this.btnPridazoServiceSetting.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnPridazoServiceSetting.FlatAppearance.BorderSize = 0;
            this.btnPridazoServiceSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPridazoServiceSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPridazoServiceSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPridazoServiceSetting.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnPridazoServiceSetting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnPridazoServiceSetting.ImageKey = "sub_tab_no_hover_whbg.png";
            this.btnPridazoServiceSetting.ImageList = this.imageList1;
            this.btnPridazoServiceSetting.Location = new System.Drawing.Point(480, 0);
            this.btnPridazoServiceSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnPridazoServiceSetting.Name = "btnPridazoServiceSetting";
            this.btnPridazoServiceSetting.Size = new System.Drawing.Size(96, 30);
            this.btnPridazoServiceSetting.TabIndex = 105;
            this.btnPridazoServiceSetting.TabStop = false;
            this.btnPridazoServiceSetting.Text = "     データベース";
            this.btnPridazoServiceSetting.UseVisualStyleBackColor = true;
            this.btnPridazoServiceSetting.Click += new System.EventHandler(this.btnPridazoServiceSetting_Click);
            this.btnPridazoServiceSetting.MouseEnter += new System.EventHandler(this.btnPridazoServiceSetting_MouseEnter);
            this.btnPridazoServiceSetting.MouseLeave += new System.EventHandler(this.btnPridazoServiceSetting_MouseLeave);
            // 
            // btnScheduleSetting
            // 
            this.btnScheduleSetting.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnScheduleSetting.FlatAppearance.BorderSize = 0;
            this.btnScheduleSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnScheduleSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnScheduleSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScheduleSetting.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnScheduleSetting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnScheduleSetting.ImageKey = "sub_tab_no_hover_whbg.png";
            this.btnScheduleSetting.ImageList = this.imageList1;
            this.btnScheduleSetting.Location = new System.Drawing.Point(384, 0);
            this.btnScheduleSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnScheduleSetting.Name = "btnScheduleSetting";
            this.btnScheduleSetting.Size = new System.Drawing.Size(96, 30);
            this.btnScheduleSetting.TabIndex = 104;
            this.btnScheduleSetting.TabStop = false;
            this.btnScheduleSetting.Text = "     スケジュール";
            this.btnScheduleSetting.UseVisualStyleBackColor = true;
            this.btnScheduleSetting.Click += new System.EventHandler(this.btnScheduleSetting_Click);
            this.btnScheduleSetting.MouseEnter += new System.EventHandler(this.btnScheduleSetting_MouseEnter);
            this.btnScheduleSetting.MouseLeave += new System.EventHandler(this.btnScheduleSetting_MouseLeave);
            // 
            // btnPasswordSetting
            // 
            this.btnPasswordSetting.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnPasswordSetting.FlatAppearance.BorderSize = 0;
            this.btnPasswordSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPasswordSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPasswordSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPasswordSetting.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnPasswordSetting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnPasswordSetting.ImageKey = "sub_tab_no_hover_whbg.png";
            this.btnPasswordSetting.ImageList = this.imageList1;
            this.btnPasswordSetting.Location = new System.Drawing.Point(288, 0);
            this.btnPasswordSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnPasswordSetting.Name = "btnPasswordSetting";
            this.btnPasswordSetting.Size = new System.Drawing.Size(96, 30);
            this.btnPasswordSetting.TabIndex = 103;
            this.btnPasswordSetting.TabStop = false;
            this.btnPasswordSetting.Text = "     セキュリティ";
            this.btnPasswordSetting.UseVisualStyleBackColor = true;
            this.btnPasswordSetting.Click += new System.EventHandler(this.btnPasswordSetting_Click);
            this.btnPasswordSetting.MouseEnter += new System.EventHandler(this.btnPasswordSetting_MouseEnter);
            this.btnPasswordSetting.MouseLeave += new System.EventHandler(this.btnPasswordSetting_MouseLeave);
            // 
            // btnExtensionSetting
            // 
            this.btnExtensionSetting.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnExtensionSetting.FlatAppearance.BorderSize = 0;
            this.btnExtensionSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExtensionSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExtensionSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExtensionSetting.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnExtensionSetting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnExtensionSetting.ImageKey = "sub_tab_no_hover_whbg.png";
            this.btnExtensionSetting.ImageList = this.imageList1;
            this.btnExtensionSetting.Location = new System.Drawing.Point(192, 0);
            this.btnExtensionSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnExtensionSetting.Name = "btnExtensionSetting";
            this.btnExtensionSetting.Size = new System.Drawing.Size(96, 30);
            this.btnExtensionSetting.TabIndex = 102;
            this.btnExtensionSetting.TabStop = false;
            this.btnExtensionSetting.Text = "     拡張機能";
            this.btnExtensionSetting.UseVisualStyleBackColor = true;
            this.btnExtensionSetting.Click += new System.EventHandler(this.btnExtensionSetting_Click);
            this.btnExtensionSetting.MouseEnter += new System.EventHandler(this.btnExtensionSetting_MouseEnter);
            this.btnExtensionSetting.MouseLeave += new System.EventHandler(this.btnExtensionSetting_MouseLeave);
            // 
            // btnBackupSetting
            // 
            this.btnBackupSetting.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnBackupSetting.FlatAppearance.BorderSize = 0;
            this.btnBackupSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBackupSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBackupSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackupSetting.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnBackupSetting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnBackupSetting.ImageKey = "(なし)";
            this.btnBackupSetting.ImageList = this.imageList1;
            this.btnBackupSetting.Location = new System.Drawing.Point(96, 0);
            this.btnBackupSetting.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnBackupSetting.Name = "btnBackupSetting";
            this.btnBackupSetting.Size = new System.Drawing.Size(96, 30);
            this.btnBackupSetting.TabIndex = 101;
            this.btnBackupSetting.TabStop = false;
            this.btnBackupSetting.Text = "     バックアップ";
            this.btnBackupSetting.UseVisualStyleBackColor = true;
            this.btnBackupSetting.Click += new System.EventHandler(this.btnBackupSetting_Click);
            this.btnBackupSetting.MouseEnter += new System.EventHandler(this.btnBackupSetting_MouseEnter);
            this.btnBackupSetting.MouseLeave += new System.EventHandler(this.btnBackupSetting_MouseLeave);
            // 
            // btnConnectSetting
            // 
            this.btnConnectSetting.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnConnectSetting.FlatAppearance.BorderSize = 0;
            this.btnConnectSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnConnectSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnConnectSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConnectSetting.Font = new System.Drawing.Font("Meiryo UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnConnectSetting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnConnectSetting.ImageKey = "sub_tab_no_hover_whbg.png";
            this.btnConnectSetting.ImageList = this.imageList1;
            this.btnConnectSetting.Location = new System.Drawing.Point(0, 0);
            this.btnConnectSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnConnectSetting.Name = "btnConnectSetting";
            this.btnConnectSetting.Size = new System.Drawing.Size(96, 30);
            this.btnConnectSetting.TabIndex = 100;
            this.btnConnectSetting.TabStop = false;
            this.btnConnectSetting.Text = "     接続情報";
            this.btnConnectSetting.UseVisualStyleBackColor = true;
            this.btnConnectSetting.Click += new System.EventHandler(this.btnConnectSetting_Click);
            this.btnConnectSetting.Leave += new System.EventHandler(this.btnConnectSetting_MouseLeave);
            this.btnConnectSetting.MouseEnter += new System.EventHandler(this.btnConnectSetting_MouseEnter);
            this.btnConnectSetting.MouseLeave += new System.EventHandler(this.btnConnectSetting_MouseLeave);
            // 
            // pnlConnectSetting
            // 
            this.pnlConnectSetting.Controls.Add(this.lblProxyServer);
            this.pnlConnectSetting.Controls.Add(this.lblNetwork);
            this.pnlConnectSetting.Controls.Add(this.lblSerialCode);
            this.pnlConnectSetting.Controls.Add(this.label4);
            this.pnlConnectSetting.Controls.Add(this.txtProxyPassword);
            this.pnlConnectSetting.Controls.Add(this.label3);
            this.pnlConnectSetting.Controls.Add(this.txtProxyUser);
            this.pnlConnectSetting.Controls.Add(this.lblGuiRetry2);
            this.pnlConnectSetting.Controls.Add(this.verticalLine1);
            this.pnlConnectSetting.Controls.Add(this.lblGuiRetry3);
            this.pnlConnectSetting.Controls.Add(this.txtGuiRetry);
            this.pnlConnectSetting.Controls.Add(this.lblGuiRetry1);
            this.pnlConnectSetting.Controls.Add(this.lblCommit1);
            this.pnlConnectSetting.Controls.Add(this.lblCommit2);
            this.pnlConnectSetting.Controls.Add(this.txtCommit);
            this.pnlConnectSetting.Controls.Add(this.lineProxyServer);
            this.pnlConnectSetting.Controls.Add(this.lineNetwork);
            this.pnlConnectSetting.Controls.Add(this.lineSerialCode);
            this.pnlConnectSetting.Controls.Add(this.btnTestConnection);
            this.pnlConnectSetting.Controls.Add(this.lblHyphen1);
            this.pnlConnectSetting.Controls.Add(this.txtSerial1);
            this.pnlConnectSetting.Controls.Add(this.lblSetSerialCode);
            this.pnlConnectSetting.Controls.Add(this.btnChangeSerialCode);
            this.pnlConnectSetting.Controls.Add(this.txtSerial4);
            this.pnlConnectSetting.Controls.Add(this.lblHyphen3);
            this.pnlConnectSetting.Controls.Add(this.txtSerial3);
            this.pnlConnectSetting.Controls.Add(this.lblHyphen2);
            this.pnlConnectSetting.Controls.Add(this.txtSerial2);
            this.pnlConnectSetting.Controls.Add(this.label6);
            this.pnlConnectSetting.Controls.Add(this.label9);
            this.pnlConnectSetting.Controls.Add(this.txtRetry);
            this.pnlConnectSetting.Controls.Add(this.txtTimeOut);
            this.pnlConnectSetting.Controls.Add(this.label8);
            this.pnlConnectSetting.Controls.Add(this.label7);
            this.pnlConnectSetting.Controls.Add(this.lblRetry2);
            this.pnlConnectSetting.Controls.Add(this.lblInterval2);
            this.pnlConnectSetting.Controls.Add(this.lblRetry3);
            this.pnlConnectSetting.Controls.Add(this.chkSSLUse);
            this.pnlConnectSetting.Controls.Add(this.lblInterval1);
            this.pnlConnectSetting.Controls.Add(this.lblRetry1);
            this.pnlConnectSetting.Controls.Add(this.txtInterval);
            this.pnlConnectSetting.Controls.Add(this.txtSplit);
            this.pnlConnectSetting.Controls.Add(this.lblPort);
            this.pnlConnectSetting.Controls.Add(this.chkProxyUse);
            this.pnlConnectSetting.Controls.Add(this.btnGetBrowserSetting);
            this.pnlConnectSetting.Controls.Add(this.txtHost);
            this.pnlConnectSetting.Controls.Add(this.txtPort);
            this.pnlConnectSetting.Controls.Add(this.lblHost);
            this.pnlConnectSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlConnectSetting.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pnlConnectSetting.Location = new System.Drawing.Point(0, 0);
            this.pnlConnectSetting.Margin = new System.Windows.Forms.Padding(0);
            this.pnlConnectSetting.Name = "pnlConnectSetting";
            this.pnlConnectSetting.Size = new System.Drawing.Size(788, 477);
            this.pnlConnectSetting.TabIndex = 1;
            // 
            // lblProxyServer
            // 
            this.lblProxyServer.AutoSize = true;
            this.lblProxyServer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.lblProxyServer.Location = new System.Drawing.Point(47, 250);
            this.lblProxyServer.Name = "lblProxyServer";
            this.lblProxyServer.Size = new System.Drawing.Size(85, 15);
            this.lblProxyServer.TabIndex = 71;
            this.lblProxyServer.Text = "プロキシサーバー";
            this.lblProxyServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNetwork
            // 
            this.lblNetwork.AutoSize = true;
            this.lblNetwork.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.lblNetwork.Location = new System.Drawing.Point(45, 69);
            this.lblNetwork.Name = "lblNetwork";
            this.lblNetwork.Size = new System.Drawing.Size(59, 15);
            this.lblNetwork.TabIndex = 70;
            this.lblNetwork.Text = "ネットワーク";
            this.lblNetwork.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSerialCode
            // 
            this.lblSerialCode.AutoSize = true;
            this.lblSerialCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.lblSerialCode.Location = new System.Drawing.Point(43, 13);
            this.lblSerialCode.Name = "lblSerialCode";
            this.lblSerialCode.Size = new System.Drawing.Size(69, 15);
            this.lblSerialCode.TabIndex = 69;
            this.lblSerialCode.Text = "シリアルコード";
            this.lblSerialCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(48, 424);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 15);
            this.label4.TabIndex = 24;
            this.label4.Text = "パスワード";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtProxyPassword
            // 
            this.txtProxyPassword.Location = new System.Drawing.Point(128, 421);
            this.txtProxyPassword.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtProxyPassword.MaxLength = 0;
            this.txtProxyPassword.Name = "txtProxyPassword";
            this.txtProxyPassword.Size = new System.Drawing.Size(200, 22);
            this.txtProxyPassword.TabIndex = 66;
            this.txtProxyPassword.UseSystemPasswordChar = true;
            this.txtProxyPassword.TextChanged += new System.EventHandler(this.txtProxyPassword_TextChanged);
            this.txtProxyPassword.Enter += new System.EventHandler(this.txtProxyUser_Enter);
            this.txtProxyPassword.Leave += new System.EventHandler(this.txtProxyUser_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(48, 388);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 15);
            this.label3.TabIndex = 42;
            this.label3.Text = "ユーザーID";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtProxyUser
            // 
            this.txtProxyUser.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtProxyUser.Location = new System.Drawing.Point(128, 384);
            this.txtProxyUser.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtProxyUser.MaxLength = 0;
            this.txtProxyUser.Name = "txtProxyUser";
            this.txtProxyUser.Size = new System.Drawing.Size(200, 22);
            this.txtProxyUser.TabIndex = 65;
            this.txtProxyUser.TextChanged += new System.EventHandler(this.txtProxyUser_TextChanged);
            this.txtProxyUser.Enter += new System.EventHandler(this.txtProxyUser_Enter);
            this.txtProxyUser.Leave += new System.EventHandler(this.txtProxyUser_Leave);
            // 
            // lblGuiRetry2
            // 
            this.lblGuiRetry2.AutoSize = true;
            this.lblGuiRetry2.Location = new System.Drawing.Point(587, 168);
            this.lblGuiRetry2.Name = "lblGuiRetry2";
            this.lblGuiRetry2.Size = new System.Drawing.Size(31, 15);
            this.lblGuiRetry2.TabIndex = 43;
            this.lblGuiRetry2.Text = "最大";
            this.lblGuiRetry2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // verticalLine1
            // 
            this.verticalLine1.Location = new System.Drawing.Point(392, 88);
            this.verticalLine1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.verticalLine1.Name = "verticalLine1";
            this.verticalLine1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.verticalLine1.Size = new System.Drawing.Size(2, 150);
            this.verticalLine1.TabIndex = 64;
            this.verticalLine1.TabStop = false;
            // 
            // lblGuiRetry3
            // 
            this.lblGuiRetry3.AutoSize = true;
            this.lblGuiRetry3.Location = new System.Drawing.Point(700, 168);
            this.lblGuiRetry3.Name = "lblGuiRetry3";
            this.lblGuiRetry3.Size = new System.Drawing.Size(19, 15);
            this.lblGuiRetry3.TabIndex = 45;
            this.lblGuiRetry3.Text = "回";
            this.lblGuiRetry3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtGuiRetry
            // 
            this.txtGuiRetry.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtGuiRetry.Location = new System.Drawing.Point(621, 164);
            this.txtGuiRetry.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtGuiRetry.MaxLength = 7;
            this.txtGuiRetry.Name = "txtGuiRetry";
            this.txtGuiRetry.Size = new System.Drawing.Size(72, 22);
            this.txtGuiRetry.TabIndex = 59;
            this.txtGuiRetry.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtGuiRetry.TextChanged += new System.EventHandler(this.txtGuiRetry_TextChanged);
            this.txtGuiRetry.Enter += new System.EventHandler(this.txtGuiRetry_Enter);
            this.txtGuiRetry.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGuiRetry_KeyPress);
            this.txtGuiRetry.Leave += new System.EventHandler(this.txtGuiRetry_Leave);
            // 
            // lblGuiRetry1
            // 
            this.lblGuiRetry1.AutoSize = true;
            this.lblGuiRetry1.Location = new System.Drawing.Point(437, 168);
            this.lblGuiRetry1.Name = "lblGuiRetry1";
            this.lblGuiRetry1.Size = new System.Drawing.Size(99, 15);
            this.lblGuiRetry1.TabIndex = 46;
            this.lblGuiRetry1.Text = "画面用リトライ回数";
            this.lblGuiRetry1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCommit1
            // 
            this.lblCommit1.AutoSize = true;
            this.lblCommit1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblCommit1.Location = new System.Drawing.Point(437, 131);
            this.lblCommit1.Name = "lblCommit1";
            this.lblCommit1.Size = new System.Drawing.Size(136, 15);
            this.lblCommit1.TabIndex = 48;
            this.lblCommit1.Text = "１度に行うファイルコミット数";
            this.lblCommit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCommit2
            // 
            this.lblCommit2.AutoSize = true;
            this.lblCommit2.Location = new System.Drawing.Point(701, 131);
            this.lblCommit2.Name = "lblCommit2";
            this.lblCommit2.Size = new System.Drawing.Size(41, 15);
            this.lblCommit2.TabIndex = 47;
            this.lblCommit2.Text = "ファイル";
            this.lblCommit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCommit
            // 
            this.txtCommit.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtCommit.Location = new System.Drawing.Point(621, 127);
            this.txtCommit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCommit.MaxLength = 4;
            this.txtCommit.Name = "txtCommit";
            this.txtCommit.Size = new System.Drawing.Size(72, 22);
            this.txtCommit.TabIndex = 58;
            this.txtCommit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCommit.TextChanged += new System.EventHandler(this.txtCommit_TextChanged);
            this.txtCommit.Enter += new System.EventHandler(this.txtCommit_Enter);
            this.txtCommit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCommit_KeyPress);
            this.txtCommit.Leave += new System.EventHandler(this.txtCommit_Leave);
            // 
            // lineProxyServer
            // 
            this.lineProxyServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lineProxyServer.Location = new System.Drawing.Point(27, 258);
            this.lineProxyServer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lineProxyServer.Name = "lineProxyServer";
            this.lineProxyServer.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lineProxyServer.Size = new System.Drawing.Size(726, 4);
            this.lineProxyServer.TabIndex = 44;
            this.lineProxyServer.TabStop = false;
            // 
            // lineNetwork
            // 
            this.lineNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lineNetwork.Location = new System.Drawing.Point(27, 75);
            this.lineNetwork.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lineNetwork.Name = "lineNetwork";
            this.lineNetwork.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lineNetwork.Size = new System.Drawing.Size(726, 4);
            this.lineNetwork.TabIndex = 41;
            this.lineNetwork.TabStop = false;
            // 
            // lineSerialCode
            // 
            this.lineSerialCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lineSerialCode.Location = new System.Drawing.Point(27, 18);
            this.lineSerialCode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lineSerialCode.Name = "lineSerialCode";
            this.lineSerialCode.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lineSerialCode.Size = new System.Drawing.Size(726, 4);
            this.lineSerialCode.TabIndex = 40;
            this.lineSerialCode.TabStop = false;
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTestConnection.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnTestConnection.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnTestConnection.FlatAppearance.BorderSize = 0;
            this.btnTestConnection.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(135)))), ((int)(((byte)(183)))));
            this.btnTestConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestConnection.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnTestConnection.ForeColor = System.Drawing.Color.White;
            this.btnTestConnection.Location = new System.Drawing.Point(536, 353);
            this.btnTestConnection.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(224, 23);
            this.btnTestConnection.TabIndex = 68;
            this.btnTestConnection.Text = "データセンターへのテスト接続を行う(&T)";
            this.btnTestConnection.UseVisualStyleBackColor = false;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            this.btnTestConnection.Paint += new System.Windows.Forms.PaintEventHandler(this.btnTestConnection_Paint);
            // 
            // lblHyphen1
            // 
            this.lblHyphen1.AutoSize = true;
            this.lblHyphen1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHyphen1.Location = new System.Drawing.Point(266, 41);
            this.lblHyphen1.Name = "lblHyphen1";
            this.lblHyphen1.Size = new System.Drawing.Size(20, 14);
            this.lblHyphen1.TabIndex = 38;
            this.lblHyphen1.Text = "－";
            this.lblHyphen1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSerial1
            // 
            this.txtSerial1.Enabled = false;
            this.txtSerial1.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSerial1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.txtSerial1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSerial1.Location = new System.Drawing.Point(210, 34);
            this.txtSerial1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtSerial1.MaxLength = 4;
            this.txtSerial1.Name = "txtSerial1";
            this.txtSerial1.Size = new System.Drawing.Size(54, 25);
            this.txtSerial1.TabIndex = 49;
            // 
            // lblSetSerialCode
            // 
            this.lblSetSerialCode.AutoSize = true;
            this.lblSetSerialCode.Location = new System.Drawing.Point(48, 41);
            this.lblSetSerialCode.Name = "lblSetSerialCode";
            this.lblSetSerialCode.Size = new System.Drawing.Size(140, 15);
            this.lblSetSerialCode.TabIndex = 37;
            this.lblSetSerialCode.Text = "登録されているシリアルコード";
            this.lblSetSerialCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnChangeSerialCode
            // 
            this.btnChangeSerialCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangeSerialCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnChangeSerialCode.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnChangeSerialCode.FlatAppearance.BorderSize = 0;
            this.btnChangeSerialCode.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(135)))), ((int)(((byte)(183)))));
            this.btnChangeSerialCode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangeSerialCode.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnChangeSerialCode.ForeColor = System.Drawing.Color.White;
            this.btnChangeSerialCode.Location = new System.Drawing.Point(536, 35);
            this.btnChangeSerialCode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnChangeSerialCode.Name = "btnChangeSerialCode";
            this.btnChangeSerialCode.Size = new System.Drawing.Size(224, 23);
            this.btnChangeSerialCode.TabIndex = 53;
            this.btnChangeSerialCode.Text = "シリアルコードの変更を行う(&S)";
            this.btnChangeSerialCode.UseVisualStyleBackColor = false;
            this.btnChangeSerialCode.Click += new System.EventHandler(this.btnChangeSerialCode_Click);
            this.btnChangeSerialCode.Paint += new System.Windows.Forms.PaintEventHandler(this.btnChangeSerialCode_Paint);
            // 
            // txtSerial4
            // 
            this.txtSerial4.Enabled = false;
            this.txtSerial4.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSerial4.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.txtSerial4.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSerial4.Location = new System.Drawing.Point(441, 34);
            this.txtSerial4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtSerial4.MaxLength = 4;
            this.txtSerial4.Name = "txtSerial4";
            this.txtSerial4.Size = new System.Drawing.Size(54, 25);
            this.txtSerial4.TabIndex = 52;
            // 
            // lblHyphen3
            // 
            this.lblHyphen3.AutoSize = true;
            this.lblHyphen3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHyphen3.Location = new System.Drawing.Point(420, 41);
            this.lblHyphen3.Name = "lblHyphen3";
            this.lblHyphen3.Size = new System.Drawing.Size(20, 14);
            this.lblHyphen3.TabIndex = 36;
            this.lblHyphen3.Text = "－";
            this.lblHyphen3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSerial3
            // 
            this.txtSerial3.Enabled = false;
            this.txtSerial3.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSerial3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.txtSerial3.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSerial3.Location = new System.Drawing.Point(364, 34);
            this.txtSerial3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtSerial3.MaxLength = 4;
            this.txtSerial3.Name = "txtSerial3";
            this.txtSerial3.Size = new System.Drawing.Size(54, 25);
            this.txtSerial3.TabIndex = 51;
            // 
            // lblHyphen2
            // 
            this.lblHyphen2.AutoSize = true;
            this.lblHyphen2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHyphen2.Location = new System.Drawing.Point(343, 41);
            this.lblHyphen2.Name = "lblHyphen2";
            this.lblHyphen2.Size = new System.Drawing.Size(20, 14);
            this.lblHyphen2.TabIndex = 35;
            this.lblHyphen2.Text = "－";
            this.lblHyphen2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSerial2
            // 
            this.txtSerial2.Enabled = false;
            this.txtSerial2.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSerial2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.txtSerial2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSerial2.Location = new System.Drawing.Point(287, 34);
            this.txtSerial2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtSerial2.MaxLength = 4;
            this.txtSerial2.Name = "txtSerial2";
            this.txtSerial2.Size = new System.Drawing.Size(54, 25);
            this.txtSerial2.TabIndex = 50;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Location = new System.Drawing.Point(48, 135);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(167, 15);
            this.label6.TabIndex = 34;
            this.label6.Text = "転送１ファイルあたりの最大サイズ";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(342, 205);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(33, 15);
            this.label9.TabIndex = 33;
            this.label9.Text = "ミリ秒";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtRetry
            // 
            this.txtRetry.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtRetry.Location = new System.Drawing.Point(263, 166);
            this.txtRetry.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtRetry.MaxLength = 4;
            this.txtRetry.Name = "txtRetry";
            this.txtRetry.Size = new System.Drawing.Size(72, 22);
            this.txtRetry.TabIndex = 56;
            this.txtRetry.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRetry.TextChanged += new System.EventHandler(this.txtRetry_TextChanged);
            this.txtRetry.Enter += new System.EventHandler(this.txtRetry_Enter);
            this.txtRetry.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRetry_KeyPress);
            this.txtRetry.Leave += new System.EventHandler(this.txtRetry_Leave);
            // 
            // txtTimeOut
            // 
            this.txtTimeOut.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtTimeOut.Location = new System.Drawing.Point(263, 202);
            this.txtTimeOut.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtTimeOut.MaxLength = 7;
            this.txtTimeOut.Name = "txtTimeOut";
            this.txtTimeOut.Size = new System.Drawing.Size(72, 22);
            this.txtTimeOut.TabIndex = 57;
            this.txtTimeOut.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTimeOut.TextChanged += new System.EventHandler(this.txtTimeOut_TextChanged);
            this.txtTimeOut.Enter += new System.EventHandler(this.txtTimeOut_Enter);
            this.txtTimeOut.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTimeOut_KeyPress);
            this.txtTimeOut.Leave += new System.EventHandler(this.txtTimeOut_Leave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(46, 208);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(72, 15);
            this.label8.TabIndex = 32;
            this.label8.Text = "タイムアウト値";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(343, 135);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(42, 15);
            this.label7.TabIndex = 31;
            this.label7.Text = "KByte";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRetry2
            // 
            this.lblRetry2.AutoSize = true;
            this.lblRetry2.Location = new System.Drawing.Point(229, 170);
            this.lblRetry2.Name = "lblRetry2";
            this.lblRetry2.Size = new System.Drawing.Size(31, 15);
            this.lblRetry2.TabIndex = 30;
            this.lblRetry2.Text = "最大";
            this.lblRetry2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblInterval2
            // 
            this.lblInterval2.AutoSize = true;
            this.lblInterval2.Location = new System.Drawing.Point(700, 206);
            this.lblInterval2.Name = "lblInterval2";
            this.lblInterval2.Size = new System.Drawing.Size(33, 15);
            this.lblInterval2.TabIndex = 29;
            this.lblInterval2.Text = "ミリ秒";
            this.lblInterval2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRetry3
            // 
            this.lblRetry3.AutoSize = true;
            this.lblRetry3.Location = new System.Drawing.Point(342, 170);
            this.lblRetry3.Name = "lblRetry3";
            this.lblRetry3.Size = new System.Drawing.Size(19, 15);
            this.lblRetry3.TabIndex = 28;
            this.lblRetry3.Text = "回";
            this.lblRetry3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkSSLUse
            // 
            this.chkSSLUse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkSSLUse.Location = new System.Drawing.Point(48, 96);
            this.chkSSLUse.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkSSLUse.Name = "chkSSLUse";
            this.chkSSLUse.Size = new System.Drawing.Size(228, 25);
            this.chkSSLUse.TabIndex = 54;
            this.chkSSLUse.Text = "SSLによる通信を有効にする(&L)";
            this.chkSSLUse.UseVisualStyleBackColor = false;
            this.chkSSLUse.CheckedChanged += new System.EventHandler(this.chkSSLUse_CheckedChanged);
            this.chkSSLUse.Leave += new System.EventHandler(this.chkSSLUse_Leave);
            // 
            // lblInterval1
            // 
            this.lblInterval1.AutoSize = true;
            this.lblInterval1.Location = new System.Drawing.Point(438, 206);
            this.lblInterval1.Name = "lblInterval1";
            this.lblInterval1.Size = new System.Drawing.Size(63, 15);
            this.lblInterval1.TabIndex = 27;
            this.lblInterval1.Text = "リトライ間隔";
            this.lblInterval1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRetry1
            // 
            this.lblRetry1.AutoSize = true;
            this.lblRetry1.Location = new System.Drawing.Point(46, 172);
            this.lblRetry1.Name = "lblRetry1";
            this.lblRetry1.Size = new System.Drawing.Size(63, 15);
            this.lblRetry1.TabIndex = 26;
            this.lblRetry1.Text = "リトライ回数";
            this.lblRetry1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtInterval
            // 
            this.txtInterval.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtInterval.Location = new System.Drawing.Point(621, 202);
            this.txtInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtInterval.MaxLength = 7;
            this.txtInterval.Name = "txtInterval";
            this.txtInterval.Size = new System.Drawing.Size(72, 22);
            this.txtInterval.TabIndex = 60;
            this.txtInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtInterval.TextChanged += new System.EventHandler(this.txtInterval_TextChanged);
            this.txtInterval.Enter += new System.EventHandler(this.txtInterval_Enter);
            this.txtInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtInterval_KeyPress);
            this.txtInterval.Leave += new System.EventHandler(this.txtInterval_Leave);
            // 
            // txtSplit
            // 
            this.txtSplit.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSplit.Location = new System.Drawing.Point(263, 131);
            this.txtSplit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtSplit.MaxLength = 6;
            this.txtSplit.Name = "txtSplit";
            this.txtSplit.Size = new System.Drawing.Size(72, 22);
            this.txtSplit.TabIndex = 55;
            this.txtSplit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSplit.TextChanged += new System.EventHandler(this.txtSplit_TextChanged);
            this.txtSplit.Enter += new System.EventHandler(this.txtSplit_Enter);
            this.txtSplit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSplit_KeyPress);
            this.txtSplit.Leave += new System.EventHandler(this.txtSplit_Leave);
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(48, 353);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(35, 15);
            this.lblPort.TabIndex = 25;
            this.lblPort.Text = "ポート";
            this.lblPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkProxyUse
            // 
            this.chkProxyUse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkProxyUse.Location = new System.Drawing.Point(48, 281);
            this.chkProxyUse.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkProxyUse.Name = "chkProxyUse";
            this.chkProxyUse.Size = new System.Drawing.Size(346, 22);
            this.chkProxyUse.TabIndex = 61;
            this.chkProxyUse.Text = "データセンターへの転送に プロキシサーバー を使用する(&P)";
            this.chkProxyUse.CheckedChanged += new System.EventHandler(this.chkProxyUse_CheckedChanged);
            this.chkProxyUse.Leave += new System.EventHandler(this.chkProxyUse_Leave);
            // 
            // btnGetBrowserSetting
            // 
            this.btnGetBrowserSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGetBrowserSetting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnGetBrowserSetting.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnGetBrowserSetting.FlatAppearance.BorderSize = 0;
            this.btnGetBrowserSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(135)))), ((int)(((byte)(183)))));
            this.btnGetBrowserSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGetBrowserSetting.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnGetBrowserSetting.ForeColor = System.Drawing.Color.White;
            this.btnGetBrowserSetting.Location = new System.Drawing.Point(536, 308);
            this.btnGetBrowserSetting.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnGetBrowserSetting.Name = "btnGetBrowserSetting";
            this.btnGetBrowserSetting.Size = new System.Drawing.Size(224, 23);
            this.btnGetBrowserSetting.TabIndex = 67;
            this.btnGetBrowserSetting.Text = "ブラウザの設定から取得する(&B)";
            this.btnGetBrowserSetting.UseVisualStyleBackColor = false;
            this.btnGetBrowserSetting.Click += new System.EventHandler(this.btnGetBrowserSetting_Click);
            this.btnGetBrowserSetting.Paint += new System.Windows.Forms.PaintEventHandler(this.btnGetBrowserSetting_Paint);
            // 
            // txtHost
            // 
            this.txtHost.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtHost.Location = new System.Drawing.Point(128, 313);
            this.txtHost.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtHost.MaxLength = 15;
            this.txtHost.Name = "txtHost";
            this.txtHost.Size = new System.Drawing.Size(202, 22);
            this.txtHost.TabIndex = 62;
            this.txtHost.TextChanged += new System.EventHandler(this.txtHost_TextChanged);
            this.txtHost.Enter += new System.EventHandler(this.txtHost_Enter);
            this.txtHost.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHost_KeyPress);
            this.txtHost.Leave += new System.EventHandler(this.txtHost_Leave);
            // 
            // txtPort
            // 
            this.txtPort.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPort.Location = new System.Drawing.Point(128, 349);
            this.txtPort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPort.MaxLength = 6;
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(58, 22);
            this.txtPort.TabIndex = 63;
            this.txtPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPort.TextChanged += new System.EventHandler(this.txtPort_TextChanged);
            this.txtPort.Enter += new System.EventHandler(this.txtPort_Enter);
            this.txtPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPort_KeyPress);
            this.txtPort.Leave += new System.EventHandler(this.txtPort_Leave);
            // 
            // lblHost
            // 
            this.lblHost.AutoSize = true;
            this.lblHost.BackColor = System.Drawing.Color.Transparent;
            this.lblHost.Location = new System.Drawing.Point(48, 316);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(42, 15);
            this.lblHost.TabIndex = 39;
            this.lblHost.Text = "アドレス";
            this.lblHost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlBackupFolderSetting
            // 
            this.pnlBackupFolderSetting.Controls.Add(this.chkDriveCheck);
            this.pnlBackupFolderSetting.Controls.Add(this.label5);
            this.pnlBackupFolderSetting.Controls.Add(this.tvBackupSetting1);
            this.pnlBackupFolderSetting.Controls.Add(this.lvBackupSetting1);
            this.pnlBackupFolderSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBackupFolderSetting.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pnlBackupFolderSetting.Location = new System.Drawing.Point(0, 0);
            this.pnlBackupFolderSetting.Name = "pnlBackupFolderSetting";
            this.pnlBackupFolderSetting.Size = new System.Drawing.Size(788, 477);
            this.pnlBackupFolderSetting.TabIndex = 72;
            // 
            // chkDriveCheck
            // 
            this.chkDriveCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkDriveCheck.AutoSize = true;
            this.chkDriveCheck.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkDriveCheck.Location = new System.Drawing.Point(549, 6);
            this.chkDriveCheck.Name = "chkDriveCheck";
            this.chkDriveCheck.Size = new System.Drawing.Size(218, 19);
            this.chkDriveCheck.TabIndex = 0;
            this.chkDriveCheck.Text = "バックアップ開始時にドライブの確認を行う";
            this.chkDriveCheck.UseVisualStyleBackColor = true;
            this.chkDriveCheck.CheckedChanged += new System.EventHandler(this.chkDriveCheck_CheckedChanged);
            this.chkDriveCheck.Leave += new System.EventHandler(this.chkDriveCheck_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.label5.Location = new System.Drawing.Point(12, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(379, 15);
            this.label5.TabIndex = 3;
            this.label5.Text = "バックアップ対象のフォルダーをチェックしてください （ ドライブは指定できません ）";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tvBackupSetting1
            // 
            this.tvBackupSetting1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tvBackupSetting1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvBackupSetting1.CheckBoxes = true;
            this.tvBackupSetting1.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tvBackupSetting1.HideSelection = false;
            this.tvBackupSetting1.ImageKey = "01_backup_folderclose.png";
            this.tvBackupSetting1.ImageList = this.imageList04;
            this.tvBackupSetting1.Location = new System.Drawing.Point(6, 31);
            this.tvBackupSetting1.Name = "tvBackupSetting1";
            this.tvBackupSetting1.SelectedImageKey = "01_backup_folderopen.png";
            this.tvBackupSetting1.ShowLines = false;
            this.tvBackupSetting1.ShowRootLines = false;
            this.tvBackupSetting1.Size = new System.Drawing.Size(270, 437);
            this.tvBackupSetting1.TabIndex = 1;
            this.tvBackupSetting1.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvBackupSetting1_BeforeCheck);
            this.tvBackupSetting1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvBackupSetting1_AfterCheck);
            this.tvBackupSetting1.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvBackupSetting1_BeforeExpand);
            this.tvBackupSetting1.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvBackupSetting1_AfterExpand);
            this.tvBackupSetting1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvBackupSetting1_AfterSelect);
            // 
            // lvBackupSetting1
            // 
            this.lvBackupSetting1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvBackupSetting1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvBackupSetting1.CheckBoxes = true;
            this.lvBackupSetting1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnSize,
            this.columnModified});
            this.lvBackupSetting1.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lvBackupSetting1.HideSelection = false;
            this.lvBackupSetting1.Location = new System.Drawing.Point(287, 31);
            this.lvBackupSetting1.Name = "lvBackupSetting1";
            this.lvBackupSetting1.Size = new System.Drawing.Size(493, 436);
            this.lvBackupSetting1.SmallImageList = this.imageList04;
            this.lvBackupSetting1.TabIndex = 2;
            this.lvBackupSetting1.UseCompatibleStateImageBehavior = false;
            this.lvBackupSetting1.View = System.Windows.Forms.View.Details;
            this.lvBackupSetting1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvBackupSetting1_ItemCheck);
            this.lvBackupSetting1.DoubleClick += new System.EventHandler(this.lvBackupSetting1_DoubleClick);
            // 
            // columnName
            // 
            this.columnName.Text = "名前";
            this.columnName.Width = 200;
            // 
            // columnSize
            // 
            this.columnSize.Text = "サイズ";
            this.columnSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnSize.Width = 100;
            // 
            // columnModified
            // 
            this.columnModified.Text = "更新日時";
            this.columnModified.Width = 200;
            // 
            // pnlExtensionSetting
            // 
            this.pnlExtensionSetting.Controls.Add(this.btnRefBeforeExecPath);
            this.pnlExtensionSetting.Controls.Add(this.btnRefAfterExecPath);
            this.pnlExtensionSetting.Controls.Add(this.btnRefTempDir);
            this.pnlExtensionSetting.Controls.Add(this.lblExt3);
            this.pnlExtensionSetting.Controls.Add(this.lblExt2);
            this.pnlExtensionSetting.Controls.Add(this.lblExt1);
            this.pnlExtensionSetting.Controls.Add(this.chkAutoShutdown);
            this.pnlExtensionSetting.Controls.Add(this.chkSkipUnfinish);
            this.pnlExtensionSetting.Controls.Add(this.cmbArchiveMode);
            this.pnlExtensionSetting.Controls.Add(this.lblArchiveModeTitle);
            this.pnlExtensionSetting.Controls.Add(this.groupBox6);
            this.pnlExtensionSetting.Controls.Add(this.chkRunNotify);
            this.pnlExtensionSetting.Controls.Add(this.groupBox5);
            this.pnlExtensionSetting.Controls.Add(this.label15);
            this.pnlExtensionSetting.Controls.Add(this.chkRestartWebDAV);
            this.pnlExtensionSetting.Controls.Add(this.chkVerification);
            this.pnlExtensionSetting.Controls.Add(this.lineExt3);
            this.pnlExtensionSetting.Controls.Add(this.lineExt2);
            this.pnlExtensionSetting.Controls.Add(this.txtKeepGenerations);
            this.pnlExtensionSetting.Controls.Add(this.lineExt1);
            this.pnlExtensionSetting.Controls.Add(this.lblReportSaveDateMax);
            this.pnlExtensionSetting.Controls.Add(this.txtReportSaveDateMax);
            this.pnlExtensionSetting.Controls.Add(this.lblReportSaveDateMaxTitle);
            this.pnlExtensionSetting.Controls.Add(this.lblReportLineMax);
            this.pnlExtensionSetting.Controls.Add(this.txtReportLineMax);
            this.pnlExtensionSetting.Controls.Add(this.lblReportLineMaxTitle);
            this.pnlExtensionSetting.Controls.Add(this.lblKeepGeneration);
            this.pnlExtensionSetting.Controls.Add(this.lblKeepGenerationsTitle);
            this.pnlExtensionSetting.Controls.Add(this.chkVersionCheck);
            this.pnlExtensionSetting.Controls.Add(this.lblAfterExecFile);
            this.pnlExtensionSetting.Controls.Add(this.lblBeforeExecFile);
            this.pnlExtensionSetting.Controls.Add(this.txtAfterExecPath);
            this.pnlExtensionSetting.Controls.Add(this.txtBeforeExecPath);
            this.pnlExtensionSetting.Controls.Add(this.lblWorkFolder);
            this.pnlExtensionSetting.Controls.Add(this.txtTempDir);
            this.pnlExtensionSetting.Controls.Add(this.txtRestartDelayTime);
            this.pnlExtensionSetting.Controls.Add(this.label14);
            this.pnlExtensionSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlExtensionSetting.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pnlExtensionSetting.Location = new System.Drawing.Point(0, 0);
            this.pnlExtensionSetting.Name = "pnlExtensionSetting";
            this.pnlExtensionSetting.Size = new System.Drawing.Size(788, 477);
            this.pnlExtensionSetting.TabIndex = 8;
            // 
            // btnRefBeforeExecPath
            // 
            this.btnRefBeforeExecPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefBeforeExecPath.BackColor = System.Drawing.SystemColors.Control;
            this.btnRefBeforeExecPath.Location = new System.Drawing.Point(743, 43);
            this.btnRefBeforeExecPath.Name = "btnRefBeforeExecPath";
            this.btnRefBeforeExecPath.Size = new System.Drawing.Size(24, 20);
            this.btnRefBeforeExecPath.TabIndex = 27;
            this.btnRefBeforeExecPath.Text = "...";
            this.btnRefBeforeExecPath.UseVisualStyleBackColor = true;
            this.btnRefBeforeExecPath.Click += new System.EventHandler(this.btnRefBeforeExecPath_Click);
            // 
            // btnRefAfterExecPath
            // 
            this.btnRefAfterExecPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefAfterExecPath.BackColor = System.Drawing.SystemColors.Control;
            this.btnRefAfterExecPath.Location = new System.Drawing.Point(743, 80);
            this.btnRefAfterExecPath.Name = "btnRefAfterExecPath";
            this.btnRefAfterExecPath.Size = new System.Drawing.Size(24, 20);
            this.btnRefAfterExecPath.TabIndex = 36;
            this.btnRefAfterExecPath.Text = "...";
            this.btnRefAfterExecPath.UseVisualStyleBackColor = true;
            this.btnRefAfterExecPath.Click += new System.EventHandler(this.btnRefAfterExecPath_Click);
            // 
            // btnRefTempDir
            // 
            this.btnRefTempDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefTempDir.BackColor = System.Drawing.SystemColors.Control;
            this.btnRefTempDir.Location = new System.Drawing.Point(743, 115);
            this.btnRefTempDir.Name = "btnRefTempDir";
            this.btnRefTempDir.Size = new System.Drawing.Size(24, 20);
            this.btnRefTempDir.TabIndex = 38;
            this.btnRefTempDir.Text = "...";
            this.btnRefTempDir.UseVisualStyleBackColor = true;
            this.btnRefTempDir.Click += new System.EventHandler(this.btnRefTempDir_Click);
            // 
            // lblExt3
            // 
            this.lblExt3.AutoSize = true;
            this.lblExt3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.lblExt3.Location = new System.Drawing.Point(46, 341);
            this.lblExt3.Name = "lblExt3";
            this.lblExt3.Size = new System.Drawing.Size(67, 15);
            this.lblExt3.TabIndex = 48;
            this.lblExt3.Text = "拡張設定３";
            this.lblExt3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblExt2
            // 
            this.lblExt2.AutoSize = true;
            this.lblExt2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.lblExt2.Location = new System.Drawing.Point(46, 253);
            this.lblExt2.Name = "lblExt2";
            this.lblExt2.Size = new System.Drawing.Size(67, 15);
            this.lblExt2.TabIndex = 49;
            this.lblExt2.Text = "拡張設定２";
            this.lblExt2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblExt1
            // 
            this.lblExt1.AutoSize = true;
            this.lblExt1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.lblExt1.Location = new System.Drawing.Point(46, 13);
            this.lblExt1.Name = "lblExt1";
            this.lblExt1.Size = new System.Drawing.Size(67, 15);
            this.lblExt1.TabIndex = 50;
            this.lblExt1.Text = "拡張設定１";
            this.lblExt1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkAutoShutdown
            // 
            this.chkAutoShutdown.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkAutoShutdown.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkAutoShutdown.Location = new System.Drawing.Point(442, 404);
            this.chkAutoShutdown.Name = "chkAutoShutdown";
            this.chkAutoShutdown.Size = new System.Drawing.Size(261, 33);
            this.chkAutoShutdown.TabIndex = 49;
            this.chkAutoShutdown.Text = "手動バックアップ完了後、自動でシャットダウンする(&S)";
            this.chkAutoShutdown.CheckedChanged += new System.EventHandler(this.chkAutoShutdown_CheckedChanged);
            this.chkAutoShutdown.Leave += new System.EventHandler(this.chkAutoShutdown_Leave);
            // 
            // chkSkipUnfinish
            // 
            this.chkSkipUnfinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkSkipUnfinish.Location = new System.Drawing.Point(442, 314);
            this.chkSkipUnfinish.Name = "chkSkipUnfinish";
            this.chkSkipUnfinish.Size = new System.Drawing.Size(296, 16);
            this.chkSkipUnfinish.TabIndex = 45;
            this.chkSkipUnfinish.Text = "バックアップをスキップした時は状況を未完にする(&U)";
            this.chkSkipUnfinish.CheckedChanged += new System.EventHandler(this.chkSkipUnfinish_CheckedChanged);
            this.chkSkipUnfinish.Leave += new System.EventHandler(this.chkSkipUnfinish_Leave);
            // 
            // cmbArchiveMode
            // 
            this.cmbArchiveMode.BackColor = System.Drawing.Color.White;
            this.cmbArchiveMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbArchiveMode.FormattingEnabled = true;
            this.cmbArchiveMode.Items.AddRange(new object[] {
            "1: 7-Zip （圧縮率重視）",
            "2: 互換圧縮"});
            this.cmbArchiveMode.Location = new System.Drawing.Point(543, 282);
            this.cmbArchiveMode.Name = "cmbArchiveMode";
            this.cmbArchiveMode.Size = new System.Drawing.Size(160, 22);
            this.cmbArchiveMode.TabIndex = 44;
            this.cmbArchiveMode.SelectedIndexChanged += new System.EventHandler(this.cmbArchiveMode_SelectionChangeCommitted);
            this.cmbArchiveMode.Enter += new System.EventHandler(this.cmbArchiveMode_Enter);
            this.cmbArchiveMode.Leave += new System.EventHandler(this.cmbArchiveMode_Leave);
            // 
            // lblArchiveModeTitle
            // 
            this.lblArchiveModeTitle.AutoSize = true;
            this.lblArchiveModeTitle.Location = new System.Drawing.Point(442, 286);
            this.lblArchiveModeTitle.Name = "lblArchiveModeTitle";
            this.lblArchiveModeTitle.Size = new System.Drawing.Size(55, 15);
            this.lblArchiveModeTitle.TabIndex = 32;
            this.lblArchiveModeTitle.Text = "圧縮方法";
            this.lblArchiveModeTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox6
            // 
            this.groupBox6.Location = new System.Drawing.Point(400, 267);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(2, 68);
            this.groupBox6.TabIndex = 31;
            this.groupBox6.TabStop = false;
            // 
            // chkRunNotify
            // 
            this.chkRunNotify.AutoSize = true;
            this.chkRunNotify.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkRunNotify.Location = new System.Drawing.Point(442, 372);
            this.chkRunNotify.Name = "chkRunNotify";
            this.chkRunNotify.Size = new System.Drawing.Size(224, 20);
            this.chkRunNotify.TabIndex = 48;
            this.chkRunNotify.Text = "システムトレイに動作状況を表示する(&N)";
            this.chkRunNotify.CheckedChanged += new System.EventHandler(this.chkRunNotify_CheckedChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Location = new System.Drawing.Point(400, 357);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(2, 80);
            this.groupBox5.TabIndex = 30;
            this.groupBox5.TabStop = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(417, 221);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(33, 15);
            this.label15.TabIndex = 29;
            this.label15.Text = "ミリ秒";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkRestartWebDAV
            // 
            this.chkRestartWebDAV.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkRestartWebDAV.Location = new System.Drawing.Point(233, 186);
            this.chkRestartWebDAV.Name = "chkRestartWebDAV";
            this.chkRestartWebDAV.Size = new System.Drawing.Size(367, 16);
            this.chkRestartWebDAV.TabIndex = 40;
            this.chkRestartWebDAV.Text = "バックアップを実行する前に転送サービスの再起動を行う(&R)";
            this.chkRestartWebDAV.CheckedChanged += new System.EventHandler(this.chkRestartWebDAV_CheckedChanged);
            this.chkRestartWebDAV.Leave += new System.EventHandler(this.chkRestartWebDAV_Leave);
            // 
            // chkVerification
            // 
            this.chkVerification.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkVerification.Location = new System.Drawing.Point(229, 314);
            this.chkVerification.Name = "chkVerification";
            this.chkVerification.Size = new System.Drawing.Size(183, 16);
            this.chkVerification.TabIndex = 43;
            this.chkVerification.Text = "転送ファイルの検証を行う(&V)";
            this.chkVerification.CheckedChanged += new System.EventHandler(this.chkVerification_CheckedChanged);
            this.chkVerification.Leave += new System.EventHandler(this.chkVerification_Leave);
            // 
            // lineExt3
            // 
            this.lineExt3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lineExt3.Location = new System.Drawing.Point(27, 346);
            this.lineExt3.Name = "lineExt3";
            this.lineExt3.Size = new System.Drawing.Size(726, 3);
            this.lineExt3.TabIndex = 33;
            this.lineExt3.TabStop = false;
            // 
            // lineExt2
            // 
            this.lineExt2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lineExt2.Location = new System.Drawing.Point(27, 258);
            this.lineExt2.Name = "lineExt2";
            this.lineExt2.Size = new System.Drawing.Size(726, 3);
            this.lineExt2.TabIndex = 27;
            this.lineExt2.TabStop = false;
            // 
            // txtKeepGenerations
            // 
            this.txtKeepGenerations.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtKeepGenerations.Location = new System.Drawing.Point(233, 282);
            this.txtKeepGenerations.MaxLength = 6;
            this.txtKeepGenerations.Name = "txtKeepGenerations";
            this.txtKeepGenerations.Size = new System.Drawing.Size(72, 22);
            this.txtKeepGenerations.TabIndex = 42;
            this.txtKeepGenerations.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtKeepGenerations.TextChanged += new System.EventHandler(this.txtKeepGenerations_TextChanged);
            this.txtKeepGenerations.Enter += new System.EventHandler(this.txtKeepGenerations_Enter);
            this.txtKeepGenerations.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtKeepGenerations_KeyPress);
            this.txtKeepGenerations.Leave += new System.EventHandler(this.txtKeepGenerations_Leave);
            // 
            // lineExt1
            // 
            this.lineExt1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lineExt1.Location = new System.Drawing.Point(27, 18);
            this.lineExt1.Name = "lineExt1";
            this.lineExt1.Size = new System.Drawing.Size(726, 3);
            this.lineExt1.TabIndex = 28;
            this.lineExt1.TabStop = false;
            // 
            // lblReportSaveDateMax
            // 
            this.lblReportSaveDateMax.AutoSize = true;
            this.lblReportSaveDateMax.Location = new System.Drawing.Point(321, 405);
            this.lblReportSaveDateMax.Name = "lblReportSaveDateMax";
            this.lblReportSaveDateMax.Size = new System.Drawing.Size(19, 15);
            this.lblReportSaveDateMax.TabIndex = 25;
            this.lblReportSaveDateMax.Text = "日";
            this.lblReportSaveDateMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtReportSaveDateMax
            // 
            this.txtReportSaveDateMax.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtReportSaveDateMax.Location = new System.Drawing.Point(233, 402);
            this.txtReportSaveDateMax.MaxLength = 6;
            this.txtReportSaveDateMax.Name = "txtReportSaveDateMax";
            this.txtReportSaveDateMax.Size = new System.Drawing.Size(72, 22);
            this.txtReportSaveDateMax.TabIndex = 47;
            this.txtReportSaveDateMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtReportSaveDateMax.TextChanged += new System.EventHandler(this.txtReportSaveDateMax_TextChanged);
            this.txtReportSaveDateMax.Enter += new System.EventHandler(this.txtReportSaveDateMax_Enter);
            this.txtReportSaveDateMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtReportSaveDateMax_KeyPress);
            this.txtReportSaveDateMax.Leave += new System.EventHandler(this.txtReportSaveDateMax_Leave);
            // 
            // lblReportSaveDateMaxTitle
            // 
            this.lblReportSaveDateMaxTitle.AutoSize = true;
            this.lblReportSaveDateMaxTitle.Location = new System.Drawing.Point(38, 405);
            this.lblReportSaveDateMaxTitle.Name = "lblReportSaveDateMaxTitle";
            this.lblReportSaveDateMaxTitle.Size = new System.Drawing.Size(92, 15);
            this.lblReportSaveDateMaxTitle.TabIndex = 24;
            this.lblReportSaveDateMaxTitle.Text = "レポート保持日数";
            this.lblReportSaveDateMaxTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblReportLineMax
            // 
            this.lblReportLineMax.AutoSize = true;
            this.lblReportLineMax.Location = new System.Drawing.Point(321, 373);
            this.lblReportLineMax.Name = "lblReportLineMax";
            this.lblReportLineMax.Size = new System.Drawing.Size(19, 15);
            this.lblReportLineMax.TabIndex = 23;
            this.lblReportLineMax.Text = "行";
            this.lblReportLineMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtReportLineMax
            // 
            this.txtReportLineMax.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtReportLineMax.Location = new System.Drawing.Point(233, 370);
            this.txtReportLineMax.MaxLength = 6;
            this.txtReportLineMax.Name = "txtReportLineMax";
            this.txtReportLineMax.Size = new System.Drawing.Size(72, 22);
            this.txtReportLineMax.TabIndex = 46;
            this.txtReportLineMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtReportLineMax.TextChanged += new System.EventHandler(this.txtReportLineMax_TextChanged);
            this.txtReportLineMax.Enter += new System.EventHandler(this.txtReportLineMax_Enter);
            this.txtReportLineMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtReportLineMax_KeyPress);
            this.txtReportLineMax.Leave += new System.EventHandler(this.txtReportLineMax_Leave);
            // 
            // lblReportLineMaxTitle
            // 
            this.lblReportLineMaxTitle.AutoSize = true;
            this.lblReportLineMaxTitle.Location = new System.Drawing.Point(38, 373);
            this.lblReportLineMaxTitle.Name = "lblReportLineMaxTitle";
            this.lblReportLineMaxTitle.Size = new System.Drawing.Size(92, 15);
            this.lblReportLineMaxTitle.TabIndex = 22;
            this.lblReportLineMaxTitle.Text = "レポート最大行数";
            this.lblReportLineMaxTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblKeepGeneration
            // 
            this.lblKeepGeneration.AutoSize = true;
            this.lblKeepGeneration.Location = new System.Drawing.Point(321, 285);
            this.lblKeepGeneration.Name = "lblKeepGeneration";
            this.lblKeepGeneration.Size = new System.Drawing.Size(31, 15);
            this.lblKeepGeneration.TabIndex = 21;
            this.lblKeepGeneration.Text = "世代";
            this.lblKeepGeneration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblKeepGenerationsTitle
            // 
            this.lblKeepGenerationsTitle.AutoSize = true;
            this.lblKeepGenerationsTitle.Location = new System.Drawing.Point(38, 285);
            this.lblKeepGenerationsTitle.Name = "lblKeepGenerationsTitle";
            this.lblKeepGenerationsTitle.Size = new System.Drawing.Size(91, 15);
            this.lblKeepGenerationsTitle.TabIndex = 20;
            this.lblKeepGenerationsTitle.Text = "最低保持世代数";
            this.lblKeepGenerationsTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkVersionCheck
            // 
            this.chkVersionCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkVersionCheck.Location = new System.Drawing.Point(233, 149);
            this.chkVersionCheck.Name = "chkVersionCheck";
            this.chkVersionCheck.Size = new System.Drawing.Size(433, 30);
            this.chkVersionCheck.TabIndex = 39;
            this.chkVersionCheck.Text = "アプリケーションが最新のバージョンでない場合、起動するたびにレポートへの書き込みを行う(&C)";
            this.chkVersionCheck.CheckedChanged += new System.EventHandler(this.chkVersionCheck_CheckedChanged);
            this.chkVersionCheck.Leave += new System.EventHandler(this.chkVersionCheck_Leave);
            // 
            // lblAfterExecFile
            // 
            this.lblAfterExecFile.AutoSize = true;
            this.lblAfterExecFile.Location = new System.Drawing.Point(38, 82);
            this.lblAfterExecFile.Name = "lblAfterExecFile";
            this.lblAfterExecFile.Size = new System.Drawing.Size(179, 15);
            this.lblAfterExecFile.TabIndex = 19;
            this.lblAfterExecFile.Text = "バックアップ終了後に実行するファイル";
            this.lblAfterExecFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBeforeExecFile
            // 
            this.lblBeforeExecFile.AutoSize = true;
            this.lblBeforeExecFile.Location = new System.Drawing.Point(38, 45);
            this.lblBeforeExecFile.Name = "lblBeforeExecFile";
            this.lblBeforeExecFile.Size = new System.Drawing.Size(155, 15);
            this.lblBeforeExecFile.TabIndex = 18;
            this.lblBeforeExecFile.Text = "バックアップ前に実行するファイル";
            this.lblBeforeExecFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtAfterExecPath
            // 
            this.txtAfterExecPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAfterExecPath.BackColor = System.Drawing.SystemColors.Window;
            this.txtAfterExecPath.Location = new System.Drawing.Point(233, 79);
            this.txtAfterExecPath.MaxLength = 1024;
            this.txtAfterExecPath.Name = "txtAfterExecPath";
            this.txtAfterExecPath.Size = new System.Drawing.Size(510, 22);
            this.txtAfterExecPath.TabIndex = 35;
            this.txtAfterExecPath.TextChanged += new System.EventHandler(this.txtAfterExecPath_TextChanged);
            this.txtAfterExecPath.Enter += new System.EventHandler(this.txtAfterExecPath_Enter);
            this.txtAfterExecPath.Leave += new System.EventHandler(this.txtAfterExecPath_Leave);
            // 
            // txtBeforeExecPath
            // 
            this.txtBeforeExecPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBeforeExecPath.BackColor = System.Drawing.SystemColors.Window;
            this.txtBeforeExecPath.Location = new System.Drawing.Point(233, 42);
            this.txtBeforeExecPath.MaxLength = 1024;
            this.txtBeforeExecPath.Name = "txtBeforeExecPath";
            this.txtBeforeExecPath.Size = new System.Drawing.Size(510, 22);
            this.txtBeforeExecPath.TabIndex = 26;
            this.txtBeforeExecPath.TextChanged += new System.EventHandler(this.txtBeforeExecPath_TextChanged);
            this.txtBeforeExecPath.Enter += new System.EventHandler(this.txtBeforeExecPath_Enter);
            this.txtBeforeExecPath.Leave += new System.EventHandler(this.txtBeforeExecPath_Leave);
            // 
            // lblWorkFolder
            // 
            this.lblWorkFolder.AutoSize = true;
            this.lblWorkFolder.Location = new System.Drawing.Point(38, 117);
            this.lblWorkFolder.Name = "lblWorkFolder";
            this.lblWorkFolder.Size = new System.Drawing.Size(76, 15);
            this.lblWorkFolder.TabIndex = 34;
            this.lblWorkFolder.Text = "作業フォルダー";
            this.lblWorkFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTempDir
            // 
            this.txtTempDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTempDir.BackColor = System.Drawing.SystemColors.Window;
            this.txtTempDir.Location = new System.Drawing.Point(233, 114);
            this.txtTempDir.MaxLength = 1024;
            this.txtTempDir.Name = "txtTempDir";
            this.txtTempDir.ReadOnly = true;
            this.txtTempDir.Size = new System.Drawing.Size(510, 22);
            this.txtTempDir.TabIndex = 37;
            this.txtTempDir.Enter += new System.EventHandler(this.txtTempDir_Enter);
            this.txtTempDir.Leave += new System.EventHandler(this.txtTempDir_Leave);
            // 
            // txtRestartDelayTime
            // 
            this.txtRestartDelayTime.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtRestartDelayTime.Location = new System.Drawing.Point(329, 218);
            this.txtRestartDelayTime.MaxLength = 6;
            this.txtRestartDelayTime.Name = "txtRestartDelayTime";
            this.txtRestartDelayTime.Size = new System.Drawing.Size(72, 22);
            this.txtRestartDelayTime.TabIndex = 41;
            this.txtRestartDelayTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRestartDelayTime.TextChanged += new System.EventHandler(this.txtRestartDelayTime_TextChanged);
            this.txtRestartDelayTime.Enter += new System.EventHandler(this.txtRestartDelayTime_Enter);
            this.txtRestartDelayTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRestartDelayTime_KeyPress);
            this.txtRestartDelayTime.Leave += new System.EventHandler(this.txtRestartDelayTime_Leave);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(249, 221);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(55, 15);
            this.label14.TabIndex = 17;
            this.label14.Text = "遅延時間";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlPasswordSetting
            // 
            this.pnlPasswordSetting.Controls.Add(this.btnChangePassword);
            this.pnlPasswordSetting.Controls.Add(this.chkUsePassword);
            this.pnlPasswordSetting.Controls.Add(this.lblPasswordSetting1);
            this.pnlPasswordSetting.Controls.Add(this.linePasswordSetting1);
            this.pnlPasswordSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPasswordSetting.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pnlPasswordSetting.Location = new System.Drawing.Point(0, 0);
            this.pnlPasswordSetting.Name = "pnlPasswordSetting";
            this.pnlPasswordSetting.Size = new System.Drawing.Size(788, 477);
            this.pnlPasswordSetting.TabIndex = 51;
            this.pnlPasswordSetting.Leave += new System.EventHandler(this.chkUsePassword_Leave);
            // 
            // btnChangePassword
            // 
            this.btnChangePassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangePassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnChangePassword.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnChangePassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangePassword.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnChangePassword.ForeColor = System.Drawing.Color.White;
            this.btnChangePassword.Location = new System.Drawing.Point(658, 43);
            this.btnChangePassword.Name = "btnChangePassword";
            this.btnChangePassword.Size = new System.Drawing.Size(100, 23);
            this.btnChangePassword.TabIndex = 5;
            this.btnChangePassword.Text = "設定(&S)";
            this.btnChangePassword.UseVisualStyleBackColor = false;
            this.btnChangePassword.Click += new System.EventHandler(this.btnChangePassword_Click);
            this.btnChangePassword.Paint += new System.Windows.Forms.PaintEventHandler(this.btnChangePassword_Paint);
            // 
            // chkUsePassword
            // 
            this.chkUsePassword.AutoSize = true;
            this.chkUsePassword.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkUsePassword.Location = new System.Drawing.Point(53, 43);
            this.chkUsePassword.Name = "chkUsePassword";
            this.chkUsePassword.Size = new System.Drawing.Size(271, 20);
            this.chkUsePassword.TabIndex = 2;
            this.chkUsePassword.Text = "クライアントを使用する際にパスワードを入力する(&P)";
            this.chkUsePassword.CheckedChanged += new System.EventHandler(this.chkUsePassword_CheckedChanged);
            this.chkUsePassword.Leave += new System.EventHandler(this.chkUsePassword_Leave);
            // 
            // lblPasswordSetting1
            // 
            this.lblPasswordSetting1.AutoSize = true;
            this.lblPasswordSetting1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.lblPasswordSetting1.Location = new System.Drawing.Point(53, 11);
            this.lblPasswordSetting1.Name = "lblPasswordSetting1";
            this.lblPasswordSetting1.Size = new System.Drawing.Size(89, 15);
            this.lblPasswordSetting1.TabIndex = 3;
            this.lblPasswordSetting1.Text = "ログインパスワード";
            this.lblPasswordSetting1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linePasswordSetting1
            // 
            this.linePasswordSetting1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linePasswordSetting1.Location = new System.Drawing.Point(27, 18);
            this.linePasswordSetting1.Name = "linePasswordSetting1";
            this.linePasswordSetting1.Size = new System.Drawing.Size(726, 3);
            this.linePasswordSetting1.TabIndex = 4;
            this.linePasswordSetting1.TabStop = false;
            // 
            // pnlScheduleSetting
            // 
            this.pnlScheduleSetting.Controls.Add(this.btnDeleteSchedule);
            this.pnlScheduleSetting.Controls.Add(this.btnAddSchedule);
            this.pnlScheduleSetting.Controls.Add(this.btnEditSchedule);
            this.pnlScheduleSetting.Controls.Add(this.lblScheduleTitle);
            this.pnlScheduleSetting.Controls.Add(this.lineScheduleSetting1);
            this.pnlScheduleSetting.Controls.Add(this.lblScheduleNoItem);
            this.pnlScheduleSetting.Controls.Add(this.mlwScheduleDataGrid1);
            this.pnlScheduleSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlScheduleSetting.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pnlScheduleSetting.ForeColor = System.Drawing.Color.Black;
            this.pnlScheduleSetting.Location = new System.Drawing.Point(0, 0);
            this.pnlScheduleSetting.Name = "pnlScheduleSetting";
            this.pnlScheduleSetting.Size = new System.Drawing.Size(788, 477);
            this.pnlScheduleSetting.TabIndex = 6;
            // 
            // btnDeleteSchedule
            // 
            this.btnDeleteSchedule.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnDeleteSchedule.Enabled = false;
            this.btnDeleteSchedule.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnDeleteSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteSchedule.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDeleteSchedule.ForeColor = System.Drawing.Color.White;
            this.btnDeleteSchedule.Location = new System.Drawing.Point(33, 107);
            this.btnDeleteSchedule.Name = "btnDeleteSchedule";
            this.btnDeleteSchedule.Size = new System.Drawing.Size(135, 23);
            this.btnDeleteSchedule.TabIndex = 9;
            this.btnDeleteSchedule.Text = "スケジュールを削除(&D)";
            this.btnDeleteSchedule.UseVisualStyleBackColor = false;
            this.btnDeleteSchedule.Click += new System.EventHandler(this.btnDeleteSchedule_Click);
            this.btnDeleteSchedule.Paint += new System.Windows.Forms.PaintEventHandler(this.btnDeleteSchedule_Paint);
            // 
            // btnAddSchedule
            // 
            this.btnAddSchedule.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnAddSchedule.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnAddSchedule.FlatAppearance.BorderSize = 0;
            this.btnAddSchedule.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(135)))), ((int)(((byte)(183)))));
            this.btnAddSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddSchedule.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnAddSchedule.ForeColor = System.Drawing.Color.White;
            this.btnAddSchedule.Location = new System.Drawing.Point(33, 47);
            this.btnAddSchedule.Name = "btnAddSchedule";
            this.btnAddSchedule.Size = new System.Drawing.Size(135, 23);
            this.btnAddSchedule.TabIndex = 5;
            this.btnAddSchedule.Text = "スケジュールを追加(&A)";
            this.btnAddSchedule.UseVisualStyleBackColor = false;
            this.btnAddSchedule.Click += new System.EventHandler(this.btnAddSchedule_Click);
            this.btnAddSchedule.Paint += new System.Windows.Forms.PaintEventHandler(this.btnAddSchedule_Paint);
            // 
            // btnEditSchedule
            // 
            this.btnEditSchedule.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnEditSchedule.Enabled = false;
            this.btnEditSchedule.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnEditSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEditSchedule.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnEditSchedule.ForeColor = System.Drawing.Color.White;
            this.btnEditSchedule.Location = new System.Drawing.Point(33, 77);
            this.btnEditSchedule.Name = "btnEditSchedule";
            this.btnEditSchedule.Size = new System.Drawing.Size(135, 23);
            this.btnEditSchedule.TabIndex = 8;
            this.btnEditSchedule.Text = "スケジュールを編集(&E)";
            this.btnEditSchedule.UseVisualStyleBackColor = false;
            this.btnEditSchedule.Click += new System.EventHandler(this.btnEditSchedule_Click);
            this.btnEditSchedule.Paint += new System.Windows.Forms.PaintEventHandler(this.btnEditSchedule_Paint);
            // 
            // lblScheduleTitle
            // 
            this.lblScheduleTitle.AutoSize = true;
            this.lblScheduleTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.lblScheduleTitle.Location = new System.Drawing.Point(49, 12);
            this.lblScheduleTitle.Name = "lblScheduleTitle";
            this.lblScheduleTitle.Size = new System.Drawing.Size(87, 15);
            this.lblScheduleTitle.TabIndex = 6;
            this.lblScheduleTitle.Text = "スケジュール設定";
            this.lblScheduleTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lineScheduleSetting1
            // 
            this.lineScheduleSetting1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lineScheduleSetting1.Location = new System.Drawing.Point(27, 18);
            this.lineScheduleSetting1.Name = "lineScheduleSetting1";
            this.lineScheduleSetting1.Size = new System.Drawing.Size(726, 3);
            this.lineScheduleSetting1.TabIndex = 7;
            this.lineScheduleSetting1.TabStop = false;
            // 
            // lblScheduleNoItem
            // 
            this.lblScheduleNoItem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblScheduleNoItem.BackColor = System.Drawing.SystemColors.Window;
            this.lblScheduleNoItem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblScheduleNoItem.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblScheduleNoItem.ForeColor = System.Drawing.Color.Black;
            this.lblScheduleNoItem.Location = new System.Drawing.Point(192, 44);
            this.lblScheduleNoItem.Name = "lblScheduleNoItem";
            this.lblScheduleNoItem.Size = new System.Drawing.Size(553, 400);
            this.lblScheduleNoItem.TabIndex = 3;
            this.lblScheduleNoItem.Text = "スケジュールは設定されていません";
            this.lblScheduleNoItem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlPridazoServiceSetting
            // 
            this.pnlPridazoServiceSetting.Controls.Add(this.chkTrashTxdx);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceTxdx);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceMlxDx);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkTrashTxp);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceTxp);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceMlxPlus);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkTrashNxt);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceNxt);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceVkz);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkTrashNxi);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceNxi);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceMlx);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkTrashNxk);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceNxk);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkTrashNxj);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceNxj);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceNad);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceNmb);
            this.pnlPridazoServiceSetting.Controls.Add(this.groupBox2);
            this.pnlPridazoServiceSetting.Controls.Add(this.label2);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceAdb);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceMlb);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceNvk);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceIck);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceAlk);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceAlj);
            this.pnlPridazoServiceSetting.Controls.Add(this.chkServiceNvj);
            this.pnlPridazoServiceSetting.Controls.Add(this.label1);
            this.pnlPridazoServiceSetting.Controls.Add(this.groupBox1);
            this.pnlPridazoServiceSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPridazoServiceSetting.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pnlPridazoServiceSetting.Location = new System.Drawing.Point(0, 0);
            this.pnlPridazoServiceSetting.Name = "pnlPridazoServiceSetting";
            this.pnlPridazoServiceSetting.Size = new System.Drawing.Size(788, 477);
            this.pnlPridazoServiceSetting.TabIndex = 10;
            // 
            // chkTrashTxdx
            // 
            this.chkTrashTxdx.Enabled = false;
            this.chkTrashTxdx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkTrashTxdx.Location = new System.Drawing.Point(421, 201);
            this.chkTrashTxdx.Name = "chkTrashTxdx";
            this.chkTrashTxdx.Size = new System.Drawing.Size(240, 16);
            this.chkTrashTxdx.TabIndex = 54;
            this.chkTrashTxdx.Text = "ごみ箱フォルダーを対象とする";
            // 
            // chkServiceTxdx
            // 
            this.chkServiceTxdx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceTxdx.Location = new System.Drawing.Point(401, 181);
            this.chkServiceTxdx.Name = "chkServiceTxdx";
            this.chkServiceTxdx.Size = new System.Drawing.Size(240, 16);
            this.chkServiceTxdx.TabIndex = 53;
            this.chkServiceTxdx.Text = "MJS税務DX";
            this.chkServiceTxdx.CheckedChanged += new System.EventHandler(this.chkServiceTxdx_CheckedChanged);
            // 
            // chkServiceMlxDx
            // 
            this.chkServiceMlxDx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceMlxDx.Location = new System.Drawing.Point(401, 91);
            this.chkServiceMlxDx.Name = "chkServiceMlxDx";
            this.chkServiceMlxDx.Size = new System.Drawing.Size(240, 16);
            this.chkServiceMlxDx.TabIndex = 50;
            this.chkServiceMlxDx.Text = "MJSLINK DX";
            // 
            // chkTrashTxp
            // 
            this.chkTrashTxp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkTrashTxp.Location = new System.Drawing.Point(421, 252);
            this.chkTrashTxp.Name = "chkTrashTxp";
            this.chkTrashTxp.Size = new System.Drawing.Size(240, 16);
            this.chkTrashTxp.TabIndex = 56;
            this.chkTrashTxp.Text = "ごみ箱フォルダーを対象とする";
            // 
            // chkServiceTxp
            // 
            this.chkServiceTxp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceTxp.Location = new System.Drawing.Point(401, 232);
            this.chkServiceTxp.Name = "chkServiceTxp";
            this.chkServiceTxp.Size = new System.Drawing.Size(240, 16);
            this.chkServiceTxp.TabIndex = 55;
            this.chkServiceTxp.Text = "MJS税務 NX-Plus";
            this.chkServiceTxp.CheckedChanged += new System.EventHandler(this.chkServiceTxp_CheckedChanged);
            // 
            // chkServiceMlxPlus
            // 
            this.chkServiceMlxPlus.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceMlxPlus.Location = new System.Drawing.Point(401, 121);
            this.chkServiceMlxPlus.Name = "chkServiceMlxPlus";
            this.chkServiceMlxPlus.Size = new System.Drawing.Size(240, 16);
            this.chkServiceMlxPlus.TabIndex = 51;
            this.chkServiceMlxPlus.Text = "MJSLINK NX-Plus";
            // 
            // chkTrashNxt
            // 
            this.chkTrashNxt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkTrashNxt.Location = new System.Drawing.Point(421, 300);
            this.chkTrashNxt.Name = "chkTrashNxt";
            this.chkTrashNxt.Size = new System.Drawing.Size(240, 16);
            this.chkTrashNxt.TabIndex = 58;
            this.chkTrashNxt.Text = "ごみ箱フォルダーを対象とする";
            // 
            // chkServiceNxt
            // 
            this.chkServiceNxt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceNxt.Location = new System.Drawing.Point(401, 280);
            this.chkServiceNxt.Name = "chkServiceNxt";
            this.chkServiceNxt.Size = new System.Drawing.Size(240, 16);
            this.chkServiceNxt.TabIndex = 57;
            this.chkServiceNxt.Text = "MJS税務 NX-I";
            this.chkServiceNxt.CheckedChanged += new System.EventHandler(this.chkServiceNxt_CheckedChanged);
            // 
            // chkServiceVkz
            // 
            this.chkServiceVkz.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceVkz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkServiceVkz.Location = new System.Drawing.Point(65, 254);
            this.chkServiceVkz.Name = "chkServiceVkz";
            this.chkServiceVkz.Size = new System.Drawing.Size(240, 16);
            this.chkServiceVkz.TabIndex = 49;
            this.chkServiceVkz.Text = "ACELINK NX 記帳くん";
            // 
            // chkTrashNxi
            // 
            this.chkTrashNxi.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkTrashNxi.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkTrashNxi.Location = new System.Drawing.Point(85, 223);
            this.chkTrashNxi.Name = "chkTrashNxi";
            this.chkTrashNxi.Size = new System.Drawing.Size(240, 16);
            this.chkTrashNxi.TabIndex = 48;
            this.chkTrashNxi.Text = "ごみ箱フォルダーを対象とする";
            // 
            // chkServiceNxi
            // 
            this.chkServiceNxi.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceNxi.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkServiceNxi.Location = new System.Drawing.Point(65, 199);
            this.chkServiceNxi.Name = "chkServiceNxi";
            this.chkServiceNxi.Size = new System.Drawing.Size(240, 16);
            this.chkServiceNxi.TabIndex = 47;
            this.chkServiceNxi.Text = "iCompassNX";
            this.chkServiceNxi.CheckedChanged += new System.EventHandler(this.chkServiceNxi_CheckedChanged);
            // 
            // chkServiceMlx
            // 
            this.chkServiceMlx.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceMlx.Location = new System.Drawing.Point(401, 151);
            this.chkServiceMlx.Name = "chkServiceMlx";
            this.chkServiceMlx.Size = new System.Drawing.Size(240, 16);
            this.chkServiceMlx.TabIndex = 52;
            this.chkServiceMlx.Text = "MJSLINK NX-I";
            // 
            // chkTrashNxk
            // 
            this.chkTrashNxk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkTrashNxk.Location = new System.Drawing.Point(85, 170);
            this.chkTrashNxk.Name = "chkTrashNxk";
            this.chkTrashNxk.Size = new System.Drawing.Size(240, 16);
            this.chkTrashNxk.TabIndex = 46;
            this.chkTrashNxk.Text = "ごみ箱フォルダーを対象とする";
            // 
            // chkServiceNxk
            // 
            this.chkServiceNxk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceNxk.Location = new System.Drawing.Point(65, 146);
            this.chkServiceNxk.Name = "chkServiceNxk";
            this.chkServiceNxk.Size = new System.Drawing.Size(240, 16);
            this.chkServiceNxk.TabIndex = 45;
            this.chkServiceNxk.Text = "ACELINK NX-CE";
            this.chkServiceNxk.CheckedChanged += new System.EventHandler(this.chkServiceNxk_CheckedChanged);
            // 
            // chkTrashNxj
            // 
            this.chkTrashNxj.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkTrashNxj.Location = new System.Drawing.Point(85, 115);
            this.chkTrashNxj.Name = "chkTrashNxj";
            this.chkTrashNxj.Size = new System.Drawing.Size(240, 16);
            this.chkTrashNxj.TabIndex = 44;
            this.chkTrashNxj.Text = "ごみ箱フォルダーを対象とする";
            // 
            // chkServiceNxj
            // 
            this.chkServiceNxj.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceNxj.Location = new System.Drawing.Point(65, 91);
            this.chkServiceNxj.Name = "chkServiceNxj";
            this.chkServiceNxj.Size = new System.Drawing.Size(240, 16);
            this.chkServiceNxj.TabIndex = 42;
            this.chkServiceNxj.Text = "ACELINK NX-Pro";
            this.chkServiceNxj.CheckedChanged += new System.EventHandler(this.chkServiceNxj_CheckedChanged);
            // 
            // chkServiceNad
            // 
            this.chkServiceNad.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceNad.Location = new System.Drawing.Point(401, 355);
            this.chkServiceNad.Name = "chkServiceNad";
            this.chkServiceNad.Size = new System.Drawing.Size(240, 16);
            this.chkServiceNad.TabIndex = 65;
            this.chkServiceNad.Text = "MJSLINK AD Super/Light/Smart ASA版";
            this.chkServiceNad.Visible = false;
            // 
            // chkServiceNmb
            // 
            this.chkServiceNmb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceNmb.Location = new System.Drawing.Point(401, 329);
            this.chkServiceNmb.Name = "chkServiceNmb";
            this.chkServiceNmb.Size = new System.Drawing.Size(240, 16);
            this.chkServiceNmb.TabIndex = 64;
            this.chkServiceNmb.Text = "MJSLINK Ⅱ";
            this.chkServiceNmb.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(340, 81);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(2, 252);
            this.groupBox2.TabIndex = 41;
            this.groupBox2.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(36, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(668, 15);
            this.label2.TabIndex = 40;
            this.label2.Text = "バックアップの間、以下に挙げるMJSアプリケーションのサービス停止を行う必要がある場合には、該当のアプリケーションにチェックを付けて下さい。";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkServiceAdb
            // 
            this.chkServiceAdb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceAdb.Location = new System.Drawing.Point(401, 383);
            this.chkServiceAdb.Name = "chkServiceAdb";
            this.chkServiceAdb.Size = new System.Drawing.Size(240, 16);
            this.chkServiceAdb.TabIndex = 66;
            this.chkServiceAdb.Text = "MJSLINK AD ASA版";
            this.chkServiceAdb.Visible = false;
            // 
            // chkServiceMlb
            // 
            this.chkServiceMlb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceMlb.Location = new System.Drawing.Point(401, 411);
            this.chkServiceMlb.Name = "chkServiceMlb";
            this.chkServiceMlb.Size = new System.Drawing.Size(240, 16);
            this.chkServiceMlb.TabIndex = 67;
            this.chkServiceMlb.Text = "MJSLINK ASA版";
            this.chkServiceMlb.Visible = false;
            // 
            // chkServiceNvk
            // 
            this.chkServiceNvk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkServiceNvk.Location = new System.Drawing.Point(65, 315);
            this.chkServiceNvk.Name = "chkServiceNvk";
            this.chkServiceNvk.Size = new System.Drawing.Size(240, 16);
            this.chkServiceNvk.TabIndex = 60;
            this.chkServiceNvk.Text = "ACELINK Navi CE";
            this.chkServiceNvk.Visible = false;
            // 
            // chkServiceIck
            // 
            this.chkServiceIck.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceIck.Location = new System.Drawing.Point(65, 347);
            this.chkServiceIck.Name = "chkServiceIck";
            this.chkServiceIck.Size = new System.Drawing.Size(240, 16);
            this.chkServiceIck.TabIndex = 61;
            this.chkServiceIck.Text = "iCompass 顧問先アプリケーション";
            this.chkServiceIck.Visible = false;
            // 
            // chkServiceAlk
            // 
            this.chkServiceAlk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceAlk.Location = new System.Drawing.Point(65, 411);
            this.chkServiceAlk.Name = "chkServiceAlk";
            this.chkServiceAlk.Size = new System.Drawing.Size(240, 16);
            this.chkServiceAlk.TabIndex = 63;
            this.chkServiceAlk.Text = "ACELINK （顧問先用）";
            this.chkServiceAlk.Visible = false;
            // 
            // chkServiceAlj
            // 
            this.chkServiceAlj.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceAlj.Location = new System.Drawing.Point(65, 379);
            this.chkServiceAlj.Name = "chkServiceAlj";
            this.chkServiceAlj.Size = new System.Drawing.Size(240, 16);
            this.chkServiceAlj.TabIndex = 62;
            this.chkServiceAlj.Text = "ACELINK （会計事務所用）";
            this.chkServiceAlj.Visible = false;
            // 
            // chkServiceNvj
            // 
            this.chkServiceNvj.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkServiceNvj.Location = new System.Drawing.Point(65, 283);
            this.chkServiceNvj.Name = "chkServiceNvj";
            this.chkServiceNvj.Size = new System.Drawing.Size(240, 16);
            this.chkServiceNvj.TabIndex = 59;
            this.chkServiceNvj.Text = "ACELINK Navi";
            this.chkServiceNvj.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.label1.Location = new System.Drawing.Point(51, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(166, 15);
            this.label1.TabIndex = 43;
            this.label1.Text = "バックアップ時に停止させるサービス";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Location = new System.Drawing.Point(27, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(726, 3);
            this.groupBox1.TabIndex = 39;
            this.groupBox1.TabStop = false;
            // 
            // pnlMailSetting
            // 
            this.pnlMailSetting.Controls.Add(this.cmbLinkDay);
            this.pnlMailSetting.Controls.Add(this.lkbMailHelpLink);
            this.pnlMailSetting.Controls.Add(this.groupBox3);
            this.pnlMailSetting.Controls.Add(this.btnEMailTest);
            this.pnlMailSetting.Controls.Add(this.label11);
            this.pnlMailSetting.Controls.Add(this.groupBox4);
            this.pnlMailSetting.Controls.Add(this.label12);
            this.pnlMailSetting.Controls.Add(this.chkEMailUse);
            this.pnlMailSetting.Controls.Add(this.txtEMailAddress);
            this.pnlMailSetting.Controls.Add(this.label10);
            this.pnlMailSetting.Controls.Add(this.chkLogViewFlag);
            this.pnlMailSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMailSetting.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pnlMailSetting.Location = new System.Drawing.Point(0, 0);
            this.pnlMailSetting.Name = "pnlMailSetting";
            this.pnlMailSetting.Size = new System.Drawing.Size(788, 477);
            this.pnlMailSetting.TabIndex = 68;
            // 
            // cmbLinkDay
            // 
            this.cmbLinkDay.BackColor = System.Drawing.Color.White;
            this.cmbLinkDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLinkDay.FormattingEnabled = true;
            this.cmbLinkDay.Items.AddRange(new object[] {
            "1日",
            "5日",
            "10日"});
            this.cmbLinkDay.Location = new System.Drawing.Point(159, 184);
            this.cmbLinkDay.Name = "cmbLinkDay";
            this.cmbLinkDay.Size = new System.Drawing.Size(121, 22);
            this.cmbLinkDay.TabIndex = 15;
            this.cmbLinkDay.SelectedValueChanged += new System.EventHandler(this.cmbLinkDay_SelectedValueChanged);
            this.cmbLinkDay.Enter += new System.EventHandler(this.EMailControl_Enter);
            this.cmbLinkDay.Leave += new System.EventHandler(this.EMailControl_Leave);
            // 
            // lkbMailHelpLink
            // 
            this.lkbMailHelpLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lkbMailHelpLink.AutoSize = true;
            this.lkbMailHelpLink.Location = new System.Drawing.Point(633, 49);
            this.lkbMailHelpLink.Name = "lkbMailHelpLink";
            this.lkbMailHelpLink.Size = new System.Drawing.Size(154, 15);
            this.lkbMailHelpLink.TabIndex = 6;
            this.lkbMailHelpLink.TabStop = true;
            this.lkbMailHelpLink.Text = "メール通知の設定方法について";
            this.lkbMailHelpLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lkbMailHelpLink.Visible = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtEMailUnExecTerm);
            this.groupBox3.Controls.Add(this.chkEMailFlagUnExec);
            this.groupBox3.Controls.Add(this.chkEMailFlagBackupComplete);
            this.groupBox3.Controls.Add(this.chkEMailFlagBackupError);
            this.groupBox3.Controls.Add(this.chkEMailFlagNews);
            this.groupBox3.Controls.Add(this.chkEMailFlagWarning);
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox3.Location = new System.Drawing.Point(59, 219);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(360, 165);
            this.groupBox3.TabIndex = 16;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "受信するメール";
            // 
            // txtEMailUnExecTerm
            // 
            this.txtEMailUnExecTerm.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtEMailUnExecTerm.Location = new System.Drawing.Point(40, 126);
            this.txtEMailUnExecTerm.MaxLength = 2;
            this.txtEMailUnExecTerm.Name = "txtEMailUnExecTerm";
            this.txtEMailUnExecTerm.Size = new System.Drawing.Size(32, 22);
            this.txtEMailUnExecTerm.TabIndex = 5;
            this.txtEMailUnExecTerm.Text = "8";
            this.txtEMailUnExecTerm.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtEMailUnExecTerm.TextChanged += new System.EventHandler(this.txtEMailUnExecTerm_TextChanged);
            this.txtEMailUnExecTerm.Enter += new System.EventHandler(this.EMailControl_Enter);
            this.txtEMailUnExecTerm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEMailUnExecTerm_KeyPress);
            this.txtEMailUnExecTerm.Leave += new System.EventHandler(this.txtEMailUnExecTerm_Leave);
            // 
            // chkEMailFlagUnExec
            // 
            this.chkEMailFlagUnExec.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkEMailFlagUnExec.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkEMailFlagUnExec.Location = new System.Drawing.Point(24, 128);
            this.chkEMailFlagUnExec.Name = "chkEMailFlagUnExec";
            this.chkEMailFlagUnExec.Size = new System.Drawing.Size(294, 16);
            this.chkEMailFlagUnExec.TabIndex = 4;
            this.chkEMailFlagUnExec.Text = "日間バックアップが実行されていない場合メール通知";
            this.chkEMailFlagUnExec.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkEMailFlagUnExec.CheckedChanged += new System.EventHandler(this.chkEMailFlagUnExec_CheckedChanged);
            this.chkEMailFlagUnExec.Leave += new System.EventHandler(this.EMailControl_Leave);
            // 
            // chkEMailFlagBackupComplete
            // 
            this.chkEMailFlagBackupComplete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkEMailFlagBackupComplete.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkEMailFlagBackupComplete.Location = new System.Drawing.Point(24, 32);
            this.chkEMailFlagBackupComplete.Name = "chkEMailFlagBackupComplete";
            this.chkEMailFlagBackupComplete.Size = new System.Drawing.Size(312, 13);
            this.chkEMailFlagBackupComplete.TabIndex = 0;
            this.chkEMailFlagBackupComplete.Text = "バックアップ完了通知";
            this.chkEMailFlagBackupComplete.CheckedChanged += new System.EventHandler(this.chkEMailFlagBackupComplete_CheckedChanged);
            this.chkEMailFlagBackupComplete.Leave += new System.EventHandler(this.EMailControl_Leave);
            // 
            // chkEMailFlagBackupError
            // 
            this.chkEMailFlagBackupError.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkEMailFlagBackupError.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkEMailFlagBackupError.Location = new System.Drawing.Point(24, 64);
            this.chkEMailFlagBackupError.Name = "chkEMailFlagBackupError";
            this.chkEMailFlagBackupError.Size = new System.Drawing.Size(312, 13);
            this.chkEMailFlagBackupError.TabIndex = 1;
            this.chkEMailFlagBackupError.Text = "バックアップ障害通知";
            this.chkEMailFlagBackupError.CheckedChanged += new System.EventHandler(this.chkEMailFlagBackupError_CheckedChanged);
            this.chkEMailFlagBackupError.Leave += new System.EventHandler(this.EMailControl_Leave);
            // 
            // chkEMailFlagNews
            // 
            this.chkEMailFlagNews.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkEMailFlagNews.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkEMailFlagNews.Location = new System.Drawing.Point(24, 96);
            this.chkEMailFlagNews.Name = "chkEMailFlagNews";
            this.chkEMailFlagNews.Size = new System.Drawing.Size(312, 13);
            this.chkEMailFlagNews.TabIndex = 3;
            this.chkEMailFlagNews.Text = "データセンターからのお知らせ";
            this.chkEMailFlagNews.CheckedChanged += new System.EventHandler(this.chkEMailFlagNews_CheckedChanged);
            this.chkEMailFlagNews.Leave += new System.EventHandler(this.EMailControl_Leave);
            // 
            // chkEMailFlagWarning
            // 
            this.chkEMailFlagWarning.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkEMailFlagWarning.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkEMailFlagWarning.Location = new System.Drawing.Point(24, 96);
            this.chkEMailFlagWarning.Name = "chkEMailFlagWarning";
            this.chkEMailFlagWarning.Size = new System.Drawing.Size(312, 13);
            this.chkEMailFlagWarning.TabIndex = 2;
            this.chkEMailFlagWarning.Text = "残容量警告通知";
            this.chkEMailFlagWarning.Visible = false;
            // 
            // btnEMailTest
            // 
            this.btnEMailTest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnEMailTest.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnEMailTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEMailTest.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnEMailTest.ForeColor = System.Drawing.Color.White;
            this.btnEMailTest.Location = new System.Drawing.Point(195, 107);
            this.btnEMailTest.Name = "btnEMailTest";
            this.btnEMailTest.Size = new System.Drawing.Size(224, 23);
            this.btnEMailTest.TabIndex = 13;
            this.btnEMailTest.Text = "メールのテスト送信を行う(&T)";
            this.btnEMailTest.UseVisualStyleBackColor = false;
            this.btnEMailTest.Click += new System.EventHandler(this.btnEMailTest_Click);
            this.btnEMailTest.Paint += new System.Windows.Forms.PaintEventHandler(this.btnEMailTest_Paint);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.label11.Location = new System.Drawing.Point(51, 11);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(59, 15);
            this.label11.TabIndex = 7;
            this.label11.Text = "メール通知";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Location = new System.Drawing.Point(27, 18);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(726, 3);
            this.groupBox4.TabIndex = 8;
            this.groupBox4.TabStop = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label12.Location = new System.Drawing.Point(59, 75);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(70, 15);
            this.label12.TabIndex = 9;
            this.label12.Text = "メールアドレス";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkEMailUse
            // 
            this.chkEMailUse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkEMailUse.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkEMailUse.Location = new System.Drawing.Point(59, 43);
            this.chkEMailUse.Name = "chkEMailUse";
            this.chkEMailUse.Size = new System.Drawing.Size(168, 13);
            this.chkEMailUse.TabIndex = 10;
            this.chkEMailUse.Text = "メール通知機能を使用する(&M)";
            this.chkEMailUse.CheckedChanged += new System.EventHandler(this.chkEMailUse_CheckedChanged);
            this.chkEMailUse.Leave += new System.EventHandler(this.EMailControl_Leave);
            // 
            // txtEMailAddress
            // 
            this.txtEMailAddress.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtEMailAddress.Location = new System.Drawing.Point(159, 71);
            this.txtEMailAddress.MaxLength = 0;
            this.txtEMailAddress.Name = "txtEMailAddress";
            this.txtEMailAddress.Size = new System.Drawing.Size(260, 22);
            this.txtEMailAddress.TabIndex = 12;
            this.txtEMailAddress.TextChanged += new System.EventHandler(this.txtEMailAddress_TextChanged);
            this.txtEMailAddress.Enter += new System.EventHandler(this.EMailControl_Enter);
            this.txtEMailAddress.Leave += new System.EventHandler(this.EMailControl_Leave);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label10.Location = new System.Drawing.Point(59, 187);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(79, 15);
            this.label10.TabIndex = 11;
            this.label10.Text = "リンク有効期間";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkLogViewFlag
            // 
            this.chkLogViewFlag.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkLogViewFlag.Location = new System.Drawing.Point(59, 155);
            this.chkLogViewFlag.Name = "chkLogViewFlag";
            this.chkLogViewFlag.Size = new System.Drawing.Size(184, 13);
            this.chkLogViewFlag.TabIndex = 14;
            this.chkLogViewFlag.Text = "レポート参照リンクを付加する(&R)";
            this.chkLogViewFlag.CheckedChanged += new System.EventHandler(this.chkLogViewFlag_CheckedChanged);
            this.chkLogViewFlag.Leave += new System.EventHandler(this.EMailControl_Leave);
            // 
            // pnlExceptSetting
            // 
            this.pnlExceptSetting.Controls.Add(this.lblExceptSetting);
            this.pnlExceptSetting.Controls.Add(this.btnExceptRegularExpDetail);
            this.pnlExceptSetting.Controls.Add(this.chkExceptRegularExp);
            this.pnlExceptSetting.Controls.Add(this.btnExceptExtentionDetail);
            this.pnlExceptSetting.Controls.Add(this.chkExceptExtention);
            this.pnlExceptSetting.Controls.Add(this.groupBox8);
            this.pnlExceptSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlExceptSetting.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pnlExceptSetting.Location = new System.Drawing.Point(0, 0);
            this.pnlExceptSetting.Name = "pnlExceptSetting";
            this.pnlExceptSetting.Size = new System.Drawing.Size(788, 477);
            this.pnlExceptSetting.TabIndex = 17;
            // 
            // lblExceptSetting
            // 
            this.lblExceptSetting.AutoSize = true;
            this.lblExceptSetting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.lblExceptSetting.Location = new System.Drawing.Point(41, 11);
            this.lblExceptSetting.Name = "lblExceptSetting";
            this.lblExceptSetting.Size = new System.Drawing.Size(113, 14);
            this.lblExceptSetting.TabIndex = 10;
            this.lblExceptSetting.Text = "バックアップファイルの除外";
            this.lblExceptSetting.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnExceptRegularExpDetail
            // 
            this.btnExceptRegularExpDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExceptRegularExpDetail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnExceptRegularExpDetail.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnExceptRegularExpDetail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExceptRegularExpDetail.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnExceptRegularExpDetail.ForeColor = System.Drawing.Color.White;
            this.btnExceptRegularExpDetail.Location = new System.Drawing.Point(640, 76);
            this.btnExceptRegularExpDetail.Name = "btnExceptRegularExpDetail";
            this.btnExceptRegularExpDetail.Size = new System.Drawing.Size(100, 23);
            this.btnExceptRegularExpDetail.TabIndex = 9;
            this.btnExceptRegularExpDetail.Text = "設定(&T)";
            this.btnExceptRegularExpDetail.UseVisualStyleBackColor = false;
            this.btnExceptRegularExpDetail.Click += new System.EventHandler(this.btnExceptRegularExpDetail_Click);
            this.btnExceptRegularExpDetail.Paint += new System.Windows.Forms.PaintEventHandler(this.btnExceptRegularExpDetail_Paint);
            // 
            // chkExceptRegularExp
            // 
            this.chkExceptRegularExp.AutoSize = true;
            this.chkExceptRegularExp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkExceptRegularExp.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkExceptRegularExp.Location = new System.Drawing.Point(54, 80);
            this.chkExceptRegularExp.Name = "chkExceptRegularExp";
            this.chkExceptRegularExp.Size = new System.Drawing.Size(205, 20);
            this.chkExceptRegularExp.TabIndex = 8;
            this.chkExceptRegularExp.Text = "正規表現でファイルの除外を行う(&R)";
            this.chkExceptRegularExp.CheckedChanged += new System.EventHandler(this.chkExceptRegularExp_CheckedChanged);
            this.chkExceptRegularExp.Leave += new System.EventHandler(this.chkExceptRegularExp_Leave);
            // 
            // btnExceptExtentionDetail
            // 
            this.btnExceptExtentionDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExceptExtentionDetail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnExceptExtentionDetail.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnExceptExtentionDetail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExceptExtentionDetail.Font = new System.Drawing.Font("Meiryo UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnExceptExtentionDetail.ForeColor = System.Drawing.Color.White;
            this.btnExceptExtentionDetail.Location = new System.Drawing.Point(639, 40);
            this.btnExceptExtentionDetail.Name = "btnExceptExtentionDetail";
            this.btnExceptExtentionDetail.Size = new System.Drawing.Size(100, 23);
            this.btnExceptExtentionDetail.TabIndex = 7;
            this.btnExceptExtentionDetail.Text = "設定(&S)";
            this.btnExceptExtentionDetail.UseVisualStyleBackColor = false;
            this.btnExceptExtentionDetail.Click += new System.EventHandler(this.btnExceptExtentionDetail_Click);
            this.btnExceptExtentionDetail.Paint += new System.Windows.Forms.PaintEventHandler(this.btnExceptExtentionDetail_Paint);
            // 
            // chkExceptExtention
            // 
            this.chkExceptExtention.AutoSize = true;
            this.chkExceptExtention.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkExceptExtention.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkExceptExtention.Location = new System.Drawing.Point(54, 44);
            this.chkExceptExtention.Name = "chkExceptExtention";
            this.chkExceptExtention.Size = new System.Drawing.Size(233, 20);
            this.chkExceptExtention.TabIndex = 5;
            this.chkExceptExtention.Text = "拡張子を指定してファイルの除外を行う(&E)";
            this.chkExceptExtention.CheckedChanged += new System.EventHandler(this.chkExceptExtention_CheckedChanged);
            this.chkExceptExtention.Leave += new System.EventHandler(this.chkExceptExtention_Leave);
            // 
            // groupBox8
            // 
            this.groupBox8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox8.Location = new System.Drawing.Point(27, 18);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(726, 3);
            this.groupBox8.TabIndex = 6;
            this.groupBox8.TabStop = false;
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "DataSet1";
            this.dataSet1.Locale = new System.Globalization.CultureInfo("en-US");
            this.dataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // ScDataSet
            // 
            this.ScDataSet.DataSetName = "ScDataSet";
            this.ScDataSet.Locale = new System.Globalization.CultureInfo("en-US");
            this.ScDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.panel1.Location = new System.Drawing.Point(0, 29);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(788, 1);
            this.panel1.TabIndex = 51;
            // 
            // pnlTab
            // 
            this.pnlTab.BackColor = System.Drawing.Color.White;
            this.pnlTab.Controls.Add(this.picBackup);
            this.pnlTab.Controls.Add(this.picDataBase);
            this.pnlTab.Controls.Add(this.picExtension);
            this.pnlTab.Controls.Add(this.picException);
            this.pnlTab.Controls.Add(this.picMail);
            this.pnlTab.Controls.Add(this.picPassword);
            this.pnlTab.Controls.Add(this.picSchedule);
            this.pnlTab.Controls.Add(this.picConnect);
            this.pnlTab.Controls.Add(this.btnExceptSetting);
            this.pnlTab.Controls.Add(this.btnMailSetting);
            this.pnlTab.Controls.Add(this.btnPridazoServiceSetting);
            this.pnlTab.Controls.Add(this.btnScheduleSetting);
            this.pnlTab.Controls.Add(this.btnPasswordSetting);
            this.pnlTab.Controls.Add(this.btnExtensionSetting);
            this.pnlTab.Controls.Add(this.btnBackupSetting);
            this.pnlTab.Controls.Add(this.btnConnectSetting);
            this.pnlTab.Controls.Add(this.panel1);
            this.pnlTab.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTab.Location = new System.Drawing.Point(0, 0);
            this.pnlTab.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlTab.Name = "pnlTab";
            this.pnlTab.Size = new System.Drawing.Size(788, 30);
            this.pnlTab.TabIndex = 0;
            // 
            // picBackup
            // 
            this.picBackup.Image = ((System.Drawing.Image)(resources.GetObject("picBackup.Image")));
            this.picBackup.Location = new System.Drawing.Point(109, 6);
            this.picBackup.Name = "picBackup";
            this.picBackup.Size = new System.Drawing.Size(16, 16);
            this.picBackup.TabIndex = 115;
            this.picBackup.TabStop = false;
            // 
            // picDataBase
            // 
            this.picDataBase.Image = ((System.Drawing.Image)(resources.GetObject("picDataBase.Image")));
            this.picDataBase.Location = new System.Drawing.Point(490, 6);
            this.picDataBase.Name = "picDataBase";
            this.picDataBase.Size = new System.Drawing.Size(16, 16);
            this.picDataBase.TabIndex = 114;
            this.picDataBase.TabStop = false;
            // 
            // picExtension
            // 
            this.picExtension.Image = ((System.Drawing.Image)(resources.GetObject("picExtension.Image")));
            this.picExtension.Location = new System.Drawing.Point(206, 6);
            this.picExtension.Name = "picExtension";
            this.picExtension.Size = new System.Drawing.Size(16, 16);
            this.picExtension.TabIndex = 113;
            this.picExtension.TabStop = false;
            // 
            // picException
            // 
            this.picException.Image = ((System.Drawing.Image)(resources.GetObject("picException.Image")));
            this.picException.Location = new System.Drawing.Point(686, 6);
            this.picException.Name = "picException";
            this.picException.Size = new System.Drawing.Size(16, 16);
            this.picException.TabIndex = 112;
            this.picException.TabStop = false;
            // 
            // picMail
            // 
            this.picMail.Image = ((System.Drawing.Image)(resources.GetObject("picMail.Image")));
            this.picMail.Location = new System.Drawing.Point(589, 6);
            this.picMail.Name = "picMail";
            this.picMail.Size = new System.Drawing.Size(16, 16);
            this.picMail.TabIndex = 111;
            this.picMail.TabStop = false;
            // 
            // picPassword
            // 
            this.picPassword.Image = ((System.Drawing.Image)(resources.GetObject("picPassword.Image")));
            this.picPassword.Location = new System.Drawing.Point(302, 6);
            this.picPassword.Name = "picPassword";
            this.picPassword.Size = new System.Drawing.Size(16, 16);
            this.picPassword.TabIndex = 110;
            this.picPassword.TabStop = false;
            // 
            // picSchedule
            // 
            this.picSchedule.Image = ((System.Drawing.Image)(resources.GetObject("picSchedule.Image")));
            this.picSchedule.Location = new System.Drawing.Point(394, 6);
            this.picSchedule.Name = "picSchedule";
            this.picSchedule.Size = new System.Drawing.Size(16, 16);
            this.picSchedule.TabIndex = 109;
            this.picSchedule.TabStop = false;
            // 
            // picConnect
            // 
            this.picConnect.Image = ((System.Drawing.Image)(resources.GetObject("picConnect.Image")));
            this.picConnect.Location = new System.Drawing.Point(14, 6);
            this.picConnect.Name = "picConnect";
            this.picConnect.Size = new System.Drawing.Size(16, 16);
            this.picConnect.TabIndex = 108;
            this.picConnect.TabStop = false;
            // 
            // MLWChildControl04Class
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlTab);
            this.Controls.Add(this.pnlScheduleSetting);
            this.Controls.Add(this.pnlPasswordSetting);
            this.Controls.Add(this.pnlExtensionSetting);
            this.Controls.Add(this.pnlBackupFolderSetting);
            this.Controls.Add(this.pnlConnectSetting);
            this.Controls.Add(this.pnlExceptSetting);
            this.Controls.Add(this.pnlMailSetting);
            this.Controls.Add(this.pnlPridazoServiceSetting);
            this.Font = new System.Drawing.Font("メイリオ", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MLWChildControl04Class";
            this.Size = new System.Drawing.Size(788, 477);
            this.Load += new System.EventHandler(this.MLWChildControl04Class_Load);
            ((System.ComponentModel.ISupportInitialize)(this.mlwScheduleDataGrid1)).EndInit();
            this.tabPridazoDataBaseSetting.ResumeLayout(false);
            this.pnlPridazoDataBaseSetting.ResumeLayout(false);
            this.pnlPridazoDataBaseSetting.PerformLayout();
            this.pnlPridazoDataBaseSettingOption.ResumeLayout(false);
            this.grpPridazoDataBaseSettingOption.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.element1BindingSource)).EndInit();
            this.pnlConnectSetting.ResumeLayout(false);
            this.pnlConnectSetting.PerformLayout();
            this.pnlBackupFolderSetting.ResumeLayout(false);
            this.pnlBackupFolderSetting.PerformLayout();
            this.pnlExtensionSetting.ResumeLayout(false);
            this.pnlExtensionSetting.PerformLayout();
            this.pnlPasswordSetting.ResumeLayout(false);
            this.pnlPasswordSetting.PerformLayout();
            this.pnlScheduleSetting.ResumeLayout(false);
            this.pnlScheduleSetting.PerformLayout();
            this.pnlPridazoServiceSetting.ResumeLayout(false);
            this.pnlPridazoServiceSetting.PerformLayout();
            this.pnlMailSetting.ResumeLayout(false);
            this.pnlMailSetting.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.pnlExceptSetting.ResumeLayout(false);
            this.pnlExceptSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScDataSet)).EndInit();
            this.pnlTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBackup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDataBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picExtension)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picException)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSchedule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picConnect)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
