using System.Threading.Tasks;

namespace KaizenLicenseUtility
{
    // gap: needed by Program.cs (--UNINSTALL path); the client library belongs to the data-store part
    public static partial class LicUtilityCl
    {
        public static Task TrackUninstallAsync(string tokenSource, string releaseDate) => Task.CompletedTask;
    }
}
