/*
 * Holds an allowance row as a plain property bag with no logic, so callers set and read each
 * public value themselves.
 */
using System;

namespace SeldeTro.BusinessLogic
{
public class AppAllowance
    {
        int Id;
        int DailyAppListId;
        string AppName;
        DateTime? FirstScanTime;
        String FormattedFirstScanTime;
        DateTime? LastScanTime;
        String FormattedLastScanTime;
        // Members the program reads and writes on this table.
        public int UserId { get; set; }
        public string exename { get; set; }
        public string Source { get; set; }
        public string RequestId { get; set; }
        /// <summary>
        /// Stays null until a caller assigns a time, because this type applies no default.
        /// </summary>
        public DateTime? ExpiresAt { get; set; }
        public DateTime? ApprovedUtc { get; set; }
        public string ChannelHandleUrl { get; set; }
    }
}
