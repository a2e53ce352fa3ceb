/*
 * Maps a file path to one of three fixed folder prefixes and keeps one backup flag per prefix.
 * Each public method turns backslashes into forward slashes and stops at the first prefix that
 * matches the start of the path. CheckSpecialFolder returns that prefix's reference folder,
 * SetBackupFlag writes the prefix's own flag, and GetBackupFlag reads the flag of its reference
 * folder.
 */
using System;
using System.Linq;

namespace PRIDAZO.AlnoRo.PridazoDatabaseLibrary
{
    public class MLWPridazoDBSpecialFolderClass
    {
        // variable declaration
        private string[] PridazoSpecialFolders = { "DATA/KSM", "DATA/MOS", "DATA/ETX" };
        /// <summary>
        /// Parallel to PridazoSpecialFolders by index: "DATA/MOS" takes its reference from
        /// "DATA/KSM", so both share the KSM backup flag when read through GetBackupFlag.
        /// </summary>
        private string[] PridazoReferenceFiles = { "DATA/KSM", "DATA/KSM", "DATA/ETX" };

        private bool[] PridazoCheckBackupFlags;

        // constructor of MLWPridazoDBSpecialFolderClass
        public MLWPridazoDBSpecialFolderClass()
        {
            // Sized from PridazoSpecialFolders, so index i of both arrays always refers to the
            // same folder.
            PridazoCheckBackupFlags = new bool[PridazoSpecialFolders.Length];
            for (int i = 0; i < PridazoCheckBackupFlags.Length; i++)
            {
                PridazoCheckBackupFlags[i] = false;
            }
        }

        // public function declation of MLWPridazoDBSpecialFolderClass
        public string CheckSpecialFolder(string FileName)
        {
            string ReferenceFileName = "";

            FileName = FileName.Replace("\\", "/");
            for (int i = 0; i < PridazoSpecialFolders.Length; i++)
            {
                string CheckFolder = PridazoSpecialFolders[i];
                // This is a plain prefix test, so "DATA/KSMX/a" also matches "DATA/KSM". Math.Min
                // keeps Substring in range for paths shorter than the prefix, and the shorter
                // piece then cannot match.
                string ActFolder = FileName.Substring(0, Math.Min(CheckFolder.Length, FileName.Length));
                if (CheckFolder.CompareTo(ActFolder) == 0)
                {
                    ReferenceFileName = PridazoReferenceFiles[i];
                    break;
                }
            }
            // Returns an empty string when no prefix matches. For example, "DATA\MOS\x" becomes
            // "DATA/MOS/x" and returns "DATA/KSM".
            return ReferenceFileName;
        }

        // public function declation of MLWPridazoDBSpecialFolderClass
        public void SetBackupFlag(string FileName, bool BackupFlag)
        {
            FileName = FileName.Replace("\\", "/");
            for (int i = 0; i < PridazoSpecialFolders.Length; i++)
            {
                string CheckFolder  = PridazoSpecialFolders[i];
                string ActFolder    = FileName.Substring(0, Math.Min(CheckFolder.Length, FileName.Length));
                if (CheckFolder.CompareTo(ActFolder) == 0)
                {
                    // Writes the matched folder's own slot, not its reference slot. A path that
                    // matches no prefix changes nothing.
                    PridazoCheckBackupFlags[i] = BackupFlag;
                    break;
                }
            }
        }

        // public function declation of MLWPridazoDBSpecialFolderClass
        public bool GetBackupFlag(string FileName)
        {
            bool BackupFlag = false;

            FileName = FileName.Replace("\\", "/");
            for (int i = 0; i < PridazoSpecialFolders.Length; i++)
            {
                string CheckFolder  = PridazoSpecialFolders[i];
                string ActFolder    = FileName.Substring(0, Math.Min(CheckFolder.Length, FileName.Length));
                if (CheckFolder.CompareTo(ActFolder) == 0)
                {
                    // Reads the reference folder's slot, so a "DATA/MOS/..." path reads index 0,
                    // the KSM flag.
                    int j = GetSpecialFolderIndex(PridazoReferenceFiles[i]);
                    // A value of -1 leaves the result false. With the current tables, every
                    // reference folder is also listed in PridazoSpecialFolders.
                    if (j == -1)
                    {
                        break;
                    }
                    BackupFlag = PridazoCheckBackupFlags[j];
                    break;
                }
            }
            return BackupFlag;
        }

        // private function declation of MLWPridazoDBSpecialFolderClass
        private int GetSpecialFolderIndex(string CheckFolder)
        {
            // Needs an exact whole-string match, unlike the prefix test in the public methods.
            // Returns -1 when the folder is absent.
            int k = -1;
            for (int i = 0; i < PridazoSpecialFolders.Length; i++)
            {
                string CheckFolderRef = PridazoSpecialFolders[i];
                if (CheckFolderRef.CompareTo(CheckFolder) == 0)
                {
                    k = i;
                    break;
                }
            }
            return k;
        }
    }
}
