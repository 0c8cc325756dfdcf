/*
 * Builds six static tables of method addresses, one each for web categories, app groups, text
 * fragments, sites, app allowances and downtime windows, and keeps each in a static nint array of
 * this partial class. Every Init method allocates a new array and stores, at fixed indices, the
 * address of a static method. Each address is cast to a managed function-pointer type whose
 * parameters and return type match that method. Most targets do one step of a LINQ pipeline:
 * create a list, fetch a delegate or comparer, project, filter, order ordinally, then materialize
 * with ToList or string.Join. In the pipeline tables the indices follow that step order, and the
 * downtime table holds builders and accessors for deny and allow window lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldeTro.BusinessLogic.OrgPolicy;

public static partial class OrgPolicyHash
{
    #region Methods

    /// <summary>
    /// Fills FindConnectionPointSettings at every index from 0 to 9, including 3 and 6, whose
    /// targets take an object and an nint and return a selector delegate. The target methods are
    /// named as they stand, and only the signatures written in the casts are stated here.
    /// </summary>
    private static unsafe void InitWebCategoryTable()
    {
        // Assigning a new array replaces any earlier one, so calling this method again starts from
        // an empty table instead of adding to the old entries.
        FindConnectionPointSettings = new nint[10];
        // The cast fixes how the slot must be invoked: the nint has to be cast back to this exact
        // function-pointer type, here a parameterless method returning List<OrgWebCategoryDto>,
        // before it can be called.
        FindConnectionPointSettings[0] = (nint)(delegate* managed<List<OrgWebCategoryDto>>)(&StoreOperationSetDeploymentMetadataEnsureCharCapacity);
        FindConnectionPointSettings[1] = (nint)(delegate* managed<Func<OrgWebCategoryDto, OrgWebCategoryDto>>)(&ToOADateRegistryAccessRule);
        FindConnectionPointSettings[2] = (nint)(delegate* managed<HashLambdaCache>)(&IsClrTypeNamespaceResourceManagerFoundResourceSetInCacheUnexpected);
        FindConnectionPointSettings[3] = (nint)(delegate* managed<object, nint, Func<OrgWebCategoryDto, OrgWebCategoryDto>>)(&PermissionRequestEvidenceGenerateManifest);
        FindConnectionPointSettings[4] = (nint)(delegate* managed<IEnumerable<OrgWebCategoryDto>, Func<OrgWebCategoryDto, OrgWebCategoryDto>, IEnumerable<OrgWebCategoryDto>>)(&IgnoreSymbolStoreSequencePointsGetAccessRules);
        FindConnectionPointSettings[5] = (nint)(delegate* managed<Func<OrgWebCategoryDto, string>>)(&getLongDatePatternReplace);
        FindConnectionPointSettings[6] = (nint)(delegate* managed<object, nint, Func<OrgWebCategoryDto, string>>)(&BinaryObjectWithMapAsSeason);
        FindConnectionPointSettings[7] = (nint)(delegate* managed<StringComparer>)(&AccountControllersSidDXNNDS);
        FindConnectionPointSettings[8] = (nint)(delegate* managed<IEnumerable<OrgWebCategoryDto>, Func<OrgWebCategoryDto, string>, IComparer<string>, IOrderedEnumerable<OrgWebCategoryDto>>)(&COREPATHTOOLONGReason);
        FindConnectionPointSettings[9] = (nint)(delegate* managed<IEnumerable<OrgWebCategoryDto>, List<OrgWebCategoryDto>>)(&DebuggerBrowsableStateGetDefaultReader);
    }

    /// <summary>
    /// Each call returns a new empty list, so two uses of slot 0 never share one list.
    /// </summary>
    private static List<OrgAppGroupDto> NewAppGroupList()
    {
        return new();
    }

    /// <summary>
    /// The table stores this getter and not the delegate itself, so
    /// HashLambdaCache.CanonicalAppGroup is read only when the slot is invoked.
    /// </summary>
    private static Func<OrgAppGroupDto, OrgAppGroupDto> AppGroupIdentitySelector()
    {
        return HashLambdaCache.CanonicalAppGroup;
    }

    private static HashLambdaCache AppGroupLambdaCache()
    {
        return HashLambdaCache.Instance;
    }

    /// <summary>
    /// Select is deferred: func runs once per element only when the result is enumerated, for
    /// example by AppGroupsToList, and runs again on every further enumeration.
    /// </summary>
    private static IEnumerable<OrgAppGroupDto> SelectAppGroups(IEnumerable<OrgAppGroupDto> enumerable, Func<OrgAppGroupDto, OrgAppGroupDto> func)
    {
        return enumerable.Select(func);
    }

    private static Func<OrgAppGroupDto, string> AppGroupKeySelector()
    {
        return HashLambdaCache.AppGroupKey;
    }

    /// <summary>
    /// Ordinal comparison looks at UTF-16 code units, so case counts: "Zoo" sorts before "apple"
    /// because 'Z' is 0x5A and 'a' is 0x61.
    /// </summary>
    private static StringComparer AppGroupComparer()
    {
        return StringComparer.Ordinal;
    }

    /// <summary>
    /// OrderBy is stable, so app groups with equal keys keep their input order. The sort itself
    /// waits until the result is enumerated. With the ordinal comparer a null key sorts before any
    /// non-null key.
    /// </summary>
    private static IOrderedEnumerable<OrgAppGroupDto> OrderAppGroups(IEnumerable<OrgAppGroupDto> enumerable, Func<OrgAppGroupDto, string> func, IComparer<string> comparer)
    {
        return enumerable.OrderBy(func, comparer);
    }

    /// <summary>
    /// ToList enumerates once, which runs any pending Select or OrderBy stages, and returns a new
    /// list. A null enumerable makes it throw ArgumentNullException.
    /// </summary>
    private static List<OrgAppGroupDto> AppGroupsToList(IEnumerable<OrgAppGroupDto> enumerable)
    {
        return enumerable.ToList();
    }

    /// <summary>
    /// Follows the web category layout for OrgAppGroupDto but assigns only indices 0, 1, 2, 4, 5,
    /// 7, 8 and 9. Indices 3 and 6 keep the zero a new nint array starts with.
    /// </summary>
    private static unsafe void InitAppGroupTable()
    {
        CalendargetLevel = new nint[10];
        CalendargetLevel[0] = (nint)(delegate* managed<List<OrgAppGroupDto>>)(&NewAppGroupList);
        CalendargetLevel[1] = (nint)(delegate* managed<Func<OrgAppGroupDto, OrgAppGroupDto>>)(&AppGroupIdentitySelector);
        CalendargetLevel[2] = (nint)(delegate* managed<HashLambdaCache>)(&AppGroupLambdaCache);
        CalendargetLevel[4] = (nint)(delegate* managed<IEnumerable<OrgAppGroupDto>, Func<OrgAppGroupDto, OrgAppGroupDto>, IEnumerable<OrgAppGroupDto>>)(&SelectAppGroups);
        CalendargetLevel[5] = (nint)(delegate* managed<Func<OrgAppGroupDto, string>>)(&AppGroupKeySelector);
        CalendargetLevel[7] = (nint)(delegate* managed<StringComparer>)(&AppGroupComparer);
        CalendargetLevel[8] = (nint)(delegate* managed<IEnumerable<OrgAppGroupDto>, Func<OrgAppGroupDto, string>, IComparer<string>, IOrderedEnumerable<OrgAppGroupDto>>)(&OrderAppGroups);
        CalendargetLevel[9] = (nint)(delegate* managed<IEnumerable<OrgAppGroupDto>, List<OrgAppGroupDto>>)(&AppGroupsToList);
    }

    /// <summary>
    /// With RemoveEmptyEntries, splitting "a,,b" on ',' gives ["a","b"], while None gives
    /// ["a","","b"]. A null value throws NullReferenceException because Split is an instance call.
    /// </summary>
    private static string[] SplitText(string value, char[] separators, StringSplitOptions options)
    {
        return value.Split(separators, options);
    }

    private static Func<string, string> TextProjection()
    {
        return HashLambdaCache.TrimPart;
    }

    private static HashLambdaCache TextLambdaCache()
    {
        return HashLambdaCache.Instance;
    }

    /// <summary>
    /// The projection is deferred like the other Select wrappers and runs per element only on
    /// enumeration.
    /// </summary>
    private static IEnumerable<string> SelectTexts(IEnumerable<string> enumerable, Func<string, string> func)
    {
        return enumerable.Select(func);
    }

    private static Func<string, bool> TextFilter()
    {
        return HashLambdaCache.IsNonEmpty;
    }

    /// <summary>
    /// Where keeps only elements for which func returns true, and that test also runs lazily during
    /// enumeration.
    /// </summary>
    private static IEnumerable<string> WhereTexts(IEnumerable<string> enumerable, Func<string, bool> func)
    {
        return enumerable.Where(func);
    }

    private static Func<string, string> TextKeySelector()
    {
        return HashLambdaCache.SameText;
    }

    private static StringComparer TextComparer()
    {
        return StringComparer.Ordinal;
    }

    /// <summary>
    /// Ordinal ordering of ["b","B","a"] gives ["B","a","b"], because 'B' (0x42) comes before 'a'
    /// (0x61), which comes before 'b' (0x62).
    /// </summary>
    private static IOrderedEnumerable<string> OrderTexts(IEnumerable<string> enumerable, Func<string, string> func, IComparer<string> comparer)
    {
        return enumerable.OrderBy(func, comparer);
    }

    /// <summary>
    /// Join(",", ["a","b","c"]) returns "a,b,c". An empty sequence returns an empty string and null
    /// elements add nothing between separators. Enumerating here is what finally runs any deferred
    /// Select, Where or OrderBy stages.
    /// </summary>
    private static string JoinTexts(string separator, IEnumerable<string> enumerable)
    {
        return string.Join(separator, enumerable);
    }

    /// <summary>
    /// Thirteen slots laid out as split (0), projection and cache (1, 2), Select (4), filter (5,
    /// 7), ordering (8, 10, 11) and join (12). Indices 3, 6 and 9 are not assigned and stay zero.
    /// </summary>
    private static unsafe void InitTextTable()
    {
        ToSingleChangeType = new nint[13];
        ToSingleChangeType[0] = (nint)(delegate* managed<string, char[], StringSplitOptions, string[]>)(&SplitText);
        ToSingleChangeType[1] = (nint)(delegate* managed<Func<string, string>>)(&TextProjection);
        ToSingleChangeType[2] = (nint)(delegate* managed<HashLambdaCache>)(&TextLambdaCache);
        ToSingleChangeType[4] = (nint)(delegate* managed<IEnumerable<string>, Func<string, string>, IEnumerable<string>>)(&SelectTexts);
        ToSingleChangeType[5] = (nint)(delegate* managed<Func<string, bool>>)(&TextFilter);
        ToSingleChangeType[7] = (nint)(delegate* managed<IEnumerable<string>, Func<string, bool>, IEnumerable<string>>)(&WhereTexts);
        ToSingleChangeType[8] = (nint)(delegate* managed<Func<string, string>>)(&TextKeySelector);
        ToSingleChangeType[10] = (nint)(delegate* managed<StringComparer>)(&TextComparer);
        ToSingleChangeType[11] = (nint)(delegate* managed<IEnumerable<string>, Func<string, string>, IComparer<string>, IOrderedEnumerable<string>>)(&OrderTexts);
        ToSingleChangeType[12] = (nint)(delegate* managed<string, IEnumerable<string>, string>)(&JoinTexts);
    }

    private static List<OrgSiteDto> NewSiteList()
    {
        return new();
    }

    private static Func<OrgSiteDto, OrgSiteDto> SiteIdentitySelector()
    {
        return HashLambdaCache.CanonicalSite;
    }

    private static HashLambdaCache SiteLambdaCache()
    {
        return HashLambdaCache.Instance;
    }

    private static IEnumerable<OrgSiteDto> SelectSites(IEnumerable<OrgSiteDto> enumerable, Func<OrgSiteDto, OrgSiteDto> func)
    {
        return enumerable.Select(func);
    }

    /// <summary>
    /// Returns HashLambdaCache.SiteUrlExcluded when invoked, and OrderSites then uses it as the
    /// first sort key for sites.
    /// </summary>
    private static Func<OrgSiteDto, string> SitePrimaryKeySelector()
    {
        return HashLambdaCache.SiteUrlExcluded;
    }

    private static StringComparer SitePrimaryComparer()
    {
        return StringComparer.Ordinal;
    }

    private static IOrderedEnumerable<OrgSiteDto> OrderSites(IEnumerable<OrgSiteDto> enumerable, Func<OrgSiteDto, string> func, IComparer<string> comparer)
    {
        return enumerable.OrderBy(func, comparer);
    }

    private static Func<OrgSiteDto, string> SiteSecondaryKeySelector()
    {
        return HashLambdaCache.SiteChannelName;
    }

    private static StringComparer SiteSecondaryComparer()
    {
        return StringComparer.Ordinal;
    }

    /// <summary>
    /// ThenBy only breaks ties left by the earlier ordering. Two sites with equal primary keys are
    /// compared by this key, and all other sites keep their existing relative order.
    /// </summary>
    private static IOrderedEnumerable<OrgSiteDto> ThenOrderSites(IOrderedEnumerable<OrgSiteDto> enumerable, Func<OrgSiteDto, string> func, IComparer<string> comparer)
    {
        return enumerable.ThenBy(func, comparer);
    }

    private static Func<OrgSiteDto, bool> SiteFlagSelector()
    {
        return HashLambdaCache.SiteFullDomainAllow;
    }

    /// <summary>
    /// No comparer is passed, so Comparer&lt;bool&gt;.Default is used and false sorts before true.
    /// A site whose flag is false therefore comes first among sites tied on both string keys.
    /// </summary>
    private static IOrderedEnumerable<OrgSiteDto> ThenOrderSitesByFlag(IOrderedEnumerable<OrgSiteDto> enumerable, Func<OrgSiteDto, bool> func)
    {
        return enumerable.ThenBy(func);
    }

    /// <summary>
    /// Has the same Func&lt;OrgSiteDto, bool&gt; type as SiteFlagSelector, so ThenOrderSitesByFlag
    /// accepts either one.
    /// </summary>
    private static Func<OrgSiteDto, bool> SiteSecondFlagSelector()
    {
        return HashLambdaCache.SiteFullChannelAllow;
    }

    private static List<OrgSiteDto> SitesToList(IEnumerable<OrgSiteDto> enumerable)
    {
        return enumerable.ToList();
    }

    /// <summary>
    /// Eighteen slots: setup at 0 to 2, Select at 4, primary ordering at 5, 7 and 8, secondary
    /// ordering at 9, 11 and 12, flag ordering at 13 and 15, a second flag selector at 16 and
    /// ToList at 17. Indices 3, 6, 10 and 14 are left at zero.
    /// </summary>
    private static unsafe void InitSiteTable()
    {
        IntegrityStreamNoGCInProgress = new nint[18];
        IntegrityStreamNoGCInProgress[0] = (nint)(delegate* managed<List<OrgSiteDto>>)(&NewSiteList);
        IntegrityStreamNoGCInProgress[1] = (nint)(delegate* managed<Func<OrgSiteDto, OrgSiteDto>>)(&SiteIdentitySelector);
        IntegrityStreamNoGCInProgress[2] = (nint)(delegate* managed<HashLambdaCache>)(&SiteLambdaCache);
        IntegrityStreamNoGCInProgress[4] = (nint)(delegate* managed<IEnumerable<OrgSiteDto>, Func<OrgSiteDto, OrgSiteDto>, IEnumerable<OrgSiteDto>>)(&SelectSites);
        IntegrityStreamNoGCInProgress[5] = (nint)(delegate* managed<Func<OrgSiteDto, string>>)(&SitePrimaryKeySelector);
        IntegrityStreamNoGCInProgress[7] = (nint)(delegate* managed<StringComparer>)(&SitePrimaryComparer);
        IntegrityStreamNoGCInProgress[8] = (nint)(delegate* managed<IEnumerable<OrgSiteDto>, Func<OrgSiteDto, string>, IComparer<string>, IOrderedEnumerable<OrgSiteDto>>)(&OrderSites);
        IntegrityStreamNoGCInProgress[9] = (nint)(delegate* managed<Func<OrgSiteDto, string>>)(&SiteSecondaryKeySelector);
        IntegrityStreamNoGCInProgress[11] = (nint)(delegate* managed<StringComparer>)(&SiteSecondaryComparer);
        IntegrityStreamNoGCInProgress[12] = (nint)(delegate* managed<IOrderedEnumerable<OrgSiteDto>, Func<OrgSiteDto, string>, IComparer<string>, IOrderedEnumerable<OrgSiteDto>>)(&ThenOrderSites);
        IntegrityStreamNoGCInProgress[13] = (nint)(delegate* managed<Func<OrgSiteDto, bool>>)(&SiteFlagSelector);
        IntegrityStreamNoGCInProgress[15] = (nint)(delegate* managed<IOrderedEnumerable<OrgSiteDto>, Func<OrgSiteDto, bool>, IOrderedEnumerable<OrgSiteDto>>)(&ThenOrderSitesByFlag);
        IntegrityStreamNoGCInProgress[16] = (nint)(delegate* managed<Func<OrgSiteDto, bool>>)(&SiteSecondFlagSelector);
        IntegrityStreamNoGCInProgress[17] = (nint)(delegate* managed<IEnumerable<OrgSiteDto>, List<OrgSiteDto>>)(&SitesToList);
    }

    private static List<OrgAppAllowanceDto> NewAppAllowanceList()
    {
        return new();
    }

    private static Func<OrgAppAllowanceDto, OrgAppAllowanceDto> AppAllowanceIdentitySelector()
    {
        return HashLambdaCache.CanonicalAppAllowance;
    }

    private static HashLambdaCache AppAllowanceLambdaCache()
    {
        return HashLambdaCache.Instance;
    }

    private static IEnumerable<OrgAppAllowanceDto> SelectAppAllowances(IEnumerable<OrgAppAllowanceDto> enumerable, Func<OrgAppAllowanceDto, OrgAppAllowanceDto> func)
    {
        return enumerable.Select(func);
    }

    /// <summary>
    /// Returns HashLambdaCache.AllowanceHasExe when invoked; WhereAppAllowances takes it as its
    /// filter.
    /// </summary>
    private static Func<OrgAppAllowanceDto, bool> AppAllowanceFilter()
    {
        return HashLambdaCache.AllowanceHasExe;
    }

    /// <summary>
    /// Deferred filter: allowances for which func returns false are skipped when the result is
    /// enumerated.
    /// </summary>
    private static IEnumerable<OrgAppAllowanceDto> WhereAppAllowances(IEnumerable<OrgAppAllowanceDto> enumerable, Func<OrgAppAllowanceDto, bool> func)
    {
        return enumerable.Where(func);
    }

    private static Func<OrgAppAllowanceDto, string> AppAllowancePrimaryKeySelector()
    {
        return HashLambdaCache.AllowanceExe;
    }

    private static StringComparer AppAllowancePrimaryComparer()
    {
        return StringComparer.Ordinal;
    }

    /// <summary>
    /// Primary order is by the key from AppAllowancePrimaryKeySelector, compared ordinally and
    /// stably. Nothing is sorted until enumeration.
    /// </summary>
    private static IOrderedEnumerable<OrgAppAllowanceDto> OrderAppAllowances(IEnumerable<OrgAppAllowanceDto> enumerable, Func<OrgAppAllowanceDto, string> func, IComparer<string> comparer)
    {
        return enumerable.OrderBy(func, comparer);
    }

    private static Func<OrgAppAllowanceDto, string> AppAllowanceSecondaryKeySelector()
    {
        return HashLambdaCache.AllowanceExpiresAt;
    }

    private static StringComparer AppAllowanceSecondaryComparer()
    {
        return StringComparer.Ordinal;
    }

    /// <summary>
    /// Orders only among allowances whose primary keys compare equal. The key is a string compared
    /// ordinally, so it orders by characters and not by any parsed value.
    /// </summary>
    private static IOrderedEnumerable<OrgAppAllowanceDto> ThenOrderAppAllowances(IOrderedEnumerable<OrgAppAllowanceDto> enumerable, Func<OrgAppAllowanceDto, string> func, IComparer<string> comparer)
    {
        return enumerable.ThenBy(func, comparer);
    }

    private static List<OrgAppAllowanceDto> AppAllowancesToList(IEnumerable<OrgAppAllowanceDto> enumerable)
    {
        return enumerable.ToList();
    }

    /// <summary>
    /// Seventeen slots in pipeline order: setup (0 to 2), Select (4), filter (5, 7), primary
    /// ordering (8, 10, 11), secondary ordering (12, 14, 15) and ToList (16). Indices 3, 6, 9 and
    /// 13 stay zero.
    /// </summary>
    private static unsafe void InitAppAllowanceTable()
    {
        CngAlgorithmIDRemoteLogonIdSid = new nint[17];
        CngAlgorithmIDRemoteLogonIdSid[0] = (nint)(delegate* managed<List<OrgAppAllowanceDto>>)(&NewAppAllowanceList);
        CngAlgorithmIDRemoteLogonIdSid[1] = (nint)(delegate* managed<Func<OrgAppAllowanceDto, OrgAppAllowanceDto>>)(&AppAllowanceIdentitySelector);
        CngAlgorithmIDRemoteLogonIdSid[2] = (nint)(delegate* managed<HashLambdaCache>)(&AppAllowanceLambdaCache);
        CngAlgorithmIDRemoteLogonIdSid[4] = (nint)(delegate* managed<IEnumerable<OrgAppAllowanceDto>, Func<OrgAppAllowanceDto, OrgAppAllowanceDto>, IEnumerable<OrgAppAllowanceDto>>)(&SelectAppAllowances);
        CngAlgorithmIDRemoteLogonIdSid[5] = (nint)(delegate* managed<Func<OrgAppAllowanceDto, bool>>)(&AppAllowanceFilter);
        CngAlgorithmIDRemoteLogonIdSid[7] = (nint)(delegate* managed<IEnumerable<OrgAppAllowanceDto>, Func<OrgAppAllowanceDto, bool>, IEnumerable<OrgAppAllowanceDto>>)(&WhereAppAllowances);
        CngAlgorithmIDRemoteLogonIdSid[8] = (nint)(delegate* managed<Func<OrgAppAllowanceDto, string>>)(&AppAllowancePrimaryKeySelector);
        CngAlgorithmIDRemoteLogonIdSid[10] = (nint)(delegate* managed<StringComparer>)(&AppAllowancePrimaryComparer);
        CngAlgorithmIDRemoteLogonIdSid[11] = (nint)(delegate* managed<IEnumerable<OrgAppAllowanceDto>, Func<OrgAppAllowanceDto, string>, IComparer<string>, IOrderedEnumerable<OrgAppAllowanceDto>>)(&OrderAppAllowances);
        CngAlgorithmIDRemoteLogonIdSid[12] = (nint)(delegate* managed<Func<OrgAppAllowanceDto, string>>)(&AppAllowanceSecondaryKeySelector);
        CngAlgorithmIDRemoteLogonIdSid[14] = (nint)(delegate* managed<StringComparer>)(&AppAllowanceSecondaryComparer);
        CngAlgorithmIDRemoteLogonIdSid[15] = (nint)(delegate* managed<IOrderedEnumerable<OrgAppAllowanceDto>, Func<OrgAppAllowanceDto, string>, IComparer<string>, IOrderedEnumerable<OrgAppAllowanceDto>>)(&ThenOrderAppAllowances);
        CngAlgorithmIDRemoteLogonIdSid[16] = (nint)(delegate* managed<IEnumerable<OrgAppAllowanceDto>, List<OrgAppAllowanceDto>>)(&AppAllowancesToList);
    }

    /// <summary>
    /// Returns a new OrgDowntimeDto created by its parameterless constructor. Its deny and allow
    /// lists are filled later through slots 3 and 4.
    /// </summary>
    private static OrgDowntimeDto NewDowntime()
    {
        return new();
    }

    private static List<OrgTimeWindowDto> NewTimeWindowList()
    {
        return new();
    }

    /// <summary>
    /// List.Add appends at the end and accepts null entries and duplicates, so the list keeps
    /// exactly the order and count of the calls made.
    /// </summary>
    private static void AddTimeWindow(List<OrgTimeWindowDto> timeWindowDtos, OrgTimeWindowDto orgTimeWindowDto)
    {
        timeWindowDtos.Add(orgTimeWindowDto);
    }

    /// <summary>
    /// Assigns the given list to deny; a later call replaces the value instead of merging with it.
    /// </summary>
    private static void SetDenyWindows(OrgDowntimeDto orgDowntimeDto, List<OrgTimeWindowDto> timeWindowDtos)
    {
        orgDowntimeDto.deny = timeWindowDtos;
    }

    private static void SetAllowWindows(OrgDowntimeDto orgDowntimeDto, List<OrgTimeWindowDto> timeWindowDtos)
    {
        orgDowntimeDto.allow = timeWindowDtos;
    }

    private static List<OrgTimeWindowDto> GetDenyWindows(OrgDowntimeDto orgDowntimeDto)
    {
        return orgDowntimeDto.deny;
    }

    /// <summary>
    /// Has the same body as GetDenyWindows; the two are stored in separate slots, 5 and 6.
    /// </summary>
    private static List<OrgTimeWindowDto> ReadDenyWindows(OrgDowntimeDto orgDowntimeDto)
    {
        return orgDowntimeDto.deny;
    }

    /// <summary>
    /// Passes the list and index straight to CanonicalWindow. CanonicalAllowWindowAt does the same
    /// for allow windows.
    /// </summary>
    private static OrgTimeWindowDto CanonicalDenyWindowAt(List<OrgTimeWindowDto> timeWindowDtos, int index)
    {
        return CanonicalWindow(timeWindowDtos, index);
    }

    /// <summary>
    /// The indexer replaces an existing element and never grows the list. Index must lie from 0 to
    /// Count - 1, or ArgumentOutOfRangeException is thrown.
    /// </summary>
    private static void SetTimeWindowAt(List<OrgTimeWindowDto> timeWindowDtos, int index, OrgTimeWindowDto orgTimeWindowDto)
    {
        timeWindowDtos[index] = orgTimeWindowDto;
    }

    private static List<OrgTimeWindowDto> GetAllowWindows(OrgDowntimeDto orgDowntimeDto)
    {
        return orgDowntimeDto.allow;
    }

    private static OrgTimeWindowDto CanonicalAllowWindowAt(List<OrgTimeWindowDto> timeWindowDtos, int index)
    {
        return CanonicalWindow(timeWindowDtos, index);
    }

    private static List<OrgTimeWindowDto> ReadAllowWindows(OrgDowntimeDto orgDowntimeDto)
    {
        return orgDowntimeDto.allow;
    }

    /// <summary>
    /// All twelve slots are filled. Slots 0 to 4 build a downtime object and attach deny and allow
    /// lists, and slots 5 to 11 read those lists back and get or replace single windows. Slot 8
    /// takes any window list, so it serves deny and allow alike.
    /// </summary>
    private static unsafe void InitDowntimeTable()
    {
        RetvalSignData = new nint[12];
        RetvalSignData[0] = (nint)(delegate* managed<OrgDowntimeDto>)(&NewDowntime);
        RetvalSignData[1] = (nint)(delegate* managed<List<OrgTimeWindowDto>>)(&NewTimeWindowList);
        RetvalSignData[2] = (nint)(delegate* managed<List<OrgTimeWindowDto>, OrgTimeWindowDto, void>)(&AddTimeWindow);
        RetvalSignData[3] = (nint)(delegate* managed<OrgDowntimeDto, List<OrgTimeWindowDto>, void>)(&SetDenyWindows);
        RetvalSignData[4] = (nint)(delegate* managed<OrgDowntimeDto, List<OrgTimeWindowDto>, void>)(&SetAllowWindows);
        RetvalSignData[5] = (nint)(delegate* managed<OrgDowntimeDto, List<OrgTimeWindowDto>>)(&GetDenyWindows);
        RetvalSignData[6] = (nint)(delegate* managed<OrgDowntimeDto, List<OrgTimeWindowDto>>)(&ReadDenyWindows);
        RetvalSignData[7] = (nint)(delegate* managed<List<OrgTimeWindowDto>, int, OrgTimeWindowDto>)(&CanonicalDenyWindowAt);
        RetvalSignData[8] = (nint)(delegate* managed<List<OrgTimeWindowDto>, int, OrgTimeWindowDto, void>)(&SetTimeWindowAt);
        RetvalSignData[9] = (nint)(delegate* managed<OrgDowntimeDto, List<OrgTimeWindowDto>>)(&GetAllowWindows);
        RetvalSignData[10] = (nint)(delegate* managed<List<OrgTimeWindowDto>, int, OrgTimeWindowDto>)(&CanonicalAllowWindowAt);
        RetvalSignData[11] = (nint)(delegate* managed<OrgDowntimeDto, List<OrgTimeWindowDto>>)(&ReadAllowWindows);
    }

    /// <summary>
    /// Returns the current Count, which gives the exclusive upper bound for indices passed to
    /// TimeWindowAt and SetTimeWindowAt.
    /// </summary>
    private static int CountTimeWindows(List<OrgTimeWindowDto> timeWindowDtos)
    {
        return timeWindowDtos.Count;
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException for an index below 0 or at or above Count.
    /// </summary>
    private static OrgTimeWindowDto TimeWindowAt(List<OrgTimeWindowDto> timeWindowDtos, int index)
    {
        return timeWindowDtos[index];
    }

    private static string TimeWindowStart(OrgTimeWindowDto orgTimeWindowDto)
    {
        return orgTimeWindowDto.start;
    }

    /// <summary>
    /// Returns true for null, for "" and for text made only of white space such as " \t", so all
    /// three count as blank.
    /// </summary>
    private static bool IsBlank(string value)
    {
        return string.IsNullOrWhiteSpace(value);
    }

    private static string TimeWindowEnd(OrgTimeWindowDto orgTimeWindowDto)
    {
        return orgTimeWindowDto.end;
    }

    private static OrgTimeWindowDto NewTimeWindow()
    {
        return new();
    }

    /// <summary>
    /// Has the same body as TimeWindowStart. Its Func-compatible signature lets it serve as a key
    /// selector for ordering windows by start.
    /// </summary>
    private static string TimeWindowStartKey(OrgTimeWindowDto orgTimeWindowDto)
    {
        return orgTimeWindowDto.start;
    }

    /// <summary>
    /// Removes leading and trailing white space only, so " a b " becomes "a b". A null value throws
    /// NullReferenceException.
    /// </summary>
    private static string TrimText(string value)
    {
        return value.Trim();
    }

    #endregion Methods
}
