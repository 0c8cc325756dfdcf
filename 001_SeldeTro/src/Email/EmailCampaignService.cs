/*
 * Sends a contact to a campaign endpoint. AddContactToCampaignAsync builds an anonymous payload
 * tagged with the add_contact_to_campaign operation and passes it to SendRequestAsync, which posts
 * it as JSON and reduces the outcome to a bool.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Text.Json;

namespace SeldeTro.Email
{
    public class EmailCampaignService
    {
        private readonly HttpClient _httpClient;
        private static readonly string BaseUrl = ApiConfig.CampaignUrl;
        private static readonly string FunctionKey = "YOUR_FUNCTION_KEY";

        
        public EmailCampaignService()
        {
            _httpClient = new HttpClient();
        }

        public async Task<bool> AddContactToCampaignAsync(string email, string firstName = "", string lastName = "", 
            string machineId = "", string appVersion = "")
        {
            var payload = new
            {
                operation = "add_contact_to_campaign",
                email = email,
                firstName = firstName,
                lastName = lastName,
                machineId = machineId,
                audienceId = "YOUR_AUDIENCE_ID",
                appVersion = appVersion
            };

            return await SendRequestAsync(payload);
        }

        private async Task<bool> SendRequestAsync(object payload)
        {
            try
            {
                // The key is appended to the base URL with no separator, so any separator or query
                // parameter name has to come from BaseUrl itself.
                var url = $"{BaseUrl}{FunctionKey}";
                var json = JsonSerializer.Serialize(payload);
                var content = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await _httpClient.PostAsync(url, content);
                await response.Content.ReadAsStringAsync();

                return response.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                // Any exception, from serialization or from the network, also returns false, so
                // callers get the same result as for a non-2xx status and cannot tell the two
                // apart.
                return false;
            }
        }
    }
}
