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
        /// <summary>
        /// The attendance grid over [from, to]: one row per person and day, or with cumulative one
        /// row per person over the period; login/logout, hours by kind, goal met (the account's
        /// daily, weekly or monthly goal by mode), late after the work start plus LateGraceMin.
        /// With includeRoster the local users not in known get an absent row.
        /// </summary>
        public static List<AttendanceRow> BuildAttendanceReport(List<OrgUsageRow> rows, bool cumulative, Dictionary<string, AttendanceAccount> accounts,
            bool includeRoster, HashSet<string> known, string from, string to, string mode)
        {
            var result = new List<AttendanceRow>();
            foreach (var person in (rows ?? new List<OrgUsageRow>()).GroupBy(r => r.syncId ?? "", StringComparer.Ordinal))
            {
                string name = Person(person.First());
                accounts.TryGetValue(name, out var acct);
                var parts = cumulative ? new[] { person.AsEnumerable() } : person.GroupBy(r => r.usageDate ?? "").OrderBy(g => g.Key, StringComparer.Ordinal).Select(g => g.AsEnumerable()).ToArray();
                foreach (var part in parts)
                {
                    var list = part.ToList();
                    string day = cumulative ? (from == to ? from : from + " → " + to) : list[0].usageDate ?? "";
                    int goal = acct == null ? 0 : !cumulative || mode == "day" ? acct.DailyGoalSec : mode == "week" ? acct.WeeklyGoalSec : mode == "month" ? acct.MonthlyGoalSec : acct.DailyGoalSec * Math.Max(1, list.Select(r => r.usageDate).Distinct().Count());
                    result.Add(AttendanceRowOf(list, name, person.Key, day, acct, goal));
                }
            }
            if (includeRoster)
                foreach (var u in (staticClassApplication.liUsers ?? new List<User>()).Where(u => !string.IsNullOrEmpty(u.SyncId) && !known.Contains(u.SyncId)))
                    result.Add(new AttendanceRow { UserName = u.FullName ?? u.Username ?? "", UserEmail = u.Email ?? "", SyncId = u.SyncId, Date = from, SortDate = from, IsAbsent = true, Status = "Absent", StatusTip = "No activity reported in this period." });
            return result.OrderBy(r => r.UserName, StringComparer.OrdinalIgnoreCase).ThenBy(r => r.SortDate, StringComparer.Ordinal).ToList();
        }

        private static AttendanceRow AttendanceRowOf(List<OrgUsageRow> rows, string name, string syncId, string day, AttendanceAccount? acct, int goalSec)
        {
            int active = rows.Sum(r => r.activeSec), idle = rows.Sum(r => r.idleSec), mm = rows.Sum(r => r.multimediaSec);
            int prod = rows.Sum(r => r.productiveSec), unprod = rows.Sum(r => r.unproductiveSec), neutral = rows.Sum(r => r.neutralSec);
            var firsts = rows.Select(r => ParseUtc(r.firstActivityUtc)).Where(t => t.HasValue).Select(t => t!.Value.ToLocalTime()).ToList();
            var lasts = rows.Select(r => ParseUtc(r.lastActivityUtc)).Where(t => t.HasValue).Select(t => t!.Value.ToLocalTime()).ToList();
            DateTime? login = firsts.Count > 0 ? firsts.Min() : null, logout = lasts.Count > 0 ? lasts.Max() : null;
            int counted = acct?.AssessByActive == true ? active : active + idle;
            bool late = acct?.WorkStart is TimeSpan ws && login.HasValue && login.Value.TimeOfDay > ws.Add(TimeSpan.FromMinutes(LateGraceMin));
            bool absent = active == 0;
            var row = new AttendanceRow
            {
                Date = day, SortDate = day, UserName = name, UserEmail = rows[0].userEmail ?? acct?.Email ?? "", SyncId = syncId,
                Day = DateTime.TryParse(day, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d.DayOfWeek.ToString() : "",
                Login = login?.ToString("HH:mm") ?? "—", Logout = logout?.ToString("HH:mm") ?? "—",
                TotalSec = active + idle, ActiveSec = active, IdleSec = idle, MultimediaSec = mm, ProductiveSec = prod, UnproductiveSec = unprod, NeutralSec = neutral,
                TotalHrs = Dur(active + idle), ActiveHrs = Dur(active), IdleHrs = Dur(idle), Multimedia = Dur(mm),
                ProductiveHrs = Dur(prod), UnproductiveHrs = Dur(unprod), NeutralHrs = Dur(neutral),
                MultimediaPctN = Pct(mm, active), ProductivePctN = Pct(prod, active), UnproductivePctN = Pct(unprod, active),
                IsAbsent = absent, IsLate = late,
                DailyHrsMet = goalSec <= 0 ? "—" : counted >= goalSec ? "Yes" : "No", HoursNotMet = goalSec > 0 && counted < goalSec,
                OvertimeSec = goalSec > 0 && counted > goalSec ? counted - goalSec : 0,
                Status = absent ? "Absent" : late ? "Late" : "Present",
                StatusTip = late ? $"First activity {login:HH:mm}, after the {acct!.WorkStart:hh\\:mm} start plus {LateGraceMin} min." : "",
            };
            row.MultimediaPct = row.MultimediaPctN + "%"; row.ProductivePct = row.ProductivePctN + "%"; row.UnproductivePct = row.UnproductivePctN + "%";
            row.Overtime = row.OvertimeSec > 0 ? Dur(row.OvertimeSec) : "";
            return row;
        }
    }
}
