/*
 * Shows an admin every known category and app next to its productivity rule and its usage over the
 * last seven days, and lets the admin change a rule. On Loaded, LoadRows fills the master
 * collections from the local database and saved policies, then ApplyFilter copies the matching
 * rows into the view collections bound to the two lists. FetchOfficeAppsAsync may later merge in
 * office-wide apps. Row clicks go through Apply, which refuses changes under office management,
 * asks for the PIN once, saves through the CategoryManager setters and sets PolicyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SeldeTro.Localization;
using SeldeTro.Utility;

namespace SeldeTro.Dashboard.CategoryManager
{
    public partial class CategoryPolicyWindow : Window
    {
        /// <summary>
        /// Master category list in display order; the view collections below are always rebuilt
        /// from the masters and never edited directly.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<CategoryPolicyRow> _allCategories = new System.Collections.ObjectModel.ObservableCollection<CategoryPolicyRow>();
        private readonly System.Collections.ObjectModel.ObservableCollection<CategoryPolicyRow> _viewCategories = new System.Collections.ObjectModel.ObservableCollection<CategoryPolicyRow>();
        /// <summary>
        /// Master app list; besides LoadApps, FetchOfficeAppsAsync appends to it and re-sorts it.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<CategoryPolicyRow> _allApps = new System.Collections.ObjectModel.ObservableCollection<CategoryPolicyRow>();
        private readonly System.Collections.ObjectModel.ObservableCollection<CategoryPolicyRow> _viewApps = new System.Collections.ObjectModel.ObservableCollection<CategoryPolicyRow>();

        /// <summary>
        /// Written only by OnFilterChanged from the combo index; FilterInto skips rows whose
        /// Category differs.
        /// </summary>
        private ItemCategory? _filter; //null = All
        /// <summary>
        /// Never reset, so within one window instance the PIN dialog succeeds at most once.
        /// </summary>
        private bool _pinOk;           //admin PIN passed once this session

        /// <summary>True when at least one rule was changed.</summary>
        public bool PolicyChanged { get; private set; }

        /// <summary>
        /// The combo items are added in an order that OnFilterChanged relies on: index 1 maps to
        /// Productive, 2 to Unproductive, 3 to Neutral, and anything else means All.
        /// </summary>
        public CategoryPolicyWindow()
        {
            this.InitializeComponent();
            CategoriesList.ItemsSource = _viewCategories;
            AppsList.ItemsSource = _viewApps;
            FilterCombo.Items.Add("All");
            FilterCombo.Items.Add("Productive");
            FilterCombo.Items.Add("Unproductive");
            FilterCombo.Items.Add("Neutral");
            FilterCombo.SelectedIndex = 0;
            // LoadRows runs synchronously before the async fetch starts, so _allApps is already
            // filled when the fetch compares names against it.
            this.Loaded += (_, __) => { LoadRows(); FetchOfficeAppsAsync(); };
        }

        private void LoadRows()
        {
            try
            {
                LoadCategories();
                LoadApps();
                ApplyFilter();
                bool managed = SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyService.IsManaged;
                // Under office management the counts are replaced by a read-only notice, which
                // matches the refusal in Apply.
                StatusText.Text = managed
                    ? "Read-only — your office master controls these rules."
                    : $"{_allCategories.Count} categories · {_allApps.Count} apps";
            }
            catch (Exception ex)
            {
                // An exception partway through can leave one master list filled and the other
                // empty or partial; only the status line reports it.
                staticClassApplication.logger?.Error($"CategoryPolicy.LoadRows: {ex}");
                StatusText.Text = "Couldn't load rules.";
            }
        }

        //shown alongside each row so admin sees what actually ran this week when deciding a category.
        private void LoadCategories()
        {
            _allCategories.Clear();
            // Midnight today minus six days gives seven calendar days, today included; LoadApps
            // and FetchOfficeAppsAsync use the same span.
            DateTime since = DateTime.Now.Date.AddDays(-6);
            // Case-insensitive keys make names that differ only in letter case share one total.
            Dictionary<string, int> usage = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            try
            {
                using (CustomDbContext db = new CustomDbContext())
                {
                    // Sums seconds per category name in the query; empty names are dropped, and a
                    // database failure only logs, leaving every usage at zero.
                    foreach (var g in db.CategoryDailyUsages.Where(c => c.DtTimestamp >= since)
                                        .GroupBy(c => c.CategoryName)
                                        .Select(x => new { Name = x.Key, Sec = x.Sum(r => r.DurationInSecUsage) })
                                        .ToList())
                        if (!string.IsNullOrEmpty(g.Name)) usage[g.Name] = g.Sec;
                }
            }
            catch (Exception exU) { staticClassApplication.logger?.Error("CategoryPolicy cat time: " + exU.Message); }

            Dictionary<string, ItemCategory> policies = SeldeTro.Utility.CategoryManager.GetAllCategoryPolicies();
            //union categories with a saved rule, a known category name, anything seen this week, website categories.
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string k in usage.Keys) names.Add(k);
            // A website category may hold several names separated by '|': "News | Sports" adds
            // "News" and "Sports", and blank pieces are dropped.
            foreach (var wc in staticClassApplication.liWebsiteCategorys ?? new List<SeldeTro.BusinessLogic.WebsiteCategory>())
                if (!string.IsNullOrWhiteSpace(wc.Category))
                    foreach (string part in wc.Category.Split('|')) { string t = part.Trim(); if (t.Length > 0) names.Add(t); }
            foreach (string k in policies.Keys) names.Add(k);
            // The HashSet removes duplicates across all four sources without regard to case, so
            // each name gets exactly one row.
            foreach (string k in CategoryCatalog.All) names.Add(k);

            List<CategoryPolicyRow> rows = new List<CategoryPolicyRow>();
            foreach (string name in names)
            {
                // A name without usage leaves sec at 0, which is displayed as a dash.
                usage.TryGetValue(name, out int sec);
                // A saved rule takes precedence; otherwise the category is resolved from the name.
                ItemCategory cat = policies.TryGetValue(name, out ItemCategory c) ? c : SeldeTro.Utility.CategoryManager.ResolveCategoryByName(name);
                //any still-uncategorised category stays visible (catalog + neutral) — never fake productive/unproductive
                rows.Add(new CategoryPolicyRow { Name = name, Category = cat, IsApp = false, UsageSeconds = sec,
                    UsageDisplay = sec > 0 ? SeldeTro.Utility.UtilityCl.ConvertSecondsToReadableTime(sec) : "—" });
            }
            // Highest usage comes first, and ties are ordered by name ignoring case.
            foreach (var r in rows.OrderByDescending(r => r.UsageSeconds).ThenBy(r => r.Name, StringComparer.OrdinalIgnoreCase))
                _allCategories.Add(r);
        }

        private void LoadApps()
        {
            _allApps.Clear();
            DateTime since = DateTime.Now.Date.AddDays(-6);
            Dictionary<string, int> usage = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            try
            {
                using (CustomDbContext db = new CustomDbContext())
                {
                    // Three fixed app ids are excluded before grouping by id and summing seconds.
                    foreach (var g in db.AppUserCurrentUsageDayWiseFullDetails.Where(r => r.DtTimestamp >= since && r.AppId != 3 && r.AppId != 7 && r.AppId != 23)
                                        .GroupBy(r => r.AppId)
                                        .Select(x => new { AppId = x.Key, Sec = x.Sum(r => r.DurationInSecUsage) })
                                        .ToList())
                    {
                        // Each id is mapped to an exe name through the running-app list. Ids with
                        // no match or a blank exe are dropped, and ids sharing one exe name are
                        // added together.
                        var runApp = (staticClassApplication.liRunApps ?? new List<SeldeTro.BusinessLogic.NewRunningApp>())
                                     .FirstOrDefault(a => a.Id == g.AppId);
                        string exe = runApp?.exename;
                        if (!string.IsNullOrWhiteSpace(exe))
                        {
                            usage[exe] = (usage.TryGetValue(exe, out int s) ? s : 0) + g.Sec;
                        }
                    }
                }
            }
            catch (Exception exU) { staticClassApplication.logger?.Error("CategoryPolicy app time: " + exU.Message); }

            // Here the saved policies only contribute names; each row's category comes from
            // ResolveAppByName below.
            Dictionary<string, ItemCategory> policies = SeldeTro.Utility.CategoryManager.GetAllAppNamePolicies();
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string k in usage.Keys)    names.Add(k);
            foreach (string k in policies.Keys) names.Add(k);

            List<CategoryPolicyRow> rows = new List<CategoryPolicyRow>();
            foreach (string name in names)
            {
                usage.TryGetValue(name, out int sec);
                ItemCategory cat = SeldeTro.Utility.CategoryManager.ResolveAppByName(name);
                rows.Add(new CategoryPolicyRow { Name = name, Category = cat, IsApp = true, UsageSeconds = sec,
                    UsageDisplay = sec > 0 ? SeldeTro.Utility.UtilityCl.ConvertSecondsToReadableTime(sec) : "—" });
            }
            foreach (var r in rows.OrderByDescending(r => r.UsageSeconds).ThenBy(r => r.Name, StringComparer.OrdinalIgnoreCase))
                _allApps.Add(r);
        }

        //pull the office's app usage for the same week and merge in apps missing from the local list —
        //fills the App Rules list only, category totals are left alone so nothing double-counts.
        //no-op unless this PC is the office master.
        private async void FetchOfficeAppsAsync()
        {
            try
            {
                // Returns without doing anything unless this PC is both in an office and its
                // master.
                if (!SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyState.IsInOffice
                    || !SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyState.IsMaster)
                    return;
                //same week LoadApps covers.
                string endDay = DateTime.Now.ToString("yyyy-MM-dd"), startDay = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd");
                // After this await the method resumes on the window's context, where changing the
                // bound collections is allowed.
                var res = await SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyHttp.UsageQueryAsync(
                    SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyState.OrgCode, startDay, endDay, "lite");
                // A failed or empty reply leaves the local list untouched.
                if (res == null || !res.ok || res.usage == null) return;
                Dictionary<string, int> appUsage = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                foreach (var row in res.usage)
                {
                    if (string.IsNullOrWhiteSpace(row.topAppsJson)) continue;
                    try
                    {
                        // Each usage row carries a JSON list of name/second items. A row that
                        // fails to parse is skipped, and the remaining rows still count.
                        var es = JsonSerializer.Deserialize<List<SeldeTro.BusinessLogic.OrgPolicy.OrgUsageExporter.Item>>(row.topAppsJson);
                        if (es == null) continue;
                        foreach (var e in es)
                            if (e != null && !string.IsNullOrWhiteSpace(e.name))
                                appUsage[e.name] = (appUsage.TryGetValue(e.name, out int s) ? s : 0) + e.sec;
                    }
                    catch { }
                }
                if (appUsage.Count == 0) return;
                // Names already listed locally are skipped, so those rows keep their local usage
                // and are never counted twice.
                HashSet<string> have = new HashSet<string>(_allApps.Select(r => r.Name ?? ""), StringComparer.OrdinalIgnoreCase);
                bool added = false;
                foreach (var kv in appUsage)
                {
                    if (have.Contains(kv.Key)) continue;
                    _allApps.Add(new CategoryPolicyRow { Name = kv.Key, Category = SeldeTro.Utility.CategoryManager.ResolveAppByName(kv.Key),
                        IsApp = true, UsageSeconds = kv.Value,
                        UsageDisplay = kv.Value > 0 ? SeldeTro.Utility.UtilityCl.ConvertSecondsToReadableTime(kv.Value) : "—" });
                    have.Add(kv.Key); added = true;
                }
                if (!added) return;
                // The whole list is re-sorted with the same ordering as LoadApps and rebuilt, then
                // pushed to the view through ApplyFilter.
                var sorted = _allApps.OrderByDescending(r => r.UsageSeconds).ThenBy(r => r.Name, StringComparer.OrdinalIgnoreCase).ToList();
                _allApps.Clear();
                foreach (var r in sorted) _allApps.Add(r);
                ApplyFilter();
            }
            catch (Exception exFx) { staticClassApplication.logger?.Error("FetchOfficeApps: " + exFx); }
        }

        private void ApplyFilter()
        {
            // The null guard covers the case where SearchBox is not yet available; an empty query
            // matches every row.
            string q = (SearchBox?.Text ?? "").Trim();
            FilterInto(_allCategories, _viewCategories, q);
            FilterInto(_allApps, _viewApps, q);
        }

        /// <summary>
        /// A row must pass both the category filter and a case-insensitive substring match: the
        /// query "code" keeps "Code.exe" and "vscode".
        /// </summary>
        private void FilterInto(IEnumerable<CategoryPolicyRow> all, System.Collections.ObjectModel.ObservableCollection<CategoryPolicyRow> view, string q)
        {
            view.Clear();
            foreach (CategoryPolicyRow r in all)
            {
                if (_filter.HasValue && r.Category != _filter.Value) continue;
                if (q.Length > 0 && (r.Name ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) < 0) continue;
                view.Add(r);
            }
        }

        private void OnSearchChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) => ApplyFilter();

        private void OnFilterChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // These indexes match the order of the items added in the constructor.
            switch (FilterCombo.SelectedIndex)
            {
                case 1: _filter = ItemCategory.Productive; break;
                case 2: _filter = ItemCategory.Unproductive; break;
                case 3: _filter = ItemCategory.Neutral; break;
                default: _filter = null; break;
            }
            ApplyFilter();
        }

        /// <summary>
        /// Each handler passes its sender, whose Tag Apply reads as the row.
        /// </summary>
        private void OnSetProductive(object s, System.Windows.Input.MouseButtonEventArgs e) => Apply(s, ItemCategory.Productive);
        private void OnSetUnproductive(object s, System.Windows.Input.MouseButtonEventArgs e) => Apply(s, ItemCategory.Unproductive);
        private void OnSetNeutral(object s, System.Windows.Input.MouseButtonEventArgs e) => Apply(s, ItemCategory.Neutral);

        /// <returns>true when the admin PIN was entered correctly (asked once per session)</returns>
        private bool RequireAdminPin()
        {
            if (_pinOk) return true;
            using (ValidateAdminPIN pin = new ValidateAdminPIN())
            {
                // This is a WinForms dialog, so it returns a WinForms DialogResult; it must return
                // OK and also report IsValid.
                if (pin.ShowDialog() == System.Windows.Forms.DialogResult.OK && pin.IsValid)
                {
                    _pinOk = true;
                    return true;
                }
                return false;
            }
        }

        private void Apply(object sender, ItemCategory cat)
        {
            // Clicks on elements whose Tag is not a row are ignored.
            if (!((sender as System.Windows.FrameworkElement)?.Tag is CategoryPolicyRow row)) return;
            //Office rules win — say so instead of silently changing a local rule that won't stick.
            if (SeldeTro.BusinessLogic.OrgPolicy.OrgPolicyService.IsManaged)
            {
                System.Windows.MessageBox.Show(L.Get("Office_LockdownBlocked"), L.Get("Office_ConfirmCaption"),
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                return;
            }
            // Because this check comes before the PIN request, clicking the category a row already
            // has never prompts for the PIN.
            if (row.Category == cat) return;
            
            if (!RequireAdminPin())
            {
                StatusText.Text = "Admin PIN required to change productivity rules.";
                return;
            }
            // The row is updated before saving, and the matching setter is chosen by IsApp.
            row.Category = cat;
            // The policy setters log their own failures and return nothing, so a call that returns counts as saved.
            if (row.IsApp) SeldeTro.Utility.CategoryManager.SetAppNamePolicy(row.Name, cat);
            else SeldeTro.Utility.CategoryManager.SetCategoryPolicy(row.Name, cat);
            // ok is fixed at true, so the status line and PolicyChanged are set whenever the
            // setter returns.
            bool ok = true;
            if (ok) { StatusText.Text = $"{row.Name} → {cat}"; PolicyChanged = true; }
            // With a category filter active the row may no longer match, so the view is rebuilt;
            // under All the view would not change.
            if (_filter.HasValue) ApplyFilter();
        }

        private void OnDoneClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Setting DialogResult throws when the window was opened without ShowDialog; the
            // exception is swallowed so that Close still runs.
            try { this.DialogResult = true; } catch { /* not shown as a dialog */ }
            this.Close();
        }
    }
}
