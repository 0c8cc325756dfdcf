/*
 * Runs one manually triggered report send, either for a single user after checking that user's
 * email or for all users, as one combined email or as separate sends. A shared _isRunning flag
 * keeps a second call from starting while one is in progress. Each outcome is written to the log
 * as a request line: submit, reject, sent, skipped or exception. Failures are shown in dialogs,
 * and when retryIfNeeded is set the user may get one further attempt through a recursive call.
 */
using System;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.EntityFrameworkCore;
using NLog;
using SeldeTro.BusinessLogic;
using Timer = System.Threading.Timer;
using Microsoft.Extensions.DependencyInjection;
using SeldeTro.BusinessLogic.DTO;
using System.Text.Json;
using System.Collections.Concurrent;

namespace SeldeTro
{
    public partial class AutomaticReportSender
    {
        private Chart _captureChart;
        private Form _hiddenForm;
        private User _selectedUser;

        /// <summary>
        /// Timer resolves to System.Threading.Timer through the alias among the usings, not to the
        /// System.Timers or Windows Forms timer.
        /// </summary>
        private Timer _checkTimer;
        /// <summary>
        /// Set for the length of one SendAutomaticReportMethod call and cleared on every return
        /// path in it, including before each retry.
        /// </summary>
        private bool _isRunning = false;
        private bool _isSending = false;
        /// <summary>
        /// Being readonly, these four settings are fixed once the instance is constructed.
        /// </summary>
        private readonly int _startHour;
        private readonly int _endHour;
        private readonly int _checkIntervalMinutes;
        private readonly int _lookbackDays;

        // Global toggle: when false, email will include only mail-client-visible charts (Top Daily) and hide usage charts
        public static readonly bool IncludeUsageChartsInEmail = true;

        // Minimum worked seconds threshold for report submission
        internal const int MinWorkedSecondsForReport = 15 * 60; // 900 seconds = 15 minutes

