/*
 * Builds the executables page: Reload gathers the tracked executables and the current user's limit
 * and usage rows from shared static lists. It turns each executable into a row holding today's
 * seconds used, today's limit, last-seen time, weekly schedule text and allowance text. It then
 * filters the rows by hidden state, segment and search text, sorts them and pushes the result into
 * Cards. Card objects are cached by executable id and refreshed in place, so a card that survives
 * a reload stays the same object. Changing the search text, the sort choice, the show-hidden flag
 * or a card's hidden state calls Reload, and each reload also recomputes the header subtitle;
 * hidden ids are loaded from HiddenAppsStore once at construction and written back after each
 * toggle.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.MyRules.Common;
using OrgPolicy = SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.MyRules.AppLimits
{
    /// <summary>
    /// View-model for the executables page - a grid of cards, one per tracked
    /// executable. It owns the card collection, the per-executable card cache
    /// (so a card object is reused across reloads), the filter/sort choice,
    /// the search text and the set of hidden cards.
    /// </summary>
    public sealed class AppLimitsViewModel : ObservableObject
    {
        /// <summary>
        /// Cleared and refilled on each Reload, so bindings see a reset followed by one add per
        /// visible card.
        /// </summary>
        public ObservableCollection<AppLimitCardVm> Cards { get; }

        public static string ShowHiddenSentinel = "Show hidden cards";
        public static string AllSentinel = "All";
        public static string ApplicationsSentinel = "Applications";
        public static string WebsitesSentinel = "Websites";
        public static string TrackersSentinel = "Trackers";
        public static string LeastTimeLeftSentinel = "With limits — least time left";

        /// <summary>
        /// The order here is the order in the picker, and the first entry, All, is the initial
        /// selection. The two entries without a named field are matched by their literal text in
        /// MakeComparer, so editing one string without the other makes that choice fall back to the
        /// usage-descending order.
        /// </summary>
        private static readonly string[] SortOptions =
        {
            AllSentinel,
            LeastTimeLeftSentinel,
            ApplicationsSentinel,
            WebsitesSentinel,
            TrackersSentinel,
            "Recently observed",
            "Alphabetical (A → Z)",
            ShowHiddenSentinel
        };

        private readonly User _user;
        /// <summary>
        /// Keyed by executable id. An entry stays after its card is filtered out, so the same card
        /// object comes back when the row reappears, and ApplyState overwrites its values.
        /// </summary>
        private readonly Dictionary<int, AppLimitCardVm> _cardsByAppId = new();
        private string _subtitleText;
        private string _selectedSort;
        private bool _showHidden;
        /// <summary>
        /// Ids of cards the user hid; empty until the constructor loads it, and left empty when
        /// there is no user.
        /// </summary>
        private HashSet<int> _hiddenIds = new();
        private string _searchText = "";

        public AppLimitsViewModel(User user)
        {
            _user = user;
            Cards = new ObservableCollection<AppLimitCardVm>();
            SortChoices = new List<string>(SortOptions);
            _selectedSort = SortChoices[0];
            // Without a user nothing is loaded, and later saves from ToggleHidden go to the file
            // for id -1.
            if (_user != null)
                _hiddenIds = HiddenAppsStore.Load(_user.Id);
        }

        public List<string> SortChoices { get; }

        public string SubtitleText
        {
            get => _subtitleText;
            set => Set(ref _subtitleText, value);
        }

        // Full-text filter across executable name, custom name and display name.
        public string SearchText
        {
            get => _searchText;
            set
            {
                // Set returns true only when the value changed, so assigning the same text does
                // not reload; every keystroke that changes the text rebuilds the whole card list.
                if (Set(ref _searchText, value)) Reload();
            }
        }

        public string SelectedSort
        {
            get => _selectedSort;
            set
            {
                if (Set(ref _selectedSort, value))
                    Reload();
            }
        }

        public bool ShowHidden
        {
            get => _showHidden;
            set
            {
                if (Set(ref _showHidden, value))
                    Reload();
            }
        }

        public int HiddenCount => _hiddenIds.Count;

        /// <summary>
        /// Flips the card's id in or out of the hidden set and updates the card flag at once. It
        /// then persists the whole set and reloads, so the card leaves or joins the current view.
        /// </summary>
        public void ToggleHidden(AppLimitCardVm vm)
        {
            if (vm == null) return;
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
            HiddenAppsStore.Save(_user?.Id ?? -1, _hiddenIds);
            Raise(nameof(HiddenCount));
            Reload();  // applies the hidden filter, re-sorts and re-labels
        }

        /// <summary>
        /// Rebuilds the cards from the lists held by staticClassApplication.
        /// </summary>
        public void Reload()
        {
            // Make sure built-in website/tracker rows exist.
            WebsiteUrlMatcher.EnsureBuiltInSiteSeeds();

            // Without a user, -1 is used as the id, so only limit and usage rows stored with
            // UserId -1 are picked up.
            var userId = _user?.Id ?? -1;

            // Usage recorded on other devices is added to the numbers below.
            bool remoteOn = OrgPolicy.RemoteTodayUsage.AppliesTo(_user);
            if (remoteOn)
                OrgPolicy.RemoteTodayUsage.EnsureFresh(_user, Reload);

            // Each shared list may be null; it is then treated as empty, so with no executables
            // the page renders no cards and the "no apps tracked yet" subtitle.
            var apps = staticClassApplication.liRunApps
                       ?? new List<NewRunningApp>();
            var limits = staticClassApplication.liAppUserDurationLimits
                         ?? new List<AppUserDurationLimit>();
            var allUsages = staticClassApplication.liAppUserCurrentUsageDayWises
                            ?? new List<AppUserCurrentUsageDayWise>();

            // Narrowed to the current user once here, so the per-executable loops below only scan
            // that user's rows.
            var userLimits = new List<AppUserDurationLimit>();
            for (var i = 0; i < limits.Count; i++)
                if (limits[i].UserId == userId) userLimits.Add(limits[i]);

            var usages = new List<AppUserCurrentUsageDayWise>();
            for (var i = 0; i < allUsages.Count; i++)
                if (allUsages[i].UserId == userId) usages.Add(allUsages[i]);

            // DayOfWeek.ToString gives the enum name regardless of culture, e.g. MONDAY after
            // upper-casing, which is the form each Weekday value is compared against below.
            var todayKey = DateTime.Now.DayOfWeek.ToString().ToUpperInvariant();
            var today = DateTime.Now.Date;
            // localStart is the earliest usage time today, or the current moment when there is
            // none. Example: with no local rows yet and remote data present, localStart is now,
            // which falls within the last minute, so the day is taken to start at midnight
            // instead; otherwise a first local row at 09:10 keeps 09:10.
            var localStart = ResolveTrackingStartedToday(usages, today);
            // With remote data present and local tracking only just started,
            // the day counts from midnight.
            var trackingStartedToday = remoteOn && OrgPolicy.RemoteTodayUsage.HasData(_user)
                && localStart > DateTime.Now.AddMinutes(-1)
                ? today
                : localStart;

            var filtered = new List<RowData>(apps.Count);
            for (var i = 0; i < apps.Count; i++)
            {
                var app = apps[i];
                // Executables that the matcher marks as hidden from this view get no row at all,
                // but they still count in the total used by the subtitle.
                if (WebsiteUrlMatcher.IsHiddenFromAppLimitsView(app?.exename))
                    continue;

                // Only the row for today's weekday decides today's limit; if there are duplicates,
                // the first match wins.
                AppUserDurationLimit entry = null;
                for (var j = 0; j < userLimits.Count; j++)
                {
                    var l = userLimits[j];
                    if (l.AppId == app.Id && l.Weekday == todayKey)
                    {
                        entry = l;
                        break;
                    }
                }

                // Today's usage sums only rows dated today, while the last-seen time takes the
                // latest row on any day; it stays DateTime.MinValue for an executable never
                // recorded.
                var todayUsage = 0;
                var lastSeen = DateTime.MinValue;
                for (var j = 0; j < usages.Count; j++)
                {
                    var u = usages[j];
                    if (u.AppId != app.Id) continue;
                    if (u.DtTimestamp.Date == today)
                        todayUsage += u.DurationInSecUsage;
                    if (u.DtTimestamp > lastSeen)
                        lastSeen = u.DtTimestamp;
                }

                // A limit counts only when today's row exists with non-empty text other than "No
                // limit". "Blocked" is a limit with zero allowed seconds; for any other text the
                // allowed seconds come from the row, with negatives clamped to 0, so a row with 0
                // seconds has a limit but no numeric allowance.
                bool hasLimit = entry != null
                                && !string.IsNullOrEmpty(entry.DurationSelectedText)
                                && entry.DurationSelectedText != "No limit";
                bool isBlocked = hasLimit
                                 && string.Equals(entry.DurationSelectedText,
                                     "Blocked", StringComparison.OrdinalIgnoreCase);
                int limitSec = hasLimit && !isBlocked
                    ? Math.Max(0, entry.DurationInSecAllowed)
                    : 0;

                // The fallback to an empty string keeps DisplayName non-null for search and
                // sorting.
                string displayName = frmRunningApps.ToDisplayName(app.exename) ?? "";

                // Add today's usage recorded on other devices.
                if (remoteOn)
                {
                    // Remote seconds are added only when positive, and only then can the remote
                    // last-seen time move LastSeen forward.
                    var unified = OrgPolicy.RemoteTodayUsage.SecondsFor(_user, app, displayName);
                    if (unified > 0)
                    {
                        todayUsage += unified;
                        var seen = OrgPolicy.RemoteTodayUsage.LastSeenFor(_user, displayName, app);
                        if (seen > lastSeen) lastSeen = seen;
                    }
                }

                // All of this executable's rows across the week, used for the schedule text and
                // for HasAnyLimit.
                var appLimits = new List<AppUserDurationLimit>();
                for (var j = 0; j < userLimits.Count; j++)
                    if (userLimits[j].AppId == app.Id) appLimits.Add(userLimits[j]);

                var schedule = BuildScheduleSummary(appLimits);

                // True when any weekday carries a limit, so the least-time-left choice keeps an
                // executable limited on other days even when today is unlimited.
                bool hasAnyLimit = false;
                for (var j = 0; j < appLimits.Count; j++)
                {
                    var text = appLimits[j].DurationSelectedText;
                    if (!string.IsNullOrEmpty(text)
                        && !string.Equals(text, "No limit", StringComparison.OrdinalIgnoreCase))
                    {
                        hasAnyLimit = true;
                        break;
                    }
                }

                // The row carries everything computed so far, so the filters, comparer and card
                // update below never read the shared lists again.
                filtered.Add(new RowData
                {
                    App = app,
                    DisplayName = displayName,
                    TodayUsage = todayUsage,
                    HasLimit = hasLimit,
                    IsBlocked = isBlocked,
                    LimitSec = limitSec,
                    LastSeen = lastSeen,
                    Schedule = schedule,
                    HasAnyLimit = hasAnyLimit,
                    AllowanceText = AccessRequestService.AllowanceLabel(app.exename, _user?.Id ?? -1)
                });
            }

            // Hidden mode is chosen by the SelectedSort value. With the hidden-cards choice only
            // hidden ids remain; under any other choice hidden ids are removed, and the copy is
            // skipped when nothing is hidden.
            var hiddenMode = _selectedSort == ShowHiddenSentinel;
            if (hiddenMode)
            {
                var hiddenOnly = new List<RowData>(filtered.Count);
                for (var i = 0; i < filtered.Count; i++)
                    if (_hiddenIds.Contains(filtered[i].App.Id)) hiddenOnly.Add(filtered[i]);
                filtered = hiddenOnly;
            }
            else if (_hiddenIds.Count > 0)
            {
                var visible = new List<RowData>(filtered.Count);
                for (var i = 0; i < filtered.Count; i++)
                    if (!_hiddenIds.Contains(filtered[i].App.Id)) visible.Add(filtered[i]);
                filtered = visible;
            }

            // Enum names of the segment kinds, compared case-insensitively with each executable's
            // appOrUrlOrDomain string.
            var urlSeg = AppOrUrlOrDomain.URL.ToString();
            var appSeg = AppOrUrlOrDomain.APP.ToString();

            // Keeps rows whose segment is empty or APP, minus trackers and built-in websites, so a
            // built-in website stored as APP appears under Websites instead.
            if (_selectedSort == ApplicationsSentinel)
            {
                var kept = new List<RowData>(filtered.Count);
                for (var i = 0; i < filtered.Count; i++)
                {
                    var row = filtered[i];
                    var seg = row.App?.appOrUrlOrDomain;
                    if ((string.IsNullOrEmpty(seg)
                         || string.Equals(seg, appSeg, StringComparison.OrdinalIgnoreCase))
                        && !WebsiteUrlMatcher.IsTrackerExename(row.App?.exename)
                        && !WebsiteUrlMatcher.IsBuiltInWebsiteExename(row.App?.exename))
                    {
                        kept.Add(row);
                    }
                }
                filtered = kept;
            }
            else if (_selectedSort == WebsitesSentinel)
            {
                // Websites: rows that are URL-kind or built-in websites.
                var kept = new List<RowData>(filtered.Count);
                for (var i = 0; i < filtered.Count; i++)
                {
                    var row = filtered[i];
                    var isUrlSeg = string.Equals(row.App?.appOrUrlOrDomain, urlSeg,
                                      StringComparison.OrdinalIgnoreCase);
                    // A built-in website is kept even when its segment is not URL.
                    if (!isUrlSeg
                        && !WebsiteUrlMatcher.IsBuiltInWebsiteExename(row.App?.exename))
                        continue;
                    kept.Add(row);
                }
                filtered = kept;
            }
            else if (_selectedSort == TrackersSentinel)
            {
                var kept = new List<RowData>(filtered.Count);
                for (var i = 0; i < filtered.Count; i++)
                {
                    var row = filtered[i];
                    // Trackers are picked by executable name alone, whatever their segment.
                    if (WebsiteUrlMatcher.IsTrackerExename(row.App?.exename))
                        kept.Add(row);
                }
                filtered = kept;
            }
            else if (_selectedSort == LeastTimeLeftSentinel)
            {
                // Keeps executables with a limit on any weekday; ordering by remaining time
                // happens in the comparer.
                var kept = new List<RowData>(filtered.Count);
                for (var i = 0; i < filtered.Count; i++)
                    if (filtered[i].HasAnyLimit) kept.Add(filtered[i]);
                filtered = kept;
            }

            // Full-text filter: match the executable name, custom name or display
            // name, case-insensitively. Runs after the segment filters so the count
            // reads "X of Y matching".
            var query = (_searchText ?? "").Trim();
            // Example: " mail " is trimmed to "mail" and keeps any row whose executable, custom or
            // display name contains it; a blank or whitespace-only query skips the filter.
            if (query.Length > 0)
            {
                var kept = new List<RowData>(filtered.Count);
                for (var i = 0; i < filtered.Count; i++)
                {
                    var row = filtered[i];
                    var exe = row.App.exename ?? "";
                    var cn = row.App.customname ?? "";
                    if (exe.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0
                        || cn.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0
                        || (row.DisplayName ?? "").IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0)
                        kept.Add(row);
                }
                filtered = kept;
            }

            // Sorting runs last, so it orders only the surviving rows; List.Sort is not stable, so
            // rows equal under the comparer may come out in either order.
            filtered.Sort(MakeComparer(_selectedSort));

            // Rebuild the collection but reuse existing card VMs per AppId.
            Cards.Clear();
            // Tracks the visible, numerically limited row with the highest share of its limit
            // used; blocked rows and rows with zero allowed seconds are skipped.
            string closestName = null;
            double closestPct = -1;

            foreach (var row in filtered)
            {
                // Reuses the cached card for this id, creating and caching one the first time the
                // id is seen.
                if (!_cardsByAppId.TryGetValue(row.App.Id, out var vm))
                {
                    vm = new AppLimitCardVm();
                    _cardsByAppId[row.App.Id] = vm;
                }

                vm.ApplyState(row.App, row.DisplayName, row.TodayUsage,
                              row.LimitSec, row.HasLimit, row.IsBlocked,
                              trackingStartedToday, row.Schedule, row.LastSeen);
                // Hidden state and allowance text are reassigned on every pass, so a reused card
                // does not keep these values from an earlier reload.
                vm.IsHidden = _hiddenIds.Contains(row.App.Id);
                vm.AllowanceText = row.AllowanceText ?? "";
                Cards.Add(vm);

                if (row.HasLimit && !row.IsBlocked && row.LimitSec > 0)
                {
                    // Example: 1800 of 3600 seconds gives 50 and 900 of 1200 gives 75, so the
                    // second wins. Usage above the limit gives more than 100, and on a tie the
                    // earlier card in sort order is kept because the test is strictly greater.
                    double pct = row.TodayUsage * 100.0 / row.LimitSec;
                    if (pct > closestPct)
                    {
                        closestPct = pct;
                        closestName = row.DisplayName;
                    }
                }
            }

            // Header subtitle.
            var totalApps = apps.Count;
            // totalApps counts every tracked executable before any filter, so the "of Y" figure
            // compares against the full list, not the current segment.
            var shown = Cards.Count;
            // "ddd" gives the abbreviated day name in the current culture.
            var dayName = DateTime.Now.ToString("ddd");
            // The first matching case wins: no executables at all, then hidden mode, then a
            // search, then a segment choice, then tracking started under 30 minutes ago, then a
            // closest-to-limit name, else a plain count. Example: 4 visible cards with tracking
            // since 09:00, viewed at 09:20, read "4 items so far" even when a limit is nearly
            // used.
            if (totalApps == 0)
                SubtitleText = $"{dayName} · no apps tracked yet";
            else if (hiddenMode)
            {
                var hk = shown == 0
                         ? $"{dayName} · no hidden cards"
                         : $"{dayName} · {shown} hidden card{(shown == 1 ? "" : "s")}";
                SubtitleText = hk;
            }
            else if (query.Length > 0)
            {
                var q = shown == 0
                        ? $"{dayName} · 0 of {totalApps} matching “{query}”"
                        : $"{dayName} · {shown} of {totalApps} matching “{query}”";
                SubtitleText = q;
            }
            else if (_selectedSort == ApplicationsSentinel)
            {
                var appsLabel = shown == 0
                    ? $"{dayName} · no applications observed"
                    : $"{dayName} · {shown} application{(shown == 1 ? "" : "s")}";
                SubtitleText = appsLabel;
            }
            else if (_selectedSort == WebsitesSentinel)
            {
                var sites = shown == 0
                    ? $"{dayName} · no websites"
                    : $"{dayName} · {shown} website{(shown == 1 ? "" : "s")}";
                SubtitleText = sites;
            }
            else if (_selectedSort == TrackersSentinel)
            {
                var trk = shown == 0
                    ? $"{dayName} · no trackers"
                    : $"{dayName} · {shown} tracker{(shown == 1 ? "" : "s")}";
                SubtitleText = trk;
            }
            else if ((DateTime.Now - trackingStartedToday).TotalMinutes < 30)
                SubtitleText = $"{dayName} · {shown} item{(shown == 1 ? "" : "s")} so far";
            else if (closestName != null)
                SubtitleText = $"{dayName} · {shown} item{(shown == 1 ? "" : "s")} · {closestName} closest to limit";
            else
                SubtitleText = $"{dayName} · {shown} item{(shown == 1 ? "" : "s")} observed";

            // Disclose remote data when it is counted.
            if (remoteOn && OrgPolicy.RemoteTodayUsage.HasData(_user))
                SubtitleText += " · incl. office-synced time";
        }

        /// <summary>
        /// Because an empty day returns the current moment, the caller's 30-minute "so far" check
        /// holds until a row for today exists, and from then on it measures from that row; e.g. a
        /// first row at 08:15 keeps "so far" until 08:45.
        /// </summary>
        private static DateTime ResolveTrackingStartedToday(
            List<AppUserCurrentUsageDayWise> usages,
            DateTime todayDate)
        {
            // Earliest usage timestamp of today; now if nothing was recorded today.
            var haveUsageRow = false;
            var minUsageTime = DateTime.MaxValue;
            for (var i = 0; i < usages.Count; i++)
                if (usages[i].DtTimestamp.Date == todayDate)
                {
                    haveUsageRow = true;
                    if (usages[i].DtTimestamp < minUsageTime)
                        minUsageTime = usages[i].DtTimestamp;
                }
            if (!haveUsageRow) return DateTime.Now;
            return minUsageTime;
        }

        /// <summary>
        /// Every mode except Alphabetical breaks ties by display name, ignoring case. Modes not
        /// listed, including the hidden-cards choice, fall to the last branch, which orders by
        /// today's usage, largest first.
        /// </summary>
        private static Comparison<RowData> MakeComparer(string sortMode)
        {
            if (sortMode == AllSentinel
                || sortMode == ApplicationsSentinel
                || sortMode == WebsitesSentinel
                || sortMode == TrackersSentinel)
                return (a, b) =>
                {
                    var r = b.TodayUsage.CompareTo(a.TodayUsage);
                    return r != 0 ? r : string.Compare(a.DisplayName, b.DisplayName, StringComparison.OrdinalIgnoreCase);
                };
            if (sortMode == LeastTimeLeftSentinel)
                return (a, b) =>
                {
                    var r = RemainingRank(a).CompareTo(RemainingRank(b));
                    return r != 0 ? r : string.Compare(a.DisplayName, b.DisplayName, StringComparison.OrdinalIgnoreCase);
                };
            if (sortMode == "Recently observed")
                return (a, b) =>
                {
                    var r = b.LastSeen.CompareTo(a.LastSeen);
                    return r != 0 ? r : string.Compare(a.DisplayName, b.DisplayName, StringComparison.OrdinalIgnoreCase);
                };
            if (sortMode == "Alphabetical (A → Z)")
                return (a, b) => string.Compare(a.DisplayName, b.DisplayName, StringComparison.OrdinalIgnoreCase);
            return (a, b) =>
            {
                var r = b.TodayUsage.CompareTo(a.TodayUsage);
                return r != 0 ? r : string.Compare(a.DisplayName, b.DisplayName, StringComparison.OrdinalIgnoreCase);
            };
        }

        // Sort key for "with limits - least time left": seconds remaining, blocked
        // rows rank as 0. Rows without a numeric limit sort last.
        private static long RemainingRank(RowData r)
        {
            // Example: a 3600-second limit with 3000 used ranks 600, and one with 4000 used ranks
            // -200 and sorts ahead of it. A blocked row ranks 0, and an executable with no numeric
            // limit today ranks long.MaxValue. The cast to long does the subtraction in 64 bits.
            if (r.HasLimit && !r.IsBlocked && r.LimitSec > 0)
                return (long)r.LimitSec - r.TodayUsage;
            if (r.IsBlocked)
                return 0;
            return long.MaxValue;
        }

        // Compress per-day limit rows into a single string of day ranges, Mon-first.
        // Consecutive days sharing the same DurationSelectedText are grouped into a
        // range; days without a limit are left out.
        private static string BuildScheduleSummary(List<AppUserDurationLimit> limitsForApp)
        {
            if (limitsForApp == null || limitsForApp.Count == 0)
                return "";

            var dayOrder = new[] { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY", "SUNDAY" };
            var dayShort = new[] { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };

            // Build a per-day selected-text array indexed by day order (Mon..Sun).
            var byDay = new string[7];
            for (int i = 0; i < 7; i++)
            {
                string text = null;
                for (int k = 0; k < limitsForApp.Count; k++)
                {
                    // Weekday is matched ignoring case; when an app has several rows for one day,
                    // the first wins.
                    if (string.Equals(limitsForApp[k].Weekday, dayOrder[i], StringComparison.OrdinalIgnoreCase))
                    {
                        text = limitsForApp[k].DurationSelectedText;
                        break;
                    }
                }
                // Days with no row, empty text or "No limit" become null, which both omits them
                // from the text and breaks a range.
                byDay[i] = string.IsNullOrEmpty(text) || text.Equals("No limit", StringComparison.OrdinalIgnoreCase)
                    ? null
                    : text;
            }

            // Group consecutive days with identical values.
            var groups = new List<(int start, int end, string value)>();
            int idx = 0;
            // Example: Mon–Fri "1 hour", Sat "Blocked" and Sun with no limit give groups (0,4) and
            // (5,5) and the text "Mon–Fri 1 hour • Sat Blocked". With Tue unlimited between two "1
            // hour" days the result is "Mon 1 hour • Wed 1 hour". Ranges never wrap from Sun to
            // Mon.
            while (idx < 7)
            {
                if (byDay[idx] == null) { idx++; continue; }
                int end = idx;
                while (end + 1 < 7 && byDay[end + 1] == byDay[idx]) end++;
                groups.Add((idx, end, byDay[idx]));
                idx = end + 1;
            }

            if (groups.Count == 0) return "";

            var parts = new List<string>();
            foreach (var g in groups)
            {
                string days = (g.start == g.end) ? dayShort[g.start] : $"{dayShort[g.start]}–{dayShort[g.end]}";
                parts.Add($"{days} {g.value}");
            }
            return string.Join(" • ", parts);
        }

        /// <summary>
        /// Per-executable snapshot built in the first loop of Reload. TodayUsage and LimitSec are
        /// in seconds, and LastSeen is DateTime.MinValue when no usage was ever recorded.
        /// </summary>
        private sealed class RowData
        {
            public NewRunningApp App;
            public string DisplayName;
            public int TodayUsage;
            public bool HasLimit;
            public bool IsBlocked;
            public int LimitSec;
            public DateTime LastSeen;
            public string Schedule;          // per-day limit summary
            public bool HasAnyLimit;
            public string AllowanceText;     // from AccessRequestService
        }
    }
}
