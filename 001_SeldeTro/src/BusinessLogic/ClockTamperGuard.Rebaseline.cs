using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace SeldeTro.BusinessLogic
{
    // Used by Utility/UtilityCl.ReleaseLocks.cs (ReleaseAllLocks)
    public static partial class ClockTamperGuard
    {
        /// <summary>Drops the latch and the block tag and takes the present clock as the new baseline.</summary>
        public static void ClearAndRebaseline()
        {
            _latched = false;
            _lastMono = Stopwatch.GetTimestamp();
            _lastWallUtc = DateTime.UtcNow;
            _seeded = true;
            using RegistryKey key = Registry.CurrentUser.CreateSubKey(RegPath);
            key.DeleteValue(LatchedValue, false);
            key.DeleteValue(BlockedTag, false);
            key.SetValue(LastSeenValue, _lastWallUtc.ToString("o"));
        }
    }
}
