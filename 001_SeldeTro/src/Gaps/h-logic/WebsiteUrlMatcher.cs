using System;
using System.Linq;

namespace SeldeTro.BusinessLogic
{
    // gap: needed by BusinessLogic/DTO/ApplicationCombinedViewModel.cs (Kind of a row known only by its exe name).
    // The seed tables may hold no values, so they are read as the sibling TryGetTrackerInfo reads them.
    public static partial class WebsiteUrlMatcher
    {
        /// <summary>Tracker for an activity-tracker seed exe, Website for a built-in site seed, else App.</summary>
        public static AppKind ClassifyAppKind(string exename)
        {
            if (string.IsNullOrWhiteSpace(exename)) return AppKind.App;
            if (TryGetTrackerInfo(exename).key != null) return AppKind.Tracker;
            if ((BuiltInWebsiteSeeds ?? new (string, string)[0]).Any(s => string.Equals(s.Item1, exename, StringComparison.OrdinalIgnoreCase)))
                return AppKind.Website;
            return AppKind.App;
        }
    }
}
