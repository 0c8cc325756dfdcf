/*
 * Backs the Help page. On load it shows the installed version, read from the assembly that holds
 * Main, and its button handlers check for updates, start the updater, send feedback, and open
 * dialogs, links and the notices file. The update check stores the newer version in
 * _latestVersion, which the update-now handler later passes to the updater window. WPF dialogs are
 * owned by the active WinForms form when there is one. Each handler catches its own exceptions,
 * logging them and, where the user must know, showing a status line colored with the shared frozen
 * brushes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Newtonsoft.Json;
using KaizenLicenseUtility;
using KaizenModel;
using SeldeTro.Localization;
using Brush = System.Windows.Media.Brush;
using UserControl = System.Windows.Controls.UserControl;
using Color = System.Windows.Media.Color;

namespace SeldeTro.Dashboard.Help
{
    public partial class HelpView : UserControl
    {
        // Status colors, frozen so they can be shared.
        private static Brush Freeze(SolidColorBrush b) { b.Freeze(); return b; }
        /// <summary>
        /// Frozen brushes are read-only, so these static instances can be shared by every status
        /// update across all views.
        /// </summary>
        private static readonly Brush ErrFg =
            Freeze(new SolidColorBrush(Color.FromArgb(0xFF, 0xDC, 0x35, 0x45))); // red
        private static readonly Brush OkFg =
            Freeze(new SolidColorBrush(Color.FromArgb(0xFF, 0x28, 0xA7, 0x45))); // green
        private static readonly Brush WarnFg =
            Freeze(new SolidColorBrush(Color.FromArgb(0xFF, 0xB4, 0x53, 0x09))); // amber

        /// <summary>
        /// Stays empty until a check finds a newer version; OnUpdateNowClicked hands it to the
        /// updater as is.
        /// </summary>
        private string _latestVersion = "";

        public HelpView()
        {
            InitializeComponent();
            // Runs on every Loaded event, so the version is read again whenever the view is
            // reloaded.
            Loaded += async (_, __) => await LoadVersionAsync();
        }

        // Shows the installed version.
        private async Task LoadVersionAsync()
        {
            try
            {
                // The assembly lookup runs on a worker thread, and the await resumes on the UI
                // thread, where VersionRun can be set. A missing assembly or version yields the
                // dash.
                string ver = await Task.Run(() =>
                    System.Reflection.Assembly.GetAssembly(typeof(Main))?.GetName().Version?.ToString() ?? "—");
                VersionRun.Text = ver;
            }
            catch
            {
                VersionRun.Text = "—";
            }
        }

        // Re-opens the what's-new slides on demand, over the main window.
        private void OnShowFeatureTourClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                var main = staticClassApplication.frmMain;
                // Any active form other than the main window is closed first; if the main window
                // is null, no tour is shown.
                var active = System.Windows.Forms.Form.ActiveForm;
                if (active != null && active != main)
                    active.Close();
                if (main != null)
                {
                    // The using disposes the tour form once its modal ShowDialog returns.
                    using (var tour = new frmWelcomeTour(main))
                    {
                        tour.ShowDialog(main);
                    }
                }
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error("Show feature tour failed: " + ex.Message);
            }
        }

        /// <summary>
        /// An event handler has to be async void, so the try catches everything and no exception
        /// escapes onto the dispatcher.
        /// </summary>
        private async void OnCheckUpdateClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                UpdateStatus.Text = L.Get("Help_Update_Checking");
                UpdateStatus.Foreground = WarnFg;
                // The request carries the installed version and product name; the reply's
                // ResponseResult holds the latest version string that is compared and displayed
                // below.
                string payload = JsonConvert.SerializeObject(new Payload
                {
                    ProductInstalledVersion = LicUtilityCl.ProductInstalledVersion,
                    ProductName = MagicString.ApplicationName.ToString()
                });
                AzureResp azureResp = await LicUtilityCl.CallAzureFunctionUsingHttpPollyGeneric<AzureResp>(
                    LicUtilityCl.azFnGetProdVer, payload);

                // A null reply or the not-found text leaves nothing to compare. It is reported as
                // an error, and the update button stays as it was.
                if (azureResp == null || azureResp.ResponseResult == "Product not found")
                {
                    UpdateStatus.Text = L.Get("Help_Update_Cannot");
                    UpdateStatus.Foreground = ErrFg;
                    return;
                }
                // IsUpdateAvailable compares the installed version with the returned one. Only
                // when it reports true is the version kept and the update button shown.
                if (LicUtilityCl.IsUpdateAvailable(LicUtilityCl.ProductInstalledVersion, azureResp.ResponseResult))
                {
                    _latestVersion = azureResp.ResponseResult;
                    UpdateStatus.Text = L.Get("Help_Update_Available", new object[] { azureResp.ResponseResult });
                    UpdateStatus.Foreground = WarnFg;
                    UpdateStatus.FontWeight = FontWeights.SemiBold;
                    UpdateNowButton.Visibility = Visibility.Visible;
                }
                else
                {
                    UpdateStatus.Text = L.Get("Help_Update_Latest");
                    UpdateStatus.Foreground = OkFg;
                    UpdateNowButton.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                // The full exception, stack trace included, is logged here, where most other
                // handlers log only ex.Message.
                staticClassApplication.logger?.Error($"Check update: {ex}");
                UpdateStatus.Text = L.Get("Help_GenericError");
                UpdateStatus.Foreground = ErrFg;
            }
        }

        private void OnUpdateNowClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Confirm first: the updater closes this whole app.
                if (System.Windows.MessageBox.Show(
                        "Kaizen Focus will close, install the update, and reopen automatically. " +
                        "You may see a Windows permission prompt. Continue?",
                        "Update now", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                    return;

                // _latestVersion is passed as the last successful check left it, and stays empty
                // if no check found an update.
                var updater = new SeldeTro.Dashboard.Update.UpdaterWindow(_latestVersion);
                var owner = System.Windows.Forms.Form.ActiveForm;
                if (owner != null)
                    new System.Windows.Interop.WindowInteropHelper(updater).Owner = owner.Handle;
                updater.ShowDialog();
            }
            catch (Exception exu)
            {
                staticClassApplication.logger?.Error($"Update now: {exu}");
                System.Windows.MessageBox.Show("Could not start the updater: " + exu.Message, "Update",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        // Shows the "Why subscribe?" pitch, owned by the active form.
        private void OnLearnMoreClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                var w = new SeldeTro.Dashboard.WhyFocus.WhyFocusWindow();
                var owner = System.Windows.Forms.Form.ActiveForm;
                // The same handle bridging keeps the pitch window above the active WinForms form;
                // without one it opens unowned.
                if (owner != null)
                    new System.Windows.Interop.WindowInteropHelper(w).Owner = owner.Handle;
                w.ShowDialog();
            }
            catch (Exception ex) { staticClassApplication.logger?.Error("WhyFocus dialog: " + ex.Message); }
        }

        // ---- Contact / About link handlers ----------
        private void OnScheduleClicked(object sender, RoutedEventArgs e)
            => OpenUrl("https://calendly.com/demo-user/30min");

        private void OnVisitWebsiteClicked(object sender, RoutedEventArgs e)
            => OpenUrl("https://vendor-site.example");

        private void OnJoinCommunityClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no logged-in user the dialog gets an empty email.
                using (var dialog = new frmJoinCommunity(staticClassApplication.loggedUserObj?.EmailSubmitted ?? ""))
                {
                    dialog.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error("JoinCommunity dialog: " + ex.Message);
            }
        }

        // Open the bundled third-party notices file; if it is missing,
        // tell the user rather than letting the click silently fail.
        private void OnOpenSourceNoticesClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The notices file is looked for in the app base directory, next to the running
                // program.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "THIRD_PARTY_NOTICES.txt");
                if (!File.Exists(path))
                {
                    staticClassApplication.logger?.Warn("THIRD_PARTY_NOTICES.txt not found at " + path);
                    System.Windows.MessageBox.Show(L.Get("Help_NoticesMissing_Body"),
                        L.Get("Help_NoticesMissing_Title"), MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                Process.Start(new ProcessStartInfo { FileName = path, UseShellExecute = true });
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error("Open notices: " + ex.Message);
            }
        }

        private static void OpenUrl(string url)
        {
            // UseShellExecute makes the shell open the URL in the default browser. Failures are
            // only logged, and nothing is shown to the user.
            try { Process.Start(new ProcessStartInfo(url) { UseShellExecute = true }); }
            catch (Exception ex) { staticClassApplication.logger?.Error($"OpenUrl {url}: {ex.Message}"); }
        }

        private async void OnSubmitClicked(object sender, RoutedEventArgs e)
        {
            string email = (EmailBox.Text ?? "").Trim();
            // MessageBox here is the feedback text box, which is why dialogs elsewhere in this
            // class use the full System.Windows.MessageBox name.
            string feedback = (MessageBox.Text ?? "").Trim();
            // Email is checked before the message, so with both empty only the email error shows
            // and the email box gets focus.
            if (string.IsNullOrWhiteSpace(email))
            {
                MailStatus.Text = L.Get("Help_Mail_NeedEmail");
                MailStatus.Foreground = ErrFg;
                EmailBox.Focus();
                return;
            }
            if (string.IsNullOrWhiteSpace(feedback))
            {
                MailStatus.Text = L.Get("Help_Mail_NeedMessage");
                MailStatus.Foreground = ErrFg;
                MessageBox.Focus();
                return;
            }

            try
            {
                // The button stays disabled while the request is in flight, so repeated clicks
                // cannot send duplicates. The finally block re-enables it and restores its label
                // on every path.
                SubmitButton.IsEnabled = false;
                SubmitButton.Content = L.Get("Help_Sending");
                MailStatus.Text = "";
                string payload = JsonConvert.SerializeObject(new Payload
                {
                    Subject = "User Feedback",
                    Body = feedback,
                    FromEmail = email,
                    ProductName = MagicString.Kaizen12HourSoftware.ToString(),
                    UniqueId = LicUtilityCl.UniqueId
                });
                AzureResp azureResp = await LicUtilityCl.CallAzureFunctionUsingHttpPollyGeneric<AzureResp>(
                    LicUtilityCl.azFnUserFeedback, payload);
                // Only a reply whose ResponseResult equals the success marker counts as sent. On
                // success the message box is cleared but the email is kept for another send.
                if (azureResp != null && azureResp.ResponseResult == MagicString.Success.ToString())
                {
                    MailStatus.Text = L.Get("Help_Mail_Sent");
                    MailStatus.Foreground = OkFg;
                    MessageBox.Text = "";
                }
                else
                {
                    MailStatus.Text = L.Get("Help_GenericError");
                    MailStatus.Foreground = ErrFg;
                }
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Error($"Help feedback: {ex}");
                MailStatus.Text = L.Get("Help_GenericError");
                MailStatus.Foreground = ErrFg;
            }
            finally
            {
                SubmitButton.IsEnabled = true;
                SubmitButton.Content = L.Get("Help_Submit");
            }
        }

    }
}
