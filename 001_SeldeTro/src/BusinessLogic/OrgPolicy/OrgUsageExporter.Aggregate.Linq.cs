/*
 * Holds the single steps of two table-driven state machines that build organisation usage exports,
 * together with thin wrappers over System.Linq.Expressions factory methods and small date and
 * string helpers. Each step method receives the machine's whole local state as ref parameters,
 * does one small piece of work and writes the number of the next step into state. Some steps
 * instead set region and resumeState around a lock or handler region. Step methods return default,
 * so their result travels only through the ref parameters. The unproductive-window steps share
 * running-app ids, a static lock object and cached delegates from ExportLambdaCache, and must run
 * in the order their state numbers chain them.
 */
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using KaizenModel;
using Microsoft.EntityFrameworkCore;

namespace SeldeTro.BusinessLogic.OrgPolicy;

public static partial class OrgUsageExporter
{
	/// <summary>
	/// Releases the monitor held on syncRoot and moves the machine into region 4. Monitor.Exit
	/// throws SynchronizationLockException if the calling thread does not own the lock, so this
	/// step may only be reached after the matching acquisition on the same thread. The returned
	/// default (null) list is not the export result.
	/// </summary>
	private static List<OrgUsageDayDto> BranchSByteEnumEqualityComparer(
		ref int state, ref int region, ref int resumeState, Exception d, ref List<OrgUsageDayDto> e, ref ash f, ref ProcessNames g,
		ref int h, ref int i, ref int k, ref int l, ref List<User> m, ref List<AppUserCurrentUsageDayWise> n,
		ref List<DomainVisitedList> o, ref List<UrlVisitedList> p, ref List<RulesBroken> q,
		ref List<AppTitleUsage> r, ref asi s, ref DateTime t, ref object syncRoot, ref bool v, ref object w,
		ref ParameterExpression x, ref Exception y, ref List<SystemStateEvent> @as, ref asj at, ref Exception bg, ref int bi,
		ref string by, ref Dictionary<string, (DateTime s, DateTime e)> cb, ref ask ct,
		ref IEnumerator<IGrouping<string, ay<int, DateTime>>> groupEnumerator, ref IGrouping<string, ay<int, DateTime>> cx,
		ref Exception cy, ref int db, ref asl dd, ref string @do, ref string dt, ref List<User>.Enumerator en,
		ref ExportUserScope ev, ref ExportUserScopeHolder ex, ref Dictionary<int, int> fd, ref int fg, ref int fl, ref int fn, ref int hi, ref int id,
		ref int @if, ref int @in, ref int ip, ref int @is, ref int ki, ref int kv, ref int lo, ref DateTime lv,
		ref DateTime me, ref Dictionary<ItemCategory, int>.Enumerator mg, ref KeyValuePair<ItemCategory, int> ok,
		ref Dictionary<int, int>.Enumerator on, ref aso or, ref string pb, ref Exception pe,
		ref DefaultInterpolatedStringHandler pr, ref Func<KeyValuePair<int, int>, bool> rb,
		ref List<az<string, string, int, string>> rc,
		ref List<bb<string, int, string>> re, ref List<bd<string, string, int, string, string>> rs,
		ref List<be<string, string, string>> sb, ref List<bf<string, string, string, string, int, string>> st,
		ref DateTime? sw, ref DateTime? to, ref int tp, ref (DateTime s, DateTime e) ts, ref int vk, ref string vm,
		ref Exception acc, ref Exception add, int age)
	{
		Monitor.Exit(syncRoot);
		region = 4;
		return default;
	}

