using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using SeldeTro.BusinessLogic;
using SeldeTro.Tests.DataStore;
using SeldeTro.Utility;
using Xunit;

namespace SeldeTro.Tests.BusinessLogic
{
    [Collection("DataStore")]
    public class MoreLogicTests
    {
        private static CustomDbContext NewStore()
        {
            StoreTests.NewDataPath();
            staticClassApplication.liUsers = null;
            return staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
        }

        // The multimedia guard reads today's multimedia cap and usage from the lists the program loads from the
        // store; a dismissal holds for that user only.
        [Fact]
        public void MultimediaGuard_LeftOverIsTodaysCapMinusUsage()
        {
            var db = NewStore();
            int uid = new Random().Next(100000, int.MaxValue);
            db.RunningApps.Add(new NewRunningApp { exename = ProcessNames.SoundActiveTime.ToString() });
            db.SaveChanges();
            int app = db.RunningApps.Single().Id;
            db.AppUserDurationLimits.Add(new AppUserDurationLimit { UserId = uid, AppId = app, Weekday = DateTime.Now.DayOfWeek.ToString().ToUpper(), DurationInSecAllowed = 1800 });
            db.AppUserCurrentUsageDayWises.Add(new AppUserCurrentUsageDayWise { UserId = uid, AppId = app, DtTimestamp = DateTime.Now, Date = DateTime.Today, DurationInSecUsage = 1200 });
            db.SaveChanges();
            UtilityCl.LoadListOfRunningAppsFromDb();
            UtilityCl.LoadListOfAppUserDurationLimitsFromDb();
            UtilityCl.LoadListOfAppUserCurrentUsageDayWisesFromDb();

            Assert.Equal(600, MultimediaGuard.RemainingSecondsToday(uid));
            Assert.Null(MultimediaGuard.RemainingSecondsToday(uid + 1));
            Assert.False(MultimediaGuard.IsAcknowledgedToday(uid));
            MultimediaGuard.MarkAcknowledged(uid);
            Assert.True(MultimediaGuard.IsAcknowledgedToday(uid));
            Assert.False(MultimediaGuard.IsAcknowledgedToday(uid + 1));
        }

        // The activity report first runs the event-log backfill, then reads the start/shutdown rows the backfill
        // keeps in the store: the PC was on 08:00-12:00 and a window was used 09:00-09:30.
        [Fact]
        public void ActivityReport_SummarisesBackfilledPcEvents()
        {
            var db = NewStore();
            var day = DateTime.Today.AddDays(-2);
            db.Users.Add(new User { Username = "kid", FullName = "Kid" });
            db.SystemStateEvents.AddRange(new SystemStateEvent { Timestamp = day.AddHours(8), EventType = "STARTUP", MachineName = "PC" },
                new SystemStateEvent { Timestamp = day.AddHours(12), EventType = "SHUTDOWN", MachineName = "PC" });
            db.AppTitleUsages.Add(new AppTitleUsage { AppTitle = "Notes", DateandTime = day.AddHours(9), DateandTimeUpdated = day.AddHours(9.5) });
            db.SaveChanges();
            using var form = new frmEODReportSender();
            var user = db.Users.Single();
            string html = Task.Run(() => form.CapturePcActivityEmailHtmlAsync(user, day, day)).Result;
            Assert.Contains("PC on: 4h 00m; Active: 0h 30m", html);
        }

        // Each mail the program counts goes into the registry tally: today's count (restarted when the day
        // changes), the PC's and the user's totals and the user's day; user-day entries older than 40 days go.
        [Fact]
        public void SentMail_IsTalliedPerDayAndUser()
        {
            string sync = "u" + Guid.NewGuid().ToString("N");
            staticClassApplication.CurrentLoggedInUser = new User { Id = 7, SyncId = sync };
            string Old(int days) => "ESUD_" + sync + "_" + DateTime.Today.AddDays(-days).ToString("yyyyMMdd");
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\BrimeRex"))
            {
                key.SetValue("EmailSentDayStamp", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
                key.SetValue("EmailSentDayCount", 9L, RegistryValueKind.QWord);
                key.SetValue("ESUD_PruneStamp", "2000-01-01");
                key.SetValue(Old(41), 3L, RegistryValueKind.QWord);
                key.SetValue(Old(40), 2L, RegistryValueKind.QWord);
            }
            long pc = EmailSentTracker.PcTotal;
            try
            {
                EmailRateLimiter.RecordSendUnchecked();
                EmailRateLimiter.RecordSendUnchecked();
                Assert.Equal(2, EmailRateLimiter.Today().Item1);
                Assert.Equal(pc + 2, EmailSentTracker.PcTotal);
                Assert.Equal(2, EmailSentTracker.ForUser(sync));
                Assert.Equal(2, EmailSentTracker.SentByUserOnDay(sync, DateTime.Now));
                Assert.Equal(0, EmailSentTracker.SentByUserOnDay(sync, DateTime.Today.AddDays(-41)));
                Assert.Equal(2, EmailSentTracker.SentByUserOnDay(sync, DateTime.Today.AddDays(-40)));
            }
            finally { staticClassApplication.CurrentLoggedInUser = null; }
        }

        // Usage that can't be written while another writer holds the store stays pending and is
        // written by the next flush, instead of being dropped.
        [Fact]
        public void Usage_StaysPendingWhileTheStoreIsBusy()
        {
            var db = NewStore();
            int uid = new Random().Next(100000, int.MaxValue);
            new UsageTrackingHelper().TrackUsage(uid, 701, 42);
            using (var writer = new CustomDbContext())
            {
                writer.Database.OpenConnection();
                writer.Database.ExecuteSqlRaw("BEGIN IMMEDIATE");
                ((Microsoft.Data.Sqlite.SqliteConnection)db.Database.GetDbConnection()).DefaultTimeout = 1;
                Assert.Equal(0, UsageTrackingHelper.FlushPendingEntries(uid, 701));
                Assert.Equal(42, new UsageTrackingHelper().GetTodaysAppUsageTime(uid, 701));
                writer.Database.ExecuteSqlRaw("ROLLBACK");
            }
            Assert.Equal(1, UsageTrackingHelper.FlushPendingEntries(uid, 701));
            using var read = new CustomDbContext();
            Assert.Equal(42, read.AppUserCurrentUsageDayWiseFullDetails.Single(u => u.UserId == uid).DurationInSecUsage);
        }
    }
}
