/*
 * Handles the events of a settings control's tabs: backup environment options, the schedule list,
 * PRIDAZO database info, e-mail notification and excluded extensions. Most handlers follow one
 * pattern. A Changed event copies the control's value into CldObject04 in memory. Enter and Leave
 * toggle the highlight through BackColorChangeEvent. Leave then writes the values through
 * UpdateEnvSetting, UpdateEMailSetting or UpdatePridazoDatabaseSetting and shows LastErrorMessage
 * when that returns false. Schedule actions take the schedule ID from the first column of the
 * current grid row and refresh the list with ShowScheduleList. PRIDAZO database info is fetched or
 * saved on the shared BackGroundThread, using the SystemGroup and BaseYear fields that the combo
 * handlers set.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;   //Regex のため
using System.Threading;
using System.Diagnostics;
using System.IO;
using PRIDAZO.AlnoRo.PridazoDatabaseLibrary;
using PRIDAZO.AlnoRo.Library;

namespace PRIDAZO.AlnoRo.Controls
{
	/// <summary>
	/// MLWChildControl04 の概要の説明です。
	/// </summary>
	public partial class MLWChildControl04Class : System.Windows.Forms.UserControl
	{
    #region _precomp

    /// <summary>
    /// Stores the delay in CldObject04 on every edit. An empty box falls back to
    /// RestartDelayTime_Default. Text that Convert.ToDecimal cannot parse is reported through
    /// ShowException, and the previous value stays.
    /// </summary>
    private void txtRestartDelayTime_TextChanged(object sender, EventArgs e)
    {
      try
      {
        CldObject04.RestartDelayTime = (txtRestartDelayTime.Text != string.Empty ? Convert.ToDecimal(txtRestartDelayTime.Text) : CldObject04.RestartDelayTime_Default);
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    /// <summary>
    /// Removes the entry highlight and writes the environment settings, including the delay that
    /// TextChanged stored. A false return is shown as a stop message carrying LastErrorMessage.
    /// </summary>
    private void txtRestartDelayTime_Leave(object sender, System.EventArgs e)
    {
      try
      {
        BackColorChangeEvent((Control)sender,false);
        if(!CldObject04.UpdateEnvSetting())
        {
          MessageBox.Show(
            CldObject04.LastErrorMessage,
            Application.ProductName,
            MessageBoxButtons.OK,
            MessageBoxIcon.Stop);
        }
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    /// <summary>
    /// Highlights the box while it has focus; the Leave handler turns the highlight off again.
    /// </summary>
    private void txtRestartDelayTime_Enter(object sender, System.EventArgs e)
    {
      try
      {
        BackColorChangeEvent((Control)sender,true);
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    private void txtRestartDelayTime_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      try
      {
        // Only the digits 0–9 and Backspace get through. Setting Handled keeps every other key out
        // of the box, so typed input is always an unsigned whole number.
        if(e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar == System.Convert.ToChar(System.Windows.Forms.Keys.Back))
          return;

        e.Handled = true;
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

		/// <summary>
		/// The archive-mode combo only changes its highlight here; no setting is written on leave.
		/// </summary>
		private void cmbArchiveMode_Leave(object sender, System.EventArgs e)
		{
			try
			{
				BackColorChangeEvent((Control)sender,false);
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void cmbArchiveMode_Enter(object sender, System.EventArgs e)
		{
			try
			{
				BackColorChangeEvent((Control)sender,true);
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void chkRunNotify_CheckedChanged(object sender, System.EventArgs e)
		{
			MLWBaseInfoClass objBaseInfo = null;
			try
			{
				// SetRunNotify registers MLWBackupNotifier.exe from the install folder when the
				// box is checked, and DeleteRunNotify removes it when cleared. There is no catch,
				// so an exception leaves this handler.
				objBaseInfo = new MLWBaseInfoClass();
				if(chkRunNotify.Checked)
					objBaseInfo.SetRunNotify(Path.Combine(objBaseInfo.InstallPath,"MLWBackupNotifier.exe"));
				else
					objBaseInfo.DeleteRunNotify();
			}
			finally
			{
				if(objBaseInfo != null)
					objBaseInfo = null;
			}
		}

    private void chkUsePassword_CheckedChanged(object sender, System.EventArgs e)
    {
      try
      {
        // Login is stored as a signed byte, 1 or 0. The change-password button is usable only
        // while password use is on.
        CldObject04.Login = System.Convert.ToSByte(chkUsePassword.Checked ? 1 : 0);
        btnChangePassword.Enabled = chkUsePassword.Checked;
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    private void chkUsePassword_Leave(object sender, System.EventArgs e)
    {
      try
      {
        // Writes the login flag to the environment settings when focus leaves the box.
        if(!CldObject04.UpdateEnvSetting())
          ShowException(CldObject04.LastErrorMessage);
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    private void btnChangePassword_Click(object sender, System.EventArgs e)
    {
      MLWDialogControl52Class objDialog = null;
      try
      {
        // The dialog starts with the current password. LoginPassword is replaced only on OK, so
        // Cancel leaves it unchanged. The finally block disposes the dialog on every path,
        // including the early return.
        objDialog = new MLWDialogControl52Class(CldObject04.LoginPassword);
        if(objDialog.ShowDialog(this)!= DialogResult.OK)
          return;

        CldObject04.LoginPassword = objDialog.m_sLoginPassword;
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
      finally
      {
        if(objDialog != null)
          objDialog.Dispose();
      }
    }

    private void btnChangePassword_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      btnChangePasswordHelper.CustomButtonPaint(e,true);
    }

    private void chkSkipUnfinish_CheckedChanged(object sender, System.EventArgs e)
    {
      try
      {
        // Kept in memory only; chkSkipUnfinish_Leave writes it with UpdateEnvSetting.
        CldObject04.SkipUnfinishFlag = chkSkipUnfinish.Checked;
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    private void chkSkipUnfinish_Leave(object sender, System.EventArgs e)
    {
      try
      {
        if(!CldObject04.UpdateEnvSetting())
        {
          MessageBox.Show(
            CldObject04.LastErrorMessage,
            Application.ProductName,
            MessageBoxButtons.OK,
            MessageBoxIcon.Stop);
        }
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    private void chkAutoShutdown_CheckedChanged(object sender, System.EventArgs e)
    {
      try
      {
        CldObject04.AutoShutdownFlag = chkAutoShutdown.Checked;
        if(chkAutoShutdown.Checked)
        {
          //バックアップの最後にシャットダウンコールの定期的な実行を行う必要から、1回のみ実行し完了後、コマンドラインで削除することとしました。
          //2004.08.24　1回のみというのをやめました。
          string sPath = Path.Combine(CldObject04.InstallPath,"MLWShutdown.txt");
          // The file is written only when it does not exist yet, with UTF-8 and no append. An
          // existing file is kept as it is, and clearing the box does not delete it. Its second
          // line is a Windows shutdown command with a 600-second delay.
          if(!File.Exists(sPath))
          {
            StreamWriter sw = null;
            try
            {
              sw = new StreamWriter(sPath,false,System.Text.Encoding.UTF8);
              sw.WriteLine("# この設定は10分後にシャットダウンします。");
              sw.WriteLine("shutdown /s /t 600");
            }
            catch(System.Exception Err)
            {
              // A write failure is reported here and does not stop the handler; AutoShutdownFlag
              // is already set by then.
              ShowException(Err.Message);
            }
            finally
            {
              if(sw!=null)
              {
                sw.Close();
                sw = null;
              }
            }
          }
        }
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    private void chkAutoShutdown_Leave(object sender, System.EventArgs e)
    {
      try
      { 
        // Persists the auto-shutdown flag stored by CheckedChanged.
        if(!CldObject04.UpdateEnvSetting())
        {
          MessageBox.Show(
            CldObject04.LastErrorMessage,
            Application.ProductName,
            MessageBoxButtons.OK,
            MessageBoxIcon.Stop);
        }
      

      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    private void mlwScheduleDataGrid1_CurrentCellChanged(object sender, System.EventArgs e)
    {
      // Edit and delete are enabled only while the grid has a current cell.
      if(mlwScheduleDataGrid1.CurrentCell == null)
      {
        btnDeleteSchedule.Enabled = false;
        btnEditSchedule.Enabled = false;
      }
      else
      {
        btnDeleteSchedule.Enabled = true;
        btnEditSchedule.Enabled = true;
      }
    }

    private void mlwScheduleDataGrid1_DoubleClick(object sender, System.EventArgs e)
    {
      try
      {
        // Column 0 of the current row holds the schedule ID. Its text is converted to an int and
        // passed to UpdateSchedule. A RowIndex of -1 means no row.
        if(mlwScheduleDataGrid1.CurrentCell.RowIndex != -1)
          UpdateSchedule(Convert.ToInt32(mlwScheduleDataGrid1.CurrentRow.Cells[0].Value.ToString()));
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    private void btnAddSchedule_Click(object sender, System.EventArgs e)
    {
      AddSchedule();
    }

    private void btnEditSchedule_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Same lookup as the double-click handler, so both paths edit the same schedule.
        if(mlwScheduleDataGrid1.CurrentCell.RowIndex != -1)
          UpdateSchedule(Convert.ToInt32(mlwScheduleDataGrid1.CurrentRow.Cells[0].Value.ToString()));
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    private void btnDeleteSchedule_Click(object sender, System.EventArgs e)
    {
      MLWScTaskClass objScTask = null;
      DialogResult retVal;
      try
      {
        if(mlwScheduleDataGrid1.CurrentCell.RowIndex == -1)
          return;

        int iSelIndex =  mlwScheduleDataGrid1.CurrentCell.RowIndex;
        // The schedule ID comes from column 0 and the name from column 1 of the current row.
        int iID = Convert.ToInt32(Convert.ToInt32(mlwScheduleDataGrid1.CurrentRow.Cells[0].Value.ToString()));
        string sName = mlwScheduleDataGrid1.CurrentRow.Cells[1].Value.ToString();

        // The default button is Yes (Button1), so Enter confirms the deletion; only an explicit No
        // cancels.
        retVal = MessageBox.Show("スケジュールID : " + iID.ToString() + " を削除しますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        if(retVal == DialogResult.No) return;

        objScTask = new MLWScTaskClass();
        // DeleteScXMLs removes the schedule by ID. The grid is reloaded with
        // ShowScheduleList(false) after both failure and success, so it shows what actually
        // remains.
        if(!objScTask.DeleteScXMLs(iID))
        {
          MessageBox.Show("スケジュールの削除に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Stop);
          ShowScheduleList( false );
          return;
        }

        MessageBox.Show("削除しました。", "完了", MessageBoxButtons.OK, MessageBoxIcon.Information);
        ShowScheduleList( false );
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
      return;
    }

    private void lvSchedule_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
    }

    private void scheduleListMenuAdd_Click(object sender, System.EventArgs e)
    {
      // The context-menu items forward to the button handlers, so they share the same row checks
      // and confirmation.
      btnAddSchedule_Click(sender,e);
    }

    private void scheduleListMenuEdit_Click(object sender, System.EventArgs e)
    {
      btnEditSchedule_Click(sender,e);
    }

    private void scheduleListMenuDelete_Click(object sender, System.EventArgs e)
    {
      btnDeleteSchedule_Click(sender,e);
    }

    private void scheduleListMenu_Popup(object sender, System.EventArgs e)
    {
    }

    private void btnEditSchedule_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      btnEditScheduleHelper.CustomButtonPaint(e,true);
    }

    private void btnDeleteSchedule_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      btnDeleteScheduleHelper.CustomButtonPaint(e,true);
    }

    private void btnAddSchedule_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      btnAddScheduleHelper.CustomButtonPaint(e,true);
    }

    private void cmbSystemGroup_SelectionChangeCommitted(object sender, System.EventArgs e)
    {
      // The progress bar is visible only during the synchronous part. The finally block hides it
      // as soon as the new thread has started, not when the fetch ends.
      prgStatus.Value = 0;
      prgStatus.Visible = true;

      try
      {
        //***非同期処理に対する同期処理
        CheckPridazoEnvironment();
        // A running fetch must finish before SystemGroup and BaseYear change, because
        // GetPridazoDBInfo reads them on the background thread. Join blocks the UI thread until
        // then.
        if(BackGroundThread != null && BackGroundThread.IsAlive)
          BackGroundThread.Join();//***ここで待機
        //***

        ClsBaseForm = (MLWSSSBaseFormClass)this.ParentForm;
        BackGroundThread = null;
        // Indexes 0–4 map to the five system classes in combo order. Any other index leaves
        // SystemGroup as it was.
        switch(cmbSystemGroup.SelectedIndex)
        {
          case 0:
            SystemGroup = MLWPridazoDatabaseClass.SystemClassified.Medical;
            break;
          case 1:
            SystemGroup = MLWPridazoDatabaseClass.SystemClassified.Health;
            break;
          case 2:
            SystemGroup = MLWPridazoDatabaseClass.SystemClassified.Care;
            break;
          case 3:
            SystemGroup = MLWPridazoDatabaseClass.SystemClassified.Dispense;
            break;
          case 4:
            SystemGroup = MLWPridazoDatabaseClass.SystemClassified.ReceiptCheck;
            break;
        }
        // A new system group resets the year selector to entry 0, so BaseYear becomes 0 below,
        // meaning all years.
        cmbBaseYear.SelectedIndex = 0;

        //全て(0)は常に取得しない
        BaseYear = (cmbBaseYear.SelectedIndex == 0 ? 0 : Convert.ToInt32(cmbBaseYear.SelectedItem));

        // Each fetch needs a new Thread object, because a finished thread cannot be started again.
        // GetPridazoDBInfo runs with the SystemGroup and BaseYear just set.
        BackGroundThread = new Thread(new ThreadStart(GetPridazoDBInfo));
        BackGroundThread.Start();
      }
      catch(ThreadAbortException Err)
      {
        // A ThreadAbortException is caught here and dropped without a message.
        string s = Err.Message;
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
      finally
      {
        prgStatus.Visible = false;
        lvPridazoCommonInfo.Focus();
      }
    }

    private void cmbBaseYear_SelectionChangeCommitted(object sender, System.EventArgs e)
    {
      prgStatus.Value = 0;
      prgStatus.Visible = true;

      try
      {
        // Entry 0 is the "all" item and maps to 0. Any other entry is parsed as a year, for
        // example "2010" becomes 2010.
        BaseYear = (cmbBaseYear.SelectedIndex == 0 ? 0 : Convert.ToInt32(cmbBaseYear.SelectedItem));

        //***非同期処理に対する同期処理
        CheckPridazoEnvironment();
        if(BackGroundThread != null && BackGroundThread.IsAlive)
          BackGroundThread.Join();//***ここで待機
        //***

        BackGroundThread = null;

        // BaseYear is set again from the same selection after the wait.
        if(cmbBaseYear.SelectedIndex == 0)
          BaseYear = 0;
        else
          BaseYear = Convert.ToInt32(cmbBaseYear.SelectedItem);

        BackGroundThread = new Thread(new ThreadStart(GetPridazoDBInfo));
        BackGroundThread.Start();
      }
      catch(ThreadAbortException Err)
      {
        string s = Err.Message;
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
      finally
      {
        prgStatus.Visible = false;
        lvPridazoCommonInfo.Focus();
      }
    }

    private void chkStopDataBase_CheckedChanged(object sender, System.EventArgs e)
    {
      try
      {
        // The flag is held as the string "1" or "0"; chkStopDataBase_Leave writes it with
        // UpdateEnvSetting.
        CldObject04.PRIDAZOSystemFlag = chkStopDataBase.Checked ? "1" : "0";
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    private void btnPridazoDataBaseSettingOption_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Toggles the option panel. The arrow shows whether the panel is open. "&O" keeps Alt+O as
        // the access key in both states.
        if(pnlPridazoDataBaseSettingOption.Visible)
        {
          btnPridazoDataBaseSettingOption.Text = "オプション(&O) ≫";
          pnlPridazoDataBaseSettingOption.Visible = false;
        }
        else
        {
          btnPridazoDataBaseSettingOption.Text = "オプション(&O) ≪";
          pnlPridazoDataBaseSettingOption.Visible = true;
        }
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    private void lvPridazoCommonInfo_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      try
      {
        // ItemCheck fires before the item's Checked state changes, so CheckedItems.Count still
        // holds the old count. iCnt corrects it by −1 when the item is being unchecked and +1 when
        // it is being checked. With 3 of 10 checked, checking another item shows "選択件数 : 4/10".
        int iCnt = (lvPridazoCommonInfo.Items[e.Index].Checked ? -1 : 1);
        lblPridazoCommonInfoCheckedItem.Text = string.Format("選択件数 : {0}/{1}",(lvPridazoCommonInfo.CheckedItems.Count + iCnt),lvPridazoCommonInfo.Items.Count);
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    /// <summary>
    /// 列ヘッダのクリックイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void lvPridazoCommonInfo_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
    {
    }

    /// <summary>
    /// 「自動登録するかどうかフラグ」の変更
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void chkAutoAdd_CheckedChanged(object sender, System.EventArgs e)
    {
      try
      {
        // AutoAdd is written by chkAutoAdd_Leave through UpdatePridazoDatabaseSetting, not through
        // UpdateEnvSetting like the other check boxes.
        CldObject04.AutoAdd = chkAutoAdd.Checked;
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    private void chkStopDataBase_Leave(object sender, System.EventArgs e)
    {
      try
      {
        if(!CldObject04.UpdateEnvSetting())
          ShowException(CldObject04.LastErrorMessage);
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    private void chkAutoAdd_Leave(object sender, System.EventArgs e)
    {
      try
      {
        if(!CldObject04.UpdatePridazoDatabaseSetting())
          ShowException(CldObject04.LastErrorMessage);
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    /// <summary>
    /// 集計年度のセレクタが変更された際に、セレクタ横のメッセージを全のとき「超過分」のときのみ表示するようにする
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void cmbBaseYear_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      try
      {
        // The note beside the selector shows only for a specific year; it is hidden for the "all"
        // entry at index 0.
        this.lblYear.Visible = (cmbBaseYear.SelectedIndex == 0) ? false : true;
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
    }

    /// <summary>
    /// 「バックアップ対象にする」ボタンをクリックした際、確認ダイアログを表示する
    /// </summary>
    /// <remarks>
    /// 2012/09/21
    /// </remarks>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnSetBackupTarget_Click(object sender, System.EventArgs e)
    {
      // The default button is No (Button2), so pressing Enter without choosing does not start the
      // save.
      if(MessageBox.Show(
        "現在の PRIDAZO データベース情報を保存しますか？",
        Application.ProductName,
        MessageBoxButtons.YesNo,
        MessageBoxIcon.Question,
        MessageBoxDefaultButton.Button2) == DialogResult.No)
        return;

      //追加 Jan.2.2007
      ClsBaseForm = (MLWSSSBaseFormClass)this.ParentForm;

      prgStatus.Value = 0;
      prgStatus.Visible = true;

      lvPridazoCommonInfo.Focus();

      try
      {
        // Unlike the combo handlers, this aborts a running fetch instead of waiting for it, so a
        // half-done GetPridazoDBInfo can be cut off before the save starts.
        if (BackGroundThread != null)
          BackGroundThread.Abort();

        BackGroundThread = null;

        // SetPridazoDBInfo runs on BackGroundThread. A later combo change therefore waits for this
        // save through its Join before fetching again.
        BackGroundThread = new Thread(new ThreadStart(SetPridazoDBInfo));

        BackGroundThread.Start();
      }
      catch(ThreadAbortException Err)
      {
        string s = Err.Message;
      }
      catch(System.Exception Err)
      {
        ShowException(Err.Message);
      }
      finally
      {
        prgStatus.Visible = false;
      }

    }

    private void chkServiceNxj_CheckedChanged(object sender, System.EventArgs e)
    {
      try
      {
        // Each service box drives its paired trash box: the trash box is enabled only while the
        // service box is checked, and it takes the same checked state. Clearing the service box
        // therefore also clears and disables the trash box. The five handlers below repeat this
        // for their own pairs.
        chkTrashNxj.Enabled = chkServiceNxj.Checked;
        chkTrashNxj.Checked = chkServiceNxj.Checked;
      }
      catch(System.Exception Err)
      {
        // The message box caption is the name of the method that raised the exception, taken from
        // TargetSite.
        MessageBox.Show(Err.Message, Err.TargetSite.Name, MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
    }

    private void chkServiceNxk_CheckedChanged(object sender, System.EventArgs e)
    {

      try
      {
        chkTrashNxk.Enabled = chkServiceNxk.Checked;
        chkTrashNxk.Checked = chkServiceNxk.Checked;
      }
      catch(System.Exception Err)
      {
        MessageBox.Show(Err.Message, Err.TargetSite.Name, MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
    }

    private void chkServiceNxi_CheckedChanged(object sender, System.EventArgs e)
    {

      try
      {
        chkTrashNxi.Enabled = chkServiceNxi.Checked;
        chkTrashNxi.Checked = chkServiceNxi.Checked;
      }
      catch(System.Exception Err)
      {
        MessageBox.Show(Err.Message, Err.TargetSite.Name, MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
    }

    private void chkServiceNxt_CheckedChanged(object sender, System.EventArgs e)
    {

      try
      {
        chkTrashNxt.Enabled = chkServiceNxt.Checked;
        chkTrashNxt.Checked = chkServiceNxt.Checked;
      }
      catch(System.Exception Err)
      {
        MessageBox.Show(Err.Message, Err.TargetSite.Name, MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
    }

    private void chkServiceTxp_CheckedChanged(object sender, System.EventArgs e)
    {

      try
      {
        chkTrashTxp.Enabled = chkServiceTxp.Checked;
        chkTrashTxp.Checked = chkServiceTxp.Checked;
      }
      catch(System.Exception Err)
      {
        MessageBox.Show(Err.Message, Err.TargetSite.Name, MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
    }

    private void chkServiceTxdx_CheckedChanged(object sender, System.EventArgs e)
    {

      try
      {
        chkTrashTxdx.Enabled = chkServiceTxdx.Checked;
        chkTrashTxdx.Checked = chkServiceTxdx.Checked;
      }
      catch(System.Exception Err)
      {
        MessageBox.Show(Err.Message, Err.TargetSite.Name, MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
    }
		#region Notify
		private void EMailControl_Enter(object sender, System.EventArgs e)
		{
			try
			{
				BackColorChangeEvent((Control)sender,true);
				// For text boxes, the text on entry is kept in PreChangeText; other controls only
				// get the highlight.
				if(sender is TextBox)
					PreChangeText = ((TextBox)sender).Text;
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void EMailControl_Leave(object sender, System.EventArgs e)
		{
			try
			{
				// Only text boxes lose the highlight here. The e-mail settings are saved for every
				// control that uses this handler, check boxes included.
				if(sender is TextBox) BackColorChangeEvent((Control)sender,false);
				if(!CldObject04.UpdateEMailSetting())
				{
					MessageBox.Show(
						CldObject04.LastErrorMessage,
						Application.ProductName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Stop);
				}
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void chkEMailUse_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				CldObject04.EMailUse = chkEMailUse.Checked;
				// Saves at once by calling EMailControl_Leave. The sender is the check box, so no
				// back-color change happens there.
				EMailControl_Leave(sender,e);
				this.txtEMailAddress.Enabled	= chkEMailUse.Checked;
				this.btnEMailTest.Enabled		= chkEMailUse.Checked;
				// These defaults are applied after the save above. Each Checked value that
				// actually changes raises that box's CheckedChanged, which updates the flags in
				// memory until UpdateEMailSetting next runs. Turning the option off only disables
				// the controls and keeps their checked states.
				this.chkLogViewFlag.Enabled	= chkEMailUse.Checked; if(this.chkEMailUse.Checked) this.chkLogViewFlag.Checked = true;
				this.cmbLinkDay.Enabled		= chkEMailUse.Checked;
				this.chkEMailFlagBackupComplete.Enabled		= chkEMailUse.Checked;
				this.chkEMailFlagBackupError.Enabled		= chkEMailUse.Checked;
				this.chkEMailFlagWarning.Enabled			= chkEMailUse.Checked; if(this.chkEMailUse.Checked) this.chkEMailFlagWarning.Checked = false;
				this.chkEMailFlagNews.Enabled						= chkEMailUse.Checked;
				this.chkEMailFlagUnExec.Enabled					= chkEMailUse.Checked; if(this.chkEMailUse.Checked) this.chkEMailFlagUnExec.Checked = true;
				this.txtEMailUnExecTerm.Enabled					= chkEMailUse.Checked;
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void txtEMailAddress_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The address is copied on every keystroke. btnEMailTest_Click saves it before
				// sending a test.
				CldObject04.EMailAddress = this.txtEMailAddress.Text;
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void chkLogViewFlag_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				CldObject04.EMailLogViewFlag = chkLogViewFlag.Checked;
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void txtLinkTime_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void txtLinkTime_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}

		private void chkEMailFlagBackupComplete_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(chkEMailFlagBackupComplete.Checked)
					CldObject04.EMailRecieveFlags |= MLWMailMessageDataClass.TypeFlagBackupCompleted;
				else
				{
					// int.MaxValue has bits 0–30 set. XOR with the type flag clears that one bit,
					// and AND applies the mask, keeping the other low bits. For example, flags 13
					// (1101) with a flag of 4 (0100) give a mask ending in 1011 and a result of 9
					// (1001). Setting uses OR, so checking twice leaves the bit set once.
					int iTypeFlag = int.MaxValue;
					iTypeFlag ^= MLWMailMessageDataClass.TypeFlagBackupCompleted;
					CldObject04.EMailRecieveFlags &= iTypeFlag;
				}
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void chkEMailFlagBackupError_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// This box covers two message types, so BackupError and PreBackupError are set or
				// cleared together.
				if(chkEMailFlagBackupError.Checked)
					CldObject04.EMailRecieveFlags |= (MLWMailMessageDataClass.TypeFlagBackupError|MLWMailMessageDataClass.TypeFlagPreBackupError);
				else
				{
					int iTypeFlag = int.MaxValue;
					iTypeFlag ^= (MLWMailMessageDataClass.TypeFlagBackupError|MLWMailMessageDataClass.TypeFlagPreBackupError);
					CldObject04.EMailRecieveFlags &= iTypeFlag;
				}
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void chkEMailFlagWarning_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Same set-or-clear pattern for the capacity-warning bit.
				if(chkEMailFlagWarning.Checked)
					CldObject04.EMailRecieveFlags |= MLWMailMessageDataClass.TypeFlagCapacityWarning;
				else
				{
					int iTypeFlag = int.MaxValue;
					iTypeFlag ^= MLWMailMessageDataClass.TypeFlagCapacityWarning;
					CldObject04.EMailRecieveFlags &= iTypeFlag;
				}
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void chkEMailFlagNews_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Same set-or-clear pattern for the news bit.
				if(chkEMailFlagNews.Checked)
					CldObject04.EMailRecieveFlags |= MLWMailMessageDataClass.TypeFlagNews;
				else
				{
					int iTypeFlag = int.MaxValue;
					iTypeFlag ^= MLWMailMessageDataClass.TypeFlagNews;
					CldObject04.EMailRecieveFlags &= iTypeFlag;
				}
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void btnEMailTest_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The current settings are saved before the test, so the send uses what is on
				// screen; a failed save stops the test. Then come the empty-address check, a
				// confirmation that defaults to No, and EMailSendTest to the typed address.
				if(!CldObject04.UpdateEMailSetting())
				{
					MessageBox.Show(
						CldObject04.LastErrorMessage,
						Application.ProductName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Stop);
					return;
				}
				if(txtEMailAddress.Text.Length == 0)
				{
					MessageBox.Show("メールアドレスを入力してください。",
						Application.ProductName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					return;
				}
				if(MessageBox.Show(string.Format("{0} 宛てにメール送信テストを行います。\nよろしいですか？",this.txtEMailAddress.Text),
					Application.ProductName,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2) != DialogResult.Yes)
					return;


				if(!CldObject04.EMailSendTest(this.txtEMailAddress.Text))
				{
					MessageBox.Show("メールの送信に失敗しました。",
						Application.ProductName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Stop);
					return;
				}

				MessageBox.Show("メールの送信を行いました。\nご利用のメールソフトにて確認してください。",
					Application.ProductName,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void lkbMailHelpLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Opens HELP\MailSetting.pdf in the install folder through the shell, so the
				// program associated with PDF files shows it. A missing file or missing
				// association ends in ShowException.
				Process.Start(Path.Combine(ClsBaseInfo.GetInstallPath(),@"HELP\MailSetting.pdf"));
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void chkEMailFlagUnExec_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Same set-or-clear pattern for the not-executed warning bit.
				if(chkEMailFlagUnExec.Checked)
					CldObject04.EMailRecieveFlags |= MLWMailMessageDataClass.TypeFlagUnExec;
				else
				{
					int iTypeFlag = int.MaxValue;
					iTypeFlag ^= MLWMailMessageDataClass.TypeFlagUnExec;
					CldObject04.EMailRecieveFlags &= iTypeFlag;
				}
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void txtEMailUnExecTerm_Leave(object sender, System.EventArgs e)
		{
			try
			{
				// Normalizes the entry before saving. An empty box becomes
				// DefaultEMailUnExecWarnTerm. Leading zeros are dropped while more than one digit
				// remains, so "007" becomes "7" and "000" becomes "0". Each Text assignment raises
				// TextChanged, which copies the adjusted number into EMailUnExecWarnTerm.
				this.txtEMailUnExecTerm.Text = this.txtEMailUnExecTerm.Text == string.Empty
					? Convert.ToString(CldObject04.DefaultEMailUnExecWarnTerm)
					: this.txtEMailUnExecTerm.Text;
				if(this.txtEMailUnExecTerm.Text.Length != 1)
					while(this.txtEMailUnExecTerm.Text.Length > 1 && this.txtEMailUnExecTerm.Text.StartsWith("0"))
						this.txtEMailUnExecTerm.Text = this.txtEMailUnExecTerm.Text.Remove(0,1);
				// Clamps to EMailUnExecWarnTerm_Lower..Upper: a smaller number is replaced by the
				// lower bound and a larger one by the upper bound, so the saved term is always
				// inside that range.
				this.txtEMailUnExecTerm.Text = Convert.ToInt32(this.txtEMailUnExecTerm.Text) < CldObject04.EMailUnExecWarnTerm_Lower
					? Convert.ToString(CldObject04.EMailUnExecWarnTerm_Lower)
					: this.txtEMailUnExecTerm.Text;
        this.txtEMailUnExecTerm.Text = Convert.ToInt32(this.txtEMailUnExecTerm.Text) > CldObject04.EMailUnExecWarnTerm_Upper
          ? Convert.ToString(CldObject04.EMailUnExecWarnTerm_Upper)
					: this.txtEMailUnExecTerm.Text;

				if(sender is TextBox) BackColorChangeEvent((Control)sender,false);
				// Runs after the clamping, so the value written is the adjusted one.
				if(!CldObject04.UpdateEMailSetting())
				{
					MessageBox.Show(
						CldObject04.LastErrorMessage,
						Application.ProductName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Stop);
				}
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void txtEMailUnExecTerm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				// Same digits-and-Backspace filter as the restart delay box.
				if(e.KeyChar >= '0' && e.KeyChar <= '9' ||
					e.KeyChar == System.Convert.ToChar(System.Windows.Forms.Keys.Back))
					return;

				e.Handled = true;
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void txtEMailUnExecTerm_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// An empty box stores the default term while the user types, so the property is
				// never left without a value mid-edit.
				CldObject04.EMailUnExecWarnTerm = (txtEMailUnExecTerm.Text != string.Empty ? Convert.ToInt32(txtEMailUnExecTerm.Text) : CldObject04.DefaultEMailUnExecWarnTerm);
			}
			catch(System.Exception Err)
			{
				ShowException(Err.Message);
			}
		}

		private void btnEMailTest_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			btnEMailTestHelper.CustomButtonPaint(e,true);
		}
		#endregion

		#region 除外拡張子設定
		/// <summary>
		/// 詳細ボタンを使用可能化/バックアップファイルの拡張子フィルタフラグは詳細ボタンの利用可否に依存するので自動設定
		/// </summary>
		private void chkExceptExtention_CheckedChanged(object sender, System.EventArgs e)
		{
			// FilterExt follows the box, and the detail button is usable only while the extension
			// filter is on.
			CldObject04.FilterExt = this.chkExceptExtention.Checked;
			this.btnExceptExtentionDetail.Enabled = chkExceptExtention.Checked;
		}

		private void chkExceptExtention_Leave(object sender, System.EventArgs e)
		{
			// No try/catch here. A failed environment save is shown through ShowException with
			// LastErrorMessage.
			if(!CldObject04.UpdateEnvSetting())
			{
				ShowException(CldObject04.LastErrorMessage);
				return;
			}
		}

		private void btnExceptExtentionDetail_Click(object sender, System.EventArgs e)
		{
			MLWDialogControl53Class objDialog = null;
			try
			{
				// Opens the filter dialog in extension mode. Its result is not examined here, and
				// the finally block disposes it on every path.
				objDialog = new MLWDialogControl53Class(MLWFundamentalFSClass.FilterMode.EXT);
				objDialog.ShowDialog(this);
			}
			catch(System.Exception Err)
			{
				MessageBox.Show(Err.Message,"エラー",MessageBoxButtons.OK,MessageBoxIcon.Stop);
				return;
			}
			finally
			{
				if(objDialog != null)
					objDialog.Dispose();
			}
		}
    #endregion
    #endregion
  }
}