	/// <summary>
	/// Records only control data: the machine enters region 3, and step 87 is kept in resumeState
	/// as the step to continue with once that region is left. No export data changes here.
	/// </summary>
	private static List<OrgUsageDayDto> getSecurityInfrastructureTypeRef(
		ref int state, ref int region, ref int resumeState, Exception d, ref List<OrgUsageDayDto> e, ref ash f, ref ProcessNames g,
		ref int h, ref int i, ref int k, ref int l, ref List<User> m, ref List<AppUserCurrentUsageDayWise> n,
		ref List<DomainVisitedList> o, ref List<UrlVisitedList> p, ref List<RulesBroken> q,
		ref List<AppTitleUsage> r, ref asi s, ref DateTime t, ref object syncRoot, ref bool v, ref object w,
		ref ParameterExpression x, ref Exception y, ref List<SystemStateEvent> @as, ref asj at, ref Exception bg, ref int bi,
		ref string by, ref Dictionary<string, (DateTime s, DateTime e)> cb, ref ask ct,
		ref IEnumerator<IGrouping<string, ay<int, DateTime>>> groupEnumerator, ref IGrouping<string, ay<int, DateTime>> cx,
		ref Exception cy, ref int db, ref asl dd, ref string @do, ref string dt, ref List<User>.Enumerator en,
		ref ExportUserScope ev, ref ExportUserScopeHolder ex, ref Dictionary<int, int> fd, ref int fg, ref int fl, ref int fn, ref int hi, ref int id,
		ref int @if, ref int @in, ref int ip, ref int @is, ref int ki, ref int kv, ref int lo, ref DateTime lv,
		ref DateTime me, ref Dictionary<ItemCategory, int>.Enumerator mg, ref KeyValuePair<ItemCategory, int> ok,
		ref Dictionary<int, int>.Enumerator on, ref aso or, ref string pb, ref Exception pe,
		ref DefaultInterpolatedStringHandler pr, ref Func<KeyValuePair<int, int>, bool> rb,
		ref List<az<string, string, int, string>> rc,
		ref List<bb<string, int, string>> re, ref List<bd<string, string, int, string, string>> rs,
		ref List<be<string, string, string>> sb, ref List<bf<string, string, string, string, int, string>> st,
		ref DateTime? sw, ref DateTime? to, ref int tp, ref (DateTime s, DateTime e) ts, ref int vk, ref string vm,
		ref Exception acc, ref Exception add, int age)
	{
		region = 3;
		resumeState = 87;
		return default;
	}

	/// <summary>
	/// Strips the time of day and keeps the same calendar day at midnight, so a value at 14:35
	/// becomes 00:00 of that day, with Kind preserved. The ref parameter is only read.
	/// </summary>
	private static DateTime DescriptionMetadataProductInstalledUICulture(ref DateTime value) => value.Date;

	/// <summary>
	/// Builds a fresh instance through the parameterless constructor on every call, so no instance
	/// is shared between callers.
	/// </summary>
	private static arz CMSFILEWRITABLETYPENOTWRITABLEgetSelfAffectingThreading() => new();

	/// <summary>
	/// Branches on the category by arithmetic instead of a conditional jump. Productive gives (1 -
	/// 1) * -1 + 210 = 210, and any other category gives (0 - 1) * -1 + 210 = 211. The remaining
	/// ref and value parameters are not touched.
	/// </summary>
	private static void getKeyboardLayoutIdTypeUnloadedException(ref int state, ref int b, ref int c, ItemCategory category,
		ref int e,
		int f, ref int g, ref int h)
	{
		state = ((((category == ItemCategory.Productive ? 1 : 0) + -1) * -1 * 1) + 210);
	}

	/// <summary>
	/// Returns a new context on each call. Callers that need a shared context must pass the
	/// returned instance along rather than call this again.
	/// </summary>
	private static CustomDbContext RemoveSpecificGetRanges() => new();

