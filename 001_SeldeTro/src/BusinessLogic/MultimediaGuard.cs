using SeldeTro.Dashboard.Notifications;

namespace SeldeTro.BusinessLogic;

/// <summary>
/// Proactive multimedia-limit warning. Checks the allowed-duration limit of
/// the multimedia app (SoundActiveTime) against today's usage. While usage is
/// still under the cap but less than WarnAtSeconds remains, it shows a brief
/// warning popup unless the user has already dismissed it today.
/// </summary>
public static class MultimediaGuard
{
    public const int WarnAtSeconds = 900;
    private static string RegPath = "Software" + '\\' + "BrimeRex";

    /// <summary>
    /// Remaining allowed multimedia seconds for today, or null if no
    /// multimedia limit is configured for the user or the multimedia app
    /// isn't registered.
    ///
    /// Each of the three lookups (the running-app entry, the
    /// per-(user, app, weekday) limit and the per-(user, app, day)
    /// accumulated usage) is read under the lock that guards its list.
    /// </summary>
    public static int? RemainingSecondsToday(int userId)
    {
        try
        {
            // Non-positive ids mean no active user, so there is nothing to look up.
            if (userId <= 0) return null;
            NewRunningApp runningApp;
            lock (staticClassApplication.locker)
            {
                // The multimedia limit only goes to ProcessNames.SoundActiveTime.
                runningApp = staticClassApplication.liRunApps?
                    .FirstOrDefault(c => c.exename == ProcessNames.SoundActiveTime.ToString());
            }
            if (runningApp == null) return null;

            int appId = runningApp.Id;
            // Upper-cased English weekday name, e.g. "MONDAY", matched against the limit's Weekday
            // field.
            string curDay = DateTime.Now.Date.DayOfWeek.ToString().ToUpperInvariant();

            AppUserDurationLimit? limit;
            lock (staticClassApplication.limitsLock)
            {
                limit = staticClassApplication.liAppUserDurationLimits?.FirstOrDefault(
                    c => c.AppId == appId && c.UserId == userId && c.Weekday == curDay);
            }
            if (limit == null) return null;

            // No usage row for today counts as zero used, so remaining equals the full allowance.
            int used = 0;
            lock (staticClassApplication.usageLock)
            {
                used = staticClassApplication.liAppUserCurrentUsageDayWises?.FirstOrDefault(
                    x => x.AppId == appId && x.UserId == userId
                         && x.DtTimestamp.Date == DateTime.Now.Date)?.DurationInSecUsage ?? 0;
            }

            // Can be zero or negative once usage passes the cap; callers must filter that out.
            return limit.DurationInSecAllowed - used;
        }
        catch (Exception ex)
        {
            staticClassApplication.logger?.Warn("MultimediaGuard.RemainingSecondsToday: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Show the warning popup if:
    ///   currentActiveUserId is set AND
    ///   the per-(user,app,day) limit exists AND
    ///   0 &lt; remaining seconds &lt;= WarnAtSeconds AND
    ///   the user hasn't dismissed-for-today.
    /// </summary>
    public static void MaybeWarn()
    {
        try
        {
            int uid = staticClassApplication.currentActiveUserId;
            if (uid <= 0) return;

            // Skip the warning for accounts whose ViolationAction is
            // WarnOnly or DoNothing.
            string viol = staticClassApplication.CurrentLoggedInUser?.ViolationAction ?? "";
            if (viol == "WarnOnly" || viol == "DoNothing") return;

            int? remaining = RemainingSecondsToday(uid);
            if (remaining == null) return;
            // At or past the cap the limit is already exceeded, so a "time left" warning would be
            // wrong.
            if (remaining.Value <= 0) return;
            if (remaining.Value > WarnAtSeconds) return;
            // Checked last so the registry is only read when a warning would otherwise show.
            if (IsAcknowledgedToday(uid)) return;

            // Rounds up so the popup never understates time left: 61 seconds shows 2 minutes, and
            // the floor of 1 covers a fraction like 20 seconds.
            int mins = Math.Max(1, (int)Math.Ceiling(remaining.Value / 60.0));
            MultimediaWarnWindow.ShowWarning(uid, mins);
        }
        catch (Exception ex)
        {
            staticClassApplication.logger?.Warn("MultimediaGuard.MaybeWarn: " + ex.Message);
        }
    }

    /// <summary>
    /// One value per user, so dismissals on a shared Windows profile stay separate.
    /// </summary>
    private static string AckValueName(int userId) => "MmWarnAck_" + userId;

    /// <summary>
    /// True only when the stored date equals today's local date; a missing key or value, or a read
    /// error, counts as not acknowledged.
    /// </summary>
    public static bool IsAcknowledgedToday(int userId)
    {
        try
        {
            using Microsoft.Win32.RegistryKey? key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegPath);
            var v = key?.GetValue(AckValueName(userId));
            return v?.ToString() == DateTime.Now.ToString("yyyy-MM-dd");
        }
        catch { return false; }
    }

    /// <summary>
    /// Stores today's date, so the acknowledgement lapses by itself at local midnight.
    /// </summary>
    public static void MarkAcknowledged(int userId)
    {
        try
        {
            using Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegPath);
            key?.SetValue(AckValueName(userId), DateTime.Now.ToString("yyyy-MM-dd"));
        }
        catch { /* registry write failure is non-fatal */ }
    }
}
