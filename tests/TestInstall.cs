using System;
using System.IO;
using Microsoft.Win32;

namespace PRIDAZO.Tests
{
    /// <summary>
    /// A temporary install folder registered as HKLM\SOFTWARE\PRIDAZO\MJSSSS3\InstallPath in Mono's
    /// registry. Mono fixes the registry folder at its first use in a process, so MONO_REGISTRY_PATH
    /// is set before that (.ci/run exports one); child processes inherit it.
    /// </summary>
    public static class TestInstall
    {
        static TestInstall()
        {
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", NewFolder("registry"));
            }
        }

        /// <summary>Makes an empty install folder, registers it and returns its path ending with '/'.</summary>
        public static string Create()
        {
            string path = NewFolder("install") + "/";
            SetInstallPath(path);
            return path;
        }

        /// <summary>Sets InstallPath and Version; null removes InstallPath.</summary>
        public static void SetInstallPath(string path)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\PRIDAZO\MJSSSS3"))
            {
                if (path == null) key.DeleteValue("InstallPath", false);
                else key.SetValue("InstallPath", path);
                key.SetValue("Version", "3.0.0");
            }
        }

        private static string NewFolder(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), "mjssss3-" + name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
