using System;

namespace SeldeTro.BusinessLogic
{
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
}
