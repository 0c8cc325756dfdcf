using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldeTro.BusinessLogic
{
    // Used by frmEODReportSender.ActivityAssets.cs, AutomaticReportSender.BackfillVariant.cs, ucMyUsageTab.PcActivityLoadVariant.cs, MachineDayVm.cs
    public static partial class SystemStateAnalytics
    {
        /// <summary>Activity intervals of [start, end] from the app-title rows (start and last update of each window title).</summary>
        public static List<(DateTime Start, DateTime End)> LoadActivityTimestampsInRange(int userId, DateTime start, DateTime end)
        {
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                var rows = staticClassApplication.ucCustomDbContextObj.AppTitleUsages
                    .Where(a => a.DateandTime <= end && (a.DateandTimeUpdated ?? a.DateandTime) >= start)
                    .Select(a => new { a.DateandTime, a.DateandTimeUpdated }).ToList();
                return rows.Select(a => (a.DateandTime < start ? start : a.DateandTime, (a.DateandTimeUpdated ?? a.DateandTime) > end ? end : (a.DateandTimeUpdated ?? a.DateandTime)))
                    .OrderBy(a => a.Item1).ToList();
            }
        }

        /// <summary>Splits [start, end) into bucketMinutes slices; each takes the state of the last event before its end (startup/shutdown).</summary>
        public static List<PcStateBucket> BuildPcStateBuckets(List<SystemStateEvent> events, DateTime start, DateTime end, int bucketMinutes)
        {
            var ordered = (events ?? new List<SystemStateEvent>()).OrderBy(e => e.Timestamp).ToList();
            var buckets = new List<PcStateBucket>();
            int i = 0;
            PcState state = PcState.Unknown;
            for (var s = start; s < end; s = s.AddMinutes(bucketMinutes))
            {
                var e = s.AddMinutes(bucketMinutes) > end ? end : s.AddMinutes(bucketMinutes);
                while (i < ordered.Count && ordered[i].Timestamp < e) state = MapEventToState(ordered[i++]);
                buckets.Add(new PcStateBucket { WindowStart = s, WindowEnd = e, PcState = state });
            }
            return buckets;
        }

        /// <summary>When the PC's current run began: the first of the "on" events after the last other one before end; null when it is not on.</summary>
        public static DateTime? PcOnSince(List<SystemStateEvent> events, DateTime end) =>
            (events ?? new List<SystemStateEvent>()).Where(e => e.Timestamp < end).OrderByDescending(e => e.Timestamp)
                .TakeWhile(e => MapEventToState(e) == PcState.On).LastOrDefault()?.Timestamp;

        /// <summary>Splits [start, end) into bucketMinutes slices, each marked active when a tracked interval overlaps it.</summary>
        public static List<TrackingBucket> BuildTrackingBuckets(List<(DateTime Start, DateTime End)> intervals, DateTime start, DateTime end, int bucketMinutes)
        {
            var buckets = new List<TrackingBucket>();
            for (var s = start; s < end; s = s.AddMinutes(bucketMinutes))
            {
                var e = s.AddMinutes(bucketMinutes) > end ? end : s.AddMinutes(bucketMinutes);
                buckets.Add(new TrackingBucket { WindowStart = s, WindowEnd = e, TrackingWasActive = intervals.Any(iv => iv.Start < e && iv.End > s) });
            }
            return buckets;
        }

        /// <summary>Text summary of the range: time the PC was on and time with tracked activity.</summary>
        public static string BuildSummary(List<PcStateBucket> pcBuckets, List<TrackingBucket> trackBuckets, DateTime start, DateTime end, int bucketMinutes)
        {
            var on = TimeSpan.FromMinutes(pcBuckets.Count(b => b.PcState == PcState.On) * bucketMinutes);
            var active = TimeSpan.FromMinutes(trackBuckets.Count(b => b.TrackingWasActive) * bucketMinutes);
            return $"PC on: {(int)on.TotalHours}h {on.Minutes:00}m; Active: {(int)active.TotalHours}h {active.Minutes:00}m ({start:dd MMM yyyy} - {end:dd MMM yyyy})";
        }
    }
}
