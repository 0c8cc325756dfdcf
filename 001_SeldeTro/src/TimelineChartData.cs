using System;
using System.Collections.Generic;

namespace SeldeTro
{
    /// <summary>
    /// What the timeline chart draws (TimelineChartSnapshot.cs): the categories (one series each)
    /// and the time intervals along the axis. An empty list on either side means nothing to draw.
    /// </summary>
    public sealed class TimelineChartData
    {
        public List<string> Categories { get; set; } = new List<string>();
        public List<DateTime> TimeIntervals { get; set; } = new List<DateTime>();
    }
}
