/*
 * Keeps named rule templates, each with a JSON payload and a UTC update time, in one shared
 * database context held on staticClassApplication. Every read or write runs under that context's
 * lock and clears the change tracker first, and each write clears it again after saving, so no
 * tracked entity is left behind when a call ends. Add works as an insert-or-update keyed by name,
 * while Rename, OverwritePayload and Delete find rows by Id. FindByName is built on GetAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;



namespace SeldeTro.BusinessLogic
{
    public static class RuleTemplateStore
    {
        /// <summary>
        /// Loads all rows into memory, then sorts them by Name with an ordinal case-insensitive
        /// comparison, so the order does not depend on database collation; for example "beta" and
        /// "Alpha" come back as "Alpha", "beta".
        /// </summary>
        public static List<RuleTemplate> GetAll()
        {
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                // Without this clear, entities still tracked from earlier calls would be returned
                // with their old in-memory values instead of the values in the database.
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                return  staticClassApplication.ucCustomDbContextObj.RuleTemplates.ToList().OrderBy(c => c.Name, StringComparer.OrdinalIgnoreCase).ToList();
            }
        }

        /// <summary>The template of that name, compared without case, or null.</summary>
        public static RuleTemplate FindByName(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return null;
            // Only the search name is trimmed. Each lookup reloads and sorts the whole table
            // through GetAll.
            return GetAll().FirstOrDefault(x => string.Equals(x.Name, name.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public static void Add(string name, string payloadJson)
        {
            // A whitespace-only name is rejected, but the payload check below only rejects null or
            // empty, so a whitespace-only payload is accepted.
            if (string.IsNullOrWhiteSpace(name)) return;
            if (string.IsNullOrEmpty(payloadJson)) return;

            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                // The case-insensitive name match runs in memory over every row. When a row
                // matches, it keeps its stored Name and only its payload and timestamp change.
                var row = staticClassApplication.ucCustomDbContextObj.RuleTemplates.ToList().FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                if (row != null)
                {
                    row.PayloadJson = payloadJson;
                    row.UpdatedUtc = DateTime.UtcNow;
                    staticClassApplication.ucCustomDbContextObj.RuleTemplates.Update(row);
                }
                else
                {
                    staticClassApplication.ucCustomDbContextObj.RuleTemplates.Add(
                        new RuleTemplate
                        {
                            Name = name.Trim(),
                            PayloadJson = payloadJson,
                            UpdatedUtc = DateTime.UtcNow
                        });
                }
                // One SaveChanges commits either the update or the insert. The clear afterwards
                // detaches the saved entity.
                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
        }

        /// <summary>
        /// Does nothing for a blank name or an unknown Id. Otherwise it stores the trimmed name and
        /// refreshes UpdatedUtc.
        /// </summary>
        public static void Rename(int id, string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return;

            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                var row = staticClassApplication.ucCustomDbContextObj.RuleTemplates.FirstOrDefault(x => x.Id == id);
                if (row == null)
                {
                    // Clearing on the early return keeps the tracker empty on this path as well as
                    // on the save path.
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                    return;
                }

                row.Name = name.Trim();
                row.UpdatedUtc = DateTime.UtcNow;
                staticClassApplication.ucCustomDbContextObj.RuleTemplates.Update(row);
                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
        }

        /// <summary>変更</summary>
        public static void OverwritePayload(int id, string payloadJson)
        {
            // The payload is written exactly as passed; unlike Add, this method does not check it.
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                var row = staticClassApplication.ucCustomDbContextObj.RuleTemplates.FirstOrDefault(x => x.Id == id);
                if (row == null)
                {
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                    return;
                }

                row.PayloadJson = payloadJson;
                row.UpdatedUtc = DateTime.UtcNow;
                staticClassApplication.ucCustomDbContextObj.RuleTemplates.Update(row);
                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
        }

        /// <summary>削除</summary>
        public static void Delete(int id)
        {
            // An unknown Id returns without change. Otherwise Remove marks the row as deleted, and
            // SaveChanges issues the delete.
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                var row = staticClassApplication.ucCustomDbContextObj.RuleTemplates.FirstOrDefault(x => x.Id == id);
                if (row == null)
                {
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                    return;
                }

                staticClassApplication.ucCustomDbContextObj.RuleTemplates.Remove(row);
                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }
        }
    }
}
