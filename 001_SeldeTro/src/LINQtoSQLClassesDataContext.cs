using System.Linq;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    /// <summary>
    /// The kid home's older name for the store (ucKidHome.LoadAndTabs.cs). The reads it makes go to
    /// CustomDbContext, the view grants to ViewGrantStore and the small settings to the settings
    /// file of the data folder.
    /// </summary>
    public static class LINQtoSQLClassesDataContext
    {
        /// <summary>The account that signed in; the kid home returns to it from a viewed kid.</summary>
        public static User fldstrLoggedInUserName;

        /// <summary>
        /// A staff viewer may read a kid when no grants are set up at all, or when the viewer's
        /// granted subjects hold the kid.
        /// </summary>
        public static bool IsStaffReadAllowed(int kidId, int viewerId)
        {
            if (!ViewGrantStore.HasAnyGrants()) return true;
            using var db = new CustomDbContext();
            var kid = db.Users.FirstOrDefault(u => u.Id == kidId);
            var viewer = db.Users.FirstOrDefault(u => u.Id == viewerId);
            if (kid == null || viewer == null) return false;
            return ViewGrantStore.GetSubjectsFor(viewer.SyncId).Contains(kid.SyncId);
        }

        public static string GetDBSettingValue(string key)
        {
            string value = "";
            return staticClassApplication.SettingsFile(key, "Get", ref value) == 0 ? value : "";
        }

        public static void UpdateDBSetting(string key, string value)
            => staticClassApplication.SettingsFile(key, "Set", value ?? "", true);
    }
}
