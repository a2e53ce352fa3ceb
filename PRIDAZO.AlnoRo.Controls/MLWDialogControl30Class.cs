/*
 * Registers a new backup schedule or edits an existing one. The parameterless constructor starts a
 * new schedule with ID -1, and the ID constructor makes Load read that schedule. The combo index
 * is cast straight to MLWDataBaseClass.ScheduleExecType, so TypeNames must follow that enum's
 * order; cmbType_SelectedIndexChanged shows only the inputs the chosen type uses. btnNext_Click
 * packs the inputs into a ScheduleList, with weekdays and months as bit masks. It then opens
 * MLWDialogControl31Class for the account and adds or updates the schedule with that account's
 * user and password.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.DataBaseLibrary;
using PRIDAZO.AlnoRo.Forms.CommonControl;
using PRIDAZO.AlnoRo.Library;

namespace PRIDAZO.AlnoRo.Controls
{
    /// <summary>
    /// バックアップのスケジュールの登録・編集ダイアログです。[次へ] でタスク登録アカウントの認証
    /// （MLWDialogControl31Class）へ進み、そこで OK となったらスケジュールを保存してタスクを登録します。
    /// </summary>
    public class MLWDialogControl30Class : Form
    {
        private static readonly string[] TypeNames = { "1回のみ", "日単位", "週単位", "月単位" };
        /// <summary>
        /// Index i is bit i of ExecWeek, starting at Sunday; for example, Monday and Wednesday give
        /// 2 + 8 = 10.
        /// </summary>
        private static readonly string[] WeekNames = { "日", "月", "火", "水", "木", "金", "土" };

        /// <summary>編集するスケジュールのID（新規登録の場合は -1）</summary>
        private int ScheduleID = -1;
        /// <summary>
        /// Carried from the loaded schedule back into the saved one; it stays MinValue for a new
        /// schedule.
        /// </summary>
        private DateTime LastExecTime = DateTime.MinValue;
        private Label lblComment;
        private TextBox txtComment;
        private Label lblType;
        private ComboBox cmbType;
        private Label lblStart;
        private DateTimePicker dtpDate;
        private DateTimePicker dtpTime;
        private Label lblInterval;
        private NumericUpDown nudInterval;
        private Label lblIntervalUnit;
        private CheckBox[] chkWeek = new CheckBox[7];
        /// <summary>
        /// Box i is month i + 1 and bit i of ExecMonth; for example, December alone gives 1
        /// &lt;&lt; 11 = 2048.
        /// </summary>
        private CheckBox[] chkMonth = new CheckBox[12];
        private Panel pnlBottom;
        private Button btnNext;
        private Button btnCancel;
        private CustomButtonHelper btnNextHelper;
        private CustomButtonHelper btnCancelHelper;

        /// <summary>新規登録</summary>
        public MLWDialogControl30Class()
        {
            InitializeComponent();
            btnNextHelper = new CustomButtonHelper(btnNext);
            btnCancelHelper = new CustomButtonHelper(btnCancel);
        }

        /// <summary>登録済みのスケジュールの編集</summary>
        public MLWDialogControl30Class(int ScheduleID) : this()
        {
            // Set after the chained constructor has built the controls; Load reads it only when
            // the form is shown.
            this.ScheduleID = ScheduleID;
            this.Text = "スケジュールの編集";
        }

        private Label NewLabel(string text, int x, int y)
        {
            Label lbl = new Label();
            lbl.AutoSize = true;
            lbl.Location = new Point(x, y);
            lbl.Text = text;
            this.Controls.Add(lbl);
            return lbl;
        }

        private static void SetButtonStyle(Button btn, string name, string text, int x)
        {
            btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btn.BackColor = Color.FromArgb(24, 63, 124);
            btn.FlatAppearance.BorderSize = 0;
            btn.FlatStyle = FlatStyle.Flat;
            btn.Font = new Font("Meiryo UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            btn.ForeColor = Color.White;
            btn.Location = new Point(x, 13);
            btn.Name = name;
            btn.Size = new Size(100, 23);
            btn.Text = text;
            btn.UseVisualStyleBackColor = false;
        }

        private void InitializeComponent()
        {
            this.txtComment = new TextBox();
            this.cmbType = new ComboBox();
            this.dtpDate = new DateTimePicker();
            this.dtpTime = new DateTimePicker();
            this.nudInterval = new NumericUpDown();
            this.pnlBottom = new Panel();
            this.btnNext = new Button();
            this.btnCancel = new Button();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // コメント・実行間隔・開始日時
            // 
            this.lblComment = NewLabel("コメント", 24, 27);
            this.txtComment.Location = new Point(120, 24);
            this.txtComment.MaxLength = 260;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new Size(320, 23);
            this.txtComment.TabIndex = 0;
            this.lblType = NewLabel("実行間隔", 24, 63);
            this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbType.Items.AddRange(TypeNames);
            this.cmbType.Location = new Point(120, 60);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new Size(120, 23);
            this.cmbType.TabIndex = 1;
            this.cmbType.SelectedIndexChanged += new EventHandler(this.cmbType_SelectedIndexChanged);
            this.lblStart = NewLabel("開始日時", 24, 99);
            this.dtpDate.Format = DateTimePickerFormat.Short;
            this.dtpDate.Location = new Point(120, 96);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new Size(120, 23);
            this.dtpDate.TabIndex = 2;
            this.dtpTime.CustomFormat = "HH:mm";
            this.dtpTime.Format = DateTimePickerFormat.Custom;
            this.dtpTime.Location = new Point(250, 96);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.ShowUpDown = true;
            this.dtpTime.Size = new Size(80, 23);
            this.dtpTime.TabIndex = 3;
            this.lblInterval = NewLabel("間隔", 24, 135);
            this.nudInterval.Location = new Point(120, 132);
            this.nudInterval.Maximum = 99;
            this.nudInterval.Minimum = 1;
            this.nudInterval.Name = "nudInterval";
            this.nudInterval.Size = new Size(60, 23);
            this.nudInterval.TabIndex = 4;
            this.lblIntervalUnit = NewLabel("", 186, 135);
            // 
            // 実行する曜日・月
            // 
            for (int i = 0; i < chkWeek.Length; i++)
            {
                chkWeek[i] = new CheckBox();
                chkWeek[i].Location = new Point(120 + i * 46, 168);
                chkWeek[i].Name = "chkWeek" + i;
                chkWeek[i].Size = new Size(44, 20);
                chkWeek[i].Text = WeekNames[i];
                this.Controls.Add(chkWeek[i]);
            }
            for (int i = 0; i < chkMonth.Length; i++)
            {
                chkMonth[i] = new CheckBox();
                chkMonth[i].Location = new Point(120 + (i % 6) * 56, 168 + (i / 6) * 24);
                chkMonth[i].Name = "chkMonth" + i;
                chkMonth[i].Size = new Size(54, 20);
                chkMonth[i].Text = (i + 1) + "月";
                this.Controls.Add(chkMonth[i]);
            }
            // 
            // btnNext, btnCancel
            // 
            SetButtonStyle(this.btnNext, "btnNext", "次へ(&N)", 262);
            this.btnNext.TabIndex = 0;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            this.btnNext.Paint += new PaintEventHandler(this.btnNext_Paint);
            SetButtonStyle(this.btnCancel, "btnCancel", "キャンセル(&C)", 370);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Paint += new PaintEventHandler(this.btnCancel_Paint);
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = Color.White;
            this.pnlBottom.Controls.Add(this.btnNext);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(482, 48);
            // 
            // MLWDialogControl30Class
            // 
            this.AcceptButton = this.btnNext;
            this.AutoScaleBaseSize = new Size(7, 16);
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(482, 272);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.dtpTime);
            this.Controls.Add(this.nudInterval);
            this.Controls.Add(this.pnlBottom);
            this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MLWDialogControl30Class";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "スケジュールの登録";
            this.Load += new EventHandler(this.MLWDialogControl30Class_Load);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 編集の場合は登録済みの内容を表示します。実行間隔の並びは ScheduleExecType の値の順です
        /// （Daily：1回のみ、Weekly：日単位、Appoint：曜日指定、Monthly：月単位。MLWScTaskClass.SetBackupTask2 の扱い）。
        /// </summary>
        private void MLWDialogControl30Class_Load(object sender, EventArgs e)
        {
            MLWScTaskClass.ScheduleList sc = new MLWScTaskClass.ScheduleList();
            dtpDate.Value = DateTime.Today;
            dtpTime.Value = DateTime.Today.AddHours(12);
            // Assigning SelectedIndex from -1 fires cmbType_SelectedIndexChanged, so the visible
            // inputs match the Weekly default, a day interval.
            cmbType.SelectedIndex = (int)MLWDataBaseClass.ScheduleExecType.Weekly;
            if (ScheduleID == -1) return;
            if (!new MLWScTaskClass().GetScXML(ScheduleID, ref sc))
            {
                MessageBox.Show("スケジュールの取得に失敗しました。", "スケジュール設定", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The caller's ShowDialog gets Cancel instead of an empty edit form.
                this.DialogResult = DialogResult.Cancel;
                return;
            }
            txtComment.Text = sc.Comment;
            cmbType.SelectedIndex = sc.ExecType;
            dtpDate.Value = sc.ExecDay.Date;
            // Only the time of day is kept, placed on today, because dtpTime shows HH:mm alone.
            dtpTime.Value = DateTime.Today.Add(sc.ExecTime.TimeOfDay);
            // Clamped to the box's range of 1 to 99, because NumericUpDown.Value throws when given
            // a value outside it; a stored 0 shows as 1.
            nudInterval.Value = Math.Max(1, Math.Min(99, (int)sc.ExecSeparate));
            for (int i = 0; i < chkWeek.Length; i++) chkWeek[i].Checked = (sc.ExecWeek >> i & 1) == 1;
            for (int i = 0; i < chkMonth.Length; i++) chkMonth[i].Checked = (sc.ExecMonth >> i & 1) == 1;
            LastExecTime = sc.LastExecTime;
        }

        /// <summary>
        /// 実行間隔に応じて、間隔・曜日・月の入力欄を切り替えます。
        /// </summary>
        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            MLWDataBaseClass.ScheduleExecType type = (MLWDataBaseClass.ScheduleExecType)cmbType.SelectedIndex;
            // Only Weekly and Appoint use the interval; Weekly counts it in days and Appoint
            // counts it in weeks.
            bool bInterval = type == MLWDataBaseClass.ScheduleExecType.Weekly || type == MLWDataBaseClass.ScheduleExecType.Appoint;
            lblInterval.Visible = nudInterval.Visible = lblIntervalUnit.Visible = bInterval;
            lblIntervalUnit.Text = type == MLWDataBaseClass.ScheduleExecType.Weekly ? "日ごと" : "週ごと";
            foreach (CheckBox chk in chkWeek) chk.Visible = type == MLWDataBaseClass.ScheduleExecType.Appoint;
            // 月単位は開始日の日付に実行する
            foreach (CheckBox chk in chkMonth) chk.Visible = type == MLWDataBaseClass.ScheduleExecType.Monthly;
        }

        /// <summary>
        /// [次へ] ボタン：アカウントの認証へ進み、OK ならスケジュールを保存します。[戻る] ならこの画面に戻ります。
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            MLWScTaskClass.ScheduleList sc = new MLWScTaskClass.ScheduleList();
            sc.ExecType = (sbyte)cmbType.SelectedIndex;
            sc.ExecSeparate = (sbyte)nudInterval.Value;
            sc.ExecDay = dtpDate.Value.Date;
            // Combines the start date with the picked time; for example, the start date at 09:30.
            sc.ExecTime = dtpDate.Value.Date.Add(dtpTime.Value.TimeOfDay);
            sc.ExecDate = sc.ExecDay;
            sc.LastExecTime = LastExecTime;
            sc.Comment = txtComment.Text;
            // Checked boxes set their bits even while hidden, so the masks can hold bits that the
            // chosen type does not use.
            for (int i = 0; i < chkWeek.Length; i++) if (chkWeek[i].Checked) sc.ExecWeek |= (ushort)(1 << i);
            for (int i = 0; i < chkMonth.Length; i++) if (chkMonth[i].Checked) sc.ExecMonth |= (ushort)(1 << i);
            // Monthly runs on the start date's day of month; a start on the 31st gives
            // ExecSepValue 31.
            if (sc.ExecType == (sbyte)MLWDataBaseClass.ScheduleExecType.Monthly) sc.ExecSepValue = sc.ExecDay.Day;
            // Appoint needs at least one weekday and Monthly needs at least one month; the other
            // types skip this check.
            if ((sc.ExecType == (sbyte)MLWDataBaseClass.ScheduleExecType.Appoint && sc.ExecWeek == 0) ||
                (sc.ExecType == (sbyte)MLWDataBaseClass.ScheduleExecType.Monthly && sc.ExecMonth == 0))
            {
                MessageBox.Show("実行する曜日または月を選択して下さい。", "スケジュール設定", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (MLWDialogControl31Class DlgControl31 = new MLWDialogControl31Class(ScheduleID != -1))
            {
                DialogResult result = DlgControl31.ShowDialog(this);
                // Retry means the account dialog went back, so this dialog stays open for more
                // edits.
                if (result == DialogResult.Retry) return;
                if (result != DialogResult.OK)
                {
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }
                MLWScTaskClass ScTask = new MLWScTaskClass();
                sc.ID = ScheduleID;
                // The account entries are read from the account dialog's text boxes before the
                // using block disposes it.
                bool bResult = ScheduleID == -1
                    ? ScTask.AddScXMLs(DlgControl31.txtAccountUser.Text, DlgControl31.txtAccountPassword.Text, sc)
                    : ScTask.UpdateScXMLs(DlgControl31.txtAccountUser.Text, DlgControl31.txtAccountPassword.Text, ScheduleID, sc);
                if (!bResult)
                {
                    MessageBox.Show("スケジュールの登録に失敗しました。", "スケジュール設定", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // On failure the dialog stays open so the user can try again.
                    return;
                }
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnNext_Paint(object sender, PaintEventArgs e)
        {
            this.btnNextHelper.CustomButtonPaint(e, true);
        }

        private void btnCancel_Paint(object sender, PaintEventArgs e)
        {
            this.btnCancelHelper.CustomButtonPaint(e, true);
        }
    }
}
