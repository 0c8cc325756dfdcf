using System;

namespace SeldeTro.UtilityFolder.SeldeTro
{
    // gap: needed by Dashboard/Notifications/TrackingToastWindow.xaml.cs ("don't show again today")
    public static partial class TrackingNotificationManager
    {
        public static void SetDontShowTodayPreference(int limitTypeId, DateTime when)
            => _dontShowTodayPreference[limitTypeId] = when.Date;
    }
}
