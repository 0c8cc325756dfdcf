/*
 * A WPF control for Zen mode that swaps between two panels according to the shared ZenModeService
 * state. The inactive panel offers a duration, the picked allowed items and saved recent sets. The
 * active panel shows the allowed items and a countdown that refreshes once a second. Starting a
 * session runs through EnsureAllowedToStartOrWarn, then StartZen with its Pro check, confirm
 * dialog and modeless countdown window, whose ZenStarted event re-syncs the view. Picker windows
 * are modeless and hand back their results in Closed handlers that set _selectedItems and
 * _selectedName, which the next Start reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Utility;
using L = SeldeTro.Localization.L;
using UserControl = System.Windows.Controls.UserControl;
using Binding = System.Windows.Data.Binding;
using Color = System.Windows.Media.Color;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.Dashboard.ZenMode
{
    public partial class ZenModeView : UserControl
    {
        // Discrete duration options:
        private static readonly int[] DurationMinuteChoices = { 3, 5, 10, 15, 20, 25, 30, 45, 60, 75, 90 };
        /// <summary>
        /// Non-null only while the timer runs: StartTickTimer treats null as "not running", so
        /// repeated SyncView calls never stack timers, and StopTickTimer resets it to null.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _tickTimer;
        /// <summary>
        /// Set only by a completed picker that returned at least one item; dropped when the view
        /// goes active or when Clear is clicked.
        /// </summary>
        private List<ZenAllowedItem> _selectedItems;

        // Name of the chosen set — e.g. "Work", "Focus". Null when selection is a
        // plain one-off (single app or criteria).
        private string _selectedName;

        // ---- Per-user viewing context ----
        // When set, Zen start is blocked with a warning unless the viewed user is
        // the logged-in account. Null = viewing the logged-in user (the normal case).
        private User _viewedUser;


        /// <summary>
        /// SyncView runs once at the end, so a session already active when the control is built
        /// shows the active panel at once.
        /// </summary>
        public ZenModeView()
        {
            InitializeComponent();

            // The combo holds localized strings, not numbers, and StartZen reads the minutes back
            // out of the chosen text; index 0 makes 3 minutes the default.
            DurationCombo.ItemsSource = DurationMinuteChoices
                .Select(m => L.Get("Zen_DurationMinutes", m))
                .ToList();
            DurationCombo.SelectedIndex = 0;

            // Subscribing before the first SyncView means later service changes re-sync the panels
            // through OnZenStateChanged.
            ZenModeService.StateChanged += OnZenStateChanged;
            SyncView();
        }

        /// <summary>
        /// Invoke blocks until SyncView has run on the UI thread; any exception from a shut-down
        /// dispatcher is swallowed.
        /// </summary>
        private void OnZenStateChanged()
        {
            try
            {
                // StateChanged can fire on a background thread.
                Dispatcher.Invoke(() => SyncView());
            }
            catch { /* window closed */ }
        }

        // -----------------------------------------------------------------
        //  Viewed-user context
        // -----------------------------------------------------------------

        /// <summary>
        /// Bind Zen to a specific user (admin viewing another user's activity).
        /// Starting is blocked for any user other than the one logged in. Pass
        /// null to reset to the logged-in user.
        /// </summary>
        public void SetViewedUser(User u) => _viewedUser = u;

        /// <summary>
        /// False (with a warning) when the current viewing context isn't the
        /// logged-in user's own account, or when Zen is blocked by an admin.
        /// </summary>
        private bool EnsureAllowedToStartOrWarn()
        {
            // With no logged-in user the comparison uses int.MinValue, so a viewed user with Id 7
            // gives 7 != int.MinValue and the start is refused.
            if (_viewedUser != null && _viewedUser.Id != (staticClassApplication.CurrentLoggedInUser?.Id ?? int.MinValue))
            {
                MessageBox.Show(
                    $"Zen Mode can only be started under your own account. " +
                    $"You're viewing {_viewedUser.Name ?? "another user"}'s activity — " +
                    "log in as that user to start their Zen Mode.",
                    "Zen Mode",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
                return false;
            }
            // Block before the confirm prompt and any countdown.
            if (ZenModeService.IsAdminBlocked())
            {
                MessageBox.Show(
                    L.Get("Zen_AdminBlockedMsg"),
                    L.Get("Zen_AdminBlockedCaption"),
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
                return false;
            }
            // Both checks passed; the Pro check comes later, inside StartZen.
            return true;
        }

        // -----------------------------------------------------------------
        //  View state
        // -----------------------------------------------------------------

        private void SyncView()
        {
            if (ZenModeService.IsActive)
            {
                InactivePanel.Visibility = Visibility.Collapsed;
                ActivePanel.Visibility = Visibility.Visible;

                var items = ZenModeService.AllowedItems;
                // Two or more items are listed one per row; with one item or none the single label
                // takes whatever text GetAllowedDisplayName returns.
                if (items.Count > 1)
                {
                    // List multiple allowed items one per row.
                    SingleFocusPanel.Visibility = Visibility.Collapsed;
                    MultiFocusPanel.Visibility = Visibility.Visible;
                    ActiveItemsList.ItemsSource = items.Select(i => i.DisplayName).ToList();
                    // The template is rebuilt on every sync; each row binds to a display-name
                    // string.
                    ActiveItemsList.ItemTemplate = BuildActiveItemTemplate();
                }
                else
                {
                    SingleFocusPanel.Visibility = Visibility.Visible;
                    MultiFocusPanel.Visibility = Visibility.Collapsed;
                    AllowedLabel.Text = ZenModeService.GetAllowedDisplayName();
                }

                // Once a session is active the pending pick is discarded and its panel hidden, so
                // a later Start without a new pick passes null items.
                _selectedItems = null;
                SelectedItemsPanel.Visibility = Visibility.Collapsed;

                // StartTickTimer does nothing if a timer already runs; UpdateTimeDisplay fills the
                // label now rather than after the first one-second tick.
                StartTickTimer();
                UpdateTimeDisplay();
            }
            else
            {
                ActivePanel.Visibility = Visibility.Collapsed;
                InactivePanel.Visibility = Visibility.Visible;
                StopTickTimer();
                // The recent list is rebuilt from the service on every switch to the inactive
                // panel.
                LoadRecentSets();
            }
        }

        /// <summary>
        /// Builds a one-TextBlock template in code: 14-point text, a fixed RGB foreground and a
        /// 1-unit margin above and below.
        /// </summary>
        private static DataTemplate BuildActiveItemTemplate()
        {
            var fe = new FrameworkElementFactory(typeof(TextBlock));
            fe.SetValue(TextBlock.FontSizeProperty, 14.0);
            fe.SetValue(TextBlock.ForegroundProperty, new SolidColorBrush(Color.FromRgb(0x1F, 0x29, 0x37)));
            fe.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 1, 0, 1));
            // A Binding with no path binds to the data item itself, here each display-name string.
            fe.SetBinding(TextBlock.TextProperty, new Binding());
            var tpl = new DataTemplate();
            tpl.VisualTree = fe;
            return tpl;
        }

        // -----------------------------------------------------------------
        //  Start Zen
        // -----------------------------------------------------------------

        private void OnStartClicked(object sender, RoutedEventArgs e)
        {
            if (!EnsureAllowedToStartOrWarn()) return;
            // An empty or null selection becomes null, so StartZen then takes the no-items path.
            StartZen(_selectedItems is { Count: > 0 } ? _selectedItems : null, _selectedName);
        }

        private void StartZen(List<ZenAllowedItem> items, string setName = null)
        {
            // RequirePro returning false ends the start before any dialog appears.
            if (!UtilityCl.RequirePro(L.Get("Pro_Zen_Msg"), L.Get("Pro_Zen_Title"))) return;

            string selected = DurationCombo.SelectedItem as string;
            // With no duration chosen nothing happens; otherwise the first run of digits is taken,
            // so text formatted from 25 yields minutes = 25.
            if (string.IsNullOrEmpty(selected)) return;
            // Parse minutes out of localized string (locale Zen_DurationMinutes has {0}).
            int minutes = int.Parse(System.Text.RegularExpressions.Regex.Match(selected, @"\d+").Value);

            // True when items holds at least one entry; the confirm window then gets the item
            // count, otherwise null.
            bool singleItem = items is { Count: > 0 };

            // Confirmation dialog explains what happens after the countdown.
            var confirm = new ZenModeConfirmWindow(minutes, singleItem ? items.Count : (int?)null);
            // The dialog is owned by the first open WinForms form so that it sits over it; any
            // failure is ignored and the dialog opens unowned.
            try
            {
                var dashboard = System.Windows.Forms.Application.OpenForms.Count > 0
                    ? System.Windows.Forms.Application.OpenForms[0] : null;
                if (dashboard != null)
                    new System.Windows.Interop.WindowInteropHelper(confirm).Owner = dashboard.Handle;
            }
            catch { }
            confirm.ShowDialog();
            // Confirmed is false when the dialog is cancelled or closed, and nothing is started.
            if (!confirm.Confirmed) return;

            // The button is disabled and relabelled while the countdown window is built, then
            // restored once Show returns, because Show does not wait.
            StartButton.IsEnabled = false;
            StartButton.Content = L.Get("Zen_Starting");

            // With no items the countdown gets a null list and a null name.
            var countdown = singleItem
                ? new ZenModeCountdownWindow(minutes, items, setName)
                : new ZenModeCountdownWindow(minutes, null, null);

            // The session begins when the countdown raises ZenStarted, and SyncView is then
            // marshalled onto this control's dispatcher.
            countdown.ZenStarted += () =>
            {
                try { Dispatcher.Invoke(() => SyncView()); }
                catch { }
            };

            countdown.Show();

            StartButton.IsEnabled = true;
            StartButton.Content = L.Get("Zen_StartButton");
        }

        // -----------------------------------------------------------------
        //  Select Apps / Deep Focus picker
        // -----------------------------------------------------------------

        private void OnSelectAppsClicked(object sender, RoutedEventArgs e)
        {
            // Open modeless so the dashboard stays interactive; the Completed
            // flag distinguishes a finished save from a cancel once it closes.
            var picker = new ZenModePickerWindow();
            // Results are read only after the window closes; Completed false, as on cancel, leaves
            // the current selection as it was.
            picker.Closed += (_, __) =>
            {
                if (!picker.Completed) return;
                if (picker.SelectedItems is { Count: > 0 })
                {
                    _selectedItems = picker.SelectedItems;
                    _selectedName = picker.SelectedName;
                    ShowSelectedItems();
                }
                // else: cleared everything — keep whatever was selected before.
            };
            picker.Show();
        }

        private void ShowSelectedItems()
        {
            // Localized count text, e.g. formatted with 3 for three picked items.
            SelectedCountLabel.Text = L.Get("Zen_SelectedCount", _selectedItems.Count);
            // Flat list, one item per line.
            SelectedItemsDisplay.ItemsSource = _selectedItems.Select(i => i.DisplayName).ToList();
            SelectedItemsDisplay.ItemTemplate = BuildActiveItemTemplate();
            SelectedItemsPanel.Visibility = Visibility.Visible;
        }

        private void OnClearSelectionClicked(object sender, RoutedEventArgs e)
        {
            // Both fields are reset, so the next Start passes null items and a null name.
            _selectedItems = null;
            _selectedName = null;
            SelectedItemsPanel.Visibility = Visibility.Collapsed;
        }

        // -----------------------------------------------------------------
        //  Recent sets
        // -----------------------------------------------------------------

        // Shape consumed by the Recent rows' DataTemplate — Title/SubText split the
        // set into its name and its items.
        private sealed class RecentSetRow
        {
            /// <summary>
            /// Key passed to UpdateRecentSet and DeleteRecentSet.
            /// </summary>
            public int Id { get; set; }
            public string Name { get; set; }
            public string Title { get; set; }
            public string SubText { get; set; }
            /// <summary>
            /// False for unnamed sets, whose SubText is null.
            /// </summary>
            public bool HasSubText => !string.IsNullOrEmpty(SubText);
            /// <summary>
            /// Always the comma-joined item names, whether or not the set has a name.
            /// </summary>
            public string DisplayText { get; set; }
            /// <summary>
            /// The deserialized list that is handed to StartZen or to the picker for editing.
            /// </summary>
            public List<ZenAllowedItem> Items { get; set; }
        }

        private void LoadRecentSets()
        {
            try
            {
                // Sets are loaded for currentActiveUserId, not for the viewed user.
                var sets = ZenModeService.GetRecentSets(staticClassApplication.currentActiveUserId);
                var rows = new List<RecentSetRow>();
                foreach (var s in sets)
                {
                    var items = ZenModeService.DeserializeItems(s.ItemsJson);
                    // Sets whose JSON yields no items get no row, so a row's Start never passes an
                    // empty list.
                    if (items.Count == 0) continue;
                    // Items "A" and "B" give "A, B"; a set named "Work" then shows Title "Work"
                    // with SubText "A, B", while an unnamed set shows Title "A, B" and no SubText.
                    string itemsText = string.Join(", ", items.Select(i => i.DisplayName));
                    bool named = !string.IsNullOrWhiteSpace(s.Name);
                    rows.Add(new RecentSetRow
                    {
                        Id = s.Id,
                        Name = s.Name,
                        // Named sets lead with their own name and show the items
                        // underneath; unnamed sets show the items as the title.
                        Title = named ? s.Name : itemsText,
                        SubText = named ? itemsText : null,
                        DisplayText = itemsText,
                        Items = items,
                    });
                }

                RecentSetsList.ItemsSource = rows;

                // With zero rows the list is hidden and the empty label shown in its place.
                bool hasSets = rows.Count > 0;
                RecentSetsList.Visibility = hasSets ? Visibility.Visible : Visibility.Collapsed;
                RecentEmptyLabel.Visibility = hasSets ? Visibility.Collapsed : Visibility.Visible;
            }
            catch (Exception ex)
            {
                // On failure the error is logged and the list and labels keep their previous
                // state.
                staticClassApplication.logger?.Error($"ZenModeView.LoadRecentSets: {ex}");
            }
        }

        private void OnRecentStartClicked(object sender, RoutedEventArgs e)
        {
            if (!EnsureAllowedToStartOrWarn()) return;
            // Starts only when the button's DataContext is a row holding at least one item.
            if (sender is FrameworkElement btn && btn.DataContext is RecentSetRow row
                && row.Items is { Count: > 0 })
                StartZen(row.Items, row.Name);
        }

        private void OnRecentEditClicked(object sender, RoutedEventArgs e)
        {
            if (!(sender is FrameworkElement btn && btn.DataContext is RecentSetRow row)) return;
            // The Id is captured now so that the Closed handler updates the set that was opened,
            // even if the list reloads meanwhile.
            int editingId = row.Id;

            // Reopen the picker with this set's items already loaded, then
            // overwrite the saved set with the result when the user finishes.
            var picker = new ZenModePickerWindow(row.Items, row.Name);
            picker.Closed += (_, __) =>
            {
                if (!picker.Completed) return;
                if (picker.SelectedItems is { Count: > 0 })
                {
                    _selectedItems = picker.SelectedItems;
                    _selectedName = picker.SelectedName;
                    // The stored set is overwritten first, then the list reloads and the edited
                    // items also become the current selection.
                    ZenModeService.UpdateRecentSet(editingId, _selectedItems, _selectedName);
                    LoadRecentSets();
                    ShowSelectedItems();
                }
            };
            picker.Show();
        }

        private void OnRecentDeleteClicked(object sender, RoutedEventArgs e)
        {
            if (!(sender is FrameworkElement btn && btn.DataContext is RecentSetRow row)) return;

            // No is the default button, so pressing Enter does not delete.
            var result = MessageBox.Show(
                L.Get("Zen_DeleteSetMsg"),
                L.Get("Zen_DeleteSetTitle"),
                MessageBoxButton.YesNo,
                MessageBoxImage.Question,
                MessageBoxResult.No);
            if (result != MessageBoxResult.Yes) return;

            // The set is deleted by Id, then the list is reloaded so the row disappears.
            ZenModeService.DeleteRecentSet(row.Id);
            LoadRecentSets();
        }

        // -----------------------------------------------------------------
        //  End early
        // -----------------------------------------------------------------

        private void OnEndClicked(object sender, RoutedEventArgs e)
        {
            // No is the default; only Yes stops the session.
            var result = MessageBox.Show(
                L.Get("Zen_EndEarlyMsg"),
                L.Get("Zen_EndButton"),
                MessageBoxButton.YesNo,
                MessageBoxImage.Question,
                MessageBoxResult.No);
            if (result != MessageBoxResult.Yes) return;

            // The view is not switched here; it changes when SyncView runs via StateChanged or
            // when the next tick sees IsActive false.
            ZenModeService.Stop();
        }

        private void OnHistoryClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The modal history window is owned by the first WinForms form when there is one;
                // any error is logged instead of thrown.
                var win = new ZenModeHistoryWindow();
                try
                {
                    var dashboard = System.Windows.Forms.Application.OpenForms.Count > 0
                        ? System.Windows.Forms.Application.OpenForms[0] : null;
                    if (dashboard != null)
                        new System.Windows.Interop.WindowInteropHelper(win).Owner = dashboard.Handle;
                }
                catch { }
                win.ShowDialog();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"ZenModeView.OnHistoryClicked: {ex}");
            }
        }

        // -----------------------------------------------------------------
        //  Tick timer
        // -----------------------------------------------------------------

        private void StartTickTimer()
        {
            // Guard so that repeated active syncs keep a single timer.
            if (_tickTimer != null) return;
            _tickTimer = new System.Windows.Threading.DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(1)
            };
            // Each tick re-reads the service, so the label follows the session without any further
            // events.
            _tickTimer.Tick += (_, __) => UpdateTimeDisplay();
            _tickTimer.Start();
        }

        private void StopTickTimer()
        {
            _tickTimer?.Stop();
            // Nulling the field lets a later StartTickTimer create a fresh timer.
            _tickTimer = null;
        }

        private void UpdateTimeDisplay()
        {
            // The session ended between ticks: stop ticking and switch to the inactive panel;
            // SyncView's own StopTickTimer call is then harmless.
            if (!ZenModeService.IsActive)
            {
                StopTickTimer();
                SyncView();
                return;
            }

            int remaining = ZenModeService.GetRemainingSeconds();
            // E.g. 754 remaining seconds give 12 and 34, shown as "12:34".
            int mm = remaining / 60;
            int ss = remaining % 60;
            RemainingLabel.Text = $"{mm:D2}:{ss:D2}";

            // Progress bar: elapsed / total, capped so it never visually overshoots.
            int total = ZenModeService.DurationMinutes * 60;
            int elapsed = ZenModeService.GetElapsedSeconds();
            // A total of zero gives 0 and avoids a division by zero; 25 minutes is 1500 seconds,
            // and 300 elapsed gives 0.2.
            double pct = total > 0 ? (double)elapsed / total : 0;
            if (pct > 1) pct = 1;
            var grid = ProgressBar.Parent as Grid;
            // When the parent isn't a Grid, 400 is used as the width, so 0.2 gives a bar 80 units
            // wide.
            double parentWidth = grid?.ActualWidth ?? 400;
            ProgressBar.Width = parentWidth * pct;
        }
    }
}
