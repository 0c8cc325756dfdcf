/*
 * Adds usage limits for programs picked in a dialog. OnAddClicked gets the picks and the weekday
 * and duration options, then runs SaveSelections on a worker task. SaveSelections makes sure each
 * executable has a RunningApps row and writes duration-limit rows through SafeDb against the
 * shared db context. It then syncs the app arrays and raises a static flag so time limits are
 * reloaded. PopulateRunningViaRestartManager fills one list row's host, PID and running columns
 * from a Windows-app PID lookup or from Restart Manager PIDs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Linq;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class FrmAddAppLimit : Form
    {
        // ── Installed apps ListView ────────────────────────────────────
        private ListView _lvInstalled;
        private async Task OnAddClicked()
        {
            var dlg = new FrmSelectPrograms();
            if (dlg.ShowDialog(this) != DialogResult.OK) return;

            // A null SelectedPrograms is treated as an empty list, so it leads to the same info
            // message as picking nothing.
            var picks = dlg.SelectedPrograms ?? new();
            if (picks.Count == 0)
            {
                MessageBox.Show(
                    L.Get("alert_limit.no_programs_selected"),
                    L.Get("alert_limit.title_info"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The options come back as a tuple: duration.Item1 is the stored time string and
            // duration.Item2 is the minutes value.
            var (weekdays, duration, skipLimits) = FrmAppProgramOptions.GetParams();

            try
            {
                // The save runs off the UI thread. The finally block runs even if the save throws,
                // so the buttons are always re-enabled and the count refreshed.
                await Task.Run(() => { SaveSelections(picks, weekdays, duration.Item1, duration.Item2, skipLimits); });
            }
            finally
            {
                _btnAdd.Enabled    = true;
                _btnCancel.Enabled = true;
                UpdateSelectedCount();
            }
        }

        /// <summary>
        /// Returns false only when PinGuard returns true. Otherwise it returns true however many
        /// writes failed; ok and fail only count the writes.
        /// </summary>
        private bool SaveSelections( List<(string display,string exe,int? processId)> picks,
                               string[] weekdays, string duration, int durationMinutes, bool skipLimits)
        {
            if (PinGuard(out _)) return false;

            // Only the array's length is checked. Any seven-element array leads to rows for all
            // seven fixed day names.
            bool isEachDay = weekdays != null && weekdays.Length == 7;
            var ucDb = staticClassApplication.ucCustomDbContextObj;
            int ok = 0, fail = 0;

            foreach (var (display, exe, processId) in picks)
            {
                // Create a RunningApps row if not already tracked
                int appId = ucDb.RunningApps
                    .FirstOrDefault(r => r.exename.ToLower() == exe.ToLower())?.App_id ?? 0;

                if (appId == 0)
                {
                    var ra = new NewRunningApp {
                        exename   = exe,
                        AppType   = ApplicationType.BlackList,
                    };
                    SafeDb(d => d.RunningApps.Add(ra));
                    // appId is read from the new row after SafeDb has run the add.
                    appId = ra.App_id;
                }

                if (isEachDay)
                {
                    // Each program gets one row per day, written in order from Sun to Sat.
                    string[] dayNames = { "Sun","Mon","Tue","Wed","Thu","Fri","Sat" };
                    string   durVal   = skipLimits ? "nolimit" : duration;
                    foreach (var day in dayNames)
                    {
                        bool ok2 = SafeDb(d => {
                            // A row matches on the process id (a null id counts as 0), the day and
                            // the executable name. A matching row is updated in place instead of
                            // adding a second row for that day.
                            var existing = d.AppUserDurationLimits
                                .FirstOrDefault(a => a.ctr_pid == (processId ?? 0) && a.weekDay == day
                                                     && a.exename.ToLower() == exe.ToLower());
                            if (existing != null)
                            {
                                existing.FirstDay  = day;
                                existing.LastDay   = day;
                                existing.weekDay   = day;   // same value as FirstDay/LastDay
                                existing.Time      = durVal;
                                existing.StartTime = DateTime.Now;
                                existing.exename   = exe;
                                existing.AppType   = AppLimitType.BlackList;
                                existing.Appid     = exe;
                                existing.isactive  = true;
                            }
                            else
                            {
                                var lim = new AppUserDurationLimit
                                {
                                    exename   = exe,
                                    ctr_pid   = processId ?? 0,
                                    FirstDay  = day,
                                    LastDay   = day,
                                    weekDay   = day,
                                    Time      = durVal,
                                    StartTime = DateTime.Now,
                                    Appid     = exe,
                                    AppType   = AppLimitType.BlackList,
                                    isactive  = true
                                };
                                d.AppUserDurationLimits.Add(lim);
                            }
                        });
                        // Successes are counted per day. For example, two programs saved for every
                        // day give ok = 14 when all writes succeed.
                        if (ok2) ok++; else fail++;
                    }
                }
                else
                {
                    // When skipLimits, store "nolimit" as the Time
                    string timeVal = skipLimits ? "nolimit" : (duration ?? "");
                    // Writes a single row that applies every day, with no day fields set, and an
                    // end time ten years from now.
                    var lim = new AppUserDurationLimit
                    {
                        exename           = exe,
                        ctr_pid           = processId ?? 0,
                        Time              = timeVal,
                        AppType           = AppLimitType.BlackList,
                        Appid             = exe,
                        RestrictEveryday  = true,
                        Everyday          = timeVal,
                        isactive          = true,
                        StartTime         = DateTime.Now,
                        EndTime           = DateTime.Now.AddYears(10),
                    };
                    bool ok2 = SafeDb(d => d.AppUserDurationLimits.Add(lim));
                    if (ok2) ok++; else fail++;
                }
            }

            bool arrayChanged = false;
            // The arrays are synced only after at least one write succeeded.
            if (ok > 0) arrayChanged = SyncAppArrays();

            if (ok > 0)
                MessageBox.Show(string.Format(L.Get("alert_limit.saved_msg"), ok),
                    L.Get("alert_limit.title_success"), MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Reload time limits if arrays changed
            if (arrayChanged)
            {
                // This static flag tells TimeLimitLogic to reload its duration limits.
                TimeLimitLogic.IsDurationLimitChanged = true;
            }

            return true;
        }

        /// <summary>
        /// Always appends exactly three subitems in this order: host name, PID text, and a yes/no
        /// running label.
        /// </summary>
        private static void PopulateRunningViaRestartManager(
            ListViewItem item, string exePath, uint selfPid)
        {
            // A resolved Windows-app PID takes priority and uses a fixed host label, so the
            // Restart Manager query is skipped.
            var winPid = EmbeddedBrowser.ResolveWinAppToPid(exePath);
            if (winPid.HasValue)
            {
                item.SubItems.Add(L.Get("applimit.ui_frame_host"));
                item.SubItems.Add(winPid.Value.ToString());
                item.SubItems.Add(L.Get("applimit.yes"));
                return;
            }

            var rmPids = QueryRestartManagerPids(exePath);

            string parentName = "";
            string pidStr     = "";
            // selfPid is filled in first, so with no other PIDs the row still shows selfPid and
            // "yes". A selfPid of 0 leaves the text empty, which gives "no".
            if (selfPid > 0) pidStr = selfPid.ToString();

            foreach (var pid in rmPids)
            {
                // Only the first PID that differs from selfPid is used, because the loop breaks
                // after it.
                if (pid == selfPid) continue;
                try
                {
                    using var p = Process.GetProcessById((int)pid);
                    parentName = p.ProcessName + ".exe";
                    pidStr     = pid.ToString();
                }
                catch { pidStr = pid.ToString(); }
                break;
            }

            item.SubItems.Add(parentName);
            item.SubItems.Add(pidStr);
            // For example, with selfPid 0 and Restart Manager PIDs {4120}, the columns become that
            // process's name plus ".exe", "4120" and "yes".
            item.SubItems.Add(pidStr.Length > 0 ? L.Get("applimit.yes") : L.Get("applimit.no"));
        }
    }

    // Simple value holder for an installed app
    partial class FrmAddAppLimit
    {
        /// <summary>
        /// Holds the display name, executable name, publisher, version and icon key of one
        /// installed application.
        /// </summary>
        private class InstalledAppInfo
        {
            public string DisplayName { get; set; }
            public string ExeName { get; set; }
            public string Publisher { get; set; }
            public string Version { get; set; }
            public string IconKey { get; set; }
        }
    }
}
