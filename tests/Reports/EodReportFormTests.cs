using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Tests.DataStore;
using Xunit;

namespace SeldeTro.Tests.Reports
{
    // Needs the SMTP stand-in (stubs/start-servers.sh) and DISPLAY.
    [Collection("DataStore")]
    public class EodReportFormTests
    {
        // Mono's WindowsFormsSynchronizationContext posts every await continuation to one static control made on
        // the first thread that touched WinForms; in the suite that is another xunit thread that nobody pumps, so
        // the send never resumed. The program's awaits resume on its one UI thread: here, the form's own thread.
        sealed class FormThreadContext : SynchronizationContext
        {
            readonly Control form;
            public FormThreadContext(Control form) => this.form = form;
            public override void Post(SendOrPostCallback d, object state) => form.BeginInvoke(d, state);
            public override void Send(SendOrPostCallback d, object state) => form.Invoke(d, state);
        }

        // A new store with the parent and a kid made as the first-run wizard makes them (name, PIN, address; the
        // kid marked as a kid), the kid's parent and own address saved, and yesterday's rows: an application, the
        // kid's website, and the parent's website and rule broken.
        static (string name, DateTime day) Seed()
        {
            StoreTests.NewDataPath();
            staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            var day = DateTime.Today.AddDays(-1);
            var name = "Kid " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var db = new CustomDbContext())
            {
                var parent = new User { Name = "Parent", Pin = "1234", Email = "mom@x.test" };
                var kid = new User { Name = name, Pin = "5678", Email = "kid@x.test", IsKid = true, ParentaleEmail = "parent@x.test", PersonnelleEmail = "own@x.test" };
                db.Users.AddRange(parent, kid);
                db.SaveChanges();
                db.AppTitleUsages.Add(new AppTitleUsage { AppTitle = "Homework.docx - Word", DateandTime = day.AddHours(9), DateandTimeUpdated = day.AddHours(10) });
                db.DomainVisitedLists.Add(new DomainVisitedList { DomainName = "wikipedia.org", DateandTime = day.AddHours(10), UserId = kid.Id });
                db.DomainVisitedLists.Add(new DomainVisitedList { DomainName = "parent-bank.example", DateandTime = day.AddHours(11), UserId = parent.Id });
                db.RulesBrokens.Add(new RulesBroken { exename = "parent-only.exe", DtTimestamp = day.AddHours(12), UserId = parent.Id });
                db.SaveChanges();
            }
            return (name, day);
        }

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        static T Ctl<T>(Control form, string text) where T : Control => All(form).OfType<T>().Single(c => c.Text == text);

        // The form made as Main's Reports link makes it, shown and driven on its own thread; send presses Send
        // and pumps until done and the run is over (Send enabled again), at most a minute.
        static void WithForm(Action<frmEODReportSender, Action<Func<bool>>> run)
        {
            var oldContext = SynchronizationContext.Current;
            using var form = new frmEODReportSender();
            try
            {
                form.Show();
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(new FormThreadContext(form));
                run(form, done =>
                {
                    var button = Ctl<Button>(form, "Send");
                    button.PerformClick();
                    for (var until = DateTime.Now.AddMinutes(1); DateTime.Now < until && !(button.Enabled && done());) { Application.DoEvents(); Thread.Sleep(20); }
                });
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(oldContext);
                WindowsFormsSynchronizationContext.AutoInstall = true;
            }
        }

        static void Select(Form form, DateTime from, DateTime to) => ((MonthCalendar)form.Controls.Find("monthCalendar1", true).Single()).SetSelectionRange(from, to);

        // The Reports link's form: the kid (listed by the name the wizard stores) is picked, the day chosen in the
        // calendar, Send mails the kid's day report (the store's rows of the day, none of the parent's) to the
        // parent address and records the day as sent.
        [Fact]
        public void ReportsForm_SendsTheDayReportFromStoreRows()
        {
            var (name, day) = Seed();
            var dir = Environment.GetEnvironmentVariable("SMTP_STUB_DIR") ?? "/tmp/smtp-stub";
            var since = DateTime.UtcNow.AddSeconds(-2);
            string Mail() => Directory.GetFiles(dir, "*.eml").Where(f => File.GetLastWriteTimeUtc(f) >= since)
                .Select(File.ReadAllText).FirstOrDefault(t => t.Contains(name) && t.TrimEnd().EndsWith("</html>"));
            bool Recorded() { using var db = new CustomDbContext(); return db.EmailSendRecords.Any(r => r.IsSent && r.DtTimestamp == day); }
            WithForm((form, send) =>
            {
                Select(form, day, day);
                string eml = null;
                send(() => (eml ??= Mail()) != null && Recorded());
                Assert.NotNull(eml);
                Assert.Contains("To: parent@x.test", eml);
                Assert.Contains($"Subject: End of Day Report - {name} - {day:dd MMM yyyy}", eml);
                Assert.Contains("Homework.docx - Word", eml);
                Assert.Contains("wikipedia.org", eml);
                Assert.DoesNotContain("parent-bank.example", eml);
                Assert.DoesNotContain("parent-only.exe", eml);
                Assert.True(Recorded());   // the calendar marks the day as sent
            });
        }

