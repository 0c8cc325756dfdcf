using System;
using System.Linq;

namespace SeldeTro.BusinessLogic
{
    // gap: needed by MyRules/AppGroups/AppGroupsViewModel.cs, MyRules/AppLimits/AppLimitsViewModel.cs,
    // AddAppLimitWindow.xaml.cs, AddWebsiteLimitWindow.xaml.cs
    public static partial class WebsiteUrlMatcher
    {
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
