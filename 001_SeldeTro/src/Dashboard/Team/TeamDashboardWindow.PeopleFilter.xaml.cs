/*
 * Drives the team dashboard's period pills, busy overlay and People checklist, which decide whose
 * usage rows feed the report. Fetched rows in _rows are narrowed by access rules and grouped into
 * one SubjectVm per machine-and-user key. Which people are unchecked is persisted as a
 * comma-separated exclusion list in TeamReportSettings. Recompute reads the selected keys and the
 * current date range, then rebuilds the snapshot, productivity, trends, attendance, IP log and
 * overview views and writes a status line. Toggling one person, toggling all and reapplying access
 * subjects each end in Recompute, so _rows and _subjects must be current first.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Effects;
#pragma warning disable CA1416

namespace SeldeTro.Dashboard.Team
{
    using RadioButton = System.Windows.Controls.RadioButton;

    public partial class TeamDashboardWindow : Window
    {
        private void OnPeriodPillClick(object sender, RoutedEventArgs e)
        {
            // Clicks from anything other than a RadioButton whose Tag parses as an int, or before
            // PeriodCombo exists, are ignored; the Tag holds the combo index.
            if (sender is RadioButton rb && rb.Tag is string tag
                && int.TryParse(tag, out int idx) && PeriodCombo != null)
            {
                // Checked before anything changes, because setting SelectedIndex to the value it
                // already has raises no SelectionChanged, so that case must start the reload
                // itself.
                bool wasSelected = PeriodCombo.SelectedIndex == idx;
                _periodOffset = 0;   // reset to the current period when switching
                if (wasSelected)
                {
                    // The navigation UI is refreshed for the reset offset, then LoadAsync is
                    // started without awaiting so the click handler returns at once.
                    UpdateNavUi();
                    _ = LoadAsync();
                }
                else
                {
                    PeriodCombo.SelectedIndex = idx;   // SelectionChanged → load()
                }
            }
        }

        // Shows the busy overlay with the given message (no-op against older XAML).
        private void ShowLoadingOverlay(string message)
        {
            // The null checks and the empty catch let this run even when the overlay elements are
            // absent.
            try
            {
                if (BusyText != null) BusyText.Text = message;
                if (BusyOverlay != null) BusyOverlay.Visibility = Visibility.Visible;
            }
            catch { }
        }

        private void HideLoadingOverlay()
        {
            // Only hides the overlay; BusyText keeps its last message until the next
            // ShowLoadingOverlay.
            try { if (BusyOverlay != null) BusyOverlay.Visibility = Visibility.Collapsed; }
            catch { }
        }

        // "Include everyone" → keep only rows whose user is in this client's
        // known roster (the local user list + people who've signed this app in
        // on this machine). Delinked rows — including people who are uploading
        // under the org server's generic workstation account — are dropped.
        private static List<SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow> FilterToKnownRoster(
            List<SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow> rows)
        {
            try
            {
                // Ordinal comparison, so SyncIds must match exactly, including case.
                var known = new HashSet<string>(StringComparer.Ordinal);
                var users = staticClassApplication.liUsers;
                if (users != null)
                    foreach (var u in users)
                        if (!string.IsNullOrEmpty(u?.SyncId)) known.Add(u.SyncId);
                // An empty roster returns the input list itself, unfiltered, rather than an empty
                // list; any exception does the same.
                if (known.Count == 0) return rows;   // nothing to filter against
                // A null syncId is tested as "", which is never in the set because empty ids were
                // skipped above, so such rows are dropped.
                return rows.Where(r => known.Contains(r.syncId ?? "")).ToList();
            }
            catch { return rows; }
        }

        // This PC's recorded days as OrgUsageRow (offline fallback / local fast path).
        private static List<SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow> BuildLocalUsageRows(string from, string to)
        {
            var result = new List<SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow>();
            try
            {
                // If parsing fails, fromDt stays DateTime.MinValue, which gives a huge day count
                // that the 400 cap clamps. For example, a from date 10 days ago gives 11 days,
                // today included.
                DateTime.TryParse(from, out var fromDt);
                // Math.Max keeps a from date in the future at one day instead of zero or negative.
                int days = Math.Max(1, (int)(DateTime.Today - fromDt.Date).TotalDays + 1);
                if (days > 400) days = 400;     // BuildRecentDays limit
                string mid = SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyHttp.MachineId();
                string mname = Environment.MachineName;
                foreach (var d in SeldeTro.BusinessLogic.OrgPolicy.OrgUsageExporter.BuildRecentDays(days))
                {
                    // usageDate is bounded by ordinal string comparison, which matches date order
                    // only when both sides use the same sortable format.
                    if (string.Compare(d.usageDate, from, StringComparison.Ordinal) < 0) continue;
                    if (string.Compare(d.usageDate, to, StringComparison.Ordinal) > 0) continue;
                    // Every row is stamped with this machine's id and name, machineIdentifier
                    // reuses the machine name, and updatedUtc is left empty.
                    result.Add(new SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow
                    {
                        machineId = mid, machineName = mname, machineIdentifier = mname,
                        syncId = d.syncId, userName = d.userName, usageDate = d.usageDate,
                        activeSec = d.activeSec, idleSec = d.idleSec, productiveSec = d.productiveSec,
                        unproductiveSec = d.unproductiveSec, neutralSec = d.neutralSec,
                        multimediaSec = d.multimediaSec, distractionCount = d.distractionCount,
                        firstActivityUtc = d.firstActivityUtc, lastActivityUtc = d.lastActivityUtc,
                        currentApp = d.currentApp, topAppsJson = d.topAppsJson, topSitesJson = d.topSitesJson,
                        topTitlesJson = d.topTitlesJson, webVisitsJson = d.webVisitsJson, rulesJson = d.rulesJson,
                        emailsSent = d.emailsSent, updatedUtc = "",
                    });
                }
            }
            catch (Exception ex) { staticClassApplication.logger?.Error($"BuildLocalUsageRows: {ex}"); }
            // After an exception, the rows added before the failure are still returned and the
            // error is logged.
            return result;
        }

        /// <summary>
        /// While on, this disables refresh and blanks the user tree and top-items panels with
        /// loading text. When off, it only re-enables the button and leaves refilling the panels to
        /// the caller.
        /// </summary>
        private void SetUsersLoading(bool on)
        {
            try
            {
                if (UsersRefreshBtn != null) UsersRefreshBtn.IsEnabled = !on;
                if (!on) return;
                UsersTree?.Items.Clear();
                if (UsersPermNote != null)
                    UsersPermNote.Text = "Loading the latest activity…";
                if (TopItemsGrid != null) TopItemsGrid.ItemsSource = null;
                if (TopItemsTitle != null) TopItemsTitle.Text = "Loading…";
                if (TopItemsNote != null)
                    TopItemsNote.Text = "Fetching the latest synced apps & websites — one moment…";
            }
            catch { }
        }

        /// <summary>
        /// _rows itself is replaced by the narrowed list, so later Recompute calls see only allowed
        /// rows. A null from AllowedSubjectsOrNull means no restriction.
        /// </summary>
        private void ApplyAccessSubjectsAndRecompute()
        {
            var accessSyncs = AllowedSubjectsOrNull();
            if (accessSyncs != null)
                _rows = _rows.Where(r => accessSyncs.Contains(r.syncId ?? "")).ToList();

            // Keys unchecked in the current list are merged with the saved exclusions, so a
            // rebuild keeps unchecks that were never saved.
            var previously = _subjects.Where(s => !s.Selected).Select(s => s.Key).ToHashSet(StringComparer.Ordinal);
            foreach (var key in LoadExcludedSubjects()) previously.Add(key);

            _subjects.Clear();
            // The key is machineId + "|" + syncId, so one user on two PCs gives two entries.
            // Groups are ordered case-insensitively by the first row's user name, then by its
            // machine name.
            foreach (var grp in _rows.GroupBy(r => r.machineId + "|" + (r.syncId ?? ""))
                                     .OrderBy(g => g.First().userName, StringComparer.OrdinalIgnoreCase)
                                     .ThenBy(g => g.First().machineName, StringComparer.OrdinalIgnoreCase))
            {
                // Display names come from the row with the greatest usageDate string, i.e. the
                // latest day when dates are sortable.
                var sample = grp.OrderByDescending(r => r.usageDate).First();
                _subjects.Add(new SubjectVm
                {
                    Key = grp.Key, MachineId = sample.machineId, SyncId = sample.syncId,
                    UserName    = string.IsNullOrWhiteSpace(sample.userName) ? "(user)" : sample.userName,
                    MachineName = string.IsNullOrWhiteSpace(sample.machineName) ? "(PC)" : sample.machineName,
                    Selected    = !previously.Contains(grp.Key),
                });
            }
            Recompute();
        }

        /// <summary>
        /// For example, "a|1, ,b|2" yields {"a|1","b|2"}, with blanks and whitespace removed. A
        /// null setting or any error yields an empty set.
        /// </summary>
        private static HashSet<string> LoadExcludedSubjects()
        {
            try { return new HashSet<string>((TeamReportSettings.ExcludedSubjects ?? "")
                        .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(s => s.Trim()).Where(s => s.Length > 0), StringComparer.Ordinal); }
            catch { return new HashSet<string>(StringComparer.Ordinal); }
        }

        /// <summary>
        /// Starts from the saved set so exclusions for subjects not in the current list survive;
        /// checked subjects are removed and unchecked ones added.
        /// </summary>
        private void SaveExcludedSubjects()
        {
            try
            {
                var ex = LoadExcludedSubjects();
                foreach (var s in _subjects)
                    if (s.Selected) ex.Remove(s.Key); else ex.Add(s.Key);
                TeamReportSettings.ExcludedSubjects = string.Join(",", ex);
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("SaveExcludedSubjects: " + ex.Message); }
        }

        private void OnSubjectToggled(object sender, RoutedEventArgs e) { SaveExcludedSubjects(); Recompute(); }

        /// <summary>
        /// Acts only on people passing the search filter when the view exists. If any of them is
        /// unchecked, all get checked; otherwise all get unchecked.
        /// </summary>
        private void OnToggleAllClicked(object sender, RoutedEventArgs e)
        {
            var people = _subjectsView != null ? _subjectsView.Cast<SubjectVm>().ToList() : _subjects.ToList();
            bool selectAll = people.Any(s => !s.Selected);
            foreach (var s in people) s.Selected = selectAll;
            // When every subject is checked, the stored list is emptied first, so
            // SaveExcludedSubjects starts from nothing and stale keys for absent people are also
            // dropped.
            if (selectAll && people.Count == _subjects.Count) TeamReportSettings.ExcludedSubjects = "";  // shortcut: clear the hidden list
            SaveExcludedSubjects();
            Recompute();
        }

        private void OnPeopleSearchChanged(object sender, TextChangedEventArgs e) { _subjectsView?.Refresh(); }

        /// <summary>
        /// A case-insensitive substring match on user or machine name. An empty query or a
        /// non-SubjectVm item always passes.
        /// </summary>
        private bool SubjectFilter(object o)
        {
            var q = PeopleSearchBox?.Text?.Trim();
            if (string.IsNullOrEmpty(q)) return true;
            if (o is not SubjectVm s) return true;
            return (s.UserName?.IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0)
                || (s.MachineName?.IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private void Recompute()
        {
            try
            {
                var sel = _subjects.Where(s => s.Selected).Select(s => s.Key).ToHashSet();
                var range = CurrentRange();
                var from = range.from;
                var to = range.to;
                // The range is kept in _lastFrom and _lastTo alongside _lastResult.
                _lastFrom = from; _lastTo = to;
                var accounts = BuildAccounts();
                var result = TeamReportBuilder.Build(_rows, sel, from, to, PeriodLabel(), accounts);
                _lastResult = result;

                SnapshotGrid.ItemsSource    = result.Snapshot;
                ProductivityGrid.ItemsSource = result.Productivity;
                TrendsGrid.ItemsSource       = result.Trends;

                // Which PCs & people actually reported in this window (the admin can
                // manage this from the Filter panel as well as the People checklist).
                var visibleRows = _rows.Where(r => sel.Contains(r.machineId + "|" + (r.syncId ?? ""))).ToList();
                RenderMachines(visibleRows);
                // _pickerHiddenSyncIds gets syncIds that have rows but none from a selected
                // subject. A user checked on one PC and unchecked on another therefore counts as
                // visible.
                var visibleSyncIds = new HashSet<string>(visibleRows.Select(r => r.syncId ?? ""), StringComparer.Ordinal);
                _pickerHiddenSyncIds = new HashSet<string>(
                    _rows.Select(r => r.syncId ?? "").Where(s => !visibleSyncIds.Contains(s)), StringComparer.Ordinal);

                bool includeRoster = IncludeAllUsersCheck?.IsChecked ?? false;
                // known is built from all rows, not only the selected ones, and is passed to the
                // attendance report with the roster flag.
                var known = new HashSet<string>(_rows.Select(r => r.syncId ?? ""), StringComparer.Ordinal);
                // Combo index 1, 2 and 3 map to week, month and custom; 0 and any other index map
                // to day.
                string attendanceMode = PeriodCombo.SelectedIndex switch { 1 => "week", 2 => "month", 3 => "custom", _ => "day" };
                _attendanceRows = TeamReportBuilder.BuildAttendanceReport(visibleRows, _cumulative, accounts,
                    includeRoster, known, from, to, attendanceMode);
                // New views are created on each recompute, so their filters are reapplied to the
                // fresh rows.
                _attendanceView = new ListCollectionView(_attendanceRows) { Filter = AttendanceFilter };
                AttendanceGrid.ItemsSource = _attendanceView;
                UpdateAttendanceSummary(visibleRows, accounts, from, to);

                // _ipRows must be assigned before RebuildIpPeople and the view that follow.
                _ipRows = BuildIpLogRows(visibleRows, from, to);
                RebuildIpPeople();     // people with Where/When entries (reads _ipRows)
                _ipView = new ListCollectionView(_ipRows) { Filter = IpFilter };
                IpLogGrid.ItemsSource = _ipView;
                UpdateIpCount();

                BuildOverview(visibleRows, accounts, WorkingDaysBetween(from, to), from, to);

                // For example, 7 days asked with DayCount 5 gives "7 days (5 with data)". If asked
                // is 0 or equals DayCount, it gives "5 days".
                int asked = RangeDays(from, to);
                string picked = asked > 0 && asked != result.DayCount ? $"{asked} {(asked == 1 ? "day" : "days")} ({result.DayCount} with data)" : $"{result.DayCount} {(result.DayCount == 1 ? "day" : "days")}";
                string main = result.DayRecordCount == 0
                    ? "No activity reported yet for this period. Member PCs upload on their next sync."
                    : $"{result.SubjectCount} {(result.SubjectCount == 1 ? "person" : "people")} · {picked} · {from} → {to}";
                // The suffix appears only when the server load fell back to local rows;
                // _serverFailure picks timeout or unreachable wording.
                StatusText.Text = _serverFellBack
                    ? main + (_serverFailure == "timeout"
                          ? "   ·   office server timed out — showing this PC only (Retry above)"
                          : "   ·   office server unreachable — showing this PC only (Retry above)")
                    : main;
            }
            catch (Exception ex)
            {
                // Grids assigned before the failure keep their new sources, so the display can be
                // partly updated. The status shows only the message, while the log gets the full
                // exception.
                StatusText.Text = "Couldn't build the report: " + ex.Message;
                staticClassApplication.logger?.Error($"TeamDashboard Recompute: {ex}");
            }
        }
    }
}
