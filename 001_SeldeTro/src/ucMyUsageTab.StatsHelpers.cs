/*
 * Private static one-line helpers for the partial ucMyUsageTab control. Each one forwards to a
 * single property, method, operator or constructor, with no logic of its own and no state kept
 * between calls. Some take a ucMyUsageTab argument so that a static context can reach that
 * instance's private fields and methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Events;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        #region --- Definition of methods defined in the class (Program View) ---

        /// <summary>
        /// Returns IdleTime exactly as stored, with no unit conversion or clamping.
        /// </summary>
        private static int GetIdleTime(UsageStatistics stats) => stats.IdleTime;


        /// <summary>
        /// Equal inputs return that shared value, so MaxOf(5, 5) is 5.
        /// </summary>
        private static int MaxOf(int first, int second) => Math.Max(first, second);

        private static Graphics GetGraphics(PaintEventArgs e) => e.Graphics;



        /// <summary>
        /// Returns the zero-based index that the collection assigns to the newly added style.
        /// </summary>
        private static int AddColumnStyle(TableLayoutColumnStyleCollection styles, ColumnStyle style) => styles.Add(style);


        /// <summary>
        /// The indexer throws KeyNotFoundException for an absent key and ArgumentNullException for
        /// a null key, so callers must only pass keys that are known to exist.
        /// </summary>
        private static string GetDictionaryValue(Dictionary<string, string> values, string key) => values[key];



        /// <summary>
        /// The result is always opaque (alpha 255). Each component must be 0 to 255, or
        /// Color.FromArgb throws ArgumentException.
        /// </summary>
        private static Color MakeColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);

        private static int GetCellIndex(TabCellInfo info) => info.Index;

        private static PictureBox GetPictureBox2(ucMyUsageTab tab) => tab.pictureBox2;

        private static Panel GetEmailReportTab(ucMyUsageTab tab) => tab.tabEmailReport;


        /// <summary>
        /// Enumerable.Min over non-nullable DateTime throws InvalidOperationException when the
        /// sequence is empty.
        /// </summary>
        private static DateTime MinDate(IEnumerable<DateTime> dates) => dates.Min();

        /// <summary>
        /// Setting Control.Size raises the chart's resize events when the value actually changes.
        /// </summary>
        private static void SetChartSize(Chart chart, Size size) => chart.Size = size;


        /// <summary>
        /// A null argument throws NullReferenceException.
        /// </summary>
        private static void DisposeResource(IDisposable disposable) => disposable.Dispose();


        private static Color GetHeaderForeColor() => HEADER_FG;

        private static void SetWidth(Control control, int width) => control.Width = width;





        /// <summary>
        /// Passes both arguments through unchanged to BuildPlaceholderCard.
        /// </summary>
        private static Control CreatePlaceholderCard(DateTime date, int index) => BuildPlaceholderCard(date, index);

        private static void ApplyFont(Control control, Font font) => control.Font = font;

        /// <summary>
        /// Calls the same instance method as ReloadData below.
        /// </summary>
        private static void RunLoadData(ucMyUsageTab tab) => tab.LoadData();

        private static Axis GetAxisX(ChartArea area) => area.AxisX;

        /// <summary>
        /// A static member can read another instance's private field because both belong to
        /// ucMyUsageTab.
        /// </summary>
        private static UsageRangePreset GetRangePreset(ucMyUsageTab tab) => tab._rangePreset;


        private static void SetTextAlign(Label label, ContentAlignment alignment) => label.TextAlign = alignment;

        /// <summary>
        /// GroupBy runs lazily, so keySelector is only invoked once the result is enumerated.
        /// Groups come out in the order their keys first appear in the input.
        /// </summary>
        private static IEnumerable<IGrouping<int, AppUserCurrentUsageDayWise>> GroupUsage(IEnumerable<AppUserCurrentUsageDayWise> usages, Func<AppUserCurrentUsageDayWise, int> keySelector) => usages.GroupBy(keySelector);


        private static void SetChecked(RadioButton radioButton, bool value) => radioButton.Checked = value;

        private static string GetExeName(RulesBroken rule) => rule.exename;

        private static Chart GetTimelineChart(ucMyUsageTab tab) => tab.chartActivityTimeline;

        private static int GetHoverTabIndex(ucMyUsageTab tab) => tab._hoverTabIndex;



        /// <summary>
        /// Gives the same result as MakeColor for the same three components.
        /// </summary>
        private static Color RgbColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);


        /// <summary>
        /// The task is returned without being awaited, so its exceptions only surface where the
        /// caller awaits or observes it.
        /// </summary>
        private static System.Threading.Tasks.Task RunLoadTimelineDataAsync(ucMyUsageTab tab) => tab.LoadTimelineDataAsync();

        private static Button GetWeekPresetButton(ucMyUsageTab tab) => tab._btnPresetWeek;

        private static void SetLegendFont(Legend legend, Font font) => legend.Font = font;


        private static int GetHeight(Control control) => control.Height;

        private static void AssignName(Control control, string name) => control.Name = name;

        /// <summary>
        /// Sets the text shown on the X axis for this data point.
        /// </summary>
        private static void SetAxisLabel(DataPointCustomProperties point, string label) => point.AxisLabel = label;

        private static PictureBox GetPictureBox9(ucMyUsageTab tab) => tab.pictureBox9;

        private static SeriesCollection GetSeries(Chart chart) => chart.Series;


        /// <summary>
        /// Adds the handler on every call, so hooking twice makes it run twice per MouseEnter.
        /// </summary>
        private static void AddMouseEnter(Control control, EventHandler handler) => control.MouseEnter += handler;

        /// <summary>
        /// Replaces any tooltip text that was set earlier for the same control on this ToolTip.
        /// </summary>
        private static void SetToolTip(ToolTip toolTip, Control control, string text) => toolTip.SetToolTip(control, text);

        private static Syncfusion.WinForms.DataGrid.Interactivity.CurrentCellManager GetCurrentCell(SfDataGrid grid) => grid.CurrentCell;



        /// <summary>
        /// C# string concatenation treats a null part as empty, so ("a", null, "b") yields "ab".
        /// </summary>
        private static string JoinStrings(string first, string second, string third) => first + second + third;


        private static double GetPcOnPercent(PcActivitySummary summary) => summary.PcOnPercent;

        private static void RunResizePcActivityChart(ucMyUsageTab tab) => tab.ResizePcActivityChart();

        private static void ApplyDock(Control control, DockStyle dock) => control.Dock = dock;

        private static ColumnStyle CreateColumnStyle(SizeType sizeType, float width) => new ColumnStyle(sizeType, width);



        private static void RunHookPcActivityResize(ucMyUsageTab tab) => tab.HookPcActivityResize();

        private static void ApplyMargin(Control control, Padding margin) => control.Margin = margin;


        /// <summary>
        /// True when the calling thread is not the thread that created the control's handle. In
        /// that case, updates must be marshalled with Invoke or BeginInvoke.
        /// </summary>
        private static bool IsInvokeRequired(Control control) => control.InvokeRequired;


        private static void ReloadData(ucMyUsageTab tab) => tab.LoadData();

        private static void RemoveControl(Control.ControlCollection controls, Control control) => controls.Remove(control);

        /// <summary>
        /// Removal matches on delegate equality, meaning the same target and method, so the handler
        /// passed here must be equal to the one that was subscribed.
        /// </summary>
        private static void UnsubscribeCultureChanged(EventHandler handler) => LocalizationManager.CultureChanged -= handler;

        private static void RunEnsureTabCellsArray(ucMyUsageTab tab) => tab.EnsureTabCellsArray();

        private static Syncfusion.WinForms.DataGrid.Styles.HeaderStyleInfo GetHeaderStyle(Syncfusion.WinForms.DataGrid.Styles.DataGridStyle style) => style.HeaderStyle;



        private static Panel GetCoachingTab(ucMyUsageTab tab) => tab.tabCoaching;

        private static void SetTopApps(TimeSlotData slot, List<AppUsageInSlot> apps) => slot.TopApps = apps;

        private static void AssignText(Control control, string text) => control.Text = text;

        private static void RunSelectTab(ucMyUsageTab tab, int index) => tab.SelectTab(index);

        private static UsageStatistics CreateUsageStatistics() => new UsageStatistics();

        private static DateTime GetFirstActivity(UsageStatistics stats) => stats.FirstActivity;


        /// <summary>
        /// The ref parameter is only read. Date keeps the day and Kind and zeroes the time, so
        /// 14:35 on a given day becomes 00:00 of that day.
        /// </summary>
        private static DateTime GetDate(ref DateTime value) => value.Date;

        private static Font GetTabFont() => TabFont;

        /// <summary>
        /// Cast is deferred, and value-type items are boxed as they are enumerated.
        /// </summary>
        private static IEnumerable<object> CastToObjects(System.Collections.IEnumerable items) => items.Cast<object>();

        private static DateTime GetStartDate(ucMyUsageTab tab) => tab.dtStart;

        private static Panel GetEmailReportPanel(ucMyUsageTab tab) => tab.tabEmailReport;

        private static void ApplyTextAlign(Label label, ContentAlignment alignment) => label.TextAlign = alignment;



        private static void ApplyName(Control control, string name) => control.Name = name;

        private static void AssignMargin(Control control, Padding margin) => control.Margin = margin;

        private static void AssignDock(Control control, DockStyle dock) => control.Dock = dock;


        private static Chart GetActivityChart(ucMyUsageTab tab) => tab.chartActivityTimeline;

        /// <summary>
        /// Days is the whole-day component, truncated toward zero: 1 day 23 hours gives 1, and
        /// minus 1.5 days gives -1.
        /// </summary>
        private static int GetDays(ref TimeSpan span) => span.Days;

        /// <summary>
        /// The Point is boxed, so callers must unbox it to Point before using its fields.
        /// </summary>
        private static object NewPoint(int x, int y) => new Point(x, y);




        private static void ApplyVisible(Control control, bool visible) => control.Visible = visible;


        /// <summary>
        /// The Size is boxed, so callers must unbox it to Size before using Width or Height.
        /// </summary>
        private static object NewSize(int width, int height) => new Size(width, height);

        private static void AssignFont(Control control, Font font) => control.Font = font;


        /// <summary>
        /// Forwards the executable name unchanged to RuleEventLog.IsSwitchOff.
        /// </summary>
        private static bool IsSwitchOff(string exeName) => RuleEventLog.IsSwitchOff(exeName);

        private static string GetText(string key) => L.Get(key);

        private static void RunCopyCellValueToClipboard(ucMyUsageTab tab) => tab.CopyCellValueToClipboard();

        #endregion
    }
}
