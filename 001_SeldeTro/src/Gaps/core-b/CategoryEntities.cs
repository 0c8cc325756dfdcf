namespace SeldeTro.BusinessLogic
{
    // gap: needed by Utility/CategoryManager.cs (website/app categories; the same names are read
    // by the office policy applier and the website/domain tabs): the stored columns of the
    // category tables. Category values are ItemCategory names.

    public partial class ApplicationCategory
    {
        public int UserId { get; set; }
        public int AppId { get; set; }
        public string ProdCategory { get; set; }
        public DateTime LastModified { get; set; }
    }

    public partial class WebsiteCategoryProd
    {
        public int UserId { get; set; }
        public string Domain { get; set; }
        public string ProduCategory { get; set; }
        public DateTime LastModified { get; set; }
    }

    public partial class CategoryProductivity
    {
        public string CategoryName { get; set; }
        public string ProdType { get; set; }
        public DateTime UpdatedUtc { get; set; }
    }

    public partial class WebsiteCategoryPolicy
    {
        public string Domain { get; set; }
        public string CategoryName { get; set; }
        public DateTime UpdatedUtc { get; set; }
    }

    public partial class AppProductivity
    {
        public string ExeName { get; set; }
        public string ProdType { get; set; }
        public DateTime UpdatedUtc { get; set; }
    }

    public partial class WebsiteCategory
    {
        public int UserId { get; set; }
        public string Domain { get; set; }
        public string Url { get; set; }
        public string Category { get; set; }
        public string Title { get; set; }
        public DateTime DtTimestamp { get; set; }
    }

    public partial class DomainVisitedList
    {
        public int UserId { get; set; }
        public int TotalSeconds { get; set; }
    }

    public partial class AppUserCurrentUsageDayWiseFullDetails
    {
        public int UserId { get; set; }
        public int AppId { get; set; }
        public int TotalSeconds { get; set; }
    }

    public partial class NewRunningApp
    {
        public string appType { get; set; }
    }
}
