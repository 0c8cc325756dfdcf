/*
 * Thin static wrappers used by the team report's attendance and trend building. Some forward LINQ,
 * string, culture and collection calls unchanged. Others set a single property on report view
 * models or rows. The rest delegate to other members of the class (Dur, Fmt, FmtDate, DayOf,
 * DateRange, MergeTop, AvgTime, MakeAttRow, BuildAttendance) or to HolidayCalendarService. None of
 * them keeps state, so they can be called in any order.
 */
using System.Collections;
using System.Globalization;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team;

public static partial class TeamReportBuilder
{
    /// <summary>
    /// ToList runs any deferred query at once, so later changes to the source do not affect the
    /// list that is returned.
    /// </summary>
    static List<TrendVm> ToTrendList(IEnumerable<TrendVm> trends) => trends.ToList();

    /// <summary>
    /// The Dictionary enumerator is a struct, so the caller must call MoveNext on one stored
    /// variable; a copy advances separately. Changing the dictionary while enumerating makes the
    /// next MoveNext throw InvalidOperationException.
    /// </summary>
    static Dictionary<string, AttendanceAccount>.Enumerator GetAccountEnumerator(Dictionary<string, AttendanceAccount> accounts) => accounts.GetEnumerator();

    static string ExportItemName(OrgUsageExporter.Item item) => item.name;

    static int TrendTotalActiveSec(TrendVm trend) => trend.TotalActiveSec;

    /// <summary>
    /// Values that the given comparer treats as equal collapse into one entry; with
    /// ordinal-ignore-case, "Bob" and "bob" become a single entry.
    /// </summary>
    static HashSet<string> ToStringSet(IEnumerable<string> values, IEqualityComparer<string> comparer) => new HashSet<string>(values, comparer);

    /// <summary>
    /// An empty sequence gives an empty string, and null elements are joined as empty; ", " with
    /// ["a","b"] gives "a, b".
    /// </summary>
    static string JoinStrings(string separator, IEnumerable<string> values) => string.Join(separator, values);

    /// <summary>
    /// Current is only meaningful after MoveNext has returned true and before it returns false.
    /// </summary>
    static IGrouping<string, OrgUsageRow> CurrentGroup(IEnumerator<IGrouping<string, OrgUsageRow>> groups) => groups.Current;

    static StringComparer OrdinalComparer() => StringComparer.Ordinal;

    /// <summary>
    /// int.ToString() formats with the current culture, so the negative sign can differ between
    /// machines.
    /// </summary>
    static string CountText(ref int value) => value.ToString();

    static string UserTrackingActiveDays(User user) => user.TrackingActiveDays;

    static void AddAttendanceVm(List<AttendanceVm> list, AttendanceVm item) => list.Add(item);

    static void SetTopApps(ProductivityVm vm, string topApps) => vm.TopApps = topApps;

    static void SetDayCount(TeamReportResult result, int dayCount) => result.DayCount = dayCount;

    static List<OrgUsageRow> ToRowList(IEnumerable<OrgUsageRow> rows) => rows.ToList();

    static void SetProductivityPerson(ProductivityVm vm, string person) => vm.Person = person;

    static bool UserAssessByActiveHours(User user) => user.AssessByActiveHours;

    static int StringListCount(List<string> list) => list.Count;

    /// <summary>
    /// OrderByDescending is stable, and the default string comparer it uses is culture-sensitive,
    /// not ordinal.
    /// </summary>
    static IOrderedEnumerable<ProductivityVm> OrderProductivityDescending(IEnumerable<ProductivityVm> items, Func<ProductivityVm, string> key) => items.OrderByDescending(key);

    /// <summary>
    /// TryGetValue writes its out value even on a miss: the caller's variable becomes 0 when the
    /// key is absent, so the old value is not kept. A null key throws ArgumentNullException.
    /// </summary>
    static bool TryGetCount(Dictionary<string, int> counts, string key, ref int value) => counts.TryGetValue(key, out value);

