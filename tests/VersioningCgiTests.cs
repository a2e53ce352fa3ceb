/*
 * One test drives the Subversion dump CGIs through a queue client against the WebDavServiceHost
 * fixture. It creates a collection, commits one activity, and dumps and lists that revision. It
 * lists again through the remote client, recreates the repository empty, and loads the dump back.
 * Last, it checks that the commit comment came back and deletes the dumps. Errors reported by the
 * queue thread are collected and must be empty once the queue has ended.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>The data center's dump CGI jobs on a Subversion repository, through MSSSWebDavService.</summary>
    public class VersioningCgiTests : IClassFixture<WebDavServiceHost>
    {
        /// <summary>
        /// Drops the dav segment so that the dav, svn and cgi-bin URLs can be built as siblings of
        /// one root.
        /// </summary>
        private static readonly string Root = WebDavServiceHost.DavUrl.Replace("/dav/", "/");
        /// <summary>
        /// The queue thread adds to this list from its callback, so every access locks it.
        /// </summary>
        private readonly ArrayList Errors = new ArrayList();

        private static string NewName(string prefix)
        {
            // Adds 12 hex characters of a new Guid, so each run uses a collection of its own.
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

        [Fact]
        public void DumpJobsRebuildTheRepository()
        {
            string coll = NewName("du");
            MSSSWebDavQueueClientClass client = Client(coll, true);
            string act, ws;
            // MakeActivity, SetActivityInfo and MergeActivity with the same id commit revision 1,
            // which gives the dump below something to contain.
            Assert.True(client.MakeActivity("/", "20240101000000003", "to dump", out act, out ws), client.GetLastErrorMessage());
            Assert.True(client.SetActivityInfo("20240101000000003", act, ws));
            Assert.True(client.MergeActivity("/", act), client.GetLastErrorMessage());
            string[] dumps;
            Assert.True(client.CGICallDumpOutSVN(coll, "1", "1", ""), client.GetLastErrorMessage());
            Assert.True(client.CGICallDumpListSVN(coll, out dumps), client.GetLastErrorMessage());
            Assert.Equal(new[] { "dump1" }, dumps);
            MSSSRemoteQueueClientClass remote = new MSSSRemoteQueueClientClass();
            // Reflection reads the client's private WebDavInfo so that the remote client uses
            // exactly the same connection settings.
            remote.AttachWebDavInfo((MSSSWebDavSettingInfoSet)typeof(MSSSWebDavQueueClientClass).GetField("WebDavInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client));
            string first, second;
            Assert.True(remote.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.DUMP_LIST_SUBVERSION, coll, "", "", "", null, out first));
            Assert.True(remote.AdministrationCgiCall(MSSSWebDavClass.CgiScriptType.DUMP_LIST_SUBVERSION, coll, "", "", "", null, out second));
            // Listing twice gives the same result, so the list call leaves the dumps as they were.
            Assert.Equal(first, second);
            Assert.True(client.CGICallRecreateSVN(coll), client.GetLastErrorMessage());
            // Recreating leaves an empty repository, so no report entries remain.
            Assert.Empty(client.ReportList().WebDAVReportList);
            Assert.True(client.CGICallDumpLoadSVN(coll, "1", "1"));
            // Ends the queue thread so that every queued job has finished and reported before
            // Errors and the report list are checked.
            client.QueueThreadEnd();
            Assert.Empty(Errors);
            // The restored commit comment shows that the load rebuilt revision 1.
            Assert.Equal("to dump", client.ReportList().WebDAVReportList[0].Comment);
            Assert.True(client.CGICallDumpDeleteSVN(coll, "", ""), client.GetLastErrorMessage());
            Assert.True(client.CGICallDumpListSVN(coll, out dumps));
            Assert.Empty(dumps);
        }
    }
}
