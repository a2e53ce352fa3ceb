/*
 * Checks log upload, report upload, update info and the last backup date against the WebDAV
 * service host. Account creates a Guid-named collection through a client on the DAV root and
 * writes an install that points at it. It then loads the param and logs one entry, so the uploads
 * have content. Because each test uses its own collection, tests do not see each other's files.
 */
using System;
using System.Net;
using System.Security;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.LogManagerLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>Licence check against the registration stand-in, log upload and update info.</summary>
    public class LicenceAndUploadTests : IClassFixture<WebDavServiceHost>
    {
        /// <summary>
        /// Removes "dav/" from the DAV URL, so ".../dav/" becomes ".../", the site root; Replace
        /// removes every occurrence.
        /// </summary>
        private static readonly string Root = WebDavServiceHost.DavUrl.Replace("dav/", "");

        private static MSSSWebDavQueueClientClass Dav(string url)
        {
            MSSSWebDavQueueClientClass client = new MSSSWebDavQueueClientClass();
            // Each client gets its own work folder under the temp directory, named by a new Guid.
            client.SetEnvironmentEx(TestHost.BinDir, System.IO.Path.GetTempPath() + Guid.NewGuid().ToString("N"), 1024, url, "", "", "mlwuser", "mlwpass",
                30000, "", 0, "", "", 0, 100, false, MSSSWebDavClass.WebDAVType.DAV);
            return client;
        }

        /// <summary>An account collection on the stand-in and a param loaded for it (no licence check).</summary>
        private static MLWBackupInfoParamClass Account(out MSSSWebDavQueueClientClass dav)
        {
            string coll = "acc" + Guid.NewGuid().ToString("N");
            MSSSWebDavQueueClientClass root = Dav(WebDavServiceHost.DavUrl);
            // MakeCollection runs between QueueThreadStart and QueueThreadEnd, which start and end
            // the client's queue around the call.
            root.QueueThreadStart(null, null);
            root.MakeCollection("/" + coll);
            root.QueueThreadEnd();
            TestInstall.Create(WebDavServiceHost.DavUrl, coll, "");
            MLWBackupInfoParamClass p = null;
            Assert.True(new MLWGenericDSClass(true).LoadData(ref p, false));
            System.IO.Directory.CreateDirectory(p.szInstallPath + "Log");
            // The entry text contains < and >, which the tests below expect to find escaped as
            // &lt; and &gt; in the uploaded XML and HTML.
            new MLWLogManagerClass(p.szInstallPath + "Log").DetailLogOut("MLWBackup", "0", "バックアップ <開始>", "詳細", MLWLogManagerClass.LogType.Normal);
            dav = Dav(p.szConnectUrl);
            return p;
        }

        [Fact]
        public void UploadLogPutsTheLogFilesIntoTheAccountCollection()
        {
            MSSSWebDavQueueClientClass dav;
            MLWLogUploadClass upload = new MLWLogUploadClass(Account(out dav));
            Assert.True(upload.UploadLog(), upload.GetLastErrorMessage());
            string log = "";
            Assert.True(dav.DownloadTextData("/Log/MLWLog.xml", System.Text.Encoding.UTF8, ref log), dav.GetLastErrorMessage());
            Assert.Contains("バックアップ &lt;開始&gt;", log);
        }

        [Fact]
        public void UploadReportViewPutsTheWorkReportIntoTheAccountCollection()
        {
            MSSSWebDavQueueClientClass dav;
            MLWLogUploadClass upload = new MLWLogUploadClass(Account(out dav));
            Assert.True(upload.UploadReportView("Report.html"), upload.GetLastErrorMessage());
            string html = "";
            Assert.True(dav.DownloadTextData("/Report.html", System.Text.Encoding.UTF8, ref html), dav.GetLastErrorMessage());
            Assert.Contains("<td>バックアップ &lt;開始&gt;</td>", html);
        }

        [Fact]
        public void CheckVersion2ReadsTheUpdateInfoOfTheSite()
        {
            string coll = "ud" + Guid.NewGuid().ToString("N");
            MSSSWebDavQueueClientClass dav = Dav(WebDavServiceHost.DavUrl);
            dav.QueueThreadStart(null, null);
            dav.MakeCollection("/" + coll);
            dav.MakeCollection("/" + coll + "/UDInfo");
            string history = "<MLWUpdateHistoryDataSet xmlns=\"http://tempuri.org/MLWUpdateHistoryDataSet.xsd\"><History><Version>3.1.0</Version><Level>1</Level><Title>t</Title><Comment>c</Comment></History></MLWUpdateHistoryDataSet>";
            // SecurityElement.Escape turns the History XML into plain text so it can be stored as
            // a property value; CheckVersion2 reads it back into its History table.
            dav.SetProperty("/" + coll + "/UDInfo", new[] { "UpdateVersion", "UpdateUrl", "Comment", "History" },
                new[] { "3.1.0", "http://127.0.0.1/update", "修正", SecurityElement.Escape(history) });
            dav.QueueThreadEnd();
            TestInstall.Create(WebDavServiceHost.DavUrl, coll, "");

            MLWChildLibrary01Class lib = new MLWChildLibrary01Class();
            bool isUpdate;
            Assert.True(lib.CheckVersion2(out isUpdate), lib.GetLastErrorMessage());
            // With UpdateVersion 3.1.0 and UpdateUrl set on UDInfo, CheckVersion2 must report an
            // update and expose that URL and the history row.
            Assert.True(isUpdate);
            Assert.Equal("http://127.0.0.1/update", lib.UpdateUrl);
            Assert.Equal("3.1.0", lib.History.Tables["History"].Rows[0]["Version"]);
        }

        [Fact]
        public void LastBackupDateTimeIsNoneWhenTheSiteHasNoEntry()
        {
            // The install points at the site root with collection "lobby", where the site has no
            // entry for this serial, so the expected date is DateTime.MinValue.
            TestInstall.Create(Root, "lobby", "ABCDEFGH12345678");
            Assert.Equal(DateTime.MinValue, new MLWChildLibrary01Class().LastBackupDateTime);
        }
    }
}
