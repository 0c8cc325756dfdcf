/*
 * Stores and reads the viewer-to-subject grants and each user's own-activity flag through one
 * shared database context held by staticClassApplication. Every database access takes
 * ucCustomDbContextObjLock, and several paths clear the change tracker so that later reads and
 * saves on the shared context start without leftover tracked entities. Readers fall back to empty
 * sets, empty lists or false when the database throws, so callers cannot tell a failure from
 * having no data. Self-view checks consult the cached user list first and the database only when
 * the user is not cached, while the setter writes the database and then mirrors the value into the
 * cache and the signed-in user.
 */
namespace SeldeTro.BusinessLogic
{
    #region Directives
    using Microsoft.EntityFrameworkCore;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    #endregion Directives

    /// <summary>
    /// Persists which subjects each viewer is granted to see, and the per-user
    /// permission to view one's own activity.
    /// </summary>
    public static partial class ViewGrantStore
    {
        #region Public Methods

        /// <summary>
        /// Loads every stored grant, grouped by viewer sync id.
        /// </summary>
        public static Dictionary<string, HashSet<string>> GetAll()
        {
            // Ordinal keys mean sync ids differing only by case, such as "ab" and "AB", are kept
            // as separate viewers.
            Dictionary<string, HashSet<string>> grantsByViewer = new Dictionary<string, HashSet<string>>(StringComparer.Ordinal);
            try
            {
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    // Clearing first detaches entities left by earlier calls, so the loaded rows
                    // carry database values rather than previously tracked copies.
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                    foreach (UserViewGrant grant in staticClassApplication.ucCustomDbContextObj.UserViewGrants.ToList())
                    {
                        // Rows missing either id are skipped, so no viewer maps to an empty key
                        // and no set holds an empty subject.
                        if (string.IsNullOrEmpty(grant.ViewerSyncId) || string.IsNullOrEmpty(grant.SubjectSyncId))
                        {
                            continue;
                        }

                        if (!grantsByViewer.TryGetValue(grant.ViewerSyncId, out HashSet<string>? subjects))
                        {
                            subjects = new HashSet<string>(StringComparer.Ordinal);
                            grantsByViewer[grant.ViewerSyncId] = subjects;
                        }

                        // Duplicate rows for the same pair collapse here because the set ignores
                        // repeated subjects.
                        subjects.Add(grant.SubjectSyncId);
                    }
                }
            }
            catch (Exception)
            {
            }

            // On an exception the dictionary holds whatever was grouped before the failure,
            // possibly nothing.
            return grantsByViewer;
        }

        /// <summary>
        /// Returns whether any grant is stored.
        /// </summary>
        public static bool HasAnyGrants()
        {
            bool hasAny;
            try
            {
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                    // A query failure reports false, the same answer as an empty table.
                    hasAny = staticClassApplication.ucCustomDbContextObj.UserViewGrants.Any();
                }
            }
            catch (Exception)
            {
                hasAny = false;
            }

