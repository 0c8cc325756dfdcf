using Microsoft.Win32;

namespace SeldeTro.BusinessLogic
{
    // gap: needed by BusinessLogic/OrgPolicy/OrgPolicyExporter.cs and OrgPolicyApplier.5.cs (the office document carries the report branding)
    public static partial class ReportBranding
    {
        public static string CompanyName => Read(NameVal);
        public static string LogoPath => Read(LogoVal);

        /// <summary>Takes the office's branding: the company name, and the logo when its hash differs from the one held.</summary>
        public static void ApplyFromSnapshot(string companyName, string logoBase64, string logoHash)
        {
            try
            {
                using var key = Registry.CurrentUser.CreateSubKey(RegPath);
                key.SetValue(NameVal, companyName ?? "");
                if (string.IsNullOrEmpty(logoBase64)) return;
                string path = System.IO.Path.Combine(staticClassApplication.appPath, "office_logo.png");
                if (LogoPath == path && System.IO.File.Exists(path) && OrgPolicy.OrgCompanyLogoCodec.Hash(System.IO.File.ReadAllBytes(path)) == logoHash) return;
                System.IO.File.WriteAllBytes(path, System.Convert.FromBase64String(logoBase64));
                key.SetValue(LogoVal, path);
            }
            catch (System.Exception ex) { staticClassApplication.logger?.Warn("Office branding: " + ex.Message); }
        }

        private static string Read(string name)
        {
            try { using var key = Registry.CurrentUser.OpenSubKey(RegPath); return key?.GetValue(name)?.ToString() ?? ""; }
            catch { return ""; }
        }
    }
}
