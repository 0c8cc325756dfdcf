using Microsoft.Win32;
using System;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Keeps the ACTIVE lock in the current user's registry so that it survives the
    /// Guard exiting; recovery reloads it on the same day.
    /// </summary>
    public static class PersistedLockStore
    {
        /// <summary>
        /// Stored under HKCU.
        /// </summary>
        private const string RegPath = @"SOFTWARE\SeldeTro\ActiveLock";
        /// <summary>
        /// Every value name is this prefix plus the LockInfo field name, for example "Active" +
        /// "UserId" gives "ActiveUserId".
        /// </summary>
        private const string Pfx = "Active";

        /// <summary>
        /// Snapshot of the decision that opened the lock.
        /// </summary>
        public sealed class LockInfo
        {
            public string ProcessBlocked;
            public string Message;
            public string ActiveExe;
            public string ActiveUrl;
            public int UserId;
            /// <summary>
            /// Stored as "yyyy-MM-dd" from local time; recovery compares it as an ordinal string
            /// against today's local date.
            /// </summary>
            public string LocalDate;                   // day the lock was stored; a stale day is ignored
        }

        private static RegistryKey HKCU() => Registry.CurrentUser;

        /// <summary>
        /// Stores the lock that is currently up, stamped with today's date.
        /// </summary>
        public static void Persist(LockInfo info)
        {
            // Registry failures are logged and swallowed, so a lock that cannot be stored simply
            // will not be recovered.
            try
            {
                using RegistryKey k = HKCU().CreateSubKey(RegPath);
                // Null strings are written as empty values, since a registry value cannot hold
                // null.
                k.SetValue(ValueName(Pfx, nameof(LockInfo.ProcessBlocked)), info.ProcessBlocked ?? string.Empty);
                k.SetValue(ValueName(Pfx, nameof(LockInfo.Message)), info.Message ?? string.Empty);
                k.SetValue(ValueName(Pfx, nameof(LockInfo.ActiveExe)), info.ActiveExe ?? string.Empty);
                k.SetValue(ValueName(Pfx, nameof(LockInfo.ActiveUrl)), info.ActiveUrl ?? string.Empty);
                // UserId is written as a DWORD; loading reads it back through ToString and
                // int.TryParse.
                k.SetValue(ValueName(Pfx, nameof(LockInfo.UserId)), info.UserId);
                // The stamp is always today's date at write time, whatever LocalDate the caller
                // set on info.
                k.SetValue(ValueName(Pfx, nameof(LockInfo.LocalDate)), DateTime.Now.ToString("yyyy-MM-dd"));
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn($"PersistedLockStore.Persist: {ex.Message}"); }
        }

        /// <summary>
        /// Recovery asks this: is there a lock the Guard was holding when it exited?
        /// null = none / stale day.
        /// </summary>
        public static LockInfo TryLoadForRecovery()
        {
            try
            {
                using RegistryKey k = HKCU().OpenSubKey(RegPath);
                // A missing key means no lock was persisted, or Clear already removed it.
                if (k == null)
                    return null;
                LockInfo i = new LockInfo
                {
                    ProcessBlocked = k.GetValue(ValueName(Pfx, nameof(LockInfo.ProcessBlocked)))?.ToString(),
                    Message = k.GetValue(ValueName(Pfx, nameof(LockInfo.Message)))?.ToString(),
                    ActiveExe = k.GetValue(ValueName(Pfx, nameof(LockInfo.ActiveExe)))?.ToString(),
                    ActiveUrl = k.GetValue(ValueName(Pfx, nameof(LockInfo.ActiveUrl)))?.ToString(),
                    LocalDate = k.GetValue(ValueName(Pfx, nameof(LockInfo.LocalDate)))?.ToString(),
                };
                // If the value is missing or does not parse, UserId stays 0.
                if (int.TryParse(k.GetValue(ValueName(Pfx, nameof(LockInfo.UserId)))?.ToString(), out int userId))
                    i.UserId = userId;
                // A lock stored on an earlier day is treated as absent, so one from before
                // midnight is not restored after it. The key is left in place.
                if (!DateTime.Now.ToString("yyyy-MM-dd")
                .Equals(i.LocalDate, StringComparison.Ordinal))
                    return null;
                return i;
            }
            catch (Exception ex)
            {
                // Any read failure is logged and reported as no lock, so recovery goes ahead
                // without one.
                staticClassApplication.logger?.Error(ex, null, (string)null, "PersistedLockStore.TryLoadForRecovery()");
                return null;
            }
        }

        /// <summary>
        /// Audit note written when recovery re-applies a persisted lock.
        /// </summary>
        public static string OwnCrashRecoveryNote(int userId) => $"Guard exited mid-restraint; KaizenGuard re-applied the restriction explicitly before relaunch (not by crashing into one) → STX         .{userId}";
        public static void Clear()
        {
            // Deleting is best effort: a missing key is not an error and any other failure is
            // ignored.
            try { HKCU().DeleteSubKeyTree(RegPath, throwOnMissingSubKey: false); } catch { }
        }

        /// <summary>
        /// Plain concatenation; Persist and TryLoadForRecovery must both build names through this
        /// so the names match.
        /// </summary>
        private static string ValueName(string a, string b) => a+b;
    }
}
