/*
 * Shows a user's app and website limits as cards through a view model, and opens modal dialogs to
 * add or edit them. The constructor builds the view model from the user and binds it before
 * loading it. Each handler that changes data first returns when OrgPolicyService.IsManaged is set.
 * A dialog is shown over the parent Win32 window, and the list reloads only when the dialog result
 * is true. Failures are logged; all but the revoke path also show a warning box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using SeldeTro.MyRules.Common;
using SeldeTro.Utility;
using IWin32Window = System.Windows.Forms.IWin32Window;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;
using Button = System.Windows.Controls.Button;
using Control = System.Windows.Controls.Control;

namespace SeldeTro.MyRules.AppLimits
{
    public partial class AppLimitsView : UserControl
    {
        private readonly User _user;
        private readonly IWin32Window _parentWindow;
        /// <summary>
        /// Passed to the add-app and editor windows but not to the website window.
        /// </summary>
        private readonly bool _dontAskPwd;
        private readonly AppLimitsViewModel _vm;

        /// <summary>
        /// Passes a null user and parent window. The revoke handler returns early on a null user,
        /// but the add and edit windows still receive null.
        /// </summary>
        public AppLimitsView() : this(null, null, false) { }

        public AppLimitsView(User user, IWin32Window parentWindow, bool dontAskPwd)
        {
            _user = user;
            _parentWindow = parentWindow;
            _dontAskPwd = dontAskPwd;

            // Must run before OrgPolicyBanner.Apply, which uses the AddDropdownButton element that
            // this call creates.
            InitializeComponent();

            _vm = new AppLimitsViewModel(user);
            // Set before Reload so bindings already point at this view model when its data loads.
            DataContext = _vm;
            _vm.Reload();

            // Kh\u00F3a to\u00E0n b\u1ED9 panel khi thu\u1ED9c Policy Y.
            OrgPolicyBanner.Apply(this, new Control[] { AddDropdownButton });
        }

        /// <summary>
        /// Public refresh for the host. The null-conditional call guards the read of _vm.
        /// </summary>
        public void Reload()
        {
            _vm?.Reload();
        }

        private void OnAddDropdownClicked(object sender, RoutedEventArgs e)
        {
            // Hi\u1EC7n menu App / Trang web ngay d\u01B0\u1EDBi n\u00FAt. Placement = Bottom \u0111\u1EC3 anchor \u0111\u00FAng v\u1EC1 n\u00FAt.
            if (sender is Button btn && btn.ContextMenu != null)
            {
                // Set on each click so the menu anchors below whichever button raised the event.
                btn.ContextMenu.PlacementTarget = btn;
                btn.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                btn.ContextMenu.IsOpen = true;
            }
        }

        private void OnAddClicked(object sender, RoutedEventArgs e)
        {
            // Checked here as well as by the banner, so a managed policy blocks the add even if
            // the handler is reached another way.
            if (OrgPolicyService.IsManaged) return;
            try
            {
                var win = new AddAppLimitWindow(_user, _dontAskPwd);
                var ok = WpfModalHelper.ShowDialogOver(win, _parentWindow);
                // ShowDialogOver's result is compared with true, so both false and null leave the
                // list unchanged.
                if (ok == true) _vm.Reload();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"AppLimitsView.OnAddClicked: {ex}");
                MessageBox.Show(
                    L.Get("AppLimits_Err_OpenPicker", ex.Message),
                    L.Get("AppLimits_Add_AppCaption"),
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
        }

        private void OnAddWebsiteClicked(object sender, RoutedEventArgs e)
        {
            if (OrgPolicyService.IsManaged) return;
            try
            {
                var win = new AddWebsiteLimitWindow(_user);
                var ok = WpfModalHelper.ShowDialogOver(win, _parentWindow);
                if (ok == true) _vm.Reload();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"AppLimitsView.OnAddWebsiteClicked: {ex}");
                MessageBox.Show(
                    L.Get("AppLimits_Err_OpenWebsitePicker", ex.Message),
                    L.Get("AppLimits_Add_WebsiteCaption"),
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
        }

        private void OnCardHideToggleRequested(object sender, AppLimitCardVm vm)
        {
            if (OrgPolicyService.IsManaged) return;
            _vm?.ToggleHidden(vm);
        }

        /// <summary>
        /// Thu h\u1ED3i quy\u1EC1n t\u0103ng limit t\u1EA1m th\u1EDDi c\u1EE7a app tr\u00EAn card.
        /// Sau \u0111\u00F3 Reload \u0111\u1EC3 card \u0111\u01B0\u1EE3c c\u1EADp nh\u1EADt.
        /// </summary>
        private void OnCardRevokeAllowanceRequested(object sender, AppLimitCardVm vm)
        {
            // Unlike the other handlers, this one shows no message box on failure; the exception
            // is only logged.
            if (OrgPolicyService.IsManaged) return;
            try
            {
                if (vm == null || _user == null) return;
                // Keyed by the user's Id and the card's ExeName, so cards for the same executable
                // share the revoke.
                AccessRequestService.RevokeAppAllowance(_user.Id, vm.ExeName);
                _vm?.Reload();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"AppLimitsView.OnCardRevokeAllowanceRequested: {ex}");
            }
        }

        private void OnCardEditRequested(object sender, int appId)
        {
            if (OrgPolicyService.IsManaged) return;
            try
            {
                // The card supplies only an appId, and the editor window takes its record from
                // that id.
                var win = new AppLimitEditorWindow(appId, _user, _dontAskPwd);
                var ok = WpfModalHelper.ShowDialogOver(win, _parentWindow);
                if (ok == true)
                {
                    // \u0110\u1ED3ng b\u1ED9 l\u1EA1i cache EXE limit t\u1EEB DB.
                    UtilityCl.LoadListOfAppUserDurationLimitsFromDb();
                    // Only the edit path refreshes the EXE-limit cache from the database before
                    // reloading. The add paths reload the view model alone.
                    _vm.Reload();
                }
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"AppLimitsView.OnCardEditRequested: {ex}");
                MessageBox.Show(
                    L.Get("AppLimits_Err_OpenEditor", ex.Message),
                    L.Get("AppLimits_EditCaption"),
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
        }
    }
}
