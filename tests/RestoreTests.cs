/*
 * Exercises MLWRestore in two ways: by running the executable, which takes a selection out of
 * shared memory and stops at the licence check, and by calling its private static routines through
 * reflection after a real backup. Backup creates a repository through the CGI, opens an activity,
 * uploads four files that carry a fixed write time and merges the activity. The queue client's
 * error callback fills Errors. Restore sets the program's statics the way Main would, registers a
 * task, then runs InitDav and RestoreMain into a "restored" folder. Problems then lists every
 * non-Normal log row.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.LogManagerLibrary;
using PRIDAZO.SecureStorage.HashCodeLibrary;
using PRIDAZO.SecureStorage.TaskManagerClientLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>MLWRestore: the program up to the licence refusal, and its restore routine behind it.</summary>
    public class RestoreTests : IClassFixture<WebDavServiceHost>, IClassFixture<TaskManagerService>
    {
        /// <summary>
        /// Loaded by name from the MLWRestore assembly; the true argument makes a missing type
        /// throw as soon as the class is first used.
        /// </summary>
        private static readonly Type Program = Type.GetType("PRIDAZO.AlnoRo.Restore.MLWRestore, MLWRestore", true);

        /// <summary>
        /// Invokes a private static method of the program; any exception comes back wrapped in a
        /// TargetInvocationException.
        /// </summary>
        private static object Call(string method, params object[] args)
        {
            return Program.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        /// <summary>
        /// Sets a private static field; the value stays for later calls in the same process, so
        /// each Restore call sets all the fields again.
        /// </summary>
        private static void Set(string field, object value)
        {
            Program.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        /// <summary>
        /// Reads every row of the detail log in the install's Log folder.
        /// </summary>
        private static MLWLogManagerDataSet.MLWLogTableRow[] Log(string install)
        {
            return new MLWLogManagerClass(install + "Log").GetLogDataSet().MLWLogTable.Cast<MLWLogManagerDataSet.MLWLogTableRow>().ToArray();
        }

        [Fact]
        public void ProgramTakesTheSelectionAndStopsAtTheLicenceRefusalWithTheLockReleased()
        {
            // The install points at the WebDAV host's URL with "dav/" removed, with a user and a
            // key that the licence check refuses.
            string install = TestInstall.Create(WebDavServiceHost.DavUrl.Replace("dav/", ""), "lobby", "ABCDEFGH12345678");
            MSSSTaskManagerSharedMemory selection = new MSSSTaskManagerSharedMemory();
            // One file is selected, and the selection is stored under the shared memory name that
            // the command line passes on.
            selection.ResotreFileList.AddResotreFileListRow("/docs/a.txt", false);
            MSSSTaskManagerClientClass window = new MSSSTaskManagerClientClass();
            Assert.True(window.SetSharedMemory("Restore_e2e", selection));

            // Arguments are the quoted target folder, "1" and the shared memory name.
            using (Process restore = TestHost.Start("MLWRestore.exe", "\"" + Path.GetTempPath() + "r\" 1 Restore_e2e"))
                Assert.True(restore.WaitForExit(120000));
            // The program must have taken the selection out of shared memory even though it
            // stopped early.
            Assert.Null(window.GetSharedMemory("Restore_e2e"));
            // The refusal is the only error: a failed registration (-46), lock (-49/-38), release (-48) or unregistration (-45) would be logged.
            Assert.Equal(new[] { ((int)MLWErrorDefineClass.Authentication.CHECK_ERR_NON_REGIST).ToString() }, Log(install).Where(r => r.EventID != "0").Select(r => r.EventID));
            bool busy;
            // A new task can take the Task lock at once with busy false, which shows the program
            // left no lock behind.
            Assert.True(window.RegisterTask("after restore"));
            Assert.True(window.LockWait(MSSSTaskManagerClientClass.LockType.Task, "", 1, out busy));
            Assert.False(busy);
            window.LockRelease();
            window.UnregisterTask();
        }

        /// <summary>
        /// Holds one line per error from any queue client's callback; the callback locks it because
        /// it may run off the test thread.
        /// </summary>
        private readonly ArrayList Errors = new ArrayList();

        /// <summary>
        /// Builds a queue client for the backup's URLs with a 30000 timeout and starts its queue
        /// thread, whose callback writes into Errors. Backup ends that thread before it reads
        /// Errors.
        /// </summary>
        private MSSSWebDavQueueClientClass Client(MLWBackupInfoParamClass p, string versioningUrl, MSSSWebDavClass.WebDAVType type)
        {
            MSSSWebDavQueueClientClass client = new MSSSWebDavQueueClientClass();
            client.SetEnvironmentEx(p.szInstallPath, p.szWorkFolder, 1, p.szConnectUrl, versioningUrl, p.szConnectCgiUrl,
                "mlwuser", "mlwpass", 30000, "", 0, "", "", 0, 100, false, type);
            client.QueueThreadStart((s, error, t, info) => { lock (Errors) Errors.Add(t + " " + error + " " + info); }, null);
            return client;
        }

        // Local file of the backup source (content names the file) and the version 1 holding four of them.
        private static readonly DateTime Stamp = new DateTime(2024, 3, 31, 12, 0, 0);

        /// <summary>
        /// Writes a local source file under the work folder and gives it Stamp as its write time,
        /// so the restore can be checked for bringing that time back.
        /// </summary>
        private string Source(MLWBackupInfoParamClass p, string name, string text)
        {
            string local = Path.Combine(p.szWorkFolder, "src" + name);
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            File.WriteAllText(local, text);
            File.SetLastWriteTime(local, Stamp);
            return local;
        }

        private MLWBackupInfoParamClass Backup()
        {
            // Each run gets its own repository name, so tests never share a repository.
            MLWBackupInfoParamClass p = BackupInfoTests.Param("re" + Guid.NewGuid().ToString("N").Substring(0, 12));
            p.iRetry = 1;
            MSSSWebDavQueueClientClass client = Client(p, p.szConnectVersioningUrl, MSSSWebDavClass.WebDAVType.SUBVERSION);
            // The repository is named after the last path segment of the connect URL.
            Assert.True(client.CGICallCreateDAVandSVN(p.szConnectUrl.Substring(p.szConnectUrl.LastIndexOf('/') + 1)), client.GetLastErrorMessage());
            string act, ws;
            long size;
            string[] parts;
            // The activity name given here is also the collection path that the hash test uploads
            // into.
            Assert.True(client.MakeActivity("/", "20240401000000001", "restore me", out act, out ws), client.GetLastErrorMessage());
            Assert.True(client.SetActivityInfo("20240401000000001", act, ws));
            foreach (string name in new[] { "/docs/a.txt", "/docs/sub/b.txt", "/other/c.txt", "/other/d.txt" })
                Assert.True(client.UploadFile(Source(p, name, "content of " + name), Path.GetDirectoryName(name), false, true, out size, out parts), client.GetLastErrorMessage());
            // The queue thread is ended before Errors is checked, so every callback has come in
            // first.
            client.QueueThreadEnd();
            Assert.True(Errors.Count == 0, string.Join("\n", Errors.ToArray()));
            // Merging commits the four files as the version that the tests restore.
            Assert.True(client.MergeActivity("/", act, DateTime.Now, DateTime.Now, true), client.GetLastErrorMessage());
            return p;
        }

        // MLWRestore's own steps behind the licence check: its statics as Main sets them, InitDav, RestoreMain.
        private static string Restore(MLWBackupInfoParamClass p, MSSSTaskManagerSharedMemory selection)
        {
            Directory.CreateDirectory(p.szInstallPath + "Log");
            Set("log", new MLWLogManagerClass());
            Set("err", new MLWErrorDefineClass());
            Set("hc", new MSSSHashCodeClass());
            Set("biPrm", p);
            MSSSTaskManagerClientClass task = new MSSSTaskManagerClientClass();
            // RestoreMain runs under a registered task, which is unregistered before done is
            // checked.
            Assert.True(task.RegisterTask("リストア処理"));
            Set("tcTaskClient", task);
            string target = Path.Combine(p.szInstallPath, "restored");
            Assert.True((bool)Call("InitDav"));
            bool done = (bool)Call("RestoreMain", target, "1", selection);
            task.UnregisterTask();
            Assert.True(done);
            return target;
        }

        private static string[] Problems(MLWBackupInfoParamClass p)
        {
            // Only rows whose OutType is not Normal are kept, each given as its EventID and
            // message.
            return Log(p.szInstallPath).Where(r => r.OutType != (sbyte)MLWLogManagerClass.LogType.Normal).Select(r => r.EventID + " " + r.OutMessage).ToArray();
        }

        [Fact]
        public void RestoreMainBringsBackTheSelectedFilesOfAVersionWithTheirHashChecked()
        {
            MLWBackupInfoParamClass p = Backup();
            MSSSTaskManagerSharedMemory selection = new MSSSTaskManagerSharedMemory();
            // A folder path with true selects the whole folder with its subfolders; c.txt is
            // picked on its own, so d.txt must stay out.
            selection.ResotreFileList.AddResotreFileListRow("/docs/", true);
            selection.ResotreFileList.AddResotreFileListRow("/other/c.txt", false);
            string target = Restore(p, selection);
            Assert.Empty(Problems(p));
            Assert.Equal("content of /docs/sub/b.txt", File.ReadAllText(target + "/docs/sub/b.txt"));
            // The restored file gets back the write time of its source.
            Assert.Equal(Stamp, File.GetLastWriteTime(target + "/docs/a.txt"));
            Assert.True(File.Exists(target + "/other/c.txt"));
            Assert.False(File.Exists(target + "/other/d.txt"));
        }

        [Fact]
        public void RestoredFileUnlikeItsRecordedHashIsReported()
        {
            MLWBackupInfoParamClass p = Backup();
            // The stored archive of a.txt is replaced (plain WebDAV upload into the activity's collection).
            MSSSWebDavQueueClientClass dav = Client(p, "", MSSSWebDavClass.WebDAVType.DAV);
            long size;
            string[] parts;
            // The new text is written locally as /x/a.txt, so the upload keeps the file name
            // a.txt.
            Assert.True(dav.UploadFile(Source(p, "/x/a.txt", "changed"), "/20240401000000001/docs", false, true, out size, out parts), dav.GetLastErrorMessage());
            dav.QueueThreadEnd();
            MSSSTaskManagerSharedMemory selection = new MSSSTaskManagerSharedMemory();
            selection.ResotreFileList.AddResotreFileListRow("/docs/a.txt", false);
            string target = Restore(p, selection);
            // The changed content is still restored; the mismatch only shows as one non-Normal log
            // row with that event ID.
            Assert.Equal("changed", File.ReadAllText(target + "/docs/a.txt"));
            Assert.Equal(new[] { "-7991" }, Problems(p).Select(e => e.Split(' ')[0]));
        }
    }
}
