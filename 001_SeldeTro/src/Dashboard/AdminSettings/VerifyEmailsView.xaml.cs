/*
 * Sends a one-time code to each of a list of email addresses and lets the user type and check each
 * code, with a separate row for each address. The constructor cleans up the address list. The
 * first Loaded event runs InitAsync, which builds one row per address and then sends the codes one
 * after another, checking the rate limiter before each send. The per-row Verify and Resend
 * handlers call the same send and verify helpers. The Set* helpers move each row between its
 * visual states. VerifiedEmails collects the confirmed addresses, drives the footer and the Done
 * button, and Completed reports true for Done or false for Cancel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using KaizenLicenseUtility;
using SeldeTro.BusinessLogic;
using Brush = System.Windows.Media.Brush;
using Color = System.Windows.Media.Color;
using UserControl = System.Windows.Controls.UserControl;
using Button = System.Windows.Controls.Button;

namespace SeldeTro.Dashboard.AdminSettings
{
    public partial class VerifyEmailsView : UserControl
    {
        // Local palette; frozen brushes shared by all rows.
        private static readonly Brush Brand = Freeze(Color.FromRgb(0x27, 0xAA, 0xA4));
        private static readonly Brush Ok = Freeze(Color.FromRgb(0x16, 0xA3, 0x4A));
        private static readonly Brush Err = Freeze(Color.FromRgb(0xDC, 0x26, 0x26));
        private static readonly Brush Warn = Freeze(Color.FromRgb(0xD9, 0x77, 0x06));

        /// <summary>
        /// A frozen brush is read-only, so one instance can serve every row's bindings without
        /// tracking changes.
        /// </summary>
        private static Brush Freeze(Color c)
        {
            var b = new SolidColorBrush(c);
            b.Freeze();
            return b;
        }

        /// <summary>
        /// Holds the addresses after the constructor has trimmed them, dropped empty ones and
        /// removed case-insensitive duplicates; one row is built per entry.
        /// </summary>
        private readonly List<string> _emails;
        private readonly ObservableCollection<EmailRowVm> _rows = new ObservableCollection<EmailRowVm>();
        /// <summary>
        /// Guards InitAsync, because a WPF Loaded event can fire more than once.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// Case-insensitive like the email list, so each row adds at most one entry and verifying
        /// the same row twice does not raise the count.
        /// </summary>
        public HashSet<string> VerifiedEmails { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public event EventHandler<bool>? Completed;

        public VerifyEmailsView(BusinessLogic.User user, IEnumerable<string> emails)
        {
            InitializeComponent();

            _emails = (emails ?? Enumerable.Empty<string>())
                      .Select(e => (e ?? "").Trim())
                      .Where(e => !string.IsNullOrEmpty(e))
                      .Distinct(StringComparer.OrdinalIgnoreCase)
                      .ToList();

            HeroTitle.Text = SeldeTro.Localization.L.Get("WFEmail_VerifyAll_HeroTitle");
            HeroSub.Text = SeldeTro.Localization.L.Get("WFEmail_VerifyAll_HeroSub");

            // Binding to the observable collection lets the rows added later in InitAsync appear
            // in the list.
            CardsList.ItemsSource = _rows;
            // Sending waits until the control is loaded, so the status text and rows it updates
            // are already displayed.
            Loaded += async (_, _) => await InitAsync();
        }

        private async Task InitAsync()
        {
            // The flag is set before the first await, so a second Loaded event cannot start a
            // second batch.
            if (_initialized) return;
            _initialized = true;
            // With no addresses, UpdateDoneEnabled leaves Done disabled because it requires at
            // least one row.
            if (_emails.Count == 0)
            {
                FooterStatus.Foreground = Err;
                FooterStatus.Text = SeldeTro.Localization.L.Get("WFEmail_VerifyAll_NoEmails");
                UpdateDoneEnabled();
                return;
            }

            // Each row starts as awaiting a code, and its code-entry line stays collapsed until a
            // send succeeds or fails.
            foreach (string e in _emails)
                _rows.Add(new EmailRowVm(e)
                {
                    Status = SeldeTro.Localization.L.Get("WFEmail_Status_AwaitingCode"),
                    StatusBrush = Warn
                });

            UpdateDoneEnabled();
            await SendInitialBatchAsync();
        }

        // One InsertOtp per outbound email; rate-limit-check before each call.
        private async Task SendInitialBatchAsync()
        {
            // Counts successful sends against the row total for the footer summary.
            int sent = 0, total = _rows.Count;
            foreach (var row in _rows)
            {
                SetSending(row);

                // A blocked row is marked failed and the loop moves on. Its ClientGuid stays
                // empty, so pressing Verify on it asks the user to resend.
                if (EmailRateLimiter.Check().Result == EmailRateLimiter.CheckResult.BLOCKED)
                {
                    SetFailed(row, SeldeTro.Localization.L.Get("WFEmail_Status_HourlyCap"));
                    continue;
                }

                var (ok, msg) = await SendOtpAsync(row);
                if (ok)
                {
                    SetPending(row, SeldeTro.Localization.L.Get("WFEmail_Status_CodeSent"));
                    // The send is recorded only after the server accepts it, so failed attempts do
                    // not count toward the hourly limit.
                    EmailRateLimiter.RecordSendUnchecked();
                    sent++;
                }
                else
                {
                    SetFailed(row, "✗ " + msg);
                }
            }
            // For example, 3 rows with 2 sent shows the partial message with (2, 3) in the warning
            // colour; 1 of 1 shows the single-send text.
            FooterStatus.Foreground = (sent == total) ? Ok : Warn;
            FooterStatus.Text = (sent == total)
                ? (sent == 1 ? SeldeTro.Localization.L.Get("WFEmail_VerifyAll_FooterSentOne") : SeldeTro.Localization.L.Get("WFEmail_VerifyAll_FooterSentMany", sent))
                : SeldeTro.Localization.L.Get("WFEmail_VerifyAll_FooterPartial", sent, total);
        }

        private async Task<(bool ok, string msg)> SendOtpAsync(EmailRowVm row)
        {
            try
            {
                // Force a fresh GUID on every send so the newly sent code is the one stored.
                row.ClientGuid = Guid.NewGuid().ToString();
                // The server reply is compared with the Success marker's string form; any other
                // reply is shown after "Server: ".
                string r = await LicUtilityCl.InsertOtp(LicUtilityCl.azFnInsertOtp, row.ClientGuid, row.Email, "Kaizen Focus");
                // A null reply reads as "no response". Exceptions also become (false, message), so
                // callers handle only the tuple.
                return r == KaizenModel.MagicString.Success.ToString() ? (true, "OTP sent") : (false, "Server: " + (r ?? "no response"));
            }
            catch (Exception ex) { return (false, ex.Message); }
        }

        private async Task<(bool ok, string msg)> VerifyOtpAsync(EmailRowVm row, string otp)
        {
            try
            {
                // A code can only be checked once one has been sent for this row.
                if (string.IsNullOrEmpty(row.ClientGuid))
                    return (false, SeldeTro.Localization.L.Get("WFEmail_Status_ClickResend"));
                // The check uses the row's current ClientGuid, so only the code from the latest
                // send for that row can match.
                string r = await LicUtilityCl.VerifyOtp(LicUtilityCl.azFnVerifyOtp, row.ClientGuid, row.Email, otp, "Kaizen Focus");
                if (r == KaizenModel.MagicString.Success.ToString())
                {
                    // The address is recorded before the footer is refreshed, so the counts shown
                    // include this verification.
                    VerifiedEmails.Add(row.Email);
                    UpdateFooterAfterVerification();
                    return (true, "Verified");
                }
                return (false, SeldeTro.Localization.L.Get("WFEmail_Status_WrongCode"));
            }
            catch (Exception ex) { return (false, ex.Message); }
        }

        private void UpdateFooterAfterVerification()
        {
            // For example, 2 verified out of 3 rows gives the warning text with (2, 3); 3 of 3
            // gives the success text and moves focus to Done.
            int v = VerifiedEmails.Count, n = _rows.Count;
            UpdateDoneEnabled();
            if (v == n)
            {
                FooterStatus.Foreground = Ok;
                FooterStatus.Text = SeldeTro.Localization.L.Get("WFEmail_VerifyAll_AllVerified", n);
                DoneButton.Focus();
            }
            else
            {
                FooterStatus.Foreground = Warn;
                FooterStatus.Text = SeldeTro.Localization.L.Get("WFEmail_VerifyAll_SomeVerified", v, n);
            }
        }

        // Enabled only when every email is verified.
        private void UpdateDoneEnabled()
        {
            // Done needs at least one row and as many verified addresses as rows; the tooltip
            // explains why it is disabled otherwise.
            bool canCommit = _rows.Count > 0 && VerifiedEmails.Count >= _rows.Count;
            DoneButton.IsEnabled = canCommit;
            DoneButton.ToolTip = canCommit ? null : SeldeTro.Localization.L.Get("WFEmail_VerifyAll_DoneDisabledTip");
            // "Close" once at least one domain is verified, else plain "Cancel".
            CancelButton.Content = VerifiedEmails.Count > 0 ? SeldeTro.Localization.L.Get("Common_Close") : SeldeTro.Localization.L.Get("Common_Cancel");
        }

        // ── Per-row handlers ───────────────────────────────────────────────
        // OTP entry is digits only.
        private void OnDigitOnly(object sender, TextCompositionEventArgs e)
        {
            // If any character in the typed text is not a digit, the whole input is rejected by
            // marking it handled.
            string t = e.Text;
            for (int i = 0; i < t.Length; i++)
                if (!char.IsDigit(t[i])) { e.Handled = true; return; }
        }

        private async void OnVerifyRow(object sender, RoutedEventArgs e)
        {
            // The button's Tag must hold the row view model; any other sender is ignored.
            if ((sender as Button)?.Tag is not EmailRowVm row) return;
            string otp = (row.Otp ?? "").Trim();
            // The code must be exactly six characters after trimming; a shorter entry is rejected
            // here without calling the server.
            if (otp.Length != 6)
            {
                SetFailed(row, SeldeTro.Localization.L.Get("WFEmail_Status_Enter6Digit"));
                return;
            }

            SetVerifying(row);
            var (ok, msg) = await VerifyOtpAsync(row, otp);
            if (ok) SetVerified(row);
            else SetFailed(row, "✗ " + msg);
        }

        private async void OnResendRow(object sender, RoutedEventArgs e)
        {
            // Resend follows the same rate-limit check, send and record steps as the initial
            // batch, but for a single row.
            if ((sender as Hyperlink)?.Tag is not EmailRowVm row) return;
            if (EmailRateLimiter.Check().Result == EmailRateLimiter.CheckResult.BLOCKED)
            {
                SetFailed(row, SeldeTro.Localization.L.Get("WFEmail_Status_HourlyCap"));
                return;
            }
            SetSending(row, SeldeTro.Localization.L.Get("WFEmail_Status_Resending"));
            var (ok, msg) = await SendOtpAsync(row);
            if (ok)
            {
                EmailRateLimiter.RecordSendUnchecked();
                SetPending(row, SeldeTro.Localization.L.Get("WFEmail_Status_CodeResent"));
            }
            else SetFailed(row, "✗ " + msg);
            // Clear inputs so resent code is typed fresh.
            row.Otp = "";
        }

        /// <summary>
        /// Only Verify is disabled while a send is in progress; the code input keeps its current
        /// state.
        /// </summary>
        private void SetSending(EmailRowVm r, string? msg = null)
        {
            r.Status = msg ?? SeldeTro.Localization.L.Get("WFEmail_Status_Sending");
            r.StatusBrush = Warn;
            r.VerifyEnabled = false;
        }
        /// <summary>
        /// Reached after a successful send; it shows the code-entry line and enables input and
        /// Verify.
        /// </summary>
        private void SetPending(EmailRowVm r, string msg)
        {
            r.Status = msg;
            r.StatusBrush = Warn;
            r.InputEnabled = true;
            r.VerifyEnabled = true;
            r.Row2Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Replaces the Verify button text with the checking message; SetFailed restores it
        /// afterward.
        /// </summary>
        private void SetVerifying(EmailRowVm r)
        {
            r.Status = SeldeTro.Localization.L.Get("WFEmail_Status_Checking");
            r.StatusBrush = Warn;
            r.VerifyText = SeldeTro.Localization.L.Get("WFEmail_Status_Checking");
            r.VerifyEnabled = false;
        }
        /// <summary>
        /// VerifyEnabled stays false from SetVerifying, and the entry line is collapsed, so a
        /// verified row cannot be checked again.
        /// </summary>
        private void SetVerified(EmailRowVm r)
        {
            r.Status = SeldeTro.Localization.L.Get("WFEmail_Status_Verified");
            r.StatusBrush = Ok;
            r.IsVerified = true;
            r.Row2Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Re-enables input and Verify and restores the Verify text and brush, so the user can
        /// retry after any error.
        /// </summary>
        private void SetFailed(EmailRowVm r, string msg)
        {
            r.Status = msg;
            r.StatusBrush = Err;
            r.InputEnabled = true;
            r.VerifyEnabled = true;
            r.VerifyText = SeldeTro.Localization.L.Get("WFEmail_Verify");
            r.VerifyBrush = Brand;
            r.Row2Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The host decides what to do next based on the flag; VerifiedEmails stays readable for
        /// it.
        /// </summary>
        private void OnDone(object sender, RoutedEventArgs e)   => Completed?.Invoke(this, true);
        private void OnCancel(object sender, RoutedEventArgs e) => Completed?.Invoke(this, false);

        // ── Per-row VM ─────────────────────────────────────────────────────
        private class EmailRowVm : INotifyPropertyChanged
        {
            /// <summary>
            /// Raises PropertyChanged from every setter, even when the value is unchanged, so the
            /// row's bindings always refresh.
            /// </summary>
            public EmailRowVm(string email) => Email = email;

            public string Email { get; }
            /// <summary>
            /// Stays null until the first send attempt; SendOtpAsync replaces it with a new value
            /// on every send.
            /// </summary>
            public string? ClientGuid { get; set; }

            private string _otp = "";
            public string Otp
            {
                get => _otp;
                set { _otp = value; Raise(nameof(Otp)); }
            }

            private string _status = "";
            public string Status
            {
                get => _status;
                set { _status = value; Raise(nameof(Status)); }
            }

            /// <summary>
            /// Starts with the brand colour, but InitAsync sets the warning colour as soon as the
            /// row is created.
            /// </summary>
            private Brush _statusBrush = Brand;
            public Brush StatusBrush
            {
                get => _statusBrush;
                set { _statusBrush = value; Raise(nameof(StatusBrush)); }
            }

            private bool _inputEnabled = true;
            public bool InputEnabled
            {
                get => _inputEnabled;
                set { _inputEnabled = value; Raise(nameof(InputEnabled)); }
            }

            private bool _verifyEnabled = true;
            public bool VerifyEnabled
            {
                get => _verifyEnabled;
                set { _verifyEnabled = value; Raise(nameof(VerifyEnabled)); }
            }

            private string _verifyText = SeldeTro.Localization.L.Get("WFEmail_Verify");
            public string VerifyText
            {
                get => _verifyText;
                set { _verifyText = value; Raise(nameof(VerifyText)); }
            }

            private Brush _verifyBrush = Brand;
            public Brush VerifyBrush
            {
                get => _verifyBrush;
                set { _verifyBrush = value; Raise(nameof(VerifyBrush)); }
            }

            private Visibility _resendVisibility;
            public Visibility ResendVisibility
            {
                get => _resendVisibility;
                set { _resendVisibility = value; Raise(nameof(ResendVisibility)); }
            }

            /// <summary>
            /// Starts collapsed; SetPending and SetFailed show it, and SetVerified hides it again.
            /// </summary>
            private Visibility _row2Visibility = Visibility.Collapsed;
            public Visibility Row2Visibility
            {
                get => _row2Visibility;
                set { _row2Visibility = value; Raise(nameof(Row2Visibility)); }
            }

            public bool IsVerified { get; set; }

            public event PropertyChangedEventHandler? PropertyChanged;
            private void Raise(string n) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(n));
        }
    }
}
