namespace SeldeTro
{
    // Used by ucMyUsageTab.cs (TabStyle.Model); only the members named there.
    public enum MessageModel
    {
        Success,
        Info
    }
}

namespace SeldeTro.Models
{
    // Used by ucMyUsageTab.CombinedReport.cs (_dbManagerLazy); nothing calls a member of it.
    public interface IDatabaseManager
    {
    }
}

namespace SeldeTro.CacheDatabase
{
    // Used by ucMyUsageTab.CombinedReport.cs (_dbManagerLazy).
    public class DatabaseManager : SeldeTro.Models.IDatabaseManager
    {
    }
}
