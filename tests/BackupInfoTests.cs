using System;
using System.Collections;
using System.IO;
using System.Linq;
using PRIDAZO.AlnoRo.BackupInfoLibrary;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.StringRecordLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>Backup history (MLWBackupInfoClass) over the versioning stand-in.</summary>
    public class BackupInfoTests : IClassFixture<WebDavServiceHost>
    {
        /// <summary>
        /// DavUrl ends in "/dav/"; replacing that segment gives the server root, and Param hangs
        /// the dav/, svn/ and cgi-bin/ paths off it.
        /// </summary>
        private static readonly string Root = WebDavServiceHost.DavUrl.Replace("/dav/", "/");
        private readonly ArrayList Errors = new ArrayList();

        /// <summary>
        /// Each call creates a new install folder, so tests never share settings or cache files;
        /// the collection name picks the repository on the server.
        /// </summary>
        internal static MLWBackupInfoParamClass Param(string coll)
        {
            MLWBackupInfoParamClass p = new MLWBackupInfoParamClass();
            p.szInstallPath = TestInstall.Create();
            p.szWorkFolder = Path.Combine(p.szInstallPath, "Temp");
            p.iSplitSize = 1;
            p.szConnectUrl = Root + "dav/" + coll;
            p.szConnectVersioningUrl = Root + "svn/" + coll;
            p.szConnectCgiUrl = Root + "cgi-bin/";
            p.szUserID = "mlwuser";
            p.szPassword = "mlwpass";
            p.iTimeOut = 30000;
            p.iInterval = 100;
            p.bSubVersion = false;
            return p;
        }

        // One backup session on the repository of p: an activity, optionally one file, merged as complete.
        internal void Backup(MLWBackupInfoParamClass p, string activity, string text, bool create)
        {
            MSSSWebDavQueueClientClass client = new MSSSWebDavQueueClientClass();
            // The client gets the same install, work folder and URLs as p, so its files land where
            // MLWBackupInfoClass later looks.
            client.SetEnvironmentEx(p.szInstallPath, p.szWorkFolder, 1, p.szConnectUrl, p.szConnectVersioningUrl, p.szConnectCgiUrl,
                "mlwuser", "mlwpass", 30000, "", 0, "", "", 0, 100, false, MSSSWebDavClass.WebDAVType.SUBVERSION);
            // The callback may run on the queue's own thread, so Errors is locked before it is
            // written.
            client.QueueThreadStart((s, error, t, info) => { lock (Errors) Errors.Add(t + " " + error + " " + info); }, null);
            // The collection name is the last URL segment: ".../dav/hc1234" gives "hc1234".
            if (create) Assert.True(client.CGICallCreateDAVandSVN(p.szConnectUrl.Substring(p.szConnectUrl.LastIndexOf('/') + 1)), client.GetLastErrorMessage());
            string act, ws;
            long size;
            string[] parts;
            Assert.True(client.MakeActivity("/", activity, "backup " + activity, out act, out ws), client.GetLastErrorMessage());
            Assert.True(client.SetActivityInfo(activity, act, ws));
            // With null text the activity stays empty and the session only creates the version.
            if (text != null)
            {
                string dir = Path.Combine(p.szWorkFolder, activity);
                Directory.CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, "a.txt"), text);
                Assert.True(client.UploadFile(Path.Combine(dir, "a.txt"), "/docs", false, true, out size, out parts), client.GetLastErrorMessage());
            }
            // QueueThreadEnd comes before the Errors check and the merge, so queued uploads have
            // finished and any callback errors are already recorded.
            client.QueueThreadEnd();
            Assert.Empty(Errors);
            Assert.True(client.MergeActivity("/", act, DateTime.Now, DateTime.Now, true), client.GetLastErrorMessage());
        }

        [Fact]
        public void HistoryAndFileListAreReadFromTheCache()
        {
            // The random 12-character suffix gives a repository that does not yet exist, hence
            // create is true.
            MLWBackupInfoParamClass p = Param("hc" + Guid.NewGuid().ToString("N").Substring(0, 12));
            Backup(p, "20240201000000001", null, true);

            // Rows written here take values that only this test sets, such as the comment "cached"
            // and OptimizeSize 42, so matching them proves the reader used the cache.
            string cache = Path.Combine(p.szInstallPath, "Cache");
            MSSSWebDavFileListSet rows = new MSSSWebDavFileListSet();
            MSSSWebDavFileListSet.CacheReportListRow report = rows.CacheReportList.NewCacheReportListRow();
            report.VersionName = "1";
            report.CreateDateTime = new DateTime(2024, 2, 1);
            report.Comment = "cached";
            report.Complete = true;
            report.ActivityName = "20240201000000001";
            report.OptimizeSize = 42;
            report.CacheFlag = true;
            report.ChangeCacheFlag = false;
            report.StartDateTime = report.EndDateTime = new DateTime(2024, 2, 1, 1, 0, 0);
            report.RestoreSize = 6;
            report.DCUsedSize = 100;
            // REPORT_CACHE.dat holds the report rows, with record size 896 and '\n' as separator.
            new MLWStringRecordClass(cache, "REPORT_CACHE.dat", 896, '\n').WriteRecord(report, -1);
            MSSSWebDavFileListSet.CacheFileListRow file = rows.CacheFileList.NewCacheFileListRow();
            file.FileName = "/docs/a.txt";
            file.Collection = false;
            file.DavFilePath = "/20240201000000001/a.txt";
            file.OriginalFileStamp = new DateTime(2024, 1, 31);
            file.OriginalFileSize = 6;
            file.OriginalFileHash = "h";
            file.ActivityName = "20240201000000001";
            file.ArchiveSize = 5;
            file.UpdateType = 0;
            file.FileAttributes = 32;
            file.ArchiveMode = "";
            // The file list is kept per activity: its name carries the same activity name as the
            // session and the report row.
            new MLWStringRecordClass(cache, "FILE_20240201000000001.dat", 896, '\n').WriteRecord(file, -1);

            MLWBackupInfoClass info = new MLWBackupInfoClass(p);
            string error = "";
            MLWBackupInfoList history = info.GetBackupInfo(ref error);
            Assert.True(history != null, error);
            // Assert.Single also fails if the server's own session shows up as a second history
            // row.
            MLWBackupInfoList.ReportListRow row = Assert.Single(history.ReportList.Rows.Cast<MLWBackupInfoList.ReportListRow>());
            Assert.Equal(new object[] { "1", "cached", true, 42L, 6L, 100L }, new object[] { row.VersionName, row.Comment, row.Complete, row.OptimizeSize, row.RestoreSize, row.DCUsedSize });

            // The file list is asked for by the version and activity names written into the report
            // row above.
            MLWBackupInfoList files = info.GetFileList("1", "20240201000000001", ref error);
            Assert.True(files != null, error);
            Assert.Equal(new object[] { "/docs/a.txt", "/20240201000000001/a.txt", 6L, 32 },
                new object[] { files.FileList[0].FileName, files.FileList[0].DavFilePath, files.FileList[0].OriginalFileSize, files.FileList[0].FileAttributes });
        }

    }
}