	/// <summary>
	/// Wraps a body and its parameters into a typed lambda tree taking one
	/// AppUserCurrentUsageDayWiseFullDetails and returning bk&lt;int, int, DateTime&gt;.
	/// Expression.Lambda throws ArgumentException when the parameter count or types, or the body
	/// type, do not fit that delegate signature.
	/// </summary>
	private static Expression<Func<AppUserCurrentUsageDayWiseFullDetails, bk<int, int, DateTime>>>
		RSASignaturePaddingNoMangle(
			Expression body, ParameterExpression[] parameters) => Expression.Lambda<Func<AppUserCurrentUsageDayWiseFullDetails, bk<int, int, DateTime>>>(body, parameters);

	/// <summary>
	/// Builds a "&lt;=" node. When method is non-null, it supplies the comparison implementation.
	/// liftToNull decides whether a comparison over nullable operands yields bool? (true) or plain
	/// bool (false).
	/// </summary>
	private static BinaryExpression
		EncoderExceptionFallbackBufferFormattableString(Expression left, Expression right, bool liftToNull, MethodInfo method) =>
		Expression.LessThanOrEqual(left, right, liftToNull, method);

	/// <summary>
	/// First step of the unproductive-window report. A null static running-app list is replaced by
	/// an empty one, so the lookups and the set below see no entries instead of failing. The ids of
	/// the PcOnTime and pureidle entries are resolved by name. A later step treats a negative idle
	/// id as absent. The cached Where/Select delegates are created once on first use via ??= style
	/// assignment and reused afterwards. They pick the app ids collected into context.syntheticIds,
	/// which the per-user step checks. The shared database lock object is captured with lockTaken
	/// reset to false before the machine continues at step 177.
	/// </summary>
	private static UnprodWindowReport ContainerIDBltUnS(
		ref int state, ref int b, ref int c, Exception d, ref asa window, ref TimeSpan f, ref UnprodWindowReport report,
		ref asb context, ref List<NewRunningApp> runningApps, ref ProcessNames processName, ref int onTimeId, ref int idleId, ref object dbLock, ref bool lockTaken,
		ref object p, ref ParameterExpression q, ref List<(int userId, int seconds, DateTime start, DateTime end)> r,
		ref Dictionary<int, int> secondsById, ref int t, ref int onTimeSeconds, ref int idleSeconds, ref int idleDeduction, ref int websiteSeconds,
		ref List<(string name, int seconds, DateTime start, DateTime end)>.Enumerator websiteEnumerator,
		ref (string name, int seconds, DateTime start, DateTime end) website,
		ref List<(int userId, int seconds, DateTime start, DateTime end)>.Enumerator userEnumerator, ref asc userEntry, ref string bi,
		ref Exception by, int cb, DateTime ct, DateTime cu)
	{
		runningApps = staticClassApplication.liRunApps ?? new List<NewRunningApp>();
		processName = ProcessNames.PcOnTime;
		onTimeId = IdOf(runningApps, processName.ToString());
		processName = ProcessNames.pureidle;
		idleId = IdOf(runningApps, processName.ToString());
		context.syntheticIds =
			new HashSet<int>(runningApps.Where(ExportLambdaCache.kpx ?? (ExportLambdaCache.kpx = new Func<NewRunningApp, bool>(ExportLambdaCache.knq.kqv)))
				.Select(ExportLambdaCache.kpy ?? (ExportLambdaCache.kpy = new Func<NewRunningApp, int>(ExportLambdaCache.knq.kqn))));
		dbLock = staticClassApplication.ucCustomDbContextObjLock;
		lockTaken = false;
		state = 177;
		return default;
	}

