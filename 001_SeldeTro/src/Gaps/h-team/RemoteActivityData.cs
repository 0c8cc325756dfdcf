using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    // gap: needed by Dashboard/Team/MachineDayVm.cs (RemoteActivityData.cs is not built yet; this is its BuildPcStateEvents)
    public static partial class RemoteActivityData
    {
        /// <summary>Windows events synced from another PC (pcStateJson entries like {ts:"...", type:"lock"}) → event timeline.</summary>
        public static List<SystemStateEvent> BuildPcStateEvents(List<OrgUsageRow> rows)
        {
            var list = new List<SystemStateEvent>();
            // A null list gives an empty timeline here, whereas the other builders expect a
            // non-null list.
            if (rows == null) return list;
            // The server returns each (machine,date) daily record once per SYNC on the range (and re-returns the
            // whole range) — dedupe by machine+ts+type or the timeline bar shows the same event many times.
            var seen = new HashSet<string>(StringComparer.Ordinal);
            foreach (var r in rows)
            {
                if (string.IsNullOrWhiteSpace(r?.pcStateJson)) continue;
                // ARRAY form only — the PC STATUS blob shares the field but is an object; that key missing is normal.
                try { using (var doc = System.Text.Json.JsonDocument.Parse(r.pcStateJson)) foreach (var el in doc.RootElement.EnumerateArray()) {
                    var ts = el.TryGetProperty("ts", out var t) ? (t.GetString() ?? "") : "";
                    var type = el.TryGetProperty("type", out var p) ? (p.GetString() ?? "") : "";
                    if (ts.Length == 0 || type.Length == 0) continue;
                    // Timestamps without an offset are read as UTC; InvariantCulture keeps parsing
                    // independent of this PC's culture settings.
                    if (!DateTime.TryParse(ts, System.Globalization.CultureInfo.InvariantCulture,
                        System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out var t2)) continue;
                    // The key uses the raw ts string, so the same moment written in two different
                    // formats would not be merged.
                    var key = r.machineId + "|" + ts + "|" + type;
                    if (!seen.Add(key)) continue;
                    list.Add(new SystemStateEvent { Timestamp = t2.ToLocalTime(), EventType = type, Source = "WindowsEventLog" });
                } } catch (Exception e) { staticClassApplication.logger?.Warn("Remote pc-state parse: " + e.Message); }
            }
            return list.OrderBy(e => e.Timestamp).ToList();
        }
    }
}
