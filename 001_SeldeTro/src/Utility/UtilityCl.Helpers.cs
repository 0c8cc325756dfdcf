namespace SeldeTro.Utility
{
    // gap: needed by BusinessLogic/DTO (DomainViewModel, ApplicationViewModel): their duration columns may hold no
    // value, and they hand the nullable seconds to the shared formatter.
    public static partial class UtilityCl
    {
        public static string ConvertSecondsToHMS(long? seconds) => seconds.HasValue ? ConvertSecondsToHMS(seconds.Value) : string.Empty;
    }
}
