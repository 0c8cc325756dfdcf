/*
 * Supplies part of AutomaticReportSender's report-building code. It has small static wrappers
 * around chart, form, logger, Entity Framework and record members, plus step methods that compute
 * daily usage figures, read the user's minimum-hour settings and rank applications and domains.
 * The step methods share one long list of ref parameters, so a value one step writes, such as
 * dayDurations or top10AppByUsage, stays visible to every later step given the same variables.
 * Apart from InsertText, each step returns default, a null string, and writes the number of the
 * step to run next into nextState. InsertText instead returns the edited text and leaves nextState
 * alone. Several wrappers read static members of staticClassApplication, so they hand out state
 * that is shared across the program.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

using NLog;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.BusinessLogic.DTO;
namespace SeldeTro
{
    public partial class AutomaticReportSender
    {
        /// <summary>
        /// Hands back the chart's own SeriesCollection, so series added or removed through it
        /// change the chart. GetChartSeries below returns the same collection.
        /// </summary>
        private static SeriesCollection GetSeries(Chart chart) => chart.Series;

        /// <summary>
        /// Returns the single lock object kept in staticClassApplication. Mutual exclusion holds
        /// only between code paths that all lock on this same instance.
        /// </summary>
        private static object GetDbContextLock() => staticClassApplication.ucCustomDbContextObjLock;


        /// <summary>
        /// DateTime is immutable, so the ref argument is never changed and the shifted value comes
        /// back as the result. For example, 10:00 plus 90.0 minutes returns 11:30 while value still
        /// reads 10:00. Negative minutes move backwards, and a result outside DateTime's range
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private static DateTime AddMinutes(ref DateTime value, double minutes) => value.AddMinutes(minutes);

        /// <summary>
        /// Writes the message at Info level; whether it is kept depends on the NLog rules
        /// configured for that logger.
        /// </summary>
        private static void LogInfo(Logger logger, string message) => logger.Info(message);

        /// <summary>
        /// Returns the chart's live ChartAreaCollection; GetAxisY reads the Y axis of one area
        /// taken from it.
        /// </summary>
        private static ChartAreaCollection GetChartAreas(Chart chart) => chart.ChartAreas;

        /// <summary>
        /// Returns the shared static list itself, so entries a caller adds or removes are seen by
        /// every other reader of staticClassApplication.liAppUserCurrentUsageDayWises.
        /// </summary>
        private static List<AppUserCurrentUsageDayWise> GetDayWiseUsages() => staticClassApplication.liAppUserCurrentUsageDayWises;

        /// <summary>
        /// Dictionary&lt;string,int&gt;.Enumerator is a struct, so the caller gets its own copy and
        /// must advance it through MoveNextUsage by ref. MoveNext throws InvalidOperationException
        /// if the dictionary is changed after the enumerator was taken.
        /// </summary>
        private static Dictionary<string, int>.Enumerator GetUsageEnumerator(Dictionary<string, int> usage) => usage.GetEnumerator();

        /// <summary>
        /// Sets the end of the axis range that the custom label spans.
        /// </summary>
        private static void SetLabelToPosition(CustomLabel label, double position) => label.ToPosition = position;

        /// <summary>
        /// Returns midnight of the same day with Kind kept; for example, 14:35 on some day becomes
        /// 00:00 that day. The ref argument is only read.
        /// </summary>
        private static DateTime GetDate(ref DateTime value) => value.Date;

        private static SeriesCollection GetChartSeries(Chart chart) => chart.Series;

        /// <summary>
        /// Returns the same shared NLog logger as GetSharedLogger. Both read
        /// staticClassApplication.logger on each call, so a replaced logger is picked up.
        /// </summary>
        private static Logger GetAppLogger() => staticClassApplication.logger;

        /// <summary>
        /// Releases the component's resources; the component should not be used afterwards.
        /// </summary>
        private static void DisposeComponent(Component component) => component.Dispose();

        /// <summary>
        /// Derives per-day duration lists and an average from dailyMetrics, then picks the next
        /// step from whether any active-time entries exist. Only dailyMetrics is read.
        /// averageDailyUsage, dayDurations, otherDayDurations and nextState are written, and all
        /// other ref parameters pass through untouched.
        /// </summary>
        private static string ComputeDailyAverages(ref int nextState, ref int secondaryState, ref int tertiaryState, Exception exception, ref PeriodReportClosure scope, ref StringBuilder reportBuilder, ref List<object> applicationFieldsList, ref List<WebsiteViewModel> domainStatistics, ref List<DailyMetric> dailyMetrics, ref DateTime reportStart, ref List<object> appFields, ref List<WebsiteViewModel> domainStats, ref object dailyMetric, ref object appOnlyDayList, ref int yearTotal, ref int monthTotal, ref int weekTotal, ref DateTime periodStart, ref DateTime periodEnd, ref int dayCount, ref int dayIndex, ref int hourCount, ref int averageDailyUsage, ref List<TimeSpan> dayDurations, ref List<TimeSpan> otherDayDurations, ref TimeSpan longestDay, ref TimeSpan shortestDay, ref DateTime rangeStart, ref DateTime rangeEnd, ref int dailyLimit, ref int? minimumHours, ref bool isActive, ref eq periodType, ref bool isMinimum, ref int totalCount, ref List<aa<object, int>> top10AppByUsage, ref List<ab<string, int, int>> top10DomainByUsage, ref DailyMetric mostActiveDay, ref ac<int, int> mostUsedApp, ref Dictionary<string, int> browserUsage, ref bool isAppUsage, ref ParameterExpression parameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator appEnumerator, ref er blockReason, ref string categoryDescription, ref Dictionary<string, int> browserUsageTotals, ref string rowText, ref int subtotal, ref int offset, ref int index, ref string cellText, ref int cellValue, ref string statusText, ref string badgeText, ref string labelText, ref string valueText, ref string warningText, ref string highText, ref string criticalText, ref string extremeText, ref string noteText, ref StringBuilder recommendationsBuilder, ref StringBuilderAppendInterpolatedStringHandler interpolationHandler, ref string rowHtml, ref string sectionHtml, ref List<AccessRequestRecord>.Enumerator accessRequestEnumerator, ref AccessRequestRecord accessRequest, ref string requesterName, ref string requestedGoal, ref List<RulesBroken>.Enumerator rulesEnumerator, ref RulesBroken brokenRule, ref IEnumerator<KeyValuePair<string, int>> usageEnumerator, ref KeyValuePair<string, int> usageEntry, ref List<DailyMetric>.Enumerator dailyEnumerator, ref DailyMetric currentDay, ref DateTime currentDate, ref string headerHtml, ref string footerHtml, ref string summaryHtml, ref string tableHtml, ref string chartHtml, ref string appHtml, ref string imageHtml, ref int sectionIndex, ref es sectionKind, ref string categoryHtml, ref string configText, ref string combinedHtml, ref int rowCount, ref int columnCount, ref List<ab<string, int, int>>.Enumerator domainEnumerator, ref ab<string, int, int> domainEntry, ref string dayText, ref string folderPath, ref string documentHtml, ref int domainCount, User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
        {
            // Averages the per-day seconds value and truncates toward zero; for example, 3600,
            // 3601 and 3603 average 3601.33 and store 3601. An empty dailyMetrics makes Average
            // throw InvalidOperationException, so this step needs at least one day. A null list
            // throws ArgumentNullException.
            int end = (int)System.Linq.Enumerable.Average(dailyMetrics, new Func<DailyMetric, int>(ReportLambdaCache.Instance.TotalSecondsOf));
            averageDailyUsage = end;
            // Keeps only the days that pass HasActiveTime and projects each through ActiveTimeOf
            // into a new list in the original day order. The list can be empty even when
            // dailyMetrics is not.
            List<TimeSpan> all_days = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(dailyMetrics, new Func<DailyMetric, bool>(ReportLambdaCache.Instance.HasActiveTime)), new Func<DailyMetric, TimeSpan>(ReportLambdaCache.Instance.ActiveTimeOf)));
            dayDurations = all_days;
            // Same shape as the previous query, but filtered by HasTotalTime and projected through
            // TotalTimeOf, so the two lists can differ in length.
            List<TimeSpan> minimum_day = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(dailyMetrics, new Func<DailyMetric, bool>(ReportLambdaCache.Instance.HasTotalTime)), new Func<DailyMetric, TimeSpan>(ReportLambdaCache.Instance.TotalTimeOf)));
            otherDayDurations = minimum_day;
            // The branch is encoded as arithmetic. A non-empty dayDurations gives 1 * 1 + 52 = 53,
            // and an empty one gives 0 + 52 = 52. otherDayDurations plays no part in the choice.
            int exe = (System.Linq.Enumerable.Any(dayDurations) ? 1 : 0) * 1 + 52;
            nextState = exe;
            return default;
        }

        /// <summary>
        /// Only builds the query; nothing runs until it is enumerated. The key selector is an
        /// expression tree, so the query provider must be able to translate it.
        /// </summary>
        private static IOrderedQueryable<DailyTaskUpdate> OrderTaskUpdatesDescending(IQueryable<DailyTaskUpdate> updates, Expression<Func<DailyTaskUpdate, DateTime?>> keySelector) => Queryable.OrderByDescending(updates, keySelector);

        /// <summary>
        /// C# string concatenation treats a null operand as empty, so ConcatText(null, "x") gives
        /// "x" and two nulls give an empty string. JoinText behaves the same.
        /// </summary>
        private static string ConcatText(string first, string second) => first + second;

        private static Logger GetSharedLogger() => staticClassApplication.logger;

        /// <summary>
        /// Reads the instance field through a static helper, so a null sender causes a
        /// NullReferenceException.
        /// </summary>
        private static bool IsRunning(AutomaticReportSender sender) => sender._isRunning;

        /// <summary>
        /// Returns the area's Y axis object itself, so settings made on it change the chart.
        /// </summary>
        private static Axis GetAxisY(ChartArea chartArea) => chartArea.AxisY;

        /// <summary>
        /// Splices insertion into text at insertIndex and resets counter to 0. Unlike the other
        /// steps, it leaves nextState untouched and returns the new string rather than default.
        /// </summary>
        private static string InsertText(ref int nextState, ref int counter, ref int auxState, ref bool found, ref bool handled, ref object tag, ref string prefix, ref string suffix, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref string insertion, ref int insertIndex, string label, PcActivitySummary summary, string text)
        {
            // insertIndex must lie between 0 and text.Length inclusive, or Substring throws
            // ArgumentOutOfRangeException; a null text throws NullReferenceException. For example,
            // text "abcdef", insertIndex 2 and insertion "XY" give "ab" + "XY" + "cdef" =
            // "abXYcdef". A null insertion acts as empty, so the content comes back unchanged.
            string result = text.Substring(0, insertIndex) + insertion + text.Substring(insertIndex);
            counter = 0;
            return result;
        }

        /// <summary>
        /// Copies the daily minimum-hour setting into minimumHours and picks the next step from
        /// whether it is set.
        /// </summary>
        private static string LoadMinimumDayHours(ref int nextState, ref int secondaryState, ref int tertiaryState, Exception exception, ref PeriodReportClosure scope, ref StringBuilder reportBuilder, ref List<object> applicationFieldsList, ref List<WebsiteViewModel> domainStatistics, ref List<DailyMetric> dailyMetrics, ref DateTime reportStart, ref List<object> appFields, ref List<WebsiteViewModel> domainStats, ref object dailyMetric, ref object appOnlyDayList, ref int yearTotal, ref int monthTotal, ref int weekTotal, ref DateTime periodStart, ref DateTime periodEnd, ref int dayCount, ref int dayIndex, ref int hourCount, ref int averageDailyUsage, ref List<TimeSpan> dayDurations, ref List<TimeSpan> otherDayDurations, ref TimeSpan longestDay, ref TimeSpan shortestDay, ref DateTime rangeStart, ref DateTime rangeEnd, ref int dailyLimit, ref int? minimumHours, ref bool isActive, ref eq periodType, ref bool isMinimum, ref int totalCount, ref List<aa<object, int>> top10AppByUsage, ref List<ab<string, int, int>> top10DomainByUsage, ref DailyMetric mostActiveDay, ref ac<int, int> mostUsedApp, ref Dictionary<string, int> browserUsage, ref bool isAppUsage, ref ParameterExpression parameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator appEnumerator, ref er blockReason, ref string categoryDescription, ref Dictionary<string, int> browserUsageTotals, ref string rowText, ref int subtotal, ref int offset, ref int index, ref string cellText, ref int cellValue, ref string statusText, ref string badgeText, ref string labelText, ref string valueText, ref string warningText, ref string highText, ref string criticalText, ref string extremeText, ref string noteText, ref StringBuilder recommendationsBuilder, ref StringBuilderAppendInterpolatedStringHandler interpolationHandler, ref string rowHtml, ref string sectionHtml, ref List<AccessRequestRecord>.Enumerator accessRequestEnumerator, ref AccessRequestRecord accessRequest, ref string requesterName, ref string requestedGoal, ref List<RulesBroken>.Enumerator rulesEnumerator, ref RulesBroken brokenRule, ref IEnumerator<KeyValuePair<string, int>> usageEnumerator, ref KeyValuePair<string, int> usageEntry, ref List<DailyMetric>.Enumerator dailyEnumerator, ref DailyMetric currentDay, ref DateTime currentDate, ref string headerHtml, ref string footerHtml, ref string summaryHtml, ref string tableHtml, ref string chartHtml, ref string appHtml, ref string imageHtml, ref int sectionIndex, ref es sectionKind, ref string categoryHtml, ref string configText, ref string combinedHtml, ref int rowCount, ref int columnCount, ref List<ab<string, int, int>>.Enumerator domainEnumerator, ref ab<string, int, int> domainEntry, ref string dayText, ref string folderPath, ref string documentHtml, ref int domainCount, User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
        {
            // The value comes from scope.user, not from the user parameter, so the setting belongs
            // to whichever user the scope object holds. A null scope.user throws
            // NullReferenceException.
            int? end = scope.user.MinOneDayHour;
            minimumHours = end;
            // Only presence is tested. Any stored value, including 0, leads to 0 * 1 + 57 = 57,
            // while null leads to 1 * 1 + 57 = 58. LoadMinimumWeekHours, by contrast, tests the
            // value itself.
            int exe = minimumHours.HasValue ? 0 : 1;
            int env = exe * 1 + 57;
            nextState = env;
            return default;
        }

        /// <summary>
        /// Takes the struct enumerator by ref so the advance lands on the caller's variable. Passed
        /// by value, only a copy would move, and the caller's variable would never advance.
        /// </summary>
        private static bool MoveNextUsage(ref Dictionary<string, int>.Enumerator enumerator) => enumerator.MoveNext();

        /// <summary>
        /// Returns the ChangeTracker of this one context instance, through which its tracked entity
        /// states can be read or changed.
        /// </summary>
        private static ChangeTracker GetChangeTracker(DbContext context) => context.ChangeTracker;

        private static TitleCollection GetTitles(Chart chart) => chart.Titles;

        /// <summary>
        /// Unconditional jump that sets nextState to 110 and touches no other state.
        /// </summary>
        private static string AdvanceState(ref int nextState, ref int secondaryState, ref int tertiaryState, Exception exception, ref PeriodReportClosure scope, ref StringBuilder reportBuilder, ref List<object> applicationFieldsList, ref List<WebsiteViewModel> domainStatistics, ref List<DailyMetric> dailyMetrics, ref DateTime reportStart, ref List<object> appFields, ref List<WebsiteViewModel> domainStats, ref object dailyMetric, ref object appOnlyDayList, ref int yearTotal, ref int monthTotal, ref int weekTotal, ref DateTime periodStart, ref DateTime periodEnd, ref int dayCount, ref int dayIndex, ref int hourCount, ref int averageDailyUsage, ref List<TimeSpan> dayDurations, ref List<TimeSpan> otherDayDurations, ref TimeSpan longestDay, ref TimeSpan shortestDay, ref DateTime rangeStart, ref DateTime rangeEnd, ref int dailyLimit, ref int? minimumHours, ref bool isActive, ref eq periodType, ref bool isMinimum, ref int totalCount, ref List<aa<object, int>> top10AppByUsage, ref List<ab<string, int, int>> top10DomainByUsage, ref DailyMetric mostActiveDay, ref ac<int, int> mostUsedApp, ref Dictionary<string, int> browserUsage, ref bool isAppUsage, ref ParameterExpression parameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator appEnumerator, ref er blockReason, ref string categoryDescription, ref Dictionary<string, int> browserUsageTotals, ref string rowText, ref int subtotal, ref int offset, ref int index, ref string cellText, ref int cellValue, ref string statusText, ref string badgeText, ref string labelText, ref string valueText, ref string warningText, ref string highText, ref string criticalText, ref string extremeText, ref string noteText, ref StringBuilder recommendationsBuilder, ref StringBuilderAppendInterpolatedStringHandler interpolationHandler, ref string rowHtml, ref string sectionHtml, ref List<AccessRequestRecord>.Enumerator accessRequestEnumerator, ref AccessRequestRecord accessRequest, ref string requesterName, ref string requestedGoal, ref List<RulesBroken>.Enumerator rulesEnumerator, ref RulesBroken brokenRule, ref IEnumerator<KeyValuePair<string, int>> usageEnumerator, ref KeyValuePair<string, int> usageEntry, ref List<DailyMetric>.Enumerator dailyEnumerator, ref DailyMetric currentDay, ref DateTime currentDate, ref string headerHtml, ref string footerHtml, ref string summaryHtml, ref string tableHtml, ref string chartHtml, ref string appHtml, ref string imageHtml, ref int sectionIndex, ref es sectionKind, ref string categoryHtml, ref string configText, ref string combinedHtml, ref int rowCount, ref int columnCount, ref List<ab<string, int, int>>.Enumerator domainEnumerator, ref ab<string, int, int> domainEntry, ref string dayText, ref string folderPath, ref string documentHtml, ref int domainCount, User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
        {
            nextState = 110;
            return default;
        }

        /// <summary>
        /// Assigns a nullable week-year, so null is accepted and clears the value on the record.
        /// </summary>
        private static void SetWeekYear(EmailSendRecord record, int? weekYear) => record.WeekYear = weekYear;

        /// <summary>
        /// Picks the next step from whether text has content. Null or "" gives 0 * 1 + 4 = 4. Any
        /// other string, even one made only of spaces, gives 5.
        /// </summary>
        private static string SelectTextState(ref int nextState, ref int counter, ref int auxState, ref bool found, ref bool handled, ref object tag, ref string prefix, ref string suffix, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref string insertion, ref int insertIndex, string label, PcActivitySummary summary, string text)
        {
            int hasText = string.IsNullOrEmpty(text) ? 0 : 1;
            int state = hasText * 1 + 4;
            nextState = state;
            return default;
        }

        /// <summary>
        /// Changes only the in-memory record; nothing here saves it.
        /// </summary>
        private static void SetIsSent(EmailSendRecord record, bool isSent) => record.IsSent = isSent;

        /// <summary>
        /// Disposing a System.Threading.Timer stops further callbacks from being queued, though a
        /// callback already running may still finish.
        /// </summary>
        private static void DisposeTimer(System.Threading.Timer timer) => timer.Dispose();

        private static string JoinText(string first, string second) => first + second;

        /// <summary>
        /// Sets the control's height in pixels. WinForms controls should be changed on the thread
        /// that created them.
        /// </summary>
        private static void SetHeight(Control control, int height) => control.Height = height;

        /// <summary>
        /// Sets the text drawn for the custom label on its axis.
        /// </summary>
        private static void SetLabelText(CustomLabel label, string text) => label.Text = text;

        /// <summary>
        /// Copies the weekly minimum-hour setting from scope.user into minimumHours and picks the
        /// next step from its value.
        /// </summary>
        private static string LoadMinimumWeekHours(ref int nextState, ref int secondaryState, ref int tertiaryState, Exception exception, ref PeriodReportClosure scope, ref StringBuilder reportBuilder, ref List<object> applicationFieldsList, ref List<WebsiteViewModel> domainStatistics, ref List<DailyMetric> dailyMetrics, ref DateTime reportStart, ref List<object> appFields, ref List<WebsiteViewModel> domainStats, ref object dailyMetric, ref object appOnlyDayList, ref int yearTotal, ref int monthTotal, ref int weekTotal, ref DateTime periodStart, ref DateTime periodEnd, ref int dayCount, ref int dayIndex, ref int hourCount, ref int averageDailyUsage, ref List<TimeSpan> dayDurations, ref List<TimeSpan> otherDayDurations, ref TimeSpan longestDay, ref TimeSpan shortestDay, ref DateTime rangeStart, ref DateTime rangeEnd, ref int dailyLimit, ref int? minimumHours, ref bool isActive, ref eq periodType, ref bool isMinimum, ref int totalCount, ref List<aa<object, int>> top10AppByUsage, ref List<ab<string, int, int>> top10DomainByUsage, ref DailyMetric mostActiveDay, ref ac<int, int> mostUsedApp, ref Dictionary<string, int> browserUsage, ref bool isAppUsage, ref ParameterExpression parameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator appEnumerator, ref er blockReason, ref string categoryDescription, ref Dictionary<string, int> browserUsageTotals, ref string rowText, ref int subtotal, ref int offset, ref int index, ref string cellText, ref int cellValue, ref string statusText, ref string badgeText, ref string labelText, ref string valueText, ref string warningText, ref string highText, ref string criticalText, ref string extremeText, ref string noteText, ref StringBuilder recommendationsBuilder, ref StringBuilderAppendInterpolatedStringHandler interpolationHandler, ref string rowHtml, ref string sectionHtml, ref List<AccessRequestRecord>.Enumerator accessRequestEnumerator, ref AccessRequestRecord accessRequest, ref string requesterName, ref string requestedGoal, ref List<RulesBroken>.Enumerator rulesEnumerator, ref RulesBroken brokenRule, ref IEnumerator<KeyValuePair<string, int>> usageEnumerator, ref KeyValuePair<string, int> usageEntry, ref List<DailyMetric>.Enumerator dailyEnumerator, ref DailyMetric currentDay, ref DateTime currentDate, ref string headerHtml, ref string footerHtml, ref string summaryHtml, ref string tableHtml, ref string chartHtml, ref string appHtml, ref string imageHtml, ref int sectionIndex, ref es sectionKind, ref string categoryHtml, ref string configText, ref string combinedHtml, ref int rowCount, ref int columnCount, ref List<ab<string, int, int>>.Enumerator domainEnumerator, ref ab<string, int, int> domainEntry, ref string dayText, ref string folderPath, ref string documentHtml, ref int domainCount, User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
        {
            int? end = scope.user.MinOneWeekHour;
            minimumHours = end;
            // .Value throws InvalidOperationException when MinOneWeekHour is null, so this step
            // needs the setting to be present. A positive value gives 0 * 5 + 92 = 92. Zero or a
            // negative value gives 1 * 5 + 92 = 97; for example, 0 hours goes to 97.
            int env = (minimumHours.Value > 0 ? 0 : 1) * 5 + 92;
            nextState = env;
            return default;
        }

        /// <summary>
        /// DataPointCustomProperties is the shared base of Series and DataPoint, so the label can
        /// be set on a single point or on a whole series.
        /// </summary>
        private static void SetPointLabel(DataPointCustomProperties point, string label) => point.Label = label;

        /// <summary>
        /// Controls whether the form gets a taskbar button.
        /// </summary>
        private static void SetShowInTaskbar(Form form, bool showInTaskbar) => form.ShowInTaskbar = showInTaskbar;

        /// <summary>
        /// Builds the top-10 application and domain rankings, the busiest day, the single most-used
        /// application id and a fresh browserUsage dictionary, then moves to step 65. It reads
        /// applicationFieldsList, domainStatistics and dailyMetrics; the appFields and domainStats
        /// parameters are not used here.
        /// </summary>
        private static string BuildUsageRankings(ref int nextState, ref int secondaryState, ref int tertiaryState, Exception exception, ref PeriodReportClosure scope, ref StringBuilder reportBuilder, ref List<object> applicationFieldsList, ref List<WebsiteViewModel> domainStatistics, ref List<DailyMetric> dailyMetrics, ref DateTime reportStart, ref List<object> appFields, ref List<WebsiteViewModel> domainStats, ref object dailyMetric, ref object appOnlyDayList, ref int yearTotal, ref int monthTotal, ref int weekTotal, ref DateTime periodStart, ref DateTime periodEnd, ref int dayCount, ref int dayIndex, ref int hourCount, ref int averageDailyUsage, ref List<TimeSpan> dayDurations, ref List<TimeSpan> otherDayDurations, ref TimeSpan longestDay, ref TimeSpan shortestDay, ref DateTime rangeStart, ref DateTime rangeEnd, ref int dailyLimit, ref int? minimumHours, ref bool isActive, ref eq periodType, ref bool isMinimum, ref int totalCount, ref List<aa<object, int>> top10AppByUsage, ref List<ab<string, int, int>> top10DomainByUsage, ref DailyMetric mostActiveDay, ref ac<int, int> mostUsedApp, ref Dictionary<string, int> browserUsage, ref bool isAppUsage, ref ParameterExpression parameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator appEnumerator, ref er blockReason, ref string categoryDescription, ref Dictionary<string, int> browserUsageTotals, ref string rowText, ref int subtotal, ref int offset, ref int index, ref string cellText, ref int cellValue, ref string statusText, ref string badgeText, ref string labelText, ref string valueText, ref string warningText, ref string highText, ref string criticalText, ref string extremeText, ref string noteText, ref StringBuilder recommendationsBuilder, ref StringBuilderAppendInterpolatedStringHandler interpolationHandler, ref string rowHtml, ref string sectionHtml, ref List<AccessRequestRecord>.Enumerator accessRequestEnumerator, ref AccessRequestRecord accessRequest, ref string requesterName, ref string requestedGoal, ref List<RulesBroken>.Enumerator rulesEnumerator, ref RulesBroken brokenRule, ref IEnumerator<KeyValuePair<string, int>> usageEnumerator, ref KeyValuePair<string, int> usageEntry, ref List<DailyMetric>.Enumerator dailyEnumerator, ref DailyMetric currentDay, ref DateTime currentDate, ref string headerHtml, ref string footerHtml, ref string summaryHtml, ref string tableHtml, ref string chartHtml, ref string appHtml, ref string imageHtml, ref int sectionIndex, ref es sectionKind, ref string categoryHtml, ref string configText, ref string combinedHtml, ref int rowCount, ref int columnCount, ref List<ab<string, int, int>>.Enumerator domainEnumerator, ref ab<string, int, int> domainEntry, ref string dayText, ref string folderPath, ref string documentHtml, ref int domainCount, User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
        {
            // The id set is stored on scope, the same object whose IsNotExcludedApp filters the
            // first ranking. It is assigned before ToList runs that query, and it replaces any
            // earlier set.
            scope.excludedAppIds = new HashSet<int> { 3, 23 };

            // Groups the remaining entries by AppKeyOf, sums each group, sorts by the summed value
            // from largest down and keeps at most 10. OrderByDescending is stable, so ties keep
            // GroupBy's first-appearance order. Fewer than 10 groups give a shorter list, and
            // empty input gives an empty one.
            List<aa<object, int>> appRanking = applicationFieldsList
                .Where(new Func<object, bool>(scope.IsNotExcludedApp))
                .GroupBy(new Func<object, object>(ReportLambdaCache.Instance.AppKeyOf))
                .Select(new Func<IGrouping<object, object>, aa<object, int>>(ReportLambdaCache.Instance.SumAppKeyDuration))
                .OrderByDescending(new Func<aa<object, int>, int>(ReportLambdaCache.Instance.SummedDurationOf))
                .Take(10)
                .ToList();
            top10AppByUsage = appRanking;

            // Groups domains by host, and each group yields a visit count and a seconds value. The
            // ranking sorts by visits only, so a host with many short visits outranks one with a
            // few long ones. No exclusion filter applies here, and ties keep first-appearance
            // order.
            List<ab<string, int, int>> domainRanking = domainStatistics
                .GroupBy(new Func<WebsiteViewModel, string>(ReportLambdaCache.Instance.SiteHostOf))
                .Select(new Func<IGrouping<string, WebsiteViewModel>, ab<string, int, int>>(ReportLambdaCache.Instance.SiteVisitsAndSeconds))
                .OrderByDescending(new Func<ab<string, int, int>, int>(ReportLambdaCache.Instance.VisitsOf))
                .Take(10)
                .ToList();
            top10DomainByUsage = domainRanking;

            // Sorts all days by the active-seconds key and takes the first, which is the largest.
            // With no days, FirstOrDefault yields default(DailyMetric). When several days share
            // the top value, the earliest one in dailyMetrics wins because the sort is stable.
            DailyMetric busiestDay = dailyMetrics
                .OrderByDescending(new Func<DailyMetric, int>(ReportLambdaCache.Instance.ActiveSecondsOrderKey))
                .FirstOrDefault();
            mostActiveDay = busiestDay;

            // Unlike the first ranking, this query has no excluded-id filter. It keeps only
            // entries that pass HasDuration, groups them by integer app id and takes the single
            // highest sum. When nothing passes the filter, it yields default(ac<int,int>).
            ac<int, int> topApp = applicationFieldsList
                .Where(new Func<object, bool>(ReportLambdaCache.Instance.HasDuration))
                .GroupBy(new Func<object, int>(ReportLambdaCache.Instance.AppIdOf))
                .Select(new Func<IGrouping<int, object>, ac<int, int>>(ReportLambdaCache.Instance.SumAppIdDuration))
                .OrderByDescending(new Func<ac<int, int>, int>(ReportLambdaCache.Instance.SummedDurationByIdOf))
                .FirstOrDefault();
            mostUsedApp = topApp;

            // A new empty dictionary replaces whatever the ref held, so later steps see no entries
            // left over from earlier use of this variable.
            browserUsage = new Dictionary<string, int>();
            // Fixed next step of 65, with no condition.
            nextState = 65;
            return default;
        }
    }
}
