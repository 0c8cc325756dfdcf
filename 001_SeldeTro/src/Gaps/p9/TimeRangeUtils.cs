namespace SeldeTro
{
    // gap: needed by Dashboard/Schedules/SchedulesViewModel.cs (a stored slot of the other mode may be unset)
    public static partial class TimeRangeUtils
    {
        /// <summary>An unset second window (either end null) overlaps nothing.</summary>
        public static bool Overlaps(DateTime start1, DateTime end1, DateTime? start2, DateTime? end2)
            => start2.HasValue && end2.HasValue && Overlaps(start1, end1, start2.Value, end2.Value);
    }
}
