using System;

namespace SeldeTro
{
    public static class DateTimeTicksExtensions
    {
        // ucWebsiteTab.cs calls this (the filter query's date parameters).
        public static long ticks(this DateTime d) => d.Ticks;
    }
}
