using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using KaizenLicenseUtility;
using KaizenModel;
using Newtonsoft.Json;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Sends the "help, I've been locked" request to the configured admin`s email(s).
    /// Returns a (Ok, Message) tuple.
    /// </summary>
    public static class EmergencyRequestHelper
    {
        /// <summary>
        /// Sends to every email address in <paramref name="admin"/>.Email.
        /// Admins can list more than one address by separating them with a comma or a semicolon.
        /// The function returns Ok only when at least one address accepts the send.
        /// </summary>
        public static async Task<(bool Ok, string Message)> SendAsync(
            User kid, User admin, string contextReason = null)
        {
            // Each of the early returns below gives a message that can be shown to the user as it
            // is.
            if (admin == null)
                return (false, "❌  No admin user found to email.");

            string adminEmailRaw = (admin.Email ?? "").Trim();
            if (string.IsNullOrEmpty(adminEmailRaw))
                return (false, "❌  No admin email is set up. Ask the admin to configure one under Admin Settings first.");

            // Split on , or ; — both are common in a manually-typed list.  Trim each, dedupe case-insensitively.
            string[] recipients = adminEmailRaw.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim())
                .Where(x => !string.IsNullOrEmpty(x))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToArray();

            if (recipients.Length == 0)
                return (false, "❌  No valid admin email addresses on file.");

            // Per-day cap.
            var rl = EmailRateLimiter.Check();
            // This check happens before any work is done, so a blocked day returns the limiter's
            // own message instead of a send failure.
            if (rl.Result == EmailRateLimiter.CheckResult.BLOCKED)
                return (false, rl.UserMessage);

            string product = "Kaizen Focus";
            string subject = $"🆘  {product}: {kid?.Name ?? "Someone"} is requesting a restriction pause";
            string body    = BuildBody(kid, admin, product, contextReason);

            int okCount = 0;
            string lastError = null;

            // Sends go out one at a time in list order, so when the cap runs out partway, the
            // first addresses listed are the ones that get the message.
            foreach (var addr in recipients)
            {
                // Re-check the cap before each recipient, since every send is recorded.
                var perRecipient = EmailRateLimiter.Check();
                if (perRecipient.Result == EmailRateLimiter.CheckResult.BLOCKED)
                {
                    // Keep an earlier send error if there is one; otherwise the cap message
                    // becomes the reason reported when nothing got through.
                    lastError ??= perRecipient.UserMessage;
                    break;
                }

                try
                {
                    var req = new EmailRequest
                    {
                        FromEmail = "Kaizen Focus<noreply@mailer.example>",
                        ToEmail   = addr,
                        Subject   = subject,
                        Body      = body,
                        AttachmentBase64 = null
                    };
                    string json = JsonConvert.SerializeObject(req);
                    await LicUtilityCl.CallAzureFunctionUsingHttpPollyAzureResp(
                        LicUtilityCl.azFnSendMailProtect, json, "");
                    // The send is counted only after the call returns without throwing, so failed
                    // attempts never use up the daily cap.
                    EmailRateLimiter.RecordSendUnchecked();
                    okCount++;
                }
                catch (Exception ex)
                {
                    lastError ??= ex.Message;
                    // Don't break; keep trying so a single bad recipient doesn't waste the rest.
                }
            }

            if (okCount == 0)
            {
                // Every address failed — surface the first error so the admin isn't staring at
                // a vague "could not reach admin" with no idea what to investigate.
                return (false, "❌  Couldn't reach the admin" + (string.IsNullOrEmpty(lastError) ? "." : ": " + lastError));
            }

            // Ok is true whenever at least one send succeeded. A partial result is reported in the
            // message, not through the flag.
            string summary = okCount == recipients.Length
                ? "✓  Emergency request sent to " + (okCount == 1 ? recipients[0] : $"{okCount} addresses") + ". The admin will follow up."
                : $"⚠  Sent to {okCount} of {recipients.Length} addresses. Some sends failed.";

            // Surface the near-limit notice too.
            var after = EmailRateLimiter.Check();
            if (after.Result == EmailRateLimiter.CheckResult.OK_NEAR_LIMIT)
                summary += "\n\n" + after.UserMessage;

            return (true, summary);
        }

        private static string BuildBody(User kid, User admin, string product, string contextReason)
        {
            // Every value that comes from the user or the machine is HTML-encoded before it goes
            // into the markup, so a name or reason containing "<" can't break the layout.
            string kidName   = WebUtility.HtmlEncode(kid?.Name ?? "A user");
            string adminName = WebUtility.HtmlEncode(admin?.Name ?? "Admin");
            string deviceName = WebUtility.HtmlEncode(Environment.MachineName ?? "");
            // The time is the local time of the sending machine, with no zone shown.
            string when      = DateTime.Now.ToString("ddd dd MMM yyyy, HH:mm");

            // An empty or whitespace-only reason leaves out the whole paragraph, not just its
            // text.
            string reasonBlock = string.IsNullOrWhiteSpace(contextReason)
                ? ""
                : "<p><strong>What they're asking:</strong> " + WebUtility.HtmlEncode(contextReason) + "</p>";

            return "<html><body style='font-family:Segoe UI,Arial;color:#1f2937;line-height:1.55'>"
                 +   "<h2 style='color:#b91c1c;margin-bottom:6px'>Emergency restriction-pause request</h2>"
                 +   "<p>Hi " + adminName + ",</p>"
                 +   "<p><strong>" + kidName + "</strong> is requesting a temporary pause of restrictions on "
                 +      $"<strong>{deviceName}</strong> right now ({when}).</p>"
                 +   reasonBlock
                 +   "<p>They don't have access to the admin PIN. Please call them back, or reply with the PIN so they "
                 +      "can apply a short pause themselves.</p>"
                 +   "<p style='color:#64748b;font-size:12px;margin-top:24px'>"
                 +      "This message was sent automatically by " + product + ". "
                 +      "Replies to this address are not monitored. For help, write to "
                 +      "<a href='mailto:support@helpdesk.example'>support@helpdesk.example</a>." + "</p>"
                 + "</body></html>";
        }
    }
}
