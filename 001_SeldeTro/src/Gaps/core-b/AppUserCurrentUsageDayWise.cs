namespace SeldeTro.BusinessLogic
{
    // gap: needed by Utility/UtilityCl.cs (GetDayWiseCurrentUsageStats) and ucKidCompact.cs: whose
    // usage row, the day it counts for, and the seconds used.
    public partial class AppUserCurrentUsageDayWise
    {
    }
}
