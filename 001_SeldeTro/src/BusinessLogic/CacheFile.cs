using System.IO;
using SeldeTro.Utility;

namespace SeldeTro.BusinessLogic
{
    /// <summary>The lock's usage record kept by UtilityCl.KeepRecordsinCache, committed once.</summary>
    public static class CacheFile
    {
        public static string CachedPath => Path.Combine(staticClassApplication.appPath, "lockrecord.cache");

        /// <summary>A repeated SOS: the kept record is logged with the reason and dropped.</summary>
        public static Task CommitSosAsync(string reason)
        {
            UtilityCl.LogAppUsage(staticClassApplication.CurrentLoggedInUser, $"SOS {reason}: {File.ReadAllText(CachedPath)}");
            File.Delete(CachedPath);
            return Task.CompletedTask;
        }

        /// <summary>The used seconds become the day's force-lock setting; the kept record is dropped.</summary>
        public static async Task CommitUsageAsync(User user, CustomDbContext contextRelatedToForceLockSetting, int usedSeconds, bool switchingToOtherUserAllow, int totalUsageToday, int restartEntirePCCount, bool isRestartPC)
        {
            contextRelatedToForceLockSetting.AppTotalDayWiseForceLockSettings.Add(new AppTotalDayWiseForceLockSetting { LockTimeInSeconds = usedSeconds });
            await contextRelatedToForceLockSetting.SaveChangesAsync();
            UtilityCl.LogAppUsage(user, $"Lock usage committed: {usedSeconds} s of {totalUsageToday} s");
            File.Delete(CachedPath);
        }
    }
}
