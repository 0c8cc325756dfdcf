/*
 * Tracks SOS use against a user's downtime deny windows, in two independent ways.
 * TryGetActiveDenyWindow finds the deny window the user is in now from up to four start/end pairs,
 * and the window's start identifies that occurrence. IsUsed and TryMarkUsed store that start as a
 * minute-precision stamp in a per-user value under the current user's registry hive, so each
 * occurrence allows one SOS. A later occurrence has a different start, so the old stamp stops
 * matching. Separately, an in-process concurrent map holds each user's 15-minute SOS expiry in
 * UTC; TryConsume starts it, IsActiveForUser checks it and EndAll clears it.
 */
using System;
using KaizenModel;
using Microsoft.Win32;
using Newtonsoft.Json;
using NLog;
using System.Data;
using System.Collections.Concurrent;

namespace SeldeTro.BusinessLogic
{
    public static partial class DowntimeSosStore
    {
        /// <summary>
        /// The path is relative to HKEY_CURRENT_USER, since both the read root and the write root
        /// return Registry.CurrentUser, so reads see what writes stored.
        /// </summary>
        private static string RegPath = @"Software\BrimeRex\Sos\Downtime";

        private static Microsoft.Win32.RegistryKey GetReadRoot()
        {
            return Registry.CurrentUser;
        }

        private static Microsoft.Win32.RegistryKey GetWriteRoot()
        {
            return Registry.CurrentUser;
        }

        private static Microsoft.Win32.RegistryKey OpenSubKey(Microsoft.Win32.RegistryKey parentKey, string subKeyName)
        {
            // RegistryKey.OpenSubKey opens the key read-only and returns null when it does not
            // exist; IsUsed relies on that null.
            return parentKey.OpenSubKey(subKeyName);
        }

        private static Microsoft.Win32.RegistryKey CreateSubKey(Microsoft.Win32.RegistryKey parentKey, string subKeyName)
        {
            // CreateSubKey opens the key for writing, creating it first if it is absent, so the
            // first write works on a fresh profile.
            return parentKey.CreateSubKey(subKeyName);
        }

        private static string GetReadValueName(int index)
        {
            // Reads and writes share ValueName, so IsUsed looks up exactly the value TryMarkUsed
            // wrote.
            return ValueName(index);
        }

        private static string GetWriteValueName(int index)
        {
            return ValueName(index);
        }

        private static object ReadValue(Microsoft.Win32.RegistryKey key, string valueName)
        {
            return key.GetValue(valueName);
        }

        private static string ValueToString(object value)
        {
            return value.ToString();
        }

        private static string FormatDate(ref DateTime date, string format)
        {
            return date.ToString(format);
        }

        private static bool StampsMatch(string first, string second)
        {
            return first == second;
        }

        private static string StampRead(DateTime date)
        {
            return Stamp(date);
        }

        private static string StampCompare(DateTime date)
        {
            return Stamp(date);
        }

        private static string Concat(string first, string second)
        {
            return first + second;
        }

        private static string StampWrite(DateTime date)
        {
            return Stamp(date);
        }

        private static bool ValuesMatch(string first, string second)
        {
            return first == second;
        }

        private static void DisposeReadKey(IDisposable disposable)
        {
            disposable.Dispose();
        }

        private static void WriteValue(Microsoft.Win32.RegistryKey key, string valueName, object value)
        {
            key.SetValue(valueName, value);
        }

        private static void DisposeWriteKey(IDisposable disposable)
        {
            disposable.Dispose();
        }

        // Finds the deny window the current time falls in; if several match, the one ending last wins.
        private static bool TryGetActiveDenyWindow(User user, out DateTime windowStart, out DateTime windowEnd)
        {
            windowStart = default;
            windowEnd = default;

            if (user == null)
                return false;

            // Local time is used because the deny times are compared only by their time of day.
            DateTime currentDateTime = DateTime.Now;
            TimeSpan currentTime = currentDateTime.TimeOfDay;
            bool bIsInDowntime = false;
            var downtimePeriods = new (DateTime? Start, DateTime? End)[]
            {
                (user.dtOneStartDeny, user.dtOneEndDeny),
                (user.dtTwoStartDeny, user.dtTwoEndDeny),
                (user.dtThreeStartDeny, user.dtThreeEndDeny),
                (user.dtFourStartDeny, user.dtFourEndDeny)
            };

            for (int i = 0; i < downtimePeriods.Length; i++)
            {
                var window = downtimePeriods[i];
                // A pair with either end unset is not a configured window and is skipped.
                if (!window.Start.HasValue || !window.End.HasValue)
                    continue;

                TimeSpan startTime = window.Start.Value.TimeOfDay;
                TimeSpan endTime = window.End.Value.TimeOfDay;

                if (!TimeRangeUtils.IsTimeInRange(currentTime, startTime, endTime))
                    continue;

                // window that started before midnight belongs to yesterday
                DateTime startDay = currentTime >= startTime ? currentDateTime.Date : currentDateTime.Date.AddDays(-1);
                // Example: with a window of 22:00 to 06:00 and the time now 02:00, currentTime is
                // before startTime, so start becomes yesterday at 22:00.
                DateTime start = startDay.Add(startTime);
                DateTime end = start.Date.Add(endTime);

                // In that example end is first yesterday at 06:00, which is not after start, so it
                // moves to today at 06:00; equal start and end give a 24-hour window.
                if (end <= start)
                    end = end.AddDays(1);

                // A later match replaces the kept window only if it ends strictly later, so on a
                // tie the earlier listed window stays.
                if (bIsInDowntime && end <= windowEnd)
                    continue;

                windowStart = start;
                windowEnd = end;
                bIsInDowntime = true;
            }

            return bIsInDowntime;
        }

