/*
 * A modal confirmation shown before a Zen session starts; the caller shows it and then reads
 * Confirmed. Closing it without either button leaves Confirmed at its default of false.
 */
using System.Windows;
using SeldeTro.Localization;

namespace SeldeTro.Dashboard.ZenMode
{
    public partial class ZenModeConfirmWindow : Window
    {
        public bool Confirmed { get; private set; }

        public ZenModeConfirmWindow(int durationMinutes, int? appCount = null)
        {
            InitializeComponent();
            // Uses the multi text only when appCount is above 1. For example, (25, 3) shows the
            // text with 25 and 3, while (25, 1), (25, 0) or (25, null) show the single text with
            // 25 only.
            if (appCount.HasValue && appCount.Value > 1)
            {
                SubtitleLabel.Text = L.Get("Zen_ConfirmSubtitleMulti", durationMinutes, appCount.Value);
            }
            else
            {
                SubtitleLabel.Text = L.Get("Zen_ConfirmSubtitleSingle", durationMinutes);
            }
        }

        private void OnConfirmClicked(object sender, RoutedEventArgs e)
        {
            Confirmed = true;
            Close();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            Confirmed = false;
            Close();
        }
    }
}
