/*
 * Shows a modal prompt for a premium-only feature, using the caller's message or a localized
 * default when it is blank, and lets the user open the pricing page or cancel; the dialog result
 * tells the caller which button closed it.
 */
using System.Diagnostics;
using System.Windows;
using SeldeTro.Localization;

namespace SeldeTro.Dashboard.GoPremium
{
    // "Unlock Premium" prompt for a gated feature.
    public partial class GoPremiumWindow : Window
    {
        public GoPremiumWindow(string message)
        {
            InitializeComponent();
            MessageText.Text = string.IsNullOrWhiteSpace(message)
                ? L.Get("GoPremium_DefaultMessage")
                : message;
        }

        // Open the pricing page.
        private void OnUpgradeClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = "https://vendor-site.example/product.html#Pricing", UseShellExecute = true });
                // The stat call has its own try, so if recording fails, the error box is not shown
                // and the dialog still closes.
                try { ActivityStat.AddData("ProFeature", 1); } catch { }
            }
            catch (System.Exception ex)
            {
                System.Windows.MessageBox.Show(L.Get("GoPremium_OpenPageError") + "\n\n" + ex.Message,
                    L.Get("Common_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // DialogResult is true after Upgrade even when the page failed to open, so callers
            // learn only which button was pressed.
            DialogResult = true;
            Close();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
