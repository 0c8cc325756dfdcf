using System.IO;
using System.Linq;
using Xunit;

namespace SeldeTro.Tests.Reports
{
    // Needs the stand-in servers (stubs/start-servers.sh): SMTP on 127.0.0.1:2525 writing to $SMTP_STUB_DIR.
    public class ReportMailTests
    {
        static string MailDir => System.Environment.GetEnvironmentVariable("SMTP_STUB_DIR") ?? "/tmp/smtp-stub";

        [Fact]
        public async System.Threading.Tasks.Task ReportMail_WithChart_ReachesSmtpStandIn()
        {
            var chart = Path.Combine(Path.GetTempPath(), "p8-chart.png");
            File.WriteAllBytes(chart, new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            var subject = "Weekly & Monthly Statistics " + System.Guid.NewGuid().ToString("N");
            // The call form AutomaticReportSender uses for the weekly/monthly statistics mail.
            await EmailSender.SendEmailAsync("boss@x.test", null, null, subject, "<p>report</p>", chart, "chart");
            var eml = Directory.GetFiles(MailDir, "*.eml").Select(File.ReadAllText).Single(t => t.Contains(subject));
            Assert.Contains("boss@x.test", eml);
            Assert.Contains("p8-chart.png", eml);
        }

        [Fact]
        public void NoMailServer_IsReportedAsSmtpDisabled()
        {
            // AutomaticReportSender offers to enable SMTP when the failure text says "SMTP is disabled".
            var ex = Assert.Throws<System.InvalidOperationException>(() =>
                EmailSender.Send("", "", "", "", "false", "25", null, "a@x.test", null, "s", "b", null));
            Assert.Contains("SMTP is disabled", ex.Message);
        }
    }
}
