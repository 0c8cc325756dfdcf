/*
 * A row in the categories list that turns its own clicks into two bubbling routed events,
 * SetLimitRequested and SelectionToggled. A parent can therefore handle every row with one handler
 * and use the event source to tell which row acted.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;

namespace SeldeTro.MyRules.Categories;

/// <summary>
/// Row for the Categories list.
/// Fires SetLimitRequested on row click or chip click; SelectionToggled when its checkbox toggles.
/// </summary>
public partial class CategoryRowControl : UserControl
{
    /// <summary>
    /// Bubbling lets an ancestor subscribe once for all rows instead of attaching to each one.
    /// </summary>
    public static readonly RoutedEvent SetLimitRequestedEvent = EventManager.RegisterRoutedEvent(
        "SetLimitRequested", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CategoryRowControl));

    public static readonly RoutedEvent SelectionToggledEvent = EventManager.RegisterRoutedEvent(
        "SelectionToggled", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CategoryRowControl));

    public event RoutedEventHandler SetLimitRequested
    {
        add { AddHandler(SetLimitRequestedEvent, value); }
        remove { RemoveHandler(SetLimitRequestedEvent, value); }
    }

    public event RoutedEventHandler SelectionToggled
    {
        add { AddHandler(SelectionToggledEvent, value); }
        remove { RemoveHandler(SelectionToggledEvent, value); }
    }

    public CategoryRowControl()
    {
        InitializeComponent();
    }

    private void OnRowClicked(object sender, MouseButtonEventArgs e)
    {
        // Raised with this control as the source, so handlers can tell which row was clicked.
        RaiseEvent(new RoutedEventArgs(SetLimitRequestedEvent, this));
    }

    private void OnCheckChanged(object sender, RoutedEventArgs e)
    {
        // Marks the checkbox's own event handled, so ancestors see only SelectionToggled from this
        // row.
        e.Handled = true;
        RaiseEvent(new RoutedEventArgs(SelectionToggledEvent, this));
    }

    private void OnSetLimitChipClicked(object sender, RoutedEventArgs e)
    {
        // Marks the chip's click handled so it stops bubbling, then raises the same request that a
        // row click gives.
        e.Handled = true;
        RaiseEvent(new RoutedEventArgs(SetLimitRequestedEvent, this));
    }
}
