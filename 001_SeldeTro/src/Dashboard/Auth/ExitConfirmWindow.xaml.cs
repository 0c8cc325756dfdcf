/*
 * Modal exit prompt: Cancel closes the window with DialogResult false and Exit closes it with
 * true, so a ShowDialog caller receives the user's choice.
 */
using System.Windows;

namespace SeldeTro.Dashboard.Auth
{
    public partial class ExitConfirmWindow : Window
    {
        public ExitConfirmWindow() => InitializeComponent();

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void OnExitClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
