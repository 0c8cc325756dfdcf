using SeldeTro.BusinessLogic;
using SeldeTro.Tests.DataStore;
using Xunit;

namespace SeldeTro.Tests.MyUsage
{
    // ucMyUsageTab holds ElementHost fields (email report, section chrome), so Mono cannot load the
    // type; these tests run the store reads and range arithmetic the tab calls (MyUsageStore).
    [Collection("DataStore")]
    public class MyUsageTests
    {
        static readonly DateTime Wed = new DateTime(2026, 3, 11);

        static void Seed()
        {
            StoreTests.NewDataPath();
            using var db = staticClassDataBaseInit.InitDatabase();
            db.RunningApps.Add(new NewRunningApp { Id = 5, exename = "game.exe", appDisplayName = "Game" });
            foreach (var (user, app, at, sec) in new[] { (7, 5, Wed.AddHours(9), 600), (7, 6, Wed.AddHours(9.5), 300), (7, 5, Wed.AddHours(14), 1200),
                                                        (7, 5, Wed.AddDays(1).AddHours(9), 999), (8, 5, Wed.AddHours(10), 777) })
                db.AppUserCurrentUsageDayWises.Add(new AppUserCurrentUsageDayWise { UserId = user, AppId = app, DtTimestamp = at, Date = at.Date, DurationInSecUsage = sec });
            db.RulesBrokens.Add(new RulesBroken { UserId = 7, AppName = "game.exe", BrokenDateandTime = Wed.AddHours(15) });
            db.RulesBrokens.Add(new RulesBroken { UserId = 7, AppName = "game.exe", BrokenDateandTime = Wed.AddDays(-1) });
            db.IpTrackingLogs.Add(new IpTrackingLogs { UserId = 7, IPAddress = "10.0.0.1", dtTs = Wed.AddHours(8) });
            db.IpTrackingLogs.Add(new IpTrackingLogs { UserId = 7, IPAddress = "10.0.0.2", dtTs = Wed.AddDays(-3) });
            db.SaveChanges();
        }

        // Stat cards: only the user's rows inside the day add up; first/last activity and the
        // rules broken come from the same range.
        [Fact]
        public void StatCardsShowTheRangesUsage()
        {
            Seed();
            var rows = MyUsageStore.UsageRows(7, Wed, Wed.AddDays(1).AddSeconds(-1));
            var (total, first, last) = MyUsageStore.Totals(rows);
            Assert.Equal(2100, total);
            Assert.Equal(Wed.AddHours(9), first);
            Assert.Equal(Wed.AddHours(14), last);
            Assert.Equal(1, MyUsageStore.RulesBrokenCount(7, Wed, Wed.AddDays(1).AddSeconds(-1)));
            Assert.Equal((0, null, null), MyUsageStore.Totals(MyUsageStore.UsageRows(7, Wed.AddDays(5), Wed.AddDays(6))));
        }

        // Presets: a week runs Monday to Sunday, a month 1st to last day; the stepper moves a day,
        // a week, a month, or a custom range by its own length.
        [Fact]
        public void PresetsAndStepperSetTheRange()
        {
            Assert.Equal((Wed, Wed), MyUsageStore.RangeFor(MyUsageStore.Day, Wed.AddHours(13)));
            Assert.Equal((new DateTime(2026, 3, 9), new DateTime(2026, 3, 15)), MyUsageStore.RangeFor(MyUsageStore.Week, Wed));
            Assert.Equal((new DateTime(2026, 3, 9), new DateTime(2026, 3, 15)), MyUsageStore.RangeFor(MyUsageStore.Week, new DateTime(2026, 3, 15)));
            Assert.Equal((new DateTime(2026, 2, 1), new DateTime(2026, 2, 28)), MyUsageStore.Step(MyUsageStore.Month, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), -1));
            Assert.Equal((new DateTime(2026, 3, 16), new DateTime(2026, 3, 22)), MyUsageStore.Step(MyUsageStore.Week, new DateTime(2026, 3, 9), new DateTime(2026, 3, 15), 1));
            Assert.Equal((Wed.AddDays(3), Wed.AddDays(5)), MyUsageStore.Step(MyUsageStore.Custom, Wed, Wed.AddDays(2), 1));
        }

        // Summary and log: per-app totals named from the running-apps table (an unknown app by its
        // id), hourly slots, and the IP log rows of the range.
        [Fact]
        public void SummaryAndLogListTheStoreRows()
        {
            Seed();
            var rows = MyUsageStore.UsageRows(7, Wed, Wed.AddDays(1).AddSeconds(-1));
            Assert.Equal(new[] { ("Game", 1800), ("#6", 300) }, MyUsageStore.AppSummary(rows));
            Assert.Equal(new[] { (Wed.AddHours(9), 900), (Wed.AddHours(14), 1200) }, MyUsageStore.Slots(rows, 60));
            Assert.Equal("10.0.0.1", Assert.Single(MyUsageStore.IpLogs(7, Wed, Wed.AddDays(1))).IPAddress);
        }
    }
}
