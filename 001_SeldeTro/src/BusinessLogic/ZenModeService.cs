/*
 * Holds the Zen Mode state (the allowed exe name and URL, the UTC start and end, the duration and
 * the allowed item list) and saves its history through the shared database context. Activate fills
 * that state, saves the item list as one of the user's recent sets and then opens a session row.
 * Deactivate closes that row and then clears the state. Recent sets are matched by content, so the
 * same items in another order count as one set, and each user keeps at most MaxRecentSets of them.
 * Every database step takes the shared context lock and clears the change tracker before and after
 * its work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Timer = System.Windows.Forms.Timer;
using SeldeTro;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro.BusinessLogic
{
    public static partial class ZenModeService
    {
        // Two saved sets are equal when they hold the same items, in any order.
        private static bool SetsEqual(string leftJson, string rightJson)
        {
            // Each item becomes a lowercase key "exe|domain|fullbrowser", so order, letter case
            // and repeated items are ignored: a list [A, B] equals [B, A, A].
            try
            {
                static HashSet<string> Keys(string json) => new HashSet<string>(
                    (JsonConvert.DeserializeObject<List<ZenAllowedItem>>(json ?? "") ?? new List<ZenAllowedItem>())
                        .Select(i => $"{i.ExeName}|{i.Domain}|{i.IsFullBrowser}".ToLowerInvariant()));
                return Keys(leftJson).SetEquals(Keys(rightJson));
            }
            catch
            {
                // If either side fails to parse, the sets count as equal only when the JSON texts
                // match exactly.
                return string.Equals(leftJson, rightJson, StringComparison.Ordinal);
            }
        }

        /// <summary>
        /// Guards _allowedItems and the reset in Deactivate; Activate sets the other properties
        /// outside this lock.
        /// </summary>
        private static readonly object _lock = new object();
        public static bool IsActive { get; private set; }
        public static string AllowedExeName { get; private set; } = "";
        public static string AllowedUrl { get; private set; } = "";
        public static DateTime StartTimeUtc { get; private set; }
        public static DateTime EndTimeUtc { get; private set; }
        public static int DurationMinutes { get; private set; }
        /// <summary>
        /// Key of the open ZenModeSessions row; 0 means no session is open, and SaveSessionEnd then
        /// does nothing.
        /// </summary>
        private static int _currentSessionId = 0;
        private static List<ZenAllowedItem> _allowedItems = new();
        /// <summary>
        /// Both the trim in SaveRecentSet and the count returned by GetRecentSets use this cap.
        /// </summary>
        private const int MaxRecentSets = 10;
        private static readonly HashSet<string> _firedMilestones = new();
        private static int _distractionCount = 0;

        public static event Action? OnCloseZenModeRequested;

        /// <summary>
        /// Ultimele X seturi distincte dupa itemsJson.
        /// Daca exista deja → UPDATE name + dtTimestamp.
        /// Daca e nou → INSERT. Pastreaza max X per user.
        /// </summary>
        private static void SaveRecentSet(List<ZenAllowedItem> items, string name)
        {
            // An empty list or a user id of 0 or less saves nothing.
            if (items == null || items.Count == 0) return;
            var userId = staticClassApplication.currentActiveUserId;
            if (userId <= 0) return;
            try
            {
                var itemsJson = JsonConvert.SerializeObject(items);
                // A blank name is stored as null, and on an existing match it keeps the old name.
                var setName = string.IsNullOrWhiteSpace(name) ? null : name.Trim();

                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    var db = staticClassApplication.ucCustomDbContextObj;
                    // Clearing first keeps entities tracked by earlier work on the shared context
                    // from clashing with this query and update.
                    db.ChangeTracker.Clear();
                    // Loaded newest first, so the first content match found is the most recent
                    // equal set.
                    var existing = db.ZenModeRecentSets.Where((r) => r.UserId == userId).OrderByDescending((r) => r.DtTimestamp).ToList();

                    // Compara continutul seturilor (nu ==).
                    var match = existing.FirstOrDefault((r) => SetsEqual(r.ItemsJson, itemsJson));
                    // An equal set gets no new row; its timestamp is refreshed, which moves it to
                    // the top of the list.
                    if (match != null)
                    {
                        match.DtTimestamp = DateTime.Now;
                        if (setName != null) match.Name = setName;
                        db.ZenModeRecentSets.Update(match);
                    }
                    else
                    {
                        db.ZenModeRecentSets.Add(new ZenModeRecentSet
                        {
                            UserId       = userId,
                            ItemsJson    = itemsJson,
                            Name         = setName,
                            DtTimestamp  = DateTime.Now
                        });
                    }
                    // Saved before trimming, so a newly added row counts toward the cap.
                    db.SaveChanges();
                    // Newest first with Skip(MaxRecentSets), so 11 rows leave only the oldest one
                    // to delete.
                    var toDelete = db.ZenModeRecentSets.Where((r) => r.UserId == userId).OrderByDescending((r) => r.DtTimestamp).Skip(MaxRecentSets).ToList();
                    if (toDelete.Count > 0) { db.ZenModeRecentSets.RemoveRange(toDelete); db.SaveChanges(); }
                    // Leaves no entities tracked on the shared context for the next caller.
                    db.ChangeTracker.Clear();
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Overwrites items, name and timestamp by row id alone; a blank name clears the stored
        /// name, and an unknown id changes nothing.
        /// </summary>
        public static void UpdateRecentSet(int id, List<ZenAllowedItem> items, string name)
        {
            if (id <= 0) return;
            if (items == null || items.Count == 0) return;
            try
            {
                var itemsJson = JsonConvert.SerializeObject(items);
                var setName = string.IsNullOrWhiteSpace(name) ? null : name.Trim();

                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    var db = staticClassApplication.ucCustomDbContextObj;
                    db.ChangeTracker.Clear();
                    var set = db.ZenModeRecentSets.Find(id);
                    if (set != null)
                    {
                        set.ItemsJson   = itemsJson;
                        set.Name        = setName;
                        set.DtTimestamp = DateTime.Now;
                        db.ZenModeRecentSets.Update(set);
                        db.SaveChanges();
                    }
                    db.ChangeTracker.Clear();
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Removes the row with this id if it exists; an id of 0 or less returns at once.
        /// </summary>
        public static void DeleteRecentSet(int id)
        {
            if (id <= 0) return;
            try
            {
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    var db = staticClassApplication.ucCustomDbContextObj;
                    db.ChangeTracker.Clear();
                    var set = db.ZenModeRecentSets.Find(id);
                    if (set != null)
                    {
                        db.ZenModeRecentSets.Remove(set);
                        db.SaveChanges();
                    }
                    db.ChangeTracker.Clear();
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Liste de ZenModeRecentSet pentru afisare in tab-ul Zen Mode.
        /// </summary>
        public static List<ZenModeRecentSet> GetRecentSets(int userId)
        {
            if (userId <= 0) return new List<ZenModeRecentSet>();
            try
            {
                List<ZenModeRecentSet> sets;
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    var db = staticClassApplication.ucCustomDbContextObj;
                    // At most MaxRecentSets rows, newest first; any exception returns an empty
                    // list.
                    sets = db.ZenModeRecentSets
                        .Where((r) => r.UserId == userId).OrderByDescending((r) => r.DtTimestamp).Take(MaxRecentSets).ToList();
                    db.ChangeTracker.Clear();
                }
                return sets;
            }
            catch (Exception ex) { return new List<ZenModeRecentSet>(); }
        }

        // ══ Sesiune ══

        /// <summary>
        /// Inchide sesiunea curenta a userului.
        /// completed = true  → sesiune indeplinita
        /// completed = false → sesiune intrerupta
        /// </summary>
        public static void SaveSessionEnd(bool completed)
        {
            try
            {
                // With no open session the database is not touched.
                if (_currentSessionId <= 0) return;
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    var db = staticClassApplication.ucCustomDbContextObj;
                    db.ChangeTracker.Clear();
                    var session = db.ZenModeSessions.Find(_currentSessionId);
                    if (session != null)
                    {
                        session.EndTime   = DateTime.Now;
                        session.Completed = completed;
                        db.ZenModeSessions.Update(session);
                        db.SaveChanges();
                    }
                    db.ChangeTracker.Clear();
                }
                // Reset only after a clean save; if an exception is thrown, the id is kept.
                _currentSessionId = 0;
            }
            catch { }
        }

        public static void SaveSessionStart()
        {
            // EndTime is first set to the planned end in local time; SaveSessionEnd later
            // overwrites it with the actual end. It reads DurationMinutes and the allowed items,
            // so Activate must set them first.
            var newSession = new ZenModeSession
            {
                UserId        = staticClassApplication.currentActiveUserId,
                StartTime     = DateTime.Now,
                EndTime       = DateTime.Now.AddMinutes(DurationMinutes),
                DurationMinutes = DurationMinutes,
                AllowedApp    = GetAllowedDisplayName(),
                Completed     = false
            };
            try
            {
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    var db = staticClassApplication.ucCustomDbContextObj;
                    db.ChangeTracker.Clear();
                    db.ZenModeSessions.Add(newSession);
                    db.SaveChanges();
                    // Read only after SaveChanges, so the stored key of the saved row is kept.
                    _currentSessionId = newSession.Id;
                    db.ChangeTracker.Clear();
                }
            }
            catch { }
        }

        // ══ Stare activare ══

        public static bool IsAdminBlocked() =>
            staticClassApplication.CurrentLoggedInUser?.IsKid == true;

        /// <summary>
        /// Order matters: the state is filled first, then the recent set is saved, then IsActive is
        /// set, and SaveSessionStart runs last because it reads DurationMinutes and the display
        /// name.
        /// </summary>
        public static void Activate(string exeName, string url, int minutesDuration, List<ZenAllowedItem> items = null)
        {
            AllowedExeName = exeName;
            AllowedUrl     = url;
            StartTimeUtc   = DateTime.UtcNow;
            EndTimeUtc     = DateTime.UtcNow.AddMinutes(minutesDuration);
            DurationMinutes = minutesDuration;
            // Copies the caller's list, so later changes to it do not alter the active set; null
            // gives an empty list.
            lock (_lock) { _allowedItems = items != null ? new List<ZenAllowedItem>(items) : new(); }
            if (items?.Count > 0)
                SaveRecentSet(items, AllowedExeName);
            IsActive = true;
            SaveSessionStart();
        }

        public static void Deactivate(bool completed = false)
        {
            // Runs before the reset while _currentSessionId still points at the open row.
            SaveSessionEnd(completed);
            lock (_lock)
            {
                IsActive        = false;
                AllowedExeName  = "";
                AllowedUrl      = "";
                // Once IsActive is false, GetRemainingSecondsInternal returns 0 whatever these
                // hold.
                StartTimeUtc    = DateTime.MinValue;
                EndTimeUtc      = DateTime.MinValue;
                _allowedItems.Clear();
                _firedMilestones.Clear();
                _distractionCount = 0;
            }
        }

        /// <summary>
        /// Verifica daca domeniul coincide cu cel al aplicatiei permise.
        /// </summary>
        public static bool IsOwnProcess(string exeName)
        {
            // Both names go through ExtractDomain, so "Notepad.exe" becomes host "notepad.exe" and
            // matches "notepad.exe"; if the allowed name yields no host, nothing matches.
            var allowedDomain = ExtractDomain(AllowedExeName);
            if (string.IsNullOrEmpty(allowedDomain)) return false;
            return string.Equals(ExtractDomain(exeName), allowedDomain, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Extrage domeniul (host-ul) unui URL.
        /// </summary>
        private static string ExtractDomain(string url)
        {
            if (string.IsNullOrEmpty(url)) return "";
            try
            {
                // A value with no scheme is prefixed so that Uri can read its host.
                if (!url.Contains("://")) url = "https://" + url;
                return new Uri(url).Host.ToLower();
            }
            catch
            {
                // Text that Uri cannot parse gives an empty host.
                return "";
            }
        }

        // ══ Helpers ══

        internal static string GetAllowedDisplayName()
        {
            lock (_lock)
            {
                // The item display names, joined with " + ", take priority; otherwise the URL's
                // host is used, and failing that the exe name.
                if (_allowedItems.Count > 0)
                    return string.Join(" + ", _allowedItems.Select((item) => item.DisplayName));
            }
            // Read outside the lock; only _allowedItems is read under it here.
            var url = AllowedUrl;
            if (!string.IsNullOrEmpty(url)) return ExtractDomain(url);
            return AllowedExeName;
        }

        private static int GetRemainingSecondsInternal()
        {
            lock (_lock)
            {
                if (!IsActive) return 0;
                // The cast truncates, so 90.7 seconds left gives 90; a past end time gives a
                // negative value, which is returned as 0.
                var remaining = (int)(EndTimeUtc - DateTime.UtcNow).TotalSeconds;
                return remaining > 0 ? remaining : 0;
            }
        }

        /// <summary>
        /// A JSON null gives an empty list; malformed JSON is not caught here.
        /// </summary>
        internal static List<ZenAllowedItem> DeserializeItems(string ItemsJson)
            => JsonConvert.DeserializeObject<List<ZenAllowedItem>>(ItemsJson) ?? new List<ZenAllowedItem>();
    }
}
