namespace SeldeTro.BusinessLogic
{
    // gap: needed by BusinessLogic/DTO/ApplicationCombinedViewModel.cs (Kind of a row known only by its exe name)
    public static partial class WebsiteUrlMatcher
    {
        /// <summary>Tracker for an activity-tracker seed exe, Website for a built-in site seed, else App.</summary>
        public static AppKind ClassifyAppKind(string exename)
        {
            if (IsTrackerExename(exename)) return AppKind.Tracker;
            if (IsBuiltInWebsiteExename(exename)) return AppKind.Website;
            return AppKind.App;
        }
    }
}
