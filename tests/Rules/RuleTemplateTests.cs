using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;
using Xunit;

namespace SeldeTro.Tests.Rules
{
    [Collection("DataStore")]
    public class RuleTemplateTests
    {
        private static CustomDbContext NewStore()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-tpl-" + Guid.NewGuid().ToString("N"));
            staticClassApplication.liUsers = null;
            staticClassApplication.loggedUserObj = new loggedUser();
            staticClassApplication.isUserPro = false;
            return staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
        }

        // Save as template, then apply it (RuleTemplateSaveWindow / RuleTemplateApplyWindow): the parent's
        // rules in the store are captured, stored under a name, read back and written onto the kid,
        // replacing the kid's own (the downtime slots read back in place, not after four empty ones); Add's
        // group picker offers only the groups a template lacks.
        [Fact]
        public void TemplateCapturedFromAUserAppliesToAnother()
        {
            var db = NewStore();
            var from = new User { SyncId = "src", Name = "Parent", TakeRandomPics = true, SosMaxPerDay = 9, AgeGroupCategoryAllowed = "Teen",
                dtOneStartDeny = new DateTime(2026, 1, 1, 21, 0, 0), dtOneEndDeny = new DateTime(2026, 1, 1, 23, 0, 0) };
            var kid = new User { SyncId = "kid", Name = "Kid", IsKid = true };
            db.Users.AddRange(from, kid);
            db.SaveChanges();
            db.WebsiteCategorysProd.Add(new WebsiteCategoryProd { UserId = from.Id, Domain = "games.example", ProduCategory = "UNPRODUCTIVE" });
            db.WebsiteCategorysProd.Add(new WebsiteCategoryProd { UserId = kid.Id, Domain = "old.example", ProduCategory = "PRODUCTIVE" });
            db.SaveChanges();

            var (rules, categoryAllowed) = RuleTemplateService.CurrentRulesOf(from);
            RuleTemplateStore.Add("Evenings", RuleTemplateService.Serialize(RuleTemplateService.Capture(from, rules, categoryAllowed, RuleTemplateSections.All.ToList())));
            var payload = RuleTemplateService.Deserialize(RuleTemplateStore.FindByName("evenings").PayloadJson);
            Assert.Empty(RuleTemplateSections.Unassigned(payload.sections));
            Assert.Equal(new[] { RuleTemplateSections.Settings }, RuleTemplateSections.Unassigned(RuleTemplateService.Capture(from, rules, categoryAllowed,
                RuleTemplateSections.All.Take(8).ToList()).sections));
            Assert.True(Assert.Single(RuleTemplateService.Apply(payload, new List<User> { kid }, true)).Item2);

            using var read = new CustomDbContext();
            Assert.Equal("games.example", read.WebsiteCategorysProd.Single(c => c.UserId == kid.Id).Domain);
            var k = read.Users.Single(u => u.Id == kid.Id);
            Assert.Equal((true, 9, "Teen", 21), (k.TakeRandomPics, k.SosMaxPerDay, k.AgeGroupCategoryAllowed, k.dtOneStartDeny?.Hour ?? 0));
        }

        // Open My Rules (ucMyRules / the kid home): under Mono the WPF dashboard can't be hosted, the form
        // still loads with its WinForms tabs: it registers itself and lists the store's apps.
        [Fact]
        public void MyRulesWindowLoadsWithoutWpf()
        {
            var db = NewStore();
            db.Users.Add(new User { SyncId = "kid-r", Name = "Kid", IsKid = true });
            db.RunningApps.Add(new NewRunningApp { exename = "game.exe", appType = "UNPRODUCTIVE" });
            db.SaveChanges();
            UtilityCl.LoadListOfUsersFromDb();
            UtilityCl.LoadListOfRunningAppsFromDb();
            using var form = new frmRunningApps(staticClassApplication.liUsers.Single(), false);
            form.Show();
            Assert.Same(form, staticClassApplication.frmRunningAppsObj);
            Assert.Equal(1, ((DataGridView)form.Controls.Find("dgvApplications", true)[0]).Rows.Count);
            form.Close();
        }

        // App Limits' search box: typing keeps the apps that match (the binding's first, current row
        // not among them) and counts them; clearing it shows all again.
        [Fact]
        public void MyRulesSearchKeepsTheAppsThatMatch()
        {
            var db = NewStore();
            db.Users.Add(new User { SyncId = "kid-s", Name = "Kid", IsKid = true });
            db.RunningApps.AddRange(new NewRunningApp { exename = "game.exe" }, new NewRunningApp { exename = "chrome.exe" }, new NewRunningApp { exename = "notes.exe" });
            db.SaveChanges();
            UtilityCl.LoadListOfUsersFromDb();
            UtilityCl.LoadListOfRunningAppsFromDb();
            using var form = new frmRunningApps(staticClassApplication.liUsers.Single(), false);
            form.Show();
            var grid = (DataGridView)form.Controls.Find("dgvApplications", true)[0];
            KidHome.KidHomeTests.Get<TextBox>(form, "txtbxApplicationSearch").Text = "ch";
            Assert.Equal(new[] { "chrome.exe" }, grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => ((NewRunningApp)r.DataBoundItem).exename));
            Assert.Equal("1", KidHome.KidHomeTests.Get<Label>(form, "lblApplicationSearchCount").Text);
            KidHome.KidHomeTests.Get<TextBox>(form, "txtbxApplicationSearch").Text = "";
            Assert.Equal(3, grid.Rows.Cast<DataGridViewRow>().Count(r => r.Visible));
            form.Close();
        }
    }
}