    static void SetTrendPerson(TrendVm trend, string person) => trend.Person = person;

    static IEnumerable<string> SelectRowText(IEnumerable<OrgUsageRow> rows, Func<OrgUsageRow, string> selector) => rows.Select(selector);

    static string DurationOf(int seconds) => Dur(seconds);

    /// <summary>
    /// String concatenation treats null as empty: "a" + null gives "a".
    /// </summary>
    static string JoinPair(string first, string second) => first + second;

    static string UserHolidayCalendarName(User user) => user.HolidayCalendarName;

    static string AppendText(string first, string second) => first + second;

    static void AddAttendanceRow(List<AttendanceRow> list, AttendanceRow row) => list.Add(row);

    /// <summary>
    /// Where is deferred, so the predicate runs only when the result is enumerated, and it runs
    /// again on each enumeration.
    /// </summary>
    static IEnumerable<DateTime?> WhereTimes(IEnumerable<DateTime?> times, Func<DateTime?, bool> predicate) => times.Where(predicate);

    static AttendanceVm NewAttendanceVm() => new AttendanceVm();

    static IEnumerable<string> SelectCountLabels(IEnumerable<KeyValuePair<string, int>> counts, Func<KeyValuePair<string, int>, string> selector) => counts.Select(selector);

    static void SetOvertime(AttendanceVm vm, string overtime) => vm.OvertimeStr = overtime;

    static CultureInfo InvariantCulture() => CultureInfo.InvariantCulture;

    /// <summary>
    /// Enumerable.Sum over int is checked and throws OverflowException when the total exceeds
    /// int.MaxValue; an empty sequence sums to 0.
    /// </summary>
    static int SumRows(IEnumerable<OrgUsageRow> rows, Func<OrgUsageRow, int> selector) => rows.Sum(selector);

    /// <summary>
    /// Select is deferred like Where, so the selector must handle whatever null entries the
    /// sequence still holds at enumeration time.
    /// </summary>
    static IEnumerable<TimeSpan> SelectTimesOfDay(IEnumerable<DateTime?> times, Func<DateTime?, TimeSpan> selector) => times.Select(selector);

    static string NumberText(ref int value) => value.ToString();

    static int StatsHolidayWork(AttendanceStats stats) => stats.HolidayWork;

    static void SetRowSyncId(AttendanceRow row, string syncId) => row.SyncId = syncId;

    static void SetAvgLogout(AttendanceVm vm, string avgLogout) => vm.AvgLogout = avgLogout;

    /// <summary>
    /// OrdinalIgnoreCase compares characters after case folding, with no culture rules.
    /// </summary>
    static StringComparer IgnoreCaseComparer() => StringComparer.OrdinalIgnoreCase;

    static string ValueText(ref int value) => value.ToString();

    static void SetLate(AttendanceVm vm, string late) => vm.LateStr = late;

    static void SetRowDay(AttendanceRow row, string day) => row.Day = day;

    static void SetRowUserEmail(AttendanceRow row, string email) => row.UserEmail = email;

    /// <summary>
    /// An index outside 0..Count-1 throws ArgumentOutOfRangeException.
    /// </summary>
    static string StringAt(List<string> list, int index) => list[index];

    /// <summary>
    /// OrderBy sorts ascending and is stable, so trends with equal keys keep their input order.
    /// </summary>
    static IOrderedEnumerable<TrendVm> OrderTrends(IEnumerable<TrendVm> trends, Func<TrendVm, int> key) => trends.OrderBy(key);

    static Dictionary<string, Dictionary<string, string>> DateLabelSets() => HolidayCalendarService.BuildDateLabelSets();

    static StringComparer KeyComparer() => StringComparer.Ordinal;

