using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using PRIDAZO.AlnoRo.Forms;
using PRIDAZO.AlnoRo.Forms.CommonControl;
using PRIDAZO.AlnoRo.Library;

namespace PRIDAZO.AlnoRo.Controls
{
	// ------- Class define ------->>
	/// <summary>
	/// スケジュールを実行するアカウントの入力と認証を行うダイアログです。
	/// </summary>
	public class MLWDialogControl31Class : System.Windows.Forms.Form
	{
		#region Variable definition

		//タスクの編集（変更）／新規登録を判断するフラグ
		private bool m_bEditFlag
		{
			// Set only by the constructors and read only in the Load handler, where true means the
			// fields are prefilled from the stored settings.
			get;
			set;
		}

		private System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// These input controls are public, so code holding the dialog instance can read or change
		/// them directly.
		/// </summary>
		public System.Windows.Forms.CheckBox chkSavePassword;
		private System.Windows.Forms.Label lblAccountPassword;
		private System.Windows.Forms.Label lblAccountUser;
		public System.Windows.Forms.TextBox txtAccountPassword;
		public System.Windows.Forms.TextBox txtAccountUser;
		private System.Windows.Forms.Button btnCheckAccount;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblAccountPassword2;
		public System.Windows.Forms.TextBox txtAccountPassword2;
		private System.Windows.Forms.Label labelExplan1;
		private System.Windows.Forms.Label labelExplan2;
		private System.Windows.Forms.Panel pnlBottom;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Each helper is bound to one button in the constructor and does that button's drawing
		/// from its Paint handler; the check handler resets IsMouseOver on two of them so those
		/// buttons repaint without the hover look.
		/// </summary>
		private CustomButtonHelper btnCheckAccountHelper;
		private CustomButtonHelper btnOKHelper;
		private CustomButtonHelper btnBackHelper;
		private CustomButtonHelper btnCancelHelper;

		#endregion

		#region Constructor definition

