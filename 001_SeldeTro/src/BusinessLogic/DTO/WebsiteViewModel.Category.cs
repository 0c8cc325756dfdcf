namespace SeldeTro.BusinessLogic.DTO
{
    // ucWebsiteTab.cs reads these: the row's category is the one the loader sets as
    // CategoryWebsite; CategoryId and Important are its WebsiteCategories row's.
    public partial class WebsiteViewModel
    {
        public string Category { get => CategoryWebsite; set => CategoryWebsite = value; }
        public int? CategoryId { get; set; }
        public bool? Important { get; set; }
    }
}
