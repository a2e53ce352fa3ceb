/*
 * Drives the settings screen inside a plain Form and checks what it writes to the install's
 * settings and filter files. Edits in text boxes and check boxes are saved when focus leaves them,
 * which the tests trigger by setting ActiveControl to another control. Buttons open modal dialogs
 * that block PerformClick, so OnDialog arms a handler first. That handler finds the wanted dialog
 * and acts on it from inside the dialog's modal loop.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.Controls;
using PRIDAZO.AlnoRo.Library;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>The settings screen MLWChildControl04Class in a Form under Xvfb.</summary>
    public class SettingsScreenTests
    {
        private static Control Find(Control parent, string name)
        {
            // Searches all descendants and takes the first match; a missing name throws
            // IndexOutOfRangeException.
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
            // A WinForms Timer ticks on the UI thread, even during a modal loop, and keeps ticking
            // every 100 ms until a visible form of type T is open.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is T && f.Visible)
                    {
                        // The timer is stopped before act runs, because act may open another modal
                        // dialog, and a further tick would act again.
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
                // A fresh install shows its stored time-out of 600000.
                Assert.Equal("600000", timeOut.Text);
                // The box is focused first, so moving focus to txtInterval raises the leave that
                // saves the edit.
                form.ActiveControl = timeOut;
                timeOut.Text = "1234";
                form.ActiveControl = Find(screen, "txtInterval");
                // A newly read settings object must hold the edited value.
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
                // Leaving the check box stores FilterExt as true.
                Assert.True(new MLWFundamentalESClass(install).Row.FilterExt);

                // Armed before the detail button opens the extension dialog, the handler types
                // *.tmp, adds it and confirms.
                OnDialog<MLWDialogControl53Class>(d =>
                {
                    d.Controls["txtFilter"].Text = "*.tmp";
                    ((Button)d.Controls.Find("btnAdd", true)[0]).PerformClick();
                    ((Button)d.Controls.Find("btnOK", true)[0]).PerformClick();
                });
                ((Button)Find(screen, "btnExceptExtentionDetail")).PerformClick();
            }
            // The stored filter holds tmp, without the "*." prefix.
            Assert.Contains("<Filter>tmp</Filter>", File.ReadAllText(install + "DataBase/FilterSetting.xml"));
        }

        [Fact]
        public void SpaceOverASelectionOfTheFileListTakesEverySelectedItemOutOfTheBackup()
        {
            string install = TestInstall.Create();
            string folder = install + "Data";
            string[] names = new string[3];
            Directory.CreateDirectory(folder);
            // The three files become the three list rows once the folder is the selected node.
            foreach (string name in new[] { "a.txt", "b.txt", "c.txt" }) File.WriteAllText(Path.Combine(folder, name), name);
            using (Form form = new Form())
            {
                MLWChildControl04Class screen = Show(form);
                TreeView tree = (TreeView)Find(screen, "tvBackupSetting1");
                ListView list = (ListView)Find(screen, "lvBackupSetting1");
                TreeNode node = new TreeNode(folder);
                node.Checked = true; // a backup target folder
                tree.Nodes.Add(node);
                tree.SelectedNode = node;
                Assert.Equal(3, list.Items.Count);
                // Two rows are selected and the first is focused; Space, sent through the private
                // KeyDown handler, has to uncheck every selected row.
                list.Items[0].Selected = list.Items[1].Selected = true;
                list.FocusedItem = list.Items[0];
                typeof(MLWChildControl04Class).GetMethod("lvBackupSetting1_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(screen, new object[] { list, new KeyEventArgs(Keys.Space) });
                // Item 0 is unchecked by hand, so item 1 must have been unchecked by the handler;
                // item 2 was not selected and stays checked.
                list.Items[0].Checked = false;
                Assert.False(list.Items[1].Checked);
                Assert.True(list.Items[2].Checked);
                // Names are read from the list, because its order decides which two files were
                // excluded.
                for (int i = 0; i < 3; i++) names[i] = list.Items[i].Text;
            }
            string filters = File.ReadAllText(install + "DataBase/FilterSetting.xml");
            // Each unchecked file becomes a Filter entry, and the untouched file appears nowhere.
            Assert.Contains(names[0] + "</Filter>", filters);
            Assert.Contains(names[1] + "</Filter>", filters);
            Assert.DoesNotContain(names[2], filters);
        }

        [Fact]
        public void ThePasswordDialogIsDisposedOnceClosedAndTheScreenStillAnswersAfterACollection()
        {
            TestInstall.Create();
            using (Form form = new Form())
            {
                MLWChildControl04Class screen = Show(form);
                ((Button)Find(screen, "btnPasswordSetting")).PerformClick();
                CheckBox use = (CheckBox)Find(screen, "chkUsePassword");
                form.ActiveControl = use;
                use.Checked = true;
                Button change = (Button)Find(screen, "btnChangePassword");
                MLWDialogControl52Class dialog = null;
                // Cancel closes the password dialog, and the screen must have disposed it once its
                // modal call returns.
                OnDialog<MLWDialogControl52Class>(d => { dialog = d; ((Button)d.Controls.Find("btnCancel", true)[0]).PerformClick(); });
                change.PerformClick();
                Assert.True(dialog.IsDisposed);
                dialog = null;

                // After a forced collection and the finalizers have run, the same button must
                // still open a fresh dialog.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                bool again = false;
                OnDialog<MLWDialogControl52Class>(d => { again = true; d.Close(); });
                change.PerformClick();
                Assert.True(again);
            }
        }

        [Fact]
        public void AScheduleAddedThroughTheScreenIsStoredListedAndStartsMLWBackupWhenDue()
        {
            string install = ScheduleTests.Install();
            Process runner = ScheduleTests.Runner();
            try
            {
                using (Form form = new Form())
                {
                    MLWChildControl04Class screen = Show(form);
                    ((Button)Find(screen, "btnScheduleSetting")).PerformClick();
                    // This handler arms a second one for the account dialog before pressing Next,
                    // since a nested modal dialog would otherwise block it.
                    OnDialog<MLWDialogControl30Class>(d =>
                    {
                        d.Controls["txtComment"].Text = "nightly";
                        ((DateTimePicker)d.Controls["dtpTime"]).Value = DateTime.Now;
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
                    // The stored schedule shows as one row, with its comment in column 1 and, in
                    // column 0, the id that ScheduleTests.Started checks.
                    Assert.Equal(1, grid.Rows.Count);
                    Assert.Equal("nightly", grid.Rows[0].Cells[1].Value);
                    ScheduleTests.Started(install, Convert.ToInt32(grid.Rows[0].Cells[0].Value));
                }
            }
            finally
            {
                // The runner is killed whatever the outcome of the test.
                runner.Kill();
            }
        }
    }
}
