/*
 * A mutable record of settable properties with no constructor, behaviour or validation of its own,
 * so any consistency between its two groups of members rests on the code that fills it.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public class BlackList
    {

        public int BlackListId { get; set; }
        public string? BlackListName { get; set; }
        public int AppBroadcastTypeId { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public bool IsActive { get; set; }
        public bool IsDefault { get; set; }
        public string? Type { get; set; }
        public string? IdPathExcute { get; set; }
        // Members the program reads and writes on this table.
        public int Id { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// Declared non-nullable yet given no initializer, so this and the other plain string
        /// members below stay null until assigned.
        /// </summary>
        public string UrlAsTyped { get; set; }
        public string urlExcluded { get; set; }
        public string websiteUrl { get; set; }
        public bool fullDomainAllow { get; set; }
        public string youtubeChannelName { get; set; }
        public bool fullYoutubeChannelAllow { get; set; }
        public string LucifersKey { get; set; }
        public DateTime DtTimestamp { get; set; }
    }
}
