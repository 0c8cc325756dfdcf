namespace SeldeTro.BusinessLogic
{
    // RetentionCleanupService.cs prunes by this time column.
    public partial class AppTitleUsage { public DateTime DtTimestamp { get; set; } }
}
