namespace SeldeTro
{
    /// <summary>Where a zen-mode break stands, as Main's limit checks read it (Main.23.cs).</summary>
    public enum ZenModeDisplayStatus
    {
        Waiting,
        Locking
    }
}
