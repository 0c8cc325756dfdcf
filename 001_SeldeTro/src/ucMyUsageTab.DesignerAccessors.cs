using Timer = System.Windows.Forms.Timer;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Syncfusion.WinForms.DataGrid;
using SeldeTro.BusinessLogic;
using SeldeTro.UtilityFolder;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        #region Control accessors
        /// <summary>
        /// The accessors return whatever the field holds at call time, including null if the
        /// designer has not created it yet. GetMainPanel and GetMainPanelControl both return
        /// pnlMain.
        /// </summary>
        private static Button GetSearchButton(ucMyUsageTab tab) => tab.btnSearch;
        private static Panel GetPcActivityTab(ucMyUsageTab tab) => tab.tabPcActivity;
        private static Panel GetStatsTab(ucMyUsageTab tab) => tab.tabStats;
        private static FlowLayoutPanel GetFlowLayoutPanel14(ucMyUsageTab tab) => tab.flowLayoutPanel14;
        private static Chart GetActivityTimelineChart(ucMyUsageTab tab) => tab.chartActivityTimeline;
        private static Panel GetPcActivityStatsPanel(ucMyUsageTab tab) => tab._pnlPcActivityStats;
        /// <summary>
        /// Returns a copy of the int, so changing the result does not change the tab's active
        /// index.
        /// </summary>
        private static int GetActiveTabIndex(ucMyUsageTab tab) => tab._activeTabIndex;
        private static Label GetLabel15(ucMyUsageTab tab) => tab.label15;
        private static TableLayoutPanel GetStatsTableLayout(ucMyUsageTab tab) => tab.tableLayoutPanelStats;
        private static Label GetLabel18(ucMyUsageTab tab) => tab.label18;
        private static Panel GetMainPanel(ucMyUsageTab tab) => tab.pnlMain;
        private static Panel GetTimeSlotControlsPanel(ucMyUsageTab tab) => tab.pnlTimeSlotControls;
        private static Panel GetChartControlsPanel(ucMyUsageTab tab) => tab.pnlChartControls;
        private static Panel GetMainPanelControl(ucMyUsageTab tab) => tab.pnlMain;
        private static Label GetTotalPcOnLabel(ucMyUsageTab tab) => tab._lblTotalPcOn;
        private static Button GetPresetMonthButton(ucMyUsageTab tab) => tab._btnPresetMonth;
        #endregion

        #region Tab calls
        private static void CallUpdateProfileValidationLabel(ucMyUsageTab tab, string text) => tab.UpdateProfileValidationLabel(text);
        private static void CallHidePcActivityStatsPanel(ucMyUsageTab tab) => tab.HidePcActivityStatsPanel();
        private static void CallEnsureTabCellsArray(ucMyUsageTab tab) => tab.EnsureTabCellsArray();
        /// <summary>
        /// The six ints go to ShowProfileUsageChart in the same order, so callers must keep the
        /// order the target method expects.
        /// </summary>
        private static void CallShowProfileUsageChart(ucMyUsageTab tab, Chart chart, int value1, int value2, int value3, int value4, int value5, int value6) => tab.ShowProfileUsageChart(chart, value1, value2, value3, value4, value5, value6);
        private static List<object> CallGetUserUsageData(ucMyUsageTab tab) => tab.GetUserUsageData();
        private static void CallApplyRangePreset(ucMyUsageTab tab, UsageRangePreset preset) => tab.ApplyRangePreset(preset);
        /// <summary>
        /// Forwards the seconds count to FormatMmSs without checking or changing it.
        /// </summary>
        private static string FormatAsMmSs(int seconds) => FormatMmSs(seconds);
        #endregion

        #region Control helpers
        private static bool IsRadioChecked(RadioButton radio) => radio.Checked;
        /// <summary>
        /// RowStyleCollection.Add returns the zero-based index at which the style was placed.
        /// </summary>
        private static int AddRowStyle(TableLayoutRowStyleCollection styles, RowStyle style) => styles.Add(style);
        private static void SetLocation(Control control, Point location) => control.Location = location;
        /// <summary>
        /// SuspendLayout stops layout until a matching ResumeLayout is called on the same control,
        /// so each use must be paired with a resume.
        /// </summary>
        private static void SuspendControlLayout(Control control) => control.SuspendLayout();
        /// <summary>
        /// FlatAppearance settings take effect only when the button's FlatStyle is Flat.
        /// </summary>
        private static FlatButtonAppearance GetFlatAppearance(ButtonBase button) => button.FlatAppearance;
        private static void SetName(Control control, string name) => control.Name = name;
        private static void SetBackColor(Control control, Color color) => control.BackColor = color;
        private static void ClearComboItems(ComboBox.ObjectCollection items) => items.Clear();
        /// <summary>
        /// Invoking a null delegate throws NullReferenceException, so callers must pass a real
        /// action.
        /// </summary>
        private static void InvokeAction(Action action) => action.Invoke();
        private static void SetTabIndex(Control control, int index) => control.TabIndex = index;
        /// <summary>
        /// Returns the same Color.White as GetDefaultBackColor below.
        /// </summary>
        private static Color GetWhiteColor() => Color.White;
        /// <summary>
        /// The Padding struct is boxed as object, so callers must cast the result back to Padding
        /// before assigning it. The same applies to CreatePaddingEdges, CreateUniformPadding,
        /// CreatePaddingSides and CreateMargin.
        /// </summary>
        private static object CreatePadding(int all) => new Padding(all);
        private static int GetWidth(Control control) => control.Width;
        private static void SetAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;
        private static void SetVisible(Control control, bool visible) => control.Visible = visible;
        private static object CreatePaddingEdges(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        /// <summary>
        /// AutoSizeMode only changes layout when the panel's AutoSize is true.
        /// </summary>
        private static void SetAutoSizeMode(Panel panel, AutoSizeMode mode) => panel.AutoSizeMode = mode;
        private static void SetControlVisible(Control control, bool visible) => control.Visible = visible;
        private static Control.ControlCollection GetControls(Control control) => control.Controls;
        private static Control.ControlCollection GetChildControls(Control control) => control.Controls;
        private static object CreateUniformPadding(int all) => new Padding(all);
        /// <summary>
        /// The WinForms timer interval is in milliseconds and must be greater than zero.
        /// </summary>
        private static void SetTimerInterval(Timer timer, int interval) => timer.Interval = interval;
        private static void SetFlatStyle(ButtonBase button, FlatStyle style) => button.FlatStyle = style;
        private static void SetText(Control control, string text) => control.Text = text;
        private static void SetHeight(Control control, int height) => control.Height = height;
        /// <summary>
        /// ClientSize is the inner area without borders and scroll bars. It is returned as a Size
        /// value copy.
        /// </summary>
        private static Size GetClientSize(Control control) => control.ClientSize;
        /// <summary>
        /// Height means a percentage of spare space when sizeType is Percent and pixels when it is
        /// Absolute. For example, Percent with 50 gives the row half of the space left over.
        /// </summary>
        private static RowStyle CreateRowStyle(SizeType sizeType, float height) => new RowStyle(sizeType, height);
        private static void AddControl(Control.ControlCollection controls, Control control) => controls.Add(control);
        private static DateTimePicker CreateDateTimePicker() => new DateTimePicker();
        private static void SetControlLocation(Control control, Point location) => control.Location = location;
        private static object CreatePaddingSides(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static SfDataGrid CreateDataGrid() => new SfDataGrid();
        private static Label CreateLabel() => new Label();
        private static TableLayoutRowStyleCollection GetRowStyles(TableLayoutPanel panel) => panel.RowStyles;
        private static void SetControlBackColor(Control control, Color color) => control.BackColor = color;
        private static Control.ControlCollection GetControlCollection(Control control) => control.Controls;
        private static void SetControlText(Control control, string text) => control.Text = text;
        private static void BringControlToFront(Control control) => control.BringToFront();
        private static void SetControlTabIndex(Control control, int index) => control.TabIndex = index;
        private static void SetCaption(Control control, string text) => control.Text = text;
        private static void SendControlToBack(Control control) => control.SendToBack();
        private static void MoveControl(Control control, Point location) => control.Location = location;
        private static void ShowControl(Control control, bool visible) => control.Visible = visible;
        private static object CreateMargin(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);
        private static TableLayoutColumnStyleCollection GetColumnStyles(TableLayoutPanel panel) => panel.ColumnStyles;
        private static void SetFont(Control control, Font font) => control.Font = font;
        private static void SetTabStop(Control control, bool tabStop) => control.TabStop = tabStop;
        private static void AddChildControl(Control.ControlCollection controls, Control control) => controls.Add(control);
        /// <summary>
        /// Refresh invalidates the control and its children and repaints them at once, instead of
        /// waiting for the next paint message.
        /// </summary>
        private static void RefreshControl(Control control) => control.Refresh();
        private static void SetDock(Control control, DockStyle dock) => control.Dock = dock;
        private static ContextMenuStrip CreateContextMenu() => new ContextMenuStrip();
        private static void SetFlowDirection(FlowLayoutPanel panel, FlowDirection direction) => panel.FlowDirection = direction;
        /// <summary>
        /// Font is IDisposable, so the caller owns the new font and must dispose it when it is no
        /// longer assigned to a control.
        /// </summary>
        private static Font CreateFont(string familyName, float size, FontStyle style) => new Font(familyName, size, style);
        private static InfoIcon AttachHelpIcon(Control control, string title, string text, string key) => UxHelpers.AttachFloatingHelpIcon(control, title, text, key);
        private static bool IsControlVisible(Control control) => control.Visible;
        private static Color GetDefaultBackColor() => Color.White;
        private static void SetVisibility(Control control, bool visible) => control.Visible = visible;
        /// <summary>
        /// KeyCode holds the key without modifier flags, so Ctrl+F and F both give Keys.F.
        /// </summary>
        private static Keys GetKeyCode(KeyEventArgs e) => e.KeyCode;
        /// <summary>
        /// Returns the selection as object, which callers cast to the grid's row type.
        /// </summary>
        private static object GetSelectedItem(SfDataGrid grid) => grid.SelectedItem;
        private static void SetControlDock(Control control, DockStyle dock) => control.Dock = dock;
        private static void StartTimer(Timer timer) => timer.Start();
        /// <summary>
        /// Passing false makes the grid read-only for in-place cell edits.
        /// </summary>
        private static void SetAllowEditing(SfDataGrid grid, bool allowEditing) => grid.AllowEditing = allowEditing;
        #endregion

        #region Chart helpers
        private static SeriesCollection GetChartSeries(Chart chart) => chart.Series;
        private static Axis GetAxisY(ChartArea area) => area.AxisY;
        /// <summary>
        /// The legend name must match the Name of a Legend in the chart's Legends collection for
        /// the series to show there.
        /// </summary>
        private static void SetSeriesLegend(Series series, string legend) => series.Legend = legend;
        private static Chart CreateChart() => new Chart();
        private static LegendCollection GetChartLegends(Chart chart) => chart.Legends;
        private static void SetToolTip(DataPointCustomProperties point, string toolTip) => point.ToolTip = toolTip;
        /// <summary>
        /// Chart collections use Name as a lookup key, as in chart.Series[name], so names should be
        /// unique within a collection.
        /// </summary>
        private static void SetChartElementName(ChartNamedElement element, string name) => element.Name = name;
        #endregion

        #region Data helpers
        /// <summary>
        /// The ref parameter avoids copying the struct. It is only read, so the pair is not
        /// changed.
        /// </summary>
        private static int GetPairValue(ref KeyValuePair<string, int> pair) => pair.Value;
        private static string RenderInsight(Insight insight, InsightLocale locale) => InsightRenderer.Render(insight, locale);
        /// <summary>
        /// Because the predicate is an expression tree and not a delegate, a query provider behind
        /// the IQueryable can translate the filter instead of running it in memory.
        /// </summary>
        private static IQueryable<IpTrackingLogs> FilterIpTrackingLogs(IQueryable<IpTrackingLogs> source, Expression<Func<IpTrackingLogs, bool>> predicate) => source.Where(predicate);
        /// <summary>
        /// Uses a strict less-than on the underlying ticks, so equal times give false. IsBefore
        /// does the same.
        /// </summary>
        private static bool IsEarlier(DateTime first, DateTime second) => first < second;
        private static int GetMultimediaTime(UsageStatistics statistics) => statistics.MultimediaTime;
        /// <summary>
        /// Wraps the out parameter as ref. On a failed parse, TryParse still overwrites result with
        /// DateTime.MinValue, so the caller's earlier value is lost.
        /// </summary>
        private static bool TryParseDate(string text, IFormatProvider provider, DateTimeStyles styles, ref DateTime result) => DateTime.TryParse(text, provider, styles, out result);
        /// <summary>
        /// Take is deferred until the result is enumerated. A count of zero or less yields nothing,
        /// and a shorter source yields all it has; asking for 5 from 3 usages gives 3.
        /// </summary>
        private static IEnumerable<AppUsageInSlot> TakeAppUsages(IEnumerable<AppUsageInSlot> usages, int count) => usages.Take(count);
        /// <summary>
        /// True for both null and an empty string. A string of only spaces gives false.
        /// </summary>
        private static bool IsEmpty(string text) => string.IsNullOrEmpty(text);
        /// <summary>
        /// Localize, GetLocalizedText and Translate all forward the key to Localization.L.Get
        /// unchanged.
        /// </summary>
        private static string Localize(string key) => Localization.L.Get(key);
        private static string GetLocalizedText(string key) => Localization.L.Get(key);
        private static int GetYoutubeTime(UsageStatistics statistics) => statistics.YoutubeTime;
        private static bool IsBefore(DateTime first, DateTime second) => first < second;
        /// <summary>
        /// ToString(format) uses the current culture for month and day names, and an invalid format
        /// string throws FormatException.
        /// </summary>
        private static string FormatDate(ref DateTime date, string format) => date.ToString(format);
        private static string ToReadableTime(int seconds) => Utility.UtilityCl.ConvertSecondsToReadableTime(seconds);
        private static int GetYear(ref DateTime date) => date.Year;
        private static int GetMonth(ref DateTime date) => date.Month;
        private static string Translate(string key) => Localization.L.Get(key);
        /// <summary>
        /// Returns the smallest DateTime value, the same value TryParse leaves in result when
        /// parsing fails.
        /// </summary>
        private static DateTime GetMinDate() => DateTime.MinValue;
        #endregion
    }
}
