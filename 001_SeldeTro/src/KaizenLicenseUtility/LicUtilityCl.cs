using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using KaizenModel;
using Newtonsoft.Json;

namespace KaizenLicenseUtility
{
    /// <summary>
    /// Client of the maker's licence server and cloud functions. Addresses come from the settings
    /// (Properties.Settings.azFnBaseUrl). The licence stays in force: whatever the server does not
    /// answer Valid is not a licence.
    /// </summary>
    public static class LicUtilityCl
    {
        private static string Fn(string name) => SeldeTro.Properties.Settings.Default.azFnBaseUrl + name;

        public static string azConnect = SeldeTro.Properties.Settings.Default.azFnBaseUrl;
        public static string azFnLicCheckV2 = Fn(nameof(azFnLicCheckV2));
        public static string azFnProductActivation = Fn(nameof(azFnProductActivation));
        public static string azFnRevokeLicenseV2 = Fn(nameof(azFnRevokeLicenseV2));
        public static string azFnGetProdVer = Fn(nameof(azFnGetProdVer));
        public static string azFnTrackUninstall = Fn(nameof(azFnTrackUninstall));
        public static string azFnInsertOtp = Fn(nameof(azFnInsertOtp));
        public static string azFnVerifyOtp = Fn(nameof(azFnVerifyOtp));
        public static string azFnRedisIpInfo = Fn(nameof(azFnRedisIpInfo));
        public static string azFnUserFeedback = Fn(nameof(azFnUserFeedback));
        public static string azFnSendMailProtect = Fn(nameof(azFnSendMailProtect));
        public static string azFnEncDecr = Fn(nameof(azFnEncDecr));

        public static string ProductName;
        public static string LicenseKey;
        public static string ClientEmail;
        public static string LicenseCheckResponse;
        public static string ProductInstalledVersion = Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "1.0.0.0";

        /// <summary>Set by CheckLicense: true only when the server answered.</summary>
        public static bool LastCheckReachedServer;
        public static string LicenseTypeFromServer;
        public static DateTime? LicenseValidUptoFromServer;
        public static bool isDeviceType;
        public static bool isTableType;
        public static bool isEOPType;

        /// <summary>This device's id: machine and user account.</summary>
        public static string UniqueId => Hash(Environment.MachineName + "|" + Environment.UserName);
        /// <summary>This device's id without the user account.</summary>
        public static string UniqueIdUninc => Hash(Environment.MachineName);
        public static string MachineInfo => Environment.MachineName + "; " + Environment.OSVersion;
        public static string IpAddress
        {
            get
            {
                try
                {
                    return System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName())
                        .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? "";
                }
                catch { return ""; }
            }
        }

