using System;
using System.IO;
using System.Linq;
using SeldeTro.BusinessLogic;
using SeldeTro.Tests.DataStore;
using Xunit;

namespace SeldeTro.Tests.Reports
{
    // Needs the SMTP stand-in (stubs/start-servers.sh). Shares the store's data path with the DataStore tests.
    [Collection("DataStore")]
    public class AutomaticReportTests
    {
        // The mail holding every text, with a single base64 body decoded.
        internal static string MailWith(params string[] texts) =>
            Directory.GetFiles(Environment.GetEnvironmentVariable("SMTP_STUB_DIR") ?? "/tmp/smtp-stub", "*.eml")
                .Select(f => Decoded(File.ReadAllText(f))).FirstOrDefault(t => texts.All(t.Contains));

        static string Decoded(string eml)
        {
            var parts = eml.Replace("\r\n", "\n").Split(new[] { "\n\n" }, 2, StringSplitOptions.None);
            if (!parts[0].Contains("base64")) return eml;   // multipart (attachments): part headers are plain text
            try { return parts[0] + "\n" + System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(parts[1].Replace("\n", "").Trim())); }
            catch (FormatException) { return eml; }   // another sender's mail
        }

        // The parent and a kid made as the first-run wizard makes users (name, PIN, address; the kid marked as
        // a kid), with the day's application time, and a website and rule broken of each.
        static User Seed(DateTime day, int activeMinutes, string email)
        {
            StoreTests.NewDataPath();
            using var db = staticClassDataBaseInit.InitDatabase();
            var user = new User { Name = "Kid " + Guid.NewGuid().ToString("N").Substring(0, 8), Pin = "5678", Email = email, IsKid = true };
            var parent = new User { Name = "Parent", Pin = "1234", Email = "mom@x.test" };
            db.Users.AddRange(parent, user);
            db.SaveChanges();
            db.AppTitleUsages.Add(new AppTitleUsage { AppTitle = "Homework.docx - Word", DateandTime = day.AddHours(9), DateandTimeUpdated = day.AddHours(9).AddMinutes(activeMinutes) });
            db.DomainVisitedLists.Add(new DomainVisitedList { DomainName = "wikipedia.org", DateandTime = day.AddHours(10), UserId = user.Id });
            db.RulesBrokens.Add(new RulesBroken { exename = "game.exe", DtTimestamp = day.AddHours(11), UserId = user.Id });
            db.DomainVisitedLists.Add(new DomainVisitedList { DomainName = "parent-bank.example", DateandTime = day.AddHours(10), UserId = parent.Id });
            db.RulesBrokens.Add(new RulesBroken { exename = "parent-only.exe", DtTimestamp = day.AddHours(11), UserId = parent.Id });
            db.SaveChanges();
            return user;
        }

        [Fact]
        public async System.Threading.Tasks.Task ManualReport_FromStoreRows_ReachesSmtpStandIn()
        {
            var day = DateTime.Today.AddDays(-1);
            var user = Seed(day, 40, "parent@x.test");
            Assert.True(await new AutomaticReportSender(5, 23, 60, 1).SendAutomaticReportMethod(user, day));
            var eml = MailWith(user.Name);
            Assert.NotNull(eml);
            Assert.Contains("parent@x.test", eml);
            Assert.Contains("wikipedia.org", eml);
            Assert.Contains("game.exe", eml);
            Assert.DoesNotContain("parent-bank.example", eml);
            Assert.DoesNotContain("parent-only.exe", eml);
        }

        [Fact]
        public async System.Threading.Tasks.Task DayUnderMinimumActivity_IsSkipped()
        {
            var day = DateTime.Today.AddDays(-1);
            var user = Seed(day, 10, "parent@x.test");   // 10 min < the 15-minute minimum
            Assert.False(await new AutomaticReportSender(5, 23, 60, 1).SendAutomaticReportMethod(user, day));
            Assert.Null(MailWith(user.Name));
        }
    
