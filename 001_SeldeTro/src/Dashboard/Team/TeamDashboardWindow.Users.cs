using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Utility;

namespace SeldeTro.Dashboard.Team
{
    using Brushes = System.Windows.Media.Brushes;
    using Clipboard = System.Windows.Clipboard;
    using ContextMenu = System.Windows.Controls.ContextMenu;
    using MenuItem = System.Windows.Controls.MenuItem;
    using MessageBox = System.Windows.MessageBox;

    using CategoryManager = SeldeTro.Utility.CategoryManager;

    // ==================================================================
    // Office Activity (Users tab)
    // ==================================================================
    public partial class TeamDashboardWindow
    {
        void BuildUsersTab()
        {
            try
            {
                if (UsersTree == null) return;
                UsersTree.Items.Clear();

                // Group by USER only — one person = one node, with all their
                // PCs listed underneath (so a person who uses 3 laptops
                // shows once, with 3 child nodes). The per-PC child node
                // sets _selMachineId, so multi-PC users can drill into one.
                var byUser = _usersRows
                    .Where(r => !string.IsNullOrEmpty(r.syncId))
                    .GroupBy(r => r.syncId)
                    .OrderBy(g => g.Select(r => r.userName).FirstOrDefault(n => !string.IsNullOrWhiteSpace(n)) ?? "",
                             StringComparer.OrdinalIgnoreCase)
                    .ToList();

                int shown = 0;
                foreach (var userGroup in byUser)
                {
                    string userName = userGroup.Select(r => r.userName).FirstOrDefault(n => !string.IsNullOrWhiteSpace(n)) ?? "(user)";

                    // Filter is on the user's name only.
                    if (!string.IsNullOrEmpty(_usersFilter)
                        && userName.IndexOf(_usersFilter, StringComparison.OrdinalIgnoreCase) < 0)
                        continue;

                    shown++;
                    // Sub-node grouping: one row per PC the user has
                    // reported on. A user with 1 PC will still get a
                    // tidy indented single child (so the structure is
                    // always consistent — no odd corner cases).
                    var pcGroups = userGroup
                        .GroupBy(r => r.machineId)
                        .OrderBy(mg => mg.Select(r => r.machineName).FirstOrDefault(s => !string.IsNullOrWhiteSpace(s)) ?? "",
                                 StringComparer.OrdinalIgnoreCase)
                        .ToList();

                    var userNode = new TreeViewItem
                    {
                        Header = $"👤 {userName}   ({pcGroups.Count} {(pcGroups.Count == 1 ? "PC" : "PCs")})",
                        FontWeight = FontWeights.SemiBold,
                        IsExpanded = byUser.Count <= 4,
                        // Click on the user's own row = aggregate stats
                        // from ALL their PCs combined. PC-level rows
                        // below drill into one PC each.
                        Tag = new[] { userGroup.Key, "", pcGroups.Count == 1
                            ? userName
                            : $"{userName} · all {pcGroups.Count} PCs combined" },
                    };

                    foreach (var mg in pcGroups)
                    {
                        string machineName = mg.Select(r => r.machineName).FirstOrDefault(s => !string.IsNullOrWhiteSpace(s))
                                          ?? mg.Select(r => r.machineIdentifier).FirstOrDefault(s => !string.IsNullOrWhiteSpace(s))
                                          ?? "(PC)";
                        var pcItem = new TreeViewItem
                        {
                            Header = $"🖥 {machineName}",
                            FontWeight = FontWeights.Normal,
                            Tag = new[] { userGroup.Key, mg.Key, $"{userName} · {machineName}" },
                        };
                        userNode.Items.Add(pcItem);
                    }

                    UsersTree.Items.Add(userNode);
                }

                UsersPermNote.Text = $"Showing {shown} {(shown == 1 ? "person" : "people")} you’re permitted to view. " +
                    "Click a person for all their PCs combined, or expand to pick one PC.";
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("Users tab build: " + ex.Message); }
        }

        void OnUsersTreeSelChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (!(e.NewValue is TreeViewItem tvi)) return;
            // Only nodes built with a three-part string Tag select anything; any other item is
            // ignored.
            if (!(tvi.Tag is string[] tag) || tag.Length != 3) return;
            _selSyncId = tag[0];
            _selMachineId = tag[1];
            _selMachineLabel = tag[2];
            RenderTopItemsWithTitlesAsync();
        }

