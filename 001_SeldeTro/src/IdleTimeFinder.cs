/*
 * Reports how long the user has been idle, in milliseconds. It takes the time since the last input
 * Windows recorded and the figure from LowLevelActivityMonitor.IdleMs(), and returns the smaller
 * of the two.
 */
using System;
using System.Runtime.InteropServices;

namespace SeldeTro
{
    public static class IdleTimeFinder
    {
        [DllImport("kernel32.dll")]
        private static extern UInt32 GetTickCount();

        [DllImport("kernel32.dll")]
        private static extern UInt64 GetTickCount64();

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        public static UInt64 GetIdleTimeInMilliseconds(bool UseGetTickCount64)
        {
            LASTINPUTINFO lastinputinfo = new LASTINPUTINFO();
            // GetLastInputInfo requires cbSize to hold the structure's size before the call.
            lastinputinfo.cbSize = (UInt32)Marshal.SizeOf(lastinputinfo);

            UInt64 TimeDiff;

            if (GetLastInputInfo(ref lastinputinfo))
            {
                // The tick count is cut to its low 32 bits to match the 32-bit dwTime, so the
                // unsigned subtraction wraps across a rollover: a current value of 5 and a last
                // input of 0xFFFFFFFB give 10.
                UInt32 CurrentTickCount32Bit = (UInt32)(GetTickCount64() & 0x00000000FFFFFFFF);
                UInt32 LastInputTickCount = lastinputinfo.dwTime;
                TimeDiff = CurrentTickCount32Bit - LastInputTickCount;
            }
            else
            {
                // When the call fails, this value lets IdleMs() alone decide.
                TimeDiff = UInt64.MaxValue;
            }

            UInt64 overAllIdele = Math.Min(TimeDiff, LowLevelActivityMonitor.IdleMs());

            // MaxValue is left only when both sources gave it, and is then reported as zero.
            if (overAllIdele == UInt64.MaxValue)
                overAllIdele = 0;

            return overAllIdele;
        }

        public static TimeSpan GetIdleTimeInTimeSpan(double milliseconds)
        {
            return TimeSpan.FromMilliseconds(milliseconds);
        }
    }
}
