using SeldeTro.Localization;

namespace SeldeTro.BusinessLogic
{
    // gap: needed by MyRules/AppLimits/AppLimitCardVm.cs, AppLimitEditorWindow.xaml.cs, MyRules/AppGroups/AppGroupsViewModel.cs,
    // MyRules/Common/WpfIconHelper.cs (the kind chip on app cards and the tracker glyph)
    public static partial class WebsiteUrlMatcher
    {
        /// <summary>Tracker when the exe is an activity-tracker seed, Website for a built-in site seed or a URL row, else App.</summary>
        public static string ClassifyAppKind(NewRunningApp app)
        {
            string exe = app?.exename;
            if (IsTrackerExename(exe)) return AppKind.Tracker.ToString();
            if (IsBuiltInWebsiteExename(exe)
                || string.Equals(app?.appOrUrlOrDomain, AppOrUrlOrDomain.URL.ToString(), StringComparison.OrdinalIgnoreCase))
                return AppKind.Website.ToString();
            return AppKind.App.ToString();
        }

        /// <summary>Glyph, label and tooltip of the kind chip for a kind name from ClassifyAppKind.</summary>
        public static (string Glyph, string Label, string Tooltip) GetKindChipInfo(string kind)
        {
            if (string.Equals(kind, AppKind.Tracker.ToString(), StringComparison.OrdinalIgnoreCase))
                return ("⏱", L.Get("AppKind_Tracker"), L.Get("AppKind_Tracker_Tip"));
            if (string.Equals(kind, AppKind.Website.ToString(), StringComparison.OrdinalIgnoreCase))
                return ("🌐", L.Get("AppKind_Website"), L.Get("AppKind_Website_Tip"));
            return ("🖥", L.Get("AppKind_App"), L.Get("AppKind_App_Tip"));
        }

        /// <summary>The activity-tracker seed an exe stands for (key = its exename), or (null, null).</summary>
        public static (string key, string emoji) TryGetTrackerInfo(string exename)
        {
            foreach (var seed in ActivityTrackerSeeds ?? new (string, string, string)[0])
                if (string.Equals(seed.Item1, exename, StringComparison.OrdinalIgnoreCase))
                    return (seed.Item1, "⏱");
            return (null, null);
        }
    }
}
