// Stand-in for SevenZipSharp's SevenZipBase (the 7-Zip library wrapper, not served by NuGet).
// The work is done by Debian's 7-Zip program (7zz); the Windows 7za.dll path is only kept.
using System;
using System.Diagnostics;

namespace SevenZip
{
    public class SevenZipBase
    {
        protected static string LibraryPath = "";

        public static void SetLibraryPath(string libraryPath)
        {
            LibraryPath = libraryPath;
        }

        // Runs 7zz with the arguments and throws with its output when it fails.
        protected static void Run(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("7zz", arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0) throw new Exception("7zz " + arguments + " : " + output);
            }
        }
    }
}