	/// <summary>
	/// Advances the website enumerator and picks the next step from the result: MoveNext true gives
	/// 1 * -2 + 129 = 127, and false gives 129. The enumerator is a struct held by ref, so its
	/// position survives between steps.
	/// </summary>
	private static ValueTuple<int, int> HasNeutralResourcesWhenAny(ref int state, ref int b, ref int c, Exception d,
		ref asq e, ref int f, ref int g, ref List<NewRunningApp> h, ref ProcessNames i, ref int k, ref int l,
		ref Dictionary<int, int> m, ref CustomDbContext n, ref object o, ref ParameterExpression p,
		ref ParameterExpression q, ref Exception r, ref int s, ref int t, ref int u, ref int v,
		ref List<(string name, int seconds, DateTime start, DateTime end)>.Enumerator websiteEnumerator,
		ref (string name, int seconds, DateTime start, DateTime end) x,
		ref Dictionary<int, int>.Enumerator y, ref asr @as, ref string at, ref Exception bg, int bi, DateTime by,
		DateTime cb) {
		state = (websiteEnumerator.MoveNext() ? 1 : 0) * -2 + 129;
		return default;
	}

	/// <summary>
	/// Builds a field-access node. For a static field, expression must be null; for an instance
	/// field, it must be an expression of the declaring type.
	/// </summary>
	private static MemberExpression DESCUNIONStringSort(Expression expression, FieldInfo field) => Expression.Field(expression, field);

	/// <summary>
	/// Replaces every occurrence of oldValue, comparing ordinally, so "a-b-c" with "-" → "+" gives
	/// "a+b+c". A null oldValue throws ArgumentNullException, and a null newValue removes the
	/// matches.
	/// </summary>
	private static string getLanguageVTCY(string text, string oldValue, string newValue) => text.Replace(oldValue, newValue);

	/// <summary>
	/// Checks whether a group enumerator exists before iterating: non-null gives 0 + 40 = step 40,
	/// and null gives 1 + 40 = step 41. Neither path moves the enumerator.
	/// </summary>
	private static List<OrgUsageDayDto> CryptoKeyAccessRuleIsUnicodeClass(
		ref int state, ref int region, ref int resumeState, Exception d, ref List<OrgUsageDayDto> e, ref ash f, ref ProcessNames g,
		ref int h, ref int i, ref int k, ref int l, ref List<User> m, ref List<AppUserCurrentUsageDayWise> n,
		ref List<DomainVisitedList> o, ref List<UrlVisitedList> p, ref List<RulesBroken> q,
		ref List<AppTitleUsage> r, ref asi s, ref DateTime t, ref object syncRoot, ref bool v, ref object w,
		ref ParameterExpression x, ref Exception y, ref List<SystemStateEvent> @as, ref asj at, ref Exception bg, ref int bi,
		ref string by, ref Dictionary<string, (DateTime s, DateTime e)> cb, ref ask ct,
		ref IEnumerator<IGrouping<string, ay<int, DateTime>>> groupEnumerator, ref IGrouping<string, ay<int, DateTime>> cx,
		ref Exception cy, ref int db, ref asl dd, ref string @do, ref string dt, ref List<User>.Enumerator en,
		ref ExportUserScope ev, ref ExportUserScopeHolder ex, ref Dictionary<int, int> fd, ref int fg, ref int fl, ref int fn, ref int hi, ref int id,
		ref int @if, ref int @in, ref int ip, ref int @is, ref int ki, ref int kv, ref int lo, ref DateTime lv,
		ref DateTime me, ref Dictionary<ItemCategory, int>.Enumerator mg, ref KeyValuePair<ItemCategory, int> ok,
		ref Dictionary<int, int>.Enumerator on, ref aso or, ref string pb, ref Exception pe,
		ref DefaultInterpolatedStringHandler pr, ref Func<KeyValuePair<int, int>, bool> rb,
		ref List<az<string, string, int, string>> rc,
		ref List<bb<string, int, string>> re, ref List<bd<string, string, int, string, string>> rs,
		ref List<be<string, string, string>> sb, ref List<bf<string, string, string, string, int, string>> st,
		ref DateTime? sw, ref DateTime? to, ref int tp, ref (DateTime s, DateTime e) ts, ref int vk, ref string vm,
		ref Exception acc, ref Exception add, int age)
	{
		state = (groupEnumerator != null ? 0 : 1) * 1 + 40;
		return default;
	}

