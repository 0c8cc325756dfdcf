using System;
using Microsoft.EntityFrameworkCore;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Productivity rating of one website category, stored as text together with when it was
    /// recorded.
    /// </summary>
    public partial class CategoryProductivity
    {
        private int id;
        private string categoryName;
        private string productivity;
        private DateTime createdAt;
        // Members the program reads and writes on this table.
        public string CategoryName { get; set; }
        public string ProdType { get; set; }
        public DateTime UpdatedUtc { get; set; }
    }
}