        private static string IntToString(ref int value) => value.ToString();

        private const string StampFormat = "yyyyMMddHHmm";

        // How long one SOS keeps downtime lifted.
        private static readonly TimeSpan SosWindow = TimeSpan.FromMinutes(15);

        // Users whose SOS is running, with the UTC instant it ends.
        private static readonly ConcurrentDictionary<int, DateTime> _activeUntilUtc = new ConcurrentDictionary<int, DateTime>();

        /// <summary>
        /// For example, user 42 gets the value name U42.
        /// </summary>
        private static string ValueName(int userId) => "U" + IntToString(ref userId);

        /// <summary>
        /// Minute precision means two starts within the same minute produce the same stamp.
        /// </summary>
        private static string Stamp(DateTime date) => FormatDate(ref date, StampFormat);

        /// <summary>The deny window the user is in now: its start identifies the occurrence.</summary>
        public static bool TryGetActiveOccurrence(User user, out DateTime occurrenceStart, out DateTime occurrenceEnd)
            => TryGetActiveDenyWindow(user, out occurrenceStart, out occurrenceEnd);

        /// <summary>Whether the SOS of the downtime occurrence that began at occurrenceStart is used.</summary>
        public static bool IsUsed(int userId, DateTime occurrenceStart)
        {
            try
            {
                using RegistryKey key = OpenSubKey(GetReadRoot(), RegPath);
                if (key == null) return false;
                object value = ReadValue(key, GetReadValueName(userId));
                // The stored stamp must equal this occurrence's start. A stamp left by an earlier
                // occurrence reads as unused, because the value holds only the latest marked
                // start.
                return value != null && StampsMatch(ValueToString(value), StampRead(occurrenceStart));
            }
            catch { return false; }
        }

        /// <summary>Marks the occurrence's SOS as used; false when it already was.</summary>
        public static bool TryMarkUsed(int userId, DateTime occurrenceStart)
        {
            // False therefore means either that the SOS was already used or, through the catch
            // below, that the write failed.
            if (IsUsed(userId, occurrenceStart)) return false;
            try
            {
                using RegistryKey key = CreateSubKey(GetWriteRoot(), RegPath);
                // This overwrites the previous occurrence's stamp, which is what lets the next
                // occurrence start out unused.
                WriteValue(key, GetWriteValueName(userId), StampWrite(occurrenceStart));
                return true;
            }
            catch { return false; }
        }

        /// <summary>Records when the user last used an SOS (tracking only).</summary>
        public static void MarkUsed(int userId, DateTime when)
        {
            try
            {
                using RegistryKey key = CreateSubKey(GetWriteRoot(), RegPath);
                // The separate name, such as U42_LastUsed, keeps this timestamp from touching the
                // occurrence stamp that IsUsed compares.
                WriteValue(key, Concat(GetWriteValueName(userId), "_LastUsed"), StampWrite(when));
            }
            catch { }
        }

        /// <summary>Starts the user's SOS window; false while one is already running.</summary>
        public static bool TryConsume(int userId, out DateTime expiryUtc)
        {
            DateTime now = DateTime.UtcNow;
            // An entry that has expired is not removed here; it is simply overwritten below.
            if (_activeUntilUtc.TryGetValue(userId, out expiryUtc) && expiryUtc > now) return false;
            // For example, a call at 10:00 UTC gives an expiry of 10:15 UTC.
            expiryUtc = now.Add(SosWindow);
            _activeUntilUtc[userId] = expiryUtc;
            return true;
        }

        /// <summary>Whether the user's SOS window is still running, and when it ends.</summary>
        public static bool IsActiveForUser(int userId, out DateTime expiryUtc)
        {
            // An expired or missing entry reports false with a default expiry.
            if (_activeUntilUtc.TryGetValue(userId, out expiryUtc) && expiryUtc > DateTime.UtcNow) return true;
            expiryUtc = default;
            return false;
        }

        /// <summary>Ends every running SOS window.</summary>
        public static void EndAll() => _activeUntilUtc.Clear();


    }
}
