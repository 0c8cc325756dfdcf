/*
 * A toolbar control for a timeline: a time-range popup, chart option checkboxes, a PDF export
 * button and an item filter popup with search, an All/App/Web kind filter and chips for hidden
 * items. The host fills it through SetItems, SetTimeRange and the option setters. When an event
 * fires, the host reads StartDateTime, EndDateTime, IntervalMinutes, GetVisibility or the option
 * properties. All item state lives in _items: the popup list shows either that collection or a
 * filtered copy, while counts, chips and visibility always use the full set. The _suppressEvents
 * flag is raised while the host sets values in code, so the option and apply handlers raise no
 * events during those sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WpfColor = System.Windows.Media.Color;
using WpfUserControl = System.Windows.Controls.UserControl;
using Orientation = System.Windows.Controls.Orientation;
using Button = System.Windows.Controls.Button;
using Brushes = System.Windows.Media.Brushes;
using Cursors = System.Windows.Input.Cursors;


namespace SeldeTro.Dashboard.TimelineAnalysis
{
    public partial class TimelineChromeView : WpfUserControl
    {
        public TimelineChromeView()
        {
            InitializeComponent();

            // The list's DataContext stays the full collection; ApplyListFilter later sets
            // ItemsSource to either _items or a filtered copy.
            PopupList.DataContext = _items;

            // Each combo index equals its hour, which the DateTime getters and SetTimeRange rely
            // on; for example, index 9 is "09:00".
            for (int h = 0; h < 24; h++)
            {
                string t = $"{h:00}:00";
                StartHourCombo.Items.Add(t);
                EndHourCombo.Items.Add(t);
            }
            StartHourCombo.SelectedIndex = 0;
            // The default end of index 23 makes EndDateTime 23:59:59, so the default range covers
            // the whole day.
            EndHourCombo.SelectedIndex = 23;

            IntervalCombo.Items.Add(SeldeTro.Localization.L.Get("Timeline_Interval_15min"));
            IntervalCombo.Items.Add(SeldeTro.Localization.L.Get("Timeline_Interval_30min"));
            IntervalCombo.Items.Add(SeldeTro.Localization.L.Get("Timeline_Interval_1hour"));
            // Index 1 is the 30-minute entry, which matches the default branch of IntervalMinutes.
            IntervalCombo.SelectedIndex = 1;
        }

        public event EventHandler FiltersChanged;
        public event EventHandler TimeApplied;
        public event EventHandler OptionsChanged;
        public event EventHandler ExportPdfRequested;


        /// <summary>
        /// Set only inside try/finally blocks around code-driven value changes, so it is always
        /// cleared even if a setter throws.
        /// </summary>
        private bool _suppressEvents;

        private readonly ObservableCollection<FilterItemVm> _items
            = new ObservableCollection<FilterItemVm>();

        // Current Filter/Kind filter (All/App/Web). Drives the list's
        // ItemsSource + the per-button highlight.
        private string _kindFilter = "All";


        public DateTime StartDateTime
        {
            get
            {
                // With no date picked, today is used; for example, an empty picker with hour index
                // 9 gives today at 09:00.
                DateTime date = StartDatePicker.SelectedDate ?? DateTime.Today;
                int hour = StartHourCombo.SelectedIndex >= 0 ? StartHourCombo.SelectedIndex : 0;
                return date.Date.AddHours(hour);
            }
        }

        public DateTime EndDateTime
        {
            get
            {
                DateTime date = EndDatePicker.SelectedDate ?? DateTime.Today;
                int hour = EndHourCombo.SelectedIndex >= 0 ? EndHourCombo.SelectedIndex : 23;
                // The end is pushed to the last second of its hour, so index 17 gives 17:59:59 and
                // that hour counts as part of the range.
                return date.Date.AddHours(hour).AddMinutes(59).AddSeconds(59);
            }
        }

        public int IntervalMinutes
        {
            get
            {
                // Any index other than 0 or 2, including -1 when nothing is selected, is read as
                // 30 minutes.
                switch (IntervalCombo.SelectedIndex)
                {
                    case 0: return 15;
                    case 2: return 60;
                    default: return 30;
                }
            }
        }

        /// <summary>
        /// Only the date and the hour are kept; minutes are dropped. Intervals other than 15 or 60
        /// map to the 30-minute entry, so 45 reads back as 30.
        /// </summary>
        public void SetTimeRange(DateTime start, DateTime end, int intervalMinutes)
        {
            _suppressEvents = true;
            try
            {
                StartDatePicker.SelectedDate = start.Date;
                // The clamp keeps the index within the 24 combo entries.
                StartHourCombo.SelectedIndex = Math.Max(0, Math.Min(23, start.Hour));
                EndDatePicker.SelectedDate = end.Date;
                EndHourCombo.SelectedIndex = Math.Max(0, Math.Min(23, end.Hour));
                IntervalCombo.SelectedIndex =
                    intervalMinutes == 15 ? 0 : intervalMinutes == 60 ? 2 : 1;
            }
            finally
            {
                _suppressEvents = false;
            }
        }

        private void OnTimeFieldChanged(object sender, EventArgs e)
        {
            // pickers fire while popup is open; nothing to do until Apply.
        }

        private void OnTimeApplyClicked(object sender, RoutedEventArgs e)
        {
            // Closes the time popup before notifying, so the host reads the final picker and combo
            // values.
            TimeToggle.IsChecked = false;
            if (!_suppressEvents) TimeApplied?.Invoke(this, EventArgs.Empty);
        }


        public bool ShowLegend
        {
            get => ChkShowLegend.IsChecked == true;
            // The flag wraps the assignment so that OnOptionChanged, if it runs during this set,
            // raises no OptionsChanged.
            set { _suppressEvents = true; try { ChkShowLegend.IsChecked = value; } finally { _suppressEvents = false; } }
        }
        public bool ShowDataLabels
        {
            get => ChkShowDataLabels.IsChecked == true;
            set { _suppressEvents = true; try { ChkShowDataLabels.IsChecked = value; } finally { _suppressEvents = false; } }
        }
        public bool ShowGrid
        {
            get => ChkShowGrid.IsChecked == true;
            set { _suppressEvents = true; try { ChkShowGrid.IsChecked = value; } finally { _suppressEvents = false; } }
        }
        public bool Stacked
        {
            get => ChkStacked.IsChecked == true;
            set { _suppressEvents = true; try { ChkStacked.IsChecked = value; } finally { _suppressEvents = false; } }
        }

        private void OnOptionChanged(object sender, RoutedEventArgs e)
        {
            // Raised only for changes made by the user; values set through the four properties
            // above are skipped.
            if (!_suppressEvents) OptionsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnExportPdfClicked(object sender, RoutedEventArgs e)
        {
            // Closes the options popup before the host starts the export.
            OptionsToggle.IsChecked = false;
            ExportPdfRequested?.Invoke(this, EventArgs.Empty);
        }


        public string Subtitle
        {
            get => SubtitleLabel.Text;
            set => SubtitleLabel.Text = value ?? "";
        }


        public void SetFilterButtonLabel(string text)
            => FilterBtnLabel.Text = text ?? SeldeTro.Localization.L.Get("Timeline_FilterItems");

        /// <summary>
        /// Replaces the whole item set; a null argument leaves an empty list, an empty label count
        /// and no chips.
        /// </summary>
        public void SetItems(IEnumerable<FilterItemVm> items)
        {
            _items.Clear();
            foreach (FilterItemVm it in items ?? Enumerable.Empty<FilterItemVm>()) _items.Add(it);

            // Show the All/App/Web filter row only when at least one
            // item carries a kind.
            bool hasKinds = _items.Any(i => i.HasKind);
            KindFilterRow.Visibility = hasKinds ? Visibility.Visible : Visibility.Collapsed;

            // Reset the kind filter to All every time the item set changes.
            SetKindFilter("All");
            RefreshChips();
            RefreshCountLabel();
        }

        /// <summary>
        /// Covers every item, including ones hidden from the list by search or kind. Duplicate
        /// identifiers collapse to the last item's state.
        /// </summary>
        public Dictionary<string, bool> GetVisibility()
        {
            var d = new Dictionary<string, bool>();
            foreach (FilterItemVm it in _items) d[it.Identifier] = it.IsChecked;
            return d;
        }


        private IEnumerable<FilterItemVm> Filtered(string q)
        {
            if (string.IsNullOrEmpty(q)) return _items;
            return _items.Where(i => (i.Name ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private void OnPopupSearchChanged(object sender, TextChangedEventArgs e)
        {
            ApplyListFilter();
        }

        private void OnKindAllClicked(object sender, RoutedEventArgs e) => SetKindFilter("All");
        private void OnKindAppClicked(object sender, RoutedEventArgs e) => SetKindFilter("App");
        private void OnKindWebClicked(object sender, RoutedEventArgs e) => SetKindFilter("Web");

        private void SetKindFilter(string kind)
        {
            // The highlight of all three buttons is restyled each time, so exactly one appears
            // active.
            _kindFilter = kind;
            StyleKindButton(KindAllBtn, kind == "All");
            StyleKindButton(KindAppBtn, kind == "App");
            StyleKindButton(KindWebBtn, kind == "Web");
            ApplyListFilter();
        }

        private static void StyleKindButton(System.Windows.Controls.Button b, bool active)
        {
            if (b == null) return;
            b.Background = active
                ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(79, 70, 229))
                : System.Windows.Media.Brushes.Transparent;
            b.Foreground = active
                ? System.Windows.Media.Brushes.White
                : new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(55, 65, 81));
        }

        private void ApplyListFilter()
        {
            // The kind filter is applied first, then a case-insensitive name match. For example,
            // App with "ed" keeps App items whose name contains "ed" or "ED".
            string q = (PopupSearchBox.Text ?? "").Trim();
            IEnumerable<FilterItemVm> src = _items;
            if (_kindFilter == "App") src = src.Where(i => i.Kind == "App");
            else if (_kindFilter == "Web") src = src.Where(i => i.Kind == "Web");
            if (!string.IsNullOrEmpty(q))
                src = src.Where(i => (i.Name ?? "").IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0);
            bool filtering = _kindFilter != "All" || !string.IsNullOrEmpty(q);
            // When no filter is active, the live _items is shown, so it follows later changes. A
            // filtered view is a snapshot holding the same item objects, so checkbox changes made
            // in it still reach _items.
            PopupList.ItemsSource = filtering ? new ObservableCollection<FilterItemVm>(src) : _items;
            RefreshCountLabel();
        }

        private void OnItemCheckChanged(object sender, RoutedEventArgs e)
        {
            RefreshChips();
            RefreshCountLabel();
            FiltersChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnSelectAllClicked(object sender, RoutedEventArgs e) => Bulk(true);
        private void OnSelectNoneClicked(object sender, RoutedEventArgs e) => Bulk(false);
        private void OnInvertClicked(object sender, RoutedEventArgs e)
        {
            // Inverts only the items currently listed, so a search for "web" flips just the
            // matching items. If ItemsSource is not an item sequence, the full set is used.
            foreach (FilterItemVm i in (PopupList.ItemsSource as IEnumerable<FilterItemVm> ?? _items))
                i.IsChecked = !i.IsChecked;
            RefreshChips();
            RefreshCountLabel();
            FiltersChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Bulk(bool check)
        {
            // Like Invert, this affects only the visible subset; items hidden by search or kind
            // keep their state.
            foreach (FilterItemVm i in (PopupList.ItemsSource as IEnumerable<FilterItemVm> ?? _items))
                i.IsChecked = check;
            RefreshChips();
            RefreshCountLabel();
            FiltersChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnPopupDoneClicked(object sender, RoutedEventArgs e)
        {
            // Only closes the popup; filter changes were already reported as each checkbox
            // changed.
            FilterToggle.IsChecked = false;
        }

        // --- helpers ---

        private void RefreshCountLabel()
        {
            // Counts the full set, not the filtered list. When all 5 items are checked, it shows
            // the "many" text with 5; when 3 are checked, it shows the selected text with 3 and 5.
            // A single checked item uses the singular text.
            int total = _items.Count;
            int selected = _items.Count(i => i.IsChecked);
            PopupCountLabel.Text = selected == total
                ? (total == 1 ? SeldeTro.Localization.L.Get("Timeline_Count_Item_One", total) : SeldeTro.Localization.L.Get("Timeline_Count_Item_Many", total))
                : SeldeTro.Localization.L.Get("Timeline_Count_Selected", selected, total);
        }

        private void RefreshChips()
        {
            // The chip row is rebuilt from scratch each time, listing the first 12 unchecked items
            // in list order.
            ChipsHost.Children.Clear();
            List<FilterItemVm> unselected = _items.Where(i => !i.IsChecked).Take(12).ToList();
            // With nothing hidden, the row is collapsed instead of being left empty.
            if (unselected.Count == 0) { ChipsRow.Visibility = Visibility.Collapsed; return; }
            ChipsRow.Visibility = Visibility.Visible;
            foreach (FilterItemVm i in unselected)
            {
                var chip = new Border
                {
                    Background = new System.Windows.Media.SolidColorBrush(WpfColor.FromArgb(255, 254, 226, 226)),
                    CornerRadius = new CornerRadius(12),
                    Padding = new Thickness(10, 3, 6, 3),
                    Margin = new Thickness(0, 0, 6, 4)
                };
                var row = new StackPanel { Orientation = Orientation.Horizontal };
                row.Children.Add(new TextBlock
                {
                    Text = SeldeTro.Localization.L.Get("Timeline_Chip_Hidden", i.Name),
                    FontSize = 9.5,
                    Foreground = new System.Windows.Media.SolidColorBrush(WpfColor.FromArgb(255, 153, 27, 27)),
                    VerticalAlignment = VerticalAlignment.Center
                });
                // The item travels in Tag, so the click handler knows which item its chip
                // restores.
                var x = new Button
                {
                    Content = "✕",
                    FontSize = 9,
                    Padding = new Thickness(6, 0, 6, 0),
                    Margin = new Thickness(6, 0, 0, 0),
                    Background = Brushes.Transparent,
                    BorderThickness = new Thickness(0),
                    Foreground = new System.Windows.Media.SolidColorBrush(WpfColor.FromArgb(255, 153, 27, 27)),
                    Cursor = Cursors.Hand,
                    Tag = i
                };
                // Re-checking the item and calling RefreshChips removes this chip, together with
                // its own button, from ChipsHost.
                x.Click += (s, _) =>
                {
                    var b = s as Button;
                    if (b != null && b.Tag is FilterItemVm rm)
                    {
                        rm.IsChecked = true;
                        RefreshChips();
                        RefreshCountLabel();
                        FiltersChanged?.Invoke(this, EventArgs.Empty);
                    }
                };
                row.Children.Add(x);
                chip.Child = row;
                ChipsHost.Children.Add(chip);
            }
            // Counted again over all items, because the list above stops at 12. For example, 15
            // hidden items show 12 chips plus a "3 more" note.
            int hidden = _items.Count(i => !i.IsChecked);
            if (hidden > 12)
            {
                ChipsHost.Children.Add(new TextBlock
                {
                    Text = SeldeTro.Localization.L.Get("Timeline_Chip_MoreHidden", hidden - 12),
                    FontStyle = FontStyles.Italic,
                    FontSize = 9.5,
                    Foreground = new System.Windows.Media.SolidColorBrush(WpfColor.FromArgb(255, 107, 114, 128)),
                    Margin = new Thickness(4, 5, 0, 0)
                });
            }
        }
    }
}
