/*
 * Loads the team dashboard's usage rows for the current date range from one of three sources. A
 * non-master office admin who passes the OTP gate asks the office master for granted usage. The
 * master PC queries the office's full usage. Every other case builds this PC's rows locally and
 * merges in any granted usage. Once past its reentry guard, LoadAsync's finally block re-enables
 * Refresh, hides the overlay and updates the server banner from _serverFellBack and
 * _serverFailure. The category-rules handler pushes new rules, then reloads through LoadAsync
 * before re-rendering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.Dashboard.Team
{
public partial class TeamDashboardWindow
{
    // =================================================================
    // LoadAsync + fetch recipes.
    // =================================================================

    private async Task LoadAsync()
    {
        // Reentry guard: a call made while a load is running returns at once without touching the
        // button or overlay, because the try/finally has not been entered yet.
        if (_loading) return;
        _loading = true;
        RefreshButton.IsEnabled = false;
        // Outside the office only this PC's activity is loaded; in the office the text
        // depends on whether this PC is the master, an admin or a plain member.
        var loadingMsg = !OrgPolicyState.IsInOffice ? "Loading this PC's activity…"
            : OrgPolicyState.IsMaster ? "Syncing your team's activity from the office…"
            : ViewerIsAdmin() ? "Syncing the activity you're allowed to view from the office…" : "Syncing your activity from the office…";
        StatusText.Text = loadingMsg;
        ShowLoadingOverlay(loadingMsg);

        try
        {
            // Let WPF paint the "loading" overlay BEFORE the heavy work below runs.
            await Dispatcher.Yield(DispatcherPriority.Background);

            var (from, to) = CurrentRange();
            bool isOfficeMaster = OrgPolicyState.IsInOffice && OrgPolicyState.IsMaster;
            // A non-master office admin asks the master for the activity it may view,
            // after passing the OTP gate.
            bool askOfficeMaster = !isOfficeMaster && OrgPolicyState.ViewerIsOfficeAdmin;
            // A failed OTP check does not abort the load; it drops the admin to the local path
            // further down.
            if (askOfficeMaster && !AdminViewOtpGate.EnsureVerified(null))
                askOfficeMaster = false;
            // Reset before each load so the banner shown in the finally block reflects only this
            // load's fallback.
            _serverFellBack = false;
            if (askOfficeMaster)
            {
                var mySync = staticClassApplication.CurrentLoggedInUser?.SyncId ?? "";
                var q = await OrgPolicyHttp.UsageQueryGrantedAsync(
                    OrgPolicyState.OrgCode, from, to, mySync, new List<string>(), "lite");
                // A null, not-ok or empty answer all count as "nothing from the master"; an ok
                // reply with zero rows still falls back to local data.
                if (q != null && q.ok && q.usage != null && q.usage.Count > 0)
                    _rows = FilterToKnownRoster(q.usage);
                else
                {
                    // Nothing from the master → this PC's own activity plus any granted usage.
                    _rows = await Task.Run(() => BuildLocalUsageRows(from, to));
                    await MergeGrantedUsageAsync(from, to);
                    // The banner fallback flag is set only when there was no reply or HttpStatus
                    // is 0. A server that answered with an error leaves it false, while
                    // _serverFailure still takes q.status, or "network" when q is null.
                    _serverFellBack = q == null || q.HttpStatus == 0;
                    _serverFailure = q?.status ?? "network";
                }
            }
            else if (isOfficeMaster)
            {
                var q = await OrgPolicyHttp.UsageQueryAsync(OrgPolicyState.OrgCode, from, to, "lite", null);
                // HttpStatus 0, or any failure other than "not_master", is treated as server
                // trouble; only "not_master" reaches the branch below.
                if (q.HttpStatus == 0 || (!q.ok && q.status != "not_master"))
                {
                    // Unreachable or failing server → fall back to the local data, and say so.
                    _rows = await Task.Run(() => BuildLocalUsageRows(from, to));
                    _serverFellBack = true;
                    _serverFailure = string.IsNullOrEmpty(q.status) ? "network" : q.status;
                }
                else if (!q.ok)
                {
                    StatusText.Text = "Only the office master PC can view this.";
                    // Returning here keeps the previous _rows and skips the recompute, but the
                    // finally block still runs.
                    return;
                }
                else _rows = FilterToKnownRoster(q.usage ?? new List<OrgUsageRow>());
            }
            else
            {
                _rows = await Task.Run(() => BuildLocalUsageRows(from, to));
                await MergeGrantedUsageAsync(from, to);
            }
            // Every successful path ends here, so access filtering and the derived figures are
            // rebuilt from the new _rows.
            ApplyAccessSubjectsAndRecompute();
        }
        catch (Exception ex)
        {
            // _rows keeps whatever it held when the exception was thrown.
            StatusText.Text = "Error: " + ex.Message;
            staticClassApplication.logger?.Error($"TeamDashboard load: {ex}");
        }
        finally
        {
            _loading = false;
            RefreshButton.IsEnabled = true;
            HideLoadingOverlay();
            UpdateServerBanner();
        }
    }

    private async Task MergeGrantedUsageAsync(string from, string to)
    {
        // MergeGrantedUsageIntoAsync appends to and returns the same list it receives, so this
        // reassignment is of that list.
        _rows = await MergeGrantedUsageIntoAsync(_rows, from, to);
    }

    /// <summary>
    /// Adds the usage rows of the subjects this viewer may see (asked from the office
    /// master) to <paramref name="rows"/>, skipping rows already present.
    /// </summary>
    private async Task<List<OrgUsageRow>> MergeGrantedUsageIntoAsync(List<OrgUsageRow> rows, string from, string to)
    {
        try
        {
            // Each early return hands back the input untouched: outside the office, with no
            // allowed-subject set, with no viewer sync id, or when every allowed id is empty.
            if (!OrgPolicyState.IsInOffice) return rows;
            var allowed = AllowedSubjectsOrNull();
            if (allowed == null) return rows;
            var viewer = ViewerSyncId() ?? "";
            if (string.IsNullOrEmpty(viewer)) return rows;
            var subjects = allowed.Where(s => !string.IsNullOrEmpty(s)).ToList();
            if (subjects.Count == 0) return rows;

            var q = await OrgPolicyHttp.UsageQueryGrantedAsync(OrgPolicyState.OrgCode, from, to, viewer, subjects, "lite");
            // A failing or empty reply from the master leaves rows unchanged.
            if (!q.ok || q.usage == null || q.usage.Count == 0) return rows;

            // Rows are keyed by machine, sync id and date joined with "|" and compared ordinally.
            // A granted row for M1, S1, D is dropped if rows already holds M1|S1|D, and a repeat
            // inside q.usage itself is dropped the same way.
            var seen = new HashSet<string>(
                rows.Select(r => r.machineId + "|" + r.syncId + "|" + r.usageDate), StringComparer.Ordinal);
            foreach (var row in q.usage)
            {
                if (seen.Add(row.machineId + "|" + row.syncId + "|" + row.usageDate)) rows.Add(row);
            }
        }
        catch (Exception ex)
        {
            // Failures are only warned about; any rows appended before the exception stay in the
            // list returned below.
            staticClassApplication.logger?.Warn("TeamDashboard granted usage: " + ex.Message);
        }
        return rows;
    }

    // =================================================================
    // Events
    // =================================================================

    private async void OnAdminViewOtpToggled(object sender, RoutedEventArgs e)
    {
        // This flag stops the programmatic IsChecked reset below from re-entering the handler and
        // being treated as a user toggle.
        if (_suppressOtpToggle) return;
        try
        {
            // Office admin only — an ordinary member sees "Admin only." and can't flip it.
            if (!ViewerIsAdmin() || OrgPolicyService.IsManaged)
            {
                _suppressOtpToggle = true;
                // Undoes the user's click by putting the checkbox back to the stored setting.
                AdminViewOtpCheck.IsChecked = OrgPolicyState.AdminViewOtpEnforced;
                _suppressOtpToggle = false;
                AdminViewOtpStatus.Text = OrgPolicyService.IsManaged
                    ? "Your office master PC controls this." : "Admin only.";
                return;
            }
            var on = AdminViewOtpCheck.IsChecked == true;
            // The setting is stored locally before the push, so a failed push is only logged and
            // the local value stays changed.
            OrgPolicyState.AdminViewOtpEnforced = on;
            AdminViewOtpStatus.Text = on
                ? "On — admins on non-master PCs must pass an email OTP (once per PC) before viewing others. Pushing to your office PCs."
                : "Off — non-master admins view others without an extra code.";
            // The office master pushes the setting to the office.
            if (OrgPolicyState.IsInOffice && OrgPolicyState.IsMaster)
            {
                try { await OrgPolicyService.SyncNowAsync(); }
                catch (Exception px) { staticClassApplication.logger?.Warn("AdminViewOtp push: " + px.Message); }
            }
        }
        catch (Exception ex)
        {
            staticClassApplication.logger?.Error($"OnAdminViewOtpToggled: {ex}");
        }
    }

    // ---- "Send now" / auto-email --------------------------------------------
    private async void OnRunNowClicked(object sender, RoutedEventArgs e)
    {
        // The first element of CurrentDuePeriod's tuple is ignored; only the range and its label
        // are used.
        var (_, from, to, label) = TeamReportScheduler.CurrentDuePeriod();   // the period that just closed
        AutoEmailStatus.Text = "Building " + label + "…";
        var result = await TeamReportExporter.RunAsync(from, to, label);
        if (result == null) { AutoEmailStatus.Text = "Couldn't load office data."; return; }
        // A report with no day records is not emailed.
        if (result.DayRecordCount == 0) { AutoEmailStatus.Text = "No activity in " + label + "."; return; }
        var typed = SplitRecipients(AutoRecipientsBox.Text);
        // Recipients typed in the box win even if unsaved; an empty box falls back to the saved
        // list, e.g. blank text uses TeamReportSettings.RecipientList().
        var recips = typed.Length > 0 ? typed : TeamReportSettings.RecipientList();  // typed-but-unsaved wins, else saved
        if (recips.Length == 0) { AutoEmailStatus.Text = "No recipient (set one above)."; return; }
        var html = TeamReportHtml.BuildHtml(result, DateTime.Now.ToString("dd MMM yyyy HH:mm"));
        var r = TeamReportExporter.EmailReport("Team Activity Report — " + label, html, recips);
        // The second item of EmailReport's result is shown as the status text as-is.
        AutoEmailStatus.Text = r.Item2;
    }

    // ---- "Category rules" (admin) ------------------------------------------
    private async void OnCategoryPolicyClicked(object sender, RoutedEventArgs e)
    {
        if (!ViewerIsAdmin())
        {
            MessageBox.Show("Category rules can only be opened by an admin.", "Admin only",
                MessageBoxButton.OK, MessageBoxImage.Information);
            return;
        }
        try
        {
            var win = new CategoryManager.CategoryPolicyWindow { Owner = this };
            win.ShowDialog();
            // Only a changed policy triggers the sync and reload; closing the dialog without
            // changes does nothing further.
            if (win.PolicyChanged)
            {
                StatusText.Text = "Applying the new productivity rules…";
                // Master: sync the new rules to the office before reloading.
                try
                {
                    if (OrgPolicyState.IsInOffice && OrgPolicyState.IsMaster)
                        await OrgPolicyService.SyncNowAsync();
                }
                catch (Exception px) { staticClassApplication.logger?.Warn("CategoryRules sync push: " + px.Message); }
                // If a load is already running, LoadAsync returns at once, and the two renders
                // below then work from the existing rows.
                await LoadAsync();
                RenderTopItems();
                BuildDomainsTab();
            }
        }
        catch (Exception ex) { staticClassApplication.logger?.Error($"Team OpenCategoryPolicy: {ex}"); }
    }
}
}
