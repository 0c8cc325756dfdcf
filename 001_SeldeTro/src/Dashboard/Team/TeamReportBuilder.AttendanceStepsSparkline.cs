/*
 * Holds small forwarding helpers for the partial TeamReportBuilder that read fields of usage, user
 * and attendance objects, set report properties, format dates and spans, and wrap LINQ calls used
 * for averages, maxima and character strings built from numeric series. Three step methods take
 * one shared set of locals by ref, and each writes a new value into state for the caller to act
 * on. Several Init methods store the addresses of these helpers as nint in static arrays, and
 * InitStepPointers builds a table of the numbered InitStep methods. Code that calls through these
 * tables needs the matching Init method to have run first, and must cast each slot back to its
 * exact signature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team
{
    public static partial class TeamReportBuilder
    {
        /// <summary>
        /// Materialises the sequence once, so later counts and repeated passes do not re-run a
        /// deferred query.
        /// </summary>
        private static List<TimeSpan> ToSpanList(IEnumerable<TimeSpan> spans) => spans.ToList();

        /// <summary>
        /// Returns the cached delegate TeamLambdaCache.hsu as it stands, so no new delegate is
        /// allocated per call.
        /// </summary>
        private static Func<OrgUsageRow, string> PersonSelector() => TeamLambdaCache.hsu;

        /// <summary>
        /// Every local of the caller is passed by ref, so the writes here are what the caller sees
        /// next. The return value is always default, and only state tells the caller where to go.
        /// </summary>
        private static AttendanceRow StepFirstCheckIn(ref int state, ref int index, ref int limit, ref GoalClosure report, ref int position, ref int offset, ref int step, ref int innerStep, ref int lastIndex, ref int maxIndex, ref int dayIndex, ref int gapCount, ref int runLength, ref List<DateTime> checkIns, ref List<DateTime> gaps, ref long firstTicks, ref long totalTicks, ref DateTime firstCheckIn, ref TimeSpan firstTimeOfDay, ref int minutes, ref bool found, ref object result, ref int count, ref string text, ref int seconds, ref int total, ref bool hasCheckIn, ref bool hasCheckOut, ref bool hasBreak, ref string label, ref string dayKey, ref int width, ref int height, ref DateTime day, ref string format, ref bool isToday, ref TimeSpan span, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler builder, ref int pct, int totalMs, List<OrgUsageRow> rows, bool singleDay, AttendanceAccount account, string email, string name, string start, string end, string section, string suffix)
        {
            // Enumerable.Min throws InvalidOperationException on an empty list, so checkIns must
            // hold at least one entry before this step runs.
            firstCheckIn = checkIns.Min();
            firstTimeOfDay = firstCheckIn.TimeOfDay;
            // Ticks since midnight. For example, a first check-in at 08:30 gives 8.5 ×
            // 36,000,000,000 = 306,000,000,000 ticks.
            firstTicks = firstTimeOfDay.Ticks;
            // Picks 10 when any gap was recorded and 9 otherwise. The caller must act on these
            // exact numbers.
            state = gaps.Count > 0 ? 10 : 9;
            return default;
        }

        private static int PercentOf(int part, int whole) => Pct(part, whole);

        private static int MultimediaSecOf(OrgUsageRow row) => row.multimediaSec;

        private static void SetProductivity(TeamReportResult result, List<ProductivityVm> productivity) => result.Productivity = productivity;

        private static string PersonOf(OrgUsageRow row) => Person(row);

        private static int? MinOneDayHourOf(User user) => user.MinOneDayHour;

        private static void SetSnapshotPerson(SnapshotVm snapshot, string person) => snapshot.Person = person;

        private static int EarlyOutOf(AttendanceStats stats) => stats.EarlyOut;

        private static IOrderedEnumerable<IGrouping<string, OrgUsageRow>> OrderGroups(IEnumerable<IGrouping<string, OrgUsageRow>> groups, Func<IGrouping<string, OrgUsageRow>, string> keySelector) => groups.OrderBy(keySelector);

        private static string EmailOf(AttendanceAccount account) => account.Email;

        private static int RowCount(List<AttendanceRow> rows) => rows.Count;

        private static Func<IGrouping<string, OrgUsageRow>, List<OrgUsageRow>> GroupToListSelector() => TeamLambdaCache.hpl;

        private static Func<TrendVm, int> TrendSelector() => TeamLambdaCache.hta;

        private static int? MinOneMonthHourOf(User user) => user.MinOneMonthHour;

        private static List<double> ToDoubleList(IEnumerable<double> values) => values.ToList();

        /// <summary>
        /// TotalMinutes is fractional, so a span of 90 seconds yields 1.5, not 1.
        /// </summary>
        private static double TotalMinutesOf(ref TimeSpan span) => span.TotalMinutes;

        private static void SetActiveStr(SnapshotVm snapshot, string text) => snapshot.ActiveStr = text;

        /// <summary>
        /// Math.Round uses banker's rounding here, so a midpoint goes to the even neighbour in the
        /// last kept digit.
        /// </summary>
        private static double RoundTo(double value, int digits) => Math.Round(value, digits);

        private static string ConcatAll(string[] parts) => string.Concat(parts);

        /// <summary>
        /// Local time, not UTC, so results depend on the server's time zone.
        /// </summary>
        private static DateTime Now() => DateTime.Now;

        private static AttendanceRow StepCheckPair(ref int state, ref int index, ref int limit, ref GoalClosure report, ref int position, ref int offset, ref int step, ref int innerStep, ref int lastIndex, ref int maxIndex, ref int dayIndex, ref int gapCount, ref int runLength, ref List<DateTime> checkIns, ref List<DateTime> gaps, ref long firstTicks, ref long totalTicks, ref DateTime firstCheckIn, ref TimeSpan firstTimeOfDay, ref int minutes, ref bool found, ref object result, ref int count, ref string text, ref int seconds, ref int total, ref bool hasCheckIn, ref bool hasCheckOut, ref bool hasBreak, ref string label, ref string dayKey, ref int width, ref int height, ref DateTime day, ref string format, ref bool isToday, ref TimeSpan span, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler builder, ref int pct, int totalMs, List<OrgUsageRow> rows, bool singleDay, AttendanceAccount account, string email, string name, string start, string end, string section, string suffix)
        {
            // The non-short-circuit & evaluates both flags. State becomes 67 only when both a
            // check-in and a check-out exist, and 68 otherwise.
            state = hasCheckIn & hasCheckOut ? 67 : 68;
            return default;
        }

        private static Func<IGrouping<string, OrgUsageRow>, string> GroupKeySelector() => TeamLambdaCache.hqw;

        private static AttendanceRow AbsentRow(string sourceText, string delim, string scheme, string keyword, AttendanceAccount account) => MakeAbsentRow(sourceText, delim, scheme, keyword, account);

        /// <summary>
        /// Fills a three-slot table. Slots 0 and 1 take an OrgUsageRow and slot 2 takes three
        /// strings, so a caller must cast each slot to its own signature before invoking it.
        /// </summary>
        private static unsafe void InitPersonPointers()
        {
            IsCompatibilityBehaviorDefinedBadHash = new nint[3];
            IsCompatibilityBehaviorDefinedBadHash[0] = (nint)(delegate*<OrgUsageRow, string>)(&IsAppEarlierThanWindowsPhoneMangoGetCultureInfo);
            IsCompatibilityBehaviorDefinedBadHash[1] = (nint)(delegate*<OrgUsageRow, string>)(&AllowParenthesesAddBinary);
            IsCompatibilityBehaviorDefinedBadHash[2] = (nint)(delegate*<string, string, string, string>)(&RClpValue);
        }

        private static AttendanceRow StepNameCheck(ref int state, ref int index, ref int limit, ref GoalClosure report, ref int position, ref int offset, ref int step, ref int innerStep, ref int lastIndex, ref int maxIndex, ref int dayIndex, ref int gapCount, ref int runLength, ref List<DateTime> checkIns, ref List<DateTime> gaps, ref long firstTicks, ref long totalTicks, ref DateTime firstCheckIn, ref TimeSpan firstTimeOfDay, ref int minutes, ref bool found, ref object result, ref int count, ref string text, ref int seconds, ref int total, ref bool hasCheckIn, ref bool hasCheckOut, ref bool hasBreak, ref string label, ref string dayKey, ref int width, ref int height, ref DateTime day, ref string format, ref bool isToday, ref TimeSpan span, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler builder, ref int pct, int totalMs, List<OrgUsageRow> rows, bool singleDay, AttendanceAccount account, string email, string name, string start, string end, string section, string suffix)
        {
            // A null name and an empty name both lead to state 74. Any other name leads to 50.
            state = string.IsNullOrEmpty(name) ? 74 : 50;
            return default;
        }

        private static Func<OrgUsageRow, int> RowSecondsSelector() => TeamLambdaCache.hqb;

        private static ProductivityVm NewProductivity() => new ProductivityVm();

        private static string ConcatPair(string first, string second) => first + second;

        private static string PersonName(OrgUsageRow row) => Person(row);

        /// <summary>
        /// Formats with the given provider, so the output does not depend on the current culture,
        /// unlike FormatDay.
        /// </summary>
        private static string FormatDate(ref DateTime date, string format, IFormatProvider provider) => date.ToString(format, provider);

        private static int UnproductiveSecOf(OrgUsageRow row) => row.unproductiveSec;

        /// <summary>
        /// The Dictionary enumerator is a struct, so it must be passed by ref. Passed by value,
        /// MoveNext would advance a copy and the caller's enumerator would never move.
        /// </summary>
        private static bool MoveNextGroup(ref Dictionary<string, List<OrgUsageRow>>.Enumerator groups) => groups.MoveNext();

        /// <summary>
        /// Rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        private static double RoundValue(double value) => Math.Round(value);

        /// <summary>
        /// Stores the address of RoundValue in a one-slot table. Callers must cast the slot back to
        /// delegate*&lt;double, double&gt;.
        /// </summary>
        private static unsafe void InitRoundPointers()
        {
            FormatLogAlways = new nint[1];
            FormatLogAlways[0] = (nint)(delegate*<double, double>)(&RoundValue);
        }

        private static int SpanCount(List<TimeSpan> spans) => spans.Count;

        private static Func<TimeSpan, long> TicksSelector() => TeamLambdaCache.htd;

        private static TeamLambdaCache LambdaCache() => TeamLambdaCache.Instance;

        /// <summary>
        /// Averages the tick values as a double and throws InvalidOperationException on an empty
        /// sequence. For example, spans of 1 h and 2 h average to 54,000,000,000 ticks.
        /// </summary>
        private static double AverageTicks(IEnumerable<TimeSpan> spans, Func<TimeSpan, long> selector) => spans.Average(selector);

        /// <summary>
        /// Builds a TimeSpan from a tick count and returns it boxed. An average from AverageTicks
        /// must first be converted to long.
        /// </summary>
        private static object BoxSpan(long ticks) => new TimeSpan(ticks);

        /// <summary>
        /// Throws FormatException for an invalid format. In custom TimeSpan formats, literal
        /// separators such as ':' must be escaped.
        /// </summary>
        private static string FormatSpan(ref TimeSpan span, string format) => span.ToString(format);

        private static SparkScaleClosure NewSparkScale() => new SparkScaleClosure();

        private static int ValueCount(List<double> values) => values.Count;

        /// <summary>
        /// Throws InvalidOperationException on an empty sequence, so the series needs at least one
        /// value.
        /// </summary>
        private static double MaxValue(IEnumerable<double> values) => values.Max();

        private static double ScaleMax(SparkScaleClosure scale) => scale.max;

        private static char[] GetSparkChars() => SparkChars;

        private static int SampleCount(List<double> values) => values.Count;

        /// <summary>
        /// Throws ArgumentOutOfRangeException when count is negative, and returns an empty string
        /// when it is zero.
        /// </summary>
        private static string RepeatChar(char c, int count) => new string(c, count);

        private static IEnumerable<char> SelectChars(IEnumerable<double> values, Func<double, char> selector) => values.Select(selector);

        private static char[] CharsToArray(IEnumerable<char> chars) => chars.ToArray();

        private static string CharsToString(char[] chars) => new string(chars);

        /// <summary>
        /// Stores helper addresses in an eleven-slot table with each slot's own signature. A caller
        /// reads a slot only after this method has run, and casts it to the same function-pointer
        /// type used here.
        /// </summary>
        private static unsafe void InitSparkPointers()
        {
            setKeyPairIRuntimeMethodInfo = new nint[11];
            setKeyPairIRuntimeMethodInfo[0] = (nint)(delegate*<SparkScaleClosure>)(&NewSparkScale);
            setKeyPairIRuntimeMethodInfo[1] = (nint)(delegate*<List<double>, int>)(&ValueCount);
            setKeyPairIRuntimeMethodInfo[2] = (nint)(delegate*<IEnumerable<double>, double>)(&MaxValue);
            setKeyPairIRuntimeMethodInfo[3] = (nint)(delegate*<SparkScaleClosure, double>)(&ScaleMax);
            setKeyPairIRuntimeMethodInfo[4] = (nint)(delegate*<char[]>)(&GetSparkChars);
            setKeyPairIRuntimeMethodInfo[5] = (nint)(delegate*<List<double>, int>)(&SampleCount);
            setKeyPairIRuntimeMethodInfo[6] = (nint)(delegate*<char, int, string>)(&RepeatChar);
            setKeyPairIRuntimeMethodInfo[8] = (nint)(delegate*<IEnumerable<double>, Func<double, char>, IEnumerable<char>>)(&SelectChars);
            setKeyPairIRuntimeMethodInfo[9] = (nint)(delegate*<IEnumerable<char>, char[]>)(&CharsToArray);
            setKeyPairIRuntimeMethodInfo[10] = (nint)(delegate*<char[], string>)(&CharsToString);
        }

        private static List<string> NewStringList() => new List<string>();

        private static DateTime DateOf(ref DateTime value) => value.Date;

        /// <summary>
        /// Uses the current culture for culture-sensitive parts of the format, unlike FormatDate.
        /// </summary>
        private static string FormatDay(ref DateTime day, string format) => day.ToString(format);

        private static void AddString(List<string> list, string value) => list.Add(value);

        /// <summary>
        /// Accepts fractional days, so 1.5 adds 36 hours.
        /// </summary>
        private static DateTime AddDaysTo(ref DateTime day, double days) => day.AddDays(days);

        /// <summary>
        /// Same result as DateOf: midnight of the same day, keeping the original Kind.
        /// </summary>
        private static DateTime DayOf(ref DateTime value) => value.Date;

        /// <summary>
        /// Inclusive comparison, so two equal instants count as not after. A day loop using it also
        /// visits the end day.
        /// </summary>
        private static bool NotAfter(DateTime first, DateTime second) => first <= second;

        /// <summary>
        /// Each numbered InitStep forwards to one initializer with no arguments, giving the step
        /// table a uniform void signature.
        /// </summary>
        private static void InitStep0() => ArabicPropGet();
        private static void InitStep1() => InitSparkPointers();
        private static void InitStep2() => CustomAttributeIVectorViewToIBindableVectorViewAdapter();
        private static void InitStep3() => InitRoundPointers();
        private static void InitStep4() => IsSpecialNamesetOrder();
        private static void InitStep5() => DeploymentMetadataDeploymentFlagsgetUserQuota();
        private static void InitStep6() => TraceLoggingEventTypesEnsureCapacity();
        private static void InitStep7() => WindowClassEntryFieldIdGetReplyMessage();
        private static void InitStep8() => EventTaskMarkUsed();
        private static void InitStep9() => InitPersonPointers();
        private static void InitStep10() => StructuralComparerUnmanagedCode();
        private static void InitStep11() => RequireHexPrefixMonthEnd();
        private static void InitStep12() => InitialLeaseTimeFinally();
        private static void InitStep13() => ControlDomainPolicyGetFunctionPointerForDelegate();
        private static void InitStep14() => getIsAssemblyNameSetExplicitFirst();
        private static void InitStep15() => StatusLevelUCOMIConnectionPointContainer();
        private static void InitStep16() => HostsetExitCode();
        private static void InitStep17() => TraceSynchronousWorkBeginToSByte();
        private static void InitStep18() => removeDomainUnloadRijndaelManaged();
        private static void InitStep19() => XmlDeclgetOptionalPermissions();
        private static void InitStep20() => InlineNonegetFileSystemRights();
        private static void InitStep21() => AssemblyReferenceSectionColorMask();
        private static void InitStep22() => ShlQueueDebugView();
        private static void InitStep23() => TimeZoneInfoOptionsReuseSlot();
        private static void InitStep24() => RunningMakeGenericType();
        private static void InitStep25() => MinimumFromUnixTimeSeconds();
        private static void InitStep26() => PMDesignatorIsNestedFamORAssem();
        private static void InitStep27() => LongTimePatternstate();
        private static void InitStep28() => getSkipVerificationEqualsExact();

        private static char[] ToChars(string text) => text.ToCharArray();

        /// <summary>
        /// Slot i holds InitStep i for i from 0 to 28. Slot 29 holds ToChars, which takes a string
        /// and returns char[], so it must be cast to delegate*&lt;string, char[]&gt; rather than
        /// delegate*&lt;void&gt;.
        /// </summary>
        private static unsafe void InitStepPointers()
        {
            IconFileDSACryptoServiceProvider = new nint[30];
            IconFileDSACryptoServiceProvider[0] = (nint)(delegate*<void>)(&InitStep0);
            IconFileDSACryptoServiceProvider[1] = (nint)(delegate*<void>)(&InitStep1);
            IconFileDSACryptoServiceProvider[2] = (nint)(delegate*<void>)(&InitStep2);
            IconFileDSACryptoServiceProvider[3] = (nint)(delegate*<void>)(&InitStep3);
            IconFileDSACryptoServiceProvider[4] = (nint)(delegate*<void>)(&InitStep4);
            IconFileDSACryptoServiceProvider[5] = (nint)(delegate*<void>)(&InitStep5);
            IconFileDSACryptoServiceProvider[6] = (nint)(delegate*<void>)(&InitStep6);
            IconFileDSACryptoServiceProvider[7] = (nint)(delegate*<void>)(&InitStep7);
            IconFileDSACryptoServiceProvider[8] = (nint)(delegate*<void>)(&InitStep8);
            IconFileDSACryptoServiceProvider[9] = (nint)(delegate*<void>)(&InitStep9);
            IconFileDSACryptoServiceProvider[10] = (nint)(delegate*<void>)(&InitStep10);
            IconFileDSACryptoServiceProvider[11] = (nint)(delegate*<void>)(&InitStep11);
            IconFileDSACryptoServiceProvider[12] = (nint)(delegate*<void>)(&InitStep12);
            IconFileDSACryptoServiceProvider[13] = (nint)(delegate*<void>)(&InitStep13);
            IconFileDSACryptoServiceProvider[14] = (nint)(delegate*<void>)(&InitStep14);
            IconFileDSACryptoServiceProvider[15] = (nint)(delegate*<void>)(&InitStep15);
            IconFileDSACryptoServiceProvider[16] = (nint)(delegate*<void>)(&InitStep16);
            IconFileDSACryptoServiceProvider[17] = (nint)(delegate*<void>)(&InitStep17);
            IconFileDSACryptoServiceProvider[18] = (nint)(delegate*<void>)(&InitStep18);
            IconFileDSACryptoServiceProvider[19] = (nint)(delegate*<void>)(&InitStep19);
            IconFileDSACryptoServiceProvider[20] = (nint)(delegate*<void>)(&InitStep20);
            IconFileDSACryptoServiceProvider[21] = (nint)(delegate*<void>)(&InitStep21);
            IconFileDSACryptoServiceProvider[22] = (nint)(delegate*<void>)(&InitStep22);
            IconFileDSACryptoServiceProvider[23] = (nint)(delegate*<void>)(&InitStep23);
            IconFileDSACryptoServiceProvider[24] = (nint)(delegate*<void>)(&InitStep24);
            IconFileDSACryptoServiceProvider[25] = (nint)(delegate*<void>)(&InitStep25);
            IconFileDSACryptoServiceProvider[26] = (nint)(delegate*<void>)(&InitStep26);
            IconFileDSACryptoServiceProvider[27] = (nint)(delegate*<void>)(&InitStep27);
            IconFileDSACryptoServiceProvider[28] = (nint)(delegate*<void>)(&InitStep28);
            IconFileDSACryptoServiceProvider[29] = (nint)(delegate*<string, char[]>)(&ToChars);
        }
    }
}
