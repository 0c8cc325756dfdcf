using System;
using Microsoft.Win32;

namespace SeldeTro
{
    /// <summary>
    /// Puts back the touchpad gesture settings a lock turned off. The values the gestures had are
    /// kept under SavedPath while they are off; Restore writes them back and removes the record.
    /// </summary>
    public static class TouchpadGestureGuard
    {
        private const string TouchpadPath = @"Software\Microsoft\Windows\CurrentVersion\PrecisionTouchPad";
        private const string SavedPath = @"SOFTWARE\SeldeTro\TouchpadGestureGuard";

        public static void Restore()
        {
            try
            {
                using RegistryKey? saved = Registry.CurrentUser.OpenSubKey(SavedPath);
                if (saved == null)
                    return;
                using (RegistryKey touchpad = Registry.CurrentUser.CreateSubKey(TouchpadPath))
                {
                    foreach (string name in saved.GetValueNames())
                        touchpad.SetValue(name, saved.GetValue(name), saved.GetValueKind(name));
                }
                Registry.CurrentUser.DeleteSubKeyTree(SavedPath, false);
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Warn($"TouchpadGestureGuard.Restore: {ex.Message}");
            }
        }

        /// <summary>At start no lock is up yet: gestures still recorded as off are left from an earlier run.</summary>
        public static void RestoreIfStale()
        {
            if (!staticClassApplication.LockFormVisible)
                Restore();
        }
    }
}
