/*
 * Records a visited domain with its IP address, time and country as settable properties only, with
 * no validation.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public partial class DomainVisitedList
    {
        public int Id { get; set; }
        public int SerialNumber { get; set; }
        public string DomainName { get; set; }  
        public string IPAddress { get; set; }
        public DateTime DateandTime { get; set; }
        public int Country { get; set; }
        // Members the program reads and writes on this table.
        public int UserId { get; set; }
        /// <summary>
        /// Separate from DomainName; nothing here copies one into the other or requires them to
        /// match.
        /// </summary>
        public string Domain { get; set; }
        public DateTime DtTimestamp { get; set; }
        public int TotalSeconds { get; set; }
    }
}
