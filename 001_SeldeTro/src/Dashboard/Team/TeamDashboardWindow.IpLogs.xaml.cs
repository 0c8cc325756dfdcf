using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.BusinessLogic;

namespace SeldeTro.Dashboard.Team
{
    using Clipboard = System.Windows.Clipboard;

    public partial class TeamDashboardWindow : Window
    {
        // KZ.IP — fold every item's IP logs into one flat, newest-first list
        // of rows (at most 100).
        private List<IpLogDisplayRow> BuildIpLogRows(List<OrgUsageRow> rows, string fromStr, string toStr)
        {
            // Keep logs whose seen range overlaps the period; logs without
            // any timestamp are kept as well.
            DateTime fromDate = DateTime.TryParse(fromStr, out var fd) ? fd.Date : DateTime.MinValue;
            DateTime toDate = DateTime.TryParse(toStr, out var td) ? td.Date : DateTime.MaxValue;
            // 9-field tuples: (Sync, Mid, User, PC, IP, Loc, First, Last, Details).
            var raw = new List<(string Sync, string Mid, string User, string Pc, string Ip, string Loc,
                DateTime First, DateTime Last, string Details)>();
            try
            {
                foreach (var row in rows.Where(x => !string.IsNullOrEmpty(x.ipLogsJson)))
                {
                    List<OrgIpLogItem> items;
                    // A row whose JSON fails to parse is skipped alone and does not abort the
                    // other rows. A null result counts as an empty list.
                    try { items = JsonSerializer.Deserialize<List<OrgIpLogItem>>(row.ipLogsJson!) ?? new(); }
                    catch { continue; }
                    var uname = row.userName ?? "";
                    // The machine name is preferred for display, and the identifier is used only
                    // when the name is blank.
                    var pc = !string.IsNullOrEmpty(row.machineName) ? row.machineName! : (row.machineIdentifier ?? "");
                    foreach (var ip in items)
                    {
                        var fs = ParseIpTs(ip.firstSeen);
                        var lc = ParseIpTs(ip.lastChecked);
                        // When only one of firstSeen / lastChecked parses, it stands for both
                        // ends, so a half-dated log still gets a usable range.
                        var first = fs != DateTime.MinValue ? fs : lc;
                        var last  = lc != DateTime.MinValue ? lc : fs;
                        // A log with neither timestamp has both ends at MinValue and skips the
                        // overlap test, so it is always kept. With one timestamp, first and last
                        // are equal and the test becomes a single-day check.
                        if ((first != DateTime.MinValue || last != DateTime.MinValue) && (last.Date < fromDate || first.Date > toDate)) continue;
                        raw.Add((row.syncId ?? "", row.machineId ?? "", uname, pc, ip.ip ?? "",
                            ip.location ?? "", first, last, ip.details ?? ""));
                    }
                }
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("TeamDashboard IpLog: " + ex.Message); }

            // KZ.IP.LOCAL — add logs from the local IpTrackingLogs table for
            // every known user (limited to the allowed subjects when a filter
            // is set), stamped with this machine's id and name.
            try
            {
                var localMid = OrgPolicyHttp.MachineId();
                var localPc = Environment.MachineName;
                var allowed = AllowedSubjectsOrNull(); // null = no sub-account filter
                var users = staticClassApplication.liUsers?.ToList() ?? new List<User>();
                List<IpTrackingLogs> trackingLogs;
                using (var ctx = new CustomDbContext())
                    trackingLogs = ctx.IpTrackingLogs.OrderByDescending(x => x.dtTs).Take(3000).ToList();
                foreach (var u in users)
                {
                    if (u == null || string.IsNullOrEmpty(u.SyncId)) continue;
                    // A null allowed set means no sub-account filter, so every user with a sync id
                    // is included.
                    if (allowed != null && !allowed.Contains(u.SyncId)) continue; // not in a chosen team
                    foreach (var l in trackingLogs.Where(x => x.UserId == u.Id && !string.IsNullOrWhiteSpace(x.IPAddress)))
                    {
                        var tsLive = l.dtTs;
                        var lastLive = l.LastCheckTime ?? DateTime.MinValue;
                        var firstLive = tsLive != DateTime.MinValue ? tsLive : lastLive;
                        var lastLocal = lastLive != DateTime.MinValue ? lastLive : tsLive;
                        // Same period overlap as server rows.
                        if ((firstLive != DateTime.MinValue || lastLocal != DateTime.MinValue) && (lastLocal.Date < fromDate || firstLive.Date > toDate)) continue;
                        raw.Add((u.SyncId!, localMid, u.Name ?? "", localPc, l.IPAddress ?? "",
                            l.IpCityStateCountry ?? "", firstLive, lastLocal, l.Details ?? ""));
                    }
                }
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("TeamDashboard local IpLog: " + ex.Message); }

            // AR.129.9 — one row per account + machine + IP. Location is the
            // first non-blank one in the group; Details the first non-empty
            // entry without "Error".
            var grouped = new List<IpLogDisplayRow>();
            // The group key uses the sync id and machine id, not the display names, so the same
            // account on a renamed PC stays one row. The same IP on two machines gives two rows.
            foreach (var g in raw.GroupBy(x => $"{x.Sync}|{x.Mid}|{x.Ip}"))
            {
                var members = g.ToList();
                var firstSeen = members.Select(x => x.First).Where(d => d != DateTime.MinValue).DefaultIfEmpty(DateTime.MinValue).Min();
                var lastChecked = members.Select(x => x.Last).Where(d => d != DateTime.MinValue).DefaultIfEmpty(DateTime.MinValue).Max();
                // Latest member is the BASE row so Person / PC / IP stay those
                // of the most recent log.
                var baseRow = members.OrderByDescending(x => x.Last).First();
                // Both lookups follow raw order, which puts server logs before local ones, so
                // server text wins when both are filled. The fallback to baseRow only applies when
                // no member has a value.
                var location = members.Select(x => x.Loc).FirstOrDefault(l => !string.IsNullOrWhiteSpace(l))     ?? baseRow.Loc;
                // A Details entry containing "Error" is used only when no other non-empty entry
                // exists, because baseRow may itself hold the error text.
                var details = members.Select(x => x.Details).FirstOrDefault(d => !string.IsNullOrEmpty(d) && d.IndexOf("Error", StringComparison.OrdinalIgnoreCase) < 0) ?? baseRow.Details;
                grouped.Add(new IpLogDisplayRow
                {
                    Person      = baseRow.User,
                    Pc          = baseRow.Pc,
                    Ip          = baseRow.Ip,
                    Location    = location,              // any non-blank member's
                    FirstSeen   = FmtDt(firstSeen),
                    LastChecked = FmtDt(lastChecked),
                    Details     = details,               // first non-Error entry
                    SortKey     = (lastChecked != DateTime.MinValue ? lastChecked : firstSeen).ToString("o"),
                    IsNew       = firstSeen != DateTime.MinValue && firstSeen.ToLocalTime().Date >= fromDate,
                });
            }
            // SortKey is a round-trip "o" string, so ordering is by text; it tracks time only
            // while every key has the same offset form. The cap of 100 is applied after grouping,
            // so it limits groups, not raw logs.
            return grouped.OrderByDescending(x => x.SortKey).Take(100).ToList();
        }

