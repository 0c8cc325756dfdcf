/*
 * Builds parts of a per-user period report and its charts as small static steps, plus thin
 * wrappers over LINQ, expression trees, Entity Framework sets, chart objects and locking. Every
 * report step takes the same long list of ref locals, so what one step writes (closure, builder,
 * lists, activity bounds, lock flag) is what a later step reads. Each step picks what runs next by
 * writing a number into state and returning null. BeginReport creates the closure and the empty
 * lists, so the steps that read dailyMetrics or sessionDurations need it to have run first. Chart
 * steps such as AddSlotPoint follow the same pattern with their own shorter parameter list and
 * return nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.EntityFrameworkCore;
using NLog;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.BusinessLogic.DTO;

namespace SeldeTro
{
    public partial class AutomaticReportSender
    {
        /// <summary>
        /// The predicate is an expression tree, not a delegate, so the query provider behind source
        /// translates it instead of calling it in memory; it runs only when the query is
        /// enumerated.
        /// </summary>
        private static IQueryable<DailyTaskUpdate> WhereDailyTaskUpdates(IQueryable<DailyTaskUpdate> source, Expression<Func<DailyTaskUpdate, bool>> predicate) => Queryable.Where(source, predicate);
        /// <summary>
        /// Expression.Equal throws InvalidOperationException when no equality operator is defined
        /// between the two operand types. MakeEqual2 through MakeEqual5 build the same node.
        /// </summary>
        private static BinaryExpression MakeEqual(Expression left, Expression right) => Expression.Equal(left, right);
        private static BinaryExpression MakeEqual2(Expression left, Expression right) => Expression.Equal(left, right);
        /// <summary>
        /// Returns the chart's own title collection, so adding to the result changes the chart
        /// directly.
        /// </summary>
        private static TitleCollection GetChartTitles(Chart chart) => chart.Titles;
        private static BinaryExpression MakeEqual3(Expression left, Expression right) => Expression.Equal(left, right);
        /// <summary>
        /// Resolves a field from a runtime handle.
        /// </summary>
        private static FieldInfo GetFieldFromHandle(RuntimeFieldHandle handle) => FieldInfo.GetFieldFromHandle(handle);
        /// <summary>
        /// C# concatenation treats a null operand as empty, so ConcatStrings("a", null) gives "a"
        /// and never throws. ConcatStrings2 and ConcatStrings3 behave the same.
        /// </summary>
        private static string ConcatStrings(string first, string second) => first + second;
        /// <summary>
        /// Each call returns a new builder struct. CreateTaskBuilder2 does the same.
        /// </summary>
        private static AsyncTaskMethodBuilder CreateTaskBuilder() => AsyncTaskMethodBuilder.Create();
        /// <summary>
        /// Expression.Constant throws ArgumentException when value cannot be assigned to type.
        /// MakeConstant2 and MakeConstant3 are the same wrapper.
        /// </summary>
        private static ConstantExpression MakeConstant(object value, Type type) => Expression.Constant(value, type);
        private static string ConcatStrings2(string first, string second) => first + second;
        /// <summary>
        /// The value collection is a live view, so later changes to the dictionary show through it.
        /// </summary>
        private static Dictionary<string, int>.ValueCollection GetDictionaryValues(Dictionary<string, int> dictionary) => dictionary.Values;
        /// <summary>
        /// Touches none of the shared locals. It only sets state to 147 and returns null, handing
        /// control to whichever step that number selects.
        /// </summary>
        private static string MoveToNextReportStep
                (ref int state, ref int b, ref int c, Exception d, ref PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime currentDate,
                    ref List<object> l, ref List<WebsiteViewModel> m, ref object lockObject, ref object o, ref int p, ref int q, ref int r, ref DateTime s, ref DateTime t, ref int u, ref int position, ref int w, ref int x,
                    ref List<TimeSpan> y, ref List<TimeSpan> sessionDurations, ref TimeSpan at, ref TimeSpan averageSession, ref DateTime firstActivity, ref DateTime lastActivity, ref int total, ref int? ct, ref bool cu, ref eq cx, ref bool cy,
                    ref int db, ref List<aa<object, int>> dd, ref List<ab<string, int, int>> @do, ref DailyMetric dt, ref ac<int, int> en, ref Dictionary<string, int> ev, ref bool lockTaken,
                    ref ParameterExpression fd, ref List<ApplicationCategory> fg, ref List<aa<object, int>>.Enumerator fl, ref er fn, ref string hi, ref Dictionary<string, int> id,
                    ref string @if, ref int @in, ref int ip, ref int @is, ref string ki, ref int kv, ref string lo, ref string lv, ref string me, ref string mg, ref string ok, ref string on, ref string @or,
                    ref string pb, ref string pe, ref StringBuilder pr, ref StringBuilderAppendInterpolatedStringHandler rb, ref string rc, ref string re, ref List<AccessRequestRecord>.Enumerator rs,
                    ref AccessRequestRecord sb, ref string st, ref string sw, ref List<RulesBroken>.Enumerator to, ref RulesBroken tp, ref IEnumerator<KeyValuePair<string, int>> ts,
                    ref KeyValuePair<string, int> vk, ref List<DailyMetric>.Enumerator vm, ref DailyMetric acc, ref DateTime add, ref string age, ref string agg,
                    ref string aid, ref string all, ref string and, ref string app, ref string bmp, ref int box, ref es boy, ref string cat, ref string cfg, ref string cmb, ref int csv, ref int ctx,
                    ref List<ab<string, int, int>>.Enumerator cur, ref ab<string, int, int> cut, ref string day, ref string dir, ref string doc, ref int dom, User user, DateTime startDate, DateTime endDate, AutomaticReportSender sender)
        { state = 147; return default; }
        /// <summary>
        /// A null monthYear clears the record's MonthYear.
        /// </summary>
        private static void SetMonthYear(EmailSendRecord record, int? monthYear) => record.MonthYear = monthYear;
        /// <summary>
        /// Monitor.Enter sets lockTaken to true once the lock is held and throws ArgumentException
        /// if lockTaken is already true. This is why PrepareDatabaseLock resets it to false first,
        /// and the caller must release the lock only when the flag is true.
        /// </summary>
        private static void EnterLock(object lockObject, ref bool lockTaken) => Monitor.Enter(lockObject, ref lockTaken);
        /// <summary>
        /// Derives the session summary from the lists filled by earlier steps. It resets total,
        /// then branches on the WorkHourTargets feature flag.
        /// </summary>
        private static string ComputeSessionSummary(ref int state, ref int b, ref int c, Exception d, ref PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime currentDate,
            ref List<object> l, ref List<WebsiteViewModel> m, ref object lockObject, ref object o, ref int p, ref int q, ref int r, ref DateTime s, ref DateTime t, ref int u, ref int position, ref int w, ref int x,
            ref List<TimeSpan> y, ref List<TimeSpan> sessionDurations, ref TimeSpan at, ref TimeSpan averageSession, ref DateTime firstActivity, ref DateTime lastActivity, ref int total, ref int? ct, ref bool cu, ref eq cx, ref bool cy,
            ref int db, ref List<aa<object, int>> dd, ref List<ab<string, int, int>> @do, ref DailyMetric dt, ref ac<int, int> en, ref Dictionary<string, int> ev, ref bool lockTaken,
            ref ParameterExpression fd, ref List<ApplicationCategory> fg, ref List<aa<object, int>>.Enumerator fl, ref er fn, ref string hi, ref Dictionary<string, int> id,
            ref string @if, ref int @in, ref int ip, ref int @is, ref string ki, ref int kv, ref string lo, ref string lv, ref string me, ref string mg, ref string ok, ref string on, ref string @or,
            ref string pb, ref string pe, ref StringBuilder pr, ref StringBuilderAppendInterpolatedStringHandler rb, ref string rc, ref string re, ref List<AccessRequestRecord>.Enumerator rs,
            ref AccessRequestRecord sb, ref string st, ref string sw, ref List<RulesBroken>.Enumerator to, ref RulesBroken tp, ref IEnumerator<KeyValuePair<string, int>> ts,
            ref KeyValuePair<string, int> vk, ref List<DailyMetric>.Enumerator vm, ref DailyMetric acc, ref DateTime add, ref string age, ref string agg,
            ref string aid, ref string all, ref string and, ref string app, ref string bmp, ref int box, ref es boy, ref string cat, ref string cfg, ref string cmb, ref int csv, ref int ctx,
            ref List<ab<string, int, int>>.Enumerator cur, ref ab<string, int, int> cut, ref string day, ref string dir, ref string doc, ref int dom, User user, DateTime startDate, DateTime endDate, AutomaticReportSender sender)
        {
            // The selector's values are averaged and turned back into a TimeSpan; the cast to long
            // drops any fractional tick. Sessions of 30 and 90 minutes (18,000,000,000 and
            // 54,000,000,000 ticks) average to 36,000,000,000 ticks, which is 60 minutes. An empty
            // sessionDurations list throws InvalidOperationException here.
            averageSession = TimeSpan.FromTicks((long)sessionDurations.Average(ReportLambdaCache.Instance.TicksOf));
            // Keeps only metrics that pass HasFirstActivity and takes the earliest by
            // FirstActivityOf. For first activities of 08:10 and 07:55, firstActivity becomes
            // 07:55. When no metric qualifies, FirstOrDefault gives null and the ?? yields
            // DateTime.MinValue.
            firstActivity = dailyMetrics.Where(ReportLambdaCache.Instance.HasFirstActivity).OrderBy(ReportLambdaCache.Instance.FirstActivityOf).FirstOrDefault()?.FirstActivity ?? DateTime.MinValue;
            // Mirrors the previous line with a descending sort, so the latest qualifying
            // LastActivity wins. DateTime.MinValue again marks the no-data case, so readers must
            // test for it rather than treat it as a real time.
            lastActivity = dailyMetrics.Where(ReportLambdaCache.Instance.HasLastActivity).OrderByDescending(ReportLambdaCache.Instance.LastActivityOf).FirstOrDefault()?.LastActivity ?? DateTime.MinValue;
            // Starts the shared counter at zero for the steps after this one.
            total = 0;
            // With WorkHourTargets on, control goes to step 56; otherwise it goes to 58.
            state = FeatureFlags.WorkHourTargets ? 56 : 58;
            return default;
        }
        /// <summary>
        /// Deferred LINQ filter: the predicate runs only when the result is enumerated, and again
        /// on every enumeration.
        /// </summary>
        private static IEnumerable<AppUserCurrentUsageDayWise> FilterDayWiseUsage(IEnumerable<AppUserCurrentUsageDayWise> source, Func<AppUserCurrentUsageDayWise, bool> predicate) => Enumerable.Where(source, predicate);
        private static void AddChartArea(Collection<ChartArea> areas, ChartArea area) => areas.Add(area);
        private static string BeginReport
                (ref int state, ref int b, ref int c, Exception d, ref PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime currentDate,
                    ref List<object> l, ref List<WebsiteViewModel> m, ref object lockObject, ref object o, ref int p, ref int q, ref int r, ref DateTime s, ref DateTime t, ref int u, ref int position, ref int w,
                    ref int x, ref List<TimeSpan> y, ref List<TimeSpan> sessionDurations, ref TimeSpan at, ref TimeSpan averageSession, ref DateTime firstActivity, ref DateTime lastActivity, ref int total, ref int? ct, ref bool cu, ref eq cx,
                    ref bool cy, ref int db, ref List<aa<object, int>> dd, ref List<ab<string, int, int>> @do, ref DailyMetric dt, ref ac<int, int> en, ref Dictionary<string, int> ev, ref bool lockTaken,
                    ref ParameterExpression fd, ref List<ApplicationCategory> fg, ref List<aa<object, int>>.Enumerator fl, ref er fn, ref string hi, ref Dictionary<string, int> id,
                    ref string @if, ref int @in, ref int ip, ref int @is, ref string ki, ref int kv, ref string lo, ref string lv, ref string me, ref string mg, ref string ok, ref string on, ref string @or,
                    ref string pb, ref string pe, ref StringBuilder pr, ref StringBuilderAppendInterpolatedStringHandler rb, ref string rc, ref string re, ref List<AccessRequestRecord>.Enumerator rs,
                    ref AccessRequestRecord sb, ref string st, ref string sw, ref List<RulesBroken>.Enumerator to, ref RulesBroken tp, ref IEnumerator<KeyValuePair<string, int>> ts,
                    ref KeyValuePair<string, int> vk, ref List<DailyMetric>.Enumerator vm, ref DailyMetric acc, ref DateTime add, ref string age, ref string agg,
                    ref string aid, ref string all, ref string and, ref string app, ref string bmp, ref int box, ref es boy, ref string cat, ref string cfg, ref string cmb, ref int csv, ref int ctx,
                    ref List<ab<string, int, int>>.Enumerator cur, ref ab<string, int, int> cut, ref string day, ref string dir, ref string doc, ref int dom, User user, DateTime startDate, DateTime endDate,
                    AutomaticReportSender sender)
        {
            // Creates the state that every later step shares: the closure holding user and period
            // bounds, a new builder and empty lists. The date cursor starts at the period's start
            // date. This must run before the metric steps, because they call methods on these
            // lists and a null list would throw.
            closure = new PeriodReportClosure{user = user, startDate = startDate, endDate = endDate}; builder = new StringBuilder(); items = new List<object>(); websites = new List<WebsiteViewModel>(); dailyMetrics = new List<DailyMetric>(); currentDate = closure.startDate; state = 44;
            return default;
        }
        private static MemberExpression MakeProperty(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);
        private static DbSet<DailyTaskUpdate> GetDailyTaskUpdates(CustomDbContext context) => context.DailyTaskUpdate;
        /// <summary>
        /// The pair is passed by ref only to avoid copying the struct; its Key is read and nothing
        /// is changed.
        /// </summary>
        private static string GetPairKey(ref KeyValuePair<string, int> pair) => pair.Key;
        private static void SetAxisInterval(Axis axis, double interval) => axis.Interval = interval;
        /// <summary>
        /// Taking the builder by ref means Task is read from the caller's builder itself, not from
        /// a copy of the struct.
        /// </summary>
        private static Task<PcActivityAssets> GetAssetsTask(ref AsyncTaskMethodBuilder<PcActivityAssets> builder) => builder.Task;
        /// <summary>
        /// The date is read, not changed; a new value is returned. Fractional days work, so 1.5
        /// adds 36 hours.
        /// </summary>
        private static DateTime AddDaysTo(ref DateTime date, double days) => date.AddDays(days);
        /// <summary>
        /// Fills a one-element char array, stores the array in holder, builds the returned string
        /// from it and resets index to 0. new string(char[]) copies the characters, so later writes
        /// through holder do not change the returned string.
        /// </summary>
        private static string BuildCharacterString(ref int a, ref int index, ref int c, ref object holder, ref DefaultInterpolatedStringHandler e, ref TimeSpan? f, ref DateTime? g) { char[] i = new char[1]; object h = i; holder = h; ((char[])holder)[0] = (char)(246u ^ 8418u); string k = new string(i); index = 0; return k; }
        /// <summary>
        /// Writes the image, encoded in the given format, into the stream.
        /// </summary>
        private static void SaveImage(Image image, Stream stream, ImageFormat format) => image.Save(stream, format);
        private static ConstantExpression MakeConstant2(object value, Type type) => Expression.Constant(value, type);
        /// <summary>
        /// Expression.Lambda checks the parameters against Func&lt;EmailSendRecord, bool&gt;, so
        /// the array must hold exactly one parameter of a matching type, or it throws
        /// ArgumentException.
        /// </summary>
        private static Expression<Func<EmailSendRecord, bool>> MakeEmailRecordLambda(Expression body, ParameterExpression[] parameters) => Expression.Lambda<Func<EmailSendRecord, bool>>(body, parameters);
        private static AsyncTaskMethodBuilder CreateTaskBuilder2() => AsyncTaskMethodBuilder.Create();
        /// <summary>
        /// Resets the position counter to 0 on both paths. Control goes to step 49 when at least
        /// one daily metric exists and to 48 when the list is empty.
        /// </summary>
        private static string CheckDailyMetrics(ref int state, ref int b, ref int c, Exception d, ref PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime currentDate,
                    ref List<object> l, ref List<WebsiteViewModel> m, ref object lockObject, ref object o, ref int p, ref int q, ref int r, ref DateTime s, ref DateTime t, ref int u, ref int position, ref int w, ref int x,
                    ref List<TimeSpan> y, ref List<TimeSpan> sessionDurations, ref TimeSpan at, ref TimeSpan averageSession, ref DateTime firstActivity, ref DateTime lastActivity, ref int total, ref int? ct, ref bool cu, ref eq cx, ref bool cy,
                    ref int db, ref List<aa<object, int>> dd, ref List<ab<string, int, int>> @do, ref DailyMetric dt, ref ac<int, int> en, ref Dictionary<string, int> ev, ref bool lockTaken,
                    ref ParameterExpression fd, ref List<ApplicationCategory> fg, ref List<aa<object, int>>.Enumerator fl, ref er fn, ref string hi, ref Dictionary<string, int> id,
                    ref string @if, ref int @in, ref int ip, ref int @is, ref string ki, ref int kv, ref string lo, ref string lv, ref string me, ref string mg, ref string ok, ref string on, ref string @or,
                    ref string pb, ref string pe, ref StringBuilder pr, ref StringBuilderAppendInterpolatedStringHandler rb, ref string rc, ref string re, ref List<AccessRequestRecord>.Enumerator rs,
                    ref AccessRequestRecord sb, ref string st, ref string sw, ref List<RulesBroken>.Enumerator to, ref RulesBroken tp, ref IEnumerator<KeyValuePair<string, int>> ts,
                    ref KeyValuePair<string, int> vk, ref List<DailyMetric>.Enumerator vm, ref DailyMetric acc, ref DateTime add, ref string age, ref string agg,
                    ref string aid, ref string all, ref string and, ref string app, ref string bmp, ref int box, ref es boy, ref string cat, ref string cfg, ref string cmb, ref int csv, ref int ctx,
                    ref List<ab<string, int, int>>.Enumerator cur, ref ab<string, int, int> cut, ref string day, ref string dir, ref string doc, ref int dom, User user, DateTime startDate, DateTime endDate, AutomaticReportSender sender)
        { position = 0; state = dailyMetrics.Any() ? 49 : 48; return default; }
        private static ConstantExpression MakeConstant3(object value, Type type) => Expression.Constant(value, type);
        /// <summary>
        /// OrderByDescending is stable and deferred, so websites with equal keys keep their
        /// original relative order, and the sort runs only when the result is enumerated.
        /// </summary>
        private static IOrderedEnumerable<WebsiteViewModel> OrderWebsitesDescending(IEnumerable<WebsiteViewModel> source, Func<WebsiteViewModel, int> keySelector) => Enumerable.OrderByDescending(source, keySelector);
        /// <summary>
        /// Picks the lock object from the same static holder as GetDbContext and clears lockTaken,
        /// which is what EnterLock needs before Monitor.Enter. Then it hands control to step 66.
        /// </summary>
        private static string PrepareDatabaseLock(ref int state, ref int b, ref int c, Exception d, ref PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime currentDate,
                    ref List<object> l, ref List<WebsiteViewModel> m, ref object lockObject, ref object o, ref int p, ref int q, ref int r, ref DateTime s, ref DateTime t, ref int u, ref int position, ref int w, ref int x,
                    ref List<TimeSpan> y, ref List<TimeSpan> sessionDurations, ref TimeSpan at, ref TimeSpan averageSession, ref DateTime firstActivity, ref DateTime lastActivity, ref int total, ref int? ct, ref bool cu, ref eq cx, ref bool cy,
                    ref int db, ref List<aa<object, int>> dd, ref List<ab<string, int, int>> @do, ref DailyMetric dt, ref ac<int, int> en, ref Dictionary<string, int> ev, ref bool lockTaken,
                    ref ParameterExpression fd, ref List<ApplicationCategory> fg, ref List<aa<object, int>>.Enumerator fl, ref er fn, ref string hi, ref Dictionary<string, int> id,
                    ref string @if, ref int @in, ref int ip, ref int @is, ref string ki, ref int kv, ref string lo, ref string lv, ref string me, ref string mg, ref string ok, ref string on, ref string @or,
                    ref string pb, ref string pe, ref StringBuilder pr, ref StringBuilderAppendInterpolatedStringHandler rb, ref string rc, ref string re, ref List<AccessRequestRecord>.Enumerator rs,
                    ref AccessRequestRecord sb, ref string st, ref string sw, ref List<RulesBroken>.Enumerator to, ref RulesBroken tp, ref IEnumerator<KeyValuePair<string, int>> ts,
                    ref KeyValuePair<string, int> vk, ref List<DailyMetric>.Enumerator vm, ref DailyMetric acc, ref DateTime add, ref string age, ref string agg,
                    ref string aid, ref string all, ref string and, ref string app, ref string bmp, ref int box, ref es boy, ref string cat, ref string cfg, ref string cmb, ref int csv, ref int ctx,
                    ref List<ab<string, int, int>>.Enumerator cur, ref ab<string, int, int> cut, ref string day, ref string dir, ref string doc, ref int dom, User user, DateTime startDate, DateTime endDate, AutomaticReportSender sender)
        { lockObject = staticClassApplication.ucCustomDbContextObjLock; lockTaken = false; state = 66; return default; }
        private static BinaryExpression MakeEqual5(Expression left, Expression right) => Expression.Equal(left, right);
        private static Type GetTypeFromHandle2(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
        /// <summary>
        /// Reads the user id captured in the closure.
        /// </summary>
        private static int GetUserId(UserDayClosure closure) => closure.userId;
        /// <summary>
        /// Returns the single context held in a static field, so every caller gets the same
        /// instance.
        /// </summary>
        private static CustomDbContext GetDbContext() => staticClassApplication.ucCustomDbContextObj;
        /// <summary>
        /// Turns one slot's usage from seconds into minutes: 450 seconds gives 7.5. It then creates
        /// a point with X at the slot start and Y at those minutes. A result of zero or less,
        /// negatives included, sends control to step 21; a positive result goes to 20. The point is
        /// only created here, not added to any series.
        /// </summary>
        private static void AddSlotPoint(ref int state, ref int b, ref int c, Exception d, ref object e, ref TimeSpan f, ref ChartArea g, ref DefaultInterpolatedStringHandler h, ref List<j<int, string>>.Enumerator i, ref SlotUsageClosure k, ref Color l, ref Series m, ref List<TimeSlotData>.Enumerator n, ref TimeSlotData slot, ref Func<AppUsageInSlot, bool> p, ref AppUsageInSlot usage, ref double minutes, ref DataPoint point, ref Legend t, ref DateTime u, ref DateTime v, Chart w, int x, List<TimeSlotData> y)
        { minutes = usage.TotalSeconds / 60d; point = new DataPoint(); point.SetValueXY(slot.SlotStart, minutes); state = minutes <= 0d ? 21 : 20; }
        private static DbSet<EmailSendRecord> GetEmailSendRecords(CustomDbContext context) => context.EmailSendRecords;
        private static void SetAxisInterval2(Axis axis, double interval) => axis.Interval = interval;
        private static void SetSlotEnd(TimeSlotData slot, DateTime slotEnd) => slot.SlotEnd = slotEnd;
        private static BinaryExpression MakeEqual4(Expression left, Expression right) => Expression.Equal(left, right);
        /// <summary>
        /// Writes 5 and 25 into the two counters that follow state and leaves state itself
        /// unchanged.
        /// </summary>
        private static void SetChartDefaults(ref int state, ref int firstValue, ref int secondValue, Exception d, ref object e, ref TimeSpan f, ref ChartArea g, ref DefaultInterpolatedStringHandler h, ref List<j<int, string>>.Enumerator i, ref SlotUsageClosure k, ref Color l, ref Series m, ref List<TimeSlotData>.Enumerator n, ref TimeSlotData slot, ref Func<AppUsageInSlot, bool> p, ref AppUsageInSlot usage, ref double minutes, ref DataPoint point, ref Legend t, ref DateTime u, ref DateTime v, Chart w, int x, List<TimeSlotData> y)
        { firstValue = 5; secondValue = 25; }
        private static string ConcatStrings3(string first, string second) => first + second;
        private static string GetExceptionMessage(Exception exception) => exception.Message;
        /// <summary>
        /// The indexer throws KeyNotFoundException for a missing key and ArgumentNullException for
        /// a null key.
        /// </summary>
        private static string GetDictionaryEntry(Dictionary<string, string> dictionary, string key) => dictionary[key];
        /// <summary>
        /// A static member of the class can read the private field of any instance passed in.
        /// </summary>
        private static int GetCheckIntervalMinutes(AutomaticReportSender sender) => sender._checkIntervalMinutes;
        /// <summary>
        /// Reads the statistics' TotalTime as is, with no conversion.
        /// </summary>
        private static int GetTotalTime(UsageStatistics statistics) => statistics.TotalTime;
    }
}
