// gap: needed by RetentionCleanupService.cs (the time columns it prunes by); BusinessLogic's entities
// belong to the business-logic part.
namespace SeldeTro.BusinessLogic
{
    public partial class AppTitleUsage { public DateTime DtTimestamp { get; set; } }
    public partial class RandomPics { public DateTime dtTs { get; set; } }
}
