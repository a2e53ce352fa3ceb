/*
 * Holds sizes, attributes, paths, a stamp and a hash in public mutable fields with no logic;
 * numbers start at zero and strings empty rather than null.
 */
using System;
using System.IO;

namespace PRIDAZO.AlnoRo.RepairLibrary
{
    public class ZENVEFENRepairFileVersionInfoClass
    {
        public long OriginalSize = 0;
        public long ArchiveSize = 0;
        public int FileAttributes = 0;
        public String VersioningFilePath = "";
        public String DavFilePath = "";
        public String OriginalStamp = "";
        public String OriginalHash = "";
    }
}
