/*
 * Static helper layer of a PIN prompt window, where each small static method wraps one framework
 * operation. These include reading and trimming the entered PIN, testing its characters, comparing
 * it with the stored PIN, setting DialogResult, loading an avatar image and subscribing input
 * handlers. The static constructor stores the helpers' addresses as unmanaged function pointers in
 * arrays grouped by the step they serve: construction, avatar display, text input, key handling,
 * confirmation, error display, closing, XAML loading, handler wiring and focus. The arrays are
 * static and filled once before the type is first used, so every window instance shares them. The
 * character predicate used by both input and confirmation lives in DelegateCache and is read fresh
 * on each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Brush = System.Windows.Media.Brush;
using Button = System.Windows.Controls.Button;
using ButtonBase = System.Windows.Controls.Primitives.ButtonBase;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using KeyEventHandler = System.Windows.Input.KeyEventHandler;
using Application = System.Windows.Application;

namespace SeldeTro.Dashboard.Home
{
  public partial class AutoLoginPinWindow : Window, IComponentConnector
  {
    /// <summary>
    /// PIN the entry is checked against, fixed for the life of the window. GetCorrectPin hands it
    /// to the confirmation table, where PinsEqual compares with ordinal string ==, so "0123" and
    /// "123" differ, and so do strings that differ only by surrounding spaces.
    /// </summary>
    private readonly string _correctPin;

    // The named elements and _contentLoaded are generated from AutoLoginPinWindow.xaml.

    private static nint[] ConstructorPointers;
    private static nint[] AvatarPointers;
    private static nint[] PinInputPointers;
    private static nint[] PinKeyPointers;
    private static nint[] ConfirmPointers;
    private static nint[] ErrorPointers;
    private static nint[] ClosePointers;
    private static nint[] LoadPointers;
    private static nint[] HandlerPointers;
    private static nint[] FocusPointers;

    /// <summary>
    /// These wrappers forward to instance members or framework calls because C# function pointers
    /// can only address static methods, so instance state is reached through the first parameter.
    /// </summary>
    private static void CallInitializeComponent(AutoLoginPinWindow a) => a.InitializeComponent();
    /// <summary>
    /// Trim throws on a null string, so IsBlank, which accepts null, empty and whitespace-only
    /// input, is the check that can safely run first.
    /// </summary>
    private static string TrimName(string a) => a.Trim();
    private static bool IsBlank(string a) => string.IsNullOrWhiteSpace(a);
    private static string TrimPin(string a) => a.Trim();
    private static TextBlock GetSubtitleText(AutoLoginPinWindow a) => a.SubtitleText;
    private static void SetText(TextBlock a, string b) => a.Text = b;
    private static TextBlock GetPromptText(AutoLoginPinWindow a) => a.PromptText;
    /// <summary>
    /// String.Concat treats null array elements as empty strings, so a missing part drops out
    /// rather than throwing.
    /// </summary>
    private static string ConcatParts(string[] a) => String.Concat(a);
    private static void CallSetAvatar(AutoLoginPinWindow a, string b, string c) => a.SetAvatar(b, c);
    private static void AddLoadedHandler(FrameworkElement a, RoutedEventHandler b) => a.Loaded += b;

    /// <summary>
    /// Each Init method assigns only its own array, so the order of these calls does not change any
    /// table's contents.
    /// </summary>
    static AutoLoginPinWindow()
    {
      InitFocusPointers();
      InitHandlerPointers();
      InitLoadPointers();
      InitClosePointers();
      InitErrorPointers();
      InitConfirmPointers();
      InitPinKeyPointers();
      InitPinInputPointers();
      InitAvatarPointers();
      InitConstructorPointers();
    }

    private static void InitConstructorPointers()
    {
      ConstructorPointers = new nint[12];
      unsafe
      {
        ConstructorPointers[0] = (nint)(delegate*<Window, void>)(&UniqueSourceType);
        ConstructorPointers[1] = (nint)(delegate*<AutoLoginPinWindow, void>)(&CallInitializeComponent);
        ConstructorPointers[2] = (nint)(delegate*<string, string>)(&TrimName);
        ConstructorPointers[3] = (nint)(delegate*<string, bool>)(&IsBlank);
        ConstructorPointers[4] = (nint)(delegate*<string, string>)(&TrimPin);
        ConstructorPointers[5] = (nint)(delegate*<AutoLoginPinWindow, TextBlock>)(&GetSubtitleText);
        ConstructorPointers[6] = (nint)(delegate*<TextBlock, string, void>)(&SetText);
        ConstructorPointers[7] = (nint)(delegate*<AutoLoginPinWindow, TextBlock>)(&GetPromptText);
        ConstructorPointers[8] = (nint)(delegate*<string[], string>)(&ConcatParts);
        ConstructorPointers[9] = (nint)(delegate*<AutoLoginPinWindow, string, string, void>)(&CallSetAvatar);
        ConstructorPointers[11] = (nint)(delegate*<FrameworkElement, RoutedEventHandler, void>)(&AddLoadedHandler);
      }
    }

    /// <summary>
    /// Avatar helpers cover two paths. One builds an initial from a name via TakeSubstring and
    /// ToUpperInvariant, e.g. "mia" with start 0 and length 1 gives "M". The other builds an image
    /// from a file path after the blank and File.Exists checks.
    /// </summary>
    private static TextBlock GetAvatarInitial(AutoLoginPinWindow a) => a.AvatarInitial;
    private static bool IsNameBlank(string a) => System.String.IsNullOrWhiteSpace(a);
    /// <summary>
    /// Substring throws ArgumentOutOfRangeException when start plus length exceeds the string, e.g.
    /// ("", 0, 1), which is why a blank-name check sits beside it.
    /// </summary>
    private static string TakeSubstring(string a, int b, int c) => a.Substring(b, c);
    private static string ToUpper(string a) => a.ToUpperInvariant();
    private static void SetInitialText(TextBlock a, string b) => a.Text = b;
    private static bool IsPathBlank(string a) => string.IsNullOrWhiteSpace(a);
    /// <summary>
    /// File.Exists returns false instead of throwing for null, malformed or inaccessible paths.
    /// </summary>
    private static bool FileExists(string a) => File.Exists(a);
    private static BitmapImage CreateBitmap() => new BitmapImage();
    /// <summary>
    /// BitmapImage accepts CacheOption and UriSource only between BeginInit and EndInit; setting
    /// them after EndInit throws InvalidOperationException, so slots 8 to 12 must run in that
    /// order.
    /// </summary>
    private static void BeginBitmapInit(BitmapImage a) => a.BeginInit();
    private static void SetCacheOption(BitmapImage a, BitmapCacheOption b) => a.CacheOption = b;
    /// <summary>
    /// The single-argument Uri constructor needs an absolute URI, so a relative path throws
    /// UriFormatException, while a full path such as C:\pics\a.png is accepted.
    /// </summary>
    private static Uri CreateUri(string a) => new Uri(a);
    private static void SetUriSource(BitmapImage a, Uri b) => a.UriSource = b;
    private static void EndBitmapInit(BitmapImage a) => a.EndInit();
    private static Ellipse GetAvatarCircle(AutoLoginPinWindow a) => a.AvatarCircle;
    /// <summary>
    /// The bitmap is painted through an ImageBrush onto the ellipse's Fill, with Stretch deciding
    /// how the image is scaled into the circle.
    /// </summary>
    private static ImageBrush CreateImageBrush(ImageSource a) => new(a);
    private static void SetStretch(TileBrush a, Stretch b) => a.Stretch = b;
    private static void SetFill(Shape a, Brush b) => a.Fill = b;
    private static void SetAvatarVisibility(UIElement a, Visibility b) => a.Visibility = b;

    private static void InitAvatarPointers()
    {
      AvatarPointers = new nint[18];
      unsafe
      {
        AvatarPointers[0] = (nint)(delegate*<AutoLoginPinWindow, TextBlock>)(&GetAvatarInitial);
        AvatarPointers[1] = (nint)(delegate*<string, bool>)(&IsNameBlank);
        AvatarPointers[2] = (nint)(delegate*<string, int, int, string>)(&TakeSubstring);
        AvatarPointers[3] = (nint)(delegate*<string, string>)(&ToUpper);
        AvatarPointers[4] = (nint)(delegate*<TextBlock, string, void>)(&SetInitialText);
        AvatarPointers[5] = (nint)(delegate*<string, bool>)(&IsPathBlank);
        AvatarPointers[6] = (nint)(delegate*<string, bool>)(&FileExists);
        AvatarPointers[7] = (nint)(delegate*<BitmapImage>)(&CreateBitmap);
        AvatarPointers[8] = (nint)(delegate*<BitmapImage, void>)(&BeginBitmapInit);
        AvatarPointers[9] = (nint)(delegate*<BitmapImage, BitmapCacheOption, void>)(&SetCacheOption);
        AvatarPointers[10] = (nint)(delegate*<string, Uri>)(&CreateUri);
        AvatarPointers[11] = (nint)(delegate*<BitmapImage, Uri, void>)(&SetUriSource);
        AvatarPointers[12] = (nint)(delegate*<BitmapImage, void>)(&EndBitmapInit);
        AvatarPointers[13] = (nint)(delegate*<AutoLoginPinWindow, Ellipse>)(&GetAvatarCircle);
        AvatarPointers[14] = (nint)(delegate*<ImageSource, ImageBrush>)(&CreateImageBrush);
        AvatarPointers[15] = (nint)(delegate*<TileBrush, Stretch, void>)(&SetStretch);
        AvatarPointers[16] = (nint)(delegate*<Shape, Brush, void>)(&SetFill);
        AvatarPointers[17] = (nint)(delegate*<UIElement, Visibility, void>)(&SetAvatarVisibility);
      }
    }

    /// <summary>
    /// Text is what the current keystroke or composition would insert, not the whole PasswordBox
    /// content.
    /// </summary>
    private static string GetInputText(TextCompositionEventArgs a) => a.Text;

    /// <summary>
    /// Returns whatever DelegateCache.CharFilter holds at call time; while it is null,
    /// Enumerable.All throws ArgumentNullException.
    /// </summary>
    private static Func<char, bool> GetInputDigitFilter() => DelegateCache.CharFilter;

    /// <summary>
    /// Enumerable.All returns true for an empty sequence, so an empty composition passes the
    /// character test.
    /// </summary>
    private static bool AllInputChars(IEnumerable<char> a, Func<char, bool> b) => Enumerable.All(a, b);

    /// <summary>
    /// Setting Handled to true on PreviewTextInput stops the text from reaching the PasswordBox,
    /// which is how rejected characters are kept out.
    /// </summary>
    private static void SetInputHandled(RoutedEventArgs a, bool b)
      => a.Handled = b;

    private static void InitPinInputPointers()
    {
      PinInputPointers = new nint[5];
      unsafe
      {
        PinInputPointers[0] = (nint)(delegate*<TextCompositionEventArgs, string>)(&GetInputText);
        PinInputPointers[1] = (nint)(delegate*<Func<char, bool>>)(&GetInputDigitFilter);
        PinInputPointers[3] = (nint)(delegate*<IEnumerable<char>, Func<char, bool>, bool>)(&AllInputChars);
        PinInputPointers[4] = (nint)(delegate*<RoutedEventArgs, bool, void>)(&SetInputHandled);
      }
    }

    /// <summary>
    /// Key handling reads the pressed key, can route straight to OnConfirm with the original sender
    /// and args, and marks the event handled so it is not processed further.
    /// </summary>
    private static Key GetPressedKey(KeyEventArgs a) => a.Key;

    private static void CallOnConfirm(AutoLoginPinWindow a, object b, RoutedEventArgs c)
      => a.OnConfirm(b, c);

    private static void SetKeyHandled(RoutedEventArgs a, bool b) => a.Handled = b;

    private static void InitPinKeyPointers()
    {
      PinKeyPointers = new nint[3];

      unsafe
      {
        PinKeyPointers[0] = (nint)(delegate*<KeyEventArgs, Key>)(&GetPressedKey);
        PinKeyPointers[1] = (nint)(delegate*<AutoLoginPinWindow, object, RoutedEventArgs, void>)(&CallOnConfirm);
        PinKeyPointers[2] = (nint)(delegate*<RoutedEventArgs, bool, void>)(&SetKeyHandled);
      }
    }

    /// <summary>
    /// Confirmation helpers read PinBox.Password, trim it and measure it, test its characters,
    /// report errors and refocus, compare with _correctPin, set DialogResult and close, or clear
    /// the box.
    /// </summary>
    private static PasswordBox GetPinBoxForConfirm(AutoLoginPinWindow a) => a.PinBox;
    private static string GetPassword(PasswordBox a) => a.Password;
    private static string TrimEntry(string a) => a.Trim();
    /// <summary>
    /// Length counts UTF-16 units after trimming, e.g. " 1234 " becomes "1234" with length 4.
    /// </summary>
    private static int GetLength(string a) => a.Length;
    private static Func<char, bool> GetConfirmDigitFilter() => DelegateCache.CharFilter;
    private static bool AllEntryChars(IEnumerable<char> a, Func<char, bool> b) => Enumerable.All(a, b);
    private static void CallShowError(AutoLoginPinWindow a, string b) => a.ShowError(b);
    private static bool FocusElement(UIElement a) => a.Focus();
    private static string GetCorrectPin(AutoLoginPinWindow a) => a._correctPin;
    private static bool PinsEqual(string a, string b) => a == b;
    /// <summary>
    /// Returns a one-element bool?[] boxed as object rather than a boxed bool, so a consumer must
    /// read element 0.
    /// </summary>
    private static object BoxConfirmResult(bool a) => new bool?[] { a };
    /// <summary>
    /// On a window opened with ShowDialog, setting DialogResult also closes it; on a window not
    /// shown modally it throws InvalidOperationException.
    /// </summary>
    private static void SetConfirmDialogResult(Window a, bool? b) => a.DialogResult = b;
    private static void CloseAfterConfirm(Window a) => a.Close();
    /// <summary>
    /// Clear empties Password so the next attempt starts from an empty box.
    /// </summary>
    private static void ClearPinBox(PasswordBox a) => a.Clear();

    private static void InitConfirmPointers()
    {
      ConfirmPointers = new nint[15];

      unsafe
      {
        ConfirmPointers[0] = (nint)(delegate*<AutoLoginPinWindow, PasswordBox>)(&GetPinBoxForConfirm);
        ConfirmPointers[1] = (nint)(delegate*<PasswordBox, string>)(&GetPassword);
        ConfirmPointers[2] = (nint)(delegate*<string, string>)(&TrimEntry);
        ConfirmPointers[3] = (nint)(delegate*<string, int>)(&GetLength);
        ConfirmPointers[4] = (nint)(delegate*<Func<char, bool>>)(&GetConfirmDigitFilter);
        ConfirmPointers[6] = (nint)(delegate*<IEnumerable<char>, Func<char, bool>, bool>)(&AllEntryChars);
        ConfirmPointers[7] = (nint)(delegate*<AutoLoginPinWindow, string, void>)(&CallShowError);
        ConfirmPointers[8] = (nint)(delegate*<UIElement, bool>)(&FocusElement);
        ConfirmPointers[9] = (nint)(delegate*<AutoLoginPinWindow, string>)(&GetCorrectPin);
        ConfirmPointers[10] = (nint)(delegate*<string, string, bool>)(&PinsEqual);
        ConfirmPointers[11] = (nint)(delegate*<bool, object>)(&BoxConfirmResult);
        ConfirmPointers[12] = (nint)(delegate*<Window, bool?, void>)(&SetConfirmDialogResult);
        ConfirmPointers[13] = (nint)(delegate*<Window, void>)(&CloseAfterConfirm);
        ConfirmPointers[14] = (nint)(delegate*<PasswordBox, void>)(&ClearPinBox);
      }
    }

    /// <summary>
    /// The message text and the ErrorBox visibility are set through separate slots, so showing the
    /// box and changing its text are independent calls.
    /// </summary>
    private static TextBlock GetErrorText(AutoLoginPinWindow a) => a.ErrorText;
    private static void SetErrorText(TextBlock a, string b) => a.Text = b;
    private static Border GetErrorBox(AutoLoginPinWindow a) => a.ErrorBox;
    private static void SetErrorVisibility(UIElement a, Visibility b)
      => a.Visibility = b;

    private static void InitErrorPointers()
    {
      ErrorPointers = new nint[4];
      unsafe
      {
        ErrorPointers[0] = (nint)(delegate*<AutoLoginPinWindow, TextBlock>)(&GetErrorText);
        ErrorPointers[1] = (nint)(delegate*<TextBlock, string, void>)(&SetErrorText);
        ErrorPointers[2] = (nint)(delegate*<AutoLoginPinWindow, Border>)(&GetErrorBox);
        ErrorPointers[3] = (nint)(delegate*<UIElement, Visibility, void>)(&SetErrorVisibility);
      }
    }

    /// <summary>
    /// Same array-wrapped result as BoxConfirmResult: callers unpack element 0 before passing it to
    /// SetDialogResult.
    /// </summary>
    private static object BoxDialogResult(bool a) => new bool?[] { a };
    private static void SetDialogResult(Window a, bool? b) => a.DialogResult = b;
    private static void CloseWindow(Window a) => a.Close();

    private static void InitClosePointers()
    {
      ClosePointers = new nint[3];
      unsafe
      {
        ClosePointers[0] = (nint)(delegate*<bool, object>)(&BoxDialogResult);
        ClosePointers[1] = (nint)(delegate*<Window, bool?, void>)(&SetDialogResult);
        ClosePointers[2] = (nint)(delegate*<Window, void>)(&CloseWindow);
      }
    }

    /// <summary>
    /// _contentLoaded guards the XAML load so a second call does not parse the markup into the same
    /// instance again.
    /// </summary>
    private static bool IsContentLoaded(AutoLoginPinWindow a)
      => a._contentLoaded;

    /// <summary>
    /// The Uri constructor throws UriFormatException when the string does not fit the given
    /// UriKind, e.g. an absolute string with UriKind.Relative.
    /// </summary>
    private static Uri CreateComponentUri(string a, UriKind b)
      => new(a, b);
    /// <summary>
    /// Application.LoadComponent parses the referenced XAML into the existing object, creating the
    /// named elements the other helpers read.
    /// </summary>
    private static void LoadComponentFrom(object a, Uri b) => Application.LoadComponent(a, b);

    private static void InitLoadPointers()
    {
      LoadPointers = new nint[3];
      unsafe
      {
        LoadPointers[0] = (nint)(delegate*<AutoLoginPinWindow, bool>)(&IsContentLoaded);
        LoadPointers[1] = (nint)(delegate*<string, UriKind, Uri>)(&CreateComponentUri);
        LoadPointers[2] = (nint)(delegate*<object, Uri, void>)(&LoadComponentFrom);
      }
    }

    /// <summary>
    /// Handler wiring attaches PreviewTextInput and KeyDown to PinBox and Click to ConfirmButton.
    /// Because += adds a subscription, running the wiring twice makes each handler fire twice.
    /// </summary>
    private static PasswordBox GetPinBoxForHandlers(AutoLoginPinWindow a) => a.PinBox;
    private static void AddPreviewTextInputHandler(UIElement a, TextCompositionEventHandler b)
      => a.PreviewTextInput += b;
    private static void AddKeyDownHandler(UIElement a, KeyEventHandler b)
      => a.KeyDown += b;
    private static void AddClickHandler(ButtonBase a, RoutedEventHandler b)
      => a.Click += b;
    private static Button GetConfirmButton(AutoLoginPinWindow a) => a.ConfirmButton;

    private static void InitHandlerPointers()
    {
      HandlerPointers = new nint[8];
      unsafe
      {
        HandlerPointers[0] = (nint)(delegate*<AutoLoginPinWindow, PasswordBox>)(&GetPinBoxForHandlers);
        HandlerPointers[2] = (nint)(delegate*<UIElement, TextCompositionEventHandler, void>)(&AddPreviewTextInputHandler);
        HandlerPointers[4] = (nint)(delegate*<UIElement, KeyEventHandler, void>)(&AddKeyDownHandler);
        HandlerPointers[6] = (nint)(delegate*<ButtonBase, RoutedEventHandler, void>)(&AddClickHandler);
        HandlerPointers[7] = (nint)(delegate*<AutoLoginPinWindow, Button>)(&GetConfirmButton);
      }
    }

    /// <summary>
    /// UIElement.Focus returns false when the element cannot take keyboard focus yet, e.g. before
    /// it is loaded and visible.
    /// </summary>
    private static PasswordBox GetPinBoxForFocus(AutoLoginPinWindow a) => a.PinBox;
    private static bool FocusPinBox(UIElement a) => a.Focus();

    private static void InitFocusPointers()
    {
      FocusPointers = new nint[2];
      unsafe
      {
        FocusPointers[0] = (nint)(delegate*<AutoLoginPinWindow, PasswordBox>)(&GetPinBoxForFocus);
        FocusPointers[1] = (nint)(delegate*<UIElement, bool>)(&FocusPinBox);
      }
    }

    /// <summary>
    /// Holds the character predicate shared by the input and confirmation tables. Both getters read
    /// it on every call, so replacing it changes both checks at once.
    /// </summary>
    static class DelegateCache
    {
      public static Func<char, bool> CharFilter;
    }
  }
}
