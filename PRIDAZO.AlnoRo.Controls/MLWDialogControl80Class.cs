/*
 * Shows the tasks held by the task manager and refreshes them once a second while the dialog is
 * open. Load connects through DlgObject80; the list is shown and the timer started only when that
 * succeeds, and bInitialized stops the abort and clear buttons from acting otherwise. Each refresh
 * rebuilds the whole list and keeps the selected task by the access key stored in each item's Tag.
 * Abort and clear send their request through the same object and then refresh at once. Errors from
 * polling go to the red label, and errors from button actions go to a message box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.Forms.CommonControl;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.SecureStorage.RemoteTaskManagerLibrary;

namespace PRIDAZO.AlnoRo.Controls
{
    /// <summary>
    /// タスクマネージャに登録されている処理（バックアップ・復元・メンテナンス）の状況を一覧表示し、
    /// 選択した処理の中断と、終了した処理の一覧からの消去を行うダイアログです。
    /// </summary>
    public class MLWDialogControl80Class : Form
    {
        /// <summary>
        /// One connection object for the form's lifetime, shared by loading, polling, abort and
        /// clear.
        /// </summary>
        private MLWDialogLibrary80Class DlgObject80 = new MLWDialogLibrary80Class();
        /// <summary>
        /// Result of Initialize in the Load handler; false makes btnAbort_Click and btnClear_Click
        /// return at once.
        /// </summary>
        private bool bInitialized;
        private ListView lvTask;
        private Label lblMessage;
        private Timer tmRefresh;
        private Panel pnlBottom;
        private Button btnAbort;
        private Button btnClear;
        private Button btnClose;
        private CustomButtonHelper btnAbortHelper;
        private CustomButtonHelper btnClearHelper;
        private CustomButtonHelper btnCloseHelper;

        public MLWDialogControl80Class()
        {
            InitializeComponent();
            new ListViewHelper().InitListView(lvTask,
                new List<string>() { "処理名", "状態", "進捗", "内容" },
                new List<int>() { 120, 80, 70, 290 },
                new List<int>() { 1, 0, 2, 1 });
            btnAbortHelper = new CustomButtonHelper(btnAbort);
            btnClearHelper = new CustomButtonHelper(btnClear);
            btnCloseHelper = new CustomButtonHelper(btnClose);
        }

        /// <summary>
        /// Applies the flat blue style to a bottom-panel button at height 13, anchored bottom right
        /// so it keeps its place when the dialog is resized.
        /// </summary>
        private static void SetButtonStyle(Button btn, string name, string text, int x, int width)
        {
            btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btn.BackColor = Color.FromArgb(24, 63, 124);
            btn.FlatAppearance.BorderSize = 0;
            btn.FlatStyle = FlatStyle.Flat;
            btn.Font = new Font("Meiryo UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            btn.ForeColor = Color.White;
            btn.Location = new Point(x, 13);
            btn.Name = name;
            btn.Size = new Size(width, 23);
            btn.Text = text;
            btn.UseVisualStyleBackColor = false;
        }

        /// <summary>
        /// MultiSelect is off on lvTask, so SelectedItems holds at most one item, which the
        /// handlers read as [0]; the timer ticks every 1000 ms once the Load handler starts it.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvTask = new ListView();
            this.lblMessage = new Label();
            this.tmRefresh = new Timer();
            this.pnlBottom = new Panel();
            this.btnAbort = new Button();
            this.btnClear = new Button();
            this.btnClose = new Button();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvTask
            // 
            this.lvTask.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvTask.HideSelection = false;
            this.lvTask.Location = new Point(16, 16);
            this.lvTask.MultiSelect = false;
            this.lvTask.Name = "lvTask";
            this.lvTask.Size = new Size(568, 200);
            this.lvTask.TabIndex = 0;
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMessage.ForeColor = Color.Red;
            this.lblMessage.Location = new Point(16, 222);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(568, 18);
            // 
            // tmRefresh
            // 
            this.tmRefresh.Interval = 1000;
            this.tmRefresh.Tick += new EventHandler(this.tmRefresh_Tick);
            // 
            // btnAbort, btnClear, btnClose
            // 
            SetButtonStyle(this.btnAbort, "btnAbort", "中断(&A)", 192, 80);
            this.btnAbort.Click += new EventHandler(this.btnAbort_Click);
            this.btnAbort.Paint += new PaintEventHandler(this.btnAbort_Paint);
            SetButtonStyle(this.btnClear, "btnClear", "終了した処理を消去(&D)", 278, 220);
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            this.btnClear.Paint += new PaintEventHandler(this.btnClear_Paint);
            SetButtonStyle(this.btnClose, "btnClose", "閉じる(&C)", 504, 80);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.btnClose.Paint += new PaintEventHandler(this.btnClose_Paint);
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = Color.White;
            this.pnlBottom.Controls.Add(this.btnAbort);
            this.pnlBottom.Controls.Add(this.btnClear);
            this.pnlBottom.Controls.Add(this.btnClose);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(600, 48);
            // 
            // MLWDialogControl80Class
            // 
            this.AutoScaleBaseSize = new Size(7, 16);
            this.BackColor = Color.White;
            this.ClientSize = new Size(600, 296);
            this.Controls.Add(this.lvTask);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pnlBottom);
            this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.MinimumSize = new Size(480, 240);
            this.Name = "MLWDialogControl80Class";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "処理の状況";
            this.Load += new EventHandler(this.MLWDialogControl80Class_Load);
            this.FormClosed += new FormClosedEventHandler(this.MLWDialogControl80Class_FormClosed);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void MLWDialogControl80Class_Load(object sender, EventArgs e)
        {
            // タスクマネージャへの接続
            bInitialized = DlgObject80.Initialize();
            // On failure the timer is never started, so the list stays empty and the label keeps
            // the error.
            if (!bInitialized)
            {
                lblMessage.Text = DlgObject80.GetLastErrorMessage();
                return;
            }
            ShowTaskList();
            tmRefresh.Start();
        }

        private void MLWDialogControl80Class_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops polling once the form is closed.
            tmRefresh.Stop();
        }

        private void tmRefresh_Tick(object sender, EventArgs e)
        {
            ShowTaskList();
        }

        /// <summary>
        /// タスクマネージャから処理の一覧を取得して表示します。選択中の処理は選択したままにします。
        /// </summary>
        private void ShowTaskList()
        {
            MSSSTaskManagerClientInfoSet TaskInfoSet = (MSSSTaskManagerClientInfoSet)DlgObject80.GetEntryTaskList();
            if (TaskInfoSet == null)
            {
                // The list is polled every second, so a failure is shown in the label, not in a box.
                lblMessage.Text = DlgObject80.GetLastErrorMessage();
                return;
            }
            lblMessage.Text = "";
            // The key is read before Clear because clearing drops the selection; it is null when
            // nothing is selected, so no row is reselected.
            string sSelectedKey = lvTask.SelectedItems.Count > 0 ? (string)lvTask.SelectedItems[0].Tag : null;
            // Suppresses redraw while all rows are replaced each second.
            lvTask.BeginUpdate();
            lvTask.Items.Clear();
            foreach (MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow row in TaskInfoSet.TaskClientInfoTable)
            {
                string sStatus = "待機中";
                string sProgress = "";
                // A typed row property throws on a database null, so IsNull is checked first.
                string sMessage = row.IsNull("LastErrorMessage") ? "" : row.LastErrorMessage;
                // Later progress rows overwrite earlier ones. The last row with ProgressMax above
                // 0 gives progress text such as "3 / 10", and the last row gives the message,
                // which replaces LastErrorMessage whenever any progress row exists.
                foreach (MSSSTaskManagerClientInfoSet.ProgressInfoTableRow progress in row.GetProgressInfoTableRows())
                {
                    if (progress.ProgressRunning) sStatus = progress.ProgreesAbortFlag ? "中断中" : "実行中";
                    if (progress.ProgressMax > 0) sProgress = string.Format("{0} / {1}", progress.ProgressNow, progress.ProgressMax);
                    sMessage = progress.ProgressTitle + " : " + progress.ProgressMessage;
                }
                // Later checks win: a row with both EndFlag and ErrorFlag shows エラー, and a false
                // StatusFlag shows 応答なし over all others.
                if (row.EndFlag) sStatus = "終了";
                if (row.ErrorFlag) sStatus = "エラー";
                if (!row.StatusFlag) sStatus = "応答なし";
                ListViewItem item = new ListViewItem(new string[] { row.ApplicationName, sStatus, sProgress, sMessage });
                // The access key identifies the task across refreshes and in the abort request.
                item.Tag = row.AccessKey;
                lvTask.Items.Add(item);
                item.Selected = row.AccessKey == sSelectedKey;
            }
            lvTask.EndUpdate();
        }

        /// <summary>
        /// [中断] ボタン：選択した処理に中断を指示します。
        /// </summary>
        private void btnAbort_Click(object sender, EventArgs e)
        {
            if (!bInitialized || lvTask.SelectedItems.Count == 0) return;
            // The key is read before the question box because the timer keeps rebuilding the list
            // while the box is open.
            string sKey = (string)lvTask.SelectedItems[0].Tag;
            if (MessageBox.Show(lvTask.SelectedItems[0].Text + " を中断しますか？", "確認", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;
            if (!DlgObject80.SetTaskAbortFlag(sKey, true))
            {
                MessageBox.Show(DlgObject80.GetLastErrorMessage(), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Refreshes at once rather than waiting for the next tick, so the new state shows
            // without delay.
            ShowTaskList();
        }

        /// <summary>
        /// [終了した処理を消去] ボタン
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            if (!bInitialized) return;
            // The request goes through DlgObject80; the list reloads here only on success, and the
            // next tick refreshes it either way.
            if (!DlgObject80.AllDeleteEndTaskInfo())
            {
                MessageBox.Show(DlgObject80.GetLastErrorMessage(), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ShowTaskList();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnAbort_Paint(object sender, PaintEventArgs e)
        {
            this.btnAbortHelper.CustomButtonPaint(e, true);
        }

        private void btnClear_Paint(object sender, PaintEventArgs e)
        {
            this.btnClearHelper.CustomButtonPaint(e, true);
        }

        private void btnClose_Paint(object sender, PaintEventArgs e)
        {
            this.btnCloseHelper.CustomButtonPaint(e, true);
        }
    }
}
