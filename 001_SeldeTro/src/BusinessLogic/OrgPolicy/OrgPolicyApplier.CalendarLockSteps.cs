/*
 * Holds small static helpers for the organization policy applier: one-line wrappers around EF Core
 * sets, bulk deletes and saves, DTO field reads, entity setters, reflection handle lookups and
 * expression-tree builders, plus single steps of a state-driven apply routine. Each step function
 * takes the routine's locals by ref, so it changes the caller's variables directly, and reports
 * progress only by writing state, nextState or resumeState codes while returning default. The
 * expression helpers combine into predicates such as the one WhereFullDetails passes to Where, so
 * the filter stays inside the query for the provider to translate. GetDbLock, ExitLock and
 * StepEnterDbLock all work on the same shared context lock object.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;


namespace SeldeTro.BusinessLogic.OrgPolicy
{
    
    public static partial class OrgPolicyApplier
    {
        /// <summary>
        /// ExecuteDelete sends one DELETE for every row the query matches, immediately and without
        /// loading entities or going through SaveChanges; the result is the number of rows deleted,
        /// and any copies of those rows already tracked by the context are not updated.
        /// </summary>
        static int DeleteRecentSets(IQueryable<ZenModeRecentSet> recentSets)
           => recentSets.ExecuteDelete();
        /// <summary>
        /// Returns the set itself rather than a loaded list, so nothing is read from the database
        /// until the caller enumerates or executes a query on it.
        /// </summary>
        static DbSet<RulesBroken> GetRulesBrokens(CustomDbContext dbContext)
           => dbContext.RulesBrokens;
        /// <summary>
        /// Plain field read; a null allowance throws NullReferenceException here, and a null source
        /// field is passed back unchanged for the caller to handle.
        /// </summary>
        static string GetAllowanceSource(OrgAppAllowanceDto allowance)
           => allowance.source;
        static string GetWebCategoryDomain(OrgWebCategoryDto webCategory)
           => webCategory.domain;
        /// <summary>
        /// List&lt;User&gt;.Enumerator is a mutable struct, so the caller must keep it in one
        /// variable and advance that variable; a copy carries its own position, and changing the
        /// list during enumeration makes MoveNext throw InvalidOperationException.
        /// </summary>
        static List<User>.Enumerator GetUserEnumerator(List<User> users)
           => users.GetEnumerator();
        /// <summary>
        /// Only the in-memory entity changes; the value reaches the database when a later
        /// SaveChanges runs on the context tracking this whitelist entry.
        /// </summary>
        static void SetFullYoutubeChannelAllow(WhiteList whiteList, bool value)
           => whiteList.fullYoutubeChannelAllow = value;
        /// <summary>
        /// Writes every pending change of the context in one call and returns the number of state
        /// entries written; a DbUpdateException from the provider passes straight through to the
        /// caller.
        /// </summary>
        static int SaveChanges(DbContext dbContext)
         => dbContext.SaveChanges();
        /// <summary>
        /// Taken by ref so the caller's own enumerator is read rather than a struct copy; before
        /// the first successful MoveNext, Current holds default, which is null for this reference
        /// type.
        /// </summary>
        static OrgAppCategoryDto CurrentAppCategory(ref List<OrgAppCategoryDto>.Enumerator appCategoryEnumerator)
         => appCategoryEnumerator.Current;
        /// <summary>
        /// Resolves a runtime field handle to its FieldInfo; an invalid handle throws
        /// ArgumentException. The other FieldFromHandle variants do exactly the same.
        /// </summary>
        static FieldInfo FieldFromHandle(RuntimeFieldHandle handle)
           => FieldInfo.GetFieldFromHandle(handle);
        static FieldInfo FieldFromHandle6(RuntimeFieldHandle handle)
           => FieldInfo.GetFieldFromHandle(handle);
        /// <summary>
        /// Because the predicate is an Expression, Where adds it to the query tree and the provider
        /// translates it; compiling it to a Func first would instead filter rows in memory after
        /// loading them.
        /// </summary>
        static IQueryable<AppUserCurrentUsageDayWiseFullDetails> WhereFullDetails(IQueryable<AppUserCurrentUsageDayWiseFullDetails> source, Expression<Func<AppUserCurrentUsageDayWiseFullDetails, bool>> predicate)
            => source.Where(predicate);
        /// <summary>
        /// Only nextState changes, to 4; state itself is left as it was, and the int result is
        /// always 0.
        /// </summary>
        static int StepToState4(ref int state, ref int nextState, ref int resumeState, Exception exception, ref int result, ref object lockObject, ref bool lockTaken, ref Exception error, ref DefaultInterpolatedStringHandler messageBuilder, ref object syncRoot, int userId)
        {
            nextState = 4;
            return default;
        }
        static FieldInfo FieldFromHandle5(RuntimeFieldHandle handle)
           => FieldInfo.GetFieldFromHandle(handle);
        static Type TypeFromHandle(RuntimeTypeHandle handle)
            => Type.GetTypeFromHandle(handle);
        /// <summary>
        /// Sets state to 30 and nothing else; the returned outcome is always default.
        /// </summary>
        static OrgPolicyApplier.ApplyOutcome StepToState30(ref int state, ref int nextState, ref int resumeState, Exception exception, ref OrgPolicyApplier.ApplyOutcome outcome, ref string message, ref OrgPolicyApplier.LoggedUserClosure applyState, ref object lockObject, ref bool lockTaken, ref CustomDbContext dbContext, ref Dictionary<string, int> counts, ref List<User> users, ref Dictionary<string, User> usersByName, ref HashSet<string> seenNames, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? lastSync, ref DateTime now, ref DateTime today, ref string userName, ref int index, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler messageBuilder, ref loggedUser currentLogin, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory category, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string key, ref Exception keyError, ref Exception saveError, ref Exception applyError, ref string errorText, ref Exception innerError, ref Exception outerError, OrgPolicyDocument document)
        {
            state = 30;
            return default;
        }
        /// <summary>
        /// The expiry comes back as the raw string from the DTO, so no date parsing or validation
        /// happens here.
        /// </summary>
        static string GetAllowanceExpiresAt(OrgAppAllowanceDto allowance)
           => allowance.expiresAt;
        static DbSet<CategoryDailyUsage> GetCategoryDailyUsages(CustomDbContext dbContext)
           => dbContext.CategoryDailyUsages;
        static bool GetFullDomainAllow(OrgSiteDto site)
           => site.fullDomainAllow;
        /// <summary>
        /// Returns false once the list is exhausted and keeps returning false on later calls; it
        /// throws InvalidOperationException if the list was changed after the enumerator was
        /// created.
        /// </summary>
        static bool MoveNextAppGroup(ref List<OrgAppGroupDto>.Enumerator appGroupEnumerator)
           => appGroupEnumerator.MoveNext();
        /// <summary>
        /// The name only labels the parameter; the type must match the delegate parameter of the
        /// lambda it ends up in, for example AppAllowance for AllowanceLambda, or Expression.Lambda
        /// throws ArgumentException.
        /// </summary>
        static ParameterExpression MakeParameter(Type type, string name)
           => Expression.Parameter(type, name);
        static DbSet<AppUserCurrentUsageDayWiseFullDetails> GetFullDetails(CustomDbContext dbContext)
           => dbContext.AppUserCurrentUsageDayWiseFullDetails;
        static string GetYoutubeChannelName(OrgSiteDto site)
           => site.youtubeChannelName;
        /// <summary>
        /// Routes on the running-app enumerator: a further app sends state to 125, an exhausted
        /// list to 129. With two apps, successive calls give 125, 125, then 129. The returned
        /// dictionary is always default, so the counts are not produced here.
        /// </summary>
        static Dictionary<string, int> StepNextRunningApp(ref int state, ref int nextState, ref int resumeState, Exception exception, ref Dictionary<string, int> appCounts, ref List<NewRunningApp>.Enumerator runningAppEnumerator, ref NewRunningApp runningApp, ref IEnumerator<(string role, string account, string pin)> accountEnumerator, ref (string role, string account, string pin) account, ref object lockObject, ref string appName, ref ApplicationType appType, ref NewRunningApp existingApp, CustomDbContext dbContext, IEnumerable<(string role, string account, string pin)> accounts)
        {
            state = runningAppEnumerator.MoveNext() ? 125 : 129;
            return default;
        }
        static Type TypeFromHandle4(RuntimeTypeHandle handle)
            => Type.GetTypeFromHandle(handle);
        /// <summary>
        /// Records two codes at once: nextState 126 and resumeState 102. StepToState126And106
        /// differs only in recording 106, so the same step 126 can be reached from two places while
        /// the resume code still tells them apart.
        /// </summary>
        static OrgPolicyApplier.ApplyOutcome StepToState126And102(ref int state, ref int nextState, ref int resumeState, Exception exception, ref OrgPolicyApplier.ApplyOutcome outcome, ref string message, ref OrgPolicyApplier.LoggedUserClosure applyState, ref object lockObject, ref bool lockTaken, ref CustomDbContext dbContext, ref Dictionary<string, int> counts, ref List<User> users, ref Dictionary<string, User> usersByName, ref HashSet<string> seenNames, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? lastSync, ref DateTime now, ref DateTime today, ref string userName, ref int index, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler messageBuilder, ref loggedUser currentLogin, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory category, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string key, ref Exception keyError, ref Exception saveError, ref Exception applyError, ref string errorText, ref Exception innerError, ref Exception outerError, OrgPolicyDocument document)
        {
            nextState = 126;
            resumeState = 102;
            return default;
        }
        static OrgPolicyApplier.ApplyOutcome StepToState126And106(ref int state, ref int nextState, ref int resumeState, Exception exception, ref OrgPolicyApplier.ApplyOutcome outcome, ref string message, ref OrgPolicyApplier.LoggedUserClosure applyState, ref object lockObject, ref bool lockTaken, ref CustomDbContext dbContext, ref Dictionary<string, int> counts, ref List<User> users, ref Dictionary<string, User> usersByName, ref HashSet<string> seenNames, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? lastSync, ref DateTime now, ref DateTime today, ref string userName, ref int index, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler messageBuilder, ref loggedUser currentLogin, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory category, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string key, ref Exception keyError, ref Exception saveError, ref Exception applyError, ref string errorText, ref Exception innerError, ref Exception outerError, OrgPolicyDocument document)
        {
            nextState = 126;
            resumeState = 106;
            return default;
        }
        static Type TypeFromHandle5(RuntimeTypeHandle handle)
            => Type.GetTypeFromHandle(handle);
        /// <summary>
        /// RemoveRange only marks the entries Deleted in the change tracker; the rows stay in the
        /// database until SaveChanges, unlike the immediate delete in DeleteRecentSets.
        /// </summary>
        static void RemoveBlackLists(DbSet<BlackList> blackLists, IEnumerable<BlackList> entries)
           => blackLists.RemoveRange(entries);
        static DbSet<ZenModeSession> GetZenModeSessions(CustomDbContext dbContext)
           => dbContext.ZenModeSessions;
        static ParameterExpression MakeParameter3(Type type, string name)
            => Expression.Parameter(type, name);
        /// <summary>
        /// Builds an access of the given field on instance; ArgumentException is thrown if the
        /// field is not declared on the instance's type or a base type.
        /// </summary>
        static MemberExpression MakeField(Expression instance, FieldInfo field)
            => Expression.Field(instance, field);
        static MemberExpression MakeField2(Expression instance, FieldInfo field)
            => Expression.Field(instance, field);
        static OrgPolicyApplier.ApplyOutcome StepCheckLockScreenImage(ref int state, ref int nextState, ref int resumeState, Exception exception, ref OrgPolicyApplier.ApplyOutcome outcome, ref string message, ref OrgPolicyApplier.LoggedUserClosure applyState, ref object lockObject, ref bool lockTaken, ref CustomDbContext dbContext, ref Dictionary<string, int> counts, ref List<User> users, ref Dictionary<string, User> usersByName, ref HashSet<string> seenNames, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? lastSync, ref DateTime now, ref DateTime today, ref string userName, ref int index, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler messageBuilder, ref loggedUser currentLogin, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory category, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string key, ref Exception keyError, ref Exception saveError, ref Exception applyError, ref string errorText, ref Exception innerError, ref Exception outerError, OrgPolicyDocument document)
        {
            // Both null and an empty string route to 110; any other value, even whitespace only,
            // routes to 108, which is stricter than IsBlank below.
            state = string.IsNullOrEmpty(document.lockScreenImageBase64) ? 110 : 108;
            return default;
        }
        static OrgPolicyApplier.ApplyOutcome StepNextViewGrant(ref int state, ref int nextState, ref int resumeState, Exception exception, ref OrgPolicyApplier.ApplyOutcome outcome, ref string message, ref OrgPolicyApplier.LoggedUserClosure applyState, ref object lockObject, ref bool lockTaken, ref CustomDbContext dbContext, ref Dictionary<string, int> counts, ref List<User> users, ref Dictionary<string, User> usersByName, ref HashSet<string> seenNames, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? lastSync, ref DateTime now, ref DateTime today, ref string userName, ref int index, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler messageBuilder, ref loggedUser currentLogin, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory category, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string key, ref Exception keyError, ref Exception saveError, ref Exception applyError, ref string errorText, ref Exception innerError, ref Exception outerError, OrgPolicyDocument document)
        {
            // A further view grant sends state to 80; an exhausted list sends it to 92. An empty
            // grant list goes straight to 92 on the first call.
            state = viewGrantEnumerator.MoveNext() ? 80 : 92;
            return default;
        }
        static OrgPolicyApplier.ApplyOutcome StepReplaceHolidayCalendars(ref int state, ref int nextState, ref int resumeState, Exception exception, ref OrgPolicyApplier.ApplyOutcome outcome, ref string message, ref OrgPolicyApplier.LoggedUserClosure applyState, ref object lockObject, ref bool lockTaken, ref CustomDbContext dbContext, ref Dictionary<string, int> counts, ref List<User> users, ref Dictionary<string, User> usersByName, ref HashSet<string> seenNames, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? lastSync, ref DateTime now, ref DateTime today, ref string userName, ref int index, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler messageBuilder, ref loggedUser currentLogin, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory category, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string key, ref Exception keyError, ref Exception saveError, ref Exception applyError, ref string errorText, ref Exception innerError, ref Exception outerError, OrgPolicyDocument document)
        {
            // Passing the set itself to RemoveRange enumerates it, which loads every
            // HolidayCalendar row and marks each one Deleted; the removal becomes real only at
            // SaveChanges, so the whole table is replaced by what the document supplies.
            dbContext.HolidayCalendars.RemoveRange(dbContext.HolidayCalendars);
            // A missing calendar list becomes an empty one, so the enumerator yields nothing and
            // no NullReferenceException occurs; the existing rows are still removed above, so a
            // document without calendars clears them all.
            holidayEnumerator = (document.holidayCalendars ?? new List<OrgHolidayCalendarDto>()).GetEnumerator();
            // Moves to state 67 with the fresh enumerator already in place, so that step starts
            // before the first element.
            state = 67;
            return default;
        }
        static OrgPolicyApplier.ApplyOutcome StepDisposeAppPolicies(ref int state, ref int nextState, ref int resumeState, Exception exception, ref OrgPolicyApplier.ApplyOutcome outcome, ref string message, ref OrgPolicyApplier.LoggedUserClosure applyState, ref object lockObject, ref bool lockTaken, ref CustomDbContext dbContext, ref Dictionary<string, int> counts, ref List<User> users, ref Dictionary<string, User> usersByName, ref HashSet<string> seenNames, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? lastSync, ref DateTime now, ref DateTime today, ref string userName, ref int index, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler messageBuilder, ref loggedUser currentLogin, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory category, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string key, ref Exception keyError, ref Exception saveError, ref Exception applyError, ref string errorText, ref Exception innerError, ref Exception outerError, OrgPolicyDocument document)
        {
            // Disposing the struct enumerator ends the app policy loop; nextState 127 is set
            // afterwards, so the routine continues even though appPolicyEnumerator can no longer
            // be used.
            appPolicyEnumerator.Dispose();
            nextState = 127;
            return default;
        }
        static OrgPolicyApplier.ApplyOutcome StepEnterDbLock(ref int state, ref int nextState, ref int resumeState, Exception exception, ref OrgPolicyApplier.ApplyOutcome outcome, ref string message, ref OrgPolicyApplier.LoggedUserClosure applyState, ref object lockObject, ref bool lockTaken, ref CustomDbContext dbContext, ref Dictionary<string, int> counts, ref List<User> users, ref Dictionary<string, User> usersByName, ref HashSet<string> seenNames, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? lastSync, ref DateTime now, ref DateTime today, ref string userName, ref int index, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler messageBuilder, ref loggedUser currentLogin, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory category, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string key, ref Exception keyError, ref Exception saveError, ref Exception applyError, ref string errorText, ref Exception innerError, ref Exception outerError, OrgPolicyDocument document)
        {
            // Captures the shared context lock, the same object GetDbLock returns. lockTaken
            // starts false so a release path can tell whether the lock was ever acquired, since
            // Monitor.Exit on a monitor the thread does not hold throws
            // SynchronizationLockException.
            lockObject = staticClassApplication.ucCustomDbContextObjLock;
            lockTaken = false;
            // State 11 follows, with lockObject and lockTaken already set for it.
            state = 11;
            return default;
        }
        static OrgPolicyApplier.ApplyOutcome StepLoadCurrentUser(ref int state, ref int nextState, ref int resumeState, Exception exception, ref OrgPolicyApplier.ApplyOutcome outcome, ref string message, ref OrgPolicyApplier.LoggedUserClosure applyState, ref object lockObject, ref bool lockTaken, ref CustomDbContext dbContext, ref Dictionary<string, int> counts, ref List<User> users, ref Dictionary<string, User> usersByName, ref HashSet<string> seenNames, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userLock, ref DateTime? lastSync, ref DateTime now, ref DateTime today, ref string userName, ref int index, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler messageBuilder, ref loggedUser currentLogin, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory category, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> keyEnumerator, ref string key, ref Exception keyError, ref Exception saveError, ref Exception applyError, ref string errorText, ref Exception innerError, ref Exception outerError, OrgPolicyDocument document)
        {
            // A fresh closure object is made on every pass, so no value from an earlier apply
            // carries over into this one.
            applyState = new OrgPolicyApplier.LoggedUserClosure();
            // CurrentLoggedInUser is read once here; later changes to that property do not update
            // cur.
            applyState.cur = staticClassApplication.CurrentLoggedInUser;
            // A logged-in user routes to 7, no user (null) routes to 8.
            state = applyState.cur != null ? 7 : 8;
            return default;
        }
        static void StepCheckWipeAge(ref int state, ref int nextState, ref int resumeState, Exception exception, ref string message, ref List<OrgWipeDirectiveDto>.Enumerator wipeEnumerator, ref OrgPolicyApplier.WipeDirectiveClosure wipeState, ref object lockObject, ref ParameterExpression parameter, ref ao<int, string> lookup, ref int userId, ref DateTime cutoff, ref int removed, ref int days, ref DefaultInterpolatedStringHandler messageBuilder, ref Exception error, List<OrgWipeDirectiveDto> directives, CustomDbContext dbContext, OrgPolicyApplier.ApplyOutcome outcome)
        {
            // Strictly more than 180 days routes to state 180, otherwise to 178: 181 gives 180,
            // while exactly 180 or a negative value gives 178. The 180 on both sides of the
            // comparison are separate values, a day count and a state code.
            state = days > 180 ? 180 : 178;
        }
        static Type TypeFromHandle6(RuntimeTypeHandle handle)
            => Type.GetTypeFromHandle(handle);
        static ParameterExpression MakeParameter4(Type type, string name)
            => Expression.Parameter(type, name);
        static Type TypeFromHandle2(RuntimeTypeHandle handle)
            => Type.GetTypeFromHandle(handle);
        static Type TypeFromHandle3(RuntimeTypeHandle handle)
            => Type.GetTypeFromHandle(handle);
        static FieldInfo FieldFromHandle2(RuntimeFieldHandle handle)
           => FieldInfo.GetFieldFromHandle(handle);
        static void RemoveAllowances(DbSet<AppAllowance> allowances, IEnumerable<AppAllowance> entries)
           => allowances.RemoveRange(entries);
        /// <summary>
        /// The value must be assignable to the given type or ArgumentException is thrown; passing
        /// the type explicitly lets a null value still carry a type, such as a nullable field.
        /// </summary>
        static ConstantExpression MakeConstant(object value, Type type)
           => Expression.Constant(value, type);
        static FieldInfo FieldFromHandle3(RuntimeFieldHandle handle)
           => FieldInfo.GetFieldFromHandle(handle);
        static ConstantExpression MakeConstant2(object value, Type type)
           => Expression.Constant(value, type);
        /// <summary>
        /// Changes only the in-memory User; nothing is stored until SaveChanges runs on the context
        /// tracking it.
        /// </summary>
        static void SetAssessByActiveHours(User user, bool value)
           => user.AssessByActiveHours = value;
        /// <summary>
        /// The pin is assigned exactly as given, with no trimming, checking or transformation in
        /// this helper.
        /// </summary>
        static void SetUserPin(User user, string pin)
           => user.Pin = pin;
        /// <summary>
        /// The body must produce a bool and the parameters must be exactly one ParameterExpression
        /// of AppUserDurationLimit; a mismatch makes Expression.Lambda throw ArgumentException. The
        /// Allowance and FullDetails versions below follow the same rule for their own entity
        /// types.
        /// </summary>
        static Expression<Func<AppUserDurationLimit, bool>> DurationLimitLambda(Expression body, ParameterExpression[] parameters)
         => Expression.Lambda<Func<AppUserDurationLimit, bool>>(body, parameters);
        static Expression<Func<AppAllowance, bool>> AllowanceLambda(Expression body, ParameterExpression[] parameters)
         => Expression.Lambda<Func<AppAllowance, bool>>(body, parameters);
        static Expression<Func<AppUserCurrentUsageDayWiseFullDetails, bool>> FullDetailsLambda(Expression body, ParameterExpression[] parameters)
         => Expression.Lambda<Func<AppUserCurrentUsageDayWiseFullDetails, bool>>(body, parameters);
        static FieldInfo FieldFromHandle4(RuntimeFieldHandle handle)
           => FieldInfo.GetFieldFromHandle(handle);
        /// <summary>
        /// Resolves a method handle to its MethodBase; this single-argument overload throws
        /// ArgumentException for a method declared on a generic type, which needs the overload that
        /// also takes the type handle.
        /// </summary>
        static MethodBase MethodFromHandle(RuntimeMethodHandle handle)
           => MethodBase.GetMethodFromHandle(handle);
        /// <summary>
        /// Sets state to 128 and nothing else; the returned dictionary is always default.
        /// </summary>
        static Dictionary<string, int> StepToState128(ref int state, ref int nextState, ref int resumeState, Exception exception, ref Dictionary<string, int> appCounts, ref List<NewRunningApp>.Enumerator runningAppEnumerator, ref NewRunningApp runningApp, ref IEnumerator<(string role, string account, string pin)> accountEnumerator, ref (string role, string account, string pin) account, ref object lockObject, ref string appName, ref ApplicationType appType, ref NewRunningApp existingApp, CustomDbContext dbContext, IEnumerable<(string role, string account, string pin)> accounts)
        {
            state = 128;
            return default;
        }
        static DbSet<ZenModeSession> GetZenModeSessions2(CustomDbContext dbContext)
           => dbContext.ZenModeSessions;
        static ParameterExpression MakeParameter2(Type type, string name)
            => Expression.Parameter(type, name);
        /// <summary>
        /// True for null, empty and whitespace-only strings, unlike the IsNullOrEmpty check in
        /// StepCheckLockScreenImage.
        /// </summary>
        static bool IsBlank(string value)
         => string.IsNullOrWhiteSpace(value);
        static DbSet<WebsiteCategoryProd> GetWebsiteCategoriesProd(CustomDbContext dbContext)
           => dbContext.WebsiteCategorysProd;
        /// <summary>
        /// Like the other Get helpers, this returns the live set and loads nothing until it is
        /// queried.
        /// </summary>
        static DbSet<AppUserCurrentUsageDayWise> GetDayWiseUsages(CustomDbContext dbContext)
           => dbContext.AppUserCurrentUsageDayWises;
        /// <summary>
        /// Same object StepEnterDbLock stores in lockObject, so both sides of an enter/exit pair
        /// use one lock.
        /// </summary>
        static object GetDbLock()
        => staticClassApplication.ucCustomDbContextObjLock;
        /// <summary>
        /// Must run on the thread that entered the lock and only after it was taken; otherwise
        /// Monitor.Exit throws SynchronizationLockException. Each successful enter needs one exit,
        /// because the monitor counts nested entries.
        /// </summary>
        static void ExitLock(object lockObject)
        => Monitor.Exit(lockObject);
        /// <summary>
        /// Returns the DTO's own list, not a copy, and may return null; unlike
        /// StepReplaceHolidayCalendars, no empty-list fallback is applied here.
        /// </summary>
        static List<OrgAppCategoryDto> GetAppCategories(OrgUserDto orgUser)
           => orgUser.appCategories;
        /// <summary>
        /// Same as above for web categories: the list is returned as is and may be null.
        /// </summary>
        static List<OrgWebCategoryDto> GetWebCategories(OrgUserRulesDto rules)
           => rules.webCategories;
        static string GetInsightTone(OrgProfileFields profile)
           => profile.insightTone;
        /// <summary>
        /// In-memory change only; it is stored at the next SaveChanges on the context that tracks
        /// this entry.
        /// </summary>
        static void SetBlackListFullDomainAllow(BlackList blackList, bool value)
            => blackList.fullDomainAllow = value;
        /// <summary>
        /// Sets only the UserId value on the category; no User navigation is loaded or attached,
        /// and the change is stored at the next SaveChanges.
        /// </summary>
        static void SetCategoryUserId(ApplicationCategory category, int userId)
            => category.UserId = userId;
    }
}
