/*
 * Holds one application's status, mode, timestamps and durations for display, and formats the
 * nullable Duration as text.
 */
namespace SeldeTro.BusinessLogic
{
    public class ApplicationTodayViewModel
    {
        public string Status { get; set; } = string.Empty;
        public string Mode { get; set; } = string.Empty;
        public long? StartTs { get; set; }
        public long? EndTs { get; set; }
        public long? Duration { get; set; }
        public string CustomName { get; set; }
        public string Process { get; set; }
        public long? DurationAllowed { get; set; }
        public long? TimeRemaining { get; set; }

        public string DurationText
        {
            get
            {
                if (!Duration.HasValue) return string.Empty;
                // Duration is treated as whole seconds and split by integer division and
                // remainder, so 125 becomes "2m 5s"; a null Duration gives an empty string.
                long minutes = Duration.Value / 60;
                long seconds = Duration.Value % 60;
                return $"{minutes}m {seconds}s";
            }
        }
    }
}
