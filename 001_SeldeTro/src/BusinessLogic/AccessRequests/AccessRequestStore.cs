/*
 * Keeps each user's access requests as one JSON list in a single current-user registry key, with
 * one value per user. Save writes a user's whole list, Load reads it back, and UserIds recovers
 * which users have a value from the value names. Every method hides registry and JSON errors and
 * returns an empty or partial result instead.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using SeldeTro.BusinessLogic.AccessRequests;

namespace SeldeTro.BusinessLogic.AccessRequests
{
    public static class AccessRequestStore
    {
        private static string RegPath = @"Software\BrimeRex\AccessRequests";
        /// <summary>
        /// A value name is Prefix followed by the decimal user id, so user 42 is stored as "U42";
        /// UserIds parses that back to 42.
        /// </summary>
        private static string Prefix = "U";

        private static string FirstNoticeValue;
        /// <summary>
        /// Each method holds Gate only for its own registry access, so a Load followed by a Save is
        /// not one locked step.
        /// </summary>
        private static readonly object Gate = new();

        /// <summary>The requests kept for one user (newest last); an unreadable value reads as none.</summary>
        public static List<AccessRequestRecord> Load(int userId)
        {
            lock (Gate)
            {
                try
                {
                    using RegistryKey key = Registry.CurrentUser.OpenSubKey(RegPath);
                    // OpenSubKey gives null until the first Save creates the key, and key?. makes
                    // that read as no requests.
                    string json = key?.GetValue(Prefix + userId) as string;
                    return string.IsNullOrEmpty(json)
                        ? new List<AccessRequestRecord>()
                        : JsonConvert.DeserializeObject<List<AccessRequestRecord>>(json) ?? new List<AccessRequestRecord>();
                }
                catch
                {
                    return new List<AccessRequestRecord>();
                }
            }
        }

        /// <summary>
        /// CreateSubKey makes the key on first use, a null list is written as an empty JSON array,
        /// and any failure is swallowed without notice.
        /// </summary>
        public static void Save(int userId, List<AccessRequestRecord> records)
        {
            lock (Gate)
            {
                try
                {
                    using RegistryKey key = Registry.CurrentUser.CreateSubKey(RegPath);
                    key.SetValue(Prefix + userId, JsonConvert.SerializeObject(records ?? new List<AccessRequestRecord>()));
                }
                catch
                {
                }
            }
        }

        /// <summary>The ids of every user that has requests stored.</summary>
        public static List<int> UserIds()
        {
            lock (Gate)
            {
                var ids = new List<int>();
                try
                {
                    using RegistryKey key = Registry.CurrentUser.OpenSubKey(RegPath);
                    // Names like "Ux", which fail to parse after the prefix, are skipped; an
                    // exception partway returns the ids found so far.
                    foreach (string name in key?.GetValueNames() ?? Array.Empty<string>())
                        if (name.StartsWith(Prefix, StringComparison.Ordinal) && int.TryParse(name.Substring(Prefix.Length), out int id))
                            ids.Add(id);
                }
                catch
                {
                }
                return ids;
            }
        }
    }
}
