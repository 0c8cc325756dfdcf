/*
 * Builds a ranked list of observation insights about one child's app usage. ForKid loads one day's
 * usage rows and totals them per app. It then runs a fixed series of rule checks, each of which
 * may add one Insight stamped with the child's age band, tone and day. The checks cover the top
 * app, the unproductive share, late-night use, category limits, the productive-hour target and the
 * productive streak. The results are sorted by severity and capped. ForRange repeats ForKid for
 * each day in a range and keeps the most severe insight of each kind; each ForKid call opens and
 * disposes its own database context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldeTro.BusinessLogic
{
    /// <summary>Observation-only per-child insight generator.</summary>
    public static partial class InsightEngine
    {
        /// <summary>
        /// Usage rows with these app ids are left out of both the daily query and the streak query.
        /// </summary>
        private static readonly int[] MetaAppIds = { 37, 38, 41, 42 };
        private const int IdleAppId = 8;

        public static List<Insight> ForKid(User kid, DateTime day, int maxInsights)
        {
            var insights = new List<Insight>();
            if (kid == null || !kid.InsightsEnabled) return insights;

            AgeBand band = AgeToBand(kid.Age);
            InsightTone tone = ParseTone(kid.InsightTone);
            var dayStart = day.Date;
            // dayEnd is 23:59:59 of the same date, so the inclusive bounds cover exactly one
            // calendar day.
            var dayEnd = dayStart.AddDays(1).AddSeconds(-1);

            // Every insight gets the same tone, age band and day start, so the rule checks below
            // only choose the kind and severity.
            void Add(InsightKind kind, int severity)
            {
                insights.Add(new Insight
                {
                    Kind = kind,
                    Severity = severity,
                    Tone = tone,
                    AgeBand = band,
                    Day = dayStart
                });
            }

            CustomDbContext db = new CustomDbContext();
            try
            {
                var raw = db.AppUserCurrentUsageDayWiseFullDetails
                    .Where(u => u.UserId == kid.Id
                             && u.DtTimestamp >= dayStart
                             && u.DtTimestamp <= dayEnd
                             && !Enumerable.Contains(MetaAppIds, u.AppId))
                    .ToList();

                // Loads every running app into memory so that both per-app totals and the streak
                // loop can look up app types without further queries.
                var appLookup = db.RunningApps.ToDictionary(a => a.Id, a => a);

                // Per-app totals.
                var perApp = raw.GroupBy(u => u.AppId)
                    .Select(g =>
                    {
                        // An app id missing from the lookup is treated as NEUTRAL with no name, so
                        // its time still counts toward totalSec.
                        appLookup.TryGetValue(g.Key, out var app);
                        return new
                        {
                            AppId = g.Key,
                            TotalSec = g.Sum(x => x.DurationInSecUsage),
                            AppType = app?.appType ?? ApplicationType.NEUTRAL.ToString(),
                            AppName = app?.appDisplayName
                        };
                    })
                    .OrderByDescending(x => x.TotalSec)
                    .ToList();

                int totalSec = perApp.Sum(x => x.TotalSec);

                // Days with under a minute of usage return no insights; the finally block still
                // disposes the context.
                if (perApp.Count == 0 || totalSec < 60)
                    return insights;

                // Most used app.
                var top = perApp.First();
                if (top.TotalSec >= 1800)
                {
                    double hours = top.TotalSec / 3600d;
                    // Severity rises with the top app's hours: for example 9000 s is 2.5 h, which
                    // gives severity 2, and 4 h or more gives severity 3.
                    Add(InsightKind.TopApp, hours < 2 ? 1 : hours < 4 ? 2 : 3);
                }

                // Share of unproductive apps.
                int unproductiveSec = perApp
                    .Where(x => string.Equals(x.AppType, ApplicationType.UNPRODUCTIVE.ToString(), StringComparison.OrdinalIgnoreCase))
                    .Sum(x => x.TotalSec);
                // The percentage uses integer division, and the day must total at least an hour.
                // For example, 2700 of 3600 s gives 75%, which means severity 2; 90% or more means
                // severity 3.
                if (totalSec > 0 && unproductiveSec * 100 / totalSec >= 70 && totalSec >= 3600)
                {
                    int pct = unproductiveSec * 100 / totalSec;
                    Add(InsightKind.UnproductiveShare, pct < 90 ? 2 : 3);
                }

                // Late-night usage.
                int lateNightSec = raw
                    .Where(u => u.DtTimestamp.Hour >= 22 || u.DtTimestamp.Hour < 6)
                    .Sum(u => u.DurationInSecUsage);
                // Rows are classed by the hour of their timestamp, so only 00:00–05:59 and
                // 22:00–23:59 of this same day count. The threshold is 15 minutes, and a full hour
                // raises severity to 3.
                if (lateNightSec >= 900)
                    Add(InsightKind.LateNight, lateNightSec < 3600 ? 2 : 3);

                // Per-category daily limit vs usage.
                if (!string.IsNullOrWhiteSpace(kid.SchoolClass))
                {
                    DayOfWeek weekday = dayStart.DayOfWeek;
                    var limits = db.CategoryDurationLimits
                        .Where(l => l.SchoolClass == kid.SchoolClass && l.DayOfWeek == weekday)
                        .ToList();
                    var usages = db.CategoryDurationDailyUsages
                        .Where(u => u.UserId == kid.Id && u.Date == dayStart)
                        .ToList();

                    // Limits and usages are paired by category name, and only categories over
                    // their allowance are kept, with the largest excess in seconds first.
                    var overLimits = limits
                        .Join(usages, l => l.CategoryName, u => u.CategoryName, (l, u) => new { l, u })
                        .Where(x => x.u.DurationInSecUsage > x.l.DurationInSecAllowed)
                        .Select(x => new { x, excessSec = x.u.DurationInSecUsage - x.l.DurationInSecAllowed })
                        .OrderByDescending(x => x.excessSec)
                        .Select(x => new
                        {
                            x.x.l.CategoryName,
                            x.x.l.DurationInSecAllowed,
                            x.x.u.DurationInSecUsage,
                            ExcessSec = x.excessSec
                        })
                        .ToList();

                    if (overLimits.Count > 0)
                    {
                        var worst = overLimits.First();
                        // For example, 3600 s allowed and 5400 s used gives an excess of 1800 s,
                        // or 50%, which means severity 2. A zero allowance is treated as 100%
                        // over, which means severity 3.
                        int excessPct = worst.DurationInSecAllowed > 0
                            ? worst.ExcessSec * 100 / worst.DurationInSecAllowed
                            : 100;
                        Add(InsightKind.CategoryLimit, excessPct < 50 ? 1 : excessPct < 100 ? 2 : 3);
                    }
                }

                // Daily productive-hour target.
                if (FeatureFlags.WorkHourTargets && kid.MinOneDayHour.HasValue && kid.MinOneDayHour.Value > 0)
                {
                    int productiveSec = perApp
                        .Where(x => string.Equals(x.AppType, ApplicationType.PRODUCTIVE.ToString(), StringComparison.OrdinalIgnoreCase))
                        .Sum(x => x.TotalSec);
                    // MinOneDayHour is in hours. If the target is met, severity is 1; if less than
                    // half is reached, severity is 2. Between those, no insight is added: with a 2
                    // h target, 4000 s productive falls between 3600 and 7200 and adds nothing.
                    int targetSec = kid.MinOneDayHour.Value * 3600;

                    if (productiveSec >= targetSec)
                        Add(InsightKind.WorkHourTarget, 1);
                    else if (productiveSec < targetSec / 2)
                        Add(InsightKind.WorkHourTarget, 2);
                }

                // Streak of productive days ending today.
                var streakWindowStart = dayStart.AddDays(-13);
                // Fetches 14 days up to and including today, grouped by calendar date, so the loop
                // can walk backwards one day at a time.
                var byDay = db.AppUserCurrentUsageDayWiseFullDetails
                    .Where(u => u.UserId == kid.Id
                             && u.DtTimestamp >= streakWindowStart
                             && u.DtTimestamp <= dayEnd
                             && !Enumerable.Contains(MetaAppIds, u.AppId))
                    .ToList()
                    .GroupBy(u => u.DtTimestamp.Date)
                    .ToDictionary(g => g.Key, g => g.ToList());

                int streak = 0;
                for (int back = 0; back < 14; back++)
                {
                    // A day with no rows ends the streak, because the streak must be unbroken back
                    // from today.
                    if (!byDay.TryGetValue(dayStart.AddDays(-back), out var rows)) break;

                    int productive = 0;
                    int unproductive = 0;
                    foreach (var row in rows)
                    {
                        // Unlike the per-app totals, rows whose app is unknown are skipped here
                        // rather than counted as neutral.
                        if (!appLookup.TryGetValue(row.AppId, out var app)) continue;
                        string type = app.appType ?? ApplicationType.NEUTRAL.ToString();
                        if (string.Equals(type, ApplicationType.PRODUCTIVE.ToString(), StringComparison.OrdinalIgnoreCase))
                            productive += row.DurationInSecUsage;
                        else if (string.Equals(type, ApplicationType.UNPRODUCTIVE.ToString(), StringComparison.OrdinalIgnoreCase))
                            unproductive += row.DurationInSecUsage;
                    }

                    // A day counts only if productive time beats unproductive time and reaches at
                    // least 30 minutes.
                    if (productive <= unproductive || productive < 1800) break;
                    streak++;
                }

                if (streak >= 3)
                    Add(InsightKind.ProductiveStreak, 1);
            }
            catch (Exception ex)
            {
                // Insights added before the failure are still returned, because the error is
                // logged and not rethrown.
                NLog.LogManager.GetCurrentClassLogger().Error(ex,
                    $"Unexpected error generating insights (user: {kid.Id})");
            }
            finally
            {
                if (db != null) db.Dispose();
            }

            // Higher severity comes first, and ties are ordered by the numeric value of the kind,
            // so the cap keeps the most severe insights.
            return insights.OrderByDescending(x => x.Severity)
                .ThenBy(x => (int)x.Kind)
                .Take(maxInsights)
                .ToList();
        }

        /// <summary>
        /// Each day passes through ForKid's own cap before merging, so a kind cut from a crowded
        /// day cannot reappear in the range result.
        /// </summary>
        public static List<Insight> ForRange(User kid, DateTime dayStart, DateTime dayEnd, int maxInsights)
        {
            var all = new List<Insight>();
            if (kid == null || !kid.InsightsEnabled) return all;

            var start = dayStart.Date;
            var end = dayEnd.Date;
            if (end < start) return all;

            for (var d = start; d <= end; d = d.AddDays(1))
                all.AddRange(ForKid(kid, d, maxInsights));

            // Keeps one insight per kind, the one with the highest severity. On ties, the earliest
            // day wins, because days were appended in order and the sort is stable.
            return all.GroupBy(x => x.Kind)
                .Select(g => g.OrderByDescending(x => x.Severity).First())
                .OrderByDescending(x => x.Severity)
                .ThenBy(x => (int)x.Kind)
                .Take(maxInsights)
                .ToList();
        }
    
        private static AgeBand AgeToBand(int? age)
        {
            // Missing, zero or negative ages map to Unknown. Otherwise each branch takes an
            // inclusive upper bound, so an age of 12 gives _11_13 and 17 or more gives _17Plus.
            if (!age.HasValue || age.Value <= 0) return AgeBand.Unknown;
            if (age.Value <= 10) return AgeBand._8_10;
            if (age.Value <= 13) return AgeBand._11_13;
            if (age.Value <= 16) return AgeBand._14_16;
            return AgeBand._17Plus;
        }

        /// <summary>
        /// Parsing ignores case and surrounding spaces. The IsDefined check rejects numeric strings
        /// that TryParse would accept but that match no member, and null or blank input falls back
        /// to Neutral.
        /// </summary>
        private static InsightTone ParseTone(string tone) =>
            Enum.TryParse((tone ?? "").Trim(), true, out InsightTone parsed) && Enum.IsDefined(typeof(InsightTone), parsed) ? parsed : InsightTone.Neutral;
    }
}
