using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace SeldeTro.Utility
{
    public static class CategoryProcessor
    {
        /// <summary>
        /// Sends sites to the lookup in batches of five, waiting for each batch and each save
        /// before moving on. An empty list makes no calls.
        /// </summary>
        private static async Task ProcessCategoriesAsync(List<string> websites)
        {
            // Fetch categories for websites in batches of 5
            for (int i = 0; i < websites.Count; i += 5)
            {
                // The last batch holds whatever is left, for example two sites when the list has
                // twelve.
                var batch = websites.Skip(i).Take(5).ToList();
                var results = await UtilityCl2.GetWebsiteCategoriesBatch(batch);

                // Process results
                foreach (var result in results)
                {
                    // Skip results without a domain
                    if (string.IsNullOrEmpty(result.Domain))
                    {
                        // A result with a null or empty domain has nowhere to save its category.
                        continue; // skip to next website
                    }

                    // Asynchronously set the category
                    bool categoryset = await SeldeTro.UtilityFolder.AzureFunctionHelper.SetCategoryAsync(result.Domain, result.Categories);  // async call
                }
            }
        }
    }
}
