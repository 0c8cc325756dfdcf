/*
 * These helpers are steps and small wrappers for a report builder that runs as a loop of numbered
 * steps. Each step method receives every working value of the report by ref and changes only the
 * few it needs. It then writes the number of the next step into state, or sets nextState and
 * returnState to pass through another step before coming back. The branch steps turn a condition
 * into 0 or 1 and add it to a base number, so each one chooses between two neighbouring steps. The
 * other static methods wrap single library or instance calls such as chart capture, usage
 * retrieval, expression building and logging. Beyond the ref values, the steps share the static
 * staticClassApplication.liRulesBrokens and the delegates cached in ReportLambdaCache.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms.DataVisualization.Charting;


namespace SeldeTro
{
    public partial class AutomaticReportSender
    {
        /// <summary>
        /// A plain jump: it moves the loop to step 116 and leaves every other value untouched. All
        /// step methods here take the same long ref parameter list in the same order, so any of
        /// them fits one calling shape. A new working value must be added to every step at the same
        /// position, or the steps stop matching that shape.
        /// </summary>
        private static string ContinueAtStep116(ref int state, ref int nextState, ref int returnState, Exception exception, ref AutomaticReportSender.PeriodReportClosure closure, ref StringBuilder html, ref List<object> items, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> otherItems, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> otherWebsites, ref object firstValue, ref object secondValue, ref int count1, ref int count2, ref int count3, ref DateTime startDate, ref DateTime endDate, ref int count4, ref int count5, ref int count6, ref int count7, ref List<TimeSpan> durations, ref List<TimeSpan> otherDurations, ref TimeSpan duration, ref TimeSpan otherDuration, ref DateTime firstTime, ref DateTime lastTime, ref int count8, ref int? weekNumber, ref bool flag1, ref AutomaticReportSender.eq categoryClosure, ref bool flag2, ref int count9, ref List<aa<object, int>> groupedItems, ref List<ab<string, int, int>> rows, ref DailyMetric metric, ref ac<int, int> pair, ref Dictionary<string, int> counts, ref bool hasData, ref System.Linq.Expressions.ParameterExpression parameter, ref List<SeldeTro.BusinessLogic.ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupedItemsEnumerator, ref AutomaticReportSender.er itemClosure, ref string text1, ref Dictionary<string, int> otherCounts, ref string text2, ref int count10, ref int limit, ref int index, ref string text3, ref int count11, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref string text10, ref string text11, ref string text12, ref StringBuilder otherHtml, ref StringBuilderAppendInterpolatedStringHandler handler, ref string text13, ref string text14, ref List<SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord>.Enumerator accessRequestEnumerator, ref SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord accessRequest, ref string text15, ref string text16, ref List<SeldeTro.BusinessLogic.RulesBroken>.Enumerator rulesBrokenEnumerator, ref SeldeTro.BusinessLogic.RulesBroken ruleBroken, ref IEnumerator<KeyValuePair<string, int>> countsEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator dailyMetricEnumerator, ref DailyMetric currentMetric, ref DateTime addedDate, ref string text17, ref string text18, ref string text19, ref string text20, ref string text21, ref string text22, ref string text23, ref int count12, ref AutomaticReportSender.es rowClosure, ref string text24, ref string text25, ref string text26, ref int count13, ref int count14, ref List<ab<string, int, int>>.Enumerator rowsEnumerator, ref ab<string, int, int> row, ref string text27, ref string text28, ref string text29, ref int count15, SeldeTro.BusinessLogic.User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
        {
            // Only state is written here, so nextState and returnState keep whatever an earlier
            // step stored.
            state = 116;
            // For a string, default is null, and every step in this group returns that null rather
            // than a report fragment.
            string result = default;

            return result;
        }

        /// <summary>
        /// Releases the enumerator that walked the counts dictionary, then routes through nextState
        /// instead of state. A loop over counts therefore ends here rather than jumping straight to
        /// its following step.
        /// </summary>
        private static string DisposeCountsEnumerator(ref int state, ref int nextState, ref int returnState, Exception exception, ref AutomaticReportSender.PeriodReportClosure closure, ref StringBuilder html, ref List<object> items, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> otherItems, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> otherWebsites, ref object firstValue, ref object secondValue, ref int count1, ref int count2, ref int count3, ref DateTime startDate, ref DateTime endDate, ref int count4, ref int count5, ref int count6, ref int count7, ref List<TimeSpan> durations, ref List<TimeSpan> otherDurations, ref TimeSpan duration, ref TimeSpan otherDuration, ref DateTime firstTime, ref DateTime lastTime, ref int count8, ref int? weekNumber, ref bool flag1, ref AutomaticReportSender.eq categoryClosure, ref bool flag2, ref int count9, ref List<aa<object, int>> groupedItems, ref List<ab<string, int, int>> rows, ref DailyMetric metric, ref ac<int, int> pair, ref Dictionary<string, int> counts, ref bool hasData, ref System.Linq.Expressions.ParameterExpression parameter, ref List<SeldeTro.BusinessLogic.ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupedItemsEnumerator, ref AutomaticReportSender.er itemClosure, ref string text1, ref Dictionary<string, int> otherCounts, ref string text2, ref int count10, ref int limit, ref int index, ref string text3, ref int count11, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref string text10, ref string text11, ref string text12, ref StringBuilder otherHtml, ref StringBuilderAppendInterpolatedStringHandler handler, ref string text13, ref string text14, ref List<SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord>.Enumerator accessRequestEnumerator, ref SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord accessRequest, ref string text15, ref string text16, ref List<SeldeTro.BusinessLogic.RulesBroken>.Enumerator rulesBrokenEnumerator, ref SeldeTro.BusinessLogic.RulesBroken ruleBroken, ref IEnumerator<KeyValuePair<string, int>> countsEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator dailyMetricEnumerator, ref DailyMetric currentMetric, ref DateTime addedDate, ref string text17, ref string text18, ref string text19, ref string text20, ref string text21, ref string text22, ref string text23, ref int count12, ref AutomaticReportSender.es rowClosure, ref string text24, ref string text25, ref string text26, ref int count13, ref int count14, ref List<ab<string, int, int>>.Enumerator rowsEnumerator, ref ab<string, int, int> row, ref string text27, ref string text28, ref string text29, ref int count15, SeldeTro.BusinessLogic.User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
        {
            // countsEnumerator must already hold an enumerator when this step runs. Left null,
            // this call throws NullReferenceException before nextState is set.
            countsEnumerator.Dispose();
            // Only nextState changes, so the step taken after this one depends on how the loop
            // reads nextState. state itself still holds the current step.
            nextState = 4;
            string result = default;

            return result;
        }

        /// <summary>
        /// Passes the user and both range bounds through unchanged. Whether from and to are
        /// inclusive, and what comes back for an empty range, is decided by
        /// GetApplicationUsageDataSync.
        /// </summary>
        private static List<RawActivityData> GetApplicationUsageData(AutomaticReportSender reportSender, SeldeTro.BusinessLogic.User user, DateTime from, DateTime to)
        {
            return reportSender.GetApplicationUsageDataSync(user, from, to);
        }

        /// <summary>
        /// Writes a pair of values and nothing else: 5 into nextState and 122 into returnState.
        /// SetCatchStep87 writes the same nextState and differs only in recording 87 as the step
        /// for returnState.
        /// </summary>
        private static string SetCatchStep122(ref int state, ref int nextState, ref int returnState, Exception exception, ref AutomaticReportSender.PeriodReportClosure closure, ref StringBuilder html, ref List<object> items, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> otherItems, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> otherWebsites, ref object firstValue, ref object secondValue, ref int count1, ref int count2, ref int count3, ref DateTime startDate, ref DateTime endDate, ref int count4, ref int count5, ref int count6, ref int count7, ref List<TimeSpan> durations, ref List<TimeSpan> otherDurations, ref TimeSpan duration, ref TimeSpan otherDuration, ref DateTime firstTime, ref DateTime lastTime, ref int count8, ref int? weekNumber, ref bool flag1, ref AutomaticReportSender.eq categoryClosure, ref bool flag2, ref int count9, ref List<aa<object, int>> groupedItems, ref List<ab<string, int, int>> rows, ref DailyMetric metric, ref ac<int, int> pair, ref Dictionary<string, int> counts, ref bool hasData, ref System.Linq.Expressions.ParameterExpression parameter, ref List<SeldeTro.BusinessLogic.ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupedItemsEnumerator, ref AutomaticReportSender.er itemClosure, ref string text1, ref Dictionary<string, int> otherCounts, ref string text2, ref int count10, ref int limit, ref int index, ref string text3, ref int count11, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref string text10, ref string text11, ref string text12, ref StringBuilder otherHtml, ref StringBuilderAppendInterpolatedStringHandler handler, ref string text13, ref string text14, ref List<SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord>.Enumerator accessRequestEnumerator, ref SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord accessRequest, ref string text15, ref string text16, ref List<SeldeTro.BusinessLogic.RulesBroken>.Enumerator rulesBrokenEnumerator, ref SeldeTro.BusinessLogic.RulesBroken ruleBroken, ref IEnumerator<KeyValuePair<string, int>> countsEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator dailyMetricEnumerator, ref DailyMetric currentMetric, ref DateTime addedDate, ref string text17, ref string text18, ref string text19, ref string text20, ref string text21, ref string text22, ref string text23, ref int count12, ref AutomaticReportSender.es rowClosure, ref string text24, ref string text25, ref string text26, ref int count13, ref int count14, ref List<ab<string, int, int>>.Enumerator rowsEnumerator, ref ab<string, int, int> row, ref string text27, ref string text28, ref string text29, ref int count15, SeldeTro.BusinessLogic.User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
        {
            nextState = 5;
            // returnState holds the step number that this path comes back to, so it must be set in
            // the same step as nextState.
            returnState = 122;
            string result = default;

            return result;
        }

        /// <summary>
        /// The builder is taken by ref because AsyncTaskMethodBuilder is a mutable struct whose
        /// Task is created on first access. Reading Task from a copy could create a task on the
        /// copy, one the real builder never completes.
        /// </summary>
        private static Task GetBuilderTask(ref AsyncTaskMethodBuilder builder)
        {
            return builder.Task;
        }

        /// <summary>
        /// Branch on hasData. When data exists, the loop goes to step 76; otherwise it goes to step
        /// 77.
        /// </summary>
        private static string SelectDataStep(ref int state, ref int nextState, ref int returnState, Exception exception, ref AutomaticReportSender.PeriodReportClosure closure, ref StringBuilder html, ref List<object> items, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> otherItems, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> otherWebsites, ref object firstValue, ref object secondValue, ref int count1, ref int count2, ref int count3, ref DateTime startDate, ref DateTime endDate, ref int count4, ref int count5, ref int count6, ref int count7, ref List<TimeSpan> durations, ref List<TimeSpan> otherDurations, ref TimeSpan duration, ref TimeSpan otherDuration, ref DateTime firstTime, ref DateTime lastTime, ref int count8, ref int? weekNumber, ref bool flag1, ref AutomaticReportSender.eq categoryClosure, ref bool flag2, ref int count9, ref List<aa<object, int>> groupedItems, ref List<ab<string, int, int>> rows, ref DailyMetric metric, ref ac<int, int> pair, ref Dictionary<string, int> counts, ref bool hasData, ref System.Linq.Expressions.ParameterExpression parameter, ref List<SeldeTro.BusinessLogic.ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupedItemsEnumerator, ref AutomaticReportSender.er itemClosure, ref string text1, ref Dictionary<string, int> otherCounts, ref string text2, ref int count10, ref int limit, ref int index, ref string text3, ref int count11, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref string text10, ref string text11, ref string text12, ref StringBuilder otherHtml, ref StringBuilderAppendInterpolatedStringHandler handler, ref string text13, ref string text14, ref List<SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord>.Enumerator accessRequestEnumerator, ref SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord accessRequest, ref string text15, ref string text16, ref List<SeldeTro.BusinessLogic.RulesBroken>.Enumerator rulesBrokenEnumerator, ref SeldeTro.BusinessLogic.RulesBroken ruleBroken, ref IEnumerator<KeyValuePair<string, int>> countsEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator dailyMetricEnumerator, ref DailyMetric currentMetric, ref DateTime addedDate, ref string text17, ref string text18, ref string text19, ref string text20, ref string text21, ref string text22, ref string text23, ref int count12, ref AutomaticReportSender.es rowClosure, ref string text24, ref string text25, ref string text26, ref int count13, ref int count14, ref List<ab<string, int, int>>.Enumerator rowsEnumerator, ref ab<string, int, int> row, ref string text27, ref string text28, ref string text29, ref int count15, SeldeTro.BusinessLogic.User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
        {
            int offset;
            // offset is 0 for true and 1 for false, so the larger step number is the no-data path.
            if (hasData) offset = 0; else offset = 1;

            // Worked values: hasData true gives 0 * 1 + 76 = 76; hasData false gives 1 * 1 + 76 =
            // 77.
            int next = offset * 1 + 76;
            state = next;
            string result = default;

            return result;
        }

        /// <summary>
        /// Builds the list of broken rules that falls inside the report period and hands its
        /// enumerator to step 117. That step walks it one rule at a time.
        /// </summary>
        private static string StartRulesBrokenLoop(ref int state, ref int nextState, ref int returnState, Exception exception, ref AutomaticReportSender.PeriodReportClosure closure, ref StringBuilder html, ref List<object> items, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> otherItems, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> otherWebsites, ref object firstValue, ref object secondValue, ref int count1, ref int count2, ref int count3, ref DateTime startDate, ref DateTime endDate, ref int count4, ref int count5, ref int count6, ref int count7, ref List<TimeSpan> durations, ref List<TimeSpan> otherDurations, ref TimeSpan duration, ref TimeSpan otherDuration, ref DateTime firstTime, ref DateTime lastTime, ref int count8, ref int? weekNumber, ref bool flag1, ref AutomaticReportSender.eq categoryClosure, ref bool flag2, ref int count9, ref List<aa<object, int>> groupedItems, ref List<ab<string, int, int>> rows, ref DailyMetric metric, ref ac<int, int> pair, ref Dictionary<string, int> counts, ref bool hasData, ref System.Linq.Expressions.ParameterExpression parameter, ref List<SeldeTro.BusinessLogic.ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupedItemsEnumerator, ref AutomaticReportSender.er itemClosure, ref string text1, ref Dictionary<string, int> otherCounts, ref string text2, ref int count10, ref int limit, ref int index, ref string text3, ref int count11, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref string text10, ref string text11, ref string text12, ref StringBuilder otherHtml, ref StringBuilderAppendInterpolatedStringHandler handler, ref string text13, ref string text14, ref List<SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord>.Enumerator accessRequestEnumerator, ref SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord accessRequest, ref string text15, ref string text16, ref List<SeldeTro.BusinessLogic.RulesBroken>.Enumerator rulesBrokenEnumerator, ref SeldeTro.BusinessLogic.RulesBroken ruleBroken, ref IEnumerator<KeyValuePair<string, int>> countsEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator dailyMetricEnumerator, ref DailyMetric currentMetric, ref DateTime addedDate, ref string text17, ref string text18, ref string text19, ref string text20, ref string text21, ref string text22, ref string text23, ref int count12, ref AutomaticReportSender.es rowClosure, ref string text24, ref string text25, ref string text26, ref int count13, ref int count14, ref List<ab<string, int, int>>.Enumerator rowsEnumerator, ref ab<string, int, int> row, ref string text27, ref string text28, ref string text29, ref int count15, SeldeTro.BusinessLogic.User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
        {
            // The matching rules are copied into a list before the walk starts. Later changes to
            // staticClassApplication.liRulesBrokens therefore do not affect this pass, and nothing
            // here throws because the collection changed during enumeration. The order comes from
            // OrderBy on the date key that ReportLambdaCache.Instance.BrokenAtOf returns. OrderBy is stable, so rules with
            // the same time keep their original relative order. The selector is created on first
            // use and stored in ReportLambdaCache.BrokenAtSelector, so every later report reuses one delegate. If no rule
            // matches closure.IsBrokenInPeriod, the list is empty and the loop at step 117 ends on its first
            // MoveNext.
            List<SeldeTro.BusinessLogic.RulesBroken>.Enumerator enumerator = Enumerable.ToList(Enumerable.OrderBy(Enumerable.Where(staticClassApplication.liRulesBrokens, new Func<SeldeTro.BusinessLogic.RulesBroken, bool>(closure.IsBrokenInPeriod)), ReportLambdaCache.BrokenAtSelector ?? (ReportLambdaCache.BrokenAtSelector = new Func<SeldeTro.BusinessLogic.RulesBroken, DateTime>(ReportLambdaCache.Instance.BrokenAtOf)))).GetEnumerator();
            // List<T>.Enumerator is a struct, so this assignment copies its position into the
            // shared ref value. Step 117 must advance rulesBrokenEnumerator itself; advancing the
            // local copy here would not move the shared one.
            rulesBrokenEnumerator = enumerator;
            // The walk itself happens at step 117, so no rule is read in this step. ruleBroken is
            // still unset at this point.
            state = 117;
            string result = default;

            return result;
        }

        /// <summary>
        /// Branch on whether metric carries a date. A set date goes to step 99, and
        /// DateTime.MinValue goes to step 100.
        /// </summary>
        private static string SelectMetricStep(ref int state, ref int nextState, ref int returnState, Exception exception, ref AutomaticReportSender.PeriodReportClosure closure, ref StringBuilder html, ref List<object> items, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> otherItems, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> otherWebsites, ref object firstValue, ref object secondValue, ref int count1, ref int count2, ref int count3, ref DateTime startDate, ref DateTime endDate, ref int count4, ref int count5, ref int count6, ref int count7, ref List<TimeSpan> durations, ref List<TimeSpan> otherDurations, ref TimeSpan duration, ref TimeSpan otherDuration, ref DateTime firstTime, ref DateTime lastTime, ref int count8, ref int? weekNumber, ref bool flag1, ref AutomaticReportSender.eq categoryClosure, ref bool flag2, ref int count9, ref List<aa<object, int>> groupedItems, ref List<ab<string, int, int>> rows, ref DailyMetric metric, ref ac<int, int> pair, ref Dictionary<string, int> counts, ref bool hasData, ref System.Linq.Expressions.ParameterExpression parameter, ref List<SeldeTro.BusinessLogic.ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupedItemsEnumerator, ref AutomaticReportSender.er itemClosure, ref string text1, ref Dictionary<string, int> otherCounts, ref string text2, ref int count10, ref int limit, ref int index, ref string text3, ref int count11, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref string text10, ref string text11, ref string text12, ref StringBuilder otherHtml, ref StringBuilderAppendInterpolatedStringHandler handler, ref string text13, ref string text14, ref List<SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord>.Enumerator accessRequestEnumerator, ref SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord accessRequest, ref string text15, ref string text16, ref List<SeldeTro.BusinessLogic.RulesBroken>.Enumerator rulesBrokenEnumerator, ref SeldeTro.BusinessLogic.RulesBroken ruleBroken, ref IEnumerator<KeyValuePair<string, int>> countsEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator dailyMetricEnumerator, ref DailyMetric currentMetric, ref DateTime addedDate, ref string text17, ref string text18, ref string text19, ref string text20, ref string text21, ref string text22, ref string text23, ref int count12, ref AutomaticReportSender.es rowClosure, ref string text24, ref string text25, ref string text26, ref int count13, ref int count14, ref List<ab<string, int, int>>.Enumerator rowsEnumerator, ref ab<string, int, int> row, ref string text27, ref string text28, ref string text29, ref int count15, SeldeTro.BusinessLogic.User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
        {
            int offset;
            // DateTime.MinValue equals default(DateTime), so a metric whose Date was never
            // assigned takes the offset 1 path, the same as one set to MinValue on purpose.
            if (metric.Date != DateTime.MinValue) offset = 0; else offset = 1;

            // Worked values: a metric dated in the report range gives 0 * 1 + 99 = 99, and an
            // unset date gives 1 * 1 + 99 = 100.
            int next = offset * 1 + 99;
            state = next;
            string result = default;

            return result;
        }

        /// <summary>
        /// Returns the one logger kept on staticClassApplication. Every message from these steps
        /// goes to that shared logger, not to one per report.
        /// </summary>
        private static NLog.Logger GetLogger()
        {
            return staticClassApplication.logger;
        }

        /// <summary>
        /// Wraps Expression.Parameter. The name is only a label for the parameter in the expression
        /// tree and does not affect evaluation. A null type throws ArgumentNullException at this
        /// point.
        /// </summary>
        private static System.Linq.Expressions.ParameterExpression CreateParameter(Type type, string name)
        {
            return Expression.Parameter(type, name);
        }

        /// <summary>
        /// Reads YoutubeTime as stored on the statistics object. No unit conversion or null
        /// handling is done here, so the caller gets the raw int.
        /// </summary>
        private static int GetYoutubeTime(UsageStatistics statistics)
        {
            return statistics.YoutubeTime;
        }

        /// <summary>
        /// Returns the cached selector that turns each group of day-wise usage records, keyed by an
        /// int, into one summary value. It reads ReportLambdaCache.AppDaySummarySelector as stored
        /// and creates nothing. Callers get whatever delegate the cache holds at the moment of the
        /// call.
        /// </summary>
        private static Func<IGrouping<int, SeldeTro.BusinessLogic.AppUserCurrentUsageDayWise>, z<int, int, DateTime, DateTime>> GetDayGroupSelector()
        {
            return ReportLambdaCache.AppDaySummarySelector;
        }

        /// <summary>
        /// Returns the string produced by CaptureChartAsBase64 for this chart. Any series, axis or
        /// legend changes must be made before this call to appear in the captured result.
        /// </summary>
        private static string CaptureChart(AutomaticReportSender reportSender, System.Windows.Forms.DataVisualization.Charting.Chart chart)
        {
            return reportSender.CaptureChartAsBase64(chart);
        }

        /// <summary>
        /// Builds a member access from a property accessor method rather than a PropertyInfo.
        /// Expression.Property finds the property that owns the getter or setter and throws
        /// ArgumentException if the method is not an accessor. A null instance is accepted only for
        /// a static property.
        /// </summary>
        private static MemberExpression CreatePropertyAccess(Expression instance, MethodInfo propertyAccessor)
        {
            return Expression.Property(instance, propertyAccessor);
        }

        /// <summary>
        /// The date is taken by ref so the struct is read in place. Year is always between 1 and
        /// 9999 for any valid DateTime.
        /// </summary>
        private static int GetYear(ref DateTime date)
        {
            return date.Year;
        }

        /// <summary>
        /// Returns the axis Maximum as the axis currently holds it. A value read before the chart
        /// has been laid out may differ from the value after the axes are calculated.
        /// </summary>
        private static double GetAxisMaximum(System.Windows.Forms.DataVisualization.Charting.Axis axis)
        {
            return axis.Maximum;
        }

        /// <summary>
        /// Writes the message at NLog's Error level through the given logger. Whether it is stored
        /// depends on that logger's configured rules.
        /// </summary>
        private static void LogError(NLog.Logger logger, string message)
        {
            logger.Error(message);
        }

        /// <summary>
        /// Reads YoutubeShortsTime as stored, with the same raw int semantics as GetYoutubeTime.
        /// The two values are separate properties and are not summed here.
        /// </summary>
        private static int GetYoutubeShortsTime(UsageStatistics statistics)
        {
            return statistics.YoutubeShortsTime;
        }

        /// <summary>
        /// Assigns the nullable value as it is, so passing null clears any week number already on
        /// the record rather than leaving it unchanged.
        /// </summary>
        private static void SetWeekNumber(SeldeTro.BusinessLogic.EmailSendRecord record, int? weekNumber)
        {
            record.WeekNumber = weekNumber;
        }

        /// <summary>
        /// Resolves a runtime handle back to its MethodBase. This single-argument overload throws
        /// ArgumentException for a method declared on a generic type, which needs the overload that
        /// also takes the type handle.
        /// </summary>
        private static MethodBase GetMethodFromHandle(RuntimeMethodHandle handle)
        {
            return MethodBase.GetMethodFromHandle(handle);
        }

        /// <summary>
        /// Returns the first app the predicate accepts, in the order the sequence yields them. It
        /// returns the element type's default when the sequence is empty or nothing matches. The
        /// predicate is not called again after the first match.
        /// </summary>
        private static SeldeTro.BusinessLogic.NewRunningApp FindRunningApp(IEnumerable<SeldeTro.BusinessLogic.NewRunningApp> apps, Func<SeldeTro.BusinessLogic.NewRunningApp, bool> predicate)
        {
            return apps.FirstOrDefault(predicate);
        }

        /// <summary>
        /// Same routing as SetCatchStep122: 5 goes into nextState and 87 into returnState. This
        /// path therefore comes back to step 87 instead of step 122.
        /// </summary>
        private static string SetCatchStep87(ref int state, ref int nextState, ref int returnState, Exception exception, ref AutomaticReportSender.PeriodReportClosure closure, ref StringBuilder html, ref List<object> items, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> otherItems, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> otherWebsites, ref object firstValue, ref object secondValue, ref int count1, ref int count2, ref int count3, ref DateTime startDate, ref DateTime endDate, ref int count4, ref int count5, ref int count6, ref int count7, ref List<TimeSpan> durations, ref List<TimeSpan> otherDurations, ref TimeSpan duration, ref TimeSpan otherDuration, ref DateTime firstTime, ref DateTime lastTime, ref int count8, ref int? weekNumber, ref bool flag1, ref AutomaticReportSender.eq categoryClosure, ref bool flag2, ref int count9, ref List<aa<object, int>> groupedItems, ref List<ab<string, int, int>> rows, ref DailyMetric metric, ref ac<int, int> pair, ref Dictionary<string, int> counts, ref bool hasData, ref System.Linq.Expressions.ParameterExpression parameter, ref List<SeldeTro.BusinessLogic.ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupedItemsEnumerator, ref AutomaticReportSender.er itemClosure, ref string text1, ref Dictionary<string, int> otherCounts, ref string text2, ref int count10, ref int limit, ref int index, ref string text3, ref int count11, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref string text10, ref string text11, ref string text12, ref StringBuilder otherHtml, ref StringBuilderAppendInterpolatedStringHandler handler, ref string text13, ref string text14, ref List<SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord>.Enumerator accessRequestEnumerator, ref SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord accessRequest, ref string text15, ref string text16, ref List<SeldeTro.BusinessLogic.RulesBroken>.Enumerator rulesBrokenEnumerator, ref SeldeTro.BusinessLogic.RulesBroken ruleBroken, ref IEnumerator<KeyValuePair<string, int>> countsEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator dailyMetricEnumerator, ref DailyMetric currentMetric, ref DateTime addedDate, ref string text17, ref string text18, ref string text19, ref string text20, ref string text21, ref string text22, ref string text23, ref int count12, ref AutomaticReportSender.es rowClosure, ref string text24, ref string text25, ref string text26, ref int count13, ref int count14, ref List<ab<string, int, int>>.Enumerator rowsEnumerator, ref ab<string, int, int> row, ref string text27, ref string text28, ref string text29, ref int count15, SeldeTro.BusinessLogic.User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
        {
            nextState = 5;
            returnState = 87;
            string result = default;

            return result;
        }

        /// <summary>
        /// Loop test over index against limit. While index is below limit the loop goes to step 83,
        /// and once it reaches limit it goes to step 82. This step does not change index, so
        /// another step must increment it or the loop never reaches 82.
        /// </summary>
        private static string SelectIndexStep(ref int state, ref int nextState, ref int returnState, Exception exception, ref AutomaticReportSender.PeriodReportClosure closure, ref StringBuilder html, ref List<object> items, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> otherItems, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> otherWebsites, ref object firstValue, ref object secondValue, ref int count1, ref int count2, ref int count3, ref DateTime startDate, ref DateTime endDate, ref int count4, ref int count5, ref int count6, ref int count7, ref List<TimeSpan> durations, ref List<TimeSpan> otherDurations, ref TimeSpan duration, ref TimeSpan otherDuration, ref DateTime firstTime, ref DateTime lastTime, ref int count8, ref int? weekNumber, ref bool flag1, ref AutomaticReportSender.eq categoryClosure, ref bool flag2, ref int count9, ref List<aa<object, int>> groupedItems, ref List<ab<string, int, int>> rows, ref DailyMetric metric, ref ac<int, int> pair, ref Dictionary<string, int> counts, ref bool hasData, ref System.Linq.Expressions.ParameterExpression parameter, ref List<SeldeTro.BusinessLogic.ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupedItemsEnumerator, ref AutomaticReportSender.er itemClosure, ref string text1, ref Dictionary<string, int> otherCounts, ref string text2, ref int count10, ref int limit, ref int index, ref string text3, ref int count11, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref string text10, ref string text11, ref string text12, ref StringBuilder otherHtml, ref StringBuilderAppendInterpolatedStringHandler handler, ref string text13, ref string text14, ref List<SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord>.Enumerator accessRequestEnumerator, ref SeldeTro.BusinessLogic.AccessRequests.AccessRequestRecord accessRequest, ref string text15, ref string text16, ref List<SeldeTro.BusinessLogic.RulesBroken>.Enumerator rulesBrokenEnumerator, ref SeldeTro.BusinessLogic.RulesBroken ruleBroken, ref IEnumerator<KeyValuePair<string, int>> countsEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator dailyMetricEnumerator, ref DailyMetric currentMetric, ref DateTime addedDate, ref string text17, ref string text18, ref string text19, ref string text20, ref string text21, ref string text22, ref string text23, ref int count12, ref AutomaticReportSender.es rowClosure, ref string text24, ref string text25, ref string text26, ref int count13, ref int count14, ref List<ab<string, int, int>>.Enumerator rowsEnumerator, ref ab<string, int, int> row, ref string text27, ref string text28, ref string text29, ref int count15, SeldeTro.BusinessLogic.User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
        {
            // Worked values: index 2 with limit 5 gives 1 * 1 + 82 = 83, and index 5 with limit 5
            // gives 82. Because the test is strict, a limit of 0 or less goes straight to 82.
            int next = (index < limit ? 1 : 0) * 1 + 82;
            state = next;
            string result = default;

            return result;
        }

        /// <summary>
        /// Removes every legend from the collection passed in. Legends added to the chart after
        /// this call are the only ones left.
        /// </summary>
        private static void ClearLegends(Collection<Legend> legends)
        {
            legends.Clear();
        }
    }
}
