/*
 * Schedules per-user activity reports and sends them by email. CheckAndSendDailyReport refreshes
 * system-state data, selects users through GetEligibleUsersAsync for one captured moment, and
 * hands each user in turn to GenerateAndSendForUserAsync. That method evaluates the user's
 * schedule flags and takes either the multi-month backfill path or the single-period path. Both
 * paths build PDF and/or Excel files through GeneratePcActivityPdfAsync, run on the hidden form's
 * thread, and mail them with SendEmailInternalNewAsync according to the format (pdf, excel, both)
 * and storage (separately, together) settings. Period and readiness helpers turn an anchor day and
 * a period length into date windows and go/no-go answers, and the three email methods differ only
 * in which mailer calls they make per recipient.
 */
using KaizenModel.Entity;
using Microsoft.VisualBasic;
using NLog;
using SautinSoft;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Formats.Asn1;
using System.IO;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.Integrations.AzureDevOps;
using SeldeTro.DK;
using Button = System.Windows.Forms.Button;
using Color = System.Drawing.Color;
using FontStyle = System.Drawing.FontStyle;
using Panel = System.Windows.Forms.Panel;
using Size = System.Drawing.Size;
using TextBox = System.Windows.Forms.TextBox;


namespace SeldeTro
{
    public partial class AutomaticReportSender
    {
        // =========================
        // FIELDS (modernized)
        // =========================

        private readonly System.Windows.Forms.Form _hiddenForm;
        /// <summary>
        /// The constructor fixes these to 05:00 regardless of the form passed in;
        /// CheckAndSendDailyReport builds its own 05:00 value from literals for logging instead of
        /// reading these fields.
        /// </summary>
        private readonly int _targetHour;
        private readonly int _targetMinute;

        private readonly HashSet<int> _processedUsers = new();
        private readonly List<DateTime> _processedTodayKeys = new();

        private readonly TimeSpan _baseCheckInterval;
        /// <summary>
        /// Static, so every AutomaticReportSender instance writes to the same named logger.
        /// </summary>
        private readonly static Logger _logger = KaizenLogManager.GetLogger("AutomaticReportSender");

        // Optional: kept for compatibility
        private volatile bool _isRunning;

        // Report settings (by default runs on the 1st)
        private readonly HashSet<int> _runDays = new() { 1 };

        /// <summary>
        /// hiddenForm is the control whose Invoke runs report generation and chart rendering on its
        /// own UI thread; it is stored exactly as given.
        /// </summary>
        public AutomaticReportSender(System.Windows.Forms.Form hiddenForm)
        {
            _hiddenForm = hiddenForm;
            _targetHour = 5;   // 05:00
            _targetMinute = 0; // 00 minutes
            _baseCheckInterval = TimeSpan.FromMinutes(1);
        }

        // =========================
        // FIELDS / CONSTANTS
        // =========================

        // Optional: last processing period (for debugging/audit/pdf naming)
        private DateTime _lastPeriodStart = DateTime.MinValue;
        /// <summary>
        /// Together with _lastPeriodStart, holds the window most recently computed by
        /// GenerateAndSendReportPeriodAsync; both stay DateTime.MinValue until that method runs,
        /// and the backfill path never sets them.
        /// </summary>
        private DateTime _lastPeriodEnd = DateTime.MinValue;

        // NEW: number of days for the report (0 = to the end of the current day)
        private int _lookbackDays = 1;

        // SmartSkip tunings
        private const int MinWorkedSecondsForReport = 60;
        private static readonly TimeSpan MaxTrackingGap = TimeSpan.FromMinutes(10);

        // Tips:
        // - MinWorkedSecondsForReport: minimum work time before allowing it into the report
        // - MaxTrackingGap: a pause of ≤10 minutes is still considered continuous (throws away short breaks)

        #region CAPTURE
        private System.Windows.Forms.Form _captureForm;
        /// <summary>
        /// Chart rendering in BuildDailyPcActivityAssetsAsync happens only when this chart and the
        /// hidden form are both non-null; otherwise Base64Image stays empty.
        /// </summary>
        private Chart _captureChart;
        #endregion

        // =========================
        // REPORT PROCESSING DTO
        // =========================

        private sealed class PcActivityAssets
        {
            /// <summary>
            /// Every path defaults to an empty string rather than null, so callers can test results
            /// with string.IsNullOrWhiteSpace alone; BuildSummaryExcelReportAsync reads ExcelPath
            /// first and falls back to DailyExcelPath.
            /// </summary>
            public string PdfPath { get; set; } = string.Empty;
            public string ExcelPath { get; set; } = string.Empty;        // data combined across periods
            public string DailyExcelPath { get; set; } = string.Empty;   // detailed data per date
            public string Base64Image { get; set; } = string.Empty;
            public string Summary { get; set; } = string.Empty;

            public string SummaryCsvPath { get; set; } = string.Empty;
            public string DetailedCsvPath { get; set; } = string.Empty;          // ✅ Detailed (date, time)
            public string SummaryCsvPath_PerDate { get; set; } = string.Empty;   // ✅ Summary (per date)
        }

        // =========================
        // MAIN TICK
        // =========================

