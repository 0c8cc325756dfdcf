// gap: needed by RetentionCleanupService.cs (the time columns it prunes by); BusinessLogic's entities
// belong to the business-logic part.
namespace SeldeTro.BusinessLogic
{
    public partial class AppUserCurrentUsageDayWiseFullDetails { public DateTime DtTimestamp { get; set; } }
    public partial class AppUserCurrentUsageDayWise { public DateTime DtTimestamp { get; set; } }
    public partial class CategoryDailyUsage { public DateTime DtTimestamp { get; set; } }
    public partial class DomainVisitedList { public DateTime DtTimestamp { get; set; } }
    public partial class UrlVisitedList { public DateTime DtTimestamp { get; set; } }
    public partial class RulesBroken { public DateTime DtTimestamp { get; set; } }
    public partial class AppTitleUsage { public DateTime DtTimestamp { get; set; } }
    public partial class ZenModeSession { public DateTime EndTime { get; set; } }
    public partial class IpTrackingLogs { public DateTime dtTs { get; set; } }
    public partial class RandomPics { public DateTime dtTs { get; set; } }
}
