/*
 * Turns a card's button clicks into events for the board. Each handler reads the card's
 * DataContext as an AppLimitCardVm and raises the matching event. Edit sends only the app id,
 * while hide and revoke send the whole view-model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace SeldeTro.MyRules.AppLimits
{
    /// <summary>
    /// One app card. Rendered by the board's ItemsControl with DataContext = AppLimitCardVm.
    /// Button clicks are raised as events for the board.
    /// </summary>
    public partial class AppLimitCardControl : UserControl
    {
        public AppLimitCardControl()
        {
            InitializeComponent();
        }

        public event EventHandler<int>? EditRequested;
        public event EventHandler<AppLimitCardVm>? HideToggleRequested;
        public event EventHandler<AppLimitCardVm>? RevokeAllowanceRequested;

        /// <summary>
        /// If the DataContext is not an AppLimitCardVm, or no handler is attached, the click does
        /// nothing. The three handlers follow this same pattern.
        /// </summary>
        private void OnEditClicked(object sender, RoutedEventArgs e)
        {
            if (DataContext is AppLimitCardVm vm)
                EditRequested?.Invoke(this, vm.AppId);
        }

        private void OnRevokeAllowanceClicked(object sender, RoutedEventArgs e)
        {
            if (DataContext is AppLimitCardVm vm)
                RevokeAllowanceRequested?.Invoke(this, vm);
        }

        private void OnHideClicked(object sender, RoutedEventArgs e)
        {
            if (DataContext is AppLimitCardVm vm)
                HideToggleRequested?.Invoke(this, vm);
        }
    }
}
