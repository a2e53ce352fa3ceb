/*
 * Tests the scheduler end to end. Install registers a fresh install, points the scheduler's task
 * folder at it through an environment variable, and waits for a safe point in the minute. Entries
 * are written through MLWScTaskClass, and then Runner starts the MSSSTaskRunner process, which
 * inherits that variable. Started polls the scheduler's log until the expected start line appears.
 * The second test makes the task folder impossible to create and expects the add to fail.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PRIDAZO.AlnoRo.DataBaseLibrary;
using PRIDAZO.AlnoRo.Library;
using Xunit;

namespace PRIDAZO.Tests
{
    public class ScheduleTests
    {
        /// <summary>An install whose tasks the scheduler keeps in its own folder, early enough in a minute to start what falls due in it.</summary>
        internal static string Install()
        {
            string install = TestInstall.Create();
            // The variable is set in this process before Runner starts the scheduler, and a
            // process started without the shell inherits the current environment, so both sides
            // use the same folder.
            Environment.SetEnvironmentVariable("MSSS_TASK_DIR", install + "Tasks");
            while (DateTime.Now.Second > 45) Thread.Sleep(1000);
            // By this point the clock is at most 45 seconds into the minute, which leaves the
            // scheduler at least about 15 seconds of it.
            return install;
        }

        /// <summary>The scheduler's loop (MSSSTaskRunner).</summary>
        internal static Process Runner()
        {
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(TestHost.BinDir, "MSSSTaskRunner"));
            info.UseShellExecute = false;
            return Process.Start(info);
        }

        /// <summary>The scheduler's log once it has started MLWBackup with the schedule id.</summary>
        internal static string Started(string install, int id)
        {
            string log = install + "Tasks/SchedLgU.txt";
            // This is the text the log must contain: for id 3 it is the install path followed by
            // MLWBackup.exe" 3) with the quote and the closing parenthesis included.
            string run = install + "MLWBackup.exe\" " + id + ")";
            // The log is polled at most 50 times, 200 ms apart, which is about 10 seconds. It
            // stops early once the file exists and holds the line.
            for (int i = 0; i < 50 && !(File.Exists(log) && File.ReadAllText(log).Contains(run)); i++) Thread.Sleep(200);
            Assert.Contains(run, File.ReadAllText(log));
            // The whole log is returned, so callers can also assert on lines that must be absent.
            return File.ReadAllText(log);
        }

        [Fact]
        public void AnUpdatedEntryFallingDueStartsMLWBackupAndADeletedOneNothing()
        {
            string install = Install();
            MLWScTaskClass sc = new MLWScTaskClass();
            MLWScTaskClass.ScheduleList s = new MLWScTaskClass.ScheduleList();
            s.ExecType = (sbyte)MLWDataBaseClass.ScheduleExecType.Daily;
            s.ExecTime = DateTime.Now;
            // The first entry has ExecDay set to tomorrow, so it is not due when it is added.
            s.ExecDate = s.LastExecTime = DateTime.Today;
            s.Comment = "";
            s.ExecDay = DateTime.Today.AddDays(1);
            s.ExecSepValue = 15;
            Assert.True(sc.AddScXMLs("user", "pw", s));
            s.ExecDay = DateTime.Today;
            Assert.True(sc.AddScXMLs("user", "pw", s)); // due now, but deleted before the scheduler looks
            MLWScTaskClass.ScheduleList[] list = null;
            Assert.True(sc.GetScXMLs(ref list));
            // This relies on GetScXMLs listing the entries in the order they were added.
            int id = (int)list[0].ID, deleted = (int)list[1].ID;
            // The separation value comes back unchanged, as the decimal 15.
            Assert.Equal(15m, list[0].ExecSepValue);
            Assert.True(sc.DeleteScXMLs(deleted));

            Process runner = Runner();
            try
            {
                s.ID = id;
                // s now carries today's ExecDay, so this update is what makes the first entry fall
                // due while the runner is running.
                Assert.True(sc.UpdateScXMLs("user", "pw", id, s));
                // The log must show a start for the updated id and none for the deleted one.
                Assert.DoesNotContain("MLWBackup.exe\" " + deleted + ")", Started(install, id));
            }
            finally
            {
                // Killing the runner in finally stops its loop from outliving the test when an
                // assertion fails.
                runner.Kill();
            }
        }

        [Fact]
        public void AnEntryWhoseTaskCannotBeRegisteredFails()
        {
            string install = Install();
            File.WriteAllText(install + "Tasks", ""); // the scheduler's folder can't be made
            MLWScTaskClass.ScheduleList s = new MLWScTaskClass.ScheduleList();
            s.ExecType = (sbyte)MLWDataBaseClass.ScheduleExecType.Daily;
            s.ExecTime = s.ExecDay = s.ExecDate = s.LastExecTime = DateTime.Today;
            s.Comment = "";
            // The add has to report the failure by returning false rather than by throwing.
            Assert.False(new MLWScTaskClass().AddScXMLs("user", "pw", s));
        }
    }
}
