namespace SeldeTro
{
    // ucWebsiteTab.cs reads these (the website rows' store jobs and the category cache).
    public static partial class staticClassApplication
    {
        public static WebsiteConfig mconfig = new WebsiteConfig();
        public static SeldeTro.BusinessLogic.Services.CachedWebsiteCategorizer categorizer = new SeldeTro.BusinessLogic.Services.CachedWebsiteCategorizer();
    }
}
