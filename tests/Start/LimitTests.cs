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
        // A store with a kid logged in, game.exe in the app list and the given My Rules limits of game.exe.
        internal static Main Setup(params (string day, int seconds, string text)[] limits)
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-limit-" + Guid.NewGuid().ToString("N"));
            var db = staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            var kid = new User { Name = "kid", IsKid = true };
            db.Users.AddRange(new User { Name = "parent" }, kid);
            db.RunningApps.Add(new NewRunningApp { Id = 700, exename = "game.exe" });
            db.SaveChanges();
            foreach (var (day, seconds, text) in limits)
                db.AppUserDurationLimits.Add(new AppUserDurationLimit { UserId = kid.Id, AppId = 700, Weekday = day, DurationInSecAllowed = seconds, DurationSelectedText = text });
            db.SaveChanges();
            db.ChangeTracker.Clear();
            UtilityCl.LoadAllSqliteData();
            staticClassApplication.CurrentLoggedInUser = kid;
            staticClassApplication.LockFormVisible = false;
            staticClassApplication.liLockForms = null;
            return new Main();
        }

        // The tracking tick's two steps (under Mono it has no foreground window, so they are called
        // as the tick calls them): 10 seconds of the program go into today's usage, then today's limit is checked.
        internal static void Tick(Main main)
        {
            typeof(Main).GetMethod("RecordForegroundUsage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { "game.exe", "" });
            typeof(Main).GetMethod("CheckProcessVoilation", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, "game.exe" });
        }

        internal static void Unlock()
        {
            staticClassApplication.liLockForms?.ForEach(f => f.Close());
            staticClassApplication.liLockForms = null;
            staticClassApplication.LockFormVisible = false;
            staticClassApplication.CurrentLoggedInUser = null;
        }

        internal static string Day(int offset) => DateTime.Today.AddDays(offset).DayOfWeek.ToString().ToUpper();

        // Today's limit (20 s): under it nothing happens, at it the rule break is recorded once and
        // the lock covers the screens.
        [Fact]
        public void TickUsageReachingTodaysLimitRecordsTheBreakAndLocks()
        {
            using Main main = Setup((Day(0), 20, "20 secs"));
            try
            {
                Tick(main);
                Assert.False(staticClassApplication.LockFormVisible);
                Tick(main);
                Assert.True(staticClassApplication.LockFormVisible);
                Assert.Equal(Screen.AllScreens.Length, staticClassApplication.liLockForms.Count);
                Assert.Equal("game.exe", staticClassApplication.processBlocked);
                Tick(main);
                using var read = new CustomDbContext();
                Assert.Equal("game.exe", read.RulesBrokens.Single().exename);
                Assert.Equal(30, read.AppUserCurrentUsageDayWises.Single().DurationInSecUsage);
            }
            finally { Unlock(); }
        }

        // A limit of another weekday and "No limit" today leave the program free; "Blocked" locks at once.
        [Fact]
        public void OnlyTodaysRowCounts_NoLimitFree_BlockedLocks()
        {
            using (Main main = Setup((Day(1), 5, "5 secs"), (Day(0), 0, "No limit")))
            {
                Tick(main);
                Assert.False(staticClassApplication.LockFormVisible);
                Unlock();
            }
            using (Main main = Setup((Day(0), 3600, "Blocked")))
            {
                try
                {
                    Tick(main);
                    Assert.True(staticClassApplication.LockFormVisible);
                }
                finally { Unlock(); }
            }
        }
    }
}
