/*
 * Finds the folder of the test assembly, where the built programs lie, and starts a given program
 * there under mono.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace PRIDAZO.Tests
{
    /// <summary>Runs the built programs under mono from the shared bin folder.</summary>
    public static class TestHost
    {
        public static string BinDir
        {
            get { return Path.GetDirectoryName(typeof(TestHost).Assembly.Location); }
        }

        public static Process Start(string exe, string args)
        {
            // The exe path is quoted, but args is appended as given, so callers must quote their
            // own arguments.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(BinDir, exe) + "\" " + args);
            info.UseShellExecute = false;
            info.WorkingDirectory = BinDir;
            return Process.Start(info);
        }
    }
}
