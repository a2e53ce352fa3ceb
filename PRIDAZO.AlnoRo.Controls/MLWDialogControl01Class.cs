/*
 * Asks for the login password and closes with OK only when the entry matches the stored password
 * exactly; Cancel or Esc closes with Cancel. On each OK press, btnOK_Click reads the stored
 * password through MLWDialogLibrary01Class and shows that library's error message if the read
 * fails. On a mismatch it clears the box and keeps the dialog open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.Forms.CommonControl;
using PRIDAZO.AlnoRo.Library;

namespace PRIDAZO.AlnoRo.Controls
{
    /// <summary>
    /// ログインパスワードの入力ダイアログです。保存されているパスワードと一致した場合のみ OK を返します。
    /// </summary>
    public class MLWDialogControl01Class : Form
    {
        private Label lblExplan;
        private Label lblPassword;
        private TextBox txtPassword;
        private Panel pnlBottom;
        private Button btnOK;
        private Button btnCancel;
        private Container components = null;
        private CustomButtonHelper btnOKHelper;
        private CustomButtonHelper btnCancelHelper;

        public MLWDialogControl01Class()
        {
            InitializeComponent();
            // The helpers are built after InitializeComponent because they need the created
            // buttons; the Paint handlers draw through them.
            btnOKHelper = new CustomButtonHelper(btnOK);
            btnCancelHelper = new CustomButtonHelper(btnCancel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblExplan = new Label();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.pnlBottom = new Panel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblExplan
            // 
            this.lblExplan.AutoSize = true;
            this.lblExplan.Location = new Point(17, 20);
            this.lblExplan.Name = "lblExplan";
            this.lblExplan.Text = "ロックを解除するにはパスワードを入力して下さい。";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(17, 57);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "パスワード";
            this.lblPassword.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(133, 54);
            this.txtPassword.MaxLength = 260;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(240, 23);
            this.txtPassword.TabIndex = 0;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.Enter += new EventHandler(this.txtPassword_Enter);
            this.txtPassword.Leave += new EventHandler(this.txtPassword_Leave);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.BackColor = Color.FromArgb(24, 63, 124);
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Font = new Font("Meiryo UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.btnOK.ForeColor = Color.White;
            this.btnOK.Location = new Point(216, 13);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK(&O)";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnOK.Paint += new PaintEventHandler(this.btnOK_Paint);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.BackColor = Color.FromArgb(24, 63, 124);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("Meiryo UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Location = new Point(302, 13);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Paint += new PaintEventHandler(this.btnCancel_Paint);
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = Color.White;
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(394, 48);
            this.pnlBottom.TabIndex = 1;
            // 
            // MLWDialogControl01Class
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new Size(7, 16);
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(394, 144);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblExplan);
            this.Controls.Add(this.pnlBottom);
            this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MLWDialogControl01Class";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ログイン";
            this.Load += new EventHandler(this.MLWDialogControl01Class_Load);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void MLWDialogControl01Class_Load(object sender, EventArgs e)
        {
            // The home screen keeps one instance and shows it again, so the last entry is cleared.
            txtPassword.ResetText();
        }

        private void txtPassword_Enter(object sender, EventArgs e)
        {
            // Focus highlight, undone in txtPassword_Leave.
            txtPassword.BackColor = Color.Lavender;
        }

        private void txtPassword_Leave(object sender, EventArgs e)
        {
            txtPassword.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// [OK] ボタン：保存されているログインパスワードと照合します。
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            MLWDialogLibrary01Class clsDialogLibrary = null;
            string sLoginPassword;
            try
            {
                clsDialogLibrary = new MLWDialogLibrary01Class();
                // ログインパスワードの取得
                if (!clsDialogLibrary.GetLoginPassword(out sLoginPassword))
                {
                    // GetLoginPassword reports failure by returning false, with its text in
                    // m_sErrorMessage.
                    MessageBox.Show(clsDialogLibrary.m_sErrorMessage, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // パスワードの照合
                if (String.Compare(txtPassword.Text, sLoginPassword) != 0)
                {
                    // String.Compare without options is case-sensitive, so "abc" against "ABC" is
                    // a mismatch.
                    MessageBox.Show("入力されたパスワードが正しくありません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtPassword.ResetText();
                    txtPassword.Focus();
                    return;
                }
                // btnOK has no DialogResult of its own, so this line is the only path that closes
                // the dialog with OK; every failure above leaves it open.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // An unexpected exception only shows its message, and the dialog stays open.
                MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (clsDialogLibrary != null) clsDialogLibrary = null;
            }
        }

        private void btnOK_Paint(object sender, PaintEventArgs e)
        {
            this.btnOKHelper.CustomButtonPaint(e, true);
        }

        private void btnCancel_Paint(object sender, PaintEventArgs e)
        {
            this.btnCancelHelper.CustomButtonPaint(e, true);
        }
    }
}
