namespace SeldeTro
{
    // gap: needed by Dashboard/Schedules/SchedulesViewModel.cs (the other mode's stored slots may be unset: no overlap)
    public static partial class TimeRangeUtils
    {
        public static bool Overlaps(DateTime start1, DateTime end1, DateTime? start2, DateTime? end2)
            => start2.HasValue && end2.HasValue && Overlaps(start1, end1, start2.Value, end2.Value);
    }
}
