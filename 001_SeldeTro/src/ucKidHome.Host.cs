using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    // Members the kid home's pieces call and no file holds.
    public partial class ucKidHome
    {
        /// <summary>Message and page helpers the kid home calls as Utils.*.</summary>
        private static class Utils
        {
            public static DialogResult ShowLongMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
                => MessageBox.Show(text, caption, buttons, icon);

            /// <summary>Stores the page marker that the next ReloadData clears.</summary>
            public static void SetLoginClosePage(string value)
                => LINQtoSQLClassesDataContext.UpdateDBSetting("login_close_page", value);

            public static void AskConfirmBeforeExitApplication()
            {
                if (MessageBox.Show(L.Get("Close Application"), L.Get("Close Application"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    Application.Exit();
            }
        }

        private static class Utilities
        {
            public static void showExceptionMessage(Exception ex)
                => MessageBox.Show(ex.Message, L.Get("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static class ThemeColor
        {
            public enum AppTheme { Light, Dark }
        }

        private static class AppSettings
        {
            // No theme choice is stored anywhere, so the light theme applies.
            public static ThemeColor.AppTheme GetTheme() => ThemeColor.AppTheme.Light;
        }

        /// <summary>
        /// The Zen icon's accent. The file holds it as a hidden-string token, which is no HTML
        /// colour, so the icon takes a neutral placeholder accent (missing art) instead of failing
        /// the kid home's construction.
        /// </summary>
        private static Color AccentColor(string html)
        {
            try { return ColorTranslator.FromHtml(html); }
            catch (Exception) { return Color.Gray; }
        }

        private void ShowLoadingIndicator(bool show)
        {
            if (show) ShowLoading();
            else HideLoading();
        }

        /// <summary>The viewer is the account that signed in, not the kid on show.</summary>
        private static int GetCurrentViewerId()
            => (LINQtoSQLClassesDataContext.fldstrLoggedInUserName ?? staticClassApplication.currentUser)?.Id ?? 0;

        /// <summary>The user's picture from the data folder's Images folder, else the default logo.</summary>
        private async Task SetUserImageAsync(PictureBox box, string imageName)
        {
            Image image = await Task.Run(() =>
            {
                string path = string.IsNullOrEmpty(imageName) ? null : Path.Combine(staticClassApplication.appPath, "Images", imageName);
                return path != null && File.Exists(path) ? Image.FromFile(path) : null;
            });
            await box.InvokeAsync(() => box.Image = image ?? Properties.Resources.user_logo);
        }

        // The Zen side tab refreshes the views its cards summarise.
        private Task LoadSummaryCardAsync() => ReloadTab(ucMyUsage);
        private Task LoadZenModeAsync() => ReloadTab(ucZenMode);
        private Task LoadSecurityAnalysisAsync() => ReloadTab(ucRulesBroken);
        private Task LoadLiveActivityAsync() => ReloadTab(ucApplication);
        private Task LoadHealthStatusAsync() => RefreshLockStatusAsync();
        private Task LoadEmployeeModeAndRulesCountAsync() => UpdateEmployeeModeVisibilityAsync();

        private static Task ReloadTab(Control tab)
        {
            switch (tab)
            {
                case ucMyUsageTab t: t.ReloadData(); break;
                case ucZenModeTab t: t.ReloadData(); break;
                case ucRulesBrokenTab t: t.ReloadData(); break;
                case ucApplicationTab t: t.ReloadData(); break;
            }
            return Task.CompletedTask;
        }
    }
}
