/*
 * Shows one User's profile: name, email lines, optional custom identifier, avatar, and a coaching
 * panel with age, class, tone, insight switch and the latest note from InsightEngine. Nothing is
 * shown until Initialize supplies a user, and LoadProfileData does nothing while the user is null.
 * Each edit button opens a modal dialog for the current user, then reloads the display and raises
 * OnProfileUpdated. The coaching editor first reloads the user from the shared database context.
 * Errors in the coaching panel and the coaching editor are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.MyRules.Common;

namespace SeldeTro.Dashboard.Tabs
{
    public partial class ProfileTabView : UserControl
    {
        public event EventHandler OnProfileUpdated;

        private User _user;

        public ProfileTabView()
        {
            InitializeComponent();
        }

        public void Initialize(User user)
        {
            _user = user;
            LoadProfileData();
        }

        public void ReloadData() => LoadProfileData();

        private void LoadProfileData()
        {
            if (_user == null) return;

            NameText.Text = _user.Name ?? "";

            if (string.IsNullOrEmpty(_user.Email))
            {
                EmailText.Text = L.Get("Tabs_Profile_NoEmail");
            }
            else
            {
                // One string may hold several entries separated by commas or semicolons. Example:
                // "first ,; second" becomes "first" and "second" on separate lines, and blank
                // pieces are dropped.
                var lines = _user.Email.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => s.Trim()).Where(s => s.Length > 0);
                EmailText.Text = string.Join(Environment.NewLine, lines);
            }

            if (!string.IsNullOrEmpty(_user.CustomIdentifier))
            {
                CustomIdentifierText.Text = _user.CustomIdentifier;
                CustomIdentifierText.Visibility = Visibility.Visible;
            }
            else
            {
                // The custom identifier line is hidden when no identifier is set.
                CustomIdentifierText.Visibility = Visibility.Collapsed;
            }

            UserAvatar.Source = LoadAvatar(_user);
            RefreshCoachingPanel();
        }

        private void RefreshCoachingPanel()
        {
            try
            {
                // Reachable from the refresh button before Initialize; clears both texts instead
                // of failing.
                if (_user == null) { CoachingMetaText.Text = ""; CoachingNoteText.Text = ""; return; }

                var meta = new System.Collections.Generic.List<string>();
                meta.Add(_user.Age.HasValue
                    ? L.Get("Tabs_Profile_Meta_Age", _user.Age)
                    : L.Get("Tabs_Profile_Meta_AgeNone"));
                meta.Add(!string.IsNullOrWhiteSpace(_user.SchoolClass)
                    ? _user.SchoolClass : L.Get("Tabs_Profile_Meta_ClassNone"));
                // A blank tone is shown as the localized encouraging label.
                meta.Add(string.IsNullOrWhiteSpace(_user.InsightTone)
                    ? L.Get("Tabs_Profile_Tone_Encouraging") : _user.InsightTone);
                meta.Add(_user.InsightsEnabled
                    ? L.Get("Tabs_Profile_On") : L.Get("Tabs_Profile_Off"));
                CoachingMetaText.Text = string.Join("  •  ", meta);

                // With insights off, only the note text changes and the header keeps its previous
                // value.
                if (!_user.InsightsEnabled)
                {
                    CoachingNoteText.Text = L.Get("Tabs_Profile_CoachingOff");
                    return;
                }

                var list = InsightEngine.ForKid(_user, System.DateTime.Today, 1);
                if (list.Count == 0)
                {
                    CoachingHeaderText.Text = L.Get("Tabs_Profile_NoteHeader",
                        System.DateTime.Today.ToString("ddd, dd MMM yyyy"));
                    CoachingNoteText.Text = L.Get("Tabs_Profile_NotEnoughActivity");
                    return;
                }

                // Only the first insight in the list is shown.
                var ins = list[0];
                CoachingHeaderText.Text = L.Get("Tabs_Profile_NoteHeader",
                    ins.Day.ToString("ddd, dd MMM yyyy"));
                // Always rendered with the English insight locale, whatever language L is using.
                var text = InsightRenderer.Render(ins, InsightLocale.En);
                CoachingNoteText.Text = string.IsNullOrWhiteSpace(text)
                    ? L.Get("Tabs_Profile_NoNote") : text;
            }
            catch (System.Exception ex)
            {
                // Only the message is logged; the panel shows a localized error note instead.
                staticClassApplication.logger?.Error("RefreshCoachingPanel: " + ex.Message);
                CoachingNoteText.Text = L.Get("Tabs_Profile_NoteLoadError");
            }
        }

        private void OnRefreshInsightClicked(object sender, RoutedEventArgs e)
        {
            RefreshCoachingPanel();
        }

        private void OnEditCoachingClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                using (var wiz = new frmFirstKidWizard(_user))
                {
                    wiz.ShowDialog();
                    // reload user from DB so captions below reflect the edit
                    lock (staticClassApplication.ucCustomDbContextObjLock)
                    {
                        var fresh = staticClassApplication.ucCustomDbContextObj.Users
                            .AsNoTracking()
                            .FirstOrDefault(u => u.Id == _user.Id);
                        if (fresh != null) _user = fresh;
                    }
                    // The display is reloaded and the event raised whatever the wizard result,
                    // because the edit may already be saved.
                    LoadProfileData();
                    OnProfileUpdated?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (System.Exception ex)
            {
                staticClassApplication.logger?.Error("OnEditCoachingClicked: " + ex.Message);
            }
        }

        private static System.Windows.Media.ImageSource LoadAvatar(User user)
        {
            try
            {
                // ImageName is used as a file path and is loaded at 240 pixels only if the file
                // exists.
                if (!string.IsNullOrEmpty(user?.ImageName) && System.IO.File.Exists(user.ImageName))
                {
                    var src = WpfIconHelper.LoadFromPath(user.ImageName, size: 240);
                    if (src != null) return src;
                }
            }
            catch { }
            // Second choice is the embedded kid bitmap, which is disposed once it has been
            // converted.
            try
            {
                using (var bmp = SeldeTro.Properties.Resources.kid)
                {
                    var src = WpfIconHelper.FromBitmap(bmp, 0);
                    if (src != null) return src;
                }
            }
            catch { }
            // Last resort is a picture built from the name, which may be null when no user is set.
            return WpfIconHelper.BuildFallback(user?.Name, size: 240);
        }

        private void OnChangeNameClicked(object sender, RoutedEventArgs e)
        {
            using (var frm = new frmEditName(_user))
            {
                frm.ShowDialog();
            }
            // Reloads and notifies whether or not the dialog saved anything. The same pattern is
            // used by the picture, PIN and email handlers.
            LoadProfileData();
            OnProfileUpdated?.Invoke(this, EventArgs.Empty);
        }

        private void OnChangePinClicked(object sender, RoutedEventArgs e)
        {
            using (var frm = new frmEditPin(_user))
            {
                frm.ShowDialog();
            }
            LoadProfileData();
            OnProfileUpdated?.Invoke(this, EventArgs.Empty);
        }

        private void OnChangePictureClicked(object sender, RoutedEventArgs e)
        {
            using (var frm = new frmEditPicture(_user))
            {
                frm.ShowDialog();
            }
            LoadProfileData();
            OnProfileUpdated?.Invoke(this, EventArgs.Empty);
        }

        private void OnChangeEmailClicked(object sender, RoutedEventArgs e)
        {
            using (var frm = new frmEditEmail(_user))
            {
                frm.ShowDialog();
            }
            LoadProfileData();
            OnProfileUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
