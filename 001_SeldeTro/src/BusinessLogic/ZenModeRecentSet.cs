/*
 * A plain data record whose auto-properties hold an id, a user id, a name, items kept as a JSON
 * string, and a timestamp.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public class ZenModeRecentSet
    {
        private int _id;

        private int _duration;

        private string _name;

        private string _description;

        private DateTime _usedAt;
        // Members the program reads and writes on this table.
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Kept as raw text; nothing in this class parses or checks the JSON.
        /// </summary>
        public string ItemsJson { get; set; }
        public DateTime DtTimestamp { get; set; }
    }
}
