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
                // Waiting first means each check runs at most once a minute.
                await Task.Delay(TimeSpan.FromMinutes(1)).ConfigureAwait(false);
                await MaybeSendAsync().ConfigureAwait(false);
            }
        }

        /// <summary>One check of the weekly team report: sends it when a period is due and not yet sent.</summary>
        public static async Task MaybeSendAsync()
        {
                try
                {
                    if (!TeamReportSettings.Enabled) return;
                    if (!OrgPolicyState.IsMaster) return;
                    var now = DateTime.Now;
                    if (now.Hour < StartHour) return;                             // too early today
                    // A null curr means no period is due; from, to and end are then not used.
                    var (curr, from, to, end) = CurrentDuePeriod();
                    if (curr == null) return;                                     // no period due
                    if (TeamReportSettings.LastSent == curr) return;              // already sent this period
                    // Interlocked flag stops a second tick from running the send while an earlier
                    // run is still awaiting; any non-zero value means busy, and the finally always
                    // resets it to 0.
                    if (Interlocked.CompareExchange(ref _busy, 1, 0) != 0) return;
                    try
                    {
                        var recips = TeamReportSettings.RecipientList();
                        if (recips.Length == 0) return;
                        var res = await TeamReportExporter.RunAsync(from, to, end); // compute once
                        if (res == null) return;
                        var sent = TeamReportExporter.EmailReport("Team Activity Report — " + end,
                            TeamReportHtml.BuildHtml(res, DateTime.Now.ToString("dd MMM yyyy HH:mm")), recips);
                        if (!sent.Item1) return;
                        // LastSent is written only after the mail went out, so an empty recipient
                        // list, a null result, a failed send or an exception leaves the period
                        // unmarked and the next tick retries it.
                        TeamReportSettings.LastSent = curr;
                    }
                    finally { Interlocked.Exchange(ref _busy, 0); }
                }
                catch { /* a failed check never stops the scheduler loop */ }
        }

        /// <summary>
        /// The period that just closed: the last full week (Monday to Sunday), or the last month
        /// when the cadence is monthly. Returns (key, from, to, label), dates as yyyy-MM-dd; the
        /// key is the period's first day.
        /// </summary>
        public static (string? curr, string from, string to, string label) CurrentDuePeriod()
        {
            var today = DateTime.Now.Date;
            DateTime first, last;
            if (TeamReportSettings.Monthly)
            {
                first = new DateTime(today.Year, today.Month, 1).AddMonths(-1);
                last = first.AddMonths(1).AddDays(-1);
                return (first.ToString("yyyy-MM-dd"), first.ToString("yyyy-MM-dd"), last.ToString("yyyy-MM-dd"), first.ToString("MMMM yyyy"));
            }
            first = today.AddDays(-(((int)today.DayOfWeek + 6) % 7)).AddDays(-7);
            last = first.AddDays(6);
            return (first.ToString("yyyy-MM-dd"), first.ToString("yyyy-MM-dd"), last.ToString("yyyy-MM-dd"),
                first.ToString("dd MMM") + " – " + last.ToString("dd MMM yyyy"));
        }

        // Daily Digest: same 60s tick and master gate as BootstrapAsync above, in its own method.
        public static async Task BootstrapDailyAsync()
        {
            while (true)
            {
                await Task.Delay(TimeSpan.FromMinutes(1)).ConfigureAwait(false);
                await MaybeSendDailyDigestAsync().ConfigureAwait(false);
            }
        }

        public static async Task MaybeSendDailyDigestAsync()
        {
                try
                {
                    if (!TeamReportSettings.DailyDigestEnabled) return;
                    if (!OrgPolicyState.IsMaster) return; // only the master's scheduler sends for the whole org
                    var now = DateTime.Now;
                    if (now.Hour < DailyStartHour) return;                    // too early today
                    // The key is yesterday's local date, such as 2-digit month and day in
                    // yyyy-MM-dd, so each calendar day is sent at most once after DailyStartHour.
                    var yesterday = now.Date.AddDays(-1).ToString("yyyy-MM-dd");
                    if (TeamReportSettings.DailyLastSent == yesterday) return; // already sent yesterday's
                    if (Interlocked.CompareExchange(ref _busyDaily, 1, 0) != 0) return;
                    try
                    {
                        var recips = TeamReportSettings.RecipientList();
                        if (recips.Length == 0) return;
                        var r = await OrgPolicyHttp.UsageQueryAsync(OrgPolicyState.OrgCode, yesterday, yesterday, null, null);
                        if (r == null || !r.ok) return; // transient → retry on the next tick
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
                        var digest = TeamReportBuilder.Build(rows, null, yesterday, yesterday, "Daily digest " + yesterday,
                            TeamReportBuilder.BuildLocalAccounts(null));
                        var sent = TeamReportExporter.EmailReport("Team Daily Digest — " + yesterday,
                            TeamReportHtml.BuildHtml(digest, DateTime.Now.ToString("dd MMM yyyy HH:mm")), recips);
                        if (!sent.Item1) return;
                        TeamReportSettings.DailyLastSent = yesterday;
                    }
                    finally { Interlocked.Exchange(ref _busyDaily, 0); }
                }
                catch { /* a failed check never stops the scheduler loop */ }
        }
    }
}
