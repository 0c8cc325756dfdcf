/*
 * Drives the activity and debug parts of the usage tab. The debug-log button opens today's log
 * file in Notepad, creating the file first if needed. ShowIpList records when IP data was last
 * shown, restarts the refresh timer with a single Tick subscription and pushes the rows to the
 * grid. PopulateUsageLogsTable fetches a kid's online logs, keeps the recent ones and adds one
 * four-cell row per log through AddUsageLogRow, after ClearUsageLogsTable has disposed the
 * previous cells and their fonts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;

namespace SeldeTro
{
    public partial class ucMyUsageTab
    {
        
         private void btnDebugLogs_Click(object sender, EventArgs e)
        {
            var isDebug = UTB_CONSTANTS.IsDebugBuild;

            // The file lives under the application folder in logs\debug or logs\release, depending
            // on the build, and is named yyyyMMdd.txt for today.
            var logDir = Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory,
                "logs",
                isDebug ? "debug" : "release");

            var logFile = Path.Combine(
                logDir,
                $"{DateTime.Today:yyyyMMdd}.txt"
            );

            // A missing file is created, along with its folder, holding one header line with
            // today's date, so Notepad always opens an existing file.
            if (File.Exists(logFile))
            {
                // Open Notepad with the log file
                System.Diagnostics.Process.Start("notepad.exe", logFile);
            }
            else
            {
                // If file doesn't exist, open Notepad with empty file
                // Create the empty file
                Directory.CreateDirectory(Path.GetDirectoryName(logFile)!);
                File.WriteAllText(logFile, $"# Log file for {DateTime.Today:yyyy-MM-dd}" + Environment.NewLine);
                System.Diagnostics.Process.Start("notepad.exe", logFile);
            }
        }
        
        private void ShowIpList(List<IpTrackingDisplay> ipData, int daysBack)
        {
            _lastIpTrackingAt = DateTime.Now;
            _lastDaysBack = daysBack;

            // keep the list up-to-date while Debug page is visible
            _ipTrackingTimer.Stop();
            // Removing the handler before adding it keeps exactly one subscription, so repeated
            // calls do not make each tick run TrackingSecondsTimer_Tick several times.
            _ipTrackingTimer.Tick -= TrackingSecondsTimer_Tick;
            _ipTrackingTimer.Tick += TrackingSecondsTimer_Tick;
            _ipTrackingTimer.Start();

            // The grid update goes through SafeInvoke, the same helper this control uses elsewhere
            // when InvokeRequired is true.
            this.SafeInvoke(_ => UpdateIpTrackingGrid(ipData));
        }
        
        

        /// <summary>
        /// async void, so callers start it without awaiting; every failure is caught here, logged
        /// and shown on the validation label instead of escaping.
        /// </summary>
        private async void PopulateUsageLogsTable()
        {
            try
            {
                // Clear and setup table
                ClearUsageLogsTable();
                UsageLogsTable.RowCount = 0;

                // Set column widths for the 4 columns
                UsageLogsTable.ColumnStyles[0].Width = 28; // Date
                UsageLogsTable.ColumnStyles[1].Width = 25; // Start time
                UsageLogsTable.ColumnStyles[2].Width = 25; // End time
                UsageLogsTable.ColumnStyles[3].Width = 22; // Duration

                LogDateValidationLabel("Loading activity logs...");

                List<AppUsageLog> usageLogs = null;

                // Only kid accounts fetch logs; for any other user usageLogs stays null and the
                // method stops at the "No activity logs found" message.
                if (_user.IsKid)
                    usageLogs = await GetKidsOnlineLogsFromServer();

                if (usageLogs == null || !usageLogs.Any())
                {
                    LogDateValidationLabel("No activity logs found", warning: true);
                    return;
                }

                // Filter to today only (or last 24 hours)
                var todayLogs = usageLogs
                    .Where(l => l.StartTime.Date == DateTime.Today || l.EndTime > DateTime.Now.AddHours(-24))
                    .OrderByDescending(l => l.StartTime)
                    .Take(50) // Show last 50 app sessions
                    .ToList();

                // The filter keeps logs that started today or ended within the last 24 hours,
                // newest start first, capped at 50. A log from 22:00 to 23:00 yesterday still
                // appears at 10:00 today because it ended 11 hours ago.
                if (!todayLogs.Any())
                {
                    LogDateValidationLabel("No activity logs found for today", warning: true);
                    return;
                }

                // Add each log row with color coding
                foreach (var log in todayLogs)
                {
                    AddUsageLogRow(
                        log.AppName,
                        log.StartTime.ToString("h:mm tt"), // 11:00 AM format
                        log.EndTime.ToString("h:mm tt"), // 1:00 PM format  
                        log.Duration, // Use the timespan directly for color coding
                        true // Add numbers for better readability
                    );
                }

                LogDateValidationLabel($"Found {todayLogs.Count} activity entries");
                dataRetrieved = true;
            }
            catch (Exception ex)
            {
                SimpleLogger.LogError(ex);
                LogDateValidationLabel("Error loading usage logs", warning: true);
            }
        }

        

        /// <summary>
        /// Removes every cell from the activity table and disposes the cells and their own fonts.
        /// </summary>
        private void ClearUsageLogsTable()
        {
            // The cells are copied to a list before Clear so they can still be disposed once
            // detached from the table.
            var oldCells = UsageLogsTable.Controls.Cast<Control>().ToList();
            UsageLogsTable.Controls.Clear();
            foreach (var cell in oldCells)
            {
                // Only fonts that are not the panel's own are collected, which skips a label that
                // has no font of its own and reports its parent's; the fonts are gathered before
                // Dispose and released after it.
                var fonts = cell.Controls.OfType<Label>()
                    .Select(l => l.Font)
                    .Where(f => !ReferenceEquals(f, cell.Font))
                    .ToList();
                cell.Dispose();
                fonts.ForEach(f => f.Dispose());
            }
        }

        private void AddUsageLogRow(string appName, string startTime, string endTime, TimeSpan duration,
            bool addNumber = false)
        {
            // The row index is the count before the increment, so rows fill 0, 1, 2 in call order.
            // Odd indexes take the alternate background, and with numbering on, the third row
            // reads "3. " followed by the display name.
            var rowIndex = UsageLogsTable.RowCount;
            UsageLogsTable.RowCount++;

            var isAlternate = rowIndex % 2 == 1;
            var rowBackColor = isAlternate ? getAlternateLogDateBackColor(19) : getAlternateLogDateBackColor(25);

            // App Name cell
            var appNamePanel = new Panel
            {
                Dock = DockStyle.Fill,
                BackColor = rowBackColor,
                Height = 35
            };

            var fullName = addNumber ? $"{rowIndex + 1}. {GetDisplayName(appName)}" : GetDisplayName(appName);
            // Each label gets a new Font instance, which ClearUsageLogsTable disposes when the
            // table is rebuilt.
            var lblApp = new Label
            {
                Text = fullName,
                ForeColor = getAlternateLogDateForeColor(248),
                Font = new Font("Segoe UI", 9, FontStyle.Bold),
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                Padding = new Padding(8, 0, 4, 0)
            };
            appNamePanel.Controls.Add(lblApp);

            // Start Time cell
            var startTimePanel = new Panel
            {
                Dock = DockStyle.Fill,
                BackColor = rowBackColor,
                Height = 35
            };

            var lblStart = new Label
            {
                Text = startTime,
                ForeColor = getAlternateLogDateForeColor(203),
                Font = new Font("Segoe UI", 9),
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                Padding = new Padding(4, 0, 4, 0)
            };
            startTimePanel.Controls.Add(lblStart);

            // End Time cell
            var endTimePanel = new Panel
            {
                Dock = DockStyle.Fill,
                BackColor = rowBackColor,
                Height = 35
            };

            var lblEnd = new Label
            {
                Text = endTime,
                ForeColor = getAlternateLogDateForeColor(203),
                Font = new Font("Segoe UI", 9),
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                Padding = new Padding(4, 0, 4, 0)
            };
            endTimePanel.Controls.Add(lblEnd);

            // Duration cell with color coding by daily usage percentage
            var durationPanel = new Panel
            {
                Dock = DockStyle.Fill,
                BackColor = rowBackColor,
                Height = 35
            };

            // The duration's colour comes from CalculateDailyUsagePercentage of that duration, not
            // from the row position.
            var usageColor = getAlternateLogDateForeColor2(CalculateDailyUsagePercentage(duration));
            var lblDuration = new Label
            {
                Text = FormatTimeDisplay(duration),
                ForeColor = usageColor,
                Font = new Font("Segoe UI", 9, FontStyle.Bold),
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                Padding = new Padding(4, 0, 4, 0)
            };
            durationPanel.Controls.Add(lblDuration);

            // Add cells to table
            UsageLogsTable.Controls.Add(appNamePanel, 0, rowIndex);
            UsageLogsTable.Controls.Add(startTimePanel, 1, rowIndex);
            UsageLogsTable.Controls.Add(endTimePanel, 2, rowIndex);
            UsageLogsTable.Controls.Add(durationPanel, 3, rowIndex);
        }
    }
}
