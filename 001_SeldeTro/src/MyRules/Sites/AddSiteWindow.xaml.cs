/*
 * Runs a modal dialog that collects one site entry for an allow or block list, wording its labels
 * for the mode passed in. Each text edit is analysed at once to pick a default scope radio and
 * show a detection chip. It also restarts a debounce timer that, for YouTube-looking input,
 * resolves a channel asynchronously and may enable the channel checkbox. Programmatic radio
 * changes are fenced off from user choices by a suppress flag, so auto-selection stops only after
 * a real click. On submit, the checkbox takes priority over the radios, and the chosen values are
 * copied into the Result properties before DialogResult is set to true.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using SeldeTro.Localization;
using SeldeTro.Utility;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.MyRules.Sites
{
    public partial class AddSiteWindow : Window
    {
        private readonly SiteListMode _mode;
        /// <summary>
        /// Set by a user click on a scope radio; while true, OnInputChanged stops auto-selecting
        /// the domain or URL radio. It is cleared again when an edit unchecks the YouTube-channel
        /// checkbox.
        /// </summary>
        private bool _userOverrodeScope;
        /// <summary>
        /// Raised only while OnInputChanged sets a radio itself, so the resulting OnScopeChanged
        /// call returns early and does not count as a user choice.
        /// </summary>
        private bool _suppressOverride;

        /// <summary>
        /// Channel name from the latest successful lookup or synchronous detection, cleared on
        /// every edit. OnSubmitClicked prefers it over the analyser's YouTubeName.
        /// </summary>
        private string _lastDetectedChannel;
        /// <summary>
        /// The timer delays the network lookup until typing pauses, and the token source lets an
        /// in-flight lookup be marked stale when the input changes.
        /// </summary>
        private readonly DispatcherTimer _ytLookupDebounce;
        private CancellationTokenSource _ytLookupCts;

        public string ResultUrl { get; private set; }
        public bool ResultFullDomain { get; private set; }
        public bool ResultIncludeYoutubeChannel { get; private set; }
        public string ResultYoutubeChannelName { get; private set; }
        /// <summary>
        /// Mirrors ResultIncludeYoutubeChannel, so both names always report the same value.
        /// </summary>
        public bool ResultFullYoutubeChannel => ResultIncludeYoutubeChannel;

        public AddSiteWindow(SiteListMode mode)
        {
            _mode = mode;
            InitializeComponent();

            // Every caption below is picked by this one flag; any mode other than Block gets the
            // allow wording and the green submit button.
            bool isBlock = mode == SiteListMode.Block;

            Title = isBlock ? L.Get("Sites_AddWindow_Title_Block") : L.Get("Sites_AddWindow_Title_Allow");
            TitleText.Text = Title;
            SubtitleText.Text = isBlock ? L.Get("Sites_AddWindow_Subtitle_Block") : L.Get("Sites_AddWindow_Subtitle_Allow");
            ScopeHeader.Text = isBlock ? L.Get("Sites_ScopeHeader_Block") : L.Get("Sites_ScopeHeader_Allow");
            HintDomain.Text = isBlock ? L.Get("Sites_Hint_Domain_Block") : L.Get("Sites_Hint_Domain_Allow");
            HintUrl.Text = isBlock ? L.Get("Sites_Hint_Url_Block") : L.Get("Sites_Hint_Url_Allow");
            HintYoutube.Text = isBlock ? L.Get("Sites_Hint_Youtube_Block") : L.Get("Sites_Hint_Youtube_Allow");
            CbYoutubeChannel.Content = isBlock ? L.Get("Sites_YoutubeCheckbox_Block") : L.Get("Sites_YoutubeCheckbox_Allow");
            SubmitButton.Content = isBlock ? L.Get("Sites_Submit_Block") : L.Get("Sites_Submit_Allow");
            if (!isBlock) SubmitButton.Background = (System.Windows.Media.Brush)FindResource("StatusGreenBrush");

            // Each edit stops the timer and starts it again, so Tick fires only after 400 ms
            // without an edit. For example, keystrokes at 0, 200 and 500 ms trigger one lookup at
            // about 900 ms. Tick stops the timer first so it fires once per pause.
            _ytLookupDebounce = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(400) };
            _ytLookupDebounce.Tick += async (_, __) =>
            {
                _ytLookupDebounce.Stop();
                await RunYouTubeLookup();
            };

            Loaded += (_, __) => InputBox.Focus();
        }

        private void OnScopeChanged(object sender, RoutedEventArgs e)
        {
            if (_suppressOverride) return;
            // The three radios (domain / single URL / YouTube channel)
            // are mutually exclusive: any one being checked means the user has
            // clicked an explicit scope, so we stop auto-syncing it to the
            // pasted input.
            _userOverrodeScope = true;
        }

        private void OnInputChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            string text = (InputBox.Text ?? "").Trim();
            // Submit stays disabled for empty or whitespace-only input, because the text is
            // trimmed first.
            SubmitButton.IsEnabled = text.Length > 0;

            // Any edit invalidates the previously-resolved channel — the new
            // input might be a different URL entirely.
            _lastDetectedChannel = null;

            // Reset the YouTube-channel radio on every keystroke and
            // disable it until we know the new input is a detectable channel.
            // If the user had explicitly chosen the YouTube-channel scope,
            // go back to auto-syncing the scope to the input.
            bool wasYouTubeChannel = CbYoutubeChannel.IsChecked == true;
            CbYoutubeChannel.IsEnabled = false;
            CbYoutubeChannel.IsChecked = false;
            // Unchecking here does not count as a user choice, so scope auto-sync resumes.
            if (wasYouTubeChannel) _userOverrodeScope = false;

            // Cancelling marks any lookup still awaiting as stale, so RunYouTubeLookup drops its
            // result instead of overwriting the chip for the new text.
            try { _ytLookupCts?.Cancel(); } catch { }
            _ytLookupDebounce.Stop();

            if (text.Length == 0)
            {
                DetectionChip.Visibility = Visibility.Collapsed;
                return;
            }

            var detection = UrlAnalyzer.Analyze(text);

            if (!_userOverrodeScope)
            {
                // The flag is cleared in finally, so an exception while checking a radio cannot
                // leave later user clicks ignored.
                _suppressOverride = true;
                try
                {
                    if (detection.IsDomainOnly)
                        RbDomain.IsChecked = true;
                    else
                        RbUrl.IsChecked = true;
                }
                finally { _suppressOverride = false; }
            }

            // The channel checkbox is enabled straight from synchronous detection; the later
            // lookup can still enable it, or disable and uncheck it.
            if (detection.IsYouTubeChannel)
            {
                _lastDetectedChannel = detection.YouTubeName;
                CbYoutubeChannel.IsEnabled = true;
            }

            string chipText;
            if (detection.IsYouTubeChannel)
                chipText = L.Get("Sites_Detect_YoutubeChannel", detection.YouTubeName);
            else if (detection.IsYouTubeVideo)
                chipText = L.Get("Sites_Detect_YoutubeVideo");
            else if (detection.IsDomainOnly)
                chipText = L.Get("Sites_Detect_Domain", detection.CleanedDomain);
            else
                chipText = L.Get("Sites_Detect_SinglePage", detection.CleanedDomain);

            DetectionText.Text = chipText;
            DetectionChip.Visibility = Visibility.Visible;

            // Kick off the YouTube lookup debounce only if the URL plausibly
            // looks like one.
            if (UrlAnalyzer.LooksLikeYouTubeUrl(text))
                _ytLookupDebounce.Start();
        }

        private async Task RunYouTubeLookup()
        {
            string input = (InputBox.Text ?? "").Trim();
            if (!UrlAnalyzer.LooksLikeYouTubeUrl(input)) return;

            // Each lookup cancels the previous source and installs a fresh one, so only the newest
            // lookup's token stays uncancelled.
            try { _ytLookupCts?.Cancel(); } catch { }
            _ytLookupCts = new CancellationTokenSource();
            var token = _ytLookupCts.Token;

            string channelId = null;
            // A failed lookup is logged and treated like a null result, which falls through to the
            // no-channel branch. The token is not passed in, so cancellation is only checked after
            // the call returns.
            try { channelId = await UtilityCl.ExtractYoutubeChannelId(input); }
            catch (Exception ex) { staticClassApplication.logger?.Error("AddSiteWindow YT lookup failed: " + ex.Message); }

            if (token.IsCancellationRequested) return;
            // This also drops the result if the text changed while awaiting, even when no
            // cancellation reached this token.
            if (!string.Equals((InputBox.Text ?? "").Trim(), input, StringComparison.Ordinal)) return;

            if (!string.IsNullOrWhiteSpace(channelId))
            {
                _lastDetectedChannel = channelId;
                DetectionText.Text = L.Get("Sites_Detect_YoutubeChannelFound", channelId);
                DetectionChip.Visibility = Visibility.Visible;
                CbYoutubeChannel.IsEnabled = true;
            }
            else
            {
                // With no channel found, the checkbox is turned off again and the chip is rebuilt
                // from the plain analysis, using the short domain wording.
                _lastDetectedChannel = null;
                CbYoutubeChannel.IsEnabled = false;
                CbYoutubeChannel.IsChecked = false;

                var detection = UrlAnalyzer.Analyze(input);
                DetectionText.Text = detection.IsDomainOnly
                    ? L.Get("Sites_Detect_DomainShort", detection.CleanedDomain)
                    : L.Get("Sites_Detect_SinglePage", detection.CleanedDomain);
            }
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void OnSubmitClicked(object sender, RoutedEventArgs e)
        {
            string text = (InputBox.Text ?? "").Trim();
            if (text.Length == 0) return;

            var detection = UrlAnalyzer.Analyze(text);
            bool wantsYoutube = CbYoutubeChannel.IsChecked == true;

            // A checked channel box overrides whichever radio is selected. It needs a channel from
            // either the lookup or the analyser, otherwise a message is shown and the dialog stays
            // open.
            if (wantsYoutube)
            {
                if (string.IsNullOrWhiteSpace(_lastDetectedChannel) && !detection.IsYouTubeChannel)
                {
                    MessageBox.Show(this,
                        L.Get("Sites_ChannelNotDetected_Body"),
                        L.Get("Sites_ChannelNotDetected_Caption"),
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // Whenever the analyser gives no canonical or cleaned form, the trimmed raw text
                // is stored instead.
                ResultUrl = detection.CanonicalUrl ?? text;
                ResultFullDomain = false;
                ResultIncludeYoutubeChannel = true;
                // The name found by lookup wins; the analyser's YouTubeName is the fallback.
                ResultYoutubeChannelName = !string.IsNullOrWhiteSpace(_lastDetectedChannel)
                    ? _lastDetectedChannel
                    : detection.YouTubeName;
            }
            else if (RbDomain.IsChecked == true)
            {
                // Whole-domain scope stores the cleaned domain rather than the full URL.
                ResultUrl = detection.CleanedDomain ?? text;
                ResultFullDomain = true;
                ResultIncludeYoutubeChannel = false;
                ResultYoutubeChannelName = null;
            }
            else
            {
                ResultUrl = detection.CanonicalUrl ?? text;
                ResultFullDomain = false;
                ResultIncludeYoutubeChannel = false;
                ResultYoutubeChannelName = null;
            }

            DialogResult = true;
            Close();
        }
    }
}
