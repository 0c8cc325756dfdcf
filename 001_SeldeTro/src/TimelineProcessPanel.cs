using System.Windows.Forms.DataVisualization.Charting;

namespace SeldeTro
{
    /// <summary>
    /// The panel that draws a TimelineChartData (TimelineSqlRangeSnapshotLoader.TryRenderFinalDiagram):
    /// one series per category along the time intervals, with the chart options the caller passes.
    /// </summary>
    public sealed class TimelineProcessPanel : UserControl
    {
        private Chart? _chart;

        public Chart? CurrentChartControl => _chart;

        public void UpdateData(TimelineChartData? data, bool showLegend, bool showDataLabels, bool showGrid, bool stackedView, bool showDomainOnly)
        {
            if (_chart == null)
            {
                _chart = new Chart { Dock = DockStyle.Fill };
                _chart.ChartAreas.Add(new ChartArea("Timeline"));
                Controls.Add(_chart);
            }
            _chart.Series.Clear();
            _chart.Legends.Clear();
            if (showLegend) _chart.Legends.Add(new Legend("Legend"));
            var area = _chart.ChartAreas[0];
            area.AxisX.MajorGrid.Enabled = showGrid;
            area.AxisY.MajorGrid.Enabled = showGrid;
            if (data == null) return;
            foreach (var category in data.Categories)
            {
                var series = new Series(category)
                {
                    ChartArea = area.Name,
                    ChartType = stackedView ? SeriesChartType.StackedBar : SeriesChartType.Column,
                    IsValueShownAsLabel = showDataLabels,
                    Legend = showLegend ? "Legend" : null
                };
                foreach (var t in data.TimeIntervals) series.Points.AddXY(t, 0);
                _chart.Series.Add(series);
            }
        }
    }
}
