using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using PRIDAZO.AlnoRo.Backup;
using PRIDAZO.AlnoRo.BackupInfoLibrary;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.LogManagerLibrary;
using PRIDAZO.SecureStorage.TaskManagerClientLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>Data center stand-in, MSSSWebDavService and MSSSTaskManagerService as services of bin/ (lock files there).</summary>
    public class BackupHost : IDisposable
    {
        public BackupHost()
        {
            Process.Start("bash", "\"" + Path.Combine(TestHost.BinDir, "..", "stubs", "datacenter", "start.sh") + "\"").WaitForExit();
            TaskManagerService.Start("MSSSWebDavService");
            TaskManagerService.Start("MSSSTaskManagerService");
            // RegisterChannel throws when a channel named "tcp" already exists, so the channel is
            // only set up once per test process. Port 0 lets the system pick the callback port.
            // TypeFilterLevel.Full lets the server sink deserialize the delegates and object
            // references the service sends back.
            if (ChannelServices.GetChannel("tcp") == null)
            {
                Hashtable props = new Hashtable { { "port", 0 }, { "bindTo", "127.0.0.1" }, { "machineName", "127.0.0.1" } };
                BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
                ChannelServices.RegisterChannel(new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server), false);
            }
            // After this registration, new MSSSWebDavRemoteQueueClass in this process creates a
            // proxy to the published object. A second registration would throw.
            if (RemotingConfiguration.IsWellKnownClientType(typeof(MSSSWebDavRemoteQueueClass)) == null)
                RemotingConfiguration.RegisterWellKnownClientType(typeof(MSSSWebDavRemoteQueueClass), "tcp://127.0.0.1:50400/MSSSWebDavRemoteQueueClass");
        }

        public void Dispose()
        {
            TaskManagerService.Stop("MSSSWebDavService");
            TaskManagerService.Stop("MSSSTaskManagerService");
        }
    }

    /// <summary>MLWBackup: its start up to the licence refusal, and its backup steps behind the check.</summary>
    public class BackupTests : IClassFixture<BackupHost>
    {
        private static readonly string Root = WebDavServiceHost.DavUrl.Replace("/dav/", "/");
        private static readonly string Spool = Path.Combine(Environment.GetEnvironmentVariable("DATACENTER_DIR") ?? "/tmp/mjsss3-datacenter", "mail", "spool");
        /// <summary>
        /// The type is looked up by name in the assembly that holds MLWFindFile. Step, Set and the
        /// GetField calls reach its static members through it.
        /// </summary>
        private static readonly Type Backup = typeof(MLWFindFile).Assembly.GetType("PRIDAZO.AlnoRo.Backup.MLWBackup");

        /// <summary>Install folder whose settings point at domain + collection; folder is the backup target.</summary>
        private static string Install(string domain, string coll, string folder, bool restartWebDav)
        {
            string install = TestInstall.Create(domain, coll, "ABCDEFGH12345678");
            MLWFundamentalESClass es = new MLWFundamentalESClass(true);
            es.Row.RestartWebDAV = restartWebDav;
            es.Row.EMailFlag = true;
            es.Row.EMailAddress = "owner@example.jp";
            es.Row.FilterExt = true;
            Assert.True(es.SetParam());
            // The directory setting is written only when a folder is given; the process-level
            // tests back up nothing.
            if (folder != null) Assert.True(new MLWGenericDSClass(true).SetDirectorySetting(new[] { folder }));
            return install;
        }

        private static MLWLogManagerDataSet.MLWLogTableDataTable Log(string install)
        {
            // The install path is joined by plain concatenation, so it ends with a separator.
            return new MLWLogManagerClass(install + "Log").GetLogDataSet().MLWLogTable;
        }

        private static string Run(string install, string args)
        {
            // The run may take up to two minutes. Each Error-type log row adds its EventID and a
            // space, so a run refused only by the licence yields "-8997 ".
            Process run = TestHost.Start("MLWBackup.exe", args);
            Assert.True(run.WaitForExit(120000));
            string errors = "";
            foreach (MLWLogManagerDataSet.MLWLogTableRow row in Log(install))
                if (row.OutType == (sbyte)MLWLogManagerClass.LogType.Error) errors += row.EventID + " ";
            return errors;
        }

        /// <summary>True when no other process holds the task lock.</summary>
        private static bool LockFree()
        {
            // A second task client takes the Task lock with a timeout of 1. busy comes back true
            // if MLWBackup still holds the lock after exiting.
            MSSSTaskManagerClientClass other = new MSSSTaskManagerClientClass();
            bool busy;
            Assert.True(other.RegisterTask("test"));
            Assert.True(other.LockWait(MSSSTaskManagerClientClass.LockType.Task, "", 1, out busy));
            other.LockRelease();
            other.UnregisterTask();
            return !busy;
        }

        private static object Step(string name, params object[] args)
        {
            // The first static method with a matching name and parameter count is called. Invoke
            // writes ref and out results back into args, which is how act[0] receives the
            // activity.
            foreach (MethodInfo m in Backup.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static))
                if (m.Name == name && m.GetParameters().Length == args.Length) return m.Invoke(null, args);
            throw new MissingMethodException(name);
        }

        /// <summary>Runs a step that returns bool; a failure shows the errors MLWBackup logged.</summary>
        private static void Ok(string name, params object[] args)
        {
            string errors = "";
            // Log rows are read only when the step returns false. Every row with a non-zero
            // OutType is reported.
            if (!(bool)Step(name, args))
                foreach (MLWLogManagerDataSet.MLWLogTableRow row in new MLWLogManagerClass().GetLogDataSet().MLWLogTable)
                    if (row.OutType != 0) errors += row.EventID + " " + row.OutMessage + "\n";
            if (errors != "")
                foreach (string f in Directory.GetFiles(new MLWBaseInfoClass().GetInstallPath() + "Log", "*.dat"))
                {
                    // Runs of three or more whitespace characters, plus an E right after them,
                    // become one line break. The raw log files read as lines, and only the last
                    // 3000 characters of each are kept.
                    string r = System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(f).Replace("\0", ""), @"\s{3,}E?", "\n");
                    errors += r.Substring(Math.Max(0, r.Length - 3000));
                }
            Assert.True(errors == "", name + ": " + errors);
        }

        private static void Set(string name, object value)
        {
            Backup.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).SetValue(null, value);
        }

        private static MSSSWebDavQueueClientClass Dav(string coll, MSSSWebDavClass.WebDAVType type = MSSSWebDavClass.WebDAVType.DAV)
        {
            MSSSWebDavQueueClientClass dav = new MSSSWebDavQueueClientClass();
            // Every client gets its own temporary work folder, while its install path stays in
            // bin.
            dav.SetEnvironmentEx(TestHost.BinDir, Path.GetTempPath() + Guid.NewGuid().ToString("N"), 1, Root + "dav/" + coll, Root + "svn/" + coll,
                Root + "cgi-bin/", "mlwuser", "mlwpass", 30000, "", 0, "", "", 0, 100, false, type);
            return dav;
        }

        /// <summary>
        /// An account on the data center (repository, CCInfo, mail templates) and the param an authenticated load
        /// would give for it (the load itself stops at the licence refusal), set into MLWBackup as Main leaves it.
        /// </summary>
        private static MLWBackupInfoParamClass Account(string folder, params MLWMailMessageDataClass.MailMessageType[] mails)
        {
            string coll = "bk" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // The repository is created by the Subversion-type client's CGI call. The DAV client
            // then fills in CCInfo and UDInfo, which the backup steps expect to find.
            MSSSWebDavQueueClientClass svn = Dav(coll, MSSSWebDavClass.WebDAVType.SUBVERSION);
            Assert.True(svn.CGICallCreateDAVandSVN(coll), "create " + svn.GetLastErrorMessage());
            MSSSWebDavQueueClientClass dav = Dav(coll);
            // No callback is passed, so queue errors appear only through the calls' results.
            dav.QueueThreadStart(null, null);
            Assert.True(dav.UploadTextData("/CCInfo", System.Text.Encoding.UTF8, ""), "ccinfo " + dav.GetLastErrorMessage());
            Assert.True(dav.MakeCollection("/UDInfo"), dav.GetLastErrorMessage());
            dav.QueueThreadEnd();
            Install(Root + "dav/", coll, folder, false);
            // The "tmp" wildcard filter is why skip.tmp must not reach the server.
            MLWFundamentalFSClass.FilterSetting tmp = new MLWFundamentalFSClass.FilterSetting { bCheckFilter = true, sFilter = "tmp", nMode = MLWFundamentalFSClass.FilterMode.WILD };
            Assert.True(new MLWGenericDSClass(true).SetFilterSetting(new[] { tmp }));

            MLWBackupInfoParamClass p = null;
            // LoadData fills p from the settings Install wrote. The versioning and CGI URLs are
            // then pointed at this repository, with a capacity of 1000 and one retry.
            Assert.True(new MLWGenericDSClass(false).LoadData(ref p, false));
            p.szConnectVersioningUrl = Root + "svn/" + coll;
            p.szConnectCgiUrl = Root + "cgi-bin/";
            p.lCapacityMax = 1000;
            p.iRetry = 1;
            MLWMailLibraryClass mail = new MLWMailLibraryClass();
            Assert.True(mail.Initialize(p));
            foreach (MLWMailMessageDataClass.MailMessageType type in mails)
                Assert.True(mail.SetMailFixedMessage(new MLWMailMessageDataClass { Type = type, Title = type + " " + coll, Message = "本文" }), mail.GetLastErrorMessage());

            MSSSTaskManagerClientClass task = new MSSSTaskManagerClientClass();
            Assert.True(task.RegisterTask("バックアップ処理"));
            // These statics are set in place of Main, which stops at the licence refusal before
            // setting them. GetParamInfo and InitDav then build on them.
            Set("log", new MLWLogManagerClass());
            Set("err", new MLWErrorDefineClass());
            Set("tcTaskClient", task);
            Set("biPrm", p);
            Set("biLobbyPrm", p);
            Set("dtStartDate", DateTime.Now);
            Ok("GetParamInfo", false);
            Ok("InitDav");
            return p;
        }

        [Fact]
        public void ManualRunRestartsTheWebDavServiceAndStopsAtTheLicenceRefusal()
        {
            string install = Install(Root, "lobby", null, true);
            // The WebDAV service's PID is taken from its lock file before the run. A different PID
            // afterwards shows that RestartWebDAV restarted the service.
            int webdav = int.Parse(File.ReadAllText(TaskManagerService.LockFile("MSSSWebDavService")));

            Assert.Equal("-8997 ", Run(install, ""));
            Assert.NotEqual(webdav, int.Parse(File.ReadAllText(TaskManagerService.LockFile("MSSSWebDavService"))));
            Assert.True(LockFree());
        }

        [Fact]
        public void ScheduledRunStampsItsScheduleAndStopsAtTheLicenceRefusal()
        {
            string install = Install(Root, "lobby", null, false);
            // The variable is set in this process, so MLWScTaskClass here uses the install's Tasks
            // folder, and the process Run starts inherits it unless told otherwise.
            Environment.SetEnvironmentVariable("MSSS_TASK_DIR", install + "Tasks");
            MLWScTaskClass sc = new MLWScTaskClass();
            MLWScTaskClass.ScheduleList s = new MLWScTaskClass.ScheduleList();
            s.ExecType = (sbyte)PRIDAZO.AlnoRo.DataBaseLibrary.MLWDataBaseClass.ScheduleExecType.Daily;
            s.ExecTime = DateTime.Now;
            // LastExecTime starts at tomorrow, so the range check after the run only passes if the
            // run restamped it.
            s.ExecDay = s.ExecDate = s.LastExecTime = DateTime.Today.AddDays(1);
            s.Comment = "";
            Assert.True(sc.AddScXMLs("user", "pw", s));
            MLWScTaskClass.ScheduleList[] list = null;
            Assert.True(sc.GetScXMLs(ref list));
            DateTime start = DateTime.Now;

            // The schedule's ID as the only argument makes this a scheduled run.
            Assert.Equal("-8997 ", Run(install, list[0].ID.ToString()));
            Assert.True(sc.GetScXMLs(ref list));
            Assert.InRange(list[0].LastExecTime, start.AddSeconds(-1), DateTime.Now);
            Assert.True(LockFree());
        }
        [Fact]
        public void BackupStepsPutTheFolderIntoACompleteRevisionRebuildTheCacheAndMailTheResult()
        {
            string src = Path.Combine(Path.GetTempPath(), "src" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            File.WriteAllText(Path.Combine(src, "a.txt"), "alpha");
            File.WriteAllText(Path.Combine(src, "skip.tmp"), "excluded");
            // Random(1) gives the same 1.2 MB of data on every run.
            byte[] data = new byte[1200000];
            new Random(1).NextBytes(data);
            File.WriteAllBytes(Path.Combine(src, "sub", "b.bin"), data);
            MLWBackupInfoParamClass p = Account(src, MLWMailMessageDataClass.MailMessageType.BackupCompleted, MLWMailMessageDataClass.MailMessageType.CapacityWarning);
            p.EMailFlags = MLWMailMessageDataClass.TypeFlagBackupCompleted | MLWMailMessageDataClass.TypeFlagCapacityWarning;

            Ok("CheckActivity", false);
            long usage = (long)Step("GetUsageSize");
            // 2-3 MB free at the start, above the 2 MB warning line; the 1.2 MB upload crosses it
            p.lCapacityMax = usage / 1000000 + 3;
            p.lSizeBorderLine = 2;
            // A one-element array is passed as the whole params array, so the activity
            // MakeActivity writes back lands in act[0] and is reused by later steps.
            object[] act = { null };
            Ok("MakeActivity", act);
            // CacheThread goes through Step, not Ok, so its result is not checked as a bool.
            Step("CacheThread", true);
            Ok("PickupFiles", false);
            Ok("MakeCollections", false);
            // Collections are merged in their own version, not marked complete; the upload then
            // gets a fresh activity.
            Ok("MergeActivity", act[0], false);
            Ok("MakeActivity", act);
            object[] upload = { usage, act[0], false };
            Ok("UploadFiles", upload);
            // upload[1] holds the activity as UploadFiles left it, so the merge uses any value the
            // step wrote back.
            Ok("MergeActivity", upload[1], false);
            Ok("MakeActivity", act);
            // A last empty activity is merged as complete, which gives the complete first row
            // checked below.
            Ok("MergeActivity", act[0], true);
            Step("CacheThread", true);
            long recount; // the data center recounts its usage (the stand-in's figure is kept until then)
            Assert.True(Dav(p.szCollection, MSSSWebDavClass.WebDAVType.SUBVERSION).CGICallDiskUsageSizeDAV(p.szCollection, out recount, false));
            // The usage measured before the upload goes in as the starting figure.
            Ok("UpdateAccountInfo", true, 0, usage);

            MLWBackupInfoClass info = new MLWBackupInfoClass(p);
            string error = "";
            MLWBackupInfoList history = info.GetBackupInfo(ref error);
            Assert.True(history != null, error);
            string files = "";
            // File names are gathered over every version, so files uploaded in different versions
            // all appear.
            foreach (MLWBackupInfoList.ReportListRow row in history.ReportList)
                foreach (MLWBackupInfoList.FileListRow file in info.GetFileList(row.VersionName, row.ActivityName, ref error).FileList)
                    files += file.FileName + " ";
            Assert.True(history.ReportList[0].Complete);
            Assert.Contains("/sub/b.bin ", files);
            Assert.Contains("/a.txt ", files);
            Assert.DoesNotContain("skip.tmp", files);
            string result;
            Assert.True(Dav(p.szCollection).GetProperty("/CCInfo", "ExecResultCA", out result));
            Assert.Equal("0", result);
            string spool = File.ReadAllText(Spool);
            Assert.Contains("BackupCompleted " + p.szCollection, spool);
            Assert.Contains("CapacityWarning " + p.szCollection, spool);

            // the next run deletes on the data center what was deleted here, and only that
            File.Delete(Path.Combine(src, "a.txt"));
            Step("CacheThread", true);
            Ok("PickupFiles", false);
            // The files found and the cache are read from MLWBackup's statics as PickupFiles and
            // CacheThread left them. The found list is sorted before the comparison.
            ArrayList found = (ArrayList)Backup.GetField("lstFiles", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            found.Sort();
            object cache = Backup.GetField("strRecord", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            ArrayList delete = info.GetDeleteFileList((PRIDAZO.AlnoRo.StringRecordLibrary.MLWStringRecordClass)cache, found, ref error);
            Assert.Equal(new[] { Path.Combine(src, "a.txt") }, (string[])delete.ToArray(typeof(string)));

            // its version deletes the file; the cache rebuilt after it, and -CALC asking the server, read it as deleted
            Ok("MakeActivity", act);
            Ok("StartDavThread");
            // The delete goes through the queue client started by StartDavThread, using the local
            // full path the delete list holds.
            MSSSWebDavQueueClientClass queue = (MSSSWebDavQueueClientClass)Backup.GetField("queueClient", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.True(queue.DeleteFile((string)delete[0]), queue.GetLastErrorMessage());
            Ok("EndDavThread");
            Ok("MergeActivity", act[0], true);
            Step("CacheThread", true);
            Assert.Equal("", Backup.GetField("szCacheErrorStr", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
            // Removing the CHANGE records leaves -CALC no local change data, so the deletion it
            // sees has to come from the server.
            foreach (string change in Directory.GetFiles(Path.Combine(p.szInstallPath, "Cache"), "CHANGE_*.dat")) File.Delete(change);
            MaintenanceTests.Job(p, "-CALC");
        }

        [Fact]
        public void ActivityLeftByAnInterruptedRunIsDeletedAndMailed()
        {
            MLWBackupInfoParamClass p = Account(null, MLWMailMessageDataClass.MailMessageType.BackupInterrupted);
            object[] act = { null };
            // This activity is made but never merged, just as an interrupted run would leave it.
            Ok("MakeActivity", act);

            Ok("CheckActivity", false);
            MSSSWebDavQueueClientClass dav = Dav(p.szCollection);
            string id, path, info;
            Assert.True(dav.GetActivityInfo(out id, out path, out info));
            // An empty activity ID after CheckActivity shows that the leftover activity was
            // deleted.
            Assert.Equal("", id);
            Assert.Contains("BackupInterrupted " + p.szCollection, File.ReadAllText(Spool));
        }
    }
}
