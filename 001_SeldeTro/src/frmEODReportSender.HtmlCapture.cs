using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        public async Task<string> CapturePcActivityDailyHtmlAsync(User user, DateTime date, string outputFolder)
        {
            string usageSummaryChartBase64 = await CaptureUsageSummaryChartAsync(user, date, date);
            string activityTimelineChartBase64 = await CaptureActivityTimelineChartAsync(user, date, date);

            // The window runs from midnight to 23:59:59 of the same day, so activity at any time
            // on that date falls inside one inclusive range.
            PcActivityAssets pcActivityAssets = await BuildPcActivityAssetsAsync(user, date.Date, date.Date.AddDays(1).AddSeconds(-1));

            // Building the HTML report runs on a thread-pool thread to keep the UI thread
            // responsive; the charts were already captured above.
            return await Task.Run(() => BuildPcActivityHtmlReport(user, date, date, pcActivityAssets, usageSummaryChartBase64, activityTimelineChartBase64, outputFolder));
        }

        public async Task<string> CapturePcActivityEmailHtmlAsync(User user, DateTime startDate, DateTime endDate, string outputFolder = "")
        {
            // The end bound is the last second of endDate, so the whole final day is included.
            PcActivityAssets pcActivityAssets = await BuildPcActivityAssetsAsync(user, startDate.Date, endDate.Date.AddDays(1).AddSeconds(-1));

            return await Task.Run(() => BuildPcActivityHtmlReport(user, startDate, endDate, pcActivityAssets, outputFolder));
        }
    }
}
