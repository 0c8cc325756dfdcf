using System;
using System.Linq;
using SeldeTro.Localization;

namespace SeldeTro.BusinessLogic
{
    // The kind of a program row (app, website, activity tracker) and the site checks the rules windows make.
    // The seed tables may hold no values, so each reader takes an empty table in their place.
    public static partial class WebsiteUrlMatcher
    {
        // MyRules/AppLimits/AppLimitCardVm.cs, AppLimitEditorWindow.xaml.cs, MyRules/AppGroups/AppGroupsViewModel.cs and
        // MyRules/Common/WpfIconHelper.cs read these (the kind chip on app cards and the tracker glyph).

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

        // BusinessLogic/DTO/ApplicationCombinedViewModel.cs (Kind) reads this for a row known only by its exe name.

        /// <summary>Tracker for an activity-tracker seed exe, Website for a built-in site seed, else App.</summary>
        public static AppKind ClassifyAppKind(string exename)
        {
            if (string.IsNullOrWhiteSpace(exename)) return AppKind.App;
            if (TryGetTrackerInfo(exename).key != null) return AppKind.Tracker;
            if ((BuiltInWebsiteSeeds ?? new (string, string)[0]).Any(s => string.Equals(s.Item1, exename, StringComparison.OrdinalIgnoreCase)))
                return AppKind.Website;
            return AppKind.App;
        }

        // MyRules/AppGroups/AppGroupsViewModel.cs, MyRules/AppLimits/AppLimitsViewModel.cs, AddAppLimitWindow.xaml.cs and
        // AddWebsiteLimitWindow.xaml.cs call these.

        /// <summary>App groups list programs: website seeds and activity trackers are not programs.</summary>
        public static bool IsHiddenFromAppGroupsView(string exe)
            => string.IsNullOrWhiteSpace(exe) || IsBuiltInWebsiteExename(exe) || IsTrackerExename(exe);

        /// <summary>App limits show apps, websites and trackers alike; only a row with no exe is left out.</summary>
        public static bool IsHiddenFromAppLimitsView(string exe) => string.IsNullOrWhiteSpace(exe);

        /// <summary>Host of a typed address: scheme, "www.", path, query and port dropped, lower case; "" when none.</summary>
        public static string NormalizeHost(string raw)
        {
            var s = (raw ?? "").Trim().ToLowerInvariant();
            if (s.Length == 0) return "";
            if (!s.Contains("://")) s = "http://" + s;
            if (!Uri.TryCreate(s, UriKind.Absolute, out var uri) || string.IsNullOrEmpty(uri.Host) || !uri.Host.Contains('.')) return "";
            var host = uri.Host;
            return host.StartsWith("www.") ? host.Substring(4) : host;
        }

        /// <summary>The display name of the built-in site group the host belongs to, or null.</summary>
        public static string FindBuiltInClash(string host)
        {
            if (string.IsNullOrEmpty(host)) return null;
            foreach (var (exe, alias) in BuiltInWebsiteSeeds ?? new (string, string)[0])
            {
                var key = (exe ?? "").ToLowerInvariant();
                if (key.Length > 0 && (host == key || host.Split('.').Contains(key) || host.EndsWith("." + key)))
                    return string.IsNullOrEmpty(alias) ? exe : alias;
            }
            return null;
        }
    }
}
