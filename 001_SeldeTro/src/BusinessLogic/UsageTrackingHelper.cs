using KaizenModel;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Linq.Expressions;

namespace SeldeTro.BusinessLogic
{
    public partial class UsageTrackingHelper
    {
        private static readonly object _lock = new object();

        private static Dictionary<string, PendingUsageEntry> _pendingEntries =
            new Dictionary<string, PendingUsageEntry>();

        private static System.Threading.Timer _flushTimer;

        // 🔧 Configuration: Flush interval in milliseconds
        private static readonly int _flushIntervalMs;

        /// <summary>
        /// Called when WPF desktop app is running.
        /// </summary>
        public static async void TrackUsageAsync(int userId, int appId, int secondsToAdd, bool forceInsertUpdate = false) //WPF UI desktop App
        {
            // This call is awaited before the lock, because await cannot be used inside a lock
            // block.
            await staticClassApplication._ipTrackingService.TrackUserIpAsync(staticClassApplication.currentActiveUserId, false);

            // Slots use local time, so the stored DtTimestamp values are local times.
            DateTime now = DateTime.Now;

            var timeSlot = RoundToNearestFiveMinutes(now);
            var key = GetKey(userId, appId, timeSlot);

            lock (_lock)
            {
                // The first call in a slot creates the entry at zero seconds, and the addition
                // below then applies to every call alike.
                if (!_pendingEntries.ContainsKey(key))
                {
                    _pendingEntries[key] = new PendingUsageEntry
                    {
                        UserId = userId,
                        AppId = appId,
                        TimeSlot = timeSlot,
                        AccumulatedSeconds = 0,
                        LastUpdateTime = now
                    };
                }

                var entry = _pendingEntries[key];

                entry.AccumulatedSeconds += secondsToAdd;
                entry.LastUpdateTime = now;

                // The entry is written as soon as it is forced or ShouldPersistEntry allows it. It
                // is removed afterwards so its seconds are not written twice.
                if (forceInsertUpdate == true || ShouldPersistEntry(entry, now))
                {
                    //If condition is true then instantly store/persist in DB otherwise wait untill the time slot is changed ie. Min 5,10 is reached 
                    if (TryPersistEntry(entry))
                        _pendingEntries.Remove(key);
                }
            }
        }

        /// <summary>
        /// Called when apps are closed without log out from app/OS
        /// Accounts for system downtime.
        /// </summary>

        public void TrackUsage(int userId, int appId, int secondsToAdd, bool forceInsertUpdate = false)//ServerSideRess Usage tracking
        {
            DateTime now = DateTime.Now;

            var timeSlot = RoundToNearestFiveMinutes(now);
            var key = GetKey(userId, appId, timeSlot);

            lock (_lock)
            {
                if (!_pendingEntries.ContainsKey(key))
                {
                    _pendingEntries[key] = new PendingUsageEntry
                    { //if key is not present then create one.
                        UserId = userId,
                        AppId = appId,
                        TimeSlot = timeSlot,
                        AccumulatedSeconds = 0,
                        LastUpdateTime = now
                    };
                }

                var entry = _pendingEntries[key];
                entry.AccumulatedSeconds += secondsToAdd; // new time is added to curr time
                entry.LastUpdateTime = now;

                // This path persists only when forced. Otherwise the seconds stay in memory until
                // one of the flush methods runs.
                if (forceInsertUpdate == true)
                {
                    //If condition is true then instantly store/persist in DB otherwise wait untill the time slot is changed ie. Min 5,10 is reached 
                    if (TryPersistEntry(entry))
                        _pendingEntries.Remove(key);
                }
            }
        }

        private static void PersistEntry(PendingUsageEntry entry)
        {
            // Every caller already holds _lock when it calls this, so the locks are always taken
            // as _lock first, then the db context lock. Keep that order.
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                var recordToUpdate = staticClassApplication.ucCustomDbContextObj.AppUserCurrentUsageDayWiseFullDetails.FirstOrDefault(
                       e => e.AppId == entry.AppId && e.UserId == entry.UserId && e.DtTimestamp == entry.TimeSlot);

                if (recordToUpdate != null)
                {
                    //If duplicate timeslot exists then only update it..
                    recordToUpdate.DurationInSecUsage = recordToUpdate.DurationInSecUsage + entry.AccumulatedSeconds;
                    staticClassApplication.ucCustomDbContextObj.Update(recordToUpdate);

                    if (staticClassApplication.DebugOn)
                    {
                        staticClassApplication.logger.Info($"Usage updated for user {entry.UserId}, app {entry.AppId} at {entry.TimeSlot}.");
                    }
                }
                else//Else Add new time slot
                {
                    AppUserCurrentUsageDayWiseFullDetails newUsage = new AppUserCurrentUsageDayWiseFullDetails
                    {
                        UserId = entry.UserId,
                        AppId = entry.AppId,
                        DurationInSecUsage = entry.AccumulatedSeconds,
                        DtTimestamp = entry.TimeSlot
                    };

                    staticClassApplication.ucCustomDbContextObj.AppUserCurrentUsageDayWiseFullDetails.Add(newUsage);

                    if (staticClassApplication.DebugOn)
                    {
                        staticClassApplication.logger.Info($"Usage added for user {entry.UserId}, app {entry.AppId} at {entry.TimeSlot}.");
                    }
                }

                try
                {
                    //Clear the ctx objet to max possible extent to avoid error!!
                    staticClassApplication.ucCustomDbContextObj.SaveChanges();
                    // Clearing the tracker after saving means the next FirstOrDefault reads the
                    // row from the database instead of a cached tracked copy.
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                }
                catch (Exception)
                {
                    staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                    throw;
                }
            }
        }

