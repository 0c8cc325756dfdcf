using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.EntityFrameworkCore;
using NLog;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    /// <summary>
    /// Background orchestration helper that produces and sends weekly/monthly activity
    /// reports to WorkHour plan users. Renders a hidden chart, hosted on an invisible form,
    /// for the summary image embedded in the email.
    /// </summary>
    public partial class AutomaticReportSender
    {
        /// <summary>
        /// Shared by every instance; used by both the batch run and chart rendering.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Prepares the automatic weekly/monthly report batch for WorkHour users and logs the batch totals.
        /// </summary>
        /// <param name="forceSend">Value for the force send parameter when calling this method.</param>
        /// <param name="batchId">Batch Id to resend each historical batch as one email or omit for a new batch.</param>
        public async Task SendAutomaticWeekMonthReportsForWorkhourUsersAsync(bool forceSend = false, Guid? batchId = null)
        {

            // Empty batch email detection counters
            var workHourUserCount = 0;
            // Counts each distinct file path once across the whole batch, not once per recipient.
            var totalFileAttachmentCount = 0;
            // Sums sizes only for counted paths that still exist on disk when counted.
            var totalAttachmentSizeBytes = 0L;
            // Paths already counted. A file shared by several recipients adds to the totals only
            // the first time.
            var sentAttachmentPaths = new System.Collections.Generic.HashSet<string>();
            var allFileTypeAttachments = new System.Collections.Generic.List<FileTypeAttachment>();
            // The outer catch logs and swallows every failure, so callers never see an exception
            // from this method.
            try
            {
                // Ensure email job table exists
                await ucApplication.Instance.ucCustomDbContextObj.Database.EnsureCreatedAsync();

                var timeZone = staticEnvironmentVariable.TimeZone;
                // The timezone value is passed as minutes, and "today" is the local date of the
                // report.
                var today = MetricsCalculationService.GetCurrentDateTimeWithTimeZoneInfo(totalMinutes: timeZone);

                // The flag is refreshed before staging so this run reads its current value.
                await staticFeatureFlagLoader.RefreshOnFeatureFlagAsync(CoreFeatureFlag.EmailSendRecordAuditTable);

                // Generate the shared batch id up-front so every record of this run is stamped with it.
                if (batchId == null || batchId == Guid.Empty)
                {
                    // A null or empty id both start a new batch. A supplied id restamps that
                    // historical batch.
                    batchId = Guid.NewGuid();
                }

                // ====================================================== GENERATE SUMMARY REPORT BATCH ======================================================
                var failedAssetCountForBatchLog = 0;
                // Keeps at most five examples so the warning line stays short however many files
                // are missing.
                var failedAssetSamples = new System.Collections.Generic.List<string>();
                try
                {
                    // Local time with a two-digit year, 12 characters, for example 240307143005
                    // for 7 Mar 2024 14:30:05.
                    var batchTs = DateTime.Now.ToString("yyMMddHHmmss");

                    // Week and year are taken from the same "today", so both name parts describe
                    // one date.
                    var weekNumberForBatchName = MetricsCalculationService.GetWeekNumberForDate(today);
                    var yearForBatchName = today.Year;

                    // Enumerate WorkHourPlan users + admins via the cache service.
                    var distinctUserRecordsForBatch = await WorkHourReportGenerationCacheService.GetEligibleWorkHourReportRecipientsAsync();

                    // Collected in memory and saved in one call after the loop. If an exception
                    // hits mid-loop, nothing is saved.
                    var stagedReportsForPreparationLog = new System.Collections.Generic.List<StagedReport>();

                    // Every eligible recipient is staged, even with no attachment, so the batch
                    // count matches the recipient list.
                    foreach (var user in distinctUserRecordsForBatch)
                    {
                        var recipient = user.EmailRecipient;
                        // The settings object is changed in place. The defaults below stay on it
                        // for later readers.
                        var setting = user.Settings;
                        // Per-field normalization so directly assigned settings still use the shared report content defaults.
                        if (string.IsNullOrWhiteSpace(setting.MailSubject))
                        {
                            // Blank or whitespace-only subjects fall back to the shared default,
                            // the same as the record normalizer.
                            setting.MailSubject = EmailSendRecordNormalizer.DefaultMailSubject;
                        }

                        if (string.IsNullOrWhiteSpace(setting.MailBody))
                        {
                            setting.MailBody = EmailSendRecordNormalizer.DefaultMailBody;
                        }

                        if (string.IsNullOrWhiteSpace(setting.SummaryReportHTMLContent))
                        {
                            setting.SummaryReportHTMLContent = EmailSendRecordNormalizer.DefaultSummaryReportHtmlContent;
                        }

                        // Prepare attachments per user (PDF only).
                        var fileTypeAttachments = new FileTypeAttachment();
                        // Labels and paths whose existence is checked again after staging, for the
                        // missing-asset warning.
                        var assetPathsToCheckForBatchLog = new System.Collections.Generic.List<(string Label, string? Path)>();

                        // With the toggle on, the user keeps an empty attachment set and no PDF is
                        // prepared.
                        if (!FeatureFlags.ReportPdfAttachmentToggle)
                        {
                            fileTypeAttachments = await WorkHourReportPrepService.PrepAttachments(batchId: (Guid)batchId, userId: recipient.UserId, batchBatchTs: batchTs, weekNumberForBatchName: weekNumberForBatchName, yearForBatchName: yearForBatchName);
                        }
                        // Golden path file selection (primary report file, then the fallback).
                        {
                            // Settings are passed as null, so directory and file names come from
                            // user and batch alone.
                            var (reportBaseNameForLog, reportDirectoryForLog) = await WorkHourReportGenerationFileService.EnsureReportDirectoryAsync(recipient.UserId, batchId.Value, setting: null);
                            var additionalFileForLog = await WorkHourReportGenerationFileService.GetAdditionalFilePath(recipient.UserId, setting: null);
                            var (primaryForLog, fallbackForLog) = WorkHourReportGenerationFileService.GetReportFilePaths(reportBaseNameForLog, additionalFileForLog, reportDirectoryForLog);
                            // Prefers the primary report file, then the fallback. If neither
                            // exists, nothing is added for checking.
                            string? selectedPathForLog = File.Exists(primaryForLog) ? primaryForLog : (File.Exists(fallbackForLog) ? fallbackForLog : null);
                            if (selectedPathForLog != null)
                            {
                                assetPathsToCheckForBatchLog.Add(("WorkHourReport", selectedPathForLog));
                            }
                        }

                        // Preview-only attachments must not count as actionable empty-batch work, match empty subject/body,
                        // make the activity section look non-empty, or violate the PDF-only rule at send time.
                        //
                        // Order matters: ApplyConfiguredExtensions nulls Pdf when PdfTypeSelected is false.
                        setting.ApplyConfiguredExtensions(fileTypeAttachments);
                        // Must run after ApplyConfiguredExtensions, which may already have nulled
                        // the PDF.
                        setting.KeepConfiguredPdfOnly(fileTypeAttachments);
                        // Computed after the filters, so it reflects only what can still ship.
                        bool hasMeaningfulFileAttachments = FileAttachmentSelection.IsMeaningfulFileAttachment(fileTypeAttachments.Pdf);


                        // No skip!
                        // Batch must include every WorkHour recipient for count parity with the search tab.
                        // Representative path + missing PDF are surfaced in the batch audit row for local debugging.


                        // Persist StagedReport for this user's batch (no ScheduledTime / NextRunTime)
                        var stagedReport = new StagedReport
                        {
                            UserEmail = recipient.UserEmail,
                            WorkHourUserId = recipient.WorkHourUserId,
                            UserId = recipient.UserId,
                            IsAdmin = recipient.IsAdmin,
                            Subject = setting.MailSubject,
                            Body = setting.MailBody,
                            BatchId = batchId.Value,
                            Location = "Server",
                            FilePath = fileTypeAttachments.Pdf?.FilenameWithPath,
                            ReportRecipients = recipient.ReportRecipients,
                            EmailSendingSchedulerSetting = setting,
                            FileTypeAttachments = fileTypeAttachments
                        };

                        // Added before the asset and size checks, so a recipient is staged even
                        // when their files are missing.
                        stagedReportsForPreparationLog.Add(stagedReport);
                        foreach (var asset in assetPathsToCheckForBatchLog)
                        {
                            // Blank paths are not counted as missing. Only a named file that is
                            // absent counts.
                            if (!string.IsNullOrWhiteSpace(asset.Path) && !File.Exists(asset.Path))
                            {
                                failedAssetCountForBatchLog++;
                                // Bounds the sample list at five while the count itself keeps
                                // growing.
                                if (failedAssetSamples.Count < 5)
                                {
                                    failedAssetSamples.Add($"{asset.Label}:{asset.Path}");
                                }
                            }
                        }

                        // Count only attachments that will actually ship as email files (same rules as EmailSendRecord mapping).
                        var countedPathsForTotals = new System.Collections.Generic.List<string>();
                        // Only the PDF can contribute a counted path, and at most one per
                        // recipient.
                        AppendCountedAttachmentPath(countedPathsForTotals, fileTypeAttachments.Pdf, hasMeaningfulFileAttachments);
                        foreach (var countedPath in countedPathsForTotals)
                        {
                            // HashSet.Add returns false for a path already seen, so duplicates
                            // skip both count and size.
                            if (!sentAttachmentPaths.Add(countedPath))
                            {
                                continue;
                            }

                            totalFileAttachmentCount++;
                            // The count still rises for a path that does not exist, but its size
                            // adds nothing.
                            if (File.Exists(countedPath))
                            {
                                totalAttachmentSizeBytes += new FileInfo(countedPath).Length;
                            }
                        }

                        // Audit the attachment file type paths of the StagedReport row (not just the representative).
                        allFileTypeAttachments.Add(stagedReport.FileTypeAttachments);
                        // Counts every recipient processed, including those with no attachment.
                        workHourUserCount++;
                    }

                    // Runs only if the whole loop finished. If it throws, the catch below logs and
                    // the batch audit still runs.
                    await WorkHourReportGenerationService.SaveStagedReportsAsync(stagedReportsForPreparationLog);

                    // Trigger proactive retry for any missing media (graphs/pies) from the Preparation Phase coverage report
                    await WorkHourReportGenerationService.SendMissingMediaFromRedis(batchId);
                }
                catch (Exception ex)
                {
                    // Deliberately not rethrown, so the audit and totals below are still logged
                    // with partial counters.
                    Logger.Error($"Failed to save preparation-phase StagedReports batch: {ex.Message}");
                }

                // Official batch audit when no records were prepared for this batch (historic or direct caller).
                {
                    // Reads stored records for this batch without tracking. Zero means nothing was
                    // prepared under this id.
                    var preparedBatchCount = await ucApplication.Instance.ucCustomDbContextObj.EmailSendRecords.AsNoTracking().CountAsync(x => x.BatchId == batchId);
                    if (preparedBatchCount == 0)
                    {
                        // Reads the cached historical records for this batch, only to report them
                        // in the not-sent log.
                        var normalizedBatchRecordsForPreparationLog = HistoricalResponseCsvService.GetFromWebsiteViewModelCache((Guid)batchId);

                        Logger.Info(
                            $"NOT SENT: Weekly Reports, because all UserReports & files empty (historic path, "
                            + $"batchId={batchId}, records={normalizedBatchRecordsForPreparationLog.Count})"
                            + $"\r\n" + AutomationReportPathLogging.BuildAttachmentsLinesForNotSentLog(normalizedBatchRecordsForPreparationLog));
                    }
                }

                // Batch totals
                Logger.Info($"Weekly Reports Sent: Total emails queued for WorkHourUserCount={workHourUserCount}"
                + $" | Total attachments:{totalFileAttachmentCount}"
                + $" | TotalAttachmentSizeBytes:{totalAttachmentSizeBytes}"
                + $"\r\n" + AutomationReportPathLogging.BuildAttachmentsLinesForSentLog(allFileTypeAttachments));
                // The warning appears only when at least one named file was absent during staging.
                if (failedAssetCountForBatchLog > 0)
                {
                    Logger.Warn($"Weekly report batch has missing generated assets. MissingAssetCount={failedAssetCountForBatchLog}. Sample={string.Join("; ", failedAssetSamples)}");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error in SendAutomaticWeekMonthReportsForWorkhourUsers: {ex.Message}");
            }
        }

        /// <summary>
        /// Appends a path only when the attachment record proves a real file will be sent.
        /// Preview-only rows must not inflate or deflate batch-audit totals.
        /// </summary>
        private static void AppendCountedAttachmentPath(System.Collections.Generic.List<string> paths, PluginCFG? attachment, bool hasMeaningfulFileAttachments)
        {
            // Non-meaningful (preview-only) attachments never add a path.
            if (!FileAttachmentSelection.IsMeaningfulFileAttachment(attachment)) return;

            // Malformed rows (PdfTypeSelected without a path) must not count when siblings carry the real file.
            if (string.IsNullOrWhiteSpace(attachment!.FilenameWithPath) && hasMeaningfulFileAttachments)
            {
                // A meaningful row with a blank path is skipped when the recipient has a
                // meaningful attachment, so the totals are not skewed.
                return;
            }

            if (!string.IsNullOrWhiteSpace(attachment.FilenameWithPath))
            {
                // Only a non-blank path is ever added, so the counters never receive empty keys.
                paths.Add(attachment.FilenameWithPath);
            }
        }

        /// <summary>
        /// Renders a horizontal bar chart snapshot of weekly or monthly WorkHour
        /// activity for the supplied plan user. Used as an inline image inside
        /// the automatic summary email when the user has chart graphs enabled.
        /// </summary>
        /// <param name="userId">Target WorkHour user whose activity is charted.</param>
        /// <param name="emailType">Summary period selector, "Weekly" or "Monthly".</param>
        /// <returns>Filesystem path that <c>Chart.SaveImage</c> wrote to.</returns>
        public async Task<string> GenerateChartImageAsync(int userId, string emailType)
        {
            var timeZone = staticEnvironmentVariable.TimeZone;
            var today = MetricsCalculationService.GetCurrentDateTimeWithTimeZoneInfo(totalMinutes: timeZone);
            var weekNumber = MetricsCalculationService.GetWeekNumberForDate(today);
            // The year shown in the chart title comes from the environment, not from "today".
            var yearNumber = staticEnvironmentVariable.YearNumber;
            DateTime startDate = DateTime.UtcNow;
            DateTime endDate = DateTime.UtcNow;

            // The lambda assigns the captured start and end dates. Their values are only read
            // after the await.
            await Task.Run(() =>
            {
                if (emailType == "Monthly")
                {
                    // The month starts at midnight on the 1st. Example: today 15 Mar 10:00 gives a
                    // start of 1 Mar 00:00.
                    startDate = new DateTime(today.Year, today.Month, 1);
                    // One day on, minus one hour and one second. Example: 15 Mar 10:00 gives 16
                    // Mar 08:59:59.
                    endDate = today.AddSeconds(-1).AddDays(1).AddHours(-1);
                }
                else if (emailType == "Weekly")
                {
                    // DayOfWeek has Sunday as 0, so this lands on the past Sunday with today's
                    // time of day. Example: Wed 13 Mar 10:00 gives Sun 10 Mar 10:00.
                    startDate = today.AddDays(-(int)today.DayOfWeek);
                    // Seven days later, minus one second and one hour. Example: Sun 10 Mar 10:00
                    // gives Sun 17 Mar 08:59:59.
                    endDate = startDate.AddDays(7).AddSeconds(-1).AddHours(-1);
                }
                else
                {
                    // Any other type covers 1 January to one hour and one second before now.
                    endDate = today.AddSeconds(-1).AddHours(-1);
                    startDate = new DateTime(today.Year, 1, 1);
                }
            });

            var rules = new List<RulesBroken>();
            // Fills the rules list for the period. It may stay empty.
            await ApplicationUserCloneService.ApplyServingPeriodCapsIfOrganizationUserAsync(userId, startDate, endDate, rules);
            // The mean of rule minutes, and 0 when no rules apply, so an empty list never makes
            // Average throw.
            var userAllocatedTimeMinutes = rules.Any() ? rules.Average(x => x.Minutes) : 0;

            var usage = await getWorkHourPlanStatus(userId);

            var ActivityPerUserDevice =
                await ucApplication.Instance.ucCustomDbContextObj.AppUserCurrentUsageDayWises.Where(x => x.UserId == userId)
                    .ToListAsync();
            var plan = await ucApplication.Instance.ucCustomDbContextObj.Users.Where(x => x.Id == userId)
                .FirstOrDefaultAsync();
            var websiteDomainGraphs = new List<ApplicationDailyMetrix>();
            var applicationGraphs = new List<ApplicationDailyMetrix>();
            await ucDevice.GetGraphsByApplicaitonOrDomain(startDate, endDate, rules, ActivityPerUserDevice, plan, websiteDomainGraphs, applicationGraphs);

            var tableLabel = "Rule";
            // WEBSITES is tested first, so a value containing both words labels as "Web".
            if (usage.Contains("WEBSITES")) tableLabel = "Web";
            else if (usage.Contains("APPLICATION")) tableLabel = "App";


            // Example: 135 minutes gives 2 hours here and 15 minutes below. The title reads " 2
            // Hour(s),  … Minutes".
            var differenceMinutesInHours = (int)(userAllocatedTimeMinutes / 60);
            // Each part of the title is shown only when it is non-zero. At 0 minutes the duration
            // is empty.
            var differenceMinutesInMinutesDisabled = userAllocatedTimeMinutes % 60;
            var differenceMinutesInMinutes = TimeSpanExtension
                .CalulateTimeSpan(userAllocatedTimeMinutes % 60)
                .ToDurationFormatHoursString();
            var durationFormat =
                $"{(differenceMinutesInHours > 0 ? " " + differenceMinutesInHours + " Hour(s), " : "")}{(differenceMinutesInMinutesDisabled > 0 ? " " + differenceMinutesInMinutes + " Minutes" : "")}";


            // A missing user yields null, which concatenates as an empty name in the title.
            var userName = (from c in ucApplication.Instance.ucCustomDbContextObj.Users
                where c.Id == userId
                select c.UserIdent).FirstOrDefault();
            var displayText = "Chart - " + userName + " - " + tableLabel + " - " + yearNumber + " - " + emailType +
                              " - " + startDate.ToString("dd/MM/yyyy hh:mm tt") + " - " +
                              endDate.ToString("dd/MM/yyyy hh:mm tt") + " - " + durationFormat;


            // A reused chart keeps its legend but drops all series, so no bars from the previous
            // user remain.
            if (_captureChart != null)
            {
                // Attachment rendering needs to match the Analysis UI chart:
                // same docking, same metric bars, and no extra metric the UI hides.
                _captureChart.Legends[0].Docking = Docking.Top;
                _captureChart.Legends[0].Title = displayText;
                _captureChart.Series.Clear();
            }

            // Create chart if not already created
            if (_captureChart == null)
            {
                // This branch runs only when CreateHiddenChart has not built the chart. This chart
                // is never hosted on the form.
                _captureChart = new Chart();
                _captureChart.Series.Clear();
                _captureChart.ApplyPaletteColors();

                this._captureChart.Legends.Clear();

                this._captureChart.Legends.Add(new Legend
                {
                    Docking = Docking.Top,
                    TitleSeparator = LegendSeparatorStyle.Line,
                    TitleSeparatorColor = System.Drawing.Color.FromArgb(59, 130, 246),
                    TitleAlignment = System.Drawing.StringAlignment.Center,
                    TitleFont = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold),
                    TitleForeColor = System.Drawing.Color.FromArgb(59, 130, 246),
                    IsDockedInsideChartArea = false,
                    Title = displayText
                });



            }

            // Reassert chart background and font colors every cycle (cheap, idempotent)
            // so the image always shows the app's ChartBackground and chart text colors.
            if (_captureChart.ChartAreas.Count == 0) _captureChart.ChartAreas.Add(new ChartArea("ChartArea1"));
            _captureChart.BackColor = ChartColorPalette.ChartBackground;
            // Legend text is derived from the background each call, so it stays readable when the
            // palette changes.
            _captureChart.Legends[0].ForeColor = ToolbarItemAccessibility.ContrastingColor(_captureChart.BackColor);
            // Grid lines, tick marks and axis labels follow the legend text color.
            _captureChart.ChartAreas[0].AxisX.MajorGrid.LineColor = _captureChart.Legends[0].ForeColor;
            _captureChart.ChartAreas[0].AxisX.MajorTickMark.LineColor = _captureChart.Legends[0].ForeColor;
            _captureChart.ChartAreas[0].AxisX.LineColor = _captureChart.Legends[0].ForeColor;
            _captureChart.ChartAreas[0].AxisX.LabelStyle.ForeColor = _captureChart.Legends[0].ForeColor;
            _captureChart.ChartAreas[0].AxisY.LabelStyle.ForeColor = _captureChart.Legends[0].ForeColor;

            // Choose series list based on usage type
            var graphsToUse = usage.Contains("WEBSITES") ? websiteDomainGraphs : applicationGraphs;

            // Build X-axis labels from graph names
            var graphNames = graphsToUse.Select(g => g.Name).ToArray();

            // Compress bars to look like WorkHour's time-tracking strip
            _captureChart.ChartAreas[0].AxisX.Interval = 1;
            // With one label per unit, the last bar's label is kept too.
            _captureChart.ChartAreas[0].AxisX.LabelStyle.IsEndLabelVisible = true;
            // Angled labels make multi-hour names visibly overflow,
            // and angled MajorGridLines intersecting tall bars cause the grid to look broken.
            _captureChart.ChartAreas[0].AxisX.LabelStyle.Angle = 0;
            _captureChart.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
            _captureChart.ChartAreas[0].AxisX.MajorTickMark.Enabled = false;
            // Half-unit padding centres each bar on an integer slot. Example: 3 graphs span 0.5 to
            // 3.5.
            _captureChart.ChartAreas[0].AxisX.Minimum = 0.5;
            _captureChart.ChartAreas[0].AxisX.Maximum = graphsToUse.Count + 0.5;
            // Open headroom above the tallest bar so the per-bar duration label isn't clipped
            _captureChart.ChartAreas[0].AxisY.Maximum = 1.25;
            // Value labels sit on the bars, so the Y axis scale is hidden.
            _captureChart.ChartAreas[0].AxisY.LabelStyle.Enabled = false;
            _captureChart.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
            _captureChart.ChartAreas[0].AxisY.MajorTickMark.Enabled = false;

            // Create one series per graph, named exactly as the Analysis UI expects
            for (int graphIndex = 0; graphIndex < graphsToUse.Count; graphIndex++)
            {
                var graph = graphsToUse[graphIndex];

                // Parentheses are removed from names. Names that differ only by parentheses share
                // one series.
                var seriesName = graph.Name.Replace("(", "").Replace(")", "");
                // Reuse an existing series; only create a new one if this is the first time we've seen this name.

                var series = _captureChart.Series.FindByName(seriesName);
                if (series == null)
                {
                    series = new Series(seriesName);
                    _captureChart.Series.Add(series);

                    series.ChartType = SeriesChartType.StackedBar;
                    series.IsValueShownAsLabel = false;
                    series.ChartArea = "ChartArea1";
                    // The bind member is set, but points are added directly below, so no data
                    // source is read.
                    series.XValueMember = "URL";

                    series.LabelForeColor = System.Drawing.Color.White;
                    series.Font = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Bold);

                    // Example: "use_light_blue" becomes "light blue" before the colour lookup by
                    // name.
                    var barColor = graph.ColorName
                        .Replace("use_", "")
                        .Replace("_", " ");
                    series.Color = System.Drawing.Color.FromName(barColor);

                    series.BackSecondaryColor = System.Drawing.Color.FromName(ConfigPluginHelperLogic.EnabledBlueDarker);
                }

                // AddY returns the new point's index, which is used to fetch and label that point.
                var dp = series.Points[series.Points.AddY(graph.Percentage)];
                dp.AxisLabel = graphNames[graphIndex];
                // DataPoint.ToolTip and the label both display the metric. Keep one source of
                // truth. DecimalFormat round-trips into TimeSpan's invariant
                // day-hour-minute-second parser (M:S would be read as days:hours).
                dp.ToolTip = TimeSpanExtension
                    .CalulateTimeSpan(graph.Percentage, 0, "M")
                    .ToDecimalFormatDayHourMinSecString();
                // Label and tooltip share one string, so both always show the same value.
                dp.Label = dp.ToolTip;
                // Stores the minute value to four decimals. Example: 90 seconds gives "1.5000".
                dp.Tag = ucTimeClock.CalculateTimeSpanMinutes(dp.ToolTip).ToString("0.0000");
            }

            // Save the chart image to the shared graph path, overwriting any previous image.
            string path = FilteredWorkHourActivities.LINQtoSQLRULESWORKHOUR_GRAPH;
            // Every call writes the same file, so a caller must use the image before the next
            // render replaces it.
            _captureChart.SaveImage(path, System.Drawing.Imaging.ImageFormat.Jpeg);

            // Returns the fixed shared path, not a per-user one.
            return path;
        }


        private static void RemoveDisabledSeries(Chart chart, bool seriesEnabled, string seriesName)
        {
            // Only a disabled series with a non-blank name is removed. A name not found is
            // ignored.
            if (seriesEnabled) return;
            if (string.IsNullOrWhiteSpace(seriesName)) return;
            var series = chart.Series.FindByName(seriesName);
            if (series != null) chart.Series.Remove(series);
        }


        /// <summary>
        /// Resolves the plan usage category that drives the inline activity chart
        /// from the user's saved plan settings, falling back to the WORKHOUR default.
        /// </summary>
        public async Task<string> getWorkHourPlanStatus(int UserId)
        {
            // Returned unchanged when the user row is missing.
            var usage = FilteredWorkHourActivities.LINQtoSQLRULESWORKHOUR;

            // getWorkHourPlanStatus calls during batch preparation must see the user's saved toggles.
            await OneLimit.Services.PlanSettingsFilterCache.EnsureLoadedAsync();

            // The user row supplies only FilteredUsageType. The other flags come from the cache.
            var systemPlan = ucApplication.Instance.ucCustomDbContextObj.Users
                .Where(u => u.Id == UserId).FirstOrDefault();

            // The raw flags come straight from the users row (bypassing field-mask filtering);
            // UsageType comes from FilteredUsageType.
            var raw = OneLimit.Services.PlanSettingsFilterCache.GetRawUserFlags(UserId);
            // A user missing from the cache gets every flag set to false.
            var flags = new OneLimit.Services.PlanSettingsFlags
            {
                UsageType = false, // unused by Resolve() (FilteredUsageType decides LINQ vs WORKHOUR)
                TrackingType = raw?.TrackingType ?? false,
                FilteringType = raw?.FilteringType ?? false,
                ViolationEmailActivity = raw?.ViolationEmailActivity ?? false,
                MonitoringType = raw?.MonitoringType ?? false,
                ControlType = raw?.ControlType ?? false
            };

            if (systemPlan != null)
            {
                // Only a found user overrides the default usage.
                usage = OneLimit.Services.PlanSettingsFilterCache.Resolve(systemPlan.FilteredUsageType, flags);
            }

            return usage;
        }

        /// <summary>
        /// Builds the invisible 1×1 chart hosted inside an off-screen form. The chart
        /// holds Series objects that <c>GenerateChartImageAsync</c> re-uses to render
        /// the inline activity bar chart for each automatic email.
        /// </summary>
        public void CreateHiddenChart()
        {
            // Create hidden chart
            _captureChart = new Chart
            {
                Size = new System.Drawing.Size(1, 1),
                Visible = true,
            };
            // The whole chart is rebuilt here, replacing any chart and series from earlier
            // renders.
            _captureChart.Series.Clear();
            _captureChart.ApplyPaletteColors();

            this._captureChart.Legends.Clear();
            // One legend is always present, which GenerateChartImageAsync relies on when it
            // indexes Legends[0].
            this._captureChart.Legends.Add(new Legend
            {
                Docking = Docking.Top,
                TitleSeparator = LegendSeparatorStyle.Line,
                TitleSeparatorColor = System.Drawing.Color.FromArgb(59, 130, 246),
                TitleAlignment = System.Drawing.StringAlignment.Center,
                TitleFont = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold),
                TitleForeColor = System.Drawing.Color.FromArgb(59, 130, 246),
                IsDockedInsideChartArea = false
            });

            // Create hidden form
            _hiddenForm = new Form
            {
                ShowInTaskbar = false,
                WindowState = FormWindowState.Minimized,
                SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide,
                StartPosition = FormStartPosition.Manual,
                Location = new System.Drawing.Point(0, 0),
                Size = new System.Drawing.Size(0, 0),
                BackColor = ChartColorPalette.ChartBackground,
                ForeColor = ToolbarItemAccessibility.ContrastingColor(ChartColorPalette.ChartBackground)
            };

            // Add chart to form
            _hiddenForm.Controls.Add(_captureChart);
        }
    }
}
