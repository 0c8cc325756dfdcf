/*
 * Shows screenshots one at a time in a modal window, using a list that is copied at construction
 * and an index that is clamped into range. Prev, Next and the arrow keys each move the index and
 * call LoadCurrent. LoadCurrent loads the image, refreshes the header and the button states, and
 * resets the zoom. Local files load synchronously, while http URLs are fetched on a background
 * task and handed back to the UI thread. Every zoom path goes through SetZoom. A delete passes a
 * per-user daily quota, a confirmation and an admin PIN dialog before ReplaceWithDeletedText is
 * called on the file and its thumbnail.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Media.Imaging;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro.Dashboard.Screenshots
{
    /// <summary>
    /// True WPF modal showing one screenshot at a time with Prev/Next navigation.
    /// The list of items is passed in; current index moves with each Prev/Next call.
    /// </summary>
    public partial class ScreenshotDetailWindow : Window
    {
        // Shared for downloading http URLs — avoids creating a new HttpClient per call
        private static readonly HttpClient _detailHttp = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>
        /// This is a private list built from the caller's sequence, and a null sequence becomes an
        /// empty list.
        /// </summary>
        private readonly List<ScreenshotItemVm> _items;
        /// <summary>
        /// This is the position in _items. Prev and Next keep it within 0..Count-1, and it is 0
        /// when the list is empty.
        /// </summary>
        private int _index;

        public ScreenshotDetailWindow(IEnumerable<ScreenshotItemVm> items, int initialIndex)
        {
            InitializeComponent();
            _items = (items ?? Enumerable.Empty<ScreenshotItemVm>()).ToList();
            // For example, initialIndex 5 with 3 items gives Min(5, 2) = 2, and -4 gives 0. With
            // no items, Min gives -1 and Max raises it to 0, so Current returns null and
            // LoadCurrent shows the empty state.
            _index = Math.Max(0, Math.Min(initialIndex, _items.Count - 1));
            LoadCurrent();
        }

        /// <summary>
        /// Because of the clamping, this returns null only for an empty list, and callers treat
        /// null as nothing to show.
        /// </summary>
        private ScreenshotItemVm Current => (_index >= 0 && _index < _items.Count) ? _items[_index] : null;

        // ----- Image loading: local file path directly, http URLs downloaded asynchronously -----
        // Decode bytes into a BitmapImage with CacheOption.OnLoad — pixels are fully decoded
        // inside EndInit() so the stream can be disposed once it returns.
        private static BitmapImage DecodeBytes(byte[] bytes)
        {
            using (var ms = new MemoryStream(bytes))
            {
                var img = new BitmapImage();
                img.BeginInit();
                img.CacheOption = BitmapCacheOption.OnLoad;
                img.StreamSource = ms;
                img.EndInit();
                // Freezing lets an image decoded on the background task be handed to the UI
                // thread, since frozen WPF objects can be used from any thread.
                img.Freeze();
                return img;
            }
        }

        /// <summary>
        /// Refreshes the image, the header text, whether Prev, Next and Delete are enabled, and the
        /// zoom, all for Current. Navigation, the constructor and a completed delete call it.
        /// </summary>
        private void LoadCurrent()
        {
            var item = Current;
            if (item == null)
            {
                // With no item, the image and header are blanked and all three action buttons are
                // disabled.
                MainImage.Source        = null;
                HeaderAppName.Text      = "—";
                HeaderTimestamp.Text    = "";
                PrevButton.IsEnabled    = false;
                NextButton.IsEnabled    = false;
                DeleteButton.IsEnabled  = false;
                return;
            }

            // Download if the path looks like an HTTP URL.
            bool isRemote = !string.IsNullOrEmpty(item.FullPath)
                         && item.FullPath.StartsWith("http", StringComparison.OrdinalIgnoreCase);

            if (isRemote)
            {
                MainImage.Source = null;   // clear while we download
                string url = item.FullPath;
                // This is fire-and-forget, so the download and decode run off the UI thread. A
                // failed download only logs a warning, and the image stays blank.
                _ = Task.Run(async () =>
                {
                    try
                    {
                        byte[] bytes = await _detailHttp.GetByteArrayAsync(url);
                        var img = DecodeBytes(bytes);
                        // Only the UI thread may set MainImage.Source, so the frozen image is
                        // posted back through the Dispatcher.
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // Guard against the user navigating away before the download finished
                            if (Current?.FullPath != url) return;
                            MainImage.Source = img;
                        }));
                    }
                    catch (Exception ex)
                    {
                        staticClassApplication.logger?.Warn("ScreenshotDetail remote load: " + ex.Message);
                    }
                });
            }
            else
            {
                try
                {
                    var bi = new BitmapImage();
                    bi.BeginInit();
                    // The path must be absolute. A relative path or an unreadable file throws, the
                    // error is logged and no image is shown. OnLoad reads the whole file during
                    // EndInit, so the file is not kept open afterwards.
                    bi.UriSource   = new Uri(item.FullPath, UriKind.Absolute);
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    bi.EndInit();
                    bi.Freeze();
                    MainImage.Source = bi;
                }
                catch (Exception ex)
                {
                    staticClassApplication.logger?.Error("ScreenshotDetailWindow load: " + ex.Message);
                    MainImage.Source = null;
                }
            }

            HeaderAppName.Text   = item.AppNameTrimmed;
            // DateTime.MinValue marks an unknown time and leaves the timestamp blank. Otherwise
            // the dd MMM yyyy HH:mm text is followed by TimeAgo.
            HeaderTimestamp.Text = item.Timestamp != DateTime.MinValue
                ? $"{item.Timestamp:dd MMM yyyy HH:mm}  ·  {item.TimeAgo}"
                : "";
            // Prev is disabled at the first item and Next at the last, so with a single item both
            // are disabled.
            PrevButton.IsEnabled   = _index > 0;
            NextButton.IsEnabled   = _index < _items.Count - 1;
            DeleteButton.IsEnabled = true;

            // Reset zoom and fit
            SetZoom(1.0);
            // For a remote item the Source is still null at this point, so FitToWindow returns
            // early and the image is shown at 100% when the download arrives.
            ApplyFitIfWindowSized();
        }

        // ----- Navigation -----
        private void OnPrevClicked(object sender, RoutedEventArgs e) { if (_index <= 0) return; _index--; LoadCurrent(); }
        /// <summary>
        /// Both handlers check bounds themselves because the keyboard shortcuts call them even
        /// while the buttons are disabled.
        /// </summary>
        private void OnNextClicked(object sender, RoutedEventArgs e) { if (_index >= _items.Count - 1) return; _index++; LoadCurrent(); }
        private void OnCloseClicked(object sender, RoutedEventArgs e) => Close();

        /// <summary>
        /// Shortcuts reuse the click handlers with null event args, which none of those handlers
        /// read. Both the main-keyboard and numeric-keypad keys for +, - and 0 are mapped, and
        /// Delete still runs the full quota, confirmation and PIN flow.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Left:  OnPrevClicked(sender, null); break;
                case Key.Right: OnNextClicked(sender, null); break;
                case Key.Escape: Close(); break;
                case Key.Delete: OnDeleteClicked(sender, null); break;
                case Key.OemPlus:
                case Key.Add:   OnZoomInClicked(sender, null); break;
                case Key.OemMinus:
                case Key.Subtract: OnZoomOutClicked(sender, null); break;
                case Key.D0:
                case Key.NumPad0: OnActualSizeClicked(sender, null); break;
            }
        }

        // ----- Zoom controls -----
        private void OnZoomInClicked(object sender, RoutedEventArgs e) => SetZoom(ImageScale.ScaleX * 1.25);
        /// <summary>
        /// Each step multiplies or divides the current scale by 1.25, for example 100% → 125% →
        /// 156% (1.5625 rounded). The clamp in SetZoom stops repeated steps at 10% and 800%.
        /// </summary>
        private void OnZoomOutClicked(object sender, RoutedEventArgs e) => SetZoom(ImageScale.ScaleX / 1.25);
        private void OnActualSizeClicked(object sender, RoutedEventArgs e) => SetZoom(1.0);
        private void OnFitClicked(object sender, RoutedEventArgs e) => FitToWindow();

        private void OnImageDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Toggle: at actual size, fit to window; otherwise back to actual size
            if (e.ClickCount == 2)
            {
                // Any scale within 0.01 of 1.0 counts as actual size, so 99.5% also fits to the
                // window.
                if (Math.Abs(ImageScale.ScaleX - 1.0) < 0.01) FitToWindow();
                else SetZoom(1.0);
            }
        }

        /// <summary>
        /// All zoom changes pass through this method. It clamps the scale to 0.10..8.0 and applies
        /// the same factor to both axes so the aspect ratio holds. It then shows the rounded
        /// percentage, so 0.5104 becomes "51%".
        /// </summary>
        private void SetZoom(double scale)
        {
            scale = Math.Max(0.10, Math.Min(8.0, scale));
            ImageScale.ScaleX = scale;
            ImageScale.ScaleY = scale;
            ZoomLabel.Text = $"{(int)Math.Round(scale * 100)}%";
        }

        private void FitToWindow()
        {
            if (MainImage.Source is not System.Windows.Media.Imaging.BitmapSource bmp) return;
            double viewW = ImageScroll.ActualWidth  - 20;  // a little margin
            double viewH = ImageScroll.ActualHeight - 20;
            // Before layout has run, the viewer reports a size of zero, which would produce a zero
            // or negative scale.
            if (viewW <= 0 || viewH <= 0) return;
            // The smaller ratio is used so the whole image fits. A 980x680 usable area and a
            // 1920x1080 image give Min(0.510, 0.630) = 0.510, which is about 51%.
            double scaleW = viewW / bmp.PixelWidth;
            double scaleH = viewH / bmp.PixelHeight;
            SetZoom(Math.Min(scaleW, scaleH));
        }

        /// <summary>
        /// LoadCurrent calls this at its end. The first call comes from the constructor, before
        /// IsLoaded is true, so the first image opens at 100%.
        /// </summary>
        private void ApplyFitIfWindowSized()
        {
            // Fit only once layout has measured the viewer
            if (IsLoaded && ImageScroll.ActualWidth > 50) FitToWindow();
        }

        // ----- External viewer (download remote URL to temp file first) -----
        private async void OnOpenInViewerClicked(object sender, RoutedEventArgs e)
        {
            // This is async void because it is an event handler. Exceptions from the download, the
            // file write or Process.Start are caught here and shown in a warning box.
            var item = Current;
            if (item == null) return;
            try
            {
                string path = item.FullPath;
                if (!string.IsNullOrEmpty(item.FullPath)
                    && item.FullPath.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    byte[] bytes = await _detailHttp.GetByteArrayAsync(item.FullPath);
                    // A remote image is written to a new temp file with a unique GUID name and a
                    // .jpg extension, so the program associated with .jpg opens it.
                    path = Path.Combine(Path.GetTempPath(),
                        "KaizenShot_" + System.Guid.NewGuid().ToString("N") + ".jpg");
                    File.WriteAllBytes(path, bytes);
                }
                // UseShellExecute opens the file with its associated program. A local path that no
                // longer exists is skipped without any message.
                if (File.Exists(path))
                    Process.Start(new ProcessStartInfo { FileName = path, UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBox.Show(L.Get("Screens_Detail_OpenErrorMsg", ex.Message), L.Get("Screens_Detail_OpenInViewer"),
                                MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        // ----- Delete (admin PIN required, limited per day) -----
        private void OnDeleteClicked(object sender, RoutedEventArgs e)
        {
            // The steps run in a fixed order: quota check, confirmation, PIN, then the file change
            // and the counter update. Cancelling at any prompt therefore uses none of the quota.
            var item = Current;
            if (item == null) return;

            int userId = staticClassApplication.currentActiveUserId;

            int deletesRemaining = staticClassApplication.GetScreenshotDeletesRemaining(userId);
            if (deletesRemaining <= 0)
            {
                // The limit shown in the message falls back to 10 when the user list is null or
                // has no entry for this id. The check above relies only on
                // GetScreenshotDeletesRemaining.
                int maxDeletes = staticClassApplication.liUsers?.FirstOrDefault(u => u.Id == userId)?.MaxScreenshotDeletesPerDay ?? 10;
                MessageBox.Show(L.Get("Screens_Detail_DailyLimitMsg", maxDeletes),
                    L.Get("Screens_Detail_LimitReachedTitle"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            string when = item.Timestamp.ToString("dd MMM yyyy HH:mm");
            // When exactly one delete is left, a different confirmation text is used, and that
            // text takes no count argument.
            string msg = deletesRemaining == 1
                ? L.Get("Screens_Detail_ConfirmLastMsg", item.AppNameTrimmed, when)
                : L.Get("Screens_Detail_ConfirmDeleteMsg", item.AppNameTrimmed, when, deletesRemaining);
            var confirm = MessageBox.Show(msg,
                L.Get("Screens_Detail_ConfirmDeleteTitle"), MessageBoxButton.YesNo, MessageBoxImage.Warning);
            if (confirm != MessageBoxResult.Yes) return;

            using (var pinDlg = new ValidateAdminPIN())
            {
                // This is a Windows Forms dialog, so its result is compared to
                // System.Windows.Forms.DialogResult. Both an OK result and IsValid are required,
                // and the using block disposes the dialog either way.
                if (pinDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK || !pinDlg.IsValid)
                {
                    MessageBox.Show(L.Get("Screens_Detail_InvalidPinMsg"),
                        L.Get("Screens_Detail_AccessDeniedTitle"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            try
            {
                // The main file is always passed, but the thumbnail is passed only when its path
                // is set and the file exists. If either call throws, the counter is not
                // incremented and the error is logged and shown.
                frmImgShow.ReplaceWithDeletedText(item.FullPath);
                if (!string.IsNullOrEmpty(item.ThumbPath) && File.Exists(item.ThumbPath))
                    frmImgShow.ReplaceWithDeletedText(item.ThumbPath);

                // Increment this user's daily deleted-files counter
                staticClassApplication.IncrementScreenshotDeleteCount(userId);

                // _index and _items are unchanged, so this reloads the same entry from its path
                // rather than moving to another item.
                LoadCurrent();
                staticClassApplication.logger?.Info("Screenshot deleted via WPF modal: " + item.FullPath);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error("Delete failed: " + ex.Message);
                MessageBox.Show(L.Get("Screens_Detail_DeleteFailedMsg", ex.Message), L.Get("Common_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