	/// <summary>
	/// Clears the on-time total before it is accumulated, then chooses a path by whether an idle
	/// app id was found: a negative idleId (not found) gives step 186, and otherwise step 185.
	/// </summary>
	private static UnprodWindowReport DriveInfoTimeSpan(
		ref int state, ref int b, ref int c, Exception d, ref asa window, ref TimeSpan f, ref UnprodWindowReport report,
		ref asb context, ref List<NewRunningApp> runningApps, ref ProcessNames processName, ref int onTimeId, ref int idleId, ref object dbLock, ref bool lockTaken,
		ref object p, ref ParameterExpression q, ref List<(int userId, int seconds, DateTime start, DateTime end)> r,
		ref Dictionary<int, int> secondsById, ref int t, ref int onTimeSeconds, ref int idleSeconds, ref int idleDeduction, ref int websiteSeconds,
		ref List<(string name, int seconds, DateTime start, DateTime end)>.Enumerator websiteEnumerator,
		ref (string name, int seconds, DateTime start, DateTime end) website,
		ref List<(int userId, int seconds, DateTime start, DateTime end)>.Enumerator userEnumerator, ref asc userEntry, ref string bi,
		ref Exception by, int cb, DateTime ct, DateTime cu)
	{
		onTimeSeconds = 0;
		state = (idleId < 0 ? 1 : 0) * 1 + 185;
		return default;
	}

	/// <summary>
	/// Builds a short-circuit "&amp;&amp;" node, so right is evaluated only when left is true. Both
	/// operands must be boolean or have a user-defined operator.
	/// </summary>
	private static BinaryExpression SoapNcNameActivatorCache(Expression left, Expression right) => Expression.AndAlso(left, right);

	/// <summary>
	/// Computes active seconds for the window. When on-time seconds were recorded, idle time is
	/// subtracted and the result is clamped at zero: 3600 on-time and 900 idle give 2700, while
	/// 3600 and 4000 give 0 instead of -400. With no on-time (0 or less), the total falls back to
	/// summing the per-id seconds selected by context.ktd. The website tally is then reset, and
	/// enumeration starts over the unproductive websites for this window's user, start and end
	/// before continuing at step 188.
	/// </summary>
	private static UnprodWindowReport OFBFDual(
		ref int state, ref int b, ref int c, Exception d, ref asa window, ref TimeSpan f, ref UnprodWindowReport report,
		ref asb context, ref List<NewRunningApp> runningApps, ref ProcessNames processName, ref int onTimeId, ref int idleId, ref object dbLock, ref bool lockTaken,
		ref object p, ref ParameterExpression q, ref List<(int userId, int seconds, DateTime start, DateTime end)> r,
		ref Dictionary<int, int> secondsById, ref int t, ref int onTimeSeconds, ref int idleSeconds, ref int idleDeduction, ref int websiteSeconds,
		ref List<(string name, int seconds, DateTime start, DateTime end)>.Enumerator websiteEnumerator,
		ref (string name, int seconds, DateTime start, DateTime end) website,
		ref List<(int userId, int seconds, DateTime start, DateTime end)>.Enumerator userEnumerator, ref asc userEntry, ref string bi,
		ref Exception by, int cb, DateTime ct, DateTime cu)
	{
		idleDeduction = idleSeconds;
		report.ActiveSec = onTimeSeconds > 0 ? Math.Max(0, onTimeSeconds - idleDeduction) : secondsById.Where(context.ktd).Sum(ExportLambdaCache.kqg ?? (ExportLambdaCache.kqg = new Func<KeyValuePair<int, int>, int>(ExportLambdaCache.knq.kri)));
		websiteSeconds = 0;
		websiteEnumerator = UnprodWebInWindow(window.userId, window.start, window.end).GetEnumerator();
		state = 188;
		return default;
	}

