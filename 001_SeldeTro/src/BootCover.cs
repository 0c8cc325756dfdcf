using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// A plain black window over every screen with the taskbars hidden, shown at start while a
    /// stored lock is about to be put back; it goes when the main window is up or the lock ends.
    /// </summary>
    public static class BootCover
    {
        private static readonly List<Form> covers = new List<Form>();

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string? lpWindowName);

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string lpszClass, string? lpszWindow);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        public static bool IsShown => covers.Count > 0;

        public static void ShowIfNeeded(bool needed)
        {
            if (!needed || IsShown)
                return;
            foreach (Screen screen in Screen.AllScreens)
            {
                Form cover = new Form
                {
                    FormBorderStyle = FormBorderStyle.None,
                    StartPosition = FormStartPosition.Manual,
                    Bounds = screen.Bounds,
                    BackColor = Color.Black,
                    ShowInTaskbar = false,
                    TopMost = true
                };
                covers.Add(cover);
                cover.Show();
            }
            SetTaskbarsVisible(false);
        }

        /// <summary>Closes the cover; the taskbars stay as they are.</summary>
        public static void Close()
        {
            foreach (Form cover in covers)
            {
                if (!cover.IsDisposed)
                    cover.Close();
            }
            covers.Clear();
        }

        /// <summary>Closes the cover and shows the taskbars on every screen again.</summary>
        public static void ForceShowAllTaskbars()
        {
            Close();
            SetTaskbarsVisible(true);
        }

        private static void SetTaskbarsVisible(bool visible)
        {
            try
            {
                int cmd = visible ? SW_SHOW : SW_HIDE;
                IntPtr primary = FindWindow("Shell_TrayWnd", null);
                if (primary != IntPtr.Zero)
                    ShowWindow(primary, cmd);
                IntPtr secondary = IntPtr.Zero;
                while ((secondary = FindWindowEx(IntPtr.Zero, secondary, "Shell_SecondaryTrayWnd", null)) != IntPtr.Zero)
                    ShowWindow(secondary, cmd);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // No Windows shell here: there is no taskbar to hide or show.
            }
        }
    }
}
