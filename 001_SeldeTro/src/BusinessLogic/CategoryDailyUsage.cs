using System;

namespace SeldeTro.BusinessLogic
{
    public partial class CategoryDailyUsage
    {
        public int Id { get; set; }
        public int UsageTypeId { get; set; }
        /// <summary>
        /// UsageType holds text beside UsageTypeId, and nothing in this class keeps the two
        /// consistent.
        /// </summary>
        public string UsageType { get; set; }
        public int SerialNumber { get; set; }
        public DateTime Date { get; set; }
    }
}
