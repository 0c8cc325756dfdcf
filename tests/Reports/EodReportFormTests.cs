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
    // Needs the SMTP stand-in (stubs/start-servers.sh) and DISPLAY=:99.
    [Collection("DataStore")]
    public class EodReportFormTests
    {
        static string Mail(string text) => Directory.GetFiles(Environment.GetEnvironmentVariable("SMTP_STUB_DIR") ?? "/tmp/smtp-stub", "*.eml")
            .Select(File.ReadAllText).FirstOrDefault(t => t.Contains(text));

        // The Reports link's form: the store's first user is picked, the day chosen in the calendar,
        // Send mails that day's report (built from the store's rows) to the parent address and records it.
        [Fact]
        public void ReportsForm_SendsTheDayReportFromStoreRows()
        {
            StoreTests.NewDataPath();
            staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            var day = DateTime.Today.AddDays(-1);
            var name = "Kid " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var db = new CustomDbContext())
            {
                db.Users.Add(new User { Username = "kid", FullName = name, ParentaleEmail = "parent@x.test" });
                db.AppTitleUsages.Add(new AppTitleUsage { AppTitle = "Homework.docx - Word", DateandTime = day.AddHours(9), DateandTimeUpdated = day.AddHours(10) });
                db.DomainVisitedLists.Add(new DomainVisitedList { DomainName = "wikipedia.org", DateandTime = day.AddHours(10) });
                db.SaveChanges();
            }
            using var form = new frmEODReportSender();
            form.Show();
            var calendar = (MonthCalendar)form.Controls.Find("monthCalendar1", true).Single();
            calendar.SetSelectionRange(day, day);
            ((Button)form.Controls.Cast<Control>().Single(c => c is Button b && b.Text == "Send")).PerformClick();
            string eml = null;
            for (int i = 0; i < 3000 && (eml = Mail(name)) == null; i++) { Application.DoEvents(); Thread.Sleep(20); }
            Assert.NotNull(eml);
            Assert.Contains("parent@x.test", eml);
            bool Recorded() { using var db = new CustomDbContext(); return db.EmailSendRecords.Any(r => r.IsSent && r.DtTimestamp == day); }
            for (int i = 0; i < 100 && !Recorded(); i++) { Application.DoEvents(); Thread.Sleep(20); }
            Assert.True(Recorded());   // the calendar marks the day as sent
        }
        // MyActivityReportView's PDF run: the view re-targets the form engine at its user and the
        // engine writes the period's report (store rows, HTML to PDF) into the reports folder.
        [Fact]
        public void MyActivityReport_PdfRun_WritesThePeriodReport()
        {
            StoreTests.NewDataPath();
            staticClassApplication.ucCustomDbContextObj = staticClassDataBaseInit.InitDatabase();
            var day = DateTime.Today.AddDays(-2);
            using (var db = new CustomDbContext())
            {
                db.AppTitleUsages.Add(new AppTitleUsage { AppTitle = "Editor", DateandTime = day.AddHours(9), DateandTimeUpdated = day.AddHours(11) });
                db.SaveChanges();
            }
            using var engine = new frmEODReportSender();
            engine.PrepareForUser(new User { FullName = "Pdf " + Guid.NewGuid().ToString("N").Substring(0, 8) });
            var run = engine.RunPdfReportAsync(day, day.AddDays(1), "Weekly");   // the user has no address: a mail run has no receiver
            for (int i = 0; i < 3000 && !run.IsCompleted; i++) { Application.DoEvents(); Thread.Sleep(20); }
            Assert.True(run.IsCompleted);
            Assert.StartsWith("%PDF", File.ReadAllText(run.Result).Substring(0, 4));
            Assert.Throws<InvalidOperationException>(() => engine.RunEmailReportAsync(day, day, "Daily", false, true).GetAwaiter().GetResult());
        }
    }
}
