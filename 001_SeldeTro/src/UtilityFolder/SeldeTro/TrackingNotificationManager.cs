using System;
using System.Collections.Generic;

namespace SeldeTro.UtilityFolder.SeldeTro
{
    /// <summary>
    /// Manages tracking-related notification state to prevent repeated notifications.
    /// </summary>
    public static partial class TrackingNotificationManager
    {
        // Track last notification time for each limit type to enable flashing without repetition
        private static Dictionary<int, DateTime> _lastNotificationShown = new Dictionary<int, DateTime>();
        // Track whether limit was reached in last check (to detect state changes)
        private static Dictionary<int, bool> _lastNotificationState = new Dictionary<int, bool>();
        // Track "don't show again today" preferences
        private static Dictionary<int, DateTime> _dontShowTodayPreference = new Dictionary<int, DateTime>();
        // Cooldown period between repeated visual notifications
        private static readonly TimeSpan NotificationCooldown = TimeSpan.FromMinutes(5);

        /// <summary>
        /// Resets notification state for a specific limit type.
        /// Call this when a trade is modified or closed to allow fresh notifications.
        /// </summary>
        public static void ResetNotificationState(int? limitTypeId = null)
        {
            // A null argument means every limit type, not none, so the default call wipes all
            // tracked state.
            if (limitTypeId.HasValue)
            {
                // Dictionary.Remove returns false for a missing key, so resetting a limit that
                // never notified is harmless.
                _lastNotificationShown.Remove(limitTypeId.Value);
                _lastNotificationState.Remove(limitTypeId.Value);
                // The "don't show again today" choice is dropped too, so a reset lets the warning
                // appear again the same day.
                _dontShowTodayPreference.Remove(limitTypeId.Value);
            }
            else
            {
                // All three maps are cleared together so no limit keeps a stale time, state or
                // preference.
                _lastNotificationShown.Clear();
                _lastNotificationState.Clear();
                _dontShowTodayPreference.Clear();
            }
        }

        private static int _currentUserId;

        /// <summary>Another user's limits are tracked now: what was shown for the last user starts over.</summary>
        public static void OnUserChanged(int userId)
        {
            if (userId == _currentUserId)
                return;
            _currentUserId = userId;
            ResetNotificationState();
        }

        /// <summary>Remembers "don't show again today" for the limit type (the day of <paramref name="when"/>).</summary>
        public static void SetDontShowTodayPreference(int limitTypeId, DateTime when)
            => _dontShowTodayPreference[limitTypeId] = when.Date;
    }
}
