/*
 * The tests run MSSSSleep.exe as a child process and time it, and they check that GenerateHash
 * returns the same string for a file and for a stream that hold the same bytes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using PRIDAZO.SecureStorage.HashCodeLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    public class SleepAndHashTests
    {
        [Fact]
        public void SleepWaitsTheGivenSecondsAndReturnsAtOnceWithoutArgument()
        {
            Stopwatch watch = Stopwatch.StartNew();
            Process p = TestHost.Start("MSSSSleep.exe", "2");
            Assert.True(p.WaitForExit(20000));
            Assert.Equal(0, p.ExitCode);
            // 1900 ms allows timer slack just under 2 s, and 15 s covers mono start-up.
            Assert.InRange(watch.ElapsedMilliseconds, 1900, 15000);

            watch.Restart();
            Process q = TestHost.Start("MSSSSleep.exe", "");
            Assert.True(q.WaitForExit(20000));
            Assert.Equal(0, q.ExitCode);
            // With an empty argument the run, start-up included, must finish within 1.5 s.
            Assert.InRange(watch.ElapsedMilliseconds, 0, 1500);
        }

        [Fact]
        public void GenerateHashGivesTheSha1OfFileAndStream()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "abc", Encoding.ASCII);
            MSSSHashCodeClass hash = new MSSSHashCodeClass();
            Assert.Equal("qZk+NkcGgWq6PiVxeFDCbJzQ2J0=", hash.GenerateHash(file));
            using (MemoryStream stream = new MemoryStream(Encoding.ASCII.GetBytes("abc")))
            {
                // Hashing the same bytes from a stream must give exactly the same string as the
                // file overload.
                Assert.Equal("qZk+NkcGgWq6PiVxeFDCbJzQ2J0=", hash.GenerateHash(stream));
            }
            File.Delete(file);
        }
    }
}
