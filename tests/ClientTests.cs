/*
 * Copies the built programs into a fresh install folder, starts the client under Mono and drives
 * its windows with xdotool. Each window is found by the name Mono gives it from the control's
 * text. Window keeps polling the visible windows until a name matches, so every click or keystroke
 * waits for the screen it belongs to; Home applies this to the main window and a state label.
 * Assertions then read the install's log, its stored serial code, or the config written when the
 * client closes. Every test ends the client in a finally block, so a timed-out wait does not leave
 * it running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.LogManagerLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>The client MLWSSSClient run from an install folder under Xvfb, driven with xdotool.</summary>
    public class ClientTests : IClassFixture<WebDavServiceHost>, IClassFixture<TaskManagerService>
    {
        /// <summary>An install folder with the built programs and the registration site preset; serial as stored locally.</summary>
        private static string Install(string serial)
        {
            string install = TestInstall.Create("http://127.0.0.1:18080/", "lobby", serial);
            foreach (string file in Directory.GetFiles(TestHost.BinDir))
            {
                string name = Path.GetFileName(file);
                // Leaves out xunit's files and this test assembly, and copies only .exe, .dll,
                // .config and .so files; a .pdb, for example, stays behind.
                if (!name.StartsWith("xunit") && !name.StartsWith("PRIDAZO.Tests") && new[] { ".exe", ".dll", ".config", ".so" }.Contains(Path.GetExtension(name)))
                    File.Copy(file, install + name);
            }
            return install;
        }

        private static Process Start(string install)
        {
            // windows that tests in this process closed without a message loop stay mapped (and named) until it runs once
            System.Windows.Forms.Application.DoEvents();
            // The client's path is quoted so that a space in the install path stays one argument.
            // The working directory is the install, so relative paths the client opens resolve
            // there.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + install + "MLWSSSClient.exe\"");
            info.UseShellExecute = false;
            info.WorkingDirectory = install;
            return Process.Start(info);
        }

        private static string Run(string exe, string args)
        {
            ProcessStartInfo info = new ProcessStartInfo(exe, args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            using (Process p = Process.Start(info))
            {
                // Standard output is read to its end before WaitForExit and is returned as the
                // command's result.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>The ids of the visible windows (Mono names each control's window by its text) whose name matches.</summary>
        private static string[] Windows(Func<string, bool> match)
        {
            // Prints one "id name" line for each visible window whose name has at least one
            // character; errors from xdotool search are discarded.
            string list = Run("bash", "-c 'for w in $(xdotool search --onlyvisible --name . 2>/dev/null); do echo \"$w $(xdotool getwindowname $w)\"; done'");
            // Only the first space splits a line, so a name that contains spaces stays whole.
            // Lines with no space, such as the empty line after the last newline, are dropped. For
            // "12582919 OK(&O)", match gets "OK(&O)" and "12582919" is returned.
            return list.Split('\n').Where(l => l.IndexOf(' ') > 0 && match(l.Substring(l.IndexOf(' ') + 1))).Select(l => l.Substring(0, l.IndexOf(' '))).ToArray();
        }

        private static string Window(Func<string, bool> match)
        {
            // Tries up to 120 times and sleeps 500 ms after each miss (the sleep sits in the
            // loop's increment), about a minute in all, before throwing TimeoutException. When
            // several windows match, the first one listed is returned.
            for (int i = 0; i < 120; i++, Thread.Sleep(500))
            {
                string[] ids = Windows(match);
                if (ids.Length > 0) return ids[0];
            }
            throw new TimeoutException();
        }

        private static string Window(string name)
        {
            return Window(n => n == name);
        }

        private static void Xdotool(string args)
        {
            Run("xdotool", args);
            // The 700 ms pause after every xdotool command gives the client time to react before
            // the next step looks for a window.
            Thread.Sleep(700);
        }

        private static void Click(string window)
        {
            // Moves the pointer to 8,6 inside the window and left-clicks there, near the top-left
            // corner, so that even small links and buttons are hit.
            Xdotool("mousemove --window " + window + " 8 6 click 1");
        }

        /// <summary>Waits for the main window and the home screen's state shown by the label named so; returns the main window.</summary>
        private static string Home(string state)
        {
            // Waiting for the state label after the main window shows that the home screen has
            // reached that state, not just opened.
            string main = Window("PRIDAZO セキュアストレージサービス - 3.0.0");
            Window(state);
            return main;
        }

        /// <summary>The licence check's refusals logged in the install (the registration site has no entry for the serial code).</summary>
        private static int Refusals(string install)
        {
            // The message must match exactly, including the trailing space.
            return new MLWLogManagerClass(install + "Log").GetLogDataSet().MLWLogTable.Rows.Cast<MLWLogManagerDataSet.MLWLogTableRow>().Count(r => r.OutMessage == "シリアルコード存在確認 [False] ");
        }

        private const string NoSerial = "シリアルコードの入力";
        private const string Refused = "データセンターとの接続が失敗しました。以下の原因が考えられます。";

        [Fact]
        public void StartsBehindTheSplashAtTheHomeScreenWhereTheSerialCodeIsRefused()
        {
            string install = Install("");
            Process client = Start(install);
            try
            {
                Home(NoSerial);
                // By the time the home state shows, the splash window must be gone.
                Assert.Empty(Windows(n => n == "起動しています。しばらくお待ち下さい..."));
                // not registered: the home screen's link opens the serial dialog, and the registration site refuses
                string link = Window(NoSerial);
                Click(link);
                Window("データセンターへ認証する為のシリアルコード(16桁)を入力して下さい。");
                // The serial dialog and the home-screen link both carry the NoSerial name, so the
                // dialog is the matching window whose id differs from the link's.
                string dialog = Windows(n => n == NoSerial).First(id => id != link);
                Xdotool("type --window " + dialog + " ABCDEFGH12345678");
                Click(Window("OK(&O)"));
                Window("エラー");
                // After the error the stored serial code is still empty, so the refused code was
                // not saved.
                Assert.Equal("", new MLWFundamentalESClass(install).Row.SerialCode);
            }
            finally
            {
                client.Kill();
            }
        }

        [Fact]
        public void MenusOpenTheVersionSettingsDataCenterAndReportScreens()
        {
            // a serial code stored here (the registration site refuses it) lets the home screen open the menus
            string install = Install("ABCDEFGH12345678");
            // One log entry is written before the client starts, so the report screen has a row to
            // double-click at 300,95 and open its properties.
            Assert.True(new MLWLogManagerClass(install + "Log").DetailLogOut("MLWBackup", "0", "start", "report", MLWLogManagerClass.LogType.Normal));
            Process client = Start(install);
            try
            {
                string main = Home(Refused);
                // Alt+H followed by A opens the menu item through its access keys; the version
                // dialog that follows is waited for by name.
                Xdotool("key --window " + main + " alt+h");
                Xdotool("key --window " + main + " a");
                Window("バージョン情報");
                Click(Window("OK(&O)"));
                Click(Window("各種設定"));
                Window("シリアルコードの変更を行う(&S)");
                Click(Window("レポート"));
                Xdotool("mousemove --window " + main + " 300 95 click --repeat 2 --delay 80 1");
                Window(n => n.EndsWith("] のプロパティ"));
                Click(Window("OK(&O)"));
                // No refusal is logged before the data-center screen opens, and exactly one is
                // logged after, so the count ties the refusal to that screen.
                Assert.Equal(0, Refusals(install));
                Click(Window("データセンター情報"));
                Window("データセンター使用容量:");
                // the screen's history is read behind the licence check, which refuses
                Window("OK");
                Assert.Equal(1, Refusals(install));
            }
            finally
            {
                client.Kill();
            }
        }

        [Fact]
        public void BackupNowStopsAtTheLicenceAndTheLibraryStartsMLWBackupByItsAbsolutePath()
        {
            string install = Install("ABCDEFGH12345678");
            Process client = Start(install);
            try
            {
                string main = Home(Refused);
                // Alt+R followed by E starts the backup. After Yes is clicked, the progress window
                // appears and then a message box titled MLWSSSClient.
                Xdotool("key --window " + main + " alt+r");
                Xdotool("key --window " + main + " e");
                Click(Window("Yes"));
                Window("処理の状況");
                Window("MLWSSSClient");
                Assert.Equal(1, Refusals(install));
            }
            finally
            {
                client.Kill();
            }

            // behind the check: MLWChildLibrary05Class with the param the client would have loaded
            MLWBackupInfoParamClass param = null;
            Assert.True(new MLWGenericDSClass(true).LoadData(ref param, false));
            MLWChildLibrary05Class library = new MLWChildLibrary05Class();
            // Sets the private instance field ParamInfo by reflection. If the field is renamed,
            // GetField returns null and the SetValue call throws.
            typeof(MLWChildLibrary05Class).GetField("ParamInfo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(library, param);
            Assert.True(library.ExecuteBackup(), library.GetLastErrorMessage());
            string log = install + "Log/MLWLog.xml";
            // Polls the log up to 60 times at 500 ms for event -8997, and the assertion below
            // fails if the event never shows up. File.ReadAllText throws if the log file does not
            // exist yet.
            for (int i = 0; i < 60 && !File.ReadAllText(log).Contains("<EventID>-8997</EventID>"); i++) Thread.Sleep(500);
            Assert.Contains("<EventID>-8997</EventID>", File.ReadAllText(log));
            // the WebDAV service that MLWBackup restarted beside itself, before its licence check
            string webdav = install + "MSSSWebDavService.lock";
            for (int i = 0; i < 20 && !File.Exists(webdav); i++) Thread.Sleep(500);
            // The lock file holds the service's PID, and kill with no signal option sends SIGTERM,
            // so the WebDAV service does not outlive the test.
            Process.Start("kill", File.ReadAllText(webdav)).WaitForExit();
        }

        [Fact]
        public void ClosingWritesTheWindowSizeBackToTheConfig()
        {
            string install = Install("");
            Process client = Start(install);
            try
            {
                string main = Home(NoSerial);
                // Resizes the main window to 900x700, then closes the client with Alt+F, X and
                // Yes.
                Xdotool("windowsize " + main + " 900 700");
                Xdotool("key --window " + main + " alt+f");
                Xdotool("key --window " + main + " x");
                Click(Window("Yes"));
                // The client must exit within 30 seconds of confirming.
                Assert.True(client.WaitForExit(30000));
            }
            finally
            {
                // Kill is called only while the client still runs, because Process.Kill throws
                // InvalidOperationException on a process that has already exited.
                if (!client.HasExited) client.Kill();
            }
            XmlDocument config = new XmlDocument();
            config.Load(install + "MLWSSSClient.exe.config");
            // Reads the value attribute of the appSettings entry keyed WindowWidth. If the entry
            // is missing, SelectSingleNode returns null and the .Value access throws.
            int width = int.Parse(config.SelectSingleNode("//appSettings/add[@key='WindowWidth']/@value").Value);
            int height = int.Parse(config.SelectSingleNode("//appSettings/add[@key='WindowHeight']/@value").Value);
            // The ranges allow the saved size to be up to 20 pixels wider and 40 pixels taller
            // than the size requested.
            Assert.InRange(width, 900, 920);
            Assert.InRange(height, 700, 740);
            // The remoting section must still be present after the client rewrites the config.
            Assert.NotNull(config.SelectSingleNode("//system.runtime.remoting"));
        }
    }
}
