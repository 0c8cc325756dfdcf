using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;
using Color = System.Windows.Media.Color;
using L = SeldeTro.Localization.L;

namespace SeldeTro.Dashboard.Auth;

public partial class LoginView : System.Windows.Controls.UserControl
{
    private DispatcherTimer? _statusClearTimer;

    // Status palette.
    private static readonly System.Windows.Media.Brush OkBrush   = Freeze(new SolidColorBrush(Color.FromArgb(0xFF, 0x16, 0xA3, 0x4A)));
    private static readonly System.Windows.Media.Brush ErrBrush  = Freeze(new SolidColorBrush(Color.FromArgb(0xFF, 0xDC, 0x26, 0x26)));
    private static readonly System.Windows.Media.Brush InfoBrush = Freeze(new SolidColorBrush(Color.FromArgb(0xFF, 0x25, 0x63, 0xEB)));
    private static readonly System.Windows.Media.Brush WarnBrush = Freeze(new SolidColorBrush(Color.FromArgb(0xFF, 0xD9, 0x77, 0x06)));

    /// <summary>
    /// Frozen brushes are immutable and can be shared by every status update.
    /// </summary>
    private static System.Windows.Media.Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }

    public event System.EventHandler? LoggedIn;

    public LoginView()
    {
        InitializeComponent();
        Loaded += (_, _) =>
        {
            PopulateUserCombo();
            PinBox.Focus();
        };
    }

    // ---------------- Data ----------------

    private void PopulateUserCombo()
    {
        // Clearing first keeps repeated Loaded events from duplicating entries.
        UserCombo.Items.Clear();
        // Non-kid users sort first (true before false), then by name; a null user list leaves the
        // combo empty.
        foreach (var u in (staticClassApplication.liUsers ?? new List<User>())
                          .OrderByDescending(u => !u.IsKid)
                          .ThenBy(u => u.Name))
        {
            // Parent users get an admin suffix; kids get their plain name.
            UserCombo.Items.Add(new ComboBoxItem
            {
                Id    = u.Id,
                Name  = u.Name + (u.IsKid ? "" : "  " + L.Get("Auth_Login_AdminSuffix")),
                IsKid = u.IsKid,
            });
        }
        // Preselects the first entry, which is a parent whenever one exists.
        if (UserCombo.Items.Count > 0) UserCombo.SelectedIndex = 0;
    }

    // ---------------- PIN entry guards ----------------

    private void OnPinPreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        // Block any non-digit character at the keystroke level.
        var s = e.Text;
        // Pasted text can carry several characters; any single non-digit rejects the whole input.
        // char.IsDigit also accepts non-ASCII decimal digits.
        for (int i = 0; i < s.Length; i++)
        {
            if (!char.IsDigit(s[i]))
            {
                e.Handled = true;
                ShowTransientStatus(L.Get("Auth_Status_DigitsOnlyPin"), ErrBrush);
                return;
            }
        }
    }

    private void OnPinKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            // Enter inside the PIN box = click Login.
            OnLoginClicked(sender, new RoutedEventArgs());
            e.Handled = true;
        }
    }

    // ---------------- Actions ----------------

    /// <summary>PIN recovery: email the selected user's PIN.</summary>
    private async void OnForgotPinClicked(object sender, RoutedEventArgs e)
    {
        // An empty selection yields 0, and ids of zero or below count as no selection.
        var selectedId = (UserCombo.SelectedItem as ComboBoxItem)?.Id ?? 0;
        if (selectedId <= 0)
        {
            ShowStatusPersistent(L.Get("Auth_Status_SelectUserFirst"), WarnBrush);
            return;
        }
        var user = staticClassApplication.liUsers?.FirstOrDefault(u => u.Id == selectedId);
        if (user is null)
        {
            ShowStatusPersistent(L.Get("Auth_Status_UserNotFound"), WarnBrush);
            return;
        }

        ShowStatusPersistent(L.Get("Auth_Status_SendingPinEmail"), InfoBrush);
        try
        {
            var (ok, message) = await ForgotPinHelper.SendPinAsync(user);
            ShowStatusPersistent(message, ok ? OkBrush : ErrBrush);
        }
        catch (System.Exception ex)
        {
            staticClassApplication.logger?.Error($"Login forgot-PIN: {ex}");
            ShowStatusPersistent(L.Get("Auth_Status_FailedToSend", ex.Message), ErrBrush);
        }
    }

    // ---------------- Auto-clear helper ----------------

    /// <summary>Set <see cref="StatusText"/> to a transient message that
    /// vanishes after ~2.5 s. Used for input-validation hints so they
    /// don't sit on screen after the input has been corrected.</summary>
    private void ShowTransientStatus(string text, System.Windows.Media.Brush brush)
    {
        StatusText.Text = text;
        StatusText.Foreground = brush;
        if (_statusClearTimer is null)
        {
            _statusClearTimer = new DispatcherTimer { Interval = System.TimeSpan.FromSeconds(2.5) };
            _statusClearTimer.Tick += (_, _) =>
            {
                StatusText.Text = "";
                // Stopping inside Tick makes the timer one-shot; without it the text would keep
                // being cleared every 2.5 s.
                _statusClearTimer.Stop();
            };
        }
        // Stop then Start restarts the 2.5 s countdown, so each new hint gets its full time
        // instead of being cut short by an earlier one.
        _statusClearTimer.Stop();
        _statusClearTimer.Start();
    }

    /// <summary>Set status text and cancel any in-flight auto-clear so
    /// the message persists.</summary>
    private void ShowStatusPersistent(string text, System.Windows.Media.Brush brush)
    {
        StatusText.Text = text;
        StatusText.Foreground = brush;
        // Cancels any pending auto-clear so an earlier transient hint's timer cannot wipe this
        // message.
        try { _statusClearTimer?.Stop(); } catch { }
    }

    /// <summary>Successful login path: publish user, refresh the legacy
    /// surfaces so they pick up the new user, then tell the host.</summary>
    private async void OnLoginClicked(object sender, RoutedEventArgs e)
    {
        var selectedId = (UserCombo.SelectedItem as ComboBoxItem)?.Id ?? 0;
        // Surrounding whitespace is trimmed before comparison; the stored PIN is not trimmed.
        var pin = (PinBox.Password ?? "").Trim();

        if (selectedId <= 0)       { ShowTransientStatus(L.Get("Auth_Status_SelectUserFirst"), WarnBrush); return; }
        if (string.IsNullOrEmpty(pin)) { ShowTransientStatus(L.Get("Auth_Status_EnterPin"),       WarnBrush); return; }

        // Requires both the selected id and an exact PIN match, so an unknown user and a wrong PIN
        // give the same message.
        var user = staticClassApplication.liUsers?.FirstOrDefault(c => c.Id == selectedId && c.Pin == pin);
        if (user is null) { ShowTransientStatus(L.Get("Auth_Status_InvalidUserOrPin"), ErrBrush); return; }

        // Publish to the global state.
        staticClassApplication.CurrentLoggedInUser = user;
        LINQtoSQLClassesDataContext.fldstrLoggedInUserName = user;
        staticClassApplication.currentActiveUserId = user.Id;

        // Remember this user as the machine's auto-login target.
        staticClassApplication.RememberMemberAutoLogin(user.Id);

        // Refresh the WinForms top-of-screen logged-user label.
        try { staticClassApplication.frmMain?.UpdateLoggedUserMessageOnTop(); } catch { }

        // Refresh the running-apps window so its user list reflects the
        // newly logged-in user immediately.
        try { staticClassApplication.frmRunningAppsObj?.frmRunningApps_Load(null, null); } catch { }

        // Refresh the Home panel of pinned programs so the new user's pins show.
        try
        {
            if (staticClassApplication.ucHomeObj != null)
            {
                System.Action action = () =>
                {
                    try { staticClassApplication.ucHomeObj.RefreshUserFlp(false); } catch { }
                    staticClassApplication.ucHomeObj.BringToFront();
                };
                // ucHomeObj is a WinForms control, so the refresh is marshalled to its owning
                // thread when needed.
                if (staticClassApplication.ucHomeObj.InvokeRequired) staticClassApplication.ucHomeObj.Invoke(action); else action();
            }
        }
        catch { /* Home UC may not be wired up at this point */ }

        ShowStatusPersistent(L.Get("Auth_Status_SignedIn"), OkBrush);
        UtilityCl.CheckDebugFile();

        // Holds the success message on screen for 800 ms before the host is told; the event fires
        // after that delay, not at the moment of sign-in.
        await Task.Delay(800);
        LoggedIn?.Invoke(this, System.EventArgs.Empty);
    }
}
