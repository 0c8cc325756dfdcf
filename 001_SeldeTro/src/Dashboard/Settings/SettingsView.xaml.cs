/*
 * A WPF settings page bound to a SettingsViewModel that is built for the given user and loaded in
 * the constructor. Saving runs as a sequence of guards and steps. It stops on a managed device,
 * asks kid users for the admin PIN and rolls back Pro-only edits for non-Pro users. It then writes
 * on a worker thread, reloads user data and reports the result through the view model's status
 * text and brush. The quick setup wizard is blocked the same way on managed devices. When it
 * returns true, the view reloads and RulesChanged is raised for the host.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;

namespace SeldeTro.Dashboard.Settings
{
    public partial class SettingsView : System.Windows.Controls.UserControl
    {
        private readonly SeldeTro.BusinessLogic.User _user;
        private readonly IWin32Window _parentWindow;
        private readonly bool _dontAskPwd;
        private readonly SettingsViewModel _vm;

        /// <summary>
        /// A frozen brush is immutable, so one static instance can be shared by every instance of
        /// this view.
        /// </summary>
        private static System.Windows.Media.Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }
        private static readonly System.Windows.Media.Brush RedBrush =
            Freeze(new SolidColorBrush(System.Windows.Media.Color.FromRgb(0xDC, 0x35, 0x45)));
        private static readonly System.Windows.Media.Brush BlueBrush =
            Freeze(new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x0D, 0x6E, 0xFD)));
        private static readonly System.Windows.Media.Brush GreenBrush =
            Freeze(new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x19, 0x87, 0x54)));

        /// <summary>Raised after the quick setup wizard changed rules so the host can reload them.</summary>
        public event EventHandler RulesChanged;

        /// <summary>
        /// Passes no user and no parent window, and leaves the PIN prompt enabled.
        /// </summary>
        public SettingsView() : this(null, null, false) { }

        public SettingsView(SeldeTro.BusinessLogic.User user, System.Windows.Forms.IWin32Window parentWindow, bool dontAskPwd)
        {
            _user = user;
            _parentWindow = parentWindow;
            _dontAskPwd = dontAskPwd;

            InitializeComponent();

            _vm = new SettingsViewModel(user);
            DataContext = _vm;
            _vm.Load();
            SeldeTro.MyRules.Common.OrgPolicyBanner.Apply(this, SaveButton);
        }

        /// <summary>
        /// Does nothing while the view model is null.
        /// </summary>
        public void Reload() => _vm?.Load();

        private void OnConfigureWorkingHoursClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog is disposed once it closes. Any error from opening it is logged and
                // shown as a warning, so it does not escape the click handler.
                using (var dlg = new frmConfigureWorkingHours(_user, _dontAskPwd))
                    dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"SettingsView ConfigureWorkingHours: {ex}");
                System.Windows.MessageBox.Show(SeldeTro.Localization.L.Get("Settings_Err_OpenWorkingHours", ex.Message),
                                        SeldeTro.Localization.L.Get("Common_Error"), MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private async void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            // Managed device: local settings are locked -- report blocked rather than letting the
            // save throw on the (guarded) credential file.
            if (SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyService.IsManaged)
            {
                System.Windows.MessageBox.Show(SeldeTro.Localization.L.Get("Office_LockdownBlocked"),
                                SeldeTro.Localization.L.Get("Office_ConfirmCaption"), MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            try
            {
                // Mirror the legacy Ribbon save flow: kids must enter admin PIN to change settings.
                if (staticClassApplication.CurrentLoggedInUser != null &&
                    staticClassApplication.CurrentLoggedInUser.IsKid && !_dontAskPwd)
                {
                    using var validatePin = new ValidateAdminPIN();
                    // The dialog must return OK and IsValid must also be true. Cancelling or a
                    // wrong PIN saves nothing and shows a red status.
                    if (validatePin.ShowDialog() != System.Windows.Forms.DialogResult.OK || !validatePin.IsValid)
                    {
                        SetStatus(SeldeTro.Localization.L.Get("Settings_Status_PinFailed"), RedBrush);
                        return;
                    }
                }

                // Computed before the revert, so it still records that Pro fields were edited. For
                // a non-Pro user those edits are rolled back, the other fields are saved, and the
                // Pro message appears after the save.
                bool proLockedChange = !staticClassApplication.isUserPro && _vm.ProFieldsChanged();
                if (proLockedChange) _vm.RevertProFields();

                SetStatus(SeldeTro.Localization.L.Get("Settings_Status_Saving"), BlueBrush);
                // Stays disabled for the whole save so a second click cannot start an overlapping
                // save. On success it comes back after the status delay; on failure the catch
                // enables it at once.
                SaveButton.IsEnabled = false;

                // Persist off the UI thread so the window doesn't freeze while settings are written.
                await System.Threading.Tasks.Task.Run(() => _vm.ApplyAndPersist());

                // Reload the in-memory user objects from what was just saved so the
                // new settings take effect right away.
                SeldeTro.Utility.UtilityCl.LoadListOfUsersFromDb();
                SeldeTro.Utility.UtilityCl.LoadAllSqliteData();

                // Nudge the service to rejoin so it picks the refreshed policy up now.
                try { SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyService.NudgeAfterPolicyEdit(); } catch { }

                if (proLockedChange)
                {
                    SeldeTro.Utility.UtilityCl.ProFeature(SeldeTro.Localization.L.Get("Pro_Settings_Msg"), SeldeTro.Localization.L.Get("Pro_Settings_Title"));
                    SetStatus(SeldeTro.Localization.L.Get("Settings_Status_SavedFreeOnly"), GreenBrush);
                }
                else
                {
                    SetStatus(SeldeTro.Localization.L.Get("Settings_Status_Saved"), GreenBrush);
                }

                // The success status stays visible for four seconds, then the text is cleared and
                // the button enabled again.
                await System.Threading.Tasks.Task.Delay(4000);
                _vm.StatusText = "";
                SaveButton.IsEnabled = true;
            }
            catch (Exception ex)
            {
                // Also receives exceptions thrown by ApplyAndPersist on the worker thread, because
                // the await rethrows them here on the UI side.
                staticClassApplication.logger?.Error($"SettingsView save failed: {ex}");
                SetStatus(SeldeTro.Localization.L.Get("Settings_Status_Failed", ex.Message), RedBrush);
                SaveButton.IsEnabled = true;
            }
        }

        private void OnOpenQuickSetupClicked(object sender, RoutedEventArgs e)
        {
            if (SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyService.IsManaged)
            {
                System.Windows.MessageBox.Show(SeldeTro.Localization.L.Get("Office_LockdownBlocked"),
                                SeldeTro.Localization.L.Get("Office_ConfirmCaption"), MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            try
            {
                var wizard = new SeldeTro.MyRules.QuickSetup.RulesQuickSetupWindow(_user);
                SeldeTro.MyRules.Common.WpfModalHelper.ShowDialogOver(wizard, _parentWindow);
                // Only a true DialogResult counts. A cancelled or closed wizard leaves this view
                // and the host untouched.
                if (wizard.DialogResult == true)
                {
                    // Rules changed in the DB -- refresh this view and tell the host to
                    // reload, but stay on the Settings page (no navigation away).
                    Reload();
                    RulesChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                // Errors from the wizard are only logged; the user sees no message.
                staticClassApplication.logger?.Error($"SettingsView QuickSetup: {ex}");
            }
        }

        private void SetStatus(string text, System.Windows.Media.Brush brush)
        {
            // Text and brush change together, so each status is shown in the colour its caller
            // chose.
            _vm.StatusText = text;
            _vm.StatusBrush = brush;
        }
    }
}
