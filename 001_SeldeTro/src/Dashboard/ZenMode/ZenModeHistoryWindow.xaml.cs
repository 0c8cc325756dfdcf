/*
 * Lists the current user's Zen sessions in a chosen date range, with a summary line. Both the
 * Loaded event and the Apply button call LoadSessions. It queries the shared database context
 * under its lock, maps each session to a pre-formatted display row and computes the totals. On any
 * exception it logs the error and shows an error text in the summary, leaving the list as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro.Dashboard.ZenMode
{
    public partial class ZenModeHistoryWindow : Window
    {
        /// <summary>
        /// Row bound to SessionsList; every field is ready-to-show text except IsCompleted.
        /// </summary>
        private class SessionRow
        {
            public string DateText { get; set; }
            public string StartText { get; set; }
            public string EndText { get; set; }
            public string DurationText { get; set; }
            public string ActualText { get; set; }
            public string AllowedApp { get; set; }
            public bool IsCompleted { get; set; }
            public string StatusText { get; set; }
        }

        public ZenModeHistoryWindow()
        {
            InitializeComponent();

            // Default date range: last 30 days
            StartDatePicker.SelectedDate = DateTime.Today.AddDays(-30);
            EndDatePicker.SelectedDate = DateTime.Today;

            // The first load waits for Loaded and uses the same method as the Apply button.
            Loaded += (_, __) => LoadSessions();
        }

        private void OnApplyClicked(object sender, RoutedEventArgs e) => LoadSessions();

        private void OnCloseClicked(object sender, RoutedEventArgs e) => Close();

        private void LoadSessions()
        {
            try
            {
                DateTime start = StartDatePicker.SelectedDate ?? DateTime.Today.AddDays(-30);
                // Adding a day makes the end day inclusive under the < comparison. For example, an
                // end date of 10 Mar keeps sessions starting before 11 Mar 00:00. A cleared picker
                // falls back to today, or to 30 days back for the start.
                DateTime end = (EndDatePicker.SelectedDate ?? DateTime.Today).AddDays(1); // inclusive end day
                int userId = staticClassApplication.currentActiveUserId;

                List<ZenModeSession> sessions;
                // The context is static and shared, so the lock serializes its use. Clearing the
                // change tracker stops the query from returning already-tracked instances with old
                // values.
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                    sessions = staticClassApplication.ucCustomDbContextObj.ZenModeSessions
                        .Where(s => s.UserId == userId && s.StartTime >= start && s.StartTime < end)
                        .OrderByDescending(s => s.StartTime)
                        .ToList();
                }

                var rows = sessions.Select(s =>
                {
                    // Actual elapsed time from start to end, never negative.
                    TimeSpan actual = s.EndTime - s.StartTime;
                    // Truncates toward zero, so 24 min 50 s shows as 24. Math.Max turns a negative
                    // span (EndTime before StartTime) into 0.
                    int actualMin = Math.Max(0, (int)actual.TotalMinutes);

                    var row = new SessionRow
                    {
                        DateText = s.StartTime.ToString("dd MMM yyyy"),
                        StartText = s.StartTime.ToString("hh:mm tt"),
                        EndText = s.EndTime.ToString("hh:mm tt"),
                        DurationText = L.Get("Zen_Min", s.DurationMinutes),
                        // Shown next to the chosen duration so an early end
                        // is visible in the row.
                        ActualText = L.Get("Zen_Min", actualMin),
                        AllowedApp = s.AllowedApp ?? "—",
                        IsCompleted = s.Completed,
                        StatusText = s.Completed ? L.Get("Zen_StatusCompleted") : L.Get("Zen_StatusEndedEarly")
                    };
                    return row;
                }).ToList();

                SessionsList.ItemsSource = rows;

                int total = sessions.Count;
                int completed = sessions.Count(s => s.Completed);
                // Adds up each session's chosen DurationMinutes, taken from the stored sessions
                // rather than from the ActualText values.
                int minutesFocused = sessions.Sum(s => s.DurationMinutes);
                SummaryLabel.Text = L.Get("Zen_HistorySummary", total, completed, minutesFocused);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"ZenModeHistoryWindow.LoadSessions: {ex}");
                SummaryLabel.Text = L.Get("Zen_HistoryLoadError");
            }
        }
    }
}
