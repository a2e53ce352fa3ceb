// Stand-in for OrganicBit.Zip's ZipWriter: writes a zip file with System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace OrganicBit.Zip
{
    public class ZipWriter
    {
        private ZipArchive Archive;
        private Stream EntryStream;

        public ZipWriter(string fileName)
        {
            Archive = new ZipArchive(new FileStream(fileName, FileMode.Create), ZipArchiveMode.Create);
        }

        // Starts a new entry; Write then fills it.
        public void AddEntry(ZipEntry entry)
        {
            if (EntryStream != null) EntryStream.Close();
            ZipArchiveEntry archiveEntry = Archive.CreateEntry(entry.Name, CompressionLevel.Optimal);
            archiveEntry.LastWriteTime = entry.ModifiedTime;
            EntryStream = archiveEntry.Open();
        }

        public void Write(byte[] buffer, int index, int count)
        {
            EntryStream.Write(buffer, index, count);
        }

        public void Close()
        {
            if (EntryStream != null) EntryStream.Close();
            Archive.Dispose();
        }
    }
}
