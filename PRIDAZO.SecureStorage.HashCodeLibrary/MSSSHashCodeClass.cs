using System;
using System.Linq;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using System.IO;

namespace PRIDAZO.SecureStorage.HashCodeLibrary
{
    /// <summary>
    /// Class to generate hash codes
    /// </summary>
    public class MSSSHashCodeClass
    {
        public MSSSHashCodeClass()
        {
            //  Nothing in constructor
        }

        /// <summary>
        /// Used to generate a hash code to identify a file
        /// </summary>
        /// <param name="DataParam">File Stream used to generate Hash</param>
        /// <returns>string type of Hash (Base64)</returns>
        public string GenerateHash(Stream DataParam)
        {
            // Create a new instance of the SHA1Managed class
            // to compute the hash value
            //   Using SHA1 as it yields 160 bit length hashes
            SHA1Managed lHasher = new SHA1Managed();
            byte[] lHashData;

            // Convert the hash into a string and return it
            lHashData = lHasher.ComputeHash(DataParam);
            // A 20-byte SHA-1 digest always becomes 28 Base64 characters.
            return System.Convert.ToBase64String(lHashData);
        }

        /// <summary>
        /// Used to generate hash directly from file name
        /// </summary>
        /// <param name="FileName">File Path (full) of file</param>
        /// <returns>string type of Hash (Base64)</returns>
        public string GenerateHash(string FileName)
        {
            FileStream lFileStream = new FileStream(FileName,
                FileMode.Open, FileAccess.Read, FileShare.Read);

            string lHash = GenerateHash(lFileStream);
            // If hashing throws, this line is skipped and the file stays open.
            lFileStream.Close();

            return lHash;
        }

        /// <summary>
        /// Converts a string into its SHA1 hash code
        /// 32 bit really 
        /// </summary>
        /// <param name="TargetString">string that needs to be hashed</param>
        /// <returns>int version of hash (32 bit) - not Base64</returns>
        public int GenerateStringHash(string TargetString)
        {
            SHA1Managed lHasher = new SHA1Managed();
            // Encoding.Default is the system ANSI code page, so the same text can hash differently
            // on machines with other settings; a null string throws.
            byte[] lStringBytes = System.Text.Encoding.Default.GetBytes(TargetString);
            byte[] lHashValueData;
            int lHash32BitsInt = 0;

            lHashValueData = lHasher.ComputeHash(lStringBytes);
            // Takes the first 4 of the 20 digest bytes in machine byte order, so on little-endian
            // hardware bytes 01 02 03 04 give 0x04030201; different strings can share a value.
            lHash32BitsInt = BitConverter.ToInt32(lHashValueData, 0);

            return lHash32BitsInt;

        }


    }
}
