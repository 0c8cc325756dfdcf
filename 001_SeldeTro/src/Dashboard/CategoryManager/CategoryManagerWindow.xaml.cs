/*
 * Hosts the category manager dialog and forwards user actions to the view model it creates. The
 * constructor builds the view model and sets it as DataContext, and the data loads when the
 * window's Loaded event fires. Row pills open a context menu whose items set one row's category,
 * and the bulk buttons apply a category to the checked visible rows. Cancel and Save close the
 * dialog after discarding or persisting the pending changes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Utility;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.Dashboard.CategoryManager
{
    public partial class CategoryManagerWindow : Window
    {
        private readonly SeldeTro.Dashboard.CategoryManager.CategoryManagerViewModel _vm;

        public CategoryManagerWindow(User user, bool isApplicationMode, DateTime startDate, DateTime endDate)
        {
            InitializeComponent();
            _vm = new SeldeTro.Dashboard.CategoryManager.CategoryManagerViewModel(user, isApplicationMode, startDate, endDate);
            DataContext = _vm;

            // The two header texts are copied once; they depend only on the mode, which does not
            // change.
            HeaderTitleLabel.Text = _vm.HeaderTitle;
            NameHeaderLabel.Text = _vm.NameColumnHeader;

            // Loading is deferred to Loaded, so the database work runs once the window has loaded
            // rather than inside the constructor.
            Loaded += (_, __) => _vm.Reload();
        }

        /// <summary>
        /// A ContextMenu is not part of the element's visual tree, so it does not inherit the row's
        /// DataContext. Copying it here lets ApplyPillCategory find the row through cm.DataContext,
        /// and marking the event handled stops it from routing further.
        /// </summary>
        private void OnPillClicked(object sender, MouseButtonEventArgs e)
        {
            if (sender is FrameworkElement fe && fe.ContextMenu != null)
            {
                fe.ContextMenu.PlacementTarget = fe;
                fe.ContextMenu.DataContext = fe.DataContext;
                fe.ContextMenu.IsOpen = true;
                e.Handled = true;
            }
        }

        private void OnPillMenuProductive(object sender, RoutedEventArgs e) => ApplyPillCategory(sender, ItemCategory.Productive);
        private void OnPillMenuUnproductive(object sender, RoutedEventArgs e) => ApplyPillCategory(sender, ItemCategory.Unproductive);
        private void OnPillMenuNeutral(object sender, RoutedEventArgs e) => ApplyPillCategory(sender, ItemCategory.Neutral);

        private void ApplyPillCategory(object sender, ItemCategory cat)
        {
            // If the menu item is not directly inside the ContextMenu, or the menu's context is
            // not a row, the click does nothing.
            if (sender is MenuItem mi && mi.Parent is ContextMenu cm && cm.DataContext is CategoryItemRowVm row)
                _vm.OnRowCategoryChanged(row, cat);
        }

        private void OnBulkProductiveClicked(object sender, RoutedEventArgs e) => BulkApply(ItemCategory.Productive);
        private void OnBulkUnproductiveClicked(object sender, RoutedEventArgs e) => BulkApply(ItemCategory.Unproductive);
        private void OnBulkNeutralClicked(object sender, RoutedEventArgs e) => BulkApply(ItemCategory.Neutral);

        private void BulkApply(ItemCategory cat)
        {
            // Only rows in the filtered Items are checked, so a selected row hidden by the current
            // search or category filter is left unchanged.
            var selected = _vm.Items.Where(r => r.IsSelected).ToList();
            if (selected.Count == 0)
            {
                MessageBox.Show(L.Get("CatMgr_NothingSelected_Body"), L.Get("CatMgr_NothingSelected_Title"), MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            _vm.BulkUpdate(selected, cat);
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            // With no pending changes the dialog closes at once; answering No keeps it open with
            // the changes intact.
            if (_vm.PendingCount > 0)
            {
                var choice = MessageBox.Show(
                    L.Get("CatMgr_DiscardConfirm_Body", _vm.PendingCount),
                    L.Get("CatMgr_DiscardConfirm_Title"),
                    MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (choice != MessageBoxResult.Yes) return;
                _vm.DiscardPending();
            }
            DialogResult = false;
            Close();
        }

        private void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            // When IsManaged is true, saving is blocked before any check or write, and the dialog
            // stays open.
            if (SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyService.IsManaged)
            {
                MessageBox.Show(L.Get("Office_LockdownBlocked"), L.Get("Office_ConfirmCaption"), MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            if (_vm.PendingCount == 0)
            {
                MessageBox.Show(L.Get("CatMgr_NoChanges_Body"), L.Get("CatMgr_NoChanges_Title"), MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            var (ok, fail) = _vm.PersistPending();
            if (fail > 0)
                MessageBox.Show(L.Get("CatMgr_PartialSave_Body", ok, fail), L.Get("CatMgr_PartialSave_Title"), MessageBoxButton.OK, MessageBoxImage.Warning);
            else
                MessageBox.Show(L.Get("CatMgr_SaveSuccess_Body", ok), L.Get("CatMgr_SaveSuccess_Title"), MessageBoxButton.OK, MessageBoxImage.Information);

            // The dialog closes with DialogResult true even after a partial save; the failed count
            // appears only in the warning.
            DialogResult = true;
            Close();
        }
    }
}
