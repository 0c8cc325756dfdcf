using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard;
using SeldeTro.Dashboard.Team;

namespace SeldeTro
{
    // Usage-tracking views for the current user.
    public partial class ucMyUsageTab : UserControl
    {
        private static int GetTabCellIndex(ucMyUsageTab.TabCellInfo cell) => cell.Index;
        /// <summary>
        /// The date passed by reference is read but never modified. AddDays returns a new value,
        /// and an out-of-range result throws ArgumentOutOfRangeException. For example, 2.5 days
        /// adds 60 hours.
        /// </summary>
        private static DateTime AddDaysToDate(ref DateTime date, double days) => date.AddDays(days);
        /// <summary>
        /// This behaves exactly like AddDaysToDate. The caller's date stays unchanged, and only the
        /// returned value carries the shift.
        /// </summary>
        private static DateTime ShiftDate(ref DateTime date, double days) => date.AddDays(days);
        /// <summary>
        /// The padding is boxed as object, so callers must unbox it to Padding before assigning it
        /// to a control.
        /// </summary>
        private static DateTime GetDateValue(DateTimePicker picker) => picker.Value;
        private static void HideInsights(ucMyUsageTab tab) => tab.HideInsightsPanel();
        private static string Localize(string key, object[] args) => SeldeTro.Localization.L.Get(key, args);
        /// <summary>
        /// The size is boxed, so an unbox to Size is required at the point of use.
        /// </summary>
        private static Button GetPrevRangeButton(ucMyUsageTab tab) => tab._btnPrevRange;
        /// <summary>
        /// Handlers accumulate with +=. Attaching during repeated layout passes would paint more
        /// than once per event.
        /// </summary>
        private static void AttachPaintHandler(Control control, PaintEventHandler handler) => control.Paint += handler;
        private static void SetControlCaption(Control control, string text) => control.Text = text;
        /// <summary>
        /// This materializes the rows into a new list, so later changes to the source sequence do
        /// not reach the grid's data.
        /// </summary>
        private static List<ucMyUsageTab.IpTrackingDisplay> ToIpTrackingList(IEnumerable<ucMyUsageTab.IpTrackingDisplay> rows) => System.Linq.Enumerable.ToList(rows);
        private static List<SeldeTro.BusinessLogic.RulesBroken> GetRulesBroken() => staticClassApplication.liRulesBrokens;
        private static void AddChartArea(System.Collections.ObjectModel.Collection<ChartArea> areas, ChartArea area) => areas.Add(area);
        private static Color GetIdleCountdownDoneColor() => IdleCountdownDoneColor;
        private static void SetDropDownStyle(ComboBox comboBox, ComboBoxStyle style) => comboBox.DropDownStyle = style;
        /// <summary>
        /// This completes a BeginInit/EndInit pair. Calling it without a preceding BeginInit leaves
        /// the component's init state inconsistent.
        /// </summary>
        private static void EndInitialize(System.ComponentModel.ISupportInitialize component) => component.EndInit();
        /// <summary>
        /// This builds the same Padding struct as CreatePadding, returned boxed for margin use.
        /// </summary>
        private static void ShowSummary(ucMyUsageTab tab) => tab.ShowSummaryChart();
        private static ucMyUsageTab.TabCellInfo CreateTabCellInfo() => new ucMyUsageTab.TabCellInfo();
        /// <summary>
        /// This is a strict comparison, so equal instants return false. DateTime compares ticks
        /// only and ignores Kind.
        /// </summary>
        private static bool IsLaterThan(DateTime first, DateTime second) => first > second;
        private static Color GetTabSelectedForeground() => TabSelectedFg;
        private static void SetSlotStart(ucMyUsageTab.TimeSlotData slot, DateTime start) => slot.SlotStart = start;
        /// <summary>
        /// String concatenation treats a null operand as empty, so a null on either side still
        /// yields the other string and never throws.
        /// </summary>
        private static string Concat(string first, string second) => first + second;
        private static ToolTip GetToolTip(ucMyUsageTab tab) => tab.toolTip1;
        private static SfDataGrid GetIpTrackingGridView(ucMyUsageTab tab) => tab.sfdgvIpTracking;
        private static double GetAxisMaximum(Axis axis) => axis.Maximum;
        /// <summary>
        /// Items that are not TableLayoutPanel, including nulls, are skipped silently. The result
        /// is evaluated lazily on each enumeration.
        /// </summary>
        private static IEnumerable<TableLayoutPanel> OfTableLayoutPanels(System.Collections.IEnumerable items) => System.Linq.Enumerable.OfType<TableLayoutPanel>(items);
        /// <summary>
        /// The size is passed by reference only to read Height. No field of the caller's Size is
        /// changed.
        /// </summary>
        private static int GetSizeHeight(ref Size size) => size.Height;
        /// <summary>
        /// Click handlers stack with each call. Attach each one only once per control.
        /// </summary>
        private static void AttachClickHandler(Control control, EventHandler handler) => control.Click += handler;
        /// <summary>
        /// Idle time comes back in milliseconds as an unsigned value, so callers subtracting it
        /// from a limit must guard against underflow before converting.
        /// </summary>
        private static ulong GetIdleMilliseconds(bool useLastInput) => IdleTimeFinder.GetIdleTimeInMilliseconds(useLastInput);
        private static Columns GetGridColumns(SfDataGrid grid) => grid.Columns;
        /// <summary>
        /// This is boxed like CreateSize. Each call yields an independent copy of the struct.
        /// </summary>
        private static object CreateBoxedSize(int width, int height) => new Size(width, height);
        private static bool IsShiftPressed(KeyEventArgs e) => e.Shift;
        private static Color GetIdleCountdownColor() => IdleCountdownColor;
        private static void SetReportTargetUser(SeldeTro.Dashboard.Team.MyActivityReportView view, SeldeTro.BusinessLogic.User user) => view.PrepareForUser(user);
        private static ComboBox.ObjectCollection GetComboItems(ComboBox comboBox) => comboBox.Items;
        /// <summary>
        /// The point is returned boxed as object and needs an unbox to Point.
        /// </summary>
        /// <summary>
        /// This drops every column or row style. Styles must be re-added before layout, or cells
        /// fall back to default sizing.
        /// </summary>
        /// <summary>
        /// The larger value wins, which lets this clamp a height or width to a minimum when the
        /// other argument is the floor.
        /// </summary>
        private static int Max(int first, int second) => Math.Max(first, second);
        private static void EnsureTabCells(ucMyUsageTab tab) => tab.EnsureTabCellsArray();
        /// <summary>
        /// This is boxed like CreateSize and CreateBoxedSize.
        /// </summary>
        /// <summary>
        /// The list enumerator is a struct, so it is passed by reference to dispose the caller's
        /// own instance rather than a copy.
        /// </summary>
        private static void DisposeOrgUsageEnumerator(ref List<SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow>.Enumerator enumerator) => enumerator.Dispose();
        /// <summary>
        /// This is true when called off the UI thread. Control members must then be reached through
        /// Invoke or BeginInvoke.
        /// </summary>
        /// <summary>
        /// The labels are taken by reference and filled through BuildStatCard's out parameters, so
        /// after the call both hold the labels created for the card.
        /// </summary>
        private static Label BuildCard(string title, string value, ref Label titleLabel, ref Label valueLabel, Action<Control> configure) => BuildStatCard(title, value, out titleLabel, out valueLabel, configure);
        private static ComboBox.ObjectCollection GetComboBoxItems(ComboBox comboBox) => comboBox.Items;
        private static Color FromRgb(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        private static RadioButton CreateRadioButton() => new RadioButton();
        private static TimeSpan GetTotalPcOn(SeldeTro.BusinessLogic.PcActivitySummary summary) => summary.TotalPcOnInRange;
        private static DateTime GetRangeEnd(ucMyUsageTab tab) => tab.dtEnd;
        private static void SetPanelVisible(Control control, bool visible) => control.Visible = visible;
        private static DateTime GetInsightDay(SeldeTro.BusinessLogic.Insight insight) => insight.Day;
        /// <summary>
        /// Clearing the areas leaves series pointing at area names that no longer exist until
        /// matching areas are re-added.
        /// </summary>
        private static void RemoveChildControl(Control.ControlCollection controls, Control control) => controls.Remove(control);
        private static PictureBox GetPictureBox(ucMyUsageTab tab) => tab.pictureBox7;
        private static void SetColumnsAutoSize(GridColumnBase column, AutoSizeColumnsMode mode) => column.AutoSizeColumnsMode = mode;
        /// <summary>
        /// The menu item wires onClick at construction, so adding the same handler again afterwards
        /// would fire it twice.
        /// </summary>
        private static ToolStripMenuItem CreateMenuItem(string text, Image image, EventHandler onClick) => new ToolStripMenuItem(text, image, onClick);
        private static void SetControlBounds(Control control, int x, int y, int width, int height) => control.SetBounds(x, y, width, height);
        /// <summary>
        /// The shortcut applies only while the item belongs to an active menu or strip.
        /// </summary>
        private static void SetShortcutKeys(ToolStripMenuItem item, Keys keys) => item.ShortcutKeys = keys;
        private static ChartArea CreateChartArea(string name) => new ChartArea(name);
        /// <summary>
        /// Selection handlers stack with each call. Each attachment runs once per index change.
        /// </summary>
        private static void AttachSelectedIndexChanged(ComboBox comboBox, EventHandler handler) => comboBox.SelectedIndexChanged += handler;
        /// <summary>
        /// RowCount bounds the cells used for new controls, so set it before adding to a row at
        /// that index.
        /// </summary>
        private static void SetTitleText(Control control, string text) => control.Text = text;
        private static Color[] GetSeverityAccents() => SEVERITY_ACCENT;
        /// <summary>
        /// This is the same forwarding as BuildCard. The caller's titleLabel and valueLabel are
        /// overwritten with the new card's labels.
        /// </summary>
        private static Label BuildStatCardLabels(string title, string value, ref Label titleLabel, ref Label valueLabel, Action<Control> configure) => BuildStatCard(title, value, out titleLabel, out valueLabel, configure);
        private static DateTimePicker GetEndDatePickerControl(ucMyUsageTab tab) => tab.dtEndDate;
        private static void SetLabelVisible(Control control, bool visible) => control.Visible = visible;
        /// <summary>
        /// An interval of zero lets the chart choose the spacing automatically.
        /// </summary>
        /// <summary>
        /// This returns false instead of throwing when the task is already completed, so repeated
        /// completion is harmless.
        /// </summary>
        private static bool TrySetResult(System.Threading.Tasks.TaskCompletionSource<bool> source, bool result) => source.TrySetResult(result);
        private static Panel GetTimelineTab(ucMyUsageTab tab) => tab.tabTimeline;
        private static Panel GetTimelinePanel(ucMyUsageTab tab) => tab.tabTimeline;
        private static int AddToolStripItem(ToolStripItemCollection items, ToolStripItem item) => items.Add(item);
        private static int AddComboItem(ComboBox.ObjectCollection items, object item) => items.Add(item);
        /// <summary>
        /// Each call creates a new Font that holds a GDI handle. The control or caller that keeps
        /// it is responsible for disposing it.
        /// </summary>
        /// <summary>
        /// The column and row are zero-based cell positions within the table's grid.
        /// </summary>
    }
}
