/*
 * Collects a serial code typed into four boxes of at most four characters each, and closes with OK
 * only once the library accepts it. Key presses are filtered through the shared KeyCharObject51,
 * and a full box moves focus to the next box. On OK the four texts are joined and length-checked,
 * then set and authenticated by a fresh library instance. A rejected code is reset before its
 * error is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.Forms.CommonControl;
using PRIDAZO.AlnoRo.Library;

namespace PRIDAZO.AlnoRo.Controls
{
    /// <summary>
    /// シリアルコードの入力ダイアログです。入力されたコードはデータセンターで認証され、認証された場合のみ
    /// OK を返します。認証されなかったコードは設定に残しません。
    /// </summary>
    public class MLWDialogControl51Class : Form
    {
        private Label lblExplan;
        private Label lblSerialCode;
        /// <summary>
        /// Four boxes created in InitializeComponent; their order in the array is the order the
        /// code is joined in and the order focus moves through.
        /// </summary>
        private TextBox[] txtSerialCode;
        private Panel pnlBottom;
        private Button btnOK;
        private Button btnCancel;
        private CustomButtonHelper btnOKHelper;
        private CustomButtonHelper btnCancelHelper;
        /// <summary>
        /// Kept for the form's lifetime and used only for key filtering; the OK handler makes its
        /// own instance.
        /// </summary>
        private MLWDialogLibrary51Class KeyCharObject51 = new MLWDialogLibrary51Class();

        public MLWDialogControl51Class()
        {
            InitializeComponent();
            btnOKHelper = new CustomButtonHelper(btnOK);
            btnCancelHelper = new CustomButtonHelper(btnCancel);
        }

        /// <summary>
        /// The boxes sit 62 pixels apart from x = 133 (133, 195, 257, 319) with tab indexes 0 to 3;
        /// AcceptButton makes Enter run btnOK_Click, and btnCancel's DialogResult closes the dialog
        /// as Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblExplan = new Label();
            this.lblSerialCode = new Label();
            this.txtSerialCode = new TextBox[4];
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
            this.lblExplan.Text = "データセンターへ認証する為のシリアルコード(16桁)を入力して下さい。";
            // 
            // lblSerialCode
            // 
            this.lblSerialCode.AutoSize = true;
            this.lblSerialCode.Location = new Point(17, 57);
            this.lblSerialCode.Name = "lblSerialCode";
            this.lblSerialCode.Text = "シリアルコード";
            this.lblSerialCode.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtSerialCode1-4 (4桁ずつ)
            // 
            for (int i = 0; i < this.txtSerialCode.Length; i++)
            {
                TextBox txt = new TextBox();
                txt.Location = new Point(133 + i * 62, 54);
                txt.MaxLength = 4;
                txt.Name = "txtSerialCode" + (i + 1);
                txt.Size = new Size(54, 23);
                txt.TabIndex = i;
                txt.KeyPress += new KeyPressEventHandler(this.txtSerialCode_KeyPress);
                txt.TextChanged += new EventHandler(this.txtSerialCode_TextChanged);
                txt.Enter += new EventHandler(this.txtSerialCode_Enter);
                txt.Leave += new EventHandler(this.txtSerialCode_Leave);
                this.txtSerialCode[i] = txt;
                this.Controls.Add(txt);
            }
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.BackColor = Color.FromArgb(24, 63, 124);
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Font = new Font("Meiryo UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.btnOK.ForeColor = Color.White;
            this.btnOK.Location = new Point(262, 13);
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
            this.btnCancel.Location = new Point(348, 13);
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
            this.pnlBottom.Size = new Size(440, 48);
            this.pnlBottom.TabIndex = 4;
            // 
            // MLWDialogControl51Class
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new Size(7, 16);
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(440, 144);
            this.Controls.Add(this.lblSerialCode);
            this.Controls.Add(this.lblExplan);
            this.Controls.Add(this.pnlBottom);
            this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MLWDialogControl51Class";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "シリアルコードの入力";
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 英数字とバックスペース以外の入力を受け付けません（判定はライブラリ）。
        /// </summary>
        private void txtSerialCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            KeyCharObject51.KeyCharBlock(sender, e);
        }

        /// <summary>
        /// 4桁入力されたら次の入力欄へ移ります。
        /// </summary>
        private void txtSerialCode_TextChanged(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            int i = Array.IndexOf(txtSerialCode, txt);
            // Focus moves only when the box has focus, is full and is not the last: typing the
            // fourth character in box 0 (i = 0, 4 == MaxLength, 0 < 3) focuses box 1, while in box
            // 3 (i = 3) focus stays.
            if (txt.Focused && txt.TextLength == txt.MaxLength && i < txtSerialCode.Length - 1)
            {
                txtSerialCode[i + 1].Focus();
            }
        }

        private void txtSerialCode_Enter(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = Color.Lavender;
        }

        private void txtSerialCode_Leave(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = SystemColors.Window;
        }

        /// <summary>
        /// [OK] ボタン：シリアルコードを設定し、データセンターで認証します。
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            MLWDialogLibrary51Class clsDialogLibrary = null;
            string sSerialCode = "";
            try
            {
                // The library is made at each click: ResetSerialCode writes back the settings it
                // read when it was made.
                clsDialogLibrary = new MLWDialogLibrary51Class();
                foreach (TextBox txt in txtSerialCode)
                {
                    // A blank box adds nothing, so it shortens the joined code rather than leaving
                    // a gap; the length check below sees only the joined result.
                    sSerialCode += txt.Text;
                }
                // 桁数のチェック
                if (!clsDialogLibrary.CheckCodeLength(sSerialCode))
                {
                    MessageBox.Show(clsDialogLibrary.LastErrorMessage, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The wait cursor covers the authentication call; finally resets it on every exit,
                // including both early returns.
                this.Cursor = Cursors.WaitCursor;
                // シリアルコードの設定と認証
                if (!clsDialogLibrary.SetSerialCode(sSerialCode))
                {
                    // The message is taken before ResetSerialCode so the box shows the failure
                    // from SetSerialCode, whatever the reset leaves in LastErrorMessage.
                    string sMsg = clsDialogLibrary.LastErrorMessage;
                    // 認証されなかったシリアルコードは設定から取り除く
                    clsDialogLibrary.ResetSerialCode();
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(sMsg, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // On a modal form, setting DialogResult closes it and returns OK to the caller;
                // every failure above returns before this and leaves the dialog open for another
                // try.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // An exception in any step above is shown and the dialog stays open with no
                // DialogResult set.
                MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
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
