/*
 * Runs MLWRebootService.exe against two services started through the TaskManagerService helper and
 * clicks its Yes window from outside through xdotool. It checks that both services were restarted
 * by comparing the process ids in their lock files before and after. Xdotool runs the tool, waits
 * for it to finish and returns its trimmed standard output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace PRIDAZO.Tests
{
    public class RebootServiceTests
    {
        static string Xdotool(string args)
        {
            ProcessStartInfo info = new ProcessStartInfo("xdotool", args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void YesStopsAndRestartsBothServices()
        {
            int webdav = TaskManagerService.Start("MSSSWebDavService");
            int taskManager = TaskManagerService.Start("MSSSTaskManagerService");
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("mono", Path.Combine(TestHost.BinDir, "MLWRebootService.exe"));
                info.UseShellExecute = false;
                info.RedirectStandardInput = true;
                info.RedirectStandardOutput = true;
                Process reboot = Process.Start(info);
                string yes = "";
                // Polls up to 100 times, 200 ms apart (about 20 seconds), for a window named
                // exactly Yes; the Sleep is in the increment clause, so it runs after each empty
                // search.
                for (int i = 0; i < 100 && yes.Length == 0; i++, Thread.Sleep(200)) yes = Xdotool("search --name ^Yes$");
                // When several windows match, only the first id is used.
                Xdotool("mousemove --window " + yes.Split('\n')[0] + " 5 5 click 1");
                // Stdin is closed so that any console read by the program gets end of input
                // instead of blocking.
                reboot.StandardInput.Close();
                // Output is read to the end before WaitForExit, so a full pipe cannot stall the
                // program.
                string output = reboot.StandardOutput.ReadToEnd();
                Assert.True(reboot.WaitForExit(60000));

                Assert.Contains("TaskManagerサービスを開始しました。", output);
                // A changed id in each lock file shows the service was started again, and the new
                // task manager process must still be running.
                int webdavNow = int.Parse(File.ReadAllText(TaskManagerService.LockFile("MSSSWebDavService")));
                int taskManagerNow = int.Parse(File.ReadAllText(TaskManagerService.LockFile("MSSSTaskManagerService")));
                Assert.NotEqual(webdav, webdavNow);
                Assert.NotEqual(taskManager, taskManagerNow);
                Assert.False(Process.GetProcessById(taskManagerNow).HasExited);
            }
            finally
            {
                // Both services are stopped even when an assertion above failed.
                TaskManagerService.Stop("MSSSWebDavService");
                TaskManagerService.Stop("MSSSTaskManagerService");
            }
        }
    }
}
