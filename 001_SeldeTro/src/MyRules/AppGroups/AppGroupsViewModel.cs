/*
 * Builds the row list for choosing which programs and usage categories belong to one user's app
 * group, mixing local programs with today's summed usage, executables seen on the user's other PCs
 * or already in the group, and category rows. Reload reads shared static lists and reuses row
 * objects kept in three dictionaries, keyed by app id, executable name and category name, so each
 * row keeps a single PropertyChanged subscription across refreshes. The sort, show and search
 * setters and ToggleHidden only re-filter those cached rows, while Reload rebuilds them from
 * current data. Ticking a row updates the status line, and CollectSelectedMembers turns the ticked
 * rows back into member strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using SeldeTro.MyRules.Categories;
using SeldeTro.MyRules.Common;

namespace SeldeTro.MyRules.AppGroups
{
    /// <summary>
    /// Backs the app-group picker: local programs, programs seen on the user's other PCs and
    /// usage categories, each with today's usage, plus search / sort / show filters and a
    /// per-user hidden list.
    /// </summary>
    public sealed class AppGroupsViewModel : ObservableObject
    {
        /// <summary>
        /// Invariant keys that FilterAndSort and MakeComparer compare against; the public choice
        /// lists are copies, so the first entries become the defaults.
        /// </summary>
        private static readonly string[] SortOptionsList;
        private static readonly string[] ShowOptionsList;

        public static string ShowAllSentinel;
        public static string ShowGroupedSentinel;
        public static string ShowUngroupedSentinel;
        public static string ShowHiddenSentinel;
        public static string SortUsage;
        public static string SortName;

        private const string CategoryPrefix = "@cat:";
        /// <summary>
        /// Shared negative ids for rows with no local app; every row of a kind carries the same
        /// value, so these rows are cached by exe or name instead of by id.
        /// </summary>
        private const int RemoteRowAppId = -2;
        private const int CategoryRowAppId = -1;
        /// <summary>
        /// Passed to the other-PC fetch and shown in the remote rows' usage text.
        /// </summary>
        private const int RemoteLookbackDays = 14;
        private const int IconSize = 28;

        private readonly User _user;
        /// <summary>
        /// Null until the background fetch returns a non-empty list; until then AddRemoteRows adds
        /// only group-only members.
        /// </summary>
        private List<RemoteActivityData.RemoteApp> _remoteApps;
        /// <summary>
        /// Set before the fetch runs, so at most one fetch starts per instance, even if it fails or
        /// returns nothing.
        /// </summary>
        private bool _remoteFetchStarted;
        private string _statusText;
        private string _selectedSort;
        private string _selectedShow;
        private readonly Dictionary<int, AppGroupRowVm> _rowsByAppId = new Dictionary<int, AppGroupRowVm>();
        private readonly Dictionary<string, AppGroupRowVm> _categoryRowsByName = new Dictionary<string, AppGroupRowVm>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, AppGroupRowVm> _remoteRowsByExe = new Dictionary<string, AppGroupRowVm>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// App ids the user chose to hide; loaded per user in the constructor and saved on every
        /// toggle.
        /// </summary>
        private HashSet<int> _hiddenIds = new HashSet<int>();
        private string _searchText = "";

        static AppGroupsViewModel()
        {
            ShowAllSentinel = "";
            ShowGroupedSentinel = "";
            ShowUngroupedSentinel = "";
            ShowHiddenSentinel = "";
            SortUsage = "";
            SortName = "";
            SortOptionsList = new[] { "Usage", "Name" };
            ShowOptionsList = new[] { "All", "Grouped", "Ungrouped", "Hidden" };
        }

        public AppGroupsViewModel(User user)
        {
            _user = user;
            Rows = new ObservableCollection<AppGroupRowVm>();
            SortChoices = new List<string>(SortOptionsList);
            ShowChoices = new List<string>(ShowOptionsList);
            _selectedSort = SortChoices[0];
            _selectedShow = ShowChoices[0];
            // Without a user the hidden set stays empty, and ToggleHidden later saves it under id
            // -1.
            if (_user != null) _hiddenIds = HiddenAppGroupsStore.Load(_user.Id);
        }

        /// <summary>
        /// Localized sort texts by position: index 0 is usage, index 1 is name; SelectedSortLabel
        /// maps between them and the invariant keys.
        /// </summary>
        public List<string> SortLabels { get; } = new List<string>
        {
            L.Get("Sort_MostTimeToday"),
            L.Get("Sort_NameAZ")
        };

        public ObservableCollection<AppGroupRowVm> Rows { get; }

        public List<string> SortChoices { get; }

        public List<string> ShowChoices { get; }

        public string SelectedSortLabel
        {
            // Any key other than "Name" shows the usage label.
            get => string.Equals(_selectedSort, "Name", StringComparison.OrdinalIgnoreCase) ? SortLabels[1] : SortLabels[0];
            set
            {
                // Null is ignored; any text other than the name label maps to "Usage".
                if (value != null) SelectedSort = value == SortLabels[1] ? "Name" : "Usage";
            }
        }

        public string StatusText
        {
            get => _statusText;
            set => Set(ref _statusText, value, nameof(StatusText));
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                // Re-filters only when Set reports a change, so assigning the same text does not
                // rebuild Rows.
                if (Set(ref _searchText, value, nameof(SearchText))) ApplyFilterAndSort();
            }
        }

        public string SelectedSort
        {
            get => _selectedSort;
            set
            {
                if (Set(ref _selectedSort, value, nameof(SelectedSort)))
                {
                    // The label is derived from the key, so bindings to it must be told
                    // separately.
                    Raise(nameof(SelectedSortLabel));
                    ApplyFilterAndSort();
                }
            }
        }

        public string SelectedShow
        {
            get => _selectedShow;
            set
            {
                if (Set(ref _selectedShow, value, nameof(SelectedShow))) ApplyFilterAndSort();
            }
        }

        public void Reload()
        {
            // Used as the key for both the group lookup and the usage filters below, so no user
            // means entries stored under -1 are read.
            int userId = _user?.Id ?? -1;
            bool remoteUser = RemoteTodayUsage.AppliesTo(_user);
            if (remoteUser)
            {
                // Reload is handed to EnsureFresh as a callback, and the other-PC app list is
                // requested once through EnsureRemoteApps.
                RemoteTodayUsage.EnsureFresh(_user, Reload);
                EnsureRemoteApps();
            }

            List<NewRunningApp> localApps = staticClassApplication.liRunApps ?? new List<NewRunningApp>();
            List<RunningAppListForCombined> combined = staticClassApplication.liRunningAppListForCombineds ?? new List<RunningAppListForCombined>();

            RunningAppListForCombined userGroup = null;
            // Only the first combined entry for this user is used as the group.
            for (int i = 0; i < combined.Count; i++)
            {
                if (combined[i].UserId == userId)
                {
                    userGroup = combined[i];
                    break;
                }
            }

            var inGroupSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Members are semicolon-separated and trimmed, e.g. "a.exe; b.exe;;" gives a.exe and
            // b.exe; empty parts are dropped.
            if (userGroup != null && !string.IsNullOrEmpty(userGroup.exenameCsv))
            {
                foreach (string part in userGroup.exenameCsv.Split(';', StringSplitOptions.None))
                {
                    string member = part?.Trim();
                    if (!string.IsNullOrEmpty(member)) inGroupSet.Add(member);
                }
            }

            // Only entries dated on today's local date count, and several entries for one app are
            // summed, e.g. 600 and 900 seconds give 1500.
            DateTime today = DateTime.Now.Date;
            var secondsByAppId = new Dictionary<int, int>();
            List<AppUserCurrentUsageDayWise> usages = staticClassApplication.liAppUserCurrentUsageDayWises ?? new List<AppUserCurrentUsageDayWise>();
            for (int i = 0; i < usages.Count; i++)
            {
                AppUserCurrentUsageDayWise usage = usages[i];
                if (usage.UserId != userId || usage.DtTimestamp.Date != today) continue;
                secondsByAppId.TryGetValue(usage.AppId, out int sum);
                secondsByAppId[usage.AppId] = sum + usage.DurationInSecUsage;
            }

            var seenIds = new HashSet<int>();
            var all = new List<AppGroupRowVm>(localApps.Count);
            for (int i = 0; i < localApps.Count; i++)
            {
                NewRunningApp app = localApps[i];
                // Skipped apps are not added to seenIds, so a cached row for that id is dropped as
                // stale below.
                if (WebsiteUrlMatcher.IsHiddenFromAppGroupsView(app?.exename)) continue;

                seenIds.Add(app.Id);
                // Reusing the cached row keeps one subscription per row; all its fields, IsInGroup
                // included, are overwritten below from current data.
                if (!_rowsByAppId.TryGetValue(app.Id, out AppGroupRowVm row))
                {
                    row = new AppGroupRowVm { AppId = app.Id };
                    _rowsByAppId[app.Id] = row;
                    row.PropertyChanged += OnRowPropertyChanged;
                }

                int seconds = secondsByAppId.TryGetValue(app.Id, out int localSeconds) ? localSeconds : 0;
                row.ExeName = app.exename;
                row.AppName = frmRunningApps.ToDisplayName(app.exename);
                if (remoteUser)
                {
                    // Time from the user's other PCs is added only when it is positive.
                    int remoteSeconds = RemoteTodayUsage.SecondsFor(_user, app, row.AppName);
                    if (remoteSeconds > 0) seconds += remoteSeconds;
                }
                row.IconSource = WpfIconHelper.ResolveAppIcon(app, row.AppName, IconSize);
                var chip = WebsiteUrlMatcher.GetKindChipInfo(WebsiteUrlMatcher.ClassifyAppKind(app));
                row.KindGlyph = chip.Item1;
                row.KindLabel = chip.Item2;
                row.KindTooltip = chip.Item3;
                row.TodayUsageSeconds = seconds;
                row.UsageText = seconds <= 0
                    ? L.Get("AppGroups_NotUsedToday")
                    : L.Get("AppGroups_UsedToday", new object[] { FormatTime(seconds) });
                // A null exe name looks up the empty string, which is never in the set because
                // empty parts were skipped.
                row.IsInGroup = inGroupSet.Contains(app.exename ?? "");
                row.IsHidden = _hiddenIds.Contains(app.Id);
                all.Add(row);
            }

            // Ids are gathered first because the dictionary cannot be changed while its keys are
            // enumerated.
            var staleIds = new List<int>();
            foreach (int id in _rowsByAppId.Keys)
            {
                if (!seenIds.Contains(id)) staleIds.Add(id);
            }
            foreach (int id in staleIds) _rowsByAppId.Remove(id);

            // Remote rows need the local list to drop executables already shown locally; local,
            // remote and category rows are then filtered together.
            AddRemoteRows(all, inGroupSet, localApps, remoteUser);
            AddCategoryRows(all, inGroupSet, userId, today, remoteUser);

            // Rows is rebuilt in full rather than patched, so its order always matches the current
            // sort.
            Rows.Clear();
            foreach (AppGroupRowVm row in FilterAndSort(all)) Rows.Add(row);
            UpdateStatus();
        }

        private void OnRowPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the tick state feeds the status line, so other property changes are ignored.
            if (e.PropertyName == "IsInGroup") UpdateStatus();
        }

        private void EnsureRemoteApps()
        {
            if (_remoteFetchStarted || _user == null) return;
            _remoteFetchStarted = true;
            // The caller's context is captured so Reload can be posted back to it; with no context
            // the list is still stored and appears at the next Reload.
            SynchronizationContext ctx = SynchronizationContext.Current;
            User user = _user;
            Task.Run(async () =>
            {
                List<RemoteActivityData.RemoteApp> apps = null;
                try
                {
                    apps = await RemoteActivityData.OtherPcAppsAsync(user, RemoteLookbackDays);
                }
                catch (Exception ex)
                {
                    staticClassApplication.logger?.Warn("AppGroups other-PC apps: " + ex.Message);
                }
                // A failed or empty fetch leaves _remoteApps untouched, and the flag stays set, so
                // it is not retried.
                if (apps == null || apps.Count == 0) return;
                _remoteApps = apps;
                ctx?.Post(_ =>
                {
                    try
                    {
                        Reload();
                    }
                    catch
                    {
                    }
                }, null);
            });
        }

        /// <summary>
        /// Adds one row per executable that is not local: remote apps first, then group members
        /// found nowhere else, reusing cached rows and dropping those no longer listed.
        /// </summary>
        private void AddRemoteRows(List<AppGroupRowVm> all, HashSet<string> inGroupSet, List<NewRunningApp> localApps, bool remoteUser)
        {
            var localExes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var localNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (NewRunningApp app in localApps)
            {
                if (string.IsNullOrEmpty(app?.exename)) continue;
                localExes.Add(app.exename);
                localNames.Add(frmRunningApps.ToDisplayName(app.exename) ?? "");
            }

            var candidates = new List<(string Exe, string Name, long Seconds)>();
            if (remoteUser && _remoteApps != null)
            {
                foreach (RemoteActivityData.RemoteApp remote in _remoteApps)
                {
                    // A remote app is dropped when its exe is blank, matches a local exe, has the
                    // same display name as a local app, or is hidden from this view.
                    if (string.IsNullOrWhiteSpace(remote.Exe) || localExes.Contains(remote.Exe)) continue;
                    if (localNames.Contains(remote.DisplayName ?? "") || WebsiteUrlMatcher.IsHiddenFromAppGroupsView(remote.Exe)) continue;
                    candidates.Add((remote.Exe, string.IsNullOrEmpty(remote.DisplayName) ? remote.Exe : remote.DisplayName, remote.Seconds));
                }
            }

            // Group members that are neither local nor reported remotely still get a row so they can be unticked.
            foreach (string member in inGroupSet)
            {
                // Category members and local executables already have rows elsewhere.
                if (member.StartsWith(CategoryPrefix, StringComparison.OrdinalIgnoreCase) || localExes.Contains(member)) continue;
                bool listed = false;
                foreach (var candidate in candidates)
                {
                    if (string.Equals(candidate.Exe, member, StringComparison.OrdinalIgnoreCase))
                    {
                        listed = true;
                        break;
                    }
                }
                // A member such as old.exe that is neither local nor remote gets a zero-second
                // candidate, so its row shows the not-seen text and can still be unticked.
                if (!listed) candidates.Add((member, frmRunningApps.ToDisplayName(member) ?? member, 0L));
            }

            var shownExes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var candidate in candidates)
            {
                // The first candidate for an exe wins; remote apps come before group-only members,
                // so their seconds are kept.
                if (!shownExes.Add(candidate.Exe)) continue;
                if (!_remoteRowsByExe.TryGetValue(candidate.Exe, out AppGroupRowVm row))
                {
                    row = new AppGroupRowVm
                    {
                        AppId = RemoteRowAppId,
                        IsRemoteOnly = true,
                        ExeName = candidate.Exe,
                        KindGlyph = "🖥",
                        KindLabel = L.Get("AppGroups_Kind_OtherPc"),
                        KindTooltip = L.Get("AppGroups_Kind_OtherPc_Tip")
                    };
                    _remoteRowsByExe[candidate.Exe] = row;
                    row.PropertyChanged += OnRowPropertyChanged;
                }
                row.AppName = candidate.Name;
                // Remote rows always get an icon built from the name, since no local app exists to
                // resolve one from.
                row.IconSource = WpfIconHelper.BuildFallback(candidate.Name, IconSize);
                // Remote seconds cover the lookback period, not today, so the row's usage stays
                // zero for sorting and the status total; the count is clamped before formatting.
                row.TodayUsageSeconds = 0;
                row.UsageText = candidate.Seconds > 0
                    ? L.Get("AppGroups_RemoteSeen", new object[] { FormatTime((int)Math.Min(int.MaxValue, candidate.Seconds)), RemoteLookbackDays })
                    : L.Get("AppGroups_RemoteNotSeen");
                row.IsInGroup = inGroupSet.Contains(candidate.Exe);
                all.Add(row);
            }

            // Same two-step removal as for local ids, dropping rows for executables not shown this
            // time.
            var staleExes = new List<string>();
            foreach (string exe in _remoteRowsByExe.Keys)
            {
                if (!shownExes.Contains(exe)) staleExes.Add(exe);
            }
            foreach (string exe in staleExes) _remoteRowsByExe.Remove(exe);
        }

        /// <summary>
        /// Returns exe and name pairs for ticked remote rows, using the exe when the name is null.
        /// </summary>
        public List<(string, string)> CollectRemoteOnlySelected()
        {
            var selected = new List<(string, string)>();
            foreach (AppGroupRowVm row in _remoteRowsByExe.Values)
            {
                if (row.IsInGroup && !string.IsNullOrWhiteSpace(row.ExeName))
                    selected.Add((row.ExeName, row.AppName ?? row.ExeName));
            }
            return selected;
        }

        /// <summary>
        /// Sums today's seconds per category name case-insensitively, adds remote category time
        /// when positive, and keeps one cached row per known category.
        /// </summary>
        private void AddCategoryRows(List<AppGroupRowVm> all, HashSet<string> inGroupSet, int userId, DateTime today, bool remoteUser)
        {
            var secondsByCategory = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (CategoryDailyUsage usage in staticClassApplication.liCategoryDailyUsages ?? new List<CategoryDailyUsage>())
            {
                if (usage.UserId != userId || string.IsNullOrEmpty(usage.CategoryName)) continue;
                if (usage.DtTimestamp.Date != today) continue;
                secondsByCategory.TryGetValue(usage.CategoryName, out int sum);
                secondsByCategory[usage.CategoryName] = sum + usage.DurationInSecUsage;
            }

            foreach (string category in CategoriesViewModel.GetAllCategoryNames())
            {
                if (!_categoryRowsByName.TryGetValue(category, out AppGroupRowVm row))
                {
                    row = new AppGroupRowVm
                    {
                        AppId = CategoryRowAppId,
                        IsCategory = true,
                        CategoryEmoji = CategoriesViewModel.GetEmojiForCategory(category),
                        AppName = category,
                        ExeName = null,
                        KindGlyph = "🌐",
                        KindLabel = L.Get("AppGroups_Kind_Category"),
                        KindTooltip = L.Get("AppGroups_Kind_Category_Tip")
                    };
                    _categoryRowsByName[category] = row;
                    row.PropertyChanged += OnRowPropertyChanged;
                }

                int seconds = secondsByCategory.TryGetValue(category, out int localSeconds) ? localSeconds : 0;
                if (remoteUser)
                {
                    int remoteSeconds = RemoteTodayUsage.CategorySecondsFor(_user, category);
                    if (remoteSeconds > 0) seconds += remoteSeconds;
                }
                row.TodayUsageSeconds = seconds;
                row.UsageText = seconds <= 0
                    ? L.Get("AppGroups_NotUsedToday")
                    : L.Get("AppGroups_UsedToday", new object[] { FormatTime(seconds) });
                // Category membership is stored with the prefix, so the lookup adds it to the
                // name.
                row.IsInGroup = inGroupSet.Contains(CategoryPrefix + category);
                all.Add(row);
            }
        }

        /// <summary>
        /// Re-filters the cached rows without re-reading usage or group data.
        /// </summary>
        private void ApplyFilterAndSort()
        {
            var all = new List<AppGroupRowVm>(_rowsByAppId.Values);
            all.AddRange(_remoteRowsByExe.Values);
            all.AddRange(_categoryRowsByName.Values);
            Rows.Clear();
            foreach (AppGroupRowVm row in FilterAndSort(all)) Rows.Add(row);
        }

        private IEnumerable<AppGroupRowVm> FilterAndSort(List<AppGroupRowVm> all)
        {
            // A null selection, or any value other than the three named ones, behaves as All.
            string show = _selectedShow ?? "All";
            bool showHidden = string.Equals(show, "Hidden", StringComparison.OrdinalIgnoreCase);
            bool showGrouped = string.Equals(show, "Grouped", StringComparison.OrdinalIgnoreCase);
            bool showUngrouped = string.Equals(show, "Ungrouped", StringComparison.OrdinalIgnoreCase);
            string search = (_searchText ?? "").Trim();

            var result = new List<AppGroupRowVm>(all.Count);
            for (int i = 0; i < all.Count; i++)
            {
                AppGroupRowVm row = all[i];
                // In the Hidden view only hidden rows pass; in every other view hidden rows are
                // removed before the grouped and ungrouped tests.
                bool hidden = _hiddenIds.Contains(row.AppId);
                if (showHidden)
                {
                    if (!hidden) continue;
                }
                else if (hidden || (showGrouped && !row.IsInGroup) || (showUngrouped && row.IsInGroup))
                {
                    continue;
                }

                // Search is a case-insensitive substring match on the name or the exe; category
                // rows have no exe, so only their name is searched.
                if (search.Length != 0
                    && (row.AppName ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) < 0
                    && (row.ExeName ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    continue;
                }
                result.Add(row);
            }

            // Ticked rows are pinned to the top only in the All view.
            bool pinGroupedFirst = !showHidden && !showGrouped && !showUngrouped;
            result.Sort(MakeComparer(_selectedSort, pinGroupedFirst));
            return result;
        }

        /// <summary>
        /// Flips the hidden state of a local app row, saves the whole set for the user and
        /// re-filters; remote and category rows cannot be hidden.
        /// </summary>
        public void ToggleHidden(AppGroupRowVm vm)
        {
            if (vm == null || vm.IsRemoteOnly || vm.IsCategory) return;
            if (_hiddenIds.Contains(vm.AppId))
            {
                _hiddenIds.Remove(vm.AppId);
                vm.IsHidden = false;
            }
            else
            {
                _hiddenIds.Add(vm.AppId);
                vm.IsHidden = true;
            }
            HiddenAppGroupsStore.Save(_user?.Id ?? -1, _hiddenIds);
            ApplyFilterAndSort();
        }

        /// <summary>
        /// Orders rows by ticked first (when pinned), categories before apps, then name A to Z or
        /// today's usage high to low with the name as tie-break; e.g. in All view a ticked app with
        /// 0s comes before an unticked one with 3600s.
        /// </summary>
        private static Comparison<AppGroupRowVm> MakeComparer(string sortMode, bool pinGroupedFirst)
        {
            return (a, b) =>
            {
                if (pinGroupedFirst)
                {
                    // Comparing b to a puts true before false.
                    int grouped = (b.IsInGroup ? 1 : 0).CompareTo(a.IsInGroup ? 1 : 0);
                    if (grouped != 0) return grouped;
                }
                int category = (b.IsCategory ? 1 : 0).CompareTo(a.IsCategory ? 1 : 0);
                if (category != 0) return category;
                if (string.Equals(sortMode, "Name", StringComparison.OrdinalIgnoreCase))
                    return string.Compare(a.AppName ?? "", b.AppName ?? "", StringComparison.OrdinalIgnoreCase);
                int usage = b.TodayUsageSeconds.CompareTo(a.TodayUsageSeconds);
                if (usage == 0)
                    return string.Compare(a.AppName ?? "", b.AppName ?? "", StringComparison.OrdinalIgnoreCase);
                return usage;
            };
        }

        /// <summary>
        /// Returns ticked local exes, then remote exes, then prefixed categories, skipping blanks
        /// and case-insensitive duplicates across all three.
        /// </summary>
        public IList<string> CollectSelectedMembers()
        {
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var members = new List<string>();
            foreach (AppGroupRowVm row in _rowsByAppId.Values)
            {
                if (!row.IsInGroup) continue;
                string exe = row.ExeName;
                if (!string.IsNullOrWhiteSpace(exe) && seen.Add(exe)) members.Add(exe);
            }
            foreach (AppGroupRowVm row in _remoteRowsByExe.Values)
            {
                if (!row.IsInGroup) continue;
                string exe = row.ExeName;
                if (!string.IsNullOrWhiteSpace(exe) && seen.Add(exe)) members.Add(exe);
            }
            foreach (AppGroupRowVm row in _categoryRowsByName.Values)
            {
                if (!row.IsInGroup || string.IsNullOrWhiteSpace(row.AppName)) continue;
                string key = CategoryPrefix + row.AppName;
                if (seen.Add(key)) members.Add(key);
            }
            return members;
        }

        /// <summary>
        /// Counts ticked rows of every kind but sums time only from local and category rows; e.g.
        /// ticked local rows with 600s and 1200s plus one remote row give a count of 3 and 30m.
        /// </summary>
        private void UpdateStatus()
        {
            int count = 0;
            int seconds = 0;
            foreach (AppGroupRowVm row in _rowsByAppId.Values)
            {
                if (!row.IsInGroup) continue;
                count++;
                seconds += row.TodayUsageSeconds;
            }
            foreach (AppGroupRowVm row in _categoryRowsByName.Values)
            {
                if (!row.IsInGroup) continue;
                count++;
                seconds += row.TodayUsageSeconds;
            }
            foreach (AppGroupRowVm row in _remoteRowsByExe.Values)
            {
                if (row.IsInGroup) count++;
            }

            string status;
            if (count == 0)
                status = L.Get("AppGroups_Status_None");
            else if (count == 1)
                status = L.Get("AppGroups_Status_One", new object[] { FormatTime(seconds) });
            else
                status = L.Get("AppGroups_Status_Many", new object[] { count, FormatTime(seconds) });
            StatusText = status;
        }

        /// <summary>
        /// Whole hours and remaining minutes, dropping leftover seconds: 3725 gives "1h 2m", 3600
        /// gives "1h", 59 gives "0m".
        /// </summary>
        private static string FormatTime(int seconds)
        {
            if (seconds <= 0) return "0m";
            int hours = seconds / 3600;
            int minutes = seconds % 3600 / 60;
            if (hours > 0 && minutes > 0) return $"{hours}h {minutes}m";
            if (hours > 0) return $"{hours}h";
            return $"{minutes}m";
        }
    }
}
