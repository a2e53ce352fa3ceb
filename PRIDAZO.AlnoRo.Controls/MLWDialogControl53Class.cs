/*
 * Edits one mode's part of the backup filter list, either extensions or regular expressions,
 * chosen by the constructor argument. On load the whole filter setting for both modes is read into
 * FilterList, and only entries of this mode are shown with their check state. Add and Delete
 * change only the list view. OK rebuilds the setting from the other mode's entries in FilterList
 * plus the list view's items and saves it, so the other mode is written back as read. The default
 * button saves initial values for this mode at once and reloads the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.Forms.CommonControl;
using PRIDAZO.AlnoRo.Library;

namespace PRIDAZO.AlnoRo.Controls
{
    /// <summary>
    /// バックアップから除外する拡張子、または正規表現の一覧を編集するダイアログです。
    /// チェックした項目がバックアップ時に除外されます。
    /// </summary>
    public class MLWDialogControl53Class : Form
    {
        /// <summary>
        /// Fixed by the constructor; it decides the titles, which entries ShowFilterList shows and
        /// which entries btnOK_Click replaces.
        /// </summary>
        private MLWFundamentalFSClass.FilterMode FilterMode;
        /// <summary>
        /// Every filter entry of both modes as last read by ShowFilterList; it is set to an empty
        /// list when reading fails, so the loop in btnOK_Click never meets null.
        /// </summary>
        private ArrayList FilterList;
        private ListView lvFilter;
        private Label lblFilter;
        private TextBox txtFilter;
        private Label lblComment;
        private TextBox txtComment;
        private Button btnAdd;
        private Button btnDelete;
        private Button btnDefault;
        private Panel pnlBottom;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Holds each button's paint helper created in NewButton.
        /// </summary>
        private List<CustomButtonHelper> ButtonHelpers = new List<CustomButtonHelper>();

        /// <param name="Mode">EXT：拡張子、RegExpMode：正規表現</param>
        public MLWDialogControl53Class(MLWFundamentalFSClass.FilterMode Mode)
        {
            FilterMode = Mode;
            InitializeComponent();
            // Runs after InitializeComponent because lvFilter is created there; the first column
            // header follows the mode.
            new ListViewHelper().InitListView(lvFilter,
                new List<string>() { Mode == MLWFundamentalFSClass.FilterMode.EXT ? "拡張子" : "正規表現", "コメント" },
                new List<int>() { 200, 250 },
                new List<int>() { 1, 1 });
            this.Text = Mode == MLWFundamentalFSClass.FilterMode.EXT ? "除外する拡張子の設定" : "除外する正規表現の設定";
            this.lblFilter.Text = Mode == MLWFundamentalFSClass.FilterMode.EXT ? "拡張子" : "正規表現";
        }

        /// <summary>
        /// Gives a button the shared flat blue style and hooks its paint to a new
        /// CustomButtonHelper, captured by the delegate and also kept in ButtonHelpers. A null
        /// click handler adds no Click event, as for the Cancel button, which closes through its
        /// DialogResult.
        /// </summary>
        private Button NewButton(string name, string text, Point location, EventHandler click)
        {
            Button btn = new Button();
            btn.BackColor = Color.FromArgb(24, 63, 124);
            btn.FlatAppearance.BorderSize = 0;
            btn.FlatStyle = FlatStyle.Flat;
            btn.Font = new Font("Meiryo UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            btn.ForeColor = Color.White;
            btn.Location = location;
            btn.Name = name;
            btn.Size = new Size(100, 23);
            btn.Text = text;
            btn.UseVisualStyleBackColor = false;
            if (click != null) btn.Click += click;
            CustomButtonHelper helper = new CustomButtonHelper(btn);
            btn.Paint += delegate(object sender, PaintEventArgs e) { helper.CustomButtonPaint(e, true); };
            ButtonHelpers.Add(helper);
            return btn;
        }

        private void InitializeComponent()
        {
            this.lvFilter = new ListView();
            this.lblFilter = new Label();
            this.txtFilter = new TextBox();
            this.lblComment = new Label();
            this.txtComment = new TextBox();
            this.pnlBottom = new Panel();
            this.btnAdd = NewButton("btnAdd", "追加(&A)", new Point(370, 226), new EventHandler(this.btnAdd_Click));
            this.btnDelete = NewButton("btnDelete", "削除(&D)", new Point(370, 16), new EventHandler(this.btnDelete_Click));
            this.btnDefault = NewButton("btnDefault", "初期値に戻す(&R)", new Point(370, 48), new EventHandler(this.btnDefault_Click));
            this.btnOK = NewButton("btnOK", "OK(&O)", new Point(262, 13), new EventHandler(this.btnOK_Click));
            this.btnCancel = NewButton("btnCancel", "キャンセル(&C)", new Point(368, 13), null);
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvFilter
            // 
            this.lvFilter.CheckBoxes = true;
            this.lvFilter.HideSelection = false;
            this.lvFilter.Location = new Point(16, 16);
            this.lvFilter.Name = "lvFilter";
            this.lvFilter.Size = new Size(340, 196);
            this.lvFilter.TabIndex = 0;
            // 
            // lblFilter, txtFilter, lblComment, txtComment
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new Point(16, 229);
            this.lblFilter.Name = "lblFilter";
            this.txtFilter.Location = new Point(90, 226);
            this.txtFilter.MaxLength = 260;
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new Size(266, 23);
            this.txtFilter.TabIndex = 1;
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new Point(16, 261);
            this.lblComment.Name = "lblComment";
            this.lblComment.Text = "コメント";
            this.txtComment.Location = new Point(90, 258);
            this.txtComment.MaxLength = 260;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new Size(266, 23);
            this.txtComment.TabIndex = 2;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = Color.White;
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(484, 48);
            // 
            // MLWDialogControl53Class
            // 
            this.AutoScaleBaseSize = new Size(7, 16);
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(484, 344);
            this.Controls.Add(this.lvFilter);
            this.Controls.Add(this.lblFilter);
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnDefault);
            this.Controls.Add(this.pnlBottom);
            this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MLWDialogControl53Class";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.MLWDialogControl53Class_Load);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void MLWDialogControl53Class_Load(object sender, EventArgs e)
        {
            ShowFilterList();
        }

        /// <summary>
        /// フィルタ設定を読み込み、このダイアログのモードの項目を一覧に表示します。
        /// </summary>
        private void ShowFilterList()
        {
            MLWDialogLibrary53Class clsDialogLibrary = new MLWDialogLibrary53Class();
            // The list is cleared before reading, so a failed read leaves it empty, and every
            // reload drops edits not yet saved.
            lvFilter.Items.Clear();
            if (!clsDialogLibrary.GetFilterSetting(out FilterList))
            {
                MessageBox.Show(clsDialogLibrary.ErrorMessage, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                FilterList = new ArrayList();
                return;
            }
            foreach (MLWFundamentalFSClass.FilterSetting fs in FilterList)
            {
                if (fs.nMode != FilterMode) continue;
                ListViewItem item = new ListViewItem(new string[] { fs.sFilter, fs.sComment });
                item.Checked = fs.bCheckFilter;
                lvFilter.Items.Add(item);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string sFilter = txtFilter.Text.Trim();
            // 拡張子は "*.tmp" や ".tmp" でも "tmp" として登録する
            if (FilterMode == MLWFundamentalFSClass.FilterMode.EXT) sFilter = sFilter.TrimStart('*', '.');
            // Input that is empty after trimming, such as "*.", is ignored without a message.
            if (sFilter.Length == 0) return;
            foreach (ListViewItem item in lvFilter.Items)
            {
                // Compared case-insensitively against the first column, so "TMP" is rejected when
                // "tmp" is listed.
                if (String.Compare(item.Text, sFilter, true) == 0)
                {
                    MessageBox.Show("既に登録されています。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            ListViewItem newItem = new ListViewItem(new string[] { sFilter, txtComment.Text });
            // New entries start checked, so they act as exclusions once saved with OK.
            newItem.Checked = true;
            lvFilter.Items.Add(newItem);
            // The boxes are cleared only after a successful add, so a duplicate keeps the input
            // for editing.
            txtFilter.ResetText();
            txtComment.ResetText();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Removes from the list view only; nothing is saved until OK.
            foreach (ListViewItem item in lvFilter.SelectedItems)
            {
                lvFilter.Items.Remove(item);
            }
        }

        /// <summary>
        /// [初期値に戻す] ボタン：このモードの設定を初期値で保存し直します。
        /// </summary>
        private void btnDefault_Click(object sender, EventArgs e)
        {
            MLWDialogLibrary53Class clsDialogLibrary = new MLWDialogLibrary53Class();
            // Button2 makes No the default answer.
            if (MessageBox.Show("設定を初期値に戻します。\nよろしいですか？", "確認", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;
            bool bResult = FilterMode == MLWFundamentalFSClass.FilterMode.EXT
                ? clsDialogLibrary.InitializeFilterSetting() : clsDialogLibrary.InitializeRegularExpFilterSetting();
            if (!bResult)
            {
                MessageBox.Show(clsDialogLibrary.ErrorMessage, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The list is reloaded even when initializing fails, which drops any edits not yet
            // saved with OK.
            ShowFilterList();
        }

        /// <summary>
        /// [OK] ボタン：他のモードの設定はそのままに、一覧の内容を保存します。
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            MLWDialogLibrary53Class clsDialogLibrary = new MLWDialogLibrary53Class();
            ArrayList dataArray = new ArrayList();
            // Entries of the other mode are copied unchanged from FilterList, so they keep every
            // field as read.
            foreach (MLWFundamentalFSClass.FilterSetting fs in FilterList)
            {
                if (fs.nMode != FilterMode) dataArray.Add(fs);
            }
            foreach (ListViewItem item in lvFilter.Items)
            {
                MLWFundamentalFSClass.FilterSetting fs = new MLWFundamentalFSClass.FilterSetting();
                fs.bCheckFilter = item.Checked;
                fs.sFilter = item.Text;
                fs.nMode = FilterMode;
                // Each entry of this mode is rebuilt from its row: check state, first column as
                // filter, second column as comment, this dialog's mode, and NoFilter as type.
                fs.nType = MLWFundamentalFSClass.FilterType.NoFilter;
                fs.sComment = item.SubItems[1].Text;
                dataArray.Add(fs);
            }
            if (!clsDialogLibrary.SetFilterSetting(dataArray))
            {
                MessageBox.Show(clsDialogLibrary.ErrorMessage, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Set only after a successful save; on failure the dialog stays open with the edits
            // intact.
            this.DialogResult = DialogResult.OK;
        }
    }
}
