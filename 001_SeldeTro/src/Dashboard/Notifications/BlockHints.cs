using System;
using SeldeTro.Localization;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// The "suggested fix" line of DistractionToastWindow: a concrete next step for the kind of rule that
    /// blocked the app, or null when the reason names none of them (the toast then shows no hint).
    /// </summary>
    public static class BlockHints
    {
        public static string? GetFixHint(string blockedProcess, string reason)
        {
            string r = reason ?? "";
            if (Has(r, "downtime")) return L.Get("Blocked during downtime: it opens again when the downtime window ends.");
            if (Has(r, "limit")) return L.Get("The time limit for today is used up: ask for more time with \"Ask for access\".");
            if (Has(r, "zen")) return L.Get("Zen mode is on: only the apps picked for the session are open until it ends.");
            if (Has(r, "category")) return L.Get("Its category is blocked: ask for access to allow it.");
            return null;
        }

        private static bool Has(string text, string word) => text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
