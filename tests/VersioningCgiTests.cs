using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>Versioning (mod_dav_svn), restore and the data center's CGI jobs, through MSSSWebDavService.</summary>
    public class VersioningCgiTests : IClassFixture<WebDavServiceHost>
    {
        private static readonly string Root = WebDavServiceHost.DavUrl.Replace("/dav/", "/");
        private static readonly string DataDir = Environment.GetEnvironmentVariable("DATACENTER_DIR") ?? "/tmp/mjsss3-datacenter";
        private readonly ArrayList Errors = new ArrayList();

        private static string NewName(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        // A queue client of a collection; create makes its WebDAV folder and Subversion repository (create CGI).
        private MSSSWebDavQueueClientClass Client(string coll, bool create, MSSSWebDavClass.WebDAVType type = MSSSWebDavClass.WebDAVType.SUBVERSION)
        {
            MSSSWebDavQueueClientClass client = new MSSSWebDavQueueClientClass();
            client.SetEnvironmentEx(TestHost.BinDir, Path.Combine(Path.GetTempPath(), NewName("w")), 1, Root + "dav/" + coll, Root + "svn/" + coll,
                Root + "cgi-bin/", "mlwuser", "mlwpass", 30000, "", 0, "", "", 0, 100, false, type);
            client.QueueThreadStart((s, error, t, info) => { lock (Errors) Errors.Add(t + " " + error + " " + info); }, null);
            if (create) Assert.True(client.CGICallCreateDAVandSVN(coll), client.GetLastErrorMessage());
            return client;
        }

        private static string LocalFile(string name, byte[] data)
        {
            string dir = Path.Combine(Path.GetTempPath(), NewName("l"));
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(Path.Combine(dir, name), data);
            return Path.Combine(dir, name);
        }

        [Fact]
        public void RestoreBringsBackSplitZippedFileAndText()
        {
            string coll = NewName("rs");
            byte[] data = new byte[3000];
            new Random(1).NextBytes(data);
            long size;
            string[] parts;
            Client(coll, true).QueueThreadEnd();
            MSSSWebDavQueueClientClass dav = Client(coll, false, MSSSWebDavClass.WebDAVType.DAV);
            Assert.True(dav.MakeCollection("/docs"));
            Assert.True(dav.UploadFile(LocalFile("data.bin", data), "/docs", false, true, out size, out parts), dav.GetLastErrorMessage());
            Assert.True(dav.UploadTextData("/docs/note.txt", Encoding.GetEncoding("Shift_JIS"), "メモ"));
            dav.QueueThreadEnd();
            Assert.True(parts.Length > 1);

            MSSSWebDavQueueClientClass restore = Client(coll, false, MSSSWebDavQueueClientClass.DAV_RESTORE);
            string target = Path.Combine(Path.GetTempPath(), NewName("r"));
            string text = "";
            Assert.True(restore.DownloadFileEx(target, "/docs/data.bin", MSSSWebDavClass.ArchiveModeList[2]), restore.GetLastErrorMessage());
            Assert.True(restore.DownloadTextData("/docs/note.txt", Encoding.GetEncoding("Shift_JIS"), ref text), restore.GetLastErrorMessage());
            restore.QueueThreadEnd();
            Assert.Empty(Errors);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(target, "data.bin")));
            Assert.Equal("メモ", text);
        }

        [Fact]
        public void BackupSessionCommitsARevisionAndDropsAnInterruptedOne()
        {
            string coll = NewName("bk");
            MSSSWebDavQueueClientClass client = Client(coll, true);
            string act, ws, name, path, space;
            long size;
            string[] parts;
            Assert.True(client.MakeActivity("/", "20240101000000001", "first backup", out act, out ws), client.GetLastErrorMessage());
            Assert.True(client.SetActivityInfo("20240101000000001", act, ws));
            Assert.True(client.GetActivityInfo(out name, out path, out space));
            Assert.Equal(new[] { "20240101000000001", act, ws }, new[] { name, path, space });
            Assert.True(client.UploadFile(LocalFile("a.txt", Encoding.ASCII.GetBytes("backup")), "/docs", false, true, out size, out parts), client.GetLastErrorMessage());
            client.QueueThreadEnd();
            Assert.Empty(Errors);
            Assert.True(client.MergeActivity("/", act, DateTime.Now, DateTime.Now, true), client.GetLastErrorMessage());

            MSSSWebDavFileListSet report = client.ReportList("", "", false, true);
            MSSSWebDavFileListSet.WebDAVReportListRow row = Assert.Single(report.WebDAVReportList.Rows.Cast<MSSSWebDavFileListSet.WebDAVReportListRow>());
            Assert.Equal(new object[] { "1", "first backup", true, "20240101000000001" }, new object[] { row.VersionName, row.Comment, row.Complete, row.ActivityName });
            Assert.Contains(report.WebDAVChangePaths.Rows.Cast<MSSSWebDavFileListSet.WebDAVChangePathsRow>(),
                r => r.ChangePath == "/docs/a.txt" && r.UpdateType == (int)MSSSWebDavClass.VersionUpdateType.Added);
            MSSSVersioningInfoDataClass info = client.GetVersioningProperty("/docs/a.txt", "1");
            Assert.Equal(new object[] { "20240101000000001", 6L }, new object[] { info.ActivityName, info.OriginalFileSize });

            Assert.True(client.MakeActivity("/", "20240101000000002", "interrupted", out act, out ws), client.GetLastErrorMessage());
            Assert.True(client.DeleteActivity("20240101000000002", act), client.GetLastErrorMessage());
            Assert.True(client.GetActivityInfo(out name, out path, out space));
            Assert.Equal("", name);
            Assert.Single(client.ReportList("", "", false, false).WebDAVReportList);
        }

        [Fact]
        public void DumpJobsRebuildTheRepository()
        {
            string coll = NewName("du");
            MSSSWebDavQueueClientClass client = Client(coll, true);
            string act, ws;
            Assert.True(client.MakeActivity("/", "20240101000000003", "to dump", out act, out ws), client.GetLastErrorMessage());
            Assert.True(client.SetActivityInfo("20240101000000003", act, ws));
            Assert.True(client.MergeActivity("/", act), client.GetLastErrorMessage());
            string[] dumps;
            Assert.True(client.CGICallDumpOutSVN(coll, "1", "1", ""), client.GetLastErrorMessage());
            Assert.True(client.CGICallDumpListSVN(coll, out dumps), client.GetLastErrorMessage());
            Assert.Equal(new[] { "dump1" }, dumps);
            Assert.True(client.CGICallRecreateSVN(coll), client.GetLastErrorMessage());
            Assert.Empty(client.ReportList().WebDAVReportList);
            Assert.True(client.CGICallDumpLoadSVN(coll, "1", "1"));
            client.QueueThreadEnd();
            Assert.Empty(Errors);
            Assert.Equal("to dump", client.ReportList().WebDAVReportList[0].Comment);
            Assert.True(client.CGICallDumpDeleteSVN(coll, "", ""), client.GetLastErrorMessage());
            Assert.True(client.CGICallDumpListSVN(coll, out dumps));
            Assert.Empty(dumps);
        }

        [Fact]
        public void ActivityCacheAndUserInfoListTheirRows()
        {
            string coll = NewName("ac");
            MSSSWebDavQueueClientClass client = Client(coll, true);
            string act, ws;
            Assert.True(client.MakeActivity("/", "20240101000000004", "cached", out act, out ws), client.GetLastErrorMessage());
            Assert.True(client.CGICallActivityCacheRefresh(coll, "20240101000000004"), client.GetLastErrorMessage());
            Assert.Equal(new[] { "20240101000000004" }, client.CGICallActivityList(coll).Cast<string>());
            Assert.True(client.DeleteActivity("20240101000000004", act), client.GetLastErrorMessage());
            Assert.True(client.CGICallActivityCacheRefresh(coll, ""), client.GetLastErrorMessage());
            Assert.Empty(client.CGICallActivityList(coll));

            Hashtable user = new Hashtable();
            foreach (string key in new[] { "SerialCode", "UserName", "Version", "LastResult", "LastDateTime", "MaxCapacity", "UsedSize", "TrialFlag", "TrialBegin", "TrialEnd" }) user[key] = "";
            user["SerialCode"] = "S1";
            user["UserName"] = "山田";
            user["LastDateTime"] = "2024/01/02 03:04:05";
            Assert.True(client.CGICallUserInfo(coll, "update", user), client.GetLastErrorMessage());
            Hashtable users = client.CGICallCCInfoList(coll, "S1");
            Assert.Equal(20240102030405L, users["S1"]);
        }

        [Fact]
        public void DiskUsageAndMailReplies()
        {
            string coll = NewName("mu");
            MSSSWebDavQueueClientClass client = Client(coll, true);
            long usage;
            Assert.True(client.CGICallDiskUsageSizeDAV(coll, out usage, false), client.GetLastErrorMessage());
            Assert.True(usage > 0 && usage % 1024 == 0);
            Assert.True(client.CGICallSendMail(coll, "user@example.jp", "お知らせ", "本文" + coll, "", "", 7, "3.0"), client.GetLastErrorMessage());
            Assert.Contains("本文" + coll, File.ReadAllText(Path.Combine(DataDir, "mail", "spool")));
        }

        [Fact]
        public void CgiErrorReplyIsAnErrorResult()
        {
            string coll = NewName("er");
            MSSSWebDavQueueClientClass client = Client(coll, false);
            Assert.False(client.CGICallDumpOutSVN(coll, "1", "1", ""));
            Assert.Contains("エラー", client.GetLastErrorMessage());
            Assert.Null(client.CGICallActivityList(coll));
            Assert.True(client.CGICallCreateDAVandSVN(coll));
            Assert.False(client.CGICallCreateDAVandSVN(coll));
            Assert.Contains("既に存在します", client.GetLastErrorMessage());
        }
    }
}
