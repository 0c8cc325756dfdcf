using SeldeTro.Utility;
using Xunit;

namespace SeldeTro.Tests.SharedStatics
{
    [Collection("DataStore")]
    public class CategoryTests
    {
        // As the category manager view does: a user's app and site categories are saved to the store
        // and read back after the cache is dropped; a site without its own row takes the category
        // policy of the category name it is overridden to.
        [Fact]
        public void CategoriesAreStoredPerUserAndFallBackToPolicy()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-shared-" + Guid.NewGuid().ToString("N"));
            using (staticClassDataBaseInit.InitDatabase()) { }
            int userId = new Random().Next(100000, int.MaxValue);
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string site = "site" + tag + ".example", news = "news" + tag + ".example", catName = "News" + tag;

            Assert.True(CategoryManager.SetWebsiteCategory(userId, site, ItemCategory.Productive));
            Assert.True(CategoryManager.SetApplicationCategory(userId, 77, ItemCategory.Unproductive));
            CategoryManager.SetCategoryPolicy(catName, ItemCategory.Unproductive);
            CategoryManager.SetWebsiteCategoryOverride(news, catName);
            CategoryManager.ClearCache(userId);

            Assert.Equal(ItemCategory.Productive, CategoryManager.GetWebsiteCategory(userId, site));
            Assert.Equal(ItemCategory.Unproductive, CategoryManager.GetApplicationCategory(userId, 77));
            Assert.Equal(ItemCategory.Unproductive, CategoryManager.GetWebsiteCategory(userId, news));
            Assert.Equal(catName, CategoryManager.GetWebsiteCategoryName(news));
        }

        // After a start the policies are not read yet; setting one policy first must not hide the
        // others already stored.
        [Fact]
        public void SettingAPolicyFirstKeepsTheStoredOnes()
        {
            staticClassApplication.appPath = Path.Combine(Path.GetTempPath(), "brimerex-shared-" + Guid.NewGuid().ToString("N"));
            using (staticClassDataBaseInit.InitDatabase()) { }
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            CategoryManager.SetCategoryPolicy("Stored" + tag, ItemCategory.Productive);
            typeof(CategoryManager).GetField("_categoryPolicyCache", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);

            CategoryManager.SetCategoryPolicy("New" + tag, ItemCategory.Unproductive);

            Assert.Equal(ItemCategory.Productive, CategoryManager.GetCategoryPolicy("Stored" + tag));
        }
    }
}
