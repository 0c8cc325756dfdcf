using System;

namespace SeldeTro.Dashboard.Employee
{
    public static class UIHelpers
    {
        private static readonly TimeSpan IstOffset = new TimeSpan(5, 30, 0);

        /// <summary>Formats a UTC time as India Standard Time (UTC+05:30).</summary>
        public static string FormatDateIST(DateTime utc, string format) =>
            (utc.Kind == DateTimeKind.Local ? utc.ToUniversalTime() : utc).Add(IstOffset).ToString(format);
    }
}
