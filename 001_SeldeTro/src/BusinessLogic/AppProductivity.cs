using System;
using System.Windows;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Productivity rating of one application, keyed by app name, with the rating stored as text.
    /// </summary>
    public partial class AppProductivity
    {
        /// <summary>
        /// ID
        /// </summary>
        private int id;

        private string appName;

        private string productivity;

        /// <summary>
        /// 作成日
        /// </summary>
        private DateTime createdAt;
        // Members the program reads and writes on this table.
        public string ExeName { get; set; }
        public string ProdType { get; set; }
        public DateTime UpdatedUtc { get; set; }
    }
}
