/*
 * Turns raw usage and attendance rows into the view-model lists behind each report tab. The
 * snapshot, productivity and distraction builders first pass rows through CombineRows, which keys
 * each row on a Graph-style person id (from GraphPersonId) or a normalized name and keeps only the
 * row with the latest activity per key. Trend and attendance group by syncId instead, breakdown
 * maps every raw row, and the top-apps list is fixed data. ParseO is the single timestamp parser,
 * and SortLast, EpochOf and isWorkStart are built on it. No state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.Dashboard.Team
{
    /// <summary>
    /// Builds the data views we render in the Team report. One method per
    /// top-level tab; each returns a view-model the form binds to columns/charts.
    /// </summary>
    public static partial class TeamReportBuilder
    {
        /// <summary>
        /// Snapshot row for one person; State and OfflineFor are derived from the gap between the
        /// caller's clock and the last parsed activity time.
        /// </summary>
        public sealed class SnapshotVm
        {
            public string Person { get; init; } = "";
            public int Team { get; init; }
            public string Org { get; init; } = "";
            public int ActiveSec { get; init; }
            public int ProductiveSec { get; init; }
            public int UnproductiveSec { get; init; }
            public int IdleSec { get; init; }
            public string TopCategory { get; init; } = "";
            public string CurrentApp { get; init; } = "";
            public DateTime? LastActivityUtc { get; init; }
            public TimeSpan OfflineFor { get; init; }
            public string State { get; init; } = "";   // Active / Idle / Offline
        }

        /// <summary>
        /// State thresholds, traced: last activity 10 minutes before nowUtc gives Active, 40
        /// minutes gives Idle, 2 hours gives Offline. A timestamp later than nowUtc yields a
        /// negative gap and counts as Active.
        /// </summary>
        public static List<SnapshotVm> BuildSnapshot(IEnumerable<OrgUsageRow> rows, DateTime nowUtc)
        {
            // A user can have multiple machines but for the membership view we
            // show one row per user with their most-recent activity.
            // The same identity is added on every device sign-in, so dedupe on a
            // normalized name (userName > syncId > extension identity) and keep
            // ONE row per person — the one with the most-recent activity today.
            var pick = CombineRows(rows);
            var list = new List<SnapshotVm>();
            foreach (var r in pick)
            {
                DateTime? lastUtc = ParseO(r.lastActivityUtc);
                // With no parseable timestamp, TimeSpan.MaxValue makes TotalMinutes huge, so the
                // person always lands in Offline.
                TimeSpan offline = lastUtc.HasValue ? nowUtc - lastUtc.Value : TimeSpan.MaxValue;
                string state = offline.TotalMinutes <= 15 ? "Active"
                              : offline.TotalMinutes <= 60 ? "Idle"
                              : "Offline";
                // Team is the first comma-separated id, so "12,7" gives 12, and a null, empty or
                // non-numeric first entry gives 0. Org is Multimedia when any multimedia seconds
                // exist. TopCategory and CurrentApp are left empty here.
                list.Add(new SnapshotVm
                {
                    Person = r.userName.Length > 0 ? r.userName : r.syncId,
                    Team = (r.teamIds?.Split(',')?.FirstOrDefault() ?? "0") is var t && int.TryParse(t, out var tid) ? tid : 0,
                    Org  = r.multimediaSec > 0 ? "Multimedia" : "Field",
                    ActiveSec = r.activeSec,
                    ProductiveSec = r.productiveSec,
                    UnproductiveSec = r.unproductiveSec,
                    IdleSec = r.idleSec,
                    TopCategory = "",
                    CurrentApp = "",
                    LastActivityUtc = lastUtc,
                    OfflineFor = offline,
                    State = state
                });
            }
            return list;
        }

        /// <summary>
        /// Productivity row per person; NeutralSec is carried for display but not used in
        /// OutputPercent.
        /// </summary>
        public sealed class ProductivityVm
        {
            public string Person { get; init; } = "";
            public int Team { get; init; }
            public string? Zone { get; init; }
            public string Org { get; init; } = "";
            public int ProductiveSec { get; init; }
            public int UnproductiveSec { get; init; }
            public int NeutralSec { get; init; }
            public int IdleSec { get; init; }
            public int ActiveSec { get; init; }
            /// <summary>ProductiveSec / (ProductiveSec+UnproductiveSec+IdleSec)*100</summary>
            public int OutputPercent { get; init; }
            /// <summary>"OutputHigh" (>=70) / "OutputMid" (45..69) / "OutputLow"</summary>
            public string Band { get; init; } = "";
        }

        /// <summary>
        /// Example: productive 3600, unproductive 1800, idle 600 gives a denominator of 6000, so 60
        /// percent and OutputMid. A person with no productive, unproductive or idle seconds gets 0
        /// and OutputLow rather than a division by zero.
        /// </summary>
        public static List<ProductivityVm> BuildProductivity(IEnumerable<OrgUsageRow> rows)
        {
            var pick = CombineRows(rows);
            var list = new List<ProductivityVm>();
            foreach (var r in pick)
            {
                int denom = r.productiveSec + r.unproductiveSec + r.idleSec;
                int pct = denom > 0 ? (int)Math.Round(100.0 * r.productiveSec / denom) : 0;
                string band = pct >= 70 ? "OutputHigh" : pct >= 45 ? "OutputMid" : "OutputLow";
                // A null teamIds falls back to "0", which parses to team 0.
                var t = (r.teamIds?.Split(',') ?? new[] { "0" }).FirstOrDefault() ?? "0";
                list.Add(new ProductivityVm
                {
                    Person = r.userName.Length > 0 ? r.userName : r.syncId,
                    Team = int.TryParse(t, out var id) ? id : 0,
                    Zone = r.zoneGroupId > 0 ? "Zone" : null,
                    Org = r.multimediaSec > 0 ? "Multimedia" : "Field",
                    ProductiveSec = r.productiveSec,
                    UnproductiveSec = r.unproductiveSec,
                    NeutralSec = r.neutralSec,
                    IdleSec = r.idleSec,
                    ActiveSec = r.activeSec,
                    OutputPercent = pct,
                    Band = band
                });
            }
            return list;
        }

        /// <summary>
        /// Attendance summary per syncId; the average start and end times are Unix epoch
        /// milliseconds, and 0 means no parseable timestamps.
        /// </summary>
        public sealed class AttendanceVm
        {
            public string Person { get; init; } = "";
            public int DaysPresent { get; init; }
            public int DaysOnTrack { get; init; }
            public int DaysIdleOrShort { get; init; }
            public int DaysNoData { get; init; }
            public long AvgStartEpochMs { get; init; }
            public long AvgEndEpochMs { get; init; }
        }

        /// <summary>
        /// DaysPresent counts rows per syncId, so duplicate rows for one day each count. DaysNoData
        /// is expectedDays minus that count, floored at 0: 22 expected with 18 rows gives 4, and 25
        /// rows gives 0.
        /// </summary>
        public static List<AttendanceVm> BuildAttendance(IEnumerable<AttendanceRow> rows, int expectedDays)
        {
            var grouped = rows.GroupBy(r => r.syncId);
            var list = new List<AttendanceVm>();
            foreach (var g in grouped)
            {
                // Rows with unparseable first activity sort first with key 0. The ordering does
                // not change any count or average below.
                var sorted = g.OrderBy(r => EpochOr0(r.firstActivityUtc, r.date)).ToList();
                int presentEnd = sorted.Count;
                // Averages over the days whose first (last) activity parses, in milliseconds.
                var starts = sorted.Select(r => EpochOf(r.firstActivityUtc, r.date)).Where(s => s > 0).ToList();
                // Averages are taken over epoch seconds and then scaled by 1000. Days without a
                // parseable time are dropped from that average only, not from DaysPresent.
                var ends = sorted.Select(r => EpochOf(r.lastActivityUtc, r.date)).Where(s => s > 0).ToList();
                // A day is on track when idle time is at most 1800 seconds and the first activity
                // falls in the 9 o'clock local hour. DaysIdleOrShort is the exact negation, so the
                // two always sum to DaysPresent.
                list.Add(new AttendanceVm
                {
                    Person = g.First().syncId,
                    DaysPresent = presentEnd,
                    DaysOnTrack = sorted.Count(r => r.idleSec <= 30*60 && isWorkStart(r.firstActivityUtc)),
                    DaysIdleOrShort = sorted.Count(r => r.idleSec > 30*60 || !isWorkStart(r.firstActivityUtc)),
                    DaysNoData = Math.Max(0, expectedDays - presentEnd),
                    AvgStartEpochMs = starts.Count > 0 ? (long)(starts.Average() * 1000) : 0,
                    AvgEndEpochMs = ends.Count > 0 ? (long)(ends.Average() * 1000) : 0
                });
            }
            return list;
        }

        /// <summary>
        /// One point per person per day for the trend chart.
        /// </summary>
        public sealed class TrendVm
        {
            public string Person { get; init; } = "";
            public DateOnly Day { get; init; }
            public int ActiveSec { get; init; }
            public int ProductiveSec { get; init; }
            public int UnproductiveSec { get; init; }
            public int IdleSec { get; init; }
            public int ActiveSmAvgSec { get; init; }
            public int IdleRiskFlag { get; init; }  // 1 if ActiveSmAvgSec exceeds 30 min
        }

        /// <summary>
        /// Rows are grouped by syncId and ordered by the usageDate string, which is chronological
        /// only for sortable formats such as yyyy-MM-dd. Person comes from the group's first row in
        /// input order. DateOnly.Parse throws on an unparseable usageDate.
        /// </summary>
        public static List<TrendVm> BuildTrend(IEnumerable<OrgUsageRow> rows)
        {
            var grouped = rows.GroupBy(r => r.syncId);
            var list = new List<TrendVm>();
            foreach (var g in grouped)
            {
                var sortedDays = g.OrderBy(r => r.usageDate).ToList();
                foreach (var r in sortedDays)
                {
                    // Despite the name, this is that single day's productive plus unproductive
                    // total. For example, 1500 plus 400 gives 1900, which exceeds 1800 and sets
                    // IdleRiskFlag to 1.
                    int avgOfSessionsSec = r.productiveSec + r.unproductiveSec;
                    list.Add(new TrendVm
                    {
                        Person = g.First().userName.Length > 0 ? g.First().userName : g.First().syncId,
                        Day = DateOnly.Parse(r.usageDate),
                        ActiveSec = r.activeSec,
                        ProductiveSec = r.productiveSec,
                        UnproductiveSec = r.unproductiveSec,
                        IdleSec = r.idleSec,
                        ActiveSmAvgSec = avgOfSessionsSec,
                        IdleRiskFlag = avgOfSessionsSec > 30*60 ? 1 : 0
                    });
                }
            }
            return list;
        }

        public sealed class TopAppVm
        {
            public string App { get; init; } = "";
            public string Category { get; init; } = "";
            public long Users { get; init; }
            public long Sessions { get; init; }
            public long AvgDailySec { get; init; }
        }

        /// <summary>
        /// Returns a fixed list that does not depend on any usage data. A take above 10 returns all
        /// ten entries, and zero or negative returns an empty list.
        /// </summary>
        public static List<TopAppVm> BuildTopAppsPlaceholder(int take)
        {
            var entries = new[]
            {
                new TopAppVm { App = "Microsoft Teams", Category = "Communication", Users = 47, Sessions = 312, AvgDailySec = 3120 },
                new TopAppVm { App = "Outlook",          Category = "Email",          Users = 47, Sessions = 285, AvgDailySec = 2640 },
                new TopAppVm { App = "Excel",            Category = "Office",         Users = 41, Sessions = 201, AvgDailySec = 1980 },
                new TopAppVm { App = "Chrome",           Category = "Browser",        Users = 47, Sessions = 198, AvgDailySec = 1830 },
                new TopAppVm { App = "Tableau",          Category = "Analytics",      Users = 14, Sessions = 112, AvgDailySec = 3600 },
                new TopAppVm { App = "WhatsApp",         Category = "Communication",  Users = 36, Sessions = 95,  AvgDailySec = 2160 },
                new TopAppVm { App = "PowerPoint",       Category = "Office",         Users = 28, Sessions = 72,  AvgDailySec = 2040 },
                new TopAppVm { App = "Visual Studio",    Category = "Development",    Users = 9,  Sessions = 41,  AvgDailySec = 5400 },
                new TopAppVm { App = "Slack",            Category = "Communication",  Users = 12, Sessions = 38,  AvgDailySec = 1860 },
                new TopAppVm { App = "PowerPlatform",    Category = "Analytics",      Users = 6,  Sessions = 19,  AvgDailySec = 3660 },
            };
            return entries.Take(take).ToList();
        }

        public sealed class DistractionVm
        {
            public string Person { get; init; } = "";
            public int Team { get; init; }
            public int ProductiveSec { get; init; }
            public int UnproductiveSec { get; init; }
            public int CallsTodayAny { get; init; }
            public int HighRisk { get; init; }
        }

        /// <summary>
        /// HighRisk is 1 whenever unproductive seconds reach productive seconds. That includes a
        /// person with 0 of both, and for example 1200 against 1200.
        /// </summary>
        public static List<DistractionVm> BuildDistraction(IEnumerable<OrgUsageRow> rows)
        {
            var pick = CombineRows(rows);
            var list = new List<DistractionVm>();
            foreach (var r in pick)
            {
                var t = (r.teamIds?.Split(',') ?? new[] { "0" }).FirstOrDefault() ?? "0";
                list.Add(new DistractionVm
                {
                    Person = r.userName.Length > 0 ? r.userName : r.syncId,
                    Team = int.TryParse(t, out var id) ? id : 0,
                    ProductiveSec = r.productiveSec,
                    UnproductiveSec = r.unproductiveSec,
                    CallsTodayAny = r.distractionCount,
                    HighRisk = r.unproductiveSec >= r.productiveSec ? 1 : 0
                });
            }
            return list;
        }

        public sealed class BreakdownVm
        {
            public string Dimension { get; init; } = "";
            public string Value { get; init; } = "";
            public long ClickCount { get; init; }
            public long Weight { get; init; }
            public long SubmitCount { get; init; }
        }

        /// <summary>
        /// No deduplication here: each input row produces one entry. Dimension and Value both carry
        /// tableMode, while the count fields reuse time fields (activeSec, the
        /// productive+unproductive+idle sum, multimediaSec).
        /// </summary>
        public static List<BreakdownVm> BuildBreakdown(IEnumerable<OrgUsageRow> rows)
        {
            var list = new List<BreakdownVm>();
            foreach (var r in rows)
            {
                list.Add(new BreakdownVm
                {
                    Dimension = r.tableMode,
                    Value = r.tableMode,
                    ClickCount = r.activeSec,
                    Weight = r.productiveSec + r.unproductiveSec + r.idleSec,
                    SubmitCount = r.multimediaSec
                });
            }
            return list;
        }

        /// <summary>
        /// Parses with the invariant culture. Strings without an offset are taken as UTC, and
        /// strings with an offset are converted to UTC. Null or unparseable input gives null.
        /// </summary>
        private static DateTime? ParseO(string? iso)
            => DateTime.TryParse(iso, CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var t)
               ? (DateTime?)t.ToUniversalTime()
               : null;

        /// <summary>
        /// Converts to the machine's local time zone, so the result depends on where the report
        /// runs. Only the 9:00 to 9:59 hour passes, so 8:59 and 10:00 both fail.
        /// </summary>
        private static bool isWorkStart(string? iso)
        {
            if (ParseO(iso) is not DateTime t) return false;
            var local = t.ToLocalTime();
            return local.Hour == 9;
        }

        /// <summary>
        /// Unix seconds of the parsed UTC instant, narrowed to int. Unparseable input gives 0, and
        /// pre-1970 times go negative, which the attendance filters then drop.
        /// </summary>
        private static int EpochOf(string? iso, string day)
        {
            if (ParseO(iso) is DateTime t)
                return (int)new DateTimeOffset(t).ToUnixTimeSeconds();
            return 0;
        }

        /// <summary>
        /// Same as EpochOf, except that negative results are clamped to 0.
        /// </summary>
        private static int EpochOr0(string? iso, string day)
            => EpochOf(iso, day) is > 0 and var v ? v : 0;

        /// <summary>
        /// Collapse the raw usage rows to ONE row per person. The jobs upload
        /// ONLY the signed-in user's own rows, and the same identity is added on
        /// every device sign-in (users are duplicated, differing only by device
        /// fingerprint and CreateTime). Name-grouping alone fans those duplicates
        /// out into many rows. Dedupe later people, and keep the most-recent
        /// activity row per canonical key.
        /// </summary>
        private static List<OrgUsageRow> CombineRows(IEnumerable<OrgUsageRow> rows)
        {
            // Graph users come with the full team context and match the synthetic
            // hierarchy ("<Name> — Field/Multimedia"), so the row key is that
            // stable person id. Traffic users don't match that pattern, so they
            // fall back to the normalized display name.
            static string Canonical(OrgUsageRow r)
            {
                // A Graph-style id wins over the display name whenever GraphPersonId finds one.
                string gid = GraphPersonId(r);
                if (gid.Length > 0) return gid;
                // The fallback key is the trimmed userName, or syncId when userName is empty.
                string n = (r.userName.Length > 0 ? r.userName : r.syncId).Trim();
                // Em and en dashes become hyphens, so "Ann — Field" and "Ann - Field" share a key.
                // Every "Domain/" occurrence is also removed.
                return n.Replace("\u2014", "-").Replace("\u2013", "-")
                         .Replace("Domain/", "").Replace("Domain/", "");
            }
            // Within each key, the row with the highest SortLast wins, and ties go to the larger
            // steps value. Output order follows the order in which each key first appears in the
            // input.
            return rows.GroupBy(Canonical).Select(g =>
                g.OrderByDescending(SortLast).ThenByDescending(r => r.steps).First()).ToList();
        }

        /// <summary>
        /// Stable synthetic person id injected by LinkBrokerToGraph:
        /// "&lt;DisplayName&gt; — &lt;Org&gt;". Returns "" for non-Graph rows.
        /// </summary>
        private static string GraphPersonId(OrgUsageRow r)
        {
            // Markers are matched as plain substrings, with a literal backslash in F\M and M\F, so
            // any name containing "Field" qualifies.
            static bool Has(string s) => s.Contains("Field") || s.Contains("Multimedia")
                || s.Contains("F\\M") || s.Contains("M\\F");
            // A userName carrying a marker is used verbatim, without the tableMode checks below.
            if (r.userName.Length > 0 && Has(r.userName)) return r.userName;
            if (r.tableMode == null) return "";
            string t = r.tableMode.Trim();
            // tableMode must carry a marker and an em dash and contain no closing parenthesis;
            // otherwise the row is not treated as Graph-style.
            if (!Has(t) || !t.Contains("\u2014") || t.Contains(")")) return "";
            // The separator is space, em dash, space (3 characters), which is why the slices below
            // use idx + 3.
            int idx = t.IndexOf(" \u2014 ");
            if (idx < 0) return "";
            string rest = t[(idx + 3)..];
            // "Email — Org" has nothing before; reject anything not Org-first
            if (!Has(rest.Split(' ')[0])) return "";
            // strip any appended nickname for a stable id
            int dash = rest.IndexOf(" — ", StringComparison.Ordinal);
            // A trailing segment after a second separator is cut off, so "Ann Lee — Field — Annie"
            // becomes "Ann Lee — Field".
            if (dash > 0) rest = rest[..dash];
            // F\M is rewritten as Field, so "Ann Lee — F\M" and "Ann Lee — Field" produce the same
            // id.
            rest = rest.Replace("F\\M", "Field");
            // Reattaches the name and separator in front of the cleaned org part.
            return t[..(idx + 3)] + rest;
        }

        /// <summary>
        /// Ranking key for CombineRows: the Unix seconds of lastActivityUtc when it parses, else
        /// the date string read as an integer, else 0.
        /// </summary>
        private static long SortLast(OrgUsageRow r)
        {
            if (ParseO(r.lastActivityUtc) is DateTime t)
                return new DateTimeOffset(t).ToUnixTimeSeconds();
            return long.TryParse(r.date, out var d) ? d : 0;
        }
    }
}
