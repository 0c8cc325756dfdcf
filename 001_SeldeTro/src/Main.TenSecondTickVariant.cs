/*
 * Runs one tick of a periodic usage-limit check for the main form. The tick stops its own timer
 * and uses a flag so runs never overlap, and it skips the check while the lock, change-password or
 * admin-approval form is shown. For a signed-in user with a usage limit and at least one day
 * limit, it picks today's limit and sums the minutes each application has used from the local
 * SQLite database. It stores that sum in LimitCapHeartbeats and raises a notification once the
 * limit is reached. When tracking is disabled it stores zero instead, and every path ends by
 * restarting the timer.
 */
using Microsoft.Win32;
using SeldeTro.BusinessLogic;
using System.Management;
using System.Diagnostics.Eventing.Reader;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

#pragma warning disable 

namespace SeldeTro
{
    public partial class Main : System.Windows.Forms.Form
    {
        /// <summary>
        /// Marked async but contains no await, so the whole body runs synchronously on the thread
        /// that calls it.
        /// </summary>
        private async void tmr10Sec_Elapsed()
        {
            // Re-entrancy guard: a tick that arrives while another is still in progress leaves at
            // once and does not touch the timer or the flag.
            if (tmr10Sec_Elapsed_isRunning)
                return;
            tmr10Sec_Elapsed_isRunning = true;
            // The timer stays stopped for the length of the tick; it is started again either by an
            // early-return path below or by the finally block.
            staticClassApplication.tmr10Sec.Stop();
            if (staticClassApplication.DebugOn)
                CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt", $"OnTime: Timer 10sec Elapsed");
            if (!staticClassApplication.ManualTrackingOverrideActive)
            {
                // Without a manual override the employee-mode pause is cleared on every tick, then
                // EnsurePauseFlagNotStale runs on the UI thread. Invoke waits for it to finish, so
                // the read on the next line sees whatever it left behind.
                staticClassApplication.PauseTrackingForEmployeeMode = false;
                this.Invoke(new Action(EnsurePauseFlagNotStale));
            }
            bool pause = staticClassApplication.PauseTrackingForEmployeeMode;
            ShowTrackingNotificationIfNeeded(pause);
            if (staticClassApplication.DebugOn)
                CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt", $"OnTime1: Top");
            try
            {
                if (staticClassApplication.LockFormVisible || staticClassApplication.ChangePasswordFormVisible || staticClassApplication.AdminApprovalFormVisible)
                {
                    // Returning here still passes through finally, so the timer keeps ticking
                    // while one of these forms is open.
                    return;
                }
                if (staticClassApplication.DebugOn)
                {
                    CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt", $"OnTime2: UsageLimitSystem: {staticClassApplication.currentUser?.UsageLimitSystem}");
                    CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt", $"OnTime3: TimeOtherThanSaturdaySunday: {staticClassApplication.currentUser?.TimeOtherThanSaturdaySunday}");
                    CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt", $"OnTime4: TimeSaturday: {staticClassApplication.currentUser?.TimeSaturday}");
                    CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt", $"OnTime5: TimeSunday: {staticClassApplication.currentUser?.TimeSunday}");
                    CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt", $"OnTime6: {staticClassApplication.appPath}");
                    CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt", $"OnTime7: TrackingEnabled: {staticClassApplication.TrackingEnabled}");
                }
                // When the signed-in user differs from the last one seen, the new id is stored (0
                // when nobody is signed in) and the notification manager is told once per change.
                if (staticClassApplication.currentActiveUserId != staticClassApplication.currentUser?.Iduser)
                {
                    staticClassApplication.currentActiveUserId = staticClassApplication.currentUser?.Iduser ?? 0;
                    SeldeTro.UtilityFolder.SeldeTro.TrackingNotificationManager.OnUserChanged(staticClassApplication.currentActiveUserId);
                }
                if (staticClassApplication.currentUser != null &&
                    staticClassApplication.currentUser.UsageLimitSystem != null &&
                    (staticClassApplication.currentUser.TimeOtherThanSaturdaySunday != null ||
                     staticClassApplication.currentUser.TimeSaturday != null ||
                     staticClassApplication.currentUser.TimeSunday != null) &&
                    Directory.Exists(staticClassApplication.appPath))
                {
                    if (staticClassApplication.TrackingEnabled)
                    {
                        DateTime now = CommonMethods.getModifyServerDateTime();
                        bool isWeekend = now.DayOfWeek == DayOfWeek.Saturday || now.DayOfWeek == DayOfWeek.Sunday;
                        // On weekends each day's own limit takes precedence and the other
                        // weekend day's limit is only a fallback.
                        TimeSpan? maxAllowed = isWeekend
                            ? now.DayOfWeek == DayOfWeek.Sunday
                                ? staticClassApplication.currentUser.TimeSunday ?? staticClassApplication.currentUser.TimeSaturday
                                : staticClassApplication.currentUser.TimeSaturday ?? staticClassApplication.currentUser.TimeSunday
                            : staticClassApplication.currentUser.TimeOtherThanSaturdaySunday;

                        // With no limit configured for today, nothing is summed or written and
                        // finally restarts the timer.
                        if (maxAllowed.HasValue)
                        {
                            int totalConsumedMinutes = 0;
                            using (var context = new BrimeRex.UtilityFolder.DataLayer.KaizenDbContext()
                                .WithConnection(path: staticClassApplication.appPath + "\\users.sqlite"))
                            {
                                // Loads the user's usage rows that have an application name,
                                // newest first, blocking on the query with .Result.
                                List<AppUserCurrentUsageDayWise> prgs = context.AppUserCurrentUsageDayWises.AsNoTracking().Where(a => a.UserId == staticClassApplication.currentUser.Iduser && !string.IsNullOrEmpty(a.ApplicationName)).OrderByDescending(a => a.Id).ToListAsync().Result.Distinct().ToList();
                                if (staticClassApplication.DebugOn)
                                {
                                    CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt",
                                        $"OnTime8-App Count: {prgs.Count()}");
                                    CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt",
                                        $"OnTime9-App RunCount: {(from x in prgs where x.EndTime == null select x).ToList().Count()}");
                                }

                                // Rows whose application name is BrimeRex, in any letter case, are
                                // left out of the total.
                                foreach (var process in prgs.Where(it => !string.Equals(it.ApplicationName, "BrimeRex", StringComparison.OrdinalIgnoreCase)))
                                {
                                    // A stored cumulative figure takes precedence over the row's
                                    // start and end times.
                                    if (process.CumulativeUsageMinutes.HasValue)
                                    {
                                        totalConsumedMinutes += process.CumulativeUsageMinutes.Value;
                                        continue;
                                    }

                                    if (process.StartTime != null)
                                    {
                                        // A row still open, with no EndTime, is measured up to the
                                        // current time.
                                        DateTime endTime = process.EndTime ?? CommonMethods.getModifyServerDateTime();
                                        // Minutes are truncated, not rounded: a start of 10:00:00
                                        // and an end of 10:47:50 gives 47.83, counted as 47. A
                                        // negative span counts as 0, and a row with no StartTime
                                        // adds nothing.
                                        var elapsed = (int)(endTime - process.StartTime.Value).TotalMinutes;
                                        totalConsumedMinutes += elapsed < 0 ? 0 : elapsed;
                                    }
                                }
                                if (staticClassApplication.DebugOn)
                                {
                                    CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt",
                                        $"OnTime10-UsageLimit: {totalConsumedMinutes}, {maxAllowed}");
                                }

                                // While the initial window or the offline-reset suppression is
                                // active, totals under 30 minutes skip both the heartbeat write
                                // and the alert.
                                const int MinInitialWindowUsageMinutes = 30;
                                if ((staticClassApplication.IsInitialWindowStart
                                    || staticClassApplication.OfflineResetLimitSuppressed)
                                    && totalConsumedMinutes < MinInitialWindowUsageMinutes)
                                {
                                    context.Dispose();
                                    tmr10Sec_Elapsed_isRunning = false;
                                    // The interval is CheckerCount × 10 seconds: a CheckerCount of
                                    // 6 gives 60,000 ms. Because the timer is started here,
                                    // finally sees it enabled and leaves it alone.
                                    staticClassApplication.tmr10Sec.Interval = (int)staticClassApplication.currentUser.CheckerCount * 10 * 1000;
                                    staticClassApplication.tmr10Sec.Start();
                                    return;
                                }

                                // A zero total leaves the stored value unchanged. The statement
                                // has no WHERE clause, so it sets UsedMinutes on every row,
                                // passing the total as a parameter.
                                if (totalConsumedMinutes != 0)
                                    context.Database.ExecuteSqlRaw("UPDATE LimitCapHeartbeats SET UsedMinutes={0}", totalConsumedMinutes.ToString());
                                context.Dispose();

                                // While pause tracking is on, the heartbeat is still written above
                                // but the limit comparison and alert are skipped.
                                if (staticClassApplication.IsPauseTrackingEnabled)
                                {
                                    if (staticClassApplication.DebugOn)
                                    {
                                        CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt",
                                            $"Timer10_LimitAlert_Suppressed_By_Pause | Role={staticClassApplication.currentUser?.Role} | Flag={staticClassApplication.IsPauseTrackingEnabled} | FileExists={AppUserExecutionPauseRecordFileExists()}");
                                    }
                                    tmr10Sec_Elapsed_isRunning = false;
                                    staticClassApplication.tmr10Sec.Interval = (int)staticClassApplication.currentUser.CheckerCount * 10 * 1000;
                                    staticClassApplication.tmr10Sec.Start();
                                    return;
                                }
                                // The limit is compared in whole minutes: a limit of 02:00 becomes
                                // 120, so 120 minutes used triggers this branch.
                                if (totalConsumedMinutes >= maxAllowed.Value.TotalMinutes)
                                {
                                    // The notification is shown only in the else branch. A
                                    // non-SaaS user gets only a log line when the limit-alert call
                                    // returns true, offline suppression is on, or UsageLimitSystem
                                    // is false, and SaaS users always reach the notification. The
                                    // limit-alert call comes first in the OR, so it runs on every
                                    // tick that reaches the limit.
                                    if ((CommonMethods.BoolWriteTextFileLimitAlert(staticClassApplication.appPath + "\\limit_alert.txt") || staticClassApplication.OfflineResetLimitSuppressed || staticClassApplication.currentUser.UsageLimitSystem == false) && !staticClassApplication.currentUser.SaaS)
                                    {
                                        if (staticClassApplication.DebugOn)
                                            CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt", $"OnTime10-Limit Alert Dialog if");
                                    }
                                    else
                                    {
                                        if (staticClassApplication.DebugOn)
                                            CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt", $"OnTime10-Limit Alert Dialog else");
                                        CommonMethods.AlertNotification("Limit Alert", "Your daily usage limit has been reached.", staticClassApplication.appPath + "\\assets\\notify-icon.svg.icon");
                                        // Once a notification has been shown, the offline
                                        // suppression is cleared so the 30-minute exemption above
                                        // no longer applies on later ticks.
                                        if (staticClassApplication.OfflineResetLimitSuppressed)
                                            staticClassApplication.OfflineResetLimitSuppressed = false;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With tracking disabled, the stored usage on every LimitCapHeartbeats row
                        // is reset to zero on each tick.
                        using var context = new BrimeRex.UtilityFolder.DataLayer.KaizenDbContext()
                            .WithConnection(path: staticClassApplication.appPath + "\\users.sqlite");
                        context.Database.ExecuteSqlRaw($"UPDATE LimitCapHeartbeats SET UsedMinutes='0'");
                    }
                }
                if (staticClassApplication.DebugOn)
                {
                    CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\TrackLog.txt", $"OnTime10: Bottom");
                }
            }
            catch (Exception ex)
            {
                // Any exception in the check is appended to ErrorLog.txt instead of propagating,
                // and finally still restarts the timer.
                CommonMethods.WriteTextFile(staticClassApplication.appPath + "\\Logs\\ErrorLog.txt",
                ex.ToString());
            }
            finally
            {
                // Clearing the guard here covers every exit from the try block, including early
                // returns and exceptions.
                tmr10Sec_Elapsed_isRunning = false;
                // The timer is restarted only if no earlier path has already started it. With no
                // user signed in, the previous interval is kept.
                if (!staticClassApplication.tmr10Sec.Enabled)
                {
                    if (staticClassApplication.currentUser != null)
                        staticClassApplication.tmr10Sec.Interval = (int)staticClassApplication.currentUser.CheckerCount * 10 * 1000;
                    staticClassApplication.tmr10Sec.Start();
                }
            }
        }
    }
}
