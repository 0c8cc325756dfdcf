using System.Net.Http;
using System.Text.Json;
using SeldeTro.UtilityFolder;

namespace SeldeTro
{
    /// <summary>The device's place, looked up from its public IP address (ApiConfig's IP services).</summary>
    public static class LocationUtility
    {
        public static async Task<LocationInfo> GetFullLocationAsync()
        {
            using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
            var ip = (await http.GetStringAsync(ApiConfig.PublicIpUrl)).Trim();
            using var doc = JsonDocument.Parse(await http.GetStringAsync(ApiConfig.IpInfoUrl + Uri.EscapeDataString(ip)));
            var r = doc.RootElement;
            string S(string name) => r.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
            double D(string name) => r.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetDouble() : 0;
            if (S("status") is string st && st != "success") return null;
            return new LocationInfo(S("query") ?? ip, S("city"), S("regionName"), S("country"), S("timezone"), D("lat"), D("lon"), S("zip"));
        }
    }
}