        // A kid with no parent address of her own: "Send to parent" mails the parent (the first non-kid user's
        // address), not the kid.
        [Fact]
        public void ReportsForm_KidWithoutParentAddressIsReportedToTheParent()
        {
            var (name, day) = Seed();
            using (var db = new CustomDbContext()) { db.Users.Single(u => u.IsKid).ParentaleEmail = null; db.SaveChanges(); }
            WithForm((form, send) =>
            {
                Select(form, day, day);
                send(() => AutomaticReportTests.MailWith("To: mom@x.test", name) != null);
                Assert.NotNull(AutomaticReportTests.MailWith("To: mom@x.test", name));
            });
        }

        // Cancel closes the form (closing cancels a send that runs).
        [Fact]
        public void ReportsForm_CancelClosesIt()
        {
            Seed();
            WithForm((form, _) =>
            {
                Ctl<Button>(form, "Cancel").PerformClick();
                Assert.True(form.IsDisposed);
            });
        }

        // Monthly snapshot: one mail per calendar month of the chosen days, each with that month's numbers from the
        // store's rows; weekly snapshot: one mail over all the chosen days, here to the user's own saved address,
        // sent with the saved mail settings.
        [Fact]
        public void ReportsForm_MailsMonthlyAndWeeklySnapshotsWithThePeriodsNumbers()
        {
            var (name, _) = Seed();
            var first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
            using (var db = new CustomDbContext())
            {
                db.AppTitleUsages.Add(new AppTitleUsage { AppTitle = "Essay.docx - Word", DateandTime = first.AddDays(-2).AddHours(9), DateandTimeUpdated = first.AddDays(-2).AddHours(10) });
                db.AppTitleUsages.Add(new AppTitleUsage { AppTitle = "Chess", DateandTime = first.AddDays(1).AddHours(9), DateandTimeUpdated = first.AddDays(1).AddHours(11) });
                db.SaveChanges();
            }
            string Mail(string to, DateTime from, DateTime till, string total) =>
                AutomaticReportTests.MailWith("To: " + to, name, $"<p>{from:dd MMM yyyy} - {till:dd MMM yyyy}</p><p>Total active time: {total}</p>", "</html>");
            WithForm((form, send) =>
            {
                Select(form, first.AddDays(-3), first.AddDays(2));
                Ctl<RadioButton>(form, "Monthly snapshot").Checked = true;
                send(() => Mail("parent@x.test", first, first.AddDays(2), "02:00:00") != null);
                Assert.NotNull(Mail("parent@x.test", first.AddDays(-3), first.AddDays(-1), "01:00:00"));
                Assert.NotNull(Mail("parent@x.test", first, first.AddDays(2), "02:00:00"));
                using (var db = new CustomDbContext()) Assert.Equal(2, db.EmailSendRecords.Count(r => r.IsMonthlySent));

                Ctl<RadioButton>(form, "Weekly snapshot").Checked = true;
                Ctl<CheckBox>(form, "Send to parent").Checked = false;
                Ctl<CheckBox>(form, "Send to user").Checked = true;
                send(() => Mail("own@x.test", first.AddDays(-3), first.AddDays(2), "03:00:00") != null);
                var weekly = Mail("own@x.test", first.AddDays(-3), first.AddDays(2), "03:00:00");
                Assert.DoesNotContain("parent@x.test", weekly);
                Assert.Contains("From: " + Config.Read("username"), weekly);   // sent as the mail settings' account
            });
        }

        // "Create PDF": the chosen day's report is written as a PDF (no mail, no recipient needed).
        [Fact]
        public void ReportsForm_CreatePdf_WritesTheDayReport()
        {
            var (_, day) = Seed();
            WithForm((form, send) =>
            {
                Select(form, day, day);
                Ctl<RadioButton>(form, "Create PDF").Checked = true;
                Ctl<CheckBox>(form, "Send to parent").Checked = false;
                Label Status() => All(form).OfType<Label>().FirstOrDefault(l => l.Text.StartsWith("PDF written: "));
                send(() => Status() != null);
                var pdf = Status().Text.Substring("PDF written: ".Length);
                Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(pdf), 0, 4));
            });
        }

        // My Activity Report (MyActivityReportView, behind its sign-in and Pro checks): the view's engine, this form,
        // re-targeted at the user, mails the period's report from the store's rows to the user, or writes it as a PDF.
        [Fact]
        public async System.Threading.Tasks.Task MyActivityReport_MailsAndWritesPdfFromStoreRows()
        {
            var (name, day) = Seed();
            WindowsFormsSynchronizationContext.AutoInstall = false;
            try
            {
                using var engine = new frmEODReportSender();
                using (var db = new CustomDbContext()) engine.PrepareForUser(db.Users.Single(u => u.IsKid));
                await engine.RunEmailReportAsync(day, day, "all", false, true);
                Assert.NotNull(AutomaticReportTests.MailWith("To: kid@x.test", name, "Homework.docx - Word", "wikipedia.org"));
                var pdf = await engine.RunPdfReportAsync(day.AddDays(-6), day, "apps");
                Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(pdf), 0, 4));
            }
            finally { WindowsFormsSynchronizationContext.AutoInstall = true; }
        }
    }
}
