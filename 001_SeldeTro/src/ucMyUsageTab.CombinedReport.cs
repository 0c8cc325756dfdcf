/*
 * Renders the activity timeline chart to a PNG and returns it as a Base64 string for reports. It
 * changes the view flags and date range for a while, loads the data and waits for the chart's
 * first paint or a timeout. The capture then rescales the axes, draws the chart at a fixed size
 * and puts the axes back. Callers wait through `_renderCompleteTcs`, which
 * `OnChartPainted_SignalCompletion` completes. That handler removes itself, so each wait has to
 * create a new source and attach the handler again before it triggers a redraw.
 */
using Microsoft.EntityFrameworkCore;
using Syncfusion.WinForms.DataGrid.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        /// <summary>
        /// Loads and captures the timeline for the given range. If the first capture is empty, it
        /// forces one repaint and tries again. The caller's flags and range are then put back and
        /// the previous view is reloaded. Exceptions are not caught here and reach the caller.
        /// </summary>
        public async Task<string> GenerateCombinedReportAsync(DateTime startDate, DateTime endDate)
        {
            string printingReportBase64 = "";

            try
            {
                bool oldTimeline = _isTimelineView;
                bool oldIp = _isIpTrackingView;
                DateTime oldStart = dtStart;
                DateTime oldEnd = dtEnd;

                _isTimelineView = true;
                _isIpTrackingView = false;

                dtStart = startDate;
                // Moves the end to the last second of its day, so the whole final day is included.
                // For example, an end value at 14:00 becomes 23:59:59 of that day.
                dtEnd = endDate.Date.AddDays(1).AddSeconds(-1);

                chartActivityTimeline.Visible = true;
                chartActivityTimeline.BringToFront();
                if (sfdgvIpTracking != null) sfdgvIpTracking.Visible = false;

                // The new source and handler are set up before the load. That way the paint caused
                // by the load completes this wait and not one left over from an earlier call.
                _renderCompleteTcs = new TaskCompletionSource<bool>();
                chartActivityTimeline.Paint += OnChartPainted_SignalCompletion;

                await LoadTimelineDataAsync();
                // `Task.WhenAny` does not throw when the 5-second delay wins. The code simply goes
                // on, whether or not the chart has painted.
                await Task.WhenAny(_renderCompleteTcs.Task, Task.Delay(5000));

                // Captures only when at least one series has points. Otherwise
                // `printingReportBase64` stays empty and the fallback below runs.
                if (chartActivityTimeline.Series.Count > 0 && chartActivityTimeline.Series.Any(s => s.Points.Count > 0))
                {
                    printingReportBase64 = CaptureChartAsBase64();
                }

                // Fallback: re-arms the signal, forces a repaint with `Invalidate` and waits up to
                // 3 seconds. It then captures without checking the points, so the result can still
                // be empty.
                if (string.IsNullOrEmpty(printingReportBase64))
                {
                    _renderCompleteTcs = new TaskCompletionSource<bool>();
                    chartActivityTimeline.Paint += OnChartPainted_SignalCompletion;
                    chartActivityTimeline.Invalidate();

                    await Task.WhenAny(_renderCompleteTcs.Task, Task.Delay(3000));

                    printingReportBase64 = CaptureChartAsBase64();
                }

                // Restores the caller's range and view flags before reloading, so the reload runs
                // against the old view. If the timeline was already showing, it is reloaded for the old range.
                dtStart = oldStart;
                dtEnd = oldEnd;
                _isTimelineView = oldTimeline;
                _isIpTrackingView = oldIp;

                // Reloads in this order: IP tracking first, then the summary chart if the timeline
                // was not showing, and otherwise the timeline.
                if (oldIp) {
                    await LoadIpTrackingDataAsync();
                }
                else if (!oldTimeline) {
                    ShowSummaryChart();
                }
                else {
                    await LoadTimelineDataAsync();
                }

                return printingReportBase64;
            }
            finally
            {
                // Detaches the handler in case a timeout ended a wait before any paint came.
                // Removing a handler that is not attached does nothing.
                chartActivityTimeline.Paint -= OnChartPainted_SignalCompletion;
            }
        }
        public event Action<bool> IsTrackingStatusChanged;
        public event Action SwitchRequested;

        public static Action<bool> StaticIsTrackingStatusChanged;

        /// <summary>
        /// Each lazy repository holds a single instance per process, shared by all instances of the
        /// control. It is created on first access.
        /// </summary>
        private static readonly Lazy<Models.IDatabaseManager> _dbManagerLazy =
            new Lazy<Models.IDatabaseManager>(() => new CacheDatabase.DatabaseManager());
        private Models.IDatabaseManager _dbManager => _dbManagerLazy.Value;

        private static readonly Lazy<KaizenModel.IInternetRepository> _internetRepoLazy =
            new Lazy<KaizenModel.IInternetRepository>(() => new KaizenModel.InternetRepository());
        private KaizenModel.IInternetRepository _internetRepo => _internetRepoLazy.Value;

        private static readonly Lazy<KaizenModel.IKeyStrokeRepository> _keyStrokeRepoLazy =
            new Lazy<KaizenModel.IKeyStrokeRepository>(() => new KaizenModel.KeyStrokeRepository());
        private KaizenModel.IKeyStrokeRepository _keyStrokeRepo => _keyStrokeRepoLazy.Value;

        /// <summary>
        /// `TrySetResult` ignores later calls. Unsubscribing here makes only the first paint after
        /// each attach count.
        /// </summary>
        private void OnChartPainted_SignalCompletion(object sender, PaintEventArgs e)
        {
            _renderCompleteTcs?.TrySetResult(true);
            chartActivityTimeline.Paint -= OnChartPainted_SignalCompletion;
        }

        private readonly Color themeGreen = Color.FromArgb(31, 79, 43);

        /// <summary>
        /// Star sizing spreads the columns over the grid width. Sorting, editing, resizing and
        /// selection are turned off. Sort descriptions are cleared again each time the grid loads.
        /// </summary>
        private void ConfigureInternetTableUI()
        {
            sfdgvIpTracking.ColumnSizer = ColumnSizer.Star;
            sfdgvIpTracking.AllowSorting = false;
            sfdgvIpTracking.AllowResizingColumns = false;
            sfdgvIpTracking.AllowEditing = false;
            sfdgvIpTracking.NavigationMode = NavigationMode.Cell;
            sfdgvIpTracking.SelectionMode = GridSelectionMode.None;
            sfdgvIpTracking.AllowResizingColumns = false;
            sfdgvIpTracking.AllowTriStateSorting = false;
            sfdgvIpTracking.GridLoaded += (s, e) =>
                            {
                                sfdgvIpTracking.SortColumnDescriptions.Clear();
                            };
        }
        /// <summary>
        /// Returns "" when no series has points, when no finite Y value exists, or when drawing
        /// throws. The chart's axis settings are changed only while the bitmap is drawn.
        /// </summary>
        public string CaptureChartAsBase64()
        {
            string chartImageBase64 = "";
            if (chartActivityTimeline != null && chartActivityTimeline.Series.Any(s => s.Points.Count > 0))
            {
                try
                {
                    var allValues = new List<double>();
                    var restores = new List<(Axis ax, double min, double max, double interval)>();

                    if (_isTimelineView)
                    {
                        // In timeline view only the first series whose name contains "Apps" sets
                        // the scale. Other series can go past the top of the axis.
                        var appSeries = chartActivityTimeline.Series.Cast<Series>().FirstOrDefault(s => s.Name.Contains("Apps"));
                        if (appSeries != null)
                        {
                            foreach (DataPoint point in appSeries.Points)
                            {
                                // `YValuesPerPoint` can be more than one for some chart types, so
                                // every Y value of a point is collected.
                                for (int i = 0; i < appSeries.YValuesPerPoint; i++) allValues.Add(point.YValues[i]);
                            }
                        }
                    }
                    else
                    {
                        var allSeries = chartActivityTimeline.Series.Cast<Series>().ToList();
                        if (allSeries.Any())
                        {
                            foreach (var series in allSeries)
                            {
                                foreach (DataPoint point in series.Points)
                                {
                                    for (int i = 0; i < series.YValuesPerPoint; i++) allValues.Add(point.YValues[i]);
                                }
                            }
                        }
                    }

                    if (allValues.Count > 0)
                    {
                        // NaN and infinite values are removed so that `Min` and `Max` give finite
                        // bounds.
                        var cleanValues = allValues.Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToList();
                        Axis primaryYAxis = chartActivityTimeline.ChartAreas[0].AxisY;

                        if (cleanValues.Count > 0)
                        {
                            double actualMax = cleanValues.Max();
                            double actualMin = cleanValues.Min();
                            double yMin = Math.Min(0, actualMin);
                            // The top gets at least 35% or 2 units of headroom, whichever is
                            // larger, and the bottom never goes above 0. For example, max 10 and
                            // min 2 give 0 to 13.5. Max 1 gives 0 to 3, which the check below
                            // widens to 0 to 5.
                            double yMax = Math.Max(actualMax * 1.35, actualMax + 2.0);

                            if (Math.Abs(yMax - yMin) < 1.0) { yMin = 0; yMax = 10; }
                            else if (Math.Abs(yMax - yMin) < 5) { yMin = 0; yMax = 5; }

                            // The original settings are recorded before any change, so the restore
                            // loop can put them back after the draw.
                            restores.Add((primaryYAxis, primaryYAxis.Minimum, primaryYAxis.Maximum, primaryYAxis.Interval));

                            primaryYAxis.Minimum = yMin;
                            primaryYAxis.Maximum = yMax;
                            // `AxisY2` is saved only when its `Maximum` is set explicitly.
                            // Afterwards it is set to automatic: NaN for the bounds and 0 for the
                            // interval.
                            if (!double.IsNaN(chartActivityTimeline.ChartAreas[0].AxisY2.Maximum))
                                restores.Add((chartActivityTimeline.ChartAreas[0].AxisY2, chartActivityTimeline.ChartAreas[0].AxisY2.Minimum, chartActivityTimeline.ChartAreas[0].AxisY2.Maximum, chartActivityTimeline.ChartAreas[0].AxisY2.Interval));

                            chartActivityTimeline.ChartAreas[0].AxisY2.Maximum = double.NaN;
                            chartActivityTimeline.ChartAreas[0].AxisY2.Minimum = double.NaN;
                            chartActivityTimeline.ChartAreas[0].AxisY2.Interval = 0;

                            if (_isTimelineView && primaryYAxis.Maximum > 20)
                            {
                                // Gives about five gridlines. For example, a maximum of 27 gives
                                // an interval of Ceiling(5.4) = 6.
                                primaryYAxis.Interval = Math.Ceiling(primaryYAxis.Maximum / 5);
                            }

                            // When the margin is visible, the X bounds are saved and then cleared
                            // to automatic for the capture.
                            if (chartActivityTimeline.ChartAreas[0].AxisX.IsMarginVisible)
                            {
                                restores.Add((chartActivityTimeline.ChartAreas[0].AxisX, chartActivityTimeline.ChartAreas[0].AxisX.Minimum, chartActivityTimeline.ChartAreas[0].AxisX.Maximum, chartActivityTimeline.ChartAreas[0].AxisX.Interval));
                                chartActivityTimeline.ChartAreas[0].AxisX.Minimum = double.NaN;
                                chartActivityTimeline.ChartAreas[0].AxisX.Maximum = double.NaN;
                            }

                            using (var ms = new MemoryStream())
                            {
                                // The image is always 1000×300 pixels, whatever size the control
                                // has on screen.
                                using (Bitmap bmp = new Bitmap(1000, 300))
                                {
                                    chartActivityTimeline.DrawToBitmap(bmp, new Rectangle(0, 0, 1000, 300));
                                    bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                    chartImageBase64 = Convert.ToBase64String(ms.ToArray());
                                }
                            }

                            // Restore UI State
                            foreach (var r in restores)
                            {
                                r.ax.Minimum = r.min;
                                r.ax.Maximum = r.max;
                                r.ax.Interval = r.interval;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures go only to the debug output. The method then returns whatever
                    // string was set before the error, usually "".
                    System.Diagnostics.Debug.WriteLine("[ucMyUsageTab] Direct chart capture failed: " + ex.Message);
                }
            }
            return chartImageBase64;
        }
        /// <summary>
        /// Loads the timeline, then shows the summary chart and captures it after its first paint
        /// or 3 seconds. The date range is left as it is, and the previous view is not reloaded
        /// afterwards. Any exception gives "".
        /// </summary>
        public async Task<string> PreparePrintingReportAsync()
        {
            if (chartActivityTimeline == null)
            {
                return "";
            }

            bool oldTimeline = _isTimelineView;
            bool oldIp = _isIpTrackingView;

            try
            {
                _isTimelineView = true;
                // The load is awaited. The wait below ends at the first paint or after 3
                // seconds.
                await LoadTimelineDataAsync();

                // The signal is armed only after the load, so the paint that counts is the one
                // that follows `ShowSummaryChart`.
                _renderCompleteTcs = new TaskCompletionSource<bool>();
                chartActivityTimeline.Paint += OnChartPainted_SignalCompletion;
                ShowSummaryChart();

                await Task.WhenAny(_renderCompleteTcs.Task, Task.Delay(3000));

                // The capture runs while `_isTimelineView` is still true, because the `finally`
                // restores the flags only afterwards. So the scale comes from the "Apps" series.
                return CaptureChartAsBase64();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("[ucMyUsageTab] Fast capture failed: " + ex.Message);
                return "";
            }
            finally
            {
                _isTimelineView = oldTimeline;
                _isIpTrackingView = oldIp;
                if (chartActivityTimeline != null)
                {
                    chartActivityTimeline.Paint -= OnChartPainted_SignalCompletion;
                }
            }
        }

    }
}
