using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace SeldeTro.BusinessLogic.Services
{
    /// <summary>Website categories by domain (the key the website and domain grids read), with a cache
    /// of the rows it has read; a write goes to the store and the cache.</summary>
    public class CachedWebsiteCategorizer
    {
        private readonly System.Collections.Concurrent.ConcurrentDictionary<(int, string), WebsiteCategory> _cache = new();

        /// <summary>Sets the category of the URL's domain for the user (a new row or the existing one's).</summary>
        public bool AssignUrlToCategory(WebsiteCategory website)
        {
            string domain = SeldeTro.Utility.UtilityCl.ExtractDomainInfo(website.Url, false);
            using var db = new CustomDbContext();
            var row = db.WebsiteCategories.FirstOrDefault(c => c.UserId == website.UserId && c.Domain == domain);
            if (row == null)
            {
                website.Domain = domain;
                db.WebsiteCategories.Add(row = website);
            }
            else
            {
                row.Category = website.Category;
                row.Url = website.Url;
                row.Title = website.Title;
                row.DtTimestamp = website.DtTimestamp;
            }
            bool saved = db.SaveChanges() > 0;
            _cache[(row.UserId, domain)] = row;
            return saved;
        }

        public WebsiteCategory Get(int userId, string domain)
        {
            if (_cache.TryGetValue((userId, domain), out var row)) return row;
            using var db = new CustomDbContext();
            row = db.WebsiteCategories.AsNoTracking().FirstOrDefault(c => c.UserId == userId && c.Domain == domain);
            if (row != null) _cache[(userId, domain)] = row;
            return row;
        }

        public void InvalidateCache() => _cache.Clear();
    }
}
