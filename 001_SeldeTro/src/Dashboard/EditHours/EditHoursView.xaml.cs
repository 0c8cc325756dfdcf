/*
 * Edits a User's minimum daily, weekly and monthly hours. Once the view has loaded, the three
 * boxes show the stored values. OnDigitOnly limits typing to digits, and OnSaveClicked parses all
 * three boxes, writes them to the user, saves through the shared database context under its lock
 * and reloads the cached user list. Saving and cancelling both end by raising Completed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Utility;
using Brush = System.Windows.Media.Brush;
using UserControl = System.Windows.Controls.UserControl;
using Color = System.Windows.Media.Color;

namespace SeldeTro.Dashboard.EditHours
{
    public partial class EditHoursView : UserControl
    {
        /// <summary>
        /// May be null; a null user fills every box with "0" and makes Save behave like Cancel.
        /// </summary>
        private readonly User _user;

        public event EventHandler Completed;

        /// <summary>
        /// A frozen brush cannot be changed, so one static instance can be shared by every view.
        /// </summary>
        private static Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }

        private static readonly Brush OkBrush = Freeze(new SolidColorBrush(Color.FromArgb(0xFF, 0x16, 0xA3, 0x4A)));
        private static readonly Brush ErrBrush = Freeze(new SolidColorBrush(Color.FromArgb(0xFF, 0xDC, 0x26, 0x26)));

        public EditHoursView(User user)
        {
            InitializeComponent();
            _user = user;

            Loaded += (_, __) =>
            {
                DailyBox.Text = _user?.MinOneDayHour?.ToString() ?? "0";
                WeeklyBox.Text = _user?.MinOneWeekHour?.ToString() ?? "0";
                MonthlyBox.Text = _user?.MinOneMonthHour?.ToString() ?? "0";
                DailyBox.Focus();
                DailyBox.SelectAll();
            };
        }

        /// <summary>
        /// Digits only — block anything else in the preview-text phase so the
        /// caret never advances on a non-digit.
        /// </summary>
        private void OnDigitOnly(object sender, TextCompositionEventArgs e)
        {
            string txt = e.Text;
            // Rejects the whole composition if any character is not a digit; empty text passes
            // because the loop never runs.
            for (int i = 0; i < txt.Length; i++)
                if (!char.IsDigit(txt[i]))
                {
                    e.Handled = true;
                    return;
                }
        }

        private async void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            if (_user == null) { Cancel(); return; }

            // Empty, non-numeric or over-range text (for example "99999999999") is refused and
            // nothing is saved.
            if (!int.TryParse(DailyBox.Text, out int daily) ||
                !int.TryParse(WeeklyBox.Text, out int weekly) ||
                !int.TryParse(MonthlyBox.Text, out int monthly))
            {
                Show("❌  Invalid number", ErrBrush);
                return;
            }

            try
            {
                // The button is re-enabled only on failure, so a click during the pause below
                // cannot save again or raise Completed twice.
                SaveButton.IsEnabled = false;
                SaveButton.Content = L.Get("Edit_Common_Saving");

                _user.MinOneDayHour = daily;
                _user.MinOneWeekHour = weekly;
                _user.MinOneMonthHour = monthly;

                // The context is a shared static object, so update, save and clear run together
                // under its lock.
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    staticClassApplication.ucCustomDbContextObj.Users.Update(_user);
                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                    // Detaching everything after the save stops a later Update of an instance with
                    // the same key from clashing with one that is still tracked.
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }

                UtilityCl.LoadListOfUsersFromDb();

                Show(L.Get("Edit_Hours_Saved"), OkBrush);
                // The half-second pause keeps the saved message visible before Completed lets the
                // host close the view.
                await System.Threading.Tasks.Task.Delay(500);
                Completed?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"EditHoursView save: {ex}");
                Show("❌  " + ex.Message, ErrBrush);
                SaveButton.IsEnabled = true;
                SaveButton.Content = L.Get("Common_Save");
            }
        }
        private void OnCancelClicked(object sender, RoutedEventArgs e) => Cancel();

        /// <summary>
        /// Raises the same Completed event as a successful save, with no data changed.
        /// </summary>
        private void Cancel()
        {
            Completed?.Invoke(this, EventArgs.Empty);
        }

        private void Show(string text, Brush brush)
        {
            StatusLabel.Text = text;
            StatusLabel.Foreground = brush;
        }
    }
}
