/*
 * Holds one app-title usage record as settable auto-properties, with no logic of its own.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public partial class AppTitleUsage
    {
        public int Id { get; set; }
        public int StatusId { get; set; }
        public string Status { get; set; }
        public string AppTitle { get; set; }
        public int SerialNumber { get; set; }
        public DateTime DateandTime { get; set; }
        /// <summary>
        /// Nullable, unlike DateandTime, so a record can have no update time at all.
        /// </summary>
        public DateTime? DateandTimeUpdated { get; set; }
    }
}
