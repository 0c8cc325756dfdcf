/*
 * Holds an IP tracking log row as a plain data holder with no logic of its own.
 */
using System;

namespace SeldeTro.BusinessLogic
{
public partial class IpTrackingLogs
    {
        int Id;
        int RunningAppId;
        string OldIp;
        string NewIp;
        DateTime? FirstAccessTime;
        DateTime? LastAccessTime;
        string ModifiedBy;

        // Members the program reads and writes on this table.
        public int UserId { get; set; }
        public string IPAddress { get; set; }
        public string IpCityStateCountry { get; set; }
        public string Details { get; set; }
        public DateTime? LastCheckTime { get; set; }
        /// <summary>
        /// Unlike LastCheckTime this is not nullable, so an unset value reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime dtTs { get; set; }
    }
}
