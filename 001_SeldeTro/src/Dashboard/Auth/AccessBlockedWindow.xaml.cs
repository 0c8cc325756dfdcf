/*
 * Shows a modal "access blocked" window owned by the Windows Forms form that is currently active,
 * and restarts the Windows Forms application instead when no form is active. The static Show entry
 * point builds the window and shows it. If that throws, it appends the exception to
 * startup-error.log in the app data directory, then calls a file-ownership helper on the installed
 * executable, discarding any error from either step. Each of the three button handlers ends the
 * process with exit code 0.
 */
using System;
using System.IO;
using System.Windows;
using System.Threading.Tasks;
using System.Windows.Interop;
using SeldeTro.Dashboard.Auth;
using SeldeTro.Localization;

namespace SeldeTro.Dashboard.Auth
{
    public partial class AccessBlockedWindow : Window
    {
        /// <summary>
        /// The text is looked up in the localization table under this key each time the property is
        /// read.
        /// </summary>
        private static string PricingUrl => L.Get("access.pricingUrl");


        public AccessBlockedWindow(AccessBlockedReason reason)
        {
            InitializeComponent();
        }

        public void ShowWithError(AccessBlockedReason reason = AccessBlockedReason.None)
        {
            Console.WriteLine($"[AccessBlock] ShowWithError reason={reason}");
            // ActiveForm is null when none of this application's Windows Forms forms is active,
            // and that decides between showing the dialog and restarting.
            var owner = System.Windows.Forms.Form.ActiveForm;
            if (owner != null)
            {
                // The Win32 handle of the WinForms form becomes this WPF window's owner, so the
                // modal dialog stays above that form.
                new System.Windows.Interop.WindowInteropHelper(this).Owner = owner.Handle;
                ShowDialog();
            }
            else
            {
                System.Windows.Forms.Application.Restart();
            }
        }

        public static void Show(AccessBlockedReason reason = AccessBlockedReason.None)
        {
            Console.WriteLine($"[AccessBlock] Show reason={reason}");

            try
            {
                new AccessBlockedWindow(reason).ShowWithError(reason);
            }
            catch (Exception ex)
            {
                // The inner try with an empty catch keeps a failure in logging from escaping Show.
                try
                {
                    var baseDir = ProgramDataPath.GetAppDataDirectory();

                    // Each entry is the round-trip UTC timestamp, the full exception text and a
                    // blank line, appended so earlier entries are kept.
                    File.AppendAllText(
                        Path.Combine(baseDir, "startup-error.log"),
                        $"{DateTime.UtcNow:o}\n{ex}\n\n");
                    FileSecurityHelper.ApplyAdminTakeOwnership(AppPath.GetInstalledAppExeForAppSource());
                }
                catch { }
            }
        }



        // ===== Buttons =====

        private async void Retry_Click(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("[AccessBlock] Retry_Click");
            // The labels switch to the verifying text and all three buttons are disabled, so no
            // other click is handled before the exit.
            TitleLabel.Text = L.Get("access.verifyingTitle");
            MessageLabel.Text = L.Get("access.verifyingMsg");
            RetryButton.IsEnabled = false;
            ActivateButton.IsEnabled = false;
            ExitButton.IsEnabled = false;

            try
            {

                // The short delay yields to the dispatcher so the new labels can render, and the
                // finally block still exits if the delay faults.
                await Task.Delay(50);
            }
            finally
            {
                Console.WriteLine("[AccessBlock] Retry_Click -> Environment.Exit(0)");
                Environment.Exit(0);
            }
        }

        private void Activate_Click(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("[AccessBlock] Activate_Click");
            try
            {
            }
            finally
            {
                Console.WriteLine("[AccessBlock] Activate_Click -> Environment.Exit(0)");
                Environment.Exit(0);
            }
        }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("[AccessBlock] Exit_Click");
            Environment.Exit(0);
        }

        private static void OpenUrl(string url)
        {
            try
            {
                Console.WriteLine($"[AccessBlock] OpenUrl: {url}");
                // UseShellExecute lets the shell open the URL with its default handler, and any
                // failure is only written to the console.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = url,
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[AccessBlock] OpenUrl failed: {ex}");
            }
        }
    }
}
