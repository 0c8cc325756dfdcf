/*
 * Loads remote report rows, splits the date span into whole-day ranges, generates one end-of-day
 * report per day, then copies the files into a new temporary folder and emails them together. A
 * shared sending flag is set for the run; the finally block clears it, deletes the temp folder and
 * closes the progress form, even on cancellation or error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        private async Task sendEndOfDayReportsAsync(DateTime startDate, DateTime endDate)
        {
            this._isSending = true;

            await this.LoadRemoteReportRowsAsync(startDate, endDate);

            var reportFiles = new List<string>();
            string tempPathFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            try
            {
                // প্রতিদিনের জন্য আলাদা রেঞ্জ
                var dayRanges = new List<(DateTime, DateTime)>();
                for (DateTime day = startDate.Date; day <= endDate.Date; day = day.AddDays(1))
                    dayRanges.Add((day, day.AddDays(1).AddTicks(-1)));

                // Math.Max keeps the maximum at 1 when endDate precedes startDate and no ranges
                // exist.
                this.progressBar1.Maximum = Math.Max(1, dayRanges.Count);
                this.progressBar1.Style = ProgressBarStyle.Blocks;
                int processed = 0;

                foreach (var range in dayRanges)
                {
                    // A cancel seen here ends the loop and the reports gathered so far are still
                    // emailed, but a cancel during the delay below throws, and the catch skips
                    // sending.
                    if (this._cancellationTokenSource.Token.IsCancellationRequested)
                        break;

                    this.progressBar1.Style = ProgressBarStyle.Marquee;
                    string reportFile = await this.generateEndOfDayReportAsync(range.Item1, range.Item2);
                    // Days without a file don't advance the bar, so it may stop short of its
                    // maximum.
                    if (string.IsNullOrEmpty(reportFile))
                        continue;

                    reportFiles.Add(reportFile);
                    processed++;
                    this.progressBar1.Value = processed;
                    this.progressBar1.Style = ProgressBarStyle.Blocks;
                    await Task.Delay(100, this._cancellationTokenSource.Token);
                }

                if (reportFiles.Count > 0)
                {
                    Directory.CreateDirectory(tempPathFolder);

                    var attachments = new List<string>();
                    foreach (string reportFile in reportFiles)
                    {
                        // Targets use only the file name, so two reports with the same name
                        // overwrite one copy and that path is attached twice.
                        string targetPath = Path.Combine(tempPathFolder, Path.GetFileName(reportFile));
                        File.Copy(reportFile, targetPath, true);
                        attachments.Add(targetPath);
                    }

                    this.progressBar1.Style = ProgressBarStyle.Marquee;
                    await this.SendEmailWithEODExcelAttachment(attachments);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                if (Directory.Exists(tempPathFolder))
                    Directory.Delete(tempPathFolder, true);

                this._isSending = false;

                if (this._progressForm != null && !this._progressForm.IsDisposed)
                    this._progressForm.Close();
            }
        }
    }
}
