/*
 * Runs the form's "send all" flow. The button handler checks the licence flag and ignores clicks
 * while a send is running. For email delivery it also estimates how many emails the selected
 * calendar range would produce and checks that against a daily cap. SendAllAsync then prefetches
 * remote rows for the range and calls either SendMonthlyReport or the weekly path. The weekly path
 * sends each week on a worker thread and advances the progress bar after each one.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        private async Task SendAllAsync(DateTime startDate, DateTime endDate)
        {
            try
            {
                CancellationToken token = _cts.Token;

                progressBar1.Style = ProgressBarStyle.Marquee;
                // The click handler checks this flag to ignore repeat clicks while this run is
                // active.
                _isSending = true;
                await PrefetchRemoteRowsAsync(startDate, endDate);

                if (rbMonthlySnapshot.Checked)
                {
                    await SendMonthlyReport(token, startDate, endDate);
                }
                else
                {
                    await SendWeeklyReport(token, startDate, endDate);
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation is logged and swallowed, so the caller sees normal completion;
                // other exceptions are logged and rethrown to the click handler.
                Logger.Instance?.LogInfoAsync("Send All canceled by user.");
                _isSending = false;
            }
            catch (Exception ex)
            {
                Logger.Instance?.LogErrorAsync($"Error: {ex.Message}");
                _isSending = false;
                throw;
            }
            finally
            {
                // Runs after success, cancellation and error alike, resetting the flag and
                // clearing the bar.
                _isSending = false;
                progressBar1.Style = ProgressBarStyle.Blocks;
                progressBar1.Value = 0;
                cmbUsers.Enabled = true;
            }
        }

        private async Task SendWeeklyReport(CancellationToken token, DateTime startDate, DateTime endDate)
        {
            var weekRanges = GetWeekRanges(startDate, endDate);
            // One step per week range, so three ranges move the bar through 1, 2 and 3.
            progressBar1.Maximum = weekRanges.Count;
            progressBar1.Value = 0;
            progressBar1.Style = ProgressBarStyle.Continuous;
            int counter = 0;

            foreach (var (from, to) in weekRanges)
            {
                // Checked between weeks, so weeks already sent stay sent when the loop stops.
                if (token.IsCancellationRequested) break;

                // Each iteration has its own from and to, so the row query passed as a delegate
                // keeps that week's bounds.
                await Task.Run(() => SendReports(() => GetRowsForChosenDates(from, to), token), token);

                // After the await, WinForms resumes on the UI thread, so the bar can be updated
                // here.
                progressBar1.Value = ++counter;
                progressBar1.Style = ProgressBarStyle.Continuous;
                // A cancel during this pause throws OperationCanceledException, which SendAllAsync
                // catches.
                await Task.Delay(500, token);
            }
        }

        private async void btnSendTest_Click(object sender, EventArgs e)
        {
            MonthCalendar mc = monthCalendar1;

            if (staticClassApplication.isUserPro == true)
            {
                if (_isSending)
                {
                    return;
                }

                bool createPdf = rbCreatePdf.Checked;

                var startDate = mc.SelectionStart;
                var endDate = mc.SelectionEnd;

                if (!createPdf)
                {
                    int recipients = 0;
                    if (chkSendToParent.Checked && !string.IsNullOrEmpty(_parentEmail))
                    {
                        recipients++;
                    }
                    if (chkSendToKid.Checked && !string.IsNullOrEmpty(_kidEmail))
                    {
                        recipients++;
                    }

                    int emailCount;
                    if (rbMonthlySnapshot.Checked)
                    {
                        emailCount = recipients;
                    }
                    else
                    {
                        // Weekly mode sends per week per recipient: three weeks with both
                        // recipients gives 6, while monthly counts each recipient once. PDF mode
                        // skips this cap.
                        emailCount = GetWeekRanges(startDate, endDate).Count * recipients;
                    }

                    if (emailCount > _maxEmailsPerDay)
                    {
                        return;
                    }
                }

                try
                {
                    // The handler is async void, so errors rethrown by SendAllAsync must be caught
                    // here and shown in a message box.
                    await SendAllAsync(startDate, endDate);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error: " + ex.Message, "Test Send", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("You need a Pro or Enterprise licence to use this utility", "Licence", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
