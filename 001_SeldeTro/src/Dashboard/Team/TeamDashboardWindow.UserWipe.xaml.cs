/*
 * Deletes one user's recorded activity on one machine from the team dashboard, keeping the account
 * and rules. The method branches on whether the target machine is this PC. For another PC, it
 * queues a wipe directive and carries it with an immediate office sync. For this PC, it runs the
 * local cleanup on a background thread and, when in an office, overwrites the user's online usage
 * days with empty ones. Both branches need an admin viewer, a confirmation dialog and a verified
 * admin PIN, and both use the _wiping flag and WipeUserBtn to block a second delete while one
 * runs. OverviewVm holds the display values for one Team Overview card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using SeldeTro.BusinessLogic.OrgPolicy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Brushes = System.Windows.Media.Brushes;
using Brush = System.Windows.Media.Brush;

namespace SeldeTro.Dashboard.Team
{
    using MessageBox = System.Windows.MessageBox;

    public partial class TeamDashboardWindow : Window
    {
        /// <summary>
        /// Returns silently unless the viewer is admin, no delete is running and both ids are
        /// non-empty; displayName and pcName only shape the messages, falling back to generic
        /// wording when blank. Every exception ends in the outer catch and is logged, so an
        /// awaiting caller never sees a throw.
        /// </summary>
        private async Task WipeUserOnMachineAsync(string syncId, string machineId, string displayName, string pcName)
        {
            try
            {
                if (!ViewerIsAdmin()) return;
                if (_wiping) return;                                       // a delete is already running
                if (string.IsNullOrEmpty(syncId) || string.IsNullOrEmpty(machineId)) return;

                string who  = string.IsNullOrWhiteSpace(displayName) ? "this user" : displayName;
                string onPc = string.IsNullOrWhiteSpace(pcName) ? "the selected PC" : pcName;

                // The target id is compared case-insensitively with this machine's id; a mismatch
                // sends control into the remote branch.
                string thisMachine = OrgPolicyHttp.MachineId();

                // ── Remote PC (master only) → queue a wipe directive for that machine ──
                // That PC clears the data on its next sync.
                if (!string.Equals(machineId, thisMachine, StringComparison.OrdinalIgnoreCase))
                {
                    // Non-master PCs are stopped here with an information message before any
                    // confirmation or PIN prompt.
                    if (!OrgPolicyState.IsMaster)
                    {
                        MessageBox.Show("Only the office master PC can delete data on another computer.",
                            "Delete data", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                    if (MessageBox.Show(
                        $"Delete {who}'s ACTIVITY on {onPc}?\n\n" +
                        "The instruction is sent securely via the office sync; that PC clears the data — and its " +
                        "online copy — on its next sync (usually within ~30 min). Their account and rules are " +
                        "KEPT, and their data on OTHER PCs is untouched.\n\n" +
                        "This action can't be undone.",
                        "Delete data on another PC", MessageBoxButton.OKCancel, MessageBoxImage.Warning) != MessageBoxResult.OK)
                        return;
                    // The PIN dialog is a Windows Forms dialog; a cancelled dialog or an invalid
                    // PIN both end the call with nothing queued.
                    using (var padMR = new ValidateAdminPIN())
                    {
                        if (padMR.ShowDialog() != System.Windows.Forms.DialogResult.OK || !padMR.IsValid)
                        {
                            StatusText.Text = "Delete cancelled — admin PIN not verified.";
                            return;
                        }
                    }

                    // The flag is raised before the first await, so a repeat call arriving during
                    // the sync returns at the _wiping check.
                    _wiping = true;
                    if (WipeUserBtn != null) WipeUserBtn.IsEnabled = false;
                    StatusText.Text = $"Sending delete to {onPc}…";
                    try
                    {
                        // Queue records the directive, and the sync that follows sends it now
                        // instead of waiting for the regular cycle.
                        OrgWipeDirectives.Queue(syncId, machineId);
                        await OrgPolicyService.SyncNowAsync();   // carries the directive right away
                        StatusText.Text = $"✓ Queued — {who}'s activity on {onPc} will clear on that PC's next sync (~30 min).";
                    }
                    catch (Exception ex)
                    {
                        staticClassApplication.logger?.Error($"WipeUserOnMachineAsync(remote): {ex}");
                        // On any exception the error is logged and the status still points the
                        // admin to that PC's next sync.
                        StatusText.Text = $"Queued for {onPc} — it'll apply on that PC's next sync.";
                    }
                    finally
                    {
                        // Runs on success and on failure alike, so the flag and the button are
                        // always restored.
                        _wiping = false;
                        if (WipeUserBtn != null) WipeUserBtn.IsEnabled = true;
                    }
                    return;
                }

                // ── This PC → wipe the user's local activity, clear their online rows,
                //    do NOT delete the account. ──
                int wUid = -1;
                // wName starts as the fallback and is replaced only by a found user's non-null
                // Name.
                string wName = who;
                // The user list is read under liUsersLock and matched on SyncId with an ordinal
                // comparison; wUid stays -1 when the list is null or holds no match.
                lock (staticClassApplication.liUsersLock)
                {
                    var wUser = staticClassApplication.liUsers?.FirstOrDefault(x =>
                        string.Equals(x.SyncId, syncId, StringComparison.Ordinal));
                    if (wUser != null) { wUid = wUser.Id; wName = wUser.Name ?? who; }
                }
                // A syncId unknown on this PC stops here, before any confirmation or PIN prompt.
                if (wUid < 0) { StatusText.Text = "Couldn't find that user on this PC."; return; }

                if (MessageBox.Show(
                    $"Permanently delete {wName}'s ACTIVITY on this PC?\n\n" +
                    "Clears apps, websites, screenshots, rules-broken history and usage — locally AND its online " +
                    "(office) copy. KEEPS their account and rules. Their data on other PCs is untouched.\n\n" +
                    "This action can't be undone.",
                    "Delete data", MessageBoxButton.OKCancel, MessageBoxImage.Warning) != MessageBoxResult.OK)
                    return;
                using (var wPad = new ValidateAdminPIN())
                {
                    if (wPad.ShowDialog() != System.Windows.Forms.DialogResult.OK || !wPad.IsValid)
                    {
                        StatusText.Text = "Delete cancelled — admin PIN not verified.";
                        return;
                    }
                }

                // Same busy handling as the remote branch; the finally below undoes it.
                _wiping = true;
                if (WipeUserBtn != null) WipeUserBtn.IsEnabled = false;
                StatusText.Text = $"Deleting {wName}'s activity on this PC… the app stays responsive.";
                try
                {
                    // Run the local cleanup on a background thread so the UI stays responsive.
                    int removed = await Task.Run(() => WipeUserLocalActivity(wUid));
                    // Stays false unless the office push returns ok, and that value alone picks
                    // which success message is shown.
                    bool onlineCleared = false;

                    // Clear their ONLINE rows too (best-effort).
                    if (OrgPolicyState.IsInOffice)
                    {
                        StatusText.Text = $"Clearing {wName}'s online data…";
                        try
                        {
                            // The online rows are cleared by pushing an empty usage day for each
                            // date from today back UsersWindowDays days, both ends included. With
                            // UsersWindowDays = 180 that is 181 days, today through today-180. Rows
                            // older than that window stay online.
                            var wDays = new List<OrgUsageDayDto>();
                            for (int i = 0; i <= UsersWindowDays; i++)
                                wDays.Add(new OrgUsageDayDto { syncId = syncId, userName = wName, usageDate = DateTime.Today.AddDays(-i).ToString("yyyy-MM-dd") });
                            // OrgCode is taken as non-null here because IsInOffice was checked
                            // just above.
                            // A failed push (network down, server error) comes back with ok false
                            // rather than throwing.
                            onlineCleared = (await OrgPolicyHttp.UsagePushAsync(OrgPolicyState.OrgCode!, wDays)).ok;
                            // onlineCleared is assigned before this sync runs, so a throw from the
                            // sync is only logged and the push result still decides the message.
                            await OrgPolicyService.SyncNowAsync();
                        }
                        catch (Exception ex) { staticClassApplication.logger?.Warn($"WipeUserOnMachineAsync online clear: {ex.Message}"); }
                    }

                    // removed is the count returned by WipeUserLocalActivity, for example "3
                    // record(s) cleared".
                    StatusText.Text = onlineCleared
                        ? $"✓ Deleted {wName}'s activity on this PC and its online copy · {removed} record(s) cleared."
                        : $"✓ Deleted {wName}'s activity on this PC · {removed} record(s) cleared.";
                    // The forced reload and LoadAsync refresh the dashboard so the cleared records
                    // no longer show; an exception from either goes to the catch below and
                    // replaces the success text.
                    await EnsureUsersDataAsync(force: true);
                    await LoadAsync();
                }
                catch (Exception ex)
                {
                    // Only the exception message is shown here, and nothing is logged at this
                    // point.
                    StatusText.Text = "Delete failed: " + ex.Message;
                }
                finally
                {
                    _wiping = false;
                    if (WipeUserBtn != null) WipeUserBtn.IsEnabled = true;
                }
            }
            catch (Exception ex) { staticClassApplication.logger?.Error($"WipeUserOnMachineAsync: {ex}"); }
        }
    }

    /// <summary>Lightweight view-model for the Team Overview cards.</summary>
    public class OverviewVm
    {
        /// <summary>
        /// All string properties default to empty, so bindings never receive null text.
        /// </summary>
        public string      Initials    { get; set; } = "";
        public Brush?      AvatarBrush { get; set; }
        public string      Name        { get; set; } = "";
        public string      PcName      { get; set; } = "";
        /// <summary>
        /// Whole-number productive percentage; ProdPctStr carries its display form.
        /// </summary>
        public int         ProdPct     { get; set; }
        /// <summary>
        /// BarWidth and UnprodBarWidth are widths in layout units for the productive and
        /// unproductive bars.
        /// </summary>
        public double      BarWidth      { get; set; }
        public double      UnprodBarWidth { get; set; }
        /// <summary>
        /// SyncId and MachineId identify the user and the machine a card describes, the same pair
        /// WipeUserOnMachineAsync takes.
        /// </summary>
        public string      SyncId      { get; set; } = "";
        public string      MachineId   { get; set; } = "";
        public string      WorkedStr   { get; set; } = "";
        public string      IdleStr     { get; set; } = "";
        public string      TotalStr    { get; set; } = "";
        public string      ProdPctStr  { get; set; } = "";
        public string      UnprodPctStr   { get; set; } = "";
        public string      UnprodStr      { get; set; } = "";
        public string      MultimediaStr  { get; set; } = "";
        public string      StatusText  { get; set; } = "";
        public Brush?      StatusBrush { get; set; }
        public string      Tip         { get; set; } = "";
        /// <summary>
        /// Defaults to Collapsed, so the delete control stays hidden unless the card builder sets
        /// it visible.
        /// </summary>
        public Visibility  DeleteVisibility { get; set; } = Visibility.Collapsed;
    }
}
