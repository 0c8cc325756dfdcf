/*
 * Static one-line wrappers that set WinForms and chart properties, create layout and chart values,
 * and read controls, colors and fields of ucMyUsageTab. The file holds no state, so each call acts
 * only on the arguments passed.
 */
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
        /// on each enumeration.
        /// </summary>
        private static IEnumerable<RawActivityData> FilterActivities(IEnumerable<RawActivityData> activities, Func<RawActivityData, bool> predicate) => activities.Where(predicate);



        private static void ApplyControlName(Control control, string name) => control.Name = name;



        /// <summary>
        /// Under the ISupportInitialize contract a matching EndInit call must follow, or the target
        /// stays in its initializing state.
        /// </summary>
        private static void BeginControlInit(ISupportInitialize target) => target.BeginInit();



        private static void AddLegend(Collection<Legend> legends, Legend legend) => legends.Add(legend);



        private static SfDataGrid GetIpTrackingGridOf(ucMyUsageTab tab) => tab.sfdgvIpTracking;




        private static int GetRuleUserId(RulesBroken rule) => rule.UserId;


        /// <summary>
        /// The Padding comes back boxed as object, so callers must cast it or assign it where an
        /// object is accepted.
        /// </summary>
        private static object NewUniformPadding(int all) => new Padding(all);


        private static void SetSelectedIndex(ListControl list, int index) => list.SelectedIndex = index;



        private static Label NewLabel() => new Label();




        private static Chart GetTimelineChartOf(ucMyUsageTab tab) => tab.chartActivityTimeline;



        private static void SetDockStyle(Control control, DockStyle dock) => control.Dock = dock;


        private static void SetRadioChecked(RadioButton radio, bool isChecked) => radio.Checked = isChecked;








        private static object CreateSizeF(float width, float height) => new SizeF(width, height);


        private static Series CreateSeries() => new Series();

        private static void SetSeriesChartArea(Series series, string chartArea) => series.ChartArea = chartArea;

        /// <summary>
        /// Writes through the custom-property indexer, which takes string values, so numeric
        /// settings must be formatted first.
        /// </summary>
        private static void SetCustomProperty(DataPointCustomProperties properties, string name, string value) => properties[name] = value;

        /// <summary>
        /// Only marks the chart for repaint, and the drawing happens later on the UI thread's
        /// message loop.
        /// </summary>
        private static void InvalidateChart(Chart chart) => chart.Invalidate();


        /// <summary>
        /// Moves the control to the top of its parent's z-order, as the next two wrappers also do.
        /// </summary>
        private static void RaiseControl(Control control) => control.BringToFront();

        private static void MoveControlToTop(Control control) => control.BringToFront();

        private static void PutControlInFront(Control control) => control.BringToFront();


        private static Panel GetTimeSlotPanel(ucMyUsageTab tab) => tab.pnlTimeSlotControls;


        private static Panel GetChartControlsPanelOf(ucMyUsageTab tab) => tab.pnlChartControls;

        private static Panel GetSummaryPanel(ucMyUsageTab tab) => tab.tabSummary;



        private static Color GetPresetOffForeColor() => PresetOffFg;

        private static Color GetSubtleForeColor() => SUBTLE_FG;



        private static void ApplyText(Control control, string text) => control.Text = text;




        #endregion

        #region Text And Value Helpers





        private static int GetActiveSeconds(OrgUsageRow row) => row.activeSec;



        private static void HideStatsPanel(ucMyUsageTab tab) => tab.HidePcActivityStatsPanel();



        /// <summary>
        /// DateTime equality compares ticks only, so a UTC value and a local value with the same
        /// ticks count as equal.
        /// </summary>
        private static bool AreSameDateTime(DateTime first, DateTime second) => first == second;
        #endregion
    }
}
