using System.IO;
using SeldeTro.BusinessLogic;

namespace SeldeTro.Utility
{
    public static partial class UtilityCl
    {
        // BusinessLogic/DTO (DomainViewModel, ApplicationViewModel) calls this: their duration columns may hold no
        // value, and they hand the nullable seconds to the shared formatter.
        public static string ConvertSecondsToHMS(long? seconds) => seconds.HasValue ? ConvertSecondsToHMS(seconds.Value) : string.Empty;

        // LockForm.Lifecycle.cs calls the three below.

        /// <summary>Keeps the lock's usage record in the cache file until CacheFile commits it.</summary>
        public static void KeepRecordsinCache(User user, int usedSeconds, int pcShutdownAfterSeconds, int softwareCloseAfterSeconds, bool switchingToOtherUserAllow, int totalUsageToday, int restartEntirePCCount, bool isRestartPC)
            => File.WriteAllText(CacheFile.CachedPath, string.Join("|", user?.Id, usedSeconds, pcShutdownAfterSeconds, softwareCloseAfterSeconds, switchingToOtherUserAllow, totalUsageToday, restartEntirePCCount, isRestartPC));

        public static List<int> ConvertToList(this int? value) => value.HasValue ? new List<int> { value.Value } : new List<int>();

        public static string ToDateTimeFormat(this DateTime value, string format) => value.ToString(format);
    }
}
