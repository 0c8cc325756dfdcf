/*
 * Runs the admin side of the end-of-day report form: it loads employee users into a combo box,
 * shows and saves the chosen user's email settings, draws a one-month activity calendar and sends
 * a daily and a weekly report for one user. The shared userAccount field ties these together.
 * LoadUsers and the combo selection set it, the settings, calendar and send code read it, and
 * SaveCurrentEmailSettings replaces it with the server's copy. SetupAdminMode fixes the start-up
 * order, ending with a user load that is not awaited. Async paths post their control changes
 * through BeginInvoke on the control they touch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Management;
using System.Runtime;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using KaizenModel;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Localization;

namespace SeldeTro
{
    /// <summary>
    /// EOD Report Sender - Modern Dashboard Design
    /// </summary>
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Syncs the form to the newly selected user: it sets userAccount, the parent-send
        /// checkbox, the report-type radio and the picture box image.
        /// </summary>
        private void cmbUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 while the combo is cleared or empty, and SelectedItem would then
            // be null, so nothing is done.
            if (cmbUsers.SelectedIndex >= 0)
            {
                // Takes the bytes of the image already shown, before the user changes, so the
                // picture can be rebuilt from them below.
                byte[] icon = Common.GetBytesFromImage(pbUser.Image);
                userAccount = (User)cmbUsers.SelectedItem;
                // Only hides the checkbox. Nothing in this handler shows it again when a different
                // user is picked later.
                if (userAccount.UserId == 1)
                {
                    chkSendToParent.Visible = false;
                }

                // Only these two exact strings move the radios. Any other ReportType leaves the
                // current radio as it is. Checking the monthly radio can raise its CheckedChanged
                // handler, which redraws the calendar and saves settings.
                if (userAccount.ReportType == "Weekly Snapshot")
                {
                    rbWeeklySnapshot.Checked = true;
                }
                else if (userAccount.ReportType == "Monthly Snapshot")
                {
                    rbMonthlySnapshot.Checked = true;
                }

                // With image bytes present, the picture is rebuilt from them. Otherwise it falls
                // back to an image chosen by the user's gender.
                if (icon != null)
                {
                    if (icon != null)
                    {
                        pbUser.BeginInvoke(() =>
                        {
                            pbUser.Image = Common.GetImageFromByteArray(icon);
                        });
                    }
                }
                else
                {
                    // The gender image is read from userAccount inside the posted delegate, so it
                    // uses whatever userAccount holds when the delegate runs.
                    pbUser.BeginInvoke(() =>
                    {
                        pbUser.Image = Common.GetUserImage(userAccount.Gender);
                    });
                }
            }
        }

        /// <summary>
        /// Fetches the "Employee" users and posts the combo changes to the UI thread. The posted
        /// calls run in the order queued: clear, then add, then select the first user.
        /// </summary>
        private async Task LoadUsers()
        {
            // Awaited, so everything after this line may run off the UI thread. That is why each
            // control change goes through BeginInvoke.
            ListUsersResponse response = await new NewRunningApp().ListUSers("Employee");

            // Only when CheckAPIResponse accepts the response are the combo items replaced. On
            // rejection the combo keeps its previous items.
            if (API.Common.CheckAPIResponse(response, this))
            {
                cmbUsers.BeginInvoke(() =>
                {
                    cmbUsers.Items.Clear();
                });

                IReadOnlyList<User?> users = response.Users;

                // With no users, the cleared combo is left with no selection, and userAccount
                // keeps its previous value.
                if (users.Count == 0)
                {
                    cmbUsers.BeginInvoke(() =>
                    {
                        cmbUsers.SelectedIndex = -1;
                    });
                    return;
                }

                cmbUsers.BeginInvoke(() =>
                {
                    cmbUsers.Items.AddRange(users.ToArray());
                });

                // Selecting index 0 raises cmbUsers_SelectedIndexChanged once the posted call
                // runs, and that handler sets userAccount again from the selected item.
                cmbUsers.BeginInvoke(() =>
                {
                    cmbUsers.SelectedIndex = 0;
                });

                // Sets userAccount at once, without waiting for the queued selection, and only
                // when the first entry is not null.
                if (users[0] != null)
                    userAccount = users[0];
            }
        }

        #region Method to initialize the design

        /// <summary>
        /// Prepares the form for admin use. The monthly radio is checked before
        /// WireReportTypeChange adds its handler, so this first check does not trigger a save. The
        /// calendar is then drawn explicitly instead.
        /// </summary>
        private void SetupAdminMode()
        {
            rbMonthlySnapshot.Checked = true;
            txtSaveLocation.Text = AppConfiguration.ReportPath;
            // Reads userAccount, so a user must already be assigned here, because the user list
            // below is only requested afterwards.
            LoadSavedEmailSettings();
            WireReportTypeChange();
            UpdateCalendar();
            // Not awaited: SetupAdminMode returns while the user list is still loading.
            _ = LoadUsers();
        }

        #region LoadSavedEmailSettings

        /// <summary>
        /// Copies the user's stored email settings into the controls. When the user has none, it
        /// uses the account email as the recipient and clears all three checkboxes.
        /// </summary>
        private void LoadSavedEmailSettings()
        {
            txtSaveLocation.Text = AppConfiguration.ReportPath;
            if (userAccount.EmailSettings != null)
            {
                txtRecipient.Text = userAccount.EmailSettings.RecipientEmail;
                chkAttachPDF.Checked = userAccount.EmailSettings.AttachPDF;
                chkAutoSendWeekly.Checked = userAccount.EmailSettings.AutoSendWeekly;
                chkAutoSendMonthly.Checked = userAccount.EmailSettings.AutoSendMonthly;
            }
            else
            {
                txtRecipient.Text = userAccount.Email;
                chkAttachPDF.Checked = false;
                chkAutoSendWeekly.Checked = false;
                chkAutoSendMonthly.Checked = false;
            }
        }

        /// <summary>
        /// Writes the control values into userAccount.EmailSettings, sends the whole user to
        /// UpdateUser and, on success, replaces userAccount with the first user in the response.
        /// </summary>
        private async Task SaveCurrentEmailSettings()
        {
            try
            {
                // Creates the settings object on first save, so the four assignments below never
                // hit a null EmailSettings.
                if (userAccount.EmailSettings == null)
                {
                    userAccount.EmailSettings = new EmailSettingsDto();
                }

                userAccount.EmailSettings.RecipientEmail = txtRecipient.Text;
                userAccount.EmailSettings.AttachPDF = chkAttachPDF.Checked;
                userAccount.EmailSettings.AutoSendWeekly = chkAutoSendWeekly.Checked;
                userAccount.EmailSettings.AutoSendMonthly = chkAutoSendMonthly.Checked;

                UsersResponse response = await new NewRunningApp().UpdateUser(userAccount);
                if (API.Common.CheckAPIResponse(response, this))
                {
                    // From here on, userAccount refers to the server's returned object, not the
                    // one that was edited above.
                    userAccount = response.Users[0];

                    // An account with no email takes the saved recipient address. For example, an
                    // empty Email with recipient set in the text box ends up with both holding
                    // that address.
                    if (string.IsNullOrEmpty(userAccount.Email))
                    {
                        userAccount.Email = userAccount.EmailSettings.RecipientEmail;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the update or in reading the response is shown as a warning and
                // leaves userAccount as it was before the server reply.
                MessageBox.Show(L.GetValue("error_saving_email_settings", $"Error saving email settings: {ex.Message}"), L.Get("error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion


        /// <summary>
        /// Each call adds one more handler to the monthly radio, so calling it twice would redraw
        /// and save twice per change.
        /// </summary>
        private void WireReportTypeChange()
        {
            rbMonthlySnapshot.CheckedChanged += (s, e) =>
            {
                // CheckedChanged also fires when the radio is unchecked. Only the checked case
                // redraws and saves.
                if (rbMonthlySnapshot.Checked)
                {
                    UpdateCalendar();
                    _ = SaveAllSettingsAsync();
                }
            };
        }

        #region Generate Updated Calendar Function

        /// <summary>
        /// Rebuilds panelCalendar as a grid of the previous calendar month. It colours each day by
        /// weekend, selection and activity, and totals the active time of selected days that have
        /// metrics.
        /// </summary>
        private void UpdateCalendar()
        {
            try
            {
                panelCalendar.Controls.Clear();

                // Whatever day it runs, the grid covers the previous month from its 1st to its
                // last day. AddMonths clamps the day, for example the 31st into a 30-day month,
                // but never leaves that month.
                DateTime baseDate = DateTime.Now.AddMonths(-1);
                DateTime startDate = new DateTime(baseDate.Year, baseDate.Month, 1);
                DateTime endDate = startDate.AddMonths(1).AddDays(-1);

                List<(DateTime Start, DateTime End)> selectedRanges = GetResolvedSelectedRanges();

                // With no resolved ranges, the whole month counts as selected, so every day with
                // metrics is highlighted and added to the total.
                if (selectedRanges.Count == 0)
                {
                    selectedRanges.Add((startDate, endDate));
                }

                // Blocks on the async call with GetAwaiter().GetResult(), so the grid is built in
                // one pass on the calling thread.
                UsersResponse apiResponse = new NewRunningApp().GetDailyMetrics(userAccount.UserId, userAccount.Role, startDate, endDate, selectedRanges).GetAwaiter().GetResult();

                // A rejected response gives an empty list, and the grid is still drawn with no
                // active days. TotalTime adds active, idle and other seconds, for example 3600 +
                // 600 + 300 = 4500 s.
                List<DailyMetric> dailyMetrics = API.Common.CheckAPIResponse(apiResponse, this)
                    ? apiResponse.DailyUsages.Select(d => new DailyMetric
                    {
                        Date = d.Date,
                        TotalTime = TimeSpan.FromSeconds(d.ActiveSeconds + d.IdleSeconds + d.OtherSeconds),
                        ActiveTime = TimeSpan.FromSeconds(d.ActiveSeconds),
                        IdleTime = TimeSpan.FromSeconds(d.IdleSeconds),
                        FirstActivity = d.FirstSeen,
                        LastActivity = d.LastSeen
                    }).ToList()
                    : new List<DailyMetric>();

                Panel calendarContainer = new Panel
                {
                    Width = 280,
                    Height = 280,
                    BackColor = Color.FromArgb(40, 40, 40),
                    BorderStyle = BorderStyle.None,
                    Margin = new Padding(10),
                    Padding = new Padding(5)
                };

                Label monthLabel = new Label
                {
                    Text = baseDate.ToString("MMMM yyyy"),
                    ForeColor = Color.White,
                    Font = new Font("Segoe UI", 9, FontStyle.Bold),
                    TextAlign = ContentAlignment.MiddleLeft,
                    Location = new Point(15, 10),
                    Size = new Size(250, 25)
                };
                calendarContainer.Controls.Add(monthLabel);

                string[] dayNames = { "S", "M", "T", "W", "T", "F", "S" };
                // Header columns use the same 38-pixel pitch as the date cells: a 32-pixel cell
                // plus a 6-pixel gap, starting at x = 10.
                for (int i = 0; i < 7; i++)
                {
                    Label dayLabel = new Label
                    {
                        Text = dayNames[i],
                        ForeColor = Color.FromArgb(150, 150, 150),
                        Font = new Font("Segoe UI", 7, FontStyle.Bold),
                        TextAlign = ContentAlignment.MiddleCenter,
                        Size = new Size(32, 28),
                        Location = new Point(10 + (i * 38), 40)
                    };
                    calendarContainer.Controls.Add(dayLabel);
                }

                int yPos = 75;
                // The 1st day starts in the column that GetDayOfWeekIndex gives for its weekday.
                // For example, index 3 puts the 1st at x = 10 + 3 * 38 = 124.
                int xPos = GetDayOfWeekIndex(startDate.DayOfWeek);

                TimeSpan totalMonthActiveTime = TimeSpan.Zero;

                // Each day fills the next column. When the column reaches 7, it wraps to column 0
                // and moves down 35 pixels. So with a start at column 3, the 5th day sits at
                // column 0, y = 110.
                for (DateTime date = startDate; date <= endDate; date = date.AddDays(1))
                {
                    // Days are matched on the date part only. If the list holds two entries for
                    // one day, only the first one is used.
                    DailyMetric metric = dailyMetrics.FirstOrDefault(m => m.Date.Date == date.Date);

                    bool hasActivity = metric != null;
                    // A day is selected when it falls inside any range, with both range ends
                    // inclusive and the time of day ignored.
                    bool isSelected = selectedRanges.Any(range => date.Date >= range.Start.Date && date.Date <= range.End.Date);

                    // The total counts only active time, not idle or other time. It includes
                    // selected weekend days even though they are drawn unhighlighted.
                    if (isSelected && hasActivity)
                    {
                        totalMonthActiveTime += metric.ActiveTime;
                    }

                    Label dateLabel = new Label
                    {
                        Text = date.Day.ToString(),
                        Size = new Size(32, 32),
                        Location = new Point(10 + (xPos * 38), yPos),
                        TextAlign = ContentAlignment.MiddleCenter,
                        Font = new Font("Segoe UI", 8),
                        Cursor = hasActivity ? Cursors.Hand : Cursors.Arrow,
                        Tag = date
                    };

                    // Check if weekend
                    DayOfWeek dow = date.DayOfWeek;
                    bool isWeekend = dow == DayOfWeek.Saturday || dow == DayOfWeek.Sunday;

                    // Weekend colouring takes priority over selection, so a selected Saturday or
                    // Sunday still looks like a plain weekend cell.
                    if (isWeekend)
                    {
                        // Weekend cells - darkest gray
                        dateLabel.BackColor = Color.FromArgb(42, 42, 42);
                        dateLabel.ForeColor = Color.FromArgb(80, 80, 80);
                    }
                    else if (isSelected)
                    {
                        // Selected weekday
                        dateLabel.BackColor = Color.FromArgb(0, 192, 246);
                        dateLabel.ForeColor = Color.FromArgb(0, 160, 210);
                    }
                    else
                    {
                        dateLabel.BackColor = Color.FromArgb(52, 52, 52);
                        dateLabel.ForeColor = hasActivity ? Color.FromArgb(0, 200, 246) : Color.FromArgb(150, 150, 150);
                    }

                    // Only days with metrics get a click popup and a hover highlight. Empty days
                    // stay inert with the arrow cursor.
                    if (hasActivity)
                    {
                        // isWeekend, isSelected and thisDay are declared inside the loop, so each
                        // cell's handlers capture that cell's own values.
                        DailyMetric thisDay = metric;
                        dateLabel.Click += (s, e) =>
                        {
                            string details = $"{thisDay.Date:dddd, MMMM dd, yyyy}\n\n" +
                                           $"Total Active: {thisDay.ActiveTime:hh\\:mm\\:ss}\n" +
                                           $"Idle Time: {thisDay.IdleTime:hh\\:mm\\:ss}\n" +
                                           $"First Activity: {thisDay.FirstActivity:HH:mm:ss}\n" +
                                           $"Last Activity: {thisDay.LastActivity:HH:mm:ss}";
                            MessageBox.Show(details, L.Get("daily_report"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        };

                        // Weekend cells ignore hover. Weekday cells return on mouse leave to their
                        // selected or plain background, while the foreground colour set above
                        // stays unchanged.
                        dateLabel.MouseEnter += (s, e) =>
                        {
                            if (!isWeekend)
                                dateLabel.BackColor = Color.FromArgb(0, 255, 120);
                        };
                        dateLabel.MouseLeave += (s, e) =>
                        {
                            if (!isWeekend)
                            {
                                dateLabel.BackColor = isSelected ? Color.FromArgb(0, 192, 246) : Color.FromArgb(52, 52, 52);
                            }
                        };
                    }

                    calendarContainer.Controls.Add(dateLabel);

                    xPos++;
                    if (xPos >= 7)
                    {
                        xPos = 0;
                        yPos += 35;
                    }
                }

                Label totalLabel = new Label
                {
                    Text = $"{L.GetValue("total", "Total")}: {FormatTimeAsCompact(totalMonthActiveTime)}",
                    ForeColor = Color.White,
                    Font = new Font("Segoe UI", 9, FontStyle.Bold),
                    TextAlign = ContentAlignment.MiddleRight,
                    Dock = DockStyle.Bottom,
                    Height = 25,
                    Padding = new Padding(10, 5, 10, 5),
                    BackColor = Color.FromArgb(35, 35, 35)
                };

                // The total label is added after the date cells and docked to the bottom of the
                // 280-pixel container.
                panelCalendar.Controls.Add(calendarContainer);
                calendarContainer.Controls.Add(totalLabel);

                int calendarWidth = panelCalendar.Width;
                // Centres the container horizontally. For example, a 400-pixel panel gives x =
                // (400 - 280) / 2 = 60. A panel narrower than 280 gives a negative x.
                calendarContainer.Location = new Point((calendarWidth - 280) / 2, 10);
            }
            catch (Exception ex)
            {
                // Any exception while building the grid leaves the panel with whatever controls
                // were added before the failure.
                MessageBox.Show($"{L.Get("error")}: {ex.Message}", L.GetValue("error_updating_calendar", "Error Updating Calendar"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion


        #region GeneratePreviewCalendar

        /// <summary>
        /// Draws the same previous-month grid as UpdateCalendar. The difference is that with no
        /// resolved ranges it adds no fallback range, so no day is selected and the total stays
        /// zero.
        /// </summary>
        private void GeneratePreviewCalendar()
        {
            try
            {
                panelCalendar.Controls.Clear();

                DateTime baseDate = DateTime.Now.AddMonths(-1);
                DateTime startDate = new DateTime(baseDate.Year, baseDate.Month, 1);
                DateTime endDate = startDate.AddMonths(1).AddDays(-1);

                // An empty list here is passed to GetDailyMetrics unchanged, and it also makes
                // every isSelected test below false.
                List<(DateTime Start, DateTime End)> selectedRanges = GetResolvedSelectedRanges();

                UsersResponse previewResponse = new NewRunningApp().GetDailyMetrics(userAccount.UserId, userAccount.Role, startDate, endDate, selectedRanges).GetAwaiter().GetResult();

                List<DailyMetric> dailyMetrics = API.Common.CheckAPIResponse(previewResponse, this)
                    ? previewResponse.DailyUsages.Select(d => new DailyMetric
                    {
                        Date = d.Date,
                        TotalTime = TimeSpan.FromSeconds(d.ActiveSeconds + d.IdleSeconds + d.OtherSeconds),
                        ActiveTime = TimeSpan.FromSeconds(d.ActiveSeconds),
                        IdleTime = TimeSpan.FromSeconds(d.IdleSeconds),
                        FirstActivity = d.FirstSeen,
                        LastActivity = d.LastSeen
                    }).ToList()
                    : new List<DailyMetric>();

                Panel calendarContainer = new Panel
                {
                    Width = 280,
                    Height = 280,
                    BackColor = Color.FromArgb(40, 40, 40),
                    BorderStyle = BorderStyle.None,
                    Margin = new Padding(10),
                    Padding = new Padding(5)
                };

                Label monthLabel = new Label
                {
                    Text = baseDate.ToString("MMMM yyyy"),
                    ForeColor = Color.White,
                    Font = new Font("Segoe UI", 9, FontStyle.Bold),
                    TextAlign = ContentAlignment.MiddleLeft,
                    Location = new Point(15, 10),
                    Size = new Size(250, 25)
                };
                calendarContainer.Controls.Add(monthLabel);

                string[] dayNames = { "S", "M", "T", "W", "T", "F", "S" };
                for (int i = 0; i < 7; i++)
                {
                    Label dayLabel = new Label
                    {
                        Text = dayNames[i],
                        ForeColor = Color.FromArgb(150, 150, 150),
                        Font = new Font("Segoe UI", 7, FontStyle.Bold),
                        TextAlign = ContentAlignment.MiddleCenter,
                        Size = new Size(32, 28),
                        Location = new Point(10 + (i * 38), 40)
                    };
                    calendarContainer.Controls.Add(dayLabel);
                }

                int yPos = 75;
                int xPos = GetDayOfWeekIndex(startDate.DayOfWeek);

                TimeSpan totalMonthActiveTime = TimeSpan.Zero;

                for (DateTime date = startDate; date <= endDate; date = date.AddDays(1))
                {
                    DailyMetric metric = dailyMetrics.FirstOrDefault(m => m.Date.Date == date.Date);

                    bool hasActivity = metric != null;
                    bool isSelected = selectedRanges.Any(range => date.Date >= range.Start.Date && date.Date <= range.End.Date);

                    if (isSelected && hasActivity)
                    {
                        totalMonthActiveTime += metric.ActiveTime;
                    }

                    Label dateLabel = new Label
                    {
                        Text = date.Day.ToString(),
                        Size = new Size(32, 32),
                        Location = new Point(10 + (xPos * 38), yPos),
                        TextAlign = ContentAlignment.MiddleCenter,
                        Font = new Font("Segoe UI", 8),
                        Cursor = hasActivity ? Cursors.Hand : Cursors.Arrow,
                        Tag = date
                    };

                    // Check if weekend
                    DayOfWeek dow = date.DayOfWeek;
                    bool isWeekend = dow == DayOfWeek.Saturday || dow == DayOfWeek.Sunday;

                    if (isWeekend)
                    {
                        // Weekend cells - darkest gray
                        dateLabel.BackColor = Color.FromArgb(42, 42, 42);
                        dateLabel.ForeColor = Color.FromArgb(80, 80, 80);
                    }
                    else if (isSelected)
                    {
                        dateLabel.BackColor = Color.FromArgb(0, 192, 246);
                        dateLabel.ForeColor = Color.FromArgb(0, 160, 210);
                    }
                    else
                    {
                        dateLabel.BackColor = Color.FromArgb(52, 52, 52);
                        dateLabel.ForeColor = hasActivity ? Color.FromArgb(0, 200, 246) : Color.FromArgb(150, 150, 150);
                    }

                    if (hasActivity)
                    {
                        DailyMetric thisDay = metric;
                        dateLabel.Click += (s, e) =>
                        {
                            string details = $"{thisDay.Date:dddd, MMMM dd, yyyy}\n\n" +
                                           $"Total Active: {thisDay.ActiveTime:hh\\:mm\\:ss}\n" +
                                           $"Idle Time: {thisDay.IdleTime:hh\\:mm\\:ss}\n" +
                                           $"First Activity: {thisDay.FirstActivity:HH:mm:ss}\n" +
                                           $"Last Activity: {thisDay.LastActivity:HH:mm:ss}";
                            // The popup here uses the incident_details title rather than
                            // daily_report.
                            MessageBox.Show(details, L.Get("incident_details"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        };

                        dateLabel.MouseEnter += (s, e) =>
                        {
                            if (!isWeekend)
                                dateLabel.BackColor = Color.FromArgb(0, 255, 120);
                        };
                        dateLabel.MouseLeave += (s, e) =>
                        {
                            if (!isWeekend)
                            {
                                dateLabel.BackColor = isSelected ? Color.FromArgb(0, 192, 246) : Color.FromArgb(52, 52, 52);
                            }
                        };
                    }

                    calendarContainer.Controls.Add(dateLabel);


                    xPos++;
                    if (xPos >= 7)
                    {
                        xPos = 0;
                        yPos += 35;
                    }
                }

                Label totalLabel = new Label
                {
                    Text = $"{L.GetValue("total", "Total")}: {FormatTimeAsCompact(totalMonthActiveTime)}",
                    ForeColor = Color.White,
                    Font = new Font("Segoe UI", 9, FontStyle.Bold),
                    TextAlign = ContentAlignment.MiddleRight,
                    Dock = DockStyle.Bottom,
                    Height = 25,
                    Padding = new Padding(10, 5, 10, 5),
                    BackColor = Color.FromArgb(35, 35, 35)
                };

                panelCalendar.Controls.Add(calendarContainer);
                calendarContainer.Controls.Add(totalLabel);

                int calendarWidth = panelCalendar.Width;
                calendarContainer.Location = new Point((calendarWidth - 280) / 2, 10);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{L.Get("error")}: {ex.Message}", L.Get("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion


        #region Send both daily & weekly Report during Send All Reports

        /// <summary>
        /// Works out the date range, validates it, then sends the daily report and after it the
        /// weekly report for one user. It reports 0, 1 or 2 successes through the status label and
        /// progress bar, and restores the button and bar in finally.
        /// </summary>
        private async Task SendReports(User targetUser)
        {
            try
            {
                DateTime filterEndDate;
                // Determine date range based on report type
                (DateTime StartDate, DateTime EndDate) = (DateTime.Now, DateTime.Now);

                // StartDate and EndDate start as the current moment and are replaced only when the
                // monthly radio is checked.
                if (rbMonthlySnapshot.Checked)
                {
                    // Rejects an end date before the start date. Equal dates pass as a one-day
                    // span. The return still runs the finally block.
                    if (dtpFilterStart.Value.Date > dtpFilterEnd.Value.Date)
                    {
                        MessageBox.Show(L.GetValue("error_filter_end_after_start", "Filter End Date cannot be earlier than Filter Start Date."), "Invalid Date Range", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    DateTime filterStart = dtpFilterStart.Value.Date;
                    filterEndDate = dtpFilterEnd.Value.Date;
                    // A null result from GetFilterSelectedRanges becomes an empty list. An empty
                    // list becomes a single range covering the whole filter span.
                    List<(DateTime Start, DateTime End)> customRange = GetFilterSelectedRanges(filterStart, filterEndDate) ?? [];
                    if (customRange.Count == 0)
                    {
                        customRange =
                        [
                            (filterStart, filterEndDate)
                        ];
                    }
                    // GetFilterWeekDateRange then takes the ranges and the last date in this list,
                    // which is why the list must be non-empty.
                    List<DateTime> dates = GetFilterDatesFromRanges(customRange);

                    if (dates.Count == 0)
                    {
                        MessageBox.Show(L.Get("warning_select_minimum_one_day"), "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    (StartDate, EndDate) = GetFilterWeekDateRange(customRange, dates[^1]);
                }

                // A start later than now cancels sending. With the monthly radio unchecked,
                // StartDate is the earlier captured moment, so this check does not stop the send.
                if (StartDate > DateTime.Now)
                {
                    MessageBox.Show(L.Get("warning_no_time_tracking_future"), L.Get("warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // From here until finally, the button stays disabled and the progress bar is
                // shown. Every return below still passes through finally, which undoes both.
                btnSendAllReports.BeginInvoke(() =>
                {
                    btnSendAllReports.Enabled = false;
                });
                prgSend.BeginInvoke(() =>
                {
                    prgSend.Visible = true;
                    prgSend.Value = 0;
                    prgSend.Maximum = 100;
                });

                // A user without an email is skipped after the bar is shown, and finally hides the
                // bar again.
                if (string.IsNullOrEmpty(targetUser.Email))
                {
                    _ = lblStatus.BeginInvoke(() =>
                    {
                        UpdateStatus(string.Format(L.Get("no_email_for_user"), targetUser.Username), false);
                    });
                    return;
                }

                _ = lblStatus.BeginInvoke(() =>
                {
                    UpdateStatus(string.Format(L.Get("preparing_both_daily_weekly_reports_for"), targetUser.Username), true);
                });

                // The bar moves to 20 before the daily send, 50 between the sends and 100 after
                // both. The weekly report waits for the daily one to finish.
                prgSend.BeginInvoke(() =>
                {
                    prgSend.Value = 20;
                });

                // Send daily report first
                string dailyResult = await SendDailyReport(targetUser, StartDate, dtpFilterStart.Value.Date, dtpFilterEnd.Value.Date);

                prgSend.BeginInvoke(() =>
                {
                    prgSend.Value = 50;
                });

                // Then send weekly report
                string weeklyResult = await SendWeeklyReport(targetUser, dtpFilterStart.Value.Date, dtpFilterEnd.Value.Date);

                prgSend.BeginInvoke(() =>
                {
                    prgSend.Value = 100;
                });

                // Count successes
                int successCount = 0;
                // A send counts as successful when its result text contains the localized
                // "success" string, so the check depends on the current language's wording.
                if (dailyResult.Contains(L.Get("success")))
                {
                    successCount++;
                }

                if (weeklyResult.Contains(L.Get("success")))
                {
                    successCount++;
                }

                if (successCount == 2)
                {
                    _ = lblStatus.BeginInvoke(() =>
                    {
                        UpdateStatus(string.Format(L.Get("both_reports_sent_to"), targetUser.Username), false);
                    });
                }
                else if (successCount == 1)
                {
                    _ = lblStatus.BeginInvoke(() =>
                    {
                        // The one-report message receives the count as its first format argument
                        // and the username as its second.
                        UpdateStatus(string.Format(L.Get("one_report_sent_to"), successCount, targetUser.Username), false);
                    });
                }
                else
                {
                    _ = lblStatus.BeginInvoke(() =>
                    {
                        UpdateStatus(string.Format(L.Get("failed_to_send_reports_to"), targetUser.Username), false);
                    });
                }
            }
            catch (Exception ex)
            {
                // An exception from either send, or from validation, replaces the status with the
                // failure message. Any status already posted for that send stays queued before it.
                _ = lblStatus.BeginInvoke(() =>
                {
                    UpdateStatus(string.Format(L.Get("last_send_failed"), ex.Message), false);
                });
            }
            finally
            {
                // Runs on every exit path, including early returns and exceptions, so the send
                // button is always re-enabled and the bar hidden.
                btnSendAllReports.BeginInvoke(() =>
                {
                    btnSendAllReports.Enabled = true;
                });
                prgSend.BeginInvoke(() =>
                {
                    prgSend.Visible = false;
                });
            }
        }

        #endregion                            

        #endregion
    }
}
