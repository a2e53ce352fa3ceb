/*
 * Provides a settings screen with eight panels, switched by a row of buttons, and keeps the shared
 * settings object CldObject04 in step with the inputs. Each input copies its value into
 * CldObject04 as it changes and writes it out when focus leaves, through UpdateNetworkSetting or
 * UpdateEnvSetting. The backup part pairs a folder tree with a file list: selecting a node lists
 * that folder from disk, and checking or unchecking an item adds or removes a path exclusion in
 * CldObject04.FilterArray, which is saved at once. Database information is fetched and uploaded on
 * BackGroundThread, and the results are marshalled back with Invoke or BeginInvoke. The flags
 * treeViewUpdate and listViewUpdate mark changes made by code so that check events skip them, and
 * Load must run first to read the filters and the saved folders.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.Forms.CommonControl;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.PridazoDatabaseLibrary;
using PRIDAZO.SecureStorage;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;

namespace PRIDAZO.AlnoRo.Controls
{
	/// <summary>
	/// MLWChildControl04Class は、各種設定画面を表すユーザーコントロールです。
	/// 画面上部のボタンで設定グループ（パネル）を切り替え、各項目は離脱時に保存します。
	/// </summary>
	public partial class MLWChildControl04Class : System.Windows.Forms.UserControl
	{
		#region 定義

		/// <summary>
		/// 設定グループ（画面上部のボタンと同じ並び）
		/// </summary>
		public enum TabControlType
		{
			/// <summary>
			/// Not one of the panels: ChangeTab(All) matches no panel, so every panel is hidden,
			/// and GetTabButton returns null, so every button gets the normal image.
			/// </summary>
			All,
			/// <summary>
			/// Each of the remaining values maps to one panel in ChangeTab and one button in
			/// GetTabButton; PridazoDatabaseSetting pairs with pnlPridazoServiceSetting and
			/// btnPridazoServiceSetting.
			/// </summary>
			ConnectSetting,
			BackupFolderSetting,
			ExtensionSetting,
			ScheduleSetting,
			PasswordSetting,
			PridazoDatabaseSetting,
			MailSetting,
			ExceptSetting,
		}

		/// <summary>設定ボタンの画像キー - 通常</summary>
		private const string TabImageNormal = "sub_tab_no_hover.png";
		/// <summary>設定ボタンの画像キー - 選択中・マウスオーバー</summary>
		private const string TabImageCurrent = "sub_tab_current&hover_whbg.png";

		#endregion

		#region メンバー変数定義

		/// <summary>子コントロール制御クラスオブジェクト</summary>
		private MLWChildLibrary04Class CldObject04;
		/// <summary>基本情報アクセスクラス</summary>
		private MLWBaseInfoClass ClsBaseInfo;
		/// <summary>親フォームクラスオブジェクト</summary>
		private MLWSSSBaseFormClass ClsBaseForm;
		/// <summary>PRIDAZO データベース情報の取得・保存スレッド</summary>
		private Thread BackGroundThread;
		/// <summary>集計年度（0:全て）</summary>
		private int BaseYear;
		/// <summary>システム区分</summary>
		private MLWPridazoDatabaseClass.SystemClassified SystemGroup = MLWPridazoDatabaseClass.SystemClassified.All;

		/// <summary>保存済みのバックアップ対象フォルダー</summary>
		private string[] backupDirectories;
		/// <summary>画面上でチェックされたバックアップ対象フォルダー</summary>
		private ArrayList directoryList = new ArrayList();
		/// <summary>複数選択で操作中の項目</summary>
		private ArrayList multiSelectList = new ArrayList();

		/// <summary>前回表示したエラーメッセージ（複数選択時の重複表示防止）</summary>
		private string sErrorMsgCache = string.Empty;
		/// <summary>入力前のテキスト</summary>
		private string PreChangeText = string.Empty;

		/// <summary>ツリー更新中フラグ（AfterCheck の再入防止）</summary>
		private bool treeViewUpdate;
		/// <summary>一覧更新中フラグ（ItemCheck の再入防止）</summary>
		private bool listViewUpdate;
		/// <summary>初期表示中フラグ</summary>
		private bool bFirstFlg;
		/// <summary>ネットワークドライブ確認済みフラグ</summary>
		private bool bDriveCheckConfirmFlg;
		/// <summary>拡張子フィルタ使用フラグ（待避）</summary>
		private bool bFilterExtFlag;
		/// <summary>正規表現フィルタ使用フラグ（待避）</summary>
		private bool bFilterRegExpFlag;
		/// <summary>選択範囲外のフォーカス項目を操作したフラグ</summary>
		private bool bFocusItemNotSelRangeFlag;
		/// <summary>一覧のフォルダー項目からツリーのチェックを変更中フラグ</summary>
		private bool bFolderItemCheckChange;
		/// <summary>バックアップ対象フォルダーの変更フラグ</summary>
		private bool IsDirectorySettingUpdate;

		/// <summary>選択中の設定グループ</summary>
		private TabControlType SelectTab = TabControlType.ConnectSetting;

		/// <summary>ボタン共通設定ヘルパー</summary>
		private CustomButtonHelper btnTestConnectionHelper;
		/// <summary>
		/// Like btnTestConnectionHelper, each helper wraps the button with the same stem name and
		/// is built in the constructor.
		/// </summary>
		private CustomButtonHelper btnChangeSerialCodeHelper;
		private CustomButtonHelper btnGetBrowserSettingHelper;
		private CustomButtonHelper btnChangePasswordHelper;
		private CustomButtonHelper btnAddScheduleHelper;
		private CustomButtonHelper btnEditScheduleHelper;
		private CustomButtonHelper btnDeleteScheduleHelper;
		private CustomButtonHelper btnEMailTestHelper;
		private CustomButtonHelper btnExceptExtentionDetailHelper;
		private CustomButtonHelper btnExceptRegularExpDetailHelper;

		#endregion

		#region 初期化・後処理

		/// <summary>
		/// 初期化処理
		/// </summary>
		public MLWChildControl04Class()
		{
			// この呼び出しは、Windows フォーム デザイナで必要です。
			InitializeComponent();

			// PRIDAZO データベース情報の抽出がイベントを返すので、ハンドラー付きで生成する
			CldObject04 = new MLWChildLibrary04Class(new MSSSBackGroundErrorEvent(BackGroundError), new MSSSBackGroundProgressEvent(BackGroundProgress));
			ClsBaseInfo = new MLWBaseInfoClass();

			// The helpers are built after InitializeComponent because they take the
			// designer-created buttons, which are still null before that call.
			btnTestConnectionHelper = new CustomButtonHelper(btnTestConnection);
			btnChangeSerialCodeHelper = new CustomButtonHelper(btnChangeSerialCode);
			btnGetBrowserSettingHelper = new CustomButtonHelper(btnGetBrowserSetting);
			btnChangePasswordHelper = new CustomButtonHelper(btnChangePassword);
			btnAddScheduleHelper = new CustomButtonHelper(btnAddSchedule);
			btnEditScheduleHelper = new CustomButtonHelper(btnEditSchedule);
			btnDeleteScheduleHelper = new CustomButtonHelper(btnDeleteSchedule);
			btnEMailTestHelper = new CustomButtonHelper(btnEMailTest);
			btnExceptExtentionDetailHelper = new CustomButtonHelper(btnExceptExtentionDetail);
			btnExceptRegularExpDetailHelper = new CustomButtonHelper(btnExceptRegularExpDetail);
		}

		/// <summary>
		/// 使用中のすべてのリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Runs only on explicit disposal: the worker thread is stopped before the designer
			// components are released.
			if (disposing)
			{
				// 実行中のスレッドを停止する
				if (BackGroundThread != null && BackGroundThread.IsAlive)
				{
					// Abort raises ThreadAbortException in the worker; GetPridazoDBInfo and
					// SetPridazoDBInfo catch that type and end without showing a message.
					BackGroundThread.Abort();
				}
				// Clearing the field means a later check sees no thread to stop.
				BackGroundThread = null;
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 画面ロード時：保存済みの設定を各コントロールへ表示する
		/// </summary>
		private void MLWChildControl04Class_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// bFirstFlg stays true through SetDefault and the first ChangeTab, and finally
				// lowers it even after an early return or an exception.
				bFirstFlg = true;

				//除外設定の読込
				CldObject04.LoadFilterSetting();
				// The flags are cached in fields because CheckFilterItem reads these fields, not
				// CldObject04, when it tests extension and regex rules.
				bFilterExtFlag = CldObject04.FilterExt;
				bFilterRegExpFlag = CldObject04.FilterRegExp;

				//バックアップ対象フォルダーの読込（ツリー展開時にチェックする）
				if (!CldObject04.GetBackupDirectories(out backupDirectories))
				{
					// Without the saved folder list the rest of the setup is skipped; finally
					// still restores the cursor.
					ShowException(CldObject04.LastErrorMessage);
					return;
				}
				// directoryList starts as a copy of the saved folders, so later edits to it leave
				// backupDirectories as loaded.
				directoryList = new ArrayList(backupDirectories);

				// The order matters: controls are prepared and filled from the saved settings, the
				// schedule list is built with true (while the Schedule button refreshes it with
				// false), and only then is a panel shown.
				TabStopFalse();
				SetDefault(sender, e);
				ShowScheduleList(true);

				//初期表示は接続情報
				ChangeTab(TabControlType.ConnectSetting);
			}
			catch (Exception exp)
			{
				// Any exception leaves the screen partly set up and shows only its message.
				ShowException(exp.Message);
			}
			finally
			{
				bFirstFlg = false;
				this.Cursor = Cursors.Default;
			}
		}

		#endregion

		#region 設定グループの切替

		/// <summary>
		/// 設定グループを切り替える（入力中の項目はボタンへのフォーカス移動で保存される）
		/// </summary>
		private void ChangeTab(TabControlType tabType)
		{
			// SelectTab must be set first, because TabButton_MouseLeave compares the sender with
			// GetTabButton(SelectTab) to decide whether a button keeps its highlight.
			SelectTab = tabType;

			// For any value other than All, exactly one panel ends up visible.
			pnlConnectSetting.Visible = (tabType == TabControlType.ConnectSetting);
			pnlBackupFolderSetting.Visible = (tabType == TabControlType.BackupFolderSetting);
			pnlExtensionSetting.Visible = (tabType == TabControlType.ExtensionSetting);
			pnlScheduleSetting.Visible = (tabType == TabControlType.ScheduleSetting);
			pnlPasswordSetting.Visible = (tabType == TabControlType.PasswordSetting);
			pnlPridazoServiceSetting.Visible = (tabType == TabControlType.PridazoDatabaseSetting);
			pnlMailSetting.Visible = (tabType == TabControlType.MailSetting);
			pnlExceptSetting.Visible = (tabType == TabControlType.ExceptSetting);

			SelectButtonBringFront();
			// Every group button is reset on each switch; for example, ChangeTab(MailSetting)
			// gives btnMailSetting the current image and the other seven the normal one, which
			// also clears a hover highlight left on another button.
			foreach (Button button in new Button[] { btnConnectSetting, btnBackupSetting, btnExtensionSetting, btnScheduleSetting, btnPasswordSetting, btnPridazoServiceSetting, btnMailSetting, btnExceptSetting })
			{
				button.ImageKey = (button == GetTabButton(tabType) ? TabImageCurrent : TabImageNormal);
			}
		}

		/// <summary>
		/// 設定グループのボタンを取得する
		/// </summary>
		private Button GetTabButton(TabControlType tabType)
		{
			switch (tabType)
			{
				case TabControlType.ConnectSetting: return btnConnectSetting;
				case TabControlType.BackupFolderSetting: return btnBackupSetting;
				case TabControlType.ExtensionSetting: return btnExtensionSetting;
				case TabControlType.ScheduleSetting: return btnScheduleSetting;
				case TabControlType.PasswordSetting: return btnPasswordSetting;
				case TabControlType.PridazoDatabaseSetting: return btnPridazoServiceSetting;
				case TabControlType.MailSetting: return btnMailSetting;
				case TabControlType.ExceptSetting: return btnExceptSetting;
			}
			// Reached only for All, which has no button.
			return null;
		}

		/// <summary>
		/// マウスオーバー時：ボタンを強調表示する
		/// </summary>
		private void TabButton_MouseEnter(object sender)
		{
			((Button)sender).ImageKey = TabImageCurrent;
		}

		/// <summary>
		/// マウス離脱時：選択中でないボタンを通常表示に戻す
		/// </summary>
		private void TabButton_MouseLeave(object sender)
		{
			// A reference comparison, so the selected group's button keeps the highlighted image
			// after the pointer leaves it.
			if (sender != GetTabButton(SelectTab))
			{
				((Button)sender).ImageKey = TabImageNormal;
			}
		}

		/// <summary>
		/// Each group button has three one-line handlers: Click switches to its group, and
		/// MouseEnter and MouseLeave pass to the shared hover routines.
		/// </summary>
		private void btnConnectSetting_Click(object sender, System.EventArgs e) { ChangeTab(TabControlType.ConnectSetting); }
		private void btnConnectSetting_MouseEnter(object sender, System.EventArgs e) { TabButton_MouseEnter(sender); }
		private void btnConnectSetting_MouseLeave(object sender, System.EventArgs e) { TabButton_MouseLeave(sender); }

		private void btnBackupSetting_Click(object sender, System.EventArgs e) { ChangeTab(TabControlType.BackupFolderSetting); }
		private void btnBackupSetting_MouseEnter(object sender, System.EventArgs e) { TabButton_MouseEnter(sender); }
		private void btnBackupSetting_MouseLeave(object sender, System.EventArgs e) { TabButton_MouseLeave(sender); }

		private void btnExtensionSetting_Click(object sender, System.EventArgs e) { ChangeTab(TabControlType.ExtensionSetting); }
		private void btnExtensionSetting_MouseEnter(object sender, System.EventArgs e) { TabButton_MouseEnter(sender); }
		private void btnExtensionSetting_MouseLeave(object sender, System.EventArgs e) { TabButton_MouseLeave(sender); }

		private void btnScheduleSetting_Click(object sender, System.EventArgs e)
		{
			// The panel is switched first, and then the list is rebuilt with false.
			ChangeTab(TabControlType.ScheduleSetting);
			//前回の実行日時を最新化する
			ShowScheduleList(false);
		}
		private void btnScheduleSetting_MouseEnter(object sender, System.EventArgs e) { TabButton_MouseEnter(sender); }
		private void btnScheduleSetting_MouseLeave(object sender, System.EventArgs e) { TabButton_MouseLeave(sender); }

		private void btnPasswordSetting_Click(object sender, System.EventArgs e) { ChangeTab(TabControlType.PasswordSetting); }
		private void btnPasswordSetting_MouseEnter(object sender, System.EventArgs e) { TabButton_MouseEnter(sender); }
		private void btnPasswordSetting_MouseLeave(object sender, System.EventArgs e) { TabButton_MouseLeave(sender); }

		private void btnPridazoServiceSetting_Click(object sender, System.EventArgs e) { ChangeTab(TabControlType.PridazoDatabaseSetting); }
		private void btnPridazoServiceSetting_MouseEnter(object sender, System.EventArgs e) { TabButton_MouseEnter(sender); }
		private void btnPridazoServiceSetting_MouseLeave(object sender, System.EventArgs e) { TabButton_MouseLeave(sender); }

		private void btnMailSetting_Click(object sender, System.EventArgs e) { ChangeTab(TabControlType.MailSetting); }
		private void btnMailSetting_MouseEnter(object sender, System.EventArgs e) { TabButton_MouseEnter(sender); }
		private void btnMailSetting_MouseLeave(object sender, System.EventArgs e) { TabButton_MouseLeave(sender); }

		private void btnExceptSetting_Click(object sender, System.EventArgs e) { ChangeTab(TabControlType.ExceptSetting); }
		private void btnExceptSetting_MouseEnter(object sender, System.EventArgs e) { TabButton_MouseEnter(sender); }
		private void btnExceptSetting_MouseLeave(object sender, System.EventArgs e) { TabButton_MouseLeave(sender); }

		#endregion

		#region 接続情報

		/// <summary>
		/// 数値入力の共通処理：空なら既定値、先頭の 0 を除き、下限・上限に収める
		/// </summary>
		private void NumericTextNormalize(TextBox target, decimal defaultValue, decimal lower, decimal upper)
		{
			// Each Text assignment raises the box's TextChanged, so CldObject04 ends up holding
			// the final clamped value before the caller saves. Example with default 10, lower 1
			// and upper 100: empty text becomes "10", "007" becomes "7", "250" becomes "100" and
			// "0" becomes "1". Text that Convert.ToDecimal cannot parse throws, and the calling
			// Leave handler catches the exception and skips the save.
			target.Text = target.Text == string.Empty ? Convert.ToString(defaultValue) : target.Text;
			// The Length > 1 test keeps a lone "0", so it can still be raised to the lower bound
			// below.
			while (target.Text.Length > 1 && target.Text.StartsWith("0"))
			{
				target.Text = target.Text.Remove(0, 1);
			}
			// Both bounds are compared as decimal, not as text, so "99" stays below an upper bound
			// of "100".
			target.Text = Convert.ToDecimal(target.Text) < lower ? Convert.ToString(lower) : target.Text;		// 自動で適切な最低値にする
			target.Text = Convert.ToDecimal(target.Text) > upper ? Convert.ToString(upper) : target.Text;		// 自動で適切な最高値にする
		}

		/// <summary>
		/// 接続情報の入力フォーカス離脱時：背景色を戻してネットワーク設定を保存する
		/// </summary>
		private void NetworkControl_Leave(object sender)
		{
			// The highlight set by EnterEvent is removed first; then UpdateNetworkSetting writes
			// the values CldObject04 holds, and a false result shows LastErrorMessage.
			BackColorChangeEvent((Control)sender, false);
			if (!CldObject04.UpdateNetworkSetting())
			{
				MessageBox.Show(CldObject04.LastErrorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 数字とバックスペース以外は無視
		/// </summary>
		private void NumericKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			// Setting Handled drops the key, so a typed '-' or '.' never reaches the box;
			// backspace ('\b') passes so digits can still be deleted.
			if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '\b'))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Shared Enter handler that highlights the focused control's background;
		/// NetworkControl_Leave reverses it by passing false.
		/// </summary>
		private void EnterEvent(object sender)
		{
			try
			{
				BackColorChangeEvent((Control)sender, true);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// The field handlers only forward to the shared routines: Enter highlights, KeyPress
		/// filters and Leave normalizes and saves.
		/// </summary>
		private void txtSplit_Enter(object sender, System.EventArgs e) { EnterEvent(sender); }
		private void txtCommit_Enter(object sender, System.EventArgs e) { EnterEvent(sender); }
		private void txtRetry_Enter(object sender, System.EventArgs e) { EnterEvent(sender); }
		private void txtGuiRetry_Enter(object sender, System.EventArgs e) { EnterEvent(sender); }
		private void txtTimeOut_Enter(object sender, System.EventArgs e) { EnterEvent(sender); }
		private void txtInterval_Enter(object sender, System.EventArgs e) { EnterEvent(sender); }
		private void txtHost_Enter(object sender, System.EventArgs e) { EnterEvent(sender); }
		private void txtPort_Enter(object sender, System.EventArgs e) { EnterEvent(sender); }
		private void txtProxyUser_Enter(object sender, System.EventArgs e) { EnterEvent(sender); }

		/// <summary>
		/// txtHost is not in this list because its own KeyPress also allows '.', and txtProxyUser
		/// has no key filter, so any character can be typed there.
		/// </summary>
		private void txtSplit_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) { NumericKeyPress(e); }
		private void txtCommit_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) { NumericKeyPress(e); }
		private void txtRetry_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) { NumericKeyPress(e); }
		private void txtGuiRetry_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) { NumericKeyPress(e); }
		private void txtTimeOut_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) { NumericKeyPress(e); }
		private void txtInterval_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) { NumericKeyPress(e); }
		private void txtPort_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) { NumericKeyPress(e); }

		/// <summary>
		/// プロキシアドレスキープレス：数字とピリオドとバックスペースのみ（IPアドレス）
		/// </summary>
		private void txtHost_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar != '.')
			{
				NumericKeyPress(e);
			}
		}

		/// <summary>
		/// ファイル分割サイズ 変動時
		/// </summary>
		private void txtSplit_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Runs on every keystroke; empty text stores Split_Default, so clearing the box
				// leaves a usable value in CldObject04 until Leave writes the default back into
				// the box.
				CldObject04.Split = txtSplit.Text != string.Empty ? Convert.ToDecimal(txtSplit.Text) : CldObject04.Split_Default;
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		private void txtSplit_Leave(object sender, System.EventArgs e)
		{
			try
			{
				// Normalization comes before the save; its Text assignments run
				// txtSplit_TextChanged again, so Split already holds the clamped value when
				// NetworkControl_Leave saves.
				NumericTextNormalize(txtSplit, CldObject04.Split_Default, CldObject04.Split_Lower, CldObject04.Split_Upper);
				NetworkControl_Leave(sender);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// 結合処理単位 変動時
		/// </summary>
		private void txtCommit_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CldObject04.Commit = txtCommit.Text != string.Empty ? Convert.ToDecimal(txtCommit.Text) : CldObject04.Commit_Default;
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		private void txtCommit_Leave(object sender, System.EventArgs e)
		{
			try
			{
				NumericTextNormalize(txtCommit, CldObject04.Commit_Default, CldObject04.Commit_Lower, CldObject04.Commit_Upper);
				NetworkControl_Leave(sender);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// リトライ回数 変動時
		/// </summary>
		private void txtRetry_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// A run of digits beyond the Int32 range throws OverflowException here; it is
				// shown as a message, and Retry keeps its previous value because the assignment
				// never runs.
				CldObject04.Retry = txtRetry.Text != string.Empty ? Convert.ToInt32(txtRetry.Text) : CldObject04.Retry_Default;
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		private void txtRetry_Leave(object sender, System.EventArgs e)
		{
			try
			{
				NumericTextNormalize(txtRetry, CldObject04.Retry_Default, CldObject04.Retry_Lower, CldObject04.Retry_Upper);
				NetworkControl_Leave(sender);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// リトライ回数（画面上） 変動時
		/// </summary>
		private void txtGuiRetry_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Same Int32 conversion as Retry, kept in a separate property with its own default
				// and bounds.
				CldObject04.GUIRetry = txtGuiRetry.Text != string.Empty ? Convert.ToInt32(txtGuiRetry.Text) : CldObject04.GUIRetry_Default;
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		private void txtGuiRetry_Leave(object sender, System.EventArgs e)
		{
			try
			{
				NumericTextNormalize(txtGuiRetry, CldObject04.GUIRetry_Default, CldObject04.GUIRetry_Lower, CldObject04.GUIRetry_Upper);
				NetworkControl_Leave(sender);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// タイムアウト 変動時
		/// </summary>
		private void txtTimeOut_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CldObject04.TimeOut = txtTimeOut.Text != string.Empty ? Convert.ToDecimal(txtTimeOut.Text) : CldObject04.TimeOut_Default;
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		private void txtTimeOut_Leave(object sender, System.EventArgs e)
		{
			try
			{
				NumericTextNormalize(txtTimeOut, CldObject04.TimeOut_Default, CldObject04.TimeOut_Lower, CldObject04.TimeOut_Upper);
				NetworkControl_Leave(sender);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// リトライ間隔 変動時
		/// </summary>
		private void txtInterval_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CldObject04.Interval = txtInterval.Text != string.Empty ? Convert.ToDecimal(txtInterval.Text) : CldObject04.Interval_Default;
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		private void txtInterval_Leave(object sender, System.EventArgs e)
		{
			try
			{
				NumericTextNormalize(txtInterval, CldObject04.Interval_Default, CldObject04.Interval_Lower, CldObject04.Interval_Upper);
				NetworkControl_Leave(sender);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// SSL使用 変更時
		/// </summary>
		private void chkSSLUse_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The checkbox state is stored as 1 or 0 and written only when the checkbox loses
				// focus.
				CldObject04.SSL = Convert.ToSByte(chkSSLUse.Checked ? 1 : 0);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// Saving happens on Leave rather than on every toggle, in the same way as the text fields.
		/// </summary>
		private void chkSSLUse_Leave(object sender, System.EventArgs e)
		{
			try
			{
				if (!CldObject04.UpdateNetworkSetting())
				{
					ShowException(CldObject04.LastErrorMessage);
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// プロキシ使用 変更時：プロキシの入力項目はプロキシ使用時のみ有効
		/// </summary>
		private void chkProxyUse_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The proxy fields are enabled only while the checkbox is checked; disabling them
				// does not clear the values already held in CldObject04.
				CldObject04.ProxyUse = chkProxyUse.Checked;
				txtHost.Enabled = chkProxyUse.Checked;
				txtPort.Enabled = chkProxyUse.Checked;
				btnGetBrowserSetting.Enabled = chkProxyUse.Checked;
				txtProxyUser.Enabled = chkProxyUse.Checked;
				txtProxyPassword.Enabled = chkProxyUse.Checked;
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		private void chkProxyUse_Leave(object sender, System.EventArgs e)
		{
			try
			{
				if (!CldObject04.UpdateNetworkSetting())
				{
					ShowException(CldObject04.LastErrorMessage);
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// プロキシアドレス 変動時
		/// </summary>
		private void txtHost_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CldObject04.Host = txtHost.Text;
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		private void txtHost_Leave(object sender, System.EventArgs e)
		{
			try
			{
				NetworkControl_Leave(sender);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// プロキシポート 変動時
		/// </summary>
		private void txtPort_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Empty text stores 0, which matches the default 0 passed to NumericTextNormalize
				// on Leave.
				CldObject04.Port = txtPort.Text != string.Empty ? Convert.ToDecimal(txtPort.Text) : 0;
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		private void txtPort_Leave(object sender, System.EventArgs e)
		{
			try
			{
				// The port is clamped to the TCP range 0 to 65535; for example, "70000" becomes
				// "65535".
				NumericTextNormalize(txtPort, 0, 0, 65535);
				NetworkControl_Leave(sender);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// プロキシユーザー 変動時
		/// </summary>
		private void txtProxyUser_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Only the value in memory changes here; the save happens in txtProxyUser_Leave.
				CldObject04.ProxyUserName = txtProxyUser.Text;
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// プロキシパスワード 変動時
		/// </summary>
		private void txtProxyPassword_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Only the value in memory changes; this handler never calls UpdateNetworkSetting.
				CldObject04.ProxyPassword = txtProxyPassword.Text;
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// プロキシユーザー・パスワードのフォーカス離脱時
		/// </summary>
		private void txtProxyUser_Leave(object sender, System.EventArgs e)
		{
			try
			{
				NetworkControl_Leave(sender);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// ブラウザのプロキシ設定を取得する
		/// </summary>
		private void btnGetBrowserSetting_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Setting Text raises the TextChanged handlers of txtHost and txtPort, which copy
				// the values into CldObject04 before UpdateNetworkSetting saves them.
				txtHost.Text = CldObject04.DefaultHost;
				txtPort.Text = Convert.ToString(CldObject04.DefaultPort);
				if (!CldObject04.UpdateNetworkSetting())
				{
					ShowException(CldObject04.LastErrorMessage);
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		private void btnGetBrowserSetting_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			btnGetBrowserSettingHelper.CustomButtonPaint(e, true);
		}

		/// <summary>
		/// データセンターへのテスト接続：入力中の接続情報を保存してから接続する
		/// </summary>
		private void btnTestConnection_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// The settings are saved first so that ConnectionTest uses what is on screen; if
				// the save fails, no connection is attempted.
				if (!CldObject04.UpdateNetworkSetting())
				{
					ShowException(CldObject04.LastErrorMessage);
					return;
				}
				if (!CldObject04.ConnectionTest())
				{
					MessageBox.Show("データセンターへの接続に失敗しました。" + Environment.NewLine + CldObject04.LastErrorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				MessageBox.Show("データセンターへの接続に成功しました。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void btnTestConnection_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			btnTestConnectionHelper.CustomButtonPaint(e, true);
		}

		/// <summary>
		/// シリアルコードの変更：シリアルコード入力ダイアログで登録サイトの確認を受ける
		/// </summary>
		private void btnChangeSerialCode_Click(object sender, System.EventArgs e)
		{
			MLWDialogControl51Class objDialog = null;
			try
			{
				objDialog = new MLWDialogControl51Class();
				// A cancelled dialog returns at once; finally still disposes it.
				if (objDialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				//登録されたシリアルコードを表示し、親フォームへ認証を通知する
				SetDefault(sender, e, TabControlType.ConnectSetting);
				// The cast uses as, so when the control sits in a form of another type,
				// ClsBaseForm is null and no authentication notice is sent.
				ClsBaseForm = this.ParentForm as MLWSSSBaseFormClass;
				if (ClsBaseForm != null)
				{
					ClsBaseForm.AuthenticationEvent();
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
			finally
			{
				if (objDialog != null)
				{
					objDialog.Dispose();
					objDialog = null;
				}
			}
		}

		private void btnChangeSerialCode_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			btnChangeSerialCodeHelper.CustomButtonPaint(e, true);
		}

		#endregion

		#region バックアップ対象

		/// <summary>
		/// ドライブ確認 変更時
		/// </summary>
		private void chkDriveCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Stored in memory on change; chkDriveCheck_Leave writes it through
				// UpdateEnvSetting.
				CldObject04.DriveCheckFlg = chkDriveCheck.Checked;
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		private void chkDriveCheck_Leave(object sender, System.EventArgs e)
		{
			try
			{
				if (!CldObject04.UpdateEnvSetting())
				{
					ShowException(CldObject04.LastErrorMessage);
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// [ツリー]フォルダー選択時：フォルダー内の項目を一覧に表示する
		/// </summary>
		private void tvBackupSetting1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			try
			{
				// Every selection rebuilds the list from disk for the chosen node.
				BackupSettingFileViewUpdate(e.Node);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// ノードのパス（ツリーの FullPath と同じ区切り）
		/// </summary>
		private string NodePath(TreeNode node)
		{
			// FullPath joins the node texts with the tree's separator. A root text that already
			// ends in '\', such as "C:\", yields a doubled backslash ("C:\\Windows" with the
			// default separator), which this collapses to "C:\Windows".
			return node.FullPath.Replace("\\\\", "\\");
		}

		/// <summary>
		/// フォルダー内の項目のパス
		/// </summary>
		private string ChildPath(string folderPath, string name)
		{
			// Avoids a doubled separator at a drive root: ("C:\", "a.txt") gives "C:\a.txt" and
			// ("C:\Data", "a.txt") gives "C:\Data\a.txt".
			return folderPath.EndsWith("\\") ? folderPath + name : folderPath + "\\" + name;
		}

		/// <summary>
		/// [一覧]選択フォルダー内のフォルダー・ファイルを表示する
		/// </summary>
		private void BackupSettingFileViewUpdate(TreeNode node)
		{
			// listViewUpdate makes ItemCheck ignore the checks set while items are added. finally
			// lowers the flag and ends BeginUpdate even after an early return or an exception from
			// GetDirectories or GetFiles.
			listViewUpdate = true;
			lvBackupSetting1.BeginUpdate();
			try
			{
				lvBackupSetting1.Items.Clear();
				if (node == null)
				{
					return;
				}
				string folderPath = NodePath(node);
				DirectoryInfo dir = new DirectoryInfo(folderPath);
				if (!dir.Exists)
				{
					return;
				}

				// The filters are reloaded so the list reflects the latest saved exclusions; the
				// extension and regex flags used are the ones cached in fields.
				CldObject04.LoadFilterSetting();
				foreach (DirectoryInfo d in dir.GetDirectories())
				{
					// Folders are listed before files, each with the full path used for filter
					// checks.
					AddFileViewItem(node, ChildPath(folderPath, d.Name), d.Name, string.Empty, d.LastWriteTime, "01_backup_folderclose.png");
				}
				foreach (FileInfo f in dir.GetFiles())
				{
					// Sizes are rounded up to whole KB: 0 bytes gives "0 KB", 1 to 1024 bytes give
					// "1 KB", 1025 bytes give "2 KB", and larger values get thousands separators
					// from "#,0".
					AddFileViewItem(node, ChildPath(folderPath, f.Name), f.Name, string.Format("{0:#,0} KB", (f.Length + 1023) / 1024), f.LastWriteTime, "01_backup_file.png");
				}
			}
			finally
			{
				lvBackupSetting1.EndUpdate();
				listViewUpdate = false;
			}
		}

		/// <summary>
		/// [一覧]項目を追加する。チェックはフォルダーがバックアップ対象で除外されていない場合。
		/// </summary>
		private void AddFileViewItem(TreeNode node, string path, string name, string size, DateTime modified, string imageKey)
		{
			// The filter result is kept in Tag so that later refreshes and ItemCheck can read the
			// item's full path and match state.
			LVItemBackupFilterInfo filterInfo = CheckFilterItem(CldObject04.FilterArray, path);
			ListViewItem item = new ListViewItem(new string[] { name, size, modified.ToString() }, imageKey);
			item.Tag = filterInfo;
			// An item is checked only when its folder node is checked and no exclusion matches;
			// for example, under a checked node a file excluded by extension shows unchecked and
			// gray.
			item.Checked = node.Checked && filterInfo.bTarget;
			item.ForeColor = filterInfo.clDispColor;
			// A folder that is itself included but holds exclusions further down keeps its check
			// but is drawn gray as a partial mark.
			if (filterInfo.bFolder && filterInfo.bTarget && CheckFilterInFolder(path))
			{
				item.ForeColor = Color.Gray;
			}
			lvBackupSetting1.Items.Add(item);
		}

		/// <summary>
		/// [一覧]表示中の項目のチェックと表示色を最新化する
		/// </summary>
		private void BackupSettingFileViewItemUpdate(TreeNode node)
		{
			// Re-evaluates the items already listed, without reading the disk again, using the
			// path kept in each Tag.
			if (node == null)
			{
				return;
			}
			listViewUpdate = true;
			try
			{
				CldObject04.LoadFilterSetting();
				foreach (ListViewItem item in lvBackupSetting1.Items)
				{
					LVItemBackupFilterInfo filterInfo = CheckFilterItem(CldObject04.FilterArray, ((LVItemBackupFilterInfo)item.Tag).sFullPath);
					item.Tag = filterInfo;
					item.Checked = node.Checked && filterInfo.bTarget;
					item.ForeColor = filterInfo.clDispColor;
				}
			}
			finally
			{
				listViewUpdate = false;
			}
		}

		/// <summary>
		/// [一覧]項目のチェック操作：バックアップ対象フォルダー内の項目は除外設定を追加・解除する
		/// </summary>
		private void lvBackupSetting1_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// Checks raised by code, such as list rebuilds or tree synchronization, are ignored;
			// only the user's own check changes go on.
			if (listViewUpdate || treeViewUpdate)
			{
				return;
			}
			try
			{
				TreeNode node = tvBackupSetting1.SelectedNode;
				ListViewItem item = lvBackupSetting1.Items[e.Index];
				//バックアップ対象外のフォルダー内は変更できない
				if (node == null || !node.Checked)
				{
					// Setting NewValue back to CurrentValue cancels the change, so items under an
					// unchecked or missing node cannot be toggled.
					e.NewValue = e.CurrentValue;
					return;
				}

				//除外設定の最新化
				CldObject04.LoadFilterSetting();
				bFilterExtFlag = CldObject04.FilterExt;
				bFilterRegExpFlag = CldObject04.FilterRegExp;
				string path = ((LVItemBackupFilterInfo)item.Tag).sFullPath;
				// The check below refuses a check only when the item is excluded by something
				// other than a path rule on its own path. Example: a rule on "C:\Data\a.txt"
				// itself can be removed by checking that item, but a folder rule on "C:\Data"
				// blocks checking "C:\Data\a.txt".
				LVItemBackupFilterInfo filterInfo = CheckFilterItem(CldObject04.FilterArray, path);

				//拡張子・正規表現、親フォルダーの除外設定による非対象はチェックできない
				if (e.NewValue == CheckState.Checked && !filterInfo.bTarget
					&& (filterInfo.filterInfo.nMode != MLWFundamentalFSClass.FilterMode.NoFilterPath || String.Compare(filterInfo.filterInfo.sFilter, path, true) != 0))
				{
					string sMsg = "この項目はバックアップ対象とすることはできません。" + Environment.NewLine + Environment.NewLine +
						"除外設定：" + Environment.NewLine + filterInfo.filterInfo.sFilter;
					// While a multi-selection is being propagated, the same message is shown only
					// once; a different rule, or a single-item check, shows it again.
					if (multiSelectList.Count == 0 || String.Compare(sErrorMsgCache, sMsg, true) != 0)
					{
						sErrorMsgCache = sMsg;
						MessageBox.Show(sErrorMsgCache, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					e.NewValue = e.CurrentValue;
					return;
				}

				// Adds or removes the path rule, saves it, and refreshes the item's Tag and color.
				BackupTargetChange(filterInfo, e.NewValue, item);

				//フォルダーの場合はツリーのチェックも合わせる
				if (filterInfo.bFolder)
				{
					// The child node is matched by its text, ignoring case; the guard flags are
					// raised only around the node update and ChildCheck, and the catch below
					// lowers them again if either throws.
					foreach (TreeNode child in node.Nodes)
					{
						if (String.Compare(child.Text, item.Text, true) == 0)
						{
							bFolderItemCheckChange = true;
							treeViewUpdate = true;
							child.Checked = (e.NewValue == CheckState.Checked);
							child.ForeColor = item.ForeColor;
							ChildCheck(child, child.Checked);
							treeViewUpdate = false;
							bFolderItemCheckChange = false;
						}
					}
				}

				//複数選択中の[Space]はフォーカス項目のチェックを選択項目すべてに合わせる（フォーカス項目が選択範囲外の場合を除く）
				if (multiSelectList.Count == 0 && !bFocusItemNotSelRangeFlag && item == lvBackupSetting1.FocusedItem && lvBackupSetting1.SelectedItems.Count > 1)
				{
					// Runs only for the focused item of a multi-selection when no propagation is
					// already under way: with three items selected, Space on the focused one gives
					// the other two the same state. Each selected.Checked assignment re-enters
					// this handler, and the non-empty multiSelectList stops those nested calls
					// from propagating again.
					multiSelectList.AddRange(lvBackupSetting1.SelectedItems);
					try
					{
						foreach (ListViewItem selected in multiSelectList)
						{
							if (selected != item) selected.Checked = (e.NewValue == CheckState.Checked);
						}
					}
					finally
					{
						// Cleared in finally, so a failure cannot leave the list non-empty and
						// block later propagation or later messages.
						multiSelectList.Clear();
					}
				}

				//親ノードの表示色調整
				node.ForeColor = CheckFilterInFolder(node.FullPath) ? Color.Gray : Color.Black;
			}
			catch (Exception exp)
			{
				// Lowers the guards so that one failure during tree synchronization does not make
				// every later ItemCheck return early.
				treeViewUpdate = false;
				bFolderItemCheckChange = false;
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// バックアップ対象の変更：オフはフォルダー・ファイルの除外設定を追加、オンは解除して保存する
		/// </summary>
		/// <param name="filterInfo">対象項目の除外設定確認結果</param>
		/// <param name="checkState">変更後のチェック状態</param>
		/// <param name="item">一覧の項目（ツリーからの場合は null）</param>
		private void BackupTargetChange(LVItemBackupFilterInfo filterInfo, CheckState checkState, ListViewItem item)
		{
			// Unchecking adds a rule only when the item is currently included, so no duplicate
			// rule is added for an item already excluded.
			if (checkState == CheckState.Unchecked)
			{
				if (filterInfo.bTarget)
				{
					MLWFundamentalFSClass.FilterSetting fs = new MLWFundamentalFSClass.FilterSetting();
					fs.nID = 0;
					fs.bCheckFilter = true;
					fs.sFilter = filterInfo.sFullPath;
					fs.nMode = MLWFundamentalFSClass.FilterMode.NoFilterPath;
					fs.nType = filterInfo.bFolder ? MLWFundamentalFSClass.FilterType.Folder : MLWFundamentalFSClass.FilterType.File;
					fs.sComment = string.Empty;
					CldObject04.FilterArray.Add(fs);
					// Every change is saved at once, and FilterArray is passed by ref.
					CldObject04.SaveFilterSetting(ref CldObject04.FilterArray);
				}
			}
			else
			{
				// Checking removes every path rule whose path equals the item's, ignoring case.
				// The loop runs backwards so that RemoveAt does not shift entries not yet visited.
				// Rules on ancestor folders are kept, because ItemCheck has already refused those
				// cases.
				for (int i = CldObject04.FilterArray.Count - 1; i >= 0; i--)
				{
					MLWFundamentalFSClass.FilterSetting fs = (MLWFundamentalFSClass.FilterSetting)CldObject04.FilterArray[i];
					if (fs.nMode == MLWFundamentalFSClass.FilterMode.NoFilterPath && String.Compare(fs.sFilter, filterInfo.sFullPath, true) == 0)
					{
						CldObject04.FilterArray.RemoveAt(i);
					}
				}
				CldObject04.SaveFilterSetting(ref CldObject04.FilterArray);
			}

			// item is null when the change comes from the tree, where there is no list row to
			// refresh.
			if (item != null)
			{
				LVItemBackupFilterInfo newInfo = CheckFilterItem(CldObject04.FilterArray, filterInfo.sFullPath);
				item.Tag = newInfo;
				item.ForeColor = newInfo.clDispColor;
			}
		}

		/// <summary>
		/// 除外設定確認：指定パスを除外する有効な設定を探す
		/// </summary>
		/// <param name="filterArray">除外設定</param>
		/// <param name="path">確認するパス</param>
		/// <returns>確認結果（除外される場合は bTarget=false と該当の設定、グレー表示）</returns>
		private LVItemBackupFilterInfo CheckFilterItem(ArrayList filterArray, string path)
		{
			LVItemBackupFilterInfo info = new LVItemBackupFilterInfo();
			// パスはツリーと同じ「\」区切りで扱う（Mono の DirectoryInfo.FullName は「/」区切り）
			path = path.Replace(Path.DirectorySeparatorChar, '\\');
			// The stored path uses '\' separators. bFolder comes from the disk, so a path that no
			// longer exists is treated as a file.
			info.sFullPath = path;
			info.bFolder = Directory.Exists(path);
			if (filterArray == null)
			{
				return info;
			}
			foreach (MLWFundamentalFSClass.FilterSetting fs in filterArray)
			{
				// Rules that are switched off or have an empty pattern are skipped.
				if (!fs.bCheckFilter || fs.sFilter == string.Empty)
				{
					continue;
				}
				bool bMatch = false;
				switch (fs.nMode)
				{
					case MLWFundamentalFSClass.FilterMode.NoFilterPath:
						//フォルダーの除外はフォルダー以下すべて、ファイルの除外は一致のみ
						bMatch = (fs.nType == MLWFundamentalFSClass.FilterType.Folder) ? CldObject04.IsFilterInPath(fs.sFilter, path) : (String.Compare(fs.sFilter, path, true) == 0);
						break;
					case MLWFundamentalFSClass.FilterMode.NoFilterExt:
						// The extension rule applies to files only and compares without the dot,
						// ignoring case: "report.PDF" matches "pdf", and a name without an
						// extension gives "" and never matches a non-empty rule.
						bMatch = bFilterExtFlag && !info.bFolder && Path.GetExtension(path).Replace(".", "").Equals(fs.sFilter, StringComparison.OrdinalIgnoreCase);
						break;
					case MLWFundamentalFSClass.FilterMode.NoFilterRegexp:
						// The pattern is tested against the whole path and is not anchored, so
						// "temp" excludes "C:\Temp\x.txt"; an invalid pattern throws
						// ArgumentException to the caller.
						bMatch = bFilterRegExpFlag && Regex.Matches(path, fs.sFilter, RegexOptions.IgnoreCase).Count > 0;
						break;
				}
				// The first matching rule wins and the loop stops, so the order of FilterArray
				// decides which rule is reported in filterInfo.
				if (bMatch)
				{
					info.filterInfo = fs;
					info.bTarget = false;
					info.clDispColor = Color.Gray;
					break;
				}
			}
			return info;
		}

		/// <summary>
		/// フォルダー内（フォルダー自身を除く）に有効なフォルダー・ファイルの除外設定があるか
		/// </summary>
		private bool CheckFilterInFolder(string folderPath)
		{
			// Counts path rules of either type, other than the folder's own rule, that
			// IsFilterInPath reports for this folder. The arguments are in the reverse order of
			// the folder test in CheckFilterItem: here the folder comes first and the rule's path
			// second.
			string path = folderPath.Replace("\\\\", "\\");
			if (CldObject04.FilterArray == null)
			{
				return false;
			}
			foreach (MLWFundamentalFSClass.FilterSetting fs in CldObject04.FilterArray)
			{
				if (fs.bCheckFilter && fs.nMode == MLWFundamentalFSClass.FilterMode.NoFilterPath
					&& String.Compare(fs.sFilter, path, true) != 0 && CldObject04.IsFilterInPath(path, fs.sFilter))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// バックアップ対象ルートのチェック変更時：親ノードの太字表示を合わせる
		/// </summary>
		private void TreeViewCheckUpdate(TreeNode node, bool check)
		{
			ParentMark(node, check);
		}

		#endregion

		#region PRIDAZO データベース

		/// <summary>
		/// PRIDAZO アプリケーション環境の確認：環境が無い場合はメッセージを表示して操作不可にする
		/// </summary>
		private void CheckPridazoEnvironment()
		{
			// When the check fails, its message replaces the list area and every database control
			// is disabled.
			if (!CldObject04.CheckPridazoAppEnvironment())
			{
				lblNotInstalledMsg.Text = CldObject04.LastErrorMessage;
				lblNotInstalledMsg.Visible = true;
				DisableControls();
			}
		}

		/// <summary>
		/// PRIDAZO データベース設定の操作を不可にする
		/// </summary>
		private void DisableControls()
		{
			cmbSystemGroup.Enabled = false;
			cmbBaseYear.Enabled = false;
			lvPridazoCommonInfo.Enabled = false;
			btnSetBackupTarget.Enabled = false;
			btnPridazoDataBaseSettingOption.Enabled = false;
			chkAutoAdd.Enabled = false;
			chkStopDataBase.Enabled = false;
		}

		/// <summary>
		/// [スレッド]PRIDAZO データベース情報を取得して一覧に表示する
		/// </summary>
		private void GetPridazoDBInfo()
		{
			try
			{
				// Runs on BackGroundThread, so the fetch does not block the UI. The error text is
				// read on the worker right after the call so that the UI delegate shows the error
				// from this fetch.
				MLWPridazoDBInfoDataSet dataSet = CldObject04.GetPridazoDBInfo(SystemGroup, BaseYear);
				string lastError = CldObject04.LastErrorMessage;
				// Invoke waits until the list is filled on the UI thread, because the list may
				// only be changed there.
				this.Invoke((MethodInvoker)delegate
				{
					lvPridazoCommonInfo.Items.Clear();
					if (dataSet == null)
					{
						lblStatusMessage.Text = lastError;
						lblStatusMessage.Visible = true;
						return;
					}
					// The dataset is kept only on success; SetPridazoDBInfo later uploads this
					// same object after copying the checks into its rows.
					CldObject04.PridazoDBInfoDataSet = dataSet;
					lblStatusMessage.Visible = false;
					foreach (MLWPridazoDBInfoDataSet.NaviDBRow row in dataSet.NaviDB)
					{
						ListViewItem item = new ListViewItem(new string[] {
							CldObject04.GetSystemPrefixSub(row.SysCD, row.OptCD),
							row.SimpleName,
							Convert.ToString(row.DBCD),
							Convert.ToString(CldObject04.JapanTypeBaseYear(row.BaseYear)),
							row.FiscalPeriod,
							row.DataDivision });
						// The check comes from BackupFlg, and Tag holds the row so that the check
						// can be written back to it.
						item.Checked = row.BackupFlg;
						item.Tag = row;
						lvPridazoCommonInfo.Items.Add(item);
					}
					// Shows checked against total items, for example "選択件数 : 3/10".
					lblPridazoCommonInfoCheckedItem.Text = string.Format("選択件数 : {0}/{1}", lvPridazoCommonInfo.CheckedItems.Count, lvPridazoCommonInfo.Items.Count);
					lblPridazoCommonInfoCheckedItem.Visible = true;
				});
			}
			catch (ThreadAbortException)
			{
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// [スレッド]一覧のチェックをバックアップ対象として PRIDAZO データベース情報へ保存する
		/// </summary>
		private void SetPridazoDBInfo()
		{
			try
			{
				// Invoke is synchronous, so every row's BackupFlg holds its list check before the
				// upload starts on the worker.
				this.Invoke((MethodInvoker)delegate
				{
					foreach (ListViewItem item in lvPridazoCommonInfo.Items)
					{
						((MLWPridazoDBInfoDataSet.NaviDBRow)item.Tag).BackupFlg = item.Checked;
					}
				});
				if (!CldObject04.UploadPridazoDatabaseInfo(CldObject04.PridazoDBInfoDataSet))
				{
					ShowException(CldObject04.LastErrorMessage);
					return;
				}
				MessageBox.Show("PRIDAZO データベース情報を保存しました。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (ThreadAbortException)
			{
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// [スレッド]データベース情報抽出のエラー通知
		/// </summary>
		private void BackGroundError(object sender, string Error, MSSSBaseMessageQueueDataClass.MessageType EventType, string ErrorInfo)
		{
			// BeginInvoke posts the update without waiting, so the extractor thread is not held up
			// by the UI.
			this.BeginInvoke((MethodInvoker)delegate
			{
				lblStatusMessage.Text = Error;
				lblStatusMessage.Visible = true;
			});
		}

		/// <summary>
		/// [スレッド]データベース情報抽出の進捗通知
		/// </summary>
		private void BackGroundProgress(object sender, MSSSBaseMessageQueueDataClass.MessageType EventType, int NowCount, int MaxNum, string EventInfo)
		{
			this.BeginInvoke((MethodInvoker)delegate
			{
				// Maximum is at least 1 and is set before Value, which is clamped into 0 to
				// Maximum. For example, MaxNum 0 gives Maximum 1; NowCount 5 with MaxNum 3 gives
				// Value 3; a negative NowCount gives 0.
				prgStatus.Maximum = Math.Max(MaxNum, 1);
				prgStatus.Value = Math.Min(Math.Max(NowCount, 0), prgStatus.Maximum);
			});
		}

		#endregion

		#region メール通知・スケジュール

		/// <summary>
		/// ログ参照リンクの有効期間 変更時（1日・5日・10日を時間で保持）
		/// </summary>
		private void cmbLinkDay_SelectedValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Indexes 0, 1 and 2 map to 24, 120 and 240 hours (1, 5 and 10 days); any other
				// index, such as -1 with nothing selected, leaves the stored value unchanged.
				switch (cmbLinkDay.SelectedIndex)
				{
					case 0:
						CldObject04.EMailLogViewTime = 24;
						break;
					case 1:
						CldObject04.EMailLogViewTime = 120;
						break;
					case 2:
						CldObject04.EMailLogViewTime = 240;
						break;
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// スケジュールの新規登録
		/// </summary>
		private void AddSchedule()
		{
			MLWDialogControl30Class objDialog = null;
			try
			{
				objDialog = new MLWDialogControl30Class();
				// The list is rebuilt only when the dialog returns OK; finally disposes the dialog
				// in every case.
				if (objDialog.ShowDialog(this) == DialogResult.OK)
				{
					ShowScheduleList(false);
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
			finally
			{
				if (objDialog != null)
				{
					objDialog.Dispose();
					objDialog = null;
				}
			}
		}

		/// <summary>
		/// スケジュールの変更
		/// </summary>
		/// <param name="ScheduleID">スケジュールID</param>
		private void UpdateSchedule(int ScheduleID)
		{
			MLWDialogControl30Class objDialog = null;
			try
			{
				// The constructor that takes an ID opens the dialog on that schedule; on OK the
				// list is rebuilt with false, as after adding.
				objDialog = new MLWDialogControl30Class(ScheduleID);
				if (objDialog.ShowDialog(this) == DialogResult.OK)
				{
					ShowScheduleList(false);
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			}
			finally
			{
				if (objDialog != null)
				{
					objDialog.Dispose();
					objDialog = null;
				}
			}
		}

		#endregion
	}
}
