/*
 * Builds a per-user, per-date-range list of apps or website domains with their summed usage time
 * and category, lets the user filter the list and re-categorize rows, and writes the changes back.
 * The constructor fixes the mode and the range. Reload then fills the master list _all from the
 * database, sorts it, copies the matching rows into the bound Items collection and refreshes the
 * three category time totals. Category edits from single rows or bulk selections change only the
 * row objects and record the new value in _pending. Nothing is stored until PersistPending runs,
 * and DiscardPending drops the queue.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.MyRules.Common;
using SeldeTro.Utility;

namespace SeldeTro.Dashboard.CategoryManager
{
    public sealed class CategoryManagerViewModel : ObservableObject
    {
        private readonly User _user;
        private readonly bool _isApplicationMode;
        private readonly DateTime _startDate;
        private readonly DateTime _endDate;
        /// <summary>
        /// ApplyFilter compares the selected filter against this value with ordinal, case-sensitive
        /// equality, and _selectedCategoryFilter starts out as the same literal text, so the
        /// initial view is unfiltered.
        /// </summary>
        public static string AllCategoriesSentinel = "All Categories";

        /// <summary>
        /// Master list of every loaded row, sorted by Reload; Items is a filtered view holding the
        /// same row objects, so a category change on a visible row is also seen in _all.
        /// </summary>
        private readonly List<CategoryItemRowVm> _all = new List<CategoryItemRowVm>();
        /// <summary>
        /// Unsaved category changes keyed by row Identifier, which is the app id as text in app
        /// mode and the domain in website mode; a repeated change to the same row overwrites its
        /// entry, so PendingCount counts rows, not edits.
        /// </summary>
        private readonly Dictionary<string, ItemCategory> _pending = new Dictionary<string, ItemCategory>();

        public ObservableCollection<CategoryItemRowVm> Items { get; } = new ObservableCollection<CategoryItemRowVm>();

        private string _status = "";
        private string _searchText = "";
        private string _selectedCategoryFilter = "All Categories";
        /// <summary>
        /// The summary texts show a dash until RefreshSummary assigns them.
        /// </summary>
        private string _productiveTime = "—";
        private string _unproductiveTime = "—";
        private string _neutralTime = "—";
        private int _pendingCount;

        public CategoryManagerViewModel(User user, bool isApplicationMode, DateTime startDate, DateTime endDate)
        {
            _user = user;
            _isApplicationMode = isApplicationMode;
            _startDate = startDate;
            _endDate = endDate;
            HeaderTitle = isApplicationMode
                ? L.Get("CatMgr_Header_Apps")
                : L.Get("CatMgr_Header_Websites");
            NameColumnHeader = isApplicationMode
                ? L.Get("CatMgr_Col_AppName")
                : L.Get("CatMgr_Col_WebsiteDomain");

            // The sentinel is always the first choice; in application mode it is the only one.
            CategoryFilterChoices.Add(AllCategoriesSentinel);
            // Website Manager filter : "All Categories" + every category name.
            if (!isApplicationMode)
            {
                foreach (var name in SeldeTro.MyRules.Categories.CategoriesViewModel
                             .GetAllCategoryNames()
                             .OrderBy(x => x, StringComparer.OrdinalIgnoreCase))
                    CategoryFilterChoices.Add(name);
            }
        }

        public string HeaderTitle { get; }
        public string NameColumnHeader { get; }

        public string Status { get => _status; set => Set(ref _status, value); }

        public string SearchText
        {
            get => _searchText;
            // ApplyFilter reruns only when Set reports a change, and each rerun rebuilds Items
            // from the whole of _all.
            set { if (Set(ref _searchText, value)) ApplyFilter(); }
        }

        /// <summary>
        /// Azure-category name driving the category dropdown filter, or
        /// "All Categories" for the unfiltered view. Matched against
        /// <see cref="CategoryItemRowVm.AzureCategoryRaw"/> via
        /// MatchesAzureCategory (Azure category -> category name mapping).
        /// </summary>
        public string SelectedCategoryFilter
        {
            get => _selectedCategoryFilter;
            set { if (Set(ref _selectedCategoryFilter, value)) ApplyFilter(); }
        }

        /// <summary>ComboBox items (Website Manager only - apps are categorized on-device).</summary>
        public List<string> CategoryFilterChoices { get; } = new List<string>();

        /// <summary>App Category Manager is the on-device taxonomy - no Azure
        /// mapping to filter on, so the whole dropdown row is hidden.</summary>
        public System.Windows.Visibility CategoryFilterVisibility =>
            _isApplicationMode ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;

        public string ProductiveTime { get => _productiveTime; set => Set(ref _productiveTime, value); }
        public string UnproductiveTime { get => _unproductiveTime; set => Set(ref _unproductiveTime, value); }
        public string NeutralTime { get => _neutralTime; set => Set(ref _neutralTime, value); }

        public int PendingCount { get => _pendingCount; set => Set(ref _pendingCount, value); }

        /// <summary>
        /// Rebuilds the list from the database; any exception while loading, sorting or filtering
        /// is logged and becomes a load-error status, leaving in _all whatever rows were added
        /// before the failure. Pending edits are not cleared, but the rebuilt rows take their
        /// Category from the CategoryManager lookups, not from _pending.
        /// </summary>
        public void Reload()
        {
            try
            {
                _all.Clear();
                Status = L.Get("CatMgr_Status_Loading");

                if (_isApplicationMode) LoadApps(); else LoadWebsites();

                // Sorts by usage descending, then by name ignoring case: rows of 300 s and 120 s
                // come out 300 first, and two 60 s rows named "beta" and "Alpha" come out Alpha,
                // then beta.
                _all.Sort((a, b) =>
                {
                    var c = b.UsageSeconds.CompareTo(a.UsageSeconds);
                    return c != 0 ? c : string.Compare(a.DisplayName, b.DisplayName, StringComparison.OrdinalIgnoreCase);
                });

                ApplyFilter();
                RefreshSummary();
                // This overwrites any showing status that ApplyFilter just set, and it reports the
                // total in _all rather than the filtered count.
                Status = L.Get("CatMgr_Status_Loaded", _all.Count);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error("CategoryManager.Reload: " + ex);
                Status = L.Get("CatMgr_Status_LoadError");
            }
        }

        private void LoadApps()
        {
            using (CustomDbContext db = new CustomDbContext())
            {
                // Filtering, grouping and summing run in the query before ToList, giving one row
                // per AppId; both date bounds are inclusive and the three listed AppId values are
                // excluded.
                var grouped = db.AppUserCurrentUsageDayWiseFullDetails
                    .Where(r => r.UserId == _user.Id && r.DtTimestamp >= _startDate && r.DtTimestamp <= _endDate && r.AppId != 3 && r.AppId != 7 && r.AppId != 23)
                    .GroupBy(r => r.AppId)
                    .Select(g => new { AppId = g.Key, TotalSeconds = g.Sum(x => x.DurationInSecUsage) })
                    .ToList();

                foreach (var row in grouped)
                {
                    // Apps with no entry in liRunApps, or all apps when that list is null, are
                    // skipped and appear in no row.
                    var meta = staticClassApplication.liRunApps?.FirstOrDefault(a => a.Id == row.AppId);
                    if (meta == null) continue;
                    var cat = SeldeTro.Utility.CategoryManager.GetApplicationCategory(_user.Id, row.AppId);
                    _all.Add(new CategoryItemRowVm
                    {
                        Identifier = row.AppId.ToString(),
                        DisplayName = meta.exename,
                        Category = cat,
                        UsageSeconds = row.TotalSeconds,
                        UsageDisplay = UtilityCl.ConvertSecondsToReadableTime(row.TotalSeconds),
                    });
                }
            }
        }

        private void LoadWebsites()
        {
            using (CustomDbContext db = new CustomDbContext())
            {
                // Groups the same way as LoadApps, but keyed by domain and with no exclusions.
                var grouped = db.DomainVisitedLists
                    .Where(d => d.UserId == _user.Id && d.DtTimestamp >= _startDate && d.DtTimestamp <= _endDate)
                    .GroupBy(d => d.Domain)
                    .Select(g => new { Domain = g.Key, TotalSeconds = g.Sum(x => x.DurationInSec) })
                    .ToList();

                foreach (var row in grouped)
                {
                    var cat = SeldeTro.Utility.CategoryManager.GetWebsiteCategory(_user.Id, row.Domain);
                    // Azure category (its own taxonomy), used by the
                    // category dropdown filter.
                    string azureCategory = "";
                    // Any exception during this lookup leaves the Azure category empty instead of
                    // aborting the load; the match is the first entry whose Domain equals the
                    // row's domain exactly.
                    try
                    {
                        var wc = staticClassApplication.liWebsiteCategorys?.FirstOrDefault(c => c.Domain == row.Domain);
                        if (wc != null && !string.IsNullOrEmpty(wc.Category)) azureCategory = wc.Category;
                    }
                    catch { }
                    _all.Add(new CategoryItemRowVm
                    {
                        Identifier = row.Domain,
                        DisplayName = row.Domain,
                        Category = cat,
                        UsageSeconds = row.TotalSeconds,
                        UsageDisplay = UtilityCl.ConvertSecondsToReadableTime(row.TotalSeconds),
                        AzureCategoryRaw = azureCategory,
                    });
                }
            }
        }

        /// <summary>
        /// A row must pass the category filter and then contain the trimmed search text anywhere in
        /// DisplayName, ignoring case; for example, a search of " goo " becomes "goo" and keeps
        /// "google.com". A null or empty category filter counts as unfiltered.
        /// </summary>
        private void ApplyFilter()
        {
            string q = (_searchText ?? "").Trim();
            string azureFilter = _selectedCategoryFilter ?? AllCategoriesSentinel;
            bool categoryFiltered = !string.IsNullOrEmpty(azureFilter)
                && !string.Equals(azureFilter, AllCategoriesSentinel, StringComparison.Ordinal);

            Items.Clear();
            foreach (var row in _all)
            {
                // Category dropdown : Azure-category mapping (website mode
                // only - the dropdown hides in app mode, so azureFilter is
                // always All Categories there).
                if (categoryFiltered && !row.MatchesAzureCategory(azureFilter))
                    continue;
                if (q.Length > 0 && (row.DisplayName ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) < 0) continue;
                Items.Add(row);
            }
            // The showing status is set only while a filter is active; clearing both filters
            // leaves the last status text in place.
            if (q.Length > 0 || categoryFiltered) Status = L.Get("CatMgr_Status_Showing", Items.Count, _all.Count);
        }

        /// <summary>
        /// The totals come from the CategoryManager summary for the same user and range, not from
        /// the rows in _all. If any step throws, the error is logged and each field not yet
        /// assigned keeps its previous text.
        /// </summary>
        private void RefreshSummary()
        {
            try
            {
                var dict = _isApplicationMode
                    ? SeldeTro.Utility.CategoryManager.GetApplicationCategorySummary(_user.Id, _startDate, _endDate)
                    : SeldeTro.Utility.CategoryManager.GetWebsiteCategorySummary(_user.Id, _startDate, _endDate);

                ProductiveTime = UtilityCl.ConvertSecondsToReadableTime(dict[ItemCategory.Productive]);
                UnproductiveTime = UtilityCl.ConvertSecondsToReadableTime(dict[ItemCategory.Unproductive]);
                NeutralTime = UtilityCl.ConvertSecondsToReadableTime(dict[ItemCategory.Neutral]);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error("CategoryManager.RefreshSummary: " + ex);
            }
        }

        /// <summary>
        /// Changes only the in-memory row and the pending queue, and a null row is ignored.
        /// </summary>
        public void OnRowCategoryChanged(CategoryItemRowVm row, ItemCategory newCat)
        {
            if (row == null) return;
            row.Category = newCat;
            _pending[row.Identifier] = newCat;
            PendingCount = _pending.Count;
            Status = L.Get("CatMgr_Status_RowChanged", row.DisplayName, newCat);
        }

        /// <summary>
        /// A null sequence is treated as empty; n counts every row passed in, including rows
        /// already pending, while PendingCount counts distinct identifiers.
        /// </summary>
        public void BulkUpdate(IEnumerable<CategoryItemRowVm> rows, ItemCategory cat)
        {
            int n = 0;
            foreach (var row in rows ?? Enumerable.Empty<CategoryItemRowVm>())
            {
                row.Category = cat;
                _pending[row.Identifier] = cat;
                n++;
            }
            PendingCount = _pending.Count;
            Status = L.Get("CatMgr_Status_BulkUpdated", n, cat);
        }

        /// <summary>
        /// Writes each pending entry through CategoryManager and counts successes and failures; in
        /// application mode, a key that does not parse as an int counts as a failure without any
        /// call. The queue is cleared only when every write succeeded: with 3 entries and 1 failure
        /// the result is (2, 1), all 3 entries stay pending, and a later call writes the 2
        /// successful ones again.
        /// </summary>
        public (int ok, int fail) PersistPending()
        {
            int ok = 0, fail = 0;
            foreach (var kv in _pending)
            {
                bool success = _isApplicationMode
                    ? (int.TryParse(kv.Key, out int appId) && SeldeTro.Utility.CategoryManager.SetApplicationCategory(_user.Id, appId, kv.Value))
                    : SeldeTro.Utility.CategoryManager.SetWebsiteCategory(_user.Id, kv.Key, kv.Value);
                if (success) ok++; else fail++;
            }
            if (fail == 0) _pending.Clear();
            PendingCount = _pending.Count;
            return (ok, fail);
        }

        /// <summary>
        /// Only empties the queue; rows already changed on screen keep their new Category until
        /// Reload rebuilds them.
        /// </summary>
        public void DiscardPending()
        {
            _pending.Clear();
            PendingCount = 0;
        }
    }
}
