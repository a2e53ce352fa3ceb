using System;
using System.IO;
using Microsoft.Win32;
using PRIDAZO.AlnoRo.Library;
using Xunit;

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

        /// <summary>
        /// An install folder (with Log/) whose settings point at the data-center stand-in: registration site
        /// domain + collection, its DAV account, plain http, and the serial code as stored locally.
        /// </summary>
        public static string Create(string domain, string collection, string serial)
        {
            string install = Create();
            Directory.CreateDirectory(install + "Log");
            MLWFundamentalFCClass fc = new MLWFundamentalFCClass(true);
            fc.Row.DomainFC = domain;
            fc.Row.CollectionFC = collection;
            fc.Row.DavIdFC = "mlwuser";
            fc.Row.DavPwdFC = "mlwpass";
            Assert.True(fc.SetParam());
            MLWFundamentalNSClass ns = new MLWFundamentalNSClass(true);
            ns.Row.SSL = 0;
            Assert.True(ns.SetParam());
            MLWFundamentalESClass es = new MLWFundamentalESClass(true);
            es.Row.SerialCode = serial;
            Assert.True(es.SetParam());
            return install;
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
