using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using NLog;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    // The report sender's send steps: one user's day report built from the store's rows (visited
    // domains, window titles with their time, rules broken) and mailed over SMTP; all users, as
    // separate mails or one combined mail; the skip record and the SMTP enable prompt.
    public partial class AutomaticReportSender
    {
        private static readonly Logger _logger = LogManager.GetLogger("AutomaticReportSender");

        /// <summary>
        /// Main holds one sender: from 05:00 to 23:00 it checks every 15 minutes and mails each
        /// user's report of the previous day once; and each user's weekly &amp; monthly statistics
        /// go out at their designated time (CheckAndSendReports, on the creating UI thread).
        /// </summary>
        public AutomaticReportSender() : this(startHour: 5, endHour: 23, checkIntervalMinutes: 15, lookbackDays: 1)
        {
            CheckAndSendReports();
        }

        public AutomaticReportSender(int startHour, int endHour, int checkIntervalMinutes, int lookbackDays)
        {
            _startHour = startHour;
            _endHour = endHour;
            _checkIntervalMinutes = checkIntervalMinutes;
            _lookbackDays = lookbackDays;
            var interval = TimeSpan.FromMinutes(checkIntervalMinutes);
            _checkTimer = new System.Threading.Timer(async _ =>
            {
                try { await CheckDueReportsAsync(DateTime.Now); }
                catch (Exception ex) { _logger.Error(ex, "[AUTO REPORT] check failed"); }
            }, null, interval, interval);
        }

        /// <summary>
        /// Sends the reports due at <paramref name="now"/>: only between the start and end hour,
        /// one run at a time, for each of the last lookback days before today that is later than
        /// the last day already sent (Settings.LastDailyReportSent; the statistics mail keeps its own
        /// LastDateReportSent). Returns the days sent.
        /// </summary>
        public async Task<int> CheckDueReportsAsync(DateTime now)
        {
            if (_isSending || now.Hour < _startHour || now.Hour >= _endHour) return 0;
            _isSending = true;
            try
            {
                int sent = 0;
                for (var day = now.Date.AddDays(-_lookbackDays); day < now.Date; day = day.AddDays(1))
                {
                    if (day <= Properties.Settings.Default.LastDailyReportSent.Date) continue;
                    try
                    {
                        await SendReportsForAllUsers(day);
                        // The month's last day also closes the month: its PDF report goes out with it.
                        if (day.AddDays(1).Day == 1) await SendMonthlyPdfReportsAsync(day);
                    }
                    catch (Exception ex) { _logger.Error(ex, $"[AUTO REPORT] {day:yyyy-MM-dd} not sent"); break; }
                    Properties.Settings.Default.LastDailyReportSent = day;
                    Properties.Settings.Default.Save();
                    sent++;
                }
                return sent;
            }
            finally { _isSending = false; }
        }

        /// <summary>
        /// Builds and mails one user's report for the day. Returns false when nothing was sent:
        /// the day holds less than MinWorkedSecondsForReport of recorded activity, or the address is invalid.
        /// </summary>
        private async Task<bool> SendReportForUserMethod(User user, DateTime? targetDate, bool sendAsSingleEmail, bool isReSend,
            bool isReadyForGoodDayMonthEmail, bool skipUsageChartsForGoodEmail = false, CustomDbContext dbContext = null, CustomDbContext activityContext = null)
        {
            var day = (targetDate ?? DateTime.Now).Date;
            var (isValid, message) = EmailValidator.ValidateUserEmail(user);
            if (!isValid)
            {
                await LogEmailSkipped(user.Id, user.WindowsAccount, user.Name, day, message);
                return false;
            }
            var db = dbContext ?? activityContext ?? new CustomDbContext();
            try
            {
                var section = BuildUserDaySection(db, user, day, out int workedSeconds);
                if (workedSeconds < MinWorkedSecondsForReport && !isReSend)
                {
                    await LogEmailSkipped(user.Id, user.WindowsAccount, user.Name, day,
                        $"only {workedSeconds / 60} min of activity recorded (less than {MinWorkedSecondsForReport / 60} min)");
                    return false;
                }
                var subject = $"Activity Report - {user.Name} - {day:yyyy-MM-dd}";
                await Task.Run(() => EmailSender.Send(null, user.Email, null, subject, WrapReport(subject, section), null));
                _logger.Info($"[REPORT] sent to {user.Email} for {day:yyyy-MM-dd} ({workedSeconds} s recorded)");
                // Recorded as sent, as the report form records its sends.
                db.EmailSendRecords.Add(new EmailSendRecord { IsSent = true, DtTimestamp = day });
                db.SaveChanges();
                return true;
            }
            finally
            {
                if (dbContext == null && activityContext == null) db.Dispose();
            }
        }

        /// <summary>
        /// Mails each user with an address the month's report as a PDF (active time, websites and
        /// rules broken of every day, from the store), written to the reports folder.
        /// </summary>
        private async Task SendMonthlyPdfReportsAsync(DateTime dayInMonth)
        {
            var first = new DateTime(dayInMonth.Year, dayInMonth.Month, 1);
            var last = first.AddMonths(1).AddDays(-1);
            var folder = Path.Combine(Path.GetTempPath(), "BrimeRex Reports");
            Directory.CreateDirectory(folder);
            foreach (var user in LoadUsers().Where(u => EmailValidator.ValidateUserEmail(u).isValid))
            {
                var days = SeldeTro.BusinessLogic.Reports.DayTotals.For(first, last, user);
                if (days.Sum(d => d.ActiveSeconds) < MinWorkedSecondsForReport) continue;
                var title = $"Monthly Report - {user.Name} - {first:MMMM yyyy}";
                var sb = new StringBuilder("<h2>").Append(WebUtility.HtmlEncode(title)).Append("</h2>")
                    .Append("<table border=1 cellpadding=4><tr><th>Date</th><th>Active time</th><th>Websites visited</th><th>Rules broken</th></tr>");
                foreach (var d in days)
                    sb.Append("<tr><td>").Append(d.Day.ToString("ddd dd MMM")).Append("</td><td>").Append(TimeSpan.FromSeconds(d.ActiveSeconds).ToString(@"h\:mm"))
                      .Append("</td><td>").Append(d.Websites).Append("</td><td>").Append(d.RulesBroken).Append("</td></tr>");
                sb.Append("<tr><th>Total</th><th>").Append(TimeSpan.FromSeconds(days.Sum(d => d.ActiveSeconds)).TotalHours.ToString("0.0")).Append(" h</th><th>")
                  .Append(days.Sum(d => d.Websites)).Append("</th><th>").Append(days.Sum(d => d.RulesBroken)).Append("</th></tr></table>");
                var name = string.Concat((user.Name ?? "user").Split(Path.GetInvalidFileNameChars()));
                var pdf = Path.Combine(folder, $"MonthlyReport_{name}_{first:yyyyMM}.pdf");
                await Task.Run(() =>
                {
                    using (var rs = new ReportService()) rs.ReportServiceDataHtmlPackage(WrapReport(title, sb.ToString()), pdf);
                    EmailSender.Send(null, user.Email, null, title, "<p>The month's report is attached.</p>", new[] { pdf });
                });
                _logger.Info($"[REPORT] monthly PDF {pdf} sent to {user.Email}");
            }
        }

        /// <summary>Sends each user with an address their own report for the day.</summary>
        private async Task SendReportsForAllUsers(DateTime? targetDate)
        {
            foreach (var user in LoadUsers())
                await SendReportForUserMethod(user, targetDate, false, false, false);
        }

        /// <summary>One mail holding every user's day report, sent to all their addresses. False when no user had activity.</summary>
        private async Task<bool> SendReportsForAllUsersAsSingleEmail(DateTime? targetDate)
        {
            var day = (targetDate ?? DateTime.Now).Date;
            var sections = new StringBuilder();
            var recipients = new List<string>();
            using (var db = new CustomDbContext())
            {
                foreach (var user in LoadUsers())
                {
                    var section = BuildUserDaySection(db, user, day, out int workedSeconds);
                    if (workedSeconds < MinWorkedSecondsForReport) continue;
                    sections.Append(section);
                    if (EmailValidator.ValidateUserEmail(user).isValid) recipients.Add(user.Email.Trim());
                }
            }
            if (recipients.Count == 0) return false;
            var subject = $"Activity Reports - {day:yyyy-MM-dd}";
            await Task.Run(() => EmailSender.Send(null, string.Join(";", recipients.Distinct(StringComparer.OrdinalIgnoreCase)), null, subject, WrapReport(subject, sections.ToString()), null));
            return true;
        }

        private static List<User> LoadUsers()
        {
            using var db = new CustomDbContext();
            return db.Users.ToList().Where(u => u.IsDeleted != true).ToList();
        }

        /// <summary>
        /// The user's section of the day report from the store: active time from window-title rows
        /// (their start to last update), the top domains the user visited and the user's rules broken that day.
        /// </summary>
        private static string BuildUserDaySection(CustomDbContext db, User user, DateTime day, out int workedSeconds)
        {
            DateTime from = day, to = day.AddDays(1);
            var titles = db.AppTitleUsages.Where(t => t.DateandTime >= from && t.DateandTime < to).ToList();
            var titleTimes = titles
                .Select(t => (t.AppTitle ?? "", Seconds: (int)Math.Max(0, ((t.DateandTimeUpdated ?? t.DateandTime) - t.DateandTime).TotalSeconds)))
                .GroupBy(t => t.Item1).Select(g => (Title: g.Key, Seconds: g.Sum(x => x.Seconds)))
                .OrderByDescending(t => t.Seconds).ToList();
            workedSeconds = titleTimes.Sum(t => t.Seconds);
            var domains = db.DomainVisitedLists.Where(d => d.UserId == user.Id && d.DateandTime >= from && d.DateandTime < to).ToList()
                .GroupBy(d => d.DomainName ?? "").Select(g => (Domain: g.Key, Visits: g.Count()))
                .OrderByDescending(d => d.Visits).Take(10).ToList();
            var rules = db.RulesBrokens.Where(r => r.UserId == user.Id && r.DtTimestamp >= from && r.DtTimestamp < to).ToList()
                .Where(r => string.IsNullOrEmpty(r.EmailID) || string.Equals(r.EmailID, user.Email, StringComparison.OrdinalIgnoreCase))
                .OrderBy(r => r.DtTimestamp).ToList();

            var sb = new StringBuilder();
            sb.Append("<h2>").Append(WebUtility.HtmlEncode(user.Name ?? "")).Append(" — ").Append(day.ToString("dddd, dd MMM yyyy")).Append("</h2>");
            sb.Append("<p><b>Active time:</b> ").Append(TimeSpan.FromSeconds(workedSeconds).ToString(@"h\h\ mm\m")).Append("</p>");
            sb.Append("<h3>Top applications and windows</h3><table border=1 cellpadding=4><tr><th>Window</th><th>Time</th></tr>");
            foreach (var t in titleTimes.Take(10))
                sb.Append("<tr><td>").Append(WebUtility.HtmlEncode(t.Title)).Append("</td><td>").Append(TimeSpan.FromSeconds(t.Seconds).ToString(@"h\:mm\:ss")).Append("</td></tr>");
            sb.Append("</table><h3>Top websites</h3><table border=1 cellpadding=4><tr><th>Domain</th><th>Visits</th></tr>");
            foreach (var d in domains)
                sb.Append("<tr><td>").Append(WebUtility.HtmlEncode(d.Domain)).Append("</td><td>").Append(d.Visits).Append("</td></tr>");
            sb.Append("</table><h3>Rules broken</h3>");
            if (rules.Count == 0) sb.Append("<p>None.</p>");
            else
            {
                sb.Append("<ul>");
                foreach (var r in rules)
                    sb.Append("<li>").Append(r.DtTimestamp.ToString("HH:mm")).Append(" — ").Append(WebUtility.HtmlEncode(r.exename ?? "")).Append("</li>");
                sb.Append("</ul>");
            }
            return sb.ToString();
        }

        private static string WrapReport(string title, string body) =>
            "<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(title) + "</title></head><body>" + body + "</body></html>";

        /// <summary>Leaves a [SKIP] record of a report that was not sent, with the reason.</summary>
        private Task LogEmailSkipped(int userId, string account, string fullName, DateTime date, string reason)
        {
            _logger.Warn($"[SKIP] report for user {userId} ({fullName}, {account}) on {date:yyyy-MM-dd}: {reason}");
            return Task.CompletedTask;
        }

        /// <summary>
        /// Asks for the mail server, port and sender account and saves them in the program's
        /// appSettings, where the mail settings are read from.
        /// </summary>
        private Task EnableSmtpConfigurationMethod()
        {
            string host = Microsoft.VisualBasic.Interaction.InputBox("Mail (SMTP) server:", ApplicationName.Value + " - Enable SMTP", Config.Read("mailserver"));
            if (string.IsNullOrWhiteSpace(host)) return Task.CompletedTask;
            string port = Microsoft.VisualBasic.Interaction.InputBox("Port:", ApplicationName.Value + " - Enable SMTP", Config.Read("port"));
            string user = Microsoft.VisualBasic.Interaction.InputBox("Sender account:", ApplicationName.Value + " - Enable SMTP", Config.Read("username"));
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            foreach (var (key, value) in new[] { ("mailserver", host.Trim()), ("port", port.Trim()), ("username", user.Trim()) })
            {
                config.AppSettings.Settings.Remove(key);
                config.AppSettings.Settings.Add(key, value);
            }
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            return Task.CompletedTask;
        }
    }

    /// <summary>Result texts of the [REQUEST] log lines of a manual report.</summary>
    internal static class RequestResultFormatter
    {
        public static string FormatSubmitted() => "result=SUBMITTED";
        public static string FormatSent() => "result=SENT";
        public static string FormatSkipped(string reason) => "result=SKIPPED (" + reason + ")";
        public static string FormatRejected(string reason) => "result=REJECTED (" + reason + ")";
        public static string FormatException(string message) => "result=EXCEPTION (" + message + ")";
    }

    /// <summary>The program's display name, used in dialog captions.</summary>
    internal static class ApplicationName
    {
        public static string Value => System.Windows.Forms.Application.ProductName;
    }
}
