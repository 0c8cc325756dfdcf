// Stand-in for Syncfusion.Licensing (Syncfusion's licence key registry, not served here): registering a key
// is accepted and does nothing else.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey) { }
    }
}
