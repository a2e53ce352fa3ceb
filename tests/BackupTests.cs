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
            if (ChannelServices.GetChannel("tcp") == null)
            {
                Hashtable props = new Hashtable { { "port", 0 }, { "bindTo", "127.0.0.1" }, { "machineName", "127.0.0.1" } };
                BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
                ChannelServices.RegisterChannel(new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server), false);
            }
            if (RemotingConfiguration.IsWellKnownClientType(typeof(MSSSWebDavRemoteQueueClass)) == null)
                RemotingConfiguration.RegisterWellKnownClientType(typeof(MSSSWebDavRemoteQueueClass), "tcp://127.0.0.1:50400/MSSSWebDavRemoteQueueClass");
        }

        public void Dispose()
        {
            TaskManagerService.Stop("MSSSWebDavService");
            TaskManagerService.Stop("MSSSTaskManagerService");
        }
    }

    /// <summary>MLWBackup (006): its start up to the licence refusal, and its backup steps behind the check.</summary>
    public class BackupTests : IClassFixture<BackupHost>
    {
        private static readonly string Root = WebDavServiceHost.DavUrl.Replace("/dav/", "/");
        private static readonly string Spool = Path.Combine(Environment.GetEnvironmentVariable("DATACENTER_DIR") ?? "/tmp/mjsss3-datacenter", "mail", "spool");
        private static readonly Type Backup = typeof(MLWFindFile).Assembly.GetType("PRIDAZO.AlnoRo.Backup.MLWBackup");

        /// <summary>Install folder whose settings point at domain + collection; folder is the backup target.</summary>
        private static string Install(string domain, string coll, string folder, bool restartWebDav)
        {
            string install = TestInstall.Create();
            Directory.CreateDirectory(install + "Log");
            MLWFundamentalFCClass fc = new MLWFundamentalFCClass(true);
            fc.Row.DomainFC = domain;
            fc.Row.CollectionFC = coll;
            fc.Row.DavIdFC = "mlwuser";
            fc.Row.DavPwdFC = "mlwpass";
            Assert.True(fc.SetParam());
            MLWFundamentalNSClass ns = new MLWFundamentalNSClass(true);
            ns.Row.SSL = 0;
            Assert.True(ns.SetParam());
            MLWFundamentalESClass es = new MLWFundamentalESClass(true);
            es.Row.SerialCode = "ABCDEFGH12345678";
            es.Row.RestartWebDAV = restartWebDav;
            es.Row.EMailFlag = true;
            es.Row.EMailAddress = "owner@example.jp";
            es.Row.FilterExt = true;
            Assert.True(es.SetParam());
            if (folder != null) Assert.True(new MLWGenericDSClass(true).SetDirectorySetting(new[] { folder }));
            return install;
        }

        private static MLWLogManagerDataSet.MLWLogTableDataTable Log(string install)
        {
            return new MLWLogManagerClass(install + "Log").GetLogDataSet().MLWLogTable;
        }

        private static string Run(string install, string args)
        {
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
            MSSSTaskManagerClientClass other = new MSSSTaskManagerClientClass();
            bool busy;
            Assert.True(other.RegisterTask("test"));
            Assert.True(other.LockWait(MSSSTaskManagerClientClass.LockType.Task, "", 1, out busy));
            other.LockRelease();
            other.UnregisterTask();
            return !busy;
        }

        [Fact]
        public void ManualRunRestartsTheWebDavServiceAndStopsAtTheLicenceRefusal()
        {
            string install = Install(Root, "lobby", null, true);
            int webdav = int.Parse(File.ReadAllText(TaskManagerService.LockFile("MSSSWebDavService")));

            Assert.Equal("-8997 ", Run(install, ""));
            Assert.NotEqual(webdav, int.Parse(File.ReadAllText(TaskManagerService.LockFile("MSSSWebDavService"))));
            Assert.True(LockFree());
        }

        [Fact]
        public void ScheduledRunStampsItsScheduleAndStopsAtTheLicenceRefusal()
        {
            string install = Install(Root, "lobby", null, false);
            Environment.SetEnvironmentVariable("MSSS_TASK_DIR", install + "Tasks");
            MLWScTaskClass sc = new MLWScTaskClass();
            MLWScTaskClass.ScheduleList s = new MLWScTaskClass.ScheduleList();
            s.ExecType = (sbyte)PRIDAZO.AlnoRo.DataBaseLibrary.MLWDataBaseClass.ScheduleExecType.Daily;
            s.ExecTime = DateTime.Now;
            s.ExecDay = s.ExecDate = s.LastExecTime = DateTime.Today.AddDays(1);
            s.Comment = "";
            Assert.True(sc.AddScXMLs("user", "pw", s));
            MLWScTaskClass.ScheduleList[] list = null;
            Assert.True(sc.GetScXMLs(ref list));
            DateTime start = DateTime.Now;

            Assert.Equal("-8997 ", Run(install, list[0].ID.ToString()));
            Assert.True(sc.GetScXMLs(ref list));
            Assert.InRange(list[0].LastExecTime, start.AddSeconds(-1), DateTime.Now);
            Assert.True(LockFree());
        }
    }
}
