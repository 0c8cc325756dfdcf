/*
 * Computes a stable fingerprint of an organisation policy after merging its version-2 overrides
 * into it. ComputeHash first calls ApplyOverrides, which lays each parsed override over a JSON
 * round-trip copy made by CloneDto. Override fields are skipped while the app tamper-protect lock
 * is set. ComputeHash then projects the merged policy into an anonymous object whose lists are
 * reduced and mostly sorted. It serializes that to compact JSON and returns the Base64 MD5 digest
 * of its UTF-8 bytes, so policies that differ only in the order of sorted lists yield the same
 * hash.
 */
using System.Text.Json;
using SeldeTro.BusinessLogic.LocalPolicy;

namespace SeldeTro.BusinessLogic.OrgPolicy;

/// <summary>
/// ApplyOverrides is public too, so callers can get the same merged policy that ComputeHash hashes
/// without hashing it.
/// </summary>
public static class OrgPolicyHash
{
    /// <summary>
    /// Compact output keeps whitespace out of the hashed bytes; the JSON key names come from the
    /// anonymous object's property names, so renaming one there changes every hash.
    /// </summary>
    static readonly JsonSerializerOptions _json = new() { WriteIndented = false };

    /// <summary>
    /// A null src hashes an empty default policy.
    /// </summary>
    public static string ComputeHash(OrgPolicyDto? src)
    {
        // Overrides are merged first so the hash reflects the effective policy rather than the
        // stored base alone.
        var dto = ApplyOverrides(src);
        // When the merged policy has noEntries set, every list field below hashes as null while
        // scalar fields such as demo_mode, AppPolicy and SitePolicy still count; the src check
        // keeps a null input off this path.
        var noEntries = dto.noEntries && src is not null;

        // Each list is copied into a reduced shape and sorted with a fixed comparer, so source
        // order does not move the hash; for example subjectSyncIds ["b", "", "a"] becomes "a,b"
        // after empties are dropped. Exenames sort case-insensitively, delete aliases and
        // app-limit weekdays are uppercased, app-limit exenames are trimmed, and a null
        // lockFailedNetworkVerification hashes as false. logged_on_users and wipe_directives keep
        // their incoming order, so reordering them changes the hash.
        var hashObj = new
        {
            dto.identity_only_mode,
            dto.demo_mode,
            disable_app_connect_only = dto.disable_app_connect_only,
            disable_all_but_selected_app = dto.disable_all_but_selected_app,
            org_restrict_content_search = dto.org_restrict_content_search,
            logged_on_users = noEntries || dto.logged_on_users is null ? null
                : dto.logged_on_users.Select(u => u.syncId).ToArray(),
            app_category_policy = noEntries || dto.appCategoryPolicy is null ? null
                : dto.appCategoryPolicy.Select(c => new { n = c.categoryName, p = c.prodType })
                    .OrderBy(x => x.n, StringComparer.Ordinal).ToArray(),
            force_limit_applications = noEntries || dto.force_limit_applications is null ? null
                : dto.force_limit_applications.Select(a => new { n = a.exename, p = a.prodType })
                    .OrderBy(x => x.n, StringComparer.OrdinalIgnoreCase).ToArray(),
            browser_category_override = noEntries || dto.browser_category_override is null ? null
                : dto.browser_category_override.Select(o => new { d = o.domain, c = o.categoryName })
                    .OrderBy(x => x.d, StringComparer.Ordinal).ToArray(),
            holidays = noEntries || dto.holidays is null ? null
                : dto.holidays.Select(cal => new
                    {
                        n = cal.name,
                        d = string.Join(",", (cal.dates ?? new List<OrgHolidayDateDto>())
                            .Select(d => d.date + "|" + d.label)
                            .OrderBy(d => d, StringComparer.Ordinal))
                    })
                    .OrderBy(c => c.n, StringComparer.Ordinal)
                    .ToArray(),
            view_grants = noEntries || dto.view_grants is null ? null
                : dto.view_grants.Select(g => new
                    {
                        v = g.viewerSyncId,
                        s = string.Join(",", (g.subjectSyncIds ?? new List<string>())
                            .Where(x => !string.IsNullOrEmpty(x))
                            .OrderBy(x => x, StringComparer.Ordinal))
                    })
                    .OrderBy(g => g.v, StringComparer.Ordinal)
                    .ToArray(),
            AppPolicy = dto.AppPolicy,
            applicationDeleteAliases = noEntries || dto.applicationDeleteAliases is null ? null
                : dto.applicationDeleteAliases.Select(x => x.ToUpperInvariant())
                    .OrderBy(x => x, StringComparer.Ordinal).ToArray(),
            app_limits = noEntries || dto.appLimits is null ? null
                : dto.appLimits.Select(a => new OrgAppLimitDto
                    {
                        id = a.id, appName = a.appName, exename = a.exename?.Trim(), customname = a.customname,
                        prodType = a.prodType, appType = a.appType, groupLimit = a.groupLimit, group = a.group,
                        isActive = a.isActive, weekday = a.weekday?.ToUpperInvariant(), durationInSecAllowed = a.durationInSecAllowed,
                        durationSelectedText = a.durationSelectedText, description = a.description, activeSchedulesOnly = a.activeSchedulesOnly
                    })
                    .OrderBy(a => a.exename, StringComparer.OrdinalIgnoreCase)
                    .ThenBy(a => a.weekday, StringComparer.OrdinalIgnoreCase)
                    .ToArray(),
            category_limits = noEntries || dto.categoryLimit is null ? null
                : dto.categoryLimit.Select(c => new OrgCategoryLimitDto
                    {
                        categoryName = c.categoryName, categoryType = c.categoryType, isActive = c.isActive,
                        durationInSecAllowed = c.durationInSecAllowed, durationSelectedText = c.durationSelectedText, activeSchedulesOnly = c.activeSchedulesOnly,
                        lockFailedNetworkVerification = c.lockFailedNetworkVerification ?? false
                    })
                    .OrderBy(c => c.categoryName, StringComparer.Ordinal)
                    .ThenBy(c => c.categoryType, StringComparer.Ordinal)
                    .ToArray(),
            application_category = noEntries || dto.appCategory is null ? null
                : dto.appCategory.Select(a => new OrgAppCategoryDto { exename = a.exename, prodType = a.prodType, categoryName = a.categoryName, identifiedByName = a.identifiedByName })
                    .OrderBy(x => x.exename, StringComparer.OrdinalIgnoreCase)
                    .ToArray(),
            browser_category = noEntries || dto.web_category is null ? null
                : dto.web_category.Select(c => new OrgWebCategoryDto { domain = c.domain, categoryName = c.categoryName, urlRegex = c.urlRegex, titleRegex = c.titleRegex })
                    .OrderBy(x => x.domain, StringComparer.Ordinal)
                    .ToArray(),
            group_config = noEntries || dto.group_configuration is null ? null
                : dto.group_configuration.Select(g => new OrgAppGroupDto { groupName = g.groupName, weekday = g.weekday, hourPerWeek = g.hourPerWeek, hourAllowed = g.hourAllowed })
                    .OrderBy(x => x.groupName, StringComparer.OrdinalIgnoreCase)
                    .ToArray(),
            SiteExposurePolicy = dto.SitePolicy,
            sites = noEntries || dto.sites is null ? null
                : dto.sites.Select(s => new OrgSiteDto { name = s.name, URL = s.URL, weekday = s.weekday, isActive = s.isActive, type = s.type, logging = s.logging })
                    .OrderBy(x => x.URL, StringComparer.Ordinal)
                    .ThenBy(x => x.weekday, StringComparer.Ordinal)
                    .ToArray(),
            wipe_directives = noEntries || dto.wipe_directives is null ? null
                : dto.wipe_directives.Select(w => new { w.syncId, w.scope, w.runAfter, w.confirmedDate, w.autoTriggerMasterWipe })
        };

        // The property order of the anonymous type fixes the key order in the JSON, so moving a
        // property changes the hash.
        var json = JsonSerializer.Serialize(hashObj, _json);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(json);
        // The 16-byte MD5 digest encodes to a 24-character Base64 string ending in "==" padding.
        byte[] hash = System.Security.Cryptography.HashAlgorithm.Create("MD5")!.ComputeHash(bytes);
        return Convert.ToBase64String(hash);
    }

