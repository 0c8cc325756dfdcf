/*
 * Polls once a second for users whose designated report time falls in the current minute, and
 * emails each of them a weekly and monthly statistics report. A Windows Forms timer drives an
 * async tick handler. The shared _isRunning flag keeps ticks from overlapping while sends are
 * awaited, and the saved LastDateReportSent setting stops the same minute from sending twice. For
 * each due user the handler builds a statistics file and a chart image, fills the HTML template,
 * sends the mail and then deletes the generated files.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic.Helpers.Formatting;
using SeldeTro.BusinessLogic.SystemConfiguration;
using SeldeTro.UtilityFolder;
using System.Diagnostics;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic.Reports;
using SeldeTro.BusinessLogic.AccessRequests;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class AutomaticReportSender
    {
        public void CheckAndSendReports()
        {
            // The timer is local, and each call creates and starts a separate one, so calling this
            // method twice runs the handler twice per second.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 1000; // Check every second
            timer.Tick += async (sender, e) =>
            {
                if (_isRunning || staticClassApplication.liUsers == null || !staticClassApplication.liUsers.Any()) 
                { return; } // no users configured for report generation and sending
                // This holds the designated time of the last report sent. Ticks inside its minute
                // return, so that report goes out once; other users' designated times still match.
                if (DateTime.Now < Properties.Settings.Default.LastDateReportSent.AddMinutes(1)) { return; } // only 1 report sent per designated time

                // This is set before the loop because the awaits below hand control back while the
                // timer keeps ticking every second. Later ticks see the flag and return until the
                // loop ends.
                _isRunning = true;

                foreach(var user in staticClassApplication.liUsers)
                {
                    if (user == null ||
                        string.IsNullOrEmpty(user.Email) ||
                        user.ReportSendDesignatedTime == null ||
                        user.ReportSendDesignatedTime == DateTime.MinValue) { continue; }

                    string email = user.Email;
                    DateTime designatedTime = (DateTime)user.ReportSendDesignatedTime;

                    if (string.IsNullOrEmpty(email) || designatedTime.IsNullOrMinValueDate()) continue;

                    DateTime now = DateTime.Now;

                    var startTime = designatedTime;
                    var endTime = designatedTime.AddMinutes(1);

                    // For example, a designated time of 08:30:00 gives a window up to but not
                    // including 08:31:00, so about sixty ticks can fall inside it. designatedTime
                    // includes the date, so only that day matches.
                    if (now >= startTime && now < endTime)
                    {
                        Debug.WriteLine("Sending email for this user...");
                        Progress<string> progressMessage = new Progress<string>(message =>
                        {
                            Debug.WriteLine(message);
                        });
                        string file = String.Empty;
                        string tempFile = String.Empty;
                        try
                        {
                            // An empty or missing file skips this user. The continue sits inside
                            // try, so finally still runs first.
                            file = await StatisticsHelper.CreateUserWeeklyAndMonthlyStatics(progressMessage, user, user.ReportSendDesignatedTime).ConfigureAwait(false);
                            if (string.IsNullOrEmpty(file) || !File.Exists(file)) { 
                                continue; }// No file to send
                            string chartFile = await ChartToImageSender.GetWeeklyActivityChart(user.ReportSendDesignatedTime);
                            string user_report_email_template = await SystemConfigFileManager.ReadHtmlTemplate(
                                SystemConfigFileManager.HtmlTemplate.user_report_email_template);
                            user_report_email_template = user_report_email_template
                                .Replace("[USERNAME]", user.WindowsAccountName)
                                .Replace("[RECIPIENTEMAIL]", user.Email)
                                .Replace("[WORKHOURTARGET]", user.MinOneWeekHour.ToString());
                            
                            // With a chart, the chart path replaces file as the attachment passed
                            // below. The statistics path moves to tempFile so that finally can
                            // still delete it.
                            if (!string.IsNullOrEmpty(chartFile) && File.Exists(chartFile)) { 
                                user_report_email_template = user_report_email_template.Replace("[CHARTNAME]", Properties.Resources.CHARTNAME);
                                tempFile = file;
                                file = chartFile;
                            }
                            
                            // When WeeklyMonthlyReport is false, nothing is sent and
                            // LastDateReportSent stays unchanged, but the generated files are
                            // still deleted.
                            if (user.WeeklyMonthlyReport)
                            {
                                await EmailSender.SendEmailAsync(
                                    email, staticClassApplication.sender,
                                    null, "Weekly & Monthly Statistics " + user.WindowsAccountName + " " 
                                    + DateHelper.ToDateString(user.ReportSendDesignatedTime,
                                    SeldeTro.BusinessLogic.Helpers.Formatting.YearFormatEnumType.ShortMonth,
                                    SeldeTro.BusinessLogic.Helpers.Formatting.FullDateOrMonthOnly.FullDate),
                                    user_report_email_template,
                                    file, Properties.Resources.CHARTNAME);

                                // The marker is saved only after a send completes. A failed send
                                // leaves it unchanged, so a later tick in the minute tries again.
                                Properties.Settings.Default.LastDateReportSent = designatedTime;
                                Properties.Settings.Default.Save();
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure for one user is logged, and the loop moves on to the next
                            // user.
                            ex.LogError();
                              
                        }finally
                        {
                            // When no chart was used, tempFile stays empty and File.Exists returns
                            // false for an empty path, so the second delete is skipped.
                            if (File.Exists(file)) {File.Delete(file); }
                            if(File.Exists(tempFile)){ File.Delete(tempFile);}
                        }
                    } // eof if

                }// eof foreach

                // Cleared only after every user has been processed, which lets the next tick run.
                _isRunning = false;
            };
            // Ticks arrive through the message loop of the thread that calls this method, about
            // one second apart.
            timer.Start();
        } // eof method     
    }
}
