/*
 * Fills the profile tab of the usage control with status labels, a weekly line chart and a per-day
 * app grid. A refresh click calls UpdateProfileUI, which takes stats from its caller or from
 * ApiClient, sets the header, compliance and time labels, then redraws the chart. The chart reads
 * usage rows from ApplicationDbContext, groups them by their date in Pakistan time starting at
 * Monday of the current Pakistan week, and plots hours per day. The grid is filled from the
 * server's weekly breakdown and is refetched only when forced, empty, or older than a threshold
 * measured from _lastAppBreakdownRefresh. A theme change clears the chart legends and reapplies
 * the grid colors through the same grid method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.Global;
using SeldeTro.BusinessLogic.Helpers;
using Microsoft.EntityFrameworkCore;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        #region Time Slot Consolidation Data Structures

        /// <summary>
        /// Pairs a slot's total seconds with a list of per-app entries; the list starts empty
        /// rather than null.
        /// </summary>
        private class TimeSlotData
        {
            public int TotalSeconds { get; set; }
            public List<AppUsageInSlot> TopApps { get; set; } = new List<AppUsageInSlot>();
        }

        private class AppUsageInSlot
        {
            public int AppId { get; set; }
            public string AppName { get; set; } = "";
            public int TotalSeconds { get; set; }
        }

        /// <summary>
        /// Holds one IP address with the times it was first seen and last checked; the address
        /// defaults to an empty string.
        /// </summary>
        private class IpTrackingDisplay
        {
            public string IPAddress { get; set; } = "";
            public DateTime LastChecked { get; set; }
            public DateTime FirstSeen { get; set; }
        }

        #endregion

        /// <summary>
        /// Nothing here is awaited, so UpdateProfileUI runs to completion on the UI thread. The
        /// finally block resets the label and re-enables the button even when the refresh throws.
        /// UpdateProfileUI reports most errors itself in lblProfileStatus, so this message box
        /// shows only errors that escape it.
        /// </summary>
        private async void btnRefreshProfile_Click(object sender, EventArgs e)
        {
            labelNetworkStatus.Text = "Syncing...";
            btnRefreshProfile.Enabled = false;

            try
            {
                UpdateProfileUI();
            }
            catch (Exception ex)
            {
                BigMessageBox.Show(SeldeTro.Resources.Strings.Error, $"Error refreshing profile: {ex.Message}");
            }
            finally
            {
                labelNetworkStatus.Text = "Ready";
                btnRefreshProfile.Enabled = true;
            }
        }

        /// <summary>
        /// Calls from a background thread are re-sent to the UI thread through Invoke. A null stats
        /// value means fetch from the server. A positive rulesBroken count takes precedence, and
        /// the server punishment check is queried only when the count is zero or less.
        /// </summary>
        private void UpdateProfileUI(UsageStatistics stats = null, int rulesBroken = 0)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => UpdateProfileUI(stats, rulesBroken)));
                return;
            }

            try
            {
                // 1. Fetch Latest Stats
                if (stats == null)
                {
                    var client = new ApiClient();
                    stats = client.GetMyUsageStatsFromServer();
                }

                // With no stats, the labels keep their previous text and the chart is not redrawn.
                if (stats == null) return;

                // 2. Headers
                lblProfileName.Text = $"User: {GlobalVariable.PublicUserName}";
                lblProfileDept.Text = $"Dept: {GlobalVariable.PublicDepartment}";

                // 3. System Status (Rules Broken)
                if (rulesBroken > 0)
                {
                    lblProfileScoreStatus.Text = $"Daily Rules Broken: {rulesBroken}";
                    lblProfileScoreStatus.ForeColor = Color.OrangeRed;
                    lblProfileScoreMessage.Text = "Rules limiting your work have been broken (e.g., Rule 17: 80% limit). Focus on productive apps.";
                    panelServerChecking.BackColor = Color.DarkRed;
                }
                else
                {
                    // Check Server Punishment
                    var client = new ApiClient();
                    bool isPunished = client.CheckIfPunishedAsync().GetAwaiter().GetResult();

                    // Admin restriction uses Color.Red, while locally broken rules use DarkRed, so
                    // the two states look different on the panel.
                    if (isPunished)
                    {
                        lblProfileScoreStatus.Text = "System Restricted by Admin";
                        lblProfileScoreStatus.ForeColor = Color.Red;
                        lblProfileScoreMessage.Text = "Your account has been flagged for inactivity or non-compliance. You are in Restricted Mode.";
                        panelServerChecking.BackColor = Color.Red;
                    }
                    else
                    {
                        lblProfileScoreStatus.Text = "System Compliant";
                        lblProfileScoreStatus.ForeColor = Color.Green;
                        lblProfileScoreMessage.Text = "You are maintaining standard compliance with monitoring rules.";
                        panelServerChecking.BackColor = Color.Green;
                    }
                }

                // 4. Usage Stats (Text)
                lblProfileTotalTime.Text = $"Today's Usage: {TimeSpan.FromSeconds(stats.TotalProductiveSeconds + stats.TotalNonProductiveSeconds):hh\\:mm}";

                // The non-productive share is non-productive seconds over total seconds. A zero
                // total is raised to 1 so the division cannot throw, giving 0%.
                long spentSeconds = stats.TotalNonProductiveSeconds;
                long totalSeconds = stats.TotalProductiveSeconds + stats.TotalNonProductiveSeconds;
                if (totalSeconds == 0) totalSeconds = 1;

                TimeSpan spentTime = TimeSpan.FromSeconds(spentSeconds);
                lblProfileWasted.Text = $"Non-Productive: {spentTime:hh\\:mm}";

                // Integer division truncates the percentage: 1800 of 7200 seconds gives 180000 /
                // 7200 = 25, and 1000 of 3000 gives 33.
                int nonProdPct = (int)((spentSeconds * 100) / totalSeconds);
                lblProfileUnusedPercent.Text = $"{nonProdPct}% Distraction";

                // 5. Update Global Line Graph (Historical)
                UpdateGlobalUsageChart();
            }
            catch (Exception ex)
            {
                if (lblProfileStatus != null) lblProfileStatus.Text = "UI Error: " + ex.Message;
            }
        }

        /// <summary>
        /// Rebuilds the single "History" series on every call, and creates a chart area if the
        /// chart has none.
        /// </summary>
        private void UpdateGlobalUsageChart()
        {
            if (chartHourlyUsage == null) return;

            chartHourlyUsage.Series.Clear();

            var chartArea = chartHourlyUsage.ChartAreas.FirstOrDefault();
            if (chartArea == null)
            {
                chartArea = new ChartArea("MainArea");
                chartHourlyUsage.ChartAreas.Add(chartArea);
            }

            var series = new Series("History")
            {
                ChartType = SeriesChartType.Spline,
                BorderWidth = 3,
                Color = Color.DodgerBlue,
                MarkerStyle = MarkerStyle.Circle,
                MarkerSize = 10,
                IsValueShownAsLabel = true,
                LabelForeColor = Color.Black,
                Font = new Font("Segoe UI", 10, FontStyle.Bold),
                LabelFormat = "N1"
            };

            // Ensure we only fetch from Monday to Today (or Monday to Sunday)
            // But if today is Monday, we only show up to Today.
            DateTime todayLocal = DateTime.Now.Date;
            // Only the local Monday and the UTC Monday are used; the Sunday outputs are discarded.
            GetPakistanMondayRange(out DateTime weekStartLocal, out _, out DateTime weekStartUtc, out _);

            using (var db = new ApplicationDbContext())
            {
                // Fetch all data in the local date range we care about
                DateTime queryHorizonUtc = DateTime.UtcNow.AddDays(3); // Safety against clock skew
                // The lower bound sits 18 hours before UTC Monday and the upper bound 3 days past
                // now. Extra rows do no harm, because grouping by Pakistan date and the per-day
                // lookup below drop any date outside the plotted days.
                var allData = db.AppUserCurrentUsageDayWises
                    .Where(d => d.AppUserId == GlobalVariable.g_CurrentUserId &&
                                d.DtTimestamp >= weekStartUtc.AddHours(-18) &&
                                d.DtTimestamp <= queryHorizonUtc)
                    .ToList();

                // Each row is bucketed by its Pakistan calendar date. A row at 20:00 UTC on Sunday
                // becomes 01:00 Monday at UTC+5, so it counts toward Monday.
                var dailyTotals = allData
                    .GroupBy(d => ConvertUtcToPakistanDate(d.DtTimestamp))
                    .Select(g => new { LocalDate = g.Key, TotalSeconds = g.Sum(d => d.DurationInSecUsage) })
                    .ToList();

                // The loop stops at the first date after today, so on a Wednesday it plots three
                // points: Mon, Tue and Wed. A day with no rows plots 0.
                for (int i = 0; i < 7; i++)
                {
                    DateTime currentLocalDate = weekStartLocal.AddDays(i);

                    // SKIP FUTURE DATES
                    if (currentLocalDate > todayLocal) break;

                    var dayData = dailyTotals.FirstOrDefault(x => x.LocalDate == currentLocalDate);
                    // The plotted value is hours: 5400 seconds gives 1.5, which is shown as "1.5"
                    // through the N1 label format.
                    double minutes = dayData != null ? (double)(dayData.TotalSeconds / 3600.0) : 0.0;

                    string dayName = currentLocalDate.ToString("ddd"); // Mon, Tue...
                    series.Points.AddXY(dayName, minutes);
                }

                chartHourlyUsage.Series.Add(series);

                // Auto-scale Y axis for better visibility of low usage
                if (series.Points.Count > 0)
                {
                    // The Y axis has a floor of 1 and 20% headroom: a peak of 0.4 sets a maximum
                    // of 1.0, and a peak of 5 sets 6.
                    double maxVal = series.Points.Max(p => p.YValues[0]);
                    chartArea.AxisY.Maximum = maxVal < 1.0 ? 1.0 : maxVal * 1.2;
                }
                return;
            }
        }

        /// <summary>
        /// Tries the IANA zone id first and then the Windows id; if the second lookup fails, the
        /// exception propagates. DayOfWeek counts Sunday as 0, so on a Sunday diff = (7 + (0 - 1))
        /// % 7 = 6 and the range reaches back to the previous Monday, while a Wednesday gives 2.
        /// localSunday is the last second of the sixth day after Monday.
        /// </summary>
        private void GetPakistanMondayRange(out DateTime localMonday, out DateTime localSunday, out DateTime utcMonday, out DateTime utcSunday)
        {
            TimeZoneInfo pakZone;
            try { pakZone = TimeZoneInfo.FindSystemTimeZoneById("Asia/Karachi"); }
            catch { pakZone = TimeZoneInfo.FindSystemTimeZoneById("Pakistan Standard Time"); }

            DateTime todayPak = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, pakZone);
            int diff = (7 + (todayPak.DayOfWeek - DayOfWeek.Monday)) % 7;
            localMonday = todayPak.Date.AddDays(-1 * diff);
            localSunday = localMonday.AddDays(6).AddHours(23).AddMinutes(59).AddSeconds(59);

            utcMonday = TimeZoneInfo.ConvertTimeToUtc(localMonday, pakZone);
            utcSunday = TimeZoneInfo.ConvertTimeToUtc(localSunday, pakZone);
        }

        /// <summary>
        /// Unlike GetPakistanMondayRange, any failure here, such as neither zone id being found,
        /// falls back to a fixed UTC+5 offset instead of throwing.
        /// </summary>
        private DateTime ConvertUtcToPakistanDate(DateTime utcTime)
        {
            try
            {
                TimeZoneInfo pakZone;
                try { pakZone = TimeZoneInfo.FindSystemTimeZoneById("Asia/Karachi"); }
                catch { pakZone = TimeZoneInfo.FindSystemTimeZoneById("Pakistan Standard Time"); }

                DateTime localTime = TimeZoneInfo.ConvertTimeFromUtc(utcTime, pakZone);
                return localTime.Date;
            }
            catch
            {
                return utcTime.AddHours(5).Date;
            }
        }

        /// <summary>
        /// Only the legends are removed from the chart; its series are left untouched.
        /// </summary>
        private void UpdateProfileUITheme()
        {
            if (chartHourlyUsage != null)
            {
                chartHourlyUsage.Legends.Clear();
            }

            // Refresh data grid colors
            UpdateAppBreakdownGrid();
        }

        #region NEW: Apps Today / This Week Grid

        /// <summary>
        /// A refetch is skipped when it is not forced, the grid already has rows, and the last
        /// fetch is younger than AppBreakdownRefreshThreshold. In that case only the theme colors
        /// are reapplied.
        /// </summary>
        private void UpdateAppBreakdownGrid(bool forceRefresh = false)
        {
            if (dgvAppBreakdown == null) return;

            // CACHING CHECK: Don't re-fetch if we just did it (unless forced)
            if (!forceRefresh && dgvAppBreakdown.Rows.Count > 0 &&
               (DateTime.UtcNow - _lastAppBreakdownRefresh).TotalSeconds < AppBreakdownRefreshThreshold)
            {
                // Just re-apply colors for safety
                dgvAppBreakdown.BackgroundColor = AppTheme.CurrentBackColor;
                dgvAppBreakdown.DefaultCellStyle.BackColor = AppTheme.CurrentBackColor;
                dgvAppBreakdown.DefaultCellStyle.ForeColor = AppTheme.CurrentTextColor;
                return;
            }

            // DataGridView defaults to a white background; ensure it inherits current theme
            dgvAppBreakdown.BackgroundColor = AppTheme.CurrentBackColor;
            dgvAppBreakdown.DefaultCellStyle.BackColor = AppTheme.CurrentBackColor;
            dgvAppBreakdown.DefaultCellStyle.ForeColor = AppTheme.CurrentTextColor;
            // The selection colors match the normal ones, so a selected row does not look
            // highlighted.
            dgvAppBreakdown.DefaultCellStyle.SelectionBackColor = AppTheme.CurrentBackColor;
            dgvAppBreakdown.DefaultCellStyle.SelectionForeColor = AppTheme.CurrentTextColor;

            try
            {
                var apiClient = new ApiClient();
                // Use new Weekly Breakdown Endpoint
                var breakdown = apiClient.GetWeeklyBreakdownFromServer();

                dgvAppBreakdown.Rows.Clear();

                if (breakdown != null && breakdown.Count > 0)
                {
                    foreach (var day in breakdown)
                    {
                        TimeSpan ts = TimeSpan.FromSeconds(day.totalSeconds);
                        // DateTime.Parse follows the current culture. An unparsable date falls to
                        // the catch, which replaces the whole grid with one error row.
                        DateTime dt = DateTime.Parse(day.date);
                        string dayName = dt.ToString("dddd, dd-MMM");

                        DataGridViewRow row = new DataGridViewRow();
                        row.CreateCells(dgvAppBreakdown);
                        row.Cells[0].Value = dayName;
                        // TotalHours is cast, so hours are not wrapped at 24: 93784 seconds gives
                        // TotalHours 26.05 and Minutes 3, shown as "26h 3m".
                        row.Cells[1].Value = $"{(int)ts.TotalHours}h {ts.Minutes}m";
                        row.Cells[2].Value = GetTopAppsForPeriod(day.apps);

                        // Coloring
                        bool isToday = dt.Date == DateTime.Now.Date;
                        if (isToday)
                        {
                            row.DefaultCellStyle.Font = new Font(dgvAppBreakdown.Font, FontStyle.Bold);
                            row.DefaultCellStyle.BackColor = Color.FromArgb(30, 144, 255); // Highlight Today
                            row.DefaultCellStyle.ForeColor = Color.White;
                        }
                        else if (dt.DayOfWeek == DayOfWeek.Sunday || dt.DayOfWeek == DayOfWeek.Saturday)
                        {
                            row.DefaultCellStyle.ForeColor = Color.Gray;
                        }

                        dgvAppBreakdown.Rows.Add(row);
                    }
                }
                else
                {
                    // The placeholder row also counts as a successful fetch, so it stays cached
                    // until the threshold passes.
                    dgvAppBreakdown.Rows.Add("No data", "-", "-");
                }

                // The timestamp is set only when the fill finishes without an exception.
                _lastAppBreakdownRefresh = DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                // Clearing first ensures a failure never leaves a half-filled grid with an error
                // row appended.
                dgvAppBreakdown.Rows.Clear();
                dgvAppBreakdown.Rows.Add("Error", "-", ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Returns "-" for a null or empty list. Otherwise it lists up to three apps by descending
        /// seconds, with hours rounded to at most one decimal: 7200, 5400 and 600 seconds give
        /// "2h", "1.5h" and "0.2h". Apps with equal seconds keep their input order, because
        /// OrderByDescending is stable.
        /// </summary>
        private string GetTopAppsForPeriod(List<UsageApp> apps)
        {
            if (apps == null || apps.Count == 0) return "-";

            var top3 = apps
                .OrderByDescending(a => a.totalSeconds)
                .Take(3)
                .Select(a => $"{a.appName} ({(a.totalSeconds / 3600.0):0.#}h)")
                .ToList();

            return string.Join(", ", top3);
        }
    }
}
