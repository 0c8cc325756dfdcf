using SeldeTro.BusinessLogic;
using SeldeTro.MyRules.Categories;
using SeldeTro.Utility;
using Xunit;

namespace SeldeTro.Tests.Rules
{
    [Collection("DataStore")]
    public class CategoriesTests
    {
        // My Rules' categories tab (CategoriesView): a category blocked on every day (Block Selected) and one
        // limited on weekdays and weekends (the limit editor, quick setup) are read back from the store as
        // Blocked / Limited with their schedule, the rest allowed; another user's rows stay out.
        [Fact]
        public void BlockedAndLimitedCategoriesReadBack()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-cats-" + Guid.NewGuid().ToString("N"));
            var db = staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            const string adult = "Adult & Erotica", social = "Social Media & Community Platforms";
            foreach (var day in new[] { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY", "SUNDAY" })
            {
                bool weekend = day.StartsWith("S");
                db.CategoryDurationLimits.Add(new CategoryDurationLimit { UserId = 4, CategoryName = adult, Weekday = day, DurationSelectedText = "Blocked" });
                db.CategoryDurationLimits.Add(new CategoryDurationLimit { UserId = 4, CategoryName = social, Weekday = day, DurationSelectedText = weekend ? "2 hours" : "1 hour", DurationInSecAllowed = weekend ? 7200 : 3600 });
                db.CategoryDurationLimits.Add(new CategoryDurationLimit { UserId = 5, CategoryName = "Humor & Satire", Weekday = day, DurationSelectedText = "Blocked" });
            }
            db.SaveChanges();
            UtilityCl.LoadListOfCategoryDurationLimitsFromDb();

            var vm = new CategoriesViewModel(new User { Id = 4, IsKid = true });
            vm.Reload();
            Assert.Equal((adult, true, "Blocked Mon–Sun"), (vm.Rows[0].CategoryName, vm.Rows[0].IsBlocked, vm.Rows[0].LimitChipText));
            Assert.Equal((social, true, "1 hour Mon–Fri • 2 hours Sat–Sun"), (vm.Rows[1].CategoryName, vm.Rows[1].IsLimited, vm.Rows[1].LimitChipText));
            Assert.True(vm.Rows.Single(r => r.CategoryName == "Humor & Satire").IsAllowed);
            Assert.Equal(2, vm.CountCategoriesWithLimits());
        }
    }
}
