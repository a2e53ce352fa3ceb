/*
 * Moves settings between the CldObject04 settings object and the controls of a multi-tab settings
 * panel, and supplies helpers for the backup-folder tree, the schedule grid and tab-button
 * styling. SetDefault copies stored values into the controls for one tab or all tabs, while the
 * per-control Leave handlers, called one at a time or in bulk by UpdateSettingData, write edits
 * back. The backup tree lists fixed and network drives with their first-level folders.
 * NodeRecursiveSearch turns checked nodes into paths in the shared directoryList field, and
 * RecursiveExpand turns such paths back into checked nodes. The backupDirectories field is filled
 * by GetBackupDirectories and reused by ParentMark. Most failures are reported through
 * ShowException as a message box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.Forms.CommonControl;
using PRIDAZO.AlnoRo.Library;

namespace PRIDAZO.AlnoRo.Controls
{
    public partial class MLWChildControl04Class : UserControl
    {
        private void chkExceptRegularExp_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is stored in the settings object at once, but it is only persisted when the
            // checkbox loses focus and its Leave handler runs.
            this.CldObject04.FilterRegExp = this.chkExceptRegularExp.Checked;
            this.btnExceptRegularExpDetail.Enabled = this.chkExceptRegularExp.Checked;
        }

        private void chkExceptRegularExp_Leave(object sender, EventArgs e)
        {
            // UpdateEnvSetting returns true when the settings were saved; on false the object's
            // LastErrorMessage explains why and is shown to the user.
            if (this.CldObject04.UpdateEnvSetting())
            {
                return;
            }
            this.ShowException(this.CldObject04.LastErrorMessage);
        }

        private void btnExceptRegularExpDetail_Click(object sender, EventArgs e)
        {
            // The variable is declared outside the try so the finally block can dispose it. It
            // stays null if the constructor throws, which is why the finally checks for null.
            MLWDialogControl53Class mlwdialogControl53Class = null;
            try
            {
                // The dialog is opened in regular-expression filter mode and shown modally, so
                // this handler blocks until it closes.
                mlwdialogControl53Class = new MLWDialogControl53Class(MLWFundamentalFSClass.FilterMode.RegExpMode);
                mlwdialogControl53Class.ShowDialog(this);
            }
            catch (Exception ex)
            {
                // A failure to build or show the dialog is reported with a fixed caption rather
                // than the product name that ShowException uses.
                MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                if (mlwdialogControl53Class != null)
                {
                    mlwdialogControl53Class.Dispose();
                }
            }
        }

        private void btnExceptExtentionDetail_Paint(object sender, PaintEventArgs e)
        {
            // Both detail buttons are drawn by their own helper objects; the true argument is
            // passed the same way for each.
            this.btnExceptExtentionDetailHelper.CustomButtonPaint(e, true);
        }

        private void btnExceptRegularExpDetail_Paint(object sender, PaintEventArgs e)
        {
            this.btnExceptRegularExpDetailHelper.CustomButtonPaint(e, true);
        }

        /// <summary>
        /// Copies stored settings into the controls of one tab, or of every tab when tabType is
        /// All. The event arguments are only forwarded to the Leave handlers that the extension
        /// section calls. The drive-check checkbox and the environment check at the end run for
        /// every tabType.
        /// </summary>
        private void SetDefault(object sender, EventArgs e, MLWChildControl04Class.TabControlType tabType = MLWChildControl04Class.TabControlType.All)
        {
            try
            {
                if (tabType == MLWChildControl04Class.TabControlType.All || tabType == MLWChildControl04Class.TabControlType.ConnectSetting)
                {
                    // An empty serial code leaves the four serial boxes as they are.
                    if (this.CldObject04.SerialCode != string.Empty)
                    {
                        // The serial is split into four 4-character groups at offsets 0, 4, 8 and
                        // 12, so a 16-character code fills all four boxes.
                        this.txtSerial1.Text = this.CldObject04.SerialCode.Substring(0, 4);
                        this.txtSerial2.Text = this.CldObject04.SerialCode.Substring(4, 4);
                        this.txtSerial3.Text = this.CldObject04.SerialCode.Substring(8, 4);
                        this.txtSerial4.Text = this.CldObject04.SerialCode.Substring(12, 4);
                    }
                    // SSL is stored as an integer, and only the value 1 counts as on.
                    this.chkSSLUse.Checked = (this.CldObject04.SSL == 1);
                    this.txtSplit.Text = Convert.ToString(this.CldObject04.Split);
                    this.txtCommit.Text = Convert.ToString(this.CldObject04.Commit);
                    this.txtRetry.Text = Convert.ToString(this.CldObject04.Retry);
                    this.txtGuiRetry.Text = Convert.ToString(this.CldObject04.GUIRetry);
                    this.txtTimeOut.Text = Convert.ToString(this.CldObject04.TimeOut);
                    this.txtInterval.Text = Convert.ToString(this.CldObject04.Interval);
                    this.chkProxyUse.Checked = this.CldObject04.ProxyUse;
                    // Every proxy field is enabled or disabled to match the proxy checkbox. The
                    // browser-settings button reads the same ProxyUse value directly.
                    this.txtHost.Enabled = this.chkProxyUse.Checked;
                    this.txtHost.Text = this.CldObject04.Host;
                    this.txtPort.Enabled = this.chkProxyUse.Checked;
                    this.txtPort.Text = Convert.ToString(this.CldObject04.Port);
                    this.btnGetBrowserSetting.Enabled = this.CldObject04.ProxyUse;
                    this.txtProxyUser.Enabled = this.chkProxyUse.Checked;
                    this.txtProxyUser.Text = this.CldObject04.ProxyUserName;
                    this.txtProxyPassword.Enabled = this.chkProxyUse.Checked;
                    this.txtProxyPassword.Text = this.CldObject04.ProxyPassword;
                }
                if (tabType == MLWChildControl04Class.TabControlType.All || tabType == MLWChildControl04Class.TabControlType.BackupFolderSetting)
                {
                    // The tree is rebuilt from scratch on each call, so earlier nodes and check
                    // marks are discarded.
                    this.tvBackupSetting1.Nodes.Clear();
                    foreach (string text in this.CldObject04.GetLogicalDrives3())
                    {
                        try
                        {
                            // Backup directories are fetched again for every drive and stored in
                            // the shared field that ParentMark reads. A failure returns from all
                            // of SetDefault, so later sections, the drive-check checkbox and the
                            // environment check do not run.
                            if (!this.CldObject04.GetBackupDirectories(out this.backupDirectories))
                            {
                                MessageBox.Show(this.CldObject04.GetLastErrorMessage(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }
                            else
                            {
                                // Only fixed and network drives get a node. For any other drive
                                // type, continue moves on to the next drive.
                                switch (this.CldObject04.GetDriveTypeEx(text))
                                {
                                    case MLWChildLibrary04Class.DriveType.FixedDrive:
                                    case MLWChildLibrary04Class.DriveType.RemoteDrive:
                                        {
                                            // The node's key and text are the drive name plus a
                                            // backslash, for example "C:" becomes "C:\", so the
                                            // text can be used directly as a directory path below.
                                            TreeNode treeNode = this.tvBackupSetting1.Nodes.Add(text + "\\", text + "\\");
                                            treeNode.ImageKey = "01_backup_drive.png";
                                            if (this.CldObject04.GetDriveTypeEx(text) == MLWChildLibrary04Class.DriveType.RemoteDrive)
                                            {
                                                treeNode.ImageKey = "01_network_drive.png";
                                            }
                                            // The selected image is set to the same key so the
                                            // icon does not change when the node is selected.
                                            treeNode.SelectedImageKey = treeNode.ImageKey;
                                            treeNode.NodeFont = new Font(this.tvBackupSetting1.Font.Name, this.tvBackupSetting1.Font.Size, FontStyle.Regular);
                                            DirectoryInfo directoryInfo = new DirectoryInfo(treeNode.Text);
                                            if (directoryInfo.Exists)
                                            {
                                                // Only the first level of folders is loaded. Each
                                                // child is keyed by its full path and labelled with
                                                // its folder name.
                                                foreach (DirectoryInfo directoryInfo2 in directoryInfo.GetDirectories())
                                                {
                                                    treeNode.Nodes.Add(directoryInfo2.FullName, directoryInfo2.Name).Index.ToString();
                                                }
                                                treeNode.Expand();
                                                // Selection always goes to the first root node in
                                                // the tree, not to the drive that was just added.
                                                this.tvBackupSetting1.SelectedNode = this.tvBackupSetting1.Nodes[0];
                                            }
                                            break;
                                        }
                                    default:
                                        continue;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                if (tabType == MLWChildControl04Class.TabControlType.All || tabType == MLWChildControl04Class.TabControlType.PasswordSetting)
                {
                    // As with SSL, login protection is stored as an integer where only 1 means on.
                    this.chkUsePassword.Checked = (this.CldObject04.Login == 1);
                    this.btnChangePassword.Enabled = this.chkUsePassword.Checked;
                }
                if (tabType == MLWChildControl04Class.TabControlType.All || tabType == MLWChildControl04Class.TabControlType.ExtensionSetting)
                {
                    this.txtBeforeExecPath.Text = this.CldObject04.BeforeExecPath;
                    this.txtAfterExecPath.Text = this.CldObject04.AfterExecPath;
                    this.txtTempDir.Text = this.CldObject04.TempDir;
                    this.chkVersionCheck.Checked = this.CldObject04.VersionCheck;
                    this.chkRestartWebDAV.Checked = this.CldObject04.RestartWebDAV;
                    this.txtRestartDelayTime.Text = Convert.ToString(this.CldObject04.RestartDelayTime);
                    this.txtKeepGenerations.Text = Convert.ToString(this.CldObject04.KeepGenerations);
                    this.chkVerification.Checked = this.CldObject04.Verification;
                    // ArchiveMode is stored 1-based while the combo box index is 0-based, so a
                    // stored 1 selects the first item.
                    this.cmbArchiveMode.SelectedIndex = this.CldObject04.ArchiveMode - 1;
                    this.txtReportLineMax.Text = Convert.ToString(this.CldObject04.ReportLineMax);
                    this.txtReportSaveDateMax.Text = Convert.ToString(this.CldObject04.ReportSaveDateMax);
                    this.chkSkipUnfinish.Checked = this.CldObject04.SkipUnfinishFlag;
                    this.chkAutoShutdown.Checked = this.CldObject04.AutoShutdownFlag;
                    bool flag = false;
                    // The checkbox is only updated when ExistRunNotify reports that a stored value
                    // exists. Otherwise it keeps its current state.
                    if (this.ClsBaseInfo.ExistRunNotify(out flag))
                    {
                        this.chkRunNotify.Checked = flag;
                    }
                    // The same handlers the text boxes run on losing focus are invoked here, right
                    // after their text is loaded.
                    this.txtKeepGenerations_Leave(sender, e);
                    this.txtReportLineMax_Leave(sender, e);
                    this.txtReportSaveDateMax_Leave(sender, e);
                    this.BackColor = SystemColors.Control;
                }
                if (tabType == MLWChildControl04Class.TabControlType.All || tabType == MLWChildControl04Class.TabControlType.MailSetting)
                {
                    this.chkEMailUse.Checked = this.CldObject04.EMailUse;
                    this.txtEMailAddress.Text = this.CldObject04.EMailAddress;
                    this.chkLogViewFlag.Checked = this.CldObject04.EMailLogViewFlag;
                    // Stored hours are mapped to combo items: 24 to index 0, 120 to index 1 and
                    // 240 to index 2. Any other value, such as 72, falls back to index 1.
                    if (this.CldObject04.EMailLogViewTime == 24)
                    {
                        this.cmbLinkDay.SelectedIndex = 0;
                    }
                    else if (this.CldObject04.EMailLogViewTime == 120)
                    {
                        this.cmbLinkDay.SelectedIndex = 1;
                    }
                    else if (this.CldObject04.EMailLogViewTime == 240)
                    {
                        this.cmbLinkDay.SelectedIndex = 2;
                    }
                    else
                    {
                        this.cmbLinkDay.SelectedIndex = 1;
                    }
                    // EMailRecieveFlags is a bit mask. Each checkbox is on when its type flag's
                    // bit is set, so any combination of the five can be checked.
                    this.chkEMailFlagBackupComplete.Checked = ((this.CldObject04.EMailRecieveFlags & MLWMailMessageDataClass.TypeFlagBackupCompleted) != 0);
                    this.chkEMailFlagBackupError.Checked = ((this.CldObject04.EMailRecieveFlags & MLWMailMessageDataClass.TypeFlagBackupError) != 0);
                    this.chkEMailFlagWarning.Checked = ((this.CldObject04.EMailRecieveFlags & MLWMailMessageDataClass.TypeFlagCapacityWarning) != 0);
                    this.chkEMailFlagNews.Checked = ((this.CldObject04.EMailRecieveFlags & MLWMailMessageDataClass.TypeFlagNews) != 0);
                    this.chkEMailFlagUnExec.Checked = ((this.CldObject04.EMailRecieveFlags & MLWMailMessageDataClass.TypeFlagUnExec) != 0);
                    this.txtEMailUnExecTerm.Text = Convert.ToString(this.CldObject04.EMailUnExecWarnTerm);
                }
                if (tabType == MLWChildControl04Class.TabControlType.All || tabType == MLWChildControl04Class.TabControlType.ExceptSetting)
                {
                    this.chkExceptExtention.Checked = this.CldObject04.FilterExt;
                    this.btnExceptExtentionDetail.Enabled = this.chkExceptExtention.Checked;
                    this.chkExceptRegularExp.Checked = this.CldObject04.FilterRegExp;
                    this.btnExceptRegularExpDetail.Enabled = this.chkExceptRegularExp.Checked;
                }
                this.chkDriveCheck.Checked = this.CldObject04.DriveCheckFlg;
                // When the environment check fails, its error text is shown in a label and the
                // controls are disabled, leaving the panel read-only.
                if (!this.CldObject04.CheckPridazoAppEnvironment())
                {
                    this.lblNotInstalledMsg.Text = this.CldObject04.LastErrorMessage;
                    this.lblNotInstalledMsg.Visible = true;
                    this.DisableControls();
                    this.prgStatus.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the loading above ends the method and is shown in a message
                // box.
                this.ShowException(ex.Message);
            }
        }

        private void BackColorChangeEvent(Control TargetControl, bool IsEnterEvent)
        {
            try
            {
                // Entering a control tints it lavender; leaving it restores the standard window
                // background.
                TargetControl.BackColor = (IsEnterEvent ? Color.Lavender : SystemColors.Window);
            }
            catch (Exception ex)
            {
                this.ShowException(ex.Message);
            }
        }

        private void ShowException(string Message)
        {
            // Every error shown through this helper uses the application's product name as the
            // caption and the error icon.
            MessageBox.Show(Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Writes back only the fields of the currently selected tab by calling their Leave
        /// handlers in turn. The backup-folder, schedule and database tabs take no action here.
        /// </summary>
        public void UpdateSettingData()
        {
            try
            {
                // One EventArgs instance is shared by every handler call, and the control itself
                // is passed as the sender.
                EventArgs eventArgs = new EventArgs();
                if (this.SelectTab == MLWChildControl04Class.TabControlType.ConnectSetting)
                {
                    this.chkSSLUse_Leave(this, eventArgs);
                    this.txtSplit_Leave(this, eventArgs);
                    this.txtRetry_Leave(this, eventArgs);
                    this.txtTimeOut_Leave(this, eventArgs);
                    this.txtCommit_Leave(this, eventArgs);
                    this.txtGuiRetry_Leave(this, eventArgs);
                    this.txtInterval_Leave(this, eventArgs);
                    this.chkProxyUse_Leave(this, eventArgs);
                    this.txtHost_Leave(this, eventArgs);
                    this.txtPort_Leave(this, eventArgs);
                    this.txtProxyUser_Leave(this, eventArgs);
                    this.txtProxyUser_Leave(this, eventArgs);
                }
                else if (this.SelectTab == MLWChildControl04Class.TabControlType.ExtensionSetting)
                {
                    this.txtBeforeExecPath_Leave(this, eventArgs);
                    this.txtAfterExecPath_Leave(this, eventArgs);
                    this.txtTempDir_Leave(this, eventArgs);
                    this.chkVersionCheck_Leave(this, eventArgs);
                    this.chkRestartWebDAV_Leave(this, eventArgs);
                    this.txtRestartDelayTime_Leave(this, eventArgs);
                    this.txtKeepGenerations_Leave(this, eventArgs);
                    this.chkVerification_Leave(this, eventArgs);
                    this.txtReportLineMax_Leave(this, eventArgs);
                    this.txtReportSaveDateMax_Leave(this, eventArgs);
                }
                else if (this.SelectTab == MLWChildControl04Class.TabControlType.PasswordSetting)
                {
                    this.chkUsePassword_Leave(this, eventArgs);
                }
                else if (this.SelectTab == MLWChildControl04Class.TabControlType.MailSetting)
                {
                    this.EMailControl_Leave(this, eventArgs);
                }
                else if (this.SelectTab == MLWChildControl04Class.TabControlType.ExceptSetting)
                {
                    this.chkExceptExtention_Leave(this, eventArgs);
                    this.chkExceptRegularExp_Leave(this, eventArgs);
                }
            }
            catch (Exception ex)
            {
                this.ShowException(ex.Message);
            }
        }

        /// <summary>
        /// Raises the selected tab's button and then its picture. Because the picture is raised
        /// second, it ends up above the button in z-order. Tab types not listed change nothing.
        /// </summary>
        private void SelectButtonBringFront()
        {
            switch (this.SelectTab)
            {
                case MLWChildControl04Class.TabControlType.ConnectSetting:
                    this.btnConnectSetting.BringToFront();
                    this.picConnect.BringToFront();
                    return;
                case MLWChildControl04Class.TabControlType.BackupFolderSetting:
                    this.btnBackupSetting.BringToFront();
                    this.picBackup.BringToFront();
                    return;
                case MLWChildControl04Class.TabControlType.ExtensionSetting:
                    this.btnExtensionSetting.BringToFront();
                    this.picExtension.BringToFront();
                    return;
                case MLWChildControl04Class.TabControlType.ScheduleSetting:
                    this.btnScheduleSetting.BringToFront();
                    this.picSchedule.BringToFront();
                    return;
                case MLWChildControl04Class.TabControlType.PasswordSetting:
                    this.btnPasswordSetting.BringToFront();
                    this.picPassword.BringToFront();
                    return;
                case MLWChildControl04Class.TabControlType.PridazoDatabaseSetting:
                    this.btnPridazoServiceSetting.BringToFront();
                    this.picDataBase.BringToFront();
                    return;
                case MLWChildControl04Class.TabControlType.MailSetting:
                    this.btnMailSetting.BringToFront();
                    this.picMail.BringToFront();
                    return;
                case MLWChildControl04Class.TabControlType.ExceptSetting:
                    this.btnExceptSetting.BringToFront();
                    this.picException.BringToFront();
                    return;
                default:
                    return;
            }
        }

        private void TabStopFalse()
        {
            // Takes all eight tab-selector buttons out of the keyboard tab order.
            this.btnConnectSetting.TabStop = false;
            this.btnBackupSetting.TabStop = false;
            this.btnExtensionSetting.TabStop = false;
            this.btnScheduleSetting.TabStop = false;
            this.btnPasswordSetting.TabStop = false;
            this.btnPridazoServiceSetting.TabStop = false;
            this.btnMailSetting.TabStop = false;
            this.btnExceptSetting.TabStop = false;
        }

        /// <summary>
        /// Sets every descendant of node to the given check state, depth first, and resets each
        /// one's font to regular. A null node does nothing.
        /// </summary>
        private void ChildCheck(TreeNode node, bool check)
        {
            if (node != null)
            {
                foreach (TreeNode treeNode in node.Nodes)
                {
                    if (treeNode != null)
                    {
                        treeNode.Checked = check;
                        treeNode.NodeFont = new Font(this.tvBackupSetting1.Font.Name, this.tvBackupSetting1.Font.Size, FontStyle.Regular);
                        this.ChildCheck(treeNode, check);
                    }
                }
            }
        }

        /// <summary>
        /// Walks from node up to the root. While checking, each ancestor is bolded if the path
        /// below it is a backup target root; while unchecking, each ancestor is set back to
        /// regular. The walk ends at a node with no parent.
        /// </summary>
        private void ParentMark(TreeNode node, bool check)
        {
            if (node != null && node.Parent != null)
            {
                if (check)
                {
                    // Below a root node, FullPath doubles the backslash because the root text
                    // already ends in one. For example "C:\" joined with "Data" gives "C:\\Data",
                    // and the Replace turns it into "C:\Data".
                    string path = node.FullPath.Replace("\\\\", "\\");
                    // The backup directory list is loaded only if the field is still null. A load
                    // failure shows the error and stops the walk.
                    if (this.backupDirectories == null && !this.CldObject04.GetBackupDirectories(out this.backupDirectories))
                    {
                        this.ShowException(this.CldObject04.LastErrorMessage);
                        return;
                    }
                    if (this.CldObject04.IsBackupTaregetRootPath(this.backupDirectories, path))
                    {
                        node.Parent.NodeFont = new Font(this.tvBackupSetting1.Font.Name, this.tvBackupSetting1.Font.Size, FontStyle.Bold);
                    }
                }
                else
                {
                    node.Parent.NodeFont = new Font(this.tvBackupSetting1.Font.Name, this.tvBackupSetting1.Font.Size, FontStyle.Regular);
                }
                this.ParentMark(node.Parent, check);
            }
        }

        /// <summary>
        /// Adds to directoryList the path of each checked node whose parent is unchecked, so only
        /// the topmost checked folder of each branch is recorded. For example, if "C:\Data" and
        /// "C:\Data\A" are both checked, only "C:\Data" is added. The search still descends into
        /// every child.
        /// </summary>
        private void NodeRecursiveSearch(TreeNode TargetNode)
        {
            foreach (object obj in TargetNode.Nodes)
            {
                TreeNode treeNode = (TreeNode)obj;
                if (treeNode.Checked && !treeNode.Parent.Checked)
                {
                    this.directoryList.Add(treeNode.FullPath.Replace("\\\\", "\\"));
                }
                this.NodeRecursiveSearch(treeNode);
            }
        }

        /// <summary>
        /// Checks each child whose normalized path equals an entry in directoryList, then repeats
        /// for that child's children. Only nodes already in the tree can match, and the whole list
        /// is scanned again at each level.
        /// </summary>
        private void RecursiveExpand(TreeNode TargetNode)
        {
            for (int i = 0; i < this.directoryList.Count; i++)
            {
                string text = this.directoryList[i].ToString();
                foreach (object obj in TargetNode.Nodes)
                {
                    TreeNode treeNode = (TreeNode)obj;
                    // The path is compared exactly, case included, after the same backslash
                    // normalization used when the list was built.
                    if (text.CompareTo(treeNode.FullPath.Replace("\\\\", "\\")) == 0)
                    {
                        treeNode.Checked = true;
                        this.RecursiveExpand(treeNode);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the schedule grid from the stored schedules. A status label is shown instead of
        /// rows when the list cannot be read or when no schedules exist.
        /// </summary>
        private void ShowScheduleList(bool FirstFlag)
        {
            this.mlwScheduleDataGrid1.Rows.Clear();
            MLWScTaskClass mlwscTaskClass = new MLWScTaskClass();
            int scCount = mlwscTaskClass.GetScCount();
            if (scCount > 0)
            {
                // The array is sized from the count obtained just before, and GetScXMLs fills it
                // by reference.
                MLWScTaskClass.ScheduleList[] array = new MLWScTaskClass.ScheduleList[scCount];
                if (!mlwscTaskClass.GetScXMLs(ref array))
                {
                    // The label is reused to report that fetching the list failed, and the grid is
                    // left empty.
                    this.lblScheduleNoItem.Text = "リストの取得に失敗しました";
                    this.lblScheduleNoItem.Visible = true;
                    return;
                }
                this.lblScheduleNoItem.Visible = false;
                foreach (MLWScTaskClass.ScheduleList scheduleList in array)
                {
                    string text = string.Empty;
                    // A last-run time equal to DateTime.MinValue is shown as an empty cell; any
                    // other value is shown in its default string form.
                    if (scheduleList.LastExecTime != DateTime.MinValue)
                    {
                        DateTime lastExecTime = scheduleList.LastExecTime;
                        text = lastExecTime.ToString();
                    }
                    // Each row holds the schedule's ID, its comment and the last-run text, in that
                    // column order.
                    this.mlwScheduleDataGrid1.Rows.Add(new object[] { scheduleList.ID, scheduleList.Comment, text });
                }
                return;
            }
            // A count of zero or less shows the label with the no-schedules message.
            this.lblScheduleNoItem.Text = "スケジュールは設定されていません";
            this.lblScheduleNoItem.Visible = true;
        }
    }
}
