/*
 * Drives WinForms dialogs and the report screen on a display and answers their modal message boxes
 * from outside the process. Answer starts a shell that waits for a visible window with the given
 * name and clicks inside it. Click starts that helper before pressing a button, because
 * PerformClick does not return while a modal box is open. The login test stores a password and
 * checks the dialog's result. The report test writes through both loggers and reads the records
 * back from the screen's list. The task test pairs a worker process with the running-task dialog
 * and aborts the worker's task.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.Controls;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.LogManagerLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>Dialogs and the Report screen, shown under Xvfb.</summary>
    public class DialogTests
    {
        /// <summary>Clicks the button of the next modal box whose window is named button.</summary>
        private static Process Answer(string button)
        {
            // xdotool search --sync waits, for at most 60 seconds through timeout, for a visible
            // window whose whole name matches the caption; the ^ and $ anchors keep a longer title
            // from matching. The first match is clicked at 10,10 inside it. The caption is pasted
            // as it stands into both the regex and the shell string.
            return Process.Start("bash", "-c \"W=$(timeout 60 xdotool search --sync --onlyvisible --name '^" + button + "$' | head -1) && xdotool mousemove --window $W 10 10 click 1\"");
        }

        /// <summary>
        /// Finds the button anywhere among the form's descendants and presses it; a null answer
        /// starts no helper, for clicks that are expected to open no box.
        /// </summary>
        internal static void Click(Form form, string button, string answer)
        {
            // The helper has to be running before PerformClick, which blocks until the box is
            // closed.
            Process box = answer == null ? null : Answer(answer);
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
            if (box != null)
            {
                // The 70 second wait outlasts the helper's own 60 second timeout, so the helper
                // ends by itself first.
                Assert.True(box.WaitForExit(70000));
                Assert.Equal(0, box.ExitCode);
            }
        }

        [Fact]
        public void LoginDialogAcceptsOnlyTheStoredPassword()
        {
            TestInstall.Create();
            // Stores the password in the settings of the fresh install, where the dialog reads it.
            MLWFundamentalESClass es = new MLWFundamentalESClass(true);
            es.Row.LoginPassword = "secret";
            Assert.True(es.SetParam());
            using (MLWDialogControl01Class dialog = new MLWDialogControl01Class())
            {
                dialog.Show();
                dialog.Controls["txtPassword"].Text = "wrong";
                // A wrong password opens a box that is answered with OK; the dialog must not end
                // with an OK result.
                Click(dialog, "btnOK", "OK");
                Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
                dialog.Controls["txtPassword"].Text = "secret";
                // The stored password opens no box, so no helper is started.
                Click(dialog, "btnOK", null);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }

        [Fact]
        public void ReportScreenListsEveryLogRecord()
        {
            // Three records go through the detail logger and one through the light logger into the
            // same Log folder, so the screen has to list both sources: four rows.
            string install = TestInstall.Create();
            Directory.CreateDirectory(install + "Log");
            MLWLogManagerClass log = new MLWLogManagerClass();
            Assert.True(log.DetailLogOut("Backup", "1", "start", "report 1", MLWLogManagerClass.LogType.Normal));
            Assert.True(log.DetailLogOut("Backup", "2", "skipped", "report 2", MLWLogManagerClass.LogType.Warning));
            Assert.True(log.DetailLogOut("Backup", "3", "failed", "report 3", MLWLogManagerClass.LogType.Error));
            Assert.True(new PRIDAZO.AlnoRo.LogManagerLightLibrary.MLWLogManagerClass(install + "Log").ReportOut("MLWAuthenticationLibrary", "-8997", "refused", PRIDAZO.AlnoRo.LogManagerLightLibrary.MLWLogManagerClass.LogType.ERROR));
            using (Form form = new Form())
            using (MLWChildControl03Class screen = new MLWChildControl03Class())
            {
                form.Controls.Add(screen);
                form.Show();
                Assert.Equal(4, screen.ListViewItemCount);
                ListView list = (ListView)screen.Controls["lvReport"];
                // Rows follow write order, so item 1 is the Warning record and must show that
                // label.
                Assert.Equal("警告", list.Items[1].Text);

                // the authentication row's properties open through the screen's Enter key (not the error box)
                Form shown = null;
                // Enter opens a modal dialog, so the Invoke below does not return until that
                // dialog closes. This UI-thread timer ticks inside the modal loop, takes the
                // newest open form and closes it.
                Timer close = new Timer();
                close.Interval = 300;
                close.Tick += delegate { close.Stop(); shown = Application.OpenForms[Application.OpenForms.Count - 1]; shown.Close(); };
                list.Items[3].Selected = true;
                close.Start();
                // The private KeyDown handler is called through reflection with the fourth row,
                // the light logger's authentication record, selected.
                typeof(MLWChildControl03Class).GetMethod("lvReport_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { list, new KeyEventArgs(Keys.Enter) });
                Assert.IsType<MLWDialogControl02Class>(shown);
            }
        }
    }

    public class TaskDialogTests : IClassFixture<TaskManagerService>
    {
        [Fact]
        public void RunningDialogShowsTheRegisteredTaskAndAbortsIt()
        {
            // The worker reports progress 1 of 9 for file 1 and prints the returned abort flag. It
            // then waits for a line on stdin, reports file 2 and prints the flag again.
            Process worker = TaskManagerService.Worker("bool a;\nbool r = c.SendProgressInfo(\"Backup\", \"file 1\", \"S\", \"R\", 1, 9, 1, false, false, out a);\n" +
                "Console.WriteLine(a); string l = Console.ReadLine();\nbool r2 = c.SendProgressInfo(\"Backup\", \"file 2\", \"S\", \"R\", 2, 9, 1, false, false, out a);\nConsole.WriteLine(a);");
            // The first output line is discarded; the next is the flag from the first report,
            // False because no abort has been asked for yet.
            worker.StandardOutput.ReadLine();
            Assert.Equal("False", worker.StandardOutput.ReadLine());
            using (MLWDialogControl80Class dialog = new MLWDialogControl80Class())
            {
                dialog.Show();
                ListView list = (ListView)dialog.Controls["lvTask"];
                ListViewItem item = null;
                // The row is found by its fourth column, which joins the task name and the item
                // with " : ".
                foreach (ListViewItem i in list.Items) if (i.SubItems[3].Text == "Backup : file 1") item = i;
                Assert.Equal("worker", item.Text);
                // Progress is shown as current / total, built from the 1 and 9 that were sent.
                Assert.Equal("1 / 9", item.SubItems[2].Text);
                item.Selected = true;
                // Abort asks for confirmation, which is answered with Yes.
                DialogTests.Click(dialog, "btnAbort", "Yes");
                dialog.Close();
            }
            // Releasing the worker lets it send its second report, whose abort flag must now be
            // True.
            worker.StandardInput.WriteLine();
            Assert.Equal("True", worker.StandardOutput.ReadLine());
        }
    }
}
