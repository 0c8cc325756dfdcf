using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Tests.FirstRun;
using SeldeTro.Tests.KidHome;
using Xunit;

namespace SeldeTro.Tests.Dashboard
{
    // AdminSettingsView's personal office: "show my code", "create office" with that code, then the PC list
    // (OfficeSeatsWindow) after a sync; another PC joins and the seats window's Remove takes it out after the
    // office one-time code (frmOfficeOtp). Needs the stand-in servers (stubs/start-servers.sh).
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

                string pcB = "pc-" + Guid.NewGuid().ToString("N");
                using (var http = new HttpClient())
                    (await http.PostAsync("http://127.0.0.1:5080/api/azFnOfficeJoin?code=k", new StringContent("{\"officeCode\":\"" + OrgPolicyState.OrgCode
                        + "\",\"machineId\":\"" + pcB + "\",\"machineName\":\"" + pcB + "\"}", Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
                Assert.True(await OrgPolicyService.SyncNowAsync());
                Assert.Contains(OrgPolicyService.LastMembers, m => m.machineId == pcB && !m.isMaster);
                string otpGuid = ConfirmByMailedCode("remove-member", pcB);
                Assert.True((await OrgPolicyHttp.RemoveMemberAsync(OrgPolicyState.OrgCode, pcB, otpGuid)).ok);
                Assert.True(await OrgPolicyService.SyncNowAsync());
                Assert.DoesNotContain(OrgPolicyService.LastMembers, m => m.machineId == pcB);
            }
            finally { OrgPolicyState.Clear(); }
        }

        // frmOfficeOtp as the seats window shows it: it asks the stand-in to mail the admin a code; a wrong code
        // keeps it open with the server's message, the mailed one closes it with OK and the code's id.
        static string ConfirmByMailedCode(string purpose, string pcName)
        {
            var old = SynchronizationContext.Current;
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(KidHomeTests.Context);
            try
            {
                using var otp = new frmOfficeOtp(OrgPolicyState.OrgCode, purpose, pcName);
                T Field<T>(string name) => (T)typeof(frmOfficeOtp).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(otp);
                string Mailed() => Directory.GetFiles(FirstRunTests.MailDir, "*.eml").Select(File.ReadAllText).Where(t => t.Contains(pcName))
                    .Select(t => Regex.Match(t, @": (\d{6})\s*$").Groups[1].Value).LastOrDefault(c => c.Length == 6);
                otp.Show();
                KidHomeTests.Pump(() => otp.OtpGuid != null && Mailed() != null);
                Field<TextBox>("_txtOtp").Text = Mailed() == "111111" ? "222222" : "111111";
                Field<Button>("_btnVerify").PerformClick();
                KidHomeTests.Pump(() => Field<Label>("_lblError").Text.Length > 0);
                Assert.Equal(DialogResult.None, otp.DialogResult);
                Field<TextBox>("_txtOtp").Text = Mailed();
                Field<Button>("_btnVerify").PerformClick();
                KidHomeTests.Pump(() => otp.DialogResult == DialogResult.OK);
                return otp.OtpGuid;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
                WindowsFormsSynchronizationContext.AutoInstall = true;
            }
        }
    }
}
