/*
 * Carries out single steps of two resumable routines, plus small wrappers those steps call. The
 * wide step methods share one set of working variables passed by ref: they count broken rules,
 * HTML-encode access request targets, end a pass over grouped items and clear or test flags. The
 * narrower steps share the variables of a routine that adds chart series label by label. Each step
 * does a small piece of work, then selects what runs next by writing state, or by writing nextStep
 * and resumeStep, and the string-returning steps return null. The one-line helpers wrap LINQ
 * expression-tree factories, reflection, chart objects, email send flags and an Entity Framework
 * save, so a step can call each by name.
 */
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using System.Drawing;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic.AccessRequests;
using System.Text;
using System.Windows.Media;
using Size = System.Drawing.Size;
using Color = System.Drawing.Color;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class AutomaticReportSender
    {
        /// <summary>
        /// Ends the loop over groups. It disposes groupEnumerator and sets nextStep to 4, leaving
        /// state, resumeStep and every other shared variable as they were. The enumerator is a
        /// struct passed by ref, so the instance released is the caller's own and not a copy.
        /// </summary>
        private static string FinishGroupLoop(ref int state, ref int nextStep, ref int resumeStep, Exception exception, ref PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> previousItems, ref List<WebsiteViewModel> previousWebsites, ref object object1, ref object object2, ref int number1, ref int number2, ref int number3, ref DateTime date1, ref DateTime date2, ref int number4, ref int number5, ref int number6, ref int number7, ref List<TimeSpan> durations, ref List<TimeSpan> previousDurations, ref TimeSpan duration1, ref TimeSpan duration2, ref DateTime date3, ref DateTime date4, ref int number8, ref int? optionalNumber, ref bool flag1, ref eq closure2, ref bool flag2, ref int number9, ref List<aa<object, int>> groups, ref List<ab<string, int, int>> triples, ref DailyMetric metric, ref ac<int, int> numberPair, ref Dictionary<string, int> counts, ref bool flag3, ref System.Linq.Expressions.ParameterExpression parameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupEnumerator, ref er closure3, ref string text1, ref Dictionary<string, int> counts2, ref string text2, ref int number10, ref int number11, ref int number12, ref string text3, ref int brokenRuleCount, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref string text10, ref string text11, ref string text12, ref StringBuilder builder2, ref StringBuilderAppendInterpolatedStringHandler appendHandler, ref string text13, ref string text14, ref List<AccessRequestRecord>.Enumerator requestEnumerator, ref AccessRequestRecord request, ref string encodedTarget, ref string text15, ref List<RulesBroken>.Enumerator ruleEnumerator, ref RulesBroken rule, ref IEnumerator<KeyValuePair<string, int>> countEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator metricEnumerator, ref DailyMetric currentMetric, ref DateTime date5, ref string text16, ref string text17, ref string text18, ref string text19, ref string text20, ref string text21, ref string text22, ref int number13, ref es closure4, ref string text23, ref string text24, ref string text25, ref int number14, ref int number15, ref List<ab<string, int, int>>.Enumerator tripleEnumerator, ref ab<string, int, int> triple, ref string text26, ref string text27, ref string text28, ref int number16, User user, DateTime periodStart, DateTime periodEnd, AutomaticReportSender sender)
        {
            groupEnumerator.Dispose();
            nextStep = 4;
            // default(string) is null, so the caller gets null back. The effect of this step is
            // carried only by the ref parameters it wrote.
            string asc = default;
            return asc;
        }

        /// <summary>
        /// Reads the private _isRunning field of the instance passed in. The step methods are
        /// static and receive the instance as the sender parameter, so they need an accessor like
        /// this to see its state.
        /// </summary>
        private static bool GetIsRunning(AutomaticReportSender sender) => sender._isRunning;

        /// <summary>
        /// Creates a legend with the given name. Constructing it does not attach it to any chart;
        /// it has no effect until it is added to a chart's Legends collection.
        /// </summary>
        private static Legend CreateLegend(string name)
        {
            return new Legend(name);
        }

        /// <summary>
        /// Builds an expression-tree node that reads the given field from instance; for a static
        /// field, instance is null. Expression.Field throws if field is null, or if instance's type
        /// does not declare or inherit the field.
        /// </summary>
        private static System.Linq.Expressions.MemberExpression MakeFieldExpression(global::System.Linq.Expressions.Expression instance, global::System.Reflection.FieldInfo field)
        => global::System.Linq.Expressions.Expression.Field(instance, field);

        /// <summary>
        /// Resolves a runtime type handle, such as the one from Type.TypeHandle, back to its Type
        /// object. It gives the same result as GetTypeFromRuntimeHandle further down.
        /// </summary>
        private static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Returns a new EmailSendRecord from its parameterless constructor. It is not added to any
        /// DbContext here, so nothing is stored until a caller attaches it and saves.
        /// </summary>
        private static EmailSendRecord CreateEmailSendRecord()
        {
            return new EmailSendRecord();
        }

        /// <summary>
        /// Sets nextStep to 5 and resumeStep to 74, and changes nothing else. JumpToStep115 and
        /// CountBrokenRules also set nextStep to 5 but record 115 and 87, so the three differ only
        /// in the resume value they leave behind.
        /// </summary>
        private static string JumpToStep74(ref int state, ref int nextStep, ref int resumeStep, Exception exception, ref PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> previousItems, ref List<WebsiteViewModel> previousWebsites, ref object object1, ref object object2, ref int number1, ref int number2, ref int number3, ref DateTime date1, ref DateTime date2, ref int number4, ref int number5, ref int number6, ref int number7, ref List<TimeSpan> durations, ref List<TimeSpan> previousDurations, ref TimeSpan duration1, ref TimeSpan duration2, ref DateTime date3, ref DateTime date4, ref int number8, ref int? optionalNumber, ref bool flag1, ref eq closure2, ref bool flag2, ref int number9, ref List<aa<object, int>> groups, ref List<ab<string, int, int>> triples, ref DailyMetric metric, ref ac<int, int> numberPair, ref Dictionary<string, int> counts, ref bool flag3, ref System.Linq.Expressions.ParameterExpression parameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupEnumerator, ref er closure3, ref string text1, ref Dictionary<string, int> counts2, ref string text2, ref int number10, ref int number11, ref int number12, ref string text3, ref int brokenRuleCount, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref string text10, ref string text11, ref string text12, ref StringBuilder builder2, ref StringBuilderAppendInterpolatedStringHandler appendHandler, ref string text13, ref string text14, ref List<AccessRequestRecord>.Enumerator requestEnumerator, ref AccessRequestRecord request, ref string encodedTarget, ref string text15, ref List<RulesBroken>.Enumerator ruleEnumerator, ref RulesBroken rule, ref IEnumerator<KeyValuePair<string, int>> countEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator metricEnumerator, ref DailyMetric currentMetric, ref DateTime date5, ref string text16, ref string text17, ref string text18, ref string text19, ref string text20, ref string text21, ref string text22, ref int number13, ref es closure4, ref string text23, ref string text24, ref string text25, ref int number14, ref int number15, ref List<ab<string, int, int>>.Enumerator tripleEnumerator, ref ab<string, int, int> triple, ref string text26, ref string text27, ref string text28, ref int number16, User user, DateTime periodStart, DateTime periodEnd, AutomaticReportSender sender)
        {
            nextStep = 5;
            resumeStep = 74;
            string asc = default;
            return asc;
        }


        /// <summary>
        /// Builds a typed lambda expression from a DailyTaskUpdate to a nullable DateTime.
        /// Expression.Lambda throws ArgumentException unless parameters holds exactly one parameter
        /// of type DailyTaskUpdate and body's type fits DateTime?. A body of plain DateTime must
        /// first be wrapped in a Convert node to DateTime?.
        /// </summary>
        private static global::System.Linq.Expressions.Expression<global::System.Func<SeldeTro.BusinessLogic.DailyTaskUpdate, global::System.Nullable<global::System.DateTime>>> MakeTaskUpdateDateLambda(global::System.Linq.Expressions.Expression body, global::System.Linq.Expressions.ParameterExpression[] parameters)
        => global::System.Linq.Expressions.Expression.Lambda<global::System.Func<SeldeTro.BusinessLogic.DailyTaskUpdate, global::System.Nullable<global::System.DateTime>>>(body, parameters);

        /// <summary>
        /// Stores the HTML-encoded target of the current request in encodedTarget and picks the
        /// next state from the request's status. request must already hold the element reached by
        /// requestEnumerator, because this step reads it without advancing the enumerator.
        /// </summary>
        private static string EncodeRequestTarget(ref int state, ref int nextStep, ref int resumeStep, Exception exception, ref PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> previousItems, ref List<WebsiteViewModel> previousWebsites, ref object object1, ref object object2, ref int number1, ref int number2, ref int number3, ref DateTime date1, ref DateTime date2, ref int number4, ref int number5, ref int number6, ref int number7, ref List<TimeSpan> durations, ref List<TimeSpan> previousDurations, ref TimeSpan duration1, ref TimeSpan duration2, ref DateTime date3, ref DateTime date4, ref int number8, ref int? optionalNumber, ref bool flag1, ref eq closure2, ref bool flag2, ref int number9, ref List<aa<object, int>> groups, ref List<ab<string, int, int>> triples, ref DailyMetric metric, ref ac<int, int> numberPair, ref Dictionary<string, int> counts, ref bool flag3, ref System.Linq.Expressions.ParameterExpression parameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupEnumerator, ref er closure3, ref string text1, ref Dictionary<string, int> counts2, ref string text2, ref int number10, ref int number11, ref int number12, ref string text3, ref int brokenRuleCount, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref string text10, ref string text11, ref string text12, ref StringBuilder builder2, ref StringBuilderAppendInterpolatedStringHandler appendHandler, ref string text13, ref string text14, ref List<AccessRequestRecord>.Enumerator requestEnumerator, ref AccessRequestRecord request, ref string encodedTarget, ref string text15, ref List<RulesBroken>.Enumerator ruleEnumerator, ref RulesBroken rule, ref IEnumerator<KeyValuePair<string, int>> countEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator metricEnumerator, ref DailyMetric currentMetric, ref DateTime date5, ref string text16, ref string text17, ref string text18, ref string text19, ref string text20, ref string text21, ref string text22, ref int number13, ref es closure4, ref string text23, ref string text24, ref string text25, ref int number14, ref int number15, ref List<ab<string, int, int>>.Enumerator tripleEnumerator, ref ab<string, int, int> triple, ref string text26, ref string text27, ref string text28, ref int number16, User user, DateTime periodStart, DateTime periodEnd, AutomaticReportSender sender)
        {
            char[] ext = new char[0];
            // object2 is overwritten here with the array built above, replacing whatever an
            // earlier step left in that shared slot.
            object end = ext;
            object2 = end;
            // HtmlEncode turns characters such as <, > and & into entities, so the target can be
            // written into HTML markup as text rather than parsed as tags.
            string env = System.Net.WebUtility.HtmlEncode(new string(ext) + request.Target);
            encodedTarget = env;
            // The status picks the state by arithmetic. For AllowedAlways the factor is 1, so
            // state = 1*1+108 = 109. For any other status it is 0, giving 108.
            int evt = (request.Status == AccessRequestStatus.AllowedAlways ? 1 : 0) * 1 + 108;
            state = evt;
            string exe = default;
            return exe;
        }

        /// <summary>
        /// Thin wrapper over Enumerable.Where. A null source or predicate throws at once, but
        /// predicate runs only when the result is enumerated, and runs again on each enumeration.
        /// </summary>
        private static IEnumerable<RawActivityData> FilterActivity(IEnumerable<RawActivityData> source, Func<RawActivityData, bool> predicate)
        {
            return source.Where(predicate);
        }

        /// <summary>
        /// Advances labelEnumerator and sets state from whether a label remains. If MoveNext
        /// returns true, state = 1*-12+27 = 15; once the list is exhausted, state = 0*-12+27 = 27.
        /// Passing the struct enumerator by ref is what makes the caller's loop progress, because
        /// advancing a copy would leave the caller on the same label.
        /// </summary>
        private static void MoveToNextLabel(ref int state, ref int nextStep, ref int resumeStep, Exception exception, ref object tempObject, ref TimeSpan duration, ref ChartArea chartArea, ref DefaultInterpolatedStringHandler handler, ref List<j<int, string>>.Enumerator labelEnumerator, ref SlotUsageClosure closure, ref Color color, ref Series series, ref List<TimeSlotData>.Enumerator slotEnumerator, ref TimeSlotData slot, ref Func<AppUsageInSlot, bool> usageFilter, ref AppUsageInSlot usage, ref double value, ref DataPoint point, ref Legend legend, ref DateTime start, ref DateTime end, Chart chart, int number, List<TimeSlotData> slots)
        {
            int adb = (labelEnumerator.MoveNext() ? 1 : 0) * -12 + 27;
            state = adb;
        }

        /// <summary>
        /// Sets IsMonthlySent only on the object in memory. It reaches the database through
        /// SaveContextChanges only if a context tracks this record.
        /// </summary>
        private static void SetMonthlySent(EmailSendRecord record, bool value) => record.IsMonthlySent = value;

        /// <summary>
        /// Builds a typed predicate over EmailSendRecord. body must have type Boolean and
        /// parameters must hold one EmailSendRecord parameter, or Expression.Lambda throws. As an
        /// Expression rather than a delegate, it can be given to Where on an IQueryable so the
        /// query provider translates it.
        /// </summary>
        private static global::System.Linq.Expressions.Expression<global::System.Func<SeldeTro.BusinessLogic.EmailSendRecord, global::System.Boolean>> MakeEmailRecordPredicate(global::System.Linq.Expressions.Expression body, global::System.Linq.Expressions.ParameterExpression[] parameters)
        => global::System.Linq.Expressions.Expression.Lambda<global::System.Func<SeldeTro.BusinessLogic.EmailSendRecord, global::System.Boolean>>(body, parameters);

        /// <summary>
        /// Same as JumpToStep74 except that resumeStep becomes 115: nextStep is 5 and all other
        /// shared variables keep their values.
        /// </summary>
        private static string JumpToStep115(ref int state, ref int nextStep, ref int resumeStep, Exception exception, ref PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> previousItems, ref List<WebsiteViewModel> previousWebsites, ref object object1, ref object object2, ref int number1, ref int number2, ref int number3, ref DateTime date1, ref DateTime date2, ref int number4, ref int number5, ref int number6, ref int number7, ref List<TimeSpan> durations, ref List<TimeSpan> previousDurations, ref TimeSpan duration1, ref TimeSpan duration2, ref DateTime date3, ref DateTime date4, ref int number8, ref int? optionalNumber, ref bool flag1, ref eq closure2, ref bool flag2, ref int number9, ref List<aa<object, int>> groups, ref List<ab<string, int, int>> triples, ref DailyMetric metric, ref ac<int, int> numberPair, ref Dictionary<string, int> counts, ref bool flag3, ref System.Linq.Expressions.ParameterExpression parameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupEnumerator, ref er closure3, ref string text1, ref Dictionary<string, int> counts2, ref string text2, ref int number10, ref int number11, ref int number12, ref string text3, ref int brokenRuleCount, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref string text10, ref string text11, ref string text12, ref StringBuilder builder2, ref StringBuilderAppendInterpolatedStringHandler appendHandler, ref string text13, ref string text14, ref List<AccessRequestRecord>.Enumerator requestEnumerator, ref AccessRequestRecord request, ref string encodedTarget, ref string text15, ref List<RulesBroken>.Enumerator ruleEnumerator, ref RulesBroken rule, ref IEnumerator<KeyValuePair<string, int>> countEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator metricEnumerator, ref DailyMetric currentMetric, ref DateTime date5, ref string text16, ref string text17, ref string text18, ref string text19, ref string text20, ref string text21, ref string text22, ref int number13, ref es closure4, ref string text23, ref string text24, ref string text25, ref int number14, ref int number15, ref List<ab<string, int, int>>.Enumerator tripleEnumerator, ref ab<string, int, int> triple, ref string text26, ref string text27, ref string text28, ref int number16, User user, DateTime periodStart, DateTime periodEnd, AutomaticReportSender sender)
        {
            nextStep = 5;
            resumeStep = 115;
            string asc = default;
            return asc;
        }

        /// <summary>
        /// Adds the series built for the current label to the chart, then advances the label
        /// enumerator exactly as MoveToNextLabel does: state 15 if another label follows, 27 if
        /// not. The add comes first so the current series is in the chart even when this was the
        /// last label. The chart's series collection rejects a second series with a name already
        /// present.
        /// </summary>
        private static void AddSeriesAndMoveToNextLabel(ref int state, ref int nextStep, ref int resumeStep, Exception exception, ref object tempObject, ref TimeSpan duration, ref ChartArea chartArea, ref DefaultInterpolatedStringHandler handler, ref List<j<int, string>>.Enumerator labelEnumerator, ref SlotUsageClosure closure, ref Color color, ref Series series, ref List<TimeSlotData>.Enumerator slotEnumerator, ref TimeSlotData slot, ref Func<AppUsageInSlot, bool> usageFilter, ref AppUsageInSlot usage, ref double value, ref DataPoint point, ref Legend legend, ref DateTime start, ref DateTime end, Chart chart, int number, List<TimeSlotData> slots)
        {
            chart.Series.Add(series);
            int adb = (labelEnumerator.MoveNext() ? 1 : 0) * -12 + 27;
            state = adb;
        }

        /// <summary>
        /// Same result as GetTypeFromHandle above: it maps a RuntimeTypeHandle back to its Type.
        /// </summary>
        private static Type GetTypeFromRuntimeHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Counts the rules in staticClassApplication.liRulesBrokens for which
        /// closure.IsBrokenInPeriodByUser returns true, and stores the count in brokenRuleCount. It
        /// then sets nextStep to 5 and resumeStep to 87. An empty list gives a count of 0.
        /// </summary>
        private static string CountBrokenRules(ref int state, ref int nextStep, ref int resumeStep, Exception exception, ref PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> previousItems, ref List<WebsiteViewModel> previousWebsites, ref object object1, ref object object2, ref int number1, ref int number2, ref int number3, ref DateTime date1, ref DateTime date2, ref int number4, ref int number5, ref int number6, ref int number7, ref List<TimeSpan> durations, ref List<TimeSpan> previousDurations, ref TimeSpan duration1, ref TimeSpan duration2, ref DateTime date3, ref DateTime date4, ref int number8, ref int? optionalNumber, ref bool flag1, ref eq closure2, ref bool flag2, ref int number9, ref List<aa<object, int>> groups, ref List<ab<string, int, int>> triples, ref DailyMetric metric, ref ac<int, int> numberPair, ref Dictionary<string, int> counts, ref bool flag3, ref System.Linq.Expressions.ParameterExpression parameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupEnumerator, ref er closure3, ref string text1, ref Dictionary<string, int> counts2, ref string text2, ref int number10, ref int number11, ref int number12, ref string text3, ref int brokenRuleCount, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref string text10, ref string text11, ref string text12, ref StringBuilder builder2, ref StringBuilderAppendInterpolatedStringHandler appendHandler, ref string text13, ref string text14, ref List<AccessRequestRecord>.Enumerator requestEnumerator, ref AccessRequestRecord request, ref string encodedTarget, ref string text15, ref List<RulesBroken>.Enumerator ruleEnumerator, ref RulesBroken rule, ref IEnumerator<KeyValuePair<string, int>> countEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator metricEnumerator, ref DailyMetric currentMetric, ref DateTime date5, ref string text16, ref string text17, ref string text18, ref string text19, ref string text20, ref string text21, ref string text22, ref int number13, ref es closure4, ref string text23, ref string text24, ref string text25, ref int number14, ref int number15, ref List<ab<string, int, int>>.Enumerator tripleEnumerator, ref ab<string, int, int> triple, ref string text26, ref string text27, ref string text28, ref int number16, User user, DateTime periodStart, DateTime periodEnd, AutomaticReportSender sender)
        {
            // Count runs the predicate over every element right away, not lazily. The stored
            // number therefore reflects the list as it is at this call, and later changes to the
            // list do not update it.
            int end = staticClassApplication.liRulesBrokens.Count(closure.IsBrokenInPeriodByUser);
            brokenRuleCount = end;
            nextStep = 5;
            resumeStep = 87;
            string env = default;
            return env;
        }

        /// <summary>
        /// Clears flag1 and then sets state from it. Because flag1 is false when tested, eng is 1
        /// and state = 1*1+59 = 60.
        /// </summary>
        private static string ResetFlagAndBranch(ref int state, ref int nextStep, ref int resumeStep, Exception exception, ref PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> previousItems, ref List<WebsiteViewModel> previousWebsites, ref object object1, ref object object2, ref int number1, ref int number2, ref int number3, ref DateTime date1, ref DateTime date2, ref int number4, ref int number5, ref int number6, ref int number7, ref List<TimeSpan> durations, ref List<TimeSpan> previousDurations, ref TimeSpan duration1, ref TimeSpan duration2, ref DateTime date3, ref DateTime date4, ref int number8, ref int? optionalNumber, ref bool flag1, ref eq closure2, ref bool flag2, ref int number9, ref List<aa<object, int>> groups, ref List<ab<string, int, int>> triples, ref DailyMetric metric, ref ac<int, int> numberPair, ref Dictionary<string, int> counts, ref bool flag3, ref System.Linq.Expressions.ParameterExpression parameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupEnumerator, ref er closure3, ref string text1, ref Dictionary<string, int> counts2, ref string text2, ref int number10, ref int number11, ref int number12, ref string text3, ref int brokenRuleCount, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref string text10, ref string text11, ref string text12, ref StringBuilder builder2, ref StringBuilderAppendInterpolatedStringHandler appendHandler, ref string text13, ref string text14, ref List<AccessRequestRecord>.Enumerator requestEnumerator, ref AccessRequestRecord request, ref string encodedTarget, ref string text15, ref List<RulesBroken>.Enumerator ruleEnumerator, ref RulesBroken rule, ref IEnumerator<KeyValuePair<string, int>> countEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator metricEnumerator, ref DailyMetric currentMetric, ref DateTime date5, ref string text16, ref string text17, ref string text18, ref string text19, ref string text20, ref string text21, ref string text22, ref int number13, ref es closure4, ref string text23, ref string text24, ref string text25, ref int number14, ref int number15, ref List<ab<string, int, int>>.Enumerator tripleEnumerator, ref ab<string, int, int> triple, ref string text26, ref string text27, ref string text28, ref int number16, User user, DateTime periodStart, DateTime periodEnd, AutomaticReportSender sender)
        {
            bool end = false;
            // flag1 is a ref parameter, so the cleared value stays visible to every later step
            // that shares it.
            flag1 = end;
            int eng;
            if (flag1) eng = 0; else
            {
                eng = 1;
            }
            int exe = eng * 1 + 59;
            state = exe;
            string env = default;
            return env;
        }

        /// <summary>
        /// Sets IsWeeklySent in memory only, like SetMonthlySent. Persisting it needs a tracked
        /// record and a later SaveContextChanges.
        /// </summary>
        private static void SetWeeklySent(EmailSendRecord record, bool value) => record.IsWeeklySent = value;


        /// <summary>
        /// Chooses the next state from flag2 alone. When flag2 is true, acs is 0 and state = 0*1+3
        /// = 3; when false, state = 1*1+3 = 4. Of the shared values it writes only state, and it
        /// returns null.
        /// </summary>
        private static string CheckSummaryFlag(ref int state, ref int nextStep, ref int resumeStep, ref bool flag1, ref bool flag2, ref object tempObject, ref string text1, ref string text2, ref DefaultInterpolatedStringHandler handler, ref string text3, ref int count, string name, PcActivitySummary summary, string label)
        {
            int acs;
            if (flag2) acs = 0; else
            {
                acs = 1;
            }
            int act = acs * 1 + 3;
            state = act;
            string acr = default;
            return acr;
        }

        /// <summary>
        /// Assigns a fixed upper bound to the axis, replacing the automatic scaling the chart
        /// applies to that end of the axis while Maximum is left unset.
        /// </summary>
        private static void SetAxisMaximum(Axis axis, double maximum) => axis.Maximum = maximum;

        /// <summary>
        /// Writes every pending change tracked by context in one call and returns the number of
        /// state entries written. If the database rejects an update, SaveChanges throws
        /// DbUpdateException.
        /// </summary>
        private static int SaveContextChanges(DbContext context) => context.SaveChanges();
    }
}
