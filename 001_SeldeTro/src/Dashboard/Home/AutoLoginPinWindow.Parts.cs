using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SeldeTro.Localization;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace SeldeTro.Dashboard.Home
{
  // The constructor and the step methods the pointer tables name (see AutoLoginPinWindow.xaml.cs).
  public partial class AutoLoginPinWindow
  {
    /// <summary>Asks for the child's PIN before auto-login is switched to that child; DialogResult true on a match.</summary>
    public AutoLoginPinWindow(string name, string correctPin, string imagePath)
    {
      DelegateCache.CharFilter ??= char.IsDigit;
      InitializeComponent();
      name = string.IsNullOrWhiteSpace(name) ? "" : name.Trim();
      _correctPin = (correctPin ?? "").Trim();
      SubtitleText.Text = name;
      PromptText.Text = string.Concat(new[] { L.Get("Enter the PIN of"), " ", name, " ", L.Get("to log in automatically.") });
      SetAvatar(name, imagePath);
      Loaded += (_, _) => PinBox.Focus();
    }

    /// <summary>The base constructor step of the constructor table (slot 0); Window's constructor has already run.</summary>
    private static void UniqueSourceType(Window a) { }

    private void SetAvatar(string name, string imagePath)
    {
      if (!string.IsNullOrWhiteSpace(name))
        AvatarInitial.Text = name.Substring(0, 1).ToUpperInvariant();
      if (string.IsNullOrWhiteSpace(imagePath) || !File.Exists(imagePath)) return;
      var bmp = new BitmapImage();
      bmp.BeginInit();
      bmp.CacheOption = BitmapCacheOption.OnLoad;
      bmp.UriSource = new Uri(imagePath);
      bmp.EndInit();
      AvatarCircle.Fill = new ImageBrush(bmp) { Stretch = Stretch.UniformToFill };
      AvatarInitial.Visibility = Visibility.Collapsed;
    }

    private void OnPinPreviewTextInput(object sender, TextCompositionEventArgs e)
      => e.Handled = !e.Text.All(DelegateCache.CharFilter);

    private void OnPinKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key != Key.Enter) return;
      OnConfirm(sender, e);
      e.Handled = true;
    }

    private void OnConfirm(object sender, RoutedEventArgs e)
    {
      string entry = PinBox.Password.Trim();
      if (entry.Length == 0 || !entry.All(DelegateCache.CharFilter))
      {
        ShowError(L.Get("Please enter the PIN."));
        PinBox.Focus();
        return;
      }
      if (entry == _correctPin)
      {
        DialogResult = true;
        Close();
        return;
      }
      ShowError(L.Get("Incorrect PIN. Please try again."));
      PinBox.Clear();
      PinBox.Focus();
    }

    private void OnCancel(object sender, RoutedEventArgs e)
    {
      DialogResult = false;
      Close();
    }

    private void ShowError(string message)
    {
      ErrorText.Text = message;
      ErrorBox.Visibility = Visibility.Visible;
    }
  }
}
