using KaizenLicenseUtility;
using KaizenModel;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.CategoryManager;
using Xunit;

namespace SeldeTro.Tests.Dashboard
{
    [Collection("DataStore")]
    public class CategoryManagerTests
    {
        // CategoryManagerWindow (websites): visited domains listed by time spent, a row re-categorised and saved;
        // a new manager reads the saved category back and has nothing pending.
        [Fact]
        public void WebsiteCategory_ChangedSavedAndReadBack()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-catmgr-" + Guid.NewGuid().ToString("N"));
            staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            var db = staticClassApplication.ucCustomDbContextObj;
            db.DomainVisitedLists.Add(new DomainVisitedList { UserId = 5, Domain = "news.example", DtTimestamp = DateTime.Now, DurationInSec = 600 });
            db.DomainVisitedLists.Add(new DomainVisitedList { UserId = 5, Domain = "games.example", DtTimestamp = DateTime.Now, DurationInSec = 1200 });
            db.SaveChanges();
            SeldeTro.Utility.UtilityCl.LoadAllSqliteData();   // the start loads the cached lists
            var kid = new User { Id = 5, IsKid = true };
            var vm = new CategoryManagerViewModel(kid, false, DateTime.Today, DateTime.Today.AddDays(1));
            vm.Reload();
            Assert.Equal(new[] { "games.example", "news.example" }, vm.Items.Select(i => i.DisplayName).ToArray());

            vm.OnRowCategoryChanged(vm.Items[0], ItemCategory.Unproductive);
            Assert.Equal((1, 0), vm.PersistPending());

            var again = new CategoryManagerViewModel(kid, false, DateTime.Today, DateTime.Today.AddDays(1));
            again.Reload();
            Assert.Equal(ItemCategory.Unproductive, again.Items.Single(i => i.DisplayName == "games.example").Category);
            Assert.Equal(0, again.PendingCount);
        }

        // CategoryPolicyWindow's app rule (from the team dashboard): the exe's policy is stored and, after a
        // restart, is the category the manager lists for a kid's app without one of its own (over the app's type).
        [Fact]
        public void AppPolicy_IsTheCategoryOfAnAppWithoutItsOwn()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-catpol-" + Guid.NewGuid().ToString("N"));
            var db = staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            string exe = "tool" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".exe";
            db.RunningApps.Add(new NewRunningApp { Id = 811, exename = exe, appType = "Productive" });
            db.AppUserCurrentUsageDayWiseFullDetails.Add(new AppUserCurrentUsageDayWiseFullDetails { UserId = 6, AppId = 811, DtTimestamp = DateTime.Now, DurationInSecUsage = 300 });
            db.SaveChanges();
            SeldeTro.Utility.UtilityCl.LoadAllSqliteData();
            SeldeTro.Utility.CategoryManager.SetAppNamePolicy(exe, ItemCategory.Unproductive);
            typeof(SeldeTro.Utility.CategoryManager).GetField("_appNamePolicyCache", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            SeldeTro.Utility.CategoryManager.ClearCache(6);
            var vm = new CategoryManagerViewModel(new User { Id = 6, IsKid = true }, true, DateTime.Today, DateTime.Today.AddDays(1));
            vm.Reload();
            Assert.Equal((exe, ItemCategory.Unproductive), (vm.Items.Single().DisplayName, vm.Items.Single().Category));
        }
    }

    [Collection("Licence")]
    public class PremiumTests
    {
        // PremiumActivationView's activation call: the licence stand-in refuses, so the view never reaches the
        // Success branch that stores the key.
        [Fact]
        public async Task PremiumActivation_IsRefused()
        {
            string payload = "{\"LicenseKey\":\"ABCD-EFGH\",\"UniqueId\":\"" + LicUtilityCl.UniqueId + "\"}";
            var resp = await LicUtilityCl.CallAzureFunctionUsingHttpPollyGeneric<AzureResp>(LicUtilityCl.azFnProductActivation, payload, "");
            Assert.NotEqual(MagicString.Success.ToString(), resp?.ResponseResult);
        }
    }
}
