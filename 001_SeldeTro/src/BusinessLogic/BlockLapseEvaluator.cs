/*
 * Decides whether the lock reason held in shared application state still applies, so the lock
 * screen can tell the user they may use the PC again, without changing any counter. Evaluate reads
 * that reason string and handles tamper and focus reasons directly. Downtime, category, website
 * and daily-cap reasons go to separate checks that read the user's schedule, limit lists and usage
 * lists. Each check fills the same LapseResult through Free, Releasable or Blocked, and
 * PersistedLockLapsed reuses the downtime check for a restored tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// READ-ONLY Lock-A evaluator: answers "has THIS block already lapsed
    /// (can the kid use the PC again) while they wait?" using the same gate
    /// state and helpers the lock itself uses. No counter or limit is touched
    /// (pure inspection).
    /// </summary>
    public static class BlockLapseEvaluator
    {
        // Block reason tags and prefixes that define a genuine reasoned block.
        public static string DowntimeTag = "Downtime Block";
        /// <summary>
        /// Evaluate removes these prefixes with Substring, so the trailing " : " is part of each
        /// tag and the text after it is taken as the category name.
        /// </summary>
        private static string CatBlockedPrefix = "Category Blocked : ";
        private static string CatLimitPrefix = "Category Limit Reached : ";
        private static string WebCatPrefix = "Website ProdCategory Blocked";
        private static string WebCatAllPrefix = "All Website ProdCategory Blocked";
        /// <summary>
        /// The text after this prefix is trimmed and matched against running-app exe names, the
        /// same way a plain exe-name reason is matched.
        /// </summary>
        private static string YtChannelPrefix = "Youtube Channel ";

        /// <summary>
        /// Evaluate creates one instance, and each helper overwrites its fields and returns that
        /// same instance.
        /// </summary>
        public sealed class LapseResult
        {
            public bool   Lapsed;            // true = free to use now, no new lock
            public DateTime? AvailableAtLocal; // next moment the block lifts (or null)
            public string StatusLabel = "";
            public string Note = "";
        }

        /// <summary>
        /// Starts from a locked result and returns lapsed only when a check below shows the block
        /// is gone. The order of the tests decides which check handles a reason.
        /// </summary>
        public static LapseResult Evaluate()
        {
            var r = new LapseResult { Lapsed = false, StatusLabel = SeldeTro.Localization.L.Get("LockA_Status_Locked") };
            try
            {
                var u = staticClassApplication.CurrentLoggedInUser;
                // With no logged-in user, the default locked result is returned.
                if (u == null) return r;

                string why = (staticClassApplication.processBlocked ?? "").Trim();
                if (why.Length == 0) return r;                              // nothing pinning a lock

                // Manual / unverifiable reasons: stay locked, parent's action required.
                if (string.Equals(why, "Date/Time Tampering", StringComparison.OrdinalIgnoreCase))
                    return Blocked(r, SeldeTro.Localization.L.Get("LockA_Note_Tamper"));
                // An active focus UI mode overrides the reason string, so even a downtime or
                // category reason stays locked while it is showing.
                if (staticClassApplication.FocusLockUiMode != FocusUiMode.None
                    || why.Equals("Distraction Lock", StringComparison.OrdinalIgnoreCase)
                    || why.Equals("Screen Break", StringComparison.OrdinalIgnoreCase))
                    return Blocked(r, SeldeTro.Localization.L.Get("LockA_Note_FocusBreak"));

                // Downtime is an exact match, while the category and website tags below are prefix
                // matches.
                if (why.Equals(DowntimeTag, StringComparison.OrdinalIgnoreCase))
                    return EvaluateDowntime(u, r);
                // For example, "Category Limit Reached : Games" reaches EvaluateCategory as
                // "Games". Both category prefixes use the same check, so the current rule decides
                // the result rather than the tag that was set.
                if (why.StartsWith(CatBlockedPrefix, StringComparison.OrdinalIgnoreCase))
                    return EvaluateCategory(why.Substring(CatBlockedPrefix.Length), r);
                if (why.StartsWith(CatLimitPrefix, StringComparison.OrdinalIgnoreCase))
                    return EvaluateCategory(why.Substring(CatLimitPrefix.Length), r);
                // Any text after the website tag is ignored, and the check looks at the URL that
                // is active now.
                if (why.StartsWith(WebCatAllPrefix, StringComparison.OrdinalIgnoreCase)
                    || why.StartsWith(WebCatPrefix, StringComparison.OrdinalIgnoreCase))
                    return EvaluateWebsiteAllowList(u, r);

                // Everything else is a DAILY-CAP app/browser lock (exe name, or
                // "Youtube Channel <n>"). Find the matching running-app row.
                string exe = why.StartsWith(YtChannelPrefix, StringComparison.OrdinalIgnoreCase)
                               ? why.Substring(YtChannelPrefix.Length).Trim() : why;
                // A null list counts as empty, and the first row with a case-insensitive exe-name
                // match is used. For example, "Youtube Channel Foo" searches for "Foo".
                var app = (staticClassApplication.liRunApps ?? new List<NewRunningApp>())
                           .FirstOrDefault(a => a != null &&
                                  string.Equals(a.exename, exe, StringComparison.OrdinalIgnoreCase));
                if (app != null)
                    return EvaluateDailyCap(app, r);

                // Not a daily cap the engine sees. Reads as "ask the parent", stays locked.
                return Blocked(r, SeldeTro.Localization.L.Get("LockA_Note_AdminOnly"));
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Warn("BlockLapseEvaluator: " + ex.Message);
                // Builds a new result instead of returning r, because a helper may have partly
                // filled r before the exception.
                return new LapseResult { Lapsed = false, StatusLabel = SeldeTro.Localization.L.Get("LockA_Status_Locked") };
            }
        }

        /// <summary>
        /// Whether a block that was restored from a persisted tag has already lapsed.
        /// Only downtime is checked ("not downtime now → lifted"); every other tag
        /// is left as restored.
        /// </summary>
        public static bool PersistedLockLapsed(string persistedTag)
        {
            try
            {
                var u = staticClassApplication.CurrentLoggedInUser;
                if (u == null) return false;
                // A null tag is treated as empty, so it is never equal to the downtime tag.
                if (!string.Equals((persistedTag ?? "").Trim(), DowntimeTag, StringComparison.OrdinalIgnoreCase))
                    return false;   // daily-cap / category / website: leave as restored
                // Only Lapsed is read, so a throwaway result is enough.
                return EvaluateDowntime(u, new LapseResult()).Lapsed;
            }
            catch (Exception ex)
            {
                staticClassApplication.logger?.Warn("PersistedLockLapsed: " + ex.Message);
                return false;       // fail safe: keep the block
            }
        }

        // ---------------------------------------------------------------
        private static LapseResult EvaluateDowntime(User u, LapseResult r)
        {
            DateTime now = DateTime.Now;
            TimeSpan nowT = now.TimeOfDay;

            // Only the time of day of each deny slot is used; the date parts are ignored.
            var slots = new[]
            {
                new { S = u.dtOneStartDeny,   E = u.dtOneEndDeny   },
                new { S = u.dtTwoStartDeny,   E = u.dtTwoEndDeny   },
                new { S = u.dtThreeStartDeny, E = u.dtThreeEndDeny },
                new { S = u.dtFourStartDeny,  E = u.dtFourEndDeny  },
            };

            DateTime? active = null;
            foreach (var s in slots)
            {
                // A slot with a missing start or end is skipped.
                if (!s.S.HasValue || !s.E.HasValue) continue;
                TimeSpan start = s.S.Value.TimeOfDay, end = s.E.Value.TimeOfDay;
                if (!TimeRangeUtils.IsTimeInRange(nowT, start, end)) continue;
                // Example: for a 22:00–06:00 slot at 23:30, today at 06:00 is already past, so the
                // end becomes 06:00 tomorrow. At 02:00, today at 06:00 is still ahead and is kept.
                DateTime e = now.Date.Add(end);
                if (e <= now) e = e.AddDays(1);          // overnight slot
                // When several slots cover the current time, the latest end is used. For example,
                // ends of 18:00 and 19:00 give 19:00.
                if (!active.HasValue || e > active.Value) active = e;
            }

            if (active.HasValue)
            {
                r.Lapsed = false;
                r.StatusLabel = SeldeTro.Localization.L.Get("LockA_Status_UnlocksIn");
                r.AvailableAtLocal = active;
                r.Note = SeldeTro.Localization.L.Get("LockA_Note_AvailableAt", active.Value.ToString("hh:mm tt"));
            }
            else
            {
                // No slot covers the current time, so downtime is over. AvailableAtLocal keeps the
                // value it came in with.
                r.Lapsed = true;
                r.StatusLabel = SeldeTro.Localization.L.Get("LockA_Status_DowntimeEnded");
                r.Note = SeldeTro.Localization.L.Get("LockA_Note_Free");
            }
            return r;
        }

        private static LapseResult EvaluateDailyCap(NewRunningApp app, LapseResult r)
        {
            int userId = staticClassApplication.currentActiveUserId;
            // The weekday name is upper-cased, for example "MONDAY", and compared
            // case-insensitively with each row's Weekday.
            string curDay = DateTime.Now.DayOfWeek.ToString().ToUpperInvariant();

            // The first limit row that matches this app's Id, the active user and today's weekday
            // is used; with no such row the app is uncapped today.
            var dl = (staticClassApplication.liAppUserDurationLimits ?? new List<AppUserDurationLimit>())
                      .FirstOrDefault(c => c != null && c.AppId == app.Id && c.UserId == userId
                                        && string.Equals(c.Weekday, curDay, StringComparison.OrdinalIgnoreCase));
            if (dl == null) return Free(r);                                  // no cap today → lapsed

            // Only a usage row dated today counts, and a missing row means 0 seconds. Example:
            // with 3600 allowed, 3599 used is free, while 3600 used is over the cap.
            int used = (staticClassApplication.liAppUserCurrentUsageDayWises ?? new List<AppUserCurrentUsageDayWise>())
                        .FirstOrDefault(x => x != null && x.AppId == app.Id && x.UserId == userId
                                          && x.DtTimestamp.Date == DateTime.Now.Date)?.DurationInSecUsage ?? 0;

            if (used < dl.DurationInSecAllowed) return Free(r);              // under cap → lapsed

            // Over cap. Only the PC-time / grouped-app rows stay locked until midnight.
            string ex = app.exename ?? "";
            // PC active time, PC on time and the grouped-apps row are compared by enum name with
            // the exe name. These stay locked past the cap, while any other app is releasable.
            bool neverClose = ex.Equals(ProcessNames.PcActiveTime.ToString(), StringComparison.OrdinalIgnoreCase)
                           || ex.Equals(ProcessNames.PcOnTime.ToString(), StringComparison.OrdinalIgnoreCase)
                           || ex.Equals(ProcessNames.groupedapps.ToString(), StringComparison.OrdinalIgnoreCase);
            if (!neverClose) return Releasable(r);

            r.Lapsed = false;
            r.StatusLabel = SeldeTro.Localization.L.Get("LockA_Status_UnlocksIn");
            // Local midnight at the start of tomorrow, when today's usage row no longer matches.
            r.AvailableAtLocal = DateTime.Now.Date.AddDays(1);               // resets at midnight
            r.Note = SeldeTro.Localization.L.Get("LockA_Note_ResetsMidnight");
            return r;
        }

        private static LapseResult EvaluateCategory(string categoryName, LapseResult r)
        {
            categoryName = (categoryName ?? "").Trim();
            // A tag with nothing after the prefix cannot be checked, so it stays locked for the
            // parent.
            if (categoryName.Length == 0) return Blocked(r, SeldeTro.Localization.L.Get("LockA_Note_AdminOnly"));

            int userId = staticClassApplication.currentActiveUserId;
            string curDay = DateTime.Now.DayOfWeek.ToString().ToUpperInvariant();

            var dl = (staticClassApplication.liCategoryDurationLimits ?? new List<CategoryDurationLimit>())
                      .FirstOrDefault(c => c != null && c.UserId == userId
                                        && string.Equals(c.CategoryName, categoryName, StringComparison.OrdinalIgnoreCase)
                                        && string.Equals(c.Weekday, curDay, StringComparison.OrdinalIgnoreCase));
            if (dl == null) return Free(r);                                  // no limit rule today

            string policy = dl.DurationSelectedText ?? "";
            // An empty policy or the "Select" placeholder means no rule applies.
            if (policy.Length == 0 || string.Equals(policy, "Select", StringComparison.OrdinalIgnoreCase))
                return Free(r);
            if (string.Equals(policy, "Blocked", StringComparison.OrdinalIgnoreCase))
                return Releasable(r);                                        // total block → re-evaluates live

            // A negative allowance is clamped to 0, and a zero allowance is treated as no limit.
            int maxSec = Math.Max(0, dl.DurationInSecAllowed);
            if (maxSec <= 0) return Free(r);

            int used = (staticClassApplication.liCategoryDailyUsages ?? new List<CategoryDailyUsage>())
                        .FirstOrDefault(x => x != null && x.UserId == userId
                                          && string.Equals(x.CategoryName, categoryName, StringComparison.OrdinalIgnoreCase)
                                          && x.DtTimestamp.Date == DateTime.Now.Date)?.DurationInSecUsage ?? 0;

            // Example: with 1800 seconds allowed, 1200 used is free, while 1800 used is
            // releasable.
            return (used < maxSec) ? Free(r) : Releasable(r);                // under limit → lapsed
        }

        private static LapseResult EvaluateWebsiteAllowList(User u, LapseResult r)
        {
            // An empty allow list means no website category is allowed, so the result stays
            // locked.
            if (string.IsNullOrWhiteSpace(u.AgeGroupCategoryAllowed))
                return Blocked(r, SeldeTro.Localization.L.Get("LockA_Note_AllSitesBlocked")); // nothing allowed

            string url = staticClassApplication.currentActiveUrl ?? "";
            // With no active URL there is nothing to judge, so the block is treated as lifted.
            if (url.Trim().Length == 0) return Free(r);

            // The extracted host must equal the table's Domain exactly (case-sensitive ==),
            // otherwise the site counts as unknown and free.
            string host = SeldeTro.Utility.UtilityCl.ExtractDomainInfo(url, true);
            var cat = (staticClassApplication.liWebsiteCategorys ?? new List<WebsiteCategory>())
                       .FirstOrDefault(c => c != null && c.Domain == host);
            if (cat == null || string.IsNullOrEmpty(cat.Category)) return Free(r);   // unknown host

            // Entries are split on '|', the typographic hyphen character is replaced with '-', and
            // each entry is trimmed and upper-cased so both lists compare on the same form.
            var allowed = u.AgeGroupCategoryAllowed.Split('|')
                           .Select(s => (s ?? "").Replace('‑', '-').Trim().ToUpperInvariant())
                           .Where(s => s.Length > 0)
                           .ToList();

            // Every category of the site must be on the allow list. Example: a site tagged
            // "GAMES|NEWS" with only "NEWS" allowed is blocked.
            foreach (string raw in cat.Category.Split('|'))
            {
                string c = (raw ?? "").Replace('‑', '-').Trim().ToUpperInvariant();
                if (c.Length == 0) continue;
                if (!allowed.Contains(c))
                    return Blocked(r, SeldeTro.Localization.L.Get("LockA_Note_CategoryNotAllowed"));
            }
            return Free(r);
        }

        // ---------------------------------------------------------------
        private static LapseResult Free(LapseResult r)
        {
            // Clears AvailableAtLocal so a time left over from an earlier branch is not shown.
            r.Lapsed = true;
            r.StatusLabel = SeldeTro.Localization.L.Get("LockA_Status_Ready");
            r.AvailableAtLocal = null;
            r.Note = SeldeTro.Localization.L.Get("LockA_Note_Free");
            return r;
        }
        /// <summary>
        /// Same as Free except for the note, which warns that using the app or category again may
        /// bring the lock back.
        /// </summary>
        private static LapseResult Releasable(LapseResult r)
        {
            // Free to use now, but the lock may come back on use.
            r.Lapsed = true;
            r.StatusLabel = SeldeTro.Localization.L.Get("LockA_Status_Ready");
            r.AvailableAtLocal = null;
            r.Note = SeldeTro.Localization.L.Get("LockA_Note_RelockOnUse");
            return r;
        }
        /// <summary>
        /// Clears AvailableAtLocal because these blocks have no known end, and turns a null note
        /// into an empty string.
        /// </summary>
        private static LapseResult Blocked(LapseResult r, string note)
        {
            r.Lapsed = false;
            r.StatusLabel = SeldeTro.Localization.L.Get("LockA_Status_Locked");
            r.AvailableAtLocal = null;
            r.Note = note ?? "";
            return r;
        }
    }
}
