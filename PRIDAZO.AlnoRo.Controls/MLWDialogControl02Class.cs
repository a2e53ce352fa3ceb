/*
 * Shows a read-only properties dialog for one report entry. The constructor stores the file name
 * and index and builds a library object for them. The Load handler asks that object for a dataset,
 * then fills the title, icon, labels and text boxes from the dataset's report table. Helper
 * methods turn the raw time stamp and output type code into display text. Failures inside the
 * handlers and helpers are shown in an error message box instead of propagating.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.LogManagerLibrary;

namespace PRIDAZO.AlnoRo.Controls
{
    public class MLWDialogControl02Class : Form
    {
        private GroupBox grpProcAndEvt;
        private Button btnOk;
        private Label lblMsgTime;
        private Label lblEvtInfo;
        private Label lblProcInfo;
        private Label lblMsgTimeTitle;
        private Label lblMsg;
        private Label lblRepFilePathTitle;
        private TextBox txtOutMsg;
        private TextBox txtRepFilePath;
        private CheckBox chkMsgType;
        private System.ComponentModel.IContainer components;
        private GroupBox line1;
        private Library.MLWDialogLibrary02Class DlgObject02;
        private LogManagerLibrary.MLWLogManagerDataSet DsLogMgr;
        /// <summary>
        /// Report index, shown in square brackets after the file name in the window title.
        /// </summary>
        private long Index;
        private ImageList listImages;
        private string FileName = string.Empty;
        private Forms.CommonControl.CustomButtonHelper btnOkHelper;

        /// <summary>
        /// InitializeComponent must run first, because the button helper wraps btnOk, which is only
        /// created there.
        /// </summary>
        public MLWDialogControl02Class(string ReportFileName, long ReportIndex)
        {
            InitializeComponent();
            FileName = ReportFileName;
            Index = ReportIndex;
            DlgObject02 = new Library.MLWDialogLibrary02Class(ReportFileName, ReportIndex);
            btnOkHelper = new Forms.CommonControl.CustomButtonHelper(btnOk);
        }

        ~MLWDialogControl02Class()
        {
            if (DlgObject02 != null)
            {
                DlgObject02 = null;
            }
            if (DsLogMgr != null)
            {
                DsLogMgr = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MLWDialogControl02Class));
            this.btnOk = new System.Windows.Forms.Button();
            this.line1 = new System.Windows.Forms.GroupBox();
            this.lblMsgTime = new System.Windows.Forms.Label();
            this.lblEvtInfo = new System.Windows.Forms.Label();
            this.lblProcInfo = new System.Windows.Forms.Label();
            this.lblMsgTimeTitle = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblRepFilePathTitle = new System.Windows.Forms.Label();
            this.txtOutMsg = new System.Windows.Forms.TextBox();
            this.txtRepFilePath = new System.Windows.Forms.TextBox();
            this.grpProcAndEvt = new System.Windows.Forms.GroupBox();
            this.chkMsgType = new System.Windows.Forms.CheckBox();
            this.listImages = new System.Windows.Forms.ImageList(this.components);
            this.grpProcAndEvt.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(63)))), ((int)(((byte)(124)))));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(336, 251);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK(&O)";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.buttonOk_Click);
            this.btnOk.Paint += new System.Windows.Forms.PaintEventHandler(this.btnOk_Paint);
            // 
            // line1
            // 
            this.line1.Location = new System.Drawing.Point(16, 48);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(424, 3);
            this.line1.TabIndex = 0;
            this.line1.TabStop = false;
            // 
            // lblMsgTime
            // 
            this.lblMsgTime.AutoSize = true;
            this.lblMsgTime.Location = new System.Drawing.Point(96, 64);
            this.lblMsgTime.Name = "lblMsgTime";
            this.lblMsgTime.Size = new System.Drawing.Size(0, 15);
            this.lblMsgTime.TabIndex = 0;
            this.lblMsgTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEvtInfo
            // 
            this.lblEvtInfo.AutoSize = true;
            this.lblEvtInfo.Location = new System.Drawing.Point(24, 50);
            this.lblEvtInfo.Name = "lblEvtInfo";
            this.lblEvtInfo.Size = new System.Drawing.Size(0, 15);
            this.lblEvtInfo.TabIndex = 0;
            this.lblEvtInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProcInfo
            // 
            this.lblProcInfo.AutoSize = true;
            this.lblProcInfo.Location = new System.Drawing.Point(24, 26);
            this.lblProcInfo.Name = "lblProcInfo";
            this.lblProcInfo.Size = new System.Drawing.Size(0, 15);
            this.lblProcInfo.TabIndex = 0;
            this.lblProcInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMsgTimeTitle
            // 
            this.lblMsgTimeTitle.AutoSize = true;
            this.lblMsgTimeTitle.Location = new System.Drawing.Point(16, 64);
            this.lblMsgTimeTitle.Name = "lblMsgTimeTitle";
            this.lblMsgTimeTitle.Size = new System.Drawing.Size(64, 15);
            this.lblMsgTimeTitle.TabIndex = 0;
            this.lblMsgTimeTitle.Text = "出力日時 :";
            this.lblMsgTimeTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(16, 96);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(61, 15);
            this.lblMsg.TabIndex = 0;
            this.lblMsg.Text = "メッセージ :";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRepFilePathTitle
            // 
            this.lblRepFilePathTitle.AutoSize = true;
            this.lblRepFilePathTitle.Location = new System.Drawing.Point(16, 21);
            this.lblRepFilePathTitle.Name = "lblRepFilePathTitle";
            this.lblRepFilePathTitle.Size = new System.Drawing.Size(79, 15);
            this.lblRepFilePathTitle.TabIndex = 0;
            this.lblRepFilePathTitle.Text = "ファイルのパス :";
            this.lblRepFilePathTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtOutMsg
            // 
            this.txtOutMsg.BackColor = System.Drawing.SystemColors.Window;
            this.txtOutMsg.Location = new System.Drawing.Point(96, 96);
            this.txtOutMsg.Multiline = true;
            this.txtOutMsg.Name = "txtOutMsg";
            this.txtOutMsg.ReadOnly = true;
            this.txtOutMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOutMsg.Size = new System.Drawing.Size(320, 48);
            this.txtOutMsg.TabIndex = 1;
            this.txtOutMsg.Text = "詳細メッセージはありません。";
            // 
            // txtRepFilePath
            // 
            this.txtRepFilePath.BackColor = System.Drawing.SystemColors.Window;
            this.txtRepFilePath.Location = new System.Drawing.Point(96, 18);
            this.txtRepFilePath.Name = "txtRepFilePath";
            this.txtRepFilePath.ReadOnly = true;
            this.txtRepFilePath.Size = new System.Drawing.Size(320, 23);
            this.txtRepFilePath.TabIndex = 0;
            // 
            // grpProcAndEvt
            // 
            this.grpProcAndEvt.Controls.Add(this.lblProcInfo);
            this.grpProcAndEvt.Controls.Add(this.lblEvtInfo);
            this.grpProcAndEvt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpProcAndEvt.Location = new System.Drawing.Point(24, 160);
            this.grpProcAndEvt.Name = "grpProcAndEvt";
            this.grpProcAndEvt.Size = new System.Drawing.Size(408, 80);
            this.grpProcAndEvt.TabIndex = 0;
            this.grpProcAndEvt.TabStop = false;
            this.grpProcAndEvt.Text = "プロセス と イベント";
            // 
            // chkMsgType
            // 
            this.chkMsgType.Enabled = false;
            this.chkMsgType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkMsgType.Location = new System.Drawing.Point(424, 113);
            this.chkMsgType.Name = "chkMsgType";
            this.chkMsgType.Size = new System.Drawing.Size(16, 16);
            this.chkMsgType.TabIndex = 0;
            // 
            // listImages
            // 
            this.listImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("listImages.ImageStream")));
            this.listImages.TransparentColor = System.Drawing.Color.Transparent;
            this.listImages.Images.SetKeyName(0, "Normal.png");
            this.listImages.Images.SetKeyName(1, "Warning.png");
            this.listImages.Images.SetKeyName(2, "Error.png");
            // 
            // MLWDialogControl02Class
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 16);
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(454, 286);
            this.Controls.Add(this.chkMsgType);
            this.Controls.Add(this.grpProcAndEvt);
            this.Controls.Add(this.txtRepFilePath);
            this.Controls.Add(this.txtOutMsg);
            this.Controls.Add(this.lblRepFilePathTitle);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.lblMsgTimeTitle);
            this.Controls.Add(this.lblMsgTime);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.line1);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MLWDialogControl02Class";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "レポートのプロパティ";
            this.Load += new System.EventHandler(this.MLWDialogControl02Class_Load);
            this.grpProcAndEvt.ResumeLayout(false);
            this.grpProcAndEvt.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void MLWDialogControl02Class_Load(object sender, EventArgs e)
        {
            try
            {
                // GetReportData fills DsLogMgr through the ref argument. A null return shows an
                // error and sets DialogResult to Cancel, which closes the dialog when it is shown
                // with ShowDialog.
                if (DlgObject02.GetReportData(ref DsLogMgr) == null)
                {
                    ShowException("レポートのプロパティを取得できません。");
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }
                // Each row overwrites the same controls, so with several rows the last one wins.
                // With no rows, the designer texts stay.
                foreach (DataRow reportRow in DsLogMgr.MLWReportTable.Rows)
                {
                    this.Icon = GetOutTypeIcon(reportRow["OutType"].ToString());
                    this.Text = string.Format("{0} [{1}] のプロパティ", Path.GetFileNameWithoutExtension(FileName), Index);
                    FileInfo reportInfo = new FileInfo(FileName);
                    this.txtRepFilePath.Text = reportInfo.FullName;
                    this.lblMsgTime.Text = FormatMessageTime(reportRow["MessageTime"].ToString());
                    this.txtOutMsg.Text = reportRow["OutMessage"].ToString();
                    // Only EndFlag "C" ticks the box, and the box is visible only while ticked.
                    this.chkMsgType.Checked = ((reportRow["EndFlag"].ToString() == "C") ? true : false);
                    this.chkMsgType.Visible = this.chkMsgType.Checked;
                    // ProcessID is parsed as hexadecimal and shown as decimal, e.g. "1A2C" becomes
                    // 6700. A non-hex value throws into the catch below, leaving lblEvtInfo unset.
                    this.lblProcInfo.Text = string.Format("プロセスID : {0:D}    処理名 : {1}", Convert.ToInt32(reportRow["ProcessID"].ToString(), 16), reportRow["TaskName"]);
                    this.lblEvtInfo.Text = string.Format("イベントID : {0}    種類 : {1}", reportRow["EventID"], GetOutTypeString(reportRow["OutType"].ToString()));
                }
            }
            catch (Exception ex)
            {
                ShowException(ex.Message);
            }
        }

        /// <summary>
        /// Enter and Escape also reach this button, because the form uses it as both AcceptButton
        /// and CancelButton.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                ShowException(ex.Message);
            }
        }

        #region 非公開メソッド

        private void btnOk_Paint(object sender, PaintEventArgs e)
        {
            this.btnOkHelper.CustomButtonPaint(e, true);
        }

        /// <summary>
        /// Removes dashes, then inserts separators at offsets that already count the earlier
        /// inserts. For example, "12345678-901234567" becomes "1234/56/78 90:12:34 '567". If fewer
        /// than 14 characters remain after the dashes are removed, an Insert throws. The error is
        /// shown and the raw text is returned.
        /// </summary>
        private string FormatMessageTime(string MessageTime)
        {
            string FormattedStr = MessageTime;
            try
            {
                FormattedStr = MessageTime.Replace("-", "");
                FormattedStr = FormattedStr.Insert(4, "/");
                FormattedStr = FormattedStr.Insert(7, "/");
                FormattedStr = FormattedStr.Insert(10, " ");
                FormattedStr = FormattedStr.Insert(13, ":");
                FormattedStr = FormattedStr.Insert(16, ":");
                FormattedStr = FormattedStr.Insert(19, " '");
            }
            catch (Exception ex)
            {
                ShowException(ex.Message);
                FormattedStr = MessageTime;
            }
            return FormattedStr;
        }

        /// <summary>
        /// Maps N, W and E to their display names. Any other code is returned unchanged.
        /// </summary>
        private string GetOutTypeString(string OutType)
        {
            string strWorker = OutType;
            try
            {
                switch (OutType)
                {
                    case "N":
                        strWorker = "通常";
                        break;
                    case "W":
                        strWorker = "警告";
                        break;
                    case "E":
                        strWorker = "エラー";
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ShowException(ex.Message);
                strWorker = OutType;
            }
            return strWorker;
        }

        /// <summary>
        /// Unknown codes return null, and the Load handler assigns that null to the form's Icon.
        /// </summary>
        private System.Drawing.Icon GetOutTypeIcon(string OutType)
        {
            Icon IconType = null;
            try
            {
                switch (OutType)
                {
                    case "N":
                        IconType = PRIDAZO.AlnoRo.Controls.Properties.Resources.Normal;
                        break;
                    case "W":
                        IconType = PRIDAZO.AlnoRo.Controls.Properties.Resources.Warning;
                        break;
                    case "E":
                        IconType = PRIDAZO.AlnoRo.Controls.Properties.Resources.Error;
                        break;
                    default:
                        break;

                }
            }
            catch (Exception ex)
            {
                ShowException(ex.Message);
                IconType = null;
            }
            return IconType;
        }

        /// <summary>
        /// Uses the application's product name as the caption, with a single OK button and an error
        /// icon.
        /// </summary>
        private void ShowException(string ExceptionMessage)
        {
            MessageBox.Show(ExceptionMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion

    }
}
