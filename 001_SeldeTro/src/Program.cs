/*
 * Starts the Windows Forms application, or handles an uninstall request and exits. With a
 * --UNINSTALL argument, it reports the uninstall through the license utility when an uninstaller
 * exists in a folder under the user profile, then returns without showing any window. Otherwise it
 * clears an exit-signal file, installs global exception handlers that log through mainInstance,
 * and uses a named mutex so only one copy runs. The main form is then created, repaint requests
 * are set up for after sleep, and the message loop runs until the form closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    static partial class Program
    {
        /// <summary>
        /// Win32 ShowWindow command value that restores a minimized window to its previous size and
        /// position.
        /// </summary>
        private const int SW_RESTORE = 9;

        public static Main mainInstance = null!; // assigned in Main() before use

        [STAThread]
        private static void Main(string[] args)
        {
            ApplicationConfiguration.Initialize();

            // The flag may appear anywhere among the arguments, and its case is ignored, so
            // "--uninstall" also matches.
            if (args.Length != 0 && args.Contains("--UNINSTALL", StringComparer.OrdinalIgnoreCase))
            {
                string uninstallExePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "KaizenPanel1", "unins000.exe");
                if (File.Exists(uninstallExePath))
                {
                    try
                    {
                        KaizenModel.MagicString magicString = (KaizenModel.MagicString)35;
                        var TOKENSOURCE = magicString.ToString();
                        string releaseDate = "";
                        KaizenLicenseUtility.LicUtilityCl.TrackUninstallAsync(TOKENSOURCE, releaseDate);
                        // The tracking call is not awaited, so this three-second pause gives it
                        // time to run before Main returns and the process ends.
                        Thread.Sleep(3000);
                    }
                    catch (Exception ex)
                    {
                        staticClassApplication.logger.Error($"TrackUninstall failed: {ex.Message}");
                    }
                }
                // Returns whether or not the uninstaller was found, so no form or mutex is ever
                // created in uninstall mode.
                return;
            }

            CleanupExitSignalFile();

            // CatchException routes exceptions on the UI thread to the ThreadException handler
            // below instead of the default error dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (s, e) =>
            {
                mainInstance.Logger($"FORM_ERROR_ThreadException- Exception: {new Exception(e.Exception + "\n" + e.Exception.StackTrace)}");
            };

            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            {
                mainInstance.Logger($"FORM_ERROR_UnhandledException- Exception: {new Exception((e.ExceptionObject as Exception)!.Message + "\n" + (e.ExceptionObject as Exception)!.StackTrace)}");
                // Logging cannot stop the process from ending here; the exception is rethrown
                // after its message and stack trace are logged.
                throw new Exception((e.ExceptionObject as Exception)!.Message + "\n" + (e.ExceptionObject as Exception)!.StackTrace);
            };

            // Owning the named mutex marks this process as the only running copy; a second launch
            // gets createdNew false, brings the open window forward and exits. The using block keeps the
            // mutex held until Application.Run returns.
            using (Mutex instanceMutex = new Mutex(true, "BrimeRexLauncherMutex", out bool createdNew))
            {
                if (!createdNew)
                {
                    BringRunningInstanceToFront();
                    return;
                }

                BootCover.ShowIfNeeded(BootLockGate.Decide());

                mainInstance = new Main();

                // Any argument other than the uninstall flag starts the form minimized and hidden
                // from the taskbar.
                if (args.Length != 0)
                {
                    mainInstance.WindowState = FormWindowState.Minimized;
                    mainInstance.ShowInTaskbar = false;
                }
                else
                {
                    mainInstance.Show();
                }

                Microsoft.Win32.SystemEvents.PowerModeChanged += (s, e) =>
                {
                    if (e.Mode == Microsoft.Win32.PowerModes.Resume)
                    {
                        if (staticClassApplication.DebugOn)
                            staticClassApplication.logger.Info("System resumed; refreshing open forms.");

                        // ToList takes a snapshot of the open forms. BeginInvoke posts each
                        // Refresh to the form's own UI thread, because this event is not raised on
                        // that thread.
                        Application.OpenForms
                            .OfType<Form>()
                            .Where(f => f.Visible)
                            .ToList()
                            .ForEach(f => f.BeginInvoke(() => f.Refresh()));
                    }
                };

                try
                {
                    Application.Run(mainInstance);
                }
                catch (Exception ex)
                {
                    // An exception that escapes the message loop is only logged; Main then ends
                    // and the using block releases the mutex.
                    staticClassApplication.logger.Error($"Application run failed: {ex.Message}");
                }
            }
        }

        #region single instane check
        /// <summary>
        /// Native user32 functions for bringing a window forward and setting its show state.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool SetProcessDPIAware();

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        #endregion
    }
}