        // Persists the entry and reports whether it was saved, so a failed entry stays pending
        private static bool TryPersistEntry(PendingUsageEntry entry)
        {
            try
            {
                PersistEntry(entry);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // Flushes the pending entries of one user to the DB
        public static void FlushPendingEntriesForUser(int userId)
        {
            lock (_lock)
            {
                // The ToList snapshot is needed because removing keys from the dictionary while it
                // is being enumerated throws.
                var userEntries = _pendingEntries.Where(e => e.Value.UserId == userId).ToList();

                foreach (var kvp in userEntries)
                {
                    if (TryPersistEntry(kvp.Value))
                        _pendingEntries.Remove(kvp.Key);
                }
            }

            if (staticClassApplication.DebugOn)
            {
                staticClassApplication.logger.Info($"Flushed pending usage entries for user {userId}.");
            }
        }

        // Flushes the pending entries matching the given user and app (all when not given) and returns their count
        public static int FlushPendingEntries(int? userId, int? appId)
        {
            // Only entries actually persisted and removed are counted, so a filter that matches
            // nothing returns 0 and logs nothing.
            int flushedCount = 0;

            lock (_lock)
            {
                var entries = _pendingEntries.Values.AsEnumerable();

                if (userId.HasValue)
                {
                    entries = entries.Where(e => e.UserId == userId.Value);
                }

                if (appId.HasValue)
                {
                    entries = entries.Where(e => e.AppId == appId.Value);
                }

                // The deferred Where chain is materialized first so that Remove inside the loop
                // does not change the collection being enumerated.
                foreach (var entry in entries.ToList())
                {
                    if (!TryPersistEntry(entry))
                        continue;
                    // The key is rebuilt from the entry's own fields with the same GetKey inputs,
                    // so it matches the dictionary key the entry was stored under.
                    string key = GetKey(entry.UserId, entry.AppId, entry.TimeSlot);
                    _pendingEntries.Remove(key);
                    flushedCount++;
                }
            }

            if (flushedCount > 0 && staticClassApplication.DebugOn)
            {
                string userText = userId.HasValue ? $"user {userId.Value}" : "all users";
                staticClassApplication.logger.Info($"Flushed {flushedCount} pending usage entries for {userText}.");
            }

            return flushedCount;
        }

        // Flushes all pending entries to DB
        public static void FlushAllPendingEntries()
        {
            lock (_lock)
            {
                //Check if time slot changed for any entries before instantly writing time to the DB.
                // Get entries where minute is divisible by 5 either at the start or end.
                var entriesList = _pendingEntries.Where(e => e.Value.TimeSlot.Minute % 5 == 0 && e.Value.TimeSlot.Second == 0).ToList();

                foreach (var kvp in entriesList)
                {
                    if (TryPersistEntry(kvp.Value))
                        _pendingEntries.Remove(kvp.Key);
                }
            }
        }

        public int GetTodaysAppUsageTime(int? userId, int? appId)
        {
            int timeUsage = 0;
            lock (_lock)
            {
                // This compares int with int?, so a null userId or appId matches no entry and the
                // result is 0. Only seconds not yet persisted are counted.
                var entriesList = _pendingEntries.Where(e => e.Value.UserId == userId && e.Value.AppId == appId).AsEnumerable().ToList();

                foreach (var kvp in entriesList)
                {
                    timeUsage = timeUsage + kvp.Value.AccumulatedSeconds;
                }
            }

            return timeUsage;
        }

        // An entry is written once its five-minute slot is over or it holds a full slot of seconds.
        private static bool ShouldPersistEntry(PendingUsageEntry entry, DateTime now)
            => now >= entry.TimeSlot.AddMinutes(5) || entry.AccumulatedSeconds >= 300;

        private static DateTime RoundToNearestFiveMinutes(DateTime dt)
        {
            int minutes = dt.Minute;
            // Integer division floors the minute to its five-minute boundary, and seconds are
            // dropped, so 10:37:42 gives the slot 10:35:00 and 10:39:59 gives the same slot.
            int roundedMinutes = (minutes / 5) * 5;

            return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, roundedMinutes, 0);
        }

        private static string GetKey(int userId, int appId, DateTime timeSlot)
        {
            // The key holds time to the minute, so every call for the same user and app within one
            // slot maps to one pending entry. For example, user 3 and app 7 give "3_7_" followed
            // by the slot's yyyyMMddHHmm.
            return $"{userId}_{appId}_{timeSlot:yyyyMMddHHmm}";
        }

        /// <summary>
        /// Holds the usage of one user, one app and one five-minute slot that has not yet been
        /// written to the database.
        /// </summary>
        private class PendingUsageEntry
        {
            public int UserId { get; set; }
            public int AppId { get; set; }
            public DateTime TimeSlot { get; set; } = DateTime.Now;
            public int AccumulatedSeconds { get; set; }
            public DateTime LastUpdateTime { get; set; } = DateTime.Now;
        }
    }
}
