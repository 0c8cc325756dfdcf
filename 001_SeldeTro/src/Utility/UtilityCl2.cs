/*
 * Looks up website categories by posting a newline-joined list of domains to a configured lookup
 * URL and parsing the JSON array it returns. The batch method does all the HTTP and parsing work.
 * The single-domain method wraps it and returns only the first category string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using System.Net.Http;
using System.Threading.Tasks;
using System.Text.Json.Nodes;
using Newtonsoft.Json.Linq;


namespace SeldeTro.Utility
{
    public static class UtilityCl2
    {
        /// <summary>
        /// تابع دسترسی به اینترنت برای بررسی دسته بندی سایت از سایت اسکپ
        /// </summary>
        /// <param name="domains">نام دامنه</param>
        /// <returns></returns>
        public static async Task<List<CategoryResult>> GetWebsiteCategoriesBatch(List<string> domains)
        {
            // Null or empty input returns an empty list without making any request.
            if (domains == null || domains.Count == 0)
                return new List<CategoryResult>();

            try
            {
                var results = new List<CategoryResult>();

                using var httpClient = new HttpClient();
                // Each call creates and disposes its own client, and the 15-second timeout bounds
                // the whole request.
                httpClient.Timeout = TimeSpan.FromSeconds(15);

                // All domains travel in one form field, so ["a.com","b.org"] is sent as
                // "a.com\nb.org".
                var domainsStr = string.Join("\n", domains);

                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("method", "getCategory"),
                    new KeyValuePair<string, string>("domain", domainsStr)
                });

                var response = await httpClient.PostAsync(ApiConfig.CategoryLookupUrl, content);

                // A non-success status throws here, and the catch below turns that into an empty
                // list.
                response.EnsureSuccessStatusCode();

                var resultRawData = await response.Content.ReadAsStringAsync();

                // The reply must be a JSON array of objects; anything else throws and is caught.
                foreach (var item in JArray.Parse(resultRawData))
                {
                    string domain = item["domain"]?.ToString();
                    string category = item["category"]?.ToString();

                    // Entries with a blank category are dropped, so the result can be shorter than
                    // the input.
                    if (!string.IsNullOrWhiteSpace(category))
                    {
                        results.Add(new CategoryResult
                        {
                            Domain = domain,
                            Categories = category
                        });
                    }
                }

                return results;
            }
            catch (Exception ex)
            {
                // A timeout, HTTP error or malformed JSON all yield the same empty list as "no
                // categories found".
                return new List<CategoryResult>();
            }
        }

        /// <summary>
        /// دسته بندی یک دامنه
        /// </summary>
        /// <param name="domain">نام دامنه</param>
        /// <returns></returns>
        public static async Task<string> GetWebsiteCategory(string domain)
        {
            var results = await GetWebsiteCategoriesBatch(new List<string> { domain });
            // Yields an empty string when nothing matched or the lookup failed.
            return results.FirstOrDefault()?.Categories ?? string.Empty;
        }
    }
}