        // A manual send with retry asked that fails for a reason other than disabled SMTP (here the
        // mail server does not answer) shows that failure and returns false; the SMTP prompt is not offered.
        [Fact]
        public async System.Threading.Tasks.Task ManualReportWithRetry_OtherFailure_IsShownAndNotReportedAsSent()
        {
            var day = DateTime.Today.AddDays(-1);
            var user = Seed(day, 40, "retry@x.test");
            string asked = null;
            // The dialog comes up on the thread the send resumes on, so it is answered through the form.
            using var answer = new System.Threading.Timer(_ =>
            {
                foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Visible && f.Modal).ToList())
                    f.BeginInvoke(() => { asked = f.Text; f.DialogResult = System.Windows.Forms.DialogResult.Cancel; });
            }, null, 50, 50);
            Environment.SetEnvironmentVariable("SMTP_PORT", "1");   // nothing listens there
            try { Assert.False(await new AutomaticReportSender(5, 23, 60, 1).SendAutomaticReportMethod(user, day, retryIfNeeded: true)); }
            finally { Environment.SetEnvironmentVariable("SMTP_PORT", null); }
            Assert.EndsWith("Send failed", asked);
        }

        // Due-time rules of the scheduled run: nothing outside the hours; inside them yesterday's
        // reports go out once, and a second check the same day sends nothing.
        [Fact]
        public async System.Threading.Tasks.Task ScheduledRun_SendsYesterdayOnceInsideItsHours()
        {
            var today = DateTime.Today;
            var user = Seed(today.AddDays(-1), 30, "sched@x.test");
            Properties.Settings.Default.LastDailyReportSent = today.AddDays(-2);
            var sender = new AutomaticReportSender(startHour: 5, endHour: 23, checkIntervalMinutes: 60, lookbackDays: 1);
            Assert.Equal(0, await sender.CheckDueReportsAsync(today.AddHours(4)));
            Assert.Null(MailWith(user.Name));
            Assert.Equal(1, await sender.CheckDueReportsAsync(today.AddHours(9)));
            Assert.NotNull(MailWith(user.Name));
            Assert.Equal(0, await sender.CheckDueReportsAsync(today.AddHours(10)));
        }

        // On the first of a month the run also closes the month before: its PDF report, built from
        // the store's rows, is written and mailed.
        [Fact]
        public async System.Threading.Tasks.Task FirstOfMonth_MonthlyPdfReportIsWrittenAndMailed()
        {
            var first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            var user = Seed(first.AddDays(-1), 30, "month@x.test");
            Properties.Settings.Default.LastDailyReportSent = first.AddDays(-2);
            Assert.Equal(1, await new AutomaticReportSender(5, 23, 60, 1).CheckDueReportsAsync(first.AddHours(9)));
            var pdf = Path.Combine(Path.GetTempPath(), "BrimeRex Reports", $"MonthlyReport_{user.Name}_{first.AddDays(-1):yyyyMM}.pdf");
            Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(pdf), 0, 4));
            var eml = MailWith("Monthly Report - " + user.Name);
            Assert.NotNull(eml);
            Assert.Contains(Path.GetFileName(pdf), eml);
        }
    
        // Runs the statistics check as on Main's UI thread: the sender is made on a thread of its own
        // that pumps the WinForms messages, so the timer ticks and its awaits come back there. Returns
        // the statistics mail named after the user once it arrives (null after 20 s).
        static string StatisticsMail(System.Collections.Generic.List<User> users, string name)
        {
            var start = DateTime.Now.AddSeconds(-2);
            string eml = null;
            var ui = new System.Threading.Thread(() =>
            {
                var form = new System.Windows.Forms.Form { ShowInTaskbar = false, Opacity = 0 };
                var sender = new AutomaticReportSender();
                var poll = new System.Windows.Forms.Timer { Interval = 200 };
                int ticks = 0;
                poll.Tick += (s, e) =>
                {
                    staticClassApplication.liUsers = users;   // the program's user list, which other tests may reload meanwhile
                    eml = new DirectoryInfo(Environment.GetEnvironmentVariable("SMTP_STUB_DIR") ?? "/tmp/smtp-stub").GetFiles("*.eml")
                        .Where(f => f.LastWriteTime >= start).Select(f => File.ReadAllText(f.FullName))
                        .FirstOrDefault(t => t.Contains("Weekly & Monthly Statistics " + name));
                    if (eml != null || ++ticks > 100) form.Close();
                };
                form.Load += (s, e) => poll.Start();
                System.Windows.Forms.Application.Run(form);
            });
            ui.SetApartmentState(System.Threading.ApartmentState.STA);
            ui.Start();
            ui.Join();
            staticClassApplication.liUsers = null;
            return eml;
        }

        // The weekly & monthly statistics go out in the minute of the user's designated time, named
        // after the user, with the week's chart inline, and mark that designated time as sent; yesterday's daily report still goes out
        // in the daily hours after them.
        [Fact]
        public async System.Threading.Tasks.Task WeeklyStatistics_GoOutAtTheDesignatedMinute_DailyReportFollows()
        {
            var user = Seed(DateTime.Today.AddDays(-1), 30, "stats@x.test");
            user.ReportSendDesignatedTime = DateTime.Now.AddSeconds(-1);
            user.WeeklyMonthlyReport = true;
            var users = new System.Collections.Generic.List<User> { user };
            Properties.Settings.Default.LastDateReportSent = DateTime.Today.AddDays(-1);
            string eml = StatisticsMail(users, user.Name);
            Assert.NotNull(eml);
            Assert.Contains("<Chart.png>", eml);
            Assert.Equal(user.ReportSendDesignatedTime, Properties.Settings.Default.LastDateReportSent);

            Properties.Settings.Default.LastDailyReportSent = DateTime.Today.AddDays(-2);
            Assert.Equal(1, await new AutomaticReportSender(5, 23, 60, 1).CheckDueReportsAsync(DateTime.Today.AddHours(9)));
            Assert.NotNull(MailWith($"Activity Report - {user.Name} - {DateTime.Today.AddDays(-1):yyyy-MM-dd}"));
        }

        // Two users with their own designated times on one day: after the first one's statistics went
        // out, the second one's still go out in their minute.
        [Fact]
        public void WeeklyStatistics_SecondUsersDesignatedTimeTheSameDay_IsStillSent()
        {
            var first = Seed(DateTime.Today.AddDays(-1), 30, "first@x.test");
            first.ReportSendDesignatedTime = DateTime.Now.AddSeconds(-55);
            first.WeeklyMonthlyReport = true;
            var second = new User { Name = "Sibling " + Guid.NewGuid().ToString("N").Substring(0, 8), Email = "second@x.test", WeeklyMonthlyReport = true, ReportSendDesignatedTime = DateTime.Now.AddSeconds(6) };
            Properties.Settings.Default.LastDateReportSent = DateTime.Today.AddDays(-1);
            Assert.NotNull(StatisticsMail(new System.Collections.Generic.List<User> { first, second }, second.Name));
            Assert.NotNull(MailWith("Weekly & Monthly Statistics " + first.Name));
        }
    }
}
