namespace SeldeTro
{
    /// <summary>
    /// Another name the usage tab's pieces (ucMyUsageTab.ProfilePageVariant.cs and others) use for the one store;
    /// it opens CustomDbContext at the data path.
    /// </summary>
    public class ApplicationDbContext : CustomDbContext
    {
    }
}
