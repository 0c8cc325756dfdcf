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
        // The tracking tick (under Mono it has no foreground window, so its two steps are called as
        // the tick calls them): 10 seconds of the program go into today's usage, then today's
        // limit from My Rules (20 s) is checked; under it nothing happens, at it the rule break is
        // recorded once and the lock covers the screens.
        [Fact]
        public void TickUsageReachingTodaysLimitRecordsTheBreakAndLocks()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-limit-" + Guid.NewGuid().ToString("N"));
            var db = staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            var kid = new User { Name = "kid", IsKid = true };
            db.Users.Add(kid);
            db.RunningApps.Add(new NewRunningApp { Id = 700, exename = "game.exe" });
            db.SaveChanges();
            string today = DateTime.Today.DayOfWeek.ToString().ToUpper();
            db.AppUserDurationLimits.Add(new AppUserDurationLimit { UserId = kid.Id, AppId = 700, Weekday = today, DurationInSecAllowed = 20, DurationSelectedText = "20 secs" });
            db.SaveChanges();
            db.ChangeTracker.Clear();
            UtilityCl.LoadAllSqliteData();
            staticClassApplication.CurrentLoggedInUser = kid;
            staticClassApplication.LockFormVisible = false;
            staticClassApplication.liLockForms = null;
            using Main main = new Main();
            void Tick()
            {
                typeof(Main).GetMethod("RecordForegroundUsage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { "game.exe", "" });
                typeof(Main).GetMethod("CheckProcessVoilation", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, "game.exe" });
            }
            try
            {
                Tick();
                Assert.False(staticClassApplication.LockFormVisible);
                Tick();
                Assert.True(staticClassApplication.LockFormVisible);
                Assert.Equal(Screen.AllScreens.Length, staticClassApplication.liLockForms.Count);
                Assert.Equal("game.exe", staticClassApplication.processBlocked);
                Tick();
                using var read = new CustomDbContext();
                Assert.Equal("game.exe", read.RulesBrokens.Single().exename);
                Assert.Equal(30, read.AppUserCurrentUsageDayWises.Single().DurationInSecUsage);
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
