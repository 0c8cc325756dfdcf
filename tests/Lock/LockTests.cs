using System.Reflection;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;
using Xunit;

namespace SeldeTro.Tests.Lock
{
    [Collection("DataStore")]
    public class LockTests
    {
        // A kid logged in, game.exe in the app list with today's limit of 20 s, and the main window.
        static Main Setup()
        {
            Main main = Start.LimitTests.Setup((Start.LimitTests.Day(0), 20, "20 secs"));
            staticClassApplication.previousWait = 0;
            staticClassApplication.currentActiveExe = "game.exe";
            return staticClassApplication.frmMain = main;
        }

        static object Call(Main main, string name, params object[] args) => typeof(Main).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, args);
        static T Field<T>(LockForm form, string name) => (T)typeof(LockForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        // Two tracking ticks of game.exe reach today's 20 s: the lock covers the screens and counts
        // down the first wait (1 s) with its close button off; at the end the limit still holds and
        // the close button comes back; Close takes the lock away and the next tick locks again, waiting longer.
        [Fact]
        public void LimitReachedShowsTheLockWhichCountsDownToItsCloseButton()
        {
            // The countdown's awaits come back through this thread's message loop (pumped below).
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using Main main = Setup();
            try
            {
                for (int i = 0; i < 2; i++)
                {
                    Call(main, "RecordForegroundUsage", "game.exe", "");
                    Call(main, "CheckProcessVoilation", null, "game.exe");
                }
                Assert.True(staticClassApplication.LockFormVisible);
                LockForm form = staticClassApplication.liLockForms[0];
                Button close = Field<Button>(form, "btnCloseLock");
                Assert.False(close.Enabled);
                Assert.Equal("00:01", Field<Label>(form, "lblUnlockTimer").Text);
                for (DateTime end = DateTime.Now.AddSeconds(10); !close.Enabled && DateTime.Now < end; Thread.Sleep(20))
                    Application.DoEvents();
                Assert.True(close.Enabled);
                Assert.Equal("", Field<Label>(form, "lblUnlockTimer").Text);
                Assert.Equal(1, staticClassApplication.previousWait);
                close.PerformClick();
                Assert.False(staticClassApplication.LockFormVisible);
                Call(main, "CheckProcessVoilation", null, "game.exe");
                Assert.True(staticClassApplication.LockFormVisible);
                Assert.True(staticClassApplication.previousWait > 1);
            }
            finally { UtilityCl.CloseAllLockForms(); staticClassApplication.CurrentLoggedInUser = null; }
        }

        // SOS on the lock of a kid under today's lock time (1 h, none used): the day's record is kept
        // in the cache, the SOS is recorded as used, every SOS window ends and the lock is released.
        [Fact]
        public void SosOfAKidUnderTheLockTimeReleasesTheLock()
        {
            using Main main = Setup();
            try
            {
                var db = staticClassApplication.ucCustomDbContextObj;
                db.AppTotalDayWiseForceLockSettings.Add(new AppTotalDayWiseForceLockSetting { LockTimeInSeconds = 3600 });
                db.SaveChanges();
                User kid = staticClassApplication.CurrentLoggedInUser;
                kid.LockTime = 3600;
                staticClassApplication.TotalUsageToday = 0;
                staticClassApplication.btnSaveOurSoulDataCount = 0;
                Call(main, "ShowFormOnAllScreensSafe");
                LockForm form = staticClassApplication.liLockForms[0];
                Assert.True(DowntimeSosStore.TryConsume(kid.Id, out _));
                Field<Button>(form, "btnSaveOurSoul").PerformClick();
                Assert.False(staticClassApplication.LockFormVisible);
                Assert.Empty(staticClassApplication.liLockForms);
                Assert.False(DowntimeSosStore.IsActiveForUser(kid.Id, out _));
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\BrimeRex\Sos\Downtime"))
                    Assert.NotNull(key?.GetValue("U" + kid.Id + "_LastUsed"));
                Assert.Equal(1, staticClassApplication.btnSaveOurSoulDataCount);
                Assert.True(File.Exists(CacheFile.CachedPath));
            }
            finally { UtilityCl.CloseAllLockForms(); staticClassApplication.CurrentLoggedInUser = null; }
        }

        // The check the countdown ends with: today's usage record while the limit holds, null once
        // the limit is lifted (then the taskbars come back).
        [Fact]
        public async Task CountdownCheckFindsTheLimitUntilItIsLifted()
        {
            using Main main = Setup();
            try
            {
                for (int i = 0; i < 2; i++)
                    Call(main, "RecordForegroundUsage", "game.exe", "");
                Assert.Equal(20, (await (Task<AppUserCurrentUsageDayWise>)Call(main, "CheckVoilations", new object[] { null })).DurationInSecUsage);
                staticClassApplication.liAppUserDurationLimits.Single().DurationSelectedText = "No limit";
                Assert.Null(await (Task<AppUserCurrentUsageDayWise>)Call(main, "CheckVoilations", new object[] { null }));
            }
            finally { staticClassApplication.CurrentLoggedInUser = null; }
        }

        // The screens changed while the lock was up (it was opened for one screen more than there are
        // now): closing it closes every lock form, and nothing fails in its closing handler.
        [Fact]
        public void ClosingTheLockAfterTheScreensChangedClosesEveryLockForm()
        {
            var old = SynchronizationContext.Current;
            var context = new KidHome.KidHomeTests.TestThreadContext();
            using Main main = Setup();
            try
            {
                Call(main, "ShowFormOnAllScreensSafe");
                LockForm form = staticClassApplication.liLockForms[0];
                typeof(LockForm).GetField("screensCount", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, Screen.AllScreens.Length + 1);
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context);
                UtilityCl.CloseAllLockForms();
                context.RunPosted();
                Assert.Empty(Application.OpenForms.OfType<LockForm>());
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
                WindowsFormsSynchronizationContext.AutoInstall = true;
                UtilityCl.CloseAllLockForms(); staticClassApplication.CurrentLoggedInUser = null;
            }
        }

        // Request more time on the lock of an adult asks for the admin PIN (ValidateAdminPIN). Its PIN box
        // is the WPF AdminPinValidationView, absent under Mono, so the view's answer is given as the
        // view gives it: a wrong PIN keeps the dialog, closing it keeps the lock, the right PIN lifts it.
        [Fact]
        public void RequestMoreTimeOfAnAdultLiftsTheLockOnlyWithTheAdminPin()
        {
            using Main main = Setup();
            try
            {
                staticClassApplication.CurrentLoggedInUser = staticClassApplication.liUsers.First(u => !u.IsKid);
                Call(main, "ShowFormOnAllScreensSafe");
                LockForm form = staticClassApplication.liLockForms[0];
                bool kept = false;
                AdminPin.ExitPinTests.WhenOpen<ValidateAdminPIN>(pin => { AdminPin.ExitPinTests.Answer(pin, false); kept = pin.Visible; pin.Close(); });
                Field<Button>(form, "btnRequestMore").PerformClick();
                Assert.True(kept);
                Assert.True(staticClassApplication.LockFormVisible);
                AdminPin.ExitPinTests.WhenOpen<ValidateAdminPIN>(pin => AdminPin.ExitPinTests.Answer(pin, true));
                Field<Button>(form, "btnRequestMore").PerformClick();
                Assert.False(staticClassApplication.LockFormVisible);
                Assert.Empty(staticClassApplication.liLockForms);
            }
            finally { UtilityCl.CloseAllLockForms(); staticClassApplication.CurrentLoggedInUser = null; }
        }
    }
}
