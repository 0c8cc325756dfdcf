/*
 * Builds one display row per catalog category for a single user, from that user's per-weekday
 * duration limits and today's usage records held in the shared staticClassApplication lists.
 * Reload must run before Rows holds anything. It indexes the limits by category, sums today's
 * seconds, derives each category's state and schedule summary, sorts by state and then name, and
 * stores the result in _allRows. ApplyFilter copies the rows that match the search text, state
 * filter and sort choice into the observable Rows collection, and changing any of those three
 * properties runs it again. RecomputeStatus then writes the count summary into StatusText.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SeldeTro;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.MyRules.Common;

namespace SeldeTro.MyRules.Categories
{
    public sealed class CategoriesViewModel : ObservableObject
    {
        // Order here is just the catalog order; the displayed order is sorted at
        // load time by state (Blocked → Limited → Allowed) and then alphabetically.
        private static readonly string[] AllCategories = new[]
        {
            "Academic & Education", "Arts", "Culture", "Entertainment", "Adult & Erotica",
            "Alcohol, Tobacco & Drugs", "Animals & Pets", "Automotive & Transportation",
            "Business, Finance & Economy", "Charity, Nonprofit & Community",
            "Computers, Technology & Software", "Content Delivery, Hosting & File Sharing",
            "Cryptocurrency & Blockchain", "Dating & Relationships",
            "User-Generated & Dynamic Content", "E-Commerce & Shopping", "Entertainment & Media",
            "News, Media & Broadcasting", "Environment & Sustainability",
            "Government, Politics & Public Services", "Health, Medical & Wellness",
            "Hobbies, Leisure & Lifestyle", "Home, Family & Personal", "Humor & Satire",
            "Illegal, Risky & Questionable Content", "Internet, Communication & Telephony",
            "Jobs, Careers & Professional Networking", "Lifestyle, Fashion & Beauty",
            "Security Threats & Malware", "Military & Defense",
            "Online Payment & Financial Services", "Parked, Under Construction & Unclassified",
            "Political & Ideological", "Real Estate & Housing",
            "Reference, Libraries & Educational Resources", "Religion & Spirituality",
            "Search Engines & Web Portals", "Social Media & Community Platforms",
            "Sports & Recreation", "Streaming, Video & Online TV", "Travel & Transportation",
            "URL Shorteners & Redirectors", "Virtual Worlds, Gaming & Esports",
            "Weapons & Tactical Equipment", "Web Infrastructure & Developer Tools",
            "Proxy, VPN & Anonymity Services", "Science"
        };

        // Emoji per category for the leading visual marker on each row. Keys are matched
        // by name (case-insensitive).
        private static readonly Dictionary<string, string> EmojiMap = new(StringComparer.OrdinalIgnoreCase)
        {
            ["Academic & Education"] = "🎓",
            ["Arts"] = "🎨",
            ["Culture"] = "🏛",
            ["Entertainment"] = "🎭",
            ["Adult & Erotica"] = "🔞",
            ["Alcohol, Tobacco & Drugs"] = "🚭",
            ["Animals & Pets"] = "🐾",
            ["Automotive & Transportation"] = "🚗",
            ["Business, Finance & Economy"] = "💼",
            ["Charity, Nonprofit & Community"] = "🤝",
            ["Computers, Technology & Software"] = "💻",
            ["Content Delivery, Hosting & File Sharing"] = "📦",
            ["Cryptocurrency & Blockchain"] = "🪙",
            ["Dating & Relationships"] = "💕",
            ["User-Generated & Dynamic Content"] = "📝",
            ["E-Commerce & Shopping"] = "🛒",
            ["Entertainment & Media"] = "🎬",
            ["News, Media & Broadcasting"] = "📰",
            ["Environment & Sustainability"] = "🌱",
            ["Government, Politics & Public Services"] = "🏛",
            ["Health, Medical & Wellness"] = "🩺",
            ["Hobbies, Leisure & Lifestyle"] = "🎯",
            ["Home, Family & Personal"] = "🏡",
            ["Humor & Satire"] = "😄",
            ["Illegal, Risky & Questionable Content"] = "⚠",
            ["Internet, Communication & Telephony"] = "📞",
            ["Jobs, Careers & Professional Networking"] = "🧑‍💼",
            ["Lifestyle, Fashion & Beauty"] = "👗",
            ["Security Threats & Malware"] = "🛡",
            ["Military & Defense"] = "🪖",
            ["Online Payment & Financial Services"] = "💳",
            ["Parked, Under Construction & Unclassified"] = "🚧",
            ["Political & Ideological"] = "🗳",
            ["Real Estate & Housing"] = "🏠",
            ["Reference, Libraries & Educational Resources"] = "📚",
            ["Religion & Spirituality"] = "🙏",
            ["Search Engines & Web Portals"] = "🔍",
            ["Social Media & Community Platforms"] = "👥",
            ["Sports & Recreation"] = "⚽",
            ["Streaming, Video & Online TV"] = "📺",
            ["Travel & Transportation"] = "✈",
            ["URL Shorteners & Redirectors"] = "🔗",
            ["Virtual Worlds, Gaming & Esports"] = "🎮",
            ["Weapons & Tactical Equipment"] = "🔫",
            ["Web Infrastructure & Developer Tools"] = "🛠",
            ["Proxy, VPN & Anonymity Services"] = "🕶",
            ["Science"] = "🔬"
        };

        /// <summary>
        /// Returns the static array itself, not a copy, so any change a caller makes to it also
        /// changes the rows that Reload builds.
        /// </summary>
        public static string[] GetAllCategoryNames() => AllCategories;

        /// <summary>Emoji for a category; anything missing falls back to "🌐".</summary>
        public static string GetEmojiForCategory(string category)
        {
            // Null and empty names are handled before the lookup because Dictionary.TryGetValue
            // throws on a null key.
            if (string.IsNullOrEmpty(category)) return "🌐";
            return EmojiMap.TryGetValue(category, out var emoji) ? emoji : "🌐";
        }

        /// <summary>
        /// The labels are localized, so ApplyFilter matches the selection by its position in this
        /// list and not by text: 0 all, 1 allowed, 2 limited, 3 blocked. This order must stay in
        /// step with the switch in ApplyFilter.
        /// </summary>
        private static string[] BuildFilterOptions() => new[]
        {
            L.Get("Categories_Filter_All"),
            L.Get("Categories_Filter_AllowedOnly"),
            L.Get("Categories_Filter_LimitedOnly"),
            L.Get("Categories_Filter_BlockedOnly")
        };

        /// <summary>
        /// The full, unfiltered result of the last Reload. Rows is rebuilt from it on every filter
        /// change, and RecomputeStatus counts from it.
        /// </summary>
        private readonly List<CategoryRowVm> _allRows = new();
        private readonly User _user;
        private string _selectedSort;
        private string _searchText = "";
        /// <summary>
        /// Stays null until the first RecomputeStatus call.
        /// </summary>
        private string _statusText;
        private string _selectedFilter;

        public CategoriesViewModel(User user)
        {
            // The user may be null; Reload and CountCategoriesWithLimits then match records
            // against user id -1.
            _user = user;
            Rows = new ObservableCollection<CategoryRowVm>();
            FilterChoices = new List<string>(BuildFilterOptions());
            // Starts on the first choice ("all"), so the first ApplyFilter shows every row.
            _selectedFilter = FilterChoices[0];
            // Sort index 0 keeps the state-then-name order set by Reload, and index 1 orders by
            // today's usage. ApplyFilter tests these indexes.
            SortChoices = new List<string> { L.Get("Sort_RulesFirst"), L.Get("Sort_MostTimeToday") };
            _selectedSort = SortChoices[0];
        }

        public ObservableCollection<CategoryRowVm> Rows { get; }
        public List<string> FilterChoices { get; }
        public List<string> SortChoices { get; }

        public string SelectedSort
        {
            get => _selectedSort;
            // ApplyFilter runs only when Set reports a new value, so assigning the current value
            // does not rebuild Rows.
            set { if (Set(ref _selectedSort, value)) ApplyFilter(); }
        }

        public string StatusText
        {
            get => _statusText;
            set => Set(ref _statusText, value);
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                // Each real change in the search text rebuilds Rows from _allRows.
                if (Set(ref _searchText, value))
                    ApplyFilter();
            }
        }

        public string SelectedFilter
        {
            get => _selectedFilter;
            set
            {
                if (Set(ref _selectedFilter, value))
                    ApplyFilter();
            }
        }

        public void Reload()
        {
            // A null user becomes -1, so only records stored with UserId -1 count for it.
            int uid = _user?.Id ?? -1;

            // Index existing DB rows by category name for the current user.
            var byCategory = new Dictionary<string, List<CategoryDurationLimit>>(StringComparer.OrdinalIgnoreCase);
            // A null shared list is treated as empty. The key comparer ignores case, so "arts" and
            // "Arts" records go into the same list.
            foreach (var r in staticClassApplication.liCategoryDurationLimits ?? new List<CategoryDurationLimit>())
            {
                if (r.UserId != uid) continue;
                if (string.IsNullOrEmpty(r.CategoryName)) continue;
                if (!byCategory.TryGetValue(r.CategoryName, out var list))
                {
                    list = new List<CategoryDurationLimit>();
                    byCategory[r.CategoryName] = list;
                }
                list.Add(r);
            }

            // Sum the current user's today-usage per category in one pass.
            var today = DateTime.Now.Date;
            // Sums are keyed by name without regard to case, the same as the limits index, so the
            // later lookup by catalog name finds them.
            var usageTodayByCategory = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (var u in staticClassApplication.liCategoryDailyUsages ?? new List<CategoryDailyUsage>())
            {
                if (u.UserId != uid) continue;
                if (string.IsNullOrEmpty(u.CategoryName)) continue;
                // Only records whose local calendar date is today count; a record from late
                // yesterday is skipped.
                if (u.DtTimestamp.Date != today) continue;
                // When a category has no entry yet, soFar stays 0, so the first record starts the
                // sum at its own duration.
                usageTodayByCategory.TryGetValue(u.CategoryName, out int soFar);
                usageTodayByCategory[u.CategoryName] = soFar + u.DurationInSecUsage;
            }

            // Clearing first keeps repeated Reload calls from piling up duplicate rows.
            _allRows.Clear();
            var built = new List<(string Name, CategoryRowVm.CategoryState State, string Summary)>(AllCategories.Length);
            // Rows are built only for catalog names; limit or usage records under any other name
            // get no row.
            foreach (var cat in AllCategories)
            {
                // rows is null for a category with no records, and DeriveState turns that into
                // Allowed with no summary.
                byCategory.TryGetValue(cat, out var rows);
                var (state, summary) = DeriveState(rows);
                built.Add((cat, state, summary));
            }

            // Sort: Blocked → Limited → Allowed, alpha within each group.
            built.Sort((a, b) =>
            {
                int stateCmp = ((int)b.State).CompareTo((int)a.State);   // Blocked(2) first, then Limited(1), then Allowed(0)
                if (stateCmp != 0) return stateCmp;
                // Within the same state, names sort alphabetically ignoring case, so "Arts" comes
                // before "Science".
                return string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
            });

            foreach (var item in built)
            {
                string cat = item.Name;
                var r = new CategoryRowVm
                {
                    CategoryName = cat,
                    Emoji = EmojiMap.TryGetValue(cat, out var e) ? e : "•",
                    State = item.State
                };

                // The chip shows the schedule summary when there is one; a category that isn't
                // Allowed but has no summary gets the localized edit-schedule label.
                if (!string.IsNullOrEmpty(item.Summary))
                {
                    r.HasLimit = true;
                    r.LimitChipText = item.Summary;
                }
                else if (item.State != CategoryRowVm.CategoryState.Allowed)
                {
                    r.HasLimit = true;
                    r.LimitChipText = L.Get("Categories_EditSchedule");
                }

                usageTodayByCategory.TryGetValue(cat, out int usedSec);
                // The text is set even for zero usage, which gives "0m"; for example 3900 seconds
                // shows as "1h 5m".
                r.TodayUsageText = L.Get("Categories_UsageToday", FormatTime(usedSec));
                // The flag is false at zero seconds, which lets the view hide the usage line while
                // the text still holds "0m".
                r.HasTodayUsage = usedSec > 0;
                r.TodayUsageSeconds = usedSec;

                _allRows.Add(r);
            }
            // The filter runs before the status so Rows is ready at the same moment the counts
            // change.
            ApplyFilter();
            RecomputeStatus();
        }

        /// <summary>
        /// For each of the seven weekdays it uses the first record whose Weekday matches; a missing
        /// day, an empty duration or "No limit" counts as allowed. The category is Blocked only
        /// when all seven days say "Blocked", and any other limited mix is Limited. For example,
        /// Mon–Fri "Blocked" with no weekend records gives 5 limited and 5 blocked days, so the
        /// result is Limited.
        /// </summary>
        private static (CategoryRowVm.CategoryState State, string Summary) DeriveState(List<CategoryDurationLimit> rows)
        {
            if (rows == null || rows.Count == 0)
                return (CategoryRowVm.CategoryState.Allowed, "");

            // Weekday values are compared without regard to case, so "Monday" matches; records
            // with any other weekday text are ignored.
            string[] dayOrder = { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY", "SUNDAY" };

            int limitedDays = 0;
            int blockedDays = 0;
            for (int i = 0; i < dayOrder.Length; i++)
            {
                string selected = null; // null = no row
                // Only the first record for a day is used, so a later duplicate for the same
                // weekday has no effect.
                for (int j = 0; j < rows.Count; j++)
                {
                    if (string.Equals(rows[j].Weekday, dayOrder[i], StringComparison.OrdinalIgnoreCase))
                    {
                        selected = rows[j].DurationSelectedText;
                        break;
                    }
                }

                if (string.IsNullOrEmpty(selected) ||
                    string.Equals(selected, "No limit", StringComparison.OrdinalIgnoreCase))
                    continue; // allowed day

                limitedDays++;
                if (string.Equals(selected, "Blocked", StringComparison.OrdinalIgnoreCase))
                    blockedDays++;
            }

            // The summary is built before the checks but is dropped when no day is limited.
            string summary = BuildScheduleSummary(rows);
            if (limitedDays == 0) return (CategoryRowVm.CategoryState.Allowed, "");
            if (blockedDays == 7) return (CategoryRowVm.CategoryState.Blocked, summary);
            return (CategoryRowVm.CategoryState.Limited, summary);
        }

        /// <summary>Number of distinct categories with at least one non-Allowed day, for the caller user.</summary>
        public int CountCategoriesWithLimits()
        {
            // Unlike Reload, this looks at every record, not only the first per weekday, and also
            // counts names that are not in the catalog. One limited day is enough for a category
            // to count once.
            int uid = _user?.Id ?? -1;
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var r in staticClassApplication.liCategoryDurationLimits ?? new List<CategoryDurationLimit>())
            {
                if (r.UserId != uid) continue;
                if (string.IsNullOrEmpty(r.CategoryName)) continue;
                if (string.IsNullOrEmpty(r.DurationSelectedText)) continue;
                if (string.Equals(r.DurationSelectedText, "No limit", StringComparison.OrdinalIgnoreCase)) continue;
                seen.Add(r.CategoryName);
            }
            return seen.Count;
        }

        /// <summary>
        /// It resolves each day the same way DeriveState does, then merges runs of neighboring days
        /// that have the same duration text. For example, Mon–Fri "1h", Sat "Blocked" and no Sunday
        /// record give "1h Mon–Fri • Blocked Sat".
        /// </summary>
        private static string BuildScheduleSummary(List<CategoryDurationLimit> rows)
        {
            string[] full = { "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY", "SUNDAY" };
            string[] short3 = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };

            string[] duration = new string[7];
            for (int i = 0; i < 7; i++)
            {
                string selected = null;
                for (int j = 0; j < rows.Count; j++)
                {
                    if (string.Equals(rows[j].Weekday, full[i], StringComparison.OrdinalIgnoreCase))
                    {
                        selected = rows[j].DurationSelectedText;
                        break;
                    }
                }
                // A null entry marks an unlimited day; it ends any run and produces no piece.
                if (string.IsNullOrEmpty(selected) || string.Equals(selected, "No limit", StringComparison.OrdinalIgnoreCase))
                    duration[i] = null; // not limited
                else
                    duration[i] = selected;
            }

            // Compress consecutive days with the same duration into ranges.
            var pieces = new List<string>();
            int s = 0;
            while (s < 7)
            {
                // Unlimited days are skipped, so equal durations on days with a gap between them
                // become separate pieces, such as "1h Mon • 1h Wed".
                if (duration[s] == null) { s++; continue; }
                int e = s;
                while (e + 1 < 7 && duration[e + 1] == duration[s]) e++;
                // A run of one day shows only that day; longer runs show first and last joined by
                // an en dash.
                string label = s == e ? short3[s] : (short3[s] + "–" + short3[e]);
                pieces.Add($"{duration[s]} {label}");
                s = e + 1;
            }
            return string.Join(" • ", pieces);
        }

        private static string FormatTime(int seconds)
        {
            // Zero and negative values both show as "0m".
            if (seconds <= 0) return "0m";
            int h = seconds / 3600;
            // Leftover seconds are dropped, so 45 seconds gives "0m", 3660 gives "1h 1m" and 7200
            // gives "2h".
            int m = (seconds % 3600) / 60;
            if (h > 0 && m > 0) return $"{h}h {m}m";
            if (h > 0) return $"{h}h";
            return $"{m}m";
        }

        private void ApplyFilter()
        {
            string q = (_searchText ?? "").Trim();
            // IndexOf returns -1 when the selection isn't in the list, and the switch default then
            // lets every row through.
            int filterIdx = FilterChoices.IndexOf(_selectedFilter ?? "");

            // Rows is cleared and refilled one item at a time, so observers see a reset followed
            // by one add per matching row.
            Rows.Clear();
            var filtered = new List<CategoryRowVm>();
            foreach (var r in _allRows)
            {
                // The search is a case-insensitive substring match on the trimmed text; for
                // example "media" matches both "Social Media & Community Platforms" and "News,
                // Media & Broadcasting".
                bool matchesSearch = q.Length == 0 ||
                                     (r.CategoryName ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0;
                bool matchesFilter = filterIdx switch
                {
                    1 => r.IsAllowed,
                    2 => r.IsLimited,
                    3 => r.IsBlocked,
                    _ => true
                };
                if (matchesSearch && matchesFilter)
                    filtered.Add(r);
            }

            // Usage sort puts the highest seconds first and breaks ties by name; otherwise the
            // filtered rows keep the order Reload gave them.
            if (SortChoices.IndexOf(_selectedSort ?? "") == 1)
                filtered = filtered.OrderByDescending(r => r.TodayUsageSeconds)
                                    .ThenBy(r => r.CategoryName, StringComparer.OrdinalIgnoreCase)
                                    .ToList();

            foreach (var r in filtered)
                Rows.Add(r);
        }

        private void RecomputeStatus()
        {
            int total = _allRows.Count;
            // Before any Reload there are no rows, and the status is set to empty rather than to a
            // line of zero counts.
            if (total == 0) { StatusText = ""; return; }
            int blocked = _allRows.Count(r => r.IsBlocked);
            int limited = _allRows.Count(r => r.IsLimited);
            // Allowed is the remainder, since each row has exactly one of the three states.
            int allowed = total - blocked - limited;
            // The localized format gets its values in the order allowed, limited, blocked.
            StatusText = L.Get("Categories_StatusSummary", allowed, limited, blocked);
        }
    }
}
