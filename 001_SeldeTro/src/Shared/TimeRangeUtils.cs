namespace SeldeTro
{
    /// <summary>Daily time windows; a window whose end is before its start runs past midnight.</summary>
    public static partial class TimeRangeUtils
    {
        public static bool IsTimeInRange(TimeSpan time, TimeSpan start, TimeSpan end)
            => start <= end ? time >= start && time <= end : time >= start || time <= end;

        /// <summary>A range is valid when start and end differ (an overnight range is allowed).</summary>
        public static bool IsValidRange(DateTime start, DateTime end) => start.TimeOfDay != end.TimeOfDay;

        /// <summary>True when the two daily windows share any time.</summary>
        public static bool Overlaps(DateTime start1, DateTime end1, DateTime start2, DateTime end2)
        {
            TimeSpan s1 = start1.TimeOfDay, e1 = end1.TimeOfDay, s2 = start2.TimeOfDay, e2 = end2.TimeOfDay;
            return IsTimeInRange(s1, s2, e2) || IsTimeInRange(s2, s1, e1)
                || (IsTimeInRange(e1, s2, e2) && e1 != s2) || (IsTimeInRange(e2, s1, e1) && e2 != s1);
        }

        /// <summary>A window that is not set (either end missing) overlaps nothing.</summary>
        public static bool Overlaps(DateTime start1, DateTime end1, DateTime? start2, DateTime? end2)
            => start2.HasValue && end2.HasValue && Overlaps(start1, end1, start2.Value, end2.Value);
    }
}
