/*
 * Decides whether an application or website counts as Productive, Unproductive or Neutral for a
 * user, and totals usage seconds by that decision. Categories come from database rows kept in
 * static in-memory caches. Two per-user maps (apps and domains) are filled together on the first
 * lookup for a user. Three global maps (category-name policies, executable-name policies and
 * domain overrides) are each loaded lazily while their field is still null. A lookup goes from the
 * per-user row to the global policies and then to Neutral. Every setter saves to the database
 * before it touches the cache, and catches, logs and swallows its errors instead of throwing them.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using SeldeTro.BusinessLogic;

namespace SeldeTro.Utility
{
    public static class CategoryManager
    {
        /// <summary>
        /// Outer key is the user id, inner key the app id. A user key alone marks that user as
        /// loaded. A user whose load failed part way keeps the partial map until ClearUserCache
        /// removes the key.
        /// </summary>
        private static Dictionary<int, Dictionary<int, ItemCategory>> _appCategoryCache = new Dictionary<int, Dictionary<int, ItemCategory>>();
        /// <summary>
        /// Per-user domain map, filled in the same InitializeCache call as the app map. It uses the
        /// default string comparer, so domain keys here are case-sensitive, unlike the policy and
        /// override maps below.
        /// </summary>
        private static Dictionary<int, Dictionary<string, ItemCategory>> _websiteCategoryCache = new Dictionary<int, Dictionary<string, ItemCategory>>();
        /// <summary>
        /// Category name to category. It is null until first loaded and compares names ignoring
        /// case.
        /// </summary>
        private static Dictionary<string, ItemCategory> _categoryPolicyCache;
        /// <summary>
        /// Executable name to category. It follows the same rule: null means not loaded yet, and
        /// keys ignore case.
        /// </summary>
        private static Dictionary<string, ItemCategory> _appNamePolicyCache;
        /// <summary>
        /// Domain to a category-name string, which may hold several names separated by commas. It
        /// is null until loaded.
        /// </summary>
        private static Dictionary<string, string> _websiteCategoryOverrideCache;

        // Loads the application and website categories of the given user into the caches
        private static void InitializeCache(int userId)
        {
            try
            {
                using (var context = new CustomDbContext())
                {
                    // The user keys are created before the queries run. A user with no rows, or
                    // whose query fails afterwards, therefore still counts as loaded and is not
                    // queried again on later lookups.
                    if (!_appCategoryCache.ContainsKey(userId))
                        _appCategoryCache[userId] = new Dictionary<int, ItemCategory>();

                    if (!_websiteCategoryCache.ContainsKey(userId))
                        _websiteCategoryCache[userId] = new Dictionary<string, ItemCategory>();

                    var appCategories = context.ApplicationCategories.Where(g => g.UserId == userId).ToList();

                    foreach (var app in appCategories)
                    {
                        ItemCategory category;

                        // Enum.TryParse without the ignoreCase flag is case-sensitive. A row whose
                        // stored text does not parse is skipped, and that app falls through to the
                        // name-policy fallback.
                        if (Enum.TryParse(app.ProdCategory, out category))
                            _appCategoryCache[userId][app.AppId] = category;
                    }

                    if (!_websiteCategoryCache.ContainsKey(userId))
                        _websiteCategoryCache[userId] = new Dictionary<string, ItemCategory>();

                    var websiteCategories = context.WebsiteCategorysProd.Where(g => g.UserId == userId).ToList();

                    foreach (var website in websiteCategories)
                    {
                        ItemCategory category;

                        // Same rule for domains: a row that does not parse is skipped, which
                        // leaves the domain to the category-policy fallback.
                        if (Enum.TryParse(website.ProduCategory, out category))
                            _websiteCategoryCache[userId][website.Domain] = category;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so a caller cannot tell a user with no rows
                // from a failed load.
                staticClassApplication.logger.Error("Error while loading the category cache: " + ex.Message);
            }
        }

        /// <summary>
        /// InitializeCache fills both per-user maps. The first app lookup for a user therefore also
        /// loads that user's website map, and a later GetWebsiteCategory for the same user does not
        /// query again.
        /// </summary>
        public static ItemCategory GetApplicationCategory(int userId, int appId)
        {
            // Load the user's categories on first use
            if (!_appCategoryCache.ContainsKey(userId))
                InitializeCache(userId);

            // This cannot throw, because InitializeCache always creates the user key when it is
            // missing. The one exception is an error thrown while it opens the store, before it creates the key.
            var userCache = _appCategoryCache[userId];

            // A per-user row wins even when it is Neutral, because ContainsKey tests presence
            // rather than value.
            if (userCache.ContainsKey(appId))
                return userCache[appId];

            // Fallback order is per-user row first, then the executable-name policy, then the
            // app's own appType, then Neutral.
            return ResolveAppByNamePolicy(appId);
        }

        public static ItemCategory GetWebsiteCategory(int userId, string domain)
        {
            // Load the user's categories on first use
            if (!_websiteCategoryCache.ContainsKey(userId))
                InitializeCache(userId);

            // Indexing here throws KeyNotFoundException if InitializeCache failed before it
            // created the keys.
            var userCache = _websiteCategoryCache[userId];

            // A per-user row set to Neutral also ends the lookup here. The category policies are
            // consulted only for domains that have no row.
            if (userCache.ContainsKey(domain))
                return userCache[domain];

            // Fallback order is per-user domain row first, then the category policies for the
            // domain's effective category names, then Neutral.
            return ResolveByCategoryPolicy(domain);
        }

        /// <summary>
        /// Upserts the user's row for the app and then mirrors it into the cache. Returns true when
        /// both steps succeed. Returns false after logging when any step throws. If the throw
        /// happens after SaveChanges, the row is stored even though the method returns false.
        /// </summary>
        public static bool UpdateCacheApp(int userId, int appId, ItemCategory category)
        {
            try
            {
                using (var context = new CustomDbContext())
                {
                    // At most one row per user and app is used: it is updated in place when found
                    // and inserted otherwise.
                    var app = context.ApplicationCategories.FirstOrDefault(g => g.UserId == userId && g.AppId == appId);

                    // Update database policy
                    if (app != null)
                    {
                        app.ProdCategory = category.ToString();
                        // Per-user rows are stamped with local time, while the global policy rows
                        // below use UTC.
                        app.LastModified = DateTime.Now;
                        context.Update(app);
                    }
                    else
                    {
                        var newApp = new ApplicationCategory();

                        newApp.UserId = userId;
                        newApp.AppId = appId;
                        newApp.ProdCategory = category.ToString();
                        newApp.LastModified = DateTime.Now;
                        context.ApplicationCategories.Add(newApp);
                    }

                    context.SaveChanges();

                    // A user not yet cached is loaded in full here, so a later
                    // GetApplicationCategory also finds the user's other stored rows.
                    if (_appCategoryCache.ContainsKey(userId) == false)
                        InitializeCache(userId);

                    _appCategoryCache[userId][appId] = category;
                }

                return true;
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error("Error while updating the application category: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Follows the same upsert-then-cache flow as UpdateCacheApp. The domain string is used
        /// exactly as passed, not trimmed or lowercased as in SetWebsiteCategoryOverride.
        /// </summary>
        public static bool UpdateCacheDomain(int userId, string domain, ItemCategory category)
        {
            try
            {
                using (var context = new CustomDbContext())
                {
                    var web = context.WebsiteCategorysProd.FirstOrDefault(g => g.UserId == userId && g.Domain == domain);

                    // Update database policy
                    if (web != null)
                    {
                        web.ProduCategory = category.ToString();
                        web.LastModified = DateTime.Now;
                        context.Update(web);
                    }
                    else
                    {
                        var newWeb = new WebsiteCategoryProd();

                        newWeb.UserId = userId;
                        newWeb.Domain = domain;
                        newWeb.ProduCategory = category.ToString();
                        newWeb.LastModified = DateTime.Now;
                        context.WebsiteCategorysProd.Add(newWeb);
                    }

                    context.SaveChanges();

                    // As in UpdateCacheApp, a user not yet cached has the other website rows
                    // loaded here.
                    if (_websiteCategoryCache.ContainsKey(userId) == false)
                        InitializeCache(userId);

                    _websiteCategoryCache[userId][domain] = category;
                }

                return true;
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error("Error while updating the website category: " + ex.Message);
                return false;
            }
        }

        internal static void InitializeCategoryPolicyCache()
        {
            // A fresh map replaces the field before loading, so calling this again discards all
            // cached policies and reloads them. If the query fails, the field is left as an empty
            // map rather than null, and the lazy getters do not retry.
            _categoryPolicyCache = new Dictionary<string, ItemCategory>(StringComparer.OrdinalIgnoreCase);

            try
            {
                using (var context = new CustomDbContext())
                {
                    var policies = context.CategoryProductivities.ToList();

                    foreach (CategoryProductivity policy in policies)
                    {
                        // Rows with no name are skipped. ProdType text that does not parse
                        // (case-sensitive) is skipped too, so such a name resolves to Neutral.
                        if (string.IsNullOrEmpty(policy.CategoryName))
                            continue;

                        ItemCategory category;

                        if (Enum.TryParse(policy.ProdType, out category))
                            _categoryPolicyCache[policy.CategoryName] = category;
                    }
                }
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error("Error while loading category policies: " + ex.Message);
            }
        }

        public static ItemCategory GetCategoryPolicy(string categoryName)
        {
            if (_categoryPolicyCache == null)
                InitializeCategoryPolicyCache();

            // Null or empty names resolve to Neutral. Neutral doubles as "no policy", so a policy set
            // to Neutral cannot be told apart from a missing one.
            if (string.IsNullOrEmpty(categoryName))
                return ItemCategory.Neutral;

            // Example: with a stored policy "Dev" set to Productive, " dev " is trimmed to "dev"
            // and matches through the case-insensitive comparer, giving Productive.
            var key = categoryName.Trim();

            ItemCategory category;

            if (_categoryPolicyCache.TryGetValue(key, out category))
                return category;

            return ItemCategory.Neutral;
        }

        public static Dictionary<string, ItemCategory> GetCategoryPolicies()
        {
            if (_categoryPolicyCache == null)
                InitializeCategoryPolicyCache();

            // Returns a copy, so callers can change it without touching the cache. The copy keeps
            // the case-insensitive comparer.
            return new Dictionary<string, ItemCategory>(_categoryPolicyCache, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Names that are empty or only whitespace are ignored without any error. Any other name is
        /// stored exactly as passed, untrimmed, both in the database and as the cache key, while
        /// GetCategoryPolicy trims its argument before lookup.
        /// </summary>
        public static void SetCategoryPolicy(string categoryName, ItemCategory category)
        {
            if (string.IsNullOrWhiteSpace(categoryName))
                return;

            try
            {
                using (var context = new CustomDbContext())
                {
                    var policy = context.CategoryProductivities.FirstOrDefault(p => p.CategoryName == categoryName);

                    if (policy != null)
                    {
                        policy.ProdType = category.ToString();
                        policy.UpdatedUtc = DateTime.UtcNow;
                        context.Update(policy);
                    }
                    else
                    {
                        var newPolicy = new CategoryProductivity();

                        newPolicy.CategoryName = categoryName;
                        newPolicy.ProdType = category.ToString();
                        newPolicy.UpdatedUtc = DateTime.UtcNow;
                        context.CategoryProductivities.Add(newPolicy);
                    }

                    context.SaveChanges();
                }

                // The cache is loaded from the database if no read has happened yet, so it also
                // holds the other policies.
                if (_categoryPolicyCache == null)
                    InitializeCategoryPolicyCache();

                _categoryPolicyCache[categoryName] = category;
            }
            catch (Exception ex)
            {
                // Unlike UpdateCacheApp, this setter returns nothing, so a caller cannot tell
                // whether the policy was saved.
                staticClassApplication.logger.Error("Error while saving the category policy: " + ex.Message);
            }
        }

        internal static void InitializeWebsiteCategoryOverrideCache()
        {
            // Same behaviour as InitializeCategoryPolicyCache: a call reloads everything, and a
            // failed load leaves an empty map that is not retried.
            _websiteCategoryOverrideCache = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            try
            {
                using (var context = new CustomDbContext())
                {
                    var policies = context.WebsiteCategoryPolicies.ToList();

                    foreach (WebsiteCategoryPolicy policy in policies)
                    {
                        if (string.IsNullOrWhiteSpace(policy.Domain) || string.IsNullOrWhiteSpace(policy.CategoryName))
                            continue;

                        // Both sides are trimmed, matching the Trim in GetWebsiteCategoryOverride.
                        // The value may still hold several comma-separated names, which callers
                        // split later.
                        _websiteCategoryOverrideCache[policy.Domain.Trim()] = policy.CategoryName.Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error("Error while loading website category overrides: " + ex.Message);
            }
        }

        public static string GetWebsiteCategoryOverride(string domain)
        {
            // Returns null, never an empty string, both for a blank domain and for a domain with
            // no override, since only non-blank names are ever stored.
            if (string.IsNullOrWhiteSpace(domain))
                return null;

            if (_websiteCategoryOverrideCache == null)
                InitializeWebsiteCategoryOverrideCache();

            string category;

            if (_websiteCategoryOverrideCache.TryGetValue(domain.Trim(), out category))
                return category;

            return null;
        }

        public static Dictionary<string, string> GetWebsiteCategoryOverrides()
        {
            if (_websiteCategoryOverrideCache == null)
                InitializeWebsiteCategoryOverrideCache();

            // Copy with the same comparer, so edits by the caller do not reach the cache.
            return new Dictionary<string, string>(_websiteCategoryOverrideCache, StringComparer.OrdinalIgnoreCase);
        }

        // An empty category name removes the override of the domain
        public static void SetWebsiteCategoryOverride(string domain, string categoryName)
        {
            if (string.IsNullOrWhiteSpace(domain))
                return;

            // The domain is trimmed and lowercased before it is stored. Cache lookups ignore case
            // anyway, so mixed-case input reaches the same override.
            string dom = domain.Trim().ToLowerInvariant();
            // A null name counts as empty and takes the removal branch below.
            string name = (categoryName ?? string.Empty).Trim();

            try
            {
                using (var context = new CustomDbContext())
                {
                    var policy = context.WebsiteCategoryPolicies.FirstOrDefault(p => p.Domain == dom);

                    if (name.Length == 0)
                    {
                        // If the domain has no row, nothing is saved, but the cache removal
                        // further down still runs.
                        if (policy != null)
                        {
                            context.WebsiteCategoryPolicies.Remove(policy);
                            context.SaveChanges();
                        }
                    }
                    else
                    {
                        if (policy != null)
                        {
                            policy.CategoryName = name;
                            policy.UpdatedUtc = DateTime.UtcNow;
                            context.Update(policy);
                        }
                        else
                        {
                            var newPolicy = new WebsiteCategoryPolicy();

                            newPolicy.Domain = dom;
                            newPolicy.CategoryName = name;
                            newPolicy.UpdatedUtc = DateTime.UtcNow;
                            context.WebsiteCategoryPolicies.Add(newPolicy);
                        }

                        context.SaveChanges();
                    }
                }

                // As in SetCategoryPolicy, the full cache is loaded from the database here if no
                // read has happened yet.
                if (_websiteCategoryOverrideCache == null)
                    InitializeWebsiteCategoryOverrideCache();

                // Whether removing or setting, the cache follows the database only after the save
                // has succeeded.
                if (name.Length == 0)
                    _websiteCategoryOverrideCache.Remove(dom);
                else
                    _websiteCategoryOverrideCache[dom] = name;
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error("Error while saving the website category override: " + ex.Message);
            }
        }

        // The override of the domain wins over the category list
        private static string EffectiveCategoryName(string domain)
        {
            string overrideName = GetWebsiteCategoryOverride(domain);

            if (!string.IsNullOrWhiteSpace(overrideName))
                return overrideName;

            // Only an exact, case-insensitive match on the whole domain counts. The shared site
            // list is searched one entry at a time on each call.
            var site = staticClassApplication.liWebsiteCategorys.FirstOrDefault(w => string.Equals(w.Domain, domain, StringComparison.OrdinalIgnoreCase));

            // Null when the domain is in neither source, which both callers treat as having no
            // category.
            return site?.Category;
        }

        /// <summary>
        /// Normalizes the effective category string for display. Example: " News,,Dev " splits into
        /// " News" and "Dev " with the empty entry dropped, trims to "News" and "Dev", and joins as
        /// "News, Dev". A blank domain, or one with no category, gives an empty string rather than
        /// null.
        /// </summary>
        public static string GetWebsiteCategoryNames(string domain)
        {
            if (string.IsNullOrWhiteSpace(domain))
                return string.Empty;

            string names = EffectiveCategoryName(domain);

            if (string.IsNullOrWhiteSpace(names))
                return string.Empty;

            return string.Join(", ", names.Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(n => n.Trim())
                .Where(n => n.Length > 0));
        }

        /// <summary>
        /// Looks only at the global sources and ignores the user's per-domain rows.
        /// GetWebsiteCategory reaches it only as a fallback, while GetWebsitePolicyCategoryTotals
        /// calls it directly.
        /// </summary>
        public static ItemCategory ResolveByCategoryPolicy(string domain)
        {
            if (string.IsNullOrWhiteSpace(domain))
                return ItemCategory.Neutral;

            string names = EffectiveCategoryName(domain);

            if (string.IsNullOrWhiteSpace(names))
                return ItemCategory.Neutral;

            // Names are tried left to right and the first one that maps to a category other than
            // Neutral wins. With "News, Dev" where only Dev maps to Productive, the result is
            // Productive.
            foreach (string part in names.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string name = part.Trim();

                // Entries made only of spaces survive the split and are dropped here after
                // trimming.
                if (name.Length == 0)
                    continue;

                ItemCategory category = GetCategoryPolicy(name);

                if (category != ItemCategory.Neutral)
                    return category;
            }

            // Reached when every name is unknown or maps to Neutral, for example "News, Games"
            // with neither name mapped.
            return ItemCategory.Neutral;
        }

        internal static void InitializeAppNamePolicyCache()
        {
            // Same reload and empty-on-failure behaviour as the category policy loader. Executable
            // names are used as stored, without trimming.
            _appNamePolicyCache = new Dictionary<string, ItemCategory>(StringComparer.OrdinalIgnoreCase);

            try
            {
                using (var context = new CustomDbContext())
                {
                    var policies = context.AppProductivities.ToList();

                    foreach (AppProductivity policy in policies)
                    {
                        if (string.IsNullOrEmpty(policy.ExeName))
                            continue;

                        ItemCategory category;

                        if (Enum.TryParse(policy.ProdType, out category))
                            _appNamePolicyCache[policy.ExeName] = category;
                    }
                }
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error("Error while loading application policies: " + ex.Message);
            }
        }

        public static Dictionary<string, ItemCategory> GetAppNamePolicies()
        {
            if (_appNamePolicyCache == null)
                InitializeAppNamePolicyCache();

            return new Dictionary<string, ItemCategory>(_appNamePolicyCache, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Works like SetCategoryPolicy. Blank names are ignored, the name is kept untrimmed as the
        /// database value and cache key, and failures are only logged.
        /// </summary>
        public static void SetAppNamePolicy(string exeName, ItemCategory category)
        {
            if (string.IsNullOrWhiteSpace(exeName))
                return;

            try
            {
                using (var context = new CustomDbContext())
                {
                    var policy = context.AppProductivities.FirstOrDefault(p => p.ExeName == exeName);

                    if (policy != null)
                    {
                        policy.ProdType = category.ToString();
                        policy.UpdatedUtc = DateTime.UtcNow;
                        context.Update(policy);
                    }
                    else
                    {
                        var newPolicy = new AppProductivity();

                        newPolicy.ExeName = exeName;
                        newPolicy.ProdType = category.ToString();
                        newPolicy.UpdatedUtc = DateTime.UtcNow;
                        context.AppProductivities.Add(newPolicy);
                    }

                    context.SaveChanges();
                }

                // As in SetCategoryPolicy, the other rows are loaded here if no read has happened
                // yet.
                if (_appNamePolicyCache == null)
                    InitializeAppNamePolicyCache();

                _appNamePolicyCache[exeName] = category;
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error("Error while saving the application policy: " + ex.Message);
            }
        }

        /// <summary>
        /// Unlike the database parsers above, this one ignores case, so an appType of "productive"
        /// still yields Productive. Blank or unknown text yields Neutral.
        /// </summary>
        private static ItemCategory AppTypeFromString(string appType)
        {
            if (string.IsNullOrWhiteSpace(appType))
                return ItemCategory.Neutral;

            ItemCategory category;

            if (Enum.TryParse(appType, true, out category))
                return category;

            return ItemCategory.Neutral;
        }

        public static ItemCategory GetAppNamePolicy(string exeName)
        {
            if (string.IsNullOrWhiteSpace(exeName))
                return ItemCategory.Neutral;

            if (_appNamePolicyCache == null)
                InitializeAppNamePolicyCache();

            ItemCategory category;

            // A stored name policy wins over appType even when that policy is Neutral, because
            // TryGetValue tests presence.
            if (_appNamePolicyCache.TryGetValue(exeName, out category))
                return category;

            // Only apps currently in liRunApps can supply an appType. Any other executable falls
            // to Neutral.
            var app = staticClassApplication.liRunApps.FirstOrDefault(a => string.Equals(a.exename, exeName, StringComparison.OrdinalIgnoreCase));

            return AppTypeFromString(app?.appType);
        }

        private static ItemCategory ResolveAppByNamePolicy(int appId)
        {
            // Apps missing from liRunApps resolve to Neutral, even when a name policy exists for
            // their executable.
            var app = staticClassApplication.liRunApps.FirstOrDefault(a => a.Id == appId);

            if (app == null || string.IsNullOrWhiteSpace(app.exename))
                return ItemCategory.Neutral;

            if (_appNamePolicyCache == null)
                InitializeAppNamePolicyCache();

            ItemCategory category;

            if (_appNamePolicyCache.TryGetValue(app.exename, out category))
                return category;

            // Only when no name policy matches does the app's own appType string decide. The match
            // on the executable name ignores case through the cache comparer.
            return AppTypeFromString(app.appType);
        }

        /// <summary>
        /// Returns seconds per category, starting at zero for Productive, Unproductive and Neutral.
        /// On an error it returns whatever was added so far.
        /// </summary>
        public static Dictionary<ItemCategory, int> GetAppCategoryTotals(int userId, DateTime startDate, DateTime endDate)
        {
            // Seeding the three keys makes a category with no usage appear as 0 rather than be
            // missing.
            var totals = new Dictionary<ItemCategory, int>();

            totals.Add(ItemCategory.Productive, 0);
            totals.Add(ItemCategory.Unproductive, 0);
            totals.Add(ItemCategory.Neutral, 0);

            try
            {
                using (var context = new CustomDbContext())
                {
                    // Seconds are summed per app by the database query. Both date bounds are
                    // inclusive, and rows with AppId 0 are left out. Each app is then categorized
                    // in memory through GetApplicationCategory, which may load the user's cache on
                    // first use.
                    var usage = context.AppUserCurrentUsageDayWiseFullDetails
                        .Where(u => u.UserId == userId && u.Date >= startDate && u.Date <= endDate && u.AppId != 0)
                        .GroupBy(u => u.AppId)
                        .Select(g => new { AppId = g.Key, TotalSeconds = g.Sum(u => u.TotalSeconds) })
                        .ToList();

                    foreach (var item in usage)
                    {
                        ItemCategory category = GetApplicationCategory(userId, item.AppId);
                        // Example: two apps resolving to Productive with 120 and 30 seconds give
                        // Productive = 150. The indexer reads an existing key, so only the three
                        // seeded categories can be added to. Any other resolved value throws and
                        // ends the loop through the catch.
                        totals[category] = totals[category] + item.TotalSeconds;
                    }
                }
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error("Error while totalling application usage: " + ex.Message);
            }

            return totals;
        }

        public static Dictionary<ItemCategory, int> GetWebsiteCategoryTotals(int userId, DateTime startDate, DateTime endDate)
        {
            var totals = new Dictionary<ItemCategory, int>();

            totals.Add(ItemCategory.Productive, 0);
            totals.Add(ItemCategory.Unproductive, 0);
            totals.Add(ItemCategory.Neutral, 0);

            try
            {
                using (var context = new CustomDbContext())
                {
                    // Rows are grouped by DomainName as recorded. Each group is resolved through
                    // GetWebsiteCategory, so the user's own per-domain rows take part in this
                    // total.
                    var usage = context.DomainVisitedLists
                        .Where(v => v.UserId == userId && v.DateandTime >= startDate && v.DateandTime <= endDate)
                        .GroupBy(v => v.DomainName)
                        .Select(g => new { Domain = g.Key, TotalSeconds = g.Sum(v => v.TotalSeconds) })
                        .ToList();

                    foreach (var item in usage)
                    {
                        ItemCategory category = GetWebsiteCategory(userId, item.Domain);
                        totals[category] = totals[category] + item.TotalSeconds;
                    }
                }
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error("Error while totalling website usage: " + ex.Message);
            }

            return totals;
        }

        public static bool HasAppNamePolicy(int appId)
        {
            // Returns true only when a stored name policy exists for the app's running executable.
            // An appType alone, or an app missing from liRunApps, gives false. This distinguishes
            // a Neutral name policy from no policy, which GetAppNamePolicy cannot show.
            var app = staticClassApplication.liRunApps.FirstOrDefault(a => a.Id == appId);

            if (app == null || string.IsNullOrWhiteSpace(app.exename))
                return false;

            if (_appNamePolicyCache == null)
                InitializeAppNamePolicyCache();

            ItemCategory category;

            return _appNamePolicyCache.TryGetValue(app.exename, out category);
        }

        public static Dictionary<ItemCategory, int> GetWebsitePolicyCategoryTotals(int userId, DateTime startDate, DateTime endDate)
        {
            var totals = new Dictionary<ItemCategory, int>();

            totals.Add(ItemCategory.Productive, 0);
            totals.Add(ItemCategory.Unproductive, 0);
            totals.Add(ItemCategory.Neutral, 0);

            try
            {
                using (var context = new CustomDbContext())
                {
                    // Uses the same grouping and date bounds as GetWebsiteCategoryTotals, but each
                    // domain is resolved only from overrides, the site list and category policies.
                    // Two users with the same visits therefore get the same split.
                    var usage = context.DomainVisitedLists
                        .Where(v => v.UserId == userId && v.DateandTime >= startDate && v.DateandTime <= endDate)
                        .GroupBy(v => v.DomainName)
                        .Select(g => new { Domain = g.Key, TotalSeconds = g.Sum(v => v.TotalSeconds) })
                        .ToList();

                    foreach (var item in usage)
                    {
                        // A null or blank domain key resolves to Neutral here instead of reaching
                        // the dictionary lookups.
                        ItemCategory category = ResolveByCategoryPolicy(item.Domain);
                        totals[category] = totals[category] + item.TotalSeconds;
                    }
                }
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error("Error while totalling website usage by policy: " + ex.Message);
            }

            return totals;
        }

        // Drops the cached categories of the user so that they are reloaded on next use
        public static void ClearUserCache(int userId)
        {
            // Only this user's two per-user maps are dropped; the global policy and override
            // caches stay. The next lookup for the user reloads both maps from the database.
            if (_appCategoryCache.ContainsKey(userId))
                _appCategoryCache.Remove(userId);

            if (_websiteCategoryCache.ContainsKey(userId))
                _websiteCategoryCache.Remove(userId);
        }
            // ---- The names the views and the office policy call these by ----
        public static Dictionary<string, ItemCategory> GetAllCategoryPolicies() => GetCategoryPolicies();
        /// <summary>
        /// These forward to the methods above with no added behaviour, so a change to the lookup
        /// rules applies under both names.
        /// </summary>
        public static Dictionary<string, ItemCategory> GetAllAppNamePolicies() => GetAppNamePolicies();
        public static Dictionary<string, string> GetAllWebsiteCategoryOverrides() => GetWebsiteCategoryOverrides();
        public static ItemCategory ResolveCategoryByName(string categoryName) => GetCategoryPolicy(categoryName);
        public static ItemCategory ResolveAppByName(string exeName) => GetAppNamePolicy(exeName);
        public static string GetWebsiteCategoryName(string domain) => GetWebsiteCategoryNames(domain);
        /// <summary>
        /// Returns false on failure exactly as UpdateCacheApp does, including when the row was
        /// saved before a later step threw.
        /// </summary>
        public static bool SetApplicationCategory(int userId, int appId, ItemCategory category) => UpdateCacheApp(userId, appId, category);
        public static bool SetWebsiteCategory(int userId, string domain, ItemCategory category) => UpdateCacheDomain(userId, domain, category);
        public static Dictionary<ItemCategory, int> GetApplicationCategorySummary(int userId, DateTime startDate, DateTime endDate) => GetAppCategoryTotals(userId, startDate, endDate);
        public static Dictionary<ItemCategory, int> GetWebsiteCategorySummary(int userId, DateTime startDate, DateTime endDate) => GetWebsiteCategoryTotals(userId, startDate, endDate);
        /// <summary>
        /// userId only selects the visit rows. The categories come from the global policies alone,
        /// never from that user's per-domain choices.
        /// </summary>
        public static Dictionary<ItemCategory, int> GetWebsiteCategorySummaryGlobal(int userId, DateTime startDate, DateTime endDate) => GetWebsitePolicyCategoryTotals(userId, startDate, endDate);
        public static void ClearCache(int userId) => ClearUserCache(userId);

        /// <summary>
        /// The domain-to-category overrides to share with the office: the stored overrides, with
        /// the entries of <paramref name="extra"/> (when given) taking precedence.
        /// </summary>
        public static Dictionary<string, string> ExportWebsiteCategoryOverridesMerged(Dictionary<string, string> extra)
        {
            // Starts from a copy of the stored overrides, so the cache itself is not changed.
            var merged = new Dictionary<string, string>(GetWebsiteCategoryOverrides(), StringComparer.OrdinalIgnoreCase);
            if (extra != null)
                foreach (var kv in extra) merged[kv.Key] = kv.Value;
            return merged;
        }
    }
}