	/// <summary>
	/// Wraps the current per-user tuple in a new holder so later steps can read it. Ids present in
	/// context.syntheticIds (filled in the first report step) branch to 1 * 4 + 196 = 200, and all
	/// other ids to 196.
	/// </summary>
	private static UnprodWindowReport CompareExchangegetStringSection(
		ref int state, ref int b, ref int c, Exception d, ref asa window, ref TimeSpan f, ref UnprodWindowReport report,
		ref asb context, ref List<NewRunningApp> runningApps, ref ProcessNames processName, ref int onTimeId, ref int idleId, ref object dbLock, ref bool lockTaken,
		ref object p, ref ParameterExpression q, ref List<(int userId, int seconds, DateTime start, DateTime end)> r,
		ref Dictionary<int, int> secondsById, ref int t, ref int onTimeSeconds, ref int idleSeconds, ref int idleDeduction, ref int websiteSeconds,
		ref List<(string name, int seconds, DateTime start, DateTime end)>.Enumerator websiteEnumerator,
		ref (string name, int seconds, DateTime start, DateTime end) website,
		ref List<(int userId, int seconds, DateTime start, DateTime end)>.Enumerator userEnumerator, ref asc userEntry, ref string bi,
		ref Exception by, int cb, DateTime ct, DateTime cu)
	{
		userEntry = new asc();
		userEntry.a = userEnumerator.Current;
		state = (context.syntheticIds.Contains(userEntry.a.userId) ? 1 : 0) * 4 + 196;
		return default;
	}

	/// <summary>
	/// Reads Current without checking it, so this step must only follow a MoveNext that returned
	/// true. Each website adds its seconds to the running total and one IsWebsite item to the
	/// report. Two sites of 120 and 300 seconds leave websiteSeconds at 420 and two items.
	/// Advancing again loops to 189 while entries remain and exits to 191 when they run out.
	/// </summary>
	private static UnprodWindowReport EVENTACTIVITYCTRLGETIDStrongNameSignatureVerification(
		ref int state, ref int b, ref int c, Exception d, ref asa window, ref TimeSpan f, ref UnprodWindowReport report,
		ref asb context, ref List<NewRunningApp> runningApps, ref ProcessNames processName, ref int onTimeId, ref int idleId, ref object dbLock, ref bool lockTaken,
		ref object p, ref ParameterExpression q, ref List<(int userId, int seconds, DateTime start, DateTime end)> r,
		ref Dictionary<int, int> secondsById, ref int t, ref int onTimeSeconds, ref int idleSeconds, ref int idleDeduction, ref int websiteSeconds,
		ref List<(string name, int seconds, DateTime start, DateTime end)>.Enumerator websiteEnumerator,
		ref (string name, int seconds, DateTime start, DateTime end) website,
		ref List<(int userId, int seconds, DateTime start, DateTime end)>.Enumerator userEnumerator, ref asc userEntry, ref string bi,
		ref Exception by, int cb, DateTime ct, DateTime cu)
	{
		website = websiteEnumerator.Current;
		websiteSeconds = websiteSeconds + website.seconds;
		report.Items.Add(new UnprodItem()
		{
			Name = website.name,
			Seconds = website.seconds,
			Start = website.start,
			End = website.end,
			IsWebsite = true,
		});
		state = (websiteEnumerator.MoveNext() ? 1 : 0) * -2 + 191;
		return default;
	}

