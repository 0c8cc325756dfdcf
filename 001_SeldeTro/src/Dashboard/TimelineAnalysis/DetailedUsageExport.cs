using System.Collections.Generic;

namespace SeldeTro.Dashboard.TimelineAnalysis
{
    /// <summary>One sorted table row — serialised into the JSON the template reads.</summary>
    public sealed class DetailedUsageRow
    {
        public string Name;
        public string Kind;        // "Application" or "Website"
        public string Category;
        public int    Seconds;
        public double SharePct;
    }

    /// <summary>Everything the template needs, pre-formatted by C#.</summary>
    public sealed class DetailedUsageReportModel
    {
        public string                 UserName = "";
        public string                 ModeLabel = "";   // Applications / Websites
        public string                 ViewLabel = "";   // Daily usage / ...
        public string                 RangeLabel = "";
        public string                 GeneratedLabel = "";

        public int    Slots;
        public string IntervalLabel = "";

        public int    TotalSeconds;
        public int    ProductiveSeconds;
        public int    UnproductiveSeconds;
        public int    NeutralSeconds;

        public bool   ShowKind;
        /// <summary>
        /// Unlike the label strings, this field has no initializer, so it is null until assigned.
        /// </summary>
        public string ChartBase64;      // sidebar pie image (PNG, base64)

        /// <summary>
        /// Starts as an empty list rather than null, so readers can iterate it without a null check
        /// when there are no rows.
        /// </summary>
        public List<DetailedUsageRow> Items = new List<DetailedUsageRow>();
    }
}
