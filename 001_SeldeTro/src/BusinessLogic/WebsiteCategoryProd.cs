using System;
using System.Runtime.Serialization.Json;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Ties a site URL to a category by both ID and name; unlike the other holders, the creation
    /// date is nullable, so a missing date must be allowed.
    /// </summary>
    public partial class WebsiteCategoryProd
    {
        /// <summary>
        /// ID
        /// </summary>
        private int id;

        /// <summary>
        /// カテゴリーID
        /// </summary>
        private int categoryId;

        /// <summary>
        /// カテゴリ名
        /// </summary>
        private string categoryName;

        /// <summary>
        /// URL
        /// </summary>
        private string url;

        /// <summary>
        /// 作成日（DateTime?型）
        /// </summary>
        private DateTime? createdAt;
        // Members the program reads and writes on this table.
        public int UserId { get; set; }
        public string Domain { get; set; }
        public string ProduCategory { get; set; }
        public DateTime LastModified { get; set; }
    }
}
