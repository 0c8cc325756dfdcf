/*
 * Nested data types hold app usage: an hourly record groups per-app entries with a separate minute
 * total, and each entry stores an hour, app name and minutes.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class Main : Form
    {
        public class HourlyAppUsage
        {
            /// <summary>
            /// Starts as an empty list, so entries can be added without a null check.
            /// </summary>
            public List<AppUsageInfo> Apps { get; set; }=new List<AppUsageInfo>();
            public int TotalMinutes { get; set; }
        }

        public partial class AppUsageInfo
        {
            public int Hour { get; set; }
            public string AppName { get; set; } = string.Empty;
            public int Minutes { get; set; }
        }
    }
}