	/// <summary>
	/// Unconditional hop: it only routes the machine to step 94 without reading or changing any
	/// other state.
	/// </summary>
	private static List<OrgUsageDayDto> BStrMCMkeysNoFault(
		ref int state, ref int region, ref int resumeState, Exception d, ref List<OrgUsageDayDto> e, ref ash f, ref ProcessNames g,
		ref int h, ref int i, ref int k, ref int l, ref List<User> m, ref List<AppUserCurrentUsageDayWise> n,
		ref List<DomainVisitedList> o, ref List<UrlVisitedList> p, ref List<RulesBroken> q,
		ref List<AppTitleUsage> r, ref asi s, ref DateTime t, ref object syncRoot, ref bool v, ref object w,
		ref ParameterExpression x, ref Exception y, ref List<SystemStateEvent> @as, ref asj at, ref Exception bg, ref int bi,
		ref string by, ref Dictionary<string, (DateTime s, DateTime e)> cb, ref ask ct,
		ref IEnumerator<IGrouping<string, ay<int, DateTime>>> groupEnumerator, ref IGrouping<string, ay<int, DateTime>> cx,
		ref Exception cy, ref int db, ref asl dd, ref string @do, ref string dt, ref List<User>.Enumerator en,
		ref ExportUserScope ev, ref ExportUserScopeHolder ex, ref Dictionary<int, int> fd, ref int fg, ref int fl, ref int fn, ref int hi, ref int id,
		ref int @if, ref int @in, ref int ip, ref int @is, ref int ki, ref int kv, ref int lo, ref DateTime lv,
		ref DateTime me, ref Dictionary<ItemCategory, int>.Enumerator mg, ref KeyValuePair<ItemCategory, int> ok,
		ref Dictionary<int, int>.Enumerator on, ref aso or, ref string pb, ref Exception pe,
		ref DefaultInterpolatedStringHandler pr, ref Func<KeyValuePair<int, int>, bool> rb,
		ref List<az<string, string, int, string>> rc,
		ref List<bb<string, int, string>> re, ref List<bd<string, string, int, string, string>> rs,
		ref List<be<string, string, string>> sb, ref List<bf<string, string, string, string, int, string>> st,
		ref DateTime? sw, ref DateTime? to, ref int tp, ref (DateTime s, DateTime e) ts, ref int vk, ref string vm,
		ref Exception acc, ref Exception add, int age)
	{
		state = 94;
		return default;
	}

	/// <summary>
	/// Shifts the value by a possibly fractional number of minutes, so 1.5 adds 90 seconds and
	/// negative values move backwards. AddMinutes throws ArgumentOutOfRangeException when the
	/// result falls outside the DateTime range.
	/// </summary>
	private static DateTime IsDefaultFTContextAbandonedMutexException(ref DateTime value, double minutes) => value.AddMinutes(minutes);

	/// <summary>
	/// Unconditional hop to step 37. No other ref parameter is read or written.
	/// </summary>
	private static List<OrgUsageDayDto> GetAccessRulesMinimum(
		ref int state, ref int region, ref int resumeState, Exception d, ref List<OrgUsageDayDto> e, ref ash f, ref ProcessNames g,
		ref int h, ref int i, ref int k, ref int l, ref List<User> m, ref List<AppUserCurrentUsageDayWise> n,
		ref List<DomainVisitedList> o, ref List<UrlVisitedList> p, ref List<RulesBroken> q,
		ref List<AppTitleUsage> r, ref asi s, ref DateTime t, ref object syncRoot, ref bool v, ref object w,
		ref ParameterExpression x, ref Exception y, ref List<SystemStateEvent> @as, ref asj at, ref Exception bg, ref int bi,
		ref string by, ref Dictionary<string, (DateTime s, DateTime e)> cb, ref ask ct,
		ref IEnumerator<IGrouping<string, ay<int, DateTime>>> groupEnumerator, ref IGrouping<string, ay<int, DateTime>> cx,
		ref Exception cy, ref int db, ref asl dd, ref string @do, ref string dt, ref List<User>.Enumerator en,
		ref ExportUserScope ev, ref ExportUserScopeHolder ex, ref Dictionary<int, int> fd, ref int fg, ref int fl, ref int fn, ref int hi, ref int id,
		ref int @if, ref int @in, ref int ip, ref int @is, ref int ki, ref int kv, ref int lo, ref DateTime lv,
		ref DateTime me, ref Dictionary<ItemCategory, int>.Enumerator mg, ref KeyValuePair<ItemCategory, int> ok,
		ref Dictionary<int, int>.Enumerator on, ref aso or, ref string pb, ref Exception pe,
		ref DefaultInterpolatedStringHandler pr, ref Func<KeyValuePair<int, int>, bool> rb,
		ref List<az<string, string, int, string>> rc,
		ref List<bb<string, int, string>> re, ref List<bd<string, string, int, string, string>> rs,
		ref List<be<string, string, string>> sb, ref List<bf<string, string, string, string, int, string>> st,
		ref DateTime? sw, ref DateTime? to, ref int tp, ref (DateTime s, DateTime e) ts, ref int vk, ref string vm,
		ref Exception acc, ref Exception add, int age)
	{
		state = 37;
		return default;
	}

