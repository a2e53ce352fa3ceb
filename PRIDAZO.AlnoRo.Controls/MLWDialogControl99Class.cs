/*
 * Shows the version and contract information dialog. The constructor lays out the controls and
 * then gives btnOK to a CustomButtonHelper, whose CustomButtonPaint draws the button on each Paint
 * event. On Load, one MLWDialogLibrary99Class supplies the version, contract holder, customer
 * number, capacity and comment, and the trial-period line is added only when Trial is true. If
 * building the text throws, an error box shows the message and the info label stays empty. OK is
 * both AcceptButton and CancelButton, so Enter and Esc both close the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.Forms.CommonControl;
using PRIDAZO.AlnoRo.Library;

namespace PRIDAZO.AlnoRo.Controls
{
    /// <summary>
    /// バージョン情報とご契約の内容（ご契約者、お客様番号、ご契約容量、試用期間）を表示するダイアログです。
    /// </summary>
    public class MLWDialogControl99Class : Form
    {
        private Label lblProduct;
        private Label lblInfo;
        private GroupBox line1;
        private Panel pnlBottom;
        private Button btnOK;
        private CustomButtonHelper btnOKHelper;

        public MLWDialogControl99Class()
        {
            InitializeComponent();
            btnOKHelper = new CustomButtonHelper(btnOK);
        }

        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.lblInfo = new Label();
            this.line1 = new GroupBox();
            this.pnlBottom = new Panel();
            this.btnOK = new Button();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.Font = new Font("Meiryo UI", 11F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.lblProduct.ForeColor = Color.FromArgb(24, 63, 124);
            this.lblProduct.Location = new Point(16, 16);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Text = "PRIDAZO セキュアストレージサービス";
            // 
            // line1
            // 
            this.line1.Location = new Point(16, 48);
            this.line1.Name = "line1";
            this.line1.Size = new Size(392, 3);
            this.line1.TabStop = false;
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new Point(24, 64);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(384, 150);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.BackColor = Color.FromArgb(24, 63, 124);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Font = new Font("Meiryo UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.btnOK.ForeColor = Color.White;
            this.btnOK.Location = new Point(328, 13);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK(&O)";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Paint += new PaintEventHandler(this.btnOK_Paint);
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = Color.White;
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(424, 48);
            // 
            // MLWDialogControl99Class
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new Size(7, 16);
            this.BackColor = Color.White;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(424, 272);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.line1);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.pnlBottom);
            this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MLWDialogControl99Class";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "バージョン情報";
            this.Load += new EventHandler(this.MLWDialogControl99Class_Load);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void MLWDialogControl99Class_Load(object sender, EventArgs e)
        {
            try
            {
                MLWDialogLibrary99Class DlgObject99 = new MLWDialogLibrary99Class();
                string sInfo = "バージョン : " + DlgObject99.Version + "\n\n" +
                    "ご契約者 : " + DlgObject99.MasterName + "\n" +
                    "お客様番号 : " + DlgObject99.UserNumber + "\n" +
                    "ご契約容量 : " + DlgObject99.FormattedCapacityMax + "\n";
                // 試用版の場合のみ試用期間を表示する
                if (DlgObject99.Trial)
                {
                    sInfo += string.Format("試用期間 : {0:yyyy/MM/dd} ～ {1:yyyy/MM/dd}\n", DlgObject99.BeginningDateTime, DlgObject99.EndDateTime);
                }
                lblInfo.Text = sInfo + "\n" + DlgObject99.Comment;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnOK_Paint(object sender, PaintEventArgs e)
        {
            this.btnOKHelper.CustomButtonPaint(e, true);
        }
    }
}
