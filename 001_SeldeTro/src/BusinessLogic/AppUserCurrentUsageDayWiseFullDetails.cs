/*
 * Has the same fields as the day-wise usage row, but with TotalSeconds in place of IsKid and
 * UsedTime. It has properties only, so no figure is derived here.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public partial class AppUserCurrentUsageDayWiseFullDetails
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
        /// <summary>
        /// Set independently of DurationInSecUsage; no relation between them is enforced.
        /// </summary>
        public int TotalSeconds { get; set; }
    }
}