	/// <summary>
	/// Like the step that resumes at 87, this enters region 3 but keeps 97 as the step to resume
	/// with. Only region and resumeState change.
	/// </summary>
	private static List<OrgUsageDayDto> UCOMITypeCompOnlyIfNeededForRegistration(
		ref int state, ref int region, ref int resumeState, Exception d, ref List<OrgUsageDayDto> e, ref ash f, ref ProcessNames g,
		ref int h, ref int i, ref int k, ref int l, ref List<User> m, ref List<AppUserCurrentUsageDayWise> n,
		ref List<DomainVisitedList> o, ref List<UrlVisitedList> p, ref List<RulesBroken> q,
		ref List<AppTitleUsage> r, ref asi s, ref DateTime t, ref object syncRoot, ref bool v, ref object w,
		ref ParameterExpression x, ref Exception y, ref List<SystemStateEvent> @as, ref asj at, ref Exception bg, ref int bi,
		ref string by, ref Dictionary<string, (DateTime s, DateTime e)> cb, ref ask ct,
		ref IEnumerator<IGrouping<string, ay<int, DateTime>>> groupEnumerator, ref IGrouping<string, ay<int, DateTime>> cx,
		ref Exception cy, ref int db, ref asl dd, ref string @do, ref string dt, ref List<User>.Enumerator en,
		ref ExportUserScope ev, ref ExportUserScopeHolder ex, ref Dictionary<int, int> fd, ref int fg, ref int fl, ref int fn, ref int hi, ref int id,
		ref int @if, ref int @in, ref int ip, ref int @is, ref int ki, ref int kv, ref int lo, ref DateTime lv,
		ref DateTime me, ref Dictionary<ItemCategory, int>.Enumerator mg, ref KeyValuePair<ItemCategory, int> ok,
		ref Dictionary<int, int>.Enumerator on, ref aso or, ref string pb, ref Exception pe,
		ref DefaultInterpolatedStringHandler pr, ref Func<KeyValuePair<int, int>, bool> rb,
		ref List<az<string, string, int, string>> rc,
		ref List<bb<string, int, string>> re, ref List<bd<string, string, int, string, string>> rs,
		ref List<be<string, string, string>> sb, ref List<bf<string, string, string, string, int, string>> st,
		ref DateTime? sw, ref DateTime? to, ref int tp, ref (DateTime s, DateTime e) ts, ref int vk, ref string vm,
		ref Exception acc, ref Exception add, int age)
	{
		region = 3;
		resumeState = 97;
		return default;
	}

	/// <summary>
	/// Builds a constructor-call node that also maps each argument to a member, which lets later
	/// member access on the constructed object be resolved through the tree. members must have as
	/// many entries as arguments, and each member's type must fit the matching argument, or
	/// Expression.New throws.
	/// </summary>
	private static NewExpression InterfaceTypeAttributeIsNestedFamORAssem(ConstructorInfo constructor, IEnumerable<Expression> arguments, MemberInfo[] members) =>
		Expression.New(constructor, arguments, members);
}
