using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using NLog;
using SautinSoft.PdfVision;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team
{
    public static class TeamReportExporter
    {
        private static string _chromiumDir;
        private static readonly object _chromiumLock = new object();

        public static string Sender = null;
        public static string LastError = null;

        public static async Task<TeamReportResult> RunAsync(string fromDate, string toDate, string periodLabel)
        {
            // Any failure to obtain usage, a null response or ok being false, yields a null result
            // rather than an empty report, so callers must treat null as "query failed".
            var usage = await OrgPolicyHttp.UsageQueryAsync(OrgPolicyState.OrgCode, fromDate, toDate);
            if (usage == null || !usage.ok)
            {
                return null;
            }
            // A successful query with a null usage list still builds a report, from an empty list
            // of rows.
            return TeamReportBuilder.Build(
                usage.usage ?? new List<OrgUsageRow>(),
                null,
                fromDate, toDate, periodLabel,
                TeamReportBuilder.BuildLocalAccounts(null));
        }
    
        /// <summary>
        /// Mails the report HTML to the recipients over the program's SMTP settings.
        /// Returns (sent, status text for the UI).
        /// </summary>
        public static (bool, string) EmailReport(string subject, string html, string[] recipients)
        {
            try
            {
                if (recipients == null || recipients.Length == 0) return (false, "No recipient.");
                EmailSender.Send(Sender, string.Join(";", recipients), null, subject, html, null);
                LastError = null;
                return (true, "Sent to " + string.Join(", ", recipients) + " at " + DateTime.Now.ToString("HH:mm") + ".");
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                LogManager.GetCurrentClassLogger().Warn("Team report mail: " + ex.Message);
                return (false, "Couldn't send: " + ex.Message);
            }
        }

        /// <summary>
        /// Prints the report HTML to a PDF file at path. Returns the path, or "" on failure
        /// (LastError says why).
        /// </summary>
        public static string ToPdf(string html, string path, string chromiumDir)
        {
            try
            {
                lock (_chromiumLock)
                {
                    var dir = Path.GetDirectoryName(Path.GetFullPath(path));
                    if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                    using (var converter = new HtmlToPdf())
                    using (var doc = converter.ConvertHtmlString(html))
                        doc.Save(path);
                }
                LastError = null;
                return File.Exists(path) ? path : "";
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return "";
            }
        }
    }
}
