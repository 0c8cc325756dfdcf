/*
 * Applies an organisation policy document to the local database through an Entity Framework Core
 * context, with each stage written as a separate step function. The Apply* and Wipe* steps all
 * take the whole set of working variables by ref, so every step can read and change the same
 * locals. The state, resumeState and handlerState integers are the only link between steps: each
 * step writes the number of the next step, the point to resume at, or the handler to use, and
 * returns a default outcome. Small wrappers around DTO fields, DbSets, Queryable.Where,
 * Expression.Lambda and reflection handles supply the values the steps need. Static fields keep
 * enumerators, dates and nint arrays for the whole class, and the static constructor runs a fixed
 * series of setup calls before any member is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.BusinessLogic.OrgPolicy;

public static partial class OrgPolicyApplier
{
    /// <summary>
    /// Static state shared by every caller of this class. The List&lt;T&gt;.Enumerator fields are
    /// structs, so each one holds its own copy of a position: advancing a local copy does not move
    /// the stored one, and the reverse is also true.
    /// </summary>
    private static List<OrgUserDto>.Enumerator cachedOrgUserEnumerator;
    private static DateTime cachedDate1;
    private static DateTime? cachedNullableDate1;
    private static List<User>.Enumerator cachedUserEnumerator1;
    private static nint[] jumpTable1;
    private static DateTime? cachedNullableDate2;
    private static nint[] jumpTable2;
    private static nint[] jumpTable3;
    private static List<User>.Enumerator cachedUserEnumerator2;
    private static nint[] jumpTable4;
    /// <summary>
    /// Holds a cursor over running-app records. As a struct copy, it only reflects the progress
    /// made through this field itself.
    /// </summary>
    private static List<NewRunningApp>.Enumerator cachedRunningAppEnumerator;
    /// <summary>
    /// Three strings in the same (exeName, windowTitle, path) shape as the entries passed to
    /// SyncRunningAppsSetStates.
    /// </summary>
    private static (string, string, string) cachedRunningAppEntry;
    private static List<OrgAppLimitDto>.Enumerator cachedAppLimitEnumerator;
    private static List<OrgCategoryLimitDto>.Enumerator cachedCategoryLimitEnumerator;
    private static List<OrgSiteDto>.Enumerator cachedSiteEnumerator;
    private static List<OrgAppAllowanceDto>.Enumerator cachedAppAllowanceEnumerator;
    private static List<OrgAppCategoryDto>.Enumerator cachedAppCategoryEnumerator;
    private static List<OrgWebCategoryDto>.Enumerator cachedWebCategoryEnumerator;
    private static List<OrgAppGroupDto>.Enumerator cachedAppGroupEnumerator;
    private static nint[] jumpTable5;
    private static DateTime cachedDate2;
    private static DateTime? cachedNullableDate3;
    private static nint[] jumpTable6;
    private static nint[] jumpTable7;
    private static nint[] jumpTable8;
    /// <summary>
    /// Cursor over wipe directives, of the same type WipeNextDirective advances through its ref
    /// parameter.
    /// </summary>
    private static List<OrgWipeDirectiveDto>.Enumerator cachedWipeDirectiveEnumerator;
    private static DateTime cachedDate3;
    /// <summary>
    /// A pair of nullable dates, so either end of the range can be missing on its own.
    /// </summary>
    private static (DateTime?, DateTime?) cachedDateRange;
    private static DateTime cachedDate4;
    private static nint[] jumpTable9;
    private static DateTime cachedDate5;
    private static DateTime? cachedNullableDate4;
    private static nint[] jumpTable10;

    /// <summary>
    /// Copies the value as given; passing null clears the category's LastModified.
    /// </summary>
    private static void SetCategoryLastModified(ApplicationCategory category, DateTime? lastModified) => category.LastModified = lastModified;

    /// <summary>
    /// Only adds a filter to the expression tree. Nothing reaches the database until the result is
    /// enumerated or saved against, so the predicate must be something the provider can translate.
    /// </summary>
    private static IQueryable<BlackList> WhereBlackList(IQueryable<BlackList> source, Expression<Func<BlackList, bool>> predicate) => Queryable.Where(source, predicate);

    /// <summary>
    /// Terminal step: sets resumeState to 127, leaves state unchanged and returns a default
    /// ApplyOutcome. The caller has to act on resumeState to decide what runs next.
    /// </summary>
    private static ApplyOutcome ApplySetFinalResumeState(ref int state, ref int resumeState, ref int handlerState, Exception exception, ref ApplyOutcome result, ref string message, ref LoggedUserClosure closure, ref object lockObject, ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> userIndex, ref List<User> users, ref Dictionary<string, User> usersByKey, ref HashSet<string> seenKeys, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? nullableDate, ref DateTime now, ref DateTime dateValue, ref string key, ref int count, ref List<User>.Enumerator userEnumerator, ref User existingUser, ref DefaultInterpolatedStringHandler stringHandler, ref loggedUser currentLoggedUser, ref Exception userException, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory productivityCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayException, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string currentKey, ref Exception categoryException, ref Exception appException, ref Exception websiteException, ref string errorText, ref Exception viewGrantException, ref Exception outerException, OrgPolicyDocument document)
    {
        resumeState = 127;
        return default;
    }

    /// <summary>
    /// Reads the downtime block straight from the rules DTO. A null rules object throws here, and a
    /// null downtime is passed on unchanged.
    /// </summary>
    private static OrgDowntimeDto GetDowntime(OrgUserRulesDto rules) => rules.downtime;

    /// <summary>
    /// Turns a runtime type handle back into a Type. The other ResolveType overloads below do the
    /// same thing.
    /// </summary>
    private static Type ResolveType(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

    /// <summary>
    /// Returns the context's running-app set. GetRunningAppsSet2 returns the same property.
    /// </summary>
    private static DbSet<RunningAppListForCombined> GetRunningAppsSet(CustomDbContext context) => context.RunningAppListForCombineds;

    
    /// <summary>
    /// Returns the application-wide lock object kept on staticClassApplication, presumably the
    /// object that the lockObject/lockTaken locals of the steps are used with. Every user of this
    /// object serialises against the others.
    /// </summary>
    private static object GetDbContextLock() => staticClassApplication.ucCustomDbContextObjLock;

    /// <summary>
    /// Returns the profile's avatar hash as stored, which may be null.
    /// </summary>
    private static string GetAvatarHash(OrgProfileFields profile) => profile.avatarHash;

    /// <summary>
    /// Branches on whether the document carries view grants. Non-null viewGrants gives 0*16+78 =
    /// 78; null gives 1*16+78 = 94. An empty but non-null list still takes the 78 path.
    /// </summary>
    private static ApplyOutcome ApplyCheckViewGrants(ref int state, ref int resumeState, ref int handlerState, Exception exception, ref ApplyOutcome result, ref string message, ref LoggedUserClosure closure, ref object lockObject, ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> userIndex, ref List<User> users, ref Dictionary<string, User> usersByKey, ref HashSet<string> seenKeys, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? nullableDate, ref DateTime now, ref DateTime dateValue, ref string key, ref int count, ref List<User>.Enumerator userEnumerator, ref User existingUser, ref DefaultInterpolatedStringHandler stringHandler, ref loggedUser currentLoggedUser, ref Exception userException, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory productivityCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayException, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string currentKey, ref Exception categoryException, ref Exception appException, ref Exception websiteException, ref string errorText, ref Exception viewGrantException, ref Exception outerException, OrgPolicyDocument document)
    {
        state = (document.viewGrants != null ? 0 : 1) * 16 + 78;
        return default;
    }

    /// <summary>
    /// RemoveRange only marks the rows as Deleted in the change tracker; they are removed when the
    /// context saves.
    /// </summary>
    private static void RemoveWebsiteCategoryProds(DbSet<WebsiteCategoryProd> set, IEnumerable<WebsiteCategoryProd> items) => set.RemoveRange(items);

    /// <summary>
    /// Plain accessor for the site's requestId; no defaulting is applied.
    /// </summary>
    private static string GetSiteRequestId(OrgSiteDto site) => site.requestId;

    

    

    /// <summary>
    /// Moves to the next website override and picks the next state from the result. When an item
    /// exists: 1*-4+64 = 60. When the list is exhausted: 64. Because websiteOverrideEnumerator is
    /// passed by ref, the caller's cursor advances along with it.
    /// </summary>
    private static ApplyOutcome ApplyNextWebsiteOverride(ref int state, ref int resumeState, ref int handlerState, Exception exception, ref ApplyOutcome result, ref string message, ref LoggedUserClosure closure, ref object lockObject, ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> userIndex, ref List<User> users, ref Dictionary<string, User> usersByKey, ref HashSet<string> seenKeys, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? nullableDate, ref DateTime now, ref DateTime dateValue, ref string key, ref int count, ref List<User>.Enumerator userEnumerator, ref User existingUser, ref DefaultInterpolatedStringHandler stringHandler, ref loggedUser currentLoggedUser, ref Exception userException, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory productivityCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayException, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string currentKey, ref Exception categoryException, ref Exception appException, ref Exception websiteException, ref string errorText, ref Exception viewGrantException, ref Exception outerException, OrgPolicyDocument document)
    {
        state = (websiteOverrideEnumerator.MoveNext() ? 1 : 0) * -4 + 64;
        return default;
    }

    /// <summary>
    /// Same set as GetRunningAppsSet; both read context.RunningAppListForCombineds.
    /// </summary>
    private static DbSet<RunningAppListForCombined> GetRunningAppsSet2(CustomDbContext context) => context.RunningAppListForCombineds;

    /// <summary>
    /// Returns the limit's display text for the selected duration exactly as the DTO holds it.
    /// </summary>
    private static string GetDurationSelectedText(OrgCategoryLimitDto limit) => limit.durationSelectedText;

    

    /// <summary>
    /// Resolves a method handle back to a MethodBase, for use with reflection.
    /// </summary>
    private static MethodBase ResolveMethod(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);

    

    
    /// <summary>
    /// Sets resumeState to 5 and handlerState to 131, leaves state alone and returns default, which
    /// is null for a Dictionary. A caller must not treat this return as a finished result map.
    /// </summary>
    private static Dictionary<string, int> SyncRunningAppsSetStates(ref int state, ref int resumeState, ref int handlerState, Exception exception, ref Dictionary<string, int> result, ref List<NewRunningApp>.Enumerator runningAppEnumerator, ref NewRunningApp runningApp, ref IEnumerator<(string exeName, string windowTitle, string path)> entryEnumerator, ref (string exeName, string windowTitle, string path) entry, ref object lockObject, ref string exeName, ref ApplicationType appType, ref NewRunningApp newApp, CustomDbContext context, IEnumerable<(string exeName, string windowTitle, string path)> entries)
    {
        resumeState = 5;
        handlerState = 131;
        return default;
    }

    /// <summary>
    /// Stores the flag on the whitelist entry. Persisting it needs a later SaveChanges.
    /// </summary>
    private static void SetFullDomainAllow(WhiteList entry, bool allow) => entry.fullDomainAllow = allow;

    /// <summary>
    /// Deferred filter over running-app rows; the same as WhereRunningApp2.
    /// </summary>
    private static IQueryable<RunningAppListForCombined> WhereRunningApp(IQueryable<RunningAppListForCombined> source, Expression<Func<RunningAppListForCombined, bool>> predicate) => Queryable.Where(source, predicate);

    /// <summary>
    /// Points resumption at 126 and the handler at 95. ApplySetAppHandlerState shares resume target
    /// 126 and differs only in its handler value, 98.
    /// </summary>
    private static ApplyOutcome ApplySetCategoryHandlerState(ref int state, ref int resumeState, ref int handlerState, Exception exception, ref ApplyOutcome result, ref string message, ref LoggedUserClosure closure, ref object lockObject, ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> userIndex, ref List<User> users, ref Dictionary<string, User> usersByKey, ref HashSet<string> seenKeys, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? nullableDate, ref DateTime now, ref DateTime dateValue, ref string key, ref int count, ref List<User>.Enumerator userEnumerator, ref User existingUser, ref DefaultInterpolatedStringHandler stringHandler, ref loggedUser currentLoggedUser, ref Exception userException, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory productivityCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayException, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string currentKey, ref Exception categoryException, ref Exception appException, ref Exception websiteException, ref string errorText, ref Exception viewGrantException, ref Exception outerException, OrgPolicyDocument document)
    {
        resumeState = 126;
        handlerState = 95;
        return default;
    }

    /// <summary>
    /// Deferred filter over daily category usage; WhereCategoryDailyUsage2 is identical.
    /// </summary>
    private static IQueryable<CategoryDailyUsage> WhereCategoryDailyUsage(IQueryable<CategoryDailyUsage> source, Expression<Func<CategoryDailyUsage, bool>> predicate) => Queryable.Where(source, predicate);

    /// <summary>
    /// Creates an untracked entity. It only becomes part of the database once it is added to a
    /// DbSet and saved.
    /// </summary>
    private static RunningAppListForCombined NewRunningAppEntry() => new();

    private static Type ResolveType2(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

    private static IQueryable<CategoryDailyUsage> WhereCategoryDailyUsage2(IQueryable<CategoryDailyUsage> source, Expression<Func<CategoryDailyUsage, bool>> predicate) => Queryable.Where(source, predicate);

    /// <summary>
    /// Returns the category duration limit set from the given context.
    /// </summary>
    private static DbSet<CategoryDurationLimit> GetCategoryDurationLimitsSet(CustomDbContext context) => context.CategoryDurationLimits;

    /// <summary>
    /// Age is nullable, so a profile without one yields null rather than zero.
    /// </summary>
    private static int? GetAge(OrgProfileFields profile) => profile.age;

    /// <summary>
    /// Overwrites the allowance's exename with the given value as-is.
    /// </summary>
    private static void SetAllowanceExeName(AppAllowance allowance, string exeName) => allowance.exename = exeName;
    /// <summary>
    /// Runs once, before the first access to any static member. If any of these calls throws, later
    /// uses of the class fail with TypeInitializationException. They run in the order listed, and
    /// that order should be kept.
    /// </summary>
    static OrgPolicyApplier()
    {
        HeadersMiddleEastFrench();
        MachinePolicyLevelTraceSynchronousWorkCompletion();
        AnyFormatInt();
        getOEMCodePageTimeZoneKeyName();
        ActivityOptionsCOORD();
        ManifestBuilderUpnName();
        TimeSpanRawInfoHashName();
        WriteIntPtrsetName();
        getSourceLengthPrograms();
        getIsThreadPoolThreadNumUTCTimeMark();
    }

    

    /// <summary>
    /// Adds one CategoryProductivity row for the current category policy and then advances the
    /// category cursor.
    /// </summary>
    private static ApplyOutcome ApplyAddCategoryProductivity(ref int state, ref int resumeState, ref int handlerState, Exception exception, ref ApplyOutcome result, ref string message, ref LoggedUserClosure closure, ref object lockObject, ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> userIndex, ref List<User> users, ref Dictionary<string, User> usersByKey, ref HashSet<string> seenKeys, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? nullableDate, ref DateTime now, ref DateTime dateValue, ref string key, ref int count, ref List<User>.Enumerator userEnumerator, ref User existingUser, ref DefaultInterpolatedStringHandler stringHandler, ref loggedUser currentLoggedUser, ref Exception userException, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory productivityCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayException, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string currentKey, ref Exception categoryException, ref Exception appException, ref Exception websiteException, ref string errorText, ref Exception viewGrantException, ref Exception outerException, OrgPolicyDocument document)
    {
        var productivities = context.CategoryProductivities;
        var productivity = new CategoryProductivity
        {
            CategoryName = categoryPolicy.categoryName
        };
        // A null or empty prodType falls back to ItemCategory.Neutral. The chosen enum is also
        // written to productivityCategory, and its name, "Neutral", is stored. Any other text is
        // stored unchanged without validation.
        productivity.ProdType = string.IsNullOrEmpty(categoryPolicy.prodType) ? (productivityCategory = ItemCategory.Neutral).ToString() : categoryPolicy.prodType;
        // The timestamp is in UTC, not local time.
        productivity.UpdatedUtc = DateTime.UtcNow;
        // Add only marks the row as Added; it is written on the next SaveChanges.
        productivities.Add(productivity);
        // Chooses the next state after advancing: 1*-3+49 = 46 when another category policy
        // exists, 49 when the list is exhausted.
        state = (categoryPolicyEnumerator.MoveNext() ? 1 : 0) * -3 + 49;
        return default;
    }

    

    /// <summary>
    /// Stores the allowed duration in seconds; no range check is applied here.
    /// </summary>
    private static void SetDurationInSecAllowed(AppUserDurationLimit limit, int seconds) => limit.DurationInSecAllowed = seconds;

    /// <summary>
    /// Returns the weekday text of the limit without parsing it.
    /// </summary>
    private static string GetWeekday(OrgAppLimitDto limit) => limit.weekday;

    

    /// <summary>
    /// Advances the app-policy cursor: 1*-3+56 = 53 while items remain, 56 when the list is done.
    /// </summary>
    private static ApplyOutcome ApplyNextAppPolicy(ref int state, ref int resumeState, ref int handlerState, Exception exception, ref ApplyOutcome result, ref string message, ref LoggedUserClosure closure, ref object lockObject, ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> userIndex, ref List<User> users, ref Dictionary<string, User> usersByKey, ref HashSet<string> seenKeys, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? nullableDate, ref DateTime now, ref DateTime dateValue, ref string key, ref int count, ref List<User>.Enumerator userEnumerator, ref User existingUser, ref DefaultInterpolatedStringHandler stringHandler, ref loggedUser currentLoggedUser, ref Exception userException, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory productivityCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayException, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string currentKey, ref Exception categoryException, ref Exception appException, ref Exception websiteException, ref string errorText, ref Exception viewGrantException, ref Exception outerException, OrgPolicyDocument document)
    {
        state = (appPolicyEnumerator.MoveNext() ? 1 : 0) * -3 + 56;
        return default;
    }

    private static Type ResolveType3(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

    private static Type ResolveType4(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

    /// <summary>
    /// Deferred filter over focus-session rows, built in the same way as the other Where wrappers.
    /// </summary>
    private static IQueryable<ZenModeSession> WhereZenModeSession(IQueryable<ZenModeSession> source, Expression<Func<ZenModeSession, bool>> predicate) => Queryable.Where(source, predicate);

    

    /// <summary>
    /// Returns a struct enumerator, so the caller must keep it in one variable or ref to preserve
    /// progress. Changing the list while enumerating makes MoveNext throw
    /// InvalidOperationException.
    /// </summary>
    private static List<OrgAppAllowanceDto>.Enumerator GetAppAllowanceEnumerator(List<OrgAppAllowanceDto> allowances) => allowances.GetEnumerator();

    /// <summary>
    /// Returns the daily category usage set from the context.
    /// </summary>
    private static DbSet<CategoryDailyUsage> GetCategoryDailyUsagesSet(CustomDbContext context) => context.CategoryDailyUsages;

    private static IQueryable<RunningAppListForCombined> WhereRunningApp2(IQueryable<RunningAppListForCombined> source, Expression<Func<RunningAppListForCombined, bool>> predicate) => Queryable.Where(source, predicate);

    

    private static Type ResolveType5(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

    /// <summary>
    /// Advances through the wipe directives: 1*-23+185 = 162 while a directive is available, 185
    /// once the list is exhausted. It changes only state and the cursor, not the outcome.
    /// </summary>
    private static void WipeNextDirective(ref int state, ref int resumeState, ref int handlerState, Exception exception, ref string message, ref List<OrgWipeDirectiveDto>.Enumerator directiveEnumerator, ref OrgPolicyApplier.WipeDirectiveClosure closure, ref object lockObject, ref ParameterExpression parameter, ref ao<int, string> entry, ref int count, ref DateTime now, ref int index, ref int removed, ref DefaultInterpolatedStringHandler stringHandler, ref Exception wipeException, List<OrgWipeDirectiveDto> directives, CustomDbContext context, ApplyOutcome outcome)
    {
        state = (directiveEnumerator.MoveNext() ? 1 : 0) * -23 + 185;
    }

    

    

    /// <summary>
    /// Fixes state at 184, one below the 185 that WipeNextDirective selects when no directives are
    /// left.
    /// </summary>
    private static void WipeSetDoneState(ref int state, ref int resumeState, ref int handlerState, Exception exception, ref string message, ref List<OrgWipeDirectiveDto>.Enumerator directiveEnumerator, ref OrgPolicyApplier.WipeDirectiveClosure closure, ref object lockObject, ref ParameterExpression parameter, ref ao<int, string> entry, ref int count, ref DateTime now, ref int index, ref int removed, ref DefaultInterpolatedStringHandler stringHandler, ref Exception wipeException, List<OrgWipeDirectiveDto> directives, CustomDbContext context, ApplyOutcome outcome)
    {
        state = 184;
    }

    /// <summary>
    /// Same resume target, 126, as the category step, but with handler 98, so failures in this
    /// section are routed separately.
    /// </summary>
    private static ApplyOutcome ApplySetAppHandlerState(ref int state, ref int resumeState, ref int handlerState, Exception exception, ref ApplyOutcome result, ref string message, ref LoggedUserClosure closure, ref object lockObject, ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> userIndex, ref List<User> users, ref Dictionary<string, User> usersByKey, ref HashSet<string> seenKeys, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? nullableDate, ref DateTime now, ref DateTime dateValue, ref string key, ref int count, ref List<User>.Enumerator userEnumerator, ref User existingUser, ref DefaultInterpolatedStringHandler stringHandler, ref loggedUser currentLoggedUser, ref Exception userException, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory productivityCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayException, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string currentKey, ref Exception categoryException, ref Exception appException, ref Exception websiteException, ref string errorText, ref Exception viewGrantException, ref Exception outerException, OrgPolicyDocument document)
    {
        resumeState = 126;
        handlerState = 98;
        return default;
    }

    private static Type ResolveType6(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

    

    /// <summary>
    /// Builds a typed lambda from a prepared body and parameters. The body must be a bool
    /// expression and the parameters must match what it uses; otherwise Expression.Lambda throws
    /// ArgumentException.
    /// </summary>
    private static Expression<Func<ZenModeRecentSet, bool>> MakeZenModeRecentSetPredicate(Expression body, ParameterExpression[] parameters) => Expression.Lambda<Func<ZenModeRecentSet, bool>>(body, parameters);

    /// <summary>
    /// Overwrites the user's image name; null is stored as given.
    /// </summary>
    private static void SetUserImageName(User user, string imageName) => user.ImageName = imageName;

    /// <summary>
    /// Writes all pending Added, Modified and Deleted changes tracked by the context, and returns
    /// the number of entries written. Every Add and RemoveRange above takes effect only here.
    /// </summary>
    private static int SaveContextChanges(DbContext context) => context.SaveChanges();

    /// <summary>
    /// Predicate builder for category duration limits, with the same body and parameter rules as
    /// MakeZenModeRecentSetPredicate.
    /// </summary>
    private static Expression<Func<CategoryDurationLimit, bool>> MakeCategoryDurationLimitPredicate(Expression body, ParameterExpression[] parameters) => Expression.Lambda<Func<CategoryDurationLimit, bool>>(body, parameters);
}