    /// <summary>
    /// Returns basePolicy with version2_overrides laid over it, skipping override fields while
    /// app_tamper_protect_lock is 1. With no overrides the caller's own instance comes back rather
    /// than a copy, and a null input yields a fresh default policy.
    /// </summary>
    public static OrgPolicyDto ApplyOverrides(OrgPolicyDto? basePolicy)
    {
        // The pattern matches only a non-null array with at least one element and binds it to
        // overrides; null or empty arrays take the early return.
        if (basePolicy?.version2_overrides is not { Length: > 0 } overrides)
            return basePolicy ?? new OrgPolicyDto();

        // Copying first keeps the assignments below from changing the caller's basePolicy.
        var result = CloneDto(basePolicy);
        // Cleared so the merged result does not still carry the overrides it has already absorbed.
        result.version2_overrides = null;

        // Entries are applied in the order ParseAll yields them, so a later entry that sets a
        // field replaces what an earlier one set; prio appears only in the log lines.
        foreach (var (policy, prio) in PolicyOverride.ParseAll(overrides))
        {
            // Read from result on each pass, but no branch below assigns app_tamper_protect_lock,
            // so the lock state from the base policy holds for every entry.
            bool tamperLock = result.app_tamper_protect_lock == 1;

            // Under the lock this logs and skips whenever NoEntries is null or true; an explicit
            // false still reaches the else branch, so the lock lets an override clear noEntries
            // but not set it.
            if (tamperLock && policy.NoEntries != false)
                Console.WriteLine($"[OrgPolicyHash] Policy override no_entries suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.NoEntries is bool no)
                result.noEntries = no;

            // Unlike noEntries, any non-null value is blocked under the lock; otherwise true maps
            // to 1 and false to 0 in the byte field.
            if (tamperLock && policy.DisableAppConnectOnly is not null)
                Console.WriteLine($"[OrgPolicyHash] Policy override disable_app_connect_only suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.DisableAppConnectOnly is bool dac)
                result.disable_app_connect_only = (byte)(dac ? 1 : 0);

            // The whole list is replaced by reference rather than merged entry by entry, as with
            // every list override below.
            if (tamperLock && policy.ForceLimitApplications is not null)
                Console.WriteLine($"[OrgPolicyHash] Policy override force_limit_applications suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.ForceLimitApplications is not null)
                result.force_limit_applications = policy.ForceLimitApplications;

            if (tamperLock && policy.BrowserCategoryOverride is not null)
                Console.WriteLine($"[OrgPolicyHash] Policy override browser_category_override suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.BrowserCategoryOverride is not null)
                result.browser_category_override = policy.BrowserCategoryOverride;

            if (tamperLock && policy.Holidays is not null)
                Console.WriteLine($"[OrgPolicyHash] Policy override holidays suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.Holidays is not null)
                result.holidays = policy.Holidays;

            // Only a non-null byte is copied, so an entry with a null AppPolicy leaves the earlier
            // value in place; SitePolicy below works the same way.
            if (tamperLock && policy.AppPolicy is not null)
                Console.WriteLine($"[OrgPolicyHash] Policy override AppPolicy suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.AppPolicy is byte ap)
                result.AppPolicy = ap;

            if (tamperLock && policy.SitePolicy is not null)
                Console.WriteLine($"[OrgPolicyHash] Policy override SitePolicy suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.SitePolicy is byte sp)
                result.SitePolicy = sp;

            // Aliases are stored as given; ComputeHash uppercases them only in its projection.
            if (tamperLock && policy.AppDeleteAliases is not null)
                Console.WriteLine($"[OrgPolicyHash] Policy override appDeleteAliases suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.AppDeleteAliases is not null)
                result.applicationDeleteAliases = policy.AppDeleteAliases;

            if (tamperLock && policy.AppCategoryPolicy is not null)
                Console.WriteLine($"[OrgPolicyHash] Policy override appCategoryPolicy suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.AppCategoryPolicy is not null)
                result.appCategoryPolicy = policy.AppCategoryPolicy;

            // appLimits are stored untrimmed; trimming exename and uppercasing weekday happen only
            // in the hash projection.
            if (tamperLock && policy.AppLimits is not null)
                Console.WriteLine($"[OrgPolicyHash] Policy override appLimits suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.AppLimits is not null)
                result.appLimits = policy.AppLimits;

            if (tamperLock && policy.CategoryLimit is not null)
                Console.WriteLine($"[OrgPolicyHash] Policy override categoryLimit suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.CategoryLimit is not null)
                result.categoryLimit = policy.CategoryLimit;

            if (tamperLock && policy.AppCategory is not null)
                Console.WriteLine($"[OrgPolicyHash] Policy override appCategory suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.AppCategory is not null)
                result.appCategory = policy.AppCategory;

            if (tamperLock && policy.WebCategory is not null)
                Console.WriteLine($"[OrgPolicyHash] Policy override webCategory suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.WebCategory is not null)
                result.web_category = policy.WebCategory;

            if (tamperLock && policy.Sites is not null)
                Console.WriteLine($"[OrgPolicyHash] Policy override sites suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.Sites is not null)
                result.sites = policy.Sites;

            // Empty subject ids in these grants stay in the merged result; ComputeHash drops them
            // only when hashing.
            if (tamperLock && policy.ViewGrants is not null)
                Console.WriteLine($"[OrgPolicyHash] Policy override viewGrants suppressed (app_tamper_protect_lock=1): prio={prio}");
            else if (policy.ViewGrants is not null)
                result.view_grants = policy.ViewGrants;
        }
        // The copy is detached from basePolicy, but list fields taken from overrides share
        // references with the parsed override entries.
        return result;
    }

    /// <summary>
    /// Makes a deep copy by round-tripping through System.Text.Json with default options, so only
    /// the members that serializer writes and reads survive the copy.
    /// </summary>
    static OrgPolicyDto CloneDto(OrgPolicyDto? src)
    {
        // ApplyOverrides reaches this only with a non-null policy; the guard covers a null
        // argument.
        if (src is null) return new OrgPolicyDto();
        var json = System.Text.Json.JsonSerializer.Serialize(src);
        // The null-forgiving operator relies on the object JSON written just above never
        // deserializing to null.
        return System.Text.Json.JsonSerializer.Deserialize<OrgPolicyDto>(json)!;
    }
}
