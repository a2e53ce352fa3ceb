/*
 * The tests run MSSSTaskManagerService under mono-service, one instance per test class through the
 * xUnit fixture, and reach it over .NET remoting on tcp. Workers are separate csharp script
 * processes, each with a preamble that configures remoting, registers as "worker" and prints one
 * line, so every test first reads and discards that line. A worker is matched to its task entry by
 * process id to get its AccessKey, which the test process then uses to query it or set its flags.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PRIDAZO.SecureStorage.RemoteTaskManagerLibrary;
using PRIDAZO.SecureStorage.TaskManagerClientLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>MSSSTaskManagerService under mono-service; workers are csharp scripts over MSSSTaskManagerClientClass.</summary>
    public class TaskManagerService : IDisposable
    {
        /// <summary>
        /// The same config serves this process and is written into every worker script.
        /// </summary>
        public static string Config { get { return Path.Combine(TestHost.BinDir, "TaskManagerClient.config"); } }

        public static string LockFile(string exe) { return Path.Combine(TestHost.BinDir, exe + ".lock"); }

        /// <summary>
        /// Deletes any stale lock file, launches the service, waits up to 100 × 100 ms for the lock
        /// file, then another second, and returns the process id that mono-service wrote into it.
        /// </summary>
        public static int Start(string exe)
        {
            File.Delete(LockFile(exe)); // left by a service killed before it handled SIGTERM
            Process.Start("mono-service", "-l:" + LockFile(exe) + " -d:" + TestHost.BinDir + " " + Path.Combine(TestHost.BinDir, exe + ".exe")).WaitForExit();
            for (int i = 0; i < 100 && !File.Exists(LockFile(exe)); i++) Thread.Sleep(100);
            Thread.Sleep(1000);
            // If the lock file never appeared, this read throws and the fixture fails.
            return int.Parse(File.ReadAllText(LockFile(exe)));
        }

        public static void Stop(string exe)
        {
            // kill sends the default signal to the pid from the lock file, and the loop then waits
            // up to 10 s for the service to remove the file.
            if (File.Exists(LockFile(exe))) Process.Start("kill", File.ReadAllText(LockFile(exe))).WaitForExit();
            for (int i = 0; i < 100 && File.Exists(LockFile(exe)); i++) Thread.Sleep(100);
        }

        /// <summary>
        /// Runs once per process, before any remoting proxy is created in this class.
        /// </summary>
        static TaskManagerService()
        {
            // Another fixture (WebDavServiceHost) may have registered the tcp channel in this process already.
            if (System.Runtime.Remoting.Channels.ChannelServices.GetChannel("tcp") == null)
                System.Runtime.Remoting.RemotingConfiguration.Configure(Config, false);
            else
                System.Runtime.Remoting.RemotingConfiguration.RegisterWellKnownClientType(typeof(MSSSRemoteTaskManagerClass), "tcp://127.0.0.1:50300/MSSSRemoteTaskManagerClass");
        }

        /// <summary>
        /// The service starts when the class fixture is created and is stopped in Dispose once all
        /// tests of the class have run.
        /// </summary>
        public TaskManagerService() { Start("MSSSTaskManagerService"); }

        public void Dispose() { Stop("MSSSTaskManagerService"); }

        /// <summary>Runs a script in a second process: c is its registered client.</summary>
        public static Process Worker(string script)
        {
            // Gives each script a unique temporary name so that parallel workers never overwrite
            // one another.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csx");
            File.WriteAllText(file, "System.Runtime.Remoting.RemotingConfiguration.Configure(\"" + Config + "\", false);\n" +
                "var c = new PRIDAZO.SecureStorage.TaskManagerClientLibrary.MSSSTaskManagerClientClass();\n" +
                "Console.WriteLine(c.RegisterTask(\"worker\") ? c.GetTaskInfo(\"\").TaskClientInfoTable.Rows.Count.ToString() : c.GetLastErrorMessage());\n" + script);
            // csharp gets a reference to PRIDAZO.AlnoRo.Library.dll so that the script can use the
            // client class.
            ProcessStartInfo info = new ProcessStartInfo("csharp", "-r:" + Path.Combine(TestHost.BinDir, "PRIDAZO.AlnoRo.Library.dll") + " " + file);
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            return Process.Start(info);
        }
    }

    public class TaskManagerTests : IClassFixture<TaskManagerService>
    {
        /// <summary>
        /// Prints the LockWait result and its out flag; below, the flag is False for the worker
        /// that gets the lock and True for a copy that finds it taken.
        /// </summary>
        const string Busy = "bool t; Console.WriteLine(c.LockWait(MSSSTaskManagerClientClass.LockType.Task, \"\", 1, out t) + \" \" + t);\n";

        /// <summary>
        /// Finds the AccessKey whose ProcessID matches the worker's pid, or null when none is
        /// listed yet.
        /// </summary>
        static string Key(Process worker)
        {
            MSSSTaskManagerClientInfoSet all = new MSSSTaskManagerClientClass().GetTaskInfoList();
            foreach (MSSSTaskManagerClientInfoSet.TaskClientInfoTableRow row in all.TaskClientInfoTable)
                if (row.ProcessID == worker.Id) return row.AccessKey;
            return null;
        }

        [Fact]
        public void SecondCopyIsRefusedByTheLockUntilTheFirstUnregisters()
        {
            Process first = TaskManagerService.Worker("using PRIDAZO.SecureStorage.TaskManagerClientLibrary;\n" + Busy + "Console.ReadLine(); c.UnregisterTask();");
            // Discards the preamble line printed after registration.
            first.StandardOutput.ReadLine();
            Assert.Equal("True False", first.StandardOutput.ReadLine());

            Process second = TaskManagerService.Worker("using PRIDAZO.SecureStorage.TaskManagerClientLibrary;\n" + Busy);
            second.StandardOutput.ReadLine();
            Assert.Equal("True True", second.StandardOutput.ReadLine());

            // Releases the first worker so it reaches UnregisterTask; once it has exited, a third
            // copy gets the lock.
            first.StandardInput.WriteLine();
            Assert.True(first.WaitForExit(20000));
            Process third = TaskManagerService.Worker("using PRIDAZO.SecureStorage.TaskManagerClientLibrary;\n" + Busy);
            third.StandardOutput.ReadLine();
            Assert.Equal("True False", third.StandardOutput.ReadLine());
        }

        [Fact]
        public void ProgressReachesTheListAndTheAbortFlagReachesTheWorker()
        {
            // The worker sends progress 1 of 9, prints the abort flag, waits for a line, then
            // sends progress 2 and prints the flag again.
            Process worker = TaskManagerService.Worker("bool a;\nbool r = c.SendProgressInfo(\"T\", \"file 1\", \"S\", \"R\", 1, 9, 1, false, false, out a);\n" +
                "Console.WriteLine(a); string l = Console.ReadLine();\nr = c.SendProgressInfo(\"T\", \"file 2\", \"S\", \"R\", 2, 9, 1, false, false, out a);\nConsole.WriteLine(a);");
            worker.StandardOutput.ReadLine();
            Assert.Equal("False", worker.StandardOutput.ReadLine());

            MSSSTaskManagerClientClass window = new MSSSTaskManagerClientClass();
            string key = Key(worker);
            MSSSTaskManagerClientInfoSet info = window.GetTaskInfo(key);
            Assert.Equal("file 1", info.ProgressInfoTable[0].ProgressMessage);
            Assert.True(info.ProgressInfoTable[0].ProgressRunning);
            // The worker's next SendProgressInfo returns this abort flag through out a, so it
            // prints True.
            Assert.True(window.SetProgressAbortFlag(key, true));

            worker.StandardInput.WriteLine();
            Assert.Equal("True", worker.StandardOutput.ReadLine());
        }

        [Fact]
        public void KilledClientIsMarkedDeadByTaskInfoCheck()
        {
            Process worker = TaskManagerService.Worker("Console.ReadLine();");
            worker.StandardOutput.ReadLine();
            string key = Key(worker);
            MSSSTaskManagerClientClass window = new MSSSTaskManagerClientClass();
            // Waits 31 s to show that a live client is still marked alive after that long.
            Thread.Sleep(31000);
            Assert.True(window.GetTaskInfo(key).TaskClientInfoTable[0].StatusFlag);

            worker.Kill();
            worker.WaitForExit();
            Stopwatch watch = Stopwatch.StartNew();
            while (window.GetTaskInfo(key).TaskClientInfoTable[0].StatusFlag && watch.ElapsedMilliseconds < 45000) Thread.Sleep(500);
            Assert.False(window.GetTaskInfo(key).TaskClientInfoTable[0].StatusFlag);
        }
    }
}
