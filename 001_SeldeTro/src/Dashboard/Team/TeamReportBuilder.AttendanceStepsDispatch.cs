/*
 * Gathers the small static helpers that TeamReportBuilder uses to build a team attendance report,
 * along with a table of function pointers to report-building methods. InitializeDispatchTable
 * fills HaveSecondgetRole with 29 raw addresses, and each entry can only be called correctly
 * through the exact signature it was stored with. The five methods with long ref parameter lists
 * are written as states of a step sequence. Each one reads and writes shared locals passed by
 * reference, stores the number of the next state in nextState, and returns default. The remaining
 * one-liners wrap LINQ, collection, string, date and property operations on usage rows, accounts
 * and report objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team
{
    public static partial class TeamReportBuilder
    {
        /// <summary>
        /// Allocates a new 29-slot array on each call, replacing any earlier table, and stores
        /// every method's address as a plain nint. That nint carries no signature, so the cast on
        /// each line is the only record of how its slot must be invoked. For example, slot 7 must
        /// be called as delegate*&lt;TeamReportResult, string, void&gt; to match SetFromDate, and
        /// calling it through any other pointer type is undefined behaviour. Slots are positional,
        /// so inserting or reordering a line here shifts every later index. Taking method addresses
        /// with &amp; is what requires the unsafe modifier.
        /// </summary>
        private static unsafe void InitializeDispatchTable()
        {
            HaveSecondgetRole = new nint[29];
            HaveSecondgetRole[0] = (nint)(delegate*<afx>)(&RequestedExecutionLevelUIAccessGetApplicationComponentManifest);
            HaveSecondgetRole[1] = (nint)(delegate*<List<OrgUsageRow>>)(&DynamicBaseCallerMemberNameAttribute);
            HaveSecondgetRole[2] = (nint)(delegate*<afx, HashSet<string>>)(&DYNdGetTypeInfoInstance);
            HaveSecondgetRole[3] = (nint)(delegate*<object, nint, Func<OrgUsageRow, bool>>)(&LoggingLevelsXmlSyntaxException);
            HaveSecondgetRole[4] = (nint)(delegate*<IEnumerable<OrgUsageRow>, Func<OrgUsageRow, bool>, IEnumerable<OrgUsageRow>>)(&VersionAddedsetEndInvokeCalled);
            HaveSecondgetRole[5] = (nint)(delegate*<IEnumerable<OrgUsageRow>, List<OrgUsageRow>>)(&IncreaseBasePrioritysetCertFile);
            // Slot 6 points at CreateResult and slot 7 at SetFromDate, both defined below; slot 20
            // further down points at CountStrings.
            HaveSecondgetRole[6] = (nint)(delegate*<TeamReportResult>)(&CreateResult);
            HaveSecondgetRole[7] = (nint)(delegate*<TeamReportResult, string, void>)(&SetFromDate);
            HaveSecondgetRole[8] = (nint)(delegate*<TeamReportResult, string, void>)(&CreateComInstanceFromOpenSubKey);
            HaveSecondgetRole[9] = (nint)(delegate*<TeamReportResult, string, void>)(&NotEscapedISTOREENUMASSEMBLIESFLAGS);
            HaveSecondgetRole[10] = (nint)(delegate*<List<OrgUsageRow>, int>)(&TargetTypeTokenSafeBuffer);
            HaveSecondgetRole[11] = (nint)(delegate*<TeamReportResult, int, void>)(&EnumApplicationPrivateFilesCRYPTOIDINFO);
            HaveSecondgetRole[12] = (nint)(delegate*<Func<OrgUsageRow, string>>)(&GetRowKeySelector4);
            HaveSecondgetRole[13] = (nint)(delegate*<TeamLambdaCache>)(&getMaximumAgeResetAbort);
            HaveSecondgetRole[14] = (nint)(delegate*<object, nint, Func<OrgUsageRow, string>>)(&GetNumberOfFramesGetLineNumber);
            HaveSecondgetRole[15] = (nint)(delegate*<IEnumerable<OrgUsageRow>, Func<OrgUsageRow, string>, IEnumerable<string>>)(&EventLevelPathTooLongException);
            HaveSecondgetRole[16] = (nint)(delegate*<Func<string, bool>>)(&ContinueWhenAllIsJITOptimizerDisabled);
            HaveSecondgetRole[17] = (nint)(delegate*<object, nint, Func<string, bool>>)(&SetMinThreadsBinderState);
            HaveSecondgetRole[18] = (nint)(delegate*<IEnumerable<string>, Func<string, bool>, IEnumerable<string>>)(&SoapFaultRequires);
            HaveSecondgetRole[19] = (nint)(delegate*<IEnumerable<string>, IEnumerable<string>>)(&getOpenCurrentUser);
            HaveSecondgetRole[20] = (nint)(delegate*<IEnumerable<string>, int>)(&CountStrings);
            HaveSecondgetRole[21] = (nint)(delegate*<TeamReportResult, int, void>)(&ObjectUserDeserialize);
            HaveSecondgetRole[22] = (nint)(delegate*<Func<OrgUsageRow, string>>)(&CaselessMatchingCRMkeysNoFault);
            HaveSecondgetRole[23] = (nint)(delegate*<Func<string, bool>>)(&ThrowOnUnmappableCharUseAsmSByteTypeInfo);
            HaveSecondgetRole[24] = (nint)(delegate*<TeamReportResult, int, void>)(&SymLanguageTypeRegisteredChannelList);
            HaveSecondgetRole[25] = (nint)(delegate*<List<OrgUsageRow>, TeamReportResult, void>)(&TKINDINTERFACEBinaryObjectString);
            HaveSecondgetRole[26] = (nint)(delegate*<List<OrgUsageRow>, TeamReportResult, void>)(&ArgumentInvalidTypeGetUrlsForUri);
            HaveSecondgetRole[27] = (nint)(delegate*<List<OrgUsageRow>, TeamReportResult, Dictionary<string, AttendanceAccount>, string, string, void>)(&setServerIdentityObjectReleaseTypeAttr);
            HaveSecondgetRole[28] = (nint)(delegate*<List<OrgUsageRow>, string, string, TeamReportResult, void>)(&IIDICMSGetFault);
        }

        /// <summary>
        /// Keeps the first occurrence of each string in encounter order, using default
        /// case-sensitive equality, so "Ann" and "ann" both survive. Nothing is evaluated until the
        /// result is enumerated.
        /// </summary>
        private static IEnumerable<string> DistinctStrings(IEnumerable<string> items) => items.Distinct();

        private static void SetPerson(AttendanceVm vm, string value) => vm.Person = value;

        private static void SetTrends(TeamReportResult result, List<TrendVm> trends) => result.Trends = trends;

        /// <summary>
        /// Writes the same DailyHrsMet property as SetDailyHoursMet.
        /// </summary>
        private static void SetDailyHrsMet(AttendanceRow row, string value) => row.DailyHrsMet = value;

        private static List<OrgUsageExporter.Item> DeserializeExportItems(string json, JsonSerializerOptions options)
            => JsonSerializer.Deserialize<List<OrgUsageExporter.Item>>(json, options);

        /// <summary>
        /// Enumerable.Min on strings uses the default culture-sensitive comparer, skips null items,
        /// and returns null for an empty sequence instead of throwing.
        /// </summary>
        private static string MinString(IEnumerable<string> items) => items.Min();

        /// <summary>
        /// Throws InvalidOperationException when rows is empty, so callers need at least one row.
        /// </summary>
        private static OrgUsageRow FirstRow(IEnumerable<OrgUsageRow> rows) => rows.First();

        /// <summary>
        /// Ordinal, case-sensitive comparison: two nulls are equal, and null never equals a
        /// non-null string.
        /// </summary>
        private static bool StringEquals(string left, string right) => left == right;

        private static void SetUnproductivePct(AttendanceRow row, string value) => row.UnproductivePct = value;

        /// <summary>
        /// True only for null or ""; a string of spaces counts as non-empty here, unlike IsBlank.
        /// </summary>
        private static bool IsEmpty(string value) => string.IsNullOrEmpty(value);

        private static Func<DateTime?, TimeSpan> GetDateToTimeSpanSelector() => TeamLambdaCache.hqo;

        private static StringComparer GetIgnoreCaseComparer() => StringComparer.OrdinalIgnoreCase;

        private static string GetPerson(OrgUsageRow row) => Person(row);

        private static bool AccountHasSchedule(AttendanceAccount account) => account.HasSchedule;

        private static List<AttendanceRow> ToRowList(IEnumerable<AttendanceRow> rows) => rows.ToList();

        private static string GetEmail(User user) => user.Email;

        /// <summary>
        /// Step that resets marked to false and branches on holidayLabel, the value
        /// LoadScheduleTipAndHoliday fills from the account. A non-null label leads to state 54 and
        /// a null label to state 56. None of the other parameters are read; they are there because
        /// every step shares this parameter list.
        /// </summary>
        private static AttendanceRow ClearMarkAndCheckHoliday(ref int nextState, ref int value2, ref int value3, ref GoalClosure goal, ref int value5, ref int value6, ref int value7, ref int value8, ref int value9, ref int value10, ref int value11, ref int value12, ref int value13, ref List<DateTime> times1, ref List<DateTime> times2, ref long ticks, ref long ticks2, ref DateTime moment, ref TimeSpan elapsed, ref int workedSeconds, ref bool flag1, ref object boxed, ref int value14, ref string text1, ref int value15, ref int value16, ref bool started, ref bool flag2, ref bool flag3, ref string text2, ref string scheduleTip, ref int minutesSinceStart, ref int value17, ref DateTime moment2, ref string holidayLabel, ref bool marked, ref TimeSpan span2, ref DefaultInterpolatedStringHandler builder, ref int value18, int index, List<OrgUsageRow> rows, bool enabled, AttendanceAccount account, string text3, string day, string text4, string text5, string text6, string text7)
        {
            marked = false;
            nextState = holidayLabel != null ? 54 : 56;
            return default;
        }

        private static void DisposeObject(IDisposable disposable) => disposable.Dispose();

        /// <summary>
        /// string.Compare orders null before any non-null string and treats two nulls as equal.
        /// Only the sign of the result is meaningful, not its size.
        /// </summary>
        private static int CompareStrings(string left, string right, StringComparison comparison) => string.Compare(left, right, comparison);

        /// <summary>
        /// Deferred grouping with case-sensitive default key equality. Groups come out in the order
        /// their keys first appear, and rows inside a group keep their input order.
        /// </summary>
        private static IEnumerable<IGrouping<string, OrgUsageRow>> GroupRows(IEnumerable<OrgUsageRow> rows, Func<OrgUsageRow, string> keySelector)
            => rows.GroupBy(keySelector);

        private static Func<AttendanceRow, int> GetRowIntSelector() => TeamLambdaCache.hsg;

        private static Func<DateTime?, TimeSpan> GetDateToTimeSpanSelector2() => TeamLambdaCache.hpr;

        /// <summary>
        /// Returns a reference into the account's WorkEnd storage, so assigning through the result
        /// changes the AttendanceAccount itself. The object must be an AttendanceAccount or the
        /// cast throws InvalidCastException. The handle, values and indexes arguments are not read.
        /// </summary>
        private static ref TimeSpan? WorkEndRef(object account, nint handle, object[] values, int[] indexes)
        {
            return ref ((AttendanceAccount)account).WorkEnd;
        }

        private static Func<OrgUsageRow, bool> GetRowFilter() => TeamLambdaCache.hpn;

        private static void SetMultimediaPct(AttendanceRow row, string value) => row.MultimediaPct = value;

        private static void SetOvertime(AttendanceRow row, string value) => row.Overtime = value;

        private static string Summarize(AttendanceStats stats, AttendanceAccount account) => SummarizeStats(stats, account);

        /// <summary>
        /// Takes the entry by ref to avoid copying the key/value struct, and returns only its key.
        /// </summary>
        private static string GetKey(ref KeyValuePair<string, List<OrgUsageRow>> entry) => entry.Key;

        private static IEnumerator<TrendVm> GetTrendEnumerator(IEnumerable<TrendVm> trends) => trends.GetEnumerator();

        private static void SetDailyHoursMet(AttendanceRow row, string value) => row.DailyHrsMet = value;

        /// <summary>
        /// OrderBy is a stable sort applied when the result is enumerated. Groups whose keys
        /// compare equal keep their input order; with OrdinalIgnoreCase, for example, "b" and "B"
        /// stay as they arrived.
        /// </summary>
        private static IOrderedEnumerable<IGrouping<string, OrgUsageRow>> OrderGroups(IEnumerable<IGrouping<string, OrgUsageRow>> groups, Func<IGrouping<string, OrgUsageRow>, string> keySelector, IComparer<string> comparer)
            => groups.OrderBy(keySelector, comparer);

        /// <summary>
        /// String concatenation treats a null operand as empty, so Concat(null, null) yields "".
        /// </summary>
        private static string Concat(string left, string right) => left + right;

        private static StringComparer GetOrdinalComparer() => StringComparer.Ordinal;

        private static IEnumerable<IGrouping<string, OrgUsageRow>> GroupRowsBy(IEnumerable<OrgUsageRow> rows, Func<OrgUsageRow, string> keySelector)
            => rows.GroupBy(keySelector);

        /// <summary>
        /// The comparer decides what counts as a duplicate; with GetIgnoreCaseComparer, "A" and "a"
        /// occupy a single entry.
        /// </summary>
        private static HashSet<string> CreateSet(IEqualityComparer<string> comparer) => new HashSet<string>(comparer);

        /// <summary>
        /// Same as WorkEndRef: writes through the returned reference change the account's WorkEnd,
        /// a non-AttendanceAccount argument throws on the cast, and handle, values, flags and
        /// indexes are ignored.
        /// </summary>
        private static ref TimeSpan? WorkEndReference(object account, nint handle, object[] values, sbyte[] flags, int[] indexes)
        {
            return ref ((AttendanceAccount)account).WorkEnd;
        }

        private static void SetActiveHrs(AttendanceRow row, string value) => row.ActiveHrs = value;

        private static Func<OrgUsageRow, DateTime?> GetRowTimeSelector() => TeamLambdaCache.hqj;

        private static Func<AttendanceRow, int> GetRowIntSelector2() => TeamLambdaCache.hsl;

        private static IOrderedEnumerable<IGrouping<string, OrgUsageRow>> OrderGroupsByKey(IEnumerable<IGrouping<string, OrgUsageRow>> groups, Func<IGrouping<string, OrgUsageRow>, string> keySelector)
            => groups.OrderBy(keySelector);

        /// <summary>
        /// Enumerates the whole sequence unless it is already a collection with a known count.
        /// Calling it on a deferred query runs that query again each time.
        /// </summary>
        private static int CountStrings(IEnumerable<string> items) => items.Count();

        private static bool MoveNext(IEnumerator enumerator) => enumerator.MoveNext();

        /// <summary>
        /// Duplicates under the comparer collapse as the set is filled; ["a", "A", "b"] with
        /// OrdinalIgnoreCase gives a set of 2.
        /// </summary>
        private static HashSet<string> CreateSetFrom(IEnumerable<string> items, IEqualityComparer<string> comparer) => new HashSet<string>(items, comparer);

        /// <summary>
        /// Stops at the first row the predicate accepts, and returns false for an empty sequence.
        /// </summary>
        private static bool AnyRow(IEnumerable<OrgUsageRow> rows, Func<OrgUsageRow, bool> predicate) => rows.Any(predicate);

        /// <summary>
        /// On a miss, account is set to null and false is returned. A null name throws
        /// ArgumentNullException from the dictionary.
        /// </summary>
        private static bool TryGetAccount(Dictionary<string, AttendanceAccount> accounts, string name, ref AttendanceAccount account)
            => accounts.TryGetValue(name, out account);

        private static AttendanceRow CreateRow() => new AttendanceRow();

        /// <summary>
        /// The enumerator is a struct, so it is taken by ref so that the caller's instance is
        /// disposed rather than a copy.
        /// </summary>
        private static void DisposeUserEnumerator(ref List<User>.Enumerator enumerator) => enumerator.Dispose();

        private static string GetMachineId(OrgUsageRow row) => row.machineId;

        private static void SetFromDate(TeamReportResult result, string value) => result.FromDate = value;

        /// <summary>
        /// Step that marks the day as started and measures how far ticks lies past the account's
        /// WorkStart. If ticks holds 09:45 worth of ticks and WorkStart is 09:00, elapsed is 45
        /// minutes. A fractional 45.9 minutes truncates to 45, and a time before WorkStart gives a
        /// negative count. WorkStart must have a value, or .Value throws InvalidOperationException.
        /// </summary>
        private static AttendanceRow MeasureMinutesSinceStart(ref int nextState, ref int value2, ref int value3, ref GoalClosure goal, ref int value5, ref int value6, ref int value7, ref int value8, ref int value9, ref int value10, ref int value11, ref int value12, ref int value13, ref List<DateTime> times1, ref List<DateTime> times2, ref long ticks, ref long ticks2, ref DateTime moment, ref TimeSpan elapsed, ref int workedSeconds, ref bool flag1, ref object boxed, ref int value14, ref string text1, ref int value15, ref int value16, ref bool started, ref bool flag2, ref bool flag3, ref string text2, ref string scheduleTip, ref int minutesSinceStart, ref int value17, ref DateTime moment2, ref string holidayLabel, ref bool marked, ref TimeSpan span2, ref DefaultInterpolatedStringHandler builder, ref int value18, int index, List<OrgUsageRow> rows, bool enabled, AttendanceAccount account, string text3, string day, string text4, string text5, string text6, string text7)
        {
            started = true;
            elapsed = new TimeSpan(ticks) - account.WorkStart.Value;
            minutesSinceStart = (int)elapsed.TotalMinutes;
            // Compares strings, so day only matches today when it uses exactly the format that Fmt
            // produces; a match selects state 66, anything else 63.
            nextState = day == Fmt(DateTime.Today) ? 66 : 63;
            return default;
        }

        private static void SetAvgProdPct(TrendVm trend, string value) => trend.AvgProdPctStr = value;

        /// <summary>
        /// Takes the nullable by ref so the check reads the caller's variable without copying it.
        /// </summary>
        private static bool HasDate(ref DateTime? value) => value.HasValue;

        private static AttendanceStats ComputeStats(IEnumerable<OrgUsageRow> rows, AttendanceAccount account, string fromDate, string toDate)
            => ComputeScheduleStats(rows, account, fromDate, toDate);

        private static void SetProductiveHrs(AttendanceRow row, string value) => row.ProductiveHrs = value;

        /// <summary>
        /// Strictly less than, so two equal spans give false.
        /// </summary>
        private static bool IsShorter(TimeSpan left, TimeSpan right) => left < right;

        private static string FormatDuration(int minutes) => Dur(minutes);

        /// <summary>
        /// Unlike IsEmpty, this also treats whitespace-only strings such as "  " as blank.
        /// </summary>
        private static bool IsBlank(string value) => string.IsNullOrWhiteSpace(value);

        private static Func<string, string> GetStringMap() => TeamLambdaCache.hqz;

        private static bool IsAccountHoliday(AttendanceAccount account, string day) => account.IsHoliday(day);

        /// <summary>
        /// Reads Current from the caller's struct enumerator by ref, so it sees the position that
        /// MoveNext advanced.
        /// </summary>
        private static string CurrentString(ref List<string>.Enumerator enumerator) => enumerator.Current;

        private static void SetAvgLogin(AttendanceVm vm, string value) => vm.AvgLogin = value;

        private static void SetProductiveHours(AttendanceRow row, string value) => row.ProductiveHrs = value;

        private static void SetUserName(AttendanceRow row, string value) => row.UserName = value;

        /// <summary>
        /// On a miss, map is set to null and false is returned.
        /// </summary>
        private static bool TryGetMap(Dictionary<string, Dictionary<string, string>> maps, string key, ref Dictionary<string, string> map)
            => maps.TryGetValue(key, out map);

        private static bool SetContains(HashSet<string> set, string value) => set.Contains(value);

        private static Func<OrgUsageRow, string> GetRowKeySelector() => TeamLambdaCache.hqv;

        /// <summary>
        /// DateTime.ToLocalTime returns Local values unchanged, treats Unspecified as UTC, and
        /// converts using the machine's time zone.
        /// </summary>
        private static DateTime ToLocal(ref DateTime value) => value.ToLocalTime();

        /// <summary>
        /// Parses with the current culture. On failure, value becomes DateTime.MinValue and false
        /// is returned.
        /// </summary>
        private static bool TryParseDate(string text, ref DateTime value) => DateTime.TryParse(text, out value);

        private static List<OrgUsageRow> ToUsageRowList(IEnumerable<OrgUsageRow> rows) => rows.ToList();

        private static KeyValuePair<string, List<OrgUsageRow>> CurrentEntry(ref Dictionary<string, List<OrgUsageRow>>.Enumerator enumerator) => enumerator.Current;

        private static Func<OrgUsageRow, int> GetUsageIntSelector() => TeamLambdaCache.hss;

        /// <summary>
        /// Step that compares workedSeconds with goal.goalSec. For example, 27000 seconds worked
        /// against a 28800 goal selects state 44, while exactly 28800 or more selects 45, so
        /// meeting the goal exactly counts as reaching it.
        /// </summary>
        private static AttendanceRow CheckGoalReached(ref int nextState, ref int value2, ref int value3, ref GoalClosure goal, ref int value5, ref int value6, ref int value7, ref int value8, ref int value9, ref int value10, ref int value11, ref int value12, ref int value13, ref List<DateTime> times1, ref List<DateTime> times2, ref long ticks, ref long ticks2, ref DateTime moment, ref TimeSpan elapsed, ref int workedSeconds, ref bool flag1, ref object boxed, ref int value14, ref string text1, ref int value15, ref int value16, ref bool started, ref bool flag2, ref bool flag3, ref string text2, ref string scheduleTip, ref int minutesSinceStart, ref int value17, ref DateTime moment2, ref string holidayLabel, ref bool marked, ref TimeSpan span2, ref DefaultInterpolatedStringHandler builder, ref int value18, int index, List<OrgUsageRow> rows, bool enabled, AttendanceAccount account, string text3, string day, string text4, string text5, string text6, string text7)
        {
            nextState = workedSeconds < goal.goalSec ? 44 : 45;
            return default;
        }

        private static Func<OrgUsageRow, string> GetRowKeySelector2() => TeamLambdaCache.hqq;

        private static TimeSpan? GetTrackingEndTime(User user) => user.TrackingEndTime;

        private static List<string>.Enumerator GetStringEnumerator(List<string> items) => items.GetEnumerator();

        private static bool IsAccountWorkDay(AttendanceAccount account, DateTime date) => account.IsWorkDay(date);

        private static Func<string, string> GetStringMap2() => TeamLambdaCache.hrf;

        private static bool IsEmptyString(string value) => string.IsNullOrEmpty(value);

        /// <summary>
        /// Branches on the shared started flag, which MeasureMinutesSinceStart sets to true: true
        /// leads to state 69 and false to 70. The outcome therefore depends on whether that earlier
        /// step ran for this day.
        /// </summary>
        private static AttendanceRow CheckStarted(ref int nextState, ref int value2, ref int value3, ref GoalClosure goal, ref int value5, ref int value6, ref int value7, ref int value8, ref int value9, ref int value10, ref int value11, ref int value12, ref int value13, ref List<DateTime> times1, ref List<DateTime> times2, ref long ticks, ref long ticks2, ref DateTime moment, ref TimeSpan elapsed, ref int workedSeconds, ref bool flag1, ref object boxed, ref int value14, ref string text1, ref int value15, ref int value16, ref bool started, ref bool flag2, ref bool flag3, ref string text2, ref string scheduleTip, ref int minutesSinceStart, ref int value17, ref DateTime moment2, ref string holidayLabel, ref bool marked, ref TimeSpan span2, ref DefaultInterpolatedStringHandler builder, ref int value18, int index, List<OrgUsageRow> rows, bool enabled, AttendanceAccount account, string text3, string day, string text4, string text5, string text6, string text7)
        {
            nextState = started ? 69 : 70;
            return default;
        }

        private static string GetUserName(OrgUsageRow row) => row.userName;

        private static void SetDay(AttendanceRow row, string value) => row.Day = value;

        private static void SetNeutral(ProductivityVm vm, string value) => vm.NeutralStr = value;

        private static void SetMultimedia(AttendanceRow row, string value) => row.Multimedia = value;

        /// <summary>
        /// Step that fills scheduleTip from ScheduleTip(account) and holidayLabel from the
        /// account's label for day, then selects state 52 when there is no label and 53 when there
        /// is one. ClearMarkAndCheckHoliday branches on the same holidayLabel and relies on it
        /// being set here. A null account throws before either assignment.
        /// </summary>
        private static AttendanceRow LoadScheduleTipAndHoliday(ref int nextState, ref int value2, ref int value3, ref GoalClosure goal, ref int value5, ref int value6, ref int value7, ref int value8, ref int value9, ref int value10, ref int value11, ref int value12, ref int value13, ref List<DateTime> times1, ref List<DateTime> times2, ref long ticks, ref long ticks2, ref DateTime moment, ref TimeSpan elapsed, ref int workedSeconds, ref bool flag1, ref object boxed, ref int value14, ref string text1, ref int value15, ref int value16, ref bool started, ref bool flag2, ref bool flag3, ref string text2, ref string scheduleTip, ref int minutesSinceStart, ref int value17, ref DateTime moment2, ref string holidayLabel, ref bool marked, ref TimeSpan span2, ref DefaultInterpolatedStringHandler builder, ref int value18, int index, List<OrgUsageRow> rows, bool enabled, AttendanceAccount account, string text3, string day, string text4, string text5, string text6, string text7)
        {
            scheduleTip = ScheduleTip(account);
            holidayLabel = account.HolidayLabel(day);
            nextState = holidayLabel == null ? 52 : 53;
            return default;
        }

        private static void SetTotalHrs(AttendanceRow row, string value) => row.TotalHrs = value;

        private static Func<OrgUsageRow, string> GetRowKeySelector3() => afu.hpc;

        private static string GetSyncId(OrgUsageRow row) => row.syncId;

        /// <summary>
        /// Uses general formatting with the given provider, which decides the decimal separator;
        /// 7.5 becomes "7,5" under a culture that uses a comma.
        /// </summary>
        private static string FormatNumber(ref double value, IFormatProvider provider) => value.ToString(provider);

        /// <summary>
        /// Returns a new empty list on each call, so callers never share one instance.
        /// </summary>
        private static List<OrgUsageRow> CreateRowList() => new List<OrgUsageRow>();

        private static afy CreateClosure() => new afy();

        /// <summary>
        /// Returns a new TeamReportResult on each call; dispatch slot 6 points here.
        /// </summary>
        private static TeamReportResult CreateResult() => new TeamReportResult();

        private static Func<TrendVm, int> GetTrendIntSelector() => TeamLambdaCache.hsz;

        private static Func<OrgUsageRow, string> GetRowKeySelector4() => TeamLambdaCache.hpe;

        private static void SetIdleHrs(AttendanceRow row, string value) => row.IdleHrs = value;
    }
}
