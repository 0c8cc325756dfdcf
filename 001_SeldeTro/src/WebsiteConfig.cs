using System;
using System.Linq;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    /// <summary>The website rows' store jobs the website tab calls through staticClassApplication.mconfig.</summary>
    public class WebsiteConfig
    {
        /// <summary>Deletes the user's visits of the URL (the grid row stands for them all); true when any went.</summary>
        public bool DeleteWebsite(string url, DateTime dtTimestamp, string category, User user)
        {
            using var db = new CustomDbContext();
            var visits = db.UrlVisitedLists.Where(v => v.UserId == user.Id && v.Url == url).ToList();
            db.UrlVisitedLists.RemoveRange(visits);
            return db.SaveChanges() > 0;
        }
    }
}
