/*
 * Shows a toast for a just-saved screenshot near the bottom-right of the primary screen's working
 * area, with a thumbnail, a time stamp and a delete button limited by the user's permission and
 * daily quota. Loaded fills in the content. ContentRendered then positions the window, fades it in
 * and starts two timers: a 10-second auto-close that pauses while the mouse is over the window,
 * and a 20-second timer that closes it regardless. Every close path stops both timers, either in
 * FadeOutAndClose or in OnClosing. Two static fields, shared by all toasts in the process, hold a
 * per-user "don't show" choice that ShouldShowNotification reads.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using SeldeTro.Localization;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.Dashboard.Notifications
{
    public partial class ScreenshotToastWindow : Window
    {
        /// <summary>
        /// Returns false when no user is logged in, or when the current user is the one who ticked
        /// "don't show". If a different user had ticked it, both flags are cleared and the toast is
        /// allowed. Example: user 7 ticks it and gets false; user 9 then logs in and gets true,
        /// which clears the flags, so user 7 would also get true afterwards. The flags carry no
        /// date; they hold until ResetNotificationSettings runs or another user is seen.
        /// </summary>
        public static bool ShouldShowNotification()
        {
            var user = staticClassApplication.CurrentLoggedInUser;
            if (user == null) return false;

            string currentUserId = user.Id.ToString();
            if (_disabledForToday && _disabledForUser == currentUserId) return false;
            if (_disabledForUser != null && _disabledForUser != currentUserId)
                ResetNotificationSettings();
            return true;
        }

        public static void ResetNotificationSettings()
        {
            _disabledForToday = false;
            _disabledForUser = null;
        }

        /// <summary>
        /// Process-wide opt-out state written by OnDontShowChanged; _disabledForUser holds the user
        /// id as a string, and null means nobody has opted out.
        /// </summary>
        private static bool _disabledForToday = false;
        private static string _disabledForUser = null;

        private readonly string _fullPath;
        private readonly string _smallPath;
        private System.Windows.Threading.DispatcherTimer _autoCloseTimer;
        private System.Windows.Threading.DispatcherTimer _masterKillTimer;
        /// <summary>
        /// _autoCloseStartedAt is the UTC moment the current countdown run began,
        /// _autoCloseRemaining the seconds it had left at that point, and _isPaused whether the
        /// mouse is over the window.
        /// </summary>
        private DateTime _autoCloseStartedAt;
        private double _autoCloseRemaining = 10.0;
        private bool _isPaused = false;

        /// <summary>
        /// Only stores the paths and wires events; content is filled in OnLoaded, and placement and
        /// timers start in OnContentRendered once the window has a rendered size.
        /// </summary>
        public ScreenshotToastWindow(string imagePath, string thumbnailPath)
        {
            InitializeComponent();
            _fullPath = imagePath;
            _smallPath = thumbnailPath;

            Loaded += OnLoaded;
            ContentRendered += OnContentRendered;
            MouseEnter += OnMouseEnter;
            MouseLeave += OnMouseLeave;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // 12-hour clock with AM/PM designator, taken when the window loads rather than read
            // from the screenshot file.
            TimestampLabel.Text = DateTime.Now.ToString("hh:mm:ss tt");
            LoadThumbnail();
            ConfigureDeleteButton();
        }

        private void OnContentRendered(object sender, EventArgs e)
        {
            // Re-anchors on every size change so the toast stays 12 units from the corner if its
            // content grows or shrinks.
            SizeChanged += (_, __) => PositionBottomRight();
            PositionBottomRight();
            FadeIn();
            StartAutoCloseTimer();
            StartMasterKillTimer();
        }

        /// <summary>
        /// Prefers the thumbnail, falls back to the full image, and leaves the image empty if
        /// neither file exists; also called again after a delete so the replaced file is shown.
        /// </summary>
        private void LoadThumbnail()
        {
            try
            {
                string source = File.Exists(_smallPath) ? _smallPath
                              : File.Exists(_fullPath) ? _fullPath
                              : null;
                if (source == null) return;

                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = new Uri(source, UriKind.Absolute);
                // OnLoad reads the whole file during EndInit and then releases it, so the file
                // stays free for the delete action to replace; decoding at 320 pixels wide keeps
                // memory small while the height follows the aspect ratio, and Freeze makes the
                // bitmap immutable.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.DecodePixelWidth = 320;
                bitmap.EndInit();
                bitmap.Freeze();
                ThumbnailImage.Source = bitmap;
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error("Toast thumbnail load: " + ex.Message);
                // On a load failure only the title changes to the plain saved text; the error
                // itself is just logged.
                TitleLabel.Text = L.Get("Toast_Screenshot_Saved");
            }
        }

        private void OnThumbnailClick(object sender, MouseButtonEventArgs e)
        {
            // Only a double click opens the image; single clicks return unhandled and keep
            // routing.
            if (e.ClickCount < 2) return;
            e.Handled = true;
            try
            {
                // If the full image is missing, the thumbnail name is derived from it, e.g.
                // shots\Screenshot.png becomes shots\SmallScreenshot.png; a null path becomes
                // empty and is skipped by the check below.
                string path = File.Exists(_fullPath) ? _fullPath
                    : (_fullPath ?? "").Replace("Screenshot.png", "SmallScreenshot.png")
                                        .Replace("Screenshot.jpg", "SmallScreenshot.jpg");
                // UseShellExecute opens the file with its associated viewer instead of starting it
                // as a program.
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    System.Diagnostics.Process.Start(
                        new System.Diagnostics.ProcessStartInfo(path) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Warn("Toast open screenshot: " + ex.Message);
            }
        }

        /// <summary>
        /// ScreenshotDeleteAllowed must be exactly true, so null counts as not allowed. With max 3:
        /// remaining 0 and used 3 gives DeletedOfDay with 3 and 3 on a disabled button; remaining 1
        /// gives the last-delete text; remaining 2 gives DeleteLeft with 2.
        /// </summary>
        private void ConfigureDeleteButton()
        {
            var user = staticClassApplication.CurrentLoggedInUser;
            if (user == null) { DeleteButton.IsEnabled = false; return; }

            bool allowed = user.ScreenshotDeleteAllowed == true;
            int remaining = staticClassApplication.GetScreenshotDeletesRemaining(user.Id);
            int used = staticClassApplication.GetScreenshotDeleteCountToday(user.Id);
            int max = user.MaxScreenshotDeletesPerDay;

            if (!allowed || remaining <= 0)
            {
                DeleteButton.Content = !allowed
                    ? L.Get("Toast_Screenshot_DeleteNotAllowed")
                    : L.Get("Toast_Screenshot_DeletedOfDay", used, max);
                DeleteButton.IsEnabled = false;
                return;
            }

            if (remaining == 1)
                DeleteButton.Content = L.Get("Toast_Screenshot_DeleteLast");
            else
                DeleteButton.Content = L.Get("Toast_Screenshot_DeleteLeft", remaining);
        }

        private void PositionBottomRight()
        {
            // UpdateLayout makes ActualWidth and ActualHeight current first. WorkingArea is in
            // device pixels, so it is divided by the DPI scale to get the units Left and Top use.
            // At 150%, a 1920-wide work area gives 1280, and a 360-wide toast lands at Left 1280 -
            // 360 - 12 = 908. Before a size is known, Width and a height of 200 are used instead.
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
            // Opacity is zeroed before animating so the window never shows at full opacity first.
            Opacity = 0;
            var anim = new DoubleAnimation { From = 0, To = 1, Duration = TimeSpan.FromMilliseconds(280) };
            BeginAnimation(OpacityProperty, anim);
        }

        private void FadeOutAndClose()
        {
            // Timers stop first so neither Tick can start a second fade or close mid-animation.
            // The fade starts from the current opacity, so a close during fade-in continues from
            // wherever it is, and exceptions from Close are swallowed so the Completed handler
            // never throws.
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
            // Each call begins a fresh 10-second countdown.
            _autoCloseRemaining = 10.0;
            ResumeAutoCloseTimer();
        }

        private void ResumeAutoCloseTimer()
        {
            // Stops the old timer and builds a new one-shot timer whose interval is the seconds
            // left, so only one countdown is ever live; it records the UTC start so a later hover
            // can work out how much time passed.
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
            // The guard keeps a repeated enter from subtracting elapsed time twice. Hovering 6.2 s
            // into a 10 s countdown leaves 3.8 s; hovering at 9.8 s leaves 0.2, which is raised to
            // the 0.5 s floor.
            if (_isPaused) return;
            _isPaused = true;
            _autoCloseTimer?.Stop();
            double elapsed = (DateTime.UtcNow - _autoCloseStartedAt).TotalSeconds;
            _autoCloseRemaining = Math.Max(0.5, _autoCloseRemaining - elapsed);
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            // Resumes only after a pause recorded by OnMouseEnter, using the saved remainder.
            if (!_isPaused) return;
            ResumeAutoCloseTimer();
        }

        /// <summary>
        /// Hard limit that closes immediately, without the fade, 20 seconds after render, whether
        /// or not auto-close is paused by a hover; it is started once and never restarted.
        /// </summary>
        private void StartMasterKillTimer()
        {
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
            // Each Stop is guarded separately, so a failure on one still lets the other stop.
            try { _autoCloseTimer?.Stop(); } catch { }
            try { _masterKillTimer?.Stop(); } catch { }
        }

        private void OnDragStart(object sender, MouseButtonEventArgs e)
        {
            // DragMove is only valid while the left button is down, hence the button check.
            if (e.ChangedButton == MouseButton.Left) DragMove();
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e) => FadeOutAndClose();

        private void OnDontShowChanged(object sender, RoutedEventArgs e)
        {
            // Only ticking the box acts; unchecking does nothing. With no logged-in user the
            // stored id is null, so ShouldShowNotification sees no opt-out and later toasts still
            // show.
            if (DontShowChk.IsChecked == true)
            {
                _disabledForToday = true;
                _disabledForUser = staticClassApplication.CurrentLoggedInUser?.Id.ToString();
                FadeOutAndClose();
            }
        }

        private void OnDeleteClicked(object sender, RoutedEventArgs e)
        {
            // Stops auto-close so the toast stays up while dialogs are open; every exit path below
            // starts it again, and DispatcherTimer.Start counts the timer's interval from zero
            // again.
            _autoCloseTimer?.Stop();

            var user = staticClassApplication.CurrentLoggedInUser;
            if (user == null || user.ScreenshotDeleteAllowed != true)
            {
                MessageBox.Show(
                    L.Get("Toast_Screenshot_NoPermissionMsg"),
                    L.Get("Toast_Screenshot_PermissionDeniedTitle"), MessageBoxButton.OK, MessageBoxImage.Warning);
                _autoCloseTimer?.Start();
                return;
            }

            int userId = user.Id;
            int remaining = staticClassApplication.GetScreenshotDeletesRemaining(userId);

            if (remaining <= 0)
            {
                MessageBox.Show(
                    L.Get("Toast_Screenshot_DailyLimitMsg", user.MaxScreenshotDeletesPerDay),
                    L.Get("Toast_Screenshot_LimitReachedTitle"), MessageBoxButton.OK, MessageBoxImage.Warning);
                _autoCloseTimer?.Start();
                return;
            }

            // With one delete left the dialog uses OK/Cancel and the last-delete text; otherwise
            // it uses Yes/No and the remaining count. proceed is true only for the positive answer
            // of whichever button set was shown.
            var confirm = MessageBox.Show(
                remaining == 1
                    ? L.Get("Toast_Screenshot_ConfirmLastMsg")
                    : L.Get("Toast_Screenshot_ConfirmDeleteMsg", remaining),
                L.Get("Toast_Screenshot_ConfirmDeleteTitle"),
                remaining == 1 ? MessageBoxButton.OKCancel : MessageBoxButton.YesNo,
                MessageBoxImage.Warning);

            bool proceed = remaining == 1 ? confirm == MessageBoxResult.OK
                                          : confirm == MessageBoxResult.Yes;
            if (!proceed) { _autoCloseTimer?.Start(); return; }

            try
            {
                // Each existing file is passed to frmImgShow.ReplaceWithDeletedText. The counter
                // is incremented only after both calls return, so a throw from either leaves the
                // count unchanged.
                if (File.Exists(_fullPath)) frmImgShow.ReplaceWithDeletedText(_fullPath);
                if (File.Exists(_smallPath)) frmImgShow.ReplaceWithDeletedText(_smallPath);

                staticClassApplication.IncrementScreenshotDeleteCount(userId);
                // The quota is re-read after incrementing rather than computed locally. Any
                // successful delete disables the button; with max 3 and none left it shows
                // DeletedOfDayDone with 3 and 3, otherwise DeletedLeft with the new count.
                int newRemaining = staticClassApplication.GetScreenshotDeletesRemaining(userId);

                DeleteButton.IsEnabled = false;
                DeleteButton.Content = newRemaining == 0
                    ? L.Get("Toast_Screenshot_DeletedOfDayDone", user.MaxScreenshotDeletesPerDay, user.MaxScreenshotDeletesPerDay)
                    : L.Get("Toast_Screenshot_DeletedLeft", newRemaining);

                // Reloads so the thumbnail shows the replaced file.
                LoadThumbnail();

                staticClassApplication.logger?.Info($"Screenshot deleted via toast: {_fullPath}");
            }
            catch (Exception ex)
            {
                // The full exception goes to the log; only its message is shown to the user.
                staticClassApplication.logger?.Error($"Toast delete: {ex}");
                MessageBox.Show(
                    L.Get("Toast_Screenshot_DeleteErrorMsg", ex.Message),
                    L.Get("Common_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
            }

            _autoCloseTimer?.Start();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Covers closes that skip FadeOutAndClose, such as the 20-second limit or an outside
            // Close call, so no Tick fires on a closed window.
            StopTimers();
            base.OnClosing(e);
        }
    }
}
