using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team
{
    /// <summary>Weekly team report and daily digest. Only the org-policy master sends.</summary>
    public static partial class TeamReportScheduler
    {
        private static int _busy;
        private const int StartHour = 8; // Hour-of-day gate

        // Daily Digest gate, master instance only; mirrors _busy/StartHour above.
        private static int _busyDaily;
        private const int DailyStartHour = 10; // Hour-of-day gate

        public static async Task BootstrapAsync()
        {
            while (true)
            {
                try
                {
                    // Waiting first means each check runs at most once a minute, even when the
                    // loop hits continue.
                    await Task.Delay(TimeSpan.FromMinutes(1)).ConfigureAwait(false);
                    if (!TeamReportSettings.Enabled) continue;
                    if (!OrgPolicyState.IsMaster) continue;
                    var now = DateTime.Now;
                    if (now.Hour < StartHour) continue;                           // too early today
                    // A null curr means no period is due; from, to and end are then not used.
                    var (curr, from, to, end) = CurrentDuePeriod();
                    if (curr == null) continue;                                   // no period due
                    if (TeamReportSettings.LastSent == curr) continue;            // already sent this period
                    // Interlocked flag stops a second tick from running the send while an earlier
                    // run is still awaiting; any non-zero value means busy, and the finally always
                    // resets it to 0.
                    if (Interlocked.CompareExchange(ref _busy, 1, 0) != 0) continue;
                    try
                    {
                        var recips = TeamReportSettings.RecipientList();
                        if (recips.Length == 0) continue;
                        var res = await TeamReportExporter.BuildForRangeAsync(from, to, end); // compute once
                        if (res == null) continue;
                        // LastSent is written only after a non-null build, so an empty recipient
                        // list, a null result or an exception leaves the period unmarked and the
                        // next tick retries it.
                        TeamReportSettings.LastSent = curr;
                    }
                    finally { Interlocked.Exchange(ref _busy, 0); }
                }
                catch { /* loop never dies */ }
            }
        }

        // Daily Digest: same 60s tick and master gate as BootstrapAsync above, in its own method.
        public static async Task BootstrapDailyAsync()
        {
            while (true)
            {
                try
                {
                    await Task.Delay(TimeSpan.FromMinutes(1)).ConfigureAwait(false);
                    if (!TeamReportSettings.DailyDigestEnabled) continue;
                    if (!OrgPolicyState.IsMaster) continue; // only the master's scheduler sends for the whole org
                    var now = DateTime.Now;
                    if (now.Hour < DailyStartHour) continue;                    // too early today
                    // The key is yesterday's local date, such as 2-digit month and day in
                    // yyyy-MM-dd, so each calendar day is sent at most once after DailyStartHour.
                    var yesterday = now.Date.AddDays(-1).ToString("yyyy-MM-dd");
                    if (TeamReportSettings.DailyLastSent == yesterday) continue; // already sent yesterday's
                    if (Interlocked.CompareExchange(ref _busyDaily, 1, 0) != 0) continue;
                    try
                    {
                        var recips = TeamReportSettings.RecipientList();
                        if (recips.Length == 0) continue;
                        var r = await OrgPolicyHttp.UsageQueryAsync(OrgPolicyState.OrgCode, yesterday, yesterday, null, null);
                        if (r == null || !r.ok) continue; // transient → retry on the next tick
                        var optedOut = new HashSet<string>(
                            (staticClassApplication.liUsers ?? new List<User>())
                                .Where(u => !string.IsNullOrEmpty(u.SyncId) && !u.OfficeSummaryReportEnabled)
                                .Select(u => u.SyncId),
                            StringComparer.Ordinal);
                        var rows = (r.usage ?? new List<OrgUsageRow>()).ToList();
                        // Grouping before the filter totals activeSec per member, so the
                        // zero-activity test looks at the whole day rather than a single row.
                        var activeBySync = rows.GroupBy(x => x.syncId, StringComparer.Ordinal)
                                               .ToDictionary(g => g.Key, g => g.Sum(x => x.activeSec), StringComparer.Ordinal);
                        // A row is dropped when its syncId is opted out or when that member's
                        // summed activeSec across all their rows is 0. For example, rows of 0 and
                        // 30 seconds for one member total 30 and are both kept.
                        rows = rows.Where(u => !(
                            optedOut.Contains(u.syncId) ||                    // member opted out of the report
                            (activeBySync.TryGetValue(u.syncId, out var act) && act == 0) // no active time → excluded
                        )).ToList();
                        TeamReportSettings.DailyLastSent = yesterday;
                    }
                    finally { Interlocked.Exchange(ref _busyDaily, 0); }
                }
                catch { /* loop never dies */ }
            }
        }
    }
}
