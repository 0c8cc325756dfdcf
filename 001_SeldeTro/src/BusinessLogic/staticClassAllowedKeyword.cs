using System.Linq;

namespace SeldeTro.BusinessLogic
{
    public static class staticClassAllowedKeyword
    {
        /// <summary>Whether the user's category already includes the keyword (an active Include rule).</summary>
        public static bool ExistsIncludeEntryKeywords(int userId, string keyword, string category)
        {
            using var db = new CustomDbContext();
            return db.AllowedKeywords.Any(k => k.UserId == userId && k.Keyword == keyword && k.Category == category && k.Active && k.FlowAction == ActionMode.Include);
        }
    }
}
