using System;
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

        // The Reports link's form: the store's user is picked, the day chosen in the calendar, Send mails the
        // day's report (built from the store's rows) to the parent address and records the day as sent.
        // A new store with a kid and yesterday's application and website rows.
        static (string name, DateTime day) Seed()
        {
            StoreTests.NewDataPath();
            staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            var day = DateTime.Today.AddDays(-1);
            var name = "Kid " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var db = new CustomDbContext())
            {
                db.Users.Add(new User { Username = "kid", FullName = name, ParentaleEmail = "parent@x.test", Email = "kid@x.test" });
                db.AppTitleUsages.Add(new AppTitleUsage { AppTitle = "Homework.docx - Word", DateandTime = day.AddHours(9), DateandTimeUpdated = day.AddHours(10) });
                db.DomainVisitedLists.Add(new DomainVisitedList { DomainName = "wikipedia.org", DateandTime = day.AddHours(10) });
                db.SaveChanges();
            }
            return (name, day);
        }

        [Fact]
        public void ReportsForm_SendsTheDayReportFromStoreRows()
        {
            var (name, day) = Seed();
            var dir = Environment.GetEnvironmentVariable("SMTP_STUB_DIR") ?? "/tmp/smtp-stub";
            var since = DateTime.UtcNow.AddSeconds(-2);
            string Mail() => Directory.GetFiles(dir, "*.eml").Where(f => File.GetLastWriteTimeUtc(f) >= since)
                .Select(File.ReadAllText).FirstOrDefault(t => t.Contains(name) && t.TrimEnd().EndsWith("</html>"));
            bool Recorded() { using var db = new CustomDbContext(); return db.EmailSendRecords.Any(r => r.IsSent && r.DtTimestamp == day); }
            var oldContext = SynchronizationContext.Current;
            using var form = new frmEODReportSender();
            try
            {
                form.Show();
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(new FormThreadContext(form));
                ((MonthCalendar)form.Controls.Find("monthCalendar1", true).Single()).SetSelectionRange(day, day);
                ((Button)form.Controls.Cast<Control>().Single(c => c is Button b && b.Text == "Send")).PerformClick();
                string eml = null;
                for (int i = 0; i < 3000 && ((eml ??= Mail()) == null || !Recorded()); i++) { Application.DoEvents(); Thread.Sleep(20); }
                Assert.NotNull(eml);
                Assert.Contains("To: parent@x.test", eml);
                Assert.Contains("Homework.docx - Word", eml);
                Assert.Contains("wikipedia.org", eml);
                Assert.True(Recorded());   // the calendar marks the day as sent
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(oldContext);
                WindowsFormsSynchronizationContext.AutoInstall = true;
            }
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
                using (var db = new CustomDbContext()) engine.PrepareForUser(db.Users.Single());
                await engine.RunEmailReportAsync(day, day, "all", false, true);
                Assert.NotNull(AutomaticReportTests.MailWith("To: kid@x.test", name, "Homework.docx - Word", "wikipedia.org"));
                var pdf = await engine.RunPdfReportAsync(day.AddDays(-6), day, "apps");
                Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(pdf), 0, 4));
            }
            finally { WindowsFormsSynchronizationContext.AutoInstall = true; }
        }
    }
}