            return hasAny;
        }

        /// <summary>
        /// Returns the subject sync ids the given viewer is granted to see.
        /// </summary>
        public static List<string> GetSubjectsFor(string viewerSyncId)
        {
            List<string> subjects = new List<string>();
            // A null or empty viewer id returns an empty list without touching the database.
            if (string.IsNullOrEmpty(viewerSyncId))
            {
                return subjects;
            }

            try
            {
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    // Subjects come back in the order the database returns them, and duplicate
                    // rows stored for the viewer would appear more than once.
                    subjects = staticClassApplication.ucCustomDbContextObj.UserViewGrants
                        .Where(grant => grant.ViewerSyncId == viewerSyncId)
                        .Select(grant => grant.SubjectSyncId)
                        .ToList();
                }
            }
            catch (Exception)
            {
            }

            // If the query throws, the empty list created above is returned.
            return subjects;
        }

        /// <summary>
        /// Replaces the subjects the given viewer is granted to see.
        /// </summary>
        public static void SetSubjectsFor(string viewerSyncId, IEnumerable<string>? subjectSyncIds)
        {
            if (string.IsNullOrEmpty(viewerSyncId))
            {
                return;
            }

            // Input is normalized before the lock: null becomes no subjects, empty entries are
            // dropped, and repeats are removed ordinally, so ["a", "", "a", "b"] becomes ["a",
            // "b"]. An empty result still runs the replacement below and so deletes all of the
            // viewer's grants.
            List<string> subjects = (subjectSyncIds ?? Enumerable.Empty<string>())
                .Where(subject => !string.IsNullOrEmpty(subject))
                .Distinct(StringComparer.Ordinal)
                .ToList();

            try
            {
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    List<UserViewGrant> existing = staticClassApplication.ucCustomDbContextObj.UserViewGrants
                        .Where(grant => grant.ViewerSyncId == viewerSyncId)
                        .ToList();
                    // Old rows are only marked for deletion here; the removals and the new rows
                    // below reach the database together in the single SaveChanges call.
                    staticClassApplication.ucCustomDbContextObj.UserViewGrants.RemoveRange(existing);

                    foreach (string subject in subjects)
                    {
                        // Each new row takes its own UtcNow reading, so timestamps within one call
                        // can differ slightly.
                        staticClassApplication.ucCustomDbContextObj.UserViewGrants.Add(new UserViewGrant { ViewerSyncId = viewerSyncId, SubjectSyncId = subject, UpdatedUtc = DateTime.UtcNow });
                    }

                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                    // Clearing after the save leaves the shared context empty for the next caller.
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }
            }
            catch (Exception)
            {
                // The staged removals and additions are dropped so a later SaveChanges on the
                // shared context does not commit them; a missing or closed context is ignored.
                try
                {
                    lock (staticClassApplication.ucCustomDbContextObjLock)
                    {
                        staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Sets whether the user with the given sync id may view their own activity,
        /// in the database, the cached user list and the signed-in user.
        /// </summary>
        /// <summary>Whether the person may see their own activity; unknown people may not.</summary>
        public static bool SelfViewAllowed(string syncId)
        {
            // When the user is in the cached list, its flag is returned without reading the
            // database.
            if (string.IsNullOrEmpty(syncId)) return false;
            User? cached = staticClassApplication.liUsers?.FirstOrDefault(user => string.Equals(user.SyncId, syncId, StringComparison.Ordinal));
            if (cached != null) return cached.CanViewOwnActivity;
            try
            {
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    // AsNoTracking keeps the lookup from adding a User to the shared context; a
                    // user not found yields false.
                    return staticClassApplication.ucCustomDbContextObj.Users.AsNoTracking().FirstOrDefault(user => user.SyncId == syncId)?.CanViewOwnActivity ?? false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same cache-then-database lookup as SelfViewAllowed, keyed by numeric id; there is no
        /// empty check because an int always has a value, and an unknown id yields false.
        /// </summary>
        public static bool SelfViewAllowedByUserId(int userId)
        {
            User? cached = staticClassApplication.liUsers?.FirstOrDefault(user => user.Id == userId);
            if (cached != null) return cached.CanViewOwnActivity;
            try
            {
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    return staticClassApplication.ucCustomDbContextObj.Users.AsNoTracking().FirstOrDefault(user => user.Id == userId)?.CanViewOwnActivity ?? false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void SetSelfViewAllowed(string syncId, bool canViewOwnActivity)
        {
            if (string.IsNullOrEmpty(syncId))
            {
                return;
            }

            try
            {
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    // A tracked lookup is used here because the entity is modified and saved
                    // below.
                    User? storedUser = staticClassApplication.ucCustomDbContextObj.Users.FirstOrDefault(user => user.SyncId == syncId);
                    if (storedUser != null)
                    {
                        storedUser.CanViewOwnActivity = canViewOwnActivity;
                        // Update marks the whole entity as modified, so every column is written,
                        // not only the flag.
                        staticClassApplication.ucCustomDbContextObj.Users.Update(storedUser);
                        staticClassApplication.ucCustomDbContextObj.SaveChanges();
                        staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                    }
                    else
                    {
                        // Clearing on the not-found path too leaves the context empty either way.
                        staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                    }
                }

                // The cache and signed-in user are updated even when no database row matched, but
                // an exception from the database step skips both.
                User? cachedUser = staticClassApplication.liUsers?.FirstOrDefault(user => string.Equals(user.SyncId, syncId, StringComparison.Ordinal));
                if (cachedUser != null)
                {
                    cachedUser.CanViewOwnActivity = canViewOwnActivity;
                }

                User? currentUser = staticClassApplication.CurrentLoggedInUser;
                if (currentUser != null && string.Equals(currentUser.SyncId, syncId, StringComparison.Ordinal))
                {
                    currentUser.CanViewOwnActivity = canViewOwnActivity;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Public Methods
    }
}
