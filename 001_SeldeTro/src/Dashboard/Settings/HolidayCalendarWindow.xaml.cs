/*
 * Edits a set of named holiday calendars, each holding its own list of dated, labelled entries,
 * loaded from and saved back through the calendar service. The constructor copies the loaded
 * calendars into view models bound to the list. Selecting one fills the detail panel by binding
 * that calendar's Dates collection directly, so edits to dates change the in-memory models at
 * once. Nothing is persisted until Save checks the names and passes the whole set to SaveAll. When
 * org policy reports the install as managed, the buttons are disabled and every mutating handler
 * returns early.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using CalendarService = SeldeTro.BusinessLogic.HolidayCalendarService;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.Dashboard.Settings
{
    public partial class HolidayCalendarWindow : Window
    {
        private readonly System.Collections.ObjectModel.ObservableCollection<CalVm> _calendars;
        /// <summary>
        /// Set while code itself writes NameBox.Text, so NameBox_Changed does not copy that text
        /// back into the selected calendar's Name.
        /// </summary>
        private bool _suppressName;
        private readonly bool _readOnly;

        /// <summary>Per-date row for the dates grid (display string + stored label).</summary>
        private sealed class DateVm
        {
            public string Date { get; set; } = "";
            public string Label { get; set; } = "";
            /// <summary>
            /// DateTime.TryParse uses the current culture; a stored value that fails to parse is
            /// shown unchanged.
            /// </summary>
            public string DateDisplay => DateTime.TryParse(Date, out var d) ? d.ToString("dd MMM yyyy (ddd)") : Date;
        }

        /// <summary>A calendar VM. Each calendar owns its own independent list of dates.</summary>
        private sealed class CalVm : System.ComponentModel.INotifyPropertyChanged
        {
            private string _name = "";
            public string Name
            {
                get => _name;
                // Null becomes an empty string, and raising PropertyChanged lets the list show the
                // new name as the user types.
                set { _name = value ?? ""; PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Name))); }
            }
            public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
            public System.Collections.ObjectModel.ObservableCollection<DateVm> Dates { get; } = new();
        }

        public HolidayCalendarWindow()
        {
            InitializeComponent();

            _calendars = new System.Collections.ObjectModel.ObservableCollection<CalVm>();
            foreach (var c in CalendarService.LoadAll())
            {
                var cal = new CalVm { Name = c.Name };
                foreach (var item in CalendarService.ParseDates(c.DatesJson))
                    cal.Dates.Add(new DateVm { Date = item.date, Label = item.label });
                _calendars.Add(cal);
            }

            CalendarList.ItemsSource = _calendars;

            _readOnly = OrgPolicyService.IsManaged;
            if (_readOnly)
            {
                NewBtn.IsEnabled = DeleteBtn.IsEnabled = SaveBtn.IsEnabled = false;
                LockdownBanner.Visibility = Visibility.Visible;
            }

            // With calendars present, the selection change is expected to fill the detail panel;
            // with none, UpdateDetail runs directly and clears and disables it.
            if (_calendars.Count > 0) CalendarList.SelectedIndex = 0; else UpdateDetail();
        }

        private CalVm? Selected => CalendarList.SelectedItem as CalVm;

        // ---------- list + detail ----------

        private void ClearDetail()
        {
            // Guarded so that blanking the box does not rename anything.
            _suppressName = true;
            NameBox.Text = "";
            _suppressName = false;
            DatesList.ItemsSource = null;
            DetailPanel.IsEnabled = false;
            DatesHeader.Text = "";
        }

        private void UpdateDetail()
        {
            var cal = Selected;
            if (cal == null) { ClearDetail(); return; }
            _suppressName = true;
            NameBox.Text = cal.Name;
            _suppressName = false;
            // Binds the live collection, so the grid reflects later adds and removes without
            // rebinding.
            DatesList.ItemsSource = cal.Dates;
            DetailPanel.IsEnabled = true;
            // The count is only refreshed here, which is why each date add or remove ends by
            // calling UpdateDetail.
            DatesHeader.Text = $"{cal.Dates.Count} holiday(s)";
        }

        private void CalendarList_Changed(object sender, SelectionChangedEventArgs e)
        {
            UpdateDetail();
        }

        private void NameBox_Changed(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (_suppressName) return;
            if (CalendarList.SelectedItem is not CalVm cur) return;
            cur.Name = NameBox.Text;
        }

        // ---------- calendar management ----------

        private void NewCalendar_Click(object sender, RoutedEventArgs e)
        {
            if (_readOnly) return;
            var cal = new CalVm { Name = NextCalName() };
            _calendars.Add(cal);
            CalendarList.SelectedItem = cal;
            NameBox.Focus();
            NameBox.SelectAll();
        }

        private void DeleteCalendar_Click(object sender, RoutedEventArgs e)
        {
            if (_readOnly) return;
            if (CalendarList.SelectedItem is not CalVm cur) return;
            // Any answer other than Yes leaves the list unchanged.
            if (MessageBox.Show(this, "Delete holiday calendar \"" + cur.Name + "\"?", "BrimeRex", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;
            _calendars.Remove(cur);
            // Moves the selection to the first remaining calendar; if none remain, UpdateDetail
            // clears the panel.
            if (_calendars.Count > 0) CalendarList.SelectedIndex = 0;
            UpdateDetail();
        }

        // ---------- per-calendar dates ----------

        private void CalendarDates_Add(object sender, RoutedEventArgs e)
        {
            if (_readOnly) return;
            if (CalendarList.SelectedItem is not CalVm cur) return;
            var picked = AddDatePicker.SelectedDate;
            if (!picked.HasValue)
            {
                Status("Pick a date to add.", true);
                return;
            }
            // Invariant yyyy-MM-dd keys make the ordinal sort below equal chronological order, and
            // the duplicate check compares these exact strings.
            var ymd = picked.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (cur.Dates.FirstOrDefault(x => x.Date == ymd) != null)
            {
                Status(ymd + " is already in this calendar.", true);
                return;
            }
            cur.Dates.Add(new DateVm { Date = ymd, Label = (AddLabelBox.Text ?? "").Trim() });
            // Sorting happens after appending, then the same collection is refilled in place so
            // the grid's binding stays on the same instance.
            var sorted = cur.Dates.OrderBy(x => x.Date, StringComparer.Ordinal).ToList();
            cur.Dates.Clear();
            foreach (var s in sorted) cur.Dates.Add(s);
            AddLabelBox.Text = "";
            UpdateDetail();
        }

        private void CalendarDates_Remove(object sender, RoutedEventArgs e)
        {
            if (_readOnly) return;
            var cur = Selected;
            // The remove button sits inside a row, so its DataContext is that row's DateVm.
            if (cur == null || (sender as FrameworkElement)?.DataContext is not DateVm d) return;
            cur.Dates.Remove(d);
            UpdateDetail();
        }

        // ---------- save ----------

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            if (_readOnly) return;

            // Names are compared trimmed and case-insensitively, so "Team" and " team " count as
            // duplicates.
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var c in _calendars)
            {
                // Whitespace-only names are rejected too, and the first failing calendar stops the
                // save with an error status.
                if (string.IsNullOrWhiteSpace(c.Name))
                {
                    Status("Every calendar needs a name.", true);
                    return;
                }
                if (!seen.Add(c.Name.Trim()))
                {
                    Status($"Duplicate calendar name: {c.Name.Trim()}", true);
                    return;
                }
            }

            try
            {
                // Names are trimmed on save; labels are stored as entered apart from the trim done
                // when they were added.
                var cals = _calendars.Select(c => new HolidayCalendar
                {
                    Name = (c.Name ?? "").Trim(),
                    DatesJson = CalendarService.SerializeDates(c.Dates.Select(d => new HolidayDateItem
                    {
                        date = d.Date,
                        label = d.Label,
                    }).ToList()),
                }).ToList();

                CalendarService.SaveAll(cals);
                // The window closes only after SaveAll returns; an exception leaves it open with
                // the message shown.
                Close();
            }
            catch (Exception ex)
            {
                Status($"Could not save holiday calendars: {ex.Message}", true);
            }
        }

        private void Status(string message, bool isError)
        {
            StatusText.Text = message;
            // Red for errors, green otherwise.
            StatusText.Foreground = new System.Windows.Media.SolidColorBrush(
                (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(isError ? "#C62828" : "#2E7D32"));
        }

        /// <summary>Picks the next "Company Calendar N" name not already in use.</summary>
        private string NextCalName()
        {
            // Counts up from 1 and returns the first unused number: with numbers 1 and 2 taken, it
            // returns 3. The comparison ignores case but not surrounding spaces.
            for (int i = 1; ; i++)
            {
                var name = "Company Calendar " + i;
                if (_calendars.All(c => !string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))) return name;
            }
        }
    }
}
