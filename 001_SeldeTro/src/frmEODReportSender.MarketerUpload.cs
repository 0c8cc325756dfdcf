using KaizenModel;
using BrimeRex;
using NLog;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.Properties;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Sends the report for one day. The user combo stays disabled until the end; the
        /// re-enable and the dialog close also run after an exception or a cancelled delay.
        /// </summary>
        private async Task ExecuteAllGroups(DateTime startDate)
        {
            cmbUsers.Enabled = false;
            var results = new List<string>();

            // A list of ranges keeps the loop general. The input list always holds only startDate,
            // so the loop runs once.
            var dayRanges = new List<(DateTime dayStart, DateTime dayEnd)>();
            foreach (var date in new List<DateTime> { startDate })
                dayRanges.Add(FilterService.GetDayRange(date));

            _cancellationTokenSource = new CancellationTokenSource();
            ShowProgressDialogWithMarqueeProgressAndText("یڈ", _cancellationTokenSource);
            int progress = 0;
            // The progress value goes up by one per day range whether the data was empty, the
            // upload returned nothing, or it succeeded.
            progressBar1.Value = progress;
            progressBar1.Style = ProgressBarStyle.Continuous;

            try
            {
            foreach (var dayRange in dayRanges)
            {
                string reportData = await DoCallBack(dayRange.dayStart, dayRange.dayEnd);
                if (string.IsNullOrEmpty(reportData))
                {
                    progressBar1.Value = ++progress;
                    progressBar1.Style = ProgressBarStyle.Continuous;
                    // A cancelled token makes Task.Delay throw, so the loop ends here and the
                    // finally block resets the bar and closes the dialog.
                    await Task.Delay(100, _cancellationTokenSource.Token);
                    continue;
                }

                // Report data is sent in chunks of 1_000_000.
                string uploadResult = await UploadUtility.UploadInChunksAsync(reportData, 1_000_000, "EODReportSender", "api/TradeProgram");
                if (string.IsNullOrEmpty(uploadResult))
                {
                    progressBar1.Value = ++progress;
                    progressBar1.Style = ProgressBarStyle.Continuous;
                    await Task.Delay(100, _cancellationTokenSource.Token);
                    continue;
                }

                // This runs only after a non-empty upload result. Its return value is discarded.
                FilterService.ConvertToTimestamps(dayRange.dayStart, dayRange.dayEnd);
                progressBar1.Value = ++progress;
                progressBar1.Style = ProgressBarStyle.Continuous;

                await Task.Delay(100, _cancellationTokenSource.Token);
            }
            }
            finally
            {
            progressBar1.Value = 0;
            progressBar1.Style = ProgressBarStyle.Continuous;

            // Close the progress dialog
            if (_progressForm != null && !_progressForm.IsDisposed)
            {
                _progressForm.Close();
            }
            cmbUsers.Enabled = true;
            }
            Log(LogLevel.Debug, $"Start process OnCompleted , {DateTime.Now}");

            // Display success message
            ShowSuccessDialog();

            Log(LogLevel.Debug, $"End process OnCompleted , {DateTime.Now} ");
            Log(LogLevel.Debug, $"gUserMarketer is {gUserMarketer} ");
        }
    }
}
