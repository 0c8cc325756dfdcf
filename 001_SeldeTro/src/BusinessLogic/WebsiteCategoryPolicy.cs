using System;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// ウェブサイトカテゴリポリシー
    /// </summary>
    public partial class WebsiteCategoryPolicy
    {
        /// <summary>
        /// ID
        /// </summary>
        private int id;

        /// <summary>
        /// カテゴリ名
        /// </summary>
        private string categoryName;

        /// <summary>
        /// URL
        /// </summary>
        private string url;

        /// <summary>
        /// 作成日
        /// </summary>
        private DateTime createdAt;
        // Members the program reads and writes on this table.
        public string Domain { get; set; }
        public string CategoryName { get; set; }
        public DateTime UpdatedUtc { get; set; }
    }
}
