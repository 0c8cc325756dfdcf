/*
 * Builds a user's PC-activity data for a date range and can render it as a chart image. It first
 * runs the system-state backfill once, then picks a bucket size. It loads state events and
 * activity timestamps, bins both into buckets and builds a summary. If a capture chart exists, it
 * renders both bucket series to a base64 PNG on the UI thread. The wrapper methods use Invoke to
 * start chart generation on the UI thread and await the task it returns.
 */
using System.Net.NetworkInformation;
using System.Windows.Forms; using WinFormsTimer = System.Windows.Forms.Timer;
using System;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.AspNetCore.SignalR.Client;
using SeldeTro.BusinessLogic;
using System.Drawing.Imaging;
using System.Windows.Forms.DataVisualization.Charting;
using KaizenLicenseUtility;
using NLog;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        private async Task<PcActivityAssets> BuildPcActivityAssetsAsync(User user, DateTime rangeStart, DateTime rangeEnd)
        {
            var result = new PcActivityAssets();
            // Awaited before any loading, so the loads below run only after the backfill pass has
            // finished.
            await SystemStateBackfillService.RunOnceAsync();
            // This one bucket width feeds both bucket series, the summary and the chart, so their
            // time slots line up.
            var bucketMin = ChoosePcActivityBucketMinutes(rangeStart, rangeEnd);

            // Pull state events with a 24h look-back so the first state in the window
            // knows what was already in progress when the window opened.
            var stateEvents = SystemStateAnalytics.LoadEventsInRange(rangeStart.AddDays(-1), rangeEnd);
            var pcIntervals = SystemStateAnalytics.LoadActivityTimestampsInRange(user.Id, rangeStart, rangeEnd);

            // The look-back events only set the starting state. Buckets cover just rangeStart to
            // rangeEnd.
            var pcBuckets = SystemStateAnalytics.BuildPcStateBuckets(stateEvents, rangeStart, rangeEnd, bucketMin);
            var trackBuckets = SystemStateAnalytics.BuildTrackingBuckets(pcIntervals, rangeStart, rangeEnd, bucketMin);
            result.Summary = SystemStateAnalytics.BuildSummary(
                pcBuckets, trackBuckets,
                rangeStart, rangeEnd, bucketMin);

            // Capture is UI work (Chart is a WinForms control), so it runs on the UI thread.
            if (_captureChart != null)
            {
                // The lambda writes this captured local. Invoke blocks until render finishes, so
                // the value is set before it is read below.
                string base64 = string.Empty;
                Action render = () =>
                {
                    chartInfo pcActivityBoolean = new chartInfo();
                    chartInfo pcActivityNumeric = new chartInfo();
                    pcActivityBoolean.sbinning_time_interval = bucketMin;
                    pcActivityNumeric.sbinning_time_interval = bucketMin;
                    pcActivityBoolean.out_data = pcBuckets;
                    pcActivityNumeric.out_data = trackBuckets;
                    base64 = new ActivityChartRenderer().RenderPngBase64(pcActivityBoolean, pcActivityNumeric, _captureChart);
                };
                if (this.InvokeRequired)
                    this.Invoke(render);
                else
                    render();
                // With no capture chart, Base64Image keeps whatever PcActivityAssets starts with,
                // and only the summary is filled.
                result.Base64Image = base64;
            }
            return result;
        }
private async Task<string> GenerateActivityTimelineChartOnUIThread(User user, DateTime rangeStart, DateTime rangeEnd)
        {
            // Only the image is returned. The summary built alongside it is dropped.
            return (await BuildPcActivityAssetsAsync(user, rangeStart, rangeEnd)).Base64Image;
        }
private async Task<string> GeneratePcActivityWithFreshCaptureAsync(User user, DateTime startDate, DateTime endDate)
        {
            string pcActivityImage = string.Empty;
            // Invoke returns object, so it is cast to the Task<string> started on the UI thread,
            // and that task is awaited here.
            if (this.InvokeRequired)
                pcActivityImage = await (Task<string>)this.Invoke(new Func<Task<string>>(() => GenerateActivityTimelineChartOnUIThread(user, startDate, endDate)));
            else
                pcActivityImage = await GenerateActivityTimelineChartOnUIThread(user, startDate, endDate);
            return pcActivityImage;
        }
private async Task<string> GenerateTimelineChart(User user, DateTime startDate, DateTime endDate)
        {
            string pcActivityStackedBar = string.Empty;
            // Same marshalling pattern, but it targets GenerateActivityTimelineChart rather than
            // the assets builder.
            if (this.InvokeRequired)
                pcActivityStackedBar = await (Task<string>)this.Invoke(new Func<Task<string>>(() => GenerateActivityTimelineChart(user, startDate, endDate)));
            else
                pcActivityStackedBar = await GenerateActivityTimelineChart(user, startDate, endDate);
            return pcActivityStackedBar;
        }
}
}
