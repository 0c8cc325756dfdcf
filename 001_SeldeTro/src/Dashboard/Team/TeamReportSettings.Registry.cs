using System;
using System.Linq;
using Microsoft.Win32;

namespace SeldeTro.Dashboard.Team
{
    /// <summary>Team report options, kept under HKCU at RegPath.</summary>
    public static partial class TeamReportSettings
    {
        private static string Get(string name)
        {
            using var k = Registry.CurrentUser.OpenSubKey(RegPath);
            return k?.GetValue(name) as string;
        }

        private static void Set(string name, string value)
        {
            using var k = Registry.CurrentUser.CreateSubKey(RegPath);
            k.SetValue(name, value ?? "");
        }

        /// <summary>Weekly team report mail on/off.</summary>
        public static bool Enabled { get => Get("Enabled") == "1"; set => Set("Enabled", value ? "1" : "0"); }
        public static bool DailyDigestEnabled { get => Get("DailyDigestEnabled") == "1"; set => Set("DailyDigestEnabled", value ? "1" : "0"); }
        /// <summary>Scheduled report cadence: monthly (on the 1st) instead of weekly (every Monday).</summary>
        public static bool Monthly { get => Get("Monthly") == "1"; set => Set("Monthly", value ? "1" : "0"); }
        /// <summary>Key of the last period sent (its first day, yyyy-MM-dd).</summary>
        public static string LastSent { get => Get("LastSent"); set => Set("LastSent", value); }
        /// <summary>Last day whose daily digest was sent (yyyy-MM-dd).</summary>
        public static string DailyLastSent { get => Get("DailyLastSent"); set => Set("DailyLastSent", value); }
        /// <summary>Recipient addresses, separated by ';' or ','.</summary>
        public static string Recipients { get => Get("Recipients") ?? ""; set => Set("Recipients", value); }
        /// <summary>Comma-separated subject keys hidden from the dashboard.</summary>
        public static string ExcludedSubjects { get => Get("ExcludedSubjects") ?? ""; set => Set("ExcludedSubjects", value); }
        /// <summary>Read office usage from the org server (default) rather than this PC only.</summary>
        public static bool UseOrgServer { get => Get("UseOrgServer") != "0"; set => Set("UseOrgServer", value ? "1" : "0"); }

        public static string[] RecipientList() => Recipients
            .Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(s => s.Trim()).Where(s => s.Contains("@")).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
    }
}
