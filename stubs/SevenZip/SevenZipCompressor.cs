// Stand-in for SevenZipSharp's SevenZipCompressor: writes a 7z archive with Debian's 7zz.
namespace SevenZip
{
    public class SevenZipCompressor : SevenZipBase
    {
        // Each file is stored under its own name, as SevenZipSharp does for a list of full paths.
        public void CompressFiles(string archiveName, params string[] fileFullNames)
        {
            string arguments = "a -t7z -y \"" + archiveName + "\"";
            foreach (string file in fileFullNames) arguments += " \"" + file + "\"";
            Run(arguments);
        }
    }
}
