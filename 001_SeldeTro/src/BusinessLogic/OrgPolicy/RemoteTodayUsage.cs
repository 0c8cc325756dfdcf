/*
 * Caches today's cross-PC usage totals for a user whose activity is read from server rollups, and
 * answers per-app, per-category and grouped queries from that cache. EnsureFresh starts a
 * background fetch, at most once a minute per user and day. Build folds the fetched rows from the
 * other PCs into one Snapshot, which then replaces the shared static _snap under _lock. Every
 * query goes through Current, which yields nothing unless the cached snapshot has the same SyncId
 * and today's date, so queries return 0 or DateTime.MinValue until a fetch for that user
 * completes. Grouped figures join the snapshot with the user's combined-app list held in
 * staticClassApplication.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using SeldeTro.BusinessLogic.DTO;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    /// <summary>
    /// Live per-PC totals for a REMOTE user, read from the server's day rollups of the
    /// other PCs. Only today's rows are used; the snapshot is kept in memory and refreshed
    /// at most once a minute, off the UI thread.
    /// </summary>
    public static class RemoteTodayUsage
    {
        /// <summary>
        /// Guards _snap and _fetchingKey, which the query methods read and the background fetch
        /// writes.
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// Only one snapshot is kept at a time; a fetch finishing for another user replaces it, and
        /// Current then returns null for the previous user.
        /// </summary>
        private static Snapshot _snap;
        /// <summary>
        /// Key of the fetch in flight ("syncId|yyyy-MM-dd"), or null; a second EnsureFresh call
        /// with the same key returns without fetching.
        /// </summary>
        private static string _fetchingKey;

        /// <summary>
        /// Totals summed over all of the other PCs' rows for ForDate; only Build fills it in.
        /// </summary>
        private sealed class Snapshot
        {
            public string SyncId;
            public DateTime ForDate;
            public DateTime FetchedAt;
            public int MultimediaSec;
            public int GroupedSec;
            public int ActiveSec;
            public int IdleSec;
            /// <summary>
            /// GroupedSec is not checked, so a snapshot whose only figure is a grouped total counts
            /// as empty.
            /// </summary>
            public bool HasAny => MultimediaSec > 0 || ActiveSec > 0 || IdleSec > 0 || SecByName.Count > 0 || SiteRows.Count > 0;
            /// <summary>app name -> seconds (top apps)</summary>
            public Dictionary<string, long> SecByName = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
            /// <summary>app name -> latest sighting (local time)</summary>
            public Dictionary<string, DateTime> LastSeenByName = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);
            /// <summary>(sec, categories) rows for category credit (top sites)</summary>
            public List<(long sec, string[] cats)> SiteRows = new List<(long, string[])>();
        }

        /// <summary>True for a user whose usage is read from the other PCs' rollups.</summary>
        public static bool AppliesTo(User u) => RemoteActivityData.ShouldUseRemote(u);

        private static Snapshot Current(User u)
        {
            // A null user, an empty SyncId or a user who is not remote never gets cover.
            if (u == null || string.IsNullOrEmpty(u.SyncId) || !AppliesTo(u)) return null;
            lock (_lock)
            {
                Snapshot s = _snap;
                // The cached snapshot belongs to another user.
                if (s == null || !string.Equals(s.SyncId, u.SyncId, StringComparison.Ordinal)) return null;
                // the cache outlives the day on a long-running desktop
                if (s.ForDate != DateTime.Now.Date) return null;
                return s;
            }
        }

        /// <summary>Does the snapshot currently carry anything at all?</summary>
        public static bool HasData(User u) => Current(u)?.HasAny == true;

        /// <summary>Start (or coalesce) the fetch for this user's rollup for today, at most once
        /// a minute per (syncId, day); onUpdated is posted back to the caller's context when a
        /// new snapshot arrives.</summary>
        public static void EnsureFresh(User u, Action onUpdated)
        {
            try
            {
                if (!AppliesTo(u)) return;
                string syncId = u.SyncId;
                DateTime today = DateTime.Now.Date;
                // Pairing the SyncId with the date means a fetch still running from before
                // midnight does not block the first fetch of the new day.
                string key = syncId + "|" + today.ToString("yyyy-MM-dd");
                lock (_lock)
                {
                    Snapshot cur = _snap;
                    // The snapshot is fresh enough, so no fetch starts: same user, same day,
                    // fetched under 60 seconds ago. For example, a snapshot fetched 45 s ago
                    // returns here, while one fetched 61 s ago falls through to a new fetch.
                    if (cur != null && string.Equals(cur.SyncId, syncId, StringComparison.Ordinal) && cur.ForDate == today
                        && (DateTime.Now - cur.FetchedAt).TotalSeconds < 60) return;
                    // A fetch for this key is already running; its snapshot will serve this caller
                    // too, but only the first caller's onUpdated gets posted.
                    if (_fetchingKey == key) return;
                    _fetchingKey = key;
                }
                // Captured on the calling thread so onUpdated can be posted back to it; when the
                // caller has no context, onUpdated is not invoked.
                SynchronizationContext ctx = SynchronizationContext.Current;
                // The Task is discarded, so every failure has to be caught inside the lambda.
                _ = Task.Run(async () =>
                {
                    Snapshot built = null;
                    try
                    {
                        RemoteActivityData.FetchOutcome o = await RemoteActivityData.FetchWithStatusAsync(syncId, today, today);
                        // A fetch that fails without a saved copy leaves built null, and the
                        // previous snapshot stays in place.
                        if (o != null && (o.Ok || o.FromSavedCopy)) built = Build(syncId, today, o.Rows);
                    }
                    catch (Exception ex) { staticClassApplication.logger?.Warn("RemoteTodayUsage fetch: " + ex.Message); }
                    finally
                    {
                        lock (_lock)
                        {
                            // The in-flight key is cleared only if it still matches this fetch, so
                            // a fetch for another key started meanwhile keeps its own.
                            if (_fetchingKey == key) _fetchingKey = null;
                            // The snapshot from whichever fetch finishes last is kept, whatever
                            // user it belongs to.
                            if (built != null) _snap = built;
                        }
                    }
                    // The callback runs on the captured context, and any exception it throws is
                    // swallowed there.
                    if (built != null && onUpdated != null && ctx != null)
                        ctx.Post(_ => { try { onUpdated(); } catch { } }, null);
                });
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("RemoteTodayUsage.EnsureFresh: " + ex.Message); }
        }

        /// <summary>
        /// Builds a new snapshot stamped with the current time from the rows that
        /// RemoteActivityData.OtherPcs returns, keeping only rows dated today.
        /// </summary>
        private static Snapshot Build(string syncId, DateTime today, List<OrgUsageRow> rows)
        {
            Snapshot s = new Snapshot { SyncId = syncId, ForDate = today, FetchedAt = DateTime.Now };
            string day = today.ToString("yyyy-MM-dd");
            foreach (OrgUsageRow r in RemoteActivityData.OtherPcs(rows))
            {
                // only today's row is today's activity
                if (!string.Equals(r.usageDate, day, StringComparison.Ordinal)) continue;
                // Negative counters add nothing; for example, an activeSec of -5 contributes 0.
                s.MultimediaSec += Math.Max(0, r.multimediaSec);
                s.GroupedSec += Math.Max(0, r.groupedSec);
                s.ActiveSec += Math.Max(0, r.activeSec);
                s.IdleSec += Math.Max(0, r.idleSec);
                foreach (JToken t in RemoteActivityData.ParseArray(r.topAppsJson))
                {
                    string name = (string)t["name"] ?? "";
                    if (name.Length == 0) continue;
                    long sec = (long?)t["sec"] ?? 0;
                    if (sec <= 0) continue;
                    // The same app name on two PCs, compared case-insensitively, adds up: 300 s
                    // and 120 s give 420 s.
                    s.SecByName[name] = (s.SecByName.TryGetValue(name, out long v) ? v : 0) + sec;
                    DateTime ts = RemoteActivityData.ParseUtcLocal((string)t["ts"]);
                    // Keeps the latest sighting of each name across all PCs.
                    if (ts > (s.LastSeenByName.TryGetValue(name, out DateTime lv) ? lv : DateTime.MinValue)) s.LastSeenByName[name] = ts;
                }
                foreach (JToken t in RemoteActivityData.ParseArray(r.topSitesJson))
                {
                    long sec = (long?)t["sec"] ?? 0;
                    if (sec <= 0) continue;
                    string cat = (string)t["cat"] ?? ""; // comma-separated category names
                    if (cat.Length == 0) continue;
                    // For example, "Games, Video," becomes ["Games", "Video"]; empty pieces are
                    // dropped, and a site whose pieces are all empty is skipped.
                    string[] parts = cat.Split(',');
                    var cats = new List<string>(parts.Length);
                    for (int i = 0; i < parts.Length; i++) { string p = parts[i].Trim(); if (p.Length > 0) cats.Add(p); }
                    if (cats.Count > 0) s.SiteRows.Add((sec, cats.ToArray()));
                }
            }
            return s;
        }

        /// <summary>Seconds the rules grid should show as "used today" for this app entry of this
        /// user, per the remote snapshot; 0 when there is no cover. The built-ins map onto the
        /// rollup's own columns, other entries map by their display name.</summary>
        public static int SecondsFor(User u, NewRunningApp app, string displayName)
        {
            Snapshot s = Current(u);
            if (s == null || app == null) return 0;
            string ex = app.exename ?? "";
            // Built-in pseudo entries are recognised by an exename equal to the ProcessNames
            // member name, ignoring case.
            if (ex.Equals(ProcessNames.SoundActiveTime.ToString(), StringComparison.OrdinalIgnoreCase)) return s.MultimediaSec;
            // PC-on time is active time plus idle time.
            if (ex.Equals(ProcessNames.PcOnTime.ToString(), StringComparison.OrdinalIgnoreCase)) return s.ActiveSec + s.IdleSec;
            if (ex.Equals(ProcessNames.PcActiveTime.ToString(), StringComparison.OrdinalIgnoreCase)) return s.ActiveSec;
            if (ex.Equals(ProcessNames.pureidle.ToString(), StringComparison.OrdinalIgnoreCase)) return s.IdleSec;
            if (ex.Equals(ProcessNames.groupedapps.ToString(), StringComparison.OrdinalIgnoreCase))
                // without a grouped figure from the server, recount from the app names + site rows
                return s.GroupedSec > 0 ? s.GroupedSec : GroupedSeconds(u, s);
            // Narrowing to int caps the value at int.MaxValue, so a large long total cannot wrap
            // around to a negative number.
            if (!string.IsNullOrEmpty(displayName) && s.SecByName.TryGetValue(displayName, out long sec))
                return (int)Math.Min(int.MaxValue, sec);
            return 0;
        }

        /// <summary>Latest cross-PC sighting of this entry (see SecondsFor for the keying);
        /// DateTime.MinValue when there is no live remote cover.</summary>
        public static DateTime LastSeenFor(User u, string displayName, NewRunningApp app = null)
        {
            Snapshot s = Current(u);
            if (s == null) return DateTime.MinValue;
            // A grouped entry answers with the latest sighting among its member apps.
            if ((app?.exename ?? "").Equals(ProcessNames.groupedapps.ToString(), StringComparison.OrdinalIgnoreCase))
                return GroupedLastSeen(u, s);
            if (string.IsNullOrEmpty(displayName)) return DateTime.MinValue;
            return s.LastSeenByName.TryGetValue(displayName, out DateTime ts) ? ts : DateTime.MinValue;
        }

        /// <summary>Category credit from the remote site rows.</summary>
        public static int CategorySecondsFor(User u, string categoryName)
        {
            Snapshot s = Current(u);
            if (s == null || string.IsNullOrEmpty(categoryName)) return 0;
            long sum = 0;
            // A site row tagged with several categories credits each of them in full; the break
            // keeps a row from counting twice for one category when its list repeats the name.
            for (int i = 0; i < s.SiteRows.Count; i++)
            {
                (long sec, string[] cats) = s.SiteRows[i];
                for (int k = 0; k < cats.Length; k++)
                    if (string.Equals(cats[k], categoryName, StringComparison.OrdinalIgnoreCase)) { sum += sec; break; }
            }
            return (int)Math.Min(int.MaxValue, sum);
        }

        /// <summary>
        /// Scans the global combined-app list in order and returns the first entry whose UserId
        /// matches.
        /// </summary>
        private static RunningAppListForCombined FindCombined(int userId)
        {
            List<RunningAppListForCombined> lc = staticClassApplication.liRunningAppListForCombineds;
            if (lc == null) return null;
            for (int i = 0; i < lc.Count; i++) if (lc[i].UserId == userId) return lc[i];
            return null;
        }

        private static int GroupedSeconds(User u, Snapshot s)
        {
            RunningAppListForCombined g = FindCombined(u.Id);
            if (g == null || string.IsNullOrEmpty(g.exenameCsv)) return 0;
            long sec = 0;
            var cats = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // exenameCsv is separated by ';'. Tokens starting with "@cat:" name categories (for
            // example, "@cat: Video " gives "Video"), and every other token is mapped to a display
            // name before the SecByName lookup.
            foreach (string tok in g.exenameCsv.Split(';'))
            {
                string k = (tok ?? "").Trim();
                if (k.Length == 0) continue;
                if (k.StartsWith("@cat:", StringComparison.OrdinalIgnoreCase))
                {
                    string cat = k.Substring(5).Trim();
                    if (cat.Length > 0) cats.Add(cat);
                    continue;
                }
                string disp = frmRunningApps.ToDisplayName(k);
                if (!string.IsNullOrEmpty(disp) && s.SecByName.TryGetValue(disp, out long v)) sec += v;
            }
            // A site row that matches several of the group's categories is counted once, because
            // of the break.
            if (cats.Count > 0)
                for (int i = 0; i < s.SiteRows.Count; i++)
                {
                    (long rs, string[] rc) = s.SiteRows[i];
                    for (int j = 0; j < rc.Length; j++)
                        if (cats.Contains(rc[j])) { sec += rs; break; }
                }
            return (int)Math.Min(int.MaxValue, sec);
        }

        /// <summary>
        /// Only app tokens are considered, since the snapshot keeps no timestamps for categories;
        /// the result is DateTime.MinValue when nothing matches.
        /// </summary>
        private static DateTime GroupedLastSeen(User u, Snapshot s)
        {
            DateTime best = DateTime.MinValue;
            RunningAppListForCombined g = FindCombined(u.Id);
            if (g == null || string.IsNullOrEmpty(g.exenameCsv)) return best;
            foreach (string tok in g.exenameCsv.Split(';'))
            {
                string k = (tok ?? "").Trim();
                if (k.Length == 0 || k.StartsWith("@cat:", StringComparison.OrdinalIgnoreCase)) continue;
                string disp = frmRunningApps.ToDisplayName(k);
                if (!string.IsNullOrEmpty(disp) && s.LastSeenByName.TryGetValue(disp, out DateTime ts) && ts > best) best = ts;
            }
            return best;
        }
    }
}
