using SeldeTro.BusinessLogic;
using Xunit;

namespace SeldeTro.Tests.Rules
{
    public class CategoryAllowListTests
    {
        // The allow-list is '|'-joined (quick setup, My Rules, the first-kid wizard): a category
        // whose name holds a comma is still one entry, so its sites are free under a web-category lock.
        [Fact]
        public void AllowedCategoryWithACommaLiftsTheWebCategoryLock()
        {
            var kid = new User { Id = 987661, IsKid = true, AgeGroupCategoryAllowed = "News|Parked, Under Construction & Unclassified" };
            var (user, why, url, cats) = (staticClassApplication.CurrentLoggedInUser, staticClassApplication.processBlocked, staticClassApplication.currentActiveUrl, staticClassApplication.liWebsiteCategorys);
            var focus = staticClassApplication.FocusLockUiMode;
            try
            {
                staticClassApplication.FocusLockUiMode = FocusUiMode.None; // as the tracking tick sets it with no focus lock on
                staticClassApplication.CurrentLoggedInUser = kid;
                staticClassApplication.processBlocked = "Website ProdCategory Blocked";
                staticClassApplication.currentActiveUrl = "https://parked-site.com/";
                staticClassApplication.liWebsiteCategorys = new List<WebsiteCategory> { new WebsiteCategory { Domain = "parked-site.com", Category = "Parked, Under Construction & Unclassified" } };
                Assert.True(BlockLapseEvaluator.Evaluate().Lapsed);
                kid.AgeGroupCategoryAllowed = "News";
                Assert.False(BlockLapseEvaluator.Evaluate().Lapsed);
            }
            finally
            {
                staticClassApplication.FocusLockUiMode = focus;
                (staticClassApplication.CurrentLoggedInUser, staticClassApplication.processBlocked, staticClassApplication.currentActiveUrl, staticClassApplication.liWebsiteCategorys) = (user, why, url, cats);
            }
        }
    }
}
