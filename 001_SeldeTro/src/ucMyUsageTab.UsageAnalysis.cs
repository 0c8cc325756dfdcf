/*
 * Loads yesterday's totals, draws the streak calendar, merges the local daily report into
 * _tempLogsData and refreshes the detailed chart. LoadYesterdayUsageFromDatabase mirrors the today
 * loader: kids go to the server loader, and other users sum yesterday's Activities rows into
 * _yesterdayTotalUsage and _usageByApp. GenerateStreakCalendarForMonth rebuilds the table as a
 * header row plus six Monday-first weeks. AggregateAndPopulateDetailedChart fetches timeline data,
 * groups it into slots and adds series to the chart, logging and rethrowing any failure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using KaizenLicenseUtility;
using Microsoft.EntityFrameworkCore;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        private void BtnCheckYesterday_Click(object sender, EventArgs e)
        {
            // The load is started without awaiting it, so the refresh button is hidden before the
            // load finishes.
            LoadYesterdayUsageFromDatabase();
            btnTabUsageRefresh.Visible = false;
        }

        /// <summary>
        ///     Load yesterday's total usage from database
        /// </summary>
        private async Task LoadYesterdayUsageFromDatabase()
        {
            try
            {
                var today = DateTime.Today;
                var targetKey = today.ToString("yyyyMMdd");

                // Clear existing data
                _yesterdayTotalUsage = TimeSpan.Zero;
                // Clearing happens here for both paths; kid accounts are cleared again inside
                // LoadYesterdayUsageFromServer after its fetch.
                _usageByApp.Clear();
                _sourcePerApp.Clear(); // reset tagging

                // Check if user is kid (online only)
                if (_user.IsKid)
                    await LoadYesterdayUsageFromServer();
                // Local database for non-Kids
                else
                    using (var context = new ApplicationDbContext())
                    {
                        // yesterday is derived from DateTime.Today, so a run just after midnight
                        // reads the day that has just ended.
                        var yesterday = today.AddDays(-1);
                        // Rows with no Date are skipped, and the query runs synchronously with
                        // ToList inside the async method. Each row's Minutes adds into both the
                        // day total and its app's total, tagged "db".
                        var yesterdayLogs = context.Activities
                            .Where(l => l.Date.HasValue && l.Date.Value.Date == yesterday)
                            .ToList();

                        foreach (var log in yesterdayLogs)
                        {
                            var timeSpan = TimeSpan.FromMinutes(log.Minutes);
                            _yesterdayTotalUsage = _yesterdayTotalUsage.Add(timeSpan);

                            var appName = AppRegistry.GetApplicationById(log.AppId);
                            if (!_usageByApp.ContainsKey(appName))
                                _usageByApp[appName] = TimeSpan.Zero;
                            _usageByApp[appName] = _usageByApp[appName].Add(timeSpan);

                            // Tag source as DB
                            _sourcePerApp[appName] = "db";
                        }

                        SimpleLogger.Log($"Loaded {yesterdayLogs.Count} log entries from database");
                    }
            }
            catch (Exception ex)
            {
                // On failure, yesterday's total and both maps are emptied.
                SimpleLogger.LogError(ex);
                _yesterdayTotalUsage = TimeSpan.Zero;
                _usageByApp.Clear();
                _sourcePerApp.Clear();
            }
        }
        
        private void GenerateStreakCalendarForMonth(DateTime monthStart)
        {
            // Clear existing cells
            StreakCalendarTable.Controls.Clear();
            StreakCalendarTable.ColumnStyles.Clear();
            StreakCalendarTable.RowStyles.Clear();

            // Seven equal percentage columns, one per weekday, and seven absolute rows: a 30-pixel
            // header row and six 35-pixel week rows, enough for any month.
            StreakCalendarTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 14.3f));
            StreakCalendarTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 14.3f));
            StreakCalendarTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 14.3f));
            StreakCalendarTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 14.3f));
            StreakCalendarTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 14.3f));
            StreakCalendarTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 14.3f));
            StreakCalendarTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 14.3f));

            StreakCalendarTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            StreakCalendarTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 35));
            StreakCalendarTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 35));
            StreakCalendarTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 35));
            StreakCalendarTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 35));
            StreakCalendarTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 35));
            StreakCalendarTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 35));

            // Get the 108px cell size
            var cellSize = 108;

            // Update the UI labels to match
            MonthLabel.MinimumSize = new Size(cellSize, 30);


            // Add day headers
            var dayNames = new[] { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };
            for (var col = 0; col < 7; col++)
            {
                var header = new Label
                {
                    Text = dayNames[col],
                    Font = new Font("Segoe UI", 9, FontStyle.Bold),
                    ForeColor = Color.White,
                    BackColor = Color.FromArgb(40, 40, 50),
                    Dock = DockStyle.Fill,
                    Margin = new Padding(2),
                    Height = 28, // Fixed header height
                    AutoSize = false,
                    TextAlign = ContentAlignment.MiddleCenter
                };
                // Header row 0 holds Mon to Sun, matching the Monday-first offset used below.
                StreakCalendarTable.Controls.Add(header, col, 0);
            }


            // Generate calendar rows FOR THE SPECIFIC MONTH
            var year = monthStart.Year;
            var month = monthStart.Month;

            // Get the first day of the month
            var firstDayOfMonth = new DateTime(year, month, 1);

            // Calculate offset to start from Monday
            var firstDayOfWeek = (int)firstDayOfMonth.DayOfWeek;
            // DayOfWeek counts Sunday as 0, so the Monday-first offset is 6 for Sunday and
            // DayOfWeek − 1 otherwise. A month starting on a Wednesday (3) has offset 2, so the
            // grid opens on the Monday two days before the 1st.
            var offset = (firstDayOfWeek == 0 ? 6 : firstDayOfWeek - 1);
            var firstDayToShow = firstDayOfMonth.AddDays(-offset);

            // Generate 6 weeks (42 days total)
            for (var week = 0; week < 6; week++)
            for (var dayOfWeek = 0; dayOfWeek < 7; dayOfWeek++)
            {
                // Cells run week by week in rows 1 to 6, 42 dates in all. Dates from the previous
                // or next month are flagged by comparing only the month number, which is enough
                // because the 42 days span at most three consecutive months.
                var currentDate = firstDayToShow.AddDays(week * 7 + dayOfWeek);
                var isInCurrentMonth = currentDate.Month == month;

                var dateCell = CreateEnhancedCalendarDateCell(currentDate, dayOfWeek, week, isInCurrentMonth);
                StreakCalendarTable.Controls.Add(dateCell, dayOfWeek, week + 1);
            }
        }

        /// <summary>
        /// Replaces entries in _tempLogsData with the daily local report for the same module; it
        /// adds modules not already present.
        /// </summary>
        private void AppendLocalUsageToLogData()
        {
            try
            {
                // Add local data to _tempLogsData for UI display
                if (_tempLogsData == null)
                    _tempLogsData = new AllMyLogsForTheDay
                    {
                        UserId = _user.UserId,
                        Date = DateTime.Today,
                        DeviceType = DeviceType.DesktopApp,
                        DeviceName = Environment.MachineName
                    };
                if (_tempLogsData.AppUsageLogs == null)
                    _tempLogsData.AppUsageLogs = new List<AppUsageLog>();


                // The report is requested for today with the system temp folder as output path;
                // the first log line counts _usageByApp, the second the report entries returned.
                var usageOut = Path.GetTempPath();
                var logs = AppRegistry.AppUsageWeeklyReport("daily", DateTime.Today
                    , 0, usageOut, ".05", _user);

                SimpleLogger.Log($"[APPEND-LOCAL] Added {_usageByApp.Count} local usage entries");

                SimpleLogger.Log($"[APPEND-LOCAL] Added {logs?.Count ?? 0} local usage entries");
                foreach (var log in logs)
                {
                    // Matching is on ModuleId only, so a report entry takes the position of the
                    // existing entry for its module, whatever that entry's name or duration.
                    var existingLog = _tempLogsData.AppUsageLogs.FirstOrDefault(x => x.ModuleId == log.ModuleId);

                    if (existingLog == null)
                    {
                        _tempLogsData.AppUsageLogs.Add(log);
                        continue;
                    }
                    var index = _tempLogsData.AppUsageLogs.IndexOf(existingLog);
                    _tempLogsData.AppUsageLogs[index] = log;
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; entries merged before the failure stay in
                // _tempLogsData.
                SimpleLogger.LogError(ex);
            }
        }

        private async Task AggregateAndPopulateDetailedChart()
        {
            try
            {
                var today = DateTime.Today;
                var currentTime = DateTime.Now;

                // Clear and prepare chart
                if (_detailedUsageChart != null)
                {
                    // When no chart exists the clearing is skipped, but data is still fetched and
                    // aggregated.
                    _detailedUsageChart.Series.Clear();
                    // Configure chart area
                    var chartArea = _detailedUsageChart.ChartAreas[0];
                }

                // Get 24-hour timeline data
                var timelineData = await Get24HourTimelineData();

                // Group activity by 5-minute intervals and applications
                var chartData = AggregateAppUsageSlots(timelineData);

                // Create stacked column series for each application
                CreateStackedColumnSeries(chartData);
            }
            catch (Exception ex)
            {
                SimpleLogger.LogError(ex);
                // Unlike the loaders, this method rethrows after logging, so the caller must
                // handle the failure.
                throw;
            }
        }
    }
}
