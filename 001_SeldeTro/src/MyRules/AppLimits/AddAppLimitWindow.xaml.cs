using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.MyRules.Common;
using SeldeTro.Utility;
using MessageBox = System.Windows.MessageBox;
using OrgPolicy = SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.MyRules.AppLimits
{
    // Combined Add-App dialog for the Cross-PC apps page.
    //
    // Layout: three tabs (Installed Apps / Currently Running / Other PCs) with
    // a search filter + checkbox list each. The duration preset and the
    // "apply to" choice at the bottom apply to EVERY ticked item, so a user
    // can e.g. tick 12 apps, "Every day", "30 minutes / day" → all 12 get the
    // same daily quota.
    //
    // Source data:
    //   • Installed Apps tab — InstalledAppScanner.Scan(), run on a worker
    //     thread so the window stays responsive while it's running.
    //   • Currently Running tab — staticClassApplication.liRunApps, filtered
    //     to free-text when the user types.
    //   • Other PCs tab — apps seen on the user's other PCs.
    //
    // Save semantics are upsert-style (per pick × per day):
    //   1) Locate or create NewRunningApp row by lower(exename).
    //   2) For each weekday target, look up an existing AppUserDurationLimit
    //      row by (UserId, AppId, Weekday): UPDATE if found, INSERT otherwise.

    /// <summary>
    /// Combined Add-App dialog: lets the admin tick running procs and
    /// installed apps, and applies a daily-quota preset to all of them at
    /// once.
    /// </summary>
    public partial class AddAppLimitWindow : Window
    {
        private readonly ObservableCollection<PickableAppVm> _allInstalled = new();
        private readonly ObservableCollection<PickableAppVm> _allRunning   = new();
        private readonly ObservableCollection<PickableAppVm> _installedView = new();
        private readonly ObservableCollection<PickableAppVm> _runningView   = new();
        private readonly ObservableCollection<PickableAppVm> _allRemote     = new();
        private readonly ObservableCollection<PickableAppVm> _remoteView    = new();

        // Target user of the limits. Captured at construction so the async
        // save path works on a stable id.
        private readonly User _user;
        private readonly int  _userId;
        private readonly bool _dontAskPwd;

        // Duration preset table kept in lockstep with the ComboBox indices:
        // (label, seconds, isBlocked, isUncapped).
        private static readonly (string Label, int Seconds, bool IsBlocked, bool IsUncapped)[] DurationTable =
        {
            ("30 minutes / day", 1800,  false, false),
            ("1 hour / day",     3600,  false, false),
            ("2 hours / day",    7200,  false, false),
            ("3 hours / day",    10800, false, false),
            ("4 hours / day",    14400, false, false),
            ("6 hours / day",    21600, false, false),
            ("Blocked",          0,     true,  false),
            ("No limit (track only)", 0, false, true),
        };

        // Per-day "apply to" targets. Each entry maps to the set of weekday
        // strings the saver should write a row for.
        private static readonly string[] ApplyToOptions =
        {
            "Every day",
            "Weekdays only (Mon–Fri)",
            "Weekends only (Sat–Sun)",
        };

        public AddAppLimitWindow(User user, bool dontAskPwd)
        {
            _user = user;
            // A null user becomes id -1, so the save queries and writes limit rows under that id
            // instead of throwing.
            _userId = user?.Id ?? -1;
            _dontAskPwd = dontAskPwd;
            InitializeComponent();

            ApplyToCombo.ItemsSource = ApplyToOptions;
            ApplyToCombo.SelectedIndex = 0;   // Every day

            DurationCombo.ItemsSource = DurationTable.Select(d => d.Label).ToList();
            DurationCombo.SelectedIndex = 2;  // 2 hours / day

            InstalledList.ItemsSource = _installedView;
            RunningList.ItemsSource   = _runningView;
            RemoteList.ItemsSource    = _remoteView;

            // The other-PCs tab is only shown when remote activity data is in use.
            RemoteTab.Visibility = OrgPolicy.RemoteActivityData.ShouldUseRemote(_user)
                ? Visibility.Visible : Visibility.Collapsed;

            InstalledSearch.Text = "";
            RunningSearch.Text   = "";

            Loaded += async (_, __) =>
            {
                // The remote load starts before the installed scan is awaited, so both run at the
                // same time. The remote task is awaited last so its exceptions are still observed.
                // It catches its own errors internally anyway.
                var remoteTask = LoadRemoteAsync();
                await LoadAsync();
                await remoteTask;
            };
        }

        // ---------------------------------------------------------- loading

        private async Task LoadAsync()
        {
            // Running list: already in memory. Populate synchronously so the
            // user sees content immediately on tab switch.
            foreach (var app in (staticClassApplication.liRunApps ?? new System.Collections.Generic.List<NewRunningApp>())
                         .OrderBy(a => a.exename, StringComparer.OrdinalIgnoreCase))
            {
                var vm = new PickableAppVm
                {
                    ExeName = app.exename ?? "",
                    DisplayName = frmRunningApps.ToDisplayName(app.exename) ?? app.exename ?? L.Get("AppLimits_Unnamed"),
                    ExistingAppId = app.Id
                };
                // Icon fallback chain: use the stored icon path if there is one and it loads,
                // otherwise build a generated fallback icon from the exe name.
                vm.Icon = (!string.IsNullOrEmpty(app.iconPath)
                        ? WpfIconHelper.LoadFromPath(app.iconPath, 24)
                        : null)
                    ?? WpfIconHelper.BuildFallback(app.exename, 24);
                vm.PropertyChanged += OnPickPropertyChanged;
                _allRunning.Add(vm);
            }
            // singular vs. plural phrasing.
            RunningStatus.Text = _allRunning.Count == 1
                ? L.Get("AppLimits_Add_RunningCountOne")
                : L.Get("AppLimits_Add_RunningCountN", _allRunning.Count);
            RefreshRunningView();

            // Installed scan: runs on worker thread.
            try
            {
                // The scan is slow enough that it runs off the UI thread. Everything after the
                // await resumes on the UI thread, which lets it touch the collections and the
                // status text directly.
                var scanned = await Task.Run(InstalledAppScanner.Scan);
                foreach (var info in scanned)
                {
                    var vm = new PickableAppVm
                    {
                        DisplayName = info.DisplayName,
                        ExePath = info.ExePath,
                        ExeName = info.ExeName,
                        Icon = WpfIconHelper.LoadFromPath(info.IconLocationPath, 24)
                            ?? WpfIconHelper.ExtractFromExe(info.ExePath, 24)
                            ?? WpfIconHelper.BuildFallback(info.DisplayName, 24)
                    };
                    vm.PropertyChanged += OnPickPropertyChanged;
                    _allInstalled.Add(vm);
                }
                InstalledStatus.Text = L.Get("AppLimits_Add_InstalledCountN", _allInstalled.Count);
                RefreshInstalledView();
            }
            catch (Exception ex)
            {
                InstalledStatus.Text = L.Get("AppLimits_Add_ScanFailed", ex.Message);
                staticClassApplication.logger?.Error("AddAppLimitWindow scan failed: " + ex.Message);
            }
        }

        // Other-PCs tab — apps the user has used on other PCs. Excludes
        // anything already pinned on this PC: those are covered by the
        // Running tab, and offering them again would just create duplicate rows.
        private async Task LoadRemoteAsync()
        {
            if (!OrgPolicy.RemoteActivityData.ShouldUseRemote(_user)) return;
            RemoteStatus.Text = L.Get("AppLimits_Add_OtherPcsLoading");
            try
            {
                var remote = await OrgPolicy.RemoteActivityData.OtherPcAppsAsync(_user, 14);

                // lower(exe) set of everything already pinned locally.
                var localExes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var a in (staticClassApplication.liRunApps ?? new System.Collections.Generic.List<NewRunningApp>()))
                {
                    if (!string.IsNullOrEmpty(a.exename))
                    {
                        localExes.Add(a.exename);
                        // Display names are added to the same set as exe names. This lets a remote
                        // entry match either form of a local app, e.g. its friendly name when the
                        // exe differs across PCs.
                        localExes.Add(frmRunningApps.ToDisplayName(a.exename) ?? "");
                    }
                }

                foreach (var ra in remote)
                {
                    // Remote apps already pinned locally are skipped, so a tick here can't
                    // duplicate a Running-tab pick.
                    if (localExes.Contains(ra.Exe)) continue;
                    if (!string.IsNullOrEmpty(ra.DisplayName) && localExes.Contains(ra.DisplayName)) continue;
                    if (WebsiteUrlMatcher.IsHiddenFromAppGroupsView(ra.Exe)) continue;

                    var vm = new PickableAppVm
                    {
                        ExeName = ra.Exe,
                        DisplayName = string.IsNullOrEmpty(ra.DisplayName) ? ra.Exe : ra.DisplayName,
                        Icon = WpfIconHelper.BuildFallback(ra.DisplayName, 24)
                    };
                    vm.PropertyChanged += OnPickPropertyChanged;
                    _allRemote.Add(vm);
                }
                RemoteStatus.Text = _allRemote.Count == 0
                    ? L.Get("AppLimits_Add_OtherPcsNone", 14)
                    : L.Get("AppLimits_Add_OtherPcsCountN", _allRemote.Count);
                RefreshRemoteView();
            }
            catch (Exception ex)
            {
                RemoteStatus.Text = L.Get("AppLimits_Add_ScanFailed", ex.Message);
                staticClassApplication.logger?.Error("AddAppLimitWindow other-PC apps failed: " + ex.Message);
            }
        }

        // ---------------------------------------------------------- filters

        private void OnInstalledSearchChanged(object sender, TextChangedEventArgs e) => RefreshInstalledView();
        private void OnRunningSearchChanged(object sender, TextChangedEventArgs e)   => RefreshRunningView();
        private void OnRemoteSearchChanged(object sender, TextChangedEventArgs e)    => RefreshRemoteView();

        private void RefreshRemoteView()
        {
            string q = (RemoteSearch.Text ?? "").Trim();
            _remoteView.Clear();
            foreach (var vm in _allRemote)
            {
                // An empty query, after trimming, shows everything. Otherwise an item stays in the
                // list if the text appears, ignoring case, in either the display name or the exe
                // name.
                if (q.Length > 0
                    && (vm.DisplayName ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) < 0
                    && (vm.ExeName ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                _remoteView.Add(vm);
            }
        }

        private void RefreshInstalledView()
        {
            string q = (InstalledSearch.Text ?? "").Trim();
            _installedView.Clear();
            foreach (var vm in _allInstalled)
            {
                if (q.Length > 0
                    && (vm.DisplayName ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) < 0
                    && (vm.ExeName ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                _installedView.Add(vm);
            }
        }

        private void RefreshRunningView()
        {
            string q = (RunningSearch.Text ?? "").Trim();
            _runningView.Clear();
            foreach (var vm in _allRunning)
            {
                if (q.Length > 0
                    && (vm.DisplayName ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) < 0
                    && (vm.ExeName ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                _runningView.Add(vm);
            }
        }

        // ---------------------------------------------------------- selection

        private void OnPickPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsSelected changes matter here, because they are what drives the count label
            // and the Add button state.
            if (e.PropertyName == nameof(PickableAppVm.IsSelected)) UpdateSelectionCount();
        }

        private void UpdateSelectionCount()
        {
            // The count spans the full collections, not the filtered views. Ticks hidden by a
            // search box still count and still get saved.
            int n = _allInstalled.Count(v => v.IsSelected) + _allRunning.Count(v => v.IsSelected) + _allRemote.Count(v => v.IsSelected);
            SelectedCountLabel.Text = n switch
            {
                0 => L.Get("AppLimits_Add_SelectedZero"),
                1 => L.Get("AppLimits_Add_SelectedOne"),
                _ => L.Get("AppLimits_Add_SelectedN", n),
            };
            AddButton.Content = n switch
            {
                0 => L.Get("AppLimits_Add_Button"),
                1 => L.Get("AppLimits_Add_ButtonOne"),
                _ => L.Get("AppLimits_Add_ButtonN", n),
            };
            AddButton.IsEnabled = n > 0;
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        // ---------------------------------------------------------- save

        private async void OnAddClicked(object sender, RoutedEventArgs e)
        {
            int durIdx = DurationCombo.SelectedIndex;
            // An out-of-range index falls back to entry 2 ("2 hours / day"), the same default the
            // constructor selects.
            if (durIdx < 0 || durIdx >= DurationTable.Length) durIdx = 2;
            var duration = DurationTable[durIdx];

            int applyIdx = ApplyToCombo.SelectedIndex;
            // An out-of-range index falls back to "Every day", the constructor's default.
            if (applyIdx < 0 || applyIdx >= ApplyToOptions.Length) applyIdx = 0;
            string[] weekdays = ResolveWeekdaysFor(applyIdx);

            // Pair each pick with its already-known NewRunningApp.id (only
            // running-tab picks have one — the others need a lookup by exe
            // name further along the save path).
            var picks = new System.Collections.Generic.List<(string ExeName, string Display, int? ExistingId)>();
            // Picks are gathered from the full lists, so ticked apps hidden by the current search
            // filter are still included.
            foreach (var vm in _allInstalled)
                if (vm.IsSelected) picks.Add((vm.ExeName, vm.DisplayName, null));
            foreach (var vm in _allRunning)
                if (vm.IsSelected) picks.Add((vm.ExeName, vm.DisplayName, vm.ExistingAppId));
            foreach (var vm in _allRemote)
                if (vm.IsSelected) picks.Add((vm.ExeName, vm.DisplayName, null));

            // The Add button is disabled when nothing is ticked, so this mostly guards against a
            // click that somehow gets through anyway. The dialog then closes as if cancelled.
            if (picks.Count == 0)
            {
                DialogResult = false;
                Close();
                return;
            }

            // No limit → track usage only; the apps are registered but no
            // limit rows are written.
            bool skipLimits = duration.IsUncapped;

            // Add / track daily quota on any number of apps is a pro feature.
            // Gated here (not at window construction) so a plain open doesn't
            // pop the no-licence message — only an actual add attempt.
            if (!UtilityCl.RequirePro(L.Get("Pro_Apps_Msg"), L.Get("Pro_Apps_Title"))) return;

            AddButton.IsEnabled = false;
            AddButton.Content = L.Get("AppLimits_Add_Adding");

            try
            {
                // EF Core SaveChanges is sync — push to a worker so the dialog
                // stays responsive even with many apps to add.
                await Task.Run(() => SaveSelections(picks, weekdays, duration.Label, duration.Seconds, skipLimits));

                // Refresh the in-memory caches so any other open page sees the
                // new limits without needing a window reload.
                UtilityCl.LoadListOfRunningAppsFromDb();
                UtilityCl.LoadListOfAppUserDurationLimitsFromDb();

                DialogResult = true;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, L.Get("AppLimits_Add_SaveFailed", ex.Message),
                    L.Get("AppLimits_Add_SaveFailedCaption"), MessageBoxButton.OK, MessageBoxImage.Warning);
                staticClassApplication.logger?.Error("AddAppLimitWindow save failed: " + ex.Message);
                // On failure the button is re-enabled, and UpdateSelectionCount restores its
                // label, replacing the "Adding" text.
                AddButton.IsEnabled = true;
                UpdateSelectionCount();
            }
        }

        // Per-pick save sequence (upsert pattern):
        //   exe → find-or-create NewRunningApp → for each weekday day,
        //   find-or-create AppUserDurationLimit with the chosen seconds.
        // The EF DbContext is shared with the rest of the app, so the whole
        // loop sits behind ucCustomDbContextObjLock to keep concurrent
        // writers from interleaving with it.
        private void SaveSelections(System.Collections.Generic.List<(string ExeName, string Display, int? ExistingId)> picks,
            string[] weekdays, string durationLabel, int durationSeconds, bool skipLimits)
        {
            // Everything from here to the final SaveChanges runs under the shared context lock,
            // including the per-app SaveChanges calls. Another writer therefore can't slip rows in
            // between the existing-row lookup and the insert, which would leave two rows for the
            // same app or day.
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
            // SaveChanges persists every tracked entity in the DbContext, so a
            // stale tracked graph could otherwise come back to life on our write.
            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();

            foreach (var pick in picks)
            {
                int appId;
                // Running-tab picks already carry their row id, so no lookup is needed. Installed
                // and remote picks only have an exe name.
                if (pick.ExistingId.HasValue)
                {
                    appId = pick.ExistingId.Value;
                }
                else
                {
                    // Try lookup by lower(exename) first — the list may
                    // already contain this app, and we don't want to create
                    // a duplicate.
                    var existing = staticClassApplication.ucCustomDbContextObj.RunningApps
                        .FirstOrDefault(r => r.exename.ToLower() == pick.ExeName.ToLower());
                    if (existing != null)
                    {
                        appId = existing.Id;
                    }
                    else
                    {
                        var newApp = new NewRunningApp
                        {
                            exename      = pick.ExeName,
                            customname   = pick.Display,
                            appType      = ApplicationType.NEUTRAL.ToString(),
                            iconPath     = ""
                        };
                        staticClassApplication.ucCustomDbContextObj.RunningApps.Add(newApp);
                        // This save has to happen right away, because the generated Id is only
                        // known after the insert and the limit rows below need it as their AppId.
                        staticClassApplication.ucCustomDbContextObj.SaveChanges();
                        appId = newApp.Id;
                    }
                }

                // No-limit path: still registered in RunningApps so the rest
                // of the app sees the exe, just without a quota cap. Skip the
                // limit rows entirely.
                if (!skipLimits)
                {
                    foreach (string day in weekdays)
                    {
                        // The lookup key is (UserId, AppId, Weekday). Re-adding an app with a new
                        // preset overwrites that day's row, so there is at most one row per key
                        // from this path. The tracked rows are checked first, so a row added earlier
                        // in this same loop and not yet saved is found too. Two picks that resolve
                        // to the same appId update one row.
                        var existingLimit = staticClassApplication.ucCustomDbContextObj.AppUserDurationLimits.Local
                            .FirstOrDefault(l => l.UserId == _userId && l.AppId == appId && l.Weekday == day)
                            ?? staticClassApplication.ucCustomDbContextObj.AppUserDurationLimits
                            .FirstOrDefault(l => l.UserId == _userId && l.AppId == appId && l.Weekday == day);
                        if (existingLimit != null)
                        {
                            existingLimit.DurationInSecAllowed = durationSeconds;
                            // The "Blocked" table entry has 0 seconds, so DurationLabelToText(0)
                            // would give "Blocked" anyway. The label check makes the block
                            // explicit and doesn't depend on the seconds value.
                            existingLimit.DurationSelectedText = durationLabel.Contains("Blocked")
                                ? "Blocked" : DurationLabelToText(durationSeconds);
                        }
                        else
                        {
                            staticClassApplication.ucCustomDbContextObj.AppUserDurationLimits.Add(new AppUserDurationLimit
                            {
                                UserId                 = _userId,
                                AppId                  = appId,
                                Weekday                = day,
                                DurationInSecAllowed   = durationSeconds,
                                DurationSelectedText   = durationLabel.Contains("Blocked")
                                    ? "Blocked" : DurationLabelToText(durationSeconds)
                            });
                        }
                    }
                }
            }
            // A single SaveChanges commits every limit row queued or updated in the loop. A
            // failure here throws out to OnAddClicked and leaves the dialog open. Any
            // NewRunningApp rows already saved inside the loop stay in the database.
            staticClassApplication.ucCustomDbContextObj.SaveChanges();

            // Final clear: drop every entity this loop tracked before returning
            // the shared context (same reasoning as the priming Clear).
            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
        }

        // Convert seconds back to the DurationSelectedText form stored
        // alongside the seconds value.
        private static string DurationLabelToText(int seconds)
        {
            if (seconds == 1800)  return "30 mins";
            if (seconds == 3600)  return "1 hour";
            if (seconds == 7200)  return "2 hours";
            if (seconds == 10800) return "3 hours";
            if (seconds == 14400) return "4 hours";
            if (seconds == 21600) return "6 hours";
            // Only values with no matching preset get here. Zero or negative means blocked. Any
            // other value falls through to a raw form, e.g. 5400 gives "5400 sec".
            if (seconds <= 0)     return "Blocked";
            return seconds + " sec";
        }

        // "Apply to" target expansion. Matches the day strings stored on
        // AppUserDurationLimit (uppercase English names). Culture invariant.
        private static string[] ResolveWeekdaysFor(int applyIdx) => applyIdx switch
        {
            1 => new[] { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY" },
            2 => new[] { "SATURDAY", "SUNDAY" },
            _ => new[] { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY", "SUNDAY" },
        };
    }
}
