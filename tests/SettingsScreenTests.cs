using System;
using System.IO;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.Controls;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.SecureStorage.TaskLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>The settings screen MLWChildControl04Class (P7) in a Form under Xvfb.</summary>
    public class SettingsScreenTests
    {
        private static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true)[0];
        }

        private static MLWChildControl04Class Show(Form form)
        {
            MLWChildControl04Class screen = new MLWChildControl04Class();
            form.Controls.Add(screen);
            form.Show();
            return screen;
        }

        /// <summary>Acts on the next modal dialog of type T once its loop runs (a timer of the UI thread).</summary>
        private static void OnDialog<T>(Action<T> act) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is T && f.Visible)
                    {
                        timer.Stop();
                        act((T)f);
                        return;
                    }
                }
            };
            timer.Start();
        }

        [Fact]
        public void TheStoredTimeOutIsShownAndAnEditedOneIsSavedOnLeave()
        {
            string install = TestInstall.Create();
            using (Form form = new Form())
            {
                MLWChildControl04Class screen = Show(form);
                Control timeOut = Find(screen, "txtTimeOut");
                Assert.Equal("600000", timeOut.Text);
                form.ActiveControl = timeOut;
                timeOut.Text = "1234";
                form.ActiveControl = Find(screen, "txtInterval");
                Assert.Equal(1234m, new MLWFundamentalNSClass(install).Row.TimeOut);
            }
        }

        [Fact]
        public void TheExtensionFilterIsSwitchedOnAndAnExtensionAddedThroughTheScreen()
        {
            string install = TestInstall.Create();
            using (Form form = new Form())
            {
                MLWChildControl04Class screen = Show(form);
                ((Button)Find(screen, "btnExceptSetting")).PerformClick();
                CheckBox ext = (CheckBox)Find(screen, "chkExceptExtention");
                form.ActiveControl = ext;
                ext.Checked = true;
                form.ActiveControl = Find(screen, "chkExceptRegularExp");
                Assert.True(new MLWFundamentalESClass(install).Row.FilterExt);

                OnDialog<MLWDialogControl53Class>(d =>
                {
                    d.Controls["txtFilter"].Text = "*.tmp";
                    ((Button)d.Controls.Find("btnAdd", true)[0]).PerformClick();
                    ((Button)d.Controls.Find("btnOK", true)[0]).PerformClick();
                });
                ((Button)Find(screen, "btnExceptExtentionDetail")).PerformClick();
            }
            Assert.Contains("<Filter>tmp</Filter>", File.ReadAllText(install + "DataBase/FilterSetting.xml"));
        }

        [Fact]
        public void AScheduleAddedThroughTheScreenIsStoredListedAndRegisteredWithTheScheduler()
        {
            string install = TestInstall.Create();
            Environment.SetEnvironmentVariable("MSSS_TASK_DIR", install + "Tasks");
            using (Form form = new Form())
            {
                MLWChildControl04Class screen = Show(form);
                ((Button)Find(screen, "btnScheduleSetting")).PerformClick();
                OnDialog<MLWDialogControl30Class>(d =>
                {
                    d.Controls["txtComment"].Text = "nightly";
                    OnDialog<MLWDialogControl31Class>(a =>
                    {
                        a.txtAccountUser.Text = "user";
                        a.txtAccountPassword.Text = a.txtAccountPassword2.Text = "pw";
                        ((Button)a.Controls.Find("btnOK", true)[0]).PerformClick();
                    });
                    ((Button)d.Controls.Find("btnNext", true)[0]).PerformClick();
                });
                ((Button)Find(screen, "btnAddSchedule")).PerformClick();

                DataGridView grid = (DataGridView)Find(screen, "mlwScheduleDataGrid1");
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("nightly", grid.Rows[0].Cells[1].Value);
                int id = Convert.ToInt32(grid.Rows[0].Cells[0].Value);
                MSSSTaskClass.TASK_TRIGGER trig = MSSSTaskClass.TASK_TRIGGER.TASK_TIME_TRIGGER_ONCE;
                DateTime at = DateTime.MinValue;
                string user = "";
                Assert.Equal(0, new MSSSTaskClass().GetTask("MSSS3-" + id, ref trig, ref at, ref user));
                Assert.Equal("user", user);
            }
        }
    }
}