        // KZ.IP — search filter across person / PC / IP / location.
        // AR.47.9 — two-stage filter (search + hidden-people).
        private bool IpFilter(object o)
        {
            if (o is not IpLogDisplayRow r) return false;
            // Hidden-people: a row stays visible only while its person is ticked.
            if (_ipPeople != null && _ipPeople.Count > 0
                && !_ipPeople.Any(p => p.IsChecked && string.Equals(p.Name, r.Person, StringComparison.OrdinalIgnoreCase)))
                return false;
            // Search text on top of that.
            var q = IpSearchBox?.Text?.Trim() ?? "";
            // Blank search text passes every row that survived the people filter.
            if (q.Length == 0) return true;
            return (r.Person ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0
                || (r.Pc ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0
                || (r.Ip ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0
                || (r.Location ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0;
        }
        private void OnIpSearchChanged(object sender, TextChangedEventArgs e)
        {
            try { _ipView?.Refresh(); UpdateIpCount(); } catch { }
        }
        private void UpdateIpCount()
        {
            try
            {
                // KZ.IP.COUNT — footer shows the number of rows in the
                // filtered view.
                if (IpCountText == null) return;
                var unique = _ipView?.Count ?? 0;
                // The count is of grouped rows left after filtering, so it counts account, machine
                // and IP combinations rather than distinct addresses.
                IpCountText.Text = unique == 0
                    ? "no entries"
                    : unique + (unique == 1 ? " unique IP" : " unique IPs")
                      + " · repeat sightings collapse into one row";
            }
            catch { }
        }

        // KZ.IP — parse a round-trip timestamp; MinValue when it can't be read.
        private static DateTime ParseIpTs(string? iso)
        {
            // RoundtripKind keeps a trailing Z as UTC, so FmtDt's ToLocalTime converts correctly.
            // Null or unparsable input gives MinValue, which callers treat as no timestamp.
            if (!DateTime.TryParse(iso, null,
                System.Globalization.DateTimeStyles.RoundtripKind, out var dt)) return DateTime.MinValue;
            return dt;
        }
        /// <summary>
        /// MinValue means no timestamp and shows as blank, not as year 1.
        /// </summary>
        private static string FmtDt(DateTime d) => d == DateTime.MinValue
            ? ""
            : d.ToLocalTime().ToString("dd MMM yyyy HH:mm");

        // AR.47.9 — rebuild the per-person checkbox list from the current
        // rows, PRESERVING ticks across refreshes.
        private void RebuildIpPeople()
        {
            try
            {
                var prev = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
                // Ticks are keyed by name ignoring case, so a person keeps their tick when the
                // rows are rebuilt.
                foreach (var p in _ipPeople) prev[p.Name] = p.IsChecked;
                var names = _ipRows
                    .Select(r => r.Person ?? "")
                    .Where(n => n.Length > 0)
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                    .ToList();
                // Names not seen before start ticked, so a new person is shown until
                // unticked.
                _ipPeople = names.Select(n => new IpPersonChoice { Name = n, IsChecked = !prev.ContainsKey(n) || prev[n] }).ToList();
                if (IpPeopleList != null) IpPeopleList.ItemsSource = _ipPeople;
            }
            catch { }
        }
        private void OnIpPersonToggled(object sender, RoutedEventArgs e) // KZ.IP r21
        {
            try
            {
                _ipView?.Refresh();
                UpdateIpCount();
            }
            catch { }
        }

        private void OnIpPeopleAll(object sender, RoutedEventArgs e) // KZ.IP r21 bulk
        {
            try
            {
            foreach (var p in _ipPeople) p.IsChecked = true;
            _ipView?.Refresh();
            UpdateIpCount();
            }
            catch { }
        }
        private void OnIpPeopleNone(object sender, RoutedEventArgs e) // KZ.IP r21 bulk
        {
            try
            {
            foreach (var p in _ipPeople) p.IsChecked = false;
            _ipView?.Refresh();
            UpdateIpCount();
            }
            catch { }
        }

        // KZ.IP r8 — copy the selected row / whole visible table to the clipboard.
        private void OnIpCopyRow(object sender, RoutedEventArgs e)
        {
            try { if (IpLogGrid.SelectedItem is IpLogDisplayRow r) Clipboard.SetText(IpRowText(r)); } catch { }
        }
        private void OnIpCopyAll(object sender, RoutedEventArgs e)
        {
            try
            {
                var sb = new StringBuilder();
                // The header uses the same column order as IpRowText, so the tab-separated text
                // pastes into a spreadsheet with the columns lined up.
                sb.AppendLine("Person\tPC\tIP address\tLocation\tFirst seen\tLast checked\tDetails");
                if (_ipView != null)
                    foreach (var o in _ipView)
                        if (o is IpLogDisplayRow r) sb.AppendLine(IpRowText(r));
                Clipboard.SetText(sb.ToString());
            }
            catch { }
        }
        private static string IpRowText(IpLogDisplayRow r) =>
            $"{r.Person}\t{r.Pc}\t{r.Ip}\t{r.Location}\t{r.FirstSeen}\t{r.LastChecked}\t{r.Details}";
    }
}
