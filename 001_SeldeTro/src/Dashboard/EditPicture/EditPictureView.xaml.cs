using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Properties;
using Brush = System.Windows.Media.Brush;
using Color = System.Windows.Media.Color;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;

namespace SeldeTro.Dashboard.EditPicture
{
    /// <summary>
    /// The child-profile photo editor.
    /// Lets the user pick an image file, preview it and save it as the profile photo;
    /// Cancel closes the view without any changes.
    /// </summary>
    public partial class EditPictureView : System.Windows.Controls.UserControl
    {
        private readonly User _user;
        private string _selectedPath;

        public event EventHandler Completed;

        /// <summary>
        /// The brushes are frozen once and shared by every instance. A frozen brush cannot change
        /// and can be used from any thread.
        /// </summary>
        private static readonly Brush OkBrush = Freeze(new SolidColorBrush(Color.FromArgb(255, 22, 163, 74)));
        private static readonly Brush ErrBrush = Freeze(new SolidColorBrush(Color.FromArgb(255, 220, 38, 38)));
        private static readonly Brush InfoBrush = Freeze(new SolidColorBrush(Color.FromArgb(255, 37, 99, 235)));

        private static Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }

        public EditPictureView(User user)
        {
            InitializeComponent();
            _user = user;
            // The label and preview are filled in on Loaded, not in the constructor. Loaded can
            // fire again if the view is re-added to the visual tree, which reloads the stored
            // photo.
            Loaded += (_, __) =>
            {
                UserNameLabel.Text = _user?.Name ?? "";
                LoadCurrentImage();
            };
        }

        /// <summary>Show the user's current photo in the preview, falling back to the default kid placeholder.</summary>
        private void LoadCurrentImage()
        {
            try
            {
                // ImageName holds a full file path, because Save writes the dialog's path here. A
                // missing or moved file falls through to the placeholder.
                if (!string.IsNullOrEmpty(_user?.ImageName) && File.Exists(_user.ImageName))
                {
                    var img = MyRules.Common.WpfIconHelper.LoadFromPath(_user.ImageName, 320);
                    if (img != null)
                    {
                        PreviewImage.Source = img;
                        return;
                    }
                }
                // fallback - default kid placeholder
                using var bmp = Properties.Resources.kid;
                var src = MyRules.Common.WpfIconHelper.FromBitmap(bmp, 0);
                if (src != null) PreviewImage.Source = src;
            }
            catch { /* preview is best-effort */ }
        }

        /// <summary>
        /// Opens the Windows file picker; the chosen path is held in the view until the user clicks Save.
        /// </summary>
        private void OnBrowseClicked(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog
            {
                Filter = $"{L.Get("Edit_Picture_FileFilter")}|*.jpg;*.jpeg;*.png",
                Title = L.Get("Edit_Picture_DialogTitle")
            };

            if (dialog.ShowDialog() == true)
            {
                // The path is kept even if the preview below fails to decode, so Save still
                // accepts this file.
                _selectedPath = dialog.FileName;
                // Keep the preview decoded at a reasonable size so the file handle isn't held
                // by the BitmapImage's deferred-loading default.
                try
                {
                    var bi = new BitmapImage();
                    bi.BeginInit();
                    bi.UriSource = new Uri(_selectedPath, UriKind.Absolute);
                    // OnLoad decodes the whole image inside EndInit. Read errors therefore land in
                    // the catch below. DecodePixelWidth 320 scales the height to keep the aspect
                    // ratio.
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    bi.DecodePixelWidth = 320;
                    bi.EndInit();
                    bi.Freeze();
                    PreviewImage.Source = bi;
                    Show(L.Get("Edit_Picture_Selected"), InfoBrush);
                }
                catch (Exception ex)
                {
                    Show(L.Get("Edit_Picture_ErrLoad", ex.Message), ErrBrush);
                }
            }
        }

        /// <summary>
        /// Save: persist the new image path to the User row, refresh downstream caches and UI
        /// (kid profile picture, users flp), then close.
        /// </summary>
        private async void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            // With no user there is nothing to update, so the view just closes.
            if (_user == null) { Completed?.Invoke(this, EventArgs.Empty); return; }
            if (string.IsNullOrWhiteSpace(_selectedPath))
            {
                Show(L.Get("Edit_Picture_ErrPickFirst"), ErrBrush);
                return;
            }

            try
            {
                SaveButton.IsEnabled = false;
                SaveButton.Content = L.Get("Edit_Common_Saving");

                // Only the absolute path is stored; the file itself is not copied. The photo shows
                // only while the file stays at that location.
                _user.ImageName = _selectedPath;
                _user.ProfileModifiedUtc = DateTime.UtcNow;
                BusinessLogic.OrgPolicy.OrgPolicyService.NudgeAfterProfileEdit();
                // The shared context is used only under this lock. The change tracker is cleared
                // so a later Update of another instance with the same key does not clash with this
                // one.
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    staticClassApplication.ucCustomDbContextObj.Users.Update(_user);
                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }

                // Refresh in-memory caches and the home page's kid grid so the new image
                // shows up immediately.
                SeldeTro.Utility.UtilityCl.LoadListOfUsersFromDb();
                try { staticClassApplication.frmMain?.UpdateLoggedUserMessageOnTop(); } catch { }
                if (staticClassApplication.ParentHomeflpKids != null)
                {
                    // The controls are copied to a list first, because disposing a WinForms
                    // control removes it from its parent's collection during the loop. The cards
                    // are then rebuilt from the user list reloaded just above.
                    foreach (System.Windows.Forms.Control card in staticClassApplication.ParentHomeflpKids.Controls.Cast<System.Windows.Forms.Control>().ToList()) card.Dispose();
                    foreach (var userK in (staticClassApplication.liUsers ?? new List<User>())
                                         .Where(c => c.IsKid).ToList())
                    {
                        var u = staticClassApplication.liUsers.FirstOrDefault(c => c.Id == userK.Id);
                        if (u != null)
                        {
                            var ucs = new ucKidCompact(u);
                            staticClassApplication.ParentHomeflpKids.Controls.Add(ucs);
                        }
                    }
                }
                staticClassApplication.ucHomeObj?.RefreshUserFlp(false);
                if (staticClassApplication.pbKid != null)
                    staticClassApplication.pbKid.ImageLocation = _user.ImageName;
                if (staticClassApplication.pbUserStats != null)
                    staticClassApplication.pbUserStats.ImageLocation = _user.ImageName;

                Show(L.Get("Edit_Picture_Saved"), OkBrush);
                // The short delay keeps the saved message visible before the view closes.
                await System.Threading.Tasks.Task.Delay(500);
                Completed?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"EditPictureView save: {ex}");
                Show($"❌  {ex.Message}", ErrBrush);
                // On failure the view stays open and Save is re-enabled, so the user can retry.
                SaveButton.IsEnabled = true;
                SaveButton.Content = L.Get("Common_Save");
            }
        }

        // Cancel => close the view without changes
        private void OnCancelClicked(object sender, RoutedEventArgs e) { Completed?.Invoke(this, EventArgs.Empty); }

        private void Show(string text, Brush brush) { StatusLabel.Text = text; StatusLabel.Foreground = brush; }
    }
}
