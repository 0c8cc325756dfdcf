/*
 * Lets the user pick a DateTime through hour (01–12), five-minute and AM/PM combo boxes, kept in
 * step with the two-way Time property. The _populating flag stops selection changes that this
 * control makes itself from being written back to Time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace SeldeTro.Dashboard.Schedules
{
    public partial class TimePickerControl : UserControl
    {
        /// <summary>
        /// The default is today at 09:00, evaluated once when the static field is set up.
        /// </summary>
        public static readonly DependencyProperty TimeProperty =
            DependencyProperty.Register(
                nameof(Time),
                typeof(DateTime),
                typeof(TimePickerControl),
                new FrameworkPropertyMetadata(
                    DateTime.Today.AddHours(9),
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnTimeChanged));

        public DateTime Time
        {
            get => (DateTime)GetValue(TimeProperty);
            set => SetValue(TimeProperty, value);
        }

        /// <summary>
        /// True only while ReflectTime is setting the combos.
        /// </summary>
        private bool _populating;

        public TimePickerControl()
        {
            InitializeComponent();
            PopulateChoices();
            ReflectTime(Time);
        }

        private void PopulateChoices()
        {
            // Hours are two-digit strings, so ReflectTime must format values the same way for
            // SelectedItem to match.
            for (int h = 1; h <= 12; h++) HourCombo.Items.Add(h.ToString("D2"));
            for (int m = 0; m < 60; m += 5) MinuteCombo.Items.Add(m.ToString("D2"));
            AmPmCombo.Items.Add("AM");
            AmPmCombo.Items.Add("PM");
        }

        private static void OnTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TimePickerControl ctrl && !ctrl._populating)
                ctrl.ReflectTime((DateTime)e.NewValue);
        }

        private void ReflectTime(DateTime t)
        {
            _populating = true;
            try
            {
                int h12 = t.Hour % 12;
                if (h12 == 0) h12 = 12;
                HourCombo.SelectedItem = h12.ToString("D2");

                // Minutes round down to a listed step: 21:37 shows 09, 35, PM.
                int m = t.Minute / 5 * 5;
                MinuteCombo.SelectedItem = m.ToString("D2");

                AmPmCombo.SelectedItem = t.Hour >= 12 ? "PM" : "AM";
            }
            finally
            {
                _populating = false;
            }
        }

        private void OnSegmentChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_populating) return;

            int h12 = int.TryParse(HourCombo.SelectedItem as string, out int hx) ? hx : 9;
            int min = int.TryParse(MinuteCombo.SelectedItem as string, out int mx) ? mx : 0;
            bool pm = AmPmCombo.SelectedItem as string == "PM";

            // 12 AM gives 0 and 12 PM gives 12; for example 09 PM gives 21.
            int hour24 = (h12 % 12) + (pm ? 12 : 0);

            // Keeps the existing date part and replaces only hour and minute.
            var baseDate = Time.Date == DateTime.MinValue ? DateTime.Today : Time.Date;
            Time = baseDate.AddHours(hour24).AddMinutes(min);
        }
    }
}
