// Stand-in for SevenZipSharp's SevenZipExtractor: unpacks an archive with Debian's 7zz.
namespace SevenZip
{
    public class SevenZipExtractor : SevenZipBase
    {
        private string ArchiveName;

        public SevenZipExtractor(string archiveFullName)
        {
            ArchiveName = archiveFullName;
        }

        public void ExtractArchive(string directory)
        {
            Run("x -y -o\"" + directory + "\" \"" + ArchiveName + "\"");
        }
    }
}
