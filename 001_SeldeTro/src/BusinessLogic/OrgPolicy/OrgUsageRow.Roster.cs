using System;
using System.Globalization;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    // Used by Dashboard/Team/TeamReportBuilder.HrReport.cs (HR roster columns of the usage row)
    public partial class OrgUsageRow
    {
        public string? userEmail { get; set; }
        public string? adRole { get; set; }
        public string? department { get; set; }
        /// <summary>0-based satisfaction bucket (1-3, 4-6, 7-9, 10); null when not answered.</summary>
        public int? userSatisfaction { get; set; }
        public string? userComfortLevel { get; set; }

        public DateTime? FirstActivityLocal => ToLocal(firstActivityUtc);
        public DateTime? LastActivityLocal => ToLocal(lastActivityUtc);

        private static DateTime? ToLocal(string iso) => DateTime.TryParse(iso, CultureInfo.InvariantCulture,
            DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var d) ? d.ToLocalTime() : null;
    }
}
