using System.IO;
using SeldeTro.BusinessLogic;

namespace SeldeTro.Utility
{
    // gap: needed by LockForm.6.cs
    public static partial class UtilityCl
    {
        /// <summary>Keeps the lock's usage record in the cache file until CacheFile commits it.</summary>
        public static void KeepRecordsinCache(User user, int usedSeconds, int pcShutdownAfterSeconds, int softwareCloseAfterSeconds, bool switchingToOtherUserAllow, int totalUsageToday, int restartEntirePCCount, bool isRestartPC)
            => File.WriteAllText(CacheFile.CachedPath, string.Join("|", user?.Id, usedSeconds, pcShutdownAfterSeconds, softwareCloseAfterSeconds, switchingToOtherUserAllow, totalUsageToday, restartEntirePCCount, isRestartPC));

        public static List<int> ConvertToList(this int? value) => value.HasValue ? new List<int> { value.Value } : new List<int>();

        public static string ToDateTimeFormat(this DateTime value, string format) => value.ToString(format);
    }
}

namespace SeldeTro
{
    // gap: needed by LockForm.6.cs (the user's preferred date-time format; null = the default)
    public static class AppVariables
    {
        public static string preferenceDateTimeFormat;
    }
}
