using System;
using System.IO;
using NLog;
using SautinSoft;

namespace SeldeTro.Dashboard.Team
{
    public static partial class TeamReportExporter
    {
        private static string _chromiumDir;
        private static readonly object _chromiumLock = new object();

        public static string Sender = null;
        public static string LastError = null;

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
