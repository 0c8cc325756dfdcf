/*
 * Describes one rule-break event, including its message and a picture path, as plain properties
 * with no validation or logic.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public partial class RulesBroken
    {
        public int Id { get; set; }
        public int SerialNumber { get; set; }
        public DateTime BrokenDateandTime { get; set; }
        public string AppName { get; set; }
        public string EmailID { get; set; }
        // Members the program reads and writes on this table.
        public int UserId { get; set; }
        public string exename { get; set; }
        public string RuleBreakMessage { get; set; }
        /// <summary>
        /// Stored as a plain string; nothing here checks that the path exists.
        /// </summary>
        public string FullPicturePath { get; set; }
        public DateTime DtTimestamp { get; set; }
    }
}
