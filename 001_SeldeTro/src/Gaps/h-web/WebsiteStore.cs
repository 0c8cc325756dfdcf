using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;

namespace SeldeTro.BusinessLogic.DTO
{
    // gap: needed by ucWebsiteTab.cs: the row's category is the one the loader sets as
    // CategoryWebsite; CategoryId and Important are its WebsiteCategories row's.
    public partial class WebsiteViewModel
    {
        public string Category { get => CategoryWebsite; set => CategoryWebsite = value; }
        public int? CategoryId { get; set; }
        public bool? Important { get; set; }
    }
}

namespace SeldeTro.BusinessLogic
{
    // gap: needed by ucWebsiteTab.cs (mark important: the row found by Id, its Important flag).
    public partial class WebsiteCategory
    {
        public int Id { get; set; }
        public bool? Important { get; set; }
    }

    /// <summary>A keyword allowed for a category (ucWebsiteTab.cs "allow a keyword"); stored in
    /// AllowedKeywords while its authorization is asked.</summary>
    public class AllowedKeyword
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public DateTime DtTimestamp { get; set; }
        public string WebsiteName { get; set; }
        public string Keyword { get; set; }
        public string Category { get; set; }
        public bool Active { get; set; }
        public string UrlPath { get; set; }
        public AuthAction ActionAuthorization { get; set; }
        public bool AuthorizeReply { get; set; }
        public ActionMode FlowAction { get; set; }
    }

    public enum AuthAction { KEYRULE_ADD }
    public enum ActionMode { Include }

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

namespace SeldeTro
{
    // gap: needed by ucWebsiteTab.cs
    public partial class CustomDbContext
    {
        public DbSet<AllowedKeyword> AllowedKeywords { get; set; }
        // The website rows the filter query reads (keyless, read through FromSqlRaw only).
        public DbSet<WebsiteViewModel> WebsiteViewModels => Set<WebsiteViewModel>();
    }

    public static class DateTimeTicksExtensions
    {
        // gap: needed by ucWebsiteTab.cs (the filter query's date parameters).
        public static long ticks(this DateTime d) => d.Ticks;
    }

    // gap: needed by ucWebsiteTab.cs
    public static partial class staticClassApplication
    {
        public static WebsiteConfig mconfig = new WebsiteConfig();
        public static SeldeTro.BusinessLogic.Services.CachedWebsiteCategorizer categorizer = new SeldeTro.BusinessLogic.Services.CachedWebsiteCategorizer();
    }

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

namespace SeldeTro.Dashboard.Services
{
    /// <summary>The dashboard's categorizer (the website tab clears its cache the same way).</summary>
    public class NotifyWebsiteCategorizer : SeldeTro.BusinessLogic.Services.CachedWebsiteCategorizer { }
}
