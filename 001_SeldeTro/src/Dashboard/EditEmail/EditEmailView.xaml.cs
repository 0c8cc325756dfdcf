using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Dashboard.Common;
using SeldeTro.Localization;
using SeldeTro.Utility;
using Brush = System.Windows.Media.Brush;
using UserControl = System.Windows.Controls.UserControl;
using Color = System.Windows.Media.Color;
namespace SeldeTro.Dashboard.EditEmail
{
    public partial class EditEmailView : UserControl
    {
        /* ── Brushes keyed to the verify-prompt palette ─────────────────── */
        private static readonly Brush RedBrush   = Freeze(new SolidColorBrush(Color.FromRgb(0xDC, 0x26, 0x26)));
        private static readonly Brush GreenBrush = Freeze(new SolidColorBrush(Color.FromRgb(0x16, 0xA3, 0x4A)));
        private static readonly Brush BlueBrush  = Freeze(new SolidColorBrush(Color.FromRgb(0x0D, 0x6E, 0xFD)));
        /// <summary>
        /// Freezing makes each shared static brush read-only, so all instances can use it without
        /// copying and without changes bleeding from one view to another.
        /// </summary>
        private static Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }

        /// The user whose Email is edited, passed in by the caller; if null,
        /// the view stays empty.
        private readonly SeldeTro.BusinessLogic.User _user;

        public EditEmailView() : this(null) { }
        public EditEmailView(SeldeTro.BusinessLogic.User user)
        {
            _user = user;
            InitializeComponent();
            // Seeding waits for Loaded so that the named controls exist and EmailBox can take
            // focus.
            Loaded += (_, _) => InitialLoad();
        }

        private void InitialLoad()
        {
            if (_user == null) return;
            EmailBox.Text = _user.Email ?? "";
            // Emails already saved on the user count as verified — seed the
            // verified set from the saved list so a re-open doesn't make them
            // re-verify already-good values. Addresses in the verified cache
            // are added as well.
            foreach (var e in (_user.Email ?? "").Split(new[]{',', ';'}, StringSplitOptions.RemoveEmptyEntries)
                                                 .Select(x => x.Trim())
                                                 .Where(x => !string.IsNullOrEmpty(x)))
                _sessionVerifiedEmails.Add(e);
            // A failing cache read is only logged, so the dialog still opens with just the saved
            // addresses counted as verified.
            try { _sessionVerifiedEmails.UnionWith(VerifiedEmailCache.All()); }
            catch (Exception ex) { staticClassApplication.logger?.Warn($"EditEmailView seed cache: {ex.Message}"); }
            UpdateVerifiedState();
            EmailBox.Focus();
        }

        /// Splits the EmailBox content by comma / semicolon, trims each entry,
        /// drops blanks and obvious dupes (case-insensitive).
        /// Used by both validation entry points.
        private List<string> ParseEmailsLoose()
        {
            string raw = (EmailBox?.Text ?? "").Trim();
            if (string.IsNullOrEmpty(raw)) return new List<string>();
            return raw
                .Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim())
                .Where(x => !string.IsNullOrEmpty(x))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// Emails treated as verified in this dialog: the saved ones, the
        /// cached ones and those the user verified here.
        private readonly HashSet<string> _sessionVerifiedEmails = new(StringComparer.OrdinalIgnoreCase);
        /// Recomputes the verified indicator + the Verify / Save button state.
        private void UpdateVerifiedState()
        {
            var emails = ParseEmailsLoose();
            bool allVerified = emails.All(e => _sessionVerifiedEmails.Contains(e));
            // Verify is offered only for one to three addresses where at least one is not yet
            // verified.
            VerifyButton.IsEnabled = !allVerified && emails.Count > 0 && emails.Count <= 3;
            VerifyButton.Content = allVerified ? L.Get("Edit_Email_AllVerifiedBtn") : L.Get("Edit_Email_VerifyButton");
            /* Save gate (per decision):
               - allowed when the field is empty (clear all email — no server write)
               - allowed when ≥1 email present AND every email is verified
               - blocked when ≥1 email is unverified */
            bool hasEmail = emails.Count > 0;
            // An empty field may be saved to clear every address. The whitespace check matters
            // because text made only of separators, such as ",;", parses to no addresses but still
            // blocks Save.
            bool saveAllowed = (!hasEmail && string.IsNullOrWhiteSpace(EmailBox.Text)) || (hasEmail && allVerified);
            VerifiedTick.Visibility = (hasEmail && allVerified) ? Visibility.Visible : Visibility.Collapsed;
            // The text is set even while hidden, so it is ready as soon as the tick shows.
            VerifiedTick.Text = emails.Count == 1
                ? L.Get("Edit_Email_VerifiedOne")
                : L.Get("Edit_Email_VerifiedAll", emails.Count);
            SaveButton.IsEnabled = saveAllowed;
            // The plain Save label is shown unless there are addresses and all of them are
            // verified.
            SaveButton.Content = !(hasEmail && allVerified)
                ? L.Get("Common_Save")
                : emails.Count == 1 ? L.Get("Edit_Email_SaveVerifiedOne") : L.Get("Edit_Email_SaveVerifiedMany", emails.Count);
        }

