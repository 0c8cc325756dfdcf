using System.Reflection;
using KaizenLicenseUtility;
using KaizenModel;
using Newtonsoft.Json;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Team;
using SeldeTro.Tests.DataStore;
using SeldeTro.Tests.FirstRun;
using SeldeTro.Tests.Start;
using SeldeTro.Utility;
using Xunit;

namespace SeldeTro.Tests.Dashboard
{
    // Views whose job ends in non-WPF code. Under Mono the views cannot load, nor can SettingsViewModel (a Brush
    // field) or UserManagementViewModel (ListCollectionView): a test does what the view's handler does and checks
    // the program's own reader. The mail and licence calls need the stand-in servers (stubs/start-servers.sh).
    [Collection("DataStore")]
    public class ViewLogicTests
    {
        static readonly string Ok = MagicString.Success.ToString();

        // SettingsView (ApplyAndPersist) and EditHoursView save the user row on the shared context and reload the
        // users; the focus-lock engine, the SOS day limit and the team report's daily goal read the saved values.
        [Fact]
        public void SavedSettingsAndHoursAreReadBackWhereTheyAreUsed()
        {
            StoreTests.NewDataPath();
            var db = staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            var kid = new User { Id = new Random().Next(100000, int.MaxValue), Name = "Kid", FullName = "Kid", IsKid = true };
            db.Users.Add(kid);
            db.SaveChanges();
            db.ChangeTracker.Clear();
            UtilityCl.LoadListOfUsersFromDb();
            staticClassApplication.CurrentLoggedInUser = kid;
            Assert.Equal(("", ""), FocusLockEngine.GetLiveStatus(staticClassApplication.liUsers.Single()));

            (kid.FocusLockEnabled, kid.FocusLockWindowMin, kid.FocusLockUnprodPct, kid.SosMaxPerDay, kid.MinOneDayHour) = (true, 60, 70, 2, 3);
            (kid.SosMaxPerWindow, kid.SosWindowHours) = (4, 5);
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                db.Update(kid);
                db.SaveChanges();
                db.ChangeTracker.Clear();
            }
            UtilityCl.LoadListOfUsersFromDb();
            User read = staticClassApplication.liUsers.Single();
            try
            {
                Assert.Contains("measuring", FocusLockEngine.GetLiveStatus(read).Item2);
                Assert.Equal(2, SosDailyLimitStore.Remaining(read));
                Assert.Equal((4, 5), (staticClassApplication.SosAllowedPerWindow(read), staticClassApplication.SosWindowHoursFor(read)));   // the SOS confirm's allowance line
                Assert.Equal(3 * 3600, TeamReportBuilder.BuildLocalAccounts(staticClassApplication.liUsers)["Kid"].DailyGoalSec);
            }
            finally { staticClassApplication.CurrentLoggedInUser = null; }
        }

        // UserManagementView stores the auto-login account (after its PIN in AutoLoginPinWindow) with
        // SetAutoLoginUserId; the next start signs that account in, but not once it was removed.
        [Fact]
        public void AutoLoginChoiceIsSignedInAtTheNextStart()
        {
            using Main main = LimitTests.Setup();
            User Startup() => (User)typeof(Main).GetMethod("FindStartupUser", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
            var db = staticClassApplication.ucCustomDbContextObj;
            User kid = db.Users.Single(u => u.IsKid);
            try
            {
                staticClassApplication.SetAutoLoginUserId(kid.Id);
                Assert.Equal(kid.Id, Startup()?.Id);
                db.Users.Remove(kid);
                db.SaveChanges();
                Assert.Null(Startup());
            }
            finally { staticClassApplication.CurrentLoggedInUser = null; }
        }

        // VerifyEmailsView sends each address its code under a fresh client id (the web stand-in mails it); a
        // code proves only the address it was mailed to, under that id.
        [Fact]
        public async Task EachMailedCodeVerifiesOnlyItsOwnAddress()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string a = $"va{tag}@example.com", b = $"vb{tag}@example.com", ga = Guid.NewGuid().ToString(), gb = Guid.NewGuid().ToString();
            Task<string> Verify(string id, string email, string code) => LicUtilityCl.VerifyOtp(LicUtilityCl.azFnVerifyOtp, id, email, code, LicUtilityCl.ProductName);
            Assert.Equal(Ok, await LicUtilityCl.InsertOtp(LicUtilityCl.azFnInsertOtp, ga, a, LicUtilityCl.ProductName));
            Assert.Equal(Ok, await LicUtilityCl.InsertOtp(LicUtilityCl.azFnInsertOtp, gb, b, LicUtilityCl.ProductName));
            string codeA = FirstRunTests.CodeMailedTo(a), codeB = FirstRunTests.CodeMailedTo(b);
            Assert.NotEqual(Ok, await Verify(gb, a, codeA));
            Assert.Equal(Ok, await Verify(ga, a, codeA));
            Assert.Equal(Ok, await Verify(gb, b, codeB));
        }

        // HelpView: the feedback reaches the mail stand-in through the feedback function; the update check asks
        // the licence server, whose refusal is no newer version, so "latest" shows and Update now stays hidden.
        [Fact]
        public async Task HelpFeedbackIsMailedAndTheUpdateCheckFindsNoNewerVersion()
        {
            string email = $"fb{Guid.NewGuid():N}@example.com";
            AzureResp sent = await LicUtilityCl.CallAzureFunctionUsingHttpPollyGeneric<AzureResp>(LicUtilityCl.azFnUserFeedback,
                JsonConvert.SerializeObject(new Payload { Subject = "User Feedback", Body = "More themes", FromEmail = email, UniqueId = LicUtilityCl.UniqueId }));
            Assert.Equal(Ok, sent?.ResponseResult);
            Assert.Contains(Directory.GetFiles(FirstRunTests.MailDir, "*.eml").Select(File.ReadAllText), t => t.Contains(email) && t.Contains("More themes"));

            AzureResp latest = await LicUtilityCl.CallAzureFunctionUsingHttpPollyGeneric<AzureResp>(LicUtilityCl.azFnGetProdVer,
                JsonConvert.SerializeObject(new Payload { ProductInstalledVersion = LicUtilityCl.ProductInstalledVersion, ProductName = MagicString.ApplicationName.ToString() }));
            Assert.NotNull(latest);
            Assert.False(LicUtilityCl.IsUpdateAvailable(LicUtilityCl.ProductInstalledVersion, latest.ResponseResult));
        }

        // ExitConfirmWindow's Exit (true) runs the main window's exit: the exit counts as confirmed, so the
        // window's closing lets it go, and the watchdog's signal file is written so LABWtchr does not restart it.
        [Fact]
        public void ConfirmedExitSignalsTheWatchdog()
        {
            using Main main = LimitTests.Setup();
            string signal = (string)typeof(Main).Assembly.GetType("SeldeTro.Program").GetProperty("ExitSignalFilePath", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            File.Delete(signal);
            try
            {
                typeof(Main).GetMethod("ExitApplication", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
                Assert.True(staticClassApplication.exitConfirmed);
                Assert.True(File.Exists(signal));
            }
            finally
            {
                staticClassApplication.exitConfirmed = false;
                staticClassApplication.CurrentLoggedInUser = null;
                File.Delete(signal);
            }
        }
    }
}
