using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldeTro.BusinessLogic.OrgPolicy;

/// <summary>
/// The usage measurements the focus lock and screen-break status read: active and unproductive
/// seconds in a window, the first activity in it, and the current unbroken screen-time streak.
/// </summary>
public static partial class OrgUsageExporter
{
    // The idle pseudo-app and the program's own bookkeeping apps never count as activity.
    private static readonly int[] NotActivityAppIds = { 8, 37, 38, 41, 42 };

    private static List<AppUserCurrentUsageDayWiseFullDetails> ActivityRows(int userId, DateTime from, DateTime to)
    {
        using var db = new CustomDbContext();
        return db.AppUserCurrentUsageDayWiseFullDetails
            .Where(u => u.UserId == userId && u.DtTimestamp >= from && u.DtTimestamp <= to && u.DurationInSecUsage > 0)
            .ToList()
            .Where(u => !NotActivityAppIds.Contains(u.AppId))
            .ToList();
    }

    /// <summary>The first recorded activity of the user between from and to (local time), or null.</summary>
    public static DateTime? EarliestActivity(int userId, DateTime from, DateTime to)
    {
        try
        {
            var rows = ActivityRows(userId, from, to);
            return rows.Count == 0 ? null : rows.Min(r => r.DtTimestamp);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>Active seconds between from and to, and how many of them went to unproductive apps.</summary>
    public static (int, int) ActiveUnprodForWindow(int userId, DateTime from, DateTime to)
    {
        try
        {
            var rows = ActivityRows(userId, from, to);
            if (rows.Count == 0) return (0, 0);
            HashSet<int> unproductive;
            using (var db = new CustomDbContext())
            {
                string unprod = ApplicationType.UNPRODUCTIVE.ToString();
                unproductive = new HashSet<int>(db.RunningApps.ToList()
                    .Where(a => string.Equals(a.appType, unprod, StringComparison.OrdinalIgnoreCase))
                    .Select(a => a.Id));
            }
            int active = rows.Sum(r => r.DurationInSecUsage);
            int unprodSec = rows.Where(r => unproductive.Contains(r.AppId)).Sum(r => r.DurationInSecUsage);
            return (active, unprodSec);
        }
        catch
        {
            return (0, 0);
        }
    }

    /// <summary>
    /// Seconds of screen time since the last break of at least idleMaxMin minutes, and whether any
    /// activity was found. Looks back at most twice the active limit (at least four hours).
    /// </summary>
    public static (int, bool) ScreenBreakStreak(int userId, DateTime now, int activeMin, int idleMaxMin)
    {
        try
        {
            int lookBackMin = Math.Max(240, Math.Max(1, activeMin) * 2);
            var rows = ActivityRows(userId, now.AddMinutes(-lookBackMin), now)
                .OrderByDescending(r => r.DtTimestamp)
                .ToList();
            if (rows.Count == 0) return (0, false);

            TimeSpan maxGap = TimeSpan.FromMinutes(Math.Max(1, idleMaxMin));
            // The newest activity must itself be recent, or the user is on a break now.
            if (now - rows[0].DtTimestamp.AddSeconds(rows[0].DurationInSecUsage) > maxGap) return (0, true);

            int seconds = 0;
            DateTime previous = rows[0].DtTimestamp;
            foreach (var row in rows)
            {
                if (previous - row.DtTimestamp.AddSeconds(row.DurationInSecUsage) > maxGap) break;
                seconds += row.DurationInSecUsage;
                previous = row.DtTimestamp;
            }
            return (seconds, true);
        }
        catch
        {
            return (0, false);
        }
    }
}
