/*
 * Deletes tracking data older than a configurable number of days, at most once per UTC day, and
 * periodically compacts the database. RunIfDue reads the retention window and its bookkeeping
 * dates from a current-user registry key. It prunes rows across several tables through
 * CustomDbContext, deletes screenshot files by last write time, then records the day. A VACUUM
 * follows when the last recorded one is at least a week old or was never recorded. Each step
 * catches and logs its own errors, so one failing step does not stop the others.
 */
using System.IO;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public static class RetentionCleanupService
    {
        public const int DefaultDays = 100;
        static string RegPath = @"Software\BrimeRex";

        public static int RetentionDays
        {
            // A missing or unparseable value parses to 0, and anything under 7 falls back to
            // DefaultDays, so "3" gives 100 while "30" gives 30.
            get { int.TryParse(RegGet("RetentionDays"), out int d); return d >= 7 ? d : DefaultDays; }
        }

        public static void RunIfDue()
        {
            try
            {
                int days = RetentionDays;
                string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
                // The guard uses the UTC date, while the cutoff below uses local time. The pruning
                // helpers swallow their own errors, so the date is still stored after a failed
                // prune.
                if (RegGet("LastRetentionDate") == today) return; // once/day

                DateTime cut = DateTime.Now.AddDays(-days);
                int rows = PruneRows(cut);
                int files = PruneScreenshotFiles(cut);
                RegSet("LastRetentionDate", today);
                staticClassApplication.logger?.Info($"Retention: removed {rows} DB rows + {files} screenshot files older than {days} days.");

                // Weekly-ish VACUUM to shrink the file after big deletes
                if (WeeksSince(RegGet("LastVacuumUtc")) >= 1)
                {
                    Vacuum();
                    RegSet("LastVacuumUtc", DateTime.UtcNow.ToString("o"));
                }
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("RetentionCleanup: " + ex.Message); }
        }

        static int PruneRows(DateTime cut)
        {
            int total = 0;
            try
            {
                using var db = new CustomDbContext();
                // Each ExecuteDelete runs as its own statement; if one throws, the later tables
                // are skipped and the count so far is returned.
                total += db.AppUserCurrentUsageDayWiseFullDetails.Where(x => x.DtTimestamp < cut).ExecuteDelete();
                total += db.AppUserCurrentUsageDayWises.Where(x => x.DtTimestamp < cut).ExecuteDelete();
                total += db.CategoryDailyUsages.Where(x => x.DtTimestamp < cut).ExecuteDelete();
                total += db.DomainVisitedLists.Where(x => x.DtTimestamp < cut).ExecuteDelete();
                total += db.UrlVisitedLists.Where(x => x.DtTimestamp < cut).ExecuteDelete();
                total += db.RulesBrokens.Where(x => x.DtTimestamp < cut).ExecuteDelete();
                total += db.AppTitleUsages.Where(x => x.DtTimestamp < cut).ExecuteDelete();
                total += db.SystemStateEvents.Where(x => x.Timestamp < cut).ExecuteDelete();
                // Sessions are aged by when they ended, not when they started.
                total += db.ZenModeSessions.Where(x => x.EndTime < cut).ExecuteDelete();
                total += db.IpTrackingLogs.Where(x => x.dtTs < cut).ExecuteDelete();
                total += db.RandomPicss.Where(x => x.dtTs < cut).ExecuteDelete();
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("RetentionCleanup PruneRows: " + ex.Message); }
            return total;
        }

        static int PruneScreenshotFiles(DateTime cut)
        {
            int n = 0;
            try
            {
                string dir = staticClassApplication.DirectoryScreenshots;
                if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir)) return 0;
                // Only files directly in the folder are checked; a file that cannot be read or
                // deleted is skipped and not counted.
                foreach (var f in Directory.EnumerateFiles(dir))
                {
                    try { if (File.GetLastWriteTime(f) < cut) { File.Delete(f); n++; } } catch { }
                }
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("RetentionCleanup PruneScreenshotFiles: " + ex.Message); }
            return n;
        }

        static void Vacuum()
        {
            try
            {
                using var db = new CustomDbContext();
                db.Database.ExecuteSqlRaw("VACUUM;");
                staticClassApplication.logger?.Info("Retention: VACUUM done (reclaimed free space).");
            }
            catch (Exception ex) { staticClassApplication.logger?.Warn("RetentionCleanup VACUUM: " + ex.Message); }
        }

        static string RegGet(string name)
        {
            // Returns an empty string when the key or value is absent, the value is not a string,
            // or access fails.
            try { using var k = Registry.CurrentUser.OpenSubKey(RegPath); return k?.GetValue(name) as string ?? ""; } catch { return ""; }
        }
        static void RegSet(string name, string value)
        {
            try { using var k = Registry.CurrentUser.CreateSubKey(RegPath); k?.SetValue(name, value ?? ""); } catch { }
        }
        static double WeeksSince(string iso)
        {
            // Parses the round-trip timestamp stored after a vacuum, so 10.5 days ago gives 1.5. A
            // missing or unreadable value gives double.MaxValue, which triggers a vacuum.
            if (DateTime.TryParse(iso, null, System.Globalization.DateTimeStyles.RoundtripKind, out var t))
                return (DateTime.UtcNow - t).TotalDays / 7.0;
            return double.MaxValue;
        }
    }
}
