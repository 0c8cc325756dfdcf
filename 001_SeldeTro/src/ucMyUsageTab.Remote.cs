using System;
using System.Collections.Generic;
using System.Linq;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro
{
    // The figures of the account's other PCs (ucMyUsageTab.RemoteProfile.cs), written from that call site.
    // Builds with ucMyUsageTab.RemoteProfile.cs once RemoteActivityData (and the DTOs it returns) is in the build.
    public partial class ucMyUsageTab
    {
        private static (UsageStatistics Stats, int Rules) StatsFromRows(List<OrgUsageRow> rows)
        {
            var stats = new UsageStatistics
            {
                TotalTime = rows.Sum(r => r.activeSec + r.idleSec),
                IdleTime = rows.Sum(r => r.idleSec),
                MultimediaTime = rows.Sum(r => r.multimediaSec),
                FirstActivity = rows.Select(r => r.FirstActivityLocal).Where(d => d.HasValue).Select(d => d.Value).DefaultIfEmpty(DateTime.MinValue).Min(),
                LastActivity = rows.Select(r => r.LastActivityLocal).Where(d => d.HasValue).Select(d => d.Value).DefaultIfEmpty(DateTime.MinValue).Max(),
            };
            return (stats, RemoteActivityData.BuildRules(rows).Count);
        }

        /// <summary>Sums the figures; the first activity is the earlier one and the last the later one.</summary>
        private static UsageStatistics MergeStats(UsageStatistics local, UsageStatistics remote)
        {
            if (local == null) return remote;
            if (remote == null) return local;
            DateTime Earliest(DateTime a, DateTime b) => a == DateTime.MinValue ? b : b == DateTime.MinValue ? a : a < b ? a : b;
            return new UsageStatistics
            {
                TotalTime = local.TotalTime + remote.TotalTime,
                IdleTime = local.IdleTime + remote.IdleTime,
                MultimediaTime = local.MultimediaTime + remote.MultimediaTime,
                YoutubeTime = local.YoutubeTime + remote.YoutubeTime,
                YoutubeShortsTime = local.YoutubeShortsTime + remote.YoutubeShortsTime,
                FirstActivity = Earliest(local.FirstActivity, remote.FirstActivity),
                LastActivity = local.LastActivity > remote.LastActivity ? local.LastActivity : remote.LastActivity,
            };
        }
    }
}
