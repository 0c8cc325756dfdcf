using System.Collections.Generic;
using System.Drawing;

namespace SeldeTro
{
    // Used by ucMyUsageTab.cs (tab bar palette): named palette colours by "GROUP/NAME" key;
    // a key not in the palette gets the neutral border grey.
    public static class UtilityColorManager
    {
        private static readonly Dictionary<string, Color> Palette = new()
        {
            ["NAVY/ACCENT_HEX_INT"] = Color.FromArgb(5, 26, 92),
            ["NAVY/ACCENT_FG"] = Color.White,
            ["NEUTRAL_GREY/LIGHTEST_HEX_INT"] = Color.FromArgb(248, 250, 252),
            ["NEUTRAL_GREY/BORDER_HEX_INT"] = Color.FromArgb(203, 213, 225),
            ["NEUTRAL_GREY/TEXT_SUBTLE_HEX_INT"] = Color.FromArgb(100, 116, 139),
            ["MACARONS/BLUE_HEX_INT"] = Color.FromArgb(96, 165, 250),
            ["MACARONS/TEAL_HEX_INT"] = Color.FromArgb(45, 212, 191),
            ["ACCENT_COLORS/ACTIVITY/WORK_HEX_INT"] = Color.FromArgb(34, 197, 94),
        };

        public static Color GetColorOrFallback(string key) =>
            key != null && Palette.TryGetValue(key, out var c) ? c : Palette["NEUTRAL_GREY/BORDER_HEX_INT"];
    }
}
