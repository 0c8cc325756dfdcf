using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;

namespace SeldeTro
{
    /// <summary>
    /// Sends report mails over SMTP with the host, port, login and SSL flag read from the
    /// program's mail settings (Config: mailserver, port, username, password, domain, sslenable).
    /// </summary>
    public static class EmailSender
    {
        /// <summary>One HTML mail to the given addresses (';' or ',' separated) with optional file attachments.</summary>
        public static void Send(string from, string to, string cc, string subject, string htmlBody, IEnumerable<string> attachmentPaths, string inlineContentId = null)
        {
            Send(Config.Read("mailserver"), Config.Read("username"), Config.Read("password"), Config.Read("domain"),
                Config.Read("sslenable"), Config.Read("port"), from, to, cc, subject, htmlBody, attachmentPaths, inlineContentId);
        }

        public static void Send(string mailserver, string username, string password, string domain, string sslenable, string port,
            string from, string to, string cc, string subject, string htmlBody, IEnumerable<string> attachmentPaths, string inlineContentId = null)
        {
            if (string.IsNullOrWhiteSpace(mailserver))
                throw new InvalidOperationException("SMTP is disabled: no mail server is set.");
            var sender = !string.IsNullOrWhiteSpace(from) ? from : username;
            using var msg = new MailMessage { From = new MailAddress(sender), Subject = subject ?? "", Body = htmlBody ?? "", IsBodyHtml = true };
            foreach (var a in Split(to)) msg.To.Add(a);
            foreach (var a in Split(cc)) msg.CC.Add(a);
            if (msg.To.Count == 0) throw new ArgumentException("No recipient address.");
            foreach (var path in (attachmentPaths ?? Enumerable.Empty<string>()).Where(p => !string.IsNullOrEmpty(p) && File.Exists(p)).Distinct())
            {
                var att = new Attachment(path);
                // The first image can be shown inline through cid:<inlineContentId>.
                if (inlineContentId != null && msg.Attachments.All(x => x.ContentId != inlineContentId)) att.ContentId = inlineContentId;
                msg.Attachments.Add(att);
            }
            using var client = new SmtpClient(mailserver, int.TryParse(port, out var p) && p > 0 ? p : 25)
            {
                EnableSsl = IsTrue(sslenable),
                DeliveryMethod = SmtpDeliveryMethod.Network,
            };
            if (!string.IsNullOrEmpty(username))
                client.Credentials = string.IsNullOrEmpty(domain) ? new NetworkCredential(username, password) : new NetworkCredential(username, password, domain);
            client.Send(msg);
        }

        public static Task SendEmailAsync(string to, string from, string cc, string subject, string htmlBody, string attachmentPath, string contentId)
            => Task.Run(() => Send(from, to, cc, subject, htmlBody, attachmentPath == null ? null : new[] { attachmentPath }, contentId));

        public static IEnumerable<string> Split(string addresses) =>
            (addresses ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).Where(a => a.Length > 0);

        private static bool IsTrue(string v) => v != null && (v.Trim() == "1" || v.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) || v.Trim().Equals("yes", StringComparison.OrdinalIgnoreCase));
    }
}
