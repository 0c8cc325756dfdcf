/*
 * Turns a mouse click on a card into an OpenRequested event that carries the ScreenshotItemVm
 * bound to the card.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;
using System.Windows.Input;

namespace SeldeTro.Dashboard.Screenshots
{
    public partial class ScreenshotCardControl : UserControl
    {
        public event EventHandler<ScreenshotItemVm> OpenRequested;

        public ScreenshotCardControl()
        {
            InitializeComponent();
        }

        private void OnCardClicked(object sender, MouseButtonEventArgs e)
        {
            // No event is raised while the DataContext is null or of another type, so listeners
            // always receive an item.
            if (DataContext is ScreenshotItemVm vm)
                OpenRequested?.Invoke(this, vm);
        }
    }
}
