using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Notifications;

namespace SeldeTro.Dashboard.Notifications
{
    /// <summary>
    /// Distraction alert toast — shown when a blocked site/app is detected.
    /// Bottom-right animated toast.
    /// Extracts time details (used X of Y) from the message for clarity.
    /// </summary>
    public partial class DistractionToastWindow : Window
    {
        // Only one instance at a time globally
        private static DistractionToastWindow? _current;
        /// <summary>
        /// Guards _current and _warnCooldowns; callers reach these statics from threads other than
        /// the UI thread, so every read and write of either goes through this lock.
        /// </summary>
        private static readonly object _lock = new();

        // Cross-window cooldown so the SAME violation doesn't produce multiple
        // toasts. Several enforcement paths can decide a website/app is blocked
        // within the same few seconds — the single-instance guard above only
        // suppresses overlapping concurrent toasts. Keyed by blocked item, it
        // lets one toast through and suppresses repeats of the same item inside
        // the window.
        private static readonly Dictionary<string, DateTime> _warnCooldowns = new();
        /// <summary>
        /// Cooldown entries are never removed; an item counts as warned again once five minutes
        /// have passed since its last MarkWarned.
        /// </summary>
        private static readonly TimeSpan WarnCooldown = TimeSpan.FromMinutes(5);

        private DispatcherTimer? _closeTimer;
        private const int DisplaySeconds = 5;
        private DateTime _timerStartedAt;
        private double _remainingSeconds;
        private bool _isPaused;
        private double _countdownBarFullWidth;

        /// <summary>True while a distraction toast is currently displayed.</summary>
        public static bool IsShowing
        {
            // The answer can be stale by the time it is used; ShowDistraction repeats the check
            // under the lock on the UI thread.
            get { lock (_lock) return _current != null; }
        }

        /// <summary>
        /// True if a toast for this blocked item was shown within the cooldown
        /// window. <paramref name="blockedProcess"/> is the site/group/app name
        /// (e.g. "youtube.com", "YouTube", "GoogleCalendar") or the special
        /// "Downtime Block" / "Category Blocked:{name}" / "Category Limit
        /// Reached:{name}" / "App Limit Reached" values.
        /// </summary>
        public static bool IsOnWarnCooldown(string blockedProcess)
        {
            lock (_lock)
            {
                // Null or empty keys are never recorded, so they never count as cooling down.
                if (string.IsNullOrEmpty(blockedProcess)) return false;
                // Compared in UTC so a clock change for daylight saving cannot stretch or cut the
                // window.
                if (_warnCooldowns.TryGetValue(blockedProcess, out var last))
                    return (DateTime.UtcNow - last) < WarnCooldown;
                return false;
            }
        }