        #region Report
        // ============================================================
        // AUTO REPORT SYSTEM — SINGLE ENTRY POINT
        // ============================================================
        public async Task CheckAndSendDailyReport()
        {
            // A call that finds nobody eligible takes at least 30 seconds because of the delay
            // below, so the scheduler driving this tick should not assume it returns quickly.
            _logger.Debug("[AUTO REPORT] CheckAndSendDailyReport() ENTER");

            // Backfill runs first so the state data read by the report builders is up to date
            // before any user is chosen; per-day asset building repeats the same call.
            await SystemStateBackfillService.BackfillAsync();

            var now = DateTime.Now;
           
           // Used only in the diagnostic log line below; the hour here is a literal, not
           // _targetHour.
           var todayAt5 = new DateTime(now.Year, now.Month, now.Day,5, 0, 0);
            _logger.Info($"[AUTO REPORT TIME CHECK] now={now:HH:mm:ss}, todayAt5={todayAt5:HH:mm:ss}");

            // The loop exits after the eligible users have been processed, or after a 30-second
            // wait when none are eligible. `now` is captured once before the loop, so eligibility
            // is always judged against that original moment, even after long waits.
            while (true)
            {
                _logger.Info("[AUTO REPORT] Searching for eligible users…");

                // Eligibility depends on the day and month of now, so a run that starts just
                // before midnight still applies the earlier day's rules.
                var users = await GetEligibleUsersAsync(now);

                // An empty list also comes back when the user query throws, because
                // GetEligibleUsersAsync logs the error and returns whatever it had collected.
                if (users.Count == 0)
                {
                    _logger.Info($"Not found users now");

                    // wait 30 seconds, then return; the next scheduled run checks again
                    await Task.Delay(TimeSpan.FromSeconds(30)); 
                    
                    return;
                }

                // Process in the synchronOus BS so as not to load the DB with threading
                foreach (var user in users)
                {
                    _logger.Info($"[AUTO REPORT] Processing user {user.Id} ...");
                    // Users are awaited one at a time, so a slow report delays every later user.
                    // Failures inside GenerateAndSendForUserAsync's try block are logged there,
                    // but an exception from its schedule evaluation, which runs before that block,
                    // would end this loop.
                    await GenerateAndSendForUserAsync(user, now);
                    _logger.Info($"[AUTO REPORT] DONE users {user.Id} ");

                }

                _logger.Info("[AUTO REPORT] Cycle complete. Waiting for next run...");
                // When users are found, the loop body runs once and exits here, so while(true)
                // never repeats.
                break;
            }
        }

