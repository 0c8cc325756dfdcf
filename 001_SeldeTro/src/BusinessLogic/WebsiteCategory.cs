namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// ウェブサイトカテゴリクラス
    /// </summary>
    public partial class WebsiteCategory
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
        // Members the program reads and writes on this table.
        public int UserId { get; set; }
        public string Domain { get; set; }
        public string WebsiteName { get; set; }
        public string Url { get; set; }
        public string Title { get; set; }
        public string Category { get; set; }
        public DateTime DtTimestamp { get; set; }
    }
}
