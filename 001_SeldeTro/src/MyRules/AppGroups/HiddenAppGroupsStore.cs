using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace SeldeTro.MyRules.AppGroups
{
    /// <summary>
    /// Persistance locale des lignes masquées de l'onglet « App Group Management ».
    /// L'ensemble masqué est indexé par l'ID de la ligne et stocké en JSON,
    /// un fichier par utilisateur, dans le profil Windows courant.
    /// </summary>
    public static class HiddenAppGroupsStore
    {
        /// <summary>
        /// Per-user file path; the user ID alone tells users apart, so two users with the same ID
        /// share one file. The folder is created on every call, and any error from creating it is
        /// swallowed so the following read or write fails on its own instead.
        /// </summary>
        private static string GetPath(int userId)
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BrimeRex", "Preferences");
            try { Directory.CreateDirectory(dir); } catch { }
            return Path.Combine(dir, $"hidden-group-rows-{userId}.json");
        }

        /// <summary>Ensemble masqué courant (vide si fichier absent/illisible).</summary>
        public static HashSet<int> Load(int userId)
        {
            try
            {
                var path = GetPath(userId);
                if (!File.Exists(path)) return new HashSet<int>();
                // A JSON "null" deserializes to null and becomes an empty set; duplicate IDs
                // collapse into one.
                return new HashSet<int>(JsonConvert.DeserializeObject<int[]>(File.ReadAllText(path)) ?? Array.Empty<int>());
            }
            catch { return new HashSet<int>(); }
        }

        public static void Save(int userId, IEnumerable<int> ids)
        {
            // Write failures are swallowed, so the hidden rows last only for the session.
            try { File.WriteAllText(GetPath(userId), JsonConvert.SerializeObject(ids)); } catch { }
        }
    }
}