        // ============================================================
        // USER FILTERING
        // ============================================================
        private async Task<List<User>> GetEligibleUsersAsync(DateTime now)
        {
            // v15 users need Enabled, a period of exactly 30 days, and an anchor day equal to
            // today's day. Every other version qualifies on any day of January, March, May, July,
            // September, October, November or December, with no further flag check. Users added
            // before an exception are still returned.
            var users = new List<User>();

            // Example semantics:
            // month = 10 → period = Sept 1 06:00 → Oct 1 06:00
            // month = 11 → period = Oct  1 06:00 → Nov 1 06:00

            var month = now.Month;
            var year = now.Year;
            var day = now.Day;

            try
            {
                // await using disposes the context when the try block ends, including when an
                // exception is thrown.
                await using var db = new MainDbContext();

                // Double-quoted identifiers preserve the mixed-case table and column names;
                // COALESCE makes a NULL Fired count as not fired.
                var rows = await db.Select<User>(@"
                    SELECT
                      u.""Id"",
                      u.""Firstname"",
                      u.""Lastname"",
                      u.""Email"",
                      u.""Address"",
                      u.""PhoneNumber"",
                      u.""AutomaticReport""
                    FROM ""Users"" u
                    WHERE COALESCE(u.""Fired"",0)=0");

                foreach (var record in rows)
                {
                    // The stored AutomaticReport value goes through BuildDefaultFlags and then
                    // ParseFlags; only the parsed Version, Enabled, PeriodFrequencyDays and
                    // PeriodAnchorDay are read below.
                    var mergedFlags = BuildDefaultFlags(record.AutomaticReport);
                    var flags = ParseFlags(mergedFlags);

                    // v15
                    if (string.Equals(flags.Version, "v15", StringComparison.OrdinalIgnoreCase))
                    {
                        // Example: anchor 5 with frequency 30 qualifies only on the 5th of each
                        // month. An anchor of 31 never matches in a 30-day month, and any
                        // frequency other than exactly 30 is skipped.
                        if (!flags.Enabled)
                            continue;

                        // (optional) if periodFrequencyDays is set, consider a different schedule
                        if (flags.PeriodFrequencyDays != 30)
                            continue;

                        // (optional) anchor day (e.g., 5)
                        if (flags.PeriodAnchorDay != day)
                            continue;

                        // The continue keeps v15 users out of the legacy month rule below.
                        users.Add(record);
                        continue;
                    }

                    // v14 (legacy)
                    var isValidMonth =
                        month is 1 or 3 or 5 or 7 or 9 or 10 or 11 or 12;

                    // February, April, June and August are excluded for legacy users; in the other
                    // months they qualify every day.
                    if (!isValidMonth)
                        continue;

                    users.Add(record);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "[ERROR] GetEligibleUsersAsync");
            }

            return users;
        }


        private async Task GenerateAndSendForUserAsync(User user, DateTime now)
        {
            var userFullName = $"{user.Firstname} {user.Lastname}";

            // Fallback schedule handed to Evaluate: disabled, recipient taken from the user's
            // email or an empty string, zero period and zero backfill, and both anchor days taken
            // from the live clock's day rather than from now.
            var defaultV15 = new UserReportFlagsDto
            {
                Version = "v15",
                Enabled = false,
                RecipientEmail = user.Email ?? "",

                PeriodFrequencyDays = 0,
                PeriodAnchorDay = DateTime.Now.Day,

                BackfillMonths = 0,
                BackfillAnchorDay = DateTime.Now.Day,

                ManagerPdfEnabled = false,
                ManagerPdfFormat = "pdf",
                ManagerPdfStorageMode = "separately",
                ManagerPdfAutoCheckAllUsers = false
            };

            // The returned schedule decides everything below: ShouldGenerate gates the run,
            // BackfillMonths picks the path, and ManagerPdfFormat and ManagerPdfStorageMode pick
            // which attachments are built and how they are sent.
            var scheduleDto = ManagerPdfFlagUtbCheckBox.Evaluate(
                user,
                now,
                defaultV15,
                _logger
            );
            _logger.Debug(
                $"[AUTO REPORT] user={user.Id} ManagerPdf check " +
                $"enabled={scheduleDto.ManagerPdfEnabled} " +
                $"backfillMonths={scheduleDto.BackfillMonths} " +
                $"periodFreqDays={scheduleDto.PeriodFrequencyDays} " +
                $"shouldGenerate={scheduleDto.ShouldGenerate} " +
                $"format={scheduleDto.ManagerPdfFormat} " +
                $"storage={scheduleDto.ManagerPdfStorageMode}"
            );

            // An unscheduled user returns with nothing logged beyond the debug line above and no
            // send time recorded.
            if (!scheduleDto.ShouldGenerate)
                return;

            // Recipient validation only after scheduling check passes
            if (string.IsNullOrWhiteSpace(scheduleDto.RecipientEmail))
            {
                // The sends later address user.Email, not RecipientEmail; this field only decides
                // whether the run continues.
                _logger.Warn($"[AUTO REPORT] user={user.Id} skip because Flags.RecipientEmail is empty/null");
                return;
            }

            try
            {
                _logger.Debug($"[CHECK PERIOD PDF] Now: {now}");
                // Any positive BackfillMonths takes the multi-month path; zero or a negative value
                // takes the single-period path.
                if (scheduleDto.BackfillMonths > 0)
                {
                    _logger.Info($"[AUTO BACKFILL PDF] user={user.Id} months={scheduleDto.BackfillMonths} anchor={scheduleDto.ManagerPdfAutoCheckAllUsersAnchor}");

                    await GenerateAndSendBackfillMonthsAsync(
                        user,
                        now,
                        userFullName,
                        scheduleDto
                    );
                }
                else
                {
                    _logger.Info($"[AUTO SINGLE PDF] user={user.Id} months={scheduleDto.BackfillMonths}");

                    await GenerateAndSendReportPeriodAsync(
                        user,
                        now,
                        userFullName,
                        scheduleDto
                    );
                }

                // mark all period days covered as processed (including backfill range)
                await SetLastReportSentAtAsync(user.Id, now);
            }
            catch (Exception ex)
            {
                // Failures in either path or in recording the send time are logged and swallowed,
                // so the caller moves on to the next user. A throw before SetLastReportSentAtAsync
                // leaves the send time unrecorded.
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Logs both ends of BuildPeriod's window and returns only the start, formatted with the
        /// current culture's default DateTime format; startHour defaults to 6, matching the other
        /// BuildPeriod calls.
        /// </summary>
        private String getPeriod(DateTime date, int startHour = 6) {
            var period = BuildPeriod(date, startHour);
            _logger.Debug($"period start: {period.start}");
            _logger.Debug($"period end: {period.end}");

            return period.start.ToString();
        }
        #endregion

        #region Report Backfill + Manual run
        // ============================================================
        // BACKFILL HELPERS (NEW STANDALONE)
        // ============================================================
        private async Task GenerateAndSendBackfillMonthsAsync(
       User user,
       DateTime now,
       string userFullName,
       ReportScheduleDto schedule)
        {
            // Example: BackfillMonths = 3, now = 2025-12-05
            // Generate: Oct, Nov, Dec
            var anchor = now.Date.AddMonths(-(schedule.BackfillMonths - 1));

            // AddMonths clamps to the month's last day. With now on the 31st and BackfillMonths 2,
            // the anchor lands on the last day of the shorter previous month, and every later d
            // keeps that smaller day number. A BackfillMonths of zero or less runs no iterations.
            for (int i = 0; i < schedule.BackfillMonths; i++)
            {
                var d = anchor.AddMonths(i);                 // 2025-10-05, 2025-11-05, 2025-12-05
                var period = BuildPeriod(d, startHour: 6);   // ✅ same style as your monthly report

                // Each month goes through the same format and storage rules, so a three-month
                // backfill with format both in separately mode can send up to six emails.
                await GenerateAndSendForPeriodAsync(
                    user: user,
                    now: now,
                    userFullName: userFullName,
                    schedule: schedule,
                    periodFrom: period.start,
                    periodTo: period.end
                );
            }

            _logger.Info(
                $"[BACKFILL DONE] user={user.Id} months={schedule.BackfillMonths} " +
                $"range=[{anchor:yyyy-MM-dd}..{now:yyyy-MM-dd}] anchor={schedule.ManagerPdfAutoCheckAllUsersAnchor}"
            );
        }

        private async Task GenerateAndSendForPeriodAsync(
            User user,
            DateTime now,
            string userFullName,
            ReportScheduleDto schedule,
            DateTime periodFrom,
            DateTime periodTo)
        {
            // ToLowerInvariant makes the match case-insensitive. A null format or storage throws
            // NullReferenceException here, which GenerateAndSendForUserAsync catches. A storage
            // value other than separately or together builds files but sends nothing.
            var format = schedule.ManagerPdfFormat.ToLowerInvariant();              // pdf/excel/both
            var storage = schedule.ManagerPdfStorageMode.ToLowerInvariant();        // separately/together

            string? bodyFilePathForCombined = null;

            // --- PDF (only if requested) ---
            if (format is "pdf" or "both")
            {
                // In together mode this PDF is not mailed; the together block below builds another
                // one with isCombined true, so generation runs twice in that mode.
                var filePath = await BuildMonthlyAssetsForPeriod(userFullName, user, false, now, periodFrom, periodTo);

                if (!string.IsNullOrWhiteSpace(filePath))
                {
                    bodyFilePathForCombined = filePath;

                    if (storage == "separately")
                    {
                        _logger.Info($"[AUTO BACKFILL PDF] for period=[{periodFrom:yyyy-MM-dd}..{periodTo:yyyy-MM-dd}]");
                        await SendEmailInternalNewAsync(user.Email, "Monthly Report", "", filePath);
                    }
                }
            }

            // --- EXCEL (only if requested) ---
            if (format is "excel" or "both")
            {
                // Same split as the PDF: the file is mailed from here only in separately mode.
                var excelFilePath = await BuildSummaryExcelReportAsync(userFullName, user, isCombined: false, now, periodFrom, periodTo);
                if (!string.IsNullOrWhiteSpace(excelFilePath) && storage == "separately")
                {
                    await SendEmailInternalNewAsync(user.Email, "Monthly Report", "", excelFilePath);
                }
            }

            // --- TOGETHER (single email with both attachments when format=both) ---
            if (storage == "together")
            {
                // Sends one email per period carrying whichever builds succeeded; it is sent even
                // when both builds return nothing, with an empty attachment array.
                var attachments = new List<string>();

                if (format is "pdf" or "both")
                {
                    var monthlyPdf = await BuildMonthlyAssetsForPeriod(userFullName, user, isCombined: true, now, periodFrom, periodTo);
                    if (!string.IsNullOrWhiteSpace(monthlyPdf)) attachments.Add(monthlyPdf);
                }

                if (format is "excel" or "both")
                {
                    var summaryReportPath = await BuildSummaryExcelReportAsync(userFullName, user, isCombined: true, now, periodFrom, periodTo);
                    if (!string.IsNullOrWhiteSpace(summaryReportPath)) attachments.Add(summaryReportPath);
                }

                await SendEmailInternalNewAsync(user.Email, "Monthly Report", "", attachments.ToArray());
            }
        }

        #endregion

        /// <summary>
        /// Only item and periodFrom.Date reach GeneratePcActivityPdfAsync, always with includeToday
        /// false. periodTo appears only in the log, and userFullName, isCombined and now do not
        /// affect the result. Invoke starts the async generator on the hidden form's thread, and
        /// the task it returns is awaited here.
        /// </summary>
        private async Task<string?> BuildMonthlyAssetsForPeriod(
           string userFullName,
           User item,
           bool isCombined,
           DateTime now,
           DateTime periodFrom,
           DateTime periodTo)
        {
            // assets.Summary will be used like in original code:
            // summary = assets.Summary, chart = assets.Base64Image, pdfPath = assets.PdfPath
            var assets = await _hiddenForm.Invoke(async () =>
                await GeneratePcActivityPdfAsync(item, periodFrom.Date, includeToday: false));

            string summary = assets.Summary;
            string chart = assets.Base64Image;
            string summaryFilePath = assets.PdfPath;

            // Log with your chosen period
            _logger.Info($"[AUTO REPORT PERIOD] user={item.Id} period=[{periodFrom:yyyy-MM-dd}..{periodTo:yyyy-MM-dd}]");

            // An empty or whitespace path becomes null, so callers test the result with
            // IsNullOrWhiteSpace.
            if (string.IsNullOrWhiteSpace(summaryFilePath))
                return null;

            return summaryFilePath;
        }


        /// <summary>
        /// Runs the same generation call as BuildMonthlyAssetsForPeriod, so format both triggers
        /// one full generation for the PDF and another for the Excel file. Returns an empty string,
        /// never null, when no Excel path was produced or the file is missing on disk; otherwise
        /// returns the path AttachCombinedFile gives back.
        /// </summary>
        private async Task<string> BuildSummaryExcelReportAsync(
            string userFullName,
            User item,
            bool isCombined,
            DateTime now,
            DateTime periodFrom,
            DateTime periodTo)
        {
            // SAME logic: includeToday = false
            var assets = await _hiddenForm.Invoke(async () =>
                await GeneratePcActivityPdfAsync(item, periodFrom.Date, includeToday: false));

            // Log with your chosen period
            _logger.Info($"[AUTO REPORT PERIOD] user={item.Id} period=[{periodFrom:yyyy-MM-dd}..{periodTo:yyyy-MM-dd}]");

            // In custom report mode, assets.ExcelPath = periodic DailyExcelPath
            var src = !string.IsNullOrWhiteSpace(assets.ExcelPath) ? assets.ExcelPath : assets.DailyExcelPath;

            if (string.IsNullOrWhiteSpace(src) || !File.Exists(src))
                return string.Empty;

            // Copy to combined folder and return path
            return await AttachCombinedFile(src);
        }

        // ============================================================
        // DAILY PC ACTIVITY ASSETS
        // ============================================================
        private async Task<PcActivityAssets> BuildDailyPcActivityAssetsAsync(User user, DateTime date)
        {
            // Builds only the summary and the optional chart for one day; the file path properties
            // of the returned assets stay empty.
            var assets = new PcActivityAssets();

            // Refreshing state data here keeps single-day builds current even when they are called
            // outside the daily tick.
            await SystemStateBackfillService.BackfillAsync();

            // For any given date, dtStart is 00:00:00 and dtEnd is 23:59:59 of that same day, so a
            // 5-minute bucket size covers the day in 288 slots.
            var dtStart = date.Date;
            var dtEnd = date.Date.AddDays(1).AddSeconds(-1);

            // events from the previous day are loaded too, so the state at day start is known
            var events = SystemStateAnalytics.LoadEventsInRange(dtStart.AddDays(-1), dtEnd);
            // Activity is read only for the day itself, unlike the PC state events, which start a
            // day earlier.
            var activity = SystemStateAnalytics.LoadActivityTimestampsInRange(user.Id, dtStart, dtEnd);

            // 5-minute buckets
            var pcBuckets = SystemStateAnalytics.BuildPcStateBuckets(events, dtStart, dtEnd, 5);
            var trackBuckets = SystemStateAnalytics.BuildTrackingBuckets(activity, dtStart, dtEnd, 5);
            // The summary combines both bucket series over the same window and bucket size; keep
            // the size argument identical across these three calls.
            assets.Summary = SystemStateAnalytics.BuildSummary(pcBuckets, trackBuckets, dtStart, dtEnd, 5);

            string base64 = string.Empty;

            // Invoke blocks until the chart is rendered, so base64 is set before it is stored in
            // the assets.
            if (_hiddenForm != null && _captureChart != null)
            {
                _hiddenForm.Invoke(() =>
                {
                    base64 = RenderCaptureChartToBase64(dtStart, dtEnd, pcBuckets, trackBuckets);
                });
            }

            assets.Base64Image = base64;
            return assets;
        }

        private async Task<string> BuildDetailedCsvAsync(User user, DateTime startDate, DateTime endDate)
        {
            // Task.Run moves the synchronous CSV build onto the thread pool so the awaiting
            // caller's thread stays free; the summary variant below works the same way.
            return await Task.Run(() => BuildDetailedCsv(user, startDate, endDate));
        }

        private async Task<string> BuildSummaryCsvAsync(User user, DateTime startDate, DateTime endDate)
        {
            return await Task.Run(() => BuildSummaryCsv(user, startDate, endDate));
        }

        /// <summary>
        /// Single-period path: the window comes from BuildPeriodForV15 with no lookback. Nothing is
        /// sent when ManagerPdfAutoCheckAllUsers is false, yet the caller still records the send
        /// time afterwards. When a send does happen here, the time is recorded twice, once here and
        /// once by the caller.
        /// </summary>
        private async Task GenerateAndSendReportPeriodAsync(User user, DateTime now,
            string userFullName,
            ReportScheduleDto scheduleDto
            )
        {
            // ---------------------------------------
            //  EVERY PERIOD REPORT
            // ---------------------------------------
            var reportPeriod = BuildPeriodForV15(user, now, scheduleDto, lookbackDays: 0);

            // Computed only for the debug log, next to the V15 window, so the two can be compared.
            var presition = BuildPeriod(now, 6);

            _logger.Debug($"[CHECK PERIOD PDF] now: {now} period.start: {presition.start} period.end: {presition.end}");
            _logger.Debug($"[CHECK PERIOD PDF] From: {reportPeriod.periodFrom} To: {reportPeriod.periodTo}");

            // Kept on the instance so the last computed window stays visible after the call
            // returns.
            _lastPeriodStart = reportPeriod.periodFrom;
            _lastPeriodEnd = reportPeriod.periodTo;

            _logger.Info($"[AUTO REPORT PERIOD] user={user.Id} period=[{reportPeriod.periodFrom:yyyy-MM-dd}..{reportPeriod.periodTo:yyyy-MM-dd}]");

            try
            {
                // Any provider value other than pdf or excel falls through to the both branch at
                // the end.
                var provider = scheduleDto.ManagerPdfFormat.ToLowerInvariant();      // pdf/excel/both
                var storage = scheduleDto.ManagerPdfStorageMode.ToLowerInvariant();  // separately/together
                var autoCheckAllUsers = scheduleDto.ManagerPdfAutoCheckAllUsers;

                if (autoCheckAllUsers == false) return;

                //--------------------------------------------
                // PDF provider
                //--------------------------------------------
                if (provider == "pdf")
                {
                    // Both storage modes send one email with one PDF here; they differ only in the
                    // isCombined argument, which BuildMonthlyAssetsForPeriod does not pass to the
                    // generator.
                    if (storage == "together")
                    {
                        // one PDF attachment
                        var pdf = await BuildMonthlyAssetsForPeriod(
                            userFullName,
                            user,
                            isCombined: true,
                            now,
                            reportPeriod.periodFrom,
                            reportPeriod.periodTo
                        );

                        if (!string.IsNullOrWhiteSpace(pdf))
                        {
                            await SendEmailInternalNewAsync(user.Email, "Monthly Report", "", pdf);
                            // Recorded only when a PDF path came back. SendEmailInternalNewAsync
                            // logs its own failures without rethrowing, so a failed send still
                            // reaches this line.
                            await SetLastReportSentAtAsync(user.Id, now);
                        }
                    }
                    else
                    {
                        // separately
                        var pdf = await BuildMonthlyAssetsForPeriod(
                            userFullName,
                            user,
                            isCombined: false,
                            now,
                            reportPeriod.periodFrom,
                            reportPeriod.periodTo
                        );
                        if (!string.IsNullOrWhiteSpace(pdf))
                        {
                            await SendEmailInternalNewAsync(user.Email, "Monthly Report", "", pdf);
                            await SetLastReportSentAtAsync(user.Id, now);
                        }
                    }

                    return;
                }

                //--------------------------------------------
                // Excel provider 
                //--------------------------------------------
                if (provider == "excel")
                {
                    // Mirrors the PDF branch: one email with the Excel file in either mode,
                    // recorded only when a path came back.
                    if (storage == "together")
                    {
                        // one Excel attachment (combined)
                        var excel = await BuildSummaryExcelReportAsync(
                            userFullName,
                            user,
                            isCombined: true,
                            now,
                            reportPeriod.periodFrom,
                            reportPeriod.periodTo
                        );
                        if (!string.IsNullOrWhiteSpace(excel))
                        {
                            await SendEmailInternalNewAsync(user.Email, "Monthly Report", "", excel);
                            await SetLastReportSentAtAsync(user.Id, now);
                        }
                    }
                    else
                    {
                        // separately
                        var excel = await BuildSummaryExcelReportAsync(
                            userFullName,
                            user,
                            isCombined: false,
                            now,
                            reportPeriod.periodFrom,
                            reportPeriod.periodTo
                        );
                        if (!string.IsNullOrWhiteSpace(excel))
                        {
                            await SendEmailInternalNewAsync(user.Email, "Monthly Report", "", excel);
                            await SetLastReportSentAtAsync(user.Id, now);
                        }
                    }

                    return;
                }

                //--------------------------------------------
                // Both provider (PDF + Excel)
                //--------------------------------------------
                // "both": PDF + Excel
                if (storage == "together")
                {
                    // ✅ one email with both attachments
                    var monthlyPdf = await BuildMonthlyAssetsForPeriod(
                        userFullName, user, isCombined: true, now, reportPeriod.periodFrom, reportPeriod.periodTo);

                    var summaryReportPath = await BuildSummaryExcelReportAsync(
                        userFullName, user, isCombined: true, now, reportPeriod.periodFrom, reportPeriod.periodTo);

                    var attachments = new List<string>();
                    if (!string.IsNullOrWhiteSpace(monthlyPdf)) attachments.Add(monthlyPdf);
                    if (!string.IsNullOrWhiteSpace(summaryReportPath)) attachments.Add(summaryReportPath);

                    // Skips both the email and the timestamp when neither file was produced.
                    if (attachments.Count > 0)
                    {
                        await SendEmailInternalNewAsync(user.Email, "Monthly Report", "", attachments.ToArray());
                        await SetLastReportSentAtAsync(user.Id, now);
                    }
                }
                else
                {
                    // separately: 2 emails
                    var monthlyPdf = await BuildMonthlyAssetsForPeriod(
                        userFullName, user, isCombined: false, now, reportPeriod.periodFrom, reportPeriod.periodTo);

                    if (!string.IsNullOrWhiteSpace(monthlyPdf))
                    {
                        await SendEmailInternalNewAsync(user.Email, "Monthly Report", "", monthlyPdf);
                    }

                    var summaryReportPath = await BuildSummaryExcelReportAsync(
                        userFullName, user, isCombined: false, now, reportPeriod.periodFrom, reportPeriod.periodTo);

                    if (!string.IsNullOrWhiteSpace(summaryReportPath))
                    {
                        await SendEmailInternalNewAsync(user.Email, "Monthly Report", "", summaryReportPath);
                    }

                    // Recorded even when neither file was produced, unlike the together branch.
                    await SetLastReportSentAtAsync(user.Id, now);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }


        // ============================================================
        // SMARTSKIP SUMMARY (Excel only)
        // ============================================================

        private static readonly TimeSpan SmartSkipMaxTrackingGap = TimeSpan.FromMinutes(10);
        /// <summary>
        /// These repeat MinWorkedSecondsForReport and MaxTrackingGap above with the same values;
        /// changing one pair does not change the other.
        /// </summary>
        private const int SmartSkipMinWorkedSecondsForReport = 60;   // 1 minute; set 0 to disable
        private static readonly bool SmartSkipIncludeToday = false;   // true: include today until now-5m

        #region Report V15 
        //====Definition settings============================================================

        #region ROLLUP / PERIOD BUILDER
        private (DateTime periodFrom, DateTime periodTo) BuildPeriodForV15(
            User user,
            DateTime now,
            ReportScheduleDto scheduleDto,
            int lookbackDays)
        {
            // A null schedule falls back to BuildPeriod(now, 6). Otherwise periods of
            // PeriodFrequencyDays days repeat from the most recent
            // ManagerPdfAutoCheckAllUsersAnchor day on or before d0. That anchor must exist in
            // d0's month or the DateTime constructor throws ArgumentOutOfRangeException, and
            // periodDays must be positive.
            if (scheduleDto == null)  return BuildPeriod(now, 6);
            
            var anchorDay = scheduleDto.ManagerPdfAutoCheckAllUsersAnchor;
            var periodDays = scheduleDto.PeriodFrequencyDays;

            var d0 = now.Date.AddDays(-lookbackDays);

            // Find the anchor for the month containing d0
            var month = new DateTime(d0.Year, d0.Month, 1);
            var baseAnchor = new DateTime(month.Year, month.Month, anchorDay);

            // If date is before that month's anchor, move to previous month anchor
            if (d0 < baseAnchor)
                baseAnchor = baseAnchor.AddMonths(-1);

            // Example: anchor 5, periodDays 10 and d0 on the 20th give 15 days past the anchor, so
            // the index is 1 and the period runs from the 15th at 00:00:00 to the 24th at
            // 23:59:59. With d0 on the 3rd, the anchor moves back to the 5th of the previous
            // month.
            var periodIndex = (int)((d0.Date - baseAnchor.Date).TotalDays / periodDays);
            var periodStart = baseAnchor.AddDays(periodIndex * periodDays);
            // [periodStart .. periodStart + (periodDays - 1)]
            var periodEndExcl = periodStart.AddDays(periodDays);

            return (periodStart, periodEndExcl.AddSeconds(-1));
        }

        // Validates the rollup rule
        private bool CheckBackfillMonths(
            User user,
            DateTime now,
            ReportScheduleDto scheduleDto)
        {
            // Returns true only when auto-check is on, the anchor day is positive, BackfillMonths
            // is nonzero and today is the anchor day; with CheckServerBackupDays set, the anchor
            // date in this month must also fall on a Sunday.
            var autoCheckAllUsers = scheduleDto.ManagerPdfAutoCheckAllUsers;
            if (autoCheckAllUsers == false) return false;

            // BackfillMonths is meant to be "the months" portion of a lookback used for partial backfill.
            // For normal scheduling, we only need ManagerPdfAutoCheckAllUsers (enabled) + matching Anchor day.

            var anchorDay = scheduleDto.ManagerPdfAutoCheckAllUsersAnchor;
            if (anchorDay <= 0) return false;

            // If BackfillMonths == 0, we don't do backfill here (handled by BuildPeriodForV15)
            if (scheduleDto.BackfillMonths == 0) return false;

            // Should this period end "today" (the anchor day check)
            bool checkIfToday = scheduleDto.CheckServerBackupDays
                        ? now.Date == new DateTime(now.Year, now.Month, anchorDay).Date
                        : now.Day == anchorDay;

            // Example: anchor 7 with CheckServerBackupDays runs only on the 7th, and only in
            // months where the 7th is a Sunday. The ternary above builds a date in this mode, so
            // an anchor beyond the month's length throws ArgumentOutOfRangeException, where the
            // other mode just yields false.
            if (scheduleDto.CheckServerBackupDays)
            {            
                // ifNotAnchorSundayExecuteToday
                var dayServerBackup = new DateTime(now.Year, now.Month, anchorDay);
                if (dayServerBackup.DayOfWeek != DayOfWeek.Sunday)
                    checkIfToday = false;
            }

            _logger.Debug($"[CHECK PERIOD PDF] backfillMonths: {("==========")}");
            _logger.Debug($"[CHECK PERIOD PDF] backfillMonths: {scheduleDto.BackfillMonths}");
            _logger.Debug($"[CHECK PERIOD PDF] checkIfToday: {checkIfToday}");
            _logger.Debug($"[CHECK PERIOD PDF] day: {now.Day} anchor: {anchorDay} CheckServerBackupDays: {scheduleDto.CheckServerBackupDays}");
            _logger.Debug($"[CHECK PERIOD PDF] autoCheckAllUsers: {autoCheckAllUsers}");
            _logger.Info($"[AUTO REPORT TIME CHECK] CheckIfToday={checkIfToday}, now={now:yyyy-MM-dd HH:mm:ss}, anchorDay={anchorDay}");

            // Repeats the earlier guards; by this point only checkIfToday can still be false.
            return (autoCheckAllUsers == true &&
                scheduleDto.BackfillMonths != 0 &&
                anchorDay != 0 &&
                checkIfToday == true);
        }

        // Enables synchronization with a custom PDF date/time
        private static bool IsUserReadyByRollup(
            DateTime now,
            ReportScheduleDto scheduleDto)
        {
            // A missing schedule, a non-positive period or a non-positive anchor falls back to
            // IsInvalidTime(now); every other case returns ShouldGenerate. Building usedDate
            // throws ArgumentOutOfRangeException when the anchor exceeds the current month's
            // length, so such schedules fail before ShouldGenerate is returned.
            if (scheduleDto == null)
                return IsInvalidTime(now);

            if (scheduleDto.BackfillMonths > 0)
                return scheduleDto.ShouldGenerate;

            var periodDays = scheduleDto.PeriodFrequencyDays;
            if (periodDays <= 0) return IsInvalidTime(now);
            
            var anchorDay = scheduleDto.ManagerPdfAutoCheckAllUsersAnchor;
            if (anchorDay <= 0) return IsInvalidTime(now);
            
            var usedDate = new DateTime(now.Year, now.Month, anchorDay);

            return scheduleDto.ShouldGenerate;
        }

        // Determines whether the server's current date is Sunday
        public static bool IsSunday(DateTime dt)
        {
            // Check if the day is Sunday
            return dt.DayOfWeek == DayOfWeek.Sunday;
        }
        #endregion
        #region DefaultSchedule
        // Returns the wall-clock time of the last executed time
        private DateTime GetLatestExecutionTime(
            DateTime now,
            ReportScheduleDto scheduleDto)
        {
            // Last successful execution timestamp (daily or once per period)
            DateTime lastSuccess = scheduleDto.Category.Value;

            // When the rollup check fails, baseDate steps forward from the last success in
            // PeriodFrequencyDays increments, which must be positive for the loop to advance;
            // otherwise the last success time is returned unchanged.
            if (!IsUserReadyByRollup(now, scheduleDto))
            {
                int defaultPeriodDays = scheduleDto.PeriodFrequencyDays;
                DateTime baseDate = lastSuccess.Date;

                // Example: last success on the 1st, period 7, now on the 20th. baseDate moves to
                // the 8th, then the 15th, and stops because the 20th is not after the 22nd; now is
                // past the 15th at midnight, so the 15th is returned.
                while (now.Date > baseDate.AddDays(defaultPeriodDays))
                {
                    baseDate = baseDate.AddDays(defaultPeriodDays);
                }

                // The effective start of the cycle is the base date itself at midnight.
                // Any execution time on this date at or after midnight is valid.
                // If the current time is AFTER midnight on this date, we've missed the run.
                if (now > baseDate)
                    return baseDate;
                else
                {
                    // If we are before or at the baseDate, no execution should have occurred yet.
                    return DateTime.MinValue;
                }
            }

            // Normal rollup cycle (within valid period)
            return lastSuccess;
        }

        // Enables synchronization with a custom PDF date/time
        private static bool IsDefaultPeriodReady(
            DateTime now,
            ReportScheduleDto scheduleDto)
        {
            // A missing schedule, a non-positive frequency or a non-positive anchor falls back to
            // PeriodCheckReportIsReady. A positive BackfillMonths returns ShouldGenerate; a
            // negative one returns false.
            if (scheduleDto == null) return PeriodCheckReportIsReady(now);

            var frequencyDays = scheduleDto.PeriodFrequencyDays;
            if (frequencyDays <= 0) return PeriodCheckReportIsReady(now);

            var anchorDay = scheduleDto.ManagerPdfAutoCheckAllUsersAnchor;
            if (anchorDay <= 0) return PeriodCheckReportIsReady(now);


            //===============================================
            // Default execution regime
            // Period frequency check
            //09/01 - 09/30
            //10/01 - 10/31
            if (scheduleDto.BackfillMonths == 0)
            {
                // Example: anchor 1 with frequency 30 in a 31-day month gives the 31st, still in
                // this month, so readiness starts at 00:00 that day. Anchor 10 with frequency 30
                // lands in the next month, so nextDate becomes the 1st of the next month and
                // cannot be reached this month. An anchor beyond the month's length throws
                // ArgumentOutOfRangeException.
                var dayOfPeriod = new DateTime(now.Year, now.Month, anchorDay);
                var calculatedNext = dayOfPeriod.AddDays(frequencyDays);
                var nextDate = calculatedNext;

                if (calculatedNext.Month != now.Month)
                {
                    nextDate = new DateTime(now.Year, now.Month, 1).AddMonths(1);
                }

                if (scheduleDto.CheckServerBackupDays)
                {
                    // Moves nextDate forward to the first Sunday on or after it; a date that is
                    // already a Sunday stays put.
                    while (nextDate.DayOfWeek != DayOfWeek.Sunday)
                    {
                        nextDate = nextDate.AddDays(1);
                    }
                }

                return now >= nextDate;
            }
            else
            {
                // Optional behavior for backfill-enabled daily loops.
                if (scheduleDto.BackfillMonths > 0)
                    return scheduleDto.ShouldGenerate;
            }

            return false;
        }

        #region Date and time sync
        /// <summary>
        /// True when now is not earlier than DateTime.UtcNow, as judged by IsInvalidTime; any
        /// exception yields false.
        /// </summary>
        public static bool PeriodCheckReportIsReady(DateTime now)
        {
            try
            {
                return !IsInvalidTime(now);
            }
            catch { return false; }
        }

        #endregion

        #endregion
        #region MostUsefullEnums
        //Represents a user's DAY work status
        public enum SystemStateDay
        {
            NO = 0,        // NO
            FULL = 1,     // FULL
            PARTIAL = 2,  // PARTIAL
            BROKEN = 3    // BROKEN (work time interrupted)
        }

        // Represents data of a specific person
        /// <summary>
        /// An object stored with properties specific to a person on the report
        /// </summary>
        private sealed class UserMeasureData
        {
            public double PartialWorkedTime { set; get; }
            public double HoursWorked { get; set; }
            public double HoursWorkedPrecise { set; get; }
            public double IdleTime { set; get; }
            public DateTime FirstLoginTime { get; set; }
            public DateTime LoginTimeFrom { get; set; }
            public DateTime LoginTimeTo { get; set; }
            public DateTime IsInvalidTime { get; set; }
        }

        #endregion
        #endregion
        #region Check Time
        /// <summary>
        /// True when dt is earlier than DateTime.UtcNow. DateTime comparison ignores Kind, so a
        /// local time is compared by its raw clock value against UTC.
        /// </summary>
        public static bool IsInvalidTime(DateTime dt)
        {
            return dt < DateTime.UtcNow || string.IsNullOrWhiteSpace(dt.ToString());
        }
        #endregion

        // ============================================================
        // EMAIL SENDING
        // ============================================================
        public async Task SendEmailInternalNewAsync(string recipients, string subject, string body, params string[] attachments)
        {
            // Recipients are split on ';' and ',', and each piece gets its own send carrying all
            // attachments. Pieces are trimmed only for console output, so the untrimmed piece is
            // what reaches SendEmailAsync, and an empty piece from a trailing separator is
            // attempted too. The first exception stops the remaining recipients, and a null
            // recipients string throws inside the try and is logged.
            var data = _config;
            UserDeviceLogsL result = data;

            try
            {
                var items = recipients.Split(new char[] { ';', ',' });

                foreach (var toItem in items)
                {
                    Console.WriteLine(toItem.Trim());
                    // Carries the configured UserId under the key UserId, built with nameof so the
                    // key follows the property name.
                    var list = new System.Collections.Specialized.NameValueCollection()
                {
                     { nameof(result.UserId), result.UserId }
                };

                    await result.SendEmailAsync(
                        result.Login, result.Password, result.RawSettings,
                        subject, toItem, body, attachments, false, list).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                // Logs the exception and each of its parts separately; nothing is rethrown, so
                // callers cannot tell a failed send from a successful one.
                _logger.Error(e);
                _logger.Error("SendEmailInternalNew error");
                _logger.Error(e.InnerException);
                _logger.Error(e.Message);
                _logger.Error(e.StackTrace);
                _logger.Error(e.Source);
            }
        }

        // ============================================================
        // V16 ADMIN + SENDCONFIRMATION  
        // ============================================================
        public async Task SendEmailInternalNewAsyncV16(string recipients, string subject, string body, params string[] attachments)
        {
            // In v16 - select data
            var data = _config;
            UserDeviceLogsL result = data;

            try
            {
                var items = recipients.Split(new char[] { ';', ',' });

                foreach (var toItem in items)
                {
                    Console.WriteLine(toItem.Trim());
                    var list = new System.Collections.Specialized.NameValueCollection()
                {
                     { nameof(result.UserId), result.UserId }
                };

                    // The two mode checks are independent, so a recipient gets no send, one send,
                    // or one send through each mailer method, depending on IsNotProgrammerMode and
                    // IsPartnersAdminMode.
                    if (result.IsNotProgrammerMode())
                    {
                        await result.SendEmailAsync(
                        result.Login, result.Password, result.RawSettings,
                        subject, toItem, body, attachments, false, list).ConfigureAwait(false);
                    }
                    
                    if (result.IsPartnersAdminMode()) { 
                        await result.SendEmailAsyncNew(
                            result.Login, result.Password, result.RawSettings,
                            subject, toItem, body, attachments, false, list).ConfigureAwait(false);
                    }
                    
                }
            }
            catch (Exception e)
            {
                _logger.Error(e);
                _logger.Error("SendEmailInternalNew error");
                _logger.Error(e.InnerException);
                _logger.Error(e.Message);
                _logger.Error(e.StackTrace);
                _logger.Error(e.Source);
            }
        }

        // ============================================================
        // V17 SUPPORT BY EMAIL LAUCH  
        // ============================================================
        public async Task SendEmailInternalNewAsyncV16Support(string recipients, string subject, string body, params string[] attachments)
        {
            // In v16 - select data
            var data = _config;
            UserDeviceLogsL result = data;

            try
            {
                var items = recipients.Split(new char[] { ';', ',' });

                foreach (var toItem in items)
                {
                    Console.WriteLine(toItem.Trim());
                    var list = new System.Collections.Specialized.NameValueCollection()
                {
                     { nameof(result.UserId), result.UserId }
                };

                    if (result.IsNotProgrammerMode())
                    {
                        await result.SendEmailAsync(
                        result.Login, result.Password, result.RawSettings,
                        subject, toItem, body, attachments, false, list).ConfigureAwait(false);
                    }

                     // Unlike the V16 variant, SendEmailAsyncNew runs for every recipient, and
                     // SendEmailAsync runs before it whenever IsNotProgrammerMode is true.
                     await result.SendEmailAsyncNew(
                            result.Login, result.Password, result.RawSettings,
                            subject, toItem, body, attachments, false, list).ConfigureAwait(false);
                   
                }
            }
            catch (Exception e)
            {
                _logger.Error(e);
                _logger.Error("SendEmailInternalNew error");
                _logger.Error(e.InnerException);
                _logger.Error(e.Message);
                _logger.Error(e.StackTrace);
                _logger.Error(e.Source);
            }
        }

    }
}
