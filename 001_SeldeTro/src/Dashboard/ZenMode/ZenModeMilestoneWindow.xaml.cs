/*
 * Shows a small notification window that fades in near the bottom-right corner of the primary
 * screen and closes itself after a few seconds. ShowMilestone builds and shows the window on the
 * thread of the first open Windows Forms form. The constructor only fills in the labels;
 * placement, the 300 ms fade-in and a 5-second timer all wait for ContentRendered. When the timer
 * ticks it stops itself, and a 250 ms fade-out then closes the window. Closing early also stops
 * the timer.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SeldeTro;
using SeldeTro.Localization;

namespace SeldeTro.Dashboard.ZenMode
{
    public partial class ZenModeMilestoneWindow : Window
    {
        private DispatcherTimer _closeTimer;

        /// <summary>
        /// Show a milestone notification on the thread of the first open form.
        /// Failures are logged and otherwise ignored.
        /// </summary>
        public static void ShowMilestone(string message, bool isCompletion = false)
        {
            try
            {
                var app = System.Windows.Forms.Application.OpenForms;
                // If no form is open, nothing is shown and nothing is logged.
                if (app.Count > 0)
                {
                    app[0].Invoke(() => new ZenModeMilestoneWindow(message, isCompletion).Show());
                }
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"ZenMilestone launch: {ex}");
            }
        }

        public ZenModeMilestoneWindow(string message, bool isCompletion)
        {
            InitializeComponent();
            MessageLabel.Text = message;

            // Other messages keep the title and icon that the window starts with.
            if (isCompletion)
            {
                TitleLabel.Text = L.Get("Zen_Complete");
                IconLabel.Text = "🎉";
            }

            ContentRendered += OnContentRendered;
        }

        private void OnContentRendered(object? sender, EventArgs e)
        {
            PositionBottomRight();
            FadeIn();

            _closeTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
            _closeTimer.Tick += (_, __) => { _closeTimer.Stop(); FadeOutAndClose(); };
            _closeTimer.Start();
        }

        private void PositionBottomRight()
        {
            // Forces a layout pass so ActualWidth and ActualHeight hold real values before they
            // are read.
            UpdateLayout();
            var screen = System.Windows.Forms.Screen.PrimaryScreen;
            if (screen == null) return;

            var dpi = System.Windows.Media.VisualTreeHelper.GetDpi(this);
            // The working area is in device pixels, so dividing by the DPI scale gives WPF units.
            // For example, a right edge of 2560 px at 150% scaling gives 1706.67.
            double right = screen.WorkingArea.Right / dpi.DpiScaleX;
            double bottom = screen.WorkingArea.Bottom / dpi.DpiScaleY;
            double w = ActualWidth > 0 ? ActualWidth : Width;
            // Falls back to a height of 150 when layout has not produced one. The window then sits
            // 12 units in from the right and bottom edges.
            double h = ActualHeight > 0 ? ActualHeight : 150;

            Left = right - w - 12;
            Top = bottom - h - 12;
        }

        private void FadeIn()
        {
            Opacity = 0;
            var anim = new DoubleAnimation { From = 0, To = 1, Duration = TimeSpan.FromMilliseconds(300) };
            BeginAnimation(OpacityProperty, anim);
        }

        private void FadeOutAndClose()
        {
            _closeTimer?.Stop();
            var anim = new DoubleAnimation { From = Opacity, To = 0, Duration = TimeSpan.FromMilliseconds(250) };
            // Any exception from Close is discarded inside the animation callback.
            anim.Completed += (_, __) => { try { Close(); } catch { } };
            BeginAnimation(OpacityProperty, anim);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            _closeTimer?.Stop();
            base.OnClosing(e);
        }
    }
}
