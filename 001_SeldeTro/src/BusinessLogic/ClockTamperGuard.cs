/*
 * Holds process-wide static state for detecting wall-clock changes, and names the HKCU registry
 * values that persist the last observed UTC time, a latch and a permanent block across runs.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// 時刻改ざん検知の共通ガード。
    /// </summary>
    public static partial class ClockTamperGuard
    {
        // レジストリキー(HKCU)へ最終観測UTC・ラッチ・恒久ブロックを保持する。
        private static string RegPath = $@"Software\EVVONIX\{"wp_r"+"_d"+"oc"}\{"wp_r"+"_t"+"ext"}";
        private static string LastSeenValue = "Hidden"+"LicenseUpdateState";
        private static string LatchedValue = "LicenseUpdateNext"+""+"Minute";
        /// <summary>
        /// Unlike the other value names, this one is public, so code outside this class can read
        /// the block tag.
        /// </summary>
        public static string BlockedTag = $"{"EventDetail"+""+"Form"+""+"_PocketWatch"}";
        // ±10分のドリフト許容。
        private const double RunningDriftToleranceSec = 600.0;   // ランタイム用
        private const double StartupBackwardToleranceSec = 600.0; // 起動時の過去値用(10分)

        private static long _lastMono;
        private static DateTime _lastWallUtc;
        private static bool _latched;
        private static bool _seeded;
        private static bool _ruleLogged;
    }
}
