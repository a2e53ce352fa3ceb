/*
 * Lists the entries of the log file MLWLog.xml in a five-column view and opens a properties dialog
 * for the entry the user picks. The constructor sets up the columns, creates the log library
 * object for the Log folder under the install path, and fills the list at once. Double-clicking a
 * row or pressing Enter passes that row's position to the library, which returns a report file
 * name and index for MLWDialogControl02Class. Library failures are reported through its
 * LastErrorMessage in an error box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.Forms.CommonControl;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.LogManagerLibrary;

namespace PRIDAZO.AlnoRo.Controls
{
    /// <summary>
    /// [レポート] 画面：ログに記録された処理の一覧を表示し、ダブルクリックした項目のレポートの
    /// プロパティを表示します。
    /// </summary>
    public class MLWChildControl03Class : UserControl
    {
        private const string LOG_FILE_NAME = "MLWLog.xml";
        private Container components = null;
        private ListView lvReport;
        private ImageList listImages;
        /// <summary>
        /// Loads the log data and maps a row position back to a report. After a failed call, its
        /// LastErrorMessage holds the text shown to the user.
        /// </summary>
        private MLWChildLibrary03Class CldObject03;

        /// <summary>一覧に表示しているレポートの件数</summary>
        public int ListViewItemCount
        {
            // Stays 0 when loading failed, because ShowReportList returns before adding any rows.
            get { return lvReport.Items.Count; }
        }

        public MLWChildControl03Class()
        {
            InitializeComponent();
            // The headings are listed in the same order as the sub-item texts built in
            // ShowReportList.
            new ListViewHelper().InitListView(lvReport,
                new List<string>() { "種類", "日付と時刻", "処理名", "イベントID", "メッセージ" },
                new List<int>() { 80, 160, 120, 80, 360 },
                new List<int>() { 1, 1, 1, 2, 1 });
            // The folder is made by plain concatenation, so no separator is inserted between
            // InstallPath and "Log".
            CldObject03 = new MLWChildLibrary03Class(LOG_FILE_NAME, new MLWBaseInfoClass().InstallPath + "Log");
            // The main form reads ListViewItemCount right after adding the control, so the list is
            // filled here rather than in Load.
            ShowReportList();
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
            this.components = new Container();
            this.lvReport = new ListView();
            this.listImages = new ImageList(this.components);
            this.SuspendLayout();
            // 
            // listImages (通常・警告・エラー)
            // 
            this.listImages.ColorDepth = ColorDepth.Depth32Bit;
            this.listImages.Images.Add(PRIDAZO.AlnoRo.Controls.Properties.Resources.Normal);
            this.listImages.Images.Add(PRIDAZO.AlnoRo.Controls.Properties.Resources.Warning);
            this.listImages.Images.Add(PRIDAZO.AlnoRo.Controls.Properties.Resources.Error);
            // 
            // lvReport
            // 
            this.lvReport.Dock = DockStyle.Fill;
            this.lvReport.HideSelection = false;
            this.lvReport.MultiSelect = false;
            this.lvReport.Name = "lvReport";
            this.lvReport.SmallImageList = this.listImages;
            this.lvReport.TabIndex = 0;
            this.lvReport.DoubleClick += new EventHandler(this.lvReport_DoubleClick);
            this.lvReport.KeyDown += new KeyEventHandler(this.lvReport_KeyDown);
            // 
            // MLWChildControl03Class
            // 
            this.BackColor = Color.White;
            this.Controls.Add(this.lvReport);
            this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Name = "MLWChildControl03Class";
            this.Size = new Size(800, 480);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// ログの記録を一覧に表示します。GetReportFileInfo は行の位置で記録を引くので、記録の順に並べます。
        /// </summary>
        private void ShowReportList()
        {
            MLWLogManagerDataSet DsLogManager = null;
            // A null return means the load failed. The data set itself comes back through the ref
            // argument.
            if (CldObject03.GetLogData(ref DsLogManager) == null)
            {
                ShowException("レポートの一覧を取得できません。\n" + CldObject03.LastErrorMessage);
                return;
            }
            lvReport.BeginUpdate();
            lvReport.Items.Clear();
            foreach (MLWLogManagerDataSet.MLWLogTableRow row in DsLogManager.MLWLogTable)
            {
                // iType picks both the type label and the image index in listImages, whose images
                // are added in the order normal, warning, error. A missing OutType becomes 0,
                // which gives the first image.
                int iType = row.IsNull("OutType") ? 0 : row.OutType;
                ListViewItem item = new ListViewItem(new string[] {
                    GetOutTypeString(iType),
                    row.IsNull("MessageTime") ? "" : row.MessageTime.ToString("yyyy/MM/dd HH:mm:ss"),
                    row.IsNull("TaskName") ? "" : row.TaskName,
                    row.IsNull("EventID") ? "" : row.EventID,
                    row.IsNull("OutMessage") ? "" : row.OutMessage }, iType);
                lvReport.Items.Add(item);
            }
            lvReport.EndUpdate();
        }

        /// <summary>
        /// Any value other than Warning or Error, including numbers outside the enum, is shown with
        /// the normal label.
        /// </summary>
        private static string GetOutTypeString(int OutType)
        {
            switch ((MLWLogManagerClass.LogType)OutType)
            {
                case MLWLogManagerClass.LogType.Warning:
                    return "警告";
                case MLWLogManagerClass.LogType.Error:
                    return "エラー";
                default:
                    return "通常";
            }
        }

        /// <summary>
        /// 選択した記録のレポートのプロパティを表示します。
        /// </summary>
        private void ShowReportProperties()
        {
            string sReportFileName;
            long lReportIndex;
            // With no selection the method returns silently, with no message.
            if (lvReport.SelectedItems.Count == 0) return;
            // The item's Index is its row position, which matches the record position only while
            // the rows keep the load order.
            if (!CldObject03.GetReportFileInfo(lvReport.SelectedItems[0].Index, out sReportFileName, out lReportIndex))
            {
                ShowException("レポートのプロパティを取得できません。\n" + CldObject03.LastErrorMessage);
                return;
            }
            // The dialog is modal and is disposed as soon as it closes.
            using (MLWDialogControl02Class DlgControl02 = new MLWDialogControl02Class(sReportFileName, lReportIndex))
            {
                DlgControl02.ShowDialog(this);
            }
        }

        private void lvReport_DoubleClick(object sender, EventArgs e)
        {
            ShowReportProperties();
        }

        private void lvReport_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) ShowReportProperties();
        }

        private void ShowException(string ExceptionMessage)
        {
            MessageBox.Show(ExceptionMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
