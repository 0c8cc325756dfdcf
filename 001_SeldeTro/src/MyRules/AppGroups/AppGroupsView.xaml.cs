/*
 * A WPF control where a user picks which apps belong to their app group, filters and sorts the app
 * list, opens the time-limit editor for the group and saves the group to the database. The view
 * model holds the list and the Show and Sort selections, and the view mirrors those selections
 * onto the menu check marks. The view also passes hide-toggle events from rows to the view model.
 * Saving reads the selections on the UI thread, writes them on a background task under the shared
 * database lock, then reloads the cached lists. Editing handlers return at once when the org
 * policy service reports the device as managed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using SeldeTro.MyRules.AppLimits;
using SeldeTro.MyRules.Common;
using SeldeTro.Utility;
using UserControl = System.Windows.Controls.UserControl;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.MyRules.AppGroups
{
    public partial class AppGroupsView : UserControl
    {
        private readonly User _user;
        private readonly System.Windows.Forms.IWin32Window _parentWindow;
        private readonly bool _dontAskPwd;
        private readonly AppGroupsViewModel _vm;

        /// <summary>
        /// With no user, saving writes group rows under user id -1, because of the fallback in
        /// OnSaveClicked.
        /// </summary>
        public AppGroupsView()
            : this(null, null, false)
        {
        }

        public AppGroupsView(User user, System.Windows.Forms.IWin32Window parentWindow, bool dontAskPwd)
        {
            _user = user;
            _parentWindow = parentWindow;
            _dontAskPwd = dontAskPwd;
            // Must run before the view model is built and the menus are synced, because the Sync
            // methods use the named menu items that this call creates.
            InitializeComponent();
            _vm = new AppGroupsViewModel(user);
            DataContext = _vm;
            _vm.Reload();

            // A single handler on the view catches the routed event from every row control inside
            // it, so rows need no wiring of their own.
            AddHandler(AppGroupRowControl.HideToggleRequestedEvent,
                new RoutedEventHandler(OnHideToggleRequested));

            SyncShowChecks(_vm.SelectedShow);

            SyncSortChecks(_vm.SelectedSort);
            // Only SelectedSort changes are watched here, so Show check marks change only through
            // SetShow and the constructor.
            _vm.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(AppGroupsViewModel.SelectedSort)) SyncSortChecks(_vm.SelectedSort);
            };

            // Receives the two buttons that change data, which are the same actions that
            // OnSetGroupTimeClicked and OnSaveClicked skip when the device is managed.
            OrgPolicyBanner.Apply(this, SetGroupTimeButton, SaveButton);
        }

        public void Reload()
        {
            _vm?.Reload();
        }

        private void OnHideToggleRequested(object sender, RoutedEventArgs e)
        {
            // The event is ignored unless it comes from a row control whose DataContext is a row
            // view model.
            var row = (e.OriginalSource as AppGroupRowControl)?.DataContext as AppGroupRowVm;
            if (row != null) _vm?.ToggleHidden(row);
        }

        private void OnViewDropdownClicked(object sender, RoutedEventArgs e)
        {
            // Opens the button's context menu below it on a normal click, not only on right-click.
            if (sender is Button b && b.ContextMenu != null)
            {
                b.ContextMenu.PlacementTarget = b;
                b.ContextMenu.Placement = PlacementMode.Bottom;
                b.ContextMenu.IsOpen = true;
            }
        }

        private void OnShowAllClicked(object sender, RoutedEventArgs e) => SetShow("All");
        private void OnShowGroupedClicked(object sender, RoutedEventArgs e) => SetShow("Grouped");
        private void OnShowUngroupedClicked(object sender, RoutedEventArgs e) => SetShow("Ungrouped");
        private void OnShowHiddenClicked(object sender, RoutedEventArgs e) => SetShow("Hidden");

        /// <summary>
        /// The view model's Show change is not watched, so the check marks are synced here directly
        /// after setting it.
        /// </summary>
        private void SetShow(string value)
        {
            if (_vm == null) return;
            _vm.SelectedShow = value;
            SyncShowChecks(value);
        }

        private void SyncShowChecks(string value)
        {
            // Case is ignored, so "grouped" still checks the Grouped item. A value matching none
            // of the four leaves every item unchecked.
            MiShowAll.IsChecked = string.Equals(value, "All", StringComparison.OrdinalIgnoreCase);
            MiShowGrouped.IsChecked = string.Equals(value, "Grouped", StringComparison.OrdinalIgnoreCase);
            MiShowUngrouped.IsChecked = string.Equals(value, "Ungrouped", StringComparison.OrdinalIgnoreCase);
            MiShowHidden.IsChecked = string.Equals(value, "Hidden", StringComparison.OrdinalIgnoreCase);
        }

        private void OnSortUsageClicked(object sender, RoutedEventArgs e) => SetSort("Usage");
        private void OnSortNameClicked(object sender, RoutedEventArgs e) => SetSort("Name");

        private void SetSort(string value)
        {
            if (_vm == null) return;
            _vm.SelectedSort = value;
            SyncSortChecks(value);
        }

        private void SyncSortChecks(string value)
        {
            MiSortUsage.IsChecked = string.Equals(value, "Usage", StringComparison.OrdinalIgnoreCase);
            MiSortName.IsChecked = string.Equals(value, "Name", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The group's time limit is stored against a running-app entry named "groupedapps", and
        /// that entry's Id is passed to the limit editor.
        /// </summary>
        private void OnSetGroupTimeClicked(object sender, RoutedEventArgs e)
        {
            if (OrgPolicyService.IsManaged) return;
            try
            {
                // A null running-app cache is treated as empty, which shows the not-ready message
                // instead of throwing.
                var bucket = (staticClassApplication.liRunApps ?? new List<NewRunningApp>())
                    .FirstOrDefault(a => string.Equals(a.exename, "groupedapps", StringComparison.OrdinalIgnoreCase));
                if (bucket == null)
                {
                    MessageBox.Show(L.Get("AppGroups_Msg_BucketNotReady"),
                        L.Get("AppGroups_SetGroupTime_Caption"), MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                var editor = new AppLimitEditorWindow(bucket.Id, _user, _dontAskPwd);
                var ok = WpfModalHelper.ShowDialogOver(editor, _parentWindow);
                // Only a confirmed dialog reloads the limits cache, so a cancelled edit leaves it
                // as it was.
                if (ok == true) UtilityCl.LoadListOfAppUserDurationLimitsFromDb();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"AppGroupsView.OnSetGroupTimeClicked: {ex}");
                MessageBox.Show(L.Get("AppGroups_Msg_OpenEditorFailed", ex.Message),
                    L.Get("AppGroups_SetGroupTime_Caption"),
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private async void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            if (OrgPolicyService.IsManaged) return;

            // Users who are not pro get the upgrade prompt and nothing is saved.
            if (!staticClassApplication.isUserPro)
            {
                UtilityCl.ProFeature(L.Get("AppGroups_Msg_ProFeature"), L.Get("AppGroups_ProFeature_Title"));
                return;
            }

            try
            {
                // A PIN is asked for only when the logged-in user is a kid and the view was not
                // opened with _dontAskPwd. A cancel or a wrong PIN stops before the button is
                // touched.
                if (staticClassApplication.CurrentLoggedInUser != null &&
                    staticClassApplication.CurrentLoggedInUser.IsKid &&
                    !_dontAskPwd)
                {
                    using var pinForm = new ValidateAdminPIN();
                    var result = pinForm.ShowDialog();
                    if (result != System.Windows.Forms.DialogResult.OK || !pinForm.IsValid)
                    {
                        MessageBox.Show(L.Get("AppGroups_Msg_PinFailed"), L.Get("AppGroups_Caption_SaveCancelled"), MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }

                // Turning the button off during the background write stops a second save from
                // starting.
                SaveButton.IsEnabled = false;
                SaveButton.Content = L.Get("AppGroups_Btn_Saving");

                // Selections are read here on the UI thread, and the background task uses only
                // these results.
                var selectedExes = _vm.CollectSelectedMembers();
                var newApps = _vm.CollectRemoteOnlySelected();
                int userId = _user?.Id ?? -1;

                await System.Threading.Tasks.Task.Run(() =>
                {
                    // Missing apps are inserted first, so every exe name in the group row has a
                    // matching running-app entry.
                    EnsureLocalApps(newApps);
                    PersistGroup(userId, selectedExes);
                });

                // After the await this runs back on the UI thread. The running-app cache and the
                // list are reloaded only when new apps were inserted.
                UtilityCl.LoadListOfRunningAppListForCombinedFromDb();
                if (newApps.Count > 0)
                {
                    UtilityCl.LoadListOfRunningAppsFromDb();
                    _vm.Reload();
                }

                SaveButton.Content = L.Get("AppGroups_Btn_Saved");
                // The "saved" label stays for 1.8 seconds before the button goes back to its
                // normal caption and state.
                await System.Threading.Tasks.Task.Delay(1800);
                SaveButton.Content = L.Get("AppGroups_SaveGroup");
                SaveButton.IsEnabled = true;
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"AppGroupsView save failed: {ex}");
                MessageBox.Show(L.Get("AppGroups_Msg_SaveFailed", ex.Message), L.Get("AppGroups_Caption_SaveError"), MessageBoxButton.OK, MessageBoxImage.Error);
                SaveButton.IsEnabled = true;
                SaveButton.Content = L.Get("AppGroups_SaveGroup");
            }
        }

        /// <summary>
        /// Adds a NEUTRAL running-app entry for each exe name not yet in the database. Names are
        /// trimmed, and blank names are skipped. Matching ignores case, so "Chrome.exe " becomes
        /// "Chrome.exe" and is skipped if "chrome.exe" already exists. A blank display name falls
        /// back to the exe name.
        /// </summary>
        private static void EnsureLocalApps(List<(string exename, string display)> apps)
        {
            if (apps == null || apps.Count == 0) return;
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                var db = staticClassApplication.ucCustomDbContextObj;
                // The shared context begins and ends with an empty change tracker, so only the
                // entities added here are saved and none stay tracked afterwards.
                db.ChangeTracker.Clear();
                foreach (var a in apps)
                {
                    var lower = (a.exename ?? "").Trim();
                    if (lower.Length == 0) continue;
                    if (!db.RunningApps.Any(r => r.exename.ToLower() == lower.ToLower()))
                    {
                        db.RunningApps.Add(new NewRunningApp
                        {
                            exename = lower,
                            customname = string.IsNullOrWhiteSpace(a.display) ? lower : a.display,
                            appType = ApplicationType.NEUTRAL.ToString(),
                            iconPath = "",
                        });
                    }
                }
                db.SaveChanges();
                db.ChangeTracker.Clear();
            }
        }

        /// <summary>
        /// Replaces every group row for the user with one row whose exe names are joined by
        /// semicolons, for example ["a.exe","b.exe"] becomes "a.exe;b.exe". An empty selection only
        /// deletes the old rows, which leaves the user with no group.
        /// </summary>
        private static void PersistGroup(int userId, IList<string> selectedExes)
        {
            // Holds the shared context's lock for the whole delete-then-insert, so other users of
            // the context cannot run between the two saves.
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                var existing = staticClassApplication.ucCustomDbContextObj.RunningAppListForCombineds
                    .Where(r => r.UserId == userId)
                    .ToList();
                if (existing.Count > 0)
                {
                    staticClassApplication.ucCustomDbContextObj.RunningAppListForCombineds.RemoveRange(existing);
                    // The old rows are deleted and saved before the new row is added, so the
                    // delete and the insert are two separate saves.
                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }

                if (selectedExes.Count > 0)
                {
                    staticClassApplication.ucCustomDbContextObj.RunningAppListForCombineds.Add(new RunningAppListForCombined
                    {
                        UserId = userId,
                        exenameCsv = string.Join(";", selectedExes),
                    });
                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }
            }
        }
    }
}
