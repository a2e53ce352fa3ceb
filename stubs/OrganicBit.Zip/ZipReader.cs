// Stand-in for OrganicBit.Zip's ZipReader: reads a zip file entry by entry with
// System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace OrganicBit.Zip
{
    public class ZipReader
    {
        private ZipArchive Archive;
        private Stream EntryStream;
        private int Index = -1;

        public ZipReader(string fileName)
        {
            Archive = new ZipArchive(new FileStream(fileName, FileMode.Open, FileAccess.Read), ZipArchiveMode.Read);
        }

        public ZipEntry Current { get; private set; }

        public bool MoveNext()
        {
            if (EntryStream != null) EntryStream.Close();
            EntryStream = null;
            if (++Index >= Archive.Entries.Count) return false;
            ZipArchiveEntry archiveEntry = Archive.Entries[Index];
            Current = new ZipEntry(archiveEntry.FullName);
            Current.ModifiedTime = archiveEntry.LastWriteTime.DateTime;
            if (!Current.IsDirectory) EntryStream = archiveEntry.Open();
            return true;
        }

        // Reads the current entry's data; 0 at its end.
        public int Read(byte[] buffer, int index, int count)
        {
            return EntryStream == null ? 0 : EntryStream.Read(buffer, index, count);
        }

        public void Close()
        {
            if (EntryStream != null) EntryStream.Close();
            Archive.Dispose();
        }
    }
}
