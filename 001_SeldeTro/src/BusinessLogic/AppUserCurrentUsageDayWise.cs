/*
 * Carries a per-date usage row for a user and an app as plain settable properties; nothing here
 * computes or checks the values, so keeping them consistent is up to callers.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public partial class AppUserCurrentUsageDayWise
    {
        public int Id { get; set; }
        public int UsageTypeId { get; set; }
        public int SerialNumber { get; set; }
        public int UserGroupId { get; set; }
        public int AppGroupId { get; set; }
        public DateTime Date { get; set; }
        // Members the program reads and writes on this table.
        public int UserId { get; set; }
        public int AppId { get; set; }
        public DateTime DtTimestamp { get; set; }
        public int DurationInSecUsage { get; set; }
        public bool IsKid { get; set; }
        /// <summary>
        /// Kept apart from DurationInSecUsage; nothing here keeps the two in step.
        /// </summary>
        public TimeSpan UsedTime { get; set; }
    }
}
