/*
 * Emails a user's PIN to every distinct address in the user's Email field, split on commas and
 * semicolons, and returns a success flag with a message for the user. A shared rate limiter is
 * checked before starting and again before each send, and each completed send is recorded with it.
 * Each outcome is logged through EmailLogger with a masked copy of the address. Delivery to some
 * addresses still counts as success, while zero deliveries return the first error seen.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using KaizenModel;

namespace SeldeTro.BusinessLogic
{
    public static class ForgotPinHelper
    {
        public static async Task<(bool Success, string Message)> SendPinAsync(User user)
        {
            string[] machineAccounts;
            string userEmail;
            string subject;
            string body;
            int successCount;
            string firstError = null;

            if (user == null)
                return (false, "Pin reset failed. Please try again after some time.");

            // If the limiter is blocked, the flow stops here with the limiter's own message,
            // before any logging or splitting.
            var rateCheck = EmailRateLimiter.Check();
            if (rateCheck.Result == EmailRateLimiter.CheckResult.BLOCKED)
                return (false, rateCheck.UserMessage);

            userEmail = (user.Email ?? string.Empty).Trim();

            if (string.IsNullOrWhiteSpace(userEmail))
            {
                EmailLogger.Log(EmailLogConst.Level.ERROR, EmailLogConst.Operation.RESET_EMAIL_FAIL,
                    "", "", "userEmail is empty");
                return (false, "User email address is missing. Pin reset failed.");
            }

            EmailLogger.Log(EmailLogConst.Level.INFO, EmailLogConst.Operation.RESET_ATTEMPT,
                userEmail, EmailLogger.Mask(userEmail), "Forgot flow started");

            machineAccounts = userEmail
                .Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(name => name.Trim())
                .Where(name => !string.IsNullOrEmpty(name))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToArray();

            // This is reached when the field holds only separators and spaces, such as ";,".
            if (machineAccounts.Length == 0)
            {
                EmailLogger.Log(EmailLogConst.Level.ERROR, EmailLogConst.Operation.RESET_EMAIL_FAIL,
                    userEmail, EmailLogger.Mask(userEmail),
                    "Machine account list produced 0 valid addresses.");
                return (false, "Pin reset failed. Please try again after some time.");
            }

            subject = EmailLogConst.Subject.FORGOT_PIN;
            // Name and Pin are HTML-encoded so their characters cannot change the message markup.
            body = "<p>Dear " + WebUtility.HtmlEncode(user.Name) + ",</p>" +
                   "<p>PIN: " + WebUtility.HtmlEncode(user.Pin) + "</p>" +
                   "<p>Please reset your PIN and do not share your PIN with anyone.</p>" +
                   "<p>Your Kaizen MIS Team,<br/>Example Software Pte. Ltd.</p>";

            successCount = 0;
            foreach (string machineAccount in machineAccounts)
            {
                // The limiter is checked again for each address so that a limit reached mid-loop
                // stops all remaining sends, not just the current one.
                var sendCheck = EmailRateLimiter.Check();
                if (sendCheck.Result == EmailRateLimiter.CheckResult.BLOCKED)
                {
                    firstError = firstError ?? sendCheck.UserMessage;
                    break;
                }

                try
                {
                    await AzureEmailService.SendMailAsync(
                        toAddress: machineAccount,
                        subject: subject,
                        htmlBody: body);
                    // A send is recorded only after it completes without throwing, so failed sends
                    // do not count toward the limit.
                    EmailRateLimiter.RecordSendUnchecked();
                    successCount++;
                }
                catch (Exception ex)
                {
                    // Only the first failure's text is kept, and the remaining addresses are still
                    // tried.
                    firstError = firstError ?? ex.Message;
                }
            }

            if (successCount == 0)
            {
                EmailLogger.Log(EmailLogConst.Level.ERROR, EmailLogConst.Operation.RESET_EMAIL_FAIL,
                    userEmail, EmailLogger.Mask(userEmail), firstError ?? "Sending failed");
                // firstError may hold either a limiter message or an exception message, and it is
                // returned to the caller unchanged.
                return (false, firstError ?? "Pin reset failed. Please try again after some time.");
            }

            string message;
            // For example, 2 deliveries out of 3 addresses gives "sent to 2 of 3 machine
            // accounts".
            if (successCount == machineAccounts.Length)
                message = $"Your PIN has been sent to {successCount} machine accounts successfully.";
            else
                message = $"Your PIN has been sent to {successCount} of {machineAccounts.Length} machine accounts.";

            EmailLogger.Log(EmailLogConst.Level.INFO, EmailLogConst.Operation.RESET_EMAIL_OK,
                userEmail, EmailLogger.Mask(userEmail),
                $"Forgot pin sent successfully to {successCount} machine accounts");

            // The limiter is checked after the sends have been recorded, so a warning is logged
            // when this request left it near its limit. The result is still success.
            var afterCheck = EmailRateLimiter.Check();
            if (afterCheck.Result == EmailRateLimiter.CheckResult.OK_NEAR_LIMIT)
                EmailLogger.Log(EmailLogConst.Level.WARN, EmailLogConst.Operation.RATE_LIMIT_NEAR, userEmail, EmailLogger.Mask(userEmail), afterCheck.UserMessage);

            return (true, message);
        }
    }
}
