using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PRIDAZO.AlnoRo.Controls
{
    public partial class MLWDialogControl52Class
    {
        private Label lblPwdNew1;
        private Button btnCancel;
        private Button btnSet;
        private TextBox txtPwdNew1;
        private Label lblPwdNew2;
        private TextBox txtPwdNew2;
        private Panel pnlBottom;
        private Label lblPwdOld;
        private TextBox txtPwdOld;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private Container components = null;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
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
            this.btnCancel = new Button();
            this.btnSet = new Button();
            this.lblPwdNew1 = new Label();
            this.txtPwdNew1 = new TextBox();
            this.lblPwdNew2 = new Label();
            this.txtPwdNew2 = new TextBox();
            this.pnlBottom = new Panel();
            this.lblPwdOld = new Label();
            this.txtPwdOld = new TextBox();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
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
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnCancel.Paint += new PaintEventHandler(this.btnCancel_Paint);
            // 
            // btnSet
            // 
            this.btnSet.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSet.BackColor = Color.FromArgb(24, 63, 124);
            this.btnSet.FlatAppearance.BorderSize = 0;
            this.btnSet.FlatStyle = FlatStyle.Flat;
            this.btnSet.Font = new Font("Meiryo UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.btnSet.ForeColor = Color.White;
            this.btnSet.Location = new Point(216, 13);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new Size(80, 23);
            this.btnSet.TabIndex = 0;
            this.btnSet.Text = "設定(&S)";
            this.btnSet.UseVisualStyleBackColor = false;
            this.btnSet.Click += new EventHandler(this.btnSet_Click);
            this.btnSet.Paint += new PaintEventHandler(this.btnSet_Paint);
            // 
            // lblPwdNew1
            // 
            this.lblPwdNew1.AutoSize = true;
            this.lblPwdNew1.Location = new Point(17, 57);
            this.lblPwdNew1.Name = "lblPwdNew1";
            this.lblPwdNew1.Size = new Size(84, 15);
            this.lblPwdNew1.TabIndex = 0;
            this.lblPwdNew1.Text = "新しいパスワード";
            this.lblPwdNew1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtPwdNew1
            // 
            this.txtPwdNew1.Location = new Point(133, 54);
            this.txtPwdNew1.MaxLength = 260;
            this.txtPwdNew1.Name = "txtPwdNew1";
            this.txtPwdNew1.Size = new Size(240, 23);
            this.txtPwdNew1.TabIndex = 1;
            this.txtPwdNew1.UseSystemPasswordChar = true;
            this.txtPwdNew1.Enter += new EventHandler(this.txtPwdNew1_Enter);
            this.txtPwdNew1.Leave += new EventHandler(this.txtPwdNew1_Leave);
            // 
            // lblPwdNew2
            // 
            this.lblPwdNew2.AutoSize = true;
            this.lblPwdNew2.Location = new Point(17, 92);
            this.lblPwdNew2.Name = "lblPwdNew2";
            this.lblPwdNew2.Size = new Size(111, 15);
            this.lblPwdNew2.TabIndex = 0;
            this.lblPwdNew2.Text = "パスワードの確認入力";
            this.lblPwdNew2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtPwdNew2
            // 
            this.txtPwdNew2.Location = new Point(133, 89);
            this.txtPwdNew2.MaxLength = 260;
            this.txtPwdNew2.Name = "txtPwdNew2";
            this.txtPwdNew2.Size = new Size(240, 23);
            this.txtPwdNew2.TabIndex = 2;
            this.txtPwdNew2.UseSystemPasswordChar = true;
            this.txtPwdNew2.Enter += new EventHandler(this.txtPwdNew2_Enter);
            this.txtPwdNew2.Leave += new EventHandler(this.txtPwdNew2_Leave);
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = Color.White;
            this.pnlBottom.Controls.Add(this.btnSet);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Location = new Point(0, 124);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(394, 48);
            this.pnlBottom.TabIndex = 3;
            // 
            // lblPwdOld
            // 
            this.lblPwdOld.AutoSize = true;
            this.lblPwdOld.Location = new Point(17, 22);
            this.lblPwdOld.Name = "lblPwdOld";
            this.lblPwdOld.Size = new Size(75, 15);
            this.lblPwdOld.TabIndex = 0;
            this.lblPwdOld.Text = "古いパスワード";
            this.lblPwdOld.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtPwdOld
            // 
            this.txtPwdOld.Location = new Point(133, 19);
            this.txtPwdOld.MaxLength = 260;
            this.txtPwdOld.Name = "txtPwdOld";
            this.txtPwdOld.Size = new Size(240, 23);
            this.txtPwdOld.TabIndex = 0;
            this.txtPwdOld.UseSystemPasswordChar = true;
            this.txtPwdOld.Enter += new EventHandler(this.txtPwdOld_Enter);
            this.txtPwdOld.Leave += new EventHandler(this.txtPwdOld_Leave);
            // 
            // MLWDialogControl52Class
            // 
            this.AcceptButton = this.btnSet;
            this.AutoScaleBaseSize = new Size(7, 16);
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(394, 172);
            this.Controls.Add(this.txtPwdOld);
            this.Controls.Add(this.lblPwdOld);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.txtPwdNew2);
            this.Controls.Add(this.lblPwdNew2);
            this.Controls.Add(this.txtPwdNew1);
            this.Controls.Add(this.lblPwdNew1);
            this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MLWDialogControl52Class";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "パスワードの設定";
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
