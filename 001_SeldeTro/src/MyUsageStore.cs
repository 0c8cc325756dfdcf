using System;
using System.Collections.Generic;
using System.Linq;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    // The store reads and range arithmetic the My Usage tab (ucMyUsageTab.Members.cs) runs.
    // Kept apart from the control, which holds WPF hosts, so the plain WinForms/EF part stands alone.
    public static class MyUsageStore
    {
        // Range kinds, in the order of ucMyUsageTab.UsageRangePreset (Custom, Day, Week, Month).
        public const int Custom = 0, Day = 1, Week = 2, Month = 3;

        public static DateTime MondayOf(DateTime value) => value.Date.AddDays(-(((int)value.DayOfWeek + 6) % 7));

        /// <summary>The whole-day range of the given kind that holds anchor; Custom keeps just that day.</summary>
        public static (DateTime Start, DateTime End) RangeFor(int kind, DateTime anchor)
        {
            DateTime d = anchor.Date;
            switch (kind)
            {
                case Week: return (MondayOf(d), MondayOf(d).AddDays(6));
                case Month: return (new DateTime(d.Year, d.Month, 1), new DateTime(d.Year, d.Month, 1).AddMonths(1).AddDays(-1));
                default: return (d, d);
            }
        }

        /// <summary>Moves the range by step lengths of its kind; a custom range moves by its own day count.</summary>
        public static (DateTime Start, DateTime End) Step(int kind, DateTime start, DateTime end, int step)
        {
            if (kind == Month) return RangeFor(Month, start.Date.AddMonths(step));
            int days = kind == Day ? 1 : kind == Week ? 7 : (end.Date - start.Date).Days + 1;
            return (start.Date.AddDays(days * step), end.Date.AddDays(days * step));
        }

        /// <summary>The user's usage rows whose timestamp lies in [start, end].</summary>
        public static List<AppUserCurrentUsageDayWise> UsageRows(int userId, DateTime start, DateTime end)
        {
            using var db = new CustomDbContext();
            return db.AppUserCurrentUsageDayWises
                .Where(u => u.UserId == userId && u.DtTimestamp >= start && u.DtTimestamp <= end)
                .OrderBy(u => u.DtTimestamp).ToList();
        }

        public static (int TotalSeconds, DateTime? First, DateTime? Last) Totals(IEnumerable<AppUserCurrentUsageDayWise> rows)
        {
            var list = rows.ToList();
            if (list.Count == 0) return (0, null, null);
            return (list.Sum(r => r.DurationInSecUsage), list.Min(r => r.DtTimestamp), list.Max(r => r.DtTimestamp));
        }

        public static int RulesBrokenCount(int userId, DateTime start, DateTime end)
        {
            using var db = new CustomDbContext();
            return db.RulesBrokens.Count(r => r.UserId == userId && r.DtTimestamp >= start && r.DtTimestamp <= end);
        }

        /// <summary>Seconds per app over the rows, largest first, named from the running-apps table.</summary>
        public static List<(string App, int Seconds)> AppSummary(IEnumerable<AppUserCurrentUsageDayWise> rows)
        {
            var byApp = rows.GroupBy(r => r.AppId).Select(g => (Id: g.Key, Seconds: g.Sum(r => r.DurationInSecUsage))).ToList();
            var ids = byApp.Select(a => a.Id).ToArray();
            using var db = new CustomDbContext();
            var names = db.RunningApps.Where(a => Enumerable.Contains(ids, a.Id)).ToList()
                .ToDictionary(a => a.Id, a => !string.IsNullOrWhiteSpace(a.appDisplayName) ? a.appDisplayName
                    : !string.IsNullOrWhiteSpace(a.customname) ? a.customname : a.exename);
            return byApp.OrderByDescending(a => a.Seconds)
                .Select(a => (names.TryGetValue(a.Id, out var n) && !string.IsNullOrWhiteSpace(n) ? n : "#" + a.Id, a.Seconds)).ToList();
        }

        /// <summary>Seconds per time slot of the given length, in slot order; empty slots are left out.</summary>
        public static List<(DateTime Slot, int Seconds)> Slots(IEnumerable<AppUserCurrentUsageDayWise> rows, int minutes)
        {
            long ticks = TimeSpan.FromMinutes(Math.Max(1, minutes)).Ticks;
            return rows.GroupBy(r => new DateTime(r.DtTimestamp.Ticks / ticks * ticks))
                .OrderBy(g => g.Key).Select(g => (g.Key, g.Sum(r => r.DurationInSecUsage))).ToList();
        }

        public static List<IpTrackingLogs> IpLogs(int userId, DateTime start, DateTime end)
        {
            using var db = new CustomDbContext();
            return db.IpTrackingLogs.Where(l => l.UserId == userId && l.dtTs >= start && l.dtTs <= end)
                .OrderByDescending(l => l.dtTs).ToList();
        }
    }
}
