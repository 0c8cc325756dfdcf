// gap: needed by MyRules/AppGroups/AppGroupsViewModel.cs, MyRules/AppLimits/AddAppLimitWindow.xaml.cs (the other-PC app list).
// The part of BusinessLogic/OrgPolicy/RemoteActivityData.cs that compiles now (its DTO converters wait on
// ApplicationViewModel and the grid rows); drop this file once that file builds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Utility;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    /// <summary>
    /// Reads another org user's synced activity (kaizen_usage) and shapes it into the same DTO lists the Activity tabs
    /// already bind to (so no UI rewrite). A fresh pull is preferred; when it fails, the last good copy (memory, then
    /// disk) is served instead.
    ///
    /// The synced JSON arrays are {name(+exe)|url|app(+title), sec} (seconds). Queries are at daily grain over a
    /// from/to range and aggregated client-side, so the same fetch can feed both the today and period views.
    /// </summary>
    public static partial class RemoteActivityData
    {
        private static string _cacheKey;
        private static List<OrgUsageRow> _cacheRows;
        private static DateTime _cacheAt;

        /// <summary>True when we should show another user's remote data instead of this PC's.</summary>
        public static bool ShouldUseRemote(User u)
        {
            try
            {
                if (u == null || string.IsNullOrEmpty(u.SyncId)) return false;
                if (!OrgPolicyState.IsInOffice) return false;
                return u.Id != (staticClassApplication.CurrentLoggedInUser?.Id ?? int.MinValue);
            }
            catch { return false; }
        }

        public static string ThisMachineId()
        {
            try { return OrgPolicyHttp.MachineId() ?? ""; } catch { return ""; }
        }

        /// <summary>Rows belonging to other PCs (this machine always gets the live local database).</summary>
        public static List<OrgUsageRow> OtherPcs(List<OrgUsageRow> rows)
        {
            var mine = ThisMachineId();
            return (rows ?? new List<OrgUsageRow>()).Where(r => !string.Equals(r.machineId, mine, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>One synced app on one PC: name, exe, total seconds, and when that PC last used it.</summary>
        public sealed class RemoteApp
        {
            public long Seconds { get; set; }
            public DateTime LastSeen { get; set; }
            public string Exe { get; set; } = "";
            public string DisplayName { get; set; } = "";
        }

        /// <summary>Default look-back, in days, for the "Other PCs" list.</summary>
        public const int RemoteAppsDays = 14;

        /// <summary>Result of an off-LAN fetch: rows when we have something to show (fresh or saved copy); Ok=false
        /// means the network call failed and this list came from the last successful pull in this session/app run.</summary>
        public sealed class FetchOutcome
        {
            public List<OrgUsageRow> Rows = new List<OrgUsageRow>();
            public bool Ok;
            /// <summary>True when <see cref="Rows"/> is not a fresh server response.</summary>
            public bool FromSavedCopy;
            /// <summary>When that saved snapshot was pulled from the master (local time); null if live.</summary>
            public DateTime? SavedAtLocal;
        }

        private static readonly Dictionary<string, (List<OrgUsageRow> Rows, DateTime At)> _lastGood =
            new Dictionary<string, (List<OrgUsageRow>, DateTime)>(StringComparer.Ordinal);

        private sealed class DiskCachePayload
        {
            public DateTime at;
            public List<OrgUsageRow> rows;
        }

        private static DateTime _lastPrune = DateTime.MinValue;

        public static async Task<List<OrgUsageRow>> FetchAsync(string syncId, DateTime from, DateTime to)
        {
            return (await FetchWithStatusAsync(syncId, from, to)).Rows;
        }

        /// <summary>
        /// Three tiers, in order: a 45-second in-memory hit for the same user and range, then a
        /// fresh server pull, then the last good copy (memory, then disk). Ok is true only for the
        /// first two; on a saved copy FromSavedCopy is set and SavedAtLocal carries when it was
        /// pulled. With nothing at all, Rows is empty rather than null.
        /// </summary>
        public static async Task<FetchOutcome> FetchWithStatusAsync(string syncId, DateTime from, DateTime to)
        {
            // UsageQueryAsync's in-LAN short-circuit reads local SQLite, so a non-master session must use
            // UsageQueryGrantedAsync instead.
            var cacheKey = syncId + "|" + from.ToString("yyyy-MM-dd") + "|" + to.ToString("yyyy-MM-dd");
            // Only the single most recent key is held here, so switching users or ranges always
            // misses and goes to the server.
            if (cacheKey == _cacheKey && _cacheRows != null)
            {
                if ((DateTime.Now - _cacheAt).TotalSeconds < 45)
                    return new FetchOutcome { Rows = _cacheRows, Ok = true };
            }

            List<OrgUsageRow> fresh = null;
            try
            {
                var masterCode = OrgPolicyState.OrgCode;
                var fromS = from.ToString("yyyy-MM-dd");
                var toS = to.ToString("yyyy-MM-dd");
                var targetSync = new List<string> { syncId };
                if (OrgPolicyState.IsMaster)
                {
                    var result = await OrgPolicyHttp.UsageQueryAsync(masterCode, fromS, toS, null, targetSync);
                    if (result != null && result.ok)
                        fresh = result.usage ?? new List<OrgUsageRow>();
                }
                else
                {
                    var selfSync = staticClassApplication.CurrentLoggedInUser?.SyncId ?? "";
                    var result = await OrgPolicyHttp.UsageQueryGrantedAsync(masterCode, fromS, toS, selfSync,
                        targetSync, null);
                    if (result != null && result.ok)
                        fresh = result.usage ?? new List<OrgUsageRow>();
                }
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("RemoteActivity fetch: " + ex.Message); }

            if (fresh != null)
            {
                // Rows for any other syncId are dropped before caching, so every cache tier only
                // ever holds the requested user's rows.
                fresh = fresh.Where(r => r.syncId == syncId).ToList();
                _cacheKey = cacheKey; _cacheRows = fresh; _cacheAt = DateTime.Now;
                // The session copy is kept per key (unlike the single 45-second slot), so a failed
                // pull for any range already fetched this run can still be served.
                lock (_lastGood) { _lastGood[cacheKey] = (fresh, DateTime.Now); }
                SaveLastGoodToDisk(cacheKey, fresh);
                return new FetchOutcome { Rows = fresh, Ok = true };
            }

            // Only reached when the pull threw or returned ok=false; an ok response with no rows
            // counts as fresh and is never replaced by an older copy.
            lock (_lastGood)
            {
                if (_lastGood.TryGetValue(cacheKey, out var snap))
                {
                    return new FetchOutcome { Rows = snap.Rows, Ok = false, FromSavedCopy = true, SavedAtLocal = snap.At };
                }
            }

            var disk = LoadLastGoodFromDisk(cacheKey);
            if (disk != null)
            {
                // Promotes the disk copy into memory so later failures skip the file read; its
                // original pull time is kept, not the load time.
                lock (_lastGood) { _lastGood[cacheKey] = (disk.Value.Rows, disk.Value.At); }
                return new FetchOutcome
                {
                    Rows = disk.Value.Rows, Ok = false, FromSavedCopy = true, SavedAtLocal = disk.Value.At
                };
            }

            return new FetchOutcome { Ok = false };
        }

        static string CacheDir()
        {
            var d = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "KaizenFocus", "RemoteActivityCache");
            Directory.CreateDirectory(d);
            return d;
        }

        /// <summary>
        /// The key is "syncId|yyyy-MM-dd|yyyy-MM-dd"; '|' is not allowed in Windows file names, so
        /// it becomes '_'.
        /// </summary>
        static string CacheFile(string key) => Path.Combine(CacheDir(), key.Replace('|', '_') + ".json");

        static void SaveLastGoodToDisk(string key, List<OrgUsageRow> rows)
        {
            try
            {
                // The payload time is when the rows were pulled, and it is shown back as
                // SavedAtLocal when this file is served offline.
                var j = JsonConvert.SerializeObject(new DiskCachePayload { at = DateTime.Now, rows = rows });
                File.WriteAllText(CacheFile(key), j);
                PruneOldCacheFiles();
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("RemoteActivity cache save: " + ex.Message); }
        }

        static (List<OrgUsageRow> Rows, DateTime At)? LoadLastGoodFromDisk(string key)
        {
            try
            {
                var path = CacheFile(key);
                if (!File.Exists(path)) return null;
                var j = JsonConvert.DeserializeObject<DiskCachePayload>(File.ReadAllText(path));
                if (j?.rows == null) return null;
                return (j.rows, j.at);
            }
            catch { return null; }
        }

        static void PruneOldCacheFiles()
        {
            // Runs at most once per 12 hours per app run, so the directory scan does not happen on
            // every save.
            if ((DateTime.Now - _lastPrune).TotalHours < 12) return;
            _lastPrune = DateTime.Now;
            try
            {
                foreach (var f in Directory.GetFiles(CacheDir(), "*.json"))
                    if (File.GetLastWriteTime(f) < DateTime.Now.AddDays(-60)) File.Delete(f);
            }
            catch { }
        }

        /// <summary>
        /// The user's synced apps across all other PCs over the last <paramref name="daysBack"/> days: one row
        /// per app with its total usage and most recent use, biggest first. Drives the "Other PCs" tab.
        /// </summary>
        public static async Task<List<RemoteApp>> OtherPcAppsAsync(User u, int daysBack = RemoteAppsDays)
        {
            var apps = new List<RemoteApp>();
            if (!ShouldUseRemote(u)) return apps;
            var to = DateTime.Today;
            // The window includes today, so 14 days back gives from = today minus 13. Zero or
            // negative daysBack is treated as 1, which means today only.
            var from = to.AddDays(-(Math.Max(1, daysBack) - 1));
            return BuildOtherPcApps((await FetchWithStatusAsync(u.SyncId, from, to)).Rows);
        }

        /// <summary>Same shaping without network (testable).</summary>
        public static List<RemoteApp> BuildOtherPcApps(List<OrgUsageRow> rows)
        {
            var apps = new List<RemoteApp>();
            var byExe = new Dictionary<string, RemoteApp>(StringComparer.OrdinalIgnoreCase);
            // Rows from this PC are skipped because its apps come from the live local database.
            foreach (var r in OtherPcs(rows))
            {
                foreach (var e in ParseArray(r.topAppsJson))
                {
                    var name = (string)e["name"] ?? "";
                    var exe = (string)e["exe"] ?? "";
                    // Older entries may carry only a display name; if no exe can be resolved the
                    // entry is dropped, because exe is the grouping key.
                    if (exe.Length == 0) exe = frmRunningApps.FromDisplayName(name) ?? "";
                    if (exe.Length == 0) continue;
                    var sec = (long?)e["sec"] ?? 0;
                    var ts = ParseUtcLocal((string)e["ts"]);
                    // The first name seen for an exe becomes the display name; later entries only
                    // add to its seconds and last seen.
                    if (!byExe.TryGetValue(exe, out var a)) byExe[exe] = a = new RemoteApp { Exe = exe, DisplayName = name.Length > 0 ? name : exe };
                    // Negative seconds are clamped to zero so a bad entry cannot reduce the total.
                    a.Seconds += Math.Max(0, sec);
                    if (ts > a.LastSeen) a.LastSeen = ts;
                }
            }
            apps.AddRange(byExe.Values.OrderByDescending(a => a.Seconds));
            return apps;
        }


        // ---------- parsing ----------

        static IEnumerable<(string Name, long Sec)> ParseNameSec(string json)
        {
            var a = ParseArray(json);
            foreach (var e in a)
            {
                var name = (string)e["name"] ?? ""; var sec = (long?)e["sec"] ?? 0;
                if (!string.IsNullOrWhiteSpace(name) && sec > 0) yield return (name, sec);
            }
        }

        public static JArray ParseArray(string json)
        {
            try
            {
                // Null, empty, malformed or non-array JSON all yield an empty array, so callers
                // can iterate without checks.
                if (string.IsNullOrWhiteSpace(json)) return new JArray();
                // DateParseHandling.None: keep "ts" (and similar) as raw strings. The default parses the synced
                // ISO timestamps into DateTime/DateTimeOffset tokens whose ToString() no longer reproduces the input,
                // which breaks ParseUtcLocal. Numbers/bools still parse; "sec" is an integer either way.
                using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                    return JArray.Load(reader);
            }
            catch { return new JArray(); }
        }

        public static DateTime ParseUtcLocal(string iso)
        {
            // RoundtripKind keeps a trailing Z or offset as UTC so the value converts to local
            // time. Null, empty or unparsable input returns DateTime.MinValue, which callers treat
            // as "unknown".
            if (DateTime.TryParse(iso ?? "", null, DateTimeStyles.RoundtripKind, out var d)) return d.ToLocalTime();
            return DateTime.MinValue;
        }

        static string DomainOf(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return "";
            try { return new Uri(url.Contains("://") ? url : "http://" + url).Host.Replace("www.", ""); } catch { return url; }
        }

        /// <summary>Reuse the local rules app's category resolver (exact domain match).</summary>
        static string SafeCategory(string domain)
        {
            // Null and lookup failures both become "", so a domain with no known category shows as
            // blank.
            try { return CategoryManager.GetWebsiteCategoryName(domain) ?? ""; } catch { return ""; }
        }
    }
}
