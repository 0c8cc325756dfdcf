/*
 * Lets a logged-in kid switch off all rules for a chosen length of time, approved either by the
 * adult's PIN or by an emailed request the adult answers. Both paths run the same checks: a kid is
 * logged in, liUsers holds a non-kid account, and a DurationMap label is selected. Each then
 * computes an end time from DateTime.Now, replaces the active user's entry in the shared
 * staticClassApplication.diRelaxRestrictionUpto under a lock, and records a RuleEventLog entry.
 * The host learns the result through Completed. The email path keeps its PauseApprovalHelper in a
 * field only while a request is pending, so the cancel link can reach it, and disables Apply so
 * the two paths cannot overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using Brush = System.Windows.Media.Brush;
using Color = System.Windows.Media.Color;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using UserControl = System.Windows.Controls.UserControl;
using MessageBox = System.Windows.MessageBox;

namespace SeldeTro.Dashboard.PauseRestriction
{
    /// <summary>
    /// The "Pause restriction" panel. A kid picks a pause duration and either enters the admin's PIN
    /// or asks the admin for approval by email. Once accepted, the current user's entry in
    /// diRelaxRestrictionUpto is set to the end of the chosen pause.
    /// </summary>
    public partial class PauseRestrictionView : UserControl
    {
        // Pause length -> duration, in the order shown in the combobox.
        private static readonly Dictionary<string, TimeSpan> DurationMap = new Dictionary<string, TimeSpan>
        {
            { "1 Min", TimeSpan.FromMinutes(1) },
            { "5 Mins", TimeSpan.FromMinutes(5) },
            { "15 Mins", TimeSpan.FromMinutes(15) },
            { "30 Mins", TimeSpan.FromMinutes(30) },
            { "45 Mins", TimeSpan.FromMinutes(45) },
            { "1 Hour", TimeSpan.FromHours(1) },
            { "1 Hour 15 Mins", TimeSpan.FromMinutes(75) },
            { "1 Hour 30 Mins", TimeSpan.FromMinutes(90) },
            { "1 Hour 45 Mins", TimeSpan.FromMinutes(105) },
            { "2 Hours", TimeSpan.FromHours(2) },
            { "2 Hours 30 Mins", TimeSpan.FromMinutes(150) },
            { "3 Hours", TimeSpan.FromHours(3) },
            { "3 Hours 30 Mins", TimeSpan.FromMinutes(210) },
            { "4 Hours", TimeSpan.FromHours(4) },
            { "5 Hours", TimeSpan.FromHours(5) },
            { "12 Hours", TimeSpan.FromHours(12) },
            { "1 Day", TimeSpan.FromHours(24) },
            { "2 Days", TimeSpan.FromHours(48) },
        };

        /// <summary>
        /// Each brush is frozen once, so the same static instance can be shared by every view and
        /// by any thread.
        /// </summary>
        private static readonly Brush RedBrush = Freeze(new SolidColorBrush(Color.FromRgb(0xDC, 0x26, 0x26)));
        private static readonly Brush GreenBrush = Freeze(new SolidColorBrush(Color.FromRgb(0x19, 0x87, 0x54)));
        private static readonly Brush BlueBrush = Freeze(new SolidColorBrush(Color.FromRgb(0x0D, 0x6E, 0xFD)));

        private static Brush Freeze(SolidColorBrush b)
        {
            // Freezing makes the brush immutable; ShowStatus assigns these same instances to
            // StatusText.Foreground.
            b.Freeze();
            return b;
        }

        /// <summary>
        /// Cancel and a declined confirmation raise false at once. A stored pause raises true only
        /// after a short on-screen delay.
        /// </summary>
        public event EventHandler<bool> Completed; // true = pause applied, false = cancelled

        public PauseRestrictionView()
        {
            InitializeComponent();

            // The combobox holds the label strings themselves, so the selected item is later
            // looked up in DurationMap again to get its TimeSpan.
            foreach (string d in DurationMap.Keys)
                DurationCombo.Items.Add(d);
            // This index depends on the entry order of DurationMap; adding or moving entries above
            // "30 Mins" changes the default.
            DurationCombo.SelectedIndex = 3; // "30 Mins"

            // Focus is deferred to Loaded because the PinBox must be in the visual tree before it
            // can take keyboard focus.
            Loaded += (_, __) => PinBox.Focus();
        }

        private void OnPinPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // If any character of the incoming text is not a digit, the whole input is marked
            // handled, so none of it reaches PinBox, and the status line explains why.
            foreach (char ch in e.Text)
                if (!char.IsDigit(ch))
                {
                    e.Handled = true;
                    ShowStatus(L.Get("Pause_Status_DigitsOnly"), RedBrush);
                    return;
                }
        }

        private void RefocusPin()
        {
            try
            {
                // Selecting the existing text lets the next typed PIN replace a wrong one.
                // Exceptions while focusing are ignored so the status message already shown stays
                // the only feedback.
                PinBox.SelectAll();
                PinBox.Focus();
                Keyboard.Focus(PinBox);
            }
            catch { }
        }

        // Enter in the PIN box == clicking Apply.
        private void OnPinKeyDown(object sender, KeyEventArgs e)
        {
            // The IsEnabled check keeps Enter from applying while an email request is pending or
            // after a pause was already applied.
            if (e.Key == Key.Enter && ApplyButton.IsEnabled)
            {
                OnApplyClicked(sender, new RoutedEventArgs());
                e.Handled = true;
            }
        }

        private async void OnApplyClicked(object sender, RoutedEventArgs e)
        {
            // Only kid accounts may pause. An adult or no login is refused before the PIN is even
            // read.
            if (staticClassApplication.CurrentLoggedInUser == null ||
                !staticClassApplication.CurrentLoggedInUser.IsKid)
            {
                ShowStatus(L.Get("Pause_Status_KidOnly"), RedBrush);
                RefocusPin();
                return;
            }

            // Surrounding whitespace is trimmed before the blank check and before the comparison
            // with the adult's PIN.
            string pin = (PinBox.Password ?? "").Trim();
            if (string.IsNullOrWhiteSpace(pin))
            {
                ShowStatus(L.Get("Pause_Status_PinBlank"), RedBrush);
                RefocusPin();
                return;
            }

            // SelectedItem is null when nothing is chosen, and the "as" cast also yields null for
            // a non-string item. Both end at the same message.
            string sel = DurationCombo.SelectedItem as string;
            if (string.IsNullOrEmpty(sel) || !DurationMap.TryGetValue(sel, out TimeSpan span))
            {
                ShowStatus(L.Get("Pause_Status_PickDuration"), RedBrush);
                RefocusPin();
                return;
            }

            // The household's adult account (not a kid link).
            User holder = staticClassApplication.liUsers?.FirstOrDefault(c => !c.IsKid);
            // FirstOrDefault gives null both when liUsers is null and when every user is a kid.
            if (holder is null)
            {
                ShowStatus(L.Get("Pause_Status_NoAdmin"), RedBrush);
                RefocusPin();
                return;
            }
            // The typed digits are compared with the text form of holder.Pin. Any mismatch keeps
            // the dialog open with the PIN selected for retyping.
            if (holder.Pin.ToString() != pin)
            {
                ShowStatus(L.Get("Pause_Status_InvalidPin"), RedBrush);
                RefocusPin();
                return;
            }

            // The end time is fixed before the dialog opens. Choosing 30 Mins at 10:00 and
            // confirming at 10:02 still ends the pause at 10:30.
            DateTime uptoTime = DateTime.Now.Add(span);
            var ans = MessageBox.Show(L.Get("Pause_Confirm_Body", uptoTime),
                                      L.Get("Pause_Confirm_Caption"), MessageBoxButton.YesNo, MessageBoxImage.Question);
            // Answering No closes the whole panel through Completed(false) rather than returning
            // to the form.
            if (ans != MessageBoxResult.Yes)
            {
                Completed?.Invoke(this, false);
                return;
            }

            // The lock is taken on the dictionary object itself. Removing before Add replaces an
            // earlier pause for the same user, since Add throws on a key that already exists.
            lock (staticClassApplication.diRelaxRestrictionUpto)
            {
                string uid = staticClassApplication.currentActiveUserId.ToString();
                staticClassApplication.diRelaxRestrictionUpto.Remove(uid);
                staticClassApplication.diRelaxRestrictionUpto.Add(uid, uptoTime);
            }

            // The logged duration is measured again from the current time, so it can be slightly
            // shorter than the chosen span.
            RuleEventLog.Record("pause",
                $"Pause started with the admin PIN for {RuleEventLog.Describe(uptoTime - DateTime.Now)} — all rules off until {uptoTime:HH:mm}",
                null, true);

            ShowStatus(L.Get("Pause_Status_ActiveUntil", uptoTime), GreenBrush);
            // Disabling Apply stops a second click or Enter from re-applying during the delay
            // below.
            ApplyButton.IsEnabled = false;
            await Task.Delay(1800); // brief visibility of the confirmation
            Completed?.Invoke(this, true);
        }

        private async void OnForgotPinClicked(object sender, RoutedEventArgs e)
        {
            // The household's primary adult (the one whose email/PIN are the account's).
            var holder = staticClassApplication.liUsers?.FirstOrDefault(c => !c.IsKid);
            // The PIN reminder goes to the same first non-kid account that the PIN check uses.
            if (holder is null) { ShowStatus(L.Get("Pause_Status_NoAdmin"), RedBrush); return; }
            ShowStatus(L.Get("Pause_Status_SendingPin"), BlueBrush);
            try
            {
                // SendPinAsync reports success and a ready-made message. The message is shown in
                // either case, and only success is logged as sent.
                var (ok, msg) = await ForgotPinHelper.SendPinAsync(holder);
                ShowStatus(msg, ok ? GreenBrush : RedBrush);
                if (ok) staticClassApplication.logger?.Info($"Pause: Admin PIN sent to {holder.Email}");
            }
            catch (Exception ex)
            {
                ShowStatus(L.Get("Pause_Status_SendFailed"), RedBrush);
                staticClassApplication.logger?.Error($"Pause forgot-PIN: {ex}");
            }
            // Runs after success, failure or exception, returning the kid to the PIN box.
            RefocusPin();
        }

        // ---------- REAL-TIME email approval ("Send request") ----------

        private enum RequestState { Waiting, Approved, Denied, Error }

        /// <summary>
        /// Non-null only while a request is running, so OnCancelRequestClicked can reach it. It is
        /// disposed and cleared when the request ends.
        /// </summary>
        private PauseApprovalHelper _approvalHelper;
        /// <summary>
        /// Set before the first await, so a second click during the pending request returns
        /// immediately.
        /// </summary>
        private bool _approvalInFlight;

        /// <summary>
        /// Asks the household admin, by email, for real-time approval of this pause and waits up to
        /// five minutes for the answer. On approval the pause period is applied (same
        /// `diRelaxRestrictionUpto` as the local PIN path); on denial or timeout we say why and let
        /// them use the PIN path instead.
        /// </summary>
        private async void OnEmergencyRequestClicked(object sender, RoutedEventArgs e)
        {
            if (_approvalInFlight) return; // one request at a time

            if (staticClassApplication.CurrentLoggedInUser is null || !staticClassApplication.CurrentLoggedInUser.IsKid)
            {
                ShowStatus(L.Get("Pause_Status_KidOnly"), RedBrush);
                return;
            }

            // The approver is the first non-kid user, the same account the PIN path checks
            // against.
            var admin = staticClassApplication.liUsers?.FirstOrDefault(c => !c.IsKid);
            User requester = staticClassApplication.CurrentLoggedInUser;
            if (admin is null)
            {
                ShowStatus(L.Get("Pause_Status_NoAdmin"), RedBrush);
                return;
            }

            string sel = DurationCombo.SelectedItem as string;
            if (string.IsNullOrEmpty(sel) || !DurationMap.TryGetValue(sel, out TimeSpan requestedSpan))
            {
                SetRequestStatus(L.Get("Pause_Req_PickDuration"), RequestState.Error);
                return;
            }

            // Only the first listed address of each account is used.
            string adminEmail = FirstAddress(admin.Email);
            string requesterEmail = FirstAddress(requester.Email);
            if (string.IsNullOrEmpty(adminEmail))
            {
                SetRequestStatus(L.Get("Pause_Req_NoAdminEmail"), RequestState.Error);
                return;
            }
            // Without an email, the requester is identified by trimmed name, or by a fixed phrase
            // if there is no name either.
            if (string.IsNullOrEmpty(requesterEmail))
                requesterEmail = string.IsNullOrWhiteSpace(requester.Name) ? "a user with no email" : requester.Name.Trim();

            _approvalInFlight = true;
            SendRequestLink.IsEnabled = false; // we're asking already — don't fire a now-stale second request
            ApplyButton.IsEnabled = false;     // and don't let PIN-apply race the pending request
            CancelRequestText.Visibility = Visibility.Visible;
            SetRequestStatus(L.Get("Pause_Req_Connecting"), RequestState.Waiting);

            _approvalHelper = new PauseApprovalHelper();
            // The handler marshals through Dispatcher.Invoke, so progress text reaches the badge
            // on the UI thread whichever thread raises StatusChanged.
            _approvalHelper.StatusChanged += s => Dispatcher.Invoke(() => SetRequestStatus(s, RequestState.Waiting));

            // The end time is fixed when the request is sent. A 30-minute request at 10:00
            // approved at 10:03 still ends at 10:30, giving 27 minutes.
            DateTime requestedUpto = DateTime.Now.Add(requestedSpan);

            PauseApprovalHelper.Outcome outcome;
            try
            {
                // The last argument caps how long the helper waits for the admin's answer.
                outcome = await _approvalHelper.RequestApprovalAsync(
                    adminEmail, requesterEmail, requestedUpto, requestedSpan, TimeSpan.FromMinutes(5));
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"Pause approval flow: {ex}");
                outcome = PauseApprovalHelper.Outcome.Failed;
            }
            finally
            {
                // Disposal runs whatever the outcome, and its exceptions are swallowed. Nulling
                // the field makes a later cancel click do nothing.
                if (_approvalHelper != null) { try { await _approvalHelper.DisposeAsync(); } catch { } _approvalHelper = null; }
            }
            // The UI is restored for every outcome before the result is shown, so a denial or
            // timeout leaves both Apply and Send request usable.
            _approvalInFlight = false;
            CancelRequestText.Visibility = Visibility.Collapsed;
            SendRequestLink.IsEnabled = true;
            ApplyButton.IsEnabled = true;

            // The default branch covers Failed and any other Outcome value.
            switch (outcome)
            {
                case PauseApprovalHelper.Outcome.Granted:
                    // "t" formats the end time in the current culture's short time pattern.
                    SetRequestStatus(L.Get("Pause_Req_Approved", requestedUpto.ToString("t")), RequestState.Approved);
                    // This is the same replace-under-lock as the PIN path, with the end time
                    // computed when the request was sent.
                    lock (staticClassApplication.diRelaxRestrictionUpto)
                    {
                        string uid = staticClassApplication.currentActiveUserId.ToString();
                        staticClassApplication.diRelaxRestrictionUpto.Remove(uid);
                        staticClassApplication.diRelaxRestrictionUpto.Add(uid, requestedUpto);
                    }
                    staticClassApplication.logger?.Info($"Pause: admin {admin.Email} approved {requestedSpan} via real-time request");
                    RuleEventLog.Record("pause", $"Pause approved by email ({admin.Email}) for {RuleEventLog.Describe(requestedUpto - DateTime.Now)} — all rules off until {requestedUpto:HH:mm}", null, false);
                    await Task.Delay(1400); // let the kid read the confirmation
                    Completed?.Invoke(this, true);
                    break;
                case PauseApprovalHelper.Outcome.Denied:
                    SetRequestStatus(L.Get("Pause_Req_Denied"), RequestState.Denied);
                    RefocusPin();
                    break;
                case PauseApprovalHelper.Outcome.TimedOut:
                    SetRequestStatus(L.Get("Pause_Req_TimedOut"), RequestState.Error);
                    RefocusPin();
                    break;
                default:
                    SetRequestStatus(L.Get("Pause_Req_Unreachable"), RequestState.Error);
                    RefocusPin();
                    break;
            }
        }

        /// <summary>
        /// Re-enabling the buttons is left to OnEmergencyRequestClicked, which does it once
        /// RequestApprovalAsync finishes. With no pending request, _approvalHelper is null and only
        /// the badge changes.
        /// </summary>
        private void OnCancelRequestClicked(object sender, RoutedEventArgs e)
        {
            try { _approvalHelper?.CancelWait(); } catch { }
            CancelRequestText.Visibility = Visibility.Collapsed;
            SetRequestStatus(L.Get("Pause_Req_Cancelled"), RequestState.Error);
        }

        /// <summary>
        /// Every call builds new brushes from the colour fields below; the badge is made visible on
        /// its first use.
        /// </summary>
        private void SetRequestStatus(string text, RequestState state)
        {
            RequestStatusBadge.Visibility = Visibility.Visible;
            RequestStatusText.Text = StripLeadingDecor(text);
            switch (state)
            {
                case RequestState.Approved:
                    RequestStatusBadge.Background = new SolidColorBrush(OkBg);
                    RequestStatusBadge.BorderBrush = new SolidColorBrush(OkBd);
                    RequestStatusText.Foreground = new SolidColorBrush(OkFg);
                    RequestStatusIcon.Text = "✅";
                    break;
                case RequestState.Denied:
                    RequestStatusBadge.Background = new SolidColorBrush(NoBg);
                    RequestStatusBadge.BorderBrush = new SolidColorBrush(NoBd);
                    RequestStatusText.Foreground = new SolidColorBrush(NoFg);
                    RequestStatusIcon.Text = "🚫";
                    break;
                case RequestState.Error:
                    RequestStatusBadge.Background = new SolidColorBrush(NoBg);
                    RequestStatusBadge.BorderBrush = new SolidColorBrush(NoBd);
                    RequestStatusText.Foreground = new SolidColorBrush(NoFg);
                    RequestStatusIcon.Text = "⚠";
                    break;
                default: // Waiting
                    RequestStatusBadge.Background = new SolidColorBrush(WaitBg);
                    RequestStatusBadge.BorderBrush = new SolidColorBrush(WaitBd);
                    RequestStatusText.Foreground = new SolidColorBrush(WaitFg);
                    RequestStatusIcon.Text = "⌛";
                    break;
            }
        }

        /// <summary>
        /// An account may contain multiple recipients ("A@x,B@y"); the approval request goes to the first
        /// non-empty entry.
        /// </summary>
        private static string FirstAddress(string raw)
        {
            // Blank input gives null, which callers treat as no address. For " ;b@y, c@z" the
            // split gives " ", "b@y" and " c@z". Trimming turns the first into "", which the
            // non-empty filter skips, so "b@y" is returned.
            if (string.IsNullOrWhiteSpace(raw)) return null;
            return raw.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                      .Select(x => x.Trim())
                      .FirstOrDefault(x => !string.IsNullOrEmpty(x));
        }

        // Colours for the request status bubble.
        private static readonly Color WaitBg = Color.FromRgb(0xFE, 0xF3, 0xC7), WaitBd = Color.FromRgb(0xFC, 0xD3, 0x4D), WaitFg = Color.FromRgb(0x92, 0x40, 0x0E);
        private static readonly Color OkBg = Color.FromRgb(0xDC, 0xFC, 0xE7), OkBd = Color.FromRgb(0x86, 0xEF, 0xAC), OkFg = Color.FromRgb(0x15, 0x80, 0x3D);
        private static readonly Color NoBg = Color.FromRgb(0xFE, 0xE2, 0xE2), NoBd = Color.FromRgb(0xFC, 0xA5, 0xA5), NoFg = Color.FromRgb(0xB9, 0x1C, 0x1C);

        // -------- helpers --------

        /// <summary>Drops leading characters other than letters, digits, quotes and parentheses (e.g. "⚠ Could not …").
        /// The icon is in a separate element, so the message should start at the first letter.</summary>
        private static string StripLeadingDecor(string s)
        {
            // A null message becomes "" so the TextBlock never receives null.
            if (string.IsNullOrEmpty(s)) return s ?? "";
            int i = 0;
            // For "⚠ Could not …" the warning sign and the space are skipped, so the text starts
            // at "Could".
            while (i < s.Length && !char.IsLetterOrDigit(s[i]) && s[i] != '\'' && s[i] != '"' && s[i] != '(' && s[i] != ')')
                i++;
            // A message made only of decoration characters becomes an empty string.
            return i < s.Length ? s.Substring(i) : "";
        }

        /// <summary>
        /// Cancelling reports false and leaves diRelaxRestrictionUpto untouched.
        /// </summary>
        private void OnCancelClicked(object sender, RoutedEventArgs e) => Completed?.Invoke(this, false);

        /// <summary>
        /// The PIN path's status line uses the shared frozen brushes, while the email path has its
        /// own badge set by SetRequestStatus.
        /// </summary>
        private void ShowStatus(string text, Brush brush)
        {
            StatusText.Text = text;
            StatusText.Foreground = brush;
        }
    }
}
