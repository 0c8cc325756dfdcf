/*
 * Holds one display row's data and two comparers that order such rows in ascending order, one by
 * last-active time and one by duration in seconds. The comparers take plain objects, so they can
 * be used wherever an object comparer is expected.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace SeldeTro
{
    public class AppTitleRowVm
    {
        public string? Device { get; set; }
        public string? Level { get; set; }
        public string? TriggerValue { get; set; }
        public string? Scope { get; set; }
        public long DurationSec { get; set; }
        public string? Message { get; set; }
        public DateTime LastActive { get; set; }
    }

    public class AppTitleTimeComparer : System.Collections.Generic.IComparer<object>
    {
        public int Compare(object? x, object? y)
        {
            DateTime dt1 = DateTime.MinValue;
            DateTime dt2 = DateTime.MinValue;
            // A null or a non-row object keeps DateTime.MinValue, so it sorts before any row.
            if (x is AppTitleRowVm vx) dt1 = vx.LastActive;
            if (y is AppTitleRowVm vy) dt2 = vy.LastActive;
            return dt1.CompareTo(dt2);
        }
    }

    public class AppTitleLongComparer : System.Collections.Generic.IComparer<object>
    {
        public int Compare(object? x, object? y)
        {
            // A null or a non-row counts as 0; a row with 5 compared to null returns a positive
            // value.
            long v1 = (x as AppTitleRowVm)?.DurationSec ?? 0;
            long v2 = (y as AppTitleRowVm)?.DurationSec ?? 0;
            return v1.CompareTo(v2);
        }
    }
}
