using System;
using System.Collections.Generic;

namespace SeldeTro
{
    // gap: needed by BusinessLogic/DTO/ApplicationCombinedViewModel.cs and OrgPolicy/RemoteActivityData.cs,
    // RemoteTodayUsage.cs (friendly app names both ways); the members stand in frmRunningApps.cs/.2.cs.
    public partial class frmRunningApps
    {
        // Friendly display names for tracked apps
        private static readonly Dictionary<string, string> _friendlyAppNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Minecraft.Windows", "Minecraft" },
            { "WindowsAlarms", "Clock & Alarms" },
            { "WindowsCalculator", "Calculator" },
            { "WindowsColorPicker", "Color Picker" },
            { "WindowsFeedbackHub", "Feedback Hub" },
            { "WindowsMaps", "Maps" },
            { "WindowsSoundRecorder", "Sound Recorder" },
            { "Microsoft.Windows.Photos", "Photos" },
            { "Microsoft.WindowsStore", "Microsoft Store" },
            { "Microsoft.WindowsOfficeHub", "Office" },
            { "Zoom.Zoom", "Zoom" },
            { "WhatsAppDesktop", "WhatsApp" },
            { "Telegram.Desktop", "Telegram" },
            { "Discord", "Discord" },
            { "SlackDesktop", "Slack" },
            { "Skype.Skype", "Skype" }
        };

        /// <summary>
        /// Reverse-lookup: return the original exe/tracking name for a friendly display name.
        /// Falls back to the input if no mapping exists.
        /// </summary>
        internal static string FromDisplayName(string displayName)
        {
            if (string.IsNullOrWhiteSpace(displayName)) return displayName;
            foreach (var kv in _friendlyAppNames)
            {
                if (string.Equals(kv.Value, displayName, StringComparison.OrdinalIgnoreCase))
                    return kv.Key;
            }
            return displayName; // already in original form
        }

        /// <summary>Friendly name of a tracked app ("Microsoft.WindowsOfficeHub" gives "Office"); other names come back as given.</summary>
        internal static string ToDisplayName(string exename)
        {
            if (string.IsNullOrWhiteSpace(exename)) return exename;
            return _friendlyAppNames.TryGetValue(exename, out var friendly) ? friendly : exename;
        }
    }
}
