using System;
using System.Windows;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Named rule template whose whole body is held as a single string in content.
    /// </summary>
    public class RuleTemplate
    {
        /// <summary>
        /// ID
        /// </summary>
        private int id;

        private string name;

        private string content;

        /// <summary>
        /// 作成日
        /// </summary>
        private DateTime createdAt;
        // Members the program reads and writes on this table.
        public int Id { get; set; }
        public string Name { get; set; }
        public string PayloadJson { get; set; }
        public DateTime UpdatedUtc { get; set; }
    }
}
