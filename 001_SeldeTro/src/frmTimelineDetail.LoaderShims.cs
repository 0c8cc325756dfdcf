/*
 * A set of private static one-line forwarders, each wrapping a single operation and returning its
 * result unchanged. The operations are System.Linq.Expressions node building, reflection handle
 * lookups, Queryable filtering and grouping over DomainVisitedList, reads of control properties,
 * and calls into frmTimelineDetail's own members. Because they sit inside the partial class, the
 * form-based helpers can read private fields such as _endDateTime, _isLoading and _itemVisibility
 * on whatever instance is passed in. None of them keeps state of its own; every value is read at
 * the moment of the call.
 */
using NLog;
using Syncfusion.Windows.Forms.Grid.Grouping;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Text;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.TimelineAnalysis;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class frmTimelineDetail : Form
    {
        /// <summary>
        /// The single-argument overload cannot resolve a field declared on a generic type and
        /// throws ArgumentException for such a handle.
        /// </summary>
        private static FieldInfo GetFieldFromHandle(RuntimeFieldHandle handle) => FieldInfo.GetFieldFromHandle(handle);

        /// <summary>
        /// Expression.Property accepts a property accessor method and finds the property it belongs
        /// to; a null target makes a static property access.
        /// </summary>
        private static MemberExpression MakeProperty(System.Linq.Expressions.Expression target, MethodInfo accessor) => System.Linq.Expressions.Expression.Property(target, accessor);

        /// <summary>
        /// Returns -1 when nothing is selected, so callers must treat negative values as "no
        /// selection".
        /// </summary>
        private static int GetSelectedIndex(ListControl control) => control.SelectedIndex;

        /// <summary>
        /// The explicit type keeps the node typed as requested, for example DateTime rather than
        /// object, so comparison nodes see matching operand types; a value not assignable to the
        /// type throws ArgumentException.
        /// </summary>
        private static ConstantExpression MakeConstant(object value, Type type) => System.Linq.Expressions.Expression.Constant(value, type);

        private static MemberExpression MakeProperty2(System.Linq.Expressions.Expression target, MethodInfo accessor) => System.Linq.Expressions.Expression.Property(target, accessor);

        private static Type GetTypeFromHandle(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

        private static MethodCallExpression MakeCall(System.Linq.Expressions.Expression target, MethodInfo method, System.Linq.Expressions.Expression[] arguments) => System.Linq.Expressions.Expression.Call(target, method, arguments);

        /// <summary>
        /// A static member of the same class may read a private field of any instance, so the form
        /// is passed explicitly.
        /// </summary>
        private static DateTime GetEndDateTime(frmTimelineDetail form) => form._endDateTime;

        private static int GetUserId(User user) => user.Id;

        /// <summary>
        /// Passing by ref avoids copying the int; formatting uses the current culture, so 42
        /// becomes "42".
        /// </summary>
        private static string IntToString(ref int value) => value.ToString();

        private static ConstantExpression MakeConstant2(object value, Type type) => System.Linq.Expressions.Expression.Constant(value, type);

        /// <summary>
        /// Returns the one shared logger held by staticClassApplication, not a per-form logger.
        /// </summary>
        private static Logger GetLogger() => staticClassApplication.logger;

        private static bool IsChecked(CheckBox checkBox) => checkBox.Checked;

        /// <summary>
        /// ProcessSlots2 below forwards to the same method; both return ProcessTimeSlotData's list
        /// as is.
        /// </summary>
        private static List<TimeSlotData> ProcessSlots(frmTimelineDetail form, List<RawActivityData> rawData) => form.ProcessTimeSlotData(rawData);

        private static CheckedListBox GetProcessList(frmTimelineDetail form) => form.clbProcesses;

        /// <summary>
        /// With liftToNull true and nullable operands, a null operand yields a null bool? instead
        /// of false; a null method selects the type's built-in or operator overload.
        /// </summary>
        private static BinaryExpression MakeLessThanOrEqual(System.Linq.Expressions.Expression left, System.Linq.Expressions.Expression right, bool liftToNull, MethodInfo method) => System.Linq.Expressions.Expression.LessThanOrEqual(left, right, liftToNull, method);

        private static MemberExpression MakeProperty3(System.Linq.Expressions.Expression target, MethodInfo accessor) => System.Linq.Expressions.Expression.Property(target, accessor);

        private static CheckBox GetShowGridCheckBox(frmTimelineDetail form) => form.chkShowGrid;

        private static MemberExpression MakeProperty4(System.Linq.Expressions.Expression target, MethodInfo accessor) => System.Linq.Expressions.Expression.Property(target, accessor);

        /// <summary>
        /// Returns the list reference held by staticClassApplication, so changes made through it
        /// are seen by every reader.
        /// </summary>
        private static List<NewRunningApp> GetRunningApps() => staticClassApplication.liRunApps;

        private static MemberExpression MakeProperty5(System.Linq.Expressions.Expression target, MethodInfo accessor) => System.Linq.Expressions.Expression.Property(target, accessor);

        /// <summary>
        /// TotalHours is fractional, so 90 minutes gives 1.5.
        /// </summary>
        private static double GetTotalHours(ref TimeSpan span) => span.TotalHours;

        private static MemberExpression MakeField(System.Linq.Expressions.Expression target, FieldInfo field) => System.Linq.Expressions.Expression.Field(target, field);

        private static void ClearText(TextBoxBase textBox) => textBox.Clear();

        private static MemberExpression MakeField2(System.Linq.Expressions.Expression target, FieldInfo field) => System.Linq.Expressions.Expression.Field(target, field);

        /// <summary>
        /// Like the field lookup above, this overload cannot resolve methods on generic types;
        /// GetGenericMethodFromHandle supplies the declaring type for those.
        /// </summary>
        private static MethodBase GetMethodFromHandle(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);

        /// <summary>
        /// The name is only a label: two parameters with the same name are still distinct nodes,
        /// and a lambda must reuse the same instance in its body.
        /// </summary>
        private static ParameterExpression MakeParameter(Type type, string name) => System.Linq.Expressions.Expression.Parameter(type, name);

        private static MethodBase GetMethodFromHandle2(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);

        /// <summary>
        /// Without a method argument, Expression.Equal picks a user-defined op_Equality if the
        /// operand type declares one, else the primitive comparison.
        /// </summary>
        private static BinaryExpression MakeEqual(System.Linq.Expressions.Expression left, System.Linq.Expressions.Expression right) => System.Linq.Expressions.Expression.Equal(left, right);

        /// <summary>
        /// Queryable.GroupBy adds to the expression tree instead of grouping in memory, so the
        /// query provider decides how the key selector runs.
        /// </summary>
        private static IQueryable<IGrouping<string, DomainVisitedList>> GroupDomainsBy(IQueryable<DomainVisitedList> source, Expression<Func<DomainVisitedList, string>> keySelector) => Queryable.GroupBy(source, keySelector);

        /// <summary>
        /// Each call builds a new context; nothing here disposes it, so the caller owns its
        /// lifetime.
        /// </summary>
        private static CustomDbContext CreateDbContext() => new CustomDbContext();

        private static ParameterExpression MakeParameter2(Type type, string name) => System.Linq.Expressions.Expression.Parameter(type, name);

        /// <summary>
        /// Hands back the form's live dictionary, not a snapshot.
        /// </summary>
        private static Dictionary<string, bool> GetItemVisibility(frmTimelineDetail form) => form._itemVisibility;

        private static CheckBox GetStackedViewCheckBox(frmTimelineDetail form) => form.chkStackedView;

        private static bool IsApplicationMode(frmTimelineDetail form) => form._isApplicationMode;

        private static MethodBase GetMethodFromHandle3(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);

        private static ParameterExpression MakeParameter3(Type type, string name) => System.Linq.Expressions.Expression.Parameter(type, name);

        private static bool IsBrowserProcess(string processName) => UtilityCl.IsBrowser(processName);

        private static Type GetTypeFromHandle2(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

        private static MemberExpression MakeField3(System.Linq.Expressions.Expression target, FieldInfo field) => System.Linq.Expressions.Expression.Field(target, field);

        private static RawActivityData CreateRawActivity() => new RawActivityData();

        private static void DisposeObject(IDisposable disposable) => disposable.Dispose();

        /// <summary>
        /// Paired with MakeLessThanOrEqual, it can express an inclusive range such as start &lt;= d
        /// &amp;&amp; d &lt;= end, where an entry exactly at start or end passes.
        /// </summary>
        private static BinaryExpression MakeGreaterThanOrEqual(System.Linq.Expressions.Expression left, System.Linq.Expressions.Expression right, bool liftToNull, MethodInfo method) => System.Linq.Expressions.Expression.GreaterThanOrEqual(left, right, liftToNull, method);

        private static ItemCategory Classify(frmTimelineDetail form, string identifier) => form.ClassifyIdentifier(identifier);

        private static bool IsCombinedMode(frmTimelineDetail form) => form._isCombinedMode;

        /// <summary>
        /// The body must have type DateTime and the array must hold exactly one DomainVisitedList
        /// parameter, or Lambda throws ArgumentException.
        /// </summary>
        private static Expression<Func<DomainVisitedList, DateTime>> MakeDomainDateSelector(System.Linq.Expressions.Expression body, ParameterExpression[] parameters) => System.Linq.Expressions.Expression.Lambda<Func<DomainVisitedList, DateTime>>(body, parameters);

        /// <summary>
        /// Passing the declaring type handle lets methods of generic types, such as Queryable's
        /// generic methods, resolve to the right closed form.
        /// </summary>
        private static MethodBase GetGenericMethodFromHandle(RuntimeMethodHandle handle, RuntimeTypeHandle declaringType) => MethodBase.GetMethodFromHandle(handle, declaringType);

        /// <summary>
        /// InitializeComponent creates the designer controls; the control getters here return null
        /// on a form where it has not run.
        /// </summary>
        private static void RunInitializeComponent(frmTimelineDetail form) => form.InitializeComponent();

        private static Type GetTypeFromHandle3(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

        private static void LoadCombined(frmTimelineDetail form) => form.LoadCombinedTimelineData();

        private static MemberExpression MakeField4(System.Linq.Expressions.Expression target, FieldInfo field) => System.Linq.Expressions.Expression.Field(target, field);

        private static ComboBox GetProductivityFilter(frmTimelineDetail form) => form.cmbProductivityFilter;

        private static bool IsLoading(frmTimelineDetail form) => form._isLoading;

        private static MethodBase GetMethodFromHandle4(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);

        /// <summary>
        /// FilterDomains2 is identical; both append a Where node and run nothing until the query is
        /// enumerated.
        /// </summary>
        private static IQueryable<DomainVisitedList> FilterDomains(IQueryable<DomainVisitedList> source, Expression<Func<DomainVisitedList, bool>> predicate) => Queryable.Where(source, predicate);

        private static List<TimeSlotData> ProcessSlots2(frmTimelineDetail form, List<RawActivityData> rawData) => form.ProcessTimeSlotData(rawData);

        private static string GetExceptionMessage(Exception exception) => exception.Message;

        private static ConstantExpression MakeConstant3(object value, Type type) => System.Linq.Expressions.Expression.Constant(value, type);

        private static string GetExceptionMessage2(Exception exception) => exception.Message;

        private static ConstantExpression MakeConstant4(object value, Type type) => System.Linq.Expressions.Expression.Constant(value, type);

        private static MemberExpression MakeProperty6(System.Linq.Expressions.Expression target, MethodInfo accessor) => System.Linq.Expressions.Expression.Property(target, accessor);

        private static MethodBase GetMethodFromHandle5(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);

        private static Dictionary<string, string> GetAllItems(frmTimelineDetail form) => form._allItems;

        /// <summary>
        /// Height is the control's size only; GetControlBottom adds the position, so Top 10 and
        /// Height 25 give Bottom 35.
        /// </summary>
        private static int GetControlHeight(Control control) => control.Height;

        private static DateTime GetEndDateTime2(frmTimelineDetail form) => form._endDateTime;

        /// <summary>
        /// Enumerable.Select is deferred: the selector runs once per group only when the result is
        /// enumerated, and again on each re-enumeration.
        /// </summary>
        private static IEnumerable<ItemUsageInSlot> SelectUsage(IEnumerable<IGrouping<string, RawActivityData>> groups, Func<IGrouping<string, RawActivityData>, ItemUsageInSlot> selector) => Enumerable.Select(groups, selector);

        /// <summary>
        /// The enumerator is a struct, so it goes by ref to dispose the caller's own copy rather
        /// than a duplicate.
        /// </summary>
        private static void DisposeRunningAppEnumerator(ref List<NewRunningApp>.Enumerator enumerator) => enumerator.Dispose();

        private static bool IsApplicationMode2(frmTimelineDetail form) => form._isApplicationMode;

        private static MethodBase GetGenericMethodFromHandle2(RuntimeMethodHandle handle, RuntimeTypeHandle declaringType) => MethodBase.GetMethodFromHandle(handle, declaringType);

        private static ConstantExpression MakeConstant5(object value, Type type) => System.Linq.Expressions.Expression.Constant(value, type);

        private static MethodBase GetMethodFromHandle6(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);

        private static int GetControlBottom(Control control) => control.Bottom;

        private static void RunUpdateStatistics(frmTimelineDetail form) => form.UpdateStatistics();

        private static IQueryable<DomainVisitedList> FilterDomains2(IQueryable<DomainVisitedList> source, Expression<Func<DomainVisitedList, bool>> predicate) => Queryable.Where(source, predicate);

        /// <summary>
        /// String concatenation treats null as empty, so null + "x" yields "x" and two nulls yield
        /// "".
        /// </summary>
        private static string Concat(string first, string second) => first + second;

        private static ParameterExpression MakeParameter4(Type type, string name) => System.Linq.Expressions.Expression.Parameter(type, name);

        /// <summary>
        /// The indexer throws KeyNotFoundException for a missing key instead of returning false.
        /// </summary>
        private static bool GetVisibility(Dictionary<string, bool> visibility, string key) => visibility[key];

        private static void LogError(Logger logger, string message) => logger.Error(message);

        private static DateTimePicker GetStartTimePicker(frmTimelineDetail form) => form.dtpStartTime;

        private static Type GetTypeFromHandle4(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

        /// <summary>
        /// Clears CategoryManager's cached categories for that one user id only.
        /// </summary>
        private static void ClearCategoryCache(int userId) => CategoryManager.ClearCache(userId);
    }
}