        /// <summary>
        /// Records that a toast for this blocked item was just shown, starting
        /// its cooldown.
        /// </summary>
        public static void MarkWarned(string blockedProcess)
        {
            lock (_lock)
            {
                if (!string.IsNullOrEmpty(blockedProcess))
                    _warnCooldowns[blockedProcess] = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Shows a single distraction toast unless one is already displayed.
        /// Always extracts used/limit info from reason and populates labels.
        /// </summary>
        public static void ShowDistraction(string reason, string blockedProcess)
        {
            lock (_lock)
            {
                // The first check is only a fast exit. It runs before marshalling and can race
                // with another caller, so it is repeated inside the Invoke.
                if (_current != null) return;
            }

            try
            {
                // The toast is created on the thread of the first open WinForms form, which is the
                // UI thread here. With no form open, nothing is shown and nothing is logged.
                if (System.Windows.Forms.Application.OpenForms.Count > 0)
                    System.Windows.Forms.Application.OpenForms[0].Invoke(() =>
                    {
                        lock (_lock)
                        {
                            // This is the check that counts. Invoke runs these lambdas one at a
                            // time on the UI thread, and the constructor sets _current there, so
                            // two toasts cannot both pass it.
                            if (_current != null) return;
                        }

                        new DistractionToastWindow(reason, blockedProcess).Show();
                    });
            }
            catch (Exception ex)
            {
                // Invoke can throw if the form is being disposed. A failed notice is logged, never
                // rethrown into the enforcement path.
                staticClassApplication.logger?.Error($"DistractionToast launch: {ex}");
            }
        }

        // ── Constructor ───────────────────────────────────────────────────────

        public DistractionToastWindow(string reason, string blockedProcess)
        {
            InitializeComponent();
            // _current is claimed before anything else can fail, so concurrent ShowDistraction
            // calls see a toast as present during construction. It is released only in OnClosing.
            lock (_lock) { _current = this; }

            // This is local time in 12-hour form, e.g. "03:07:45 PM".
            TimestampLabel.Text = DateTime.Now.ToString("hh:mm:ss tt");

            PopulateViolationDetails(reason, blockedProcess);

            // Suggested fix — only when we can give an accurate, concrete hint
            var fixHint = BusinessLogic.BlockHints.GetFixHint(blockedProcess, reason);
            if (!string.IsNullOrWhiteSpace(fixHint))
            {
                FixHintLabel.Text = fixHint;
                FixHintPanel.Visibility = Visibility.Visible;
            }

            // ZenMode keeps its own count, and each toast shown adds one to it. The count is not
            // taken from the rules-broken list.
            if (string.Equals(blockedProcess, "ZenMode", StringComparison.OrdinalIgnoreCase))
            {
                BusinessLogic.ZenModeService.IncrementDistractionCount();
                CountLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_DistractionsBlocked", BusinessLogic.ZenModeService.DistractionCount);
            }
            else
            {
                var rulesBrokenToday = GetTodayRulesBrokenCount();
                CountLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_RulesBrokenToday", rulesBrokenToday);
            }

            Loaded += OnLoaded;
            ContentRendered += OnContentRendered;
            MouseEnter += OnMouseEnter;
            MouseLeave += OnMouseLeave;
        }

        // ── Populate violation details ─────────────────────────────────────

        private void PopulateViolationDetails(string message, string blockedProcess)
        {
            // Null inputs become empty so every string test below can run without null checks.
            var proc = blockedProcess ?? "";
            var msg = message ?? "";

            // ── 1. Downtime Block (entire machine blocked) ────────────────
            if (proc == "Downtime Block")
            {
                TypeIcon.Text = "🛑";
                TypeLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Type_Downtime");
                BlockedItemLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Item_AllBlocked");
                ReasonLabel.Text = msg;
                return;
            }

            // ── 2. Category Blocked ───────────────────────────────────────
            if (proc.StartsWith("Category Blocked", StringComparison.OrdinalIgnoreCase))
            {
                TypeIcon.Text = "📂";
                TypeLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Type_CategoryBlocked");
                var catName = ExtractAfterColon(proc);   // e.g. "GoogleCalendar"
                BlockedItemLabel.Text = catName;
                ReasonLabel.Text = msg;
                return;
            }

            // ── 3. Category Limit Reached ─────────────────────────────────
            if (proc.StartsWith("Category Limit Reached", StringComparison.OrdinalIgnoreCase))
            {
                TypeIcon.Text = "⏱";
                TypeLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Type_CategoryLimit");
                var catName = ExtractAfterColon(proc);
                BlockedItemLabel.Text = catName;
                ReasonLabel.Text = msg;
                ExtractAndShowTime(msg);
                return;
            }

            // ── 3b. Website's assigned Product-Category blocked ───────────
            //
            // Recognises both the singular ("Website ProdCategory Blocked:")
            // and the plural ("All Website ProdCategory Blocked:") variants.
            if (proc.StartsWith("Website ProdCategory Blocked", StringComparison.OrdinalIgnoreCase)
                || proc.StartsWith("All Website ProdCategory Blocked", StringComparison.OrdinalIgnoreCase))
            {
                TypeIcon.Text = "🚫";
                TypeLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Type_WebsiteCategoryBlocked");
                var catName = ExtractAfterColon(proc);
                // If the key has no text after the colon, a generic label is shown instead of a
                // blank one.
                BlockedItemLabel.Text = string.IsNullOrWhiteSpace(catName) ? SeldeTro.Localization.L.Get("Toast_Distraction_Item_BlockedByCategory") : catName;
                ReasonLabel.Text = msg;
                return;
            }

            // ── 4. Web Domain Blocked ─────────────────────────────────────
            if (msg.Contains("Access is blocked for this domain", StringComparison.OrdinalIgnoreCase))
            {
                TypeIcon.Text = "🚫";
                TypeLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Type_WebsiteBlocked");
                BlockedItemLabel.Text = FormatName(proc);
                ReasonLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Reason_DomainBlocklist");
                return;
            }

            // ── 5. Web URL Blocked ────────────────────────────────────────
            if (msg.Contains("Access is blocked for this url", StringComparison.OrdinalIgnoreCase))
            {
                TypeIcon.Text = "🚫";
                TypeLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Type_UrlBlocked");
                BlockedItemLabel.Text = FormatName(proc);
                ReasonLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Reason_UrlBlocklist");
                return;
            }

            // ── 6. YouTube Channel Blocked ────────────────────────────────
            if (msg.Contains("Access is blocked for this Youtube Channel", StringComparison.OrdinalIgnoreCase))
            {
                TypeIcon.Text = "📺";
                TypeLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Type_YouTubeChannelBlocked");
                BlockedItemLabel.Text = FormatName(proc);
                ReasonLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Reason_ChannelBlocklist");
                return;
            }

            // ── 7. Sounds / Multimedia Active Time ────────────────────────
            if (proc == ProcessNames.SoundActiveTime.ToString())
            {
                TypeIcon.Text = "🔊";
                TypeLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Type_AudioVideoLimit");
                BlockedItemLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Item_MediaTimeExceeded");
                ReasonLabel.Text = msg;
                ExtractAndShowTime(msg);
                return;
            }

            // ── 8. Grouped Apps time limit ────────────────────────────────
            if (proc == ProcessNames.groupedapps.ToString())
            {
                TypeIcon.Text = "📦";
                TypeLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Type_GroupedAppsLimit");
                BlockedItemLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Item_CombinedUsageExceeded");
                ReasonLabel.Text = msg;
                ExtractAndShowTime(msg);
                return;
            }

            // ── 9. App Limit Reached ──────────────────────────────────────
            if (msg.StartsWith("App Limit Reached", StringComparison.OrdinalIgnoreCase))
            {
                TypeIcon.Text = "⏱";
                TypeLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Type_AppLimit");
                BlockedItemLabel.Text = FriendlyAppName(proc);
                ReasonLabel.Text = msg;
                ExtractAndShowTime(msg);
                return;
            }

            // ── 10. Generic "Limit Reached" ───────────────────────────────
            if (msg.StartsWith("Limit Reached", StringComparison.OrdinalIgnoreCase))
            {
                TypeIcon.Text = "⏱";
                TypeLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Type_TimeLimit");
                BlockedItemLabel.Text = FriendlyAppName(proc);
                ReasonLabel.Text = msg;
                ExtractAndShowTime(msg);
                return;
            }

            // ── 11. Generic fallback ──────────────────────────────────────
            TypeIcon.Text = "⛔";
            TypeLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Type_NotAllowed");
            BlockedItemLabel.Text = FormatName(proc);
            if (!string.IsNullOrWhiteSpace(msg))
                ReasonLabel.Text = msg;
            else
                ReasonLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_Reason_NotAllowed");
        }

        /// <summary>
        /// Regex to find "used X of Y" or "today used X of Y" in any normalised message.
        /// </summary>
        private static readonly Regex TimePattern =
            new(@"used\s+(.+?)\s+of\s+(.+?)(?:\s+for)?\s+today",
                RegexOptions.IgnoreCase);

        /// <summary>
        /// Pulls out used/limit time from the message and shows them in the TimeInfo panel.
        /// </summary>
        private void ExtractAndShowTime(string msg)
        {
            var m = TimePattern.Match(msg);
            // When nothing matches, the panel stays collapsed as declared in XAML.
            if (m.Success)
            {
                TimeInfoPanel.Visibility = Visibility.Visible;
                TimeInfoLabel.Text = SeldeTro.Localization.L.Get("Toast_Distraction_TimeUsed", m.Groups[1].Value, m.Groups[2].Value);
            }
        }

        /// <summary>
        /// Returns the part after the first ':' — e.g. "Category Blocked:GoogleCalendar" → "GoogleCalendar"
        /// </summary>
        private static string ExtractAfterColon(string text)
        {
            var idx = text.IndexOf(':');
            // With no colon, the whole text comes back unchanged, so the item label shows the raw
            // key, e.g. "Category Blocked".
            return idx >= 0 ? text[(idx + 1)..].Trim() : text;
        }

        /// <summary>
        /// Resolves an executable name to its display name, falling back to FormatName.
        /// </summary>
        private static string FriendlyAppName(string proc)
        {
            if (string.IsNullOrEmpty(proc)) return SeldeTro.Localization.L.Get("Toast_Distraction_Unknown");

            // Map known enum names
            if (Enum.TryParse<ProcessNames>(proc, true, out var pn))
            {
                return pn switch
                {
                    ProcessNames.youtube => "YouTube",
                    ProcessNames.youtubeshorts => "YouTube Shorts",
                    ProcessNames.instagram => "Instagram",
                    ProcessNames.facebook => "Facebook",
                    ProcessNames.snapchat => "Snapchat",
                    ProcessNames.reddit => "Reddit",
                    ProcessNames.pinterest => "Pinterest",
                    ProcessNames.netflix => "Netflix",
                    ProcessNames.tiktok => "TikTok",
                    ProcessNames.hotstar => "Hotstar",
                    ProcessNames.twitch => "Twitch",
                    ProcessNames.roblox => "Roblox",
                    ProcessNames.twitter => "X (Twitter)",
                    ProcessNames.linkedin => "LinkedIn",
                    ProcessNames.telegram => "Telegram",
                    ProcessNames.whatsappweb => "WhatsApp Web",
                    ProcessNames.PcOnTime => "Total PC Time",
                    ProcessNames.PcActiveTime => "Active PC Time",
                    ProcessNames.SoundActiveTime => "Audio / Video",
                    ProcessNames.WindowNotMaximized => "Window Not Maximized",
                    _ => FormatName(proc)
                };
            }

            // Look up custom / renamed app from the running apps cache
            var rApp = staticClassApplication.liRunApps?
                .FirstOrDefault(a => string.Equals(a.exename, proc, StringComparison.OrdinalIgnoreCase));
            // A custom name is used only when it holds text. A blank one falls through to the
            // formatted exe name.
            if (rApp != null && !string.IsNullOrWhiteSpace(rApp.customname))
                return rApp.customname;

            return FormatName(proc);
        }

        private static string FormatName(string name)
        {
            if (string.IsNullOrEmpty(name)) return SeldeTro.Localization.L.Get("Toast_Distraction_Unknown");
            // Anything with a dot is kept verbatim, because title-casing would change domains,
            // e.g. "YouTube.com".
            if (name.Contains('.')) return name; // domain / URL – show as-is
            // The name is lower-cased first so ToTitleCase recases everything, e.g. "NOTEPAD" →
            // "Notepad". ToTitleCase leaves all-caps words as they are.
            return System.Globalization.CultureInfo.CurrentCulture.TextInfo
                         .ToTitleCase(name.ToLower());
        }

        private int GetTodayRulesBrokenCount()
        {
            try
            {
                var userId = staticClassApplication.currentActiveUserId;
                var today = DateTime.Now.Date;
                // Counts entries for the current user stamped with today's local date, skipping
                // switch-off events. A missing list counts as 0.
                return (staticClassApplication.liRulesBrokens ?? new List<BusinessLogic.RulesBroken>())
                    .Count(r => r.UserId == userId && r.DtTimestamp.Date == today
                                && !BusinessLogic.RuleEventLog.IsSwitchOff(r.exename));
            }
            catch { return 0; }
        }

        // ── Window lifecycle ──────────────────────────────────────────────────

        private void OnLoaded(object sender, RoutedEventArgs e) { }

        private void OnContentRendered(object? sender, EventArgs e)
        {
            // SizeToContent="Height" can grow the window after first render, for example when text
            // wraps. Re-anchoring on every size change keeps it flush with the corner.
            SizeChanged += (_, __) => PositionBottomRight();
            PositionBottomRight();
            FadeIn();
            StartCountdown();
        }

        // ── Positioning ───────────────────────────────────────────────────────

        private void PositionBottomRight()
        {
            // Ensure ActualWidth / ActualHeight are current so the toast
            // lands flush at the bottom-right corner next to the taskbar.
            UpdateLayout();

            var screen = System.Windows.Forms.Screen.PrimaryScreen;
            if (screen == null) return; // Rare but possible on headless / RDP edge cases
            // WorkingArea is in device pixels while Left/Top are in DIPs. At 150% scaling, a right
            // edge of 2880px becomes 1920 DIPs.
            var dpi = System.Windows.Media.VisualTreeHelper.GetDpi(this);
            var screenRight = screen.WorkingArea.Right / dpi.DpiScaleX;
            var screenBottom = screen.WorkingArea.Bottom / dpi.DpiScaleY;

            double w = ActualWidth > 0 ? ActualWidth : Width;
            // Before layout completes, 200 is a rough guess. The SizeChanged handler corrects it
            // afterwards.
            double h = ActualHeight > 0 ? ActualHeight : 200;

            Left = screenRight - w - 12;  // 12px right margin
            Top  = screenBottom - h - 12;    // 12px bottom margin
        }

        // ── Animations ────────────────────────────────────────────────────────

        private void FadeIn()
        {
            Opacity = 0;
            var fade = new DoubleAnimation { From = 0, To = 1, Duration = TimeSpan.FromMilliseconds(250) };
            BeginAnimation(OpacityProperty, fade);
        }

        private void StartCountdown()
        {
            // If the bar has no width yet, it falls back to window width minus the 2×16 padding
            // plus a little extra, or to 300.
            _countdownBarFullWidth = CountdownBar.ActualWidth > 0
                ? CountdownBar.ActualWidth
                : (ActualWidth > 40 ? ActualWidth - 40 : 300);

            _remainingSeconds = DisplaySeconds;
            ResumeCountdown(_countdownBarFullWidth, DisplaySeconds);
        }

        private void ResumeCountdown(double fromWidth, double seconds)
        {
            // Force-remove any active width animation first so the bar snaps to
            // fromWidth immediately. Without this, calling BeginAnimation a second
            // time on a still-active animation creates a handoff period where the
            // bar could visually slip, causing the countdown to restart from the top.
            CountdownBar.BeginAnimation(FrameworkElement.WidthProperty, null);
            CountdownBar.Width = fromWidth;

            var anim = new DoubleAnimation
            {
                From = fromWidth,
                To = 0,
                Duration = TimeSpan.FromSeconds(seconds)
            };
            CountdownBar.BeginAnimation(FrameworkElement.WidthProperty, anim);

            _closeTimer?.Stop();
            _closeTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(seconds) };
            // The lambda reads the field, but it stops the same timer created here, because Stop()
            // runs before the field is replaced.
            _closeTimer.Tick += (_, __) => { _closeTimer.Stop(); FadeOutAndClose(); };
            _timerStartedAt = DateTime.UtcNow;
            _remainingSeconds = seconds;
            _isPaused = false;
            _closeTimer.Start();
        }

        private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (_isPaused) return;
            _isPaused = true;

            _closeTimer?.Stop();
            // Elapsed time is measured from the last resume, so repeated hovers each subtract only
            // their own stretch.
            var elapsed = (DateTime.UtcNow - _timerStartedAt).TotalSeconds;
            // At least half a second is left, so pointing at the toast just as it expires still
            // gives a short visible fade.
            _remainingSeconds = Math.Max(0.5, _remainingSeconds - elapsed);

            // Stop the countdown bar visually
            CountdownBar.BeginAnimation(FrameworkElement.WidthProperty, null);
        }

        private void OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!_isPaused) return;
            // With the animation cleared, the bar keeps the width it had at pause, and resuming
            // shrinks it from there over the remaining seconds.
            var currentWidth = CountdownBar.ActualWidth > 0 ? CountdownBar.ActualWidth : 0;
            ResumeCountdown(currentWidth, _remainingSeconds);
        }

        private void FadeOutAndClose()
        {
            _closeTimer?.Stop();
            // The fade starts from the current opacity, so closing during the fade-in does not
            // jump to full opacity first.
            var fade = new DoubleAnimation { From = Opacity, To = 0, Duration = TimeSpan.FromMilliseconds(220) };
            fade.Completed += (_, __) =>
            {
                // Wrap in try/catch: the toast could already be closed, and an
                // unhandled InvalidOperationException here would escape the
                // WPF animation Completed callback and kill the host Dispatcher.
                try { Close(); }
                catch { }
            };
            BeginAnimation(OpacityProperty, fade);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            _closeTimer?.Stop();
            // _current is released only if it still points at this instance, so a later toast is
            // never cleared by an older one.
            lock (_lock) { if (_current == this) _current = null; }
            base.OnClosing(e);
        }
    }
}
