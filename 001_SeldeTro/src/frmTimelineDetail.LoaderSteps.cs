/*
 * Helpers for the timeline detail form, in three groups. Thin wrappers over
 * System.Linq.Expressions factories, reflection handle lookups and Queryable operators assemble
 * typed LINQ queries over usage-detail and domain-visit rows. Accessors read or write the form's
 * controls and date fields. Step selectors take a set of ref locals plus the form, test one form
 * field or parse result, and write an integer into state, nextState or resumeState. The rest of
 * the ref locals are passed through and left untouched.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting; // REQUIRED for Chart/ChartArea/Series
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

using NLog;

using SeldeTro.BusinessLogic;
using SeldeTro.Utility;
using SeldeTro.Dashboard.TimelineAnalysis;
using static SeldeTro.staticClassApplication;
using static SeldeTro.Dashboard.TimelineAnalysis.SegmentUtil;


#nullable enable


namespace SeldeTro
{
    public partial class frmTimelineDetail : Form
    {
        /// <summary>
        /// Builds a typed lambda from a usage-detail row to a DateTime. The body must evaluate to
        /// DateTime, and parameters must hold exactly one parameter of the row type, or
        /// Expression.Lambda throws ArgumentException.
        /// </summary>
        private static Expression<Func<AppUserCurrentUsageDayWiseFullDetails, DateTime>> LambdaUsageDate(Expression body, ParameterExpression[] parameters) => Expression.Lambda<Func<AppUserCurrentUsageDayWiseFullDetails, DateTime>>(body, parameters);
        /// <summary>
        /// Writes only nextState = 2 and resumeState = 51. The exception argument is not read, and
        /// state, caughtException, handler and lockObject keep their incoming values.
        /// </summary>
        private static void SetHandlerState2And51(ref int state, ref int nextState, ref int resumeState, Exception exception, ref Exception? caughtException, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref object? lockObject, frmTimelineDetail form)
        {
            nextState = 2;
            resumeState = 51;
        }
        /// <summary>
        /// Returns the same day at midnight with the original Kind kept; for example 14:35 on a
        /// given day yields 00:00 of that day.
        /// </summary>
        private static DateTime GetDatePart(ref DateTime value) => value.Date;
        /// <summary>
        /// The declaring-type handle lets the lookup succeed for methods on generic types, which
        /// the single-argument overload rejects with ArgumentException.
        /// </summary>
        private static MethodBase GetMethodFromHandleForType1(RuntimeMethodHandle method, RuntimeTypeHandle type) => MethodBase.GetMethodFromHandle(method, type);
        /// <summary>
        /// Uses the indexer rather than Add, so a repeated key overwrites its earlier flag instead
        /// of throwing; a null key still throws ArgumentNullException.
        /// </summary>
        private static void SetFlag(Dictionary<string, bool> flags, string key, bool value) => flags[key] = value;
        /// <summary>
        /// Gives a meaningful element only after MoveNext has returned true; before the first
        /// MoveNext or after the end it yields the default value.
        /// </summary>
        private static bs<int, int> GetCurrentAppGroup(ref List<bs<int, int>>.Enumerator enumerator) => enumerator.Current;
        private static ParameterExpression CreateParameter1(Type type, string name) => Expression.Parameter(type, name);
        /// <summary>
        /// True when called from a thread other than the one that created the control's handle; in
        /// that case the control may only be touched through Invoke or BeginInvoke.
        /// </summary>
        private static bool IsInvokeRequired(Control control) => control.InvokeRequired;
        /// <summary>
        /// Writes only nextState = 15 and resumeState = 10; every other ref argument is left
        /// unchanged.
        /// </summary>
        private static void SetHandlerState15And10(ref int state, ref int nextState, ref int resumeState, Exception exception, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref object? lockObject, ref Exception caughtException, frmTimelineDetail form)
        {
            nextState = 15;
            resumeState = 10;
        }
        /// <summary>
        /// Runs the form's category cache initialisation on the given instance; nothing is returned
        /// or cached here.
        /// </summary>
        private static void CallInitializeCategoryCache(frmTimelineDetail form) => form.InitializeCategoryCache();
        /// <summary>
        /// Resolves a field handle to a FieldInfo in the form Expression.Field needs, as
        /// CreateField1 and CreateField2 take.
        /// </summary>
        private static FieldInfo GetFieldFromHandle1(RuntimeFieldHandle field) => FieldInfo.GetFieldFromHandle(field);
        /// <summary>
        /// GetLogger1 and GetLogger2 both return the same shared staticClassApplication.logger
        /// instance.
        /// </summary>
        private static Logger GetLogger1() => staticClassApplication.logger;
        /// <summary>
        /// Parses the item's identifier into category and picks the next step from the outcome.
        /// Enum.TryParse here is case-sensitive, accepts member names or numeric text (even values
        /// with no named member) and returns false for null or unmatched text, leaving category at
        /// its default.
        /// </summary>
        private static void SelectStateByCategoryParse(ref int state, ref int nextState, ref int resumeState, Exception exception, ref object? lockObject, ref ChartArea? chartArea, ref string text1, ref string text2, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref string text3, ref List<cg<string, string>> legendEntries, ref SeriesChartType chartType, ref List<cg<string, string>>.Enumerator legendEnumerator, ref frmTimelineDetail.pj itemInfo, ref string seriesName, ref int index, ref string label, ref Color color, ref ItemCategory category, ref Series series, ref List<frmTimelineDetail.TimeSlotData>.Enumerator slotEnumerator, ref frmTimelineDetail.TimeSlotData slot, ref Func<frmTimelineDetail.ItemUsageInSlot, bool> usageFilter, ref frmTimelineDetail.ItemUsageInSlot usage, ref double value, ref DataPoint point, ref string tooltip, ref Legend? legend, frmTimelineDetail form)
        {
            int parsed;
            if (Enum.TryParse<ItemCategory>(itemInfo.item.Identifier, out category)) parsed = 0; else
            {
                parsed = 1;
            }
            // A successful parse gives 0 * 1 + 118 = 118; a failed parse gives 1 * 1 + 118 = 119.
            int next = parsed * 1 + 118;
            state = next;
        }
        private static MemberExpression CreateProperty1(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);
        private static ParameterExpression CreateParameter2(Type type, string name) => Expression.Parameter(type, name);
        /// <summary>
        /// Creates a fresh builder for an async void method; exceptions from such a method go to
        /// the synchronization context rather than to a caller.
        /// </summary>
        private static System.Runtime.CompilerServices.AsyncVoidMethodBuilder CreateAsyncVoidBuilder() => System.Runtime.CompilerServices.AsyncVoidMethodBuilder.Create();
        private static BinaryExpression CreateEqual(Expression left, Expression right) => Expression.Equal(left, right);
        private static MemberExpression CreateField1(Expression instance, FieldInfo field) => Expression.Field(instance, field);
        /// <summary>
        /// Reads the form's start of the displayed range; the same field sets the chart's X-axis
        /// minimum in ApplyChartAxisRange.
        /// </summary>
        private static DateTime GetStartDateTime(frmTimelineDetail form) => form._startDateTime;
        private static ConstantExpression CreateConstant1(object value, Type type) => Expression.Constant(value, type);
        private static MethodBase GetMethodFromHandle1(RuntimeMethodHandle method) => MethodBase.GetMethodFromHandle(method);
        private static Expression<Func<SeldeTro.BusinessLogic.DomainVisitedList, string>> LambdaDomainString1(Expression body, ParameterExpression[] parameters) => Expression.Lambda<Func<DomainVisitedList, string>>(body, parameters);
        /// <summary>
        /// Returns a reference to the form's _endDateTime, so the caller can read or assign the
        /// field in place. instance must be a frmTimelineDetail or the cast throws
        /// InvalidCastException; handle, arguments and indexes are not read.
        /// </summary>
        private static ref DateTime GetEndDateTimeRef(object instance, nint handle, object[] arguments, int[] indexes)
        {
            return ref ((frmTimelineDetail)instance)._endDateTime;
        }
        private static ParameterExpression CreateParameter3(Type type, string name) => Expression.Parameter(type, name);
        /// <summary>
        /// Returns the Entity Framework Core set; queries composed on it run against the database
        /// only when enumerated, for example by the ToList wrappers below.
        /// </summary>
        private static Microsoft.EntityFrameworkCore.DbSet<AppUserCurrentUsageDayWiseFullDetails> GetUsageDetails1(CustomDbContext context) => context.AppUserCurrentUsageDayWiseFullDetails;
        private static MethodBase GetMethodFromHandleForType2(RuntimeMethodHandle method, RuntimeTypeHandle type) => MethodBase.GetMethodFromHandle(method, type);
        private static MemberExpression CreateProperty2(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);
        private static Dictionary<string, string> CreateStringDictionary() => new Dictionary<string, string>();
        /// <summary>
        /// Yields a negative TimeSpan when left is earlier than right, and compares raw ticks
        /// without regard to Kind.
        /// </summary>
        private static TimeSpan Subtract1(DateTime left, DateTime right) => left - right;
        /// <summary>
        /// Disposes the save dialog and sets nextState to 3; fileName, format and the other ref
        /// values are not touched.
        /// </summary>
        private static void DisposeSaveDialogAndSetState3(ref int state, ref int nextState, ref int resumeState, Exception exception, ref SaveFileDialog dialog, ref object? lockObject, ref string fileName, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref System.Drawing.Imaging.ImageFormat format, ref Exception caughtException, frmTimelineDetail form)
        {
            ((IDisposable)dialog).Dispose();
            nextState = 1 + 2;
        }
        /// <summary>
        /// With an IQueryable from Entity Framework the limit becomes part of the translated query;
        /// a count of zero or less yields an empty result.
        /// </summary>
        private static IQueryable<cd<string, int>> TakeTop(IQueryable<cd<string, int>> source, int count) => Queryable.Take<cd<string, int>>(source, count);
        /// <summary>
        /// The method argument supplies the comparison operator, such as DateTime's
        /// op_LessThanOrEqual, and liftToNull decides whether a comparison with nullable operands
        /// yields null or false.
        /// </summary>
        private static BinaryExpression CreateLessThanOrEqual1(Expression left, Expression right, bool liftToNull, MethodInfo method) => Expression.LessThanOrEqual(left, right, liftToNull, method);
        private static string ConvertToString(object value) => value.ToString();
        private static MethodBase GetMethodFromHandleForType3(RuntimeMethodHandle method, RuntimeTypeHandle type) => MethodBase.GetMethodFromHandle(method, type);
        private static Microsoft.EntityFrameworkCore.DbSet<AppUserCurrentUsageDayWiseFullDetails> GetUsageDetails2(CustomDbContext context) => context.AppUserCurrentUsageDayWiseFullDetails;
        /// <summary>
        /// Each binding assigns one member of the object built by newExpression; a binding to a
        /// member the type lacks makes MemberInit throw ArgumentException.
        /// </summary>
        private static MemberInitExpression CreateMemberInit(NewExpression newExpression, MemberBinding[] bindings) => Expression.MemberInit(newExpression, bindings);
        /// <summary>
        /// Chooses the step from _isPerDayInterval: true gives 0 * 3 + 145 = 145, false gives 1 * 3
        /// + 145 = 148. The string result is always null, and value is not read.
        /// </summary>
        private static string SelectStateByIntervalMode(ref int state, ref int nextState, ref int resumeState, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref object? lockObject, frmTimelineDetail form, int value)
        {
            int mode;
            if (form._isPerDayInterval) mode = 0; else
            {
                mode = 1;
            }
            int next = mode * 3 + 145;
            state = next;
            return default!;
        }
        /// <summary>
        /// CallLoadData1, CallLoadData2 and CallLoadData3 all make the same LoadDataAsync call on
        /// the given form.
        /// </summary>
        private static void CallLoadData1(frmTimelineDetail form) => form.LoadDataAsync();
        private static MemberExpression CreateField2(Expression instance, FieldInfo field) => Expression.Field(instance, field);
        private static DateTimePicker GetEndDatePicker(frmTimelineDetail form) => form.dtpEndDate;
        /// <summary>
        /// Converts a runtime type handle to its Type, as the parameter and constant factories
        /// need.
        /// </summary>
        private static Type GetTypeFromHandle1(RuntimeTypeHandle type) => Type.GetTypeFromHandle(type);
        /// <summary>
        /// Sets state to 190 and returns null; none of the report-building ref arguments are read
        /// or written.
        /// </summary>
        private static SeldeTro.Dashboard.TimelineAnalysis.DetailedUsageReportModel SetReportState190(ref int state, ref int nextState, ref int resumeState, Exception exception, ref List<RptItem> items, ref int count1, ref int count2, ref int count3, ref int count4, ref List<RptItem>.Enumerator itemEnumerator, ref RptItem currentItem, ref int index, ref object? lockObject, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref DateTime date, ref SeldeTro.Dashboard.TimelineAnalysis.DetailedUsageReportModel report, ref RptItem otherItem, frmTimelineDetail form)
        {
            state = 190;
            return default!;
        }
        /// <summary>
        /// Shows a modal message box that blocks the calling thread until dismissed and returns the
        /// button the user pressed.
        /// </summary>
        private static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        /// <summary>
        /// The members array pairs each constructor argument with a property, as anonymous-type
        /// projections need; its length must match the argument count, or Expression.New throws
        /// ArgumentException.
        /// </summary>
        private static NewExpression CreateNew(ConstructorInfo constructor, IEnumerable<Expression> arguments, MemberInfo[] members) => Expression.New(constructor, arguments, members);
        /// <summary>
        /// Sets nextState to 3 - 3 = 0 and changes nothing else.
        /// </summary>
        private static void SetSaveState0(ref int state, ref int nextState, ref int resumeState, Exception exception, ref SaveFileDialog dialog, ref object? lockObject, ref string fileName, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref System.Drawing.Imaging.ImageFormat format, ref Exception caughtException, frmTimelineDetail form)
        {
            nextState = 3 - 3;
        }
        private static MemberExpression CreateProperty3(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);
        private static TimeSpan Subtract2(DateTime left, DateTime right) => left - right;
        private static MemberExpression CreateProperty4(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);
        /// <summary>
        /// Hands back the report built so far and resets nextState to 0; state and resumeState keep
        /// their values.
        /// </summary>
        private static SeldeTro.Dashboard.TimelineAnalysis.DetailedUsageReportModel ReturnReportAndResetState(ref int state, ref int nextState, ref int resumeState, Exception exception, ref List<RptItem> items, ref int count1, ref int count2, ref int count3, ref int count4, ref List<RptItem>.Enumerator itemEnumerator, ref RptItem currentItem, ref int index, ref object? lockObject, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref DateTime date, ref SeldeTro.Dashboard.TimelineAnalysis.DetailedUsageReportModel report, ref RptItem otherItem, frmTimelineDetail form)
        {
            SeldeTro.Dashboard.TimelineAnalysis.DetailedUsageReportModel result = report;
            nextState = 0;
            return result;
        }
        /// <summary>
        /// Builds the projection applied to each group of domain visits keyed by a string,
        /// producing one ci&lt;string, int&gt; per group.
        /// </summary>
        private static Expression<Func<IGrouping<string, DomainVisitedList>, ci<string, int>>> LambdaDomainGroupProjection(Expression body, ParameterExpression[] parameters) => Expression.Lambda<Func<IGrouping<string, SeldeTro.BusinessLogic.DomainVisitedList>, ci<string, int>>>(body, parameters);
        /// <summary>
        /// Assigns the timestamp on the given activity object through its Timestamp setter.
        /// </summary>
        private static void SetActivityTimestamp(frmTimelineDetail.RawActivityData activity, DateTime timestamp) => activity.Timestamp = timestamp;
        /// <summary>
        /// Branches on whether the legend checkbox exists: non-null gives 0 * 1 + 2 = 2, null gives
        /// 1 * 1 + 2 = 3.
        /// </summary>
        private static void SelectStateByLegendCheckBox(ref int state, ref int nextState, ref int resumeState, Exception exception, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref object? lockObject, ref Exception caughtException, frmTimelineDetail form)
        {
            int hasLegend;
            if ((object)form.chkShowLegend != null) hasLegend = 0; else
            {
                hasLegend = 1;
            }
            int next = hasLegend * 1 + 2;
            state = next;
        }
        private static Expression<Func<SeldeTro.BusinessLogic.DomainVisitedList, int>> LambdaDomainInt(Expression body, ParameterExpression[] parameters) => Expression.Lambda<Func<DomainVisitedList, int>>(body, parameters);
        private static BinaryExpression CreateLessThanOrEqual2(Expression left, Expression right, bool liftToNull, MethodInfo method) => Expression.LessThanOrEqual(left, right, liftToNull, method);
        /// <summary>
        /// An index outside the list's items throws ArgumentOutOfRangeException; changing the check
        /// state raises the list's ItemCheck event.
        /// </summary>
        private static void SetItemChecked1(System.Windows.Forms.CheckedListBox list, int index, bool value) => list.SetItemChecked(index, value);
        private static ParameterExpression CreateParameter4(Type type, string name) => Expression.Parameter(type, name);
        private static System.Windows.Forms.CheckedListBox.ObjectCollection GetCheckedListItems(System.Windows.Forms.CheckedListBox list) => list.Items;
        /// <summary>
        /// Fractional minutes are allowed and rounded to the nearest millisecond; 1.5 adds 90
        /// seconds. A result outside the DateTime range throws ArgumentOutOfRangeException.
        /// </summary>
        private static DateTime AddMinutesTo(ref DateTime value, double minutes) => value.AddMinutes(minutes);
        private static MethodBase GetMethodFromHandleForType4(RuntimeMethodHandle method, RuntimeTypeHandle type) => MethodBase.GetMethodFromHandle(method, type);
        /// <summary>
        /// Projects each usage-detail group keyed by an int into a bs&lt;int, int&gt;; with Entity
        /// Framework the selector is translated into the query rather than run in memory.
        /// </summary>
        private static IQueryable<bs<int, int>> SelectAppGroups(IQueryable<IGrouping<int, SeldeTro.BusinessLogic.AppUserCurrentUsageDayWiseFullDetails>> source, Expression<Func<IGrouping<int, SeldeTro.BusinessLogic.AppUserCurrentUsageDayWiseFullDetails>, bs<int, int>>> selector) => Queryable.Select<IGrouping<int, SeldeTro.BusinessLogic.AppUserCurrentUsageDayWiseFullDetails>, bs<int, int>>(source, selector);
        private static MemberExpression CreateProperty5(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);
        /// <summary>
        /// For operand types without a built-in inequality, Expression.NotEqual looks for a
        /// user-defined operator and throws InvalidOperationException if none exists.
        /// </summary>
        private static BinaryExpression CreateNotEqual(Expression left, Expression right) => Expression.NotEqual(left, right);
        private static Logger GetLogger2() => staticClassApplication.logger;
        private static MemberExpression CreateProperty6(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);
        /// <summary>
        /// Sets state to 66 only; the filter list, enumerator and flags are left unchanged.
        /// </summary>
        private static void SetFilterState66(ref int state, ref int nextState, ref int resumeState, Exception exception, ref List<SeldeTro.Dashboard.TimelineAnalysis.FilterItemVm> filterItems, ref Dictionary<string, string>.Enumerator entryEnumerator, ref KeyValuePair<string, string> entry, ref bool flag1, ref bool flag2, ref object? lockObject, ref string? text, ref Exception caughtException, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, frmTimelineDetail form)
        {
            state = 66;
        }
        private static ComboBox GetProductivityFilter2(frmTimelineDetail form) => form.cmbProductivityFilter;
        /// <summary>
        /// Enumerates the source into a new list; when the source is a database query, this is the
        /// point where the query runs.
        /// </summary>
        private static List<RptItem> ToReportItemList(IEnumerable<RptItem> items) => Enumerable.ToList<RptItem>(items);
        /// <summary>
        /// Reads the AppId member of a grouped result, the value passed as appId to the
        /// GetApplicationCategory wrappers.
        /// </summary>
        private static int GetAppId(bs<int, int> group) => group.AppId;
        private static CheckBox GetShowLegendCheckBox(frmTimelineDetail form) => form.chkShowLegend;
        private static MemberExpression CreateProperty7(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);
        private static Expression<Func<SeldeTro.BusinessLogic.DomainVisitedList, string>> LambdaDomainString2(Expression body, ParameterExpression[] parameters) => Expression.Lambda<Func<DomainVisitedList, string>>(body, parameters);
        private static BinaryExpression CreateLessThanOrEqual3(Expression left, Expression right, bool liftToNull, MethodInfo method) => Expression.LessThanOrEqual(left, right, liftToNull, method);
        private static void SetItemChecked2(System.Windows.Forms.CheckedListBox list, int index, bool value) => list.SetItemChecked(index, value);
        /// <summary>
        /// Materialises the per-slot usage sequence so it can be enumerated more than once without
        /// re-running a deferred source.
        /// </summary>
        private static List<ItemUsageInSlot> ToSlotUsageList(IEnumerable<ItemUsageInSlot> items) => Enumerable.ToList<ItemUsageInSlot>(items);
        private static string GetId(cc<string, string> item) => item.Id;
        private static ParameterExpression CreateParameter5(Type type, string name) => Expression.Parameter(type, name);
        private static MemberExpression CreateProperty8(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);
        /// <summary>
        /// Looks up the category of one application for one user; GetApplicationCategory1 and
        /// GetApplicationCategory2 make the same call.
        /// </summary>
        private static ItemCategory GetApplicationCategory1(int userId, int appId) => CategoryManager.GetApplicationCategory(userId, appId);
        private static MethodBase GetMethodFromHandle7(RuntimeMethodHandle method) => MethodBase.GetMethodFromHandle(method);
        private static Expression<Func<SeldeTro.BusinessLogic.DomainVisitedList, cf<string, DateTime, int>>> LambdaDomainProjection(Expression body, ParameterExpression[] parameters) => Expression.Lambda<Func<DomainVisitedList, cf<string, System.DateTime, int>>>(body, parameters);
        /// <summary>
        /// Materialises the counted results into a list, running any deferred query they come from.
        /// </summary>
        private static List<ci<string, int>> ToCountList(IEnumerable<ci<string, int>> items) => Enumerable.ToList<ci<string, int>>(items);
        private static MethodCallExpression CreateCall(Expression instance, MethodInfo method, Expression[] arguments) => Expression.Call(instance, method, arguments);
        /// <summary>
        /// Sets state to 3 * 23 * 2 = 138 and leaves every chart-building ref argument as it is.
        /// </summary>
        private static void SetChartState138(ref int state, ref int nextState, ref int resumeState, Exception exception, ref object? lockObject, ref ChartArea? chartArea, ref string text1, ref string text2, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref string text3, ref List<cg<string, string>> legendEntries, ref SeriesChartType chartType, ref List<cg<string, string>>.Enumerator legendEnumerator, ref frmTimelineDetail.pj itemInfo, ref string seriesName, ref int index, ref string label, ref Color color, ref ItemCategory category, ref Series series, ref List<frmTimelineDetail.TimeSlotData>.Enumerator slotEnumerator, ref frmTimelineDetail.TimeSlotData slot, ref Func<frmTimelineDetail.ItemUsageInSlot, bool> usageFilter, ref frmTimelineDetail.ItemUsageInSlot usage, ref double value, ref DataPoint point, ref string tooltip, ref Legend? legend, frmTimelineDetail form)
        {
            state = 3 * 23 * 2;
        }
        /// <summary>
        /// Picks the step from _isApplicationMode: true gives 0 * 3 + 83 = 83, false gives 1 * 3 +
        /// 83 = 86. The string result is always null, and input, closure and innerClosure are not
        /// read.
        /// </summary>
        private static string SelectStateByApplicationMode(ref int state, ref int nextState, ref int resumeState, ref object? lockObject, ref frmTimelineDetail.ph closure, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref string text, ref frmTimelineDetail.pi innerClosure, string input, frmTimelineDetail form)
        {
            int mode;
            if (form._isApplicationMode) mode = 0; else
            {
                mode = 1;
            }
            int next = mode * 3 + 83;
            state = next;
            return default!;
        }
        private static ItemCategory GetApplicationCategory2(int userId, int appId) => CategoryManager.GetApplicationCategory(userId, appId);
        /// <summary>
        /// Performs an ordinal, zero-based search for the character and returns -1 when it is
        /// absent.
        /// </summary>
        private static int IndexOfChar(string text, char value) => text.IndexOf(value);
        /// <summary>
        /// Adds a filter that stays deferred; with Entity Framework the predicate becomes part of
        /// the database query.
        /// </summary>
        private static IQueryable<AppUserCurrentUsageDayWiseFullDetails> FilterUsageDetails(IQueryable<AppUserCurrentUsageDayWiseFullDetails> source, Expression<Func<AppUserCurrentUsageDayWiseFullDetails, bool>> predicate) => Queryable.Where<AppUserCurrentUsageDayWiseFullDetails>(source, predicate);
        /// <summary>
        /// Projects each domain visit into a three-part result: string, DateTime and int.
        /// </summary>
        private static IQueryable<cf<string, DateTime, int>> SelectDomainVisits(IQueryable<DomainVisitedList> source, Expression<Func<DomainVisitedList, cf<string, DateTime, int>>> selector) => Queryable.Select<DomainVisitedList, cf<string, DateTime, int>>(source, selector);
        /// <summary>
        /// Adding to or removing from the list while this enumerator is in use makes its next
        /// MoveNext throw InvalidOperationException.
        /// </summary>
        private static List<NewRunningApp>.Enumerator GetRunningAppEnumerator(List<NewRunningApp> apps) => apps.GetEnumerator();
        /// <summary>
        /// Branches on whether _chrome is set: null gives 0 * 1 + 23 = 23, non-null gives 1 * 1 +
        /// 23 = 24.
        /// </summary>
        private static void SelectStateByChrome(ref int state, ref int nextState, ref int resumeState, Exception exception, ref DateTime date, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref object? lockObject, ref Exception caughtException, frmTimelineDetail form)
        {
            int hasChrome;
            if ((object?)form._chrome == null) hasChrome = 0; else
            {
                hasChrome = 1;
            }
            int next = hasChrome * 1 + 23;
            state = next;
        }
        /// <summary>
        /// Fixes the first chart area's X axis to the form's start and end times as OLE Automation
        /// dates, the double form the chart uses for DateTime X values, then branches on the legend
        /// checkbox. A chart with no areas throws ArgumentOutOfRangeException at index 0, and a
        /// null chkShowLegend throws NullReferenceException.
        /// </summary>
        private static void ApplyChartAxisRange(ref int state, ref int nextState, ref int resumeState, Exception exception, ref object? lockObject, ref ChartArea? chartArea, ref string text1, ref string text2, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref string text3, ref List<cg<string, string>> legendEntries, ref SeriesChartType chartType, ref List<cg<string, string>>.Enumerator legendEnumerator, ref frmTimelineDetail.pj itemInfo, ref string seriesName, ref int index, ref string label, ref Color color, ref ItemCategory category, ref Series series, ref List<frmTimelineDetail.TimeSlotData>.Enumerator slotEnumerator, ref frmTimelineDetail.TimeSlotData slot, ref Func<frmTimelineDetail.ItemUsageInSlot, bool> usageFilter, ref frmTimelineDetail.ItemUsageInSlot usage, ref double value, ref DataPoint point, ref string tooltip, ref Legend? legend, frmTimelineDetail form)
        {
            (form.chartTimeline.ChartAreas[0]).AxisX.Minimum = form._startDateTime.ToOADate();
            (form.chartTimeline.ChartAreas[0]).AxisX.Maximum = form._endDateTime.ToOADate();
            int showLegend;
            if (form.chkShowLegend.Checked) showLegend = 0; else
            {
                showLegend = 1;
            }
            // A checked legend box gives 0 * 1 + 142 = 142; an unchecked one gives 1 * 1 + 142 =
            // 143.
            int next = showLegend * 1 + 142;
            state = next;
        }
        private static void CallLoadData2(frmTimelineDetail form) => form.LoadDataAsync();
        private static ConstantExpression CreateConstant2(object value, Type type) => Expression.Constant(value, type);
        private static Type GetTypeFromHandle5(RuntimeTypeHandle type) => Type.GetTypeFromHandle(type);
        private static void CallLoadData3(frmTimelineDetail form) => form.LoadDataAsync();
        private static MethodBase GetMethodFromHandle8(RuntimeMethodHandle method) => MethodBase.GetMethodFromHandle(method);
        /// <summary>
        /// Assigns the slot's starting time through its SlotStart setter.
        /// </summary>
        private static void SetSlotStart(frmTimelineDetail.TimeSlotData slot, DateTime start) => slot.SlotStart = start;
        private static DateTimePicker GetStartDatePicker(frmTimelineDetail form) => form.dtpStartDate;
        /// <summary>
        /// Fractional days are allowed, so 0.5 adds 12 hours; a result outside the DateTime range
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private static DateTime AddDaysTo(ref DateTime value, double days) => value.AddDays(days);
        /// <summary>
        /// Works like GetFieldFromHandle1; both resolve a handle to a FieldInfo for field-access
        /// expressions.
        /// </summary>
        private static FieldInfo GetFieldFromHandle2(RuntimeFieldHandle field) => FieldInfo.GetFieldFromHandle(field);
        /// <summary>
        /// Works like GetTypeFromHandle1 and GetTypeFromHandle5, turning a type handle into its
        /// Type.
        /// </summary>
        private static Type GetTypeFromHandle6(RuntimeTypeHandle type) => Type.GetTypeFromHandle(type);
    }
}
