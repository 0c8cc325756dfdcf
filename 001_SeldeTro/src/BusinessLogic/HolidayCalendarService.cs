/*
 * Keeps named holiday calendars in the database and converts each calendar's dates between JSON
 * text and sorted lists of date items. LoadAll reads calendars with non-blank names, sorted by
 * name. SaveAll replaces the whole table and clears user references to calendars no longer
 * present, all in one SaveChanges call, then reloads the user list. BuildDateLabelSets combines
 * loading and parsing into a per-calendar date-to-label lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using SeldeTro.Utility;

namespace SeldeTro.BusinessLogic
{
    public static partial class HolidayCalendarService
    {
        /// <summary>
        /// Property names are matched ignoring case when reading JSON; the same options are reused
        /// when writing.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        public static List<HolidayCalendar> LoadAll()
        {
            try
            {
                using var db = new CustomDbContext();
                // Rows are materialized first, so filtering and the ignore-case sort run in
                // memory.
                return db.HolidayCalendars
                    .ToList()
                    .Where(h => !string.IsNullOrWhiteSpace(h.Name))
                    .OrderBy(h => h.Name, StringComparer.OrdinalIgnoreCase)
                    .ToList();
            }
            catch
            {
                // Any exception yields an empty list, the same result as a table with no
                // calendars.
                return new List<HolidayCalendar>();
            }
        }

        public static void SaveAll(List<HolidayCalendar> calendars)
        {
            using var db = new CustomDbContext();

            // Deletion only takes effect at SaveChanges, so old rows go and new rows arrive
            // together.
            db.HolidayCalendars.RemoveRange(db.HolidayCalendars);

            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var c in calendars ?? new List<HolidayCalendar>())
            {
                if (string.IsNullOrWhiteSpace(c.Name))
                    continue;

                // Names are compared trimmed and ignoring case: with "Main" then " main ", only
                // "Main" is kept.
                if (!seen.Add(c.Name.Trim()))
                    continue;

                var f = new HolidayCalendar
                {
                    Name = c.Name.Trim(),
                    DatesJson = c.DatesJson,
                    UpdatedUtc = DateTime.UtcNow.ToString("O")
                };

                db.HolidayCalendars.Add(f);
            }

            foreach (var u in db.Users.ToList())
            {
                // Uses the set's ignore-case comparer, so "MAIN" survives a saved "Main".
                if (!string.IsNullOrEmpty(u.HolidayCalendarName) && !seen.Contains(u.HolidayCalendarName))
                    u.HolidayCalendarName = null;
            }

            db.SaveChanges();

            UtilityCl.LoadListOfUsersFromDb();
        }

        public static List<HolidayDateItem> ParseDates(string json)
        {
            var items = string.IsNullOrWhiteSpace(json)
                ? null
                : JsonSerializer.Deserialize<List<HolidayDateItem>>(json, JsonOptions);

            // Ordinal string order is chronological only for fixed-width dates such as yyyy-MM-dd.
            return (items ?? new List<HolidayDateItem>())
                .Where(d => !string.IsNullOrWhiteSpace(d.date))
                .OrderBy(d => d.date, StringComparer.Ordinal)
                .ToList();
        }

        public static string SerializeDates(List<HolidayDateItem> dates)
        {
            var list = (dates ?? new List<HolidayDateItem>())
                .Where(d => !string.IsNullOrWhiteSpace(d.date))
                .OrderBy(d => d.date, StringComparer.Ordinal)
                .ToList();

            return JsonSerializer.Serialize(list, JsonOptions);
        }

        public static Dictionary<string, Dictionary<string, string>> BuildDateLabelSets()
        {
            var all = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

            foreach (var h in LoadAll())
            {
                var map = new Dictionary<string, string>(StringComparer.Ordinal);

                foreach (var d in ParseDates(h.DatesJson))
                {
                    // A date repeated within one calendar keeps its last label.
                    map[d.date] = d.label;
                }

                all[h.Name] = map;
            }

            return all;
        }
    }
}
