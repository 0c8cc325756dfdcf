using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms.DataVisualization.Charting;

namespace SeldeTro.BusinessLogic.Reports
{
    /// <summary>Per-day totals of the activity recorded in the store (this PC's window-title time; the user's websites and rules broken, everyone's without a user).</summary>
    internal static class DayTotals
    {
        public static List<(DateTime Day, int ActiveSeconds, int Websites, int RulesBroken)> For(DateTime firstDay, DateTime lastDay, User user = null)
        {
            using var db = new CustomDbContext();
            DateTime from = firstDay.Date, to = lastDay.Date.AddDays(1);
            int? uid = user?.Id;
            var titles = db.AppTitleUsages.Where(t => t.DateandTime >= from && t.DateandTime < to).ToList();
            var sites = db.DomainVisitedLists.Where(d => (uid == null || d.UserId == uid) && d.DateandTime >= from && d.DateandTime < to).ToList();
            var rules = db.RulesBrokens.Where(r => r.DtTimestamp >= from && r.DtTimestamp < to).ToList()
                .Where(r => uid == null || r.UserId == uid && (string.IsNullOrEmpty(r.EmailID) || string.Equals(r.EmailID, user.Email, StringComparison.OrdinalIgnoreCase))).ToList();
            var days = new List<(DateTime, int, int, int)>();
            for (var d = from; d < to; d = d.AddDays(1))
            {
                var next = d.AddDays(1);
                int active = titles.Where(t => t.DateandTime >= d && t.DateandTime < next)
                    .Sum(t => (int)Math.Max(0, ((t.DateandTimeUpdated ?? t.DateandTime) - t.DateandTime).TotalSeconds));
                days.Add((d, active,
                    sites.Count(s => s.DateandTime >= d && s.DateandTime < next),
                    rules.Count(r => r.DtTimestamp >= d && r.DtTimestamp < next)));
            }
            return days;
        }
    }

    public static class StatisticsHelper
    {
        /// <summary>
        /// Writes the user's statistics of the 7 days before the designated date and of that
        /// date's month (active time, websites visited, rules broken per day, with totals) as a
        /// CSV file and returns its path; "" when there is no date.
        /// </summary>
        public static Task<string> CreateUserWeeklyAndMonthlyStatics(IProgress<string> progress, User user, DateTime? designatedTime) => Task.Run(() =>
        {
            if (designatedTime == null || designatedTime.Value == DateTime.MinValue) return "";
            var date = designatedTime.Value.Date;
            var monthStart = new DateTime(date.Year, date.Month, 1);
            progress?.Report("Collecting the week and month statistics…");
            var week = DayTotals.For(date.AddDays(-7), date.AddDays(-1), user);
            var month = DayTotals.For(monthStart, date, user);
            var sb = new StringBuilder();
            void Section(string title, List<(DateTime Day, int ActiveSeconds, int Websites, int RulesBroken)> rows)
            {
                sb.AppendLine(title).AppendLine("Date,Active minutes,Websites visited,Rules broken");
                foreach (var r in rows)
                    sb.AppendLine($"{r.Day:yyyy-MM-dd},{r.ActiveSeconds / 60},{r.Websites},{r.RulesBroken}");
                sb.AppendLine($"Total,{rows.Sum(r => r.ActiveSeconds) / 60},{rows.Sum(r => r.Websites)},{rows.Sum(r => r.RulesBroken)}").AppendLine();
            }
            Section($"Week {date.AddDays(-7):yyyy-MM-dd} to {date.AddDays(-1):yyyy-MM-dd}", week);
            Section($"Month {monthStart:MMMM yyyy}", month);
            var name = string.Concat((user.WindowsAccountName ?? "user").Split(Path.GetInvalidFileNameChars()));
            var path = Path.Combine(Path.GetTempPath(), $"Statistics_{name}_{date:yyyyMMdd}.csv");
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(true));
            progress?.Report("Statistics written to " + path);
            return path;
        });
    }

    public static class ChartToImageSender
    {
        /// <summary>Column chart of the active minutes of the 7 days before the date, saved as a PNG; returns its path ("" without a date).</summary>
        public static Task<string> GetWeeklyActivityChart(DateTime? date) => Task.Run(() =>
        {
            if (date == null || date.Value == DateTime.MinValue) return "";
            var days = DayTotals.For(date.Value.Date.AddDays(-7), date.Value.Date.AddDays(-1));
            using var chart = new Chart { Width = 640, Height = 320, BackColor = Color.White };
            chart.ChartAreas.Add(new ChartArea("week") { BackColor = Color.White });
            chart.ChartAreas[0].AxisY.Title = "Active minutes";
            var series = new Series("Active") { ChartType = SeriesChartType.Column, ChartArea = "week", Color = Color.SteelBlue, IsValueShownAsLabel = true };
            foreach (var d in days) series.Points.AddXY(d.Day.ToString("ddd dd"), d.ActiveSeconds / 60);
            chart.Series.Add(series);
            var path = Path.Combine(Path.GetTempPath(), $"WeeklyActivity_{date.Value:yyyyMMdd}_{Guid.NewGuid():N}.png");
            chart.SaveImage(path, ImageFormat.Png);
            return path;
        });
    }
}
