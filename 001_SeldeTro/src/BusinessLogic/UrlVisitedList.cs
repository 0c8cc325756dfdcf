/*
 * Records one visited URL with its domain, time and country; it has properties only and derives
 * nothing.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public partial class UrlVisitedList
    {
        public int Id { get; set; }
        public int SerialNumber { get; set; }
        public string DomainName { get; set; }
        public string Url { get; set; }
        public DateTime DateandTime { get; set; }
        public int Country { get; set; }
        // Members the program reads and writes on this table.
        public int UserId { get; set; }
        /// <summary>
        /// Held apart from DateandTime; the class sets neither of them.
        /// </summary>
        public DateTime DtTimestamp { get; set; }
    }
}
