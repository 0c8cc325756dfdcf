using System;
using System.IO;
using Microsoft.Win32;

namespace SeldeTro.BusinessLogic
{
    public static partial class ReportBranding
    {
        // BusinessLogic/OrgPolicy/OrgPolicyExporter.cs and OrgPolicyApplier.WipeSteps.cs read and write these: the office
        // document carries the report branding.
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

        // Dashboard/Team/TeamReportHtml.cs reads these (company name and logo in the report header).

        public static bool HasLogo => LogoPath.Length > 0 && File.Exists(LogoPath) && new FileInfo(LogoPath).Length <= MaxLogoBytes;

        /// <summary>The logo as an inline &lt;img&gt; of the given height (a data URI), or "" without a logo.</summary>
        public static string LogoImgTag(int height)
        {
            if (!HasLogo) return "";
            var path = LogoPath;
            if (_cachedFor != path)
            {
                var ext = Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
                var mime = ext == "png" ? "image/png" : ext == "gif" ? "image/gif" : ext == "svg" ? "image/svg+xml" : "image/jpeg";
                _cachedUri = "data:" + mime + ";base64," + Convert.ToBase64String(File.ReadAllBytes(path));
                _cachedFor = path;
            }
            return "<img src=\"" + _cachedUri + "\" alt=\"\" style=\"height:" + height + "px\">";
        }
    }
}
