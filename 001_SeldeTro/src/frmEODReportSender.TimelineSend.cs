using Syncfusion.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Mail;
using System.Security.Principal;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using Point = System.Drawing.Point;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Sends Attachments based on input
        /// </summary>
        /// <returns>Blank Response on success or exception details on failure</returns>
        public async Task<string> SendEODReportAsync(
                                            User user,
                                            DateTime date,
                                            string outputFolder = null)
        {
            // Both ends use the date with its time removed, so the report always covers one
            // calendar day.
            DateTime startDate = date.Date;
            DateTime endDate = date.Date;

            // The chart and the asset preparation are started together and awaited separately, so
            // both run while the other is pending.
            var activeChartTask = GenerateUsageSummaryChartOnUIThread(user
                                                            , startDate
                                                            , endDate);

            // Build asset paths
            var assetTask = PrepareActivityAssetsAsync(user, date, outputFolder);

            try
            {
                string? chartImagePath = await activeChartTask;

                // A null or empty path means no chart was produced, and the report is not sent
                // without it.
                if (string.IsNullOrEmpty(chartImagePath))
                {
                    Logger.Error($"Failed to generate chart for EOD for '{user.FullName}'");
                    return "Failed to generate or save chart for EOD report.";
                }

                // Prepare email
                string subject = $"EOD Report - {user.FullName} - {startDate:yyyy-MM-dd}";
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<html><body>");
                sb.AppendLine($"<h2>EOD Report for {user.FullName}</h2>");
                sb.AppendLine($"<p>This report summarizes activities from <b>{startDate.ToString("yyyy-MM-dd")}</b> to <b>{endDate.ToString("yyyy-MM-dd")}</b>.</p>");
                // Reference the embedded image using cid:
                // The image will be sent as an attachment and referenced by its ContentId
                sb.AppendLine($"<img src=\"cid:{ActiveTimeChartHelper.TIME_SUMMARY_CHART_CONTENT_ID}\" alt=\"Usage Summary Chart\" />");
                sb.AppendLine("<p>This chart shows categorized screen time.</p>");
                sb.AppendLine("</body></html>");
                string htmlBody = sb.ToString();

                // Load credentials from config for security
                string mailserver = Config.Read("mailserver");
                string username = Config.Read("username");
                string password = Config.Read("password");
                string domain = Config.Read("domain");
                string sslenable = Config.Read("sslenable");
                string port = Config.Read("port");

                #region "BEGIN `PrepareActivityAssetsAsync`"

                // keep the rest of the UI thread responsive while waiting for the asset prep to finish
                var assets = await assetTask;

                //override `receivers` with the combined list
                string receivers;
                // The report owner always comes first; the copy list is appended only when it has
                // entries, separated by semicolons.
                if(assets.cc.Any()) receivers = string.Join(";", new[] { createdby }.Concat(assets.cc));
                else receivers = createdby; // Recipient email address

                #endregion   

                List<string> attachmentPaths;
                try
                {
                    // Only attach a few useful assets
                    attachmentPaths = new List<string>
                {
                    chartImagePath,          // the chart you already generated
                    assets.jsonPath,         // processed‑timeline JSON
                    assets.timelineGraphPath // freshly captured timeline PNG
                };
                }
                catch (Exception exception)
                {
                    // We don't want the whole function to fail in case we can't map all the timelines.
                    // So we just log the issue and proceed to email the chart.
                    Logger.Error(
                        $"⚠️  Skipping optional attachments due to: " +
                        $"{exception.Message}", ex: exception);
                    // Fallback list holds only the chart, which has already been checked to exist.
                    attachmentPaths = new List<string> { chartImagePath };
                }

                // This list always holds all three paths, whichever attachment list was built
                // above.
                var combinedAttachments = new List<string>
                {
                    chartImagePath,
                    assets.jsonPath,
                    assets.timelineGraphPath
                };

                // Send email with the chart image as an attachment
                // Correctly call the shared SendEmail method and capture its result
                string sendStatus = await Task.Run(() =>
                    SendEmail(mailserver, 
                                username,
                                password,
                                domain,
                                sslenable,
                                port,
                                receivers,
                                subject,
                                htmlBody,
                                null,
                                attachmentPaths,
                                attachments: combinedAttachments.ToArray())
                );

                // Clean up the temporary chart image file
                try
                {
                    // Only the chart image is deleted here; the JSON and timeline files are left
                    // in place.
                    if (File.Exists(chartImagePath))
                    {
                        File.Delete(chartImagePath);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error deleting temporary chart image file: {ex.Message}");
                }
                // SendEmail's result is passed through unchanged, so failures it reports as text
                // reach the caller as they are.
                return sendStatus; // Return the status from SendEmail
            }
            catch (Exception ex)
            {
                Logger.Error($"Error generating EOD report: {ex.Message}");
                // Any exception, including one from awaiting the chart or asset tasks, ends up as
                // a failure message rather than being thrown to the caller.
                return $"Failed to generate or send EOD report: {ex.Message}";
            }
        }

        /// <summary>
        /// Generates the usage summary chart, switching to the UI thread first when called from another thread.
        /// </summary>
        /// <param name="user">The user whose data is to be plotted.</param>
        /// <param name="startDate">The start date of the period.</param>
        /// <param name="endDate">The end date of the period.</param>
        /// <returns>The result of the chart generation.</returns>
        private async Task<string> GenerateUsageSummaryChartSafeAsync(User user, DateTime startDate, DateTime endDate)
        {
            // Chart controls must be touched on the thread that created them, so calls from other
            // threads are marshalled first.
            if (InvokeRequired)
            {
                // Invoke runs the lambda on the UI thread and only hands back the task it starts;
                // awaiting that task here keeps this method waiting for the full chart result, not
                // just the call.
                return await this.Invoke<Task<string>>(() => GenerateUsageSummaryChartOnUIThread(user, startDate, endDate));
            }

            return await GenerateUsageSummaryChartOnUIThread(user, startDate, endDate);
        }

        /// <summary>
        /// Renders the timeline chart for the given period and returns the painted chart as a base64 image.
        /// </summary>
        /// <param name="startDate">The start of the period.</param>
        /// <param name="endDate">The last day of the period.</param>
        /// <param name="user">The user whose activity is plotted.</param>
        /// <returns>The base64 chart image, or null when there is no activity data.</returns>
        private async Task<string> RenderTimelineChartAsBase64Async(DateTime startDate, DateTime endDate, User user)
        {
            try
            {
                // A fresh completion source is made for each render so a paint signal left over
                // from an earlier call cannot complete this wait.
                _renderCompleteTcs = new TaskCompletionSource<bool>();
                // The handler is attached before the chart is updated so the paint that follows
                // the update is not missed; the finally block detaches it on every exit path,
                // including the early return on no data.
                _captureChart.Paint += OnChartPainted_SignalCompletion;

                DateTime rangeStart = startDate;
                // Last second of the end day, so a single-day range covers the whole day: for a
                // date of 2024-03-05 this runs 00:00:00 to 23:59:59.
                DateTime rangeEnd   = endDate.Date.AddDays(1).AddSeconds(-1);

                // Pull the raw classified activity rows
                List<RawActivityData> rawData = await GetApplicationUsageDataAsync(user, rangeStart, rangeEnd);
                if (rawData.Count == 0)
                {
                    // Null, not an empty string, tells the caller there is nothing to chart for
                    // the period.
                    return null;
                }

                // Rows are grouped into 30-minute slots; the same width must be passed to
                // UpdateTimelineChart so the axis matches the slots.
                List<TimeSlotData> processedTimelineData = ProcessTimeSlotData(rawData, rangeStart, rangeEnd, 30);
                UpdateTimelineChart(_captureChart, processedTimelineData, rangeStart, rangeEnd, 30);

                // Wait for the chart to paint, but no longer than five seconds
                Task completedTask = await Task.WhenAny(_renderCompleteTcs.Task, Task.Delay(5000));
                // On timeout the capture still goes ahead, so the image may show the chart before
                // its last paint; the timeout is only logged.
                if (completedTask != _renderCompleteTcs.Task)
                {
                    Logger.Error($"Timed out waiting for the timeline chart to render for user '{user.FullName}'.");
                }

                return CaptureChartAsBase64(_captureChart);
            }
            finally
            {
                if (_captureChart != null)
                {
                    _captureChart.Paint -= OnChartPainted_SignalCompletion;
                }
            }
        }
    }
}
