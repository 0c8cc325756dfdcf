namespace SeldeTro.BusinessLogic
{
    // gap: needed by Utility/UtilityCl.cs (GetDayWiseCurrentUsageStats) and ucKidCompact.cs: whose
    // usage row and the seconds used (its day, DtTimestamp, stands in Gaps/core-a/RetentionColumns.cs).
    public partial class AppUserCurrentUsageDayWise
    {
        public int UserId { get; set; }
        public int DurationInSecUsage { get; set; }
    }
}
