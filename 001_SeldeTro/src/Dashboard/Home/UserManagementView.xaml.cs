/*
 * Hosts the user-management page, owns its view model and forwards add, view-activity and remove
 * actions as events. Add and remove are refused while org policy reports the device as managed.
 * `Reload` refreshes the view model with selection handling suppressed and then records the
 * selected auto-login id as committed. A user's change of auto-login choice needs a PIN dialog. On
 * success the id is saved and committed; otherwise the selection reverts to the committed one.
 */
namespace SeldeTro.Dashboard.Home
{
    using System;
    using System.Linq;
    using SeldeTro.BusinessLogic;
    using SeldeTro.BusinessLogic.OrgPolicy;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using SeldeTro.Localization;

    public partial class UserManagementView : UserControl
    {
        private readonly UserManagementViewModel _vm;
        /// <summary>
        /// While true, selection changes come from code, so no PIN prompt or save may run.
        /// </summary>
        private bool _suppressAutoLogin;

        // The last confirmed (PIN-verified or revert-safe) choice.
        private int _committedAutoLoginId = -1;

        public event EventHandler AddUserRequested;
        public event EventHandler<KidCompactCardVm> ViewKidActivityRequested;
        public event EventHandler<KidCompactCardVm> RemoveKidRequested;

        public UserManagementView()
        {
            InitializeComponent();
            _vm = new UserManagementViewModel();
            DataContext = _vm;
        }

        public UserManagementViewModel ViewModel => _vm;


        public void Reload(bool showBusy = false)
        {
            // The cover is shown only if asked for and a user is logged in.
            bool cover = showBusy && staticClassApplication.CurrentLoggedInUser != null;
            if (cover)
                ShowBusyCover();
            _suppressAutoLogin = true;
            try { _vm.Reload(); }
            finally
            {
                // -1 means nothing is committed, so the next real selection of any user will
                // prompt for a PIN.
                _committedAutoLoginId = _vm.SelectedAutoLogin?.Id ?? -1;
                _suppressAutoLogin = false;
                if (cover)
                    HideBusyCover();
            }

            // Started without awaiting, so `Reload` returns once local data is loaded.
            _ = _vm.FillRemoteActivityAsync();
        }

        /// <summary>
        /// Shows the in-page overlay with an immediate forced paint, so the
        /// reloader's UI-thread work below cannot starve a queued render.
        /// </summary>
        private void ShowBusyCover()
        {
            try
            {
                LoadingOverlay.Visibility = Visibility.Visible;
                Mouse.OverrideCursor = Cursors.Wait;
                UpdateLayout();
                // The empty call at Render priority makes the dispatcher process pending work down
                // to that priority, so the overlay is drawn before reloading blocks the thread.
                Dispatcher.Invoke(() => { }, System.Windows.Threading.DispatcherPriority.Render);
            }
            catch
            {
            }
        }

        private void HideBusyCover()
        {
            try
            {
                Mouse.OverrideCursor = null;
                // Collapsing at ContextIdle waits until queued higher-priority work, such as
                // layout and render of the reloaded content, has run.
                Dispatcher.BeginInvoke(
                    new Action(() => LoadingOverlay.Visibility = Visibility.Collapsed),
                    System.Windows.Threading.DispatcherPriority.ContextIdle);
            }
            catch
            {
                // Fallback: collapse directly if scheduling failed.
                try { LoadingOverlay.Visibility = Visibility.Collapsed; }
                catch { }
            }
        }
        private void OnAutoLoginSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_suppressAutoLogin)
                return;

            var target = _vm.SelectedAutoLogin;
            // A null selection, or re-selecting the committed id, needs no authorization.
            if (target == null || target.Id == _committedAutoLoginId)
                return;

            if (AuthorizeAutoLogin(target))
            {
                staticClassApplication.SetAutoLoginUserId(target.Id);
                _committedAutoLoginId = target.Id;
            }
            else
            {
                // Silently revert to the previous choice.
                _suppressAutoLogin = true;
                // If the committed id is -1 or is no longer in the choices, this yields null and
                // clears the selection.
                _vm.SelectedAutoLogin =
                    _vm.AutoLoginChoices.FirstOrDefault(c => c.Id == _committedAutoLoginId);
                _suppressAutoLogin = false;
            }
        }

        private bool AuthorizeAutoLogin(AutoLoginChoiceVm target)
        {
            // If the user list is null or has no matching id, the change is denied.
            var user = staticClassApplication.liUsers?.FirstOrDefault(u => u.Id == target.Id);
            if (user != null)
                return ValidateUserPin(user);
            return false;
        }

        private static bool ValidateUserPin(User user)
        {
            // A null PIN is passed as empty. Only a dialog result of true counts as success;
            // cancel or close gives false or null.
            var dlg = new AutoLoginPinWindow(user.Name, user.Pin ?? "", user.ImageName);
            return dlg.ShowDialog() == true;
        }


        /// <summary>
        /// Returns true after showing the notice when the device is managed, and callers then stop.
        /// </summary>
        private static bool BlockIfManaged()
        {
            if (!OrgPolicyService.IsManaged)
                return false;
            MessageBox.Show(L.Get("Office_LockdownBlocked"), L.Get("Office_ConfirmCaption"),
                MessageBoxButton.OK, MessageBoxImage.Information);
            return true;
        }

        private void OnAddUserClicked(object sender, RoutedEventArgs e)
        {
            if (BlockIfManaged()) return;
            AddUserRequested?.Invoke(this, EventArgs.Empty);
        }

        private void OnAddUserClicked(object sender, MouseButtonEventArgs e)
        {
            if (BlockIfManaged()) return;
            AddUserRequested?.Invoke(this, EventArgs.Empty);
        }

        // Per-card handlers bubble up to the view's own events.
        private void OnViewActivityRequested(object sender, KidCompactCardVm vm)
        {
            ViewKidActivityRequested?.Invoke(this, vm);
        }

        private void OnRemoveRequested(object sender, KidCompactCardVm vm)
        {
            // Viewing activity stays allowed when managed; only removal is blocked.
            if (BlockIfManaged()) return;
            RemoveKidRequested?.Invoke(this, vm);
        }

        private void OnListViewActivityClicked(object sender, RoutedEventArgs e)
        {
            // Each list row's `DataContext` is its card view model; clicks from any other sender
            // are ignored.
            if ((sender as FrameworkElement)?.DataContext is KidCompactCardVm vm)
                ViewKidActivityRequested?.Invoke(this, vm);
        }

        private void OnListRemoveClicked(object sender, RoutedEventArgs e)
        {
            if (BlockIfManaged()) return;
            if ((sender as FrameworkElement)?.DataContext is KidCompactCardVm vm)
                RemoveKidRequested?.Invoke(this, vm);
        }
    }
}
