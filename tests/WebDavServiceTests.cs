/*
 * Runs tests against a WebDAV server started by a shell script and against MSSSWebDavService
 * hosted by mono-service, plus two tests that need neither. WebDavServiceHost, an xUnit class
 * fixture, starts both for WebDavServiceTests and waits for port 50400. It registers a loopback
 * TCP remoting channel, maps MSSSWebDavRemoteQueueClass to the service's URL, and on dispose kills
 * the service by the contents of its lock file. Each test builds queue clients whose asynchronous
 * errors collect in the test instance's Errors list. It ends the queue thread before checking
 * them, and reads uploads back over plain HTTP. ZipTests round-trips a file through split
 * archives, and RemoteQueueCallbackTests checks that a held notify callback does not hold up
 * another client's.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using PRIDAZO.SecureStorage.WebDavLibrary;
using PRIDAZO.SecureStorage.WebDavQueueClientLibrary;
using PRIDAZO.SecureStorage.WebDavRemoteQueueLibrary;
using PRIDAZO.SecureStorage.ZipLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>Starts the data center stand-in and MSSSWebDavService under mono-service.</summary>
    public class WebDavServiceHost : IDisposable
    {
        public static readonly string DavUrl = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("DATACENTER_PORT") ?? "18080") + "/dav/";
        /// <summary>
        /// mono-service is pointed at this file with -l, and Dispose reads it back to find the
        /// process to kill.
        /// </summary>
        private readonly string LockFile = Path.Combine(TestHost.BinDir, "MSSSWebDavService.test.lock");

        public WebDavServiceHost()
        {
            // Run asserts that the command exits within 60 seconds, so the script must return
            // rather than keep the server in the foreground.
            Run("bash", "\"" + Path.Combine(TestHost.BinDir, "..", "stubs", "datacenter", "start.sh") + "\"");
            if (File.Exists(LockFile)) File.Delete(LockFile); // left by a service killed before it handled SIGTERM
            Run("mono-service", "-l:\"" + LockFile + "\" -d:\"" + TestHost.BinDir + "\" \"" + Path.Combine(TestHost.BinDir, "MSSSWebDavService.exe") + "\"");
            // This waits at most 100 × 200 ms, which is 20 seconds, for the service's port. If it
            // never opens, nothing fails here, and the first remote call fails instead.
            for (int i = 0; i < 100 && !Listening(); i++) Thread.Sleep(200);
            // The channel is registered only once per process, because registering a second
            // channel named "tcp" throws when the fixture is built again.
            if (ChannelServices.GetChannel("tcp") == null)
            {
                // Port 0 lets the system pick a free port for calls coming back from the service,
                // and machineName makes references handed out name the loopback address.
                Hashtable props = new Hashtable { { "port", 0 }, { "bindTo", "127.0.0.1" }, { "machineName", "127.0.0.1" } };
                // Full filter level is needed so that object references and delegates passed back
                // by the service can be deserialized, which the default level rejects.
                BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
                ChannelServices.RegisterChannel(new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server), false);
            }
            // The same once-only guard applies here. After registration, constructing
            // MSSSWebDavRemoteQueueClass yields a proxy to the service on port 50400.
            if (RemotingConfiguration.IsWellKnownClientType(typeof(MSSSWebDavRemoteQueueClass)) == null)
                RemotingConfiguration.RegisterWellKnownClientType(typeof(MSSSWebDavRemoteQueueClass), "tcp://127.0.0.1:50400/MSSSWebDavRemoteQueueClass");
        }

        private static bool Listening()
        {
            // A completed connect means something is listening, and a refused one raises
            // SocketException.
            try { using (new TcpClient("127.0.0.1", 50400)) return true; }
            catch (SocketException) { return false; }
        }

        private static void Run(string exe, string args)
        {
            ProcessStartInfo info = new ProcessStartInfo(exe, args) { UseShellExecute = false };
            using (Process p = Process.Start(info)) Assert.True(p.WaitForExit(60000));
        }

        public void Dispose()
        {
            if (File.Exists(LockFile)) Run("kill", File.ReadAllText(LockFile).Trim());
            for (int i = 0; i < 100 && Listening(); i++) Thread.Sleep(200); // gone before the next fixture starts its own
        }
    }

    public class WebDavServiceTests : IClassFixture<WebDavServiceHost>
    {
        /// <summary>
        /// The queue thread fills this list through the callback, so every access to it takes its
        /// lock.
        /// </summary>
        private readonly ArrayList Errors = new ArrayList();

        private MSSSWebDavQueueClientClass Client(string password)
        {
            MSSSWebDavQueueClientClass client = new MSSSWebDavQueueClientClass();
            // Each client gets a fresh work folder named by a new GUID.
            string work = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            client.SetEnvironmentEx(TestHost.BinDir, work, 1024, WebDavServiceHost.DavUrl, "", "", "mlwuser", password, 30000,
                "", 0, "", "", 0, 100, false, MSSSWebDavClass.WebDAVType.DAV);
            // Each asynchronous failure is stored as its type and error text joined by a space, so
            // tests can search it for status codes such as 401.
            client.QueueThreadStart((s, error, type, info) => { lock (Errors) Errors.Add(type + " " + error); }, null);
            return client;
        }

        private static string Get(string path)
        {
            // Setting the proxy to null sends the request straight to the loopback server.
            WebClient web = new WebClient { Credentials = new NetworkCredential("mlwuser", "mlwpass"), Proxy = null };
            return web.DownloadString(WebDavServiceHost.DavUrl + path);
        }

        [Fact]
        public void UploadFileLandsOnTheRepository()
        {
            string coll = "up" + Guid.NewGuid().ToString("N");
            string local = Path.Combine(Path.GetTempPath(), coll + ".txt");
            File.WriteAllText(local, "backup data");
            MSSSWebDavQueueClientClass client = Client("mlwpass");
            long size;
            string[] parts;
            Assert.True(client.MakeCollection("/" + coll));
            Assert.True(client.UploadFile(local, "/" + coll, false, false, out size, out parts));
            // Errors and the repository are checked only after QueueThreadEnd, which the test
            // relies on to have finished the queued work.
            client.QueueThreadEnd();

            Assert.Empty(Errors);
            // The upload lands inside the collection under its local name, which gives
            // coll/coll.txt.
            Assert.Equal("backup data", Get(coll + "/" + coll + ".txt"));
            string name;
            Assert.True(client.GetProperty("/" + coll + "/" + coll + ".txt", "originalfilename", out name));
            Assert.Equal(coll + ".txt", name);
        }

        [Fact]
        public void CollectionPropertyListAndDeleteActOnTheRepository()
        {
            string coll = "/col" + Guid.NewGuid().ToString("N");
            MSSSWebDavQueueClientClass client = Client("mlwpass");
            Assert.True(client.MakeCollection(coll));
            Assert.True(client.MakeCollection(coll + "/sub"));
            // The value is passed already XML-escaped, and it reads back unescaped as "a & b".
            Assert.True(client.SetProperty(coll + "/sub", new[] { "memo" }, new[] { "a &amp; b" }));
            client.QueueThreadEnd();
            Assert.Empty(Errors);

            bool exist;
            string memo, transaction;
            Assert.True(client.IsExist(coll + "/sub/", out exist));
            Assert.True(exist);
            Assert.True(client.GetProperty(coll + "/sub/", "memo", out memo));
            Assert.Equal("a & b", memo);
            // The transaction property reads "true" on the collection even though the test never
            // set it.
            Assert.True(client.GetProperty(coll + "/sub/", "transaction", out transaction));
            Assert.Equal("true", transaction);
            MSSSWebDavFileListSet list = client.FileList(coll, "", true, false);
            // Select with an empty filter and a FileName sort returns the listed collection itself
            // first, followed by its sub collection.
            Assert.Equal(new[] { coll, coll + "/sub" }, Array.ConvertAll(list.WebDavFileList.Select("", "FileName"), r => (string)r["FileName"]));
            Assert.True(list.WebDavFileList[1].Collection);

            // The queue thread ended above, so it is restarted, without a callback, before the
            // delete is queued.
            client.QueueThreadStart(null, null);
            Assert.True(client.DeleteFile(coll));
            client.QueueThreadEnd();
            Assert.True(client.IsExist(coll + "/", out exist));
            Assert.False(exist);
        }

        [Fact]
        public void WrongPasswordAndMissingPathGiveErrorResults()
        {
            bool exist;
            string value;
            MSSSWebDavQueueClientClass wrong = Client("wrong");
            Assert.False(wrong.IsExist("/", out exist));
            Assert.Contains("401", wrong.GetLastErrorMessage());
            // Queued operations return true immediately, and their 401 arrives only through the
            // callback, as the single error.
            Assert.True(wrong.MakeCollection("/never"));
            wrong.QueueThreadEnd();
            Assert.Contains("401", (string)Assert.Single(Errors));

            MSSSWebDavQueueClientClass client = Client("mlwpass");
            Assert.False(client.GetProperty("/missing/file.txt", "memo", out value));
            Assert.Contains("404", client.GetLastErrorMessage());
            Assert.Null(client.FileList("/missing", "", false, false));
            // The queued delete of a missing path also returns true. Its 404 becomes Errors[1],
            // after the wrong client's 401 at index 0.
            Assert.True(client.DeleteFile("/missing/file.txt"));
            client.QueueThreadEnd();
            Assert.Contains("404", (string)Errors[1]);
        }
    }

    public class ZipTests
    {
        [Fact]
        public void ArchiveSplitsAndExtractJoinsTheFileInEachMode()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "out"));
            string source = Path.Combine(dir, "data.bin");
            byte[] data = new byte[5000];
            // A fixed seed gives the same 5000 bytes on every run, and random data compresses
            // poorly, so the size stays close to the input in every mode.
            new Random(1).NextBytes(data);
            File.WriteAllBytes(source, data);
            foreach (MSSSZipClass.CompressMode mode in new[] { MSSSZipClass.CompressMode.DefaultZip, MSSSZipClass.CompressMode.SevenZip, MSSSZipClass.CompressMode.NoCompress })
            {
                MSSSZipClass zip = new MSSSZipClass();
                zip.SetInstallPath(dir);
                zip.SetSplitSize(2);
                string[] parts = zip.ArchiveFileMode(source, Path.Combine(dir, "out"), mode);
                Assert.True(parts != null, zip.GetLastErrorMessage());
                // With split size 2, each mode must yield three pieces, numbered from zero, so the
                // third ends in .000002.
                Assert.Equal(3, parts.Length);
                Assert.EndsWith("data.bin.zip.000002", parts[2]);
                Directory.CreateDirectory(Path.Combine(dir, "back"));
                // Extraction is given the base archive name without a piece suffix and joins the
                // pieces back together.
                Assert.True(zip.ExtractFileMode(Path.Combine(dir, "out", "data.bin.zip"), Path.Combine(dir, "back"), mode), zip.GetLastErrorMessage());
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "back", "data.bin")));
                Directory.Delete(Path.Combine(dir, "back"), true);
                // The pieces are removed so that the single-piece archive below is written to an
                // out folder without them.
                foreach (string part in parts) File.Delete(part);

                zip.SetSplitSize(16); // one piece, extracted into the folder where it lies
                parts = zip.ArchiveFileMode(source, Path.Combine(dir, "out"), mode);
                // The single piece lies in out and is extracted there, next to itself.
                Assert.True(zip.ExtractFileMode(Assert.Single(parts), Path.Combine(dir, "out"), mode), zip.GetLastErrorMessage());
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "out", "data.bin")));
            }
            Directory.Delete(dir, true);
        }
    }

    public class RemoteQueueCallbackTests
    {
        private class Client : MarshalByRefObject, IMSSSRemoteQueueClient
        {
            /// <summary>
            /// Entered signals that NotifyEvent has been reached. Gate starts open, so a client
            /// passes straight through unless the test resets it.
            /// </summary>
            public readonly ManualResetEvent Entered = new ManualResetEvent(false), Gate = new ManualResetEvent(true);
            public object NotifyEvent(string EventMessage, int Count, int TotalCount)
            {
                Entered.Set();
                Gate.WaitOne();
                // The message "fail" makes the client throw, and the test expects
                // NotifyCallbackEvent to turn that into false.
                if (EventMessage == "fail") throw new Exception("client failed");
                return null;
            }
            public object UploadFileEvent(out byte[] DataBuffer) { DataBuffer = null; return null; }
            public object DownloadFileEvent(ref byte[] DataBuffer, string DownloadFileName) { return null; }
            public object CgiCallEvent(string RecvMessage, bool EndFlag, out bool AbortFlag) { AbortFlag = false; return null; }
        }

        [Fact]
        public void EachNotifyWaitsForItsOwnClientsAnswer()
        {
            Client slow = new Client(), fast = new Client();
            slow.Gate.Reset();
            bool slowResult = true;
            // The slow client's notify runs on its own thread, because it blocks on the closed
            // Gate.
            Thread waiting = new Thread(() => slowResult = MSSSWebDavRemoteQueueClass.NotifyCallbackEvent(slow, "fail", 1, 2, 0, 0));
            waiting.Start();
            Assert.True(slow.Entered.WaitOne(10000));
            // The extra 300 ms makes sure the slow call is still held while the fast client is
            // notified.
            Thread.Sleep(300);
            // The fast client's notify must complete and return true while the slow one is still
            // waiting on its gate.
            Assert.True(MSSSWebDavRemoteQueueClass.NotifyCallbackEvent(fast, "ok", 1, 2, 0, 0));
            slow.Gate.Set();
            // The slow thread is given up to 70 seconds to finish once its gate opens.
            Assert.True(waiting.Join(70000));
            Assert.False(slowResult);
        }
    }
}
