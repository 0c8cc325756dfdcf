/*
 * Static one-line helpers that read members of ucMyUsageTab and set properties on controls,
 * charts, grids and expression trees. Each helper is a single expression and keeps no state. A
 * helper that writes to a control changes that control directly, so the WinForms rule applies to
 * the caller: these helpers should be called on the thread that owns the control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Syncfusion.WinForms.DataGrid;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        // =====================================================================
        // CONTROL HELPERS
        // =====================================================================


        private static DateTime GetDtEnd(ucMyUsageTab tab) => tab.dtEnd;

        /// <summary>
        /// A BorderSize of 0 draws no border. WinForms throws ArgumentOutOfRangeException for
        /// negative sizes.
        /// </summary>
        private static void SetBorderSize(FlatButtonAppearance appearance, int size) => appearance.BorderSize = size;


        private static Label GetProfileYoutubeTimeLabel(ucMyUsageTab tab) => tab.lblProfileYoutubeTime;

        /// <summary>
        /// When the field is static, the expression argument may be null. When the field is an
        /// instance field, it must be an expression of the declaring type.
        /// </summary>
        private static System.Linq.Expressions.MemberExpression CreateFieldExpression(System.Linq.Expressions.Expression expression, FieldInfo field) => System.Linq.Expressions.Expression.Field(expression, field);

        /// <summary>
        /// The size is in points and must be positive and finite, or the constructor throws
        /// ArgumentException. The caller owns the returned Font and its GDI+ handle.
        /// </summary>
        private static Font CreateFont(string familyName, float size) => new Font(familyName, size);


        /// <summary>
        /// OnVisibleChanged is protected. Because this static helper is a member of the class, it
        /// can call it on any tab instance, which raises that tab's VisibleChanged handlers.
        /// </summary>
        private static void RaiseVisibleChanged(ucMyUsageTab tab, EventArgs e) => tab.OnVisibleChanged(e);

        /// <summary>
        /// Taking the color by ref reads the caller's struct without copying it. Alpha runs from 0
        /// (transparent) to 255 (opaque).
        /// </summary>
        private static byte GetAlpha(ref Color color) => color.A;

        private static Label GetAppSinceLabel(ucMyUsageTab tab) => tab._lblAppSince;

        /// <summary>
        /// Returns true for null, for "", and for strings such as " \t" that hold only whitespace.
        /// </summary>
        private static bool IsBlank(string text) => string.IsNullOrWhiteSpace(text);

        private static int GetYAxisInterval(ucMyUsageTab tab, int value) => tab.CalculateYAxisInterval(value);


        /// <summary>
        /// Repaints the control's invalidated area synchronously, without waiting for queued paint
        /// messages.
        /// </summary>
        private static void UpdateControl(Control control) => control.Update();

        /// <summary>
        /// String + treats null as empty, so Concat2(null, "x") gives "x". The same holds for
        /// Concat3 further down.
        /// </summary>
        private static string Concat2(string first, string second) => first + second;

        private static void SetSize(Control control, Size size) => control.Size = size;

        private static void SetVisible2(Control control, bool visible) => control.Visible = visible;

        private static GroupBox GetChartViewGroup(ucMyUsageTab tab) => tab.grpChartView;

        private static void SetAutoScroll(ScrollableControl control, bool autoScroll) => control.AutoScroll = autoScroll;

        private static Bitmap GetActiveImage() => SeldeTro.Properties.Resources.active;

        private static Label GetPcSinceLabel(ucMyUsageTab tab) => tab._lblPcSince;

        private static void SetSizeMode(PictureBox pictureBox, PictureBoxSizeMode sizeMode) => pictureBox.SizeMode = sizeMode;

        private static void SetVisible3(Control control, bool visible) => control.Visible = visible;

        /// <summary>
        /// Queues the action on the thread that owns the control's handle and returns at once. It
        /// throws InvalidOperationException if the handle has not yet been created.
        /// </summary>
        private static IAsyncResult BeginInvokeAction(Control control, Action action) => control.BeginInvoke(action);

        private static FlowLayoutPanel GetFlowLayoutPanel15(ucMyUsageTab tab) => tab.flowLayoutPanel15;

        private static string GetProcessName(ucMyUsageTab.yb item) => item.processName;

        private static Button GetPresetDayButton(ucMyUsageTab tab) => tab._btnPresetDay;

        private static string GetFirstActivityUtc(SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow row) => row.firstActivityUtc;


        /// <summary>
        /// The comparison is strict, so equal times give false. Only ticks are compared, and
        /// DateTimeKind is ignored.
        /// </summary>
        private static bool IsLater(DateTime first, DateTime second) => first > second;

        private static Label GetTotalTrackingLabel(ucMyUsageTab tab) => tab._lblTotalTracking;

        /// <summary>
        /// Returns the Padding boxed as object, so callers must unbox it with (Padding) before they
        /// use it.
        /// </summary>
        private static object CreatePadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);


        private static void SetForeColor(Control control, Color color) => control.ForeColor = color;

        private static Panel[] GetTabCells(ucMyUsageTab tab) => tab._tabCells;

        private static Font GetFont(Control control) => control.Font;

        private static void RunHelper1() => ExecuteAssemblyByNamePermissionSetXmlSegment();

        private static Label GetLabel1(ucMyUsageTab tab) => tab.label1;

        /// <summary>
        /// Returns null when no method matches. It throws AmbiguousMatchException when more than
        /// one overload matches the name and flags.
        /// </summary>
        private static MethodInfo FindMethod(Type type, string name, BindingFlags flags) => type.GetMethod(name, flags);

        private static List<SeldeTro.BusinessLogic.AppUserCurrentUsageDayWise> GetCurrentUsageDayWises() => staticClassApplication.liAppUserCurrentUsageDayWises;



        /// <summary>
        /// The ref parameter reads the pair in place and avoids a struct copy.
        /// </summary>
        private static string GetPairKey(ref KeyValuePair<string, int> pair) => pair.Key;

        /// <summary>
        /// List&lt;T&gt;.Enumerator is a struct. Passing it by ref reads Current from the caller's
        /// live enumerator rather than from a copy.
        /// </summary>
        private static SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow GetCurrentRow(ref List<SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow>.Enumerator enumerator) => enumerator.Current;

        private static void RunHelper2() => NativeOrStaticEventRegistrationImplInternal();


        /// <summary>
        /// The accessor may be the get or the set method of a property. The expression tree
        /// resolves it back to the owning property.
        /// </summary>
        private static System.Linq.Expressions.MemberExpression CreatePropertyExpression(System.Linq.Expressions.Expression expression, MethodInfo accessor) => System.Linq.Expressions.Expression.Property(expression, accessor);


        /// <summary>
        /// Places the control at the given cell. A column and row of -1 let the TableLayoutPanel
        /// put it in the next free cell.
        /// </summary>
        private static void AddToTable(TableLayoutControlCollection controls, Control control, int column, int row) => controls.Add(control, column, row);

        private static void SetDock2(Control control, DockStyle dock) => control.Dock = dock;

        private static void SetVisible4(Control control, bool visible) => control.Visible = visible;

        private static void SetIdleTime(ucMyUsageTab.UsageStatistics statistics, int idleTime) => statistics.IdleTime = idleTime;

        private static void SetVisible5(Control control, bool visible) => control.Visible = visible;

        private static void DoPerformLayout(Control control) => control.PerformLayout();

        private static void SetText2(Control control, string text) => control.Text = text;

        private static void SetSize2(Control control, Size size) => control.Size = size;

        /// <summary>
        /// The width needed to show the label's text on one line in its current font, whatever the
        /// label's current Size.
        /// </summary>
        private static int GetPreferredWidth(Label label) => label.PreferredWidth;

        private static void SetChartType(Series series, SeriesChartType chartType) => series.ChartType = chartType;


        /// <summary>
        /// The name only labels the parameter in debug output. Identity comes from the returned
        /// object, so the same instance must be reused in the lambda body and in its parameter
        /// list.
        /// </summary>
        private static System.Linq.Expressions.ParameterExpression CreateParameterExpression(Type type, string name) => System.Linq.Expressions.Expression.Parameter(type, name);

        /// <summary>
        /// Must be balanced by a ResumeLayout call. Nested calls are counted, and layout stays
        /// suspended until the count returns to zero.
        /// </summary>
        private static void DoSuspendLayout(Control control) => control.SuspendLayout();

        private static object CreatePadding2(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

        private static void SetFirstActivity(ucMyUsageTab.UsageStatistics statistics, DateTime firstActivity) => statistics.FirstActivity = firstActivity;


        private static RadioButton GetTimelineRadio(ucMyUsageTab tab) => tab.rbTimeline;

        /// <summary>
        /// The chart's default Maximum is NaN, which lets the chart choose the top of the axis.
        /// Setting a number fixes it.
        /// </summary>
        private static void SetAxisMaximum(Axis axis, double maximum) => axis.Maximum = maximum;

        private static void SetPadding(Control control, Padding padding) => control.Padding = padding;

        private static void SetPadding2(Control control, Padding padding) => control.Padding = padding;

        private static ChartAreaCollection GetChartAreas(Chart chart) => chart.ChartAreas;

        private static void DoSendToBack(Control control) => control.SendToBack();

        private static string GetMessage(Exception ex) => ex.Message;

        private static SeldeTro.BusinessLogic.User GetUser(ucMyUsageTab tab) => tab._user;

        private static System.Windows.Forms.Timer GetIdleLiveTimer(ucMyUsageTab tab) => tab.idleLiveTimer;

        private static void SetAutoSizeColumnsMode(SfDataGrid grid, Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode mode) => grid.AutoSizeColumnsMode = mode;

        /// <summary>
        /// Local midnight of the current date, with Kind set to Local. For example, at 15:30 this
        /// returns today's date at 00:00.
        /// </summary>
        private static DateTime GetToday() => DateTime.Today;

        private static void InvokeFsc(Button button, bool value) => fsc(button, value);

        /// <summary>
        /// The brush holds a GDI+ resource that the caller owns and should dispose.
        /// </summary>
        private static SolidBrush CreateBrush(Color color) => new SolidBrush(color);

        private static DateTime GetPickerValue(DateTimePicker picker) => picker.Value;

        private static void SetDock3(Control control, DockStyle dock) => control.Dock = dock;

        private static void SetText3(Control control, string text) => control.Text = text;

        /// <summary>
        /// Alpha is fixed at 255, so the color is fully opaque. Each component must be between 0
        /// and 255, or ArgumentException is thrown. For example, (0, 120, 215) gives an opaque
        /// blue.
        /// </summary>
        private static Color CreateColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);

        private static int GetActiveTabIndex2(ucMyUsageTab tab) => tab._activeTabIndex;


        private static TitleCollection GetTitles(Chart chart) => chart.Titles;

        private static string GetMessage2(Exception ex) => ex.Message;

        private static Label GetTotalTrackingLabel2(ucMyUsageTab tab) => tab._lblTotalTracking;

        private static void RunHelper3() => getDefaultGrantSetBackgroundIntensity();

        private static void CallLoadData(ucMyUsageTab tab) => tab.LoadData();


        private static PictureBox GetPictureBox11(ucMyUsageTab tab) => tab.pictureBox11;

        private static string Concat3(string first, string second, string third) => first + second + third;

        private static void SetBorderSize2(FlatButtonAppearance appearance, int size) => appearance.BorderSize = size;

        private static void SetVisible6(Control control, bool visible) => control.Visible = visible;

        private static Label GetProfileRulesBrokenLabel(ucMyUsageTab tab) => tab.lblProfileRulesBroken;

        /// <summary>
        /// Returns the tab's rbSummary radio button. The same pattern is used for rbTimeline and
        /// rbIpTracking.
        /// </summary>
        private static RadioButton GetSummaryRadio(ucMyUsageTab tab) => tab.rbSummary;



        private static RadioButton GetIpTrackingRadio(ucMyUsageTab tab) => tab.rbIpTracking;

        /// <summary>
        /// Reads the pureidle bitmap from the project's embedded resources.
        /// </summary>
        private static Bitmap GetPureIdleImage() => SeldeTro.Properties.Resources.pureidle;

        /// <summary>
        /// Sets the control's text color. Controls that have not set ForeColor themselves and
        /// inherit it from this one follow the change.
        /// </summary>
        private static void SetForeColor2(Control control, Color color) => control.ForeColor = color;
    }
}
