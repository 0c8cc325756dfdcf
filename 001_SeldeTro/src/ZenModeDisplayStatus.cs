namespace SeldeTro
{
    /// <summary>Where a zen-mode break stands, as Main's limit checks read it (Main.GroupedAppsVariant.cs).</summary>
    public enum ZenModeDisplayStatus
    {
        Waiting,
        Locking
    }
}
