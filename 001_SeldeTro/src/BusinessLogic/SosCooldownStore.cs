/*
 * Rate-limits SOS presses per employee id by keeping a sorted list of press timestamps. The list
 * is stored as a pipe-joined string of round-trip stamps in a current-user registry value and
 * mirrored in an in-memory cache. TryRecordPress reads the limits from the registry, loads the
 * stamps, filters them to the configured window, then rejects the press or appends it. The
 * spacing, count and accepted outcomes write the filtered list back. Load and Save copy lists
 * under _sync so no caller holds the cached instance, and MarkUsed records a press before calling
 * SosDailyLimitStore.MarkUsed.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Durable, per-employee gate on how often a user may press SOS.
    /// Presses are kept across process restarts in
    /// HKCU\Software\BrimeRex\Sos\Cooldown.
    /// </summary>
    public static partial class SosCooldownStore
    {
        private static readonly string RegPath = @"Software\BrimeRex\Sos\Cooldown";
        private static readonly string StampFormat = "o";
        /// <summary>
        /// Load and Save drop stamps older than this regardless of the configured window; with
        /// WindowHours set to 72, presses between 48 and 72 hours old are pruned and never counted.
        /// </summary>
        private static readonly System.TimeSpan KeepFor = System.TimeSpan.FromHours(48);

        // Write-through cache of the stamps last written to the registry.
        // Guarded by _sync.
        private static readonly object _sync = new object();
        private static readonly System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<System.DateTime>> _cache =
            new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<System.DateTime>>();

        /// <summary>
        /// For id 7 the stamps are read from "M7" and from the bare legacy name "7", and the legacy
        /// value is deleted on each save.
        /// </summary>
        private static string ValueName(int masterId) => "M" + masterId;
        private static string LegacyValueName(int masterId) => masterId.ToString();
        /// <summary>
        /// Local time, used only for the prune cutoff, while TryRecordPress compares stamps against
        /// the caller-supplied now.
        /// </summary>
        private static System.DateTime Now() => System.DateTime.Now;

        /// <summary>
        /// Decide whether this press may enqueue an SOS event.
        /// Reports the number of presses used in the current window
        /// (including this one).
        /// </summary>
        public static bool TryRecordPress(int masterId, System.DateTime now,
                                          out int usedInWindow, out string reason)
        {
            usedInWindow = 0;
            if (masterId <= 0) { reason = "invalid_employee"; return false; }

            var cfg = Microsoft.Win32.Registry.CurrentUser
                .OpenSubKey(@"Software\BrimeRex\Sos");
            // Per-value defaults so one corrupted/hand-edited value doesn't
            // disable both limits.
            double windowHours = SosConfigInt(cfg, "WindowHours", 24);
            int maxPerWindow   = SosConfigInt(cfg, "MaxPerWindow", 10);
            double minMinutes  = SosConfigInt(cfg, "MinSpacingMinutes", 0);

            // Keeps stamps strictly newer than now minus the window, so with a 24-hour window at
            // 10:00, yesterday's 10:00 press is excluded; the list is sorted, so the last element
            // is the newest.
            var recent = Load(masterId)
                .FindAll(t => t > now.AddHours(-windowHours));

            // With MinSpacingMinutes 5 and a press 3 minutes ago, the press is refused; a value of
            // 0 turns the check off.
            if (minMinutes > 0 && recent.Count > 0
                && (now - recent[recent.Count - 1]).TotalMinutes < minMinutes)
            {
                Save(masterId, recent);
                usedInWindow = recent.Count;
                reason = "min_spacing";
                return false;
            }

            // Checked after spacing, so a press that comes too soon still reports min_spacing;
            // this path saves nothing.
            if (maxPerWindow <= 0) { reason = "disabled"; return false; }

            // With the default of 10, the eleventh press inside the window is refused and
            // usedInWindow reports 10.
            if (recent.Count >= maxPerWindow)
            {
                Save(masterId, recent);
                usedInWindow = recent.Count;
                reason = "max_per_window";
                return false;
            }

            recent.Add(now);
            Save(masterId, recent);
            usedInWindow = recent.Count;
            reason = "ok";
            return true;
        }

        /// <summary>
        /// Records a confirmed SOS: the press enters the cooldown window and today's count.
        /// </summary>
        public static void MarkUsed(int masterId)
        {
            // The press goes through the same limits and is left out of the window if refused, but
            // the daily count is still updated.
            TryRecordPress(masterId, Now(), out _, out _);
            SosDailyLimitStore.MarkUsed(masterId);
        }

        private static int SosConfigInt(RegistryKey cfg, string name, int fallback)
        {
            // The value goes through ToString, so both DWORD and string registry values parse.
            try { return cfg?.GetValue(name) is object v && int.TryParse(v.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : fallback; }
            catch { return fallback; }
        }

        private static List<System.DateTime> Load(int masterId)
        {
            lock (_sync)
            {
                var list = new List<System.DateTime>(LoadLocked(masterId));
                Prune(list);
                return list;
            }
        }

        private static void Save(int masterId, List<System.DateTime> list)
        {
            lock (_sync)
            {
                var copy = new List<System.DateTime>(list);
                Prune(copy);
                SaveLocked(masterId, copy);
            }
        }

        private static void Prune(List<System.DateTime> list)
        {
            var cutoff = Now() - KeepFor;
            // The stamps read from both value names are concatenated, and TryRecordPress relies on
            // the last element being the newest.
            list.Sort();
            list.RemoveAll(t => t < cutoff);
        }

        private static System.Collections.Generic.List<System.DateTime> LoadLocked(int masterId)
        {
            // Once an id is cached, its registry value isn't read again in this process, so
            // outside edits go unseen.
            if (_cache.TryGetValue(masterId, out var cached)) return cached;
            var list = new List<System.DateTime>();
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(RegPath))
                {
                    if (key != null)
                    {
                        foreach (var name in new[] { ValueName(masterId), LegacyValueName(masterId) })
                        {
                            var raw = key.GetValue(name) as string;
                            if (string.IsNullOrEmpty(raw)) continue;
                            // Parts that don't parse exactly in round-trip format are skipped;
                            // duplicates across both names are kept.
                            foreach (var part in raw.Split('|', System.StringSplitOptions.RemoveEmptyEntries))
                            {
                                System.DateTime t;
                                if (TryParseStamp(part, out t))
                                    list.Add(t);
                            }
                        }
                    }
                }
            }
            catch { }
            // The result is cached even when empty or when reading threw, so the key isn't
            // retried.
            var snapshot = new List<System.DateTime>(list);
            _cache[masterId] = snapshot;
            return list;
        }

        private static void SaveLocked(int masterId, System.Collections.Generic.List<System.DateTime> list)
        {
            // The cache is set before the write, so a failed registry write still leaves the
            // in-process state current.
            _cache[masterId] = list;
            try
            {
                using (var key = Registry.CurrentUser.CreateSubKey(RegPath))
                {
                    if (key != null)
                    {
                        key.SetValue(ValueName(masterId),
                            string.Join("|", list.Select(t => t.ToString(StampFormat, CultureInfo.InvariantCulture))));
                        key.DeleteValue(LegacyValueName(masterId), false);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// RoundtripKind keeps the DateTimeKind each stamp was written with.
        /// </summary>
        private static bool TryParseStamp(string s, out System.DateTime value)
            => System.DateTime.TryParseExact(s, StampFormat,
                CultureInfo.InvariantCulture,
                DateTimeStyles.RoundtripKind, out value);
    }
}
