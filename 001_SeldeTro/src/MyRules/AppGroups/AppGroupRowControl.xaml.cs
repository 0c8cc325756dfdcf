/*
 * Shows one app-group row and turns mouse clicks into actions on the bound AppGroupRowVm. A left
 * click flips the row's group membership. A right click builds a one-item hide/show menu. Choosing
 * that item does not change the view model. Instead it raises the bubbling HideToggleRequested
 * routed event for an ancestor to handle. Both handlers do nothing unless DataContext is an
 * AppGroupRowVm.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SeldeTro.Localization;
using UserControl = System.Windows.Controls.UserControl;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MenuItem = System.Windows.Controls.MenuItem;

namespace SeldeTro.MyRules.AppGroups
{
    public partial class AppGroupRowControl : UserControl
    {
        /// <summary>
        /// Bubble routing lets a handler on any ancestor receive this event without subscribing to
        /// each row.
        /// </summary>
        public static readonly RoutedEvent HideToggleRequestedEvent = EventManager.RegisterRoutedEvent(
            "HideToggleRequested", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AppGroupRowControl));

        public event RoutedEventHandler HideToggleRequested
        {
            add { AddHandler(HideToggleRequestedEvent, value); }
            remove { RemoveHandler(HideToggleRequestedEvent, value); }
        }

        public AppGroupRowControl()
        {
            InitializeComponent();
            MouseRightButtonUp += OnRowRightClick;
        }

        // Обычный клик — переключить членство.
        private void OnRowClicked(object sender, MouseButtonEventArgs e)
        {
            // Toggle goes through the IsInGroup setter, so the row's ✓/○ icon and badge text
            // update through binding.
            if (DataContext is AppGroupRowVm vm) vm.Toggle();
        }

        // Правый клик — контекстное меню «скрыть / показать».
        private void OnRowRightClick(object sender, MouseButtonEventArgs e)
        {
            if (DataContext is not AppGroupRowVm vm) return;

            // The menu is rebuilt on every right click, so its label and icon match the current
            // IsHidden value.
            var cm = new ContextMenu();
            // Иконка идёт в MenuItem.Icon. 🙈 — «скрыть», 👁 — «показать».
            var hideItem = new MenuItem
            {
                Header = vm.IsHidden ? L.Get("AppGroups_Ctx_UnhideRow") : L.Get("AppGroups_Ctx_HideRow"),
                Icon = new TextBlock
                {
                    Text = vm.IsHidden ? "👁" : "🙈",
                    FontFamily = new System.Windows.Media.FontFamily("Segoe UI Emoji"),
                },
            };
            // This control is the event source, so the handler can reach the row's DataContext
            // from it.
            hideItem.Click += (s, a) =>
                RaiseEvent(new RoutedEventArgs(HideToggleRequestedEvent, this));
            cm.Items.Add(hideItem);
            ContextMenu = cm;
            cm.IsOpen = true;
            // Marking the event handled stops the right-button release from bubbling further after
            // the menu opens.
            e.Handled = true;
        }
    }
}
