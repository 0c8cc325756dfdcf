/*
 * Admin account settings panel. It edits the admin's name, up to three email addresses and PIN,
 * shows the admin photo and the daily email quota, and runs office membership actions (create,
 * join, sync, copy code, clear cloud data, leave or disband) according to the roles in
 * OrgPolicyState. Profile edits rest on _sessionVerifiedEmails. LoadState seeds it, the verify
 * dialog grows it, and Save refuses any address not in it. Office actions pass through PIN, email
 * or one-time-code dialogs before calling OrgPolicyService. Each one reloads the office panels
 * before it shows its own status. The host learns the outcome through Completed: false on Cancel,
 * true after the post-save countdown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using SeldeTro.Utility;
using Clipboard = System.Windows.Clipboard;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.Dashboard.AdminSettings
{
    public partial class AdminSettingsView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// May be null when built through the parameterless constructor; LoadState,
        /// RefreshAdminPhoto and OnChangePhotoClicked check for that and do nothing.
        /// </summary>
        private readonly User _user;
        /// <summary>
        /// Replaced each time StartAutoCloseCountdown runs; the previous instance is stopped first.
        /// </summary>
        private DispatcherTimer _autoCloseTimer;
        /// <summary>
        /// Seconds left before Completed(true) is raised; each timer tick decrements it.
        /// </summary>
        private int _autoCloseRemaining;

        // Palette
        private static readonly System.Windows.Media.Brush RedBrush = Freeze(new SolidColorBrush(System.Windows.Media.Color.FromRgb(220, 38, 38)));
        private static readonly System.Windows.Media.Brush BlueBrush = Freeze(new SolidColorBrush(System.Windows.Media.Color.FromRgb(13, 110, 253)));
        private static readonly System.Windows.Media.Brush GreenBrush = Freeze(new SolidColorBrush(System.Windows.Media.Color.FromRgb(22, 163, 74)));
        private static readonly System.Windows.Media.Brush AmberBrush = Freeze(new SolidColorBrush(System.Windows.Media.Color.FromRgb(217, 119, 6)));
        private static readonly System.Windows.Media.Brush MutedBrush = Freeze(new SolidColorBrush(System.Windows.Media.Color.FromRgb(108, 117, 125)));

        /// <summary>
        /// Freezing makes the brush immutable, so one static instance can be shared by every view
        /// and every text run. Returning it lets the field initializers above call it inline.
        /// </summary>
        private static System.Windows.Media.Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }

        /// <summary>
        /// Raised with false by Cancel and with true when the post-save countdown reaches zero; the
        /// host decides what closing means.
        /// </summary>
        public event EventHandler<bool> Completed;

        /// <summary>
        /// Chains to the main constructor with a null user, so the profile fields stay blank and
        /// the photo shows its placeholder.
        /// </summary>
        public AdminSettingsView() : this(null) { }

        private readonly HashSet<string> _sessionVerifiedEmails = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// InitializeComponent must run before the loaders because every one of them touches named
        /// XAML elements. LoadOfficeState runs after LoadState, so for a member PC it disables
        /// profile controls that already hold the saved values.
        /// </summary>
        public AdminSettingsView(User user)
        {
            _user = user;
            InitializeComponent();
            LoadState();
            LoadOfficeState();
            RefreshEmailQuota();
            RefreshAdminPhoto();
        }

        /// <summary>
        /// Shows the image at _user.ImageName, loaded at size 160, as the photo. It falls back to
        /// the placeholder when the path is empty, the file is missing or the loader returns null.
        /// Any exception is only logged as a warning.
        /// </summary>
        private void RefreshAdminPhoto()
        {
            try
            {
                if (!string.IsNullOrEmpty(_user?.ImageName) && System.IO.File.Exists(_user.ImageName))
                {
                    var src = SeldeTro.MyRules.Common.WpfIconHelper.LoadFromPath(_user.ImageName, 160);
                    if (src != null && AdminPhotoBrush != null)
                    {
                        AdminPhotoBrush.ImageSource = src;
                        AdminPhotoImage.Visibility = Visibility.Visible;
                        AdminPhotoEmpty.Visibility = Visibility.Collapsed;
                        return;
                    }
                }
                // The null checks let the fallback run even when the named photo elements are
                // absent.
                if (AdminPhotoImage != null) AdminPhotoImage.Visibility = Visibility.Collapsed;
                if (AdminPhotoEmpty != null) AdminPhotoEmpty.Visibility = Visibility.Visible;
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("AdminPhoto refresh: " + ex.Message); }
        }

        /// <summary>
        /// Opens the WinForms picture editor modally, then re-reads the photo however the dialog
        /// was closed, so a saved change shows at once.
        /// </summary>
        private void OnChangePhotoClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_user == null) return;
                using (var dlg = new frmEditPicture(_user))
                {
                    dlg.ShowDialog();
                }
                RefreshAdminPhoto();
            }
            catch (Exception ex) { staticClassApplication.logger?.Error($"AdminPhoto change: {ex}"); }
        }

        // --- Personal office (account-sync) --------------------------------

        private void LoadOfficeState()
        {
            try
            {
                // All three panels are hidden first, so a reload after a role change leaves
                // exactly one of them visible.
                OfficeNonePanel.Visibility = Visibility.Collapsed;
                OfficeMasterPanel.Visibility = Visibility.Collapsed;
                OfficeMemberPanel.Visibility = Visibility.Collapsed;

                // The master check comes before the member check, so if both flags were set the
                // master panel would win.
                if (OrgPolicyState.IsMaster)
                {
                    OfficeMasterPanel.Visibility = Visibility.Visible;
                    OrgCodeText.Text = OrgPolicyService.FormatCodeForDisplay(OrgPolicyState.OrgCode);
                    // Counts the members from the last fetched list. With none fetched yet, n is 0
                    // and the intro text shows instead of "N members".
                    int n = OrgPolicyService.LastMembers?.Count ?? 0;
                    MasterInfoText.Text = n > 0
                        ? SeldeTro.Localization.L.Get("Office_MembersCount", n)
                        : SeldeTro.Localization.L.Get("Office_MasterIntro");
                    // The UTC time is converted to local time and formatted with "g", the current
                    // culture's short date and time; with no sync yet, the line is empty.
                    MasterSyncText.Text = OrgPolicyState.LastSyncUtc.HasValue
                        ? SeldeTro.Localization.L.Get("Office_LastPush", OrgPolicyState.LastSyncUtc.Value.ToLocalTime().ToString("g")) : "";
                }
                else if (OrgPolicyState.IsMember)
                {
                    OfficeMemberPanel.Visibility = Visibility.Visible;
                    MemberInfoText.Text = SeldeTro.Localization.L.Get("Office_ManagedByV2",
                        OrgPolicyService.FormatCodeForDisplay(OrgPolicyState.OrgCode), OrgPolicyState.PcName);
                    MemberSyncText.Text = OrgPolicyState.LastSyncUtc.HasValue
                        ? SeldeTro.Localization.L.Get("Office_LastSync", OrgPolicyState.LastSyncUtc.Value.ToLocalTime().ToString("g")) : "";
                    // On a member PC the name, email, verify, PIN and save controls are disabled
                    // with an explanatory tooltip; nothing in this view sets them back to enabled.
                    string blocked = SeldeTro.Localization.L.Get("Office_LockdownBlocked");
                    foreach (var c in new System.Windows.Controls.Control[] { NameBox, EmailBox, VerifyButton, ChangePinCheck, NewPinBox, ConfirmPinBox, SaveButton })
                    {
                        c.IsEnabled = false; c.ToolTip = blocked;
                    }
                }
                else
                {
                    OfficeNonePanel.Visibility = Visibility.Visible;
                    // Prefills the machine name only when the box is blank, so a name the user
                    // typed survives later reloads.
                    if (string.IsNullOrWhiteSpace(PcNameBox.Text)) PcNameBox.Text = Environment.MachineName;
                }

                // Runs on every reload, so callers set their own status after calling
                // LoadOfficeState; otherwise this step could hide it.
                ShowBackgroundStatusNote();
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("LoadOfficeState: " + ex.Message); }
        }

        // Map the last background-status note to a friendly message + color.
        private void ShowBackgroundStatusNote()
        {
            // Only four server notes map to messages, all shown as errors. Any other value, null
            // included, collapses the status line.
            string note = OrgPolicyState.LastStatusNote;
            string key = null;
            switch (note)
            {
                case "license_expired": key = SeldeTro.Localization.L.Get("Office_StatusLicExpiredV2"); break;
                case "office_frozen": key = SeldeTro.Localization.L.Get("Office_StatusFrozen"); break;
                case "org_not_found": key = SeldeTro.Localization.L.Get("Office_StatusNotFound"); break;
                case "not_master": key = SeldeTro.Localization.L.Get("Office_StatusPushRejected"); break;
            }
            if (key != null) SetOfficeStatus(key, isError: true);
            else OfficeStatusText.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// A null or empty message hides the line. isError chooses red over green.
        /// </summary>
        private void SetOfficeStatus(string message, bool isError)
        {
            OfficeStatusText.Text = message ?? "";
            OfficeStatusText.Foreground = isError ? RedBrush : GreenBrush;
            OfficeStatusText.Visibility = string.IsNullOrEmpty(message) ? Visibility.Collapsed : Visibility.Visible;
        }

        // Secondary "my code" reveal — passwordless.
        private async void OnShowMyCodeClicked(object sender, RoutedEventArgs e)
        {
            // On success the code is also put into JoinCodeBox so create or join can use it
            // directly. A "not_licensed" failure gets the licensing message; every other failure
            // gets the network message.
            SetOfficeStatus(SeldeTro.Localization.L.Get("Office_FetchingCode"), false);
            var (ok, value) = await OrgPolicyService.FetchMyCodeAsync();
            if (ok)
            {
                JoinCodeBox.Text = value;
                SetOfficeStatus(SeldeTro.Localization.L.Get("Office_YourCodeIs", value), false);
            }
            else SetOfficeStatus(value == "not_licensed" ? SeldeTro.Localization.L.Get("Office_NotProV2") : SeldeTro.Localization.L.Get("Office_Network"), true);
        }

        // Re-confirm the admin PIN before any office-changing action. The already-open session would
        // otherwise let anyone with an unlocked screen restructure the office (leave / re-create / edit).
        private bool ConfirmAdminPin()
        {
            // True only when the dialog returns OK and also reports a valid PIN; cancelling or a
            // wrong PIN both yield false. The using block disposes the form.
            using (var pin = new ValidateAdminPIN())
                return pin.ShowDialog() == System.Windows.Forms.DialogResult.OK && pin.IsValid;
        }

        // Proves control of the first email on the user's own account through the email verify dialog.
        private bool ConfirmOwnEmailOtp()
        {
            var emails = (_user?.Email ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
            if (emails.Count == 0) { SetOfficeStatus(SeldeTro.Localization.L.Get("Office_PushNeedEmail"), true); return false; }
            using (var v = new frmVerifyAllEmails(_user, new[] { emails[0] }))
            {
                v.ShowDialog();
                // True only when that first address appears in the dialog's VerifiedEmails after
                // it closes.
                return v.VerifiedEmails.Contains(emails[0]);
            }
        }

        private bool ValidateCodeAndPcName(out string code, out string pcName)
        {
            // The code must be exactly nine characters after NormalizeCode and the PC name
            // non-blank after trimming. A failure shows a message and, for the name, focuses its
            // box.
            code = OrgPolicyService.NormalizeCode(JoinCodeBox.Text);
            pcName = (PcNameBox.Text ?? "").Trim();
            if (code.Length != 9)
            {
                SetOfficeStatus(SeldeTro.Localization.L.Get("Office_BadCode"), true);
                return false;
            }
            if (pcName.Length == 0)
            {
                SetOfficeStatus(SeldeTro.Localization.L.Get("Office_PcNameRequired"), true);
                PcNameBox.Focus();
                return false;
            }
            return true;
        }

        private async void OnCreateOfficeClicked(object sender, RoutedEventArgs e)
        {
            // Checks go cheapest first: licence, input, admin PIN, then email proof. This way no
            // dialog appears for input that would be rejected anyway.
            if (!staticClassApplication.isUserPro)
            {
                UtilityCl.ProFeature(SeldeTro.Localization.L.Get("Office_Pro_Msg"), SeldeTro.Localization.L.Get("Office_Pro_Title"));
                return;
            }
            if (!ValidateCodeAndPcName(out string code, out string pcName)) return;
            // Re-enter the admin PIN and prove control of the account's email before creating the office.
            if (!ConfirmAdminPin()) return;
            if (!ConfirmOwnEmailOtp()) return;
            // Both create and join are disabled during the request so they can't overlap; finally
            // re-enables them even if the call throws.
            CreateOfficeButton.IsEnabled = false; JoinConfirmButton.IsEnabled = false;
            try
            {
                SetOfficeStatus(SeldeTro.Localization.L.Get("Office_Creating"), false);
                var outcome = await OrgPolicyService.CreateOfficeAsync(code, pcName);
                switch (outcome)
                {
                    // LoadOfficeState switches to the master panel first, then the success text is
                    // set, because the reload can collapse the status line.
                    case OrgPolicyService.CreateOutcome.Success: LoadOfficeState(); SetOfficeStatus(SeldeTro.Localization.L.Get("Office_CreatedV2"), false); break;
                    case OrgPolicyService.CreateOutcome.NotLicensed: SetOfficeStatus(SeldeTro.Localization.L.Get("Office_NotProV2"), true); break;
                    case OrgPolicyService.CreateOutcome.CodeNotYours: SetOfficeStatus(SeldeTro.Localization.L.Get("Office_CodeNotYours"), true); break;
                    case OrgPolicyService.CreateOutcome.Network: SetOfficeStatus(SeldeTro.Localization.L.Get("Office_Network"), true); break;
                    case OrgPolicyService.CreateOutcome.BadCode: SetOfficeStatus(SeldeTro.Localization.L.Get("Office_BadCode"), true); break;
                    // Any outcome not listed is reported as a network problem.
                    default: SetOfficeStatus(SeldeTro.Localization.L.Get("Office_Network"), true); break;
                }
            }
            finally { CreateOfficeButton.IsEnabled = true; JoinConfirmButton.IsEnabled = true; }
        }

        private async void OnJoinOfficeClicked(object sender, RoutedEventArgs e)
        {
            if (!staticClassApplication.isUserPro)
            {
                UtilityCl.ProFeature(SeldeTro.Localization.L.Get("Office_Pro_Msg"), SeldeTro.Localization.L.Get("Office_Pro_Title"));
                return;
            }
            if (!ValidateCodeAndPcName(out string code, out string pcName)) return;

            // The dialog defaults to No; any answer other than Yes stops before the PIN prompt.
            if (MessageBox.Show(SeldeTro.Localization.L.Get("Office_JoinDestructiveConfirm"),
                    SeldeTro.Localization.L.Get("Office_ConfirmCaption"), MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes) return;

            // An already-open session must re-prove admin identity before anything irreversible happens.
            if (!ConfirmAdminPin()) return;

            string otpGuid = null, otp = null;
            // Asks for an emailed one-time code for the "join" purpose. OK yields the guid and
            // entered code for JoinOfficeAsync. Abort with NetworkFailed shows the network message
            // and stops; any other result stops silently. There is no PIN fallback on this path.
            using (var dlg = new frmOfficeOtp(code, "join", pcName))
            {
                var r = dlg.ShowDialog();
                if (r == System.Windows.Forms.DialogResult.OK) { otpGuid = dlg.OtpGuid; otp = dlg.EnteredOtp; }
                else { if (r == System.Windows.Forms.DialogResult.Abort && dlg.NetworkFailed) SetOfficeStatus(SeldeTro.Localization.L.Get("Office_Network"), true); return; }
            }
            CreateOfficeButton.IsEnabled = false; JoinConfirmButton.IsEnabled = false;
            try
            {
                SetOfficeStatus(SeldeTro.Localization.L.Get("Office_Joining"), false);
                // restart tells whether the app must restart after joining; when false, only the
                // status line changes.
                var (outcome, restart) = await OrgPolicyService.JoinOfficeAsync(code, pcName, otpGuid, otp);
                switch (outcome)
                {
                    case OrgPolicyService.JoinOutcome.Success:
                        SetOfficeStatus(SeldeTro.Localization.L.Get("Office_JoinedRestarting"), false);
                        if (restart)
                        {
                            MessageBox.Show(SeldeTro.Localization.L.Get("Office_JoinedRestarting"), SeldeTro.Localization.L.Get("Office_ConfirmCaption"), MessageBoxButton.OK, MessageBoxImage.Information);
                            OrgUnlinkService.RestartApp();
                        }
                        break;
                    case OrgPolicyService.JoinOutcome.NotLicensed: SetOfficeStatus(SeldeTro.Localization.L.Get("Office_NotProV2"), true); break;
                    case OrgPolicyService.JoinOutcome.OfficeNotFound: SetOfficeStatus(SeldeTro.Localization.L.Get("Office_CodeNotFound"), true); break;
                    case OrgPolicyService.JoinOutcome.EmptyOffice: SetOfficeStatus(SeldeTro.Localization.L.Get("Office_EmptyOffice"), true); break;
                    // A missing code and a wrong code get the same message.
                    case OrgPolicyService.JoinOutcome.OtpRequired: case OrgPolicyService.JoinOutcome.OtpInvalid: SetOfficeStatus(SeldeTro.Localization.L.Get("Office_Otp_Invalid"), true); break;
                    case OrgPolicyService.JoinOutcome.OtpExpired: SetOfficeStatus(SeldeTro.Localization.L.Get("Office_Otp_Expired"), true); break;
                    case OrgPolicyService.JoinOutcome.BadCode: SetOfficeStatus(SeldeTro.Localization.L.Get("Office_BadCode"), true); break;
                    case OrgPolicyService.JoinOutcome.Network: SetOfficeStatus(SeldeTro.Localization.L.Get("Office_Network"), true); break;
                    default: SetOfficeStatus(SeldeTro.Localization.L.Get("Office_Network"), true); break;
                }
            }
            finally { CreateOfficeButton.IsEnabled = true; JoinConfirmButton.IsEnabled = true; }
        }

        private void OnCopyCodeClicked(object sender, RoutedEventArgs e)
        {
            // Copies the display form of the current org code. Failures such as a clipboard held
            // by another process are only logged.
            try { Clipboard.SetText(OrgPolicyService.FormatCodeForDisplay(OrgPolicyState.OrgCode)); SetOfficeStatus(SeldeTro.Localization.L.Get("Office_Copied"), false); }
            catch (Exception ex) { staticClassApplication.logger?.Warn("Office copy code: " + ex.Message); }
        }

        private async void OnPushNowClicked(object sender, RoutedEventArgs e)
        {
            // The master must re-enter the PIN for every push. The reload before the message
            // updates the last-push time shown in the panel.
            if (!ConfirmAdminPin()) return;
            PushNowButton.IsEnabled = false;
            try { var ok = await OrgPolicyService.SyncNowAsync(); LoadOfficeState(); SetOfficeStatus(ok ? SeldeTro.Localization.L.Get("Office_Synced") : SeldeTro.Localization.L.Get("Office_SyncFailed"), !ok); }
            finally { PushNowButton.IsEnabled = true; }
        }

        private void OnManagePcsClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the hosting WPF window as owner when there is one. Otherwise the active
                // WinForms form's handle becomes the owner through WindowInteropHelper, so the
                // dialog stays above its host. The panels reload afterwards because the member
                // count may have changed.
                var win = new OfficeSeatsWindow();
                var ownerWpf = Window.GetWindow(this);
                if (ownerWpf != null) win.Owner = ownerWpf;
                else { var f = System.Windows.Forms.Form.ActiveForm; if (f != null) new System.Windows.Interop.WindowInteropHelper(win).Owner = f.Handle; }
                win.ShowDialog();
                LoadOfficeState();
            }
            catch (Exception ex) { staticClassApplication.logger?.Error("OfficeSeatsWindow: " + ex.Message); }
        }

        // Confirmation for office-management actions: emails a one-time code that must be entered (frmOfficeOtp)
        // before the action runs. Returns the code's guid, or null when cancelled or the server can't be reached.
        internal string RequestAdminOtp(string purpose, string pcName)
        {
            // Returns only the code's guid, not the entered code. Every result other than OK
            // returns null; Abort with NetworkFailed also shows a message.
            using (var dlg = new frmOfficeOtp(OrgPolicyState.OrgCode, purpose, pcName))
            {
                var r = dlg.ShowDialog();
                if (r == System.Windows.Forms.DialogResult.OK) return dlg.OtpGuid;
                if (r == System.Windows.Forms.DialogResult.Abort && dlg.NetworkFailed)
                    SetOfficeStatus("Couldn't reach the server to send the security code. Try again when you're online.", true);
                return null;
            }
        }

        // MASTER: clear the cloud data for this office while keeping the office/PCs (so you can
        // re-push the current snapshot). Confirms first — this is destructive for the synced PCs.
        private async void OnClearOnlineDataClicked(object sender, RoutedEventArgs e)
        {
            // Three gates in turn: the Yes/No warning, the admin PIN, then the emailed code.
            // Cancelling any of them returns before the button is disabled.
            if (MessageBox.Show("Clear ALL of this office's online data — the synced accounts, rules and activity reports?\n\nThe office stays and the PCs remain linked, but the cloud copy is wiped (you can re-push from this PC afterwards). This cannot be undone.",
                    SeldeTro.Localization.L.Get("Office_ConfirmCaption"),
                    MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes) return;
            if (!ConfirmAdminPin()) return;
            var otp = RequestAdminOtp("clear", OrgPolicyState.PcName);
            if (otp == null) return;
            ClearDataButton.IsEnabled = false;
            try
            {
                var r = await OrgPolicyHttp.ClearOnlineDataAsync(OrgPolicyState.OrgCode, otp);
                // HttpStatus 0 means no response arrived. Otherwise r.ok decides, and a failure
                // shows the server's status text.
                if (r.HttpStatus == 0) SetOfficeStatus("Couldn't reach the server. Try again.", true);
                else if (r.ok) SetOfficeStatus("Online data cleared.", false);
                else SetOfficeStatus("Couldn't clear online data (" + r.status + ").", true);
                LoadOfficeState();
            }
            finally { ClearDataButton.IsEnabled = true; }
        }

        // MEMBER: pull the latest from the cloud now.
        private async void OnSyncNowClicked(object sender, RoutedEventArgs e)
        {
            SyncNowButton.IsEnabled = false;
            // The sync may change this PC's role. The message is shown only if it is still a
            // member after the reload, when the member panel is the one visible.
            try { var ok = await OrgPolicyService.SyncNowAsync(); LoadOfficeState(); if (OrgPolicyState.IsMember) SetOfficeStatus(ok ? SeldeTro.Localization.L.Get("Office_Synced") : SeldeTro.Localization.L.Get("Office_SyncFailed"), !ok); }
            finally { SyncNowButton.IsEnabled = true; }
        }

        private async void OnUnlinkClicked(object sender, RoutedEventArgs e)
        {
            // Master path: confirm, PIN, then an emailed code for "disband". When the code can't
            // be sent because of a network failure, it goes ahead with otpGuid left null and the
            // PIN just entered; any other non-OK result stops.
            if (OrgPolicyState.IsMaster)
            {
                // The Master disbands the WHOLE office.
                if (MessageBox.Show(SeldeTro.Localization.L.Get("Office_DisbandConfirm"), SeldeTro.Localization.L.Get("Office_ConfirmCaption"),
                        MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes) return;
                if (!ConfirmAdminPin()) return;
                string otpGuid = null;
                using (var dlg = new frmOfficeOtp(OrgPolicyState.OrgCode, "disband", OrgPolicyState.PcName))
                {
                    var r = dlg.ShowDialog();
                    if (r == System.Windows.Forms.DialogResult.OK) otpGuid = dlg.OtpGuid;
                    else if (r == System.Windows.Forms.DialogResult.Abort && dlg.NetworkFailed)
                        SetOfficeStatus("Couldn't reach the server to send the security code — disbanding with your admin PIN.", false);
                    else return;
                }
                StopManagingButton.IsEnabled = false;
                // The reload comes before the message so the background-note step can't hide it.
                try { await OrgPolicyService.DisbandOfficeAsync(otpGuid); LoadOfficeState(); SetOfficeStatus(SeldeTro.Localization.L.Get("Office_Disbanded"), false); }
                finally { StopManagingButton.IsEnabled = true; }
            }
            else if (OrgPolicyState.IsMember)
            {
                // A member PC leaves after an emailed code, or the admin PIN when the server can't be reached.
                string unlinkOtp = null;
                // Member path: the emailed "unlink" code comes first. On a network failure the
                // admin PIN stands in and unlinkOtp stays null. The destructive confirmation comes
                // only after one of the two proofs has succeeded.
                using (var dlg = new frmOfficeOtp(OrgPolicyState.OrgCode, "unlink", OrgPolicyState.PcName))
                {
                    var r = dlg.ShowDialog();
                    if (r == System.Windows.Forms.DialogResult.OK) unlinkOtp = dlg.OtpGuid;
                    else if (r == System.Windows.Forms.DialogResult.Abort && dlg.NetworkFailed)
                    {
                        SetOfficeStatus(SeldeTro.Localization.L.Get("Office_Otp_NetworkFallback"), false);
                        using (var pin = new ValidateAdminPIN())
                            if (pin.ShowDialog() != System.Windows.Forms.DialogResult.OK || !pin.IsValid) return;
                    }
                    else return;
                }
                if (MessageBox.Show(SeldeTro.Localization.L.Get("Office_UnlinkConfirm"), SeldeTro.Localization.L.Get("Office_ConfirmCaption"),
                        MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes) return;
                SetOfficeStatus(SeldeTro.Localization.L.Get("Office_UnlinkWiping"), false);
                // Passes unlinkOtp, null on the PIN fallback, and asks for system filters to be
                // restored and the app restarted.
                OrgUnlinkService.UnlinkAndReset(restoreSystemFilters: true, restartApp: true, unlinkOtp: unlinkOtp);
            }
        }

        // --- Email rate-limit display --------------------------------------

        private void RefreshEmailQuota()
        {
            try
            {
                // Returns when the quota element is absent. Example: Today() giving (2, 10) shows
                // "2 of 10 emails sent today". Any exception leaves the text as it was.
                if (EmailQuotaText == null) return;
                var (sentToday, limit) = EmailRateLimiter.Today();
                EmailQuotaText.Text = $"{sentToday} of {limit} emails sent today";
            }
            catch { /* leave blank on any error */ }
        }

        private void LoadState()
        {
            // With no user, every profile field stays empty and the verified set stays unseeded.
            if (_user == null) return;
            NameBox.Text = _user.Name ?? "";
            // The saved email was verified before it could be saved, so it starts out as verified.
            if (!string.IsNullOrWhiteSpace(_user.Email))
            {
                EmailBox.Text = _user.Email;
                foreach (var e in (_user.Email ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Where(x => !string.IsNullOrEmpty(x)))
                    _sessionVerifiedEmails.Add(e);
            }

            // Emails already verified elsewhere in this session count here too.
            foreach (var e in VerifiedEmailCache.All()) _sessionVerifiedEmails.Add(e);

            UpdateVerifiedState();
        }

        // Splits on ',' and ';', trims, and drops blanks and duplicates.
        private List<string> ParseEmailsLoose()
        {
            string raw = (EmailBox?.Text ?? "").Trim();
            if (string.IsNullOrEmpty(raw)) return new List<string>();
            return raw.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim()).Where(x => !string.IsNullOrEmpty(x))
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        private void UpdateVerifiedState()
        {
            var emails = ParseEmailsLoose();
            // For an empty list Any is false, so the button reads "all verified" but is disabled.
            bool anyUnverified = emails.Any(e => !_sessionVerifiedEmails.Contains(e));
            // Enabled only for one to three addresses with at least one unverified. Four addresses
            // disable it even when some are unverified, matching OnVerifyClicked's limit.
            VerifyButton.IsEnabled = anyUnverified && emails.Count > 0 && emails.Count <= 3;
            VerifyButton.Content = anyUnverified ? SeldeTro.Localization.L.Get("AdminSettings_VerifyEmails") : SeldeTro.Localization.L.Get("AdminSettings_AllVerified");

            EmailStatusText.Inlines.Clear();
            if (emails.Count == 0) { EmailStatusText.Visibility = Visibility.Collapsed; return; }
            EmailStatusText.Visibility = Visibility.Visible;
            bool first = true;
            foreach (var email in emails)
            {
                // Five spaces separate each address from the previous one.
                if (!first) EmailStatusText.Inlines.Add(new System.Windows.Documents.Run("     "));
                first = false;
                bool verified = _sessionVerifiedEmails.Contains(email);
                // Verified addresses get a green check. Pending ones get an amber mark followed by
                // a muted "not verified yet" note.
                EmailStatusText.Inlines.Add(new System.Windows.Documents.Run((verified ? "✓ " : "⟳ ") + email) { Foreground = verified ? GreenBrush : AmberBrush });
                if (!verified) EmailStatusText.Inlines.Add(new System.Windows.Documents.Run(" — " + SeldeTro.Localization.L.Get("AdminSettings_NotVerifiedYet")) { Foreground = MutedBrush });
            }
        }

        /// <summary>
        /// Recomputed on every text change, so the button and the markers follow typing.
        /// </summary>
        private void OnEmailTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) => UpdateVerifiedState();

        private void OnDigitOnlyTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            string input = e.Text;
            // Marks the whole input as handled, so none of it is inserted, as soon as one
            // character isn't a digit; "12a" is rejected entirely. char.IsDigit accepts Unicode
            // decimal digits, not just 0–9.
            for (int i = 0; i < input.Length; i++) if (!char.IsDigit(input[i])) { e.Handled = true; return; }
        }

        private void OnChangePinToggled(object sender, RoutedEventArgs e)
        {
            // Returns early when the PIN panel element isn't set yet.
            if (ChangePinFields == null) return;
            bool on = ChangePinCheck?.IsChecked == true;
            ChangePinFields.Visibility = on ? Visibility.Visible : Visibility.Collapsed;
            // Turning the option off clears both boxes, so OnSaveClicked sees no PIN change.
            if (!on) { if (NewPinBox != null) NewPinBox.Password = ""; if (ConfirmPinBox != null) ConfirmPinBox.Password = ""; }
            else NewPinBox?.Focus();
        }

        private void OnVerifyClicked(object sender, RoutedEventArgs e)
        {
            var emails = ParseEmailsLoose();
            // Count, then format, are checked before any dialog opens; the first invalid address
            // is named in the error.
            if (emails.Count == 0) { ShowStatus(SeldeTro.Localization.L.Get("AdminSettings_ErrEnterOne"), RedBrush); return; }
            if (emails.Count > 3) { ShowStatus(SeldeTro.Localization.L.Get("AdminSettings_ErrMax3"), RedBrush); return; }
            foreach (var em in emails)
                if (!UtilityCl.IsValidEmail(em)) { ShowStatus(SeldeTro.Localization.L.Get("AdminSettings_ErrInvalidFormat", em), RedBrush); return; }

            // Only addresses not yet in the set go to the dialog, so already verified ones aren't
            // emailed again.
            var toVerify = emails.Where(x => !_sessionVerifiedEmails.Contains(x)).ToList();
            if (toVerify.Count == 0) { ShowStatus(SeldeTro.Localization.L.Get("AdminSettings_AlreadyAllVerified"), GreenBrush); UpdateVerifiedState(); return; }

            try
            {
                using (frmVerifyAllEmails frm = new frmVerifyAllEmails(_user, toVerify))
                {
                    frm.ShowDialog();
                    foreach (string v in frm.VerifiedEmails) _sessionVerifiedEmails.Add(v);
                    // Also recorded in the shared cache so later views in the session accept them
                    // through LoadState.
                    if (frm.VerifiedEmails.Count > 0) VerifiedEmailCache.MarkVerified(frm.VerifiedEmails);
                }
                UpdateVerifiedState();
                // Addresses verified now, minus those verified before. Example: 3 addresses with 1
                // already verified gives toVerify of 2; if the dialog verifies 1, then 2 − (3 − 2)
                // = 1 newly verified.
                int newlyVerified = emails.Count(x => _sessionVerifiedEmails.Contains(x)) - (emails.Count - toVerify.Count);
                if (newlyVerified > 0) ShowStatus(newlyVerified == 1 ? SeldeTro.Localization.L.Get("AdminSettings_NowVerifiedOne") : SeldeTro.Localization.L.Get("AdminSettings_NowVerifiedMany", newlyVerified), GreenBrush);
            }
            catch (Exception ex) { staticClassApplication.logger?.Error($"AdminSettingsView verify: {ex}"); ShowStatus(SeldeTro.Localization.L.Get("AdminSettings_ErrVerifyDialog"), RedBrush); }
        }

        private async void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Order: name, emails, PIN fields, admin PIN prompt, then the user's fields change
                // and the database write follows.
                string name = (NameBox.Text ?? "").Trim();
                string email = (EmailBox.Text ?? "").Trim();
                if (string.IsNullOrWhiteSpace(name)) { ShowStatus(SeldeTro.Localization.L.Get("AdminSettings_ErrNameBlank"), RedBrush); return; }

                // A blank email box skips every email check and saves an empty address.
                if (!string.IsNullOrWhiteSpace(email))
                {
                    var emails = ParseEmailsLoose();
                    if (emails.Count > 3) { ShowStatus(SeldeTro.Localization.L.Get("AdminSettings_ErrMax3Save"), RedBrush); return; }
                    foreach (var em in emails)
                        if (!UtilityCl.IsValidEmail(em)) { ShowStatus(SeldeTro.Localization.L.Get("AdminSettings_ErrInvalidFormatSave", em), RedBrush); return; }

                    var unverified = emails.Where(x => !_sessionVerifiedEmails.Contains(x)).ToList();
                    if (unverified.Count > 0)
                    {
                        ShowStatus(SeldeTro.Localization.L.Get("AdminSettings_WarnVerifyBeforeSave", string.Join(", ", unverified)), RedBrush);
                        return;
                    }
                }

                // Either box holding text means a PIN change. Both must be filled and match after
                // trimming: "1234 " and "1234" match and "1234" is saved.
                bool wantsPinChange = !string.IsNullOrWhiteSpace(NewPinBox.Password) || !string.IsNullOrWhiteSpace(ConfirmPinBox.Password);
                string trimmedPin = null;
                if (wantsPinChange)
                {
                    if (string.IsNullOrWhiteSpace(NewPinBox.Password) || string.IsNullOrWhiteSpace(ConfirmPinBox.Password)) { ShowStatus(SeldeTro.Localization.L.Get("AdminSettings_ErrFillBothPins"), RedBrush); return; }
                    if (NewPinBox.Password.Trim() != ConfirmPinBox.Password.Trim()) { ShowStatus(SeldeTro.Localization.L.Get("AdminSettings_ErrPinsMismatch"), RedBrush); return; }
                    trimmedPin = NewPinBox.Password.Trim();
                }

                // The admin PIN prompt comes after all validation. Cancelling or a wrong PIN
                // returns before _user is modified.
                using (var pinDlg = new ValidateAdminPIN())
                {
                    if (pinDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK || !pinDlg.IsValid) return;
                }

                if (wantsPinChange) _user.Pin = trimmedPin;
                _user.Name = name; _user.Email = email;
                _user.ProfileModifiedUtc = DateTime.UtcNow;
                // Every current address is marked verified in the shared cache; the checks above
                // already required that of each one.
                VerifiedEmailCache.MarkVerified(ParseEmailsLoose());

                SaveButton.IsEnabled = false;
                // The write runs off the UI thread and under the shared lock, so other users of
                // the shared context can't interleave with it. ChangeTracker.Clear detaches the
                // tracked entities so later operations on that context start fresh.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    lock (staticClassApplication.ucCustomDbContextObjLock)
                    { staticClassApplication.ucCustomDbContextObj.Users.Update(_user); staticClassApplication.ucCustomDbContextObj.SaveChanges(); staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear(); }
                });
                // Reloads the cached user list and data so other screens read the saved values.
                UtilityCl.LoadListOfUsersFromDb();
                UtilityCl.LoadAllSqliteData();
                NewPinBox.Password = "";
                ConfirmPinBox.Password = "";

                // Refresh the on-screen user lists and labels so the saved name shows without a restart.
                try
                {
                    staticClassApplication.frmMain?.UpdateLoggedUserMessageOnTop();
                    if (staticClassApplication.ParentHomeflpKids != null)
                    {
                        // A ToList copy is enumerated because disposing a WinForms control removes
                        // it from its parent's Controls collection. The kid cards are then rebuilt
                        // from the reloaded user list.
                        foreach (System.Windows.Forms.Control card in staticClassApplication.ParentHomeflpKids.Controls.Cast<System.Windows.Forms.Control>().ToList()) card.Dispose();  // Parent-only kid list — rebuild
                        foreach (var kid in (staticClassApplication.liUsers ?? new List<User>()).Where(c => c.IsKid))
                        {
                            // Each card is built from the entry found in liUsers by Id; a kid with
                            // no match gets no card.
                            var shownKid = staticClassApplication.liUsers.FirstOrDefault(c => c.Id == kid.Id);
                            if (shownKid != null) staticClassApplication.ParentHomeflpKids.Controls.Add(new ucKidCompact(shownKid));
                        }
                    }
                    if (staticClassApplication.lblNameUserStats != null) staticClassApplication.lblNameUserStats.Text = _user.Name;
                    staticClassApplication.ucHomeObj?.RefreshUserFlp(false);
                }
                catch (Exception refreshEx)
                {
                    // Never block the save success path over a visual refresh
                    staticClassApplication.logger?.Error($"AdminSettingsView post-save UI refresh: {refreshEx}");
                }

                // SaveButton stays disabled on success. After three seconds the countdown raises
                // Completed(true).
                StartAutoCloseCountdown(3);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"AdminSettingsView save: {ex}");
                ShowStatus(SeldeTro.Localization.L.Get("AdminSettings_ErrSaveFailed", ex.Message), RedBrush);
                // Re-enabled only on the failure path, so the user can retry after fixing the
                // error.
                SaveButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Leaves _user unchanged and reports false to the host.
        /// </summary>
        private void OnCancelClicked(object sender, RoutedEventArgs e) { Completed?.Invoke(this, false); }

        private void StartAutoCloseCountdown(int seconds)
        {
            // Stopping the previous timer keeps two saves from both raising Completed. Math.Max
            // gives at least one second. Example with 3: the label shows 3, then 2, then 1; the
            // third tick reaches 0, stops and raises Completed(true).
            _autoCloseTimer?.Stop();
            _autoCloseRemaining = Math.Max(1, seconds);
            SetCountdownLabel();
            _autoCloseTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            _autoCloseTimer.Tick += (s, e) =>
            {
                _autoCloseRemaining--;
                if (_autoCloseRemaining <= 0) { _autoCloseTimer.Stop(); Completed?.Invoke(this, true); return; }
                SetCountdownLabel();
            };
            _autoCloseTimer.Start();
        }

        private void SetCountdownLabel()
        {
            // Green text showing the localized "saved" message with the seconds left.
            StatusText.Foreground = GreenBrush;
            StatusText.Text = SeldeTro.Localization.L.Get("AdminSettings_SavedCountdown", _autoCloseRemaining);
        }

        private void ShowStatus(string text, System.Windows.Media.Brush brush)
        {
            // This status line is shared by profile errors, verify results and the countdown; each
            // call replaces the previous text.
            StatusText.Text = text; StatusText.Foreground = brush;
        }
    }
}
