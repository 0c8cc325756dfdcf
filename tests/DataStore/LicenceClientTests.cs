using KaizenLicenseUtility;
using KaizenModel;
using Xunit;

namespace SeldeTro.Tests.DataStore
{
    [Collection("Licence")]
    public class LicenceClientTests
    {
        // Against the licence-server stand-in (stubs/start-servers.sh) the check reaches the server
        // and comes back refused; nothing marks the licence valid.
        [Fact]
        public async Task LicenceCheckIsRefusedByServer()
        {
            LicUtilityCl.LicenseKey = "";
            string answer = await LicUtilityCl.CheckLicense(LicUtilityCl.azFnLicCheckV2);
            Assert.True(LicUtilityCl.LastCheckReachedServer);
            Assert.Equal(MagicString.LicenseInvalid.ToString(), answer);
            Assert.Null(LicUtilityCl.LicenseTypeFromServer);
        }

        // With no server at the address the check reports "not reached" (null), which the program
        // treats as no licence answer (offline path), never as valid.
        [Fact]
        public async Task LicenceCheckWithoutServerIsNotReached()
        {
            string answer = await LicUtilityCl.CheckLicense("http://127.0.0.1:9/api/azFnLicCheckV2");
            Assert.Null(answer);
            Assert.False(LicUtilityCl.LastCheckReachedServer);
        }
    }
}
