namespace SeldeTro.Dashboard.Notifications
{
    // gap: needed by LockForm.5.cs (its ScreenshotNotificationForm.ResetNotificationSettings is this
    // window's); the window stands in Dashboard/Notifications/ScreenshotToastWindow.xaml.cs, not yet built.
    public partial class ScreenshotToastWindow : System.Windows.Window
    {
        private static bool _disabledForToday;
        private static string _disabledForUser;

        public static void ResetNotificationSettings()
        {
            _disabledForToday = false;
            _disabledForUser = null;
        }
    }
}
