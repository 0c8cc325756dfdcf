using System.IO;

namespace SeldeTro
{
    /// <summary>
    /// Creates the local store (baseuser.sqlite at staticClassApplication.appPath) and keeps a copy of
    /// it in a fallback folder.
    /// </summary>
    public static class staticClassDataBaseInit
    {
        /// <summary>Folder of the fallback copy: the program's folder in the user's local app data.</summary>
        public static string FallbackFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BrimeRex", "Fallback");

        /// <summary>
        /// Creates the data folder and the store with every table if they are missing, and returns
        /// a live context on it (the one the start hands to staticClassApplication.ucCustomDbContextObj).
        /// </summary>
        public static CustomDbContext InitDatabase()
        {
            Directory.CreateDirectory(staticClassApplication.appPath);
            var db = new CustomDbContext(false);
            db.Database.EnsureCreated();
            return db;
        }

        /// <summary>
        /// Copies the store to FallbackFolder. The copy is read with shared access, so a store in
        /// use is copied as it stands; without a store nothing is copied.
        /// </summary>
        public static void CopyToFallbackLocation()
        {
            string source = CustomDbContext.DbFilePath;
            if (!File.Exists(source))
                return;
            Directory.CreateDirectory(FallbackFolder);
            string target = Path.Combine(FallbackFolder, CustomDbContext.DbFileName);
            using var from = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            using var to = new FileStream(target, FileMode.Create, FileAccess.Write);
            from.CopyTo(to);
        }
    }
}
