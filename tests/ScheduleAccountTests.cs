using PRIDAZO.AlnoRo.Library;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>
    /// The schedule dialog's account check (MLWDialogControl31Class over MLWImpersonation): the account and password through LogonUser,
    /// then Administrators. .ci/run makes the local account mlwtask (password mlwtask-pass1) in group
    /// root, which is Administrators to Mono.
    /// </summary>
    public class ScheduleAccountTests
    {
        [Fact]
        public void AccountCheckAcceptsTheRightPasswordOnly()
        {
            MLWDialogLibrary31Class check = new MLWDialogLibrary31Class();
            Assert.True(check.CheckAccount("mlwtask", "", "mlwtask-pass1"));
            Assert.True(check.IsAdministrators("mlwtask", ".", "mlwtask-pass1"));
            Assert.False(check.CheckAccount("mlwtask", "", "wrong"));
        }
    }
}