        void OnShowApps(object sender, RoutedEventArgs e) { _usersMode = "apps"; SetUsersToggle(); RenderTopItems(); }
        void OnShowSites(object sender, RoutedEventArgs e) { _usersMode = "sites"; SetUsersToggle(); RenderTopItems(); }

        void OnShowTitles(object sender, RoutedEventArgs e) { _usersMode = "titles"; SetUsersToggle(); RenderTopItemsWithTitlesAsync(); }

        /// <summary>The Titles view: fetches the selected (agent, PC)'s per-app
        /// window-title breakdown from the office server and joins it onto the
        /// app rows (bundle match first, then display name). Renders "App —
        /// window title — duration". Falls back to plain app rows when the
        /// server is unreachable / unconfigured / the PC is offline.</summary>
        async Task RenderTopItemsWithTitlesAsync()
        {
            // Always render the plain app/site rows first so something shows
            // immediately, then hydrate titles if available.
            RenderTopItems();
            // Captured before the await so the response can later be matched against the selection
            // that asked for it, not whatever is selected when it returns.
            var syncId = _selSyncId;
            await HydrateTitlesAsync(syncId);
        }

        void UpdateServerBanner()
        {
            try
            {
                if (ServerBanner == null) return;
                // The banner shows only after the last load fell back to local data; any other
                // state hides it.
                if (!_serverFellBack) { ServerBanner.Visibility = Visibility.Collapsed; return; }
                bool timeout = _serverFailure == "timeout";
                if (ServerBannerTitle != null)
                    ServerBannerTitle.Text = timeout ? "The office server took too long to answer — showing this PC's activity only."
                                                     : "Couldn't reach the office server — showing this PC's activity only.";
                if (ServerBannerText != null)
                    ServerBannerText.Text = timeout
                        ? "Everyone's data is safe on the server; this request timed out. Try a shorter period, or Retry."
                        : "Everyone's data is safe on the server. Check this PC's internet connection, then Retry.";
                ServerBanner.Visibility = Visibility.Visible;
            }
            catch { }
        }

        void SetUsersToggle()
        {
            var sky = HexBrush("#0EA5E9");
            var dark = HexBrush("#334155");
            var white = Brushes.White;
            AppsToggle.Background = _usersMode == "apps" ? sky : white;
            AppsToggle.Foreground = _usersMode == "apps" ? white : dark;
            SitesToggle.Background = _usersMode == "sites" ? sky : white;
            SitesToggle.Foreground = _usersMode == "sites" ? white : dark;
            if (TitlesToggle != null)
            {
                TitlesToggle.Background = _usersMode == "titles" ? sky : white;
                TitlesToggle.Foreground = _usersMode == "titles" ? white : dark;
            }
        }

        void OnUsersSearchChanged(object sender, TextChangedEventArgs e)
        {
            _usersFilter = UsersSearchBox.Text?.Trim() ?? "";
            BuildUsersTab();   // re-filter the tree, keep state
        }

        void OnTopItemsSearchChanged(object sender, TextChangedEventArgs e)
        {
            _itemsFilter = TopItemsSearchBox.Text?.Trim() ?? "";
            RenderTopItems();
        }

        async void OnUsersRefresh(object sender, RoutedEventArgs e)
        {
            StatusText.Text = "Refreshing office data…";
            _serverFellBack = false;
            _usersRows = null;
            // On the personal view no server load happens and the local rows are reused, so
            // bootStatus stays null and the fallback banner stays hidden.
            var (machineRows, teamRows, bootStatus) = !IsMyActivity()
                ? await LoadAdminDataAsync() : (_rows, null, null);
            // On a server error the previous failure reason is kept so the banner can still tell
            // "timeout" apart from other failures; any other outcome clears it.
            _serverFailure = bootStatus == "server-error" ? _serverFailure : null;
            SetRows(machineRows, teamRows);
            StatusText.Text = bootStatus == "server-error"
                ? $"Office server unreachable ({_serverFailure ?? "?"}) — showing this PC's activity only."
                : (IsMyActivity() ? "This PC only." : "Office data refreshed.");
            UpdateServerBanner();
        }

