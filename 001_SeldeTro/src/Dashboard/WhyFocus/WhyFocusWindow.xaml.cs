using System.Windows;
using SeldeTro.Dashboard.GoPremium;
using SeldeTro.Localization;

namespace SeldeTro.Dashboard.WhyFocus
{
    /// <summary>The "Why subscribe?" pitch opened from Help's "Learn more" and from frmWhyFocus; "See plans" leads to the upgrade prompt.</summary>
    public partial class WhyFocusWindow : Window
    {
        public WhyFocusWindow()
        {
            InitializeComponent();
            TitleText.Text = L.Get("WhyFocus_Title");
            MessageText.Text = L.Get("WhyFocus_Message");
        }

        private void OnPlansClicked(object sender, RoutedEventArgs e)
        {
            new GoPremiumWindow(null) { Owner = this }.ShowDialog();
            Close();
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e) => Close();
    }
}