        private static string Hash(string s)
        {
            using var sha = SHA256.Create();
            return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(s))).Replace("-", "").Substring(0, 32);
        }

        /// <summary>
        /// Asks the licence server about LicenseKey on this device. Returns the server's
        /// ResponseResult (Valid, WasValid, LicenseInvalid, LicenseExpired ...), or null when the
        /// server was not reached.
        /// </summary>
        public static async Task<string> CheckLicense(string url)
        {
            LastCheckReachedServer = false;
            string json = JsonConvert.SerializeObject(new Payload
            {
                UniqueId = UniqueId, UniqueIdUninc = UniqueIdUninc, LicenseKey = LicenseKey, ProductName = ProductName,
                ProductInstalledVersion = ProductInstalledVersion, MachineInfo = MachineInfo, IpAddress = IpAddress, ClientEmail = ClientEmail
            });
            string body = await Post(url, json, "");
            if (body == null) return null;
            LastCheckReachedServer = true;
            AzureResp resp = Parse<AzureResp>(body) ?? new AzureResp { ResponseResult = body.Trim().Trim('"') };
            if (resp.ResponseResult == MagicString.Valid.ToString())
            {
                var extra = Parse<Dictionary<string, object>>(body);
                LicenseTypeFromServer = extra != null && extra.TryGetValue("LicenseType", out var t) ? t?.ToString() : null;
                LicenseValidUptoFromServer = extra != null && extra.TryGetValue("ValidUpto", out var v) && DateTime.TryParse(v?.ToString(), out var d) ? d : null;
            }
            else
            {
                LicenseTypeFromServer = null;
                LicenseValidUptoFromServer = null;
            }
            LicenseCheckResponse = resp.ResponseResult;
            return resp.ResponseResult;
        }

        /// <summary>Posts json to a cloud function and reads its reply as T (default when there is none).</summary>
        public static async Task<T> CallAzureFunctionUsingHttpPollyGeneric<T>(string url, string json, string code = "")
        {
            string body = await Post(url, json, code);
            return body == null ? default : Parse<T>(body);
        }

        public static Task<AzureResp> CallAzureFunctionUsingHttpPollyAzureResp(string url, string json, string code = "")
            => CallAzureFunctionUsingHttpPollyGeneric<AzureResp>(url, json, code);

        /// <summary>Asks the server to mail an OTP to email; returns its ResponseResult (null: not reached).</summary>
        public static async Task<string> InsertOtp(string url, string clientGuid, string email, string productName)
            => (await CallAzureFunctionUsingHttpPollyAzureResp(url, JsonConvert.SerializeObject(new { ClientGuid = clientGuid, Email = email, ProductName = productName })))?.ResponseResult;

        /// <summary>Checks an OTP with the server; returns its ResponseResult (null: not reached).</summary>
        public static async Task<string> VerifyOtp(string url, string clientGuid, string email, string otp, string productName)
            => (await CallAzureFunctionUsingHttpPollyAzureResp(url, JsonConvert.SerializeObject(new { ClientGuid = clientGuid, Email = email, Otp = otp, ProductName = productName })))?.ResponseResult;

        /// <summary>Reports an uninstall of this device.</summary>
        public static Task TrackUninstallAsync(string productName, string releaseDate)
            => Post(azFnTrackUninstall, JsonConvert.SerializeObject(new { UniqueId, ProductName = productName, ReleaseDate = releaseDate, ProductInstalledVersion }), "");

        /// <summary>True when latest is a newer version than installed.</summary>
        public static bool IsUpdateAvailable(string installed, string latest)
            => Version.TryParse(installed, out var a) && Version.TryParse(latest?.Trim().Trim('"'), out var b) && b > a;

        private static T Parse<T>(string body)
        {
            try { return JsonConvert.DeserializeObject<T>(body); }
            catch (JsonException) { return default; }
        }

        /// <summary>Posts json; returns the reply body whatever its status, or null when no reply came.</summary>
        private static async Task<string> Post(string url, string json, string code)
        {
            if (!string.IsNullOrEmpty(code))
                url += (url.Contains("?") ? "&" : "?") + "code=" + Uri.EscapeDataString(code);
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(SeldeTro.Properties.Settings.Default.licenseSrvrReqTimeout) };
                using var resp = await client.PostAsync(url, new StringContent(json ?? "", Encoding.UTF8, "application/json")).ConfigureAwait(false);
                return await resp.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is InvalidOperationException)
            {
                return null;
            }
        }
    }

    /// <summary>What a licence allows.</summary>
    public class LicenseFeatures
    {
        public string ProductName { get; private set; }
        public string LicenseType { get; private set; }
        public DateTime? ValidUpto { get; private set; }

        /// <summary>True when the licence has run out.</summary>
        public bool IsAccessBlocked => ValidUpto.HasValue && ValidUpto.Value < DateTime.Now;

        public static LicenseFeatures GetFeatures(string productName, string licenseType, DateTime? validUpto)
            => new LicenseFeatures { ProductName = productName, LicenseType = licenseType, ValidUpto = validUpto };

        /// <summary>Licence kind as shown to the user.</summary>
        public string GetDisplayType() => string.IsNullOrEmpty(LicenseType) ? "Pro" : LicenseType;
    }
}
