/*
 * Shows one user's usage categories as selectable rows and lets an admin bulk-allow them,
 * bulk-block them, or edit a single category's limit. Allow deletes the user's stored
 * duration-limit rows for the chosen categories. Block writes or inserts a "Blocked"/0 row for
 * each weekday. Selection lives on the view model's row objects, and UpdateSelectionButtons turns
 * it into button state and the header's tri-state after every change, using _suppressSelectAll to
 * block feedback. Each bulk action runs its checks, does its database work on a background thread
 * under the shared context lock, then reloads the cached limits and the view model on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using SeldeTro.MyRules.Common;
using SeldeTro.Utility;
using UserControl = System.Windows.Controls.UserControl;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.MyRules.Categories
{
    /// <summary>
    /// The Categories tab: lists usage categories for a user with a
    /// per-row selection, a Select All header checkbox and Allow
    /// Selected / Block Selected bulk actions. Per-row Set Limit
    /// requests bubble up from CategoryRowControl and open the
    /// category limit editor.
    /// </summary>
    public partial class CategoriesView : UserControl
    {
        /// <summary>
        /// The user whose categories are shown. When it is null, both bulk actions return at once,
        /// and the bulk writers fall back to user id -1.
        /// </summary>
        private readonly User? _user;
        /// <summary>
        /// Optional WinForms owner. When set, its handle becomes the owner of the limit editor
        /// dialog.
        /// </summary>
        private readonly System.Windows.Forms.IWin32Window? _parentWindow;
        /// <summary>
        /// When true, kid users skip the admin PIN prompt in both bulk actions, and the flag is
        /// passed on to the limit editor.
        /// </summary>
        private readonly bool _dontAskPwd;

        private readonly CategoriesViewModel _vm;
        /// <summary>True for the duration of a programmatic IsChecked
        /// write from inside UpdateSelectionButtons, so the
        /// Checked/Unchecked handlers don't mass-update the rows.</summary>
        private bool _suppressSelectAll;

        /// <summary>
        /// Builds a view with no user and no owner, so Allow and Block Selected do nothing in it.
        /// </summary>
        public CategoriesView() : this(null, null, false) { }

        public CategoriesView(User? user, System.Windows.Forms.IWin32Window? parentWindow, bool dontAskPwd)
        {
            _user = user;
            _parentWindow = parentWindow;
            _dontAskPwd = dontAskPwd;
            // Must run before the named controls (SelectAllCheckBox and the two buttons) are
            // touched below.
            InitializeComponent();

            // The rows are loaded before the routed-event handlers are attached, so they exist
            // before any selection event can arrive.
            _vm = new CategoriesViewModel(user);
            DataContext = _vm;
            _vm.Reload();

            // Subscribe to the row-control events bubbling up from
            // CategoryRowControl.
            AddHandler(CategoryRowControl.SetLimitRequestedEvent,
                new RoutedEventHandler(OnSetLimitRequested));
            // Each row checkbox toggle bubbles up here, so the bulk buttons and the header state
            // follow single-row changes too.
            AddHandler(CategoryRowControl.SelectionToggledEvent,
                new RoutedEventHandler(OnSelectionToggled));

            // Runs last, once the checkbox and both bulk buttons exist, and hands them to
            // OrgPolicyBanner.
            OrgPolicyBanner.Apply(this, SelectAllCheckBox, AllowSelectedButton, BlockSelectedButton);
        }

        /// <summary>Public hook so the dashboard can force a refresh.</summary>
        public void Reload()
        {
            // UpdateSelectionButtons is not called here, so the bulk buttons keep their previous
            // labels and state until the next selection change.
            _vm?.Reload();
        }

        // -------- Multi-select --------

        private void OnSelectionToggled(object sender, RoutedEventArgs e)
        {
            UpdateSelectionButtons();
        }

        private void OnSelectAllChecked(object sender, RoutedEventArgs e)
        {
            // Ignores changes made by UpdateSelectionButtons itself, so a code-driven IsChecked
            // write does not rewrite every row or re-enter the update.
            if (_suppressSelectAll) return;
            foreach (var r in _vm.Rows)
            {
                r.IsSelected = true;
            }
            UpdateSelectionButtons();
        }

        private void OnSelectAllUnchecked(object sender, RoutedEventArgs e)
        {
            if (_suppressSelectAll) return;
            foreach (var r in _vm.Rows)
            {
                r.IsSelected = false;
            }
            UpdateSelectionButtons();
        }

        /// <summary>Recompute the two bulk-action buttons' enabled+content
        /// state together with the Select-All tri-state.</summary>
        private void UpdateSelectionButtons()
        {
            // Example: 3 of 5 rows selected gives n=3, enables both buttons with counted labels
            // and makes the header indeterminate (null). 0 selected gives false and 5 gives true.
            int n = _vm.Rows.Count(r => r.IsSelected);
            // A managed org policy keeps both buttons disabled whatever the selection.
            bool enabled = n > 0 && !OrgPolicyService.IsManaged;
            AllowSelectedButton.IsEnabled = enabled;
            BlockSelectedButton.IsEnabled = enabled;
            AllowSelectedButton.Content = enabled ? L.Get("Categories_AllowSelectedCount", n) : L.Get("Categories_AllowSelected");
            BlockSelectedButton.Content = enabled ? L.Get("Categories_BlockSelectedCount", n) : L.Get("Categories_BlockSelected");

            // The flag stays set only around this write, so the Checked/Unchecked handlers return
            // early for it.
            _suppressSelectAll = true;
            SelectAllCheckBox.IsChecked = n == 0 ? false
                : (n == _vm.Rows.Count ? true : (bool?)null);
            _suppressSelectAll = false;
        }

        // -------- Allow / Block bulk actions --------

        /// <summary>Allow Selected — removes every saved duration-limit
        /// row of the selected categories for the current user.</summary>
        private async void OnAllowSelectedClicked(object sender, RoutedEventArgs e)
        {
            // Checked again here as well as in the button state, so a policy change alone is
            // enough to stop the action.
            if (OrgPolicyService.IsManaged) return;
            if (_user is null) return;

            // The names are copied into a list on the UI thread, so the background task works on a
            // snapshot and not on the live rows.
            var selected = _vm.Rows.Where(r => r.IsSelected)
                                    .Select(r => r.CategoryName)
                                    .ToList();
            if (selected.Count == 0) return;

            // A false result from RequirePro cancels before any PIN or confirmation prompt.
            if (!UtilityCl.RequirePro(
                    L.Get("Pro_Web_Msg"), L.Get("Pro_Web_Title")))
                return;

            // For a kid user the PIN dialog must return OK and also report IsValid. Cancelling or
            // a failed check aborts.
            if (_user.IsKid && !_dontAskPwd)
            {
                using var pin = new ValidateAdminPIN();
                if (pin.ShowDialog() != System.Windows.Forms.DialogResult.OK
                    || !pin.IsValid)
                    return;
            }

            // The count only picks the singular or plural text. Both texts receive selected.Count.
            var confirmText = selected.Count == 1 ? L.Get("Categories_AllowConfirm_One", selected.Count) : L.Get("Categories_AllowConfirm_Many", selected.Count);
            // The default result is No, so pressing Enter does not confirm the action.
            var confirm = MessageBox.Show(
                confirmText,
                L.Get("Categories_AllowSelected"),
                MessageBoxButton.YesNo,
                MessageBoxImage.Question,
                MessageBoxResult.No);
            if (confirm != MessageBoxResult.Yes)
                return;

            // Disabled during the work to stop a second click. It is re-enabled only through
            // UpdateSelectionButtons, on both success and failure.
            AllowSelectedButton.IsEnabled = false;
            AllowSelectedButton.Content = L.Get("Categories_Allowing");
            try
            {
                // The database work runs on a thread-pool thread. The await resumes on the UI
                // thread, so the calls below can touch controls and the view model.
                await Task.Run(() => AllowCategoriesBulk(selected));
                // Refreshes the shared in-memory limit list from the database before the rows are
                // rebuilt from it.
                UtilityCl.LoadListOfCategoryDurationLimitsFromDb();
                _vm.Reload();
                UpdateSelectionButtons();
            }
            catch (Exception exc)
            {
                // The full exception goes to the log, while the user sees only exc.Message.
                staticClassApplication.logger?.Error($"CategoriesView.OnAllowSelectedClicked: {exc}");
                MessageBox.Show(L.Get("Categories_Failed", exc.Message),
                    L.Get("Categories_AllowSelected"),
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                UpdateSelectionButtons();
            }
        }

        /// <summary>Background DB writer for Allow Selected: deletes all
        /// duration-limit rows of the given categories for the current
        /// user.</summary>
        private void AllowCategoriesBulk(List<string> categories)
        {
            // The -1 fallback is never reached from the click handlers, which return earlier when
            // _user is null.
            var userId = _user?.Id ?? -1;
            // Serializes all use of the shared static DbContext, which EF Core does not allow from
            // concurrent threads.
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                // Dropping entities tracked by earlier operations makes the query return database
                // values and keeps SaveChanges limited to this method's changes.
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();

                // Matches every weekday row of each listed category. EF Core translates
                // categories.Contains into an SQL IN over the names.
                var duplicates = staticClassApplication.ucCustomDbContextObj.CategoryDurationLimits
                                    .Where(l => l.UserId == userId
                                                && categories.Contains(l.CategoryName))
                                    .ToList();
                // With no matching rows, SaveChanges is skipped.
                if (duplicates.Count > 0)
                {
                    staticClassApplication.ucCustomDbContextObj.CategoryDurationLimits.RemoveRange(duplicates);
                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                }
                // Cleared again so the removed entities do not linger in the shared context.
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
        }

        /// <summary>Block Selected — sets every selected category to
        /// DurationSelectedText="Blocked" / DurationInSecAllowed=0 for all
        /// seven weekdays, updating existing rows and inserting missing
        /// ones.</summary>
        private async void OnBlockSelectedClicked(object sender, RoutedEventArgs e)
        {
            if (OrgPolicyService.IsManaged) return;
            if (_user is null) return;

            var selected = _vm.Rows.Where(r => r.IsSelected)
                                    .Select(r => r.CategoryName)
                                    .ToList();
            if (selected.Count == 0) return;

            if (!UtilityCl.RequirePro(
                    L.Get("Pro_Web_Msg"), L.Get("Pro_Web_Title")))
                return;

            if (_user.IsKid && !_dontAskPwd)
            {
                using var pin = new ValidateAdminPIN();
                if (pin.ShowDialog() != System.Windows.Forms.DialogResult.OK
                    || !pin.IsValid)
                    return;
            }

            var confirmText = selected.Count == 1 ? L.Get("Categories_BlockConfirm_One", selected.Count) : L.Get("Categories_BlockConfirm_Many", selected.Count);
            var confirm = MessageBox.Show(
                confirmText,
                L.Get("Categories_BlockSelected"),
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning,
                MessageBoxResult.No);
            if (confirm != MessageBoxResult.Yes)
                return;

            BlockSelectedButton.IsEnabled = false;
            BlockSelectedButton.Content = L.Get("Categories_Blocking");
            try
            {
                await Task.Run(() => BlockCategoriesBulk(selected));
                UtilityCl.LoadListOfCategoryDurationLimitsFromDb();
                _vm.Reload();
                UpdateSelectionButtons();
            }
            catch (Exception exc)
            {
                staticClassApplication.logger?.Error($"CategoriesView.OnBlockSelectedClicked: {exc}");
                MessageBox.Show(L.Get("Categories_Failed", exc.Message),
                    L.Get("Categories_BlockSelected"),
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                UpdateSelectionButtons();
            }
        }

        /// <summary>Background DB writer for Block Selected: every given
        /// category gets a "Blocked" / 0 row across all seven
        /// weekdays.</summary>
        private void BlockCategoriesBulk(List<string> categories)
        {
            var userId = _user?.Id ?? -1;
            // These strings are compared exactly with the stored Weekday values. Example: 2
            // categories produce 14 lookups, each updating or adding a row, all saved together.
            string[] weekdays = new[] { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY", "SUNDAY" };
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                foreach (var cat in categories)
                {
                    foreach (var day in weekdays)
                    {
                        // One query per category and day. If several rows match a pair, only the
                        // first one is changed.
                        var existing = staticClassApplication.ucCustomDbContextObj.CategoryDurationLimits
                            .FirstOrDefault(l => l.UserId == userId
                                                  && l.CategoryName == cat
                                                  && l.Weekday == day);
                        if (existing != null)
                        {
                            existing.DurationSelectedText = "Blocked";
                            existing.DurationInSecAllowed = 0;
                            // Update marks the whole entity as modified, so every column is
                            // written back.
                            staticClassApplication.ucCustomDbContextObj.CategoryDurationLimits.Update(existing);
                        }
                        else
                        {
                            // Added rows are only staged here. The later queries read the
                            // database, so they do not see them before SaveChanges.
                            staticClassApplication.ucCustomDbContextObj.CategoryDurationLimits.Add(new CategoryDurationLimit
                            {
                                UserId = userId,
                                CategoryName = cat,
                                Weekday = day,
                                DurationSelectedText = "Blocked",
                                DurationInSecAllowed = 0
                            });
                        }
                    }
                }
                // One SaveChanges call commits all updates and inserts together.
                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
        }

        /// <summary>Per-row Set Limit trigger. Bubbled routed event from
        /// CategoryRowControl; opens CategoryLimitEditorWindow for the
        /// row's category and reloads when the dialog returns true.</summary>
        private void OnSetLimitRequested(object sender, RoutedEventArgs e)
        {
            // Under a managed org policy, Set Limit requests are ignored entirely.
            if (OrgPolicyService.IsManaged) return;
            try
            {
                // Only events whose OriginalSource is the row control itself are handled. The
                // row's view model supplies the category name.
                if (e.OriginalSource is not CategoryRowControl ctrl) return;
                if (ctrl.DataContext is not CategoryRowVm vm) return;
                if (string.IsNullOrEmpty(vm.CategoryName)) return;

                var editor = new CategoryLimitEditorWindow(vm.CategoryName, _user, _dontAskPwd);
                try
                {
                    // Makes the WinForms window the owner of the WPF dialog through its handle.
                    // Any failure leaves the dialog unowned.
                    if (_parentWindow != null)
                        new WindowInteropHelper((System.Windows.Window)editor).Owner = _parentWindow.Handle;
                }
                catch
                {
                    // The owner is optional; fall through to an unowned modal.
                }
                // ShowDialog returns bool?, and only true counts as saved. False or null skip the
                // reload.
                bool saved = editor.ShowDialog() == true;
                if (saved) _vm.Reload();
            }
            catch (Exception ex)
            {
                // Covers failures while building or showing the editor. They are logged and
                // reported as a warning, not rethrown.
                staticClassApplication.logger?.Error($"CategoriesView.OnSetLimitRequested: {ex}");
                MessageBox.Show(L.Get("Categories_EditorOpenFailed", ex.Message),
                    L.Get("Categories_SetLimitCaption"),
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
        }
    }
}
