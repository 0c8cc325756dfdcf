using System.Configuration;

namespace SeldeTro
{
    /// <summary>
    /// Base addresses and function keys of the web services the program calls. Everything is
    /// built from the appSettings key ApiBaseUrl (App.config), so one setting moves all of them;
    /// each key can also be set on its own in appSettings.
    /// </summary>
    public static class ApiConfig
    {
        private static string Setting(string key, string fallback)
        {
            var v = ConfigurationManager.AppSettings[key];
            return string.IsNullOrWhiteSpace(v) ? fallback : v;
        }

        public static string BaseUrl => Setting("ApiBaseUrl", "http://127.0.0.1:5080").TrimEnd('/');
        public static string FunctionKey => Setting("ApiFunctionKey", "k");

        // Office (org policy) functions: {OpBaseUrl}/{function}?code={key}
        public static string OpBaseUrl => Setting("OpBaseUrl", BaseUrl + "/api");
        public static string OpKeyGetMyCode => Setting("OpKeyGetMyCode", FunctionKey);
        public static string OpKeyCreate => Setting("OpKeyCreate", FunctionKey);
        public static string OpKeyJoin => Setting("OpKeyJoin", FunctionKey);
        public static string OpKeySync => Setting("OpKeySync", FunctionKey);
        public static string OpKeyPush => Setting("OpKeyPush", FunctionKey);
        public static string OpKeyProfilePush => Setting("OpKeyProfilePush", FunctionKey);
        public static string OpKeyLeave => Setting("OpKeyLeave", FunctionKey);
        public static string OpKeyMakeMaster => Setting("OpKeyMakeMaster", FunctionKey);
        public static string OpKeyOtpRequest => Setting("OpKeyOtpRequest", FunctionKey);
        public static string OpKeyOtpVerify => Setting("OpKeyOtpVerify", FunctionKey);
        public static string OpKeyWebToggle => Setting("OpKeyWebToggle", FunctionKey);
        public static string OpKeyUsagePush => Setting("OpKeyUsagePush", FunctionKey);
        public static string OpKeyUsageQuery => Setting("OpKeyUsageQuery", FunctionKey);
        public static string OpKeyUsageQueryMember => Setting("OpKeyUsageQueryMember", FunctionKey);
        public static string OpKeyScreenshotUpload => Setting("OpKeyScreenshotUpload", FunctionKey);
        public static string OpKeyScreenshotQuery => Setting("OpKeyScreenshotQuery", FunctionKey);
        public static string OpKeyClearData => Setting("OpKeyClearData", FunctionKey);
        public static string OpKeyRemoveMember => Setting("OpKeyRemoveMember", FunctionKey);

        // Other services
        public static string AccessRequestBaseUrl => BaseUrl + "/api/";
        public static string SeekAuthUrl => BaseUrl + "/api/seekAuthorization?code=" + FunctionKey;
        public static string NegotiateUrl => BaseUrl + "/api/negotiatenew?code=" + FunctionKey + "&requestId=";
        public static string CampaignUrl => BaseUrl + "/api?code=";
        public static string CategorySetUrl => BaseUrl + "/api/SetCategory?code=" + FunctionKey;
        public static string CategoryGetUrl => BaseUrl + "/api/GetCategory?code=" + FunctionKey;
        public static string CategoryLookupUrl => BaseUrl + "/api.php";
        public static string PublicIpUrl => BaseUrl + "/ip";
        public static string PublicIpJsonUrl => BaseUrl + "/ip?format=json";
        public static string IpInfoUrl => BaseUrl + "/json/";
        public static string SendEmailWithAttachmentUrl => BaseUrl + "/api/sendEmailWithAttachment";
    }

    /// <summary>
    /// Mail settings by name (mailserver, username, password, domain, sslenable, port): the
    /// environment (SMTP_HOST, SMTP_PORT) first, then appSettings, then the SMTP stand-in on this
    /// machine (127.0.0.1:2525, no SSL).
    /// </summary>
    public static class Config
    {
        public static string Read(string key)
        {
            var env = key == "mailserver" ? Environment.GetEnvironmentVariable("SMTP_HOST")
                    : key == "port" ? Environment.GetEnvironmentVariable("SMTP_PORT") : null;
            if (!string.IsNullOrEmpty(env)) return env;
            var v = ConfigurationManager.AppSettings[key];
            if (v != null) return v;
            switch (key)
            {
                case "mailserver": return "127.0.0.1";
                case "port": return "2525";
                case "sslenable": return "false";
                case "username": return "reports@localhost";
                default: return "";
            }
        }
    }
}
