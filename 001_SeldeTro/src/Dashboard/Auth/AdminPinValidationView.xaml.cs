using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using Brush = System.Windows.Media.Brush;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using UserControl = System.Windows.Controls.UserControl;
using Color = System.Windows.Media.Color;

namespace SeldeTro.Dashboard.Auth
{
    /// <summary>
    /// Inline PIN-validation form embedded in the dashboard when an admin-locked page is
    /// opened. The user types the admin PIN and, on success, <see cref="Validated"/> is raised
    /// so the host can show the underlying page.
    ///
    /// Also exposes a "Send password by email" fallback that invokes
    /// <see cref="SeldeTro.BusinessLogic.ForgotPinHelper.SendPinAsync"/> inline, so the user
    /// never leaves the dashboard.
    /// </summary>
    public partial class AdminPinValidationView : UserControl
    {
        /// <summary>Raised with true once the typed PIN matches the admin user.</summary>
        public event EventHandler<bool> Validated;

        // Brushes are created at static-init time and frozen so they can be shared across all
        // AdminPinValidationView instances without copying or unintended cross-thread mutation.
        private static Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }

        private static readonly Brush StatusOk   = Freeze(new SolidColorBrush(Color.FromRgb(0x16, 0xA3, 0x4A)));
        private static readonly Brush StatusErr  = Freeze(new SolidColorBrush(Color.FromRgb(0xDC, 0x26, 0x26)));
        private static readonly Brush StatusInfo = Freeze(new SolidColorBrush(Color.FromRgb(0x25, 0x63, 0xEB)));

        public AdminPinValidationView()
        {
            InitializeComponent();
            // Focus the PIN box when the view is put on screen so the user can type immediately.
            this.Loaded += (_, _) => this.PinBox.Focus();
        }

        // ── Sanitisation: digits only ─────────────────────────────────────────

        private void OnPinPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Drop any non-digit input before it reaches the box.
            string raw = e.Text;
            for (int i = 0; i < raw.Length; i++)
            {
                // A single composition can hold several characters, so one non-digit rejects the
                // whole chunk.
                if (!char.IsDigit(raw[i]))
                {
                    e.Handled = true;
                    ShowStatus(L.Get("Auth_Status_DigitsOnly"), StatusErr);
                    return;
                }
            }
        }

        private void OnPinKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter submits the same way as the button. Marking it handled keeps it from
                // bubbling to the host.
                OnSubmitClicked(sender, new RoutedEventArgs());
                e.Handled = true;
            }
        }

        // ── Submit ────────────────────────────────────────────────────────────

        private async void OnSubmitClicked(object sender, RoutedEventArgs e)
        {
            // The admin is taken to be the first user that is not a kid. A null list and a list
            // with no such user are both reported as no admin.
            User admin = staticClassApplication.liUsers?.FirstOrDefault(c => !c.IsKid);
            if (admin == null)
            {
                ShowStatus(L.Get("Auth_Status_NoAdminUser"), StatusErr);
                return;
            }

            // Trim drops surrounding whitespace before the checks below, and a null password is
            // treated as empty.
            string pin = (PinBox.Password ?? "").Trim();
            if (string.IsNullOrWhiteSpace(pin))
            {
                ShowStatus(L.Get("Auth_Status_EnterPin2"), StatusErr);
                return;
            }
            // The typing filter does not see pasted text, so length and digit rules are checked
            // again here. MaxLength="4" stops extra keystrokes but not shorter input.
            if (pin.Length != 4 || !pin.All(char.IsDigit))
            {
                ShowStatus(L.Get("Auth_Status_PinMustBe4"), StatusErr);
                return;
            }

            // Compares the typed text with the stored PIN's string form. A stored value with a
            // leading zero, such as 0123 held as a number, would render as "123" and could never
            // match four typed digits.
            if (admin.Pin.ToString() == pin)
            {
                // Match. Brief success flash before the host swaps in the page form, so the
                // user perceives clear feedback rather than a view that just disappears.
                ShowStatus(L.Get("Auth_Status_PinVerified"), StatusOk);
                // Disabled so that Enter or further clicks during the delay cannot raise Validated
                // a second time. It is not re-enabled here, because the host is expected to
                // replace this view.
                this.SubmitButton.IsEnabled = false;
                // 450 ms is long enough for the success status to be seen before the host swaps
                // views.
                await System.Threading.Tasks.Task.Delay(450);
                this.Validated?.Invoke(this, true);
            }
            else
            {
                ShowStatus(L.Get("Auth_Status_IncorrectPin"), StatusErr);
                // Selecting the wrong PIN lets the next digits overwrite it at once.
                PinBox.SelectAll();
                PinBox.Focus();
            }
        }

        // ── Forgot fallback ───────────────────────────────────────────────────

        /// <summary>
        /// Opens the <c>frmEditAdminPinOnce</c> form for the admin user.
        /// </summary>
        private void OnForgotClicked(object sender, RoutedEventArgs e)
        {
            User admin = staticClassApplication.liUsers?.FirstOrDefault(c => !c.IsKid);
            if (admin == null)
            {
                ShowStatus(L.Get("Auth_Status_NoAdminUser"), StatusErr);
                return;
            }

            try
            {
                // Shown modeless; the form disposes itself when the user closes it.
                var frm = new frmEditAdminPinOnce(admin);
                frm.Show();
                frm.BringToFront();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"AdminPinValidationView open forgot: {ex}");
            }
        }

        /// <summary>
        /// "Send my current PIN by email" — delegates to the shared
        /// <see cref="SeldeTro.BusinessLogic.ForgotPinHelper"/>.
        /// </summary>
        private async void OnSendByEmailClicked(object sender, RoutedEventArgs e)
        {
            // Giveaway builds cannot send the PIN by email.
            if (staticClassApplication.IsGiveawayVersion)
            {
                staticClassApplication.ShowGiveawayEmailRestriction(null);
                return;
            }

            // Sending the PIN by email requires Pro.
            if (!staticClassApplication.isUserPro)
            {
                ShowStatus(L.Get("Auth_Status_EmailPinProFeature"), StatusErr);
                return;
            }

            User admin = staticClassApplication.liUsers?.FirstOrDefault(c => !c.IsKid);
            if (admin == null)
            {
                ShowStatus(L.Get("Auth_Status_NoAdminUser"), StatusErr);
                return;
            }

            // Disabled while the send is in flight so that repeated clicks cannot start parallel
            // sends. The finally block re-enables it on every path.
            LnkSendEmail.IsEnabled = false;
            ShowStatus(L.Get("Auth_Status_SendingPinAdminEmail"), StatusInfo);
            try
            {
                var (ok, message) = await ForgotPinHelper.SendPinAsync(admin);
                // The helper supplies the user-facing message for both success and failure.
                ShowStatus(message, ok ? StatusOk : StatusErr);
                if (ok) staticClassApplication.logger?.Info("Admin PIN sent by email to: " + admin.Email);
            }
            catch (Exception ex)
            {
                ShowStatus(L.Get("Auth_Status_FailedToSendEmail"), StatusErr);
                staticClassApplication.logger?.Error($"AdminPinValidationView send email: {ex}");
            }
            finally
            {
                LnkSendEmail.IsEnabled = true;
            }
        }

        // ── Helpers ───────────────────────────────────────────────────────────

        private void ShowStatus(string text, Brush brush)
        {
            StatusText.Text = text;
            StatusText.Foreground = brush;
        }
    }
}
