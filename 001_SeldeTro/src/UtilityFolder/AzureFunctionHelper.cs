/*
 * Sends domain-to-category pairs to a configured endpoint by POST and looks up a domain's category
 * by GET, both through one shared HttpClient built in the static constructor. Every failure is
 * swallowed: exceptions, timeouts and non-success statuses make Set return false and Get return
 * null, so callers cannot tell "no category" from a failed request.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace SeldeTro.UtilityFolder
{
    /// <summary>
    /// Azure Function를 통한 분류 조회/저장 헬퍼
    /// </summary>
    public static class AzureFunctionHelper
    {
        private static readonly HttpClient _httpClient;
        private static readonly TimeSpan _timeout;
        private static readonly JsonSerializerOptions _jsonOptions;
        private static string SetFunctionUrl;
        private static string GetFunctionUrl;
        static AzureFunctionHelper()
        {
            _httpClient = new HttpClient();
            // The one-second limit applies to every request on the shared client; a slower reply
            // throws, is caught below, and becomes false or null.
            _timeout = TimeSpan.FromSeconds(1.0);
            _httpClient.Timeout = _timeout;
            _jsonOptions = new JsonSerializerOptions();
            // Lets "success" or "category" in any casing fill the private response classes.
            _jsonOptions.PropertyNameCaseInsensitive = true;
            // Both URLs are copied once, on first use of the class, and are not re-read
            // afterwards.
            SetFunctionUrl = ApiConfig.CategorySetUrl;
            GetFunctionUrl = ApiConfig.CategoryGetUrl;
        }

        /// <summary>
        /// Set 함수 (Fire-and-forget)
        /// </summary>
        public static async System.Threading.Tasks.Task<bool> SetCategoryAsync(string domain, string category)
        {
            try
            {
                var payload = new
                {
                    domain = domain,
                    category = category
                };

                var json = JsonSerializer.Serialize(payload);
                var content = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await _httpClient.PostAsync(SetFunctionUrl, content);
                
                if (response.IsSuccessStatusCode)
                {
                    var responseJson = await response.Content.ReadAsStringAsync();
                    var result = JsonSerializer.Deserialize<SetCategoryResponse>(responseJson, _jsonOptions);
                    // Only a body that deserializes with Success true gives true; a JSON null body
                    // or one lacking the field gives false.
                    return result?.Success ?? false;
                }

                return false;
            }
            catch
            {
                // 에러 무시 (Fire-and-forget)
                return false;
            }
        }

        /// <summary>
        /// Get 함수
        /// </summary>
        public static async System.Threading.Tasks.Task<string?> GetCategoryAsync(string domain)
        {
            try
            {
                // Joined with "&", so GetFunctionUrl must already hold a query string; e.g. domain
                // "a b.com" is sent as "a%20b.com". A null domain throws here and ends as null.
                var url = $"{GetFunctionUrl}&domain={Uri.EscapeDataString(domain)}";
                var response = await _httpClient.GetAsync(url);

                if (response.IsSuccessStatusCode)
                {
                    var responseJson = await response.Content.ReadAsStringAsync();
                    var result = JsonSerializer.Deserialize<GetCategoryResponse>(responseJson, _jsonOptions);
                    return result?.Category;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }
        private class SetCategoryResponse
        {
            public bool Success { get; set; }
        }
        private class GetCategoryResponse
        {
            public string? Category { get; set; }
        }
    }
}
