using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace SeldeTro.BusinessLogic.OrgPolicy;

// The canonical form and hash of one user's rules (called by OrgPolicyService; the tables of
// OrgPolicyHash.PointerTablesAccessors/PointerTablesSorting point at these helpers).
public static partial class OrgPolicyHash
{
    private static readonly JsonSerializerOptions JsonOpts = new JsonSerializerOptions { WriteIndented = false };

    private static IntPtr[] ResourceManagerAddingCultureFromConfigFileThreadPriority;
    private static nint[] FindConnectionPointSettings, CalendargetLevel, ToSingleChangeType, IntegrityStreamNoGCInProgress, CngAlgorithmIDRemoteLogonIdSid, RetvalSignData;

    /// <summary>Lowercase hex SHA-256 of the rules in canonical form: list order, surrounding blanks and null lists do not change it.</summary>
    public static string ComputeRules(OrgUserRulesDto rules)
    {
        var canon = new OrgUserRulesDto
        {
            appLimits = CanonAppLimits(rules?.appLimits),
            categoryLimits = CanonCatLimits(rules?.categoryLimits),
            siteBlacklist = CanonicalSites(rules?.siteBlacklist),
            siteWhitelist = CanonicalSites(rules?.siteWhitelist),
            appAllowances = CanonAllowances(rules?.appAllowances),
            appCategories = CanonAppCats(rules?.appCategories),
            webCategories = CanonWebCats(rules?.webCategories),
            appGroups = CanonGroups(rules?.appGroups),
            downtime = CanonicalDowntime(rules?.downtime),
        };
        using var sha = SHA256.Create();
        var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(canon, JsonOpts)));
        return string.Concat(hash.Select(b => b.ToString("x2")));
    }

    private static string T(string s) => (s ?? "").Trim();

    private static List<OrgAppLimitDto> CanonAppLimits(List<OrgAppLimitDto>? xs) => (xs ?? new List<OrgAppLimitDto>())
        .Select(x => new OrgAppLimitDto { exename = T(x.exename), customname = T(x.customname), appType = T(x.appType), durationInSecAllowed = x.durationInSecAllowed, weekday = T(x.weekday), durationSelectedText = T(x.durationSelectedText) })
        .OrderBy(x => x.exename, StringComparer.Ordinal).ThenBy(x => x.weekday, StringComparer.Ordinal).ToList();

    private static List<OrgCategoryLimitDto> CanonCatLimits(List<OrgCategoryLimitDto>? xs) => (xs ?? new List<OrgCategoryLimitDto>())
        .Select(x => new OrgCategoryLimitDto { categoryName = T(x.categoryName), durationInSecAllowed = x.durationInSecAllowed, weekday = T(x.weekday), durationSelectedText = T(x.durationSelectedText) })
        .OrderBy(x => x.categoryName, StringComparer.Ordinal).ThenBy(x => x.weekday, StringComparer.Ordinal).ToList();

    private static List<OrgSiteDto> CanonicalSites(List<OrgSiteDto>? xs) => (xs ?? new List<OrgSiteDto>())
        .Select(HashLambdaCache.CanonicalSite).OrderBy(HashLambdaCache.SiteUrlExcluded, StringComparer.Ordinal).ThenBy(HashLambdaCache.SiteChannelName, StringComparer.Ordinal).ThenBy(HashLambdaCache.SiteFullDomainAllow).ThenBy(HashLambdaCache.SiteFullChannelAllow).ToList();

    private static List<OrgAppAllowanceDto> CanonAllowances(List<OrgAppAllowanceDto>? xs) => (xs ?? new List<OrgAppAllowanceDto>())
        .Select(HashLambdaCache.CanonicalAppAllowance).Where(HashLambdaCache.AllowanceHasExe).OrderBy(HashLambdaCache.AllowanceExe, StringComparer.Ordinal).ThenBy(HashLambdaCache.AllowanceExpiresAt, StringComparer.Ordinal).ToList();

    private static List<OrgAppCategoryDto> CanonAppCats(List<OrgAppCategoryDto>? xs) => (xs ?? new List<OrgAppCategoryDto>())
        .Select(x => new OrgAppCategoryDto { exename = T(x.exename), prodCategory = T(x.prodCategory) })
        .OrderBy(x => x.exename, StringComparer.Ordinal).ThenBy(x => x.prodCategory, StringComparer.Ordinal).ToList();

    private static List<OrgWebCategoryDto> CanonWebCats(List<OrgWebCategoryDto>? xs) => (xs ?? new List<OrgWebCategoryDto>())
        .Select(x => new OrgWebCategoryDto { domain = T(x.domain), produCategory = T(x.produCategory) })
        .OrderBy(x => x.domain, StringComparer.Ordinal).ThenBy(x => x.produCategory, StringComparer.Ordinal).ToList();

    private static List<OrgAppGroupDto> CanonGroups(List<OrgAppGroupDto>? xs) => (xs ?? new List<OrgAppGroupDto>())
        .Select(HashLambdaCache.CanonicalAppGroup).OrderBy(HashLambdaCache.AppGroupKey, StringComparer.Ordinal).ToList();

    private static OrgDowntimeDto CanonicalDowntime(OrgDowntimeDto? d)
    {
        var c = new OrgDowntimeDto();
        for (int i = 0; i < 4; i++)
        {
            c.deny[i] = CanonicalWindow(d?.deny, i);
            c.allow[i] = CanonicalWindow(d?.allow, i);
        }
        return c;
    }

    /// <summary>Slot index of the list as start/end trimmed; an absent or blank slot is null.</summary>
    private static OrgTimeWindowDto CanonicalWindow(List<OrgTimeWindowDto>? windows, int index)
    {
        var w = windows != null && index < windows.Count ? windows[index] : null;
        if (w == null || (string.IsNullOrWhiteSpace(w.start) && string.IsNullOrWhiteSpace(w.end))) return null;
        return new OrgTimeWindowDto { start = T(w.start), end = T(w.end) };
    }

    // Web-category table slots of OrgPolicyHash.PointerTablesSorting (InitWebCategoryTable).
    private static List<OrgWebCategoryDto> StoreOperationSetDeploymentMetadataEnsureCharCapacity() => new();
    private static Func<OrgWebCategoryDto, OrgWebCategoryDto> ToOADateRegistryAccessRule() => x => new OrgWebCategoryDto { domain = T(x.domain), produCategory = T(x.produCategory) };
    private static HashLambdaCache IsClrTypeNamespaceResourceManagerFoundResourceSetInCacheUnexpected() => HashLambdaCache.Instance;
    private static Func<OrgWebCategoryDto, OrgWebCategoryDto> PermissionRequestEvidenceGenerateManifest(object target, nint method) => ToOADateRegistryAccessRule();
    private static IEnumerable<OrgWebCategoryDto> IgnoreSymbolStoreSequencePointsGetAccessRules(IEnumerable<OrgWebCategoryDto> e, Func<OrgWebCategoryDto, OrgWebCategoryDto> f) => e.Select(f);
    private static Func<OrgWebCategoryDto, string> getLongDatePatternReplace() => x => x.domain;
    private static Func<OrgWebCategoryDto, string> BinaryObjectWithMapAsSeason(object target, nint method) => getLongDatePatternReplace();
    private static StringComparer AccountControllersSidDXNNDS() => StringComparer.Ordinal;
    private static IOrderedEnumerable<OrgWebCategoryDto> COREPATHTOOLONGReason(IEnumerable<OrgWebCategoryDto> e, Func<OrgWebCategoryDto, string> f, IComparer<string> c) => e.OrderBy(f, c);
    private static List<OrgWebCategoryDto> DebuggerBrowsableStateGetDefaultReader(IEnumerable<OrgWebCategoryDto> e) => e.ToList();
}

