/*
 * Persists the set of hidden card ids for each user as a JSON integer array in a per-user file
 * under the roaming application-data folder. The view-model loads it once at construction and
 * saves the whole set after every toggle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace SeldeTro.MyRules.AppLimits
{
    /// <summary>
    /// UI-only "hide this card" preference, per user. Stored in
    /// %APPDATA%\BrimeRex\Preferences\hidden-app-cards-{userId}.json so it
    /// survives restarts.
    /// </summary>
    public static class HiddenAppsStore
    {
        private static string GetPath(int userId)
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "BrimeRex", "Preferences");
            // A failure to create the folder is ignored here; the read or write that follows then
            // fails and is absorbed by its own catch.
            try { Directory.CreateDirectory(dir); } catch { }
            return Path.Combine(dir, "hidden-app-cards-" + userId + ".json");
        }

        public static HashSet<int> Load(int userId)
        {
            try
            {
                var path = GetPath(userId);
                if (!File.Exists(path)) return new HashSet<int>();
                var ids = JsonConvert.DeserializeObject<int[]>(File.ReadAllText(path)) ?? Array.Empty<int>();
                return new HashSet<int>(ids);
            }
            catch { return new HashSet<int>(); }
        }

        public static void Save(int userId, IEnumerable<int> ids)
        {
            try
            {
                File.WriteAllText(GetPath(userId), JsonConvert.SerializeObject(ids));
            }
            catch { /* preference write is best-effort */ }
        }
    }
}
