using Syncfusion.WinForms.DataGrid;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        #region Control Helpers
        /// <summary>
        /// Where is deferred, so the predicate runs only when the result is enumerated, and again
        /// on every enumeration. Materialize the result if it is read more than once.
        /// </summary>
        private static IEnumerable<RawActivityData> FilterActivities(IEnumerable<RawActivityData> activities, Func<RawActivityData, bool> predicate) => activities.Where(predicate);

        /// <summary>
        /// The pair is passed by ref to avoid copying the struct. Only the key is read and the pair
        /// is never modified.
        /// </summary>
        private static string GetPairKey(ref KeyValuePair<string, int> pair) => pair.Key;

        private static void SetControlName(Control control, string name) => control.Name = name;

        private static void ApplyControlName(Control control, string name) => control.Name = name;

        private static Color GetWhiteColor() => Color.White;

        private static DateTime GetPickerValue(DateTimePicker picker) => picker.Value;

        /// <summary>
        /// Every BeginInit call has to be matched by an EndInit on the same target, or the chart or
        /// grid stays in its initializing state.
        /// </summary>
        private static void BeginControlInit(ISupportInitialize target) => target.BeginInit();

        private static Control.ControlCollection GetChildControls(Control control) => control.Controls;

        private static Control.ControlCollection GetControlCollection(Control control) => control.Controls;

        private static void AddLegend(Collection<Legend> legends, Legend legend) => legends.Add(legend);

        /// <summary>
        /// The Point is boxed into object, so callers must cast it back before use. The padding and
        /// size factories below work the same way.
        /// </summary>
        private static object CreatePoint(int x, int y) => new Point(x, y);

        private static SfDataGrid GetIpTrackingGrid(ucMyUsageTab tab) => tab.sfdgvIpTracking;

        private static SfDataGrid GetIpTrackingGridOf(ucMyUsageTab tab) => tab.sfdgvIpTracking;

        private static RowStyle CreateRowStyle(SizeType sizeType, float height) => new RowStyle(sizeType, height);

        private static void SetBackColor(Control control, Color color) => control.BackColor = color;

        private static void ApplyBackColor(Control control, Color color) => control.BackColor = color;

        private static int GetRuleUserId(RulesBroken rule) => rule.UserId;

        private static object CreateUniformPadding(int all) => new Padding(all);

        private static object NewUniformPadding(int all) => new Padding(all);

        private static object CreatePadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

        /// <summary>
        /// The index must be -1 or a valid item index. -1 clears the selection.
        /// </summary>
        private static void SetSelectedIndex(ListControl list, int index) => list.SelectedIndex = index;

        private static int GetSelectedIndex(ListControl list) => list.SelectedIndex;

        private static Label CreateLabel() => new Label();

        private static Label NewLabel() => new Label();

        private static Panel CreatePanel() => new Panel();

        private static Chart GetTimelineChart(ucMyUsageTab tab) => tab.chartActivityTimeline;

        private static Chart GetActivityChart(ucMyUsageTab tab) => tab.chartActivityTimeline;

        private static Chart GetTimelineChartOf(ucMyUsageTab tab) => tab.chartActivityTimeline;

        private static void ClearTitles(Collection<Title> titles) => titles.Clear();

        private static void SetDock(Control control, DockStyle dock) => control.Dock = dock;

        private static void SetDockStyle(Control control, DockStyle dock) => control.Dock = dock;

        private static void ApplyDock(Control control, DockStyle dock) => control.Dock = dock;

        private static void SetRadioChecked(RadioButton radio, bool isChecked) => radio.Checked = isChecked;

        private static bool IsRadioChecked(RadioButton radio) => radio.Checked;

        private static void SetFont(Control control, Font font) => control.Font = font;

        private static void ApplyFont(Control control, Font font) => control.Font = font;

        private static bool IsControlVisible(Control control) => control.Visible;

        private static void AddControl(Control.ControlCollection controls, Control control) => controls.Add(control);

        /// <summary>
        /// This places the control in a specific table cell. Column and row are zero-based.
        /// </summary>
        private static void AddToTableCell(TableLayoutControlCollection controls, Control control, int column, int row) => controls.Add(control, column, row);

        /// <summary>
        /// Returns the index at which the style was added, which is the row it applies to when rows
        /// are added in order.
        /// </summary>
        private static int AddRowStyle(TableLayoutRowStyleCollection rowStyles, RowStyle rowStyle) => rowStyles.Add(rowStyle);

        private static object CreateSizeF(float width, float height) => new SizeF(width, height);

        private static object CreateSize(int width, int height) => new Size(width, height);

        private static Series CreateSeries() => new Series();

        private static void SetSeriesChartArea(Series series, string chartArea) => series.ChartArea = chartArea;

        /// <summary>
        /// Custom properties are stored as strings by name. Assigning a name that already exists
        /// replaces its value.
        /// </summary>
        private static void SetCustomProperty(DataPointCustomProperties properties, string name, string value) => properties[name] = value;

        /// <summary>
        /// Invalidate only queues a repaint. The chart redraws on the next paint message, not
        /// during this call.
        /// </summary>
        private static void InvalidateChart(Chart chart) => chart.Invalidate();

        private static void BringControlToFront(Control control) => control.BringToFront();

        private static void RaiseControl(Control control) => control.BringToFront();

        private static void MoveControlToTop(Control control) => control.BringToFront();

        private static void PutControlInFront(Control control) => control.BringToFront();

        private static RadioButton GetIpTrackingRadio(ucMyUsageTab tab) => tab.rbIpTracking;

        private static Panel GetTimeSlotPanel(ucMyUsageTab tab) => tab.pnlTimeSlotControls;

        private static Panel GetChartControlsPanel(ucMyUsageTab tab) => tab.pnlChartControls;

        private static Panel GetChartControlsPanelOf(ucMyUsageTab tab) => tab.pnlChartControls;

        private static Panel GetSummaryPanel(ucMyUsageTab tab) => tab.tabSummary;

        private static Label GetTotalPcOnLabel(ucMyUsageTab tab) => tab._lblTotalPcOn;

        private static Button GetNextRangeButton(ucMyUsageTab tab) => tab._btnNextRange;

        private static Color GetPresetOffForeColor() => PresetOffFg;

        private static Color GetSubtleForeColor() => SUBTLE_FG;

        /// <summary>
        /// Alpha is always 255. Each component must be within 0 to 255, or FromArgb throws
        /// ArgumentException.
        /// </summary>
        private static Color CreateColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);

        private static void SetText(Control control, string text) => control.Text = text;

        private static void ApplyText(Control control, string text) => control.Text = text;

        private static void SetPadding(Control control, Padding padding) => control.Padding = padding;

        private static void SetMargin(Control control, Padding margin) => control.Margin = margin;

        /// <summary>
        /// With AutoSize on, the control sizes itself, so a height set through SetHeight can be
        /// overridden.
        /// </summary>
        private static void SetAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;

        private static void SetHeight(Control control, int height) => control.Height = height;
        #endregion

        #region Text And Value Helpers
        private static string Localize(string key) => L.Get(key);

        private static string GetLocalizedText(string key) => L.Get(key);

        private static string Translate(string key) => L.Get(key);

        private static string LocalizeFormat(string key, object[] args) => L.Get(key, args);

        private static string FormatSeconds(int seconds) => UtilityCl.ConvertSecondsToReadableTime(seconds);

        private static int GetActiveSeconds(OrgUsageRow row) => row.activeSec;

        private static int GetMultimediaTime(UsageStatistics statistics) => statistics.MultimediaTime;

        private static NLog.Logger GetLogger() => staticClassApplication.logger;

        private static void HideStatsPanel(ucMyUsageTab tab) => tab.HidePcActivityStatsPanel();

        /// <summary>
        /// Date zeroes the time but keeps the Kind, so 14:30 local becomes 00:00 local.
        /// </summary>
        private static DateTime GetDatePart(ref DateTime value) => value.Date;

        /// <summary>
        /// AddDays returns a new value and leaves the ref argument unchanged. Fractional days are
        /// allowed: 0.5 adds 12 hours. A result outside the DateTime range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static DateTime AddDaysTo(ref DateTime value, double days) => value.AddDays(days);

        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind, so a UTC value and a local value
        /// with the same clock time compare equal.
        /// </summary>
        private static bool AreSameDateTime(DateTime first, DateTime second) => first == second;
        #endregion
    }
}
