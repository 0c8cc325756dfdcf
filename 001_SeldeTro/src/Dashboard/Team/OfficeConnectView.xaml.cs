/*
 * Shows and changes this PC's office membership, driven by the shared state in OrgPolicyState.
 * LoadOfficeState shows one of three panels (no office, master, member) plus the This PC section,
 * and most handlers that change that state call it again afterwards. Each action handler follows
 * one pattern: check the input, ask for confirmation, the admin PIN and for some actions an
 * emailed one-time code, disable the acting buttons, await an OrgPolicyService call, then turn its
 * outcome into a localized status line through SetOfficeStatus. LoadOfficeState rewrites or hides
 * that status line, so handlers set their own message after reloading. Create, make-master and
 * disband also raise OfficeStateChanged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SeldeTro.Dashboard.AdminSettings;
using SeldeTro.Localization;
using SeldeTro.Utility;
using BL = SeldeTro.BusinessLogic;
using OP = SeldeTro.BusinessLogic.OrgPolicy;
using Svc = SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyService;
using Brush = System.Windows.Media.Brush;
using UserControl = System.Windows.Controls.UserControl;

namespace SeldeTro.Dashboard.Team
{
    using Button = System.Windows.Controls.Button;
    using Color = System.Windows.Media.Color;
    using MessageBox = System.Windows.MessageBox;

    /// <summary>
    /// "Office Connect" panel: create or join an office, see the office code and its PCs,
    /// sync, rename this PC, make it the master, or leave the office.
    /// </summary>
    public partial class OfficeConnectView : UserControl
    {
        /// <summary>
        /// Shared by every status message: SetOfficeStatus paints the text with the first brush for
        /// errors and with the second for progress and success.
        /// </summary>
        private static readonly Brush RedBrush = new SolidColorBrush(Color.FromRgb(220, 38, 38));
        private static readonly Brush GreenBrush = new SolidColorBrush(Color.FromRgb(22, 163, 74));

        /// <summary>Raised when the office state changes so the Devices tab / dashboard can refresh.</summary>
        public event Action OfficeStateChanged;

        public OfficeConnectView()
        {
            // Office state is not read here; the panels are filled by OnLoaded, once the control
            // is loaded.
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Runs on each Loaded event, so the panels are rebuilt whenever the control is shown
            // again, not only the first time.
            LoadOfficeState();
        }

        /// <summary>The admin account: the logged-in user if not a kid, else the first admin user,
        /// else the logged-in user.</summary>
        private static BL.User AdminUser()
        {
            try
            {
                var cur = staticClassApplication.CurrentLoggedInUser;
                if (cur != null && !cur.IsKid) return cur;
                // Example: a kid is logged in and liUsers holds a non-kid user, so that user is
                // returned; if liUsers is null or holds only kids, the logged-in kid is returned;
                // if no one is logged in and liUsers has no admin, the result is null, which
                // ConfirmOwnEmailOtp treats as having no email.
                return staticClassApplication.liUsers?.FirstOrDefault(x => !x.IsKid) ?? cur;
            }
            catch { return staticClassApplication.CurrentLoggedInUser; }
        }

        /// <summary>
        /// Public so callers outside this control can rebuild the panels after the office state
        /// changes elsewhere.
        /// </summary>
        public void LoadOfficeState()
        {
            try
            {
                // All three panels are hidden first, so only the panel for the branch taken below
                // ends up visible, even when the state changed since the last load.
                OfficeNonePanel.Visibility = Visibility.Collapsed;
                OfficeMasterPanel.Visibility = Visibility.Collapsed;
                OfficeMemberPanel.Visibility = Visibility.Collapsed;

                // IsMaster is tested before IsMember, so a state that reports both shows the
                // master panel.
                if (OP.OrgPolicyState.IsMaster)
                {
                    OfficeMasterPanel.Visibility = Visibility.Visible;
                    OrgCodeText.Text = OP.OrgPolicyService.FormatCodeForDisplay(OP.OrgPolicyState.OrgCode);
                    // LastMembers is null until the service has fetched a member list; that counts
                    // as zero and shows the intro text instead of a member count.
                    var members = OP.OrgPolicyService.LastMembers?.Count ?? 0;
                    MasterInfoText.Text = members > 0
                        ? L.GetValue("Office_MembersCount", members)
                        : L.Get("Office_MasterIntro");
                    MasterSyncText.Text = FormatSyncTimes();
                }
                else if (OP.OrgPolicyState.IsMember)
                {
                    OfficeMemberPanel.Visibility = Visibility.Visible;
                    // The member view shows the office code in display format together with this
                    // PC's friendly name from the shared state.
                    MemberInfoText.Text = L.GetValue("Office_ManagedByV2", OP.OrgPolicyService.FormatCodeForDisplay(OP.OrgPolicyState.OrgCode), OP.OrgPolicyState.PcName);
                    MemberSyncText.Text = FormatSyncTimes();
                }
                else
                {
                    OfficeNonePanel.Visibility = Visibility.Visible;
                    // The machine name is only a default; text the user already typed into the
                    // name box is kept across reloads.
                    if (string.IsNullOrWhiteSpace(PcNameBox.Text))
                        PcNameBox.Text = Environment.MachineName;
                }

                // Runs on every reload, so a background note replaces, and otherwise hides, any
                // status message set before; handlers therefore set their own message after
                // calling LoadOfficeState.
                ShowBackgroundStatusNote();

                // "This PC" in the office — editable name.
                bool inOffice = OP.OrgPolicyState.IsInOffice;
                // The rename section is shown for both masters and members, and hidden when this
                // PC has no office.
                ThisPcPanel.Visibility = inOffice ? Visibility.Visible : Visibility.Collapsed;
                if (inOffice)
                {
                    PcRenameBox.Text = OP.OrgPolicyState.PcName;
                    // The identifier is the machine name, which stays fixed, whereas PcName is the
                    // friendly name the user can edit.
                    PcIdentifierText.Text = "Identifier (can't change): " + Environment.MachineName;
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged; panels set before the exception stay as they are, so
                // the view can be partly updated.
                staticClassApplication.logger?.Warn("OfficeConnect.LoadOfficeState: " + ex.Message);
            }
        }

        private void ShowBackgroundStatusNote()
        {
            // Maps the last status string left by the background sync to a localization key; any
            // other value, including null, maps to null.
            var note = OP.OrgPolicyState.LastStatusNote switch
            {
                "license_expired" => "Office_StatusLicExpiredV2",
                "office_frozen" => "Office_StatusFrozen",
                "org_not_found" => "Office_StatusNotFound",
                "not_master" => "Office_StatusPushRejected",
                _ => null
            };
            // A known note is always shown as an error; with no note the status line is collapsed,
            // which also clears messages from earlier actions.
            if (note != null) SetOfficeStatus(L.Get(note), isError: true);
            else OfficeStatusText.Visibility = Visibility.Collapsed;
        }

        private static string FormatSyncTimes()
        {
            DateTime? lastSync = OP.OrgPolicyState.LastSyncUtc;
            DateTime? lastImport = OP.OrgPolicyState.LastImportUtc;
            // A missing time shows the localized never text; a present UTC time is shown in local
            // time with the culture's short date and short time pattern.
            string sync = lastSync.HasValue ? lastSync.Value.ToLocalTime().ToString("g") : L.Get("Office_Never");
            string import = lastImport.HasValue ? lastImport.Value.ToLocalTime().ToString("g") : L.Get("Office_Never");
            // Two lines, last sync attempt and last import, joined by a newline, used for both the
            // master and the member panel.
            return L.GetValue("Office_LastSyncAttempt", sync) + "\n" + L.GetValue("Office_LastImport", import);
        }

        private void SetOfficeStatus(string message, bool isError)
        {
            // A null message is shown as empty text and, by the check below, also collapses the
            // line.
            OfficeStatusText.Text = message ?? "";
            OfficeStatusText.Foreground = isError ? RedBrush : GreenBrush;
            OfficeStatusText.Visibility = string.IsNullOrEmpty(message) ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Save the friendly PC name and push it to the team right away.
        /// </summary>
        private async void OnRenameClicked(object sender, RoutedEventArgs e)
        {
            // Leading and trailing spaces are trimmed, so a name of only spaces counts as empty
            // and is refused.
            string newName = (PcRenameBox.Text ?? "").Trim();
            if (newName.Length == 0)
            {
                SetOfficeStatus("Enter a name for this PC.", isError: true);
                PcRenameBox.Focus();
                return;
            }
            // The new name is written to the shared state before the sync, so it stays set locally
            // even when the sync then throws.
            OP.OrgPolicyState.PcName = newName;
            RenameButton.IsEnabled = false;
            SetOfficeStatus("Saving PC name…", isError: false);
            try
            {
                // The sync sends the new name; its boolean result is not checked here, and only an
                // exception leads to the network message.
                await Svc.SyncNowAsync();
                // Reloading refreshes the rename box and panels, and the success message is set
                // after it so the reload does not hide it.
                LoadOfficeState();
                SetOfficeStatus("PC name saved — it'll show across your team.", isError: false);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Warn("OfficeConnect rename: " + ex.Message);
                // Any exception during the sync is reported with the generic network message; the
                // details go only to the log.
                SetOfficeStatus(L.Get("Office_Network"), isError: true);
            }
            finally { RenameButton.IsEnabled = true; }
        }

        /// <summary>
        /// Fetch this PC's own office code from the server and put it into the join box.
        /// </summary>
        private async void OnShowMyCodeClicked(object sender, RoutedEventArgs e)
        {
            // The progress text stays until the fetch returns and is then replaced by the code or
            // by an error.
            SetOfficeStatus(L.Get("Office_FetchingCode"), isError: false);
            (bool found, string result) = await Svc.FetchMyCodeAsync();
            if (found)
            {
                // The fetched code goes into the join box, which ValidateCodeAndPcName reads.
                JoinCodeBox.Text = result;
                SetOfficeStatus(L.GetValue("Office_YourCodeIs", result), isError: false);
            }
            else SetOfficeStatus(result == "not_licensed" ? L.Get("Office_NotProV2") : L.Get("Office_Network"), isError: true);
        }

        /// <summary>
        /// Ask for the admin PIN.
        /// </summary>
        private bool ConfirmAdminPin()
        {
            using var dlg = new ValidateAdminPIN();
            // Both the OK result and the dialog's own IsValid flag are needed, so closing the
            // dialog with OK without a valid PIN still fails.
            return dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK && dlg.IsValid;
        }

        /// <summary>
        /// Verify the admin's first registered email with a one-time code. Returns false when the
        /// admin has no email or the email was not verified.
        /// </summary>
        private bool ConfirmOwnEmailOtp()
        {
            var admin = AdminUser();
            // The email field may hold several addresses split by commas or semicolons; empty
            // pieces are dropped and each piece is trimmed, so " ;first, second" yields first and
            // second, and only first is verified.
            var emails = (admin?.Email ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
            if (emails.Count == 0)
            {
                // With no email the status line explains why and false is returned, which stops
                // the caller's action.
                SetOfficeStatus(L.Get("Office_PushNeedEmail"), isError: true);
                return false;
            }
            var target = emails[0];
            using var dlg = new frmVerifyAllEmails(admin, new[] { target });
            dlg.ShowDialog();
            // The dialog's result is not used; success means only that the chosen address appears
            // in VerifiedEmails after the dialog closes.
            return dlg.VerifiedEmails.Contains(target);
        }

        /// <summary>Validate the join code + PC-name inputs.</summary>
        private bool ValidateCodeAndPcName(out string code, out string pcName)
        {
            // Both out values are assigned before any check, so callers get them even when false
            // is returned.
            code = Svc.NormalizeCode(JoinCodeBox.Text);
            pcName = (PcNameBox.Text ?? "").Trim();
            // A code must be exactly nine characters after NormalizeCode; the code is checked
            // before the name, so with both wrong only the bad code message is shown.
            if (code.Length != 9)
            {
                SetOfficeStatus(L.Get("Office_BadCode"), isError: true);
                return false;
            }
            if (pcName.Length == 0)
            {
                SetOfficeStatus(L.Get("Office_PcNameRequired"), isError: true);
                PcNameBox.Focus();
                return false;
            }
            return true;
        }

        private async void OnCreateOfficeClicked(object sender, RoutedEventArgs e)
        {
            // Non-Pro users get the Pro feature prompt and no server call is made.
            if (!staticClassApplication.isUserPro)
            {
                UtilityCl.ProFeature(L.Get("Office_Pro_Msg"), L.Get("Office_Pro_Title"));
                return;
            }
            // Only emptiness is checked here; the trimmed name is read later, after the server
            // fetch.
            if (string.IsNullOrWhiteSpace(PcNameBox.Text))
            {
                SetOfficeStatus(L.Get("Office_PcNameRequired"), isError: true);
                PcNameBox.Focus();
                return;
            }

            SetOfficeStatus(L.Get("Office_FetchingCode"), isError: false);
            (bool fetchOk, string codeOrReason) = await Svc.FetchMyCodeAsync();
            if (!fetchOk)
            {
                // Only the not_licensed reason gets its own message; any other reason is reported
                // as a network problem.
                SetOfficeStatus(codeOrReason == "not_licensed" ? L.Get("Office_NotProV2") : L.Get("Office_Network"), isError: true);
                return;
            }
            string code = Svc.NormalizeCode(codeOrReason);
            // The same nine character rule as for joining guards a malformed code from the server.
            if (code.Length != 9)
            {
                SetOfficeStatus(L.Get("Office_BadCode"), isError: true);
                return;
            }
            string pcName = (PcNameBox.Text ?? "").Trim();

            // Order of checks: Pro, name, code fetch, then admin PIN, then email one-time code;
            // cancelling either dialog ends the handler with no change.
            if (!ConfirmAdminPin()) return;
            // Creating an office is also confirmed with a one-time code sent to the admin's email.
            if (!ConfirmOwnEmailOtp()) return;

            // Create and join are both disabled during the call so neither can start while the
            // other runs; the finally block always enables them again.
            CreateOfficeButton.IsEnabled = false;
            JoinConfirmButton.IsEnabled = false;
            try
            {
                SetOfficeStatus(L.Get("Office_Creating"), isError: false);
                var outcome = await Svc.CreateOfficeAsync(code, pcName);
                switch (outcome)
                {
                    case Svc.CreateOutcome.Success:
                        // Reload first so the new master panel is shown, then the success message,
                        // then the event for listeners.
                        LoadOfficeState();
                        SetOfficeStatus(L.Get("Office_CreatedV2"), isError: false);
                        OfficeStateChanged?.Invoke();
                        break;
                    case Svc.CreateOutcome.NotLicensed:
                        SetOfficeStatus(L.Get("Office_NotProV2"), isError: true);
                        break;
                    case Svc.CreateOutcome.CodeNotYours:
                        SetOfficeStatus(L.Get("Office_CodeNotYours"), isError: true);
                        break;
                    case Svc.CreateOutcome.Network:
                        SetOfficeStatus(L.Get("Office_Network"), isError: true);
                        break;
                    case Svc.CreateOutcome.BadCode:
                        SetOfficeStatus(L.Get("Office_BadCode"), isError: true);
                        break;
                    default:
                        // Outcomes not named above are reported as a network problem.
                        SetOfficeStatus(L.Get("Office_Network"), isError: true);
                        break;
                }
            }
            finally
            {
                CreateOfficeButton.IsEnabled = true;
                JoinConfirmButton.IsEnabled = true;
            }
        }

        private async void OnJoinOfficeClicked(object sender, RoutedEventArgs e)
        {
            if (!staticClassApplication.isUserPro)
            {
                UtilityCl.ProFeature(L.Get("Office_Pro_Msg"), L.Get("Office_Pro_Title"));
                return;
            }
            // The code comes from the join box and must pass the same nine character check as for
            // creating.
            if (!ValidateCodeAndPcName(out string code, out string pcName)) return;

            // Joining replaces this PC's own settings with the chosen office's ones —
            // make sure that's an informed decision.
            if (MessageBox.Show(L.Get("Office_JoinDestructiveConfirm"),
                L.Get("Office_ConfirmCaption"), MessageBoxButton.YesNo, MessageBoxImage.Warning,
                MessageBoxResult.No) != MessageBoxResult.Yes)
                return;

            // The warning dialog comes before the PIN, so declining it never asks for the PIN.
            if (!ConfirmAdminPin()) return;

            // Joining an office needs a one-time code sent to your email.
            string otpGuid = null, otpCode = null;
            // The one-time code dialog is told the office code, the purpose "join" and the PC
            // name.
            using (var otp = new frmOfficeOtp(code, "join", pcName))
            {
                var otpResult = otp.ShowDialog();
                // Only OK gives a GUID and entered code for the join; Abort with NetworkFailed
                // shows the network message and stops, and any other result cancels silently.
                if (otpResult == System.Windows.Forms.DialogResult.OK) { otpGuid = otp.OtpGuid; otpCode = otp.EnteredOtp; }
                else if (otpResult == System.Windows.Forms.DialogResult.Abort && otp.NetworkFailed) { SetOfficeStatus(L.Get("Office_Network"), isError: true); return; }
                else return;
            }

            CreateOfficeButton.IsEnabled = false;
            JoinConfirmButton.IsEnabled = false;
            try
            {
                SetOfficeStatus(L.Get("Office_Joining"), isError: false);
                // The service returns the outcome together with whether the app must restart to
                // apply the office settings.
                var (outcome, restartNeeded) = await Svc.JoinOfficeAsync(code, pcName, otpGuid, otpCode);
                switch (outcome)
                {
                    case Svc.JoinOutcome.Success:
                        // On success without a restart only this message is set; the panels are
                        // not reloaded and OfficeStateChanged is not raised here.
                        SetOfficeStatus(L.Get("Office_JoinedRestarting"), isError: false);
                        if (restartNeeded)
                        {
                            MessageBox.Show(L.Get("Office_JoinedRestarting"), L.Get("Office_ConfirmCaption"), MessageBoxButton.OK, MessageBoxImage.Information);
                            // When a restart is needed the user first gets an information box,
                            // then the app is restarted.
                            BL.OrgPolicy.OrgUnlinkService.RestartApp();
                        }
                        break;
                    case Svc.JoinOutcome.NotLicensed:
                        SetOfficeStatus(L.Get("Office_NotProV2"), isError: true);
                        break;
                    case Svc.JoinOutcome.OfficeNotFound:
                        SetOfficeStatus(L.Get("Office_CodeNotFound"), isError: true);
                        break;
                    case Svc.JoinOutcome.EmptyOffice:
                        SetOfficeStatus(L.Get("Office_EmptyOffice"), isError: true);
                        break;
                    // A missing and a wrong one-time code both show the invalid code message.
                    case Svc.JoinOutcome.OtpRequired: case Svc.JoinOutcome.OtpInvalid:
                        SetOfficeStatus(L.Get("Office_Otp_Invalid"), isError: true);
                        break;
                    case Svc.JoinOutcome.OtpExpired:
                        SetOfficeStatus(L.Get("Office_Otp_Expired"), isError: true);
                        break;
                    case Svc.JoinOutcome.BadCode:
                        SetOfficeStatus(L.Get("Office_BadCode"), isError: true);
                        break;
                    case Svc.JoinOutcome.Network:
                        SetOfficeStatus(L.Get("Office_Network"), isError: true);
                        break;
                    default:
                        SetOfficeStatus(L.Get("Office_Network"), isError: true);
                        break;
                }
            }
            finally
            {
                CreateOfficeButton.IsEnabled = true;
                JoinConfirmButton.IsEnabled = true;
            }
        }

        private void OnCopyCodeClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Copies the code in the same display format shown in the master panel.
                System.Windows.Clipboard.SetText(OP.OrgPolicyService.FormatCodeForDisplay(OP.OrgPolicyState.OrgCode));
                SetOfficeStatus(L.Get("Office_Copied"), isError: false);
            }
            catch (Exception ex)
            {
                // A clipboard failure is only logged; no status message is shown.
                staticClassApplication.logger?.Warn("Office copy code: " + ex.Message);
            }
        }

        private async void OnPushNowClicked(object sender, RoutedEventArgs e)
        {
            // Pushing from the master panel needs the admin PIN, unlike the member's Sync now.
            if (!ConfirmAdminPin()) return;
            PushNowButton.IsEnabled = false;
            try
            {
                bool ok = await Svc.SyncNowAsync();
                LoadOfficeState();
                // The result message is set after reloading so it is not hidden by the status
                // note.
                SetOfficeStatus(ok ? L.Get("Office_Synced") : L.Get("Office_SyncFailed"), isError: !ok);
            }
            finally { PushNowButton.IsEnabled = true; }
        }

        private void OnManagePcsClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The seats window is modal; its owner is this control's WPF window or, when there
                // is none, the active Windows Forms form through WindowInteropHelper.
                var win = new OfficeSeatsWindow();
                var owner = Window.GetWindow(this);
                if (owner != null) win.Owner = owner;
                else
                {
                    var form = System.Windows.Forms.Form.ActiveForm;
                    if (form != null)
                        new System.Windows.Interop.WindowInteropHelper(win).Owner = form.Handle;
                }
                // ShowDialog blocks until the window closes, so the reload below sees any changes
                // made in it.
                win.ShowDialog();
                // Code may have been regenerated / PCs added-removed while the window was open.
                LoadOfficeState();
            }
            catch (Exception ex)
            {
                // Errors opening the window are logged as errors and not shown to the user.
                staticClassApplication.logger?.Error("OfficeSeatsWindow: " + ex.Message);
            }
        }

        /// <summary>"Sync now" — runs the normal server sync for this PC.</summary>
        private async void OnSyncNowClicked(object sender, RoutedEventArgs e)
        {
            // The sync needs no PIN; the button stays disabled until the sync returns.
            SyncNowButton.IsEnabled = false;
            try
            {
                bool ok = await Svc.SyncNowAsync();
                LoadOfficeState();
                // A result message is only shown while this PC is still a member after the reload;
                // if its state changed, the reloaded panels are all that is shown.
                if (OP.OrgPolicyState.IsMember)
                    SetOfficeStatus(ok ? L.Get("Office_Synced") : L.Get("Office_SyncFailed"), isError: !ok);
            }
            finally { SyncNowButton.IsEnabled = true; }
        }

        /// <summary>
        /// "Sync details" — shows the sync diagnostics report built by the service.
        /// </summary>
        private async void OnSyncDetailsClicked(object sender, RoutedEventArgs e)
        {
            // The button is found through sender; when it is not a Button only the report is
            // shown, without changing any button.
            var btn = sender as Button;
            string oldContent = btn?.Content as string;
            // The button's text content is saved so it can be put back in the finally block once
            // the report is closed.
            if (btn != null) { btn.IsEnabled = false; btn.Content = "Checking…"; }
            try
            {
                try
                {
                    // The whole report is shown in a message box with this control's window, if
                    // there is one, as the owner. Any failure while building it is shown as a
                    // warning rather than being logged.
                    string report = await Svc.BuildSyncDiagnosticsAsync();
                    var owner = Window.GetWindow(this);
                    if (owner != null)
                        MessageBox.Show(owner, report, "Sync details", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        MessageBox.Show(report, "Sync details", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Couldn't build the sync report: " + ex.Message, "Sync details", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            finally
            {
                // Restores the saved content and enables the button whether the report was shown
                // or failed.
                if (btn != null) { btn.Content = oldContent; btn.IsEnabled = true; }
            }
        }

        /// <summary>
        /// Make this team PC the office's master, after admin PIN and email confirmation.
        /// </summary>
        private async void OnMakeMasterClicked(object sender, RoutedEventArgs e)
        {
            // Order of checks: warning dialog, admin PIN, then email one-time code; any refusal
            // ends the handler without a server call.
            if (MessageBox.Show(L.Get("Office_MakeMaster_Confirm"), L.Get("Office_ConfirmCaption"),
                MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
                return;
            if (!ConfirmAdminPin()) return;
            // Confirm with a one-time code emailed to the admin's own registered email.
            if (!ConfirmOwnEmailOtp()) return;

            // Only the make-master button is disabled during the call, and the finally block
            // enables it again.
            MakeMasterButton.IsEnabled = false;
            SetOfficeStatus(L.Get("Office_MakeMaster_Working"), isError: false);
            try
            {
                var outcome = await Svc.MakeThisPcMasterAsync();
                switch (outcome)
                {
                    case Svc.MakeMasterOutcome.Success:
                        // On success the panels are rebuilt, as this PC now shows the master
                        // panel, then listeners are told.
                        LoadOfficeState();
                        SetOfficeStatus(L.Get("Office_MakeMaster_Done"), isError: false);
                        OfficeStateChanged?.Invoke();
                        break;
                    case Svc.MakeMasterOutcome.NotMember:
                        SetOfficeStatus(L.Get("Office_MakeMaster_NotMember"), isError: true);
                        break;
                    case Svc.MakeMasterOutcome.OfficeNotFound:
                        SetOfficeStatus(L.Get("Office_CodeNotFound"), isError: true);
                        break;
                    case Svc.MakeMasterOutcome.NotLicensed:
                        SetOfficeStatus(L.Get("Office_NotProV2"), isError: true);
                        break;
                    default:
                        // Every outcome not named above, including network failure, shows the
                        // network message.
                        SetOfficeStatus(L.Get("Office_Network"), isError: true);
                        break;
                }
            }
            finally { MakeMasterButton.IsEnabled = true; }
        }

        private async void OnUnlinkClicked(object sender, RoutedEventArgs e)
        {
            // A master disbands the whole office; a member only leaves it, and a PC in neither
            // role does nothing.
            if (OP.OrgPolicyState.IsMaster)
            {
                if (MessageBox.Show(L.Get("Office_DisbandConfirm"), L.Get("Office_ConfirmCaption"),
                    MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
                    return;
                if (!ConfirmAdminPin()) return;

                // The GUID stays null when the code could not be sent, and the disband then goes
                // ahead with only the admin PIN.
                string otpGuid = null;
                using (var otp = new frmOfficeOtp(OP.OrgPolicyState.OrgCode, "disband", OP.OrgPolicyState.PcName))
                {
                    var otpResult = otp.ShowDialog();
                    // OK gives the GUID; Abort with NetworkFailed shows a notice and continues;
                    // any other result cancels the disband.
                    if (otpResult == System.Windows.Forms.DialogResult.OK) otpGuid = otp.OtpGuid;
                    else if (otpResult == System.Windows.Forms.DialogResult.Abort && otp.NetworkFailed)
                        SetOfficeStatus("Couldn't reach the server to send the security code — disbanding with your admin PIN.", isError: false);
                    else return;
                }

                StopManagingButton.IsEnabled = false;
                try
                {
                    // Disbanding awaits the service, then reloads the panels and raises
                    // OfficeStateChanged.
                    await Svc.DisbandOfficeAsync(otpGuid);
                    LoadOfficeState();
                    SetOfficeStatus(L.Get("Office_Disbanded"), isError: false);
                    OfficeStateChanged?.Invoke();
                }
                finally { StopManagingButton.IsEnabled = true; }
            }
            else if (OP.OrgPolicyState.IsMember)
            {
                // For a member the PIN and the one-time code come before the final warning, the
                // reverse of the master path.
                if (!ConfirmAdminPin()) return;
                string otpGuid = null;
                using (var otp = new frmOfficeOtp(OP.OrgPolicyState.OrgCode, "unlink", OP.OrgPolicyState.PcName))
                {
                    var otpResult = otp.ShowDialog();
                    // As with disbanding, a network failure while sending the code continues with
                    // a null GUID after a notice.
                    if (otpResult == System.Windows.Forms.DialogResult.OK) otpGuid = otp.OtpGuid;
                    else if (otpResult == System.Windows.Forms.DialogResult.Abort && otp.NetworkFailed)
                        SetOfficeStatus(L.Get("Office_Otp_NetworkFallback"), isError: false);
                    else return;
                }
                if (MessageBox.Show(L.Get("Office_UnlinkConfirm"), L.Get("Office_ConfirmCaption"),
                    MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
                    return;
                // The status text is set before UnlinkAndReset, which resets the team admin PIN
                // and restarts the app, so nothing here runs after it.
                SetOfficeStatus(L.Get("Office_UnlinkWiping"), isError: false);
                // Put this PC back: reset its team admin PIN and restart the app.
                BL.OrgPolicy.OrgUnlinkService.UnlinkAndReset(restartApp: true, resetTeamPin: true, otpGuid);
            }
        }
    }
}