        public async Task<bool> SendAutomaticReportMethod(User? user = null, DateTime? targetDate = null, bool sendAsSingleEmail = true, bool isReSend = false, bool isReadyForGoodDayMonthEmail = false, bool skipUsageChartsBecauseWeCannotGetSitesVisited = false, bool retryIfNeeded = false)
        {
            // A call made while another is running returns false at once, with no log line and no
            // dialog.
            if (_isRunning)
                return false;

            _isRunning = true;

            // Matches the branch below: a null user means the send covers every user.
            var userInfo = user?.Name ?? "all users";
            // The flags text goes only into the submit, reject and exception lines; the sent and
            // skipped lines leave it out.
            var flags =
                $"single={sendAsSingleEmail}, resend={isReSend}, goodEmail={isReadyForGoodDayMonthEmail}, skipUsage={skipUsageChartsBecauseWeCannotGetSitesVisited}, retry={retryIfNeeded}";

            var sendResult = false;
            var encounteredError = false;

            // Single logging scope for both branches
            var effectiveDate = targetDate ?? DateTime.Now;

            try
            {
                _logger.Info(
                    "[REQUEST] Manual report SUBMIT for {UserInfo} (date {Date}); {Flags}; {Result}",
                    userInfo,
                    effectiveDate.ToString("dd MMM yyyy"),
                    flags,
                    RequestResultFormatter.FormatSubmitted());
                // Respect existing behavior for specific user vs all users
                if (user != null)
                {
                    // Validation runs before any send, so a user with a bad address gets a
                    // skipped-email record and no report.
                    var (isValid, validationMessage) = EmailValidator.ValidateUserEmail(user);
                    if (!isValid)
                    {
                        await LogEmailSkipped(
                            user.Id,
                            user.WindowsAccount,
                            user.Name,
                            effectiveDate,
                            $"{validationMessage} (manual trigger)");

                        _logger.Warn($"Manual report skipped for {user.Name}: {validationMessage}");
                        // Cleared here as well, because this early return bypasses the reset that
                        // follows the send.
                        _isRunning = false;

                        _logger.Info(
                            "[REQUEST] Manual report REJECT for {UserInfo} (date {Date}); {Flags}; {Result}",
                            userInfo,
                            effectiveDate.ToString("dd MMM yyyy"),
                            flags,
                            RequestResultFormatter.FormatRejected(validationMessage));

                        // No retry here; return false (the calling UI will show a message)
                        return false;
                    }

                    // Both contexts are passed as null, so this call supplies no existing database
                    // or activity context to the per-user send.
                    sendResult = await SendReportForUserMethod(
                        user,
                        targetDate,
                        sendAsSingleEmail,
                        isReSend,
                        isReadyForGoodDayMonthEmail,
                        skipUsageChartsForGoodEmail: skipUsageChartsBecauseWeCannotGetSitesVisited,
                        dbContext: null,
                        activityContext: null);
                }
                else
                {
                    if (sendAsSingleEmail)
                    {
                        // The combined-email send reports its own success, so its result decides
                        // between the sent and skipped log lines.
                        sendResult = await SendReportsForAllUsersAsSingleEmail(targetDate);
                    }
                    else
                    {
                        // This per-user send returns no result, so finishing without an exception
                        // counts as success.
                        await SendReportsForAllUsers(targetDate);
                        sendResult = true;
                    }
                }

                // Cleared before logging the outcome, so a later call is accepted once this one
                // has finished.
                _isRunning = false;

                if (sendResult)
                {
                    _logger.Info(
                        "[REQUEST] Manual report SENT for {UserInfo} (date {Date}); {Result}",
                        userInfo,
                        effectiveDate.ToString("dd MMM yyyy"),
                        RequestResultFormatter.FormatSent());
                    return true;
                }
                else
                {
                    _logger.Info(
                        "[REQUEST] Manual report SKIPPED for {UserInfo} (date {Date}); {Result}",
                        userInfo,
                        effectiveDate.ToString("dd MMM yyyy"),
                        RequestResultFormatter.FormatSkipped("send returned false"));
                    return false;
                }
            }
            catch (CredentialForSmtpNotSet)
            {
                // Inform the user with a friendly dialog (no error/stack trace logging needed)
                MessageBox.Show(
                    CredentialForSmtpNotSet.FriendlyMessage,
                    $"{ApplicationName.Value} - SMTP credentials not set up",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                _logger.Warn($"SMTP password not set up on this computer. {CredentialForSmtpNotSet.FriendlyMessage}");

                _isRunning = false;
                _logger.Info(
                    "[REQUEST] Manual report REJECT for {UserInfo} (date {Date}); {Flags}; {Result}",
                    userInfo,
                    effectiveDate.ToString("dd MMM yyyy"),
                    flags,
                    RequestResultFormatter.FormatRejected("SMTP password not set up"));
                
                // No retry and no SMTP password form; just return false
                return false;
            }
            catch (Exception ex)
            {
                // The exception is logged in full here, before any dialog, so it is recorded even
                // if the user then retries.
                encounteredError = true;
                _logger.Error(ex, "[REQUEST] Manual report EXCEPTION for {UserInfo} (date {Date}); {Flags}; {Result}",
                    userInfo,
                    effectiveDate.ToString("dd MMM yyyy"),
                    flags,
                    RequestResultFormatter.FormatException(ex.Message));
                // Cleared before any retry; otherwise the recursive call below would hit the
                // _isRunning check and return false at once.
                _isRunning = false;

                // Existing special-case: SMTP disabled => ask admin once
                if (ex.Message.Contains("SMTP is disabled", StringComparison.OrdinalIgnoreCase))
                {
                    if (retryIfNeeded)
                    {
                        var result = MessageBox.Show(
                            $"SMTP is disabled in this package. Would you like to enable SMTP?",
                            "Enable SMTP",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question);

                        // If the user answers No, no further dialog appears and the method falls
                        // through to return false.
                        if (result == DialogResult.Yes)
                        {
                            await EnableSmtpConfigurationMethod();
                            // Passing false for retryIfNeeded limits this to one enable-and-retry
                            // round, so the prompt cannot repeat. The retried call logs its own
                            // outcome, and this call returns that outcome.
                            return await SendAutomaticReportMethod(user, targetDate, sendAsSingleEmail, isReSend, isReadyForGoodDayMonthEmail, skipUsageChartsBecauseWeCannotGetSitesVisited, false);
                        }
                    }
                    else
                    {
                        // Without retryIfNeeded, the same disabled-SMTP error is only reported,
                        // and SMTP is not enabled.
                        MessageBox.Show($"Error sending manual report: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    if (retryIfNeeded)
                    {
                        // Any other failure is shown as it is, with a retry; choosing Cancel
                        // returns false, as nothing was sent.
                        if (!MessageBoxManager.OK_Cancel($"Error sending manual report: {ex.Message}\n\nWould you like to try again?", $"{ApplicationName.Value} - Send failed", MessageBoxIcon.Question))
                        {
                            return false;
                        }
                        // As with the SMTP retry, passing false means a second failure shows a
                        // plain error dialog instead of offering another retry.
                        return await SendAutomaticReportMethod(user, targetDate, sendAsSingleEmail, isReSend, isReadyForGoodDayMonthEmail, skipUsageChartsBecauseWeCannotGetSitesVisited, false);
                    }
                    else
                    {
                        MessageBox.Show($"Error sending manual report: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // Reached after any error dialog, or after the enable-SMTP prompt is declined.
                return false;
            }
        }
    }
}
