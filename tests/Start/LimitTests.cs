using System.Diagnostics;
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

        // The tracking tick's two steps, called as the tick calls them for game.exe as the foreground
        // program: 10 seconds of the program go into today's usage, then today's limit is checked.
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

        // The tracking tick itself, with user32's foreground-window calls answered from the X display by the
        // stand-in (stubs/ForegroundWindow, mapped in BrimeRex.exe.config): an xterm given the focus is
        // the foreground program, each tick adds its 10 s to today's usage, and its limit used up locks.
        [Fact]
        public void TickTracksTheFocusedXProgramUntilItsLimitLocks()
        {
            string title = "tick-" + Guid.NewGuid().ToString("N");
            using Process xterm = Process.Start("xterm", "-T " + title);
            using Main main = Setup();
            try
            {
                // Inside the kid's tracking hours (8:00 to 21:00 unless set) whatever the time of the run.
                User kid = staticClassApplication.CurrentLoggedInUser;
                kid.TrackingStartTime = TimeSpan.Zero;
                kid.TrackingEndTime = TimeSpan.FromDays(1);
                var db = staticClassApplication.ucCustomDbContextObj;
                db.RunningApps.Add(new NewRunningApp { Id = 701, exename = "xterm.exe" });
                db.AppUserDurationLimits.Add(new AppUserDurationLimit { UserId = kid.Id, AppId = 701, Weekday = Day(0), DurationInSecAllowed = 20, DurationSelectedText = "20 secs" });
                db.SaveChanges();
                db.ChangeTracker.Clear();
                UtilityCl.LoadAllSqliteData();
                using (Process focus = Process.Start(new ProcessStartInfo("xdotool", $"search --sync --name {title} windowfocus --sync %1") { UseShellExecute = false }))
                    Assert.True(focus.WaitForExit(15000));
                MethodInfo tick = typeof(Main).GetMethod("TrackingTick", BindingFlags.Instance | BindingFlags.NonPublic);
                tick.Invoke(main, null);
                Assert.Equal("xterm.exe", staticClassApplication.currentActiveExe);
                Assert.Equal(title, staticClassApplication.currentWinTitle);
                Assert.False(staticClassApplication.LockFormVisible);
                tick.Invoke(main, null);
                Assert.True(staticClassApplication.LockFormVisible);
                Assert.Equal("xterm.exe", staticClassApplication.processBlocked);
                using var read = new CustomDbContext();
                Assert.Equal(20, read.AppUserCurrentUsageDayWises.Single(u => u.AppId == 701).DurationInSecUsage);
                // and the window's title span (one row stretched by the second tick), which the reports and the TITLE tab read
                AppTitleUsage span = read.AppTitleUsages.Single(t => t.AppTitle == title);
                Assert.True((span.DateandTimeUpdated.Value - span.DateandTime).TotalSeconds >= 10);
            }
            finally { Unlock(); if (!xterm.HasExited) xterm.Kill(); }
        }

        // A start outside the kid's tracking hours sets the start's pause flag and stops tracking; the
        // timer keeps running, and once the hours cover now the tick's decision is on again (the
        // flag was read back into the decision, so tracking stayed off all session).
        [Fact]
        public void TrackingResumesWhenTheHoursBegin()
        {
            using Main main = Setup();
            bool made = staticClassApplication.tmr10Sec == null;
            if (made) staticClassApplication.tmr10Sec = new System.Timers.Timer(10000);
            try
            {
                User kid = staticClassApplication.CurrentLoggedInUser;
                staticClassApplication.PauseTrackingForEmployeeMode = true; // as the start leaves it outside the hours
                typeof(Main).GetMethod("ApplyTrackingState", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { false });
                Assert.True(staticClassApplication.tmr10Sec.Enabled);
                (kid.TrackingStartTime, kid.TrackingEndTime) = (TimeSpan.Zero, TimeSpan.FromDays(1));
                Assert.True(staticClassApplication.ShouldTrackingBeActive());
            }
            finally
            {
                staticClassApplication.tmr10Sec.Stop();
                if (made) staticClassApplication.tmr10Sec = null;
                staticClassApplication.PauseTrackingForEmployeeMode = false;
                Unlock();
            }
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
