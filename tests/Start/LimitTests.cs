using System.Reflection;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;
using Xunit;

namespace SeldeTro.Tests.Start
{
    [Collection("DataStore")]
    public class LimitTests
    {
        // The tracking tick's limit check (under Mono the tick has no foreground window, so the
        // check is called as the tick calls it): today's limit from My Rules (10 min) against today's
        // usage rows; under it nothing happens, past it the rule break is recorded once and the lock
        // covers the screens.
        [Fact]
        public void UsagePastTodaysLimitRecordsTheBreakAndLocks()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-limit-" + Guid.NewGuid().ToString("N"));
            var db = staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            var kid = new User { Name = "kid", IsKid = true };
            db.Users.Add(kid);
            db.RunningApps.Add(new NewRunningApp { Id = 700, exename = "game.exe" });
            db.SaveChanges();
            string today = DateTime.Today.DayOfWeek.ToString().ToUpper();
            db.AppUserDurationLimits.Add(new AppUserDurationLimit { UserId = kid.Id, AppId = 700, Weekday = today, DurationInSecAllowed = 600, DurationSelectedText = "10 mins" });
            db.AppUserCurrentUsageDayWises.Add(new AppUserCurrentUsageDayWise { UserId = kid.Id, AppId = 700, Date = DateTime.Today, DtTimestamp = DateTime.Now, DurationInSecUsage = 590 });
            db.SaveChanges();
            UtilityCl.LoadAllSqliteData();
            staticClassApplication.CurrentLoggedInUser = kid;
            staticClassApplication.LockFormVisible = false;
            staticClassApplication.liLockForms = null;
            using Main main = new Main();
            MethodInfo check = typeof(Main).GetMethod("CheckProcessVoilation", BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                check.Invoke(main, new object[] { null, "game.exe" });
                Assert.False(staticClassApplication.LockFormVisible);

                db.AppUserCurrentUsageDayWises.Add(new AppUserCurrentUsageDayWise { UserId = kid.Id, AppId = 700, Date = DateTime.Today, DtTimestamp = DateTime.Now, DurationInSecUsage = 10 });
                db.SaveChanges();
                UtilityCl.LoadListOfAppUserCurrentUsageDayWisesFromDb();
                check.Invoke(main, new object[] { null, "game.exe" });
                Assert.True(staticClassApplication.LockFormVisible);
                Assert.Equal(Screen.AllScreens.Length, staticClassApplication.liLockForms.Count);
                Assert.Equal("game.exe", staticClassApplication.processBlocked);
                check.Invoke(main, new object[] { null, "game.exe" });
                using var read = new CustomDbContext();
                Assert.Equal("game.exe", read.RulesBrokens.Single().exename);
            }
            finally
            {
                staticClassApplication.liLockForms?.ForEach(f => f.Close());
                staticClassApplication.liLockForms = null;
                staticClassApplication.LockFormVisible = false;
                staticClassApplication.CurrentLoggedInUser = null;
            }
        }
    }
}
