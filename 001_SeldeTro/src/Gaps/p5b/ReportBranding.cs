using Microsoft.Win32;

namespace SeldeTro.BusinessLogic
{
    // gap: needed by BusinessLogic/OrgPolicy/OrgPolicyExporter.cs (the office document carries the report branding)
    public static partial class ReportBranding
    {
        public static string CompanyName => Read(NameVal);
        public static string LogoPath => Read(LogoVal);

        private static string Read(string name)
        {
            try { using var key = Registry.CurrentUser.OpenSubKey(RegPath); return key?.GetValue(name)?.ToString() ?? ""; }
            catch { return ""; }
        }
    }
}
