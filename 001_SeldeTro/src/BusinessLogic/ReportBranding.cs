using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Org Admin branding surfaced to operations: the organization's company
    /// name and logo, as recorded in HKCU by Admin → Company info. Reports
    /// (PDF footers) and Preferences → About show these so a certificate or
    /// support screenshot identifies the deploying organization.
    /// </summary>
    public static partial class ReportBranding
    {
        /// <summary>
        /// HKCU subkey holding the branding values, resolved once when the class is first used.
        /// </summary>
        private static string RegPath { get; } = staticClassApplication._read(new ushort[] { 1100, 1127, 1043, 1111, 200, 296, 506, 1138, 1129, 1117, 247, 344, 1054, 1092, 1024, 302, 273, 1143 });
        /// <summary>
        /// Registry value name for the company name, resolved again on each access.
        /// </summary>
        private static string NameVal => staticClassApplication.f(12);
        private static string LogoVal => staticClassApplication.f(13);
        /// <summary>
        /// Cap on the logo file size (2 MB) — a logo is meant to be
        /// a small branding image, not media. Larger files are rejected.
        /// </summary>
        public const long MaxLogoBytes = 2L * 1024 * 1024;

        // Memoised so the logo file is read and encoded once per distinct logo
        // path rather than multiple times per export.
        private static string? _cachedUri;
        /// <summary>
        /// Logo path that _cachedUri was built from; a different path means the cache no longer
        /// applies and the logo must be read and encoded again.
        /// </summary>
        private static string? _cachedFor;
    }
}