    /// <summary>
    /// Passes every argument through unchanged to MakeAttRow, in the same order.
    /// </summary>
    static AttendanceRow MakeRow(List<OrgUsageRow> all, string email, string from, string to, string dateLabel,
        int dayCount, bool isAvg, AttendanceAccount acct, string filterFrom, string filterTo)
        => MakeAttRow(all, email, from, to, dateLabel, dayCount, isAvg, acct, filterFrom, filterTo);

    static string JoinThree(string first, string second, string third) => first + second + third;

    static int StatsLate(AttendanceStats stats) => stats.Late;

    static string FormatDate(DateTime date) => Fmt(date);

    static void SetSubjectCount(TeamReportResult result, int count) => result.SubjectCount = count;

    static IOrderedEnumerable<AttendanceVm> OrderAttendanceDescending(IEnumerable<AttendanceVm> items, Func<AttendanceVm, int> key) => items.OrderByDescending(key);

    /// <summary>
    /// Formatting uses the given provider rather than the current culture; passing InvariantCulture
    /// keeps the output the same on every machine.
    /// </summary>
    static string FormatDateTime(ref DateTime value, string format, IFormatProvider provider) => value.ToString(format, provider);

    /// <summary>
    /// The indexer adds a missing key and overwrites an existing key's value; it does not throw on
    /// duplicates.
    /// </summary>
    static void SetCount(Dictionary<string, int> counts, string key, int value) => counts[key] = value;

    /// <summary>
    /// Returns the pair's list reference itself, so changes to the returned list are seen through
    /// the pair.
    /// </summary>
    static List<OrgUsageRow> PairRows(ref KeyValuePair<string, List<OrgUsageRow>> pair) => pair.Value;

    static void SetRowIsAverage(AttendanceRow row, bool isAverage) => row.IsAverage = isAverage;

    static void SetRowDate(AttendanceRow row, string date) => row.Date = date;

    /// <summary>
    /// GroupBy is deferred and yields groups in the order each key first appears in the source.
    /// </summary>
    static IEnumerable<IGrouping<string, OrgUsageRow>> GroupRowsByKey(IEnumerable<OrgUsageRow> rows, Func<OrgUsageRow, string> key) => rows.GroupBy(key);

    /// <summary>
    /// String != compares values ordinally; two nulls count as equal, and null differs from "".
    /// </summary>
    static bool Differs(string first, string second) => first != second;

    static string CombineText(string first, string second) => first + second;

    static string DurationText(int seconds) => Dur(seconds);

    static void AddTrend(List<TrendVm> list, TrendVm trend) => list.Add(trend);

    /// <summary>
    /// Disposing the same object more than once is allowed by the IDisposable pattern, but the
    /// object must not be used after this call.
    /// </summary>
    static void DisposeOf(IDisposable disposable) => disposable.Dispose();

    static IEnumerator<IGrouping<string, OrgUsageRow>> GetGroupEnumerator(IEnumerable<IGrouping<string, OrgUsageRow>> groups) => groups.GetEnumerator();

    static string RowSyncId(OrgUsageRow row) => row.syncId;

    static List<string> DatesBetween(string from, string to) => DateRange(from, to);

    static int HolidayWorkOf(AttendanceStats stats) => stats.HolidayWork;

    static string MergeTopItems(IEnumerable<string> items) => MergeTop(items);

    static CultureInfo FormatCulture() => CultureInfo.InvariantCulture;

    static string AverageTime(List<TimeSpan> times) => AvgTime(times);

    /// <summary>
    /// Returns true for null, "", and strings made only of whitespace such as "  ".
    /// </summary>
    static bool IsEmptyText(string text) => string.IsNullOrWhiteSpace(text);

    static bool IsMissing(string text) => string.IsNullOrWhiteSpace(text);

    /// <summary>
    /// Trim throws NullReferenceException on null, so the text should be checked with IsMissing or
    /// IsEmptyText first.
    /// </summary>
    static string TrimText(string text) => text.Trim();

    static IEnumerable<string> WhereStrings(IEnumerable<string> values, Func<string, bool> predicate) => values.Where(predicate);

