/*
 * Holds the small helpers and state steps that OrgPolicyApplier uses to apply an org policy
 * document to users and their tracked data in the database. The step methods take their working
 * values as ref parameters. Each one updates the values it is responsible for and then sets the
 * state integer, which picks the next step to run. The one-line helpers wrap DbSet access, query
 * filtering, bulk deletes, expression-tree building and DTO reads, so the steps can call them by
 * name. Some steps depend on an earlier one: BeginWipeDirective needs a directive enumerator that
 * has been advanced, and StartSubjectSyncIdLoop needs the view grant that the enumeration started
 * by ReplaceViewGrants has made current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Newtonsoft.Json;
#pragma warning disable CS8603
namespace SeldeTro.BusinessLogic.OrgPolicy;
public static partial class OrgPolicyApplier
{
    /// <summary>
    /// Reads prodCategory directly, so a null category throws NullReferenceException instead of
    /// yielding null.
    /// </summary>
    private static string GetProdCategory(OrgAppCategoryDto category) => category.prodCategory;
    /// <summary>
    /// Writes only handlerState (6) and nextState (151) and leaves state as it is, so the caller
    /// chooses when to move to nextState; the int it returns is always 0.
    /// </summary>
    private static int SetHandlerStates(ref int state, ref int handlerState, ref int nextState, Exception exception, ref int result, ref object boxed, ref bool flag, ref Exception caught, ref DefaultInterpolatedStringHandler message, ref object userState, int count)
    {
        handlerState = 6;
        nextState = 151;
        return default;
    }
    /// <summary>
    /// The List enumerator is a struct, so it is passed by ref; Dispose then acts on the caller's
    /// enumerator and not on a copy.
    /// </summary>
    private static void DisposeUserEnumerator(ref List<User>.Enumerator enumerator) => enumerator.Dispose();
    /// <summary>
    /// Builds the equality node of a predicate tree; Expression.Equal throws if the two operand
    /// types have no equality operator between them.
    /// </summary>
    private static BinaryExpression MakeEqual(Expression left, Expression right) => Expression.Equal(left, right);
    /// <summary>
    /// The body must use the same ParameterExpression instances passed in here; otherwise the
    /// lambda cannot be compiled or translated by EF Core.
    /// </summary>
    private static Expression<Func<User, bool>> MakeUserPredicate(Expression body, ParameterExpression[] parameters) => Expression.Lambda<Func<User, bool>>(body, parameters);
    
    private static void SetInsightsEnabled(User user, bool value) => user.InsightsEnabled = value;
    /// <summary>
    /// Detaches every tracked entity; 
    /// <summary>
    /// Wraps the date in a one-element DateTime? array, the shape needed to pass it as a single
    /// argument list.
    /// </summary>
    private static object BoxDateArgument(DateTime value) => new DateTime?[] { value };
    private static List<OrgCategoryLimitDto> NewCategoryLimitList() => new List<OrgCategoryLimitDto>();
    /// <summary>
    /// Copies the second allow window onto the user and then routes on whether a downtime entry
    /// exists. The window comes from DowntimeSlot(null, 1) and is also kept in window6, where later
    /// steps can read the same pair through the shared ref.
    /// </summary>
    private static void ApplySecondAllowWindow(ref int state, ref int handlerState, ref int nextState, ref (DateTime?, DateTime?) window1, ref (DateTime?, DateTime?) window2, ref (DateTime?, DateTime?) window3, ref (DateTime?, DateTime?) window4, ref (DateTime?, DateTime?) window5, ref (DateTime?, DateTime?) window6, ref (DateTime?, DateTime?) window7, ref (DateTime?, DateTime?) window8, OrgDowntimeDto downtime, User user)
    {
        (DateTime?, DateTime?) o = DowntimeSlot(null, 1);
        // Item1 of the pair becomes the start of the allowed window and Item2 becomes the end;
        // either one may be null.
        window6 = o;
        user.dtTwoStartAllow = window6.Item1;
        user.dtTwoEndAllow = window6.Item2;
        // A non-null downtime gives 1 * 1 + 201 = 202, and a null one gives 0 + 201 = 201.
        state = ((downtime != null ? 1 : 0) * 1) + 201;
    }
    /// <summary>
    /// Returns false once the list is used up; it throws InvalidOperationException if the list was
    /// changed after the enumerator was created.
    /// </summary>
    private static bool MoveNextUser(ref List<User>.Enumerator enumerator) => enumerator.MoveNext();
    /// <summary>
    /// Resolves a field handle to its FieldInfo, which Expression.Field needs when a tree refers to
    /// a field.
    /// </summary>
    private static FieldInfo GetFieldFromHandle(RuntimeFieldHandle handle) => FieldInfo.GetFieldFromHandle(handle);
    
    
    /// <summary>
    /// Turns a type handle into a Type for expression building; the numbered GetTypeFromHandle
    /// variants below do exactly the same thing.
    /// </summary>
    private static Type GetTypeFromHandle(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
    /// <summary>
    /// This overload of Expression.Property takes the property's get accessor method and returns
    /// the matching property-access node.
    /// </summary>
    private static MemberExpression MakeProperty2(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);
    private static MemberExpression MakeProperty3(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);
    
    /// <summary>
    /// FirstOrDefault returns null when no user matches; the ! only silences the nullable warning,
    /// so callers still have to check for null.
    /// </summary>
    private static User FirstUserOrDefault(IQueryable<User> source, Expression<Func<User, bool>> predicate) => source.FirstOrDefault(predicate)!;
    private static DbSet<RunningAppListForCombined> GetRunningAppListForCombineds(CustomDbContext db) => db.RunningAppListForCombineds;
    
    /// <summary>
    /// Only sets the property on the entity; nothing is persisted until the context saves its
    /// changes.
    /// </summary>
    private static void SetAllowanceSource(AppAllowance allowance, string source) => allowance.Source = source;
    private static void SetUserEmail(User user, string email) => user.Email = email;
    /// <summary>
    /// Opens the inner loop over the current view grant's subject sync ids. A null list is replaced
    /// by an empty one, so the loop simply runs zero times. Distinct drops repeated ids, so each
    /// subject is handled once per grant. viewGrant must already be set from the view-grant
    /// enumerator; if it is null, this throws. The loop then continues at state 82.
    /// </summary>
    private static OrgPolicyApplier.ApplyOutcome StartSubjectSyncIdLoop(ref int state, ref int handlerState, ref int nextState, Exception exception, ref OrgPolicyApplier.ApplyOutcome outcome, ref string key, ref OrgPolicyApplier.LoggedUserClosure closure, ref object boxed, ref bool flag, ref CustomDbContext db, ref Dictionary<string, int> counts, ref List<User> users, ref Dictionary<string, User> usersBySyncId, ref HashSet<string> seenIds, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userState, ref DateTime? modifiedUtc, ref DateTime startDate, ref DateTime endDate, ref string text, ref int number, ref List<User>.Enumerator userEnumerator, ref User existingUser, ref DefaultInterpolatedStringHandler message, ref loggedUser currentUser, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory itemCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator overrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> subjectIdEnumerator, ref string subjectId, ref Exception error1, ref Exception error2, ref Exception error3, ref string id, ref Exception error4, ref Exception error5, OrgPolicyDocument document)
    {
        subjectIdEnumerator = (viewGrant.subjectSyncIds ?? new List<string>()).Distinct().GetEnumerator();
        state = 82;
        return default;
    }
    /// <summary>
    /// A null value yields default(DateTime), which is DateTime.MinValue, rather than throwing.
    /// </summary>
    private static DateTime GetDateOrDefault(ref DateTime? value) => value.GetValueOrDefault();
    
    
    private static void DisposeAppLimitEnumerator(ref List<OrgAppLimitDto>.Enumerator enumerator) => enumerator.Dispose();
    private static Type GetTypeFromHandle3(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
    private static void SetAllowanceSource2(AppAllowance allowance, string source) => allowance.Source = source;
    
    private static Type GetTypeFromHandle4(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
    private static bool MoveNextAppCategory(ref List<OrgAppCategoryDto>.Enumerator enumerator) => enumerator.MoveNext();
    /// <summary>
    /// Only moves state to 115; it changes no other ref value and returns default because no
    /// outcome is ready yet.
    /// </summary>
    private static OrgPolicyApplier.ApplyOutcome ContinueApply(ref int state, ref int handlerState, ref int nextState, Exception exception, ref OrgPolicyApplier.ApplyOutcome outcome, ref string key, ref OrgPolicyApplier.LoggedUserClosure closure, ref object boxed, ref bool flag, ref CustomDbContext db, ref Dictionary<string, int> counts, ref List<User> users, ref Dictionary<string, User> usersBySyncId, ref HashSet<string> seenIds, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userState, ref DateTime? modifiedUtc, ref DateTime startDate, ref DateTime endDate, ref string text, ref int number, ref List<User>.Enumerator userEnumerator, ref User existingUser, ref DefaultInterpolatedStringHandler message, ref loggedUser currentUser, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory itemCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator overrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> subjectIdEnumerator, ref string subjectId, ref Exception error1, ref Exception error2, ref Exception error3, ref string id, ref Exception error4, ref Exception error5, OrgPolicyDocument document)
    {
        state = 115;
        return default;
    }
    
    private static MemberExpression MakeProperty4(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);
    
    private static MethodBase GetMethodFromHandle(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);
    /// <summary>
    /// Detaches every entity the context tracks; any unsaved changes on them are dropped, and later
    /// queries load fresh instances.
    /// </summary>
    private static void ClearChangeTracker2(ChangeTracker tracker) => tracker.Clear();
    /// <summary>
    /// Creates a new closure for each directive, so a predicate that captures closure.w refers to
    /// this directive and not to one read later. Current is only valid after MoveNext has returned
    /// true. The next step is 163.
    /// </summary>
    private static void BeginWipeDirective(ref int state, ref int handlerState, ref int nextState, Exception exception, ref string text, ref List<OrgWipeDirectiveDto>.Enumerator directiveEnumerator, ref OrgPolicyApplier.WipeDirectiveClosure closure, ref object boxed, ref ParameterExpression parameter, ref ao<int, string> pair, ref int count, ref DateTime now, ref int removed, ref int total, ref DefaultInterpolatedStringHandler message, ref Exception error, List<OrgWipeDirectiveDto> directives, CustomDbContext db, OrgPolicyApplier.ApplyOutcome outcome)
    {
        closure = new OrgPolicyApplier.WipeDirectiveClosure();
        closure.w = directiveEnumerator.Current;
        state = 163;
    }
    /// <summary>
    /// ExecuteDelete sends a DELETE to the database at once and returns the number of rows
    /// affected. It bypasses the change tracker and SaveChanges, so RulesBroken entities already
    /// loaded stay tracked as if they still existed.
    /// </summary>
    private static int DeleteRulesBroken(IQueryable<RulesBroken> source) => source.ExecuteDelete();
    /// <summary>
    /// Where only composes the query; nothing runs until it is enumerated or executed.
    /// </summary>
    private static IQueryable<ZenModeRecentSet> FilterZenModeRecentSets(IQueryable<ZenModeRecentSet> source, Expression<Func<ZenModeRecentSet, bool>> predicate) => source.Where(predicate);
    private static Type GetTypeFromHandle5(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
    private static MemberExpression MakeProperty5(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);
    
    private static DbSet<DomainVisitedList> GetDomainVisitedLists(CustomDbContext db) => db.DomainVisitedLists;
    
    
    /// <summary>
    /// Passing null clears the stored age instead of leaving the old value.
    /// </summary>
    private static void SetUserAge(User user, int? age) => user.Age = age;
    /// <summary>
    /// Only moves state to 34 and returns default; the other shared values pass through unchanged.
    /// </summary>
    private static OrgPolicyApplier.ApplyOutcome ContinueApply2(ref int state, ref int handlerState, ref int nextState, Exception exception, ref OrgPolicyApplier.ApplyOutcome outcome, ref string key, ref OrgPolicyApplier.LoggedUserClosure closure, ref object boxed, ref bool flag, ref CustomDbContext db, ref Dictionary<string, int> counts, ref List<User> users, ref Dictionary<string, User> usersBySyncId, ref HashSet<string> seenIds, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userState, ref DateTime? modifiedUtc, ref DateTime startDate, ref DateTime endDate, ref string text, ref int number, ref List<User>.Enumerator userEnumerator, ref User existingUser, ref DefaultInterpolatedStringHandler message, ref loggedUser currentUser, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory itemCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator overrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> subjectIdEnumerator, ref string subjectId, ref Exception error1, ref Exception error2, ref Exception error3, ref string id, ref Exception error4, ref Exception error5, OrgPolicyDocument document)
    {
        state = 34;
        return default;
    }
    /// <summary>
    /// Sets key to null before the step at state 6, so that step starts with no key left over from
    /// an earlier pass.
    /// </summary>
    private static OrgPolicyApplier.ApplyOutcome ResetKey(ref int state, ref int handlerState, ref int nextState, Exception exception, ref OrgPolicyApplier.ApplyOutcome outcome, ref string key, ref OrgPolicyApplier.LoggedUserClosure closure, ref object boxed, ref bool flag, ref CustomDbContext db, ref Dictionary<string, int> counts, ref List<User> users, ref Dictionary<string, User> usersBySyncId, ref HashSet<string> seenIds, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userState, ref DateTime? modifiedUtc, ref DateTime startDate, ref DateTime endDate, ref string text, ref int number, ref List<User>.Enumerator userEnumerator, ref User existingUser, ref DefaultInterpolatedStringHandler message, ref loggedUser currentUser, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory itemCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator overrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> subjectIdEnumerator, ref string subjectId, ref Exception error1, ref Exception error2, ref Exception error3, ref string id, ref Exception error4, ref Exception error5, OrgPolicyDocument document)
    {
        string? gj = null;
        key = gj;
        state = 6;
        return default;
    }
    
    /// <summary>
    /// Returns the list as stored, which may be null; callers that enumerate it must handle that
    /// case.
    /// </summary>
    private static List<OrgAppLimitDto> GetAppLimits(OrgUserDto orgUser) => orgUser.appLimits;
    private static AppUserDurationLimit NewAppUserDurationLimit() => new ();
    private static DbSet<AppUserCurrentUsageDayWiseFullDetails> GetDayWiseFullDetails(CustomDbContext db) => db.AppUserCurrentUsageDayWiseFullDetails;
    
    
    private static List<OrgAppAllowanceDto> NewAppAllowanceList() => new ();
    /// <summary>
    /// RemoveRange only marks the items as Deleted; the rows go at SaveChanges, unlike the
    /// immediate delete in DeleteRulesBroken.
    /// </summary>
    private static void RemoveRulesBroken(DbSet<RulesBroken> set, IEnumerable<RulesBroken> items) => set.RemoveRange(items);
    
    private static string GetExceptionMessage(Exception exception) => exception.Message;
    
    private static bool MoveNextAppLimit(ref List<OrgAppLimitDto>.Enumerator enumerator) => enumerator.MoveNext();
    private static Type GetTypeFromHandle6(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
    /// <summary>
    /// String concatenation treats null as empty, so Concat(null, "x") yields "x".
    /// </summary>
    private static string Concat(string first, string second) => first + second;
    private static Expression<Func<AppUserDurationLimit, bool>> MakeDurationLimitPredicate(
    Expression body, ParameterExpression[] parameters) =>
    Expression.Lambda<Func<AppUserDurationLimit, bool>>(body, parameters);
    /// <summary>
    /// Like DeleteRulesBroken, this deletes the matching rows at once in the database and returns
    /// the count, without going through tracked entities.
    /// </summary>
    private static int DeleteDayWiseFullDetails(IQueryable<AppUserCurrentUsageDayWiseFullDetails> source) => source.ExecuteDelete();
    
    private static DateTime? GetProfileModifiedUtc(User user) => user.ProfileModifiedUtc;
    private static List<OrgWebCategoryDto> NewWebCategoryList() => new ();
    private static Type GetTypeFromHandle7(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
    
    
    /// <summary>
    /// Builds a field-access node on the given instance; the FieldInfo must belong to the
    /// instance's type, or Expression.Field throws.
    /// </summary>
    private static MemberExpression MakeField3(Expression instance, FieldInfo field) => Expression.Field(instance, field);
    
    private static OrgPolicyApplier.aqq CreateState() => new ();
    private static DbSet<User> GetUsers(CustomDbContext db) => db.Users;
    private static void BranchOnCount(ref int state, ref int handlerState, ref int nextState, Exception exception, ref string text, ref List<OrgWipeDirectiveDto>.Enumerator directiveEnumerator, ref OrgPolicyApplier.WipeDirectiveClosure closure, ref object boxed, ref ParameterExpression parameter, ref ao<int, string> pair, ref int count, ref DateTime now, ref int removed, ref int total, ref DefaultInterpolatedStringHandler message, ref Exception error, List<OrgWipeDirectiveDto> directives, CustomDbContext db, OrgPolicyApplier.ApplyOutcome outcome)
    {
        // A count above 180 gives ((1 - 1) * -1 * -2) + 176 = 176. A count of 180 or less gives
        // ((0 - 1) * -1 * -2) + 176 = -2 + 176 = 174.
        state = ((((count > 180) ? 1 : 0) + -1) * -1 * -2) + 176;
    }
    private static int? GetMinOneDayHour(OrgProfileFields profile) => profile.minOneDayHour;
    /// <summary>
    /// Marks every existing UserViewGrants row for removal; enumerating the set loads those rows,
    /// and they are deleted only at SaveChanges. Grants added later from the document coexist with
    /// them in the context until then. It then starts enumerating document.viewGrants, which throws
    /// if that list is null, and moves to state 79.
    /// </summary>
    private static OrgPolicyApplier.ApplyOutcome ReplaceViewGrants(ref int state, ref int handlerState, ref int nextState, Exception exception, ref OrgPolicyApplier.ApplyOutcome outcome, ref string key, ref OrgPolicyApplier.LoggedUserClosure closure, ref object boxed, ref bool flag, ref CustomDbContext db, ref Dictionary<string, int> counts, ref List<User> users, ref Dictionary<string, User> usersBySyncId, ref HashSet<string> seenIds, ref List<OrgUserDto>.Enumerator orgUserEnumerator, ref OrgUserDto orgUser, ref User user, ref object userState, ref DateTime? modifiedUtc, ref DateTime startDate, ref DateTime endDate, ref string text, ref int number, ref List<User>.Enumerator userEnumerator, ref User existingUser, ref DefaultInterpolatedStringHandler message, ref loggedUser currentUser, ref Exception userError, ref List<OrgCategoryPolicyDto>.Enumerator categoryPolicyEnumerator, ref OrgCategoryPolicyDto categoryPolicy, ref ItemCategory itemCategory, ref List<OrgAppPolicyDto>.Enumerator appPolicyEnumerator, ref OrgAppPolicyDto appPolicy, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator overrideEnumerator, ref OrgWebsiteCategoryOverrideDto websiteOverride, ref List<OrgHolidayCalendarDto>.Enumerator holidayEnumerator, ref OrgHolidayCalendarDto holiday, ref DateTime holidayDate, ref Exception holidayError, ref List<OrgViewGrantDto>.Enumerator viewGrantEnumerator, ref OrgViewGrantDto viewGrant, ref IEnumerator<string> subjectIdEnumerator, ref string subjectId, ref Exception error1, ref Exception error2, ref Exception error3, ref string id, ref Exception error4, ref Exception error5, OrgPolicyDocument document)
    {
        db.UserViewGrants.RemoveRange(db.UserViewGrants);
        viewGrantEnumerator = document.viewGrants.GetEnumerator();
        state = 79;
        return default;
    }
    private static Expression<Func<ZenModeSession, bool>> MakeZenSessionPredicate(
    Expression body, ParameterExpression[] parameters) =>
    Expression.Lambda<Func<ZenModeSession, bool>>(body, parameters);
    
    
    private static IQueryable<BlackList> FilterBlackList(IQueryable<BlackList> source, Expression<Func<BlackList, bool>> predicate) => source.Where(predicate);
    private static DbSet<BlackList> GetBlackList(CustomDbContext db) => db.liBlacklist;
    private static long? GetTrackingEndTimeTicks(OrgProfileFields profile) => profile.trackingEndTimeTicks;
    private static void BranchOnDirectiveCount(ref int state, ref int handlerState, ref int nextState, Exception exception, ref string text, ref List<OrgWipeDirectiveDto>.Enumerator directiveEnumerator, ref OrgPolicyApplier.WipeDirectiveClosure closure, ref object boxed, ref ParameterExpression parameter, ref ao<int, string> pair, ref int count, ref DateTime now, ref int removed, ref int total, ref DefaultInterpolatedStringHandler message, ref Exception error, List<OrgWipeDirectiveDto> directives, CustomDbContext db, OrgPolicyApplier.ApplyOutcome outcome)
    {
        // An empty directive list goes to state 0 * 1 + 154 = 154, and any other count goes to
        // 155.
        state = ((directives.Count == 0) ? 0 : 1) * 1 + 154;
    }
    private static Expression<Func<CategoryDurationLimit, bool>> MakeCategoryLimitPredicate(
    Expression body, ParameterExpression[] parameters) =>
    Expression.Lambda<Func<CategoryDurationLimit, bool>>(body, parameters);
    /// <summary>
    /// Needs closure.w from BeginWipeDirective. A null or empty machineId gives state 0 + 166 =
    /// 166, and any other value gives 167.
    /// </summary>
    private static void BranchOnMachineId(ref int state, ref int handlerState, ref int nextState, Exception exception, ref string text, ref List<OrgWipeDirectiveDto>.Enumerator directiveEnumerator, ref OrgPolicyApplier.WipeDirectiveClosure closure, ref object boxed, ref ParameterExpression parameter, ref ao<int, string> pair, ref int count, ref DateTime now, ref int removed, ref int total, ref DefaultInterpolatedStringHandler message, ref Exception error, List<OrgWipeDirectiveDto> directives, CustomDbContext db, OrgPolicyApplier.ApplyOutcome outcome)
    {
        state = (((string.IsNullOrEmpty(closure.w.machineId)) ? 0 : 1) * 1) + 166;
    }
    private static Type GetTypeFromHandle8(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
    /// <summary>
    /// The name is only a label in the tree; parameters are matched by instance, so the same
    /// ParameterExpression object must be reused in the body and in the lambda.
    /// </summary>
    private static ParameterExpression MakeParameter6(Type type, string name) => Expression.Parameter(type, name);
    private static Type GetTypeFromHandle9(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
}
