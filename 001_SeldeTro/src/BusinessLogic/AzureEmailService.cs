using System;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;

namespace SeldeTro.BusinessLogic
{
    /// <summary>Sends the program's own mails (PIN reminders) through the mail server named in Config.</summary>
    public static class AzureEmailService
    {
        public static async Task SendMailAsync(string toAddress, string subject, string htmlBody)
        {
            string from = Config.Read("username");
            using var message = new MailMessage(string.IsNullOrWhiteSpace(from) ? "noreply@localhost" : from, toAddress, subject, htmlBody) { IsBodyHtml = true };
            using var client = new SmtpClient(Config.Read("mailserver"), int.TryParse(Config.Read("port"), out int port) ? port : 25)
            {
                EnableSsl = string.Equals(Config.Read("sslenable"), "true", StringComparison.OrdinalIgnoreCase),
                DeliveryMethod = SmtpDeliveryMethod.Network
            };
            string password = Config.Read("password");
            if (!string.IsNullOrEmpty(password))
                client.Credentials = new NetworkCredential(from, password, Config.Read("domain"));
            await client.SendMailAsync(message).ConfigureAwait(false);
        }
    }
}
