using Microsoft.Win32;
using SeldeTro.BusinessLogic;
using Xunit;

namespace SeldeTro.Tests.BusinessLogic
{
    [Collection("DataStore")]
    public class FocusAndSosTests
    {
        private static User NewKid() => new User { Id = new Random().Next(100000, int.MaxValue), IsKid = true };

        private static void Seed(int userId, string name, string value)
        {
            using RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\BrimeRex\FocusLock");
            key.SetValue(name + "_" + userId, value);
        }

        // At start a lock still running from before comes back with its end and length; once the
        // lock is lifted early, the next start shows nothing.
        [Fact]
        public void RestoreBringsBackARunningLockUntilItIsLifted()
        {
            User kid = NewKid();
            DateTime until = DateTime.UtcNow.AddMinutes(12);
            Seed(kid.Id, "LockUntilUtc", until.ToString("o"));
            Seed(kid.Id, "LockMin", "20");
            staticClassApplication.CurrentLoggedInUser = kid;

            FocusDecision restored = FocusLockEngine.Restore();
            Assert.Equal(FocusAction.ShowLock, restored.Action);
            Assert.Equal(20, restored.LockMin);
            Assert.True(Math.Abs((restored.UntilUtc - until).TotalSeconds) < 1);

            FocusLockEngine.NotifyUnlockedEarly();
            Assert.Equal(FocusAction.None, FocusLockEngine.Restore().Action);
        }

        // A heads-up that has not run out comes back as a heads-up; a stored kill switch that lies
        // ahead keeps focus lock quiet, whatever was running.
        [Fact]
        public void RestoreShowsHeadsUpAndObeysTheKillSwitch()
        {
            User kid = NewKid();
            Seed(kid.Id, "HeadsUpUntilUtc", DateTime.UtcNow.AddMinutes(3).ToString("o"));
            staticClassApplication.CurrentLoggedInUser = kid;
            Assert.Equal(FocusAction.ShowHeadsUp, FocusLockEngine.Restore().Action);

            User other = NewKid();
            Seed(other.Id, "LockUntilUtc", DateTime.UtcNow.AddMinutes(30).ToString("o"));
            Seed(other.Id, "KillSwitchUntilUtc", DateTime.UtcNow.AddHours(1).ToString("o"));
            staticClassApplication.CurrentLoggedInUser = other;
            Assert.Equal(FocusAction.None, FocusLockEngine.Restore().Action);
        }

        // The live status measures the focus window from the usage table: an hour that is 3/4
        // unproductive reaches a 70% threshold, the same hour is fine against 80%; a short history
        // is only being measured.
        [Fact]
        public void LiveStatusJudgesTheUnproductiveShareOfTheWindow()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-focus-" + Guid.NewGuid().ToString("N"));
            User kid = NewKid();
            DateTime now = DateTime.Now;
            using (var db = staticClassDataBaseInit.InitDatabase())
            {
                db.RunningApps.Add(new NewRunningApp { Id = 900, exename = "game.exe", appType = "UNPRODUCTIVE" });
                db.RunningApps.Add(new NewRunningApp { Id = 901, exename = "word.exe", appType = "PRODUCTIVE" });
                for (int i = 0; i < 12; i++)
                    db.AppUserCurrentUsageDayWiseFullDetails.Add(new AppUserCurrentUsageDayWiseFullDetails { UserId = kid.Id, AppId = i % 4 == 0 ? 901 : 900, DtTimestamp = now.AddMinutes(-59 + 5 * i), DurationInSecUsage = 300 });
                db.SaveChanges();
            }
            staticClassApplication.CurrentLoggedInUser = kid;

            Assert.Contains("reaches the 70% limit", FocusLockEngine.GetLiveStatus(kid.Id, true, true, 60, 70, false, 0, 0, 0).Item2);
            Assert.Contains("fine, 75% unproductive", FocusLockEngine.GetLiveStatus(kid.Id, true, true, 60, 80, false, 0, 0, 0).Item2);
            Assert.Contains("measuring", FocusLockEngine.GetLiveStatus(kid.Id, true, true, 120, 70, false, 0, 0, 0).Item2);
            Assert.Equal(("", ""), FocusLockEngine.GetLiveStatus(kid.Id, false, true, 60, 70, false, 0, 0, 0));
        }

        // Inside a downtime window the SOS of that occurrence can be used once; an SOS window runs
        // once at a time and ends when all are ended.
        [Fact]
        public void DowntimeSosIsUsedOncePerOccurrence()
        {
            User kid = NewKid();
            DateTime now = DateTime.Now;
            kid.dtOneStartDeny = now.AddMinutes(-30);
            kid.dtOneEndDeny = now.AddMinutes(30);

            Assert.True(DowntimeSosStore.TryGetActiveOccurrence(kid, out DateTime start, out DateTime end));
            Assert.True(start < now && end > now);
            Assert.False(DowntimeSosStore.IsUsed(kid.Id, start));
            Assert.True(DowntimeSosStore.TryMarkUsed(kid.Id, start));
            Assert.True(DowntimeSosStore.IsUsed(kid.Id, start));
            Assert.False(DowntimeSosStore.TryMarkUsed(kid.Id, start));

            Assert.True(DowntimeSosStore.TryConsume(kid.Id, out DateTime expiry));
            Assert.False(DowntimeSosStore.TryConsume(kid.Id, out _));
            Assert.True(DowntimeSosStore.IsActiveForUser(kid.Id, out DateTime running) && running == expiry);
            DowntimeSosStore.EndAll();
            Assert.False(DowntimeSosStore.IsActiveForUser(kid.Id, out _));

            kid.dtOneStartDeny = now.AddHours(2);
            kid.dtOneEndDeny = now.AddHours(3);
            Assert.False(DowntimeSosStore.TryGetActiveOccurrence(kid, out _, out _));
        }
    }
}
