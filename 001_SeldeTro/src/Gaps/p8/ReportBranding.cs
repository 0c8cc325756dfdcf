using System;
using System.IO;
using Microsoft.Win32;

namespace SeldeTro.BusinessLogic
{
    // gap: needed by Dashboard/Team/TeamReportHtml.cs (company name and logo in the report header)
    public static partial class ReportBranding
    {
        private static string ReadValue(string name)
        {
            if (string.IsNullOrEmpty(RegPath) || string.IsNullOrEmpty(name)) return "";
            using var key = Registry.CurrentUser.OpenSubKey(RegPath);
            return key?.GetValue(name) as string ?? "";
        }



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
