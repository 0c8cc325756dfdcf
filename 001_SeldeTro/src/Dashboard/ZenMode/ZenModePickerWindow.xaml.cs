/*
 * Lets the user build an allow-list of up to 11 apps, whole browsers or web domains, plus an
 * optional name, by picking from whatever is in the foreground. After the first render, the window
 * is placed bottom-right and faded in, and a 1-second timer reads the active exe and URL from
 * staticClassApplication. Each tick stores what it saw in the _current fields and shows only the
 * Add buttons that fit. The Add handlers act on those stored values, reject duplicates or entries
 * already covered, and go through AddItem, which enforces the cap. Done copies the list and the
 * trimmed name into the public properties before closing; any other close leaves Completed false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.Dashboard.ZenMode
{
    public partial class ZenModePickerWindow : Window
    {
        /// <summary>
        /// The cap is checked in AddItem and in the initial-items constructor, and is used to
        /// disable the Add buttons.
        /// </summary>
        private const int MaxItems = 11;
        /// <summary>
        /// Used as the list's ItemsSource, so adding or removing items updates the shown list
        /// directly.
        /// </summary>
        private readonly ObservableCollection<ZenAllowedItem> _items = new ObservableCollection<ZenAllowedItem>();
        private DispatcherTimer _pollTimer;
        /// <summary>
        /// Snapshots from the last poll tick. The Add handlers use these rather than a fresh read,
        /// so they act on what the label last showed.
        /// </summary>
        private string _currentExe;
        private string _currentUrl;
        private string _currentDomain;

        /// <summary>True if user clicked Done.</summary>
        public bool Completed { get; private set; }

        /// <summary>The selected allow-list. Only valid when Completed == true.</summary>
        public List<ZenAllowedItem> SelectedItems { get; private set; }

        /// <summary>Optional custom name (input field). Only valid when Completed == true.</summary>
        public string SelectedName { get; private set; }

        public ZenModePickerWindow()
        {
            InitializeComponent();
            SelectedItemsList.ItemsSource = _items;
            // Run once on the empty list so the count text is set and Done starts disabled.
            RefreshCount();

            ContentRendered += OnContentRendered;
            // Re-anchors on every resize, so the bottom-right corner stays fixed as the window's
            // size changes.
            SizeChanged += (_, __) => PositionBottomRight();
        }

        // Pre-populate with current mode items (Edit flow).
        public ZenModePickerWindow(IEnumerable<ZenAllowedItem> initialItems) : this()
        {
            // Null entries are skipped, and entries past the 11th are dropped without notice. Each
            // kept entry is copied into a new object, so edits here do not touch the caller's
            // instances.
            if (initialItems != null)
            {
                foreach (var i in initialItems)
                {
                    if (i == null) continue;
                    if (_items.Count >= MaxItems) break;
                    _items.Add(new ZenAllowedItem
                    {
                        ExeName = i.ExeName,
                        Domain = i.Domain,
                        IsFullBrowser = i.IsFullBrowser,
                        DisplayName = i.DisplayName
                    });
                }
                RefreshCount();
            }
        }

        // Pre-populate BOTH the item list AND the optional name (Edit flow).
        public ZenModePickerWindow(IEnumerable<ZenAllowedItem> initialItems, string initialName) : this(initialItems)
        {
            // A null or whitespace-only name leaves the box as it was.
            if (!string.IsNullOrWhiteSpace(initialName))
                SetNameBox.Text = initialName;
        }

        // ==================================================
        // WINDOW LIFECYCLE
        // ==================================================

        private void OnContentRendered(object sender, EventArgs e)
        {
            PositionBottomRight();
            FadeIn();
            // Polling starts only after the first render, so the first detection arrives about one
            // second after the window appears.
            StartPolling();
        }

        private void StartPolling()
        {
            _pollTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            _pollTimer.Tick += (_, __) => UpdateDetection();
            _pollTimer.Start();
        }

        private void UpdateDetection()
        {
            // Null values become empty strings so later checks only test for empty. The domain is
            // cleared on every tick, so a domain from an earlier browser page cannot be added
            // after focus moves elsewhere.
            _currentExe = staticClassApplication.currentActiveExe ?? "";
            _currentUrl = staticClassApplication.currentActiveUrl ?? "";
            _currentDomain = "";

            // Don't allow blocking yourself
            var lower = _currentExe.ToLowerInvariant();
            // Exact, case-insensitive match on these two exe names. All Add buttons are hidden so
            // the program cannot be added to its own allow-list.
            if (lower == "brimerex" || lower == "seldetro")
            {
                DetectedLabel.Text = L.Get("Zen_SwitchToAnotherApp");
                AddUrlButton.Visibility = Visibility.Collapsed;
                AddBrowserButton.Visibility = Visibility.Collapsed;
                AddAppButton.Visibility = Visibility.Collapsed;
                return;
            }

            if (string.IsNullOrEmpty(_currentExe))
            {
                DetectedLabel.Text = L.Get("Zen_Detecting");
                AddUrlButton.Visibility = Visibility.Collapsed;
                AddBrowserButton.Visibility = Visibility.Collapsed;
                AddAppButton.Visibility = Visibility.Collapsed;
                return;
            }

            bool isBrowser = SeldeTro.Utility.UtilityCl.IsBrowser(_currentExe);
            bool hasUrl = !string.IsNullOrEmpty(_currentUrl);

            // A browser with a URL offers a domain entry or a whole-browser entry. A browser
            // without a URL offers only the whole-browser entry. Any other exe offers an app
            // entry.
            if (isBrowser && hasUrl)
            {
                _currentDomain = ExtractDomain(_currentUrl);
                DetectedLabel.Text = $"{_currentExe}  —  {_currentDomain}";

                AddUrlButton.Content = L.Get("Zen_AddUrlWith", _currentDomain);
                AddUrlButton.Visibility = Visibility.Visible;

                AddBrowserButton.Content = L.Get("Zen_AddBrowserWith", _currentExe);
                AddBrowserButton.Visibility = Visibility.Visible;

                AddAppButton.Visibility = Visibility.Collapsed;
            }
            else if (isBrowser)
            {
                // Browser but no URL yet (still loading, etc)
                DetectedLabel.Text = L.Get("Zen_NoUrlDetected", _currentExe);
                AddUrlButton.Visibility = Visibility.Collapsed;

                AddBrowserButton.Content = L.Get("Zen_AddBrowserWith", _currentExe);
                AddBrowserButton.Visibility = Visibility.Visible;

                AddAppButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Regular app
                DetectedLabel.Text = _currentExe;
                AddUrlButton.Visibility = Visibility.Collapsed;
                AddBrowserButton.Visibility = Visibility.Collapsed;

                AddAppButton.Content = L.Get("Zen_AddAppWith", _currentExe);
                AddAppButton.Visibility = Visibility.Visible;
            }

            // Disable Add buttons when at max
            bool max = _items.Count >= MaxItems;
            // Hidden buttons are enabled or disabled as well. The early returns above skip this
            // step, but every Add button is hidden in those cases anyway.
            AddUrlButton.IsEnabled = !max;
            AddBrowserButton.IsEnabled = !max;
            AddAppButton.IsEnabled = !max;
        }

        // ==================================================
        // ADD / REMOVE
        // ==================================================

        private void OnAddUrlClicked(object sender, RoutedEventArgs e)
        {
            // The domain is empty unless the last tick saw a browser with a URL.
            if (string.IsNullOrEmpty(_currentDomain)) return;

            // Already covered by a full-browser entry?
            if (_items.Any(i => i.IsFullBrowser && string.Equals(i.ExeName, _currentExe, StringComparison.OrdinalIgnoreCase)))
            {
                ShowStatus(L.Get("Zen_AlreadyCoveredAllSites", _currentExe));
                return;
            }

            // Already added this exact domain?
            if (_items.Any(i => string.Equals(i.Domain, _currentDomain, StringComparison.OrdinalIgnoreCase)))
            {
                ShowStatus(L.Get("Zen_AlreadyAdded", _currentDomain));
                return;
            }

            AddItem(new ZenAllowedItem
            {
                ExeName = _currentExe,
                Domain = _currentDomain,
                IsFullBrowser = false,
                DisplayName = _currentDomain
            });
        }

        private void OnAddBrowserClicked(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(_currentExe)) return;

            // Already added full-browser for this exe?
            if (_items.Any(i => i.IsFullBrowser && string.Equals(i.ExeName, _currentExe, StringComparison.OrdinalIgnoreCase)))
            {
                ShowStatus(L.Get("Zen_AllSitesAlreadyAdded", _currentExe));
                return;
            }

            // Warn user
            var result = MessageBox.Show(
                L.Get("Zen_AllowAllSitesMsg", _currentExe),
                L.Get("Zen_AllowAllSitesCaption"),
                MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
            if (result != MessageBoxResult.Yes) return;

            // Remove any specific URL entries of this browser — full-browser covers them
            var existing = _items.Where(i => !i.IsFullBrowser && string.Equals(i.ExeName, _currentExe, StringComparison.OrdinalIgnoreCase)).ToList();
            foreach (var e2 in existing) _items.Remove(e2);

            AddItem(new ZenAllowedItem
            {
                ExeName = _currentExe,
                Domain = null,
                IsFullBrowser = true,
                DisplayName = L.Get("Zen_AllSitesDisplay", _currentExe)
            });
        }

        private void OnAddAppClicked(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(_currentExe)) return;

            // Already added this exe (non-browser)?
            if (_items.Any(i => !i.IsFullBrowser && i.Domain == null && string.Equals(i.ExeName, _currentExe, StringComparison.OrdinalIgnoreCase)))
            {
                ShowStatus(L.Get("Zen_AlreadyAdded", _currentExe));
                return;
            }

            AddItem(new ZenAllowedItem
            {
                ExeName = _currentExe,
                Domain = null,
                IsFullBrowser = false,
                DisplayName = _currentExe
            });
        }

        private void AddItem(ZenAllowedItem item)
        {
            // Every Add path ends here, so this is the single place that refuses a 12th item.
            if (_items.Count >= MaxItems)
            {
                ShowStatus(L.Get("Zen_MaxItemsReached", MaxItems));
                return;
            }
            _items.Add(item);
            RefreshCount();
            // A successful add clears any earlier warning.
            StatusLabel.Text = "";
        }

        private void OnRemoveClicked(object sender, RoutedEventArgs e)
        {
            // Each row's Remove button inherits its row's item as DataContext, so that item is the
            // one removed.
            if (sender is System.Windows.Controls.Button btn && btn.DataContext is ZenAllowedItem item)
            {
                _items.Remove(item);
                RefreshCount();
            }
        }

        private void RefreshCount()
        {
            CountLabel.Text = L.Get("Zen_CountSelected", _items.Count, MaxItems);
            // Done needs at least one item.
            DoneButton.IsEnabled = _items.Count > 0;
        }

        private void ShowStatus(string msg) => StatusLabel.Text = msg;

        // ==================================================
        // DONE / CANCEL
        // ==================================================

        private void OnDoneClicked(object sender, RoutedEventArgs e)
        {
            Completed = true;
            SelectedItems = _items.ToList();
            // A blank or whitespace-only name becomes null; any other name is trimmed.
            SelectedName = string.IsNullOrWhiteSpace(SetNameBox.Text) ? null : SetNameBox.Text.Trim();
            Close();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            Completed = false;
            Close();
        }

        // ==================================================
        // POSITION / ANIMATION
        // ==================================================

        private void PositionBottomRight()
        {
            UpdateLayout();
            var screen = System.Windows.Forms.Screen.PrimaryScreen;
            if (screen == null) return;

            var dpi = System.Windows.Media.VisualTreeHelper.GetDpi(this);
            double right = screen.WorkingArea.Right / dpi.DpiScaleX;
            double bottom = screen.WorkingArea.Bottom / dpi.DpiScaleY;
            double w = ActualWidth > 0 ? ActualWidth : Width;
            // Falls back to a height of 400 when layout has not produced one.
            double h = ActualHeight > 0 ? ActualHeight : 400;

            Left = right - w - 12;
            Top = bottom - h - 12;
        }

        private void FadeIn()
        {
            Opacity = 0;
            var anim = new DoubleAnimation { From = 0, To = 1, Duration = TimeSpan.FromMilliseconds(250) };
            BeginAnimation(OpacityProperty, anim);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Stops polling so the timer does not keep touching controls after the window closes.
            _pollTimer?.Stop();
            base.OnClosing(e);
        }

        // ==================================================
        // HELPERS
        // ==================================================

        private static string ExtractDomain(string url)
        {
            if (string.IsNullOrEmpty(url)) return "";
            try
            {
                if (!url.Contains("://")) url = "https://" + url;
                return new Uri(url).Host.ToLower();
            }
            catch
            {
                return url.ToLower();
            }
        }
    }
}
