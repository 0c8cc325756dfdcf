using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SautinSoft;
using SautinSoft.PdfVision;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>Address of the report owner: the first receiver of every report mail.</summary>
        private string createdby = Config.Read("username");

        /// <summary>
        /// Shared SMTP send of the report forms: one HTML mail to receivers (';'-separated) with
        /// the given files attached. Returns "" on success, else the failure text.
        /// </summary>
        public static string SendEmail(string mailserver, string username, string password, string domain, string sslenable, string port,
            string receivers, string subject, string htmlBody, string cc, List<string> attachmentPaths, string[] attachments = null)
        {
            try
            {
                var files = (attachmentPaths ?? new List<string>()).Concat(attachments ?? Array.Empty<string>());
                EmailSender.Send(mailserver, username, password, domain, sslenable, port, username, receivers, cc, subject, htmlBody, files,
                    ActiveTimeChartHelper.TIME_SUMMARY_CHART_CONTENT_ID);
                return "";
            }
            catch (Exception ex)
            {
                return $"Failed to send email: {ex.Message}";
            }
        }

        /// <summary>Points the engine at one user (MyActivityReportView re-targets it before each run).</summary>
        public void PrepareForUser(User user)
        {
            _selectedUser = user;
        }

        /// <summary>Mails the activity report of the chosen user over [from, to] to the user and/or the report owner.</summary>
        public async Task RunEmailReportAsync(DateTime from, DateTime to, string reportType, bool sendParent, bool sendMe)
        {
            var user = _selectedUser ?? throw new InvalidOperationException("No user chosen.");
            var receivers = new List<string>();
            if (sendParent && !string.IsNullOrWhiteSpace(createdby)) receivers.Add(createdby);
            if (sendMe && !string.IsNullOrWhiteSpace(user.Email)) receivers.Add(user.Email);
            if (receivers.Count == 0) throw new InvalidOperationException("No recipient address set.");
            string html = await CapturePcActivityEmailHtmlAsync(user, from, to);
            string status = await Task.Run(() => SendEmail(Config.Read("mailserver"), Config.Read("username"), Config.Read("password"),
                Config.Read("domain"), Config.Read("sslenable"), Config.Read("port"), string.Join(";", receivers.Distinct(StringComparer.OrdinalIgnoreCase)),
                $"Activity Report ({reportType}) - {user.Name} - {from:yyyy-MM-dd} to {to:yyyy-MM-dd}", html, null, null));
            if (!string.IsNullOrEmpty(status)) throw new InvalidOperationException(status);
        }

        /// <summary>Writes the activity report of the chosen user over [from, to] as a PDF in the reports folder; returns its path.</summary>
        public async Task<string> RunPdfReportAsync(DateTime from, DateTime to, string reportType)
        {
            var user = _selectedUser ?? throw new InvalidOperationException("No user chosen.");
            string html = await CapturePcActivityEmailHtmlAsync(user, from, to);
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Reports");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, $"ActivityReport_{reportType}_{user.Name}_{from:yyyyMMdd}-{to:yyyyMMdd}.pdf");
            await Task.Run(() =>
            {
                using var converter = new HtmlToPdf();
                using var doc = converter.ConvertHtmlString(html);
                doc.Save(path);
            });
            return path;
        }
    }

    public static class ActiveTimeChartHelper
    {
        /// <summary>Content id of the usage summary chart image embedded in report mails (cid:...).</summary>
        public const string TIME_SUMMARY_CHART_CONTENT_ID = "TimeSummaryChart";
    }
}