// Lambda cache of OrgPolicyHash's canonical list helpers (compiler-made; written from its use sites in OrgPolicyHash.PointerTablesSorting).
internal sealed class HashLambdaCache
{
    public static readonly HashLambdaCache Instance = new HashLambdaCache();
    private static string T(string s) => (s ?? "").Trim();
    public static Func<OrgAppGroupDto, OrgAppGroupDto> CanonicalAppGroup = g => new OrgAppGroupDto
    {
        exenameCsv = string.Join(",", T(g.exenameCsv).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(TrimPart).Where(IsNonEmpty).OrderBy(SameText, StringComparer.Ordinal)),
        weekday = T(g.weekday), durationInSecAllowed = g.durationInSecAllowed, durationSelectedText = T(g.durationSelectedText), windowText = T(g.windowText),
        violationAction = T(g.violationAction), pauseKeepsGroupLimit = g.pauseKeepsGroupLimit, scope = T(g.scope), initialSec = g.initialSec, initialPerPeriod = T(g.initialPerPeriod)
    };
    public static Func<OrgAppGroupDto, string> AppGroupKey = g => g.exenameCsv + "\t" + g.weekday;
    public static Func<string, string> TrimPart = s => s.Trim();
    public static Func<string, bool> IsNonEmpty = s => s.Length > 0;
    public static Func<string, string> SameText = s => s;
    public static Func<OrgSiteDto, OrgSiteDto> CanonicalSite = s => new OrgSiteDto
    {
        urlExcluded = T(s.urlExcluded), youtubeChannelName = T(s.youtubeChannelName), fullDomainAllow = s.fullDomainAllow, fullYoutubeChannelAllow = s.fullYoutubeChannelAllow,
        urlAsTyped = T(s.urlAsTyped), expiresAt = T(s.expiresAt), source = T(s.source), approvedUtc = T(s.approvedUtc), requestId = T(s.requestId), channelHandleUrl = T(s.channelHandleUrl)
    };
    public static Func<OrgSiteDto, string> SiteUrlExcluded = s => s.urlExcluded;
    public static Func<OrgSiteDto, string> SiteChannelName = s => s.youtubeChannelName;
    public static Func<OrgSiteDto, bool> SiteFullDomainAllow = s => s.fullDomainAllow;
    public static Func<OrgSiteDto, bool> SiteFullChannelAllow = s => s.fullYoutubeChannelAllow;
    public static Func<OrgAppAllowanceDto, OrgAppAllowanceDto> CanonicalAppAllowance = a => new OrgAppAllowanceDto { exename = T(a.exename), channelHandleUrl = T(a.channelHandleUrl), expiresAt = T(a.expiresAt), source = T(a.source), approvedUtc = T(a.approvedUtc), requestId = T(a.requestId) };
    public static Func<OrgAppAllowanceDto, bool> AllowanceHasExe = a => a.exename.Length > 0;
    public static Func<OrgAppAllowanceDto, string> AllowanceExe = a => a.exename;
    public static Func<OrgAppAllowanceDto, string> AllowanceExpiresAt = a => a.expiresAt;
}
