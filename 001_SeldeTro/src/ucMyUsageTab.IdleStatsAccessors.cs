/*
 * Gathers small static helpers for the usage tab control. Most of them wrap one member access,
 * constructor, LINQ call or event hookup, so callers can reach fields, WinForms properties,
 * resources and localized text through a plain static method. A second group of step methods takes
 * a long list of values by ref that together carry one running operation: an integer state, a
 * resume state, a target, a lock flag and that operation's locals. Each step does at most one
 * small action, such as entering a lock, disposing an enumerator or showing a menu. It then writes
 * state, resumeState or target, so callers must pass the same ref variables on every step and
 * follow the order those numbers select.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NLog;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {

        /// <summary>
        /// Boxes the new Padding into an object. The caller gets a copy, so changes made through
        /// the box after it is assigned do not flow back to any control.
        /// </summary>
        private static object CreatePaddingBoxed(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

        /// <summary>
        /// Because the parameter is ref, Icon is read from the caller's own TabStyle variable
        /// rather than from a value passed into the method.
        /// </summary>
        private static string GetTabStyleIcon(ref TabStyle style) => style.Icon;

        private static Type GetTypeFromHandle(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

        private static void SetControlName(Control control, string name) => control.Name = name;

        /// <summary>
        /// Step in the event-menu sequence that ignores the current state and writes resumeState 4
        /// and target 110. ShowEventMenu writes the same pair after it opens the menu, so both
        /// paths continue from the same point.
        /// </summary>
        private static void SetEventMenuContinuation(ref int state, ref int resumeState, ref int target, Exception error, ref object syncRoot, ref bool lockTaken, ref CustomDbContext db, ref object lockObject,
            ref ParameterExpression parameter, ref List<SystemStateEvent> events, ref ContextMenuStrip menu, ref ToolStripLabel header, ref List<SystemStateEvent>.Enumerator enumerator,
            ref SystemStateEvent current, ref DefaultInterpolatedStringHandler handler, ref string text, ref Exception caught, Control anchor)
        {
            resumeState = 4;
            target = 110;
        }

        private static TableLayoutPanel GetStatsTable(ucMyUsageTab tab) => tab.tableLayoutPanelStats;

        private static DateTimePicker GetEndDatePicker(ucMyUsageTab tab) => tab.dtEndDate;

        private static FlowLayoutPanel GetFlowPanel18(ucMyUsageTab tab) => tab.flowLayoutPanel18;

        /// <summary>
        /// Size is a struct, so taking it by ref reads Width from the caller's variable without
        /// copying the whole Size.
        /// </summary>
        private static int GetSizeWidth(ref Size size) => size.Width;

        private static FlowLayoutPanel GetFlowPanel17(ucMyUsageTab tab) => tab.flowLayoutPanel17;


        private static Series CreateSeries(string name) => new Series(name);


        /// <summary>
        /// Reads the static logger field on every call, so if staticClassApplication.logger is
        /// replaced, the next call returns the new instance.
        /// </summary>
        private static Logger GetLogger() => staticClassApplication.logger;


        private static void SetRowCount(TableLayoutPanel panel, int count) => panel.RowCount = count;

        private static int GetTotalTime(UsageStatistics statistics) => statistics.TotalTime;

        private static void SetPanelName(Control control, string name) => control.Name = name;

        private static Label GetIdleCountdownLabel(ucMyUsageTab tab) => tab.lblIdleCountdown;

        private static void SetColumnVisible(Syncfusion.WinForms.DataGrid.GridColumnBase column, bool visible) => column.Visible = visible;

        /// <summary>
        /// AsyncVoidMethodBuilder.Create captures the current SynchronizationContext and reports an
        /// operation start to it. On the WinForms UI thread, exceptions set on this builder are
        /// therefore posted back to that context.
        /// </summary>
        private static AsyncVoidMethodBuilder CreateAsyncVoidBuilder() => AsyncVoidMethodBuilder.Create();

        private static Label GetIdleElapsedLabel(ucMyUsageTab tab) => tab.lblIdleElapsed;

        private static string ConcatStrings(string first, string second) => first + second;

        private static void ClearSeries(Collection<Series> series) => series.Clear();



        private static Label GetInsightsHeaderLabel(ucMyUsageTab tab) => tab._lblInsightsHeader;

        /// <summary>
        /// FirstOrDefault yields null when the sequence is empty or no app satisfies the predicate,
        /// so callers must check for null. A null apps or predicate throws ArgumentNullException.
        /// </summary>
        private static NewRunningApp FirstRunningApp(IEnumerable<NewRunningApp> apps, Func<NewRunningApp, bool> predicate) => apps.FirstOrDefault(predicate);


        private static void SetColumnFormat(Syncfusion.WinForms.DataGrid.GridColumnBase column, string format) => column.Format = format;

        /// <summary>
        /// Chart step that picks the next state by thread. It sets 44 when InvokeRequired is true,
        /// meaning the caller is not on the thread that owns the control. It sets 45 when the
        /// caller is already on that thread. Only state is written.
        /// </summary>
        private static void SelectChartInvokeState(ref int state, ref int resumeState, ref int target, Exception error, ref object syncRoot, ref TimeSpan span, ref ChartArea area,
            ref Title title, ref List<LabeledValue<int, string>>.Enumerator labelEnumerator, ref ChartRenderState renderState, ref Color color, ref Series series,
            ref List<TimeSlotData>.Enumerator slotEnumerator, ref TimeSlotData slot, ref Func<AppUsageInSlot, bool> appFilter, ref AppUsageInSlot app, ref double value, ref DataPoint point,
            ref DefaultInterpolatedStringHandler handler, ref Legend legend, ucMyUsageTab tab)
        {
            // InvokeRequired is false when neither the control nor any parent has a handle yet. A
            // background caller can therefore land on 45 before the control is shown.
            state = tab.InvokeRequired ? 44 : 45;
        }

        private static void HidePcActivityStats(ucMyUsageTab tab) => tab.HidePcActivityStatsPanel();



        private static long MinLong(long first, long second) => Math.Min(first, second);

        private static Color GetSubtleForeground() => SUBTLE_FG;


        private static void SetLabelName(Control control, string name) => control.Name = name;

        private static DateTime GetLastActivity(UsageStatistics statistics) => statistics.LastActivity;

        private static void ActivateEmailReport(ucMyUsageTab tab) => tab.ActivateEmailReportView();


        private static void BringPanelToFront(Control control) => control.BringToFront();

        private static void SetControlHeight(Control control, int height) => control.Height = height;

        private static MemberExpression PropertyExpression(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);



        private static void SetPanelDock(Control control, DockStyle dock) => control.Dock = dock;

        /// <summary>
        /// Opens the locked part of the event-menu sequence. It takes the monitor on syncRoot,
        /// loads the shared database context and branches on whether that context exists.
        /// SelectLockReleaseState later reads the same lockTaken flag.
        /// </summary>
        private static void EnterLockAndGetDbContext(ref int state, ref int resumeState, ref int target, Exception error, ref object syncRoot, ref bool lockTaken, ref CustomDbContext db, ref object lockObject,
            ref ParameterExpression parameter, ref List<SystemStateEvent> events, ref ContextMenuStrip menu, ref ToolStripLabel header, ref List<SystemStateEvent>.Enumerator enumerator,
            ref SystemStateEvent current, ref DefaultInterpolatedStringHandler handler, ref string text, ref Exception caught, Control anchor)
        {
            // Monitor.Enter sets lockTaken to true only once the lock is held, and it throws
            // ArgumentException if lockTaken is already true on entry. The flag must start false
            // for each pass.
            System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
            // The context is read from the static field at the moment the lock is held, so it
            // reflects whatever instance is current then.
            db = staticClassApplication.ucCustomDbContextObj;
            // A null context leads to state 93 and any non-null context to 94. For example, if the
            // static context field has not been assigned yet, db is null and the sequence moves to
            // 93.
            state = db == null ? 93 : 94;
        }

        /// <summary>
        /// Returns the struct enumerator by value, so advancing a copy leaves the original where it
        /// was. Adding or removing keys during the walk makes MoveNext throw
        /// InvalidOperationException.
        /// </summary>
        private static Dictionary<string, int>.Enumerator GetDictionaryEnumerator(Dictionary<string, int> dictionary) => dictionary.GetEnumerator();


        private static Syncfusion.WinForms.DataGrid.SfDataGrid GetIpTrackingGrid(ucMyUsageTab tab) => tab.sfdgvIpTracking;

        private static Bitmap GetFirstTimeActiveImage() => SeldeTro.Properties.Resources.FirstTimeActive;

        private static void SetAxisInterval(Axis axis, double interval) => axis.Interval = interval;


        private static void InvokeStaticSetup1() => StaticSetup1();

        /// <summary>
        /// Returns null for an empty sequence. No ordering is applied, so "first" means the
        /// source's own order.
        /// </summary>
        private static TableLayoutPanel FirstTableLayout(IEnumerable<TableLayoutPanel> panels) => panels.FirstOrDefault();

        /// <summary>
        /// Walks the whole sequence once and returns 0 for an empty one.
        /// </summary>
        private static int CountRulesBroken(IEnumerable<RulesBroken> rules, Func<RulesBroken, bool> predicate) => rules.Count(predicate);

        /// <summary>
        /// Closes iteration over the SystemStateEvent list by disposing its enumerator, then
        /// records resumeState 3. No other ref value is changed.
        /// </summary>
        private static void DisposeEventEnumerator(ref int state, ref int resumeState, ref int target, Exception error, ref EventMenuState menuState, ref object syncRoot, ref object lockObject, ref bool lockTaken,
            ref CustomDbContext db, ref ParameterExpression parameter, ref List<SystemStateEvent> events, ref ContextMenuStrip menu, ref ToolStripLabel header,
            ref List<SystemStateEvent>.Enumerator enumerator, ref SystemStateEvent current, ref DefaultInterpolatedStringHandler handler, ref string text, ref Exception caught, Control anchor)
        {
            enumerator.Dispose();
            resumeState = 3;
        }

        private static bool IsTabReentrySuppressed(ucMyUsageTab tab) => tab._suppressTabReentry;


        private static FieldInfo GetFieldFromHandle(RuntimeFieldHandle handle) => FieldInfo.GetFieldFromHandle(handle);

        private static int GetItemCount(ComboBox.ObjectCollection items) => items.Count;

        private static object CreateSizeBoxed(int width, int height) => new Size(width, height);

        /// <summary>
        /// Reads the grid's current selection for the IP tracking step and branches on it.
        /// </summary>
        private static void SelectIpTrackingItem(ref int state, ref int resumeState, ref int target, Exception error, ref IpSelectionState selectionState, ref IpTrackingDisplay selected,
            ref DefaultInterpolatedStringHandler handler, ref object syncRoot, ref Exception caught, ucMyUsageTab tab)
        {
            // The as-cast gives null both when nothing is selected and when the selected item is
            // not an IpTrackingDisplay.
            selected = tab.sfdgvIpTracking.SelectedItem as IpTrackingDisplay;
            // Null moves the sequence to state 37, and a real IpTrackingDisplay row moves it to
            // 38.
            state = selected == null ? 37 : 38;
        }

        private static void ClearChartSeries(Collection<Series> series) => series.Clear();

        /// <summary>
        /// Reading Task from the builder creates the task if needed. The returned instance is the
        /// one later completed by SetResult or SetException on the same builder.
        /// </summary>
        private static Task GetBuilderTask(ref AsyncTaskMethodBuilder builder) => builder.Task;


        private static void PerformControlLayout(Control control) => control.PerformLayout();


        /// <summary>
        /// Hands the list straight to CalculateUsageStatistics. How an empty or null list is
        /// treated is decided by that method, not here.
        /// </summary>
        private static UsageStatistics CalculateStatistics(ucMyUsageTab tab, List<object> items) => tab.CalculateUsageStatistics(items);


        /// <summary>
        /// Like the padding helpers, this boxes a value type, so the object holds an independent
        /// copy of the Point.
        /// </summary>
        private static object CreatePointBoxed(int x, int y) => new Point(x, y);


        private static void SetPanelBackColor(Control control, Color color) => control.BackColor = color;

        private static DateTimePicker GetStartDatePicker(ucMyUsageTab tab) => tab.dtStartDate;

        private static string GetCellText(TabCellInfo cell) => cell.Text;

        private static void SetControlSize(Control control, Size size) => control.Size = size;

        private static MemberExpression PropertyAccess(Expression instance, MethodInfo accessor) => Expression.Property(instance, accessor);

        private static bool IsChecked(RadioButton button) => button.Checked;

        private static TabStyle[] GetTabStyles() => _tabStyles;

        private static Bitmap GetRulesBrokenActiveImage() => SeldeTro.Properties.Resources.RulesbrokenActive;

        /// <summary>
        /// Date keeps the day and Kind and zeroes the time of day. For example, a value at 17:45:30
        /// becomes the same day at 00:00:00.
        /// </summary>
        private static DateTime GetDatePart(ref DateTime value) => value.Date;

        private static Type ResolveType(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

        /// <summary>
        /// Release step for the lock opened in EnterLockAndGetDbContext.
        /// </summary>
        private static void SelectLockReleaseState(ref int state, ref int resumeState, ref int target, Exception error, ref EventMenuState menuState, ref object syncRoot, ref object lockObject, ref bool lockTaken,
            ref CustomDbContext db, ref ParameterExpression parameter, ref List<SystemStateEvent> events, ref ContextMenuStrip menu, ref ToolStripLabel header,
            ref List<SystemStateEvent>.Enumerator enumerator, ref SystemStateEvent current, ref DefaultInterpolatedStringHandler handler, ref string text, ref Exception caught, Control anchor)
        {
            // Sets 116 when Monitor.Enter actually acquired the lock (lockTaken true) and 117 when
            // it never did. This keeps the exit decision tied to the flag Enter set.
            state = lockTaken ? 116 : 117;
        }

        private static void ClearStyles(TableLayoutStyleCollection styles) => styles.Clear();


        /// <summary>
        /// MessageBox.Show blocks the calling thread until the user closes the box, then returns
        /// the pressed button as a DialogResult.
        /// </summary>
        private static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);

        private static void SendPanelToBack(Control control) => control.SendToBack();

        private static Task<string> GetStringTask(ref AsyncTaskMethodBuilder<string> builder) => builder.Task;

        private static int GetTimeSlotMinutes(ucMyUsageTab tab) => tab._timeSlotMinutes;

        private static void SetControlFont(Control control, Font font) => control.Font = font;

        private static Label GetCapInfoIcon(ucMyUsageTab tab) => tab._capInfoIcon;

        private static bool IsSettingRange(ucMyUsageTab tab) => tab._settingRange;

        /// <summary>
        /// Shows the event context menu and then writes the same resumeState and target as
        /// SetEventMenuContinuation.
        /// </summary>
        private static void ShowEventMenu(ref int state, ref int resumeState, ref int target, Exception error, ref object syncRoot, ref bool lockTaken, ref CustomDbContext db, ref object lockObject,
            ref ParameterExpression parameter, ref List<SystemStateEvent> events, ref ContextMenuStrip menu, ref ToolStripLabel header, ref List<SystemStateEvent>.Enumerator enumerator,
            ref SystemStateEvent current, ref DefaultInterpolatedStringHandler handler, ref string text, ref Exception caught, Control anchor)
        {
            // The point is in anchor's client coordinates, so the menu opens directly under the
            // control. For a control 24 pixels high, the menu's top-left lands at its left edge,
            // 24 pixels down.
            menu.Show(anchor, new Point(0, anchor.Height));
            resumeState = 4;
            target = 110;
        }

        /// <summary>
        /// Chart step that disposes the time-slot enumerator used while filling series, then
        /// records resumeState 4. Only slotEnumerator and resumeState change.
        /// </summary>
        private static void DisposeSlotEnumerator(ref int state, ref int resumeState, ref int target, Exception error, ref object syncRoot, ref TimeSpan span, ref ChartArea area,
            ref Title title, ref List<LabeledValue<int, string>>.Enumerator labelEnumerator, ref ChartRenderState renderState, ref Color color, ref Series series,
            ref List<TimeSlotData>.Enumerator slotEnumerator, ref TimeSlotData slot, ref Func<AppUsageInSlot, bool> appFilter, ref AppUsageInSlot app, ref double value, ref DataPoint point,
            ref DefaultInterpolatedStringHandler handler, ref Legend legend, ucMyUsageTab tab)
        {
            slotEnumerator.Dispose();
            resumeState = 4;
        }

        private static TableLayoutControlCollection GetTableControls(TableLayoutPanel panel) => panel.Controls;

        private static void SendHostToBack(Control control) => control.SendToBack();

        /// <summary>
        /// Disposed fires when the component is disposed. The handler is not removed here, so the
        /// component keeps a reference to it until then.
        /// </summary>
        private static void AttachDisposed(Component component, EventHandler handler) => component.Disposed += handler;

        private static void SetGridDataSource(Syncfusion.WinForms.DataGrid.SfDataGrid grid, object dataSource) => grid.DataSource = dataSource;

        private static void AttachClick(Control control, EventHandler handler) => control.Click += handler;


        /// <summary>
        /// HasValue is false when the summary carries no start timestamp. Callers must test it
        /// before reading Value.
        /// </summary>
        private static DateTime? GetPcRunningSince(PcActivitySummary summary) => summary.PcRunningSinceTimestamp;

        private static void InvokeStaticSetup2() => StaticSetup2();

        /// <summary>
        /// Where is deferred: the predicate runs only when the result is enumerated, and runs again
        /// on every enumeration.
        /// </summary>
        private static IEnumerable<AppUserCurrentUsageDayWise> FilterUsage(IEnumerable<AppUserCurrentUsageDayWise> usage, Func<AppUserCurrentUsageDayWise, bool> predicate) => usage.Where(predicate);


        private static LegendCollection GetLegends(Chart chart) => chart.Legends;

        private static int GetInsightCount(List<Insight> insights) => insights.Count;

        private static Task<List<IpTrackingDisplay>> GetIpTrackingTask(ref AsyncTaskMethodBuilder<List<IpTrackingDisplay>> builder) => builder.Task;


        private static void ClearTitles(Collection<Title> titles) => titles.Clear();

        private static void AttachPaint(Control control, PaintEventHandler handler) => control.Paint += handler;

        private static void SetLabelFont(Control control, Font font) => control.Font = font;

        private static void SetLabelForeColor(Control control, Color color) => control.ForeColor = color;


        private static Control GetParent(Control control) => control.Parent;


        private static void SetPanelAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;


        private static int GetStatsTotalTime(UsageStatistics statistics) => statistics.TotalTime;

        private static void InvokeStaticSetup3() => StaticSetup3();

        /// <summary>
        /// Passes the key unchanged to L.Get. LocalizeText, GetLocalized, LocalizedText and
        /// LocalizeString all forward to this same call.
        /// </summary>
        private static string LocalizeText(string key) => L.Get(key);

        private static void InvokeStaticSetup4() => StaticSetup4();

        /// <summary>
        /// Returns a reference to the tab's dtEnd field, so a caller can read or assign dtEnd
        /// directly through the ref. The cast throws InvalidCastException if tab is not a
        /// ucMyUsageTab.
        /// </summary>
        private static ref DateTime GetEndDateRef(object tab, nint token, object[] arguments, int[] flags)
        {
            return ref ((ucMyUsageTab)tab).dtEnd;
        }

        /// <summary>
        /// Forwards start and end unchanged to SetRangeAndSearch. No check that start precedes end
        /// is made here.
        /// </summary>
        private static void ApplyRange(ucMyUsageTab tab, DateTime start, DateTime end) => tab.SetRangeAndSearch(start, end);

        /// <summary>
        /// Calls Dispose through the interface. A null argument throws NullReferenceException
        /// before anything is released.
        /// </summary>
        private static void DisposeObject(IDisposable disposable) => disposable.Dispose();

        private static Color GetTabIdleBackground() => TabIdleBg;

        private static object CreatePaddingObject(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

        private static Panel GetInsightsHost(ucMyUsageTab tab) => tab._pnlInsightsHost;

        private static Panel CreatePanel() => new Panel();

        private static void SetLabelText(Control control, string text) => control.Text = text;

        private static Task GetTaskFromBuilder(ref AsyncTaskMethodBuilder builder) => builder.Task;

        private static Label GetInsightsEmptyLabel(ucMyUsageTab tab) => tab._lblInsightsEmpty;

        private static void SetButtonFont(Control control, Font font) => control.Font = font;

        private static Button CreateButton() => new Button();


        private static Label GetLabel19(ucMyUsageTab tab) => tab.label19;

        private static int GetControlHeight(Control control) => control.Height;

        private static int GetUsageUserId(AppUserCurrentUsageDayWise usage) => usage.UserId;

        private static void SelectDateRangeState(ref int state, ref int resumeState, ref int target, Exception error, ref object syncRoot, ref Exception caught,
            ref DefaultInterpolatedStringHandler handler, ucMyUsageTab tab)
        {
            // Branches on whether the start-date picker field is set: 19 when dtStartDate is
            // non-null and 20 when it is still null.
            state = tab.dtStartDate != null ? 19 : 20;
        }

        /// <summary>
        /// Removing a handler that was never added does nothing. A handler added twice needs two
        /// removals before Paint stops calling it.
        /// </summary>
        private static void DetachPaint(Control control, PaintEventHandler handler) => control.Paint -= handler;

        /// <summary>
        /// With liftToNull true and nullable operands, the node yields null instead of false when
        /// either side is null. A non-null method supplies the comparison used.
        /// </summary>
        private static BinaryExpression LessThanOrEqualExpression(Expression left, Expression right, bool liftToNull, MethodInfo method) => Expression.LessThanOrEqual(left, right, liftToNull, method);

        private static string GetErrorMessage(Exception exception) => exception.Message;

        private static void SetButtonText(Control control, string text) => control.Text = text;


        private static object CreateMarginBoxed(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

        private static FlowLayoutPanel GetFlowPanel16(ucMyUsageTab tab) => tab.flowLayoutPanel16;

        private static Panel NewPanel() => new Panel();

        private static Color GetWhite() => Color.White;

        private static void UpdateStepper(ucMyUsageTab tab) => tab.UpdateStepperLook();

        private static bool IsCoachingSubTabShown() => ShowCoachingSubTab;

        private static void InitializeTimeSlots(ucMyUsageTab tab) => tab.InitializeTimeSlotComboBox();


        /// <summary>
        /// A result outside DateTime's range throws ArgumentOutOfRangeException. For example,
        /// adding 90.5 seconds to 10:00:00 gives 10:01:30.5.
        /// </summary>
        private static DateTime AddSeconds(ref DateTime value, double seconds) => value.AddSeconds(seconds);

        private static Control GetParentControl(Control control) => control.Parent;

        private static string GetLocalized(string key) => L.Get(key);


        private static void SetEnabled(Control control, bool enabled) => control.Enabled = enabled;

        private static void InvokeStaticSetup5() => StaticSetup5();



        private static string LocalizedText(string key) => L.Get(key);

        private static Logger GetAppLogger() => staticClassApplication.logger;

        /// <summary>
        /// SuspendLayout calls nest, so each one needs its own ResumeLayout. Until the count
        /// returns to zero, the control's layout stays deferred.
        /// </summary>
        private static void SuspendPanelLayout(Control control) => control.SuspendLayout();

        private static string LocalizeString(string key) => L.Get(key);
    }
}
