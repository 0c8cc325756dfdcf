/*
 * Holds single steps of state-driven loops used while exporting organisation usage, plus thin
 * wrappers around BCL and LINQ calls. Each step method receives the loop's locals by ref, does one
 * check or calculation, writes the next step number into state, resumeState or exitState, and
 * returns default so the caller keeps control. Among the step methods, only userPathTimeSpan
 * returns a real value. All shared state lives in the ref parameters, so a caller must pass the
 * same variables to every step of one run; a copy would lose enumerator positions and partial
 * totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgUsageExporter
    {
        /// <summary>
        /// Loop-head step for the per-user walk. It moves userEnumerator forward once and sets
        /// state to 52 when a user is current or 95 once the list is exhausted. Every other
        /// parameter is passed through untouched.
        /// </summary>
        static List<OrgUsageDayDto> OriginalIssuerLPStruct(
    ref int state,
    ref int resumeState,
    ref int exitState,
    Exception pendingError,
    ref List<OrgUsageDayDto> result,
    ref ash scope1,
    ref ProcessNames processName,
    ref int value1,
    ref int value2,
    ref int value3,
    ref int value4,
    ref List<User> users,
    ref List<AppUserCurrentUsageDayWise> usageDays,
    ref List<DomainVisitedList> domains,
    ref List<UrlVisitedList> urls,
    ref List<RulesBroken> rulesBroken,
    ref List<AppTitleUsage> titleUsages,
    ref asi scope2,
    ref DateTime day,
    ref object lock1,
    ref bool lockTaken,
    ref object lock2,
    ref System.Linq.Expressions.ParameterExpression parameter,
    ref Exception error1,
    ref List<SystemStateEvent> stateEvents,
    ref asj scope3,
    ref Exception error2,
    ref int userId,
    ref string text1,
    ref Dictionary<string, (DateTime first, DateTime last)> firstLastByName,
    ref ask scope4,
    ref IEnumerator<IGrouping<string, ay<int, DateTime>>> groupEnumerator,
    ref IGrouping<string, ay<int, DateTime>> group,
    ref Exception error3,
    ref int value5,
    ref asl scope5,
    ref string text2,
    ref string text3,
    ref List<User>.Enumerator userEnumerator,
    ref ExportUserScope scope6,
    ref ExportUserScopeHolder userScope,
    ref Dictionary<int, int> countsById,
    ref int value6,
    ref int value7,
    ref int value8,
    ref int value9,
    ref int value10,
    ref int value11,
    ref int value12,
    ref int value13,
    ref int value14,
    ref int value15,
    ref int value16,
    ref int value17,
    ref DateTime periodStart,
    ref DateTime periodEnd,
    ref Dictionary<ItemCategory, int>.Enumerator categoryEnumerator,
    ref KeyValuePair<ItemCategory, int> categoryEntry,
    ref Dictionary<int, int>.Enumerator countEnumerator,
    ref aso scope7,
    ref string text4,
    ref Exception error4,
    ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler message,
    ref Func<KeyValuePair<int, int>, bool> countFilter,
    ref List<az<string, string, int, string>> rows1,
    ref List<bb<string, int, string>> rows2,
    ref List<bd<string, string, int, string, string>> rows3,
    ref List<be<string, string, string>> rows4,
    ref List<bf<string, string, string, string, int, string>> rows5,
    ref DateTime? firstSeen,
    ref DateTime? lastSeen,
    ref int value18,
    ref (DateTime first, DateTime last) range,
    ref int value19,
    ref string text5,
    ref Exception error5,
    ref Exception error6, int depth)
        {
            // List<User>.Enumerator is a struct, so it must arrive by ref for MoveNext to advance
            // the caller's copy. Passed by value, every call would start from the same position.
            // MoveNext throws InvalidOperationException if the list was changed after the
            // enumerator was created.
            switch (userEnumerator.MoveNext() ? 1 : 0)
            {
                case 1:
                    int found = 52;
                    state = found;
                    return default;
                default:
                    int finished = 95;
                    state = finished;
                    return default;
            }
        }

        /// <summary>
        /// ToDictionary throws ArgumentException if keySelector yields the same key for two groups,
        /// and ArgumentNullException for a null key.
        /// </summary>
        static Dictionary<string, OrgUsageDayDto> ComCompatibleVersionAttributeFormatNoVersion(IEnumerable<IGrouping<string, OrgUsageDayDto>> groups, Func<IGrouping<string, OrgUsageDayDto>, string> keySelector, Func<IGrouping<string, OrgUsageDayDto>, OrgUsageDayDto> valueSelector) => groups.ToDictionary(keySelector, valueSelector);
        /// <summary>
        /// Branch step that compares the Id reached through userScope.ktv.u with userId. A match
        /// sets state to 91 and any other value sets 92. A null anywhere along that chain throws
        /// NullReferenceException before any state is written.
        /// </summary>
        static List<OrgUsageDayDto> FieldOffsetAttributeIdentityNotMappedException(
    ref int state,
    ref int resumeState,
    ref int exitState,
    Exception pendingError,
    ref List<OrgUsageDayDto> result,
    ref ash scope1,
    ref ProcessNames processName,
    ref int value1,
    ref int value2,
    ref int value3,
    ref int value4,
    ref List<User> users,
    ref List<AppUserCurrentUsageDayWise> usageDays,
    ref List<DomainVisitedList> domains,
    ref List<UrlVisitedList> urls,
    ref List<RulesBroken> rulesBroken,
    ref List<AppTitleUsage> titleUsages,
    ref asi scope2,
    ref DateTime day,
    ref object lock1,
    ref bool lockTaken,
    ref object lock2,
    ref System.Linq.Expressions.ParameterExpression parameter,
    ref Exception error1,
    ref List<SystemStateEvent> stateEvents,
    ref asj scope3,
    ref Exception error2,
    ref int userId,
    ref string text1,
    ref Dictionary<string, (DateTime first, DateTime last)> firstLastByName,
    ref ask scope4,
    ref IEnumerator<IGrouping<string, ay<int, DateTime>>> groupEnumerator,
    ref IGrouping<string, ay<int, DateTime>> group,
    ref Exception error3,
    ref int value5,
    ref asl scope5,
    ref string text2,
    ref string text3,
    ref List<User>.Enumerator userEnumerator,
    ref ExportUserScope scope6,
    ref ExportUserScopeHolder userScope,
    ref Dictionary<int, int> countsById,
    ref int value6,
    ref int value7,
    ref int value8,
    ref int value9,
    ref int value10,
    ref int value11,
    ref int value12,
    ref int value13,
    ref int value14,
    ref int value15,
    ref int value16,
    ref int value17,
    ref DateTime periodStart,
    ref DateTime periodEnd,
    ref Dictionary<ItemCategory, int>.Enumerator categoryEnumerator,
    ref KeyValuePair<ItemCategory, int> categoryEntry,
    ref Dictionary<int, int>.Enumerator countEnumerator,
    ref aso scope7,
    ref string text4,
    ref Exception error4,
    ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler message,
    ref Func<KeyValuePair<int, int>, bool> countFilter,
    ref List<az<string, string, int, string>> rows1,
    ref List<bb<string, int, string>> rows2,
    ref List<bd<string, string, int, string, string>> rows3,
    ref List<be<string, string, string>> rows4,
    ref List<bf<string, string, string, string, int, string>> rows5,
    ref DateTime? firstSeen,
    ref DateTime? lastSeen,
    ref int value18,
    ref (DateTime first, DateTime last) range,
    ref int value19,
    ref string text5,
    ref Exception error5,
    ref Exception error6,
    int depth)
        {
            switch (userScope.ktv.u.Id == userId ? 1 : 0)
            {
                case 0:
                    int otherUser = 92;
                    state = otherUser;
                    return default;
                default:
                    int sameUser = 91;
                    state = sameUser;
                    return default;
            }
        }
        /// <summary>
        /// The days value may be fractional or negative; a result outside the DateTime range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        static DateTime ReleaseSharedStringMakerPermissionSetTriple(ref DateTime date, double days) => date.AddDays(days);
        /// <summary>
        /// Computes how many seconds one sample may be credited with: its own sec, capped at the
        /// time until the next sample and floored at zero. It requires index + 1 &lt;
        /// samples.Count, otherwise the indexer throws. Results go back through gap, gapSeconds and
        /// seconds for the following step.
        /// </summary>
        static List<(string processName, int sec, DateTime first, DateTime last)> EnableCountOEMCodePage(
    ref int state,
    ref int resumeState,
    ref int exitState,
    Exception pendingError,
    ref ass scope,
    ref Dictionary<string, (int sec, DateTime first, DateTime last)> totals,
    ref List<(DateTime ts, string proc, int sec)> samples,
    ref CustomDbContext dbContext,
    ref object lockObject,
    ref System.Linq.Expressions.ParameterExpression parameter,
    ref List<bj<string, int, DateTime>>.Enumerator rowEnumerator,
    ref bj<string, int, DateTime> row,
    ref string processText,
    ref int index,
    ref (DateTime ts, string proc, int sec) sample,
    ref TimeSpan gap,
    ref double gapSeconds,
    ref int seconds,
    ref (int sec, DateTime first, DateTime last) total,
    ref Exception error,
    int value,
    DateTime rangeStart,
    DateTime rangeEnd)
        {
            // The gap is measured from sample's timestamp to the timestamp of the list entry after
            // index, so samples are expected in time order.
            gap = samples[index + 1].ts - sample.ts;
            gapSeconds = gap.TotalSeconds;
            // With sec 30 and a gap of 12.7 s, Min gives 12.7 and the cast truncates it to 12.
            // With sec 10 and a gap of 60 s the result is 10. A negative gap of -5 s is raised to
            // 0 by Max.
            seconds = (int)Math.Max(0d, Math.Min(sample.sec, gapSeconds));

            // A positive credit sets state to 163; zero sets 166, so empty or out-of-order samples
            // go down the skip branch.
            switch ((seconds > 0 ? 1 : 0))
            {
                case 1:
                    int counted = 163;
                    state = counted;
                    return default;
                default:
                    int skipped = 166;
                    state = skipped;
                    return default;
            }
        }

        /// <summary>
        /// Final arithmetic step for an unproductive-time report. It clamps unprodSeconds into the
        /// range 0..ActiveSec, derives a whole-number percentage, and writes the next state from
        /// the percentage. Both results are stored on report, which the caller still holds by ref.
        /// </summary>
        static UnprodWindowReport LdstrGetUserStoreForApplication(
    ref int state,
    ref int resumeState,
    ref int exitState,
    Exception pendingError,
    ref asa scope1,
    ref TimeSpan window,
    ref UnprodWindowReport report,
    ref asb scope2,
    ref List<NewRunningApp> runningApps,
    ref ProcessNames processName,
    ref int value1,
    ref int value2,
    ref object lock1,
    ref bool lockTaken,
    ref object lock2,
    ref System.Linq.Expressions.ParameterExpression parameter,
    ref List<(int id, int sec, DateTime first, DateTime last)> usageById,
    ref Dictionary<int, int> countsById,
    ref int value3,
    ref int value4,
    ref int value5,
    ref int value6,
    ref int unprodSeconds,
    ref List<(string processName, int sec, DateTime first, DateTime last)>.Enumerator processEnumerator,
    ref (string processName, int sec, DateTime first, DateTime last) processEntry,
    ref List<(int id, int sec, DateTime first, DateTime last)>.Enumerator idEnumerator,
    ref asc scope3,
    ref string text,
    ref Exception error,
    int value,
    DateTime rangeStart,
    DateTime rangeEnd)
        {
            // ActiveSec 3600 with unprodSeconds 5000 stores 3600, and -20 stores 0. When ActiveSec
            // is 0 or negative, Min and Max together always give 0.
            report.UnprodSec = Math.Max(0, Math.Min(unprodSeconds, report.ActiveSec));
            // 900 of 3600 gives 25. Math.Round uses banker's rounding, so 12.5 becomes 12 and 13.5
            // becomes 14. The ActiveSec check keeps the division from running on zero.
            report.Pct = report.ActiveSec > 0
                ? (int)Math.Round(report.UnprodSec * 100.0 / report.ActiveSec)
                : 0;
            // This evaluates to 204 when Pct exceeds 100 and to 205 otherwise.
            state = (report.Pct > 100 ? 1 : 0) * -1 * 1 + 205;
            return default;
        }
        /// <summary>
        /// Whitespace-only text counts as present here, unlike the IsNullOrWhiteSpace wrapper
        /// further down.
        /// </summary>
        static bool getEventTagSectionFullName(string value) => string.IsNullOrEmpty(value);

        /// <summary>
        /// Builds a &gt;= node for an expression tree. liftToNull controls whether a comparison of
        /// nullable operands yields bool? instead of bool, and method, when not null, supplies the
        /// operator implementation.
        /// </summary>
        static System.Linq.Expressions.BinaryExpression BestFitMaskgetLastWriteTimeUtc(System.Linq.Expressions.Expression left, System.Linq.Expressions.Expression right, bool liftToNull, System.Reflection.MethodInfo method) => System.Linq.Expressions.Expression.GreaterThanOrEqual(left, right, liftToNull, method);
        /// <summary>
        /// Kind tells whether the value is Utc, Local or Unspecified; callers can use it before
        /// deciding on a conversion.
        /// </summary>
        static DateTimeKind SafeDirectoriesEnumCategories(ref DateTime date) => date.Kind;
        /// <summary>
        /// Loop-condition step over the pairs array. It sets state to 4 while index is in range and
        /// 6 once every pair has been visited. An empty array goes straight to 6. names, triples,
        /// triple and pair are only carried through.
        /// </summary>
        static HashSet<string> getUserApplicationTrustsNodeEnumerator(
    ref int state,
    ref int resumeState,
    ref int exitState,
    ref HashSet<string> names,
    ref (string, string, string)[] triples,
    ref int index,
    ref (string, string, string) triple,
    ref (string, string)[] pairs,
    ref (string, string) pair)
        {
            switch ((index < pairs.Length ? 1 : 0))
            {
                case 1:
                    int more = 4;
                    state = more;
                    return default;
                default:
                    int done = 6;
                    state = done;
                    return default;
            }
        }
        /// <summary>
        /// Take is deferred and yields at most count items, fewer for a shorter source, and none
        /// when count is zero or negative.
        /// </summary>
        static IEnumerable<IpTrackingLogs> setAsIGetCommandLineArgs(IEnumerable<IpTrackingLogs> logs, int count) => logs.Take(count);
        /// <summary>
        /// Starts enumeration of countsById and sets state to 132. The enumerator is written to a
        /// ref so later steps advance the same position. Adding to or removing from the dictionary
        /// before that walk ends makes the next MoveNext throw.
        /// </summary>
        static (int, int) RemoveOnLogSwitchLevelKeywords(
    ref int state,
    ref int resumeState,
    ref int exitState,
    Exception pendingError,
    ref asq scope1,
    ref int value1,
    ref int value2,
    ref List<NewRunningApp> runningApps,
    ref ProcessNames processName,
    ref int value3,
    ref int value4,
    ref Dictionary<int, int> countsById,
    ref CustomDbContext dbContext,
    ref object lockObject,
    ref System.Linq.Expressions.ParameterExpression parameter1,
    ref System.Linq.Expressions.ParameterExpression parameter2,
    ref Exception error1,
    ref int value5,
    ref int value6,
    ref int value7,
    ref int value8,
    ref List<(string processName, int sec, DateTime first, DateTime last)>.Enumerator processEnumerator,
    ref (string processName, int sec, DateTime first, DateTime last) processEntry,
    ref Dictionary<int, int>.Enumerator countEnumerator,
    ref asr scope2,
    ref string text,
    ref Exception error2,
    int value,
    DateTime rangeStart,
    DateTime rangeEnd)
        {
            countEnumerator = countsById.GetEnumerator();
            state = 132;
            return default;
        }
        /// <summary>
        /// Accumulates amount into the caller's total, then clears resumeState. Totals of 40 and 25
        /// become 65. The remaining parameters are left as they are.
        /// </summary>
        static void GetDateTimeArrayInvalidHebrewNumber(
    ref int state,
    ref int resumeState,
    ref int exitState,
    ItemCategory category,
    ref int total,
    int amount,
    ref int value1,
    ref int value2)
        {
            total += amount;
            resumeState = 0;
        }
        /// <summary>
        /// Ticks are 100-nanosecond units, so one second is 10,000,000.
        /// </summary>
        static long OffsetGetAccessRules(ref TimeSpan timespan) => timespan.Ticks;

        /// <summary>
        /// Turns the per-process totals dictionary into a list, one tuple per key, and clears
        /// resumeState. An empty dictionary yields an empty list. The order follows dictionary
        /// enumeration, so callers needing a sorted list must sort it themselves.
        /// </summary>
        static List<(string processName, int sec, DateTime first, DateTime last)> userPathTimeSpan(
    ref int state,
    ref int resumeState,
    ref int exitState,
    Exception pendingError,
    ref ass scope,
    ref Dictionary<string, (int sec, DateTime first, DateTime last)> totals,
    ref List<(DateTime ts, string proc, int sec)> samples,
    ref CustomDbContext dbContext,
    ref object lockObject,
    ref System.Linq.Expressions.ParameterExpression parameter,
    ref List<bj<string, int, DateTime>>.Enumerator rowEnumerator,
    ref bj<string, int, DateTime> row,
    ref string processText,
    ref int index,
    ref (DateTime ts, string proc, int sec) sample,
    ref TimeSpan gap,
    ref double gapSeconds,
    ref int seconds,
    ref (int sec, DateTime first, DateTime last) total, ref Exception error, int value, DateTime rangeStart, DateTime rangeEnd)
        {
            // The element names processName, sec, first and last come from the declared list type,
            // because the lambda builds an unnamed tuple.
            List<(string processName, int sec, DateTime first, DateTime last)> result
                = totals.Select(entry => (entry.Key, entry.Value.sec, entry.Value.first, entry.Value.last)).ToList();
            resumeState = 0;
            return result;
        }
        static Func<IpTrackingLogs, DateTime?> getAsyncResultControlThread() => ExportLambdaCache.kpb;
        /// <summary>
        /// Turns a runtime type handle back into its Type object.
        /// </summary>
        static Type IFormattableCast(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

        /// <summary>
        /// Builds a property-access node from the property's accessor MethodInfo instead of from a
        /// PropertyInfo.
        /// </summary>
        static System.Linq.Expressions.MemberExpression CompoundAceTypeIsDiscretionaryAclCanonical(System.Linq.Expressions.Expression instance, System.Reflection.MethodInfo propertyAccessor) => System.Linq.Expressions.Expression.Property(instance, propertyAccessor);
        /// <summary>
        /// Exit step for the per-user walk. It sets resumeState to 3 and exitState to 14 and
        /// returns default. state is not written here, so the caller's dispatch decides what runs
        /// next from those two values.
        /// </summary>
        static List<OrgUsageDayDto> MessageEndTail(
    ref int state,
    ref int resumeState,
    ref int exitState,
    Exception pendingError,
    ref List<OrgUsageDayDto> result,
    ref ash scope1,
    ref ProcessNames processName,
    ref int value1,
    ref int value2,
    ref int value3,
    ref int value4,
    ref List<User> users,
    ref List<AppUserCurrentUsageDayWise> usageDays,
    ref List<DomainVisitedList> domains,
    ref List<UrlVisitedList> urls,
    ref List<RulesBroken> rulesBroken,
    ref List<AppTitleUsage> titleUsages,
    ref asi scope2,
    ref DateTime day,
    ref object lock1,
    ref bool lockTaken,
    ref object lock2,
    ref System.Linq.Expressions.ParameterExpression parameter,
    ref Exception error1,
    ref List<SystemStateEvent> stateEvents,
    ref asj scope3,
    ref Exception error2,
    ref int userId,
    ref string text1,
    ref Dictionary<string, (DateTime first, DateTime last)> firstLastByName,
    ref ask scope4,
    ref IEnumerator<IGrouping<string, ay<int, DateTime>>> groupEnumerator,
    ref IGrouping<string, ay<int, DateTime>> group,
    ref Exception error3,
    ref int value5,
    ref asl scope5,
    ref string text2,
    ref string text3,
    ref List<User>.Enumerator userEnumerator,
    ref ExportUserScope scope6,
    ref ExportUserScopeHolder userScope,
    ref Dictionary<int, int> countsById,
    ref int value6,
    ref int value7,
    ref int value8,
    ref int value9,
    ref int value10,
    ref int value11,
    ref int value12,
    ref int value13,
    ref int value14,
    ref int value15,
    ref int value16,
    ref int value17,
    ref DateTime periodStart,
    ref DateTime periodEnd,
    ref Dictionary<ItemCategory, int>.Enumerator categoryEnumerator,
    ref KeyValuePair<ItemCategory, int> categoryEntry,
    ref Dictionary<int, int>.Enumerator countEnumerator,
    ref aso scope7,
    ref string text4,
    ref Exception error4,
    ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler message,
    ref Func<KeyValuePair<int, int>, bool> countFilter,
    ref List<az<string, string, int, string>> rows1,
    ref List<bb<string, int, string>> rows2,
    ref List<bd<string, string, int, string, string>> rows3,
    ref List<be<string, string, string>> rows4,
    ref List<bf<string, string, string, string, int, string>> rows5,
    ref DateTime? firstSeen,
    ref DateTime? lastSeen,
    ref int value18,
    ref (DateTime first, DateTime last) range,
    ref int value19,
    ref string text5,
    ref Exception error5,
    ref Exception error6,
    int depth)
        {
            resumeState = 3;
            exitState = 14;
            return default;
        }
        /// <summary>
        /// Enumerable.Sum over int is checked, so a total past int.MaxValue throws
        /// OverflowException. An empty sequence gives 0.
        /// </summary>
        static int WaitAsyncArgument(IEnumerable<KeyValuePair<int, int>> entries, Func<KeyValuePair<int, int>, int> selector) => entries.Sum(selector);

        /// <summary>
        /// GroupBy is deferred; keys are compared with the default string comparer, so case
        /// matters, and a null key forms its own group.
        /// </summary>
        static IEnumerable<IGrouping<string, OrgUsageDayDto>> NetworkShortcutsSafeLsaLogonProcessHandle(IEnumerable<OrgUsageDayDto> days, Func<OrgUsageDayDto, string> keySelector) => days.GroupBy(keySelector);
        static List<User> InvalidOperationEnumNotStartedopGreaterThanOrEqual() => staticClassApplication.liUsers;
        /// <summary>
        /// Formatting uses the current culture, and an invalid format string throws
        /// FormatException.
        /// </summary>
        static string IObservableUserClaims(ref DateTime date, string format) => date.ToString(format);
        /// <summary>
        /// On a miss TryGetValue still assigns value, setting it to 0, so the caller's variable is
        /// overwritten either way.
        /// </summary>
        static bool GCHandleCookieTableFormatJapaneseFirstYearAsANumber(Dictionary<int, int> counts, int key, ref int value) => counts.TryGetValue(key, out value);

        static Func<KeyValuePair<int, int>, int> DefinitionIdentitySoapOptions() => ExportLambdaCache.kpo;

        static Func<IGrouping<string, OrgUsageDayDto>, OrgUsageDayDto> IsFromThisProcessIsSubsetOfPathDiscovery() => ExportLambdaCache.kpa;
        /// <summary>
        /// Rejects null, empty and whitespace-only text.
        /// </summary>
        static bool getResolvedAssemblyFilesStringSection(string value) => string.IsNullOrWhiteSpace(value);
        static Func<NewRunningApp, int> LeftCtrlPressedUseSpacesInMonthNames() => ExportLambdaCache.kpq;

        /// <summary>
        /// Each of these parameterless forwarders does nothing but call one other method with no
        /// arguments.
        /// </summary>
        static void PoprefpopipopiWin() => SystemAclDefaultedgetSchemaVersion();
        static void ResetConnectAccessWaitHandleExtensions() => startIndexConcurrentSetItem();
        static void PostconditionDiscretionaryAclUntrusted() => JapaneseLunisolarCalendarsetAbbreviatedMonthGenitiveNames();
        static void GetTypesetResponseXmlNamespace() => GetCreationTimeUtcHaveMinute();
        static void BitArrayIContributeServerContextSink() => GetRaiseMethodEnumCustomAttributes();

        static void AccessViolationExceptionCOMServerEntryFieldId() => getLoaderOptimizationgetPrivateBinPathProbe();

        static void ResourceFallbackCultureSetActorAsReferenceWhenCopyingClaimsIdentity() => ThreadHelperUnpinned();
        static void GetDeclaredNestedTypeEnumerateQueuedWorkItemsd() => DefinePInvokeMethodgetUnderlyingSystemType();

        static void ManifestEnvelopeStaticIndexRangePartitioner() => getQuotaDeleteDirectory();



        static void ExecutionContextSwitcherBaseType() => RemoveAccessProviderName();
        static HashSet<string> coreNewLineFOleAutomation() => BuildSyntheticExe();

        /// <summary>
        /// With this comparer, "abc" and "ABC" are treated as the same name.
        /// </summary>
        static StringComparer IFormatterConvertergetScheme() => StringComparer.OrdinalIgnoreCase;
        /// <summary>
        /// The set uses the given comparer for both hashing and equality, so duplicate detection
        /// follows its rules.
        /// </summary>
        static HashSet<string> getManagedThreadIdINVOKEFUNC(IEqualityComparer<string> comparer) => new HashSet<string>(comparer);
        static string UnspecifiedTypeSizegetOaepSHA(ref ProcessNames a) => a.ToString();

        /// <summary>
        /// Add returns false and leaves the set unchanged when an equal name, under the set's
        /// comparer, is already present; callers can use this result to skip repeats.
        /// </summary>
        static bool SequencePointCountInteractiveSid(HashSet<string> names, string name) => names.Add(name);

        /// <summary>
        /// Name and seconds pair. name starts as an empty string, so it is null only if set to null
        /// explicitly, and sec starts at 0.
        /// </summary>
        public class Item
        {
            public string name { get; set; } = "";
            public int sec { get; set; }
        }
    }
}
