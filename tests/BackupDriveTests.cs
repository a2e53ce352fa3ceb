using PRIDAZO.AlnoRo.Library;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>The drives offered for the backup tree and the check of a chosen folder (MLWChildLibrary04Class over GetDriveType).</summary>
    public class BackupDriveTests
    {
        [Fact]
        public void RootIsAFixedDriveAndMemoryIsRefused()
        {
            MLWChildLibrary04Class lib = new MLWChildLibrary04Class();
            Assert.Equal(new[] { "" }, lib.GetLogicalDrives3()); // Mono's one drive, the root "/", as the tree lists it (it appends the separator)
            Assert.Equal(MLWChildLibrary04Class.DriveType.FIXED, lib.GetDriveTypeEx("/"));
            Assert.True(lib.IsFixed(TestHost.BinDir));
            Assert.False(lib.IsFixed("/dev/shm"));
        }
    }
}
