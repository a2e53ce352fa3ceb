namespace PRIDAZO.AlnoRo.Controls
{
    partial class MLWChildControl01Class
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MLWChildControl01Class));
            this.lblLoading = new System.Windows.Forms.Label();
            this.plTop = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.plHistory = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbContent = new System.Windows.Forms.Label();
            this.lbHistoryTitle = new System.Windows.Forms.Label();
            this.linklbDetail = new System.Windows.Forms.LinkLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.linklbPassword = new System.Windows.Forms.LinkLabel();
            this.linklbVersionuplink = new System.Windows.Forms.LinkLabel();
            this.linklbHome = new System.Windows.Forms.LinkLabel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbBackupDate = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.lbHome2 = new System.Windows.Forms.Label();
            this.lbHome1 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lbErrorBottom1 = new System.Windows.Forms.Label();
            this.lbErrorBottom2 = new System.Windows.Forms.Label();
            this.lbErrorBottom3 = new System.Windows.Forms.Label();
            this.lbErrorBottom4 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lbErrorBottomHed = new System.Windows.Forms.Label();
            this.pnlError = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lbErrorTop1 = new System.Windows.Forms.Label();
            this.lbErrorTop2 = new System.Windows.Forms.Label();
            this.lbErrorTop3 = new System.Windows.Forms.Label();
            this.lbErrorTop4 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.lbErrortopHed = new System.Windows.Forms.Label();
            this.btMaintenance = new System.Windows.Forms.Button();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.plHistory.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.pnlError.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel8.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLoading
            // 
            this.lblLoading.BackColor = System.Drawing.SystemColors.Window;
            this.lblLoading.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLoading.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoading.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(136)))), ((int)(((byte)(136)))), ((int)(((byte)(136)))));
            this.lblLoading.Location = new System.Drawing.Point(0, 39);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(786, 438);
            this.lblLoading.TabIndex = 16;
            this.lblLoading.Text = "Loading...";
            this.lblLoading.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // plTop
            // 
            this.plTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.plTop.Location = new System.Drawing.Point(0, 0);
            this.plTop.Name = "plTop";
            this.plTop.Size = new System.Drawing.Size(786, 39);
            this.plTop.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.label1.Font = new System.Drawing.Font("メイリオ", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(331, 23);
            this.label1.TabIndex = 18;
            this.label1.Text = "PRIDAZO セキュアストレージサービス  -  ホーム  -";
            // 
            // plHistory
            // 
            this.plHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.plHistory.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.plHistory.Controls.Add(this.label2);
            this.plHistory.Location = new System.Drawing.Point(44, 212);
            this.plHistory.Name = "plHistory";
            this.plHistory.Size = new System.Drawing.Size(697, 25);
            this.plHistory.TabIndex = 20;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("メイリオ", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(3, 2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 21);
            this.label2.TabIndex = 21;
            this.label2.Text = "更新履歴";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lbContent);
            this.panel1.Controls.Add(this.lbHistoryTitle);
            this.panel1.Location = new System.Drawing.Point(0, -4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(697, 202);
            this.panel1.TabIndex = 21;
            // 
            // lbContent
            // 
            this.lbContent.AutoSize = true;
            this.lbContent.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbContent.Location = new System.Drawing.Point(20, 83);
            this.lbContent.Name = "lbContent";
            this.lbContent.Size = new System.Drawing.Size(65, 15);
            this.lbContent.TabIndex = 5;
            this.lbContent.Text = "読み込み中";
            // 
            // lbHistoryTitle
            // 
            this.lbHistoryTitle.AutoSize = true;
            this.lbHistoryTitle.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbHistoryTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.lbHistoryTitle.Location = new System.Drawing.Point(18, 25);
            this.lbHistoryTitle.Name = "lbHistoryTitle";
            this.lbHistoryTitle.Size = new System.Drawing.Size(80, 19);
            this.lbHistoryTitle.TabIndex = 1;
            this.lbHistoryTitle.Text = "読み込み中";
            // 
            // linklbDetail
            // 
            this.linklbDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linklbDetail.AutoSize = true;
            this.linklbDetail.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linklbDetail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.linklbDetail.LinkArea = new System.Windows.Forms.LinkArea(8, 3);
            this.linklbDetail.Location = new System.Drawing.Point(5, 22);
            this.linklbDetail.Name = "linklbDetail";
            this.linklbDetail.Size = new System.Drawing.Size(227, 20);
            this.linklbDetail.TabIndex = 2;
            this.linklbDetail.TabStop = true;
            this.linklbDetail.Text = "全ての更新履歴はこちらを参照してください。";
            this.linklbDetail.UseCompatibleTextRendering = true;
            this.linklbDetail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklbDetail_LinkClicked);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.panel2.Controls.Add(this.linklbPassword);
            this.panel2.Controls.Add(this.linklbVersionuplink);
            this.panel2.Controls.Add(this.linklbHome);
            this.panel2.Controls.Add(this.pictureBox2);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Controls.Add(this.lbBackupDate);
            this.panel2.Controls.Add(this.lbVersion);
            this.panel2.Controls.Add(this.lbHome2);
            this.panel2.Controls.Add(this.lbHome1);
            this.panel2.Location = new System.Drawing.Point(44, 62);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(697, 133);
            this.panel2.TabIndex = 0;
            // 
            // linklbPassword
            // 
            this.linklbPassword.AutoSize = true;
            this.linklbPassword.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linklbPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.linklbPassword.LinkArea = new System.Windows.Forms.LinkArea(10, 3);
            this.linklbPassword.Location = new System.Drawing.Point(59, 52);
            this.linklbPassword.Name = "linklbPassword";
            this.linklbPassword.Size = new System.Drawing.Size(415, 24);
            this.linklbPassword.TabIndex = 8;
            this.linklbPassword.TabStop = true;
            this.linklbPassword.Text = "ロックを解除するにはこちらからパスワードの入力を行ってください。";
            this.linklbPassword.UseCompatibleTextRendering = true;
            this.linklbPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklbPassword_LinkClicked);
            // 
            // linklbVersionuplink
            // 
            this.linklbVersionuplink.AutoSize = true;
            this.linklbVersionuplink.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linklbVersionuplink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.linklbVersionuplink.LinkArea = new System.Windows.Forms.LinkArea(15, 3);
            this.linklbVersionuplink.Location = new System.Drawing.Point(20, 109);
            this.linklbVersionuplink.Name = "linklbVersionuplink";
            this.linklbVersionuplink.Size = new System.Drawing.Size(288, 20);
            this.linklbVersionuplink.TabIndex = 7;
            this.linklbVersionuplink.TabStop = true;
            this.linklbVersionuplink.Text = "バージョンアップ方法についてはこちらを参照してください。";
            this.linklbVersionuplink.UseCompatibleTextRendering = true;
            this.linklbVersionuplink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklbVersionuplink_LinkClicked);
            // 
            // linklbHome
            // 
            this.linklbHome.AutoSize = true;
            this.linklbHome.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linklbHome.Location = new System.Drawing.Point(60, 77);
            this.linklbHome.Name = "linklbHome";
            this.linklbHome.Size = new System.Drawing.Size(90, 19);
            this.linklbHome.TabIndex = 6;
            this.linklbHome.TabStop = true;
            this.linklbHome.Text = "linkLabel1";
            this.linklbHome.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklbHome_LinkClicked);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(22, 70);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(30, 31);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 5;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(22, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(30, 31);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // lbBackupDate
            // 
            this.lbBackupDate.AutoSize = true;
            this.lbBackupDate.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.lbBackupDate.Location = new System.Drawing.Point(323, 78);
            this.lbBackupDate.Name = "lbBackupDate";
            this.lbBackupDate.Size = new System.Drawing.Size(53, 19);
            this.lbBackupDate.TabIndex = 3;
            this.lbBackupDate.Text = "label6";
            // 
            // lbVersion
            // 
            this.lbVersion.AutoSize = true;
            this.lbVersion.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.lbVersion.Location = new System.Drawing.Point(323, 27);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(53, 19);
            this.lbVersion.TabIndex = 2;
            this.lbVersion.Text = "label5";
            // 
            // lbHome2
            // 
            this.lbHome2.AutoSize = true;
            this.lbHome2.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbHome2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.lbHome2.Location = new System.Drawing.Point(58, 78);
            this.lbHome2.Name = "lbHome2";
            this.lbHome2.Size = new System.Drawing.Size(57, 19);
            this.lbHome2.TabIndex = 1;
            this.lbHome2.Text = "label4";
            // 
            // lbHome1
            // 
            this.lbHome1.AutoSize = true;
            this.lbHome1.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbHome1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.lbHome1.Location = new System.Drawing.Point(58, 25);
            this.lbHome1.Name = "lbHome1";
            this.lbHome1.Size = new System.Drawing.Size(57, 19);
            this.lbHome1.TabIndex = 0;
            this.lbHome1.Text = "label3";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lbErrorBottom1);
            this.panel4.Controls.Add(this.lbErrorBottom2);
            this.panel4.Controls.Add(this.lbErrorBottom3);
            this.panel4.Controls.Add(this.lbErrorBottom4);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 178);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(697, 240);
            this.panel4.TabIndex = 0;
            // 
            // lbErrorBottom1
            // 
            this.lbErrorBottom1.AutoSize = true;
            this.lbErrorBottom1.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbErrorBottom1.Location = new System.Drawing.Point(19, 53);
            this.lbErrorBottom1.Name = "lbErrorBottom1";
            this.lbErrorBottom1.Size = new System.Drawing.Size(277, 19);
            this.lbErrorBottom1.TabIndex = 6;
            this.lbErrorBottom1.Text = "・ネットワーク回線の接続を確認して下さい。";
            // 
            // lbErrorBottom2
            // 
            this.lbErrorBottom2.AutoSize = true;
            this.lbErrorBottom2.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbErrorBottom2.Location = new System.Drawing.Point(19, 82);
            this.lbErrorBottom2.Name = "lbErrorBottom2";
            this.lbErrorBottom2.Size = new System.Drawing.Size(550, 19);
            this.lbErrorBottom2.TabIndex = 7;
            this.lbErrorBottom2.Text = "・スタートメニューの「MJSセキュアストレージ」から「サービスの再起動」を実行してください。";
            // 
            // lbErrorBottom3
            // 
            this.lbErrorBottom3.AutoSize = true;
            this.lbErrorBottom3.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbErrorBottom3.Location = new System.Drawing.Point(19, 113);
            this.lbErrorBottom3.Name = "lbErrorBottom3";
            this.lbErrorBottom3.Size = new System.Drawing.Size(425, 19);
            this.lbErrorBottom3.TabIndex = 8;
            this.lbErrorBottom3.Text = "・設定画面からプロキシ設定を行い、テスト接続を行ってみてください。";
            // 
            // lbErrorBottom4
            // 
            this.lbErrorBottom4.AutoSize = true;
            this.lbErrorBottom4.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbErrorBottom4.Location = new System.Drawing.Point(19, 143);
            this.lbErrorBottom4.Name = "lbErrorBottom4";
            this.lbErrorBottom4.Size = new System.Drawing.Size(608, 19);
            this.lbErrorBottom4.TabIndex = 9;
            this.lbErrorBottom4.Text = "・スタートメニューの「MJSセキュアストレージ」から「接続情報ファイルの初期化」を実行してください。";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.panel5.Controls.Add(this.lbErrorBottomHed);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(697, 30);
            this.panel5.TabIndex = 0;
            // 
            // lbErrorBottomHed
            // 
            this.lbErrorBottomHed.AutoSize = true;
            this.lbErrorBottomHed.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbErrorBottomHed.ForeColor = System.Drawing.Color.White;
            this.lbErrorBottomHed.Location = new System.Drawing.Point(4, 5);
            this.lbErrorBottomHed.Name = "lbErrorBottomHed";
            this.lbErrorBottomHed.Size = new System.Drawing.Size(270, 19);
            this.lbErrorBottomHed.TabIndex = 1;
            this.lbErrorBottomHed.Text = "以下の対応オペレーションを行ってください。";
            // 
            // pnlError
            // 
            this.pnlError.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlError.Controls.Add(this.panel4);
            this.pnlError.Controls.Add(this.panel3);
            this.pnlError.Location = new System.Drawing.Point(44, 59);
            this.pnlError.Name = "pnlError";
            this.pnlError.Size = new System.Drawing.Size(697, 418);
            this.pnlError.TabIndex = 22;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lbErrorTop1);
            this.panel3.Controls.Add(this.lbErrorTop2);
            this.panel3.Controls.Add(this.lbErrorTop3);
            this.panel3.Controls.Add(this.lbErrorTop4);
            this.panel3.Controls.Add(this.panel6);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(697, 178);
            this.panel3.TabIndex = 0;
            // 
            // lbErrorTop1
            // 
            this.lbErrorTop1.AutoSize = true;
            this.lbErrorTop1.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbErrorTop1.Location = new System.Drawing.Point(12, 49);
            this.lbErrorTop1.Name = "lbErrorTop1";
            this.lbErrorTop1.Size = new System.Drawing.Size(221, 19);
            this.lbErrorTop1.TabIndex = 2;
            this.lbErrorTop1.Text = "・ネットワーク回線が未接続の場合";
            // 
            // lbErrorTop2
            // 
            this.lbErrorTop2.AutoSize = true;
            this.lbErrorTop2.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbErrorTop2.Location = new System.Drawing.Point(12, 78);
            this.lbErrorTop2.Name = "lbErrorTop2";
            this.lbErrorTop2.Size = new System.Drawing.Size(248, 19);
            this.lbErrorTop2.TabIndex = 3;
            this.lbErrorTop2.Text = "・WebDAVサービスの応答が無い場合";
            // 
            // lbErrorTop3
            // 
            this.lbErrorTop3.AutoSize = true;
            this.lbErrorTop3.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbErrorTop3.Location = new System.Drawing.Point(12, 109);
            this.lbErrorTop3.Name = "lbErrorTop3";
            this.lbErrorTop3.Size = new System.Drawing.Size(464, 19);
            this.lbErrorTop3.TabIndex = 4;
            this.lbErrorTop3.Text = "・プロキシサーバの応答が無い場合（プロキシ使用をチェックしている場合）";
            // 
            // lbErrorTop4
            // 
            this.lbErrorTop4.AutoSize = true;
            this.lbErrorTop4.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbErrorTop4.Location = new System.Drawing.Point(12, 139);
            this.lbErrorTop4.Name = "lbErrorTop4";
            this.lbErrorTop4.Size = new System.Drawing.Size(357, 19);
            this.lbErrorTop4.TabIndex = 5;
            this.lbErrorTop4.Text = "・データセンターへの接続情報ファイルが破損している場合";
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.panel6.Controls.Add(this.lbErrortopHed);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(697, 30);
            this.panel6.TabIndex = 1;
            // 
            // lbErrortopHed
            // 
            this.lbErrortopHed.AutoSize = true;
            this.lbErrortopHed.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbErrortopHed.ForeColor = System.Drawing.Color.White;
            this.lbErrortopHed.Location = new System.Drawing.Point(2, 6);
            this.lbErrortopHed.Name = "lbErrortopHed";
            this.lbErrortopHed.Size = new System.Drawing.Size(426, 19);
            this.lbErrortopHed.TabIndex = 0;
            this.lbErrortopHed.Text = "データセンターとの接続が失敗しました。以下の原因が考えられます。";
            // 
            // btMaintenance
            // 
            this.btMaintenance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btMaintenance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btMaintenance.FlatAppearance.BorderSize = 0;
            this.btMaintenance.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(135)))), ((int)(((byte)(183)))));
            this.btMaintenance.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btMaintenance.Font = new System.Drawing.Font("Meiryo UI", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btMaintenance.ForeColor = System.Drawing.Color.White;
            this.btMaintenance.Location = new System.Drawing.Point(545, 17);
            this.btMaintenance.Name = "btMaintenance";
            this.btMaintenance.Size = new System.Drawing.Size(138, 28);
            this.btMaintenance.TabIndex = 23;
            this.btMaintenance.Text = "障害・メンテナンス情報";
            this.btMaintenance.UseVisualStyleBackColor = false;
            this.btMaintenance.Click += new System.EventHandler(this.btMaintenance_Click);
            this.btMaintenance.Paint += new System.Windows.Forms.PaintEventHandler(this.btMaintenance_Paint);
            // 
            // panel7
            // 
            this.panel7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel7.Controls.Add(this.btMaintenance);
            this.panel7.Controls.Add(this.linklbDetail);
            this.panel7.Location = new System.Drawing.Point(44, 427);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(697, 50);
            this.panel7.TabIndex = 6;
            // 
            // panel8
            // 
            this.panel8.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel8.Controls.Add(this.panel1);
            this.panel8.Location = new System.Drawing.Point(44, 238);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(697, 198);
            this.panel8.TabIndex = 23;
            // 
            // MLWChildControl01Class
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblLoading);
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.plHistory);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.plTop);
            this.Controls.Add(this.pnlError);
            this.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "MLWChildControl01Class";
            this.Size = new System.Drawing.Size(786, 477);
            this.Load += new System.EventHandler(this.MLWChildControl01Class_LoadAsync);
            this.plHistory.ResumeLayout(false);
            this.plHistory.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.pnlError.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblLoading;
        private System.Windows.Forms.Panel plTop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel plHistory;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbBackupDate;
        private System.Windows.Forms.Label lbVersion;
        private System.Windows.Forms.Label lbHome2;
        private System.Windows.Forms.Label lbHome1;
        private System.Windows.Forms.LinkLabel linklbHome;
        private System.Windows.Forms.LinkLabel linklbVersionuplink;
        private System.Windows.Forms.LinkLabel linklbPassword;
        private System.Windows.Forms.Panel pnlError;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lbErrorBottom1;
        private System.Windows.Forms.Label lbErrorBottom2;
        private System.Windows.Forms.Label lbErrorBottom3;
        private System.Windows.Forms.Label lbErrorBottom4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label lbErrorBottomHed;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lbErrorTop1;
        private System.Windows.Forms.Label lbErrorTop2;
        private System.Windows.Forms.Label lbErrorTop3;
        private System.Windows.Forms.Label lbErrorTop4;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label lbErrortopHed;
        private System.Windows.Forms.Label lbHistoryTitle;
        private System.Windows.Forms.LinkLabel linklbDetail;
        private System.Windows.Forms.Label lbContent;
        private System.Windows.Forms.Button btMaintenance;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel8;
    }
}
