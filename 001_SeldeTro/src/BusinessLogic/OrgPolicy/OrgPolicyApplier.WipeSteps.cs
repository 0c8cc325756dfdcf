/*
 * Holds single steps of a policy-apply routine, plus one-line helpers that wrap Entity Framework
 * sets, LINQ expression factories and reflection handle lookups. Each step receives the routine's
 * whole working state by ref: the enumerators over users and policy DTOs, the current items, the
 * CustomDbContext and the outcome. Changes it makes therefore reach the caller, including advances
 * of struct enumerators. Most steps write an integer into a, picked by a condition such as an
 * empty sync id or an enumerator's MoveNext, and some also write fixed values into b and c. A step
 * that reads an enumerator's Current needs MoveNext to have been called on it first.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using SeldeTro.Utility;

namespace SeldeTro.BusinessLogic.OrgPolicy;

public static partial class OrgPolicyApplier
{
    /// <summary>
    /// Wraps Enumerable.Select, so the selector b runs lazily, once per element, only when the
    /// result is enumerated.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<System.ValueTuple<string, string, string>> getActivityOptionsgetAvailableWaitHandle(System.Collections.Generic.IEnumerable<OrgAppCategoryDto> a, System.Func<OrgAppCategoryDto, System.ValueTuple<string, string, string>> b) => System.Linq.Enumerable.Select<OrgAppCategoryDto, System.ValueTuple<string, string, string>>(a, b);
    /// <summary>
    /// Builds a member-access node from a property accessor MethodInfo, as used when assembling
    /// expression trees by hand for EF queries.
    /// </summary>
    private static System.Linq.Expressions.MemberExpression DefaultDllImportSearchPathsAttributeTypeAccessException(System.Linq.Expressions.Expression a, System.Reflection.MethodInfo b) => System.Linq.Expressions.Expression.Property(a, b);
    /// <summary>
    /// Resolves a FieldInfo from a runtime field handle; the same lookup is repeated by other
    /// helpers further down.
    /// </summary>
    private static System.Reflection.FieldInfo HasPropertiesApplicationVersionMatch(System.RuntimeFieldHandle a) => System.Reflection.FieldInfo.GetFieldFromHandle(a);
    private static System.Reflection.FieldInfo setUrlFromDays(System.RuntimeFieldHandle a) => System.Reflection.FieldInfo.GetFieldFromHandle(a);
    /// <summary>
    /// Turns a runtime type handle into its Type, e.g. for building typed parameters or constants
    /// in an expression tree.
    /// </summary>
    private static System.Type MemberRefConfigEvents(System.RuntimeTypeHandle a) => System.Type.GetTypeFromHandle(a);
    private static ApplyOutcome IsBackgroundopUnaryNegation(ref int a, ref int b, ref int c, Exception d, ref ApplyOutcome e, ref string f, ref LoggedUserClosure g, ref object h, ref bool i, ref CustomDbContext k, ref Dictionary<string, int> l, ref List<User> m, ref Dictionary<string, User> n, ref HashSet<string> o, ref List<OrgUserDto>.Enumerator p, ref OrgUserDto q, ref User r, ref object s, ref DateTime? t, ref DateTime u, ref DateTime v, ref string w, ref int x, ref List<User>.Enumerator y, ref User @as, ref DefaultInterpolatedStringHandler at, ref loggedUser bg, ref Exception bi, ref List<OrgCategoryPolicyDto>.Enumerator by, ref OrgCategoryPolicyDto cb, ref ItemCategory ct, ref List<OrgAppPolicyDto>.Enumerator cu, ref OrgAppPolicyDto cx, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator cy, ref OrgWebsiteCategoryOverrideDto db, ref List<OrgHolidayCalendarDto>.Enumerator dd, ref OrgHolidayCalendarDto @do, ref DateTime dt, ref Exception en, ref List<OrgViewGrantDto>.Enumerator ev, ref OrgViewGrantDto ex, ref IEnumerator<string> fd, ref string fg, ref Exception fl, ref Exception fn, ref Exception hi, ref string id, ref Exception @if, ref Exception @in, OrgPolicyDocument ip)
    {
        // This step leaves a untouched and writes fixed values into b and c only, so the selection
        // that follows depends on what the caller already holds in a.
        b = 126;
        c = 10;
        // Returns the default ApplyOutcome rather than the shared e, so the outcome held in state
        // is not handed back from here.
        ApplyOutcome @is = default;
        return @is;
    }
    private static ApplyOutcome IContextPropertyActivatorgetGetUnmanagedType(ref int a, ref int b, ref int c, Exception d, ref ApplyOutcome e, ref string f, ref LoggedUserClosure g, ref object h, ref bool i, ref CustomDbContext k, ref Dictionary<string, int> l, ref List<User> m, ref Dictionary<string, User> n, ref HashSet<string> o, ref List<OrgUserDto>.Enumerator p, ref OrgUserDto q, ref User r, ref object s, ref DateTime? t, ref DateTime u, ref DateTime v, ref string w, ref int x, ref List<User>.Enumerator y, ref User @as, ref DefaultInterpolatedStringHandler at, ref loggedUser bg, ref Exception bi, ref List<OrgCategoryPolicyDto>.Enumerator by, ref OrgCategoryPolicyDto cb, ref ItemCategory ct, ref List<OrgAppPolicyDto>.Enumerator cu, ref OrgAppPolicyDto cx, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator cy, ref OrgWebsiteCategoryOverrideDto db, ref List<OrgHolidayCalendarDto>.Enumerator dd, ref OrgHolidayCalendarDto @do, ref DateTime dt, ref Exception en, ref List<OrgViewGrantDto>.Enumerator ev, ref OrgViewGrantDto ex, ref IEnumerator<string> fd, ref string fg, ref Exception fl, ref Exception fn, ref Exception hi, ref string id, ref Exception @if, ref Exception @in, OrgPolicyDocument ip)
    {
        // y is the struct enumerator stored by the step that calls m.GetEnumerator(); Current is
        // only meaningful after a MoveNext on that same shared copy.
        User @is = y.Current;
        @as = @is;
        // Example: a user whose SyncId is null or "" yields 1*1+25 = 26, and a user with a SyncId
        // yields 25.
        a = (string.IsNullOrEmpty(@as.SyncId) ? 1 : 0) * 1 + 25;
        return default;
    }
    /// <summary>
    /// Builds a constant node with an explicit type b, so a value can be typed as something other
    /// than its runtime type, such as a nullable.
    /// </summary>
    private static System.Linq.Expressions.ConstantExpression getTotalSizegetExceptionMessage(object a, System.Type b) => System.Linq.Expressions.Expression.Constant(a, b);
    private static int XmlStringToSecurityObjectCreateAggregatedObject(ref int a, ref int b, ref int c, Exception d, ref int e, ref object f, ref bool g, ref Exception h, ref DefaultInterpolatedStringHandler i, ref object k, int l)
    {
        // Resets e to 0 and writes 143 into a; b and c keep whatever values they held before.
        e = 0;
        a = 143;
        return default;
    }
    private static System.Reflection.FieldInfo ToUnixTimeMillisecondsgetObjectFlags(System.RuntimeFieldHandle a) => System.Reflection.FieldInfo.GetFieldFromHandle(a);
    /// <summary>
    /// Delegates to ParseDt; the nullable result lets callers tell an unparsed input from a real
    /// date.
    /// </summary>
    private static DateTime? FSourceDateBuffer(string a) => ParseDt(a);
    private static void StopgetFullDateTimePattern(BlackList a, string b) => a.UrlAsTyped = b;
    private static int ExtendedNormalizationFormsAssemblyCopyrightAttribute(User a) => a.Id;
    /// <summary>
    /// Returns the DbSet, which only queries or stages changes; nothing is written until the
    /// context is saved.
    /// </summary>
    private static DbSet<CategoryDurationLimit> AllowMethodCall(CustomDbContext a) => a.CategoryDurationLimits;
    /// <summary>
    /// Exposes the context's ChangeTracker, which holds the Added, Modified and Deleted state of
    /// tracked entities.
    /// </summary>
    private static Microsoft.EntityFrameworkCore.ChangeTracking.ChangeTracker getdefaultPermissionSetIDLdsflda(DbContext a) => a.ChangeTracker;
    private static ApplyOutcome ReadWriteSubTreegetFlags(ref int a, ref int b, ref int c, Exception d, ref ApplyOutcome e, ref string f, ref LoggedUserClosure g, ref object h, ref bool i, ref CustomDbContext k, ref Dictionary<string, int> l, ref List<User> m, ref Dictionary<string, User> n, ref HashSet<string> o, ref List<OrgUserDto>.Enumerator p, ref OrgUserDto q, ref User r, ref object s, ref DateTime? t, ref DateTime u, ref DateTime v, ref string w, ref int x, ref List<User>.Enumerator y, ref User @as, ref DefaultInterpolatedStringHandler at, ref loggedUser bg, ref Exception bi, ref List<OrgCategoryPolicyDto>.Enumerator by, ref OrgCategoryPolicyDto cb, ref ItemCategory ct, ref List<OrgAppPolicyDto>.Enumerator cu, ref OrgAppPolicyDto cx, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator cy, ref OrgWebsiteCategoryOverrideDto db, ref List<OrgHolidayCalendarDto>.Enumerator dd, ref OrgHolidayCalendarDto @do, ref DateTime dt, ref Exception en, ref List<OrgViewGrantDto>.Enumerator ev, ref OrgViewGrantDto ex, ref IEnumerator<string> fd, ref string fg, ref Exception fl, ref Exception fn, ref Exception hi, ref string id, ref Exception @if, ref Exception @in, OrgPolicyDocument ip)
    {
        // Hands back the outcome accumulated in the shared e. This is the one step of this shape
        // here that returns e instead of a default value.
        ApplyOutcome @is = e;
        b = 124;
        return @is;
    }
    /// <summary>
    /// Every call returns the same application-wide context object held in a static field, so all
    /// steps that use it share its tracked changes.
    /// </summary>
    private static CustomDbContext IReflectTreatControlCAsInput() => staticClassApplication.ucCustomDbContextObj;
    private static ApplyOutcome UseStdAsciiRulesApplicationManifestBytes(ref int a, ref int b, ref int c, Exception d, ref ApplyOutcome e, ref string f, ref LoggedUserClosure g, ref object h, ref bool i, ref CustomDbContext k, ref Dictionary<string, int> l, ref List<User> m, ref Dictionary<string, User> n, ref HashSet<string> o, ref List<OrgUserDto>.Enumerator p, ref OrgUserDto q, ref User r, ref object s, ref DateTime? t, ref DateTime u, ref DateTime v, ref string w, ref int x, ref List<User>.Enumerator y, ref User @as, ref DefaultInterpolatedStringHandler at, ref loggedUser bg, ref Exception bi, ref List<OrgCategoryPolicyDto>.Enumerator by, ref OrgCategoryPolicyDto cb, ref ItemCategory ct, ref List<OrgAppPolicyDto>.Enumerator cu, ref OrgAppPolicyDto cx, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator cy, ref OrgWebsiteCategoryOverrideDto db, ref List<OrgHolidayCalendarDto>.Enumerator dd, ref OrgHolidayCalendarDto @do, ref DateTime dt, ref Exception en, ref List<OrgViewGrantDto>.Enumerator ev, ref OrgViewGrantDto ex, ref IEnumerator<string> fd, ref string fg, ref Exception fl, ref Exception fn, ref Exception hi, ref string id, ref Exception @if, ref Exception @in, OrgPolicyDocument ip)
    {
        // List<User>.Enumerator is a struct. Storing it in the ref y means later MoveNext and
        // Current calls work on the caller's copy, so iteration progress is kept between steps.
        List<User>.Enumerator @is = m.GetEnumerator();
        y = @is;
        // Fixed value 23 in a, with no condition, after the enumerator is set up.
        a = 23;
        return default;
    }
    private static List<OrgAppCategoryDto> WriteAsyncConcurrentDictionaryAcquiringAllLocks() => new List<OrgAppCategoryDto>();
    /// <summary>
    /// Wraps Queryable.FirstOrDefault, so predicate b is translated into the query, and the result
    /// is null when no user matches.
    /// </summary>
    private static User AsyncCausalityTracergetParamValues(System.Linq.IQueryable<User> a, System.Linq.Expressions.Expression<Func<User, bool>> b) => System.Linq.Queryable.FirstOrDefault<User>(a, b);
    /// <summary>
    /// Stores the pair that DowntimeSlot returns for slot 2 in the user's third allow window. It then sets a
    /// to 204 when a downtime DTO is present and to 203 when it is null.
    /// </summary>
    private static void getCurrentSizegetExceptionHandlingClauses(ref int a, ref int b, ref int c, ref (DateTime? Start, DateTime? End) d, ref (DateTime? Start, DateTime? End) e, ref (DateTime? Start, DateTime? End) f, ref (DateTime? Start, DateTime? End) g, ref (DateTime? Start, DateTime? End) h, ref (DateTime? Start, DateTime? End) i, ref (DateTime? Start, DateTime? End) k, ref (DateTime? Start, DateTime? End) l, OrgDowntimeDto m, User n)
    {
        (DateTime? Start, DateTime? End) o = DowntimeSlot(null, 2);
        // Keeping the pair in the ref k makes it visible to the caller as well as on the user
        // entity.
        k = o;
        // Item1 and Item2 are the Start and End members of the tuple, copied into the user's
        // nullable start/end columns.
        n.dtThreeStartAllow = k.Item1;
        n.dtThreeEndAllow = k.Item2;
        int q;
        // Only whether m is null matters here; no member of the DTO is read in this step.
        if (m == null) q = 0; else
        {
            q = 1;
        }
        a = q * 1 + 203;
    }
    private static ApplyOutcome GetValueKindNetworkServiceSid(ref int a, ref int b, ref int c, Exception d, ref ApplyOutcome e, ref string f, ref LoggedUserClosure g, ref object h, ref bool i, ref CustomDbContext k, ref Dictionary<string, int> l, ref List<User> m, ref Dictionary<string, User> n, ref HashSet<string> o, ref List<OrgUserDto>.Enumerator p, ref OrgUserDto q, ref User r, ref object s, ref DateTime? t, ref DateTime u, ref DateTime v, ref string w, ref int x, ref List<User>.Enumerator y, ref User @as, ref DefaultInterpolatedStringHandler at, ref loggedUser bg, ref Exception bi, ref List<OrgCategoryPolicyDto>.Enumerator by, ref OrgCategoryPolicyDto cb, ref ItemCategory ct, ref List<OrgAppPolicyDto>.Enumerator cu, ref OrgAppPolicyDto cx, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator cy, ref OrgWebsiteCategoryOverrideDto db, ref List<OrgHolidayCalendarDto>.Enumerator dd, ref OrgHolidayCalendarDto @do, ref DateTime dt, ref Exception en, ref List<OrgViewGrantDto>.Enumerator ev, ref OrgViewGrantDto ex, ref IEnumerator<string> fd, ref string fg, ref Exception fl, ref Exception fn, ref Exception hi, ref string id, ref Exception @if, ref Exception @in, OrgPolicyDocument ip)
    {
        // Disposes the shared enumerator through the ref, so the caller's copy is the one
        // disposed; nothing in this step reads ev afterwards.
        ev.Dispose();
        b = 127;
        ApplyOutcome @is = default;
        return @is;
    }
    /// <summary>
    /// Loads all SQLite data through UtilityCl; it takes no arguments and returns nothing.
    /// </summary>
    private static void IInternalMessagegetStore() => UtilityCl.LoadAllSqliteData();
    private static bool TYPEFLAGFPROXYY(OrgSiteDto a) => a.fullYoutubeChannelAllow;
    /// <summary>
    /// Wraps the single DateTime in a one-element DateTime?[] and returns it as object, so the
    /// value is boxed inside a nullable array.
    /// </summary>
    private static object GetModuleMinutes(DateTime a) => new DateTime?[] { a };
    private static ApplyOutcome IsSerializableSymbolMethod(ref int a, ref int b, ref int c, Exception d, ref ApplyOutcome e, ref string f, ref LoggedUserClosure g, ref object h, ref bool i, ref CustomDbContext k, ref Dictionary<string, int> l, ref List<User> m, ref Dictionary<string, User> n, ref HashSet<string> o, ref List<OrgUserDto>.Enumerator p, ref OrgUserDto q, ref User r, ref object s, ref DateTime? t, ref DateTime u, ref DateTime v, ref string w, ref int x, ref List<User>.Enumerator y, ref User @as, ref DefaultInterpolatedStringHandler at, ref loggedUser bg, ref Exception bi, ref List<OrgCategoryPolicyDto>.Enumerator by, ref OrgCategoryPolicyDto cb, ref ItemCategory ct, ref List<OrgAppPolicyDto>.Enumerator cu, ref OrgAppPolicyDto cx, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator cy, ref OrgWebsiteCategoryOverrideDto db, ref List<OrgHolidayCalendarDto>.Enumerator dd, ref OrgHolidayCalendarDto @do, ref DateTime dt, ref Exception en, ref List<OrgViewGrantDto>.Enumerator ev, ref OrgViewGrantDto ex, ref IEnumerator<string> fd, ref string fg, ref Exception fl, ref Exception fn, ref Exception hi, ref string id, ref Exception @if, ref Exception @in, OrgPolicyDocument ip)
    {
        // Passes the document's company name, base64 logo and logo hash to ReportBranding
        // together, so branding is applied from one snapshot of the document.
        ReportBranding.ApplyFromSnapshot(ip.companyName, ip.companyLogoBase64, ip.companyLogoHash);
        // As in the other fixed-value steps, a is not written; only b and c get fixed values.
        b = 126;
        c = 118;
        ApplyOutcome @is = default;
        return @is;
    }
    private static string SystemDirectoryDependentAssembly(OrgProfileFields a) => a.avatarBase64;
    private static void VersionCompatibilityInternet(WhiteList a, string b) => a.RequestId = b;
    /// <summary>
    /// Clears the first deny window on the user by storing the pair that DowntimeSlot returns for slot 0. It
    /// then sets a to 192 when m is present and to 191 when m is null.
    /// </summary>
    private static void ThaiBuddhistEraMultiSeparate(ref int a, ref int b, ref int c, ref (DateTime? Start, DateTime? End) d, ref (DateTime? Start, DateTime? End) e, ref (DateTime? Start, DateTime? End) f, ref (DateTime? Start, DateTime? End) g, ref (DateTime? Start, DateTime? End) h, ref (DateTime? Start, DateTime? End) i, ref (DateTime? Start, DateTime? End) k, ref (DateTime? Start, DateTime? End) l, OrgDowntimeDto m, User n)
    {
        (DateTime? Start, DateTime? End) o = DowntimeSlot(null, 0);
        // d receives the slot-0 pair, making it visible to the caller as well as in the user's
        // first deny-window columns.
        d = o;
        n.dtOneStartDeny = d.Item1;
        n.dtOneEndDeny = d.Item2;
        int q;
        if (m == null) q = 0; else
        {
            q = 1;
        }
        a = q * 1 + 191;
    }
    /// <summary>
    /// Writes only b and c; a, the wipe enumerator f and the closure g are left as they were.
    /// </summary>
    private static void HMACSHAsetLongTimePattern(ref int a, ref int b, ref int c, Exception d, ref string e, ref List<OrgWipeDirectiveDto>.Enumerator f, ref WipeDirectiveClosure g, ref object h, ref ParameterExpression i, ref ao<int, string> k, ref int l, ref DateTime m, ref int n, ref int o, ref DefaultInterpolatedStringHandler p, ref Exception q, List<OrgWipeDirectiveDto> r, CustomDbContext s, ApplyOutcome t)
    {
        b = 5;
        c = 184;
    }
    private static void LegacyEvidenceWrapperc(ref int a, ref int b, ref int c, Exception d, ref string e, ref List<OrgWipeDirectiveDto>.Enumerator f, ref WipeDirectiveClosure g, ref object h, ref ParameterExpression i, ref ao<int, string> k, ref int l, ref DateTime m, ref int n, ref int o, ref DefaultInterpolatedStringHandler p, ref Exception q, List<OrgWipeDirectiveDto> r, CustomDbContext s, ApplyOutcome t)
    {
        // g.w.syncId must be reachable: a null g.w throws. Example: an empty or null syncId gives
        // 166, and any other value gives 165.
        a = (string.IsNullOrEmpty(g.w.syncId) ? 1 : 0) * 1 + 165;
    }
    private static System.Type getProtectedJulianCalendar(System.RuntimeTypeHandle a) => System.Type.GetTypeFromHandle(a);
    private static System.Type GetDirectoryNamesNumEnd(System.RuntimeTypeHandle a) => System.Type.GetTypeFromHandle(a);
    /// <summary>
    /// Builds a field-access node from a FieldInfo, as opposed to the property-accessor form above.
    /// </summary>
    private static System.Linq.Expressions.MemberExpression VersionStringSecurityContextSwitcher(System.Linq.Expressions.Expression a, System.Reflection.FieldInfo b) => System.Linq.Expressions.Expression.Field(a, b);
    /// <summary>
    /// Wraps Queryable.Where, so the filter stays part of the query and is not evaluated in memory.
    /// </summary>
    private static System.Linq.IQueryable<AppAllowance> NumberBufferMax(System.Linq.IQueryable<AppAllowance> a, System.Linq.Expressions.Expression<Func<AppAllowance, bool>> b) => System.Linq.Queryable.Where<AppAllowance>(a, b);
    /// <summary>
    /// Wraps a body and parameters into a typed predicate lambda over RulesBroken, ready to pass to
    /// Queryable methods.
    /// </summary>
    private static System.Linq.Expressions.Expression<Func<RulesBroken, bool>> STOREASSEMBLYFILESTATUSFLAGSSBCSCodePageEncoding(System.Linq.Expressions.Expression a, System.Linq.Expressions.ParameterExpression[] b) => System.Linq.Expressions.Expression.Lambda<Func<RulesBroken, bool>>(a, b);
    private static System.Linq.Expressions.MemberExpression ObjectHandleOnStackgetIndex(System.Linq.Expressions.Expression a, System.Reflection.FieldInfo b) => System.Linq.Expressions.Expression.Field(a, b);
    /// <summary>
    /// Builds an equality node; both sides must have compatible types, otherwise Expression.Equal
    /// throws.
    /// </summary>
    private static System.Linq.Expressions.BinaryExpression GetSerializedStringgetCer(System.Linq.Expressions.Expression a, System.Linq.Expressions.Expression b) => System.Linq.Expressions.Expression.Equal(a, b);
    private static System.Linq.Expressions.MemberExpression ISerializablegetMayLeakOnAbort(System.Linq.Expressions.Expression a, System.Reflection.MethodInfo b) => System.Linq.Expressions.Expression.Property(a, b);
    private static ApplyOutcome WriteMetadataActivityOptions(ref int a, ref int b, ref int c, Exception d, ref ApplyOutcome e, ref string f, ref LoggedUserClosure g, ref object h, ref bool i, ref CustomDbContext k, ref Dictionary<string, int> l, ref List<User> m, ref Dictionary<string, User> n, ref HashSet<string> o, ref List<OrgUserDto>.Enumerator p, ref OrgUserDto q, ref User r, ref object s, ref DateTime? t, ref DateTime u, ref DateTime v, ref string w, ref int x, ref List<User>.Enumerator y, ref User @as, ref DefaultInterpolatedStringHandler at, ref loggedUser bg, ref Exception bi, ref List<OrgCategoryPolicyDto>.Enumerator by, ref OrgCategoryPolicyDto cb, ref ItemCategory ct, ref List<OrgAppPolicyDto>.Enumerator cu, ref OrgAppPolicyDto cx, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator cy, ref OrgWebsiteCategoryOverrideDto db, ref List<OrgHolidayCalendarDto>.Enumerator dd, ref OrgHolidayCalendarDto @do, ref DateTime dt, ref Exception en, ref List<OrgViewGrantDto>.Enumerator ev, ref OrgViewGrantDto ex, ref IEnumerator<string> fd, ref string fg, ref Exception fl, ref Exception fn, ref Exception hi, ref string id, ref Exception @if, ref Exception @in, OrgPolicyDocument ip)
    {
        // cx is the app policy DTO taken from the cu enumerator's Current by an earlier step.
        DbSet<AppProductivity> lo = k.AppProductivities;
        AppProductivity lv = new AppProductivity() { ExeName = cx.exename };
        AppProductivity me = lv;
        string mg;
        // A null or empty prodType falls back to the name of ItemCategory.Neutral; Enum.ToString
        // gives the member name, so the stored text is "Neutral".
        if (!string.IsNullOrEmpty(cx.prodType)) mg = cx.prodType; else
        {
            // The fallback also leaves ct set to Neutral in the shared state.
            ItemCategory @is = ItemCategory.Neutral;
            ct = @is;
            mg = ct.ToString();
        }
        me.ProdType = mg;
        // UpdatedUtc is stamped with the current UTC time at the moment the row is built, not when
        // it is saved.
        lv.UpdatedUtc = DateTime.UtcNow;
        // Add only stages the new row as Added in the context; the database insert happens when
        // the context is saved.
        lo.Add(lv);
        // Advances the app-policy enumerator. Example: another element gives 1*-3+56 = 53, and the
        // end of the list gives 56.
        a = (cu.MoveNext() ? 1 : 0) * -3 + 56;
        return default;
    }
    /// <summary>
    /// Creates a named parameter node of type a, the root that member-access nodes and lambdas are
    /// built on.
    /// </summary>
    private static ParameterExpression ReplaceStringMacrosgetPrivateBinPathProbe(Type a, string b) => Expression.Parameter(a, b);
    /// <summary>
    /// Wraps Dictionary.TryGetValue; when key b is missing it returns false and c is set to 0, the
    /// default int.
    /// </summary>
    private static bool setControlEvidenceFusion(Dictionary<string, int> a, string b, ref int c) => a.TryGetValue(b, out c);
    private static ApplyOutcome TryPopgetRequestingAssembly(ref int a, ref int b, ref int c, Exception d, ref ApplyOutcome e, ref string f, ref LoggedUserClosure g, ref object h, ref bool i, ref CustomDbContext k, ref Dictionary<string, int> l, ref List<User> m, ref Dictionary<string, User> n, ref HashSet<string> o, ref List<OrgUserDto>.Enumerator p, ref OrgUserDto q, ref User r, ref object s, ref DateTime? t, ref DateTime u, ref DateTime v, ref string w, ref int x, ref List<User>.Enumerator y, ref User @as, ref DefaultInterpolatedStringHandler at, ref loggedUser bg, ref Exception bi, ref List<OrgCategoryPolicyDto>.Enumerator by, ref OrgCategoryPolicyDto cb, ref ItemCategory ct, ref List<OrgAppPolicyDto>.Enumerator cu, ref OrgAppPolicyDto cx, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator cy, ref OrgWebsiteCategoryOverrideDto db, ref List<OrgHolidayCalendarDto>.Enumerator dd, ref OrgHolidayCalendarDto @do, ref DateTime dt, ref Exception en, ref List<OrgViewGrantDto>.Enumerator ev, ref OrgViewGrantDto ex, ref IEnumerator<string> fd, ref string fg, ref Exception fl, ref Exception fn, ref Exception hi, ref string id, ref Exception @if, ref Exception @in, OrgPolicyDocument ip)
    {
        // p must already have been advanced with MoveNext, since this step only reads Current.
        OrgUserDto @is = p.Current;
        q = @is;
        // Example: a DTO with a null or empty syncId gives 1*3+14 = 17, and one with a syncId
        // gives 14.
        a = (string.IsNullOrEmpty(q.syncId) ? 1 : 0) * 3 + 14;
        return default;
    }
    private static Type RoundWinNative(System.RuntimeTypeHandle a) => System.Type.GetTypeFromHandle(a);
    private static DbSet<BlackList> AssemblyRequestEntryFieldIdLogMessageEventHandler(CustomDbContext a) => a.liBlacklist;
    /// <summary>
    /// Same lambda-building wrapper as above, typed as a predicate over AppAllowance for use with
    /// Queryable.Where.
    /// </summary>
    private static Expression<Func<AppAllowance, bool>> FireGenericParameterPosition(Expression a, ParameterExpression[] b) => Expression.Lambda<Func<AppAllowance, bool>>(a, b);
    private static ApplyOutcome DebugActivityIdXmlElementName(ref int a, ref int b, ref int c, Exception d, ref ApplyOutcome e, ref string f, ref LoggedUserClosure g, ref object h, ref bool i, ref CustomDbContext k, ref Dictionary<string, int> l, ref List<User> m, ref Dictionary<string, User> n, ref HashSet<string> o, ref List<OrgUserDto>.Enumerator p, ref OrgUserDto q, ref User r, ref object s, ref DateTime? t, ref DateTime u, ref DateTime v, ref string w, ref int x, ref List<User>.Enumerator y, ref User @as, ref DefaultInterpolatedStringHandler at, ref loggedUser bg, ref Exception bi, ref List<OrgCategoryPolicyDto>.Enumerator by, ref OrgCategoryPolicyDto cb, ref ItemCategory ct, ref List<OrgAppPolicyDto>.Enumerator cu, ref OrgAppPolicyDto cx, ref List<OrgWebsiteCategoryOverrideDto>.Enumerator cy, ref OrgWebsiteCategoryOverrideDto db, ref List<OrgHolidayCalendarDto>.Enumerator dd, ref OrgHolidayCalendarDto @do, ref DateTime dt, ref Exception en, ref List<OrgViewGrantDto>.Enumerator ev, ref OrgViewGrantDto ex, ref IEnumerator<string> fd, ref string fg, ref Exception fl, ref Exception fn, ref Exception hi, ref string id, ref Exception @if, ref Exception @in, OrgPolicyDocument ip)
    {
        // Domain is trimmed and lower-cased with invariant culture, so differences in case or
        // spacing collapse to one form, while CategoryName is only trimmed. A null domain or
        // categoryName makes Trim throw.
        k.WebsiteCategoryPolicies.Add(new WebsiteCategoryPolicy() { Domain = db.domain.Trim().ToLowerInvariant(), CategoryName = db.categoryName.Trim(), UpdatedUtc = DateTime.UtcNow });
        // Example: another override gives 1*-4+64 = 60, and the end of the list gives 64.
        int @is = (cy.MoveNext() ? 1 : 0) * -4 + 64;
        a = @is;
        return default;
    }
    /// <summary>
    /// Wraps DbSet.Add and returns the EntityEntry, through which the staged entity's state can be
    /// inspected.
    /// </summary>
    private static Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<BlackList> VectorToCollectionAdaptergetActivationTypeName(DbSet<BlackList> a, BlackList b) => a.Add(b);
    private static BlackList FileLocationPlatformNotSupportedException() => new BlackList();
    private static string NumLocalTimeMarkMessageDictionary(OrgAppGroupDto a) => a.exenameCsv;
    /// <summary>
    /// Takes the enumerator by ref so Current is read from the caller's struct copy and not from a
    /// duplicate.
    /// </summary>
    private static OrgWebCategoryDto SwitchfVersioned(ref List<OrgWebCategoryDto>.Enumerator a) => a.Current;
    /// <summary>
    /// Forwards the context and user id b to DeleteUserDeep.
    /// </summary>
    private static void GetHashCodeDebugger(CustomDbContext a, int b) => DeleteUserDeep(a, b);
    private static System.Linq.Expressions.MemberExpression IsTransparentProxyFUNCFLAGFDEFAULTBIND(System.Linq.Expressions.Expression a, System.Reflection.MethodInfo b) => System.Linq.Expressions.Expression.Property(a, b);
    private static System.Linq.Expressions.MemberExpression ReadWriteSubTreerangeManager(System.Linq.Expressions.Expression a, System.Reflection.FieldInfo b) => System.Linq.Expressions.Expression.Field(a, b);
    /// <summary>
    /// RemoveRange marks every given entity as Deleted in the context; the rows stay until the
    /// context is saved.
    /// </summary>
    private static void WaitHandleExtensionsaddAssemblyResolve(DbSet<DomainVisitedList> a, IEnumerable<DomainVisitedList> b) => a.RemoveRange(b);
    /// <summary>
    /// Sets the category's AppId to b.
    /// </summary>
    private static void CancellationCallbackInfoCloseMethod(ApplicationCategory a, int b) => a.AppId = b;
}
