/*
 * Shows a toast saying whether activity tracking is running or paused, in green or amber, with a
 * detail line built from the logged-in user's schedule and the manual override state. Loaded fills
 * in the content. ContentRendered then anchors the window to the bottom-right of the primary
 * screen's working area, fades it in to 0.97 opacity, and starts an 8-second auto-close that
 * pauses on hover plus a 20-second hard close. Ticking "don't show today" saves the preference
 * through TrackingNotificationManager and exposes it through DontShowTodayChecked. It also shows a
 * confirmation and closes after 1.5 seconds.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media;
using SeldeTro.Localization;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Color = System.Windows.Media.Color;

namespace SeldeTro.Dashboard.Notifications
{
    public partial class TrackingToastWindow : Window
    {
        /// <summary>
        /// Set only when the box is ticked and never cleared, so the owner can still read it after
        /// the window closes.
        /// </summary>
        public bool DontShowTodayChecked { get; private set; } = false;

        private readonly bool _isTracking;
        private System.Windows.Threading.DispatcherTimer _autoCloseTimer;
        private System.Windows.Threading.DispatcherTimer _masterKillTimer;
        /// <summary>
        /// State of the pausable countdown: UTC start of the current run, seconds it had left then,
        /// and whether the mouse is over the window.
        /// </summary>
        private DateTime _autoCloseStartedAt;
        private double _autoCloseRemaining = 8.0;
        private bool _isPaused = false;

        /// <summary>
        /// Stores the tracking state and wires events; content is set in OnLoaded, and placement
        /// and timers start in OnContentRendered once a rendered size exists.
        /// </summary>
        public TrackingToastWindow(bool trackingActive)
        {
            InitializeComponent();
            _isTracking = trackingActive;

            Loaded += OnLoaded;
            ContentRendered += OnContentRendered;
            MouseEnter += OnMouseEnter;
            MouseLeave += OnMouseLeave;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            TimestampLabel.Text = DateTime.Now.ToString("hh:mm:ss tt");
            ConfigureContent();
        }

        private void OnContentRendered(object sender, EventArgs e)
        {
            // Re-anchors on every size change, e.g. when the detail line wraps onto more lines.
            SizeChanged += (_, __) => PositionBottomRight();
            PositionBottomRight();
            FadeIn();
            StartAutoCloseTimer();
            StartMasterKillTimer();
        }

        /// <summary>
        /// _isTracking picks the title, message, icon glyph and brushes; the brushes are frozen
        /// because they never change after creation, and the detail line is set last for both
        /// states.
        /// </summary>
        private void ConfigureContent()
        {
            if (_isTracking)
            {
                TitleLabel.Text = "🛡️  Kaizen Focus";
                MessageLabel.Text = L.Get("Toast_Tracking_Active");

                var greenFg = new SolidColorBrush(Color.FromArgb(255, 134, 239, 172));
                greenFg.Freeze();
                var greenBg = new SolidColorBrush(Color.FromArgb(255, 20, 83, 45));
                greenBg.Freeze();

                MessageLabel.Foreground = greenFg;
                IconText.Text = "✓";
                IconText.Foreground = greenFg;
                IconDisc.Background = greenBg;
            }
            else
            {
                TitleLabel.Text = "⚠️  Kaizen Focus";
                MessageLabel.Text = L.Get("Toast_Tracking_Paused");

                var amberFg = new SolidColorBrush(Color.FromArgb(255, 252, 211, 77));
                amberFg.Freeze();
                var amberBg = new SolidColorBrush(Color.FromArgb(255, 120, 53, 15));
                amberBg.Freeze();

                MessageLabel.Foreground = amberFg;
                IconText.Text = "⏸";
                IconText.Foreground = amberFg;
                IconDisc.Background = amberBg;
            }

            SubMessageLabel.Text = GetDetailedMessage();
        }

        /// <summary>
        /// Checks run in order and the first match wins. With no user, it gives a generic started
        /// or paused line. An always-on user without a manual override gets a short generic line.
        /// Otherwise a manual override takes precedence over any schedule detail.
        /// </summary>
        private string GetDetailedMessage()
        {
            var user = staticClassApplication.CurrentLoggedInUser;
            if (user == null)
            {
                return _isTracking
                    ? L.Get("Toast_Tracking_Detail_Started")
                    : L.Get("Toast_Tracking_Detail_PausedGeneric");
            }

            if (user.TrackingAlwaysOn && !staticClassApplication.ManualTrackingOverrideActive)
            {
                return _isTracking
                    ? L.Get("Toast_Tracking_Detail_ActiveGeneric")
                    : L.Get("Toast_Tracking_Detail_PausedShort");
            }

            DateTime now = DateTime.Now;

            if (_isTracking)
            {
                if (staticClassApplication.ManualTrackingOverrideActive)
                    return L.Get("Toast_Tracking_Detail_ManualResumed");
                if (user.TrackingEndTime.HasValue)
                {
                    // The end TimeSpan is added to today's midnight and formatted with an escaped
                    // colon, so an end time of 17:30 passes "05:30 PM" to WorkingUntil.
                    DateTime endToday = DateTime.Today.Add(user.TrackingEndTime.Value);
                    return L.Get("Toast_Tracking_Detail_WorkingUntil", endToday.ToString("hh\\:mm tt"));
                }
                return L.Get("Toast_Tracking_Detail_WorkingInProgress");
            }
            else
            {
                if (staticClassApplication.ManualTrackingOverrideActive)
                    return L.Get("Toast_Tracking_Detail_ManualPaused");
                // When paused, a day without tracking is reported with its weekday name before any
                // start time is considered; the resume time is built the same way as the end time
                // above.
                if (!user.IsTrackingActiveOnDay(now.DayOfWeek))
                    return L.Get("Toast_Tracking_Detail_NonWorkingDay", now.DayOfWeek);
                if (user.TrackingStartTime.HasValue)
                {
                    DateTime startToday = DateTime.Today.Add(user.TrackingStartTime.Value);
                    return L.Get("Toast_Tracking_Detail_OutsideResumesAt", startToday.ToString("hh\\:mm tt"));
                }
                return L.Get("Toast_Tracking_Detail_OutsidePaused");
            }
        }

        private void PositionBottomRight()
        {
            UpdateLayout();
            var screen = System.Windows.Forms.Screen.PrimaryScreen;
            if (screen == null) return;

            var dpi = VisualTreeHelper.GetDpi(this);
            double workRight = screen.WorkingArea.Right / dpi.DpiScaleX;
            double workBottom = screen.WorkingArea.Bottom / dpi.DpiScaleY;
            double width = ActualWidth > 0 ? ActualWidth : Width;
            double height = ActualHeight > 0 ? ActualHeight : 200;
            Left = workRight - width - 12;
            Top = workBottom - height - 12;
        }

        private void FadeIn()
        {
            Opacity = 0;
            // Stops at 0.97 rather than 1, leaving the toast slightly see-through.
            var anim = new DoubleAnimation { From = 0, To = 0.97, Duration = TimeSpan.FromMilliseconds(280) };
            BeginAnimation(OpacityProperty, anim);
        }

        private void FadeOutAndClose()
        {
            // Timers stop first so no Tick starts a second fade. The fade runs from the current
            // opacity, and Close exceptions are swallowed so the Completed handler cannot throw.
            StopTimers();
            var anim = new DoubleAnimation { From = Opacity, To = 0, Duration = TimeSpan.FromMilliseconds(220) };
            anim.Completed += (_, __) =>
            {
                try { Close(); } catch { }
            };
            BeginAnimation(OpacityProperty, anim);
        }

        private void StartAutoCloseTimer()
        {
            // Each call begins a fresh 8-second countdown.
            _autoCloseRemaining = 8.0;
            ResumeAutoCloseTimer();
        }

        private void ResumeAutoCloseTimer()
        {
            // Stops the old timer and swaps in a new one-shot timer for the seconds left,
            // recording the UTC start for the next hover.
            _autoCloseTimer?.Stop();
            _autoCloseTimer = new System.Windows.Threading.DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(_autoCloseRemaining)
            };
            _autoCloseTimer.Tick += (_, __) =>
            {
                _autoCloseTimer.Stop();
                FadeOutAndClose();
            };
            _autoCloseStartedAt = DateTime.UtcNow;
            _isPaused = false;
            _autoCloseTimer.Start();
        }

        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            // Entering 5 s into an 8 s countdown leaves 3 s; entering at 7.9 s leaves 0.1, which
            // is raised to the 0.5 s floor. The guard stops a repeated enter from subtracting
            // twice.
            if (_isPaused) return;
            _isPaused = true;
            _autoCloseTimer?.Stop();
            double elapsed = (DateTime.UtcNow - _autoCloseStartedAt).TotalSeconds;
            _autoCloseRemaining = Math.Max(0.5, _autoCloseRemaining - elapsed);
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            if (!_isPaused) return;
            ResumeAutoCloseTimer();
        }

        private void StartMasterKillTimer()
        {
            // Closes immediately, with no fade, 20 seconds after render, even while hovered.
            _masterKillTimer = new System.Windows.Threading.DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(20)
            };
            _masterKillTimer.Tick += (_, __) =>
            {
                _masterKillTimer.Stop();
                try { Close(); } catch { }
            };
            _masterKillTimer.Start();
        }

        private void StopTimers()
        {
            try { _autoCloseTimer?.Stop(); } catch { }
            try { _masterKillTimer?.Stop(); } catch { }
        }

        private void OnDragStart(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button down.
            if (e.ChangedButton == MouseButton.Left) DragMove();
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e) => FadeOutAndClose();

        private void OnDontShowChanged(object sender, RoutedEventArgs e)
        {
            // Acts only on ticking. Saving the preference for currentActiveUserId is best-effort:
            // any exception is swallowed, so the confirmation and close still happen. The local
            // one-shot timer keeps the confirmation visible for 1.5 s before fading, while the
            // auto-close and 20-second timers keep running.
            if (DontShowChk.IsChecked == true)
            {
                DontShowTodayChecked = true;
                try
                {
                    SeldeTro.UtilityFolder.SeldeTro.TrackingNotificationManager.SetDontShowTodayPreference(
                        staticClassApplication.currentActiveUserId, DateTime.Now);
                }
                catch { }

                SubMessageLabel.Text = L.Get("Toast_Tracking_GotIt");
                var greenFg = new SolidColorBrush(Color.FromArgb(255, 134, 239, 172));
                greenFg.Freeze();
                SubMessageLabel.Foreground = greenFg;

                var t = new System.Windows.Threading.DispatcherTimer
                {
                    Interval = TimeSpan.FromMilliseconds(1500)
                };
                t.Tick += (_, __) =>
                {
                    t.Stop();
                    FadeOutAndClose();
                };
                t.Start();
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Stops both timers for closes that bypass FadeOutAndClose, such as the 20-second
            // limit.
            StopTimers();
            base.OnClosing(e);
        }
    }
}
