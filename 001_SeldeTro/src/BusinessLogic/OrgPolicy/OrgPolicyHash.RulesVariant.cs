/*
 * Produces an order-independent SHA-256 fingerprint of a user rule set, so rule sets that differ
 * only in list order, surrounding whitespace or null versus empty lists hash alike. ComputeSha256
 * builds a normalized copy through Canonical, which passes each collection to a helper that trims
 * its text keys and sorts with ordinal comparison. It then serializes that copy to compact JSON
 * and hashes the UTF-8 bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace SeldeTro.BusinessLogic.OrgPolicy;

public static class OrgPolicyHash
{
    /// <summary>
    /// Compact output keeps formatting whitespace out of the hashed bytes, so changing these
    /// options changes every hash.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOpts = new() { WriteIndented = false };

    public static string ComputeSha256(OrgUserRulesDto rules)
    {
        var canon = Canonical(rules);
        var json = JsonSerializer.Serialize(canon, JsonOpts);

        using var sha = SHA256.Create();
        var bytes = Encoding.UTF8.GetBytes(json);
        var hash = sha.ComputeHash(bytes);

        // Yields 64 uppercase hex characters for the 32-byte digest, so any stored hash must be
        // compared with the same casing.
        return Convert.ToHexString(hash);
    }

    private static OrgUserRulesDto Canonical(OrgUserRulesDto a)
    {
        // Only group is copied as given without trimming, so surrounding whitespace in it still
        // changes the hash.
        return new OrgUserRulesDto
        {
            group = a.group,
            applicationLimit = CanonLimits(a.applicationLimit),
            categoryLimit = CanonCatLimits(a.categoryLimit),
            sites = CanonSites(a.sites),
            applicationAllowance = CanonAllowances(a.applicationAllowance),
            downtime = CanonicalDowntime(a.downtime),
            appCategories = CanonAppCats(a.appCategories),
            webCategories = CanonWebCats(a.webCategories),
            appGroups = CanonGroups(a.appGroups)
        };
    }

    private static List<OrgAppLimitDto> CanonLimits(List<OrgAppLimitDto>? xs)
    {
        // A null list becomes empty, and " Chrome" is trimmed to "Chrome" before sorting. Entries
        // with equal names are then ordered by timeLimit as ordinal text.
        return (xs ?? [])
            .Select(x => x with { appName = x.appName?.Trim() ?? "" })
            .OrderBy(x => x.appName, StringComparer.Ordinal)
            .ThenBy(x => x.timeLimit, StringComparer.Ordinal)
            .ToList();
    }

    private static List<OrgCategoryLimitDto> CanonCatLimits(List<OrgCategoryLimitDto>? xs)
    {
        return (xs ?? [])
            .Select(x => x with { category = x.category?.Trim() ?? "" })
            .OrderBy(x => x.category, StringComparer.Ordinal)
            .ThenBy(x => x.timeLimit, StringComparer.Ordinal)
            .ToList();
    }

    private static List<OrgSiteDto> CanonSites(List<OrgSiteDto>? xs)
    {
        return (xs ?? [])
            .Select(x => x with { url = x.url?.Trim() ?? "" })
            .OrderBy(x => x.url, StringComparer.Ordinal)
            .ThenBy(x => x.is_blocked)
            .ToList();
    }

    private static List<OrgAppAllowanceDto> CanonAllowances(List<OrgAppAllowanceDto>? xs)
    {
        return (xs ?? [])
            .Select(x => x with { app_name = x.app_name?.Trim() ?? "" })
            .OrderBy(x => x.app_name, StringComparer.Ordinal)
            .ThenBy(x => x.weekly_minutes)
            .ToList();
    }

    private static OrgDowntimeDto CanonicalDowntime(OrgDowntimeDto d)
    {
        // The downtime object itself is dereferenced, so it must not be null; a missing start or
        // end becomes an empty string.
        return d with { start = (d.start ?? "").Trim(), end = (d.end ?? "").Trim() };
    }

    private static List<OrgAppCategoryDto> CanonAppCats(List<OrgAppCategoryDto>? xs)
    {
        // Only category_name is sorted on, and OrderBy is stable, so entries sharing a category
        // keep their input order; swapping them changes the hash.
        return (xs ?? [])
            .Select(x => x with
            {
                category_name = x.category_name?.Trim() ?? "",
                app_name = x.app_name?.Trim() ?? ""
            })
            .OrderBy(x => x.category_name, StringComparer.Ordinal)
            .ToList();
    }

    private static List<OrgWebCategoryDto> CanonWebCats(List<OrgWebCategoryDto>? xs)
    {
        return (xs ?? [])
            .Select(x => x with
            {
                category_name = x.category_name?.Trim() ?? "",
                website_url = x.website_url?.Trim() ?? ""
            })
            .OrderBy(x => x.category_name, StringComparer.Ordinal)
            .ToList();
    }

    private static List<OrgAppGroupDto> CanonGroups(List<OrgAppGroupDto>? xs)
    {
        return (xs ?? [])
            .Select(x => x with { group_name = x.group_name?.Trim() ?? "" })
            .OrderBy(x => x.group_name, StringComparer.Ordinal)
            .ToList();
    }
}
