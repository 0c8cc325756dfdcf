using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    /// <summary>
    /// Second idle source beside GetLastInputInfo: the time since the mouse pointer last moved,
    /// seen by sampling its position on each call.
    /// </summary>
    public static class LowLevelActivityMonitor
    {
        private static readonly Stopwatch Clock = Stopwatch.StartNew();
        private static readonly object Gate = new object();
        private static Point? _lastPosition;
        private static long _lastActivityMs = -1;

        /// <summary>Milliseconds since the pointer last moved; UInt64.MaxValue while unknown.</summary>
        public static UInt64 IdleMs()
        {
            lock (Gate)
            {
                try
                {
                    Point now = Cursor.Position;
                    if (_lastPosition != now)
                    {
                        if (_lastPosition != null)
                            _lastActivityMs = Clock.ElapsedMilliseconds;
                        _lastPosition = now;
                    }
                }
                catch (Exception)
                {
                    return UInt64.MaxValue;
                }
                return _lastActivityMs < 0 ? UInt64.MaxValue : (UInt64)(Clock.ElapsedMilliseconds - _lastActivityMs);
            }
        }
    }
}
