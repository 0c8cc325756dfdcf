using System.IO;

namespace SeldeTro
{
    // gap: needed by CustomDbContext.cs (store location); core-b owns staticClassApplication.
    public static partial class staticClassApplication
    {
        /// <summary>The program's data folder (no trailing separator); the local store lives here.</summary>
        public static string appPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BrimeRex");

        // gap: needed by RetentionCleanupService.cs (screenshot folder; staticClassApplication.cs declares it too).
        public static string DirectoryScreenshots;
    }
}
