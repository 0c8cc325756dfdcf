using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SeldeTro.Localization;
using SeldeTro.Utility;

namespace SeldeTro
{
    /// <summary>
    /// "Add new site" dialog. Lets the user paste the target and pick the
    /// scope (Domain / URL / YouTube).
    ///
    /// YouTube is first-class: this dialog detects whether the input is a
    /// YouTube URL and switches the default scope accordingly. The channel
    /// is resolved in the background so the caller can store it cleanly.
    /// </summary>
    public partial class FrmAddSiteDialog : Form
    {
        // Input state used by caller after ShowDialog == OK
        public string ResultUrl { get; private set; }
        public bool ResultFullDomain { get; private set; }              // whole site vs single page
        public bool ResultFullYoutubeChannel { get; private set; }      // whole channel vs single video
        public string ResultYoutubeChannelName { get; private set; }    // resolved channel display name

        private readonly SiteListMode _mode;
        private TextBox _input = null!;
        private Label _detectionLabel = null!;
        private RadioButton _rbDomain = null!;
        private RadioButton _rbUrl = null!;
        private RadioButton _rbYoutube = null!;
        private Label _hintDomain = null!;
        private Label _hintUrl = null!;
        private Label _hintYoutube = null!;
        private Button _btnCancel = null!;
        private Button _btnSubmit = null!;
        private Label _titleLabel = null!;
        private Label _subtitle = null!;
        private Label _inputLabel = null!;
        private Label _scopeLabel = null!;
        private ToolTip _tip = null!;

        /// <summary>
        /// Set once the user picks a scope by hand, so detection does not overwrite the user's
        /// choice.
        /// </summary>
        private bool _userOverrodeScope;
        /// <summary>
        /// Raised while code changes the radio buttons, so those changes are not counted as the
        /// user overriding the scope.
        /// </summary>
        private bool _suppressOverride;
        /// <summary>
        /// Delays the YouTube lookup until typing pauses, which avoids one lookup per keystroke.
        /// </summary>
        private System.Windows.Forms.Timer _ytLookupDebounce = null!;
        /// <summary>
        /// Holds the pending YouTube lookup so a newer one can cancel it; null while none is
        /// pending.
        /// </summary>
        private CancellationTokenSource? _ytLookupCts;
        private string? _lastDetectedChannel;

        // ── Colors ──
        private static readonly Color BrandPurple;
        private static readonly Color RedAccent;
        private static readonly Color GreenAccent;
        private static readonly Color SubtleText;
        private static readonly Color BorderGray;
        private static readonly Color DetectBg;
        private static readonly Color DetectFg;

        /// <summary>
        /// This is an async void timer handler, so an exception thrown by the lookup is not caught
        /// here.
        /// </summary>
        private async void OnYtLookupDebounceTick(object? sender, EventArgs e)
        {
            // Stopping first makes each pause of typing fire at most one lookup; without it the
            // timer would keep ticking and start repeated lookups.
            _ytLookupDebounce.Stop();
            await RunYouTubeLookup();
        }

        // ── Small helpers ─────────────────────────────────────────────

        /// <summary>
        /// Minimal result of parsing a pasted URL / domain / ID.
        /// Produced by AnalyzePastedUrl().
        /// </summary>
        private class Detection
        {
            public string CanonicalUrl = "";
            public string? YouTubeName;
            public string CleanedDomain = "";
            /// <summary>
            /// True when the input names a bare domain, not a specific page.
            /// </summary>
            public bool IsDomainOnly;
            public bool IsYouTubeChannel;
            public bool IsYouTubeVideo;
        }
    }
}
