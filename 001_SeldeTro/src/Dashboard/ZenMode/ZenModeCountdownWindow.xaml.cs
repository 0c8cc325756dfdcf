/*
 * Shows a small countdown in the bottom-right corner that starts a Zen session when it reaches
 * zero. On first render it places the window, fades it in and starts a one-second timer. Each tick
 * updates the number and the focus-target text, and halfway through it switches the header and
 * hint. At zero it stops the timer, starts the session through ZenModeService, raises ZenStarted
 * and closes. Closing the window earlier stops the timer, so no session is started.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro.Dashboard.ZenMode
{
    public partial class ZenModeCountdownWindow : Window
    {
        private readonly int _durationMinutes;
        private readonly System.Collections.Generic.List<ZenAllowedItem> _preSelectedItems;
        private readonly string _setName;
        private System.Windows.Threading.DispatcherTimer _timer;
        /// <summary>
        /// Ticks left; starting at 10 makes the session begin about ten seconds after the first
        /// render.
        /// </summary>
        private int _count = 10;

        /// <summary>
        /// Raised after the service call, just before the window closes.
        /// </summary>
        public event Action ZenStarted;

        public ZenModeCountdownWindow(int durationMinutes, System.Collections.Generic.List<ZenAllowedItem> preSelectedItems = null, string setName = null)
        {
            InitializeComponent();
            _durationMinutes = durationMinutes;
            _preSelectedItems = preSelectedItems;
            _setName = setName;
            // ContentRendered is used so the layout exists before the window is placed and the
            // countdown begins.
            ContentRendered += OnContentRendered;
        }

        private void OnContentRendered(object sender, EventArgs e)
        {
            PositionBottomRight();
            FadeIn();
            StartCountdown();
        }

        private void StartCountdown()
        {
            CountdownLabel.Text = _count.ToString();
            UpdateFocusTarget();
            _timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            _timer.Tick += (_, __) =>
            {
                // With the count at 10 shown first, ticks show 9 down to 1, and the tenth tick
                // reaches 0 and falls through to start the session.
                _count--;
                if (_count > 0)
                {
                    CountdownLabel.Text = _count.ToString();
                    UpdateFocusTarget();
                    // Fires once, on the tick that shows 5.
                    if (_count == 5)
                    {
                        HeaderLabel.Text = L.Get("Zen_AlmostThere");
                        HintLabel.Text = L.Get("Zen_GetReady");
                    }
                    return;
                }

                _timer.Stop();

                // An empty list is treated like null and starts a plain timed session.
                if (_preSelectedItems != null && _preSelectedItems.Count > 0)
                    ZenModeService.StartWithItems(_durationMinutes, _preSelectedItems, _setName);
                else
                    ZenModeService.Start(_durationMinutes);

                ZenStarted?.Invoke();
                try { Close(); } catch { }
            };
            _timer.Start();
        }

        /// <summary>
        /// Picks the label text in this order: the count of pre-selected items, then the active
        /// URL's host, then the active exe, else blank. It runs on every tick, so switching apps
        /// during the countdown changes the label.
        /// </summary>
        private void UpdateFocusTarget()
        {
            // Multi-select path: the items were picked up-front, so a single
            // header with their count is enough.
            if (_preSelectedItems != null && _preSelectedItems.Count > 0)
            {
                FocusTargetLabel.Text = L.Get("Zen_LockingOnMulti", _preSelectedItems.Count);
                return;
            }

            // Use the currently-active app/site as the focus target.
            string url = staticClassApplication.currentActiveUrl;
            string exe = staticClassApplication.currentActiveExe;

            if (!string.IsNullOrWhiteSpace(url))
            {
                // currentActiveUrl may not be a full URL yet; try to pull the
                // host out and fall back to the raw text if it doesn't parse.
                try
                {
                    string toParse = url;
                    if (!url.Contains("://")) toParse = "https://" + url; // Host parser needs a scheme
                    var uri = new Uri(toParse);
                    FocusTargetLabel.Text = L.Get("Zen_LockingOn", uri.Host);
                }
                catch
                {
                    FocusTargetLabel.Text = L.Get("Zen_LockingOn", url);
                }
            }
            else if (!string.IsNullOrWhiteSpace(exe))
            {
                FocusTargetLabel.Text = L.Get("Zen_LockingOn", exe);
            }
            else
            {
                FocusTargetLabel.Text = "";
            }
        }

        private void PositionBottomRight()
        {
            // Forces a layout pass so ActualWidth and ActualHeight hold measured values.
            UpdateLayout();

            var screen = Screen.PrimaryScreen;
            if (screen == null) return;
            var workingArea = screen.WorkingArea;
            var dpi = VisualTreeHelper.GetDpi(this);

            // WorkingArea is in device pixels, and dividing by the DPI scale converts it to WPF
            // units. For example, Right 2560 at scale 1.5 gives about 1706.7. The primary screen
            // is used wherever the window is.
            double workingRight = workingArea.Right / dpi.DpiScaleX;
            double workingBottom = workingArea.Bottom / dpi.DpiScaleY;
            double windowWidth = ActualWidth > 0 ? ActualWidth : Width;
            // Falls back to 200 when the height hasn't been measured yet.
            double windowHeight = ActualHeight > 0 ? ActualHeight : 200;

            // Leaves a 12-unit gap from the right and bottom edges of the working area.
            Left = workingRight - windowWidth - 12;
            Top = workingBottom - windowHeight - 12;
        }

        private void FadeIn()
        {
            // Opacity starts at 0 so the window doesn't flash fully visible before the animation
            // runs.
            Opacity = 0;
            var anim = new System.Windows.Media.Animation.DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(250));
            BeginAnimation(OpacityProperty, anim);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Stopping here means a close before zero never reaches the ZenModeService call.
            _timer?.Stop();
            base.OnClosing(e);
        }
    }
}
