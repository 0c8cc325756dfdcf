/*
 * Turns per-day office usage rows into a team report, with helpers that format durations,
 * percentages and dates and that map local users to attendance accounts. Build keeps the selected
 * machine and sync keys and groups the rows by display name. For each person it sums the seconds
 * and adds one snapshot, productivity, attendance and trend row. It then ranks the trend rows by
 * total active time against the team mean. ParseUtc reads the stored timestamps as UTC, and Build
 * uses them for the live state and the login and logout times.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team
{
    public static partial class TeamReportBuilder
    {
        public const int LateGraceMin = 15;
        private static readonly char[] SparkChars;

        /// <summary>Display name of a usage row: the user name, else the sync id.</summary>
        public static string Person(OrgUsageRow r) => !string.IsNullOrEmpty(r.userName) ? r.userName : (r.syncId ?? "");

        /// <summary>Seconds as "Hh MMm" (or "Mm" under an hour).</summary>
        public static string Dur(int sec)
        {
            // Negative input is clamped so the text never shows a negative duration.
            if (sec < 0) sec = 0;
            // Leftover seconds are dropped: 3725 gives h=1, m=2, so "1h 02m", and 125 gives "2m".
            int h = sec / 3600, m = sec % 3600 / 60;
            return h > 0 ? $"{h}h {m:00}m" : $"{m}m";
        }

        /// <summary>Whole percent of part in whole; 0 when whole is 0.</summary>
        public static int Pct(int part, int whole) => whole <= 0 ? 0 : (int)Math.Round(100.0 * part / whole);

        /// <summary>
        /// The invariant culture keeps the date text the same whatever the machine's culture is.
        /// </summary>
        public static string Fmt(DateTime d) => d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        /// <summary>Attendance accounts (schedule, goals) of the local users, keyed by display name.</summary>
        public static Dictionary<string, AttendanceAccount> BuildLocalAccounts(IEnumerable<User>? users)
        {
            // Keys ignore case, so two users whose names differ only in case share one entry.
            var map = new Dictionary<string, AttendanceAccount>(StringComparer.OrdinalIgnoreCase);
            // A null argument falls back to the application's user list, and then to an empty
            // list.
            foreach (var u in users ?? staticClassApplication.liUsers ?? new List<User>())
            {
                var name = u.FullName ?? "";
                // Users with empty names are skipped, and for a repeated name the first user is
                // kept.
                if (name.Length == 0 || map.ContainsKey(name)) continue;
                // Goals are stored in hours and converted to seconds here, with a null goal
                // counting as 0.
                map[name] = new AttendanceAccount
                {
                    UserName = name,
                    Email = u.Email ?? "",
                    WorkStart = u.TrackingStartTime,
                    WorkEnd = u.TrackingEndTime,
                    WorkDays = u.TrackingActiveDays ?? "",
                    DailyGoalSec = (u.MinOneDayHour ?? 0) * 3600,
                    WeeklyGoalSec = (u.MinOneWeekHour ?? 0) * 3600,
                    MonthlyGoalSec = (u.MinOneMonthHour ?? 0) * 3600,
                    AssessByActive = u.AssessByActiveHours,
                };
            }
            return map;
        }

        /// <summary>
        /// Builds the team report over [from, to] from the office usage rows; selected holds the
        /// "machineId|syncId" keys to include (null = everyone).
        /// </summary>
        public static TeamReportResult Build(List<OrgUsageRow> rows, HashSet<string>? selected, string from, string to,
            string periodLabel, Dictionary<string, AttendanceAccount> accounts)
        {
            // The selection key is machineId, a pipe, then syncId, where a null syncId counts as
            // empty.
            var all = (rows ?? new List<OrgUsageRow>())
                .Where(r => selected == null || selected.Contains(r.machineId + "|" + (r.syncId ?? ""))).ToList();
            // SubjectCount uses the same ordinal display name as the grouping below, so it matches
            // the number of report rows.
            var result = new TeamReportResult
            {
                FromDate = from, ToDate = to, PeriodLabel = periodLabel,
                SubjectCount = all.Select(Person).Distinct(StringComparer.Ordinal).Count(),
                DayRecordCount = all.Count,
                DayCount = all.Select(r => r.usageDate).Distinct(StringComparer.Ordinal).Count(),
            };
            // The clock is read once, so every person is measured against the same instant.
            var nowUtc = DateTime.UtcNow;
            // Grouping is case-sensitive but the output order ignores case.
            foreach (var g in all.GroupBy(Person, StringComparer.Ordinal).OrderBy(g => g.Key, StringComparer.OrdinalIgnoreCase))
            {
                int active = g.Sum(r => r.activeSec), idle = g.Sum(r => r.idleSec), mm = g.Sum(r => r.multimediaSec);
                int prod = g.Sum(r => r.productiveSec), unprod = g.Sum(r => r.unproductiveSec), neutral = g.Sum(r => r.neutralSec);
                // Takes the row with the greatest lastActivityUtc string, where a null sorts as
                // empty.
                var last = g.OrderByDescending(r => r.lastActivityUtc ?? "", StringComparer.Ordinal).First();
                var lastUtc = ParseUtc(last.lastActivityUtc);
                // With no parsable timestamp the gap is maximal, so the person shows as Offline.
                var offline = lastUtc.HasValue ? nowUtc - lastUtc.Value : TimeSpan.MaxValue;
                // A gap of 15 minutes or less means Active and up to 60 means Idle. For example,
                // 30 minutes ago gives Idle.
                result.Snapshot.Add(new SnapshotVm
                {
                    Person = g.Key, State = offline.TotalMinutes <= 15 ? "Active" : offline.TotalMinutes <= 60 ? "Idle" : "Offline",
                    ActiveStr = Dur(active), IdleStr = Dur(idle), MultimediaStr = Dur(mm), ProdPctStr = Pct(prod, active) + "%",
                    CurrentApp = last.currentApp ?? "", LastSeen = lastUtc?.ToLocalTime().ToString("g") ?? "—",
                });
                result.Productivity.Add(new ProductivityVm
                {
                    Person = g.Key, ActiveStr = Dur(active), IdleStr = Dur(idle), MultimediaStr = Dur(mm),
                    ProdPctStr = Pct(prod, active) + "%", ProdStr = Dur(prod), UnprodStr = Dur(unprod), NeutralStr = Dur(neutral),
                    Distractions = g.Sum(r => r.distractionCount),
                });
                // Only days with some active time count as present.
                var days = g.Where(r => r.activeSec > 0).GroupBy(r => r.usageDate).ToList();
                // Takes the earliest local first-activity time per day; a day with no parsable
                // timestamp adds midnight through DefaultIfEmpty.
                var logins = days.Select(d => d.Select(r => ParseUtc(r.firstActivityUtc)).Where(x => x.HasValue).Select(x => x!.Value.ToLocalTime().TimeOfDay).DefaultIfEmpty().Min()).ToList();
                var logouts = days.Select(d => d.Select(r => ParseUtc(r.lastActivityUtc)).Where(x => x.HasValue).Select(x => x!.Value.ToLocalTime().TimeOfDay).DefaultIfEmpty().Max()).ToList();
                // Times are averaged by ticks, so logins at 08:50 and 09:10 give 09:00.
                result.Attendance.Add(new AttendanceVm
                {
                    Person = g.Key, DaysPresent = days.Count,
                    AvgLogin = days.Count == 0 ? "—" : TimeSpan.FromTicks((long)logins.Average(t => t.Ticks)).ToString(@"hh\:mm"),
                    AvgLogout = days.Count == 0 ? "—" : TimeSpan.FromTicks((long)logouts.Average(t => t.Ticks)).ToString(@"hh\:mm"),
                    TotalActiveStr = Dur(active), AvgPerDayStr = Dur(days.Count == 0 ? 0 : active / days.Count),
                });
                result.Trends.Add(new TrendVm { Person = g.Key, TotalActiveSec = active, TotalActiveStr = Dur(active), AvgProdPct = Pct(prod, active), AvgProdPctStr = Pct(prod, active) + "%" });
            }
            var ranked = result.Trends.OrderByDescending(t => t.TotalActiveSec).ToList();
            // The team mean is truncated to whole seconds.
            int teamAvg = ranked.Count == 0 ? 0 : (int)ranked.Average(t => t.TotalActiveSec);
            for (int i = 0; i < ranked.Count; i++)
            {
                ranked[i].Rank = i + 1;
                // With totals 7200 and 3600 the mean is 5400, giving "+30m" and "−30m"; a total
                // equal to the mean gets "+".
                ranked[i].VsTeam = (ranked[i].TotalActiveSec >= teamAvg ? "+" : "−") + Dur(Math.Abs(ranked[i].TotalActiveSec - teamAvg));
            }
            result.Trends = ranked;
            return result;
        }

        /// <summary>
        /// Text without an offset is read as UTC, text with an offset is converted to UTC, and null
        /// or unparsable text gives null.
        /// </summary>
        private static DateTime? ParseUtc(string? iso) => DateTime.TryParse(iso, CultureInfo.InvariantCulture,
            DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var d) ? d : null;
    }
}
