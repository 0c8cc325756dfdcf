using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using Xunit;

namespace SeldeTro.Tests.AdminPin
{
    [Collection("DataStore")]
    public class AdminPinTests
    {
        private static void FreshStore(string tag)
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), $"brimerex-{tag}-" + Guid.NewGuid().ToString("N"));
            staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            staticClassApplication.isUserPro = false;
            OrgPolicyState.Clear();
        }

        private static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        // Add kid: a PIN that does not match its confirmation is refused; the matching one puts the kid
        // in the store and its card on the parent's home.
        [Fact]
        public void AddKidStoresTheKidAndShowsItsCard()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            FreshStore("addkid");
            // Mono has no Control.LogicalToDeviceUnits, which the load's rule-template row uses: that
            // row is not built here, the rest of the form is.
            var loadErrors = new List<string>();
            ThreadExceptionEventHandler onError = (_, e) => loadErrors.Add(e.Exception.Message);
            Application.ThreadException += onError;
            try
            {
                using var home = new ucHome();
                using var frm = new frmAddKid();
                frm.Show();
                Assert.All(loadErrors, m => Assert.Contains("LogicalToDeviceUnits", m));
                Find<TextBox>(frm, "txtbxName").Text = "Mia";
                Find<TextBox>(frm, "txtbxPin").Text = "1234";
                Find<TextBox>(frm, "txtbxConfirmPin").Text = "1243";
                Find<Button>(frm, "btnSave").PerformClick();
                Assert.Equal(L.Get("ChildPinMismatch"), Find<Label>(frm, "lblSaveStatus").Text);
                Find<TextBox>(frm, "txtbxConfirmPin").Text = "1234";
                Find<Button>(frm, "btnSave").PerformClick();
                for (int i = 0; i < 300 && !frm.IsDisposed && frm.Visible; i++) { Application.DoEvents(); Thread.Sleep(20); }
                Assert.False(frm.Visible);
                using var db = new CustomDbContext();
                User kid = db.Users.Single(u => u.Name == "Mia");
                Assert.True(kid.IsKid);
                Assert.Equal("1234", kid.Pin);
                Assert.Contains(staticClassApplication.ParentHomeflpKids.Controls.OfType<ucKidCompact>(), c => c.usr.Id == kid.Id);
            }
            finally { Application.ThreadException -= onError; }
        }

        // Office unlink of a member PC (stand-in server on 127.0.0.1:5080 is told): the office state goes.
        // AdminSettingsView's form drops the office's shared policies and keeps the users;
        // OfficeConnectView's form drops the office's users with their team PINs.
        [Fact]
        public void UnlinkResetsTheOfficeState()
        {
            FreshStore("unlink");
            void JoinAsMember()
            {
                OrgPolicyState.OrgCode = "ABCDEFGHJ";
                OrgPolicyState.OrgRole = OrgPolicyState.RoleMember;
                var doc = new OrgPolicyDocument();
                doc.users.Add(new OrgUserDto { syncId = "s1", name = "Ann", pin = "1111" });
                doc.categoryPolicies.Add(new OrgCategoryPolicyDto { categoryName = "Games", prodType = "Unproductive" });
                Assert.Empty(OrgPolicyApplier.Apply(doc).errors);
                Assert.True(OrgPolicyService.IsManaged);
            }
            JoinAsMember();
            OrgUnlinkService.UnlinkAndReset(restoreSystemFilters: true, restartApp: false, unlinkOtp: null);
            Assert.False(OrgPolicyState.IsInOffice);
            Assert.False(OrgPolicyService.IsManaged);
            using (var db = new CustomDbContext())
            {
                Assert.Empty(db.CategoryProductivities);
                Assert.Equal("1111", db.Users.Single().Pin);
            }
            JoinAsMember();
            OrgUnlinkService.UnlinkAndReset(restartApp: false, resetTeamPin: true, null);
            Assert.False(OrgPolicyState.IsInOffice);
            using (var db = new CustomDbContext())
                Assert.Empty(db.Users);
        }
    }
}