		/// <summary>
		/// MLWDialogControl31Class の新しいインスタンスを初期化します。
		/// </summary>
		public MLWDialogControl31Class()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// The parameterless constructor gives new-task mode, so Load leaves every field empty.
			m_bEditFlag = false;
			// The helpers must be created after InitializeComponent, because the button fields are
			// still null before it runs.
			btnCheckAccountHelper = new CustomButtonHelper(btnCheckAccount);
			btnOKHelper = new CustomButtonHelper(btnOK);
			btnBackHelper = new CustomButtonHelper(btnBack);
			btnCancelHelper = new CustomButtonHelper(btnCancel);
		}
		/// <summary>
		/// MLWDialogControl31Class の新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="bEditFlag">表示をタスクの新規登録なのか、編集（変更）なのかを</param>
		public MLWDialogControl31Class(bool bEditFlag)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// Passing true makes Load read the stored account and show it.
			m_bEditFlag = bEditFlag;
			btnCheckAccountHelper = new CustomButtonHelper(btnCheckAccount);
			btnOKHelper = new CustomButtonHelper(btnOK);
			btnBackHelper = new CustomButtonHelper(btnBack);
			btnCancelHelper = new CustomButtonHelper(btnCancel);
		}
		~MLWDialogControl31Class()
		{
		}

		#endregion
		
		#region Fundamental method definition

		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when called from Dispose(); the base class then
			// releases the window itself.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnBack = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelExplan2 = new System.Windows.Forms.Label();
			this.labelExplan1 = new System.Windows.Forms.Label();
			this.lblAccountPassword2 = new System.Windows.Forms.Label();
			this.txtAccountPassword2 = new System.Windows.Forms.TextBox();
			this.btnCheckAccount = new System.Windows.Forms.Button();
			this.chkSavePassword = new System.Windows.Forms.CheckBox();
			this.lblAccountPassword = new System.Windows.Forms.Label();
			this.lblAccountUser = new System.Windows.Forms.Label();
			this.txtAccountPassword = new System.Windows.Forms.TextBox();
			this.txtAccountUser = new System.Windows.Forms.TextBox();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(24)), ((System.Byte)(63)), ((System.Byte)(124)));
			this.btnOK.Enabled = false;
			this.btnOK.FlatAppearance.BorderSize = 0;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnOK.ForeColor = System.Drawing.Color.White;
			this.btnOK.Location = new System.Drawing.Point(264, 13);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK(&O)";
			this.btnOK.UseVisualStyleBackColor = false;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnOK.Paint += new System.Windows.Forms.PaintEventHandler(this.btnOK_Paint);
			// 
			// btnBack
			// 
			this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBack.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(24)), ((System.Byte)(63)), ((System.Byte)(124)));
			this.btnBack.FlatAppearance.BorderSize = 0;
			this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBack.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnBack.ForeColor = System.Drawing.Color.White;
			this.btnBack.Location = new System.Drawing.Point(158, 13);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(100, 23);
			this.btnBack.TabIndex = 1;
			this.btnBack.Text = "前へ(&B)";
			this.btnBack.UseVisualStyleBackColor = false;
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			this.btnBack.Paint += new System.Windows.Forms.PaintEventHandler(this.btnBack_Paint);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(24)), ((System.Byte)(63)), ((System.Byte)(124)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatAppearance.BorderSize = 0;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnCancel.ForeColor = System.Drawing.Color.White;
			this.btnCancel.Location = new System.Drawing.Point(370, 13);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnCancel.Paint += new System.Windows.Forms.PaintEventHandler(this.btnCancel_Paint);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.labelExplan2);
			this.panel1.Controls.Add(this.labelExplan1);
			this.panel1.Controls.Add(this.lblAccountPassword2);
			this.panel1.Controls.Add(this.txtAccountPassword2);
			this.panel1.Controls.Add(this.btnCheckAccount);
			this.panel1.Controls.Add(this.chkSavePassword);
			this.panel1.Controls.Add(this.lblAccountPassword);
			this.panel1.Controls.Add(this.lblAccountUser);
			this.panel1.Controls.Add(this.txtAccountPassword);
			this.panel1.Controls.Add(this.txtAccountUser);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(482, 248);
			this.panel1.TabIndex = 0;
			// 
			// labelExplan2
			// 
			this.labelExplan2.AutoSize = true;
			this.labelExplan2.Location = new System.Drawing.Point(18, 45);
			this.labelExplan2.Name = "labelExplan2";
			this.labelExplan2.Size = new System.Drawing.Size(300, 15);
			this.labelExplan2.TabIndex = 0;
			this.labelExplan2.Text = "入力するアカウントは管理者権限を持っている必要があります。";
			this.labelExplan2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelExplan1
			// 
			this.labelExplan1.AutoSize = true;
			this.labelExplan1.Location = new System.Drawing.Point(18, 22);
			this.labelExplan1.Name = "labelExplan1";
			this.labelExplan1.Size = new System.Drawing.Size(251, 15);
			this.labelExplan1.TabIndex = 0;
			this.labelExplan1.Text = "スケジュールを実行するアカウントを入力してください。";
			this.labelExplan1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAccountPassword2
			// 
			this.lblAccountPassword2.AutoSize = true;
			this.lblAccountPassword2.Location = new System.Drawing.Point(63, 162);
			this.lblAccountPassword2.Name = "lblAccountPassword2";
			this.lblAccountPassword2.Size = new System.Drawing.Size(111, 15);
			this.lblAccountPassword2.TabIndex = 4;
			this.lblAccountPassword2.Text = "パスワードの確認入力";
			this.lblAccountPassword2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtAccountPassword2
			// 
			this.txtAccountPassword2.Location = new System.Drawing.Point(188, 160);
			this.txtAccountPassword2.Name = "txtAccountPassword2";
			this.txtAccountPassword2.Size = new System.Drawing.Size(240, 23);
			this.txtAccountPassword2.TabIndex = 2;
			this.txtAccountPassword2.UseSystemPasswordChar = true;
			this.txtAccountPassword2.TextChanged += new System.EventHandler(this.txtAccountPassword2_TextChanged);
			this.txtAccountPassword2.Enter += new System.EventHandler(this.txtAccountPassword2_Enter);
			this.txtAccountPassword2.Leave += new System.EventHandler(this.txtAccountPassword2_Leave);
			// 
			// btnCheckAccount
			// 
			this.btnCheckAccount.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(24)), ((System.Byte)(63)), ((System.Byte)(124)));
			this.btnCheckAccount.Enabled = false;
			this.btnCheckAccount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCheckAccount.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnCheckAccount.ForeColor = System.Drawing.Color.White;
			this.btnCheckAccount.Location = new System.Drawing.Point(324, 200);
			this.btnCheckAccount.Name = "btnCheckAccount";
			this.btnCheckAccount.Size = new System.Drawing.Size(104, 24);
			this.btnCheckAccount.TabIndex = 4;
			this.btnCheckAccount.Text = "認証テスト(&A)";
			this.btnCheckAccount.UseVisualStyleBackColor = false;
			this.btnCheckAccount.Click += new System.EventHandler(this.btnCheckAccount_Click);
			this.btnCheckAccount.Paint += new System.Windows.Forms.PaintEventHandler(this.btnCheckAccount_Paint);
			// 
			// chkSavePassword
			// 
			this.chkSavePassword.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkSavePassword.Location = new System.Drawing.Point(196, 203);
			this.chkSavePassword.Name = "chkSavePassword";
			this.chkSavePassword.Size = new System.Drawing.Size(119, 18);
			this.chkSavePassword.TabIndex = 3;
			this.chkSavePassword.Text = "パスワードを記憶する";
			// 
			// lblAccountPassword
			// 
			this.lblAccountPassword.AutoSize = true;
			this.lblAccountPassword.Location = new System.Drawing.Point(63, 126);
			this.lblAccountPassword.Name = "lblAccountPassword";
			this.lblAccountPassword.Size = new System.Drawing.Size(53, 15);
			this.lblAccountPassword.TabIndex = 0;
			this.lblAccountPassword.Text = "パスワード";
			this.lblAccountPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAccountUser
			// 
			this.lblAccountUser.AutoSize = true;
			this.lblAccountUser.Location = new System.Drawing.Point(63, 89);
			this.lblAccountUser.Name = "lblAccountUser";
			this.lblAccountUser.Size = new System.Drawing.Size(97, 15);
			this.lblAccountUser.TabIndex = 0;
			this.lblAccountUser.Text = "ローカルユーザー名";
			this.lblAccountUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtAccountPassword
			// 
			this.txtAccountPassword.Location = new System.Drawing.Point(188, 123);
			this.txtAccountPassword.Name = "txtAccountPassword";
			this.txtAccountPassword.Size = new System.Drawing.Size(240, 23);
			this.txtAccountPassword.TabIndex = 1;
			this.txtAccountPassword.UseSystemPasswordChar = true;
			this.txtAccountPassword.TextChanged += new System.EventHandler(this.txtAccountPassword_TextChanged);
			this.txtAccountPassword.Enter += new System.EventHandler(this.txtAccountPassword_Enter);
			this.txtAccountPassword.Leave += new System.EventHandler(this.txtAccountPassword_Leave);
			// 
			// txtAccountUser
			// 
			this.txtAccountUser.Location = new System.Drawing.Point(188, 87);
			this.txtAccountUser.Name = "txtAccountUser";
			this.txtAccountUser.Size = new System.Drawing.Size(240, 23);
			this.txtAccountUser.TabIndex = 0;
			this.txtAccountUser.TextChanged += new System.EventHandler(this.txtAccountUser_TextChanged);
			this.txtAccountUser.Enter += new System.EventHandler(this.txtAccountUser_Enter);
			this.txtAccountUser.Leave += new System.EventHandler(this.txtAccountUser_Leave);
			// 
			// pnlBottom
			// 
			this.pnlBottom.BackColor = System.Drawing.Color.White;
			this.pnlBottom.Controls.Add(this.btnCancel);
			this.pnlBottom.Controls.Add(this.btnOK);
			this.pnlBottom.Controls.Add(this.btnBack);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 248);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(482, 48);
			this.pnlBottom.TabIndex = 1;
			// 
			// MLWDialogControl31Class
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 16);
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(482, 296);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pnlBottom);
			this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MLWDialogControl31Class";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "タスク登録アカウントの認証";
			this.Load += new System.EventHandler(this.MLWDialogControl31Class_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.pnlBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// MLWDialogControl31 のコントロールの状態を変更する
		/// </summary>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void SetControlStyle()
		{
			// The text boxes and Back/Cancel are switched on every time, which also undoes an
			// earlier EnableControls(false).
			txtAccountUser.Enabled = true;
			txtAccountPassword.Enabled = true;
			txtAccountPassword2.Enabled = true;
			btnBack.Enabled = true;
			btnCancel.Enabled = true;
			// Example: user "admin" with both password boxes empty enables OK but disables the
			// check button and save option; once both boxes hold text all three are enabled.
			if( txtAccountUser.Text != "" )
			{
				btnOK.Enabled = true;
				if( txtAccountPassword.Text != "" && txtAccountPassword2.Text != "" )
				{
					chkSavePassword.Enabled = true;
					btnCheckAccount.Enabled = true;
				}
				else
				{
					chkSavePassword.Enabled = false;
					btnCheckAccount.Enabled = false;
				}
			}
			else
			{
				btnOK.Enabled = false;
				// If the user name is empty but either password box still holds text, the check
				// box and check button keep whatever state they already had.
				if( txtAccountPassword.Text == "" && txtAccountPassword2.Text == "" )
				{
					chkSavePassword.Enabled = false;
					btnCheckAccount.Enabled = false;
				}
			}
		}
		/// <summary>
		/// MLWDialogControl31 のボタンコントロールを（無効化／有効化）変更する
		/// </summary>
		/// <param name="bEnabled">有効／無効を判断する</param>
		/// <returns>なし</returns>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void EnableControls(bool bEnabled)
		{
			// Sets every input and button to the same state, ignoring the rules in
			// SetControlStyle.
			this.txtAccountUser.Enabled = bEnabled;
			this.txtAccountPassword.Enabled = bEnabled;
			this.txtAccountPassword2.Enabled = bEnabled;
			this.chkSavePassword.Enabled = bEnabled;
			this.btnCheckAccount.Enabled = bEnabled;
			this.btnBack.Enabled = bEnabled;
			this.btnOK.Enabled = bEnabled;
			this.btnCancel.Enabled = bEnabled;
			// Processes pending window messages so the new state is drawn before the caller goes
			// on with blocking work.
			System.Windows.Forms.Application.DoEvents();
		}
		/// <summary>
		/// コントロールのGotFocus／LostFocusメッセージを捕捉し、
		/// フォーカスを受け取った場合はコントロールの背景色をLavenderに、
		/// フォーカスが外れた場合はSystemColors.Windowに設定。
		/// </summary>
		/// <param name="TargetControl"></param>
		/// <param name="IsEnterEvent"></param>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void BackColor_ChangeEvent(Control TargetControl, bool IsEnterEvent)
		{
			// Lavender marks the box that has focus; on Leave the normal window colour is
			// restored.
			if( IsEnterEvent == true )
			{
				TargetControl.BackColor = Color.Lavender;
			}
			else
			{
				TargetControl.BackColor = SystemColors.Window;
			}
		}
		/// <summary>
		/// 説明用Labelの有効／無効を変更する。
		/// </summary>
		/// <param name="bEnabled"></param>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void EnableChangeLabels(bool bEnabled)
		{
			// Greys out or restores the explanatory and field labels as a group.
			this.labelExplan1.Enabled = bEnabled;
			this.labelExplan2.Enabled = bEnabled;
			this.lblAccountPassword.Enabled = bEnabled;
			this.lblAccountPassword2.Enabled = bEnabled;
			this.lblAccountUser.Enabled = bEnabled;
			this.lblAccountUser.Enabled = bEnabled;
			System.Windows.Forms.Application.DoEvents();
		}
		#region Control event message method definition

		/// <summary>
		/// フォームの表示時の処理。編集の場合は現在の設定内容を表示する。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void MLWDialogControl31Class_Load(object sender, System.EventArgs e)
		{
			// Both start as null so the finally block can test whether they were created.
			MLWFundamentalESClass fundamentalClass = null;
			MLWErrorDefineClass errorClass = null;

			try
			{
				//４）編集ボタンを押下した場合は現在の設定内容を表示する
				SetControlStyle();
				// SetControlStyle has already run, so a new task starts with OK and the check
				// button off; in edit mode the assignments below raise TextChanged, which runs it
				// again with the loaded values.
				if( m_bEditFlag == true )
				{
					//基本設定クラスのインスタンスを作成する。
					fundamentalClass = new MLWFundamentalESClass(true);
					// Turns the ErrorCode left by a failed call into a message text.
					errorClass = new MLWErrorDefineClass();

					//ＤＢから、設定内容を取得する
					if( fundamentalClass.GetParam() == false )
					{
						MessageBox.Show(errorClass.GetErrorMessage(fundamentalClass.ErrorCode),
							"スケジュール設定",
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
						// On a read failure the fields stay empty and the dialog remains open.
						return;
					}

					//設定されているアカウントをユーザー名の欄に格納する。
					this.txtAccountUser.Text = fundamentalClass.Row.AccountUser;
					//パスワードを保存している場合は、保存しているパスワードをテキストボックスに格納する。
					if( fundamentalClass.Row.SavePassword == true )
					{
						// The password is filled into both boxes only when it was stored, so the
						// confirmation matches; otherwise the user has to type it again.
						this.chkSavePassword.Checked = true;
						this.txtAccountPassword.Text = fundamentalClass.Row.AccountPassword;
						this.txtAccountPassword2.Text = fundamentalClass.Row.AccountPassword;
					}
				}
			}
			finally
			{
				// Only drops the references; nothing is disposed here.
				if( fundamentalClass != null )
				{
					fundamentalClass = null;
				}
				if( errorClass != null )
				{
					errorClass = null;
				}
			}					
		}
		/// <summary>
		/// TextBoxの文字列が変更された時のメソッド。
		/// このTextBoxにはスケジュールを実行するアカウントのユーザー名が格納されている
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void txtAccountUser_TextChanged(object sender, System.EventArgs e)
		{
			// Each text change recomputes which buttons are usable.
			SetControlStyle();
		}
		/// <summary>
		/// txtAccountUser のGotFocus処理
		/// </summary>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void txtAccountUser_Enter(object sender, System.EventArgs e)
		{
			// While a text box has focus, pressing Enter clicks the check button, provided that
			// button is enabled.
			this.AcceptButton = this.btnCheckAccount;
			BackColor_ChangeEvent((Control)sender, true);
		}
		/// <summary>
		/// txtAccountUser のLostFocus処理
		/// </summary>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void txtAccountUser_Leave(object sender, System.EventArgs e)
		{
			// Cleared on Leave so that Enter pressed on another control does not start the check.
			this.AcceptButton = null;
			BackColor_ChangeEvent((Control)sender, false);
		}
		/// <summary>
		/// テキストボックスに値が入った場合、他のボタンコントロールを有効化にする処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void txtAccountPassword_TextChanged(object sender, System.EventArgs e)
		{
			SetControlStyle();
		}
		/// <summary>
		/// txtAccountPassword のGotFocus処理
		/// </summary>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void txtAccountPassword_Enter(object sender, System.EventArgs e)
		{
			this.AcceptButton = this.btnCheckAccount;
			BackColor_ChangeEvent((Control)sender, true);
		}
		/// <summary>
		/// txtAccountPassword のLostFocus処理
		/// </summary>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void txtAccountPassword_Leave(object sender, System.EventArgs e)
		{
			this.AcceptButton = null;
			BackColor_ChangeEvent((Control)sender, false);
		}
		/// <summary>
		/// テキストボックスに値が入った場合、他のボタンコントロールを有効化にする処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void txtAccountPassword2_TextChanged(object sender, System.EventArgs e)
		{
			SetControlStyle();
		}
		/// <summary>
		/// txtAccountPassword2 のGotFocus処理
		/// </summary>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void txtAccountPassword2_Enter(object sender, System.EventArgs e)
		{
			this.AcceptButton = this.btnCheckAccount;
			BackColor_ChangeEvent((Control)sender, true);
		}
		/// <summary>
		/// txtAccountPassword2 のLostFocus処理
		/// </summary>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void txtAccountPassword2_Leave(object sender, System.EventArgs e)
		{
			this.AcceptButton = null;
			BackColor_ChangeEvent((Control)sender, false);
		}
		/// <summary>
		/// 入力されたアカウントのチェックボタンを押下した場合の処理
		/// １．入力されたユーザーアカウントとパスワードがWindowsOSに登録されているか確認する。
		/// 　バリデートできない場合は、エラー処理を行う。
		/// ２．バリデートに成功すれば、入力されているアカウントがローカルAdministrators権限を持っているか確認する
		/// 　持っていなければエラー処理を行う。
		/// ３．それ以外は認証成功メッセージを出して終わる。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void btnCheckAccount_Click(object sender, System.EventArgs e)
		{
			// Controls are disabled before the try block; the finally block turns them back on on
			// every path, including the early returns.
			MLWDialogLibrary31Class dialogLibrary = null;

			//チェック用のアカウント入力欄を操作不能にする。
			EnableControls(false);
			try
			{
				dialogLibrary = new MLWDialogLibrary31Class();

				// string.Compare is case-sensitive and culture-aware; any difference stops here
				// with a warning.
				if( string.Compare(this.txtAccountPassword.Text, this.txtAccountPassword2.Text) != 0 )
				{
					MessageBox.Show( "入力されたパスワードが一致しません。", 
						"スケジュール設定",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning );
					return;
				}
				bool bValue = false;
				// Example: "SERVER\admin" splits into ["SERVER","admin"] and is passed as user
				// "admin" with domain "SERVER"; "admin" gives one part and an empty domain;
				// "a\b\c" gives three parts and takes the else branch with user "a".
				string[] user_domain = this.txtAccountUser.Text.Split('\\');
				if( user_domain.Length == 2 )
				{
					bValue = dialogLibrary.CheckAccount(user_domain[1], user_domain[0], this.txtAccountPassword.Text);
				}
				else
				{
					bValue = dialogLibrary.CheckAccount(user_domain[0], "", this.txtAccountPassword.Text);
				}

				// False means the credentials were rejected, so the Administrators check is
				// skipped.
				if( bValue == false )
				{
					MessageBox.Show( "入力したアカウントとパスワードの認証に失敗しました。", 
						"スケジュール設定",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error );
					// Focus goes to Cancel and the hover state is cleared so the two blue buttons
					// redraw normally after the message box.
					this.btnCancel.Focus();
					this.btnCheckAccountHelper.IsMouseOver = false;
					this.btnOKHelper.IsMouseOver = false;
					this.btnCheckAccount.Refresh();
					this.btnOK.Refresh();
					return;
				}
				
				// The Administrators check uses the same user/domain split and password as the
				// credential check.
				if( user_domain.Length == 2 )
				{
					bValue = dialogLibrary.IsAdministrators(user_domain[1], user_domain[0], this.txtAccountPassword.Text);
				}
				else
				{
					bValue = dialogLibrary.IsAdministrators(user_domain[0], "", this.txtAccountPassword.Text);
				}

				if( bValue == false )
				{
					MessageBox.Show( "入力したアカウントにはローカルのAdministrators権限がありません。", 
						"スケジュール設定",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error );
					return;
				}
				// Success only shows a message; it does not save anything or change which buttons
				// are enabled.
				MessageBox.Show( "入力したアカウントとパスワードの認証に成功しました。", 
					"スケジュール設定",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information );
			}
			finally
			{
				// Runs after success, failure or an early return: it enables every control,
				// including OK, without consulting SetControlStyle, until the next text change
				// recomputes the states.
				EnableControls(true);
				this.btnCancel.Focus();
				this.btnCheckAccountHelper.IsMouseOver = false;
				this.btnOKHelper.IsMouseOver = false;
				this.btnCheckAccount.Refresh();
				this.btnOK.Refresh();
				if( dialogLibrary != null )
				{
					dialogLibrary = null;
				}
			}
		}
		/// <summary>
		/// The other Paint handlers use the same pattern, each drawing its own button through its
		/// helper.
		/// </summary>
		private void btnCheckAccount_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			this.btnCheckAccountHelper.CustomButtonPaint(e, true);
		}
		/// <summary>
		/// 戻るボタンを押下した場合の処理。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void btnBack_Click(object sender, System.EventArgs e)
		{
			// Back is reported to the caller as DialogResult.Retry, which keeps it apart from OK
			// and Cancel.
			this.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.Close();
		}
		private void btnBack_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			this.btnBackHelper.CustomButtonPaint(e, true);
		}
		/// <summary>
		/// OKボタンを押下した場合の処理。
		/// 入力されたアカウントを基本設定に保存する。
		/// パスワードを記憶する場合のみ、パスワードも保存する。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// OK does not depend on the check button having been used; it only requires matching
			// passwords and a working settings store.
			MLWFundamentalESClass fundamentalClass = null;
			MLWErrorDefineClass errorClass = null;


			try
			{
				//基本設定クラスのインスタンスを作成する。
				fundamentalClass = new MLWFundamentalESClass(true);
				errorClass = new MLWErrorDefineClass();
			
				//パスワードが確認入力と一致しない場合はメッセージを出して終了する。
				if( string.Compare(this.txtAccountPassword.Text, this.txtAccountPassword2.Text) != 0 )
				{
					// The mismatch is caught before any settings are read or written.
					MessageBox.Show( "入力されたパスワードが一致しません。", 
						"スケジュール設定",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning );
					return;
				}

				// Loads the stored row first; only the three account fields are changed before
				// SetParam writes it back.
				if( fundamentalClass.GetParam() == false )
				{
					MessageBox.Show(errorClass.GetErrorMessage(fundamentalClass.ErrorCode),
						"スケジュール設定",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return;
				}
				
				fundamentalClass.Row.AccountUser = this.txtAccountUser.Text;
				// The password is stored only when the save option is checked; otherwise any
				// stored password is cleared.
				if( this.chkSavePassword.Checked == true )
				{
					fundamentalClass.Row.SavePassword = true;
					fundamentalClass.Row.AccountPassword = this.txtAccountPassword.Text;
				}
				else
				{
					fundamentalClass.Row.SavePassword = false;
					fundamentalClass.Row.AccountPassword = "";
				}
				
				// A failed write returns from inside the try block, so the code after finally is
				// skipped and the dialog stays open.
				if( fundamentalClass.SetParam() == false )
				{
					MessageBox.Show(errorClass.GetErrorMessage(fundamentalClass.ErrorCode),
						"スケジュール設定",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return;
				}
			}
			finally
			{
				// Only drops the references, as in the Load handler.
				if( fundamentalClass != null )
				{
					fundamentalClass = null;
				}
				if( errorClass != null )
				{
					errorClass = null;
				}
			}
			// Reached only after the passwords matched and both GetParam and SetParam succeeded.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
		private void btnOK_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			this.btnOKHelper.CustomButtonPaint(e, true);
		}
		/// <summary>
		/// キャンセルボタンを押下した場合の処理。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <History>
		/// <Version No="1.0.0">2008.07.23 旧リリース版移行
		/// </History>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel is also the form's CancelButton, so pressing Esc clicks it and arrives here.
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}
		private void btnCancel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			this.btnCancelHelper.CustomButtonPaint(e, true);
		}
		#endregion
		#endregion
	}
	// ------- //Class define -------
}
