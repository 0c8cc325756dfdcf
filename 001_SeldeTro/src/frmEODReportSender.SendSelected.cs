/*
 * Sends end-of-day reports for a date range by choosing a path from the checked radio button:
 * weekly snapshot, monthly snapshot, or day by day otherwise. The helpers share the form's
 * cancellation token source, progress form and progress bar. On success without cancellation, the
 * progress dialog is closed and the sent dates, calendar colours and, in admin mode, email status
 * labels are refreshed. Cancellation and other errors instead close the dialog and show a message
 * box.
 */
using System;
using System.Security.AccessControl;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Runs the selected report type for the given date range and refreshes the sent dates afterwards.
        /// </summary>
        private async Task SendSelectedReportsAsync(DateTime startDate, DateTime endDate)
        {
            try
            {
                if (this.rbWeeklySnapshot.Checked)
                {
                    await SendWeeklySnapshotAsync(startDate, endDate, _cancellationTokenSource.Token);
                }
                else if (this.rbMonthlySnapshot.Checked)
                {
                    await SendMonthlySnapshotAsync(startDate, endDate, _cancellationTokenSource.Token);
                }
                else // Default to day-by-day report
                {
                    await SendDayByDayReportsAsync(startDate, endDate, _cancellationTokenSource.Token);
                }

                // A helper can return normally after cancellation was requested, so the refresh
                // only runs if the token was never cancelled.
                if (!_cancellationTokenSource.Token.IsCancellationRequested)
                {
                    if (_progressForm != null && !_progressForm.IsDisposed)
                    {
                        _progressForm.Close();
                    }

                    LoadSentDates();
                    ApplyCalendarColors();

                    if (_isAdminMode)
                    {
                        UpdateEmailStatusLabels();
                    }
                }
            }
            catch (OperationCanceledException)
            {
                if (_progressForm != null && !_progressForm.IsDisposed)
                {
                    _progressForm.Close();
                }
                MessageBox.Show("The email operation was cancelled by the user.", "Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                if (_progressForm != null && !_progressForm.IsDisposed)
                {
                    _progressForm.Close();
                }
                MessageBox.Show($"An unexpected error occurred: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (_isAdminMode)
                {
                    this.cmbUsers.Enabled = true;
                }
                // This runs on success, cancel and error alike, leaving the bar empty and in
                // continuous style for the next run.
                this.progressBar1.Value = 0;
                this.progressBar1.Style = ProgressBarStyle.Continuous;
            }
        }

        #region Monthly Snapshot Logic

        private async Task SendMonthlySnapshotAsync(DateTime startDate, DateTime endDate, CancellationToken token)
        {
            var monthRanges = GetMonthRanges(startDate, endDate);

            // The maximum is the number of months, so each finished month moves the bar one step;
            // for example, three months give values 1, 2 and 3.
            this.progressBar1.Maximum = monthRanges.Count;
            this.progressBar1.Value = 0;
            this.progressBar1.Style = ProgressBarStyle.Continuous;

            int processedMonths = 0;

            foreach (var monthRange in monthRanges)
            {
                await SendOneReportAsync(monthRange.Item1, monthRange.Item2, "Monthly Snapshot", token);
                processedMonths++;
                this.progressBar1.Value = processedMonths;
                this.progressBar1.Style = ProgressBarStyle.Continuous;

                // The token makes this pause throw OperationCanceledException on cancel, which the
                // caller's catch reports. The pause also runs after the last month.
                await Task.Delay(500, token);
            }
        }

        #endregion
    }
}
