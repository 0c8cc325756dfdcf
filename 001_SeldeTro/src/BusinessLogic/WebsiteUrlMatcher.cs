using System;
using System.Linq;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Built-in website seeds and proxy-exe tracker seeds, written into the
    /// RunningApps table once per run by EnsureBuiltInSiteSeeds().
    /// Missing seeds are added; existing website rows get their URL kind
    /// (and a display name, if they have none) set.
    /// </summary>
    public static partial class WebsiteUrlMatcher
    {
        // ------------------------------------------------------------------
        // Kinds of app seeds

        public enum AppKind
        {
            App,
            Website,
            Tracker
        }

        // ------------------------------------------------------------------

        public static readonly string[] BuiltInSiteKeys = {
            "chaturbate", "cam4", "stripchat", "camsoda",
            "twitch", "twitter", "tiktok",
            "netflix", "hbo go", "wonderfeli",
            "bet365", "zopet",
            "youtube",
            "dailymotion",
            "adult chat box", "cdn.praise.fm",
            "_:80",
        };

        // (exename, display name) pairs seeded as URL rows.
        public static readonly (string, string)[] BuiltInWebsiteSeeds;

        // (title token, label) pairs; the longest token found wins.
        private static readonly (string, string)[] TitleTokens;

        // True when word stands in text on its own, not inside a longer word or number.
        private static bool ContainsWord(string text, string word)
            => !string.IsNullOrEmpty(word) && System.Text.RegularExpressions.Regex.IsMatch(text ?? "", @"(?<![a-z0-9])" + System.Text.RegularExpressions.Regex.Escape(word) + @"(?![a-z0-9])");

        // (exename, display name, window title) triples seeded as APP rows.
        public static readonly (string, string, string)[] ActivityTrackerSeeds;

        // ------------------------------------------------------------------

        private static bool _seeded;
        private static readonly object _seedLock = new();

        /// <summary>
        /// Inserts the built-in site seeds + proxy names into the
        /// RunningApps table. Safe to call multiple times; subsequent calls
        /// are cheap no-ops.
        /// </summary>
        public static void EnsureBuiltInSiteSeeds()
        {
            // Unlocked fast path: once _seeded is set, later calls return without taking either
            // lock.
            if (_seeded)
                return;

            lock (_seedLock)
            {
                // Checked again under the lock, since another thread may have finished seeding
                // between the first check and acquiring _seedLock.
                if (_seeded)
                    return;

                var urlKind = AppOrUrlOrDomain.URL.ToString();
                var appKind = AppOrUrlOrDomain.APP.ToString();
                int added = 0;
                int updated = 0;
                int trackersAdded = 0;

                // The shared context is guarded by its own lock; this is taken inside _seedLock,
                // so other code taking both should use the same order.
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    // Clears tracked entities so the query and the later Update see database
                    // state, not edits left pending by other callers.
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                    // Keys are lowercased exenames; when rows differ only in case, the first one
                    // wins and the rest are neither updated nor duplicated.
                    var existingExes = staticClassApplication.ucCustomDbContextObj.RunningApps
                        .Where(x => x.exename != null)
                        .ToList()
                        .GroupBy(x => x.exename.ToLowerInvariant())
                        .ToDictionary(g => g.Key, g => g.First());

                    // --- website seeds ---
                    foreach (var (url, alias) in BuiltInWebsiteSeeds)
                    {
                        // Matching is case-insensitive, so "YouTube" in the database counts as the
                        // seed "youtube" and is not inserted twice.
                        if (!existingExes.TryGetValue(url.ToLowerInvariant(), out var existing))
                        {
                            staticClassApplication.ucCustomDbContextObj.RunningApps.Add(new NewRunningApp
                            {
                                exename = url,
                                customname = alias,
                                appType = ApplicationType.NEUTRAL.ToString(),
                                appOrUrlOrDomain = urlKind,
                                iconPath = new string(new char[] { }),
                            });
                            added++;
                        }
                        else if (!string.Equals(existing.appOrUrlOrDomain, urlKind, StringComparison.OrdinalIgnoreCase))
                        {
                            // Only rows whose kind differs are touched; an existing custom name is
                            // kept, and the alias fills it only when blank.
                            existing.appOrUrlOrDomain = urlKind;
                            if (string.IsNullOrWhiteSpace(existing.customname))
                                existing.customname = alias;

                            staticClassApplication.ucCustomDbContextObj.RunningApps.Update(existing);
                            updated++;
                        }
                    }

                    // --- proxy tracker seeds ---
                    foreach (var (exe, title, _) in ActivityTrackerSeeds)
                    {
                        // Tracker seeds are only added, never corrected; an existing row with the
                        // same name keeps whatever kind it already has.
                        if (!existingExes.ContainsKey(exe.ToLowerInvariant()))
                        {
                            staticClassApplication.ucCustomDbContextObj.RunningApps.Add(new NewRunningApp
                            {
                                exename = exe,
                                customname = title,
                                appType = ApplicationType.NEUTRAL.ToString(),
                                appOrUrlOrDomain = appKind,
                                iconPath = new string(new char[] { }),
                            });
                            trackersAdded++;
                        }
                    }

                    // SaveChanges runs only when something changed, so a fully seeded database
                    // costs one read.
                    if (added + updated + trackersAdded > 0)
                        staticClassApplication.ucCustomDbContextObj.SaveChanges();
                    // Cleared again so the entities added or updated here stay out of later
                    // queries on the shared context.
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }

                // Set only after a successful save; if SaveChanges throws, the flag stays false
                // and the next call retries the whole pass.
                _seeded = true;
            }
        }

        public static bool IsTrackerExename(string exe)
        {
            if (string.IsNullOrWhiteSpace(exe)) return false;
            foreach (var seed in ActivityTrackerSeeds)
            {
                // Compares against the exename (first item) only, ignoring case; titles in the
                // seeds are not matched.
                if (string.Equals(seed.Item1, exe, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        public static bool IsBuiltInWebsiteExename(string type)
        {
            if (string.IsNullOrWhiteSpace(type)) return false;
            foreach (var seed in BuiltInWebsiteSeeds)
            {
                if (string.Equals(seed.Item1, type, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        /// <summary>Label of the longest title token found as a word in the text, or null.</summary>
        public static string DetectAliasForUrl(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return null;
            var low = url.ToLowerInvariant();
            string label = null;
            int bestLength = 0;
            foreach (var (keyword, keywordLabel) in TitleTokens)
            {
                // Tokens no longer than the current best are skipped, so on equal length the
                // earlier token in TitleTokens keeps its label.
                if (keyword.Length <= bestLength) continue;
                // ContainsWord receives the lowercased text, so tokens are expected in lowercase
                // to match.
                if (ContainsWord(low, keyword))
                {
                    label = keywordLabel;
                    bestLength = keyword.Length;
                }
            }
            return label;
        }
    }
}
