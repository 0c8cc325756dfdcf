using System;
using System.Collections.Generic;
using System.Linq;
using SeldeTro.Localization;

namespace SeldeTro.BusinessLogic
{
    // The ZenModeService parts the zen views (ZenModeView, ZenModeCountdownWindow, DistractionToastWindow) and
    // Main's activity tick (CheckMilestone, ShouldBlockCurrentActivity, AllowedItems, GetRemainingSeconds) call;
    // ZenModeService.cs holds the session state and storage they work on.
    public static partial class ZenModeService
    {
        /// <summary>Raised after a session starts or ends (also when it runs out).</summary>
        public static event Action? StateChanged;

        public static IReadOnlyList<ZenAllowedItem> AllowedItems
        {
            get { lock (_lock) return _allowedItems.ToList(); }
        }

        public static int DistractionCount => _distractionCount;

        /// <summary>Starts a session locked on the app (and its site) that is in front now.</summary>
        public static void Start(int minutes)
        {
            Activate(staticClassApplication.currentActiveExe ?? "", staticClassApplication.currentActiveUrl ?? "", minutes);
            StateChanged?.Invoke();
        }

        /// <summary>Starts a session on the picked items; the set is kept among the recent sets under setName.</summary>
        public static void StartWithItems(int minutes, List<ZenAllowedItem> items, string setName)
        {
            Activate(setName ?? "", "", minutes, items);
            StateChanged?.Invoke();
        }

        /// <summary>Ends the session early (recorded as not completed).</summary>
        public static void Stop()
        {
            Deactivate(false);
            StateChanged?.Invoke();
        }

        public static int GetRemainingSeconds() => GetRemainingSecondsInternal();

        public static int GetElapsedSeconds()
        {
            lock (_lock)
            {
                if (!IsActive) return 0;
                var elapsed = (int)(DateTime.UtcNow - StartTimeUtc).TotalSeconds;
                return elapsed > 0 ? elapsed : 0;
            }
        }

        public static void IncrementDistractionCount()
        {
            lock (_lock) _distractionCount++;
        }

        /// <summary>
        /// Called on each activity tick while a session runs. Returns the text of a milestone reached for the
        /// first time (half way, five minutes left), or the completion text when the time is up (the session
        /// then ends as completed); null otherwise.
        /// </summary>
        public static string? CheckMilestone()
        {
            if (!IsActive) return null;
            int remaining = GetRemainingSecondsInternal();
            if (remaining <= 0)
            {
                Deactivate(true);
                StateChanged?.Invoke();
                return L.Get("Zen_Complete");
            }
            int total = DurationMinutes * 60;
            lock (_lock)
            {
                if (total >= 600 && remaining <= 300 && _firedMilestones.Add("5min"))
                    return L.Get("Zen_Milestone_FiveLeft");
                if (total > 0 && remaining <= total / 2 && _firedMilestones.Add("half"))
                    return L.Get("Zen_Milestone_Half");
            }
            return null;
        }

        /// <summary>True while a session runs and the app/site in front is none of the allowed ones.</summary>
        public static bool ShouldBlockCurrentActivity()
        {
            if (!IsActive) return false;
            string exe = staticClassApplication.currentActiveExe ?? "";
            string url = staticClassApplication.currentActiveUrl ?? "";
            List<ZenAllowedItem> items;
            lock (_lock) items = _allowedItems.ToList();
            if (items.Count == 0)
                return !(Same(exe, AllowedExeName) || (!string.IsNullOrEmpty(AllowedUrl) && IsOwnProcess(url)));
            foreach (var item in items)
            {
                if (!string.IsNullOrEmpty(item.Domain))
                {
                    if (!string.IsNullOrEmpty(url) && string.Equals(ExtractDomain(url), ExtractDomain(item.Domain), StringComparison.OrdinalIgnoreCase))
                        return false;
                }
                else if (Same(exe, item.ExeName))
                    return false; // an app, or a whole browser (IsFullBrowser)
            }
            return true;
        }

        private static bool Same(string exe, string allowed)
            => !string.IsNullOrEmpty(allowed) && string.Equals(Normalize(exe), Normalize(allowed), StringComparison.OrdinalIgnoreCase);

        private static string Normalize(string exe)
            => (exe ?? "").Trim().EndsWith(".exe", StringComparison.OrdinalIgnoreCase) ? exe.Trim().Substring(0, exe.Trim().Length - 4) : (exe ?? "").Trim();
    }
}
