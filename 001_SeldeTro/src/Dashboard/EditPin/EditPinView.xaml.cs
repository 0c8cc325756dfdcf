/*
 * Lets a user change a PIN. The constructor decides from the logged-in user whether the current
 * PIN must be entered, OnSaveClicked checks the three password boxes in a fixed order and writes
 * the new PIN through the shared database context, and OnForgotClicked passes the user to
 * ForgotPinHelper. Messages go to one status label, coloured with one of three frozen brushes.
 * Completed is raised after a successful save, on Cancel, and on Save when no user was given; it
 * is the host's signal to close the view.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using Brush = System.Windows.Media.Brush;

namespace SeldeTro.Dashboard.EditPin {
    /// <summary>
    /// Edit-PIN view.
    ///
    /// Admins can set a parent/admin PIN directly. Kids must enter their current PIN
    /// before choosing a new one.
    ///
    /// Raises <see cref="Completed"/> when the view is finished.
    /// </summary>
    public partial class EditPinView : System.Windows.Controls.UserControl {
        private readonly SeldeTro.BusinessLogic.User _user;
        private readonly bool _adminSession;
        public event EventHandler Completed;
        public EditPinView(SeldeTro.BusinessLogic.User user) {
            InitializeComponent();
            _user = user;
            // The session mode depends on the logged-in user, not on the user being edited: any
            // non-kid login skips the current-PIN check, and having nobody logged in counts as a
            // kid session.
            _adminSession = staticClassApplication.CurrentLoggedInUser != null && !staticClassApplication.CurrentLoggedInUser.IsKid;
            if (_adminSession) {
                CurrentPinSection.Visibility = Visibility.Collapsed;
                SubtitleText.Text = "Choose a new 4-digit PIN for this account.";
                // Focus is set on Loaded because the box cannot take focus before the view is in
                // the visual tree.
                Loaded += (_, __) => NewPinBox.Focus();
            } else {
                Loaded += (_, __) => CurrentPinBox.Focus();
            }
        }
        // digits-only PIN entry.
        private void OnPinPreviewTextInput(object sender, TextCompositionEventArgs e) {
            // Text can hold more than one character, and a single non-digit rejects all of it, so
            // "4a" inserts nothing; the length is not checked here but on Save.
            string text = e.Text;
            for (int i = 0; i < text.Length; i++) {
                if (!char.IsDigit(text[i])) {
                    e.Handled = true;
                    Show(L.Get("Edit_Pin_ErrDigitsOnly"), ErrBrush);
                    return;
                }
            }
        }
        private async void OnSaveClicked(object sender, RoutedEventArgs e) {
            if (_user == null) { Cancel(); return; }
            // A null Password is read as "", and surrounding spaces are trimmed before any check,
            // so " 1234 " is accepted as "1234".
            string current = (CurrentPinBox.Password ?? "").Trim();
            string next = (NewPinBox.Password ?? "").Trim();
            string confirm = (ConfirmPinBox.Password ?? "").Trim();
            // --- validation ---
            if (!_adminSession && string.IsNullOrEmpty(current)) {
                Show(L.Get("Edit_Pin_ErrCurrentBlank"), ErrBrush);
                CurrentPinBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(next)) {
                Show(L.Get("Edit_Pin_ErrNewBlank"), ErrBrush);
                NewPinBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(confirm)) {
                Show(L.Get("Edit_Pin_ErrConfirmBlank"), ErrBrush);
                ConfirmPinBox.Focus();
                return;
            }
            if (next != confirm) {
                Show(L.Get("Edit_Pin_ErrMismatch"), ErrBrush);
                return;
            }
            // Length is checked after the match, so "12345" typed twice passes the comparison and
            // fails here.
            if (next.Length != 4) {
                Show(L.Get("Edit_Pin_ErrLength"), ErrBrush);
                return;
            }
            // The stored PIN is compared in its string form; when Pin is null the comparison is
            // against null, so any non-blank entry is rejected.
            if (!_adminSession && current != _user.Pin?.ToString()) {
                Show(L.Get("Edit_Pin_ErrCurrentWrong"), ErrBrush);
                return;
            }
            try {
                SaveButton.IsEnabled = false;
                SaveButton.Content = L.Get("Edit_Common_Saving");
                _user.Pin = next;
                _user.ProfileModifiedUtc = System.DateTime.UtcNow;
                BusinessLogic.OrgPolicy.OrgPolicyService.NudgeAfterProfileEdit();
                // The lock serializes use of the shared context, and clearing the tracker detaches
                // _user so a later Update of another copy of this row does not clash.
                lock (staticClassApplication.ucCustomDbContextObjLock) {
                    staticClassApplication.ucCustomDbContextObj.Users.Update(_user);
                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }
                // The user list is reloaded so cached copies hold the new PIN; errors from the
                // header refresh are ignored so they cannot undo a save that has already
                // succeeded.
                SeldeTro.Utility.UtilityCl.LoadListOfUsersFromDb();
                try {
                    staticClassApplication.frmMain?.UpdateLoggedUserMessageOnTop();
                } catch { }
                Show(L.Get("Edit_Pin_Saved"), OkBrush);
                // The pause keeps the success message visible, and the button stays disabled so
                // the save cannot run twice.
                await System.Threading.Tasks.Task.Delay(600);
                Completed?.Invoke(this, EventArgs.Empty);
            } catch (Exception ex) {
                staticClassApplication.logger?.Error($"EditPinView save: {ex}");
                Show($"❌  {ex.Message}", ErrBrush);
                SaveButton.IsEnabled = true;
                SaveButton.Content = L.Get("Common_Save");
            }
        }
        /// <summary>Forgot my PIN -
        /// asks the helper to send the user's stored PIN and shows the result.
        /// </summary>
        private async void OnForgotClicked(object sender, RoutedEventArgs e) {
            if (_user == null) return;
            Show(L.Get("Edit_Pin_Sending"), InfoBrush);
            try {
                (bool ok, string msg) = await ForgotPinHelper.SendPinAsync(_user);
                Show(msg, ok ? OkBrush : ErrBrush);
            } catch (Exception ex) {
                Show(L.Get("Edit_Pin_ErrSendFailed", ex.Message), ErrBrush);
            }
        }
        private void OnCancelClicked(object sender, RoutedEventArgs e) => Cancel();
        private void Cancel() {
            Completed?.Invoke(this, EventArgs.Empty);
        }
        private static readonly System.Windows.Media.Brush OkBrush =
            Freeze(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 22, 163, 74)));
        private static readonly System.Windows.Media.Brush ErrBrush =
            Freeze(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 220, 38, 38)));
        private static readonly System.Windows.Media.Brush InfoBrush =
            Freeze(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 37, 99, 235)));
        private static Brush Freeze(System.Windows.Media.SolidColorBrush b) { b.Freeze(); return b; }
        private void Show(string text, Brush brush) {
            StatusLabel.Text = text;
            StatusLabel.Foreground = brush;
        }
    }
}
