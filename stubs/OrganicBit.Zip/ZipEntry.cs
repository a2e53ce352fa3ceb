// Stand-in for OrganicBit.Zip's ZipEntry (a zip library not served by NuGet): one entry's
// name, time and comment for ZipWriter and ZipReader.
using System;

namespace OrganicBit.Zip
{
    public class ZipEntry
    {
        public ZipEntry(string name)
        {
            Name = name;
            ModifiedTime = DateTime.Now;
            Comment = "";
        }

        public string Name { get; private set; }
        public DateTime ModifiedTime { get; set; }
        // Kept on the entry only: System.IO.Compression has no entry comments on .NET Framework.
        public string Comment { get; set; }
        public bool IsDirectory { get { return Name.EndsWith("/") || Name.EndsWith("\\"); } }
    }
}
