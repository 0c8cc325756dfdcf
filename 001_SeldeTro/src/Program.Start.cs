using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace SeldeTro
{
    static partial class Program
    {
        /// <summary>
        /// The watchdog (LABWtchr) stops when it finds this file younger than a minute; a file left
        /// by the last exit is removed at start so the new watchdog does not stop at once.
        /// </summary>
        internal static string ExitSignalFilePath =>
            Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "KaizenFocus"),
                "KaizenFocus_Exit_Signal.tmp");

        private static void CleanupExitSignalFile()
        {
            try
            {
                if (File.Exists(ExitSignalFilePath))
                    File.Delete(ExitSignalFilePath);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Warn($"CleanupExitSignalFile: {ex.Message}");
            }
        }

        /// <summary>
        /// A second start finds the first copy's process by name and brings its main window
        /// forward.
        /// </summary>
        private static void BringRunningInstanceToFront()
        {
            try
            {
                Process current = Process.GetCurrentProcess();
                Process running = Process.GetProcessesByName(current.ProcessName)
                    .FirstOrDefault(p => p.Id != current.Id && p.MainWindowHandle != IntPtr.Zero);
                if (running == null)
                    return;
                ShowWindow(running.MainWindowHandle, SW_RESTORE);
                SetForegroundWindow(running.MainWindowHandle);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Warn($"BringRunningInstanceToFront: {ex.Message}");
            }
        }
    }
}
