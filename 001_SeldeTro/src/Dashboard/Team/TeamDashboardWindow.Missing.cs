using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team
{
    using Brush = System.Windows.Media.Brush;

    // The window's members its parts call and none of them holds: the attendance accounts, the
    // overview cards and summary chips, the users tab's admin load, the local wipe and branding.
    public partial class TeamDashboardWindow
    {
        /// <summary>Attendance accounts (schedule, goals, holidays) of this PC's users.</summary>
        private static Dictionary<string, AttendanceAccount> BuildAccounts() => TeamReportBuilder.BuildLocalAccounts(null);

        /// <summary>Calendar days in [from, to] (yyyy-MM-dd), both ends included; 0 when unreadable.</summary>
        private static int RangeDays(string from, string to)
            => DateTime.TryParse(from, CultureInfo.InvariantCulture, DateTimeStyles.None, out var f) && DateTime.TryParse(to, CultureInfo.InvariantCulture, DateTimeStyles.None, out var t) && t >= f
                ? (int)(t.Date - f.Date).TotalDays + 1 : 0;

        /// <summary>The chips above the attendance grid: people, present days, late, absent, goal missed.</summary>
        private void UpdateAttendanceSummary(List<OrgUsageRow> rows, Dictionary<string, AttendanceAccount> accounts, string from, string to)
        {
            if (AttendanceSummaryPanel == null) return;
            AttendanceSummaryPanel.Children.Clear();
            var real = _attendanceRows.Where(r => !r.IsAverage).ToList();
            void Chip(string text) => AttendanceSummaryPanel.Children.Add(new TextBlock { Text = text, Margin = new Thickness(0, 0, 16, 4) });
            Chip($"{real.Select(r => r.SyncId).Distinct(StringComparer.Ordinal).Count()} people");
            Chip($"{real.Count(r => !r.IsAbsent)} present");
            Chip($"{real.Count(r => r.IsLate)} late");
            Chip($"{real.Count(r => r.IsAbsent)} absent");
            Chip($"{real.Count(r => r.HoursNotMet)} below goal");
        }

        /// <summary>The overview cards: one per person with worked time, productivity and status over the period.</summary>
        private void BuildOverview(List<OrgUsageRow> rows, Dictionary<string, AttendanceAccount> accounts, int workingDays, string from, string to)
        {
            var list = new List<OverviewVm>();
            int i = 0;
            foreach (var g in rows.GroupBy(r => r.syncId ?? "", StringComparer.Ordinal).OrderBy(g => TeamReportBuilder.Person(g.First()), StringComparer.OrdinalIgnoreCase))
            {
                string name = TeamReportBuilder.Person(g.First());
                int active = g.Sum(r => r.activeSec), idle = g.Sum(r => r.idleSec), prod = g.Sum(r => r.productiveSec), unprod = g.Sum(r => r.unproductiveSec);
                int pct = TeamReportBuilder.Pct(prod, active), upct = TeamReportBuilder.Pct(unprod, active);
                int days = g.Where(r => r.activeSec > 0).Select(r => r.usageDate).Distinct().Count();
                accounts.TryGetValue(name, out var acct);
                int goal = (acct?.DailyGoalSec ?? 0) * Math.Max(1, workingDays);
                bool onTrack = goal == 0 || active >= goal;
                list.Add(new OverviewVm
                {
                    Initials = string.Concat(name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Take(2).Select(w => char.ToUpperInvariant(w[0]))),
                    AvatarBrush = HexBrush(AvatarPalette[i++ % AvatarPalette.Length]),
                    Name = name, SyncId = g.Key, MachineId = g.First().machineId ?? "",
                    PcName = string.Join(", ", g.Select(r => r.machineName).Where(n => !string.IsNullOrEmpty(n)).Distinct()),
                    ProdPct = pct, BarWidth = pct * 1.2, UnprodBarWidth = upct * 1.2,
                    WorkedStr = TeamReportBuilder.Dur(active), IdleStr = TeamReportBuilder.Dur(idle), TotalStr = TeamReportBuilder.Dur(active + idle),
                    ProdPctStr = pct + "%", UnprodPctStr = upct + "%", UnprodStr = TeamReportBuilder.Dur(unprod), MultimediaStr = TeamReportBuilder.Dur(g.Sum(r => r.multimediaSec)),
                    StatusText = days == 0 ? "Absent" : onTrack ? "On track" : "Below goal",
                    StatusBrush = HexBrush(days == 0 ? "#991B1B" : onTrack ? "#166534" : "#B45309"),
                    Tip = $"{days} of {workingDays} working day(s) active · {from} → {to}",
                });
            }
            _overviewAll = list;
            if (OverviewEmptyText != null) OverviewEmptyText.Visibility = list.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
            ApplyOverviewFilter();
        }

        /// <summary>
        /// The users tab's office load: the master reads the office's rows, an admin the rows it may view.
        /// An unreachable server gives this PC's rows and "server-error".
        /// </summary>
        private async Task<(List<OrgUsageRow> machineRows, List<OrgUsageRow>? teamRows, string? bootStatus)> LoadAdminDataAsync()
        {
            string to = DateTime.Today.ToString("yyyy-MM-dd"), from = DateTime.Today.AddDays(-180).ToString("yyyy-MM-dd");
            var q = OrgPolicyState.IsMaster
                ? await OrgPolicyHttp.UsageQueryAsync(OrgPolicyState.OrgCode, from, to, "lite", null)
                : await OrgPolicyHttp.UsageQueryGrantedAsync(OrgPolicyState.OrgCode, from, to, ViewerSyncId() ?? "", new List<string>(), "lite");
            if (q == null || q.HttpStatus == 0)
            {
                _serverFailure = string.IsNullOrEmpty(q?.status) ? "network" : q!.status;
                return (BuildLocalUsageRows(from, to), null, "server-error");
            }
            return (q.ok ? FilterToKnownRoster(q.usage ?? new List<OrgUsageRow>()) : new List<OrgUsageRow>(), null, q.ok ? "ok" : q.status);
        }

        /// <summary>Shows the given rows on the users tab.</summary>
        private void SetRows(List<OrgUsageRow>? machineRows, List<OrgUsageRow>? teamRows)
        {
            _usersRows = (machineRows ?? new List<OrgUsageRow>()).Concat(teamRows ?? new List<OrgUsageRow>()).ToList();
            _usersLoaded = true;
            BuildUsersTab();
            RenderTopItems();
        }

        /// <summary>Deletes one user's recorded activity on this PC (usage, titles, sites, rules broken); the account and rules stay. Returns the rows removed.</summary>
        private static int WipeUserLocalActivity(int userId)
        {
            using var db = new CustomDbContext();
            int n = 0;
            n += Remove(db.AppUserCurrentUsageDayWises.Where(x => x.UserId == userId));
            n += Remove(db.DomainVisitedLists.Where(x => x.UserId == userId));
            n += Remove(db.RulesBrokens.Where(x => x.UserId == userId));
            db.SaveChanges();
            return n;
            int Remove<T>(IQueryable<T> q) where T : class { var l = q.ToList(); db.RemoveRange(l); return l.Count; }
        }

        /// <summary>The saved report branding's name in the window title.</summary>
        private void ApplyWindowBranding()
        {
            var name = ReportBranding.CompanyName;
            Title = string.IsNullOrWhiteSpace(name) ? "Team" : name + " — Team";
        }
    }
}
