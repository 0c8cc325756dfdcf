/*
 * Forwards a click on its open button as the OpenRequested event, raised only when a handler is
 * attached, leaving the owner to decide what opening does.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace SeldeTro.Dashboard.MyRulesEntry
{
    public partial class MyRulesEntryView : UserControl
    {
        public event EventHandler OpenRequested;

        public MyRulesEntryView() => InitializeComponent();

        private void OnOpenClicked(object sender, RoutedEventArgs e)
        {
            OpenRequested?.Invoke(this, EventArgs.Empty);
        }
    }
}
