using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using Xunit;

namespace SeldeTro.Tests.Dashboard
{
    // AdminSettingsView's personal office: "show my code", "create office" with that code, then the PC list
    // (OfficeSeatsWindow) after a sync. Needs the stand-in servers (stubs/start-servers.sh).
    [Collection("DataStore")]
    public class OfficeTests
    {
        [Fact]
        public async Task AdminSettings_CreateOfficeWithOwnCode_ThisPcIsMasterAndListed()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-office-" + Guid.NewGuid().ToString("N"));
            staticClassApplication.liUsers = null;
            staticClassApplication.loggedUserObj = new loggedUser();
            staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            OrgPolicyState.Clear();
            try
            {
                var (ok, code) = await OrgPolicyService.FetchMyCodeAsync();
                Assert.True(ok, code);
                Assert.Equal(OrgPolicyService.CreateOutcome.BadCode, await OrgPolicyService.CreateOfficeAsync(code.Substring(0, 5), "PC-A"));
                Assert.Equal(OrgPolicyService.CreateOutcome.Success, await OrgPolicyService.CreateOfficeAsync(OrgPolicyService.FormatCodeForDisplay(code), "PC-A"));
                Assert.True(OrgPolicyState.IsMaster);
                Assert.Equal(OrgPolicyService.NormalizeCode(code), OrgPolicyState.OrgCode);
                Assert.True(await OrgPolicyService.SyncNowAsync());
                Assert.Contains(OrgPolicyService.LastMembers, m => m.isMaster && m.machineName == "PC-A");
            }
            finally { OrgPolicyState.Clear(); }
        }
    }
}
