using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using SeldeTro.Tests.DataStore;
using Syncfusion.WinForms.DataGrid;
using Xunit;
using static SeldeTro.Tests.KidHome.KidHomeTests;

namespace SeldeTro.Tests.MyUsage
{
    // The store reads and range arithmetic the tab calls (MyUsageStore); then the tab itself as the
    // kid home shows it (its My Usage icon, then a sub-tab cell).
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
            db.RulesBrokens.Add(new RulesBroken { UserId = 7, exename = "game.exe", DtTimestamp = Wed.AddHours(15) });
            db.RulesBrokens.Add(new RulesBroken { UserId = 7, exename = "game.exe", DtTimestamp = Wed.AddDays(-1) });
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

        static ucMyUsageTab ShowSubTab(ucKidHome home, string cell)
        {
            ClickControl(Get<PictureBox>(home, "pictureBox6"));
            var tab = Get<ucMyUsageTab>(home, "ucMyUsage");
            ClickControl(Get<Panel>(tab, cell).Controls.OfType<Label>().Single());
            return tab;
        }

        // Activity chart: the Summary sub-tab draws the kid's minutes per app, largest first; its
        // Timeline view draws them per hour slot.
        [Fact]
        public void ActivityChartDrawsTheKidsMinutesPerAppAndSlot()
        {
            ucKidHome home = Open((db, kid) => SeedLimitedGameAndNotes(db, kid), out _);
            var tab = ShowSubTab(home, "tabSummary");
            var chart = Get<Chart>(tab, "chartActivityTimeline");
            Pump(() => chart.Visible && chart.Series.Count == 1 && chart.Series[0].Points.Count == 2);
            Assert.Equal(new[] { 10.0, 2.0 }, chart.Series[0].Points.Select(p => p.YValues[0]));
            Get<RadioButton>(tab, "rbTimeline").Checked = true;
            Assert.Equal(12.0, chart.Series[0].Points.Single().YValues[0]);
            Close(home);
        }

        // IP tracking (the Summary sub-tab's IP view): the grid replaces the chart, one row per
        // address of the kid's range with its place and first sighting.
        [Fact]
        public void IpTrackingListsTheKidsAddresses()
        {
            DateTime t = DateTime.Today;
            ucKidHome home = Open((db, kid) => db.IpTrackingLogs.AddRange(
                new IpTrackingLogs { UserId = kid.Id, IPAddress = "10.0.0.1", IpCityStateCountry = "Oslo", dtTs = t.AddHours(8) },
                new IpTrackingLogs { UserId = kid.Id, IPAddress = "10.0.0.1", IpCityStateCountry = "Oslo", dtTs = t.AddHours(9) },
                new IpTrackingLogs { UserId = kid.Id + 1, IPAddress = "10.0.0.9", dtTs = t.AddHours(9) }), out _);
            var tab = ShowSubTab(home, "tabSummary");
            Get<RadioButton>(tab, "rbIpTracking").Checked = true;
            var grid = Get<SfDataGrid>(tab, "sfdgvIpTracking");
            Pump(() => grid.Visible && Rows<object>(grid).Count == 1);
            object row = Rows<object>(grid).Single();
            Assert.Equal(new object[] { "10.0.0.1", "Oslo", t.AddHours(8) }, grid.Columns.Take(3).Select(c => grid.View.GetPropertyAccessProvider().GetValue(row, c.MappingName)));
            Assert.False(Get<Chart>(tab, "chartActivityTimeline").Visible);
            Close(home);
        }

        // PC activity: yesterday the PC was on from its start-up to its shutdown event (2 h of the
        // day) and tracked while a window title was in use (30 min); today it has been on since its
        // start-up, and the hours still to come are not counted as on.
        [Fact]
        public void PcActivityShowsPcOnAndTrackedTime()
        {
            DateTime y = DateTime.Today.AddDays(-1), on = DateTime.Now.AddMinutes(-2) > DateTime.Today ? DateTime.Now.AddMinutes(-2) : DateTime.Today;
            ucKidHome home = Open((db, kid) =>
            {
                db.SystemStateEvents.AddRange(new SystemStateEvent { Timestamp = y.AddHours(8), EventType = "STARTUP" }, new SystemStateEvent { Timestamp = y.AddHours(10), EventType = "SHUTDOWN" },
                    new SystemStateEvent { Timestamp = on, EventType = "STARTUP" });
                db.AppTitleUsages.Add(new AppTitleUsage { AppTitle = "Notes", DateandTime = y.AddMinutes(490), DateandTimeUpdated = y.AddMinutes(520) });
            }, out _);
            var tab = ShowSubTab(home, "tabPcActivity");
            Pump(() => Get<PcActivitySummary>(tab, "_pcSummary")?.PcRunningSinceTimestamp != null);
            var today = Get<PcActivitySummary>(tab, "_pcSummary");
            Assert.Equal(on, today.PcRunningSinceTimestamp);
            Assert.Equal(on.ToString("g"), Get<Label>(tab, "_lblPcSince").Text);
            Assert.InRange(today.TotalPcOnInRange, TimeSpan.Zero, DateTime.Now - DateTime.Today + TimeSpan.FromMinutes(5));
            ClickControl(Get<Button>(tab, "_btnPrevRange"));
            Pump(() => Get<Label>(tab, "_lblTotalPcOn")?.Text.StartsWith("2h") == true);
            Assert.Equal(("2h 00m 00s (8%)", "0h 30m 00s (2%)", "-"), (Get<Label>(tab, "_lblTotalPcOn").Text, Get<Label>(tab, "_lblTotalTracking").Text, Get<Label>(tab, "_lblPcSince").Text));
            Assert.True(Get<Chart>(tab, "chartActivityTimeline").Visible);
            Close(home);
        }
    }
}
