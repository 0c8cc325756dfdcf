/*
 * Static helpers for the partial OrgUsageExporter class. One group is one-line wrappers around
 * LINQ, expression-tree, reflection, JSON, logging and dispose calls. The other group is step
 * methods that take long lists of ref parameters. Every step method returns default, so its real
 * results travel back through the ref arguments, including integer codes written into a, b and c.
 * Steps build day windows, count rule records, resolve categories and query AppTitleUsage through
 * the shared staticClassApplication.ucCustomDbContextObj, while one step creates a fresh
 * CustomDbContext. One step takes a monitor lock on u and returns with it still held, recording in
 * v whether it was acquired.
 */
namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgUsageExporter
    {
        /// <summary>
        /// Step that counts matching RulesBroken records and sets a code in a that depends on db.
        /// The return value is always null; the count comes back in vk and the code in a.
        /// </summary>
        private static System.Collections.Generic.List<OrgUsageDayDto> IEnumSTORECATEGORYINSTANCEgetExists(ref int a, ref int b, ref int c, System.Exception d, ref System.Collections.Generic.List<OrgUsageDayDto> e, ref OrgUsageExporter.ash f, ref ProcessNames g, ref int h, ref int i, ref int k, ref int l, ref System.Collections.Generic.List<User> m, ref System.Collections.Generic.List<AppUserCurrentUsageDayWise> n, ref System.Collections.Generic.List<DomainVisitedList> o, ref System.Collections.Generic.List<UrlVisitedList> p, ref System.Collections.Generic.List<RulesBroken> q, ref System.Collections.Generic.List<AppTitleUsage> r, ref OrgUsageExporter.asi s, ref System.DateTime t, ref object u, ref bool v, ref object w, ref System.Linq.Expressions.ParameterExpression x, ref System.Exception y, ref System.Collections.Generic.List<SystemStateEvent> @as, ref OrgUsageExporter.asj at, ref System.Exception bg, ref int bi, ref string by, ref System.Collections.Generic.Dictionary<string, System.ValueTuple<System.DateTime, System.DateTime>> cb, ref OrgUsageExporter.ask ct, ref System.Collections.Generic.IEnumerator<System.Linq.IGrouping<string, ay<int, System.DateTime>>> cu, ref System.Linq.IGrouping<string, ay<int, System.DateTime>> cx, ref System.Exception cy, ref int db, ref OrgUsageExporter.asl dd, ref string @do, ref string dt, ref System.Collections.Generic.List<User>.Enumerator en, ref OrgUsageExporter.ExportUserScope ev, ref OrgUsageExporter.ExportUserScopeHolder ex, ref System.Collections.Generic.Dictionary<int, int> fd, ref int fg, ref int fl, ref int fn, ref int hi, ref int id, ref int @if, ref int @in, ref int ip, ref int @is, ref int ki, ref int kv, ref int lo, ref System.DateTime lv, ref System.DateTime me, ref System.Collections.Generic.Dictionary<ItemCategory, int>.Enumerator mg, ref System.Collections.Generic.KeyValuePair<ItemCategory, int> ok, ref System.Collections.Generic.Dictionary<int, int>.Enumerator on, ref OrgUsageExporter.aso @or, ref string pb, ref System.Exception pe, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler pr, ref System.Func<System.Collections.Generic.KeyValuePair<int, int>, bool> rb, ref System.Collections.Generic.List<az<string, string, int, string>> rc, ref System.Collections.Generic.List<bb<string, int, string>> re, ref System.Collections.Generic.List<bd<string, string, int, string, string>> rs, ref System.Collections.Generic.List<be<string, string, string>> sb, ref System.Collections.Generic.List<bf<string, string, string, string, int, string>> st, ref System.Nullable<System.DateTime> sw, ref System.Nullable<System.DateTime> to, ref int tp, ref System.ValueTuple<System.DateTime, System.DateTime> ts, ref int vk, ref string vm, ref System.Exception acc, ref System.Exception @add, int age)
        {
            // Runs the predicate ex.ktv.ktu over every element of q and counts the matches. An
            // empty q gives 0. A null q makes Enumerable.Count throw ArgumentNullException before
            // vk is touched.
            int agg = System.Linq.Enumerable.Count(q, new System.Func<RulesBroken, bool>(ex.ktv.ktu));
            vk = agg;
            int @and;
            // Turns db into a 0/1 flag: any non-zero db, negative values included, counts as 1.
            if (db == 0) @and = 0; else {
            @and = 1;
            }
            // Maps the flag to 90 or 92. For example, db = 0 gives 0 * 2 + 90 = 90, and db = 5
            // gives 1 * 2 + 90 = 92. Callers that branch on a must expect exactly these two
            // values.
            int aid = @and * 2 + 90;
            a = aid;
            // The list result is left as default (null); the caller reads vk and a instead.
            System.Collections.Generic.List<OrgUsageDayDto> all = default;
            return all;
        }

        /// <summary>
        /// Step whose only effect is writing 190 into a. Every other ref and value parameter is
        /// ignored, and the returned UnprodWindowReport is default.
        /// </summary>
        private static UnprodWindowReport SEPDateAsyncProcessResponse(ref int a, ref int b, ref int c, System.Exception d, ref OrgUsageExporter.asa e, ref System.TimeSpan f, ref UnprodWindowReport g, ref OrgUsageExporter.asb h, ref System.Collections.Generic.List<NewRunningApp> i, ref ProcessNames k, ref int l, ref int m, ref object n, ref bool o, ref object p, ref System.Linq.Expressions.ParameterExpression q, ref System.Collections.Generic.List<System.ValueTuple<int, int, System.DateTime, System.DateTime>> r, ref System.Collections.Generic.Dictionary<int, int> s, ref int t, ref int u, ref int v, ref int w, ref int x, ref System.Collections.Generic.List<System.ValueTuple<string, int, System.DateTime, System.DateTime>>.Enumerator y, ref System.ValueTuple<string, int, System.DateTime, System.DateTime> @as, ref System.Collections.Generic.List<System.ValueTuple<int, int, System.DateTime, System.DateTime>>.Enumerator at, ref OrgUsageExporter.asc bg, ref string bi, ref System.Exception by, int cb, System.DateTime ct, System.DateTime cu)
        {
            a = 190;
            UnprodWindowReport cx = default;
            return cx;
        }

        /// <summary>
        /// Builds a Uri from the string. A null string throws ArgumentNullException, and text that
        /// is not a valid absolute URI throws UriFormatException.
        /// </summary>
        private static System.Uri getIsFamilyOrAssemblyBraceFormat(string a) => new(a);

        /// <summary>
        /// Resolves a runtime type handle back to its Type object, as used when building expression
        /// trees by reflection.
        /// </summary>
        private static System.Type CodebaseAddMemoryPressure(System.RuntimeTypeHandle a) => System.Type.GetTypeFromHandle(a);

        /// <summary>
        /// Runs Min over a query of nullable DateTime values. With a nullable element type, an
        /// empty query gives null rather than throwing, so callers must handle a null earliest
        /// time.
        /// </summary>
        private static System.Nullable<System.DateTime> PhiAddClaim(System.Linq.IQueryable<System.Nullable<System.DateTime>> a) => System.Linq.Queryable.Min(a);

        /// <summary>
        /// Orders IpTrackingLogs by the nullable timestamp selector, newest first. The default
        /// nullable comparer ranks null below any value, so entries with a null key come last. The
        /// ordering is deferred until enumeration.
        /// </summary>
        private static System.Linq.IOrderedEnumerable<IpTrackingLogs> nameStrongNameHelpers(System.Collections.Generic.IEnumerable<IpTrackingLogs> a, System.Func<IpTrackingLogs, System.Nullable<System.DateTime>> b) => System.Linq.Enumerable.OrderByDescending(a, b);

        /// <summary>
        /// Returns the last SystemStateEvent that satisfies the predicate, or default when none
        /// match or the sequence is empty. The whole sequence is scanned.
        /// </summary>
        private static SystemStateEvent GetValueKindLookup(System.Collections.Generic.IEnumerable<SystemStateEvent> a, System.Func<SystemStateEvent, bool> b) => System.Linq.Enumerable.LastOrDefault(a, b);

        /// <summary>
        /// Joins two boolean expressions with a short-circuit AND, so the right side is evaluated
        /// only when the left is true. Both must be bool-typed or Expression.AndAlso throws.
        /// </summary>
        private static System.Linq.Expressions.BinaryExpression GetIUnknownForObjectInContextgetCanWrite(System.Linq.Expressions.Expression a, System.Linq.Expressions.Expression b) => System.Linq.Expressions.Expression.AndAlso(a, b);

        /// <summary>
        /// Disposes the given object. A null argument throws NullReferenceException here.
        /// </summary>
        private static void DisallowCodeDownloadValueFromDays(System.IDisposable a)
        {
            a.Dispose();
        }

        /// <summary>
        /// Serializes the list to JSON with the given options. Because the element type is object,
        /// each element is written using its runtime type rather than as an empty object.
        /// </summary>
        private static string SecurityContextRunDataThrowIfCancellationRequested(System.Collections.Generic.List<object> a, System.Text.Json.JsonSerializerOptions b) => System.Text.Json.JsonSerializer.Serialize(a, b);

        /// <summary>
        /// Creates a new instance of the nested helper type asp with its parameterless constructor.
        /// </summary>
        private static OrgUsageExporter.asp FormatAssemblyRunContinuationsAsynchronously() => new();

        /// <summary>
        /// Step that opens a new CustomDbContext and sets a to 109. The context is handed back
        /// through n, unlike the shared instance returned by StringToCoTaskMemAutoDoAsyncCall.
        /// Whoever holds n is responsible for it from here; the tuple result is default.
        /// </summary>
        private static System.ValueTuple<int, int> MessageDictionaryEnumeratorGetLibAttr(ref int a, ref int b, ref int c, System.Exception d, ref OrgUsageExporter.asq e, ref int f, ref int g, ref System.Collections.Generic.List<NewRunningApp> h, ref ProcessNames i, ref int k, ref int l, ref System.Collections.Generic.Dictionary<int, int> m, ref CustomDbContext n, ref object o, ref System.Linq.Expressions.ParameterExpression p, ref System.Linq.Expressions.ParameterExpression q, ref System.Exception r, ref int s, ref int t, ref int u, ref int v, ref System.Collections.Generic.List<System.ValueTuple<string, int, System.DateTime, System.DateTime>>.Enumerator w, ref System.ValueTuple<string, int, System.DateTime, System.DateTime> x, ref System.Collections.Generic.Dictionary<int, int>.Enumerator y, ref OrgUsageExporter.asr @as, ref string at, ref System.Exception bg, int bi, System.DateTime by, System.DateTime cb)
        {
            CustomDbContext ct = new();
            n = ct;
            a = 109;
            System.ValueTuple<int, int> cu = default;
            return cu;
        }

        /// <summary>
        /// Resolves a method handle to its MethodBase. This overload works without a declaring-type
        /// handle, so generic-type methods may not resolve correctly through it.
        /// </summary>
        private static System.Reflection.MethodBase getShortestDayNamesRetval(System.RuntimeMethodHandle a) => System.Reflection.MethodBase.GetMethodFromHandle(a);

        /// <summary>
        /// Step that ends the enumeration held in w and sets b to 3. It leaves a unchanged and
        /// returns a default tuple.
        /// </summary>
        private static System.ValueTuple<int, int> CrossContextDelegategetUri(ref int a, ref int b, ref int c, System.Exception d, ref OrgUsageExporter.asq e, ref int f, ref int g, ref System.Collections.Generic.List<NewRunningApp> h, ref ProcessNames i, ref int k, ref int l, ref System.Collections.Generic.Dictionary<int, int> m, ref CustomDbContext n, ref object o, ref System.Linq.Expressions.ParameterExpression p, ref System.Linq.Expressions.ParameterExpression q, ref System.Exception r, ref int s, ref int t, ref int u, ref int v, ref System.Collections.Generic.List<System.ValueTuple<string, int, System.DateTime, System.DateTime>>.Enumerator w, ref System.ValueTuple<string, int, System.DateTime, System.DateTime> x, ref System.Collections.Generic.Dictionary<int, int>.Enumerator y, ref OrgUsageExporter.asr @as, ref string at, ref System.Exception bg, int bi, System.DateTime by, System.DateTime cb)
        {
            // Disposing the list enumerator in w ends that enumeration. It must not be advanced
            // again after this call.
            w.Dispose();
            b = 3;
            System.ValueTuple<int, int> ct = default;
            return ct;
        }

        /// <summary>
        /// Projects each group of AppUserCurrentUsageDayWiseFullDetails through the given
        /// expression. The result stays an IQueryable, so the provider translates the projection
        /// and nothing runs until enumeration.
        /// </summary>
        private static System.Linq.IQueryable<bh<int, int>> HMACgetRemotingConfiguration(System.Linq.IQueryable<System.Linq.IGrouping<int, AppUserCurrentUsageDayWiseFullDetails>> a, System.Linq.Expressions.Expression<System.Func<System.Linq.IGrouping<int, AppUserCurrentUsageDayWiseFullDetails>, bh<int, int>>> b) => System.Linq.Queryable.Select(a, b);

        /// <summary>
        /// Step that reads entry o of g and sets a to 160 or 166, depending on whether the entry's
        /// name resolves to the Unproductive category. The entry is kept in p for later steps, and
        /// the list result is default.
        /// </summary>
        private static System.Collections.Generic.List<System.ValueTuple<string, int, System.DateTime, System.DateTime>> BothAnalytic(ref int a, ref int b, ref int c, System.Exception d, ref OrgUsageExporter.ass e, ref System.Collections.Generic.Dictionary<string, System.ValueTuple<int, System.DateTime, System.DateTime>> f, ref System.Collections.Generic.List<System.ValueTuple<System.DateTime, string, int>> g, ref CustomDbContext h, ref object i, ref System.Linq.Expressions.ParameterExpression k, ref System.Collections.Generic.List<bj<string, int, System.DateTime>>.Enumerator l, ref bj<string, int, System.DateTime> m, ref string n, ref int o, ref System.ValueTuple<System.DateTime, string, int> p, ref System.TimeSpan q, ref double r, ref int s, ref System.ValueTuple<int, System.DateTime, System.DateTime> t, ref System.Exception u, int v, System.DateTime w, System.DateTime x)
        {
            // The list indexer throws ArgumentOutOfRangeException when o is negative or at least
            // g.Count. The caller must keep o within range.
            System.ValueTuple<System.DateTime, string, int> y = g[o];
            p = y;
            // Computes (flag - 1) * -1 * 6 + 160, where flag is 1 for Unproductive. For example,
            // an Unproductive name gives (1 - 1) * -1 * 6 + 160 = 160, and any other category
            // gives (0 - 1) * -1 * 6 + 160 = 166.
            int @as = ((SeldeTro.Utility.CategoryManager.ResolveByCategoryPolicy(p.Item2) == ItemCategory.Unproductive ? 1 : 0) + -1) * -1 * 6 + 160;
            a = @as;
            System.Collections.Generic.List<System.ValueTuple<string, int, System.DateTime, System.DateTime>> at = default;
            return at;
        }

        /// <summary>
        /// Groups the items by their DateTime key. Groups come out in the order each key first
        /// appears, and items keep their source order inside each group.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<System.Linq.IGrouping<System.DateTime, bk<int, int, System.DateTime>>> SerializationNullKeygetFullTypeName(System.Collections.Generic.IEnumerable<bk<int, int, System.DateTime>> a, System.Func<bk<int, int, System.DateTime>, System.DateTime> b) => System.Linq.Enumerable.GroupBy(a, b);

        /// <summary>
        /// Disposes the given object, the same as DisallowCodeDownloadValueFromDays; a null
        /// argument throws NullReferenceException.
        /// </summary>
        private static void AsDayFractionReflectionEmit(System.IDisposable a)
        {
            a.Dispose();
        }

        /// <summary>
        /// Wraps a body expression and its parameters into a typed lambda from IpTrackingLogs to a
        /// nullable DateTime. Expression.Lambda throws if the body's type or the parameter count
        /// and types don't fit that delegate.
        /// </summary>
        private static System.Linq.Expressions.Expression<System.Func<IpTrackingLogs, System.Nullable<System.DateTime>>> ExpandStringUpgradeToWriterLock(System.Linq.Expressions.Expression a, System.Linq.Expressions.ParameterExpression[] b) => System.Linq.Expressions.Expression.Lambda<System.Func<IpTrackingLogs, System.Nullable<System.DateTime>>>(a, b);

        /// <summary>
        /// Step that only writes 3 into b and 32 into c. It reads none of its inputs and returns a
        /// null list.
        /// </summary>
        private static System.Collections.Generic.List<OrgUsageDayDto> SwallowUnhandledExceptionsBrowserRefresh(ref int a, ref int b, ref int c, System.Exception d, ref System.Collections.Generic.List<OrgUsageDayDto> e, ref OrgUsageExporter.ash f, ref ProcessNames g, ref int h, ref int i, ref int k, ref int l, ref System.Collections.Generic.List<User> m, ref System.Collections.Generic.List<AppUserCurrentUsageDayWise> n, ref System.Collections.Generic.List<DomainVisitedList> o, ref System.Collections.Generic.List<UrlVisitedList> p, ref System.Collections.Generic.List<RulesBroken> q, ref System.Collections.Generic.List<AppTitleUsage> r, ref OrgUsageExporter.asi s, ref System.DateTime t, ref object u, ref bool v, ref object w, ref System.Linq.Expressions.ParameterExpression x, ref System.Exception y, ref System.Collections.Generic.List<SystemStateEvent> @as, ref OrgUsageExporter.asj at, ref System.Exception bg, ref int bi, ref string by, ref System.Collections.Generic.Dictionary<string, System.ValueTuple<System.DateTime, System.DateTime>> cb, ref OrgUsageExporter.ask ct, ref System.Collections.Generic.IEnumerator<System.Linq.IGrouping<string, ay<int, System.DateTime>>> cu, ref System.Linq.IGrouping<string, ay<int, System.DateTime>> cx, ref System.Exception cy, ref int db, ref OrgUsageExporter.asl dd, ref string @do, ref string dt, ref System.Collections.Generic.List<User>.Enumerator en, ref OrgUsageExporter.ExportUserScope ev, ref OrgUsageExporter.ExportUserScopeHolder ex, ref System.Collections.Generic.Dictionary<int, int> fd, ref int fg, ref int fl, ref int fn, ref int hi, ref int id, ref int @if, ref int @in, ref int ip, ref int @is, ref int ki, ref int kv, ref int lo, ref System.DateTime lv, ref System.DateTime me, ref System.Collections.Generic.Dictionary<ItemCategory, int>.Enumerator mg, ref System.Collections.Generic.KeyValuePair<ItemCategory, int> ok, ref System.Collections.Generic.Dictionary<int, int>.Enumerator on, ref OrgUsageExporter.aso @or, ref string pb, ref System.Exception pe, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler pr, ref System.Func<System.Collections.Generic.KeyValuePair<int, int>, bool> rb, ref System.Collections.Generic.List<az<string, string, int, string>> rc, ref System.Collections.Generic.List<bb<string, int, string>> re, ref System.Collections.Generic.List<bd<string, string, int, string, string>> rs, ref System.Collections.Generic.List<be<string, string, string>> sb, ref System.Collections.Generic.List<bf<string, string, string, string, int, string>> st, ref System.Nullable<System.DateTime> sw, ref System.Nullable<System.DateTime> to, ref int tp, ref System.ValueTuple<System.DateTime, System.DateTime> ts, ref int vk, ref string vm, ref System.Exception acc, ref System.Exception @add, int age)
        {
            b = 3;
            c = 32;
            System.Collections.Generic.List<OrgUsageDayDto> agg = default;
            return agg;
        }

        /// <summary>
        /// Step that only writes 4 into b and 131 into c. The tuple result is default and a is left
        /// as it was.
        /// </summary>
        private static System.ValueTuple<int, int> setGrantedSetFromUnixTimeMilliseconds(ref int a, ref int b, ref int c, System.Exception d, ref OrgUsageExporter.asq e, ref int f, ref int g, ref System.Collections.Generic.List<NewRunningApp> h, ref ProcessNames i, ref int k, ref int l, ref System.Collections.Generic.Dictionary<int, int> m, ref CustomDbContext n, ref object o, ref System.Linq.Expressions.ParameterExpression p, ref System.Linq.Expressions.ParameterExpression q, ref System.Exception r, ref int s, ref int t, ref int u, ref int v, ref System.Collections.Generic.List<System.ValueTuple<string, int, System.DateTime, System.DateTime>>.Enumerator w, ref System.ValueTuple<string, int, System.DateTime, System.DateTime> x, ref System.Collections.Generic.Dictionary<int, int>.Enumerator y, ref OrgUsageExporter.asr @as, ref string at, ref System.Exception bg, int bi, System.DateTime by, System.DateTime cb)
        {
            b = 4;
            c = 131;
            System.ValueTuple<int, int> ct = default;
            return ct;
        }

        /// <summary>
        /// Step that copies u into v and sets a to 123 or 124 depending on t. The tuple result is
        /// default.
        /// </summary>
        private static System.ValueTuple<int, int> LPWStrReadChars(ref int a, ref int b, ref int c, System.Exception d, ref OrgUsageExporter.asq e, ref int f, ref int g, ref System.Collections.Generic.List<NewRunningApp> h, ref ProcessNames i, ref int k, ref int l, ref System.Collections.Generic.Dictionary<int, int> m, ref CustomDbContext n, ref object o, ref System.Linq.Expressions.ParameterExpression p, ref System.Linq.Expressions.ParameterExpression q, ref System.Exception r, ref int s, ref int t, ref int u, ref int v, ref System.Collections.Generic.List<System.ValueTuple<string, int, System.DateTime, System.DateTime>>.Enumerator w, ref System.ValueTuple<string, int, System.DateTime, System.DateTime> x, ref System.Collections.Generic.Dictionary<int, int>.Enumerator y, ref OrgUsageExporter.asr @as, ref string at, ref System.Exception bg, int bi, System.DateTime by, System.DateTime cb)
        {
            int ct = u;
            v = ct;
            // A positive t adds 1: t = 2 gives 1 * 1 + 123 = 124, while t = 0 or any negative t
            // gives 123.
            int cu = (t > 0 ? 1 : 0) * 1 + 123;
            a = cu;
            System.ValueTuple<int, int> cx = default;
            return cx;
        }

        /// <summary>
        /// Step that ends the grouping enumeration in cu and sets b to 4. The list result is null.
        /// </summary>
        private static System.Collections.Generic.List<OrgUsageDayDto> ContractExceptionByteTokenEncoding(ref int a, ref int b, ref int c, System.Exception d, ref System.Collections.Generic.List<OrgUsageDayDto> e, ref OrgUsageExporter.ash f, ref ProcessNames g, ref int h, ref int i, ref int k, ref int l, ref System.Collections.Generic.List<User> m, ref System.Collections.Generic.List<AppUserCurrentUsageDayWise> n, ref System.Collections.Generic.List<DomainVisitedList> o, ref System.Collections.Generic.List<UrlVisitedList> p, ref System.Collections.Generic.List<RulesBroken> q, ref System.Collections.Generic.List<AppTitleUsage> r, ref OrgUsageExporter.asi s, ref System.DateTime t, ref object u, ref bool v, ref object w, ref System.Linq.Expressions.ParameterExpression x, ref System.Exception y, ref System.Collections.Generic.List<SystemStateEvent> @as, ref OrgUsageExporter.asj at, ref System.Exception bg, ref int bi, ref string by, ref System.Collections.Generic.Dictionary<string, System.ValueTuple<System.DateTime, System.DateTime>> cb, ref OrgUsageExporter.ask ct, ref System.Collections.Generic.IEnumerator<System.Linq.IGrouping<string, ay<int, System.DateTime>>> cu, ref System.Linq.IGrouping<string, ay<int, System.DateTime>> cx, ref System.Exception cy, ref int db, ref OrgUsageExporter.asl dd, ref string @do, ref string dt, ref System.Collections.Generic.List<User>.Enumerator en, ref OrgUsageExporter.ExportUserScope ev, ref OrgUsageExporter.ExportUserScopeHolder ex, ref System.Collections.Generic.Dictionary<int, int> fd, ref int fg, ref int fl, ref int fn, ref int hi, ref int id, ref int @if, ref int @in, ref int ip, ref int @is, ref int ki, ref int kv, ref int lo, ref System.DateTime lv, ref System.DateTime me, ref System.Collections.Generic.Dictionary<ItemCategory, int>.Enumerator mg, ref System.Collections.Generic.KeyValuePair<ItemCategory, int> ok, ref System.Collections.Generic.Dictionary<int, int>.Enumerator on, ref OrgUsageExporter.aso @or, ref string pb, ref System.Exception pe, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler pr, ref System.Func<System.Collections.Generic.KeyValuePair<int, int>, bool> rb, ref System.Collections.Generic.List<az<string, string, int, string>> rc, ref System.Collections.Generic.List<bb<string, int, string>> re, ref System.Collections.Generic.List<bd<string, string, int, string, string>> rs, ref System.Collections.Generic.List<be<string, string, string>> sb, ref System.Collections.Generic.List<bf<string, string, string, string, int, string>> st, ref System.Nullable<System.DateTime> sw, ref System.Nullable<System.DateTime> to, ref int tp, ref System.ValueTuple<System.DateTime, System.DateTime> ts, ref int vk, ref string vm, ref System.Exception acc, ref System.Exception @add, int age)
        {
            // Releases the enumerator over the string-keyed groupings. A null cu throws
            // NullReferenceException here.
            cu.Dispose();
            b = 4;
            System.Collections.Generic.List<OrgUsageDayDto> agg = default;
            return agg;
        }

        /// <summary>
        /// Writes the message to the given NLog logger at Warn level.
        /// </summary>
        private static void getLCIDgetExternalProcessMgmt(NLog.Logger a, string b)
        {
            a.Warn(b);
        }

        private static System.Reflection.MethodBase SerializationEventsCacheReflectionOnlyGetType(System.RuntimeMethodHandle a) => System.Reflection.MethodBase.GetMethodFromHandle(a);

        /// <summary>
        /// Step that compares index f against e.Length and writes the outcome into a. The returned
        /// set is default, and d, g, h and i are not touched.
        /// </summary>
        private static System.Collections.Generic.HashSet<string> ResourceTypeManifestResourcesDependencyAnonymous(ref int a, ref int b, ref int c, ref System.Collections.Generic.HashSet<string> d, ref System.ValueTuple<string, string, string>[] e, ref int f, ref System.ValueTuple<string, string, string> g, ref System.ValueTuple<string, string>[] h, ref System.ValueTuple<string, string> i)
        {
            // An index still inside e gives 1 * -2 + 3 = 1, and an index at or past e.Length gives
            // 0 * -2 + 3 = 3. For example, f = 2 with e.Length = 2 gives 3. A null e throws
            // NullReferenceException.
            int k = (f < e.Length ? 1 : 0) * -2 + 3;
            a = k;
            System.Collections.Generic.HashSet<string> l = default;
            return l;
        }

        /// <summary>
        /// Step that only sets b to 3 and returns a null list.
        /// </summary>
        private static System.Collections.Generic.List<System.ValueTuple<string, int, System.DateTime, System.DateTime>> GenericAclTryGetBuffer(ref int a, ref int b, ref int c, System.Exception d, ref OrgUsageExporter.ass e, ref System.Collections.Generic.Dictionary<string, System.ValueTuple<int, System.DateTime, System.DateTime>> f, ref System.Collections.Generic.List<System.ValueTuple<System.DateTime, string, int>> g, ref CustomDbContext h, ref object i, ref System.Linq.Expressions.ParameterExpression k, ref System.Collections.Generic.List<bj<string, int, System.DateTime>>.Enumerator l, ref bj<string, int, System.DateTime> m, ref string n, ref int o, ref System.ValueTuple<System.DateTime, string, int> p, ref System.TimeSpan q, ref double r, ref int s, ref System.ValueTuple<int, System.DateTime, System.DateTime> t, ref System.Exception u, int v, System.DateTime w, System.DateTime x)
        {
            b = 3;
            System.Collections.Generic.List<System.ValueTuple<string, int, System.DateTime, System.DateTime>> y = default;
            return y;
        }

        /// <summary>
        /// Runs the OrgIpLogItem sequence to completion and copies the results into a new list, so
        /// later changes to the source don't affect it.
        /// </summary>
        private static System.Collections.Generic.List<OrgIpLogItem> NextBytesMngdNativeArrayMarshaler(System.Collections.Generic.IEnumerable<OrgIpLogItem> a) => System.Linq.Enumerable.ToList(a);

        /// <summary>
        /// Step that builds a one-day window for the current scope's date and fetches that user's
        /// website category summary for it. The window start and end come back in lv and me, the
        /// next day in t, and the summary enumerator in mg. a is set to 70.
        /// </summary>
        private static System.Collections.Generic.List<OrgUsageDayDto> setIgnoreCasegetActivator(ref int a, ref int b, ref int c, System.Exception d, ref System.Collections.Generic.List<OrgUsageDayDto> e, ref OrgUsageExporter.ash f, ref ProcessNames g, ref int h, ref int i, ref int k, ref int l, ref System.Collections.Generic.List<User> m, ref System.Collections.Generic.List<AppUserCurrentUsageDayWise> n, ref System.Collections.Generic.List<DomainVisitedList> o, ref System.Collections.Generic.List<UrlVisitedList> p, ref System.Collections.Generic.List<RulesBroken> q, ref System.Collections.Generic.List<AppTitleUsage> r, ref OrgUsageExporter.asi s, ref System.DateTime t, ref object u, ref bool v, ref object w, ref System.Linq.Expressions.ParameterExpression x, ref System.Exception y, ref System.Collections.Generic.List<SystemStateEvent> @as, ref OrgUsageExporter.asj at, ref System.Exception bg, ref int bi, ref string by, ref System.Collections.Generic.Dictionary<string, System.ValueTuple<System.DateTime, System.DateTime>> cb, ref OrgUsageExporter.ask ct, ref System.Collections.Generic.IEnumerator<System.Linq.IGrouping<string, ay<int, System.DateTime>>> cu, ref System.Linq.IGrouping<string, ay<int, System.DateTime>> cx, ref System.Exception cy, ref int db, ref OrgUsageExporter.asl dd, ref string @do, ref string dt, ref System.Collections.Generic.List<User>.Enumerator en, ref OrgUsageExporter.ExportUserScope ev, ref OrgUsageExporter.ExportUserScopeHolder ex, ref System.Collections.Generic.Dictionary<int, int> fd, ref int fg, ref int fl, ref int fn, ref int hi, ref int id, ref int @if, ref int @in, ref int ip, ref int @is, ref int ki, ref int kv, ref int lo, ref System.DateTime lv, ref System.DateTime me, ref System.Collections.Generic.Dictionary<ItemCategory, int>.Enumerator mg, ref System.Collections.Generic.KeyValuePair<ItemCategory, int> ok, ref System.Collections.Generic.Dictionary<int, int>.Enumerator on, ref OrgUsageExporter.aso @or, ref string pb, ref System.Exception pe, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler pr, ref System.Func<System.Collections.Generic.KeyValuePair<int, int>, bool> rb, ref System.Collections.Generic.List<az<string, string, int, string>> rc, ref System.Collections.Generic.List<bb<string, int, string>> re, ref System.Collections.Generic.List<bd<string, string, int, string, string>> rs, ref System.Collections.Generic.List<be<string, string, string>> sb, ref System.Collections.Generic.List<bf<string, string, string, string, int, string>> st, ref System.Nullable<System.DateTime> sw, ref System.Nullable<System.DateTime> to, ref int tp, ref System.ValueTuple<System.DateTime, System.DateTime> ts, ref int vk, ref string vm, ref System.Exception acc, ref System.Exception @add, int age)
        {
            // The window starts at the stored date value exactly as held in ex.ktv.ktn.date, with
            // no truncation of a time part.
            System.DateTime agg = ex.ktv.ktn.date;
            lv = agg;
            // t holds the start plus one day. It is kept separately because the end of the window
            // is derived from it.
            System.DateTime aid = ex.ktv.ktn.date.AddDays(1d);
            t = aid;
            // Subtracting one second makes the end inclusive without touching the next day. For
            // example, a start at midnight of day D gives me = D 23:59:59.
            System.DateTime all = t.AddSeconds(-1d);
            me = all;
            // Asks CategoryManager for the category-to-count summary of user ex.ktv.u.Id between
            // lv and me, and keeps only its enumerator. The enumerator is a struct passed back by
            // ref, so the caller continues the same iteration. Changing that dictionary while it
            // is being walked invalidates the enumerator.
            System.Collections.Generic.Dictionary<ItemCategory, int>.Enumerator @and = SeldeTro.Utility.CategoryManager.GetWebsiteCategorySummaryGlobal(ex.ktv.u.Id, lv, me).GetEnumerator();
            mg = @and;
            a = 70;
            System.Collections.Generic.List<OrgUsageDayDto> app = default;
            return app;
        }

        /// <summary>
        /// Step that locks u and loads every AppTitleUsage row whose DtTimestamp is at or after
        /// s.titleFrom into r, then sets b to 3 and c to 20. The lock is still held when the method
        /// returns, so the caller must release it and use v to know whether it was taken.
        /// </summary>
        private static System.Collections.Generic.List<OrgUsageDayDto> PreferFairnessthis(ref int a, ref int b, ref int c, System.Exception d, ref System.Collections.Generic.List<OrgUsageDayDto> e, ref OrgUsageExporter.ash f, ref ProcessNames g, ref int h, ref int i, ref int k, ref int l, ref System.Collections.Generic.List<User> m, ref System.Collections.Generic.List<AppUserCurrentUsageDayWise> n, ref System.Collections.Generic.List<DomainVisitedList> o, ref System.Collections.Generic.List<UrlVisitedList> p, ref System.Collections.Generic.List<RulesBroken> q, ref System.Collections.Generic.List<AppTitleUsage> r, ref OrgUsageExporter.asi s, ref System.DateTime t, ref object u, ref bool v, ref object w, ref System.Linq.Expressions.ParameterExpression x, ref System.Exception y, ref System.Collections.Generic.List<SystemStateEvent> @as, ref OrgUsageExporter.asj at, ref System.Exception bg, ref int bi, ref string by, ref System.Collections.Generic.Dictionary<string, System.ValueTuple<System.DateTime, System.DateTime>> cb, ref OrgUsageExporter.ask ct, ref System.Collections.Generic.IEnumerator<System.Linq.IGrouping<string, ay<int, System.DateTime>>> cu, ref System.Linq.IGrouping<string, ay<int, System.DateTime>> cx, ref System.Exception cy, ref int db, ref OrgUsageExporter.asl dd, ref string @do, ref string dt, ref System.Collections.Generic.List<User>.Enumerator en, ref OrgUsageExporter.ExportUserScope ev, ref OrgUsageExporter.ExportUserScopeHolder ex, ref System.Collections.Generic.Dictionary<int, int> fd, ref int fg, ref int fl, ref int fn, ref int hi, ref int id, ref int @if, ref int @in, ref int ip, ref int @is, ref int ki, ref int kv, ref int lo, ref System.DateTime lv, ref System.DateTime me, ref System.Collections.Generic.Dictionary<ItemCategory, int>.Enumerator mg, ref System.Collections.Generic.KeyValuePair<ItemCategory, int> ok, ref System.Collections.Generic.Dictionary<int, int>.Enumerator on, ref OrgUsageExporter.aso @or, ref string pb, ref System.Exception pe, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler pr, ref System.Func<System.Collections.Generic.KeyValuePair<int, int>, bool> rb, ref System.Collections.Generic.List<az<string, string, int, string>> rc, ref System.Collections.Generic.List<bb<string, int, string>> re, ref System.Collections.Generic.List<bd<string, string, int, string, string>> rs, ref System.Collections.Generic.List<be<string, string, string>> sb, ref System.Collections.Generic.List<bf<string, string, string, string, int, string>> st, ref System.Nullable<System.DateTime> sw, ref System.Nullable<System.DateTime> to, ref int tp, ref System.ValueTuple<System.DateTime, System.DateTime> ts, ref int vk, ref string vm, ref System.Exception acc, ref System.Exception @add, int age)
        {
            // Monitor.Enter sets v to true only once the lock is acquired. v must be false on
            // entry or Enter throws ArgumentException, and a null u throws ArgumentNullException.
            System.Threading.Monitor.Enter(u, ref v);
            // Queries go through the shared context in staticClassApplication, not a fresh one.
            // This is why the work runs under the lock on u.
            Microsoft.EntityFrameworkCore.DbSet<AppTitleUsage> app = staticClassApplication.ucCustomDbContextObj.AppTitleUsages;
            System.Type bmp = typeof(AppTitleUsage);
            // A one-character array, also stored in w, supplies the name of the lambda parameter.
            // The name only affects how the expression is displayed, not which rows match.
            char[] box = new char[1];
            object agg = box;
            w = agg;
            ((char[])w)[0] = unchecked((char)(178u ^ 198u));
            System.Linq.Expressions.ParameterExpression aid = System.Linq.Expressions.Expression.Parameter(bmp, new string(box));
            x = aid;
            // Builds x => x.DtTimestamp >= s.titleFrom by hand, using DateTime's >= operator.
            // Because s is embedded as a constant and titleFrom is read as a field, the cutoff is
            // read from s when the query is translated. ToList runs the query at once, so r is
            // fully loaded before the method returns.
            System.Collections.Generic.List<AppTitleUsage> all = System.Linq.Enumerable.ToList(System.Linq.Queryable.Where(app, System.Linq.Expressions.Expression.Lambda<System.Func<AppTitleUsage, bool>>(System.Linq.Expressions.Expression.GreaterThanOrEqual(System.Linq.Expressions.Expression.Property(x, typeof(AppTitleUsage).GetMethod("get_DtTimestamp", new System.Type[] {
            })), System.Linq.Expressions.Expression.Field(System.Linq.Expressions.Expression.Constant(s, typeof(OrgUsageExporter.asi)), typeof(OrgUsageExporter.asi).GetField("titleFrom")), false, typeof(System.DateTime).GetMethod("op_GreaterThanOrEqual", new System.Type[] {
            typeof(System.DateTime),
            typeof(System.DateTime)
            })), new System.Linq.Expressions.ParameterExpression[] {
            x
            })));
            // r receives the freshly loaded list, replacing whatever list the caller passed in.
            r = all;
            b = 3;
            c = 20;
            // As with the other steps, the returned list is null; the loaded rows are available
            // only through r.
            System.Collections.Generic.List<OrgUsageDayDto> @and = default;
            return @and;
        }

        /// <summary>
        /// Returns the shared application-wide context rather than creating one. Every caller of
        /// this helper works on that single instance.
        /// </summary>
        private static CustomDbContext StringToCoTaskMemAutoDoAsyncCall() => staticClassApplication.ucCustomDbContextObj;

        /// <summary>
        /// Builds a set from the integers, dropping duplicates. For example, 3, 3, 7 becomes a set
        /// of two items.
        /// </summary>
        private static System.Collections.Generic.HashSet<int> RuntimeLimitRuntimeClass(System.Collections.Generic.IEnumerable<int> a) => new(a);

        /// <summary>
        /// Creates a brand-new CustomDbContext, independent of the shared instance from
        /// StringToCoTaskMemAutoDoAsyncCall.
        /// </summary>
        private static CustomDbContext PerMilleSymbolGetFieldOffset() => new();

        /// <summary>
        /// Builds a dictionary from the projected pairs using the given key and value selectors.
        /// Two items with the same key make ToDictionary throw ArgumentException, so keys must be
        /// unique.
        /// </summary>
        private static System.Collections.Generic.Dictionary<int, int> InputEncodinggetMaxSupportedDateTime(System.Collections.Generic.IEnumerable<bh<int, int>> a, System.Func<bh<int, int>, int> b, System.Func<bh<int, int>, int> c) => System.Linq.Enumerable.ToDictionary(a, b, c);

        /// <summary>
        /// Returns the running-apps list held in staticClassApplication.liRunApps.
        /// </summary>
        private static System.Collections.Generic.List<NewRunningApp> PersistEnterpriseServicesHelper() => staticClassApplication.liRunApps;
    }
}
