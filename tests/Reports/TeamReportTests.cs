using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Dashboard.Team;
using SeldeTro.Tests.DataStore;
using Xunit;

namespace SeldeTro.Tests.Reports
{
    [Collection("DataStore")]
    public class TeamReportTests
    {
        static readonly List<OrgUsageRow> Rows = new List<OrgUsageRow>
        {
            new OrgUsageRow { syncId = "s1", userName = "Asha", usageDate = "2026-12-07", activeSec = 5400, idleSec = 1800, productiveSec = 3600, topAppsJson = "[{\"name\":\"Excel\",\"sec\":3600}]" },
            new OrgUsageRow { syncId = "s2", userName = "Ravi", usageDate = "2026-12-07", activeSec = 0, idleSec = 600 },
        };

        [Fact]
        public void TeamReport_IsMailedAndHrReportPrintedToPdf()
        {
            // The weekly team report as the scheduler builds and mails it.
            var result = TeamReportBuilder.Build(Rows, null, "2026-12-07", "2026-12-13", "07 Dec – 13 Dec 2026", TeamReportBuilder.BuildLocalAccounts(new List<User>()));
            Assert.Equal(2, result.SubjectCount);
            Assert.Equal("Asha", result.Trends[0].Person);   // ranked by active time
            Assert.Equal("67%", result.Productivity.Single(p => p.Person == "Asha").ProdPctStr);   // 3600 of 5400 s active, rounded

            var subject = "Team Activity Report " + Guid.NewGuid().ToString("N");
            var sent = TeamReportExporter.EmailReport(subject, TeamReportHtml.BuildHtml(result, "now"), new[] { "lead@x.test" });
            Assert.True(sent.Item1, sent.Item2);
            var dir = Environment.GetEnvironmentVariable("SMTP_STUB_DIR") ?? "/tmp/smtp-stub";
            Assert.Contains(Directory.GetFiles(dir, "*.eml"), f => File.ReadAllText(f).Contains(subject));

            // The HR report: 5400 s active of 7200 s measured = 75 %; Ravi has no active time, so he is listed as underused.
            var html = TeamReportBuilder.Build(Rows, "Office", new DateTime(2026, 12, 7), new DateTime(2026, 12, 13), DateTime.UtcNow);
            Assert.Contains("75%", html);
            Assert.Contains("Underused employees", html);
            var pdf = Path.Combine(Path.GetTempPath(), "p8-team-" + Guid.NewGuid().ToString("N") + ".pdf");
            Assert.Equal(pdf, TeamReportExporter.ToPdf(html, pdf, null));
            Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(pdf), 0, 4));
        }
    
        // The team window's attendance grid: one row a person and day, late after the work start plus the grace
        // minutes, the daily goal met or not; the whole period in one row when cumulative; a local user with no
        // row in the period is listed absent when the roster is included.
        [Fact]
        public void Attendance_MarksLateMissedGoalAndAbsentRoster()
        {
            string At(int d, int h, int m) => new DateTime(2026, 12, d, h, m, 0, DateTimeKind.Local).ToUniversalTime().ToString("o");
            var rows = new List<OrgUsageRow>
            {
                new OrgUsageRow { syncId = "s1", userName = "Asha", usageDate = "2026-12-07", activeSec = 3 * 3600, firstActivityUtc = At(7, 9, 10), lastActivityUtc = At(7, 17, 0) },
                new OrgUsageRow { syncId = "s1", userName = "Asha", usageDate = "2026-12-08", activeSec = 3600, firstActivityUtc = At(8, 9, 30), lastActivityUtc = At(8, 12, 0) },
            };
            var accounts = TeamReportBuilder.BuildLocalAccounts(new List<User> { new User { FullName = "Asha", TrackingStartTime = new TimeSpan(9, 0, 0), MinOneDayHour = 2, MinOneWeekHour = 5, AssessByActiveHours = true } });
            var saved = staticClassApplication.liUsers;
            staticClassApplication.liUsers = new List<User> { new User { FullName = "Ravi", SyncId = "s9" } };
            try
            {
                var days = TeamReportBuilder.BuildAttendanceReport(rows, false, accounts, true, new HashSet<string> { "s1" }, "2026-12-07", "2026-12-13", "week");
                Assert.Equal(new[] { ("Asha", "Present", "Yes"), ("Asha", "Late", "No"), ("Ravi", "Absent", "") },
                    days.Select(r => (r.UserName, r.Status, r.DailyHrsMet)).ToArray());
                Assert.Equal("09:30", days[1].Login);
                var week = TeamReportBuilder.BuildAttendanceReport(rows, true, accounts, false, new HashSet<string> { "s1" }, "2026-12-07", "2026-12-13", "week").Single();
                Assert.Equal(("4h 00m", "No"), (week.ActiveHrs, week.DailyHrsMet));   // 4 h against the 5 h weekly goal
            }
            finally { staticClassApplication.liUsers = saved; }
        }

        // The scheduled team report is due for the period that just closed: last Monday to
        // Sunday, or last month when the cadence is monthly; the key is the period's first day.
        [Fact]
        public void DuePeriod_IsTheLastClosedWeekOrMonth()
        {
            var today = DateTime.Today;
            TeamReportSettings.Monthly = false;
            var (key, from, to, _) = TeamReportScheduler.CurrentDuePeriod();
            var monday = DateTime.Parse(from);
            Assert.Equal(DayOfWeek.Monday, monday.DayOfWeek);
            Assert.Equal(monday.AddDays(6).ToString("yyyy-MM-dd"), to);
            Assert.True(monday.AddDays(6) < today && monday.AddDays(13) >= today);
            Assert.Equal(from, key);

            TeamReportSettings.Monthly = true;
            (key, from, to, _) = TeamReportScheduler.CurrentDuePeriod();
            TeamReportSettings.Monthly = false;
            var lastMonth = new DateTime(today.Year, today.Month, 1).AddMonths(-1);
            Assert.Equal(lastMonth.ToString("yyyy-MM-dd"), from);
            Assert.Equal(lastMonth.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd"), to);
        }

        // The master PC's office poll (Main's timer) pushes the store's usage and runs the team reports with the
        // saved auto-mail settings: the closed week's report to the recipients, and yesterday's digest without the
        // member who opted out of it. Each goes out only after its hour (8:00, 10:00).
        [Fact]
        public async System.Threading.Tasks.Task OfficePoll_MailsTheWeeklyReportAndDigestFromStoreRows()
        {
            StoreTests.NewDataPath();
            staticClassApplication.loggedUserObj = new loggedUser();
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), asha = "Asha" + tag, ravi = "Ravi" + tag;
            var today = DateTime.Today;
            var db = staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();   // the program's context, kept open
            db.Users.Add(new User { Name = asha, SyncId = "a" + tag });
            db.Users.Add(new User { Name = ravi, SyncId = "r" + tag, OfficeSummaryReportEnabled = false });
            db.SaveChanges();
            foreach (var u in db.Users.ToList())
                foreach (var day in new[] { today.AddDays(-1), today.AddDays(-((int)today.DayOfWeek + 6) % 7 - 1) })   // yesterday, last Sunday
                    db.AppUserCurrentUsageDayWiseFullDetails.Add(new AppUserCurrentUsageDayWiseFullDetails { UserId = u.Id, AppId = 100, DtTimestamp = day.AddHours(10), DurationInSecUsage = 3600 });
            db.SaveChanges();
            SeldeTro.Utility.UtilityCl.LoadListOfUsersFromDb();
            TeamReportSettings.Recipients = "lead@x.test";
            (TeamReportSettings.Enabled, TeamReportSettings.DailyDigestEnabled, TeamReportSettings.Monthly) = (true, true, false);
            (TeamReportSettings.LastSent, TeamReportSettings.DailyLastSent) = ("", "");
            OrgPolicyState.Clear();
            try
            {
                Assert.Equal(OrgPolicyService.CreateOutcome.Success, await OrgPolicyService.CreateOfficeAsync(tag + "X", "PC-A"));
                await OrgPolicyService.PollAndApplyOrPushAsync();
                string week = TeamReportScheduler.CurrentDuePeriod().curr, yesterday = today.AddDays(-1).ToString("yyyy-MM-dd");
                bool weekly = DateTime.Now.Hour >= 8, daily = DateTime.Now.Hour >= 10;
                for (int i = 0; i < 300 && ((weekly && TeamReportSettings.LastSent != week) || (daily && TeamReportSettings.DailyLastSent != yesterday)); i++)
                    await System.Threading.Tasks.Task.Delay(100);
                Assert.Equal(weekly ? week : "", TeamReportSettings.LastSent);
                Assert.Equal(daily ? yesterday : "", TeamReportSettings.DailyLastSent);
                // The poll pushes the last 7 days, today included: on a Sunday the closed week's days went out with earlier polls.
                bool pushed = today.DayOfWeek != DayOfWeek.Sunday;
                if (weekly) Assert.Contains(pushed ? asha : "", AutomaticReportTests.MailWith("To: lead@x.test", $"({week} &#8211;", pushed ? ravi : ""));
                if (daily) Assert.DoesNotContain(ravi, Assert.IsType<string>(AutomaticReportTests.MailWith(asha, "Daily digest " + yesterday)));
            }
            finally
            {
                OrgPolicyState.Clear();
                (TeamReportSettings.Enabled, TeamReportSettings.DailyDigestEnabled) = (false, false);
                staticClassApplication.liUsers = null;
            }
        }
    }
}
