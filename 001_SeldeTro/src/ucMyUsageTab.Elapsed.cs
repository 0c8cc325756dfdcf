/*
 * Builds, uploads, checks and reloads one day's per-app usage for the control. UploadTodayUsage
 * turns the live per-app totals and their time buckets into a fresh day payload and sends it
 * through DocumentUserReport. It then merges the local daily report into the shared _tempLogsData.
 * ValidateAndRecoverMissedLogs compares a payload against the apps monitored today and adds a
 * recovered or placeholder entry for each app that is absent. The two server loaders fetch a day's
 * logs and rebuild the shared _usageByApp, _sourcePerApp and the matching day total from them,
 * then hand that state to ConsolidateAndUpdateDisplay and repaint the tabs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        /// <summary>
        ///     Uploads live activity to the server for today's usage
        /// </summary>
        private async Task UploadTodayUsage(Dictionary<string, TimeSpan> usageByApp,
            Dictionary<string, (DateTime Start, DateTime End, string Status)> liveBuckets)
        {
            // The steps run in order inside one try. The payload is filled before it is uploaded,
            // and the merge into _tempLogsData runs only after the upload returns, so an exception
            // in any step is logged and skips the steps after it. The merge reads the local daily
            // report, not logsData, so it does not depend on what was uploaded.
            try
            {
                // Create logs payload
                var logsData = new AllMyLogsForTheDay();

                // Add entries from current usage from local
                AddLocalEntriesToLogData(logsData, usageByApp, liveBuckets);

                // Upload today's logs
                await DocumentUserReport(_user.UserId, logsData);

                // Add entries from the server report
                AddServerEntriesToLogData();

                // The count is of the entries built locally into logsData; AppUsageLogs is
                // non-null here because AddLocalEntriesToLogData creates it when missing.
                SimpleLogger.Log($"Uploaded usage data with {logsData.AppUsageLogs.Count} apps to the server");
            }
            catch (Exception ex)
            {
                SimpleLogger.LogError($"Failed to upload usage data: {ex.Message}");
            }
        }

        /// <summary>
        /// Writes one entry per app in usageByApp into logsData, keyed by module id, so a later
        /// entry for the same id replaces an earlier one. Apps without a live bucket, or whose
        /// daily rule says they are not monitored today, get no entry; apps with no rule at all are
        /// still logged.
        /// </summary>
        private void AddLocalEntriesToLogData(
            AllMyLogsForTheDay logsData,
            Dictionary<string, TimeSpan> usageByApp,
            Dictionary<string, (DateTime Start, DateTime End, string Status)> liveBuckets)
        {
            var missedLogsValidationPass = false;
            // The flag is set at the end of the first pass and nothing resets it, so the body runs
            // exactly once.
            while (missedLogsValidationPass == false)
            {
                if (logsData.AppUsageLogs == null)
                    logsData.AppUsageLogs = new List<AppUsageLog>();

                foreach (var app in usageByApp)
                {
                    // Name-to-id lookup; the value becomes the entry's ModuleId, and existing
                    // entries are matched on that id below.
                    var appId = AppRegistry.GetApplicationById(app.Key);

                    // Skip if bucket not found (safety check)
                    if (!liveBuckets.TryGetValue(app.Key, out var bucket))
                    {
                        SimpleLogger.Warn($"No live bucket found for app '{app.Key}', skipping log creation.");
                        continue;
                    }

                    // Skip apps not monitored today
                    var appRule = DailyUsageRules.LoadDailyUsageConfig().FirstOrDefault(r =>
                        r.AppName.Equals(app.Key, StringComparison.OrdinalIgnoreCase));
                    // The rule list is reloaded for each app and the name match ignores case, so a
                    // rule for "Notes" also governs the key "notes".
                    if (appRule != null && !appRule.IsMonitoredToday())
                        continue;

                    // Format status (e.g. ACTIVE, PAUSED)
                    var status = bucket.Status;
                    // Only the exact status ACTIVE gets a session suffix, numbered one past
                    // _todaySession: with _todaySession at 2 and key "Notes" the name becomes
                    // "Notes (Session 3) [OFFLINE]", and any other status gives "Notes [OFFLINE]".
                    var sessionInfo = status switch
                    {
                        "ACTIVE" => $" (Session {_todaySession + 1})",
                        _ => string.Empty
                    };

                    // Build log entry
                    var usageLog = new AppUsageLog
                    {
                        AppName = $"{app.Key}{sessionInfo} [OFFLINE]",
                        Duration = app.Value,
                        ModuleId = appId,
                        StartTime = bucket.Start,
                        EndTime = bucket.End,
                        LoggedAt = DateTime.Now
                    };

                    // Replace existing entry if present, otherwise add new one
                    var existing = logsData.AppUsageLogs
                        .FirstOrDefault(x => x.ModuleId == AppRegistry.GetApplicationById(app.Key));
                    // Replacing in place keeps the list at one entry per module id and keeps the
                    // entry's position; two usage keys that map to the same id leave only the
                    // later one.
                    if (existing != null)
                    {
                        var index = logsData.AppUsageLogs.IndexOf(existing);
                        logsData.AppUsageLogs[index] = usageLog;
                    }
                    else
                    {
                        logsData.AppUsageLogs.Add(usageLog);
                    }
                }

                missedLogsValidationPass = true;
            }
        }

        /// <summary>
        ///     Validates that all apps monitored today are present in log data
        ///     and recovers any missed entries from local database
        /// </summary>
        private async Task<List<AppUsageLog>> ValidateAndRecoverMissedLogs(AllMyLogsForTheDay logData)
        {
            // Holds only the entries this call adds, so the caller gets the recovered and
            // placeholder entries separately while logData itself is also extended in place.
            var recoveredLogs = new List<AppUsageLog>();

            try
            {
                SimpleLogger.Log("=== MISSED LOGS VALIDATION ===");

                // Get apps monitored today
                var monitoredApps = GetAppsMonitoredToday();
                SimpleLogger.Log($"Apps monitored today: {string.Join(", ", monitoredApps.Select(a => a.AppName))}");

                // Get current log contents
                var loggedApps = logData.AppUsageLogs?.Select(l => l.ModuleId).ToList() ?? new List<int>();
                SimpleLogger.Log($"Apps in current log data: {loggedApps.Count}");

                // Find missing apps
                var missingApps = new List<string>();
                // An app counts as logged when any entry carries its module id, whatever that
                // entry's name or duration; apps whose name maps to id 0 are skipped and never
                // recovered.
                foreach (var monitoredApp in monitoredApps)
                {
                    var appId = AppRegistry.GetApplicationById(monitoredApp.AppName);

                    if (appId == 0) continue;

                    var isLogged = loggedApps.Contains(appId);
                    if (!isLogged)
                    {
                        missingApps.Add(monitoredApp.AppName);
                        SimpleLogger.Log(
                            $"❌ MISSING: {monitoredApp.AppName} (ID: {appId}) - present in log data but no entry found");
                    }
                    else
                    {
                        // First cannot fail here: the id was found in loggedApps, which was built
                        // from this same list.
                        var log = logData.AppUsageLogs.First(x => x.ModuleId == appId);
                        SimpleLogger.Log(
                            $"✅ FOUND: {monitoredApp.AppName} - {log.Duration.FormatTimeComplete()} duration, {log.AppName}");
                    }
                }

                SimpleLogger.Log($"=== VALIDATION SUMMARY ===");
                SimpleLogger.Log($"Monitored apps: {monitoredApps.Count}");
                SimpleLogger.Log($"Logged apps: {loggedApps.Count}");
                SimpleLogger.Log($"Missing apps: {missingApps.Count}");

                // With nothing missing the method returns the empty list and leaves logData
                // untouched.
                if (missingApps.Count == 0)
                {
                    SimpleLogger.Log("✅ All monitored apps are present in log data");
                    return recoveredLogs; // No missing logs to recover
                }

                // Initialize recovery statistics
                var recoveryStats = new RecoveryStats();

                if (logData.AppUsageLogs == null)
                    logData.AppUsageLogs = new List<AppUsageLog>();

                // Attempt recovery for each missing app
                foreach (var missingApp in missingApps)
                {
                    SimpleLogger.Log($"Attempting recovery for: {missingApp}");

                    // Recovery is attempted one app at a time, awaiting each call, for today's
                    // date.
                    var recovered = await AttemptAdvancedRecovery(missingApp, DateTime.Today);

                    // Each missing app gets exactly one added entry: the recovered one if
                    // AttemptAdvancedRecovery returns an entry, otherwise a placeholder from
                    // CreatePlaceholderLog, which also counts as a failed recovery. With three
                    // missing apps of which one is recovered, the stats end at LocalRecovered 1,
                    // PlaceholderCreated 2 and FailedRecovery 2.
                    if (recovered != null)
                    {
                        // logData.AppUsageLogs was created above when the input had no list.
                        logData.AppUsageLogs.Add(recovered);
                        recoveredLogs.Add(recovered);
                        recoveryStats.LocalRecovered++;
                        SimpleLogger.Log($"🎉 RECOVERED from local: {missingApp}");
                    }
                    else
                    {
                        // Always create placeholder (no server check)
                        var placeholder = CreatePlaceholderLog(missingApp);
                        logData.AppUsageLogs.Add(placeholder);
                        recoveredLogs.Add(placeholder);
                        recoveryStats.PlaceholderCreated++;
                        SimpleLogger.Log($"⚠️ PLACEHOLDER for: {missingApp} (no real data found)");
                        recoveryStats.FailedRecovery++;
                        SimpleLogger.Log($"❌ RECOVERY FAILED: {missingApp} - no data found anywhere");
                    }
                }

                // Comprehensive summary
                SimpleLogger.Log($"=== RECOVERY SUMMARY ===");
                SimpleLogger.Log($"Total missing apps: {missingApps.Count}");
                SimpleLogger.Log($"Recovered from local database: {recoveryStats.LocalRecovered}");
                SimpleLogger.Log($"Recovered from server: {recoveryStats.ServerRecovered}");
                SimpleLogger.Log($"Placeholders created: {recoveryStats.PlaceholderCreated}");
                SimpleLogger.Log($"Previous backup recovered: {recoveryStats.RawDataRecovered}");
                SimpleLogger.Log($"Recovery failed completely: {recoveryStats.FailedRecovery}");

                if (recoveryStats.AllDataRecovered)
                {
                    SimpleLogger.Log("✅ ALL MISSING APPS SUCCESSFULLY RECOVERED");
                }
                else
                {
                    var totalRecovered = recoveryStats.TotalRecovered;
                    SimpleLogger.Log($"⚠️ PARTIAL SUCCESS: Recovered {totalRecovered} of {missingApps.Count} apps");
                }

                SimpleLogger.Log($"=== VALIDATION COMPLETE ===");
            }
            catch (Exception ex)
            {
                // An exception is logged and not rethrown; entries added before it stay in both
                // logData and the returned list.
                SimpleLogger.LogError(ex);
            }

            return recoveredLogs;
        }

        /// <summary>
        /// Fills the shared usage state with yesterday's server logs. The request goes through
        /// LoadTodayLogsFromServerAsync with yesterday's yyyyMMdd key, so on the 15th it asks for
        /// the 14th.
        /// </summary>
        private async Task LoadYesterdayUsageFromServer()
        {
            try
            {
                // Calculate yesterday's date range
                var today = DateTime.Today;
                var yesterday = today.AddDays(-1);
                var yesterdayKey = yesterday.ToString("yyyyMMdd");

                Console.WriteLine($"Loading yesterday's usage data for {yesterdayKey} from server...");

                // Get yesterday's logs from server
                var serverLogsData = await LoadTodayLogsFromServerAsync(yesterdayKey);

                // Clear existing data
                _yesterdayTotalUsage = TimeSpan.Zero;
                // These clears run only after the fetch returns, so the previous values stay in
                // place while it is pending; every return path below leaves the fields either
                // empty or rebuilt.
                _usageByApp.Clear();
                _sourcePerApp.Clear();

                // Handle empty response
                if (serverLogsData?.AppUsageLogs == null || !serverLogsData.AppUsageLogs.Any())
                {
                    Console.WriteLine("No yesterday's data found on server");
                    LogDateValidationLabel($"No usage data found for {yesterday:MMM dd}", warning: true);
                    return;
                }

                // Filter logs to yesterday only
                var yesterdayLogs = serverLogsData.AppUsageLogs
                    .Where(l =>
                        l.StartTime.Date == yesterday || l.EndTime.Date == yesterday) // Filter by yesterday's date
                    .ToList();

                // The filter above keeps an entry when either its start or its end falls on
                // yesterday. A session running from 23:50 the day before into yesterday is kept
                // with its whole duration, as is one running from 23:50 yesterday into today.
                if (!yesterdayLogs.Any())
                {
                    Console.WriteLine("No entries found for yesterday specifically");
                    LogDateValidationLabel($"No usage for {yesterday:MMM dd}", warning: true);
                    return;
                }

                // Process yesterday's logs
                var processedApps = new HashSet<string>();

                // Names are trimmed before they are used as keys, so " App" and "App" add into one
                // total, and blank names are skipped without touching the day total. Each kept
                // entry adds its duration to both the day total and its app's total, and tags the
                // app's source as "yesterday".
                foreach (var appLog in yesterdayLogs)
                {
                    var appName = appLog.AppName?.Trim();
                    if (string.IsNullOrWhiteSpace(appName))
                        continue;

                    // Add usage time
                    _yesterdayTotalUsage = _yesterdayTotalUsage.Add(appLog.Duration);

                    // Track per-app totals and source
                    if (!_usageByApp.ContainsKey(appName))
                        _usageByApp[appName] = TimeSpan.Zero;

                    _usageByApp[appName] = _usageByApp[appName].Add(appLog.Duration);
                    _sourcePerApp[appName] = "yesterday";

                    processedApps.Add(appName);
                }

                // processedApps only feeds this count of distinct names.
                Console.WriteLine(
                    $"Loaded yesterday's usage for {yesterdayKey}: {yesterdayLogs.Count} entries, {processedApps.Count} unique apps");
                LogDateValidationLabel($"Loaded usage for {yesterday:MMM dd}");

                // Use the consistent data pipeline
                await ConsolidateAndUpdateDisplay(_usageByApp, _yesterdayTotalUsage, "yesterday");

                // FORCE immediate UI update
                ForceImmediateUIUpdate();

                // Both tabs are repainted after the data pipeline and the forced update have run,
                // so they draw from the rebuilt state.
                TabGeneral.Invalidate();
                TabDebug.Invalidate();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to load yesterday's usage from server: {ex.Message}");
                LogDateValidationLabel("Failed to load yesterday's data from server", warning: true);

                // On any failure the yesterday total and both per-app maps are emptied, so no
                // partial totals from an interrupted loop remain.
                _yesterdayTotalUsage = TimeSpan.Zero;
                _usageByApp.Clear();
                _sourcePerApp.Clear();
            }
        }

        /// <summary>
        /// Same flow as the yesterday loader, but for today's key, with sources tagged "server" and
        /// with ResetTabUsageUI called when there is nothing to show.
        /// </summary>
        private async Task LoadTodayUsageFromServer()
        {
            try
            {
                // Get today's date string
                var today = DateTime.Today;
                var targetKey = today.ToString("yyyyMMdd");

                Console.WriteLine($"Loading usage data for {targetKey} from server...");

                // Get server logs for this specific day
                var serverLogsData = await LoadTodayLogsFromServerAsync(targetKey);


                // Clear existing data
                _todayTotalUsage = TimeSpan.Zero;
                _usageByApp.Clear();
                _sourcePerApp.Clear(); // IMPORTANT: Reset source tags first

                // Handle empty response gracefully
                if (serverLogsData?.AppUsageLogs == null || !serverLogsData.AppUsageLogs.Any())
                {
                    Console.WriteLine("No usage data found on server for today");
                    LogDateValidationLabel("No usage data available from server", warning: true);

                    ResetTabUsageUI();

                    return;
                }

                // Filter logs to today only (remove yesterday's logs that may have synced to same date from server)
                var todayLogs = serverLogsData.AppUsageLogs
                    .Where(l => l.StartTime.Date == today || l.EndTime.Date == today) // Filter by today's date
                    .ToList();

                // Entries are kept when either start or end is today, so a session that began
                // before midnight counts in full toward today.
                if (!todayLogs.Any())
                {
                    Console.WriteLine("No entries found for today specifically");
                    LogDateValidationLabel("No usage for today from app launch", warning: true);

                    ResetTabUsageUI();

                    return;
                }

                // Process today's logs only
                var processedApps = new HashSet<string>();

                foreach (var appLog in todayLogs)
                {
                    var appName = appLog.AppName?.Trim();
                    if (string.IsNullOrWhiteSpace(appName))
                        continue;

                    // Add usage time
                    _todayTotalUsage = _todayTotalUsage.Add(appLog.Duration);

                    // Track per-app totals and source
                    if (!_usageByApp.ContainsKey(appName))
                        _usageByApp[appName] = TimeSpan.Zero;

                    _usageByApp[appName] = _usageByApp[appName].Add(appLog.Duration);
                    _sourcePerApp[appName] = "server";

                    processedApps.Add(appName);
                }

                Console.WriteLine(
                    $"Loaded today's usage for {targetKey}: {todayLogs.Count} entries, {processedApps.Count} unique apps");
                LogDateValidationLabel($"Loaded usage for {today:MMM dd}");

                // Use the consistent data pipeline FIRST
                await ConsolidateAndUpdateDisplay(_usageByApp, _todayTotalUsage, "today");

                // CRITICAL: FORCE immediate UI update
                ForceImmediateUIUpdate();

                TabGeneral.Invalidate();
                TabDebug.Invalidate();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to load today's usage from server: {ex.Message}");
                LogDateValidationLabel("Failed to load usage data from server", warning: true);

                _todayTotalUsage = TimeSpan.Zero;
                _usageByApp.Clear();
                _sourcePerApp.Clear();
            }
        }

        /// <summary>
        /// Same merge as AppendLocalUsageToLogData (replaces, and adds modules not already
        /// present); it reads the local daily report, not a server response.
        /// </summary>
        private void AddServerEntriesToLogData()
        {
            try
            {
                // Add data to _tempLogsData for UI display
                if (_tempLogsData == null)
                    _tempLogsData = new AllMyLogsForTheDay
                    {
                        UserId = _user.UserId,
                        Date = DateTime.Today,
                        DeviceType = DeviceType.DesktopApp,
                        DeviceName = Environment.MachineName
                    };
                if (_tempLogsData.AppUsageLogs == null)
                    _tempLogsData.AppUsageLogs = new List<AppUsageLog>();


                // The daily report is requested for today with the system temp folder as its
                // output path.
                var usageOut = Path.GetTempPath();
                var logs = AppRegistry.AppUsageWeeklyReport("daily", DateTime.Today
                    , 0, usageOut, ".05", _user);

                SimpleLogger.Log($"[APPEND-SERVER] Added {_usageByApp?.Count ?? 0} server usage entries");

                foreach (var log in logs)
                {
                    var existingLog = _tempLogsData.AppUsageLogs.FirstOrDefault(x => x.ModuleId == log.ModuleId);

                    if (existingLog == null)
                    {
                        _tempLogsData.AppUsageLogs.Add(log);
                        continue;
                    }

                    var index = _tempLogsData.AppUsageLogs.IndexOf(existingLog);
                    _tempLogsData.AppUsageLogs[index] = log;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; _tempLogsData keeps whatever was merged before the
                // exception.
                SimpleLogger.LogError(ex);
            }
        }
    }
}
