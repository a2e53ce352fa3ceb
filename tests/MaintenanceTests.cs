/*
 * Runs MLWMaintenance in two ways. As a process started through TestHost, the tests check its exit
 * and the events it logs. In-process, they set the program's static fields by reflection and
 * invoke its private static ExecRepair for one mode. Task registers a client with the task manager
 * and can also take, over .NET remoting on tcp port 50300, the Task lock that a running
 * MLWMaintenance takes. Backups come from BackupInfoTests.Backup on Guid-named accounts. The
 * assertions then read back the cache, file lists, CCInfo properties and the repository listing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using PRIDAZO.AlnoRo.BackupInfoLibrary;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.LogManagerLibrary;
using PRIDAZO.AlnoRo.OptimizationLibrary;
using PRIDAZO.SecureStorage.RemoteTaskManagerLibrary;
using PRIDAZO.SecureStorage.TaskManagerClientLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>MLWMaintenance: the program up to the licence refusal, and each job's routine behind it.</summary>
    public class MaintenanceTests : IClassFixture<WebDavServiceHost>, IClassFixture<TaskManagerService>
    {
        /// <summary>
        /// If the assembly lacks this type, GetType returns null and every reflection call on
        /// Program fails.
        /// </summary>
        private static readonly Type Program = Assembly.Load("MLWMaintenance").GetType("PRIDAZO.AlnoRo.Maintenance.MLWMaintenance");
        /// <summary>
        /// Used only for its Backup helper.
        /// </summary>
        private readonly BackupInfoTests Dc = new BackupInfoTests();

        // A registered task client; locked: it holds the Task lock a running MLWMaintenance takes (lock name per process name).
        private static MSSSTaskManagerClientClass Task(bool locked)
        {
            MSSSTaskManagerClientClass task = new MSSSTaskManagerClientClass();
            bool busy;
            Assert.True(task.RegisterTask("test"), task.GetLastErrorMessage());
            if (locked)
            {
                // Picks the last registered row with this process's id, which is the task
                // registered just above; Last throws if there is none. Its AccessKey identifies
                // the caller to LockWait.
                string key = task.GetTaskInfoList().TaskClientInfoTable.Rows.Cast<MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow>()
                    .Last(r => r.ProcessID == Process.GetCurrentProcess().Id).AccessKey;
                // The lock name ends in the process name, here "_MLWMaintenance". A busy result of
                // false means the lock was free and is now held.
                Assert.True(((MSSSRemoteTaskManagerClass)Activator.GetObject(typeof(MSSSRemoteTaskManagerClass), "tcp://127.0.0.1:50300/MSSSRemoteTaskManagerClass")).LockWait(key, "_MSSS300_TaskAccess_Mtx_Task_" + Environment.MachineName.ToUpper() + "_MLWMaintenance", 1, out busy));
                Assert.False(busy);
            }
            return task;
        }

        // MLWMaintenance.ExecRepair(mode, start, end) for p with the program's statics set as Main sets them.
        internal static void Job(MLWBackupInfoParamClass p, params string[] args)
        {
            // If the run fails, the assertion message carries the text of every log file, with NUL
            // characters removed.
            Assert.True(Run(null, p, args), string.Join("\n", Directory.GetFiles(p.szInstallPath + "Log").Select(f => File.ReadAllText(f).Replace("\0", ""))));
        }

        // ExecRepair's result; before gets the job's registered task first (an abort request, say).
        private static bool Run(Action<MSSSTaskManagerClientClass> before, MLWBackupInfoParamClass p, params string[] args)
        {
            Directory.CreateDirectory(p.szInstallPath + "Log");
            MSSSTaskManagerClientClass task = Task(false);
            // Name/value pairs that the loop below stores into the program's statics. Both sMode
            // and sProcName get the mode. bAbortFlag and bDavErrFlg are reset to false, because
            // static fields keep their values from an earlier run in this process.
            object[] statics = { "log", new MLWLogManagerClass(), "err", new MLWErrorDefineClass(), "biPrm", p, "tcTaskClient", task, "sMode", args[0], "sProcName", args[0],
                "bAbortFlag", false, "bDavErrFlg", false };
            for (int i = 0; i < statics.Length; i += 2)
                Program.GetField((string)statics[i], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, statics[i + 1]);
            try
            {
                if (before != null) before(task);
                // args[0] is the mode. Start and end are passed only when more than two args are
                // given, otherwise empty strings. ("-OPTIMIZE","1","1") becomes
                // ExecRepair("-OPTIMIZE","1","1"), and ("-REPAIR") becomes
                // ExecRepair("-REPAIR","",""). An exception inside ExecRepair arrives wrapped in
                // TargetInvocationException.
                return (bool)Program.GetMethod("ExecRepair", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { args[0], args.Length > 2 ? args[1] : "", args.Length > 2 ? args[2] : "" });
            }
            finally
            {
                // Unregistering in finally keeps a failed run from leaving its task registered for
                // the next Task call.
                task.UnregisterTask();
            }
        }

        private static MLWBackupInfoParamClass Account(string prefix)
        {
            // The prefix plus the first 12 hex digits of a new Guid, for example "rp" followed by
            // 12 characters.
            string coll = prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
            MLWBackupInfoParamClass p = BackupInfoTests.Param(coll);
            p.szCollection = coll;
            return p;
        }

        /// <summary>
        /// The client's queue is already started here, so callers end it with QueueThreadEnd.
        /// </summary>
        private static MSSSWebDavQueueClientClass Dav(MLWBackupInfoParamClass p)
        {
            MSSSWebDavQueueClientClass dav = new MSSSWebDavQueueClientClass();
            dav.SetEnvironmentEx(p.szInstallPath, p.szWorkFolder, 1, p.szConnectUrl, "", "", "mlwuser", "mlwpass", 30000, "", 0, "", "", 0, 100, false,
                MSSSWebDavClass.WebDAVType.DAV);
            dav.QueueThreadStart(null, null);
            return dav;
        }

        [Fact]
        public void ProgramRegistersLocksAndStopsAtTheLicenceRefusal()
        {
            string install = TestInstall.Create(WebDavServiceHost.DavUrl.Replace("dav/", ""), "lobby", "ABCDEFGH12345678");

            // The first run meets the lock held by other. Once the lock is released, the second
            // run goes on to the licence check.
            MSSSTaskManagerClientClass other = Task(true);
            using (Process first = TestHost.Start("MLWMaintenance.exe", "-REPAIR")) Assert.True(first.WaitForExit(120000));
            other.LockRelease();
            other.UnregisterTask();
            using (Process second = TestHost.Start("MLWMaintenance.exe", "-REPAIR")) Assert.True(second.WaitForExit(120000));

            MLWLogManagerDataSet logs = new MLWLogManagerClass(install + "Log").GetLogDataSet();
            string[] events = logs.MLWLogTable.Rows.Cast<MLWLogManagerDataSet.MLWLogTableRow>().Select(r => r.EventID).ToArray();
            Assert.Contains("-38", events);
            // The log must contain event -38 and must end with the not-registered code from the
            // licence check.
            Assert.Equal(((int)MLWErrorDefineClass.Authentication.CHECK_ERR_NON_REGIST).ToString(), events.Last());
            // Taking the lock again without busy shows that the second run released it.
            MSSSTaskManagerClientClass after = Task(true); // the lock was released
            after.LockRelease();
            after.UnregisterTask();
        }

        [Fact]
        public void ParameterMistakesEndWithTheirLogLine()
        {
            // Each case gets a fresh install: no mode, -OPTIMIZE without its range, and an unknown
            // mode. Each must exit with code 0 after logging exactly one row, event -50.
            foreach (string args in new[] { "", "-OPTIMIZE", "-BOGUS" })
            {
                string install = TestInstall.Create();
                Directory.CreateDirectory(install + "Log");
                using (Process run = TestHost.Start("MLWMaintenance.exe", args))
                {
                    Assert.True(run.WaitForExit(120000));
                    Assert.Equal(0, run.ExitCode);
                }
                MLWLogManagerDataSet logs = new MLWLogManagerClass(install + "Log").GetLogDataSet();
                Assert.Equal(new[] { "-50" }, logs.MLWLogTable.Rows.Cast<MLWLogManagerDataSet.MLWLogTableRow>().Select(r => r.EventID));
            }
        }

        [Fact]
        public void RepairRebuildsTheCacheAndConvertVersionsTheFileRepository()
        {
            MLWBackupInfoParamClass p = Account("rp");
            Dc.Backup(p, "20240401000000001", "first", true);
            string local = Path.Combine(p.szWorkFolder, "b.txt");
            File.WriteAllText(local, "plain dav");
            MSSSWebDavQueueClientClass dav = Dav(p);
            long size;
            string[] parts;
            Assert.True(dav.MakeCollection("/old"));
            // A plain file uploaded to /old outside any backup. After -CONVERT it must show up in
            // version 2 with DavFilePath /old/b.txt and the uploaded size.
            Assert.True(dav.UploadFile(local, "/old", false, true, out size, out parts), dav.GetLastErrorMessage());
            dav.QueueThreadEnd();

            string error = "";
            MLWBackupInfoClass info = new MLWBackupInfoClass(p);
            MLWBackupInfoList.ReportListRow stale = info.GetBackupInfo(ref error).ReportList[0];
            // A stale comment is written into the cache; -REPAIR must rebuild the row from the
            // repository and write FILE_<activity>.dat.
            stale.Comment = "stale";
            Assert.True(info.WriteCacheBackupInfo(stale, ref error), error);

            Job(p, "-REPAIR");
            Assert.Equal("backup 20240401000000001", info.GetBackupInfo(ref error).ReportList[0].Comment);
            Assert.True(File.Exists(Path.Combine(p.szInstallPath, "Cache", "FILE_20240401000000001.dat")));

            Job(p, "-CONVERT");
            MLWBackupInfoList.ReportListRow converted = info.GetBackupInfo(ref error).ReportList[0];
            Assert.Equal("2", converted.VersionName);
            MLWBackupInfoList files = info.GetFileList("2", converted.ActivityName, true, ref error);
            MLWBackupInfoList.FileListRow old = files.FileList.Rows.Cast<MLWBackupInfoList.FileListRow>().Single(r => r.FileName == "/old/b.txt");
            Assert.Equal(new object[] { "/old/b.txt", size, converted.ActivityName }, new object[] { old.DavFilePath, old.ArchiveSize, old.ActivityName });
            Assert.Contains(files.FileList.Rows.Cast<MLWBackupInfoList.FileListRow>(), r => r.FileName == "/docs/a.txt" && r.DavFilePath == "/20240401000000001/docs/a.txt" && r.OriginalFileSize == 5);
        }
        [Fact]
        public void CalcSendsTheSizesOptimizeDropsTheFirstVersionAndInitializeEmptiesTheRepository()
        {
            MLWBackupInfoParamClass p = Account("cl");
            p.lCapacityMax = 10;
            Dc.Backup(p, "20240501000000001", "first", true);
            Dc.Backup(p, "20240501000000002", "second!", false);
            MSSSWebDavQueueClientClass dav = Dav(p);
            // An empty /CCInfo resource that -CALC writes its size properties onto.
            Assert.True(dav.UploadTextData("/CCInfo", System.Text.Encoding.UTF8, ""));
            dav.QueueThreadEnd();

            string coll = p.szCollection;
            // With a wrong collection the run fails, and DCUsedSize on /CCInfo must then be absent
            // or empty.
            p.szCollection = "missing"; // the usage query fails: nothing is sent
            Assert.False(Run(null, p, "-CALC"));
            p.szCollection = coll;
            string sent;
            Assert.False(dav.GetProperty("/CCInfo", "DCUsedSize", out sent) && sent.Length > 0);
            Job(p, "-CALC");
            long[] sizes = new[] { "DCUsedSize", "BackupSize", "CanOptimizeSize" }.Select(name =>
            {
                string value;
                Assert.True(dav.GetProperty("/CCInfo", name, out value), dav.GetLastErrorMessage());
                // Each value has the form "n,n", and the number after the comma is taken: "3,1200"
                // gives 1200. The used size must equal the backup size plus the optimizable size,
                // and the optimizable size must be positive.
                Assert.Matches(@"^\d+,\d+$", value);
                return long.Parse(value.Split(',')[1]);
            }).ToArray();
            Assert.True(sizes[2] > 0);
            Assert.Equal(sizes[0], sizes[1] + sizes[2]);

            // Optimizing range 1 to 1 drops the first version, so the remaining info is version
            // "2", the second backup's activity, and a count of 1.
            Job(p, "-OPTIMIZE", "1", "1");
            string version, activity;
            int count;
            MLWOptimizationClass opt = new MLWOptimizationClass(p, null, null);
            Assert.True(opt.GetOptimizeInfo(out version, out activity, out count), opt.GetLastErrorMessage());
            Assert.Equal(new object[] { "2", "20240501000000002", 1 }, new object[] { version, activity, count });

            // The abort flag set before the run makes -INITIALIZE return false. A second run
            // without it leaves only the root and /CCInfo, and no report rows.
            Assert.False(Run(task => task.SetProgressAbortFlag("", true), p, "-INITIALIZE")); // aborted by the user
            Job(p, "-INITIALIZE");
            Assert.Equal(new[] { "/", "/CCInfo" }, dav.FileList("/", "", false, false).WebDavFileList.Rows.Cast<MSSSWebDavFileListSet.WebDavFileListRow>().Select(r => r.FileName));
            string error = "";
            Assert.Equal(0, new MLWBackupInfoClass(p).GetBackupInfo(ref error).ReportList.Count);
        }
    }
}
