/*
 * Holds one row of a site list, with stored fields filled in by the caller and display strings and
 * flags computed from them on each read. ShowKindBadge is the only property that goes through the
 * base class's Set; the others are plain auto-properties or getters.
 */
using System;
using SeldeTro.MyRules.Common;
using SeldeTro.Localization;

namespace SeldeTro.MyRules.Sites
{
    public sealed class SiteRowVm : ObservableObject
    {
        public int RecordId { get; set; }
        public SiteListMode Mode { get; set; }
        public string Url { get; set; }
        public bool FullDomain { get; set; }
        public bool FullYoutubeChannel { get; set; }
        public string YoutubeChannelName { get; set; }

        // Single-URL paste that the entry was created from. Surfaced via the
        // row's "Copy Original URL" context menu.
        public string UrlAsTyped { get; set; }

        // Inline "today's usage" chip.
        public int TodayUsageSeconds { get; set; }
        public bool HasTodayUsage => TodayUsageSeconds > 0;
        /// <summary>
        /// Independent of HasTodayUsage, so a non-channel row with zero usage still reports true
        /// here.
        /// </summary>
        public bool HasUsageChip => !FullYoutubeChannel;   // YouTube-channel entries skip the chip

        // Request-system metadata.
        public string Source { get; set; }
        public DateTime? ApprovedUtc { get; set; }
        public DateTime? ExpiresAt { get; set; }
        /// <summary>
        /// The source is matched against "request" ignoring case, so any other value, including
        /// null, hides the note.
        /// </summary>
        public bool HasApprovalNote => string.Equals(Source, "request", StringComparison.OrdinalIgnoreCase);
        public string ApprovalNote
        {
            get
            {
                if (!HasApprovalNote) return "";
                // ApprovedUtc is treated as UTC whatever its Kind, then shown in local time as
                // day, abbreviated month and four-digit year. A missing value falls back to the
                // current local time.
                string approved = (ApprovedUtc.HasValue
                    ? DateTime.SpecifyKind(ApprovedUtc.Value, DateTimeKind.Utc).ToLocalTime()
                    : DateTime.Now).ToString("d MMM yyyy");
                // ExpiresAt is formatted with the short time pattern without any time-zone
                // conversion; its presence selects the "today" wording over "always".
                return ExpiresAt.HasValue
                    ? L.Get("AR_Sites_Note_Today", approved, ExpiresAt.Value.ToString("t"))
                    : L.Get("AR_Sites_Note_Always", approved);
            }
        }

        /// <summary>
        /// A null, empty or whitespace-only typed value falls back to Url, and a null Url yields an
        /// empty string.
        /// </summary>
        public string OriginalUrl => string.IsNullOrWhiteSpace(UrlAsTyped) ? (Url ?? "") : UrlAsTyped;

        public string TypeIcon
        {
            get
            {
                if (FullYoutubeChannel) return "▶";
                // A channel entry shows the play icon whatever its mode; otherwise any mode other
                // than Block gets the check mark.
                return Mode != SiteListMode.Block ? "✓" : "✕";
            }
        }

        public bool IsAllow => Mode == SiteListMode.Allow;
        public bool IsBlock => Mode == SiteListMode.Block;

        public string DisplayName
        {
            get
            {
                // A channel entry with no name falls back to the Url.
                if (FullYoutubeChannel && !string.IsNullOrEmpty(YoutubeChannelName))
                    return YoutubeChannelName;
                return Url ?? "";
            }
        }

        public string ScopeBadge
        {
            get
            {
                if (FullYoutubeChannel) return L.Get("Sites_Scope_YoutubeChannel");
                return FullDomain ? L.Get("Sites_Scope_WholeDomain") : L.Get("Sites_Scope_JustUrl");
            }
        }

        // KindBadge is derived from Mode; ShowKindBadge is set by the caller.
        public string KindBadge => Mode != SiteListMode.Block
            ? L.Get("Sites_Kind_Allowed")
            : L.Get("Sites_Kind_Blocked");

        /// <summary>
        /// Changes go through the base class's Set, so bound views can pick them up.
        /// </summary>
        public bool ShowKindBadge
        {
            get => _showKindBadge;
            set => Set(ref _showKindBadge, value);
        }
        private bool _showKindBadge;

        public string TodayUsageText { get; set; } = "";
    }
}
