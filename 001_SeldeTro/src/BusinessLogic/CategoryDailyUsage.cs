/*
 * Holds a usage row keyed by category name rather than app id, as plain settable properties with
 * no behaviour.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public partial class CategoryDailyUsage
    {
        public int Id { get; set; }
        public int UsageTypeId { get; set; }
        /// <summary>
        /// Text stored alongside UsageTypeId; the two are not tied together here.
        /// </summary>
        public string UsageType { get; set; }
        public int SerialNumber { get; set; }
        public DateTime Date { get; set; }
        // Members the program reads and writes on this table.
        public int UserId { get; set; }
        public string CategoryName { get; set; }
        public DateTime DtTimestamp { get; set; }
        public int DurationInSecUsage { get; set; }
    }
}
