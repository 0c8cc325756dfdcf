using System.IO;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

namespace SeldeTro
{
    /// <summary>The machine-wide data folder (ProgramData\BrimeRex), created on first use.</summary>
    public static class ProgramDataPath
    {
        public static string GetAppDataDirectory()
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BrimeRex");
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    public static class AppPath
    {
        /// <summary>The installed program's exe (the running BrimeRex.exe).</summary>
        public static string GetInstalledAppExeForAppSource() => Application.ExecutablePath;
    }

    public static class FileSecurityHelper
    {
        /// <summary>Gives the Administrators group ownership and full control of the file; logs and goes on where that is refused.</summary>
        public static void ApplyAdminTakeOwnership(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
            try
            {
                var admins = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                var sec = File.GetAccessControl(path);
                sec.SetOwner(admins);
                sec.AddAccessRule(new FileSystemAccessRule(admins, FileSystemRights.FullControl, AccessControlType.Allow));
                File.SetAccessControl(path, sec);
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is PlatformNotSupportedException || ex is NotImplementedException || ex is InvalidOperationException || ex is IOException)
            {
                NLog.LogManager.GetCurrentClassLogger().Debug("ApplyAdminTakeOwnership: " + ex.Message);
            }
        }
    }

    public static class CommonWithConfig
    {
        /// <summary>A stable id of this machine and Windows user (hash of both names).</summary>
        public static string DeviceId { get; } = Hash(Environment.MachineName + "|" + Environment.UserName);

        private static string Hash(string s)
        {
            using var sha = SHA256.Create();
            return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(s)), 0, 16).Replace("-", "");
        }
    }

    public static class GlobalUtilities
    {
        /// <summary>Sync id of the user signed in to the office, or null.</summary>
        public static string staticloggedUser;
    }

    public static class AppRuntimeConfig
    {
        /// <summary>Sync id of the office this machine has joined, or null.</summary>
        public static string OrgSyncId;
    }
}
