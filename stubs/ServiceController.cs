// Stand-in for the Windows service control manager's System.ServiceProcess.ServiceController,
// which throws NotImplementedException on Mono. Compiled into the programs that control the
// services (MLWRebootService, MLWBackup); the type in their own source wins over the referenced one (CS0436).
// The services run as `mono-service -l:<dir>/<exe>.lock -d:<dir> <dir>/<exe>.exe` in the
// caller's own install folder; the lock file holds the service's PID.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace System.ServiceProcess
{
    public class ServiceController
    {
        [DllImport("libc", EntryPoint = "kill")]
        private static extern int Kill(int pid, int signal);

        private const int SIGTERM = 15;

        private ServiceControllerStatus status;
        private bool statusRead;

        public ServiceController()
        {
            ServiceName = "";
        }

        public ServiceController(string name)
        {
            ServiceName = name;
        }

        public string ServiceName { get; set; }

        public ServiceControllerStatus Status
        {
            get
            {
                if (!statusRead)
                {
                    status = ReadPid() > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
                    statusRead = true;
                }
                return status;
            }
        }

        public void Refresh()
        {
            statusRead = false;
        }

        public void Start()
        {
            string exe = ExeName();
            if (ReadPid() > 0)
                throw new InvalidOperationException("Service " + ServiceName + " is already running.");
            string dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            if (!File.Exists(Path.Combine(dir, exe + ".exe")))
                throw new InvalidOperationException("Cannot start service " + ServiceName + ": " + exe + ".exe is not installed.");
            // mono-service refuses to start while a lock file is left from a process that died.
            File.Delete(LockFile(exe));
            ProcessStartInfo info = new ProcessStartInfo("mono-service",
                "\"-l:" + LockFile(exe) + "\" \"-d:" + dir + "\" \"" + Path.Combine(dir, exe + ".exe") + "\"");
            info.UseShellExecute = false;
            Process.Start(info).WaitForExit();
        }

        public void Stop()
        {
            int pid = ReadPid();
            if (pid <= 0)
                throw new InvalidOperationException("Cannot stop " + ServiceName + " service: it is not running.");
            Kill(pid, SIGTERM);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            while (true)
            {
                Refresh();
                if (Status == desiredStatus)
                    return;
                Thread.Sleep(250);
            }
        }

        // The service names the code uses, and the programs that serve them.
        private string ExeName()
        {
            switch (ServiceName)
            {
                case "MSSSTaskManagerService":
                    return "MSSSTaskManagerService";
                case "PRIDAZOSecureStorageWebDavService":
                    return "MSSSWebDavService";
            }
            throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '.'.");
        }

        private static string LockFile(string exe)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe + ".lock");
        }

        // PID of the running service from its lock file; 0 when none is alive.
        private int ReadPid()
        {
            string file = LockFile(ExeName());
            int pid;
            if (!File.Exists(file) || !int.TryParse(File.ReadAllText(file).Trim(), out pid))
                return 0;
            return Kill(pid, 0) == 0 ? pid : 0;
        }
    }
}
