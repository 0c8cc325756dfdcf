/*
 * One-line private forwarding helpers for the static team report builder. Each wraps a single
 * field read or write, a LINQ or collection call, an enumerator step, or a call into another
 * builder method, so the report code can use it as one call. The helpers keep no state of their
 * own. GetUsers reads shared application data and GetToday reads the clock. The ref-taking and
 * ref-returning helpers let callers step a struct enumerator or change a field in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team;

/// <summary>팀 리포트 조립기(정적).</summary>
public static partial class TeamReportBuilder
{
    private static bool AccountIsHoliday(AttendanceAccount account, string day) => account.IsHoliday(day);

    private static List<long> ToLongList(IEnumerable<long> values) => values.ToList();

    private static int PctShare(int num, int den) => Pct(num, den);

    /// <summary>
    /// The List enumerator is a struct, so it is taken by ref; disposing a copy would leave the
    /// caller's instance untouched.
    /// </summary>
    private static void DisposeEnumerator(ref List<string>.Enumerator e) => e.Dispose();

    private static string FmtDate(DateTime d) => Fmt(d);

    /// <summary>
    /// int.ToString() formats with the current culture, unlike the Invariant culture returned
    /// below.
    /// </summary>
    private static string IntToString(ref int value) => value.ToString();

    private static void SetProductivePct(AttendanceRow r, string v) => r.ProductivePct = v;

    private static int GetNeutralSec(OrgUsageRow r) => r.neutralSec;

    private static void AddSnapshot(List<SnapshotVm> list, SnapshotVm snap) => list.Add(snap);

    private static int CountTrends(List<TrendVm> list) => list.Count;

    /// <summary>
    /// A bool key sorts true before false, and the sort is stable. For flags [false, true, true]
    /// the two true items come first in their input order, then the false one.
    /// </summary>
    private static IOrderedEnumerable<SnapshotVm> OrderSnapshotsDescending(IEnumerable<SnapshotVm> items, Func<SnapshotVm, bool> key) => items.OrderByDescending(key);

    private static int GetOffDayWork(AttendanceStats s) => s.OffDayWork;

    /// <summary>
    /// The + operator treats null as empty, so Concat2(null, "x") gives "x".
    /// </summary>
    private static string Concat2(string first, string second) => first + second;

    private static bool AccountAssessByActive(AttendanceAccount account) => account.AssessByActive;

    private static void SetUnproductiveHrs(AttendanceRow r, string v) => r.UnproductiveHrs = v;

    private static TimeSpan GetTimeOfDay(ref DateTime d) => d.TimeOfDay;

    /// <summary>
    /// Taken by ref so MoveNext advances the caller's enumerator; stepping a copy would leave the
    /// caller's position unchanged. It throws InvalidOperationException if the list changed during
    /// enumeration.
    /// </summary>
    private static bool MoveNextString(ref List<string>.Enumerator e) => e.MoveNext();

    /// <summary>
    /// Returns a reference to the counter field, so LateRef(s)++ raises s.Late on that object by
    /// one.
    /// </summary>
    private static ref int LateRef(AttendanceStats stats) => ref stats.Late;

    private static string PersonLabelText(string d, string ko, string en) => PersonLabel(d, ko, en);

    /// <summary>
    /// ContainsKey throws ArgumentNullException on a null key.
    /// </summary>
    private static bool HasAccount(Dictionary<string, AttendanceAccount> accounts, string key) => accounts.ContainsKey(key);

    private static List<User> GetUsers() => staticClassApplication.liUsers;

    /// <summary>
    /// Local date with the time at midnight; calls on either side of midnight return different
    /// days.
    /// </summary>
    private static DateTime GetToday() => DateTime.Today;

    /// <summary>
    /// Yields at most count items in input order: fewer if the source is short, none if count is
    /// zero or negative.
    /// </summary>
    private static IEnumerable<KeyValuePair<string, int>> TakeTop(IEnumerable<KeyValuePair<string, int>> items, int count) => items.Take(count);

    private static string Concat4(string p1, string p2, string p3, string p4) => p1 + p2 + p3 + p4;

    private static int CountLongs(List<long> list) => list.Count;

    private static int PctOf(int num, int den) => Pct(num, den);

    private static bool WorkHourTargetsEnabled() => FeatureFlags.WorkHourTargets;

    /// <summary>
    /// First throws InvalidOperationException on an empty sequence, so callers must pass at least
    /// one row.
    /// </summary>
    private static OrgUsageRow FirstUsage(IEnumerable<OrgUsageRow> rows) => rows.First();

    private static void SetVsTeam(TrendVm r, string v) => r.VsTeam = v;

    private static List<SnapshotVm> NewSnapshotList() => new List<SnapshotVm>();

    private static bool MoveNextItem(IEnumerator en) => en.MoveNext();

    private static AttendanceStats NewStats() => new AttendanceStats();

    private static List<OrgUsageRow> ToUsageList(IEnumerable<OrgUsageRow> rows) => rows.ToList();

    private static List<string> DateRangeList(string from, string to) => DateRange(from, to);

    /// <summary>
    /// Same by-ref stepping as MoveNextString.
    /// </summary>
    private static bool MoveNextStringItem(ref List<string>.Enumerator e) => e.MoveNext();

    private static int CountUsages(List<OrgUsageRow> rows) => rows.Count;

    private static bool AccountIsWorkDay(AttendanceAccount a, DateTime ts) => a.IsWorkDay(ts);

    /// <summary>
    /// Assigning through the returned reference changes the account's own WorkStart, and the same
    /// holds for WorkEndRef.
    /// </summary>
    private static ref TimeSpan? WorkStartRef(AttendanceAccount a) => ref a.WorkStart;

    private static AttendanceRow NewAttendanceRow() => new AttendanceRow();

    private static void SetStatusTip(AttendanceRow r, string v) => r.StatusTip = v;

    private static string CurrentString(IEnumerator<string> en) => en.Current;

    private static CultureInfo Invariant() => CultureInfo.InvariantCulture;

    private static TrendVm CurrentTrend(IEnumerator<TrendVm> it) => it.Current;

    private static void SetTotalActiveStr(AttendanceVm r, string v) => r.TotalActiveStr = v;

    private static void SetDaysPresent(AttendanceVm r, int v) => r.DaysPresent = v;

    private static void SetProdPctStr(SnapshotVm s, string v) => s.ProdPctStr = v;

    private static void RunBuildProductivity(List<OrgUsageRow> users, TeamReportResult o) => BuildProductivity(users, o);

    private static string DurText(int sec) => Dur(sec);

    private static AttendanceAccount AccountOf(ref KeyValuePair<string, AttendanceAccount> kv) => kv.Value;

    private static AttendanceRow MakeAttendanceRow(List<OrgUsageRow> users, string name, string dept, string acct, string ds, int presence, bool overridden, AttendanceAccount acctObj, string phoneDig, string phoneDisplay)
        => MakeAttRow(users, name, dept, acct, ds, presence, overridden, acctObj, phoneDig, phoneDisplay);

    private static ref TimeSpan? WorkEndRef(AttendanceAccount a) => ref a.WorkEnd;

    private static void SetUnproductiveSec(AttendanceRow r, int v) => r.UnproductiveSec = v;

    /// <summary>
    /// Returns a reference like LateRef, so the off-day counter can be bumped in place.
    /// </summary>
    private static ref int OffDayWorkRef(AttendanceStats stats) => ref stats.OffDayWork;

    private static void SetUserEmail(AttendanceRow r, string v) => r.UserEmail = v;

    /// <summary>
    /// Where, Select and GroupBy here are lazy: delegates run only when the result is enumerated
    /// and run again on each re-enumeration. ToUsageList or ToLongList fixes a snapshot.
    /// </summary>
    private static IEnumerable<OrgUsageRow> FilterUsages(IEnumerable<OrgUsageRow> rows, Func<OrgUsageRow, bool> predicate) => rows.Where(predicate);

    private static IEnumerable<DateTime?> SelectDates(IEnumerable<OrgUsageRow> rows, Func<OrgUsageRow, DateTime?> selector) => rows.Select(selector);

    private static AttendanceRow ZeroRowFor(AttendanceAccount a) => MakeZeroRow(a);

    /// <summary>
    /// Groups come out in order of each key's first appearance, and rows inside a group keep their
    /// input order.
    /// </summary>
    private static IEnumerable<IGrouping<string, OrgUsageRow>> GroupUsages(IEnumerable<OrgUsageRow> r, Func<OrgUsageRow, string> k) => r.GroupBy(k);

    private static void SetHoursNotMet(AttendanceRow r, bool v) => r.HoursNotMet = v;

    private static void SetDate(AttendanceRow r, string v) => r.Date = v;

    private static int GetOvertimeSec(AttendanceStats s) => s.OvertimeSec;

    private static void SetLastSeen(SnapshotVm s, string v) => s.LastSeen = v;

    /// <summary>
    /// Min throws InvalidOperationException when the sequence is empty.
    /// </summary>
    private static TimeSpan MinTime(IEnumerable<TimeSpan> e) => e.Min();

    private static string AccountEmail(AttendanceAccount a) => a.Email;

    private static IEnumerable<string> FilterStrings(IEnumerable<string> e, Func<string, bool> p) => e.Where(p);

    /// <summary>
    /// Throws ArgumentOutOfRangeException when i is negative or not less than the list count.
    /// </summary>
    private static string ItemAt(List<string> l, int i) => l[i];

}
