/*
 * Keeps a JSON file mapping each user string to an Entry holding the last rules hash and applied
 * timestamp. MarkApplied loads the whole map, updates or creates that user's entry and writes the
 * whole map back, all under one lock so concurrent read-modify-write cycles cannot interleave.
 * Load and Save catch any exception and log a warning, so a missing or unreadable file reads as an
 * empty map. Clear deletes the file.
 */
using System.IO;
using System.Text.Json;
using NLog;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgRulesBookkeeping
    {
        /// <summary>
        /// Shared by every method; C# locks are reentrant, so MarkApplied can hold it while calling
        /// Load and Save.
        /// </summary>
        private static readonly object _lock = new();

        public class Entry
        {
            public string lastLocalRulesHash { get; set; } = "";
            public string lastAppliedStamp { get; set; } = "";
        }

        internal static Dictionary<string, Entry> Load()
        {
            lock (_lock)
            {
                try
                {
                    if (!File.Exists(FilePath)) return new();
                    // A file whose content is JSON null deserializes to null and becomes an empty
                    // map.
                    return JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(FilePath)) ?? new();
                }
                catch (Exception ex)
                {
                    staticClassApplication.logger.Warn($"OrgRulesBookkeeping load failed: {ex.Message}");
                    return new();
                }
            }
        }

        internal static void Save(Dictionary<string, Entry> d)
        {
            lock (_lock)
            {
                try
                {
                    // CreateDirectory does nothing when the folder already exists.
                    var dir = Path.GetDirectoryName(FilePath)!; Directory.CreateDirectory(dir);
                    File.WriteAllText(FilePath, JsonSerializer.Serialize(d, new JsonSerializerOptions { WriteIndented = false }));
                }
                catch (Exception ex)
                {
                    staticClassApplication.logger.Warn($"OrgRulesBookkeeping save failed: {ex.Message}");
                }
            }
        }

        public static void MarkApplied(string user, OrgUserRulesDto rules, RulesHashing.RulesHash hash, DateTime appliedStampUtc)
        {
            lock (_lock)
            {
                var d = Load();
                if (!d.TryGetValue(user, out var entry))
                {
                    entry = new Entry();
                    d[user] = entry;
                }
                entry.lastLocalRulesHash = hash.Canonical;
                // The stored stamp only moves forward: an earlier or equal appliedStampUtc keeps
                // the old value, while the hash is replaced on every call. The new stamp is
                // written in the round-trip "o" format.
                if (appliedStampUtc > StampOf(entry))
                    entry.lastAppliedStamp = appliedStampUtc.ToString("o");
                // Save only logs on failure, so the updated map is then lost.
                Save(d);
            }
        }

        public static void Clear()
        {
            lock (_lock)
            {
                try
                {
                    if (File.Exists(FilePath)) File.Delete(FilePath);
                }
                catch (Exception ex)
                {
                    staticClassApplication.logger.Warn($"OrgRulesBookkeeping clear failed: {ex.Message}");
                }
            }
        }
    }
}
