/*
 * Edits a User's name and custom identifier and persists them. The boxes are filled from the user
 * once the view has loaded. OnSaveClicked requires a non-blank name, updates the user and saves it
 * through the shared database context under its lock. It then reloads the cached user list and
 * refreshes the places that show the name. Saving and cancelling both end by raising Completed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using SeldeTro.Utility;
using Brush = System.Windows.Media.Brush;
using UserControl = System.Windows.Controls.UserControl;
using Color = System.Windows.Media.Color;

namespace SeldeTro.Dashboard.EditName
{
    public partial class EditNameView : UserControl
    {
        /// <summary>
        /// May be null; then the boxes start empty and Save only raises Completed.
        /// </summary>
        private readonly User _user;

        /// <summary>
        /// Fires when the user saves or cancels.
        /// </summary>
        public event EventHandler Completed;

        private static Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }

        private static readonly Brush OkBrush = Freeze(new SolidColorBrush(Color.FromArgb(0xFF, 0x16, 0xA3, 0x4A)));
        private static readonly Brush ErrBrush = Freeze(new SolidColorBrush(Color.FromArgb(0xFF, 0xDC, 0x26, 0x26)));

        public EditNameView(User user)
        {
            InitializeComponent();
            _user = user;

            Loaded += (_, __) =>
            {
                NameBox.Text = _user?.Name ?? "";
                CustomBox.Text = _user?.CustomIdentifier ?? "";
                NameBox.Focus();
                NameBox.SelectAll();
            };
        }

        private async void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            if (_user == null) { Cancel(); return; }

            // A name made only of spaces counts as empty; the view stays open with focus back on
            // the name box.
            if (string.IsNullOrWhiteSpace(NameBox.Text))
            {
                Show(L.Get("Edit_Name_ErrEmpty"), ErrBrush);
                NameBox.Focus();
                return;
            }

            try
            {
                SaveButton.IsEnabled = false;
                SaveButton.Content = L.Get("Edit_Common_Saving");

                _user.Name = NameBox.Text.Trim();
                // A blank custom identifier is stored as null rather than as an empty string, so "
                // " and "" both clear it.
                _user.CustomIdentifier = string.IsNullOrWhiteSpace(CustomBox.Text) ? null : CustomBox.Text.Trim();
                // Stamped on every save that passes validation, even if nothing changed.
                _user.ProfileModifiedUtc = System.DateTime.UtcNow;
                OrgPolicyService.NudgeAfterProfileEdit();

                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    staticClassApplication.ucCustomDbContextObj.Users.Update(_user);
                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                    // Clearing the tracker after saving stops later updates of a user with this
                    // key from clashing with a tracked instance.
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }

                UtilityCl.LoadListOfUsersFromDb();

                // Refresh the user list and the top bar's logged-in user label.
                staticClassApplication.ucHomeObj?.RefreshUserFlp(false);
                // A failure while refreshing the top bar is swallowed, so it cannot turn a
                // finished save into an error message.
                try { staticClassApplication.frmMain?.UpdateLoggedUserMessageOnTop(); } catch { }

                if (staticClassApplication.lblNameUserStats != null)
                    staticClassApplication.lblNameUserStats.Text = _user.Name;

                Show(L.Get("Edit_Name_Saved"), OkBrush);
                // The pause keeps the saved message readable, and the button stays disabled so a
                // second click cannot repeat the save.
                await System.Threading.Tasks.Task.Delay(500);
                Completed?.Invoke(this, System.EventArgs.Empty);
            }
            catch (System.Exception ex)
            {
                staticClassApplication.logger?.Error($"EditNameView save: {ex}");
                Show("❌  " + ex.Message, ErrBrush);
                SaveButton.IsEnabled = true;
                SaveButton.Content = L.Get("Common_Save");
            }
        }
        private void OnCancelClicked(object sender, RoutedEventArgs e) => Cancel();

        private void Cancel()
        {
            Completed?.Invoke(this, System.EventArgs.Empty);
        }

        private void Show(string text, Brush brush)
        {
            StatusLabel.Text = text;
            StatusLabel.Foreground = brush;
        }
    }
}