        private void OnEmailTextChanged(object sender, TextChangedEventArgs e) => UpdateVerifiedState();

        private void OnVerifyClicked(object sender, RoutedEventArgs e)
        {
            var emails = ParseEmailsLoose();
            if (emails.Count == 0) { ShowStatus(L.Get("Edit_Email_ErrEnterOne"), RedBrush); return; }
            if (emails.Count > 3) { ShowStatus(L.Get("Edit_Email_ErrMax3"), RedBrush); return; }
            // Surface obvious typos before we even hit the dialog
            foreach (var em in emails) if (!UtilityCl.IsValidEmail(em)) { ShowStatus(L.Get("Edit_Email_ErrInvalidFormat", em), RedBrush); return; }
            // Only unverified addresses go to the dialog. For example, with three entered and one
            // saved, the dialog gets two.
            var toVerify = emails.Where(x => !_sessionVerifiedEmails.Contains(x)).ToList();
            // Refreshing here brings the buttons back in line if the state had drifted.
            if (toVerify.Count == 0) { ShowStatus(L.Get("Edit_Email_AlreadyAllVerified"), GreenBrush); UpdateVerifiedState(); return; }
            try
            {
                using (var dlg = new frmVerifyAllEmails(_user, toVerify))
                {
                    dlg.ShowDialog();
                    // The dialog may return only some addresses, and those are kept even if the
                    // user closed it early.
                    foreach (var verified in dlg.VerifiedEmails) _sessionVerifiedEmails.Add(verified);
                    // The cache is written only when something new was verified, so a later open
                    // can count these addresses as verified.
                    if (dlg.VerifiedEmails.Count > 0) VerifiedEmailCache.MarkVerified(dlg.VerifiedEmails);
                }
                UpdateVerifiedState();
                // Counts only the addresses verified by this dialog. For example, with 3 entered,
                // 1 already verified and 2 sent, if both come back then 3 - 1 = 2.
                int n = emails.Count(x => _sessionVerifiedEmails.Contains(x)) - (emails.Count - toVerify.Count);
                if (n > 0) ShowStatus(L.Get("Edit_Email_NowVerified", n), GreenBrush);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"EditEmailView verify: {ex}");
                ShowStatus(L.Get("Edit_Email_ErrVerifyDialog"), RedBrush);
            }
        }

        private async void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            // Disabling Save blocks a second click while the database write is running. Every
            // early return and the catch call UpdateVerifiedState to enable it again.
            SaveButton.IsEnabled = false;
            try
            {
                var emails = ParseEmailsLoose();
                // These checks repeat the Verify-time checks because the text can change after
                // verifying and before saving.
                if (emails.Count > 3)
                {
                    ShowStatus("❌  " + L.Get("Edit_Email_ErrMax3"), RedBrush);
                    UpdateVerifiedState();
                    return;
                }
                foreach (var em in emails)
                {
                    if (!UtilityCl.IsValidEmail(em))
                    {
                        ShowStatus("❌  " + L.Get("Edit_Email_ErrInvalidFormat", em), RedBrush);
                        UpdateVerifiedState();
                        return;
                    }
                }
                // Save gate: refuse to write any email that isn't verified.
                if (emails.Any(e => !_sessionVerifiedEmails.Contains(e)))
                {
                    ShowStatus(L.Get("Edit_Email_WarnVerifyBeforeSave"), RedBrush);
                    UpdateVerifiedState();
                    return;
                }
                // Addresses are stored joined with ", ", which is the same separator InitialLoad
                // splits on when it reads them back.
                string joined = emails.Count == 0 ? "" : string.Join(", ", emails);
                _user.Email = joined;
                _user.ProfileModifiedUtc = DateTime.UtcNow;
                OrgPolicyService.NudgeAfterProfileEdit();
                // The database write runs off the UI thread. Each save uses a fresh context, and
                // Update attaches the user object with all of its fields.
                await Task.Run(() =>
                {
                    using CustomDbContext db = new();
                    db.Update(_user);
                    db.SaveChanges();
                });
                // The shared user list is reloaded only after the write succeeds.
                UtilityCl.LoadListOfUsersFromDb();
                ShowStatus(L.Get("Edit_Email_Saved"), GreenBrush);
                // The pause keeps the success message on screen before the host closes the view.
                await Task.Delay(900);
                Completed?.Invoke(this, true);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"EditEmailView Save: {ex}");
                ShowStatus($"❌  {ex.Message}", RedBrush);
                UpdateVerifiedState();
            }
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            Completed?.Invoke(this, false);
        }

        /// Raised when the view is done: true after a save, false on cancel.
        public event EventHandler<bool> Completed;

        /// <summary>
        /// A null brush keeps the colour already shown.
        /// </summary>
        private void ShowStatus(string text, Brush brush)
        {
            StatusText.Text = text ?? "";
            if (brush != null) StatusText.Foreground = brush;
        }
    }
}
