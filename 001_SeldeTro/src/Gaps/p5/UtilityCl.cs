// gap: needed by BusinessLogic (PauseEverything, RuleEventLog, HolidayCalendarService): the same members
// Utility/UtilityCl.cs declares, while that file is not yet built. Drop this file when it is.
using System.Net.Mail;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;

namespace SeldeTro.Utility
{
    public static partial class UtilityCl
    {
        public static void LoadListOfUsersFromDb()
        {
            using var db = new CustomDbContext();
            staticClassApplication.liUsers = db.Users.AsNoTracking().ToList();
        }

        public static void LoadListOfRulesBrokenFromDb()
        {
            using var db = new CustomDbContext();
            staticClassApplication.liRulesBrokens = db.RulesBrokens.AsNoTracking().ToList();
        }

        /// <summary>Closes every open lock window.</summary>
        public static void CloseAllLockForms()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "LockForm").ToList())
            {
                if (form.IsDisposed) continue;
                if (form.InvokeRequired) form.Invoke((Action)form.Close); else form.Close();
            }
            staticClassApplication.LockFormVisible = false;
        }

        /// <summary>Sends a mail through the configured SMTP server (Config: mailserver, port, sslenable, username, password).</summary>
        public static void SendAlertMail(string subject, string body, string from, string to, string attachmentPath)
        {
            using var msg = new MailMessage(new MailAddress(string.IsNullOrWhiteSpace(from) ? Config.Read("username") : from), new MailAddress(to)) { Subject = subject, Body = body, IsBodyHtml = true };
            if (!string.IsNullOrEmpty(attachmentPath) && System.IO.File.Exists(attachmentPath)) msg.Attachments.Add(new Attachment(attachmentPath));
            using var smtp = new SmtpClient(Config.Read("mailserver"), int.TryParse(Config.Read("port"), out int port) ? port : 25)
            {
                EnableSsl = string.Equals(Config.Read("sslenable"), "true", StringComparison.OrdinalIgnoreCase),
            };
            var user = Config.Read("username");
            if (!string.IsNullOrEmpty(user)) smtp.Credentials = new System.Net.NetworkCredential(user, Config.Read("password"));
            smtp.Send(msg);
        }
    }
}
