/*
 * Holds the step functions and one-line helpers of OrgPolicyApplier's policy-apply logic, which
 * runs as a numbered state machine. Each step method takes the same long list of shared locals by
 * reference, does one small piece of work, then writes the next state number into state, or sets
 * handlerState and resumeState, and returns a default ApplyOutcome. The by-ref passing matters
 * most for the struct List enumerators: MoveNext inside a step advances the caller's copy, so a
 * later step sees the same position. The steps shown branch on a filtered id count, walk the org
 * user list (saving changes and applying each user's rules) and walk the holiday calendar list.
 * The other helpers wrap Entity Framework sets and calls, expression-tree building, reflection
 * handle lookups, DTO field reads and Monitor.Exit so the steps can call them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using KaizenModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using SeldeTro.Utility;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgPolicyApplier
    {
        /// <summary>
        /// Counts the ids in hashSet that pass the cached id predicate, stores the total in count,
        /// and picks state 21 or 22 depending on whether any matched.
        /// </summary>
        private static OrgPolicyApplier.ApplyOutcome StepCountFilteredIds(
            ref int state, ref int handlerState, ref int resumeState, Exception error,
            ref OrgPolicyApplier.ApplyOutcome result,
            ref string text, ref OrgPolicyApplier.ApplyClosure closure, ref object syncRoot,
            ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> dictionary, ref List<User> list, ref Dictionary<string, User> usersByKey, ref HashSet<string> hashSet, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object tag, ref DateTime? nullableDate, ref DateTime fromDate, ref DateTime toDate, ref string userKey, ref int count, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler message, ref loggedUser loggedUser, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory itemCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate,
            ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> idEnumerator, ref string currentId, ref Exception viewGrantError, ref Exception cleanupError, ref Exception saveError, ref string errorText, ref Exception reloadError, ref Exception outerError, OrgPolicyDocument doc)
        {
            // The delegate is built on first use and kept in LambdaCache.IdPredicate, so later
            // calls reuse it instead of allocating a new Func. Count with a predicate walks the
            // whole set, so the cost grows with hashSet's size; an empty set gives 0.
            count = hashSet.Count(OrgPolicyApplier.LambdaCache.IdPredicate ?? (OrgPolicyApplier.LambdaCache.IdPredicate = new Func<string, bool>(OrgPolicyApplier.LambdaCache.Instance.MatchesId)));
            // Turns the count into an offset of 0 or 1, so any positive count, whether 1 or 500,
            // leads to the same branch.
            int next = (count == 0) ? 0 : 1;
            // With count 0 the next state is 21; with count 3 it is 0 + 1 + 21 = 22.
            state = next + 21;
            // The returned value carries nothing here. Apart from count, the step's only effect is
            // the new state.
            return default;
        }

        /// <summary>
        /// Builds an equality node for an expression tree. Expression.Equal throws if the two
        /// operand types have no equality operator defined between them.
        /// </summary>
        private static BinaryExpression EqualExpression(Expression left, Expression right)
        {
            return Expression.Equal(left, right);
        }

        

        /// <summary>
        /// Builds a field read node. A static field needs a null expression and an instance field
        /// needs one whose type declares the field, otherwise Expression.Field throws.
        /// </summary>
        private static MemberExpression FieldAccess(Expression expression, FieldInfo member)
        {
            return Expression.Field(expression, member);
        }

        

        /// <summary>
        /// Sets the allowed duration in seconds on the limit object. If cdl is tracked by a
        /// context, the change is only written to the database at the next SaveChanges.
        /// </summary>
        private static void SetDurationAllowed(CategoryDurationLimit cdl, int durationInSecAllowed)
        {
            cdl.DurationInSecAllowed = durationInSecAllowed;
        }

        /// <summary>
        /// Same as EqualExpression. It exists as a separate entry point so id comparisons have
        /// their own call site.
        /// </summary>
        private static BinaryExpression IdEqualsExpression(Expression left, Expression right)
        {
            return Expression.Equal(left, right);
        }

        /// <summary>
        /// Marks every given entity as Deleted in the context. No rows are removed until
        /// SaveChanges runs on the owning context.
        /// </summary>
        private static void RemoveBlackListEntries(DbSet<BlackList> source, IEnumerable<BlackList> entity)
        {
            source.RemoveRange(entity);
        }

        /// <summary>
        /// Returns the context's whitelist set. Queries on it run against the database only when
        /// enumerated.
        /// </summary>
        private static DbSet<WhiteList> WhiteListSet(CustomDbContext context)
        {
            return context.liWhitelist;
        }

        /// <summary>
        /// Persists pending changes for the current org user, applies that user's rules, then
        /// advances the org user enumerator and chooses the next state from whether another user
        /// remains.
        /// </summary>
        private static OrgPolicyApplier.ApplyOutcome StepSaveAndApplyUserRules(
            ref int state, ref int handlerState, ref int resumeState, Exception error,
            ref OrgPolicyApplier.ApplyOutcome result,
            ref string text, ref OrgPolicyApplier.ApplyClosure closure, ref object syncRoot,
            ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> dictionary, ref List<User> list, ref Dictionary<string, User> usersByKey, ref HashSet<string> hashSet, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object tag, ref DateTime? nullableDate, ref DateTime fromDate, ref DateTime toDate, ref string userKey, ref int count, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler message, ref loggedUser loggedUser, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory itemCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate,
            ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> idEnumerator, ref string currentId, ref Exception viewGrantError, ref Exception cleanupError, ref Exception saveError, ref string errorText, ref Exception reloadError, ref Exception outerError, OrgPolicyDocument doc)
        {
            // The save comes before ApplyUserRules reads user.Id. If user was added in this pass
            // with a store-generated key, Entity Framework fills in Id only during SaveChanges, so
            // reading it earlier would give the unsaved default.
            context.SaveChanges();
            // Passes the shared dictionary along, so whatever ApplyUserRules reads or writes in it
            // stays visible to later steps and later users.
            OrgPolicyApplier.ApplyUserRules(context, user.Id, orgUser, dictionary);
            // MoveNext true gives 1 * -5 + 18 = 13, so the next user is processed. False gives 0 *
            // -5 + 18 = 18, which leaves the loop. The enumerator is a by-ref struct, so this
            // advance is kept.
            state = ((orgUserEnumerator.MoveNext() ? 1 : 0) * -5 + 18);
            return default;
        }

        /// <summary>
        /// Resolves a runtime type handle to its Type object, used as the entity type when building
        /// expression trees.
        /// </summary>
        private static Type EntityTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Builds a property read node from the property's accessor method rather than a
        /// PropertyInfo. Expression.Property throws if member is not a property accessor.
        /// </summary>
        private static MemberExpression PropertyAccess(Expression expression, MethodInfo member)
        {
            return Expression.Property(expression, member);
        }

        /// <summary>
        /// Resolves a field handle to its FieldInfo, used for field reads on the closure object
        /// inside expression trees.
        /// </summary>
        private static FieldInfo ClosureFieldFromHandle(RuntimeFieldHandle handle)
        {
            return FieldInfo.GetFieldFromHandle(handle);
        }

        /// <summary>
        /// Returns the context's blacklist set. It is paired with RemoveBlackListEntries and
        /// SetBlackListUserId when blacklist rows are edited.
        /// </summary>
        private static DbSet<BlackList> BlackListSet(CustomDbContext context)
        {
            return context.liBlacklist;
        }

        /// <summary>
        /// Advances the org user enumerator without saving, for paths that skip the save-and-apply
        /// step. It uses the same formula as StepSaveAndApplyUserRules, so both paths go to the
        /// same states.
        /// </summary>
        private static OrgPolicyApplier.ApplyOutcome StepNextOrgUser(
            ref int state, ref int handlerState, ref int resumeState, Exception error,
            ref OrgPolicyApplier.ApplyOutcome result,
            ref string text, ref OrgPolicyApplier.ApplyClosure closure, ref object syncRoot,
            ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> dictionary, ref List<User> list, ref Dictionary<string, User> usersByKey, ref HashSet<string> hashSet, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object tag, ref DateTime? nullableDate, ref DateTime fromDate, ref DateTime toDate, ref string userKey, ref int count, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler message, ref loggedUser loggedUser, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory itemCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate,
            ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> idEnumerator, ref string currentId, ref Exception viewGrantError, ref Exception cleanupError, ref Exception saveError, ref string errorText, ref Exception reloadError, ref Exception outerError, OrgPolicyDocument doc)
        {
            // Another user gives 13 and an exhausted list gives 18. If MoveNext runs once more
            // after it has returned false, it keeps returning false, so a repeated call still
            // gives 18.
            state = ((orgUserEnumerator.MoveNext() ? 1 : 0) * -5 + 18);
            return default;
        }

        /// <summary>
        /// Resolves a type handle for a lambda parameter's type. It behaves the same as
        /// EntityTypeFromHandle.
        /// </summary>
        private static Type ParameterTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Unconditional jump. It sets only state, to 63, and leaves every other shared value as it
        /// is.
        /// </summary>
        private static OrgPolicyApplier.ApplyOutcome StepToState63(
            ref int state, ref int handlerState, ref int resumeState, Exception error,
            ref OrgPolicyApplier.ApplyOutcome result,
            ref string text, ref OrgPolicyApplier.ApplyClosure closure, ref object syncRoot,
            ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> dictionary, ref List<User> list, ref Dictionary<string, User> usersByKey, ref HashSet<string> hashSet, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object tag, ref DateTime? nullableDate, ref DateTime fromDate, ref DateTime toDate, ref string userKey, ref int count, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler message, ref loggedUser loggedUser, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory itemCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate,
            ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> idEnumerator, ref string currentId, ref Exception viewGrantError, ref Exception cleanupError, ref Exception saveError, ref string errorText, ref Exception reloadError, ref Exception outerError, OrgPolicyDocument doc)
        {
            state = 63;
            return default;
        }

        /// <summary>
        /// Sets handlerState to 127 and leaves state unchanged, so the current state number is kept
        /// for whatever reads it next.
        /// </summary>
        private static OrgPolicyApplier.ApplyOutcome StepSetHandlerState127(
            ref int state, ref int handlerState, ref int resumeState, Exception error,
            ref OrgPolicyApplier.ApplyOutcome result,
            ref string text, ref OrgPolicyApplier.ApplyClosure closure, ref object syncRoot,
            ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> dictionary, ref List<User> list, ref Dictionary<string, User> usersByKey, ref HashSet<string> hashSet, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object tag, ref DateTime? nullableDate, ref DateTime fromDate, ref DateTime toDate, ref string userKey, ref int count, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler message, ref loggedUser loggedUser, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory itemCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate,
            ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> idEnumerator, ref string currentId, ref Exception viewGrantError, ref Exception cleanupError, ref Exception saveError, ref string errorText, ref Exception reloadError, ref Exception outerError, OrgPolicyDocument doc)
        {
            handlerState = 127;
            return default;
        }

        /// <summary>
        /// Reads Current from the caller's enumerator through the ref. Before the first MoveNext,
        /// or after MoveNext has returned false, Current does not return a list element.
        /// </summary>
        private static OrgCategoryLimitDto CurrentCategoryLimit(ref List<OrgCategoryLimitDto>.Enumerator enumerator)
        {
            return enumerator.Current;
        }

        

        /// <summary>
        /// Returns the cached key selector exactly as stored, without creating it. This differs
        /// from the lazy ??= pattern used for IdPredicate, so it relies on AppCategoryKey having
        /// been set.
        /// </summary>
        private static Func<OrgAppCategoryDto, ValueTuple<string, string, string>> AppCategoryKeySelector()
        {
            return OrgPolicyApplier.LambdaCache.AppCategoryKey;
        }

        /// <summary>
        /// Same as PropertyAccess. It is used when the property belongs to the entity parameter
        /// rather than a closure.
        /// </summary>
        private static MemberExpression EntityPropertyAccess(Expression expression, MethodInfo member)
        {
            return Expression.Property(expression, member);
        }

        /// <summary>
        /// Wraps a boolean body and its parameters into a typed user filter. Expression.Lambda
        /// throws if the parameter count or types do not match Func&lt;User, bool&gt;, or if the
        /// body is not a bool.
        /// </summary>
        private static Expression<Func<User, bool>> UserPredicate(Expression expression, ParameterExpression[] parameter)
        {
            return Expression.Lambda<Func<User, bool>>(expression, parameter);
        }

        /// <summary>
        /// Returns the DTO's list reference itself, not a copy, so edits to the result affect the
        /// DTO. A null value throws NullReferenceException.
        /// </summary>
        private static List<OrgCategoryLimitDto> CategoryLimitsOf(OrgUserRulesDto value)
        {
            return value.categoryLimits;
        }

        /// <summary>
        /// Removes leading and trailing whitespace. A null value throws NullReferenceException,
        /// because Trim is an instance call.
        /// </summary>
        private static string TrimValue(string value)
        {
            return value.Trim();
        }

        private static OrgPolicyApplier.LambdaCache LambdaCacheInstance()
        {
            return OrgPolicyApplier.LambdaCache.Instance;
        }

        /// <summary>
        /// Resolves a method handle to a MethodBase. It must be cast to MethodInfo before passing
        /// it to the PropertyAccess helpers.
        /// </summary>
        private static MethodBase GetterFromHandle(RuntimeMethodHandle handle)
        {
            return MethodBase.GetMethodFromHandle(handle);
        }

        /// <summary>
        /// Creates an empty whitelist entity. It is not tracked until it is added to a set.
        /// </summary>
        private static WhiteList NewWhiteList()
        {
            return new WhiteList();
        }

        /// <summary>
        /// Creates a lambda parameter node. The name only labels the parameter in the tree;
        /// matching is by object identity, so the same instance must be used in both the body and
        /// the lambda.
        /// </summary>
        private static ParameterExpression ParameterOf(Type type, string name)
        {
            return Expression.Parameter(type, name);
        }

        /// <summary>
        /// Resolves a property getter's handle. It behaves the same as GetterFromHandle.
        /// </summary>
        private static MethodBase PropertyGetterFromHandle(RuntimeMethodHandle handle)
        {
            return MethodBase.GetMethodFromHandle(handle);
        }

        /// <summary>
        /// Releases the monitor on obj. Monitor.Exit throws SynchronizationLockException if the
        /// current thread does not hold that lock, so it should only run when lockTaken shows the
        /// lock was acquired.
        /// </summary>
        private static void ReleaseLock(object obj)
        {
            Monitor.Exit(obj);
        }

        /// <summary>
        /// Starts tracking the website category as Added and returns its tracking entry. The insert
        /// happens at the next SaveChanges.
        /// </summary>
        private static EntityEntry<WebsiteCategoryProd> AddWebsiteCategory(DbSet<WebsiteCategoryProd> source, WebsiteCategoryProd entity)
        {
            return source.Add(entity);
        }

        /// <summary>
        /// Reads a captured closure field inside an expression tree. It behaves the same as
        /// FieldAccess.
        /// </summary>
        private static MemberExpression ClosureFieldAccess(Expression expression, FieldInfo member)
        {
            return Expression.Field(expression, member);
        }

        /// <summary>
        /// Resolves the type of a member being accessed. It behaves the same as the other
        /// type-handle helpers.
        /// </summary>
        private static Type MemberTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Sets handlerState to 126 and resumeState to 10, leaving state as it is. The two values
        /// are written together, so a later reader sees a matching pair.
        /// </summary>
        private static OrgPolicyApplier.ApplyOutcome StepSetHandlerStates126And10(
            ref int state, ref int handlerState, ref int resumeState, Exception error,
            ref OrgPolicyApplier.ApplyOutcome result,
            ref string text, ref OrgPolicyApplier.ApplyClosure closure, ref object syncRoot,
            ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> dictionary, ref List<User> list, ref Dictionary<string, User> usersByKey, ref HashSet<string> hashSet, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object tag, ref DateTime? nullableDate, ref DateTime fromDate, ref DateTime toDate, ref string userKey, ref int count, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler message, ref loggedUser loggedUser, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory itemCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate,
            ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> idEnumerator, ref string currentId, ref Exception viewGrantError, ref Exception cleanupError, ref Exception saveError, ref string errorText, ref Exception reloadError, ref Exception outerError, OrgPolicyDocument doc)
        {
            handlerState = 126;
            resumeState = 10;
            return default;
        }

        /// <summary>
        /// Returns the DTO's site whitelist list reference, with the same null behaviour as
        /// CategoryLimitsOf.
        /// </summary>
        private static List<OrgSiteDto> SiteWhitelistOf(OrgUserRulesDto value)
        {
            return value.siteWhitelist;
        }

        /// <summary>
        /// Equality node for comparing a user id column with a captured value, identical in effect
        /// to EqualExpression.
        /// </summary>
        private static BinaryExpression UserIdEqualsExpression(Expression left, Expression right)
        {
            return Expression.Equal(left, right);
        }

        /// <summary>
        /// Field read on a captured value. It behaves the same as ClosureFieldAccess.
        /// </summary>
        private static MemberExpression CapturedFieldAccess(Expression expression, FieldInfo member)
        {
            return Expression.Field(expression, member);
        }

        /// <summary>
        /// Returns the running-app list set from the context.
        /// </summary>
        private static DbSet<RunningAppListForCombined> RunningAppListSet(CustomDbContext context)
        {
            return context.RunningAppListForCombineds;
        }

        /// <summary>
        /// Unconditional jump to state 17. No other shared value changes.
        /// </summary>
        private static OrgPolicyApplier.ApplyOutcome StepToState17(
            ref int state, ref int handlerState, ref int resumeState, Exception error,
            ref OrgPolicyApplier.ApplyOutcome result,
            ref string text, ref OrgPolicyApplier.ApplyClosure closure, ref object syncRoot,
            ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> dictionary, ref List<User> list, ref Dictionary<string, User> usersByKey, ref HashSet<string> hashSet, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object tag, ref DateTime? nullableDate, ref DateTime fromDate, ref DateTime toDate, ref string userKey, ref int count, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler message, ref loggedUser loggedUser, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory itemCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate,
            ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> idEnumerator, ref string currentId, ref Exception viewGrantError, ref Exception cleanupError, ref Exception saveError, ref string errorText, ref Exception reloadError, ref Exception outerError, OrgPolicyDocument doc)
        {
            state = 17;
            return default;
        }

        /// <summary>
        /// Assigns the owning user's id to a blacklist row before it is saved.
        /// </summary>
        private static void SetBlackListUserId(BlackList target, int value)
        {
            target.UserId = value;
        }

        /// <summary>
        /// Adds a filter to the rules-broken query. Nothing runs until the query is enumerated, and
        /// repeated calls combine their filters with AND.
        /// </summary>
        private static IQueryable<RulesBroken> WhereRulesBroken(IQueryable<RulesBroken> query, Expression<Func<RulesBroken, bool>> predicate)
        {
            return query.Where(predicate);
        }

        /// <summary>
        /// Writes all tracked changes and returns the number of state entries written. Failures
        /// from the database surface as exceptions from this call.
        /// </summary>
        private static int SaveContext(DbContext context)
        {
            return context.SaveChanges();
        }

        /// <summary>
        /// Adds a filter to the recent zen-mode query, with the same deferred execution as
        /// WhereRulesBroken.
        /// </summary>
        private static IQueryable<ZenModeRecentSet> WhereZenModeRecentSet(IQueryable<ZenModeRecentSet> query, Expression<Func<ZenModeRecentSet, bool>> predicate)
        {
            return query.Where(predicate);
        }

        /// <summary>
        /// Calls UtilityCl.LoadAllSqliteData with no arguments. Any exception it throws passes
        /// straight to the caller.
        /// </summary>
        private static void ReloadSqliteData()
        {
            UtilityCl.LoadAllSqliteData();
        }

        /// <summary>
        /// Advances the holiday calendar enumerator and picks state 68 while entries remain or 71
        /// once they run out.
        /// </summary>
        private static OrgPolicyApplier.ApplyOutcome StepNextHolidayCalendar(
            ref int state, ref int handlerState, ref int resumeState, Exception error,
            ref OrgPolicyApplier.ApplyOutcome result,
            ref string text, ref OrgPolicyApplier.ApplyClosure closure, ref object syncRoot,
            ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> dictionary, ref List<User> list, ref Dictionary<string, User> usersByKey, ref HashSet<string> hashSet, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object tag, ref DateTime? nullableDate, ref DateTime fromDate, ref DateTime toDate, ref string userKey, ref int count, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler message, ref loggedUser loggedUser, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory itemCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate,
            ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> idEnumerator, ref string currentId, ref Exception viewGrantError, ref Exception cleanupError, ref Exception saveError, ref string errorText, ref Exception reloadError, ref Exception outerError, OrgPolicyDocument doc)
        {
            // MoveNext true gives 1 * -3 + 71 = 68, false gives 0 * -3 + 71 = 71. The ref
            // enumerator keeps its position for the next step.
            state = ((holidayEnumerator.MoveNext() ? 1 : 0) * -3 + 71);
            return default;
        }

        /// <summary>
        /// Disposes the caller's app group enumerator through the ref, so the disposal acts on the
        /// same struct that was iterated.
        /// </summary>
        private static void DisposeAppGroupEnumerator(ref List<OrgAppGroupDto>.Enumerator enumerator2)
        {
            enumerator2.Dispose();
        }

        /// <summary>
        /// Wraps a boolean body into a typed zen-mode session filter. Parameter mismatches throw,
        /// as in UserPredicate.
        /// </summary>
        private static Expression<Func<ZenModeSession, bool>> ZenModeSessionPredicate(Expression expression, ParameterExpression[] parameter)
        {
            return Expression.Lambda<Func<ZenModeSession, bool>>(expression, parameter);
        }

        /// <summary>
        /// Creates a parameter node, the same as ParameterOf. Reuse the returned instance in the
        /// body it belongs to.
        /// </summary>
        private static ParameterExpression LambdaParameter(Type type, string name)
        {
            return Expression.Parameter(type, name);
        }

        /// <summary>
        /// Returns the context's user set, the source for the user lookups and filters built with
        /// UserPredicate.
        /// </summary>
        private static DbSet<User> UserSet(CustomDbContext context)
        {
            return context.Users;
        }

        /// <summary>
        /// Reads the caller's app allowance enumerator position, with the same Current rules as
        /// CurrentCategoryLimit.
        /// </summary>
        private static OrgAppAllowanceDto CurrentAppAllowance(ref List<OrgAppAllowanceDto>.Enumerator enumerator)
        {
            return enumerator.Current;
        }

        /// <summary>
        /// Sets handlerState to 126 and resumeState to 33, leaving state unchanged. It shares the
        /// handler value 126 with StepSetHandlerStates126And10 and differs only in the resume
        /// number.
        /// </summary>
        private static OrgPolicyApplier.ApplyOutcome StepSetHandlerStates126And33(
            ref int state, ref int handlerState, ref int resumeState, Exception error,
            ref OrgPolicyApplier.ApplyOutcome result,
            ref string text, ref OrgPolicyApplier.ApplyClosure closure, ref object syncRoot,
            ref bool lockTaken, ref CustomDbContext context, ref Dictionary<string, int> dictionary, ref List<User> list, ref Dictionary<string, User> usersByKey, ref HashSet<string> hashSet, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object tag, ref DateTime? nullableDate, ref DateTime fromDate, ref DateTime toDate, ref string userKey, ref int count, ref List<User>.Enumerator userEnumerator, ref User localUser, ref DefaultInterpolatedStringHandler message, ref loggedUser loggedUser, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory itemCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator websiteOverrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate,
            ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> idEnumerator, ref string currentId, ref Exception viewGrantError, ref Exception cleanupError, ref Exception saveError, ref string errorText, ref Exception reloadError, ref Exception outerError, OrgPolicyDocument doc)
        {
            handlerState = 126;
            resumeState = 33;
            return default;
        }

        /// <summary>
        /// Resolves a type handle for a value operand in an expression tree. It behaves the same as
        /// the other type-handle helpers.
        /// </summary>
        private static Type ValueTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }
    }
}
