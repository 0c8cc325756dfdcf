/*
 * Builds one user's usage export for a date range. It collects inputs once through
 * CollectExportInputs and builds per-day aggregates. It then runs the day collections through
 * day-type, power-signal and summary steps, and writes a day summary JSON plus three gzipped JSONL
 * files into a per-user day folder. The steps must run in this order because the summary step uses
 * the anchor date that the classifier returns. Optionally the folder is zipped into a sibling
 * .day.zip.env archive with a SHA-256 hex sidecar. BuildExports also returns the collected input
 * and days so a caller can reuse them without collecting again.
 */
using KaizenModel;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using SeldeTro.Utility;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgUsageExporter
    {
        // ───────────────────────────────────────────────────────────────────────────────
        // A) EXPORTER: DAY SUMMARY + RAW APP ROWS + PROCESS LOOKUP + RAW DATE WINDOWS
        // Writes:
        //  - day_summary.json: Org + PCManifest + DayType + PowerSignal + UserSummary + Manifest
        //  - app_usage_raw.jsonl.gz: raw app usage project (1 row per gap)
        //  - process_lookup.jsonl.gz: processName + friendlyProcessName
        //  - usage_raw_windows.jsonl.gz: raw date windows (merged)
        // ───────────────────────────────────────────────────────────────────────────────

        public sealed record BuildExportsResult(
            string OutDir,
            string RootUserDir,
            string DayDir,
            BusinessLogic.OrgPolicy.CollectExportInputs.CollectResult Input,
            System.Collections.Generic.List<OrgUsageDayDto> Days,
            System.Collections.Generic.Dictionary<int, PCManifest> PcByPcId);

        /// <summary>
        /// Same fields as BuildExportsResult; BuildExports returns BuildExportsResult, not this
        /// type.
        /// </summary>
        public sealed record ToExportsAsyncResult(
            string OutDir,
            string RootUserDir,
            string DayDir,
            BusinessLogic.OrgPolicy.CollectExportInputs.CollectResult Input,
            System.Collections.Generic.List<OrgUsageDayDto> Days,
            System.Collections.Generic.Dictionary<int, PCManifest> PcByPcId);

        // Backward-compatible API: returns only OutDir
        public static string ToExports(
            int userId,
            DateTime startInclusive,
            DateTime endInclusive,
            string? outDir = null,
            bool includeZeroesInSummary = true,
            bool cleanOutDirFirst = false,
            bool compressOutput = true,
            bool writeArchive = false,
            bool deleteSourceAfterZip = false)
        {
            // Every flag is passed through unchanged, but only the export root is returned, not
            // the day folder or any archive path.
            var r = BuildExports(userId, startInclusive, endInclusive, outDir, includeZeroesInSummary, cleanOutDirFirst, compressOutput, writeArchive, deleteSourceAfterZip);
            return r.OutDir;
        }

        // New API: returns everything needed by the .exe generator
        public static BuildExportsResult BuildExports(
            int userId,
            DateTime startInclusive,
            DateTime endInclusive,
            string? outDir = null,
            bool includeZeroesInSummary = true,
            bool cleanOutDirFirst = false,
            bool compressOutput = true,
            bool writeArchive = false,
            bool deleteSourceAfterZip = false)
        {
            // --------------------
            // Output directory setup
            // --------------------
            string root = outDir ?? Path.Combine(Directory.GetCurrentDirectory(), "OrgUsageExport");
            // Layout is root/users/user-{userId}/day-{yyyyMMdd}, so userId 42 gives
            // .../users/user-42/day-<start date>. Only the start date names the folder, so a
            // multi-day range lands under its first day, and reruns with the same user and start
            // reuse that folder.
            string usersRoot = Path.Combine(root, "users");
            string rootUserDir = Path.Combine(usersRoot, $"user-{userId}");
            string dayDir = Path.Combine(rootUserDir, $"day-{startInclusive.ToString("yyyyMMdd")}");
            // This per-user meetings folder sits beside the day folders and is separate from the
            // meetings folder created inside dayDir.
            string meetingsDir = Path.Combine(rootUserDir, "meetings");

            if (cleanOutDirFirst)
            {
                // Recursively deletes the whole export root, including every other user's folders,
                // not just this user's day.
                if (Directory.Exists(root)) Directory.Delete(root, recursive: true);
            }

            // CreateDirectory also creates any missing parents (root, users, user folder) and does
            // nothing when they exist. These subfolders also mean dayDir is never empty, so the
            // compression step does not skip it as an empty directory.
            Directory.CreateDirectory(Path.Combine(dayDir, "packages"));
            Directory.CreateDirectory(Path.Combine(dayDir, "meetings"));
            Directory.CreateDirectory(meetingsDir);

            // --------------------
            // Collect inputs (shared)
            // --------------------
            var input = BusinessLogic.OrgPolicy.CollectExportInputs.Collect(userId, startInclusive, endInclusive);
            // Rule packs and the PC lookup come from the collected org rules and go to the
            // aggregate builder; pcByPcId is also returned in the result.
            var rpById = input.OrgRules.RulePacks;

            // Prepare per-PC outputs dictionary (reused later)
            var pcByPcId = input.OrgRules.PcByPcId;

            // --------------------
            // 1) Build day aggregates + raw rows
            // --------------------
            var dayAgg = BusinessLogic.OrgPolicy.BuildDayAggregates.Build(
                startInclusive,
                endInclusive,
                input,
                pcByPcId,
                rpById);

            // Days, the by-date lookup and the raw rows all come from one aggregate build. The
            // classifier and power steps receive dayByDate, while the summary step and the summary
            // writer receive days.
            var days = dayAgg.Days;
            var dayByDate = dayAgg.DayByDate;
            var rawRows = dayAgg.RawRows;

            // --------------------
            // 2) DayType classification + WorkWindow (UploadAggregator-equivalent)
            // --------------------
            string? overnightAnchorDate = BusinessLogic.OrgPolicy.DayTypeClassifier.ComputeAndApply(
                input.OrgRules.OrgPolicy,
                input.OrgRules.Processed,
                input.Usages,
                dayByDate);

            // --------------------
            // 3) Power signals per day (EvidenceEngine.BuildDaySignal-equivalent)
            // --------------------
            BusinessLogic.OrgPolicy.PowerSignalBuilder.Apply(
                startInclusive,
                endInclusive,
                input.OrgRules.OrgPolicy,
                input.OrgRules.MosByTime,
                input.OrgRules.Events,
                dayByDate);

            // --------------------
            // 4) Final pass: UserSummary + Manifest (Metrics)
            // --------------------
            BusinessLogic.OrgPolicy.UserSummaryAndManifestBuilder.Apply(
                startInclusive,
                endInclusive,
                includeZeroesInSummary,
                overnightAnchorDate,
                days,
                input.Usages,
                input.Ips,
                input.OrgRules.Processed,
                input.OrgRules.OrgPolicy,
                input.OrgRules.MosByTime,
                input.OrgRules.Events,
                input.OrgRules.PcByPcId,
                input.State.Months,
                input.Meetings,
                input.Domains,
                input.Urls,
                input.AppLabels,
                input.Labels,
                input.OrgRules.AppCats,
                input.OrgRules.DomainCats,
                input.OrgRules.PackageMap,
                input.PackagesByPackageName,
                BusinessLogic.OrgPolicy.AttentionDayFacts.Build);

            // --------------------
            // 5) Persist outputs
            // --------------------

            // Day summary (single JSON)
            BusinessLogic.OrgPolicy.RawUsageExportWriters.WriteDaySummaryJsonV1(dayDir, userId, startInclusive, endInclusive, input.OrgRules.PcByPcId, days);

            // RAW app usage project
            RawUsageExportWriters.WriteAppUsageRawJsonlGz(dayDir, userId, startInclusive, endInclusive, input, dayByDate);

            // Process lookup (processName + friendlyProcessName)
            RawUsageExportWriters.WriteProcessLookupJsonlGz(dayDir, userId, input);

            // RAW date windows (merged)
            RawUsageExportWriters.WriteUsageRawWindowsJsonlGz(dayDir, userId, input, OrgUsageExportDayClassifier.MergeWindows);

            // Printed after all four files are written and before compression, so dayDir still
            // names the uncompressed folder.
            Console.WriteLine($"✅ Exported to: {dayDir}");

            // --------------------
            // Compress output (optional)
            // --------------------
            if (compressOutput)
            {
                // Every successful return of the helper gives back the path it was given, so
                // dayDir normally stays the same. An IOException while zipping surfaces here as
                // ReadAttemptRecoveryException, and BuildExports does not return.
                string newOutDir = CompressOutputDirAndSkipIfExists(dayDir, deleteSourceAfterZip);
                if (!dayDir.Equals(newOutDir, StringComparison.OrdinalIgnoreCase))
                {
                    dayDir = newOutDir;
                }
                Console.WriteLine($"Output folder Compress success");
            }

            // Provide everything the .exe generator needs (no DB calls inside generator)
            return new BuildExportsResult(
                OutDir: root,
                RootUserDir: rootUserDir,
                DayDir: dayDir,
                Input: input,
                Days: days,
                PcByPcId: pcByPcId);
        }

        // ─────────────────────────────────────────────────────────────────────────────
        // OUTPUT ZIP
        // ─────────────────────────────────────────────────────────────────────────────
        private static bool IsDirEmpty(string dir)
        {
            // A missing directory counts as not empty; callers check existence themselves before
            // this.
            if (!Directory.Exists(dir)) return false;

            // Includes files and dirs (non-recursive is not enough if subfolders exist)
            if (Directory.EnumerateFileSystemEntries(dir, "*", SearchOption.AllDirectories).Any())
                return false;

            // Reached only when no entry exists at any depth; a single empty subfolder already
            // makes the scan above return false.
            return true;
        }

        public static void CompressEntireDirectory_SingleFile(string folderPath)
        {
            // Trimming a trailing separator lets DirectoryInfo.Name return the folder's own name
            // instead of an empty string for a path ending in a separator.
            string folder = Path.GetFullPath(folderPath.TrimEnd(Path.DirectorySeparatorChar));
            if (!Directory.Exists(folder))
                throw new DirectoryNotFoundException(folder);

            // The null-forgiving operator assumes the folder has a parent; a filesystem root has
            // none and would fail here with NullReferenceException.
            string parent = Directory.GetParent(folder)!.FullName;
            string folderName = new DirectoryInfo(folder).Name;

            // Both files sit beside the folder: day-1 becomes day-1.day.zip.env and
            // day-1.day.sha256. This sidecar name differs from the .day.zip.env.sha256 name used
            // by CompressOutputDirAndSkipIfExists.
            string zipPath = Path.Combine(parent, folderName + ".day.zip.env");
            string sha256Path = Path.Combine(parent, folderName + ".day.sha256");

            // Old outputs are removed first because FileMode.CreateNew below throws if the archive
            // already exists.
            if (File.Exists(zipPath)) File.Delete(zipPath);
            if (File.Exists(sha256Path)) File.Delete(sha256Path);

            using (var fs = new FileStream(zipPath, FileMode.CreateNew, FileAccess.Write, FileShare.None))
            using (var zip = new ZipArchive(fs, ZipArchiveMode.Create, leaveOpen: false))
            {
                // ✅ ADD THE FOLDER ITSELF
                zip.CreateEntry(folderName + "/");

                // Only files are enumerated, so empty subfolders do not appear in the archive.
                // Each entry is prefixed with the folder name, giving paths such as
                // day-1/sub/file.json under the explicit day-1/ entry.
                foreach (var file in Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories))
                {
                    // Backslashes become forward slashes so entry names use the zip separator on
                    // any host platform.
                    string rel = Path.GetRelativePath(folder, file).Replace("\\", "/");
                    string entryName = folderName + "/" + rel;

                    zip.CreateEntryFromFile(file, entryName, CompressionLevel.Optimal);
                }
            }

            // Hashing runs after the using blocks dispose the archive, so the bytes include the
            // completed zip. The whole file is read into memory.
            string hash = Sha256LowerHex(File.ReadAllBytes(zipPath));
            // Written as UTF-8 without a byte order mark, so the sidecar holds exactly the hex
            // digest and no newline.
            File.WriteAllText(sha256Path, hash, new UTF8Encoding(false));
        }

        static string Sha256LowerHex(byte[] bytes)
        {
            using var sha = System.Security.Cryptography.SHA256.Create();
            var hash = sha.ComputeHash(bytes);
            // SHA-256 yields 32 bytes, so the result is 64 lowercase hex characters.
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        public static string CompressOutputDirAndSkipIfExists(string targetDirPath, bool deleteSourceAfterZip = false)
        {
            // A missing folder is returned unchanged and no archive is written.
            if (!Directory.Exists(targetDirPath))
                return targetDirPath;

            // 0️⃣ Handle empty directory case FIRST
            if (IsDirEmpty(targetDirPath))
            {
                // An empty folder is returned unchanged without creating an archive or sidecar.
                return targetDirPath;
            }

            string parentDir = Directory.GetParent(targetDirPath)!.FullName;
            string folderName = new DirectoryInfo(targetDirPath).Name;

            // The archive sits beside the folder, and the sidecar appends .sha256 to the full
            // archive name, for example day-1.day.zip.env.sha256.
            string archiveDirPath = Path.Combine(parentDir, folderName + ".day.zip.env");
            string archive256Path = archiveDirPath + ".sha256";

            if (File.Exists(archiveDirPath)) File.Delete(archiveDirPath);
            if (File.Exists(archive256Path)) File.Delete(archive256Path);

            try
            {
                using (var fs = new FileStream(archiveDirPath, FileMode.CreateNew))
                using (var zip = new ZipArchive(fs, ZipArchiveMode.Create))
                {
                    // Entry names are relative to the folder with no folder-name prefix, unlike
                    // CompressEntireDirectory_SingleFile, and use the default compression level.
                    foreach (var file in Directory.EnumerateFiles(targetDirPath, "*", SearchOption.AllDirectories))
                    {
                        string rel = Path.GetRelativePath(targetDirPath, file);
                        zip.CreateEntryFromFile(file, rel.Replace("\\", "/"));
                    }
                }

                // The finished archive is read and hashed twice and the two digests are compared.
                // A mismatch raises IOException, which the catch below handles like any other I/O
                // failure.
                byte[] bytes1 = File.ReadAllBytes(archiveDirPath);
                byte[] hash1 = System.Security.Cryptography.SHA256.HashData(bytes1);

                byte[] bytes2 = File.ReadAllBytes(archiveDirPath);
                byte[] hash2 = System.Security.Cryptography.SHA256.HashData(bytes2);

                if (!hash1.SequenceEqual(hash2))
                    throw new IOException("ZIP verification mismatch.");

                File.WriteAllText(
                    archive256Path,
                    Convert.ToHexString(hash2).ToLowerInvariant(),
                    new UTF8Encoding(false));

                // The source folder is deleted only after both the archive and the sidecar are
                // written, yet the returned path still names the deleted folder.
                if (deleteSourceAfterZip)
                    Directory.Delete(targetDirPath, recursive: true);

                return targetDirPath;
            }
            catch (IOException)
            {
                // The partial archive and sidecar are removed so a later run does not find a
                // half-written pair.
                if (File.Exists(archiveDirPath)) File.Delete(archiveDirPath);
                if (File.Exists(archive256Path)) File.Delete(archive256Path);
            }

            // Reached only after an IOException was caught and cleaned up. Any other exception
            // type leaves the try directly, without that cleanup.
            throw new ReadAttemptRecoveryException("Unreachable");
        }
    }
}
