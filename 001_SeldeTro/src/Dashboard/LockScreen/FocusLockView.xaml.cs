using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using UserControl = System.Windows.Controls.UserControl;

namespace SeldeTro.Dashboard.LockScreen
{
    /// <summary>
    /// Short-fuse, gentle screen lock view with two phases:
    ///
    ///   1) "Heads-up" phase: warns that the screen is about to lock so anything important can be
    ///      wrapped up first, with a countdown, a "Got it" button and a cheer-up quote.
    ///   2) "Locked" phase: counts down until the lock ends and offers an "unlock" button instead.
    ///
    /// The view only raises AcknowledgeRequested / UnlockRequested; the host decides what they do.
    /// </summary>
    public partial class FocusLockView : UserControl
    {
        public event EventHandler? AcknowledgeRequested;   // "Got it" during the heads-up phase
        public event EventHandler? UnlockRequested;        // the "unlock" button during the locked phase

        private DispatcherTimer? _timer;
        private bool _locked;
        private DateTime _headsUpUntilUtc;
        private DateTime _lockUntilUtc;   // end of the locked phase
        private int _lockMin = 20;

        public FocusLockView()
        {
            InitializeComponent();
            Loaded += (_, __) => StartTimer();
            // Stopping the timer on Unload ends the per-second ticks. A later Load builds a fresh
            // timer in StartTimer, and the old one is never restarted.
            Unloaded += (_, __) => { try { _timer?.Stop(); } catch { } };
        }

        /// <summary>Seed the phase state before embedding — heads-up first, or straight into the locked phase.</summary>
        public void Configure(bool startLocked, DateTime headsUpUntilUtc, DateTime lockUntilUtc, int lockMin)
        {
            _headsUpUntilUtc = headsUpUntilUtc;
            _lockUntilUtc = lockUntilUtc;
            // A lockMin of zero or less is clamped to 1, so the label never reads "Locked for 0
            // minutes". This value only feeds the label; the countdown runs off lockUntilUtc.
            _lockMin = Math.Max(1, lockMin);
            // Configure calls RenderMode at once, so the copy and buttons are right even before
            // Loaded starts the timer.
            RenderMode(startLocked);
        }

        private void RenderMode(bool locked)
        {
            _locked = locked;
            // Two flavours share this view: a 'Resting your eyes' break (FocusLockIsRestBreak)
            // vs a real lock. Pick the copy accordingly.
            bool isRest = false;
            // If reading the rest-break flag throws, isRest stays false and the view shows the
            // lock wording.
            try { isRest = staticClassApplication.FocusLockIsRestBreak; } catch { }
            if (locked)
            {
                Kicker.Text = isRest ? "SCREEN BREAK · RESTING" : "DISTRACTION LOCK · LOCKED";
                Heading.Text = isRest ? "Time to rest your eyes" : "Screen locked to refocus";
                Body.Text = isRest
                    ? "You've been at it a long stretch — stand up, stretch, look far away. Your screen will be back on its own."
                    : "Step away from the distractions for a bit — it'll unlock on its own.";
                LockForLabel.Text = (isRest ? "Resting for " : "Locked for ") + _lockMin.ToString() + (_lockMin == 1 ? " minute" : " minutes");
                CountdownSub.Text = isRest ? "BREAK ENDS IN" : "UNLOCKS IN";
                AwareBtn.Visibility = Visibility.Collapsed;
                UnlockBtn.Visibility = Visibility.Visible;
            }
            else
            {
                Kicker.Text = isRest ? "SCREEN BREAK" : "DISTRACTION LOCK";
                Heading.Text = isRest ? "Time for a screen break" : "Time to refocus";
                Body.Text = isRest
                    ? "You've been on the screen non-stop for a while. In a few minutes it'll rest so your eyes and focus can recharge — wrap up anything important now."
                    : "Most of the last hour went to distracting apps & sites. In a few minutes your screen will lock so you can reset — finish up anything important now.";
                LockForLabel.Text = isRest ? "Your break starts in" : "Your screen locks in";
                CountdownSub.Text = "";
                AwareBtn.Visibility = Visibility.Visible;
                UnlockBtn.Visibility = Visibility.Collapsed;
            }
            UpdateCountdown();
        }

        /// <summary>Show the cheer-up quote (empty/null keeps the default already in the XAML).</summary>
        public void SetQuote(string text, string author)
        {
            if (!string.IsNullOrWhiteSpace(text)) Quote.Text = text.StartsWith("“") ? text : "“" + text + "”";
            if (!string.IsNullOrWhiteSpace(author)) QuoteAuthor.Text = author.StartsWith("—") ? author : "— " + author;
        }

        private void StartTimer()
        {
            UpdateCountdown();
            _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            _timer.Tick += (_, __) =>
            {
                var now = DateTime.UtcNow;
                // The switch only goes one way: once locked, nothing here returns to heads-up. If
                // headsUpUntilUtc is already past, the first tick flips straight to locked.
                if (!_locked && now >= _headsUpUntilUtc) RenderMode(true);
                UpdateCountdown();
            };
            _timer.Start();
        }

        private void UpdateCountdown()
        {
            try
            {
                // Both deadlines are UTC and are compared with UtcNow, so a local clock or DST
                // change does not shift the countdown.
                var target = _locked ? _lockUntilUtc : _headsUpUntilUtc;
                var left = target - DateTime.UtcNow;
                // A past deadline is held at zero, so the display stops at 0:00 instead of going
                // negative. The view never closes itself at zero.
                if (left < TimeSpan.Zero) left = TimeSpan.Zero;
                // Minutes are the truncated total, so they can exceed 59, while seconds are the
                // 0–59 part. For example, 75.5 minutes shows as "75:30".
                int min = (int)left.TotalMinutes, sec = left.Seconds;
                // Seconds below 10 are padded by hand, so 3 min 7 s reads "3:07".
                CountdownText.Text = min.ToString() + ":" + (sec < 10 ? "0" : "") + sec.ToString();
            }
            catch { }
        }

        private void OnAwareClicked(object sender, RoutedEventArgs e) => AcknowledgeRequested?.Invoke(this, EventArgs.Empty);
        private void OnUnlockClicked(object sender, RoutedEventArgs e) => UnlockRequested?.Invoke(this, EventArgs.Empty);
    }
}
