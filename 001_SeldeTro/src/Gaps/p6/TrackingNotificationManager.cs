namespace SeldeTro.UtilityFolder.SeldeTro
{
    // gap: needed by Main.18.cs (OnCurrentLoggedInUserChangedAsync); the class belongs to the shared-statics part
    public static partial class TrackingNotificationManager
    {
        private static int _currentUserId;

        /// <summary>Another user's limits are tracked now: what was shown for the last user starts over.</summary>
        public static void OnUserChanged(int userId)
        {
            if (userId == _currentUserId)
                return;
            _currentUserId = userId;
            ResetNotificationState();
        }
    }
}