        // Right-click a Top Items row → select it (context menu target)
        void OnTopItemsRightDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Walk up the visual tree to find the DataGridRow clicked
                DependencyObject src = e.OriginalSource as DependencyObject;
                while (src != null && !(src is System.Windows.Controls.DataGridRow))
                    src = System.Windows.Media.VisualTreeHelper.GetParent(src);
                if (src is System.Windows.Controls.DataGridRow row) row.IsSelected = true;
            }
            catch { }
        }

        void OnCopyTopItem(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TopItemsGrid?.SelectedItem is TopItemVm vm && !string.IsNullOrEmpty(vm.Name))
                    Clipboard.SetText(vm.Name);
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("Copy top item: " + ex.Message); }
        }

        void OnChangeWebsiteCategory(object sender, RoutedEventArgs e)
        {
            if (TopItemsGrid?.SelectedItem is TopItemVm vm && vm.IsSite && !string.IsNullOrWhiteSpace(vm.Name))
                ChangeDomainCategory(vm.Name);
            else StatusText.Text = "Pick a website row first (categories apply to websites).";
        }

        /// Changes a domain's category (within-company override; the product
        /// default is unchanged). Picker → SetWebsiteCategoryOverride →
        /// propagate to the office → re-render. Returns the chosen category
        /// so the caller can react to it.
        string ChangeDomainCategory(string domain)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(domain)) return null;
                if (!ViewerIsAdmin()) { StatusText.Text = "Only an admin can change website categories."; return null; }
                if (OrgPolicyService.IsManaged) { MessageBox.Show("Your office master PC controls the category rules. Change them on the master PC.", "Category rules", MessageBoxButton.OK, MessageBoxImage.Information); return null; }
                var current = CategoryManager.GetWebsiteCategoryName(domain);
                var picker = new CategoryPicker.CategoryPickerWindow(domain, current) { Owner = this };
                if (picker.ShowDialog() == true && !string.IsNullOrWhiteSpace(picker.SelectedCategory))
                {
                    CategoryManager.SetWebsiteCategoryOverride(domain, picker.SelectedCategory);
                    StatusText.Text = $"“{domain}” → {picker.SelectedCategory}  ·  applies to everyone; syncing office-wide.";
                    PropagateCategoryOverrides();
                    RenderTopItems();
                    BuildDomainsTab();
                    return picker.SelectedCategory;
                }
            }
            catch (Exception ex) { staticClassApplication.logger?.Error($"ChangeDomainCategory: {ex}"); }
            return null;
        }

        // ---- Screenshot-sync control ----
        // Lets the office admin turn the cloud screenshot sync off/on for this office.
        // The setting is office-wide and synced to every PC via the org policy, so the
        // next policy check makes each PC start / stop backing up.
        void InitScreenshotSyncUi()
        {
            try
            {
                if (ScreenshotSyncCheck == null) return;
                // Setting IsChecked from code raises the toggled handler; the suppress flag stops
                // that from sending the current value back to the server as a change.
                _suppressScreenshotToggle = true;
                ScreenshotSyncCheck.IsChecked = OrgPolicyState.ScreenshotSyncEnabled;
                _suppressScreenshotToggle = false;
                // If the managed check throws, the PC is treated as unmanaged and only the admin
                // check decides whether the box can be used.
                bool managed = false; try { managed = OrgPolicyService.IsManaged; } catch { }
                ScreenshotSyncCheck.IsEnabled = ViewerIsAdmin() && !managed;
                if (ScreenshotSyncStatus != null)
                    ScreenshotSyncStatus.Text = managed ? "Managed by your office master PC — turn cloud screenshots on/off there."
                        : (OrgPolicyState.IsInOffice ? "" : "Only meaningful once this PC is in an office (Sync).");
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("InitScreenshotSyncUi: " + ex.Message); }
        }

        async void OnScreenshotSyncToggled(object sender, RoutedEventArgs e)
        {
            if (_suppressScreenshotToggle) return;
            bool on = ScreenshotSyncCheck.IsChecked == true;
            // Disabled during the round trip so a second click can't send a competing request
            // before the first one answers.
            ScreenshotSyncCheck.IsEnabled = false;
            if (ScreenshotSyncStatus != null) ScreenshotSyncStatus.Text = "Updating for the whole office…";
            bool ok = await SignalROrgClient.Instance.SetOfficeScreenshotSyncEnabledAsync(on);
            ScreenshotSyncCheck.IsEnabled = ViewerIsAdmin() && !OrgPolicyService.IsManaged;
            if (ok)
            {
                // Local state is updated only after the server accepts, so a failed call leaves
                // OrgPolicyState unchanged and the revert below can read the old value from it.
                OrgPolicyState.ScreenshotSyncEnabled = on;
                if (ScreenshotSyncStatus != null) ScreenshotSyncStatus.Text = "Applied · each PC follows at its next policy check.";
            }
            else
            {
                // Revert the checkbox and explain.
                _suppressScreenshotToggle = true;
                // Reverting the check raises the toggled event again; the suppress flag keeps it
                // from sending another request.
                ScreenshotSyncCheck.IsChecked = OrgPolicyState.ScreenshotSyncEnabled;
                _suppressScreenshotToggle = false;
                if (ScreenshotSyncStatus != null) ScreenshotSyncStatus.Text = "Couldn't update — check this PC is in your office (Sync) and you’re an admin.";
            }
        }

        // ---- Admin-view-OTP policy control ----
        // Mirror of the screenshot-sync toggle: admin flips it on/off, the
        // value goes to the office master as policy, and every member PC
        // picks it up at its next policy check.
        void InitAdminViewOtpUi()
        {
            try
            {
                if (AdminViewOtpCheck == null) return;
                // Same guard as the screenshot toggle: a programmatic IsChecked change must not be
                // taken for a click.
                _suppressOtpToggle = true;
                AdminViewOtpCheck.IsChecked = OrgPolicyState.AdminViewOtpEnforced;
                _suppressOtpToggle = false;
                bool managed = false; try { managed = OrgPolicyService.IsManaged; } catch { }
                AdminViewOtpCheck.IsEnabled = ViewerIsAdmin() && !managed;
                if (AdminViewOtpStatus != null)
                    AdminViewOtpStatus.Text = managed
                        ? "Managed by your office master PC — set this policy there."
                        : (OrgPolicyState.IsInOffice
                            ? ""
                            : "Only meaningful once this PC is in an office (Sync).");
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("InitAdminViewOtpUi: " + ex.Message); }
        }

        /// <summary>Push the merged whole-company override map to ALL the
        /// company's PCs.</summary>
        async void PropagateCategoryOverrides()
        {
            try
            {
                var merged = CategoryManager.ExportWebsiteCategoryOverridesMerged(null);
                // An empty map is never pushed, so removing the last custom override sends nothing
                // to the other PCs.
                if (merged == null || merged.Count == 0) return;
                // The overrides are synced first and then the model is published to all PCs; the
                // logged count covers only the first call.
                int applied = await SignalROrgClient.Instance.SyncManagedOverridesAsync(merged, null);
                await SignalROrgClient.Instance.PublishOverrideModelToAllPcsAsync(merged);
                if (applied > 0) staticClassApplication.logger?.Info($"Website categories applied on {applied} PC(s).");
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn($"Override propagate failed: {ex.Message}"); }
        }

        // ---- Domains tab: office-wide website → category management ----
        // One row per distinct website found in the roll-up rows plus every
        // domain that carries a custom override, sorted alphabetically.
        // Change is custom-only: the product default is untouchable and the
        // office override layers on top, with Reset going back to the default.
        void BuildDomainsTab()
        {
            try
            {
                if (DomainsGrid == null) return;
                // Both row sets are indexed before categories are resolved, so ResolveSiteCat can
                // use categories reported by remote PCs as well as this one.
                IndexRemoteSiteCategories(_usersRows);
                IndexRemoteSiteCategories(_rows);

                // Every website in this company's tracked roll-up (the Users
                // tab's own scope — all the permitted people) PLUS any domains
                // carrying a custom category override (so a bare reassignment
                // that the roll-up missed still surfaces here, where the admin
                // came to manage it).
                var domains = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var r in _usersRows ?? new System.Collections.Generic.List<OrgUsageRow>())
                    foreach (var (name, _) in ParseTopItems(r.topSitesJson))
                        if (!string.IsNullOrWhiteSpace(name)) domains.Add(name.Trim().ToLowerInvariant());
                foreach (var r in _rows ?? new System.Collections.Generic.List<OrgUsageRow>())
                    foreach (var (name, _) in ParseTopItems(r.topSitesJson))
                        if (!string.IsNullOrWhiteSpace(name)) domains.Add(name.Trim().ToLowerInvariant());
                foreach (var k in CategoryManager.GetAllWebsiteCategoryOverrides().Keys)
                    domains.Add(k.Trim().ToLowerInvariant());

                _domainRows = domains
                    .OrderBy(d => d, StringComparer.OrdinalIgnoreCase)
                    .Select(d =>
                    {
                        // What the site is filed under RIGHT NOW — the admin's
                        // override if any, else the known/default class.
                        var displayed = ResolveSiteCat(d);
                        // A row counts as custom only when an override string is present; Reset
                        // stores "" so the row falls back to the default category.
                        bool isCustom = !string.IsNullOrEmpty(
                            CategoryManager.GetWebsiteCategoryOverride(d));
                        return new DomainRowVm
                        {
                            Domain = d,
                            CategoryDisplay = string.IsNullOrWhiteSpace(displayed)
                                ? "—  (uncategorised)" : displayed,
                            IsOverridden = isCustom,
                            HasCategory = !string.IsNullOrWhiteSpace(displayed),
                        };
                    })
                    .ToList();

                _domainsView = new ListCollectionView(_domainRows) { Filter = DomainFilter };
                DomainsGrid.ItemsSource = _domainsView;
                UpdateDomainsCount();
                if (DomainsHint != null)
                    DomainsHint.Text = OrgPolicyService.IsManaged
                        ? "Read-only on this managed PC — set website categories on your office master PC."
                        : "Reassigning a website applies to everyone and syncs to all office PCs.";
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("BuildDomainsTab: " + ex.Message); }
        }

        bool DomainFilter(object o)
        {
            if (!(o is DomainRowVm vm)) return false;
            if (DomainsOnlyOverriddenCheck?.IsChecked == true && !vm.IsOverridden) return false;
            var f = DomainSearchBox?.Text?.Trim() ?? "";
            if (f.Length == 0) return true;
            return (vm.Domain ?? "").IndexOf(f, StringComparison.OrdinalIgnoreCase) >= 0
                || (vm.CategoryDisplay ?? "").IndexOf(f, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        void UpdateDomainsCount()
        {
            try
            {
                if (DomainsCountText == null) return;
                int shown = _domainsView?.Count ?? 0;
                // The custom count is taken across all rows, not only the filtered ones, so it
                // does not change while searching.
                int overridden = _domainRows.Count(r => r.IsOverridden);
                DomainsCountText.Text = $"{shown} shown · {overridden} custom";
            }
            catch { }
        }

        void OnDomainSearchChanged(object sender, RoutedEventArgs e)
        {
            try { _domainsView?.Refresh(); UpdateDomainsCount(); } catch { }
        }

        void OnDomainSearchChanged(object sender, TextChangedEventArgs e)
        {
            try { _domainsView?.Refresh(); UpdateDomainsCount(); } catch { }
        }

        void OnDomainsRefresh(object sender, RoutedEventArgs e) => BuildDomainsTab();

        /// Grid "Change" button: opens the category picker for that domain.
        void OnDomainRowChange(object sender, RoutedEventArgs e)
        {
            if (!((sender as FrameworkElement)?.Tag is string d)) return;
            ChangeDomainCategory(d);
        }

        /// Grid "Reset" button: fall back to the automatic built-in category.
        void OnDomainRowReset(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!((sender as FrameworkElement)?.Tag is string d)) return;
                if (!ViewerIsAdmin()) { StatusText.Text = "Only an admin can change website categories."; return; }
                if (OrgPolicyService.IsManaged) { MessageBox.Show("Your office master PC controls the category rules. Change them on the master PC.", "Category rules", MessageBoxButton.OK, MessageBoxImage.Information); return; }
                // An empty category clears the override instead of storing a blank category.
                CategoryManager.SetWebsiteCategoryOverride(d, "");
                StatusText.Text = $"“{d}” reverted to its auto-classified category.";
                PropagateCategoryOverrides();
                RenderTopItems();
                BuildDomainsTab();
            }
            catch (Exception ex) { staticClassApplication.logger?.Error($"OnDomainRowReset: {ex}"); }
        }

        /// Domains tab "Change category" button: operate on the website typed
        /// in the box above, so a site the roll-up didn't capture can still
        /// be categorised. Gives feedback on an empty box so the button
        /// never silently does nothing.
        void OnAddDomainClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                var d = NormalizeDomainInput(AddDomainBox?.Text ?? "");
                if (string.IsNullOrWhiteSpace(d))
                {
                    StatusText.Text = "Type a website first, e.g. example.com";
                    AddDomainBox?.Focus();
                    return;
                }
                // Only once the admin actually chose a category — clear the box
                // so the result visibly "took" and nobody re-applies by accident.
                if (ChangeDomainCategory(d) != null && AddDomainBox != null) AddDomainBox.Text = "";
            }
            catch (Exception ex) { staticClassApplication.logger?.Error($"OnAddDomainClicked: {ex}"); }
        }

        /// Turn whatever the admin typed into a bare domain: accepts
        /// "https://www.Example.com/page?x=1", "example.com/", "Example.com".
        static string NormalizeDomainInput(string raw)
        {
            var s = (raw ?? "").Trim();
            if (s.Length == 0) return "";
            try
            {
                if (s.Contains("://") || s.StartsWith("//"))
                {
                    if (Uri.TryCreate(s.Contains("://") ? s : "http://" + s.TrimStart('/'),
                                      UriKind.Absolute, out var u))
                        s = u.Host;
                }
                else
                {
                    var slash = s.IndexOf('/');
                    // Only cut when the slash is not the first character, so "example.com/"
                    // becomes "example.com" while a leading slash is left alone.
                    if (slash > 0) s = s.Substring(0, slash);
                }
            }
            catch { }
            s = s.Trim().ToLowerInvariant();
            if (s.StartsWith("www.")) s = s.Substring(4);
            return s;
        }

        // ---------------------------------------------------------------
        // Top Items: per-row productive/unproductive chip menu (admin, PIN).
        // ---------------------------------------------------------------

        void OnClassChipClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is FrameworkElement fe && fe.ContextMenu != null)
            {
                // PlacementTarget is set before opening so ChipVm can walk back from a menu item
                // to this chip's row.
                fe.ContextMenu.PlacementTarget = fe;
                fe.ContextMenu.IsOpen = true;
                e.Handled = true;
            }
        }

        static TopItemVm ChipVm(object menuItemSender)
        {
            // Walk the context menu's owner to find the templated element,
            // then its Tag. Falls back to DataContext lookup.
            var cm = ItemsControl.ItemsControlFromItemContainer(menuItemSender as MenuItem) as ContextMenu;
            var fe = cm?.PlacementTarget as FrameworkElement;
            if (fe?.Tag is TopItemVm t) return t;
            return fe?.DataContext as TopItemVm;
        }

        void OnSetClassProductive(object s, RoutedEventArgs e)   => ApplyClass(ChipVm(s), ItemCategory.Productive);
        void OnSetClassUnproductive(object s, RoutedEventArgs e) => ApplyClass(ChipVm(s), ItemCategory.Unproductive);
        void OnSetClassNeutral(object s, RoutedEventArgs e)      => ApplyClass(ChipVm(s), ItemCategory.Neutral);

        // Once verified this session, don't re-prompt.
        bool RequireClassPin()
        {
            // Once the PIN has been accepted, _classPinOk stays true for the life of this window
            // and later class changes do not ask again.
            if (_classPinOk) return true;
            try
            {
                using var pinWin = new ValidateAdminPIN();
                // Both the OK result and IsValid are required; closing the dialog or entering a
                // wrong PIN leaves the flag unset and returns false.
                if (pinWin.ShowDialog() == System.Windows.Forms.DialogResult.OK && pinWin.IsValid)
                {
                    _classPinOk = true;
                    return true;
                }
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("Class PIN: " + ex.Message); }
            return false;
        }
    }
}
