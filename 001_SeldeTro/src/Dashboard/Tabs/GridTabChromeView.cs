/*
 * Provides the date-range and filter bar shown above a grid tab: start and end date pickers,
 * Day/Week/Month preset buttons, previous/next stepping, a filter box, status and validation
 * labels, and an optional extra button. Preset and step clicks work out a range and write both
 * pickers while _settingRange is true, so the selection handler keeps the preset, and then raise
 * SearchRequested. A picker change made by hand switches the preset to Custom, and stepping then
 * shifts the range by its own length. SetLoading swaps the filter status for a loading message and
 * restores it afterwards; SetFilterStatus calls made during loading are held until then.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using UserControl = System.Windows.Controls.UserControl;
using Button = System.Windows.Controls.Button;
using Brush = System.Windows.Media.Brush;
using Color = System.Windows.Media.Color;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;

namespace SeldeTro.Dashboard.Tabs
{
    public partial class GridTabChromeView : UserControl
    {
        /// <summary>
        /// Frozen brushes are immutable, so these static instances can be shared by every view and
        /// need no change tracking.
        /// </summary>
        private static System.Windows.Media.Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }
        private static readonly Brush RedBrush = Freeze(new SolidColorBrush(Color.FromRgb(0xDC, 0x35, 0x45)));
        private static readonly Brush GreenBrush = Freeze(new SolidColorBrush(Color.FromRgb(0x28, 0xA7, 0x45)));
        private static readonly Brush PresetOnBg = Freeze(new SolidColorBrush(Color.FromRgb(0x7C, 0x5C, 0xF6)));
        private static readonly Brush PresetOnFg = Freeze(new SolidColorBrush(Color.FromRgb(0xFF, 0xFF, 0xFF)));
        /// <summary>
        /// Fully transparent, so an inactive preset button shows whatever is behind it.
        /// </summary>
        private static readonly Brush PresetOffBg = Freeze(new SolidColorBrush(Color.FromArgb(0, 0, 0, 0)));
        private static readonly Brush PresetOffFg = Freeze(new SolidColorBrush(Color.FromRgb(0x47, 0x55, 0x69)));

        private enum RangePreset { Custom, Day, Week, Month }
        /// <summary>
        /// Starts as Day because the constructor sets both pickers to today.
        /// </summary>
        private RangePreset _preset = RangePreset.Day;
        /// <summary>
        /// True only while code writes the pickers; OnFilterChanged reads it to tell those writes
        /// from user edits.
        /// </summary>
        private bool _settingRange;

        public event EventHandler SearchRequested;
        public event EventHandler FilterChanged;

        public GridTabChromeView()
        {
            InitializeComponent();
            _settingRange = true;
            StartDatePicker.SelectedDate = System.DateTime.Today;
            EndDatePicker.SelectedDate = System.DateTime.Today;
            _settingRange = false;
            UpdateStepperUi();
        }

        // ====== Boton-Group ======
        private void OnPresetDay(object sender, RoutedEventArgs e) => ApplyPreset(RangePreset.Day);
        private void OnPresetWeek(object sender, RoutedEventArgs e) => ApplyPreset(RangePreset.Week);
        private void OnPresetMonth(object sender, RoutedEventArgs e) => ApplyPreset(RangePreset.Month);

        private void ApplyPreset(RangePreset p)
        {
            _preset = p;
            var t = System.DateTime.Today;
            switch (p)
            {
                case RangePreset.Day: SetRangeAndSearch(t, t); break;
                // Example: if today is Wednesday the 10th, the range is Monday the 8th to Sunday
                // the 14th.
                case RangePreset.Week: { var mon = MondayOf(t); SetRangeAndSearch(mon, mon.AddDays(6)); break; }
                // The last day is the first of next month minus one day, so February in a leap
                // year ends on the 29th.
                case RangePreset.Month: { var first = new System.DateTime(t.Year, t.Month, 1); SetRangeAndSearch(first, first.AddMonths(1).AddDays(-1)); break; }
            }
        }

        // ====== Schritt-Buttons (Perioode rückwärts / vorwärts) ======
        private void OnPrevRange(object sender, RoutedEventArgs e) => Step(-1);
        private void OnNextRange(object sender, RoutedEventArgs e) => Step(+1);

        private void Step(int dir)
        {
            var s = StartDate.Date; var en = EndDate.Date;
            // Orders a reversed range so each case below steps from the earlier date.
            if (en < s) { var tmp = en; en = s; s = tmp; }
            System.DateTime ns, nen;
            switch (_preset)
            {
                case RangePreset.Day:
                    ns = s.AddDays(dir); nen = ns;
                    break;
                case RangePreset.Week:
                    { var mon = MondayOf(s).AddDays(7 * dir); ns = mon; nen = mon.AddDays(6); break; }
                case RangePreset.Month:
                    { var first = new System.DateTime(s.Year, s.Month, 1).AddMonths(dir); ns = first; nen = first.AddMonths(1).AddDays(-1); break; }
                default:
                    {
                        // Inclusive day count. Example: the 3rd to the 5th gives span 3, so a
                        // forward step gives the 6th to the 8th.
                        var span = (en - s).Days + 1;
                        ns = s.AddDays(span * dir); nen = en.AddDays(span * dir);
                        break;
                    }
            }
            // Only the new start is checked, so a week or month that starts today or earlier may
            // still end in the future.
            if (dir > 0 && ns > System.DateTime.Today) return; // כפתור ההבא מושבת בעתיד בכל מקרה
            SetRangeAndSearch(ns, nen);
        }

        private void SetRangeAndSearch(System.DateTime s, System.DateTime en)
        {
            _settingRange = true;
            StartDatePicker.SelectedDate = s;
            EndDatePicker.SelectedDate = en;
            _settingRange = false;
            ValidationLabel.Text = "";
            UpdateStepperUi();
            SearchRequested?.Invoke(this, EventArgs.Empty);
        }

        private static System.DateTime MondayOf(System.DateTime d)
        {
            int dow = ((int)d.DayOfWeek + 6) % 7; // Mon=0 ... Sun=6
            // DayOfWeek numbers Sunday as 0, so a Sunday maps to 6 and goes back six days to its
            // Monday.
            return d.Date.AddDays(-dow);
        }

        private void UpdateStepperUi()
        {
            SetPresetLook(DayPresetBtn, _preset == RangePreset.Day);
            SetPresetLook(WeekPresetBtn, _preset == RangePreset.Week);
            SetPresetLook(MonthPresetBtn, _preset == RangePreset.Month);
            // Next is disabled once the range reaches today, even though Step itself only checks
            // the new start date.
            NextRangeBtn.IsEnabled = EndDate.Date < System.DateTime.Today;
        }

        private static void SetPresetLook(Button b, bool active)
        {
            if (b == null) return;
            b.Background = active ? PresetOnBg : PresetOffBg;
            b.Foreground = active ? PresetOnFg : PresetOffFg;
            b.FontWeight = active ? FontWeights.SemiBold : FontWeights.Normal;
        }

        public string Title { get => TitleLabel.Text; set => TitleLabel.Text = value ?? ""; }
        /// <summary>
        /// An empty picker counts as today.
        /// </summary>
        public System.DateTime StartDate => StartDatePicker.SelectedDate ?? System.DateTime.Today;
        public System.DateTime EndDate => EndDatePicker.SelectedDate ?? System.DateTime.Today;
        public string FilterText => FilterBox.Text ?? "";

        public void SetFilterStatus(string text)
        {
            // While loading, the text is stored and shown when SetLoading(false) runs, so the
            // loading message is not overwritten.
            if (_isLoading) { _statusBeforeLoad = text ?? ""; return; }
            FilterStatusLabel.Text = text ?? "";
        }

        public void SetBreakdown(string text)
        {
            BreakdownLabel.Text = text ?? "";
            BreakdownLabel.Visibility = string.IsNullOrWhiteSpace(text)
                ? Visibility.Collapsed : Visibility.Visible;
        }

        public void SetValidation(string text, bool isError)
        {
            ValidationLabel.Text = text ?? "";
            ValidationLabel.Foreground = isError ? RedBrush : GreenBrush;
        }

        public void ShowRemoteFetchStatus(RemoteActivityData.FetchOutcome o)
        {
            // Shows nothing on success or null. A result from a saved copy shows its save time in
            // the general short date/time format.
            if (o is null || o.Ok) return;
            string msg = o.FromSavedCopy
                ? L.Get("Tabs_RemoteFetchStale", o.SavedAtLocal?.ToString("g") ?? "")
                : L.Get("Tabs_RemoteFetchFailed");
            SetValidation(msg, isError: true);
        }

        private bool _isLoading;
        private string _statusBeforeLoad;
        public void SetLoading(bool isLoading)
        {
            if (isLoading)
            {
                // Captures the status only on the first call, so a repeated SetLoading(true) does
                // not save the loading text as the status to restore.
                if (!_isLoading) _statusBeforeLoad = FilterStatusLabel.Text;
                _isLoading = true;
                FilterStatusLabel.Text = "⏳ " + L.Get("Tabs_Grid_Loading");
                FilterStatusLabel.FontWeight = FontWeights.SemiBold;
                FilterStatusLabel.Foreground = Freeze(new SolidColorBrush(Color.FromRgb(0x25, 0x63, 0xEB)));
            }
            else
            {
                _isLoading = false;
                FilterStatusLabel.FontWeight = FontWeights.Normal;
                FilterStatusLabel.Text = _statusBeforeLoad ?? "";
                _statusBeforeLoad = null;
            }
        }

        public event EventHandler ExtraButtonClicked;
        // The application tab (ucApplicationTab.cs) reloads on Search and exports from the extra
        // button; no other tab listens to these two.
        public event EventHandler ReloadRequested;
        public event EventHandler ExportRequested;

        public void ShowExtraButton(string text)
        {
            ExtraButton.Content = text;
            ExtraButton.Visibility = Visibility.Visible;
        }

        private void OnExtraButtonClicked(object sender, RoutedEventArgs e)
        {
            ExtraButtonClicked?.Invoke(this, EventArgs.Empty);
            // One click raises both events, in this order.
            ExportRequested?.Invoke(this, EventArgs.Empty);
        }

        private void OnSearchClicked(object sender, RoutedEventArgs e)
        {
            SearchRequested?.Invoke(this, EventArgs.Empty);
            // Raises both events for one click; SearchRequested fires first.
            ReloadRequested?.Invoke(this, EventArgs.Empty);
        }

        private void OnFilterTextChanged(object sender, TextChangedEventArgs e) =>
            Dispatcher.BeginInvoke(new System.Action(() => FilterChanged?.Invoke(this, EventArgs.Empty)));

        private void OnFilterChanged(object sender, SelectionChangedEventArgs e)
        {
            ValidationLabel.Text = "";
            // Writes made by the preset and step code are skipped here, so they keep their preset.
            if (!_settingRange)
            {
                // שינוי יד מצויר — לא תואם שום פריסטה
                _preset = RangePreset.Custom;
                UpdateStepperUi();
            }
        }
    }
}