    static void SetAttendance(TeamReportResult result, List<AttendanceVm> attendance) => result.Attendance = attendance;

    static void SetTrendTotalActive(TrendVm trend, string totalActive) => trend.TotalActiveStr = totalActive;

    static void SetMultimedia(SnapshotVm snapshot, string multimedia) => snapshot.MultimediaStr = multimedia;

    static IEnumerable<IGrouping<string, OrgUsageRow>> GroupUsage(IEnumerable<OrgUsageRow> rows, Func<OrgUsageRow, string> key) => rows.GroupBy(key);

    /// <summary>
    /// Forwards to BuildAttendance with the same arguments; that method writes its results into the
    /// result object that is passed in.
    /// </summary>
    static void AppendAttendance(List<OrgUsageRow> all, TeamReportResult result, Dictionary<string, AttendanceAccount> accounts, string from, string to)
        => BuildAttendance(all, result, accounts, from, to);

    static IEnumerable<TimeSpan> SelectClockTimes(IEnumerable<DateTime?> times, Func<DateTime?, TimeSpan> selector) => times.Select(selector);

    /// <summary>
    /// Key is the value the key selector produced for every row in the group.
    /// </summary>
    static string GroupKey(IGrouping<string, OrgUsageRow> group) => group.Key;

    static string FormatDateText(string date) => FmtDate(date);

    static void SetRowProductivePct(AttendanceRow row, string productivePct) => row.ProductivePct = productivePct;

    static string ConcatThree(string first, string second, string third) => first + second + third;

    static void SetRowTotalSec(AttendanceRow row, int totalSec) => row.TotalSec = totalSec;

    static int ListCount(List<string> list) => list.Count;

    static string DayName(string date) => DayOf(date);

    static string JoinValues(string separator, IEnumerable<string> values) => string.Join(separator, values);

    static void SetRowDayLabel(AttendanceRow row, string day) => row.Day = day;

    /// <summary>
    /// Length throws on null.
    /// </summary>
    static int TextLength(string text) => text.Length;

    static void SetRowSortDate(AttendanceRow row, string sortDate) => row.SortDate = sortDate;

    static void SetRowUnproductiveHrs(AttendanceRow row, string unproductiveHrs) => row.UnproductiveHrs = unproductiveHrs;

    static void SetToDate(TeamReportResult result, string toDate) => result.ToDate = toDate;

    static void Release(IDisposable disposable) => disposable.Dispose();

    static CultureInfo ParseCulture() => CultureInfo.InvariantCulture;

    /// <summary>
    /// First throws InvalidOperationException when the sequence is empty, so only call it on groups
    /// that are known to hold rows.
    /// </summary>
    static OrgUsageRow FirstOf(IEnumerable<OrgUsageRow> rows) => rows.First();

    static void SetDayRecordCount(TeamReportResult result, int count) => result.DayRecordCount = count;

    static void SetProdStr(ProductivityVm vm, string prod) => vm.ProdStr = prod;

    static IGrouping<string, OrgUsageRow> CurrentUserGroup(IEnumerator<IGrouping<string, OrgUsageRow>> groups) => groups.Current;

    static int LateOf(AttendanceStats stats) => stats.Late;

    static int StatsEarlyOut(AttendanceStats stats) => stats.EarlyOut;

    /// <summary>
    /// The returned enumerator must be disposed, for example with Release or DisposeOf, once
    /// enumeration ends.
    /// </summary>
    static IEnumerator<IGrouping<string, OrgUsageRow>> GetUserGroupEnumerator(IEnumerable<IGrouping<string, OrgUsageRow>> groups) => groups.GetEnumerator();

    /// <summary>
    /// Fractional minutes are allowed: 1.5 gives 90 seconds, and 90 gives 1 hour 30 minutes.
    /// </summary>
    static TimeSpan Minutes(double minutes) => TimeSpan.FromMinutes(minutes);
}
