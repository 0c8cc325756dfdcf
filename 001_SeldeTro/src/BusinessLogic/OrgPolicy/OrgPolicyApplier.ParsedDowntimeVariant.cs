/*
 * Applies an organisation policy document to the local database as a chain of numbered steps. Each
 * step method takes the routine's working values by ref, does one piece of work, returns default,
 * and names the next step only by writing a number into _stateA_SecondMove, or into
 * _stateA_Move77/_stateA_Move81 for the wipe-directive and lock sequences. Values shared between
 * steps, such as the CustomDbContext in _stateA_Move25, the current User in _stateA_Move13 and the
 * enumerators over document lists, live only in those ref parameters, so a step depends on earlier
 * steps having filled them. One-line wrappers around EF Core set access, filtering, deletes,
 * reflection handle lookups and expression-tree builders let steps compose database predicates and
 * bulk deletes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgPolicyApplier
    {
        /// <summary>
        /// Only sets the main state to 103 and changes no other value, so whatever step 103 does
        /// runs next with the working values exactly as they are.
        /// </summary>
        private static ApplyOutcome GoToState103(ref int _stateA_SecondMove, ref int _stateA_Move77, ref int _stateA_Move81, Exception _stateA_Move62, ref ApplyOutcome _stateA_Move63, ref string _stateA_Move21, ref LoggedUserClosure _stateA_Move37, ref object _stateA_Move11, ref bool _stateA_Move40, ref CustomDbContext _stateA_Move25, ref System.Collections.Generic.Dictionary<string, int> _stateA_Move22, ref System.Collections.Generic.List<User> _stateA_Move28, ref System.Collections.Generic.Dictionary<string, User> _stateA_Move15, ref System.Collections.Generic.HashSet<string> _stateA_Move27, ref System.Collections.Generic.List<OrgUserDto>.Enumerator _stateA_Move26, ref OrgUserDto _stateA_Move38, ref User _stateA_Move13, ref object _stateA_Move24, ref DateTime? _stateA_Move19, ref DateTime _stateA_Move20, ref DateTime _stateA_Move33, ref string _stateA_Move14, ref int _stateA_Move35, ref System.Collections.Generic.List<User>.Enumerator _stateA_Move45, ref User _stateA_Move42, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler _stateA_Move17, ref loggedUser _stateA_Move75, ref Exception _stateA_Move47, ref System.Collections.Generic.List<OrgCategoryPolicyDto>.Enumerator _stateA_Move39, ref OrgCategoryPolicyDto _stateA_Move43, ref ItemCategory _stateA_Move46, ref System.Collections.Generic.List<OrgAppPolicyDto>.Enumerator _stateA_Move32, ref OrgAppPolicyDto _stateA_Move76, ref System.Collections.Generic.List<OrgWebsiteCategoryOverrideDto>.Enumerator _stateA_Move69, ref OrgWebsiteCategoryOverrideDto _stateA_Move48, ref System.Collections.Generic.List<OrgHolidayCalendarDto>.Enumerator _stateA_Move74, ref OrgHolidayCalendarDto _stateA_Move36, ref System.DateTime _stateA_Move70, ref Exception _stateA_Move64, ref System.Collections.Generic.List<OrgViewGrantDto>.Enumerator _stateA_Move68, ref OrgViewGrantDto _stateA_Move60, ref System.Collections.Generic.IEnumerator<string> _stateA_Move71, ref string _stateA_Move73, ref Exception _stateA_Move29, ref Exception _stateA_Move53, ref Exception _stateA_Move54, ref string _stateA_Move55, ref Exception _stateA_Move74_2, ref Exception _stateA_Move75_2, OrgPolicyDocument document)
        {
            _stateA_SecondMove = 103; return default;
        }
        
        /// <summary>
        /// ExecuteDelete sends one DELETE statement for every row the query matches and returns the
        /// number of rows removed. It bypasses the change tracker, so it takes effect at once
        /// without SaveChanges, and any tracked RandomPics instances are not updated to reflect the
        /// delete.
        /// </summary>
        private static int DeleteRandomPics(System.Linq.IQueryable<RandomPics> query) => EntityFrameworkQueryableExtensions.ExecuteDelete(query);
        /// <summary>
        /// Unlike DeleteRandomPics, RemoveRange only marks the given entities as Deleted in the
        /// context; the rows stay in the database until a later SaveChanges.
        /// </summary>
        private static void RemoveZenModeRecentSets(DbSet<ZenModeRecentSet> dbSetZRecentSet, IEnumerable<ZenModeRecentSet> zRecentSet) => dbSetZRecentSet.RemoveRange(zRecentSet);
        /// <summary>
        /// Returns the set itself rather than a filtered query, so callers compose filters such as
        /// FilterDurationLimits on top before anything runs.
        /// </summary>
        private static DbSet<AppUserDurationLimit> GetAppUserDurationLimits(CustomDbContext dbContext) => dbContext.AppUserDurationLimits;
        private static string GetChannelHandleUrl(OrgSiteDto _dd) => _dd.channelHandleUrl;
        /// <summary>
        /// Starts the category-policy phase by queuing the removal of all stored category
        /// productivity rows and opening an enumerator over the document's category policies. Next
        /// step is 45, which is expected to advance that enumerator.
        /// </summary>
        private static ApplyOutcome ClearCategoryProductivitiesAndStartCategoryPolicies(ref int _stateA_SecondMove, ref int _stateA_Move77, ref int _stateA_Move81, Exception _stateA_Move62, ref ApplyOutcome _stateA_Move63, ref string _stateA_Move21, ref LoggedUserClosure _stateA_Move37, ref object _stateA_Move11, ref bool _stateA_Move40, ref CustomDbContext _stateA_Move25, ref System.Collections.Generic.Dictionary<string, int> _stateA_Move22, ref System.Collections.Generic.List<User> _stateA_Move28, ref System.Collections.Generic.Dictionary<string, User> _stateA_Move15, ref System.Collections.Generic.HashSet<string> _stateA_Move27, ref System.Collections.Generic.List<OrgUserDto>.Enumerator _stateA_Move26, ref OrgUserDto _stateA_Move38, ref User _stateA_Move13, ref object _stateA_Move24, ref DateTime? _stateA_Move19, ref DateTime _stateA_Move20, ref DateTime _stateA_Move33, ref string _stateA_Move14, ref int _stateA_Move35, ref System.Collections.Generic.List<User>.Enumerator _stateA_Move45, ref User _stateA_Move42, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler _stateA_Move17, ref loggedUser _stateA_Move75, ref Exception _stateA_Move47, ref System.Collections.Generic.List<OrgCategoryPolicyDto>.Enumerator _stateA_Move39, ref OrgCategoryPolicyDto _stateA_Move43, ref ItemCategory _stateA_Move46, ref System.Collections.Generic.List<OrgAppPolicyDto>.Enumerator _stateA_Move32, ref OrgAppPolicyDto _stateA_Move76, ref System.Collections.Generic.List<OrgWebsiteCategoryOverrideDto>.Enumerator _stateA_Move69, ref OrgWebsiteCategoryOverrideDto _stateA_Move48, ref System.Collections.Generic.List<OrgHolidayCalendarDto>.Enumerator _stateA_Move74, ref OrgHolidayCalendarDto _stateA_Move36, ref System.DateTime _stateA_Move70, ref Exception _stateA_Move64, ref System.Collections.Generic.List<OrgViewGrantDto>.Enumerator _stateA_Move68, ref OrgViewGrantDto _stateA_Move60, ref System.Collections.Generic.IEnumerator<string> _stateA_Move71, ref string _stateA_Move73, ref Exception _stateA_Move29, ref Exception _stateA_Move53, ref Exception _stateA_Move54, ref string _stateA_Move55, ref Exception _stateA_Move74_2, ref Exception _stateA_Move75_2, OrgPolicyDocument document)
        {
            CustomDbContext dbContext = _stateA_Move25;
            // Passing the DbSet itself to RemoveRange enumerates it, which loads every
            // CategoryProductivities row and marks each as Deleted. Nothing is removed from the
            // database until SaveChanges, for example the one in SaveUserAndApplyRules.
            dbContext.CategoryProductivities.RemoveRange(dbContext.CategoryProductivities);
            // A null categoryPolicies list becomes an empty list, so the first MoveNext returns
            // false and the category loop ends without a null check.
            _stateA_Move39 = (document.categoryPolicies ?? new List<OrgCategoryPolicyDto>()).GetEnumerator();
            _stateA_SecondMove = 45;
            return default;

        }
        
        /// <summary>
        /// Writes the owning user's id onto a category limit; the limit is only stored if it is
        /// added to the context and saved afterwards.
        /// </summary>
        private static void SetCategoryLimitUserId(CategoryDurationLimit dlimit, int userId) => dlimit.UserId = userId;
        private static void SetUserInsightTone(User user, string insightTone) => user.InsightTone = insightTone;
        /// <summary>
        /// The numbered GetMethodFromHandle wrappers turn runtime handles back into MethodBase
        /// objects, which can then be cast to MethodInfo and passed to MakeProperty when building
        /// predicate trees.
        /// </summary>
        private static System.Reflection.MethodBase GetMethodFromHandle1(System.RuntimeMethodHandle handle) => System.Reflection.MethodBase.GetMethodFromHandle(handle);
        /// <summary>
        /// The enumerator is a struct, so it is taken by ref to read the position of the caller's
        /// instance rather than a copy.
        /// </summary>
        private static User GetCurrentUser(ref System.Collections.Generic.List<User>.Enumerator enumerator) => enumerator.Current;
        /// <summary>
        /// Records the current wipe directive as applied, keyed by its syncId and issuedUtc, then
        /// moves to the same states as SkipWipe (5 and 184). Both branches therefore rejoin, and
        /// the only difference is whether the directive is marked.
        /// </summary>
        private static void MarkWipeApplied(ref int _stateA_SecondMove, ref int _stateA_Move77, ref int _stateA_Move81, Exception _stateA_Move62, ref string _stateA_Move21, ref System.Collections.Generic.List<OrgWipeDirectiveDto>.Enumerator _stateA_Move37, ref WipeDirectiveClosure _stateA_Move11, ref object _stateA_Move24, ref System.Linq.Expressions.ParameterExpression _stateA_Move19, ref ao<int, string> _stateA_Move20, ref int _stateA_Move33, ref DateTime _stateA_Move14, ref int _stateA_Move35, ref int _stateA_Move45, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler _stateA_Move42, ref Exception _stateA_Move75, System.Collections.Generic.List<OrgWipeDirectiveDto> wipes, CustomDbContext dbContext, ApplyOutcome outcome)
        {
            OrgWipeDirectives.MarkApplied(_stateA_Move11.w.syncId, _stateA_Move11.w.issuedUtc);
            _stateA_Move77 = 5;
            _stateA_Move81 = 184;
        }
        private static Type GetTypeFromHandle1(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
        private static System.Reflection.MethodBase GetMethodFromHandle2(System.RuntimeMethodHandle handle) => System.Reflection.MethodBase.GetMethodFromHandle(handle);
        /// <summary>
        /// Expression.Property with a MethodInfo requires a property get accessor; given the getter
        /// of User.Id on a parameter x it yields the node x.Id for use in MakeEqual4 or MakeEqual5.
        /// </summary>
        private static MemberExpression MakeProperty(Expression left, MethodInfo right) => Expression.Property(left, right);
        /// <summary>
        /// Reads the second downtime's allowed period from dtm.allow and stores its start and end
        /// on the user. The parsed tuple is also kept in _stateA_Move11.
        /// </summary>
        private static void ApplyDowntimeTwo(ref int _stateA_SecondMove, ref int _stateA_Move77, ref int _stateA_Move81, ref (DateTime? Start, DateTime? End) _stateA_Move62, ref (DateTime? Start, DateTime? End) _stateA_Move63, ref (DateTime? Start, DateTime? End) _stateA_Move21, ref (DateTime? Start, DateTime? End) _stateA_Move37, ref (DateTime? Start, DateTime? End) _stateA_Move11, ref (DateTime? Start, DateTime? End) _stateA_Move24, ref (DateTime? Start, DateTime? End) _stateA_Move19, ref (DateTime? Start, DateTime? End) _stateA_Move20, ref (DateTime? Start, DateTime? End) _stateA_Move33, OrgDowntimeDto dtm, User user)
        {
            // The period text is parsed with the format in Form1.TImeFormatIgnoreYear, and the
            // result is a pair of nullable DateTime values.
            var stattm = SchedulerHelper.ParseTimePeriod(dtm.allow, Form1.TImeFormatIgnoreYear);
            _stateA_Move11 = stattm;
            // Start and End are copied as they are, so a null bound from the parser leaves the
            // matching user field null.
            user.dtTwoStartAllow = _stateA_Move11.Start;
            user.dtTwoEndAllow = _stateA_Move11.End;
            // Next state is 201 plus one when dtm is not null, so a present downtime leads to 202.
            _stateA_SecondMove = (dtm == null? 0: 1) * 1 + 201;
        }
        private static Microsoft.EntityFrameworkCore.DbSet<BlackList> GetBlacklist(CustomDbContext dbContext) => dbContext.liBlacklist;
        private static System.Reflection.MethodBase GetMethodFromHandle5(System.RuntimeMethodHandle handle) => System.Reflection.MethodBase.GetMethodFromHandle(handle);
        
        /// <summary>
        /// Expression.Equal needs both sides to be the same type; 
        private static ApplyOutcome SaveLoggedUserMode(ref int _stateA_SecondMove, ref int _stateA_Move77, ref int _stateA_Move81, Exception _stateA_Move62, ref ApplyOutcome _stateA_Move63, ref string _stateA_Move21, ref LoggedUserClosure _stateA_Move37, ref object _stateA_Move11, ref bool _stateA_Move40, ref CustomDbContext _stateA_Move25, ref System.Collections.Generic.Dictionary<string, int> _stateA_Move22, ref System.Collections.Generic.List<User> _stateA_Move28, ref System.Collections.Generic.Dictionary<string, User> _stateA_Move15, ref System.Collections.Generic.HashSet<string> _stateA_Move27, ref System.Collections.Generic.List<OrgUserDto>.Enumerator _stateA_Move26, ref OrgUserDto _stateA_Move38, ref User _stateA_Move13, ref object _stateA_Move24, ref DateTime? _stateA_Move19, ref DateTime _stateA_Move20, ref DateTime _stateA_Move33, ref string _stateA_Move14, ref int _stateA_Move35, ref System.Collections.Generic.List<User>.Enumerator _stateA_Move45, ref User _stateA_Move42, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler _stateA_Move17, ref loggedUser _stateA_Move75, ref Exception _stateA_Move47, ref System.Collections.Generic.List<OrgCategoryPolicyDto>.Enumerator _stateA_Move39, ref OrgCategoryPolicyDto _stateA_Move43, ref ItemCategory _stateA_Move46, ref System.Collections.Generic.List<OrgAppPolicyDto>.Enumerator _stateA_Move32, ref OrgAppPolicyDto _stateA_Move76, ref System.Collections.Generic.List<OrgWebsiteCategoryOverrideDto>.Enumerator _stateA_Move69, ref OrgWebsiteCategoryOverrideDto _stateA_Move48, ref System.Collections.Generic.List<OrgHolidayCalendarDto>.Enumerator _stateA_Move74, ref OrgHolidayCalendarDto _stateA_Move36, ref System.DateTime _stateA_Move70, ref Exception _stateA_Move64, ref System.Collections.Generic.List<OrgViewGrantDto>.Enumerator _stateA_Move68, ref OrgViewGrantDto _stateA_Move60, ref System.Collections.Generic.IEnumerator<string> _stateA_Move71, ref string _stateA_Move73, ref Exception _stateA_Move29, ref Exception _stateA_Move53, ref Exception _stateA_Move54, ref string _stateA_Move55, ref Exception _stateA_Move74_2, ref Exception _stateA_Move75_2, OrgPolicyDocument document)
        {
            // Copies the document's loggedUserMode onto the logged-user record in _stateA_Move75.
            // Update marks every property of that record as modified, so the whole row is written
            // at the next SaveChanges.
            _stateA_Move75.UserMode = document.loggedUserMode;
            _stateA_Move25.loggedUsers.Update(_stateA_Move75);
            // Next state is 39 when staticClassApplication.loggedUserObj is set and 40 when it is
            // null.
            _stateA_SecondMove = ((staticClassApplication.loggedUserObj != null) ? 0 : 1) * 1 + 39;
            return default;

        }
        /// <summary>
        /// Leaves the lock held on the object in _stateA_Move69 and moves the secondary state to 4.
        /// </summary>
        private static int ReleaseLock(ref int _stateA_SecondMove, ref int _stateA_Move1, ref int _stateA_Move8, Exception _stateA_Move41, ref int _stateA_Move64, ref object _stateA_Move69, ref bool _stateA_Move58, ref Exception _stateA_Move43, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler _stateA_Move71, ref object _stateA_Move65, int document)
        {
            // Monitor.Exit throws SynchronizationLockException if the current thread does not own
            // the lock, so this must run on the thread that entered it, and once for each Enter.
            Monitor.Exit(_stateA_Move69);
            _stateA_Move1 = 4; return default;
        }
        /// <summary>
        /// Like DeleteRandomPics, this deletes the matching DomainVisitedList rows immediately in
        /// the database and returns the count, without waiting for SaveChanges.
        /// </summary>
        private static int DeleteDomainVisits(System.Linq.IQueryable<DomainVisitedList> query) => EntityFrameworkQueryableExtensions.ExecuteDelete(query);
        private static void SetDurationSelectedText(AppUserDurationLimit dlimit, string dlsTec) => dlimit.DurationSelectedText = dlsTec;
        /// <summary>
        /// Trim is an instance call, so v must not be null; callers can test with IsEmpty first.
        /// </summary>
        private static string TrimText(string v) => v.Trim();
        /// <summary>
        /// Moves past the current wipe directive without marking it applied, using the same next
        /// states as MarkWipeApplied.
        /// </summary>
        private static void SkipWipe(ref int _stateA_SecondMove, ref int _stateA_Move77, ref int _stateA_Move81, Exception _stateA_Move62, ref string _stateA_Move21, ref System.Collections.Generic.List<OrgWipeDirectiveDto>.Enumerator _stateA_Move37, ref WipeDirectiveClosure _stateA_Move11, ref object _stateA_Move24, ref System.Linq.Expressions.ParameterExpression _stateA_Move19, ref ao<int, string> _stateA_Move20, ref int _stateA_Move33, ref DateTime _stateA_Move14, ref int _stateA_Move35, ref int _stateA_Move45, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler _stateA_Move42, ref Exception _stateA_Move75, System.Collections.Generic.List<OrgWipeDirectiveDto> wipes, CustomDbContext dbContext, ApplyOutcome outcome)
        {
            _stateA_Move77 = 5;
            _stateA_Move81 = 184;
        }
        private static void RemoveRandomPics(DbSet<RandomPics> dbSetRandomPics, IEnumerable<RandomPics> randomPics) => dbSetRandomPics.RemoveRange(randomPics);
        /// <summary>
        /// Replaces the DTO's appGroups list reference instead of merging into it.
        /// </summary>
        private static void SetUserAppGroups(OrgUserDto orgUser, List<OrgAppGroupDto> appGroups) => orgUser.appGroups = appGroups;
        private static string GetUserInsightTone(User user) => user.InsightTone;
        /// <summary>
        /// Queryable.Where only adds the predicate to the expression tree; nothing runs until the
        /// query is enumerated or passed to DeleteRandomPics.
        /// </summary>
        private static IQueryable<RandomPics> FilterRandomPics(IQueryable<RandomPics> query, Expression<Func<RandomPics, bool>> predicate) => System.Linq.Queryable.Where(query, predicate);
        
        private static IQueryable<ZenModeSession> FilterZenModeSessions(IQueryable<ZenModeSession> query, Expression<Func<ZenModeSession, bool>> predicate) => System.Linq.Queryable.Where(query, predicate);
        /// <summary>
        /// True for null and for "", but false for whitespace such as " ", which differs from the
        /// IsNullOrWhiteSpace test in ReadNextAppPolicy.
        /// </summary>
        private static bool IsEmpty(string s) => string.IsNullOrEmpty(s);
        /// <summary>
        /// Expression.Equal throws InvalidOperationException when no equality is defined for the
        /// two operand types. For example, an int property against an int? constant fails unless
        /// one side is first wrapped with Expression.Convert.
        /// </summary>
        private static BinaryExpression MakeEqual4(Expression left, Expression right) => Expression.Equal(left, right);
        private static MethodBase GetMethodFromHandle7(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);
        private static BinaryExpression MakeEqual5(Expression left, Expression right) => Expression.Equal(left, right);
        /// <summary>
        /// The FieldInfo from a field handle can feed Expression.Field, which reads a field value
        /// inside a predicate tree.
        /// </summary>
        private static FieldInfo GetFieldFromHandle2(RuntimeFieldHandle handle) => FieldInfo.GetFieldFromHandle(handle);
        /// <summary>
        /// Ends the wipe-directive loop by disposing its enumerator and moving the secondary state
        /// to 3. The enumerator should not be advanced after this.
        /// </summary>
        private static void EndWipeDirectives(ref int _stateA_SecondMove, ref int _stateA_Move77, ref int _stateA_Move81, Exception _stateA_Move62, ref string _stateA_Move21, ref System.Collections.Generic.List<OrgWipeDirectiveDto>.Enumerator _stateA_Move37, ref WipeDirectiveClosure _stateA_Move11, ref object _stateA_Move24, ref System.Linq.Expressions.ParameterExpression _stateA_Move19, ref ao<int, string> _stateA_Move20, ref int _stateA_Move33, ref DateTime _stateA_Move14, ref int _stateA_Move35, ref int _stateA_Move45, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler _stateA_Move42, ref Exception _stateA_Move75, System.Collections.Generic.List<OrgWipeDirectiveDto> wipes, CustomDbContext dbContext, ApplyOutcome outcome)
        {
            _stateA_Move37.Dispose();
            _stateA_Move77 = 3;
        }
        private static DbSet<WhiteList> GetWhitelist(CustomDbContext dbContext) => dbContext.liWhitelist;
        
        /// <summary>
        /// Expression.Lambda checks that the parameters match the delegate, so exactly one
        /// ParameterExpression of type AppUserCurrentUsageDayWiseFullDetails is needed and the body
        /// must be bool, or an ArgumentException is thrown.
        /// </summary>
        private static Expression<Func<AppUserCurrentUsageDayWiseFullDetails, bool>> MakeDayWiseUsagePredicate(Expression body, ParameterExpression[] parameters) => Expression.Lambda<Func<AppUserCurrentUsageDayWiseFullDetails, bool>>(body, parameters);
        /// <summary>
        /// Returns the one context instance held in staticClassApplication. EF Core contexts do not
        /// support overlapping operations, so work through it must run one operation at a time.
        /// </summary>
        private static CustomDbContext GetDbContext() => staticClassApplication.ucCustomDbContextObj;
        /// <summary>
        /// Returns the same set as GetAppUserDurationLimits.
        /// </summary>
        private static DbSet<AppUserDurationLimit> GetAppUserDurationLimits2(CustomDbContext dbContext) => dbContext.AppUserDurationLimits;
        private static Type GetTypeFromHandle2(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
        private static System.Reflection.FieldInfo GetFieldFromHandle1(RuntimeFieldHandle handle) => FieldInfo.GetFieldFromHandle(handle);
        private static System.Linq.IQueryable<DomainVisitedList> FilterDomainVisits(System.Linq.IQueryable<DomainVisitedList> query, System.Linq.Expressions.Expression<Func<DomainVisitedList, bool>> predicate) => System.Linq.Queryable.Where(query, predicate);
        private static MethodBase GetMethodFromHandle3(RuntimeMethodHandle handle) => System.Reflection.MethodBase.GetMethodFromHandle(handle);
        private static MethodBase GetMethodFromHandle4(System.RuntimeMethodHandle handle) => System.Reflection.MethodBase.GetMethodFromHandle(handle);
        /// <summary>
        /// Same rule as MakeDayWiseUsagePredicate: the single parameter must be of type WhiteList
        /// and the body must return bool.
        /// </summary>
        private static System.Linq.Expressions.Expression<Func<WhiteList, bool>> MakeWhiteListPredicate(System.Linq.Expressions.Expression body, System.Linq.Expressions.ParameterExpression[] parameters) => System.Linq.Expressions.Expression.Lambda<Func<WhiteList, bool>>(body, parameters);
        private static List<OrgAppCategoryDto> NewAppCategoryList() => new List<OrgAppCategoryDto>();
        /// <summary>
        /// Only chooses the next step from whether a downtime entry exists: 190 when dtm is set and
        /// 189 when it is null. The user is not touched here.
        /// </summary>
        private static void BranchOnDowntimePresent(ref int _stateA_SecondMove, ref int _stateA_Move77, ref int _stateA_Move81, ref (DateTime? Start, DateTime? End) _stateA_Move62, ref (DateTime? Start, DateTime? End) _stateA_Move63, ref (DateTime? Start, DateTime? End) _stateA_Move21, ref (DateTime? Start, DateTime? End) _stateA_Move37, ref (DateTime? Start, DateTime? End) _stateA_Move11, ref (DateTime? Start, DateTime? End) _stateA_Move24, ref (DateTime? Start, DateTime? End) _stateA_Move19, ref (DateTime? Start, DateTime? End) _stateA_Move20, ref (DateTime? Start, DateTime? End) _stateA_Move33, OrgDowntimeDto dtm, User user)
        {
            _stateA_SecondMove = (dtm == null ? 0 : 1) * 1 + 189;
        }
        
        /// <summary>
        /// Reads the app policy under the enumerator in _stateA_Move32 into _stateA_Move76 and
        /// branches on its exe name. It must follow a MoveNext that returned true, because before
        /// that Current is null and reading exename throws.
        /// </summary>
        private static OrgPolicyApplier.ApplyOutcome ReadNextAppPolicy(ref int _stateA_SecondMove, ref int _stateA_Move77, ref int _stateA_Move81, Exception _stateA_Move62, ref OrgPolicyApplier.ApplyOutcome _stateA_Move63, ref string _stateA_Move21, ref OrgPolicyApplier.LoggedUserClosure _stateA_Move37, ref object _stateA_Move11, ref bool _stateA_Move40, ref CustomDbContext _stateA_Move25, ref System.Collections.Generic.Dictionary<string, int> _stateA_Move22, ref System.Collections.Generic.List<User> _stateA_Move28, ref System.Collections.Generic.Dictionary<string, User> _stateA_Move15, ref System.Collections.Generic.HashSet<string> _stateA_Move27, ref System.Collections.Generic.List<OrgUserDto>.Enumerator _stateA_Move26, ref OrgUserDto _stateA_Move38, ref User _stateA_Move13, ref object _stateA_Move24, ref System.Nullable<DateTime> _stateA_Move19, ref DateTime _stateA_Move20, ref DateTime _stateA_Move33, ref string _stateA_Move14, ref int _stateA_Move35, ref System.Collections.Generic.List<User>.Enumerator _stateA_Move45, ref User _stateA_Move42, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler _stateA_Move17, ref loggedUser _stateA_Move75, ref Exception _stateA_Move47, ref System.Collections.Generic.List<OrgCategoryPolicyDto>.Enumerator _stateA_Move39, ref OrgCategoryPolicyDto _stateA_Move43, ref ItemCategory _stateA_Move46, ref System.Collections.Generic.List<OrgAppPolicyDto>.Enumerator _stateA_Move32, ref OrgAppPolicyDto _stateA_Move76, ref System.Collections.Generic.List<OrgWebsiteCategoryOverrideDto>.Enumerator _stateA_Move69, ref OrgWebsiteCategoryOverrideDto _stateA_Move48, ref System.Collections.Generic.List<OrgHolidayCalendarDto>.Enumerator _stateA_Move74, ref OrgHolidayCalendarDto _stateA_Move36, ref System.DateTime _stateA_Move70, ref Exception _stateA_Move64, ref System.Collections.Generic.List<OrgViewGrantDto>.Enumerator _stateA_Move68, ref OrgViewGrantDto _stateA_Move60, ref System.Collections.Generic.IEnumerator<string> _stateA_Move71, ref string _stateA_Move73, ref Exception _stateA_Move29, ref Exception _stateA_Move53, ref Exception _stateA_Move54, ref string _stateA_Move55, ref Exception _stateA_Move74_2, ref Exception _stateA_Move75_2, OrgPolicyDocument document)
        {
            var c = _stateA_Move32.Current;
            _stateA_Move76 = c;

            // An exename of null, "" or only whitespace gives 1*1+54 = 55; any other name, such as
            // "app.exe", gives 54.
            _stateA_SecondMove = ((string.IsNullOrWhiteSpace(_stateA_Move76.exename)) ? 1 : 0) * 1 + 54;
            return default;
        }
        /// <summary>
        /// Prepares the running-app scan: an empty case-insensitive map in _stateA_Move63 and an
        /// enumerator over all stored RunningApps rows, then moves to state 124. The apps sequence
        /// is not read in this step.
        /// </summary>
        private static Dictionary<string, int> StartRunningAppScan(ref int _stateA_SecondMove, ref int _stateA_Move77, ref int _stateA_Move81, Exception _stateA_Move62, ref Dictionary<string, int> _stateA_Move63, ref List<NewRunningApp>.Enumerator _stateA_Move21, ref NewRunningApp _stateA_Move37, ref IEnumerator<(string, string, string)> _stateA_Move11, ref (string, string, string) _stateA_Move24, ref object _stateA_Move19, ref string _stateA_Move20, ref ApplicationType _stateA_Move33, ref NewRunningApp _stateA_Move14, CustomDbContext dbContext, IEnumerable<(string, string, string)> apps)
        {
            // OrdinalIgnoreCase makes "App.EXE" and "app.exe" the same key, so names that differ
            // only in case share one entry.
            _stateA_Move63 = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            // ToList loads the rows into memory first, so the enumerator walks a fixed snapshot
            // that later changes to the context do not alter.
            _stateA_Move21 = dbContext.RunningApps.ToList().GetEnumerator();
            _stateA_SecondMove = 124;
            return default;
        }
        /// <summary>
        /// Saves the current user, applies that user's rules, then advances the document-user
        /// enumerator.
        /// </summary>
        private static ApplyOutcome SaveUserAndApplyRules(ref int _stateA_SecondMove, ref int _stateA_Move77, ref int _stateA_Move81, Exception _stateA_Move62, ref ApplyOutcome _stateA_Move63, ref string _stateA_Move21, ref LoggedUserClosure _stateA_Move37, ref object _stateA_Move11, ref bool _stateA_Move40, ref CustomDbContext _stateA_Move25, ref System.Collections.Generic.Dictionary<string, int> _stateA_Move22, ref System.Collections.Generic.List<User> _stateA_Move28, ref System.Collections.Generic.Dictionary<string, User> _stateA_Move15, ref System.Collections.Generic.HashSet<string> _stateA_Move27, ref System.Collections.Generic.List<OrgUserDto>.Enumerator _stateA_Move26, ref OrgUserDto _stateA_Move38, ref User _stateA_Move13, ref object _stateA_Move24, ref DateTime? _stateA_Move19, ref DateTime _stateA_Move20, ref DateTime _stateA_Move33, ref string _stateA_Move14, ref int _stateA_Move35, ref System.Collections.Generic.List<User>.Enumerator _stateA_Move45, ref User _stateA_Move42, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler _stateA_Move17, ref loggedUser _stateA_Move75, ref Exception _stateA_Move47, ref System.Collections.Generic.List<OrgCategoryPolicyDto>.Enumerator _stateA_Move39, ref OrgCategoryPolicyDto _stateA_Move43, ref ItemCategory _stateA_Move46, ref System.Collections.Generic.List<OrgAppPolicyDto>.Enumerator _stateA_Move32, ref OrgAppPolicyDto _stateA_Move76, ref System.Collections.Generic.List<OrgWebsiteCategoryOverrideDto>.Enumerator _stateA_Move69, ref OrgWebsiteCategoryOverrideDto _stateA_Move48, ref System.Collections.Generic.List<OrgHolidayCalendarDto>.Enumerator _stateA_Move74, ref OrgHolidayCalendarDto _stateA_Move36, ref System.DateTime _stateA_Move70, ref Exception _stateA_Move64, ref System.Collections.Generic.List<OrgViewGrantDto>.Enumerator _stateA_Move68, ref OrgViewGrantDto _stateA_Move60, ref System.Collections.Generic.IEnumerator<string> _stateA_Move71, ref string _stateA_Move73, ref Exception _stateA_Move29, ref Exception _stateA_Move53, ref Exception _stateA_Move54, ref string _stateA_Move55, ref Exception _stateA_Move74_2, ref Exception _stateA_Move75_2, OrgPolicyDocument document)
        {
            _stateA_Move25.Users.Update(_stateA_Move13);
            // SaveChanges commits every pending change in the context, including earlier
            // RemoveRange and Update marks, not only this user.
            _stateA_Move25.SaveChanges();
            // ApplyUserRules is called after the save, so any store-generated Id on a newly added
            // user is already filled in.
            ApplyUserRules(_stateA_Move25, _stateA_Move13.Id, _stateA_Move38, _stateA_Move22);
            // If another org user exists, MoveNext gives 1*-5+18 = 13 and the loop continues;
            // otherwise the value is 18 and the loop ends. A true MoveNext also moves the
            // enumerator forward, so this step must run exactly once per user.
            _stateA_SecondMove = (_stateA_Move26.MoveNext() ? 1 : 0) * -5 + 18;
            return default;
        }
        /// <summary>
        /// Moves the out result into a ref. On failure DateTime.TryParse returns false and sets
        /// result to DateTime.MinValue, overwriting the caller's value.
        /// </summary>
        private static bool TryParseDate(string text, IFormatProvider provider, DateTimeStyles styles, ref DateTime result) => DateTime.TryParse(text, provider, styles, out result);
        private static void SetWhiteListChannelName(WhiteList whiteList, string channelName) => whiteList.youtubeChannelName = channelName;
        private static string GetUrlExcluded(OrgSiteDto site) => site.urlExcluded;
        /// <summary>
        /// Add starts tracking the app in the Added state; the row is inserted only at the next
        /// SaveChanges.
        /// </summary>
        private static EntityEntry<RunningAppListForCombined> AddCombinedRunningApp(DbSet<RunningAppListForCombined> dbSet, RunningAppListForCombined app) => dbSet.Add(app);
        private static void RemoveWhiteLists(DbSet<WhiteList> dbSet, IEnumerable<WhiteList> whiteLists) => dbSet.RemoveRange(whiteLists);
        
        private static CategoryDurationLimit NewCategoryDurationLimit() => new CategoryDurationLimit();
        private static DbSet<AppAllowance> GetAppAllowances(CustomDbContext dbContext) => dbContext.AppAllowances;
        private static MethodBase GetMethodFromHandle6(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);
        
        /// <summary>
        /// Sets only the secondary states (126 and 51) and leaves _stateA_SecondMove unchanged,
        /// unlike GoToState103, which sets the main state.
        /// </summary>
        private static OrgPolicyApplier.ApplyOutcome GoToState126(ref int _stateA_SecondMove, ref int _stateA_Move77, ref int _stateA_Move81, Exception _stateA_Move62, ref OrgPolicyApplier.ApplyOutcome _stateA_Move63, ref string _stateA_Move21, ref OrgPolicyApplier.LoggedUserClosure _stateA_Move37, ref object _stateA_Move11, ref bool _stateA_Move40, ref CustomDbContext _stateA_Move25, ref System.Collections.Generic.Dictionary<string, int> _stateA_Move22, ref System.Collections.Generic.List<User> _stateA_Move28, ref System.Collections.Generic.Dictionary<string, User> _stateA_Move15, ref System.Collections.Generic.HashSet<string> _stateA_Move27, ref System.Collections.Generic.List<OrgUserDto>.Enumerator _stateA_Move26, ref OrgUserDto _stateA_Move38, ref User _stateA_Move13, ref object _stateA_Move24, ref System.Nullable<DateTime> _stateA_Move19, ref DateTime _stateA_Move20, ref DateTime _stateA_Move33, ref string _stateA_Move14, ref int _stateA_Move35, ref System.Collections.Generic.List<User>.Enumerator _stateA_Move45, ref User _stateA_Move42, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler _stateA_Move17, ref loggedUser _stateA_Move75, ref Exception _stateA_Move47, ref System.Collections.Generic.List<OrgCategoryPolicyDto>.Enumerator _stateA_Move39, ref OrgCategoryPolicyDto _stateA_Move43, ref ItemCategory _stateA_Move46, ref System.Collections.Generic.List<OrgAppPolicyDto>.Enumerator _stateA_Move32, ref OrgAppPolicyDto _stateA_Move76, ref System.Collections.Generic.List<OrgWebsiteCategoryOverrideDto>.Enumerator _stateA_Move69, ref OrgWebsiteCategoryOverrideDto _stateA_Move48, ref System.Collections.Generic.List<OrgHolidayCalendarDto>.Enumerator _stateA_Move74, ref OrgHolidayCalendarDto _stateA_Move36, ref System.DateTime _stateA_Move70, ref Exception _stateA_Move64, ref System.Collections.Generic.List<OrgViewGrantDto>.Enumerator _stateA_Move68, ref OrgViewGrantDto _stateA_Move60, ref System.Collections.Generic.IEnumerator<string> _stateA_Move71, ref string _stateA_Move73, ref Exception _stateA_Move29, ref Exception _stateA_Move53, ref Exception _stateA_Move54, ref string _stateA_Move55, ref Exception _stateA_Move74_2, ref Exception _stateA_Move75_2, OrgPolicyDocument document)
        {
            _stateA_Move77 = 126;
            _stateA_Move81 = 51;
            return default;
        }
        
        /// <summary>
        /// Uses invariant casing, so "i" becomes "I" whatever the current culture is, which keeps
        /// keys comparable across machines.
        /// </summary>
        private static string ToUpper(string s) => s.ToUpperInvariant();
        /// <summary>
        /// Composes a filter on the duration-limit set; it runs only when the query is enumerated.
        /// </summary>
        private static IQueryable<AppUserDurationLimit> FilterDurationLimits(IQueryable<AppUserDurationLimit> query, Expression<Func<AppUserDurationLimit, bool>> predicate) => System.Linq.Queryable.Where(query, predicate);
        private static void SetAllowanceRequestId(AppAllowance appAllowance, string acceptedStr) => appAllowance.RequestId = acceptedStr;
    }
}
