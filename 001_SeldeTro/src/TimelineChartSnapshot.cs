/*
 * Bundles timeline chart data with the display flags a renderer reads, and builds such a bundle
 * from raw data with default flags.
 */
using Microsoft.EntityFrameworkCore;

namespace SeldeTro
{
    public sealed class TimelineChartSnapshot
    {
        public TimelineChartData Data { get; set; } = new();
        public bool ShowLegend { get; set; }
        public bool ShowDataLabels { get; set; }
        public bool ShowGrid { get; set; }
        public bool StackedView { get; set; }
        public bool ShowDomainOnly { get; set; }

        /// <summary>
        /// Both lists must be non-empty; a chart with categories but no time intervals, or the
        /// reverse, counts as having nothing to draw.
        /// </summary>
        public bool HasData => Data.Categories.Count > 0 && Data.TimeIntervals.Count > 0;

        /// <summary>
        /// Defaults turn data labels on and every other flag off; null data becomes an empty
        /// TimelineChartData, so Data is not null and HasData is false.
        /// </summary>
        public static TimelineChartSnapshot FromData(
            TimelineChartData data,
            bool showLegend = false,
            bool showDataLabels = true,
            bool showGrid = false,
            bool stackedView = false,
            bool showDomainOnly = false)
        {
            return new TimelineChartSnapshot
            {
                Data = data ?? new TimelineChartData(),
                ShowLegend = showLegend,
                ShowDataLabels = showDataLabels,
                ShowGrid = showGrid,
                StackedView = stackedView,
                ShowDomainOnly = showDomainOnly
            };
        }
    }
}
