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
    }
}
