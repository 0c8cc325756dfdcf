/*
 * A mutable data record in two groups of properties, with no constructor or logic, so every value
 * is whatever the caller sets.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public class WhiteList
    {

        public int AppBroadcastTypeId { get; set; }
        public string? ApplicationPath { get; set; }
        public int ProjectId { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public bool IsActive { get; set; }
        public bool IsDefault { get; set; }
        public string? AppName { get; set; }
        public string? IdPathExcute { get; set; }
        /// <summary>
        /// This and the other DateTime? members can hold null, whereas LastUpdateDate and
        /// DtTimestamp cannot and default to DateTime.MinValue.
        /// </summary>
        public DateTime? CreatedDate { get; set; }
        public string? CreatedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public string? ModifiedBy { get; set; }
        public string? Type { get; set; }
        // Members the program reads and writes on this table.
        public int Id { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// Non-nullable strings from here down have no initializer, so they are null until assigned
        /// despite their declared type.
        /// </summary>
        public string UrlAsTyped { get; set; }
        public string urlExcluded { get; set; }
        public string WebsiteUrl { get; set; }
        public bool fullDomainAllow { get; set; }
        public string youtubeChannelName { get; set; }
        public bool fullYoutubeChannelAllow { get; set; }
        public string ChannelHandleUrl { get; set; }
        public string Source { get; set; }
        public string RequestId { get; set; }
        public DateTime? ApprovedUtc { get; set; }
        public DateTime? ExpiresAt { get; set; }
        public DateTime DtTimestamp { get; set; }
    }
}
