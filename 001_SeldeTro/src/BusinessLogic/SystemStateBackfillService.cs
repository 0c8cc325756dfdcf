/*
 * Reads Windows event-log channels for the last 30 days, turns the startup, shutdown, crash,
 * session and logon records it finds into SystemStateEvent rows, and saves the ones not already
 * stored. RunOnceAsync guards a static flag so that only its first call in a process does any
 * work. Four readers fill one shared list in a fixed order, and the Kernel-Power reader inspects
 * what the System-log reader already added. Every row is tagged with the current user's Id and
 * Environment.MachineName. The rows are sorted by time, checked against stored rows on four
 * fields, and written to the shared database context while holding its lock.
 */
using Microsoft.EntityFrameworkCore;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Threading.Tasks;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// One-shot background service that runs ONCE per application launch.
    /// Reads Windows Event Log for the last 30 days and inserts the shutdown/startup
    /// and session events found there into the local database.
    /// Tags all seeded events with the UserId and MachineName of the logged-in user.
    /// </summary>
    public static class SystemStateBackfillService
    {
        /// <summary>
        /// Makes the check-and-set of _hasRunThisSession atomic, so two calls arriving together
        /// can't both start a backfill.
        /// </summary>
        private static readonly object _syncLock = new object();
        /// <summary>
        /// Set before any reading starts and never reset, so a run that finds nothing or fails to
        /// save is not retried until the process restarts.
        /// </summary>
        private static bool _hasRunThisSession = false;

        /// <summary>
        /// Returns the number of rows inserted. It returns 0 when a run already happened, when no
        /// event was found, when every event was already stored, or when saving threw.
        /// </summary>
        public static async Task<int> RunOnceAsync()
        {
            lock (_syncLock)
            {
                if (_hasRunThisSession) return 0;
                _hasRunThisSession = true;
            }

            // The slow event-log reads and the database work run on a thread-pool thread, so the
            // awaiting caller is not blocked while they run.
            return await Task.Run(() =>
            {
                // The window starts 30 days before the task runs. It bounds the records each
                // reader keeps and the stored rows loaded for the duplicate check.
                DateTime historyStart = DateTime.Now.AddDays(-30);

                var allNewEvents = new List<SystemStateEvent>();

                // Each reader catches and logs its own errors. A missing or unreadable channel
                // adds nothing, and the remaining readers still run.
                // Where the platform has no event-log reader (Mono lacks System.Diagnostics.Eventing.Reader),
                // the readers can't load and add nothing, as an unreadable channel does.
                try
                {
                    // Order matters. TryReadKernelPower skips crashes already in the list, so it
                    // must run after TryReadSystemLog, or one crash could be added twice.
                    TryReadSystemLog(allNewEvents, historyStart);
                    TryReadKernelPower(allNewEvents, historyStart);
                    TryReadTerminalServices(allNewEvents, historyStart);
                    TryReadWinlogon(allNewEvents, historyStart);
                }
                catch (TypeLoadException) { }

                // Skips the database trip entirely when the readers found nothing.
                if (allNewEvents.Count == 0) return 0;

                // Sorting puts rows from different channels into one chronological sequence before
                // they are added.
                var orderedEvents = allNewEvents.OrderBy(e => e.Timestamp).ToList();
                int inserted = 0;

                try
                {
                    // This is the same lock that WasKernelPowerMissingInDb takes, so reads and
                    // writes on the shared context don't interleave with other users of it.
                    lock (staticClassApplication.ucCustomDbContextObjLock)
                    {
                        try
                        {
                            // Loads only the four fields used for matching, and only rows inside
                            // the window, instead of whole entities.
                            var existing = staticClassApplication.ucCustomDbContextObj.SystemStateEvents
                                .Where(e => e.Timestamp >= historyStart)
                                .Select(e => new { e.Timestamp, e.EventType, e.Source, e.MachineName })
                                .ToList();
                            // An event is dropped when a stored row has the same Timestamp,
                            // EventType, Source and MachineName. It is compared only with stored
                            // rows, not with the other new events. So a second run in a later
                            // process inserts only events that appeared since the first run.
                            orderedEvents = orderedEvents.Where(n => !existing.Any(x =>
                                x.Timestamp == n.Timestamp && x.EventType == n.EventType
                                && x.Source == n.Source && x.MachineName == n.MachineName)).ToList();
                            staticClassApplication.ucCustomDbContextObj.SystemStateEvents.AddRange(orderedEvents);
                            staticClassApplication.ucCustomDbContextObj.SaveChanges();
                        }
                        finally
                        {
                            // Clearing in finally detaches the added entities even when
                            // SaveChanges throws. Otherwise they would stay tracked and be written
                            // by the next SaveChanges on this shared context.
                            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                        }
                    }
                    // This line is reached only after SaveChanges succeeded. On an exception,
                    // inserted stays 0.
                    inserted = orderedEvents.Count;
                }
                catch (Exception ex) { staticClassApplication.logger.Error(ex.Message); }

                return inserted;
            });
        }

        // ─────────────────────────────────────────────
        // READER 1: System Event Log
        // ─────────────────────────────────────────────
        private static void TryReadSystemLog(List<SystemStateEvent> results, DateTime historyStart)
        {
            try
            {
                // Fetches the six System-log IDs, oldest first. The 30-day cut is applied per
                // record in code, not in the query, so the whole channel is scanned.
                var query = new EventLogQuery("System", PathType.LogName,
                    $"*[System[EventID=6005 or EventID=6006 or EventID=6008 " +
                    $"or EventID=41 or EventID=109 or EventID=1074]]")
                { ReverseDirection = false };

                using var reader = new EventLogReader(query);
                EventRecord record;

                // ReadEvent returns null at the end of the channel. Each record is disposed in
                // finally whether it is kept or not.
                while ((record = reader.ReadEvent()) != null)
                {
                    try
                    {
                        // Records with no creation time, or older than the window, are skipped.
                        if (record.TimeCreated == null || record.TimeCreated.Value < historyStart) continue;

                        string type = null, eventSource = null;
                        int eventId = record.Id;

                        // 6005 maps to STARTUP. 6006 maps to SHUTDOWN with a null Source. 6008, 41
                        // and 109 map to SHUTDOWN with Source "UNEXPECTED SHUTDOWN". 1074 maps to
                        // SHUTDOWN with its description as Source. Any other ID leaves type null
                        // and is dropped.
                        switch (eventId)
                        {
                            case 6005: type = "STARTUP"; break;
                            case 6006: type = "SHUTDOWN"; break;

                            case 6008:
                                eventSource = "UNEXPECTED SHUTDOWN";
                                type = "SHUTDOWN";
                                break;

                            // Event 41: Kernel-Power "System rebooted without cleanly shutting down"
                            case 41:
                                eventSource = "UNEXPECTED SHUTDOWN";
                                type = "SHUTDOWN";
                                // When a Kernel-Power match is found, that record replaces this
                                // one: it uses the Kernel-Power timestamp and adds Details. The
                                // continue then skips adding the System-log record. Without a
                                // match, the System-log record is added with its own timestamp.
                                bool kpMatched = false;
                                // Check Kernel-Power log directly — it's in a separate log channel
                                if (WasKernelPowerMissingInDb(record.TimeCreated.Value, historyStart))
                                {
                                    try
                                    {
                                        // The Kernel-Power channel is searched only when no stored
                                        // row of any type lies within 90 seconds of this record.
                                        // Stored crashes are therefore not looked up again.
                                        var kpQuery = new EventLogQuery("Microsoft-Windows-Kernel-Power/Operational",
                                            PathType.LogName, "*[System[EventID=41]]")
                                        { ReverseDirection = false };
                                        using var kpReader = new EventLogReader(kpQuery);
                                        EventRecord kpRecord;
                                        while ((kpRecord = kpReader.ReadEvent()) != null)
                                        {
                                            try
                                            {
                                                if (kpRecord.TimeCreated == null) continue;
                                                var kpTime = kpRecord.TimeCreated.Value;
                                                // Match within 90 seconds of the System log record
                                                if (!kpMatched && Math.Abs((record.TimeCreated.Value - kpTime).TotalSeconds) < 90)
                                                {
                                                    // Only the first record within 90 seconds is taken.
                                                    // For example, a System 41 at 10:00:00 matches a
                                                    // Kernel-Power 41 at 10:00:45 (45 s apart) but not
                                                    // one at 10:01:40 (100 s). The loop still reads the
                                                    // rest of the channel without adding anything more.
                                                    kpMatched = true;
                                                    results.Add(new SystemStateEvent
                                                    {
                                                        Timestamp = kpTime,
                                                        EventType = "SHUTDOWN",
                                                        Source = "UNEXPECTED SHUTDOWN",
                                                        UserId = staticClassApplication.CurrentLoggedInUser?.Id,
                                                        MachineName = Environment.MachineName,
                                                        Details = "System rebooted without cleanly shutting down"
                                                    });
                                                }
                                            }
                                            catch (Exception ex) { staticClassApplication.logger.Error(ex.Message); }
                                            finally { kpRecord?.Dispose(); }
                                        }
                                    }
                                    catch (Exception ex) { staticClassApplication.logger.Error(ex.Message); }
                                }
                                // Inside the switch, continue moves to the next System-log record.
                                // The finally block still disposes the current one.
                                if (kpMatched) continue;
                                break;

                            case 109:
                                eventSource = "UNEXPECTED SHUTDOWN";
                                type = "SHUTDOWN";
                                break;

                            case 1074:
                                type = "SHUTDOWN";
                                try
                                {
                                    // The formatted description, cut to its first 2000 characters,
                                    // becomes Source. If formatting throws, the error is logged,
                                    // eventSource stays null, and the record is still added as a
                                    // plain SHUTDOWN.
                                    string details = record.FormatDescription();
                                    eventSource = string.IsNullOrEmpty(details) ? null :
                                        details.Length > 2000 ? details[..2000] : details;
                                    // Shutdowns whose description matches the noise words are
                                    // dropped here and never reach results.
                                    if (ShouldSkip(eventSource, record.TimeCreated.Value, historyStart)) continue;
                                }
                                catch (Exception ex) { staticClassApplication.logger.Error(ex.Message); }
                                break;
                        }

                        // Besides unmapped IDs, this catches only the case where nothing set type.
                        // Every listed case sets it before it can break.
                        if (type == null) continue;

                        // Source is null for 6005 and 6006. The duplicate check at save time
                        // compares it like any other field.
                        results.Add(new SystemStateEvent
                        {
                            Timestamp = record.TimeCreated.Value,
                            EventType = type,
                            Source = eventSource,
                            UserId = staticClassApplication.CurrentLoggedInUser?.Id,
                            MachineName = Environment.MachineName
                        });
                    }
                    catch (Exception ex) { staticClassApplication.logger.Error(ex.Message); }
                    finally { record?.Dispose(); }
                }
            }
            catch (Exception ex) { staticClassApplication.logger.Error(ex.Message); }
        }

        // ─────────────────────────────────────────────
        // READER 2: Microsoft-Windows-Kernel-Power/Operational
        // Event 41 = Unclean power loss (crash/hard power off)
        // ─────────────────────────────────────────────
        private static void TryReadKernelPower(List<SystemStateEvent> results, DateTime historyStart)
        {
            try
            {
                // Reads the same channel and ID that case 41 in TryReadSystemLog searches. Here
                // every record in the window is a candidate, whether or not a System-log record
                // exists for it.
                var query = new EventLogQuery("Microsoft-Windows-Kernel-Power/Operational",
                    PathType.LogName,
                    "*[System[EventID=41]]")
                { ReverseDirection = false };

                using var reader = new EventLogReader(query);
                EventRecord record;

                while ((record = reader.ReadEvent()) != null)
                {
                    try
                    {
                        // A Kernel-Power 41 inside the window is added here unless an unexpected
                        // shutdown within 90 seconds was already added. Both use the same type and source.
                        if (record.TimeCreated == null || record.TimeCreated.Value < historyStart) continue;
                        // Checks only the list built in this run. Rows already stored are filtered
                        // later by the exact four-field match in RunOnceAsync.
                        if (results.Any(r => r.Source == "UNEXPECTED SHUTDOWN"
                            && Math.Abs((r.Timestamp - record.TimeCreated.Value).TotalSeconds) < 90)) continue;
                        
                        // Unlike the record added in case 41, this one has no Details text.
                        results.Add(new SystemStateEvent
                        {
                            Timestamp = record.TimeCreated.Value,
                            EventType = "SHUTDOWN",
                            Source = "UNEXPECTED SHUTDOWN",
                            UserId = staticClassApplication.CurrentLoggedInUser?.Id,
                            MachineName = Environment.MachineName
                        });
                    }
                    catch (Exception ex) { staticClassApplication.logger.Error(ex.Message); }
                    finally { record?.Dispose(); }
                }
            }
            catch (Exception ex) { staticClassApplication.logger.Error(ex.Message); }
        }

        // ─────────────────────────────────────────────
        // READER 3: Microsoft-Windows-TerminalServices-LocalSessionManager/Operational
        // Event 40 = Session disconnected (maps to SessionLock)
        // ─────────────────────────────────────────────
        private static void TryReadTerminalServices(List<SystemStateEvent> results, DateTime historyStart)
        {
            try
            {
                // Session lock/disconnect
                var lockQuery = new EventLogQuery("Microsoft-Windows-TerminalServices-LocalSessionManager/Operational",
                    PathType.LogName,
                    "*[System[EventID=40]]")
                { ReverseDirection = false };

                // The lock-event reader is disposed before the logoff query opens. One try
                // surrounds both queries, so an exception escaping the first block skips the
                // logoff query as well.
                using (var lockReader = new EventLogReader(lockQuery))
                {
                    EventRecord record;
                    while ((record = lockReader.ReadEvent()) != null)
                    {
                        try
                        {
                            // Each event 40 inside the window becomes a SessionLock row.
                            if (record.TimeCreated == null || record.TimeCreated.Value < historyStart) continue;
                            results.Add(new SystemStateEvent
                            {
                                Timestamp = record.TimeCreated.Value,
                                EventType = "SessionLock",
                                Source = "TerminalServices",
                                UserId = staticClassApplication.CurrentLoggedInUser?.Id,
                                MachineName = Environment.MachineName
                            });
                        }
                        catch (Exception ex) { staticClassApplication.logger.Error(ex.Message); }
                        finally { record?.Dispose(); }
                    }
                }

                // Session logoff
                var logoffQuery = new EventLogQuery("Microsoft-Windows-TerminalServices-LocalSessionManager/Operational",
                    PathType.LogName,
                    "*[System[EventID=23 or EventID=24 or EventID=39]]")
                { ReverseDirection = false };

                // Events 23, 24 and 39 from the same channel are all recorded as APP_CLOSE with
                // Source TerminalServices.
                using var logoffReader = new EventLogReader(logoffQuery);
                EventRecord logoffRecord;
                while ((logoffRecord = logoffReader.ReadEvent()) != null)
                {
                    try
                    {
                        if (logoffRecord.TimeCreated == null || logoffRecord.TimeCreated.Value < historyStart) continue;
                        results.Add(new SystemStateEvent
                        {
                            Timestamp = logoffRecord.TimeCreated.Value,
                            EventType = "APP_CLOSE",
                            Source = "TerminalServices",
                            UserId = staticClassApplication.CurrentLoggedInUser?.Id,
                            MachineName = Environment.MachineName
                        });
                    }
                    catch (Exception ex) { staticClassApplication.logger.Error(ex.Message); }
                    finally { logoffRecord?.Dispose(); }
                }
            }
            catch (Exception ex) { staticClassApplication.logger.Error(ex.Message); }
        }

        // ─────────────────────────────────────────────
        // READER 4: Microsoft-Windows-Winlogon/Operational
        // Event 7001 = Logon
        // Event 7002 = Logoff
        // ─────────────────────────────────────────────
        private static void TryReadWinlogon(List<SystemStateEvent> results, DateTime historyStart)
        {
            try
            {
                // Fetches Winlogon logon and logoff records, oldest first.
                var query = new EventLogQuery("Microsoft-Windows-Winlogon/Operational",
                    PathType.LogName,
                    "*[System[EventID=7001 or EventID=7002]]")
                { ReverseDirection = false };

                using var reader = new EventLogReader(query);
                EventRecord record;

                while ((record = reader.ReadEvent()) != null)
                {
                    try
                    {
                        if (record.TimeCreated == null || record.TimeCreated.Value < historyStart) continue;

                        // 7001 becomes APP_OPEN. Every other ID the query returns, which means
                        // only 7002, becomes SessionLock.
                        string type = record.Id == 7001 ? "APP_OPEN" : "SessionLock";

                        results.Add(new SystemStateEvent
                        {
                            Timestamp = record.TimeCreated.Value,
                            EventType = type,
                            Source = "Winlogon",
                            UserId = staticClassApplication.CurrentLoggedInUser?.Id,
                            MachineName = Environment.MachineName
                        });
                    }
                    catch (Exception ex) { staticClassApplication.logger.Error(ex.Message); }
                    finally { record?.Dispose(); }
                }
            }
            catch (Exception ex) { staticClassApplication.logger.Error(ex.Message); }
        }

        // ─────────────────────────────────────────────
        // NOISE FILTER
        // ─────────────────────────────────────────────
        private static bool ShouldSkip(string detail, DateTime timestamp, DateTime historyStart)
        {
            // A blank description is never treated as noise, so those shutdowns are kept.
            if (string.IsNullOrWhiteSpace(detail)) return false;
            // The caller applies this same window check before calling, so this line does not
            // change results for records from TryReadSystemLog.
            if (timestamp < historyStart) return true;
            // The match is a case-insensitive substring test. For example, "Restart to install
            // Windows Update" matches on "install" and is skipped, while "Power off by user"
            // matches nothing and is kept.
            foreach (var word in new[] { "update","install","kb","hotfix","service pack",
                "servicing","migration","group policy","reg add","restart -g","shutdown /r" })
                if (detail.Contains(word, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        // ─────────────────────────────────────────────
        // Check: is there no stored event within 90 seconds of this timestamp?
        // ─────────────────────────────────────────────
        private static bool WasKernelPowerMissingInDb(DateTime timestamp, DateTime historyStart)
        {
            try
            {
                // The window is inclusive on both ends: 90 seconds before through 90 seconds after
                // the given timestamp.
                var lower = timestamp.AddSeconds(-90);
                var upper = timestamp.AddSeconds(90);
                lock (staticClassApplication.ucCustomDbContextObjLock)
                {
                    // Any stored row of any type or source in the window counts as present, not
                    // only unexpected shutdowns.
                    return !staticClassApplication.ucCustomDbContextObj.SystemStateEvents
                        .Any(e =>
                              e.Timestamp >= lower
                           && e.Timestamp <= upper);
                }
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Error(ex.Message);
            }
            // On a database error this also returns true, so the Kernel-Power channel is still
            // searched rather than skipped.
            return true;
        }
    }
}
