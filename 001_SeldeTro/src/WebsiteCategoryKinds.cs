using System;
using System.Collections.Generic;
using System.Linq;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    // The kinds of website category ucWebsiteTab.cs tells apart by name prefix (flow, file side,
    // program): each lists the user's category names of its kind from the store.
    internal static class WebsiteCategoryNames
    {
        internal static List<string> OfUser(int? userId, string prefix)
        {
            using var db = new CustomDbContext();
            return db.WebsiteCategories.Where(c => userId == null || c.UserId == userId).Select(c => c.Category).ToList()
                .Where(c => c != null && (prefix == null || c.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)))
                .Distinct().OrderBy(c => c).ToList();
        }
    }

    public static class staticClassFlow
    {
        public const string InitialName = "Flow";
        /// <summary>The user's flow categories; the row's own first.</summary>
        public static List<string> GetItemListEntryUserFlow(int userId, string category)
        {
            var list = WebsiteCategoryNames.OfUser(userId, InitialName);
            if (list.Remove(category ?? "")) list.Insert(0, category);
            return list;
        }
    }

    public static class staticClassFileSide
    {
        public const string InitialName = "FileSide";
        public static List<string> GetItemListEntryUser() => WebsiteCategoryNames.OfUser(null, InitialName);
    }

    public static class staticClassProgram
    {
        public const string InitialName = "Program";
        public static List<string> GetItemListEntryUser(int userId) => WebsiteCategoryNames.OfUser(userId, InitialName);
    }

    public static class staticClassWebsiteCategory
    {
        public static List<string> GetNamesListUser(int userId) => WebsiteCategoryNames.OfUser(userId, null);
    }
}
