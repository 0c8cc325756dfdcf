namespace SeldeTro.BusinessLogic
{
    // gap: needed by Utility/CategoryManager.cs (website/app categories; the same names are read
    // by the office policy applier and the website/domain tabs): the stored columns of the
    // category tables. Category values are ItemCategory names.

    public partial class ApplicationCategory
    {
    }

    public partial class WebsiteCategoryProd
    {
    }

    public partial class CategoryProductivity
    {
    }

    public partial class WebsiteCategoryPolicy
    {
    }

    public partial class AppProductivity
    {
    }

    public partial class WebsiteCategory
    {
    }

    public partial class DomainVisitedList
    {
        public int TotalSeconds { get; set; }
    }

    public partial class AppUserCurrentUsageDayWiseFullDetails
    {
        public int TotalSeconds { get; set; }
    }

    public partial class NewRunningApp
    {
    }
}
