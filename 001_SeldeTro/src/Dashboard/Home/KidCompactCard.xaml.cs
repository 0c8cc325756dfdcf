/*
 * Card control that turns its two button clicks into events carrying the card's KidCompactCardVm,
 * read from DataContext at click time. If DataContext is not that type or nothing is subscribed,
 * the click does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace SeldeTro.Dashboard.Home
{
  /// <summary>
  /// Interaction logic for KidCompactCard.xaml
  /// </summary>
  public partial class KidCompactCard : UserControl
  {
    public KidCompactCard()
    {
      InitializeComponent();
    }
    /// <summary>
    /// The sender is the card itself, and the argument is the same view model instance the card is
    /// bound to.
    /// </summary>
    public event EventHandler<KidCompactCardVm>? ViewActivityRequested;
    public event EventHandler<KidCompactCardVm>? RemoveRequested;
    private void OnViewActivityClicked(object sender, RoutedEventArgs e)
    {
      if (DataContext is KidCompactCardVm vm)
        ViewActivityRequested?.Invoke(this, vm);
    }

    private void OnRemoveClicked(object sender, RoutedEventArgs e)
    {
      if (DataContext is KidCompactCardVm vm)
        RemoveRequested?.Invoke(this, vm);
    }
  }
}
