/*
 * Runs the lock screen's life cycle and its SOS, request-more and timer events. When shown, it
 * starts a screen watchdog and sends kid users to a Main form on each monitor before forcing an
 * exit. It also consumes a pending SOS grant and checks today's usage against the user's lock
 * time, calling LockMachine when the limit is reached. The pass shares state through static
 * staticClassApplication fields (previousWait, isSOSAccess, btnSaveOurSoulDataCount,
 * TotalUsageToday), the lockFormDbContext field and the taskbarvisible flag that turns off the
 * focus and resize re-lock handlers. The SOS path and timer1_Tick write usage to a cache, stop the
 * countdown timers, and close every LockForm when the monitor count differs from screensCount.
 */
using System.IO;
using NLog;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;
using Timer = System.Windows.Forms.Timer;

namespace SeldeTro
{
    public partial class LockForm : Form
    {
        /// <summary>
        /// Shown handler that does the whole lock pass: watchdog, kid redirect, SOS, then the usage
        /// check. The outer branch picks where the user comes from. Both branches run the same
        /// steps, and timer1_Tick sets previousWait to choose which of the two reminder loops runs.
        /// </summary>
        private async void frmLock_Shown(object sender, EventArgs e)
        {
            try
            {
                // Start screen watchdog to prevent user screen blackout
                if (screenWatchdogTimer != null)
                {
                    screenWatchdogTimer.Enabled = true;
                    screenWatchdogTimer.Start();
                    System.Diagnostics.Debug.WriteLine("✓ Screen watchdog started");
                }

                // A live context means the user is read from the cached CurrentLoggedInUser;
                // otherwise it is loaded by awaiting GetCurrentLoggedInUser in the else branch
                // below.
                if (lockFormDbContext != null)
                {
                    User user = staticClassApplication.CurrentLoggedInUser;
                    if (user != null)
                    {
                        if (staticClassApplication.CurrentLoggedInUser.IsKid)
                        {
                            // One Main form is built per monitor, so a three-monitor setup opens
                            // three Main windows before the exit call.
                            foreach (Screen screen in Screen.AllScreens)
                            {
                                Main mainForm = new Main(staticClassApplication.CurrentLoggedInUser);
                                mainForm.StartPosition = FormStartPosition.CenterScreen;
                                var location = mainForm.Location;
                                // The form's location is shifted by the screen's origin so each
                                // copy targets its own monitor; for a second screen at X = 1920, a
                                // location of (0, 0) becomes (1920, 0).
                                location.X += screen.Bounds.X;
                                location.Y += screen.Bounds.Y;
                                mainForm.Location = location;
                                mainForm.Show(); // Show the form to trigger FormClosing event
                            }
                            // Called only after every Main form has been shown, so each of them
                            // gets its FormClosing event as the application exits.
                            ForceExitApplication();
                        }

                        // A pending SOS grant is consumed only once through TryConsume; on success
                        // the SOS and request-more controls are hidden and every lock form is
                        // closed.
                        if (staticClassApplication.isSOSAccess)
                        {
                            if (DowntimeSosStore.TryConsume(user.Id, out var sosExpiryUtc))
                            {
                                btnSaveOurSoul.Visible = false;
                                btnRequestMore.Visible = false;
                                lblRemaining.Visible = false;
                                DowntimeSosStore.MarkUsed(user.Id, sosExpiryUtc); // Optional tracking
                                UtilityCl.CloseAllLockForms();
                                // With taskbarvisible set, OnFocusGained and OnFormResize skip
                                // their minimize and re-lock steps for this form.
                                taskbarvisible = true;
                            }
                        }

                        // Remaining SOS time is floored to whole seconds and clamped at zero: an
                        // expiry 90.7 s ahead shows 90, and an expiry already passed shows 0.
                        if (DowntimeSosStore.IsActiveForUser(user.Id, out var expiryUtc))
                        {
                            DateTime now = DateTime.UtcNow;
                            sosExpirySecondsLeft = (int)Math.Max(0, Math.Floor((expiryUtc - now).TotalSeconds));
                            UpdateSosUi(sosExpirySecondsLeft);
                        }

                        // Runs before the user-type check, so taskbars are restored even when
                        // validation fails below.
                        RestoreTaskbarsOnAllScreens();

                        CommonService commonService = new CommonService(lockFormDbContext);
                        ValidateCurrentUserTypeResponse validateCurrentUserTypeResponse = await commonService.ValidateCurrentUserTypeAsync();
                        // When validation fails, none of the usage logic runs and control goes
                        // straight to the context disposal at the end.
                        if (validateCurrentUserTypeResponse.isValid)
                        {
                            DateTime now = DateTime.UtcNow;
                            AppUserCurrentUsageDayWise usageRecord = await UtilityCl.GetDayWiseCurrentUsageStats(user.Id, now);
                            // A null TodayExtendedSeconds also passes this test, because null is
                            // not equal to 0. The latest force-lock setting (highest Id) is then
                            // added: 3600 plus 600 gives 4200, and 3600 plus null gives 3600. With
                            // no settings rows the added part is 0.
                            if (user.TodayExtendedSeconds != 0)
                            {
                                TimeSpan total = TimeSpan.FromSeconds(lockFormDbContext.AppTotalDayWiseForceLockSettings.OrderByDescending(o => o.Id).Select(o => o.LockTimeInSeconds).FirstOrDefault());
                                UtilityCl.BreakPointLog("Total = " + total);
                                UtilityCl.BreakPointLog("user.TodayExtendedSeconds = " + user.TodayExtendedSeconds);
                                user.TodayExtendedSeconds = (int)(total.TotalSeconds + (user.TodayExtendedSeconds ?? 0));
                            }

                            List<int> fluKeepRemindingToUserTimeTillInSeconds = new List<int>();
                            // Reminder checkpoints are filled only when FluEnabledInSeconds is
                            // positive; otherwise the list stays empty. Negative values from
                            // ConvertToList are dropped.
                            if (user.FluEnabledInSeconds != null && (user.FluEnabledInSeconds ?? 0) > 0)
                            {
                                fluKeepRemindingToUserTimeTillInSeconds = [.. user.FluEnabledInSeconds.ConvertToList().Where(o => o >= 0)];
                                // 0 and 300 are always appended, so a 300 already in the list
                                // appears twice and is synced twice in the loops below.
                                fluKeepRemindingToUserTimeTillInSeconds.AddRange([0, 300]);
                            }

                            UtilityCl.BreakPointLog("staticClassApplication.previousWait = " + staticClassApplication.previousWait);
                            foreach (var item in fluKeepRemindingToUserTimeTillInSeconds.OrderByDescending(o => o))
                            {
                                UtilityCl.BreakPointLog("item = " + item);
                            }
                            // A positive previousWait runs the check once for each checkpoint at
                            // or below it, largest first. With previousWait 400 and checkpoints
                            // 600, 300, 120, 0, the checkpoints 300, 120 and 0 each get a sync, a
                            // fresh usage read and a lock check. With an empty list nothing in
                            // this branch runs.
                            if (staticClassApplication.previousWait > 0)
                            {
                                int previousWait = staticClassApplication.previousWait;
                                foreach (var item in fluKeepRemindingToUserTimeTillInSeconds.OrderByDescending(o => o))
                                {
                                    if (item <= previousWait)
                                    {
                                        UtilityCl.BreakPointLog("inside item= " + item);

                                        # region Logic for auto check and execute
                                        // The usage record is read again after the sync, so the
                                        // comparison below sees any totals that
                                        // PreExecuteSyncUsageDataForUser wrote.
                                        PreExecuteSyncUsageDataForUser(user, item);
                                        usageRecord = await UtilityCl.GetDayWiseCurrentUsageStats(user.Id, now);
                                        UtilityCl.BreakPointLog("usageRecord = " + usageRecord);
                                        UtilityCl.BreakPointLog($"usageRecord?.TotalTime = {usageRecord?.TotalTime}");

                                        int? totalUsageToday = usageRecord?.TotalTime;
                                        int? todayExtendedSeconds = user.TodayExtendedSeconds;

                                        UtilityCl.BreakPointLog($"todayExtendedSeconds = {todayExtendedSeconds}");

                                        // Only logged. It is used minus extended seconds when the
                                        // extension is positive: 5000 used and 4200 extended gives
                                        // 800, and no extension gives 0.
                                        int? requireToLogOut = (todayExtendedSeconds ?? 0) > 0
                                            ? totalUsageToday.GetValueOrDefault() - todayExtendedSeconds
                                            : 0;

                                        UtilityCl.BreakPointLog($"requireToLogOut = {requireToLogOut}");

                                        TimeSpan usedTime = TimeSpan.FromSeconds(totalUsageToday ?? 0);
                                        // A null LockTime counts as zero seconds, so any usage,
                                        // even 0, meets the limit and locks.
                                        TimeSpan lockTime = TimeSpan.FromSeconds(user.LockTime ?? 0);

                                        UtilityCl.BreakPointLog($"usedTime = {usedTime}, lockTime = {lockTime}");

                                        // LockMachine runs only when usage has reached the lock
                                        // time; InvalidateLockForm is called on both outcomes.
                                        if (usedTime >= lockTime)
                                        {
                                            await LockMachine(user, totalUsageToday, todayExtendedSeconds);
                                            InvalidateLockForm();
                                        }
                                        else
                                        {
                                            UtilityCl.BreakPointLog("Access denied");
                                            InvalidateLockForm();
                                        }
                                        #endregion
                                    }
                                }
                            }
                            else
                            {
                                // With no positive previousWait (timer1_Tick sets it to -1), every
                                // checkpoint is synced in ascending order first, and then one
                                // usage check runs. This check runs even when the checkpoint list
                                // is empty.
                                List<int> byOrderRemindingTimeTillInSeconds = fluKeepRemindingToUserTimeTillInSeconds.OrderBy(o => o).ToList();

                                foreach (var item in byOrderRemindingTimeTillInSeconds)
                                {
                                    UtilityCl.BreakPointLog("item = " + item);
                                    #region Set TodayExtendedSeconds
                                    PreExecuteSyncUsageDataForUser(user, item);
                                    #endregion
                                }

                                UtilityCl.BreakPointLog("staticClassApplication.previousWait < 0");
                                #region Logic for auto check and execute
                                // Read again after all the syncs so the single check uses the
                                // updated totals.
                                usageRecord = await UtilityCl.GetDayWiseCurrentUsageStats(user.Id, now);
                                UtilityCl.BreakPointLog("usageRecord = " + usageRecord);
                                UtilityCl.BreakPointLog($"usageRecord?.TotalTime = {usageRecord?.TotalTime}");

                                int? totalUsageToday = usageRecord?.TotalTime;
                                int? todayExtendedSeconds = user.TodayExtendedSeconds;

                                UtilityCl.BreakPointLog($"todayExtendedSeconds = {todayExtendedSeconds}");

                                int? requireToLogOut = (todayExtendedSeconds ?? 0) > 0
                                    ? totalUsageToday.GetValueOrDefault() - todayExtendedSeconds
                                    : 0;

                                UtilityCl.BreakPointLog($"requireToLogOut = {requireToLogOut}");

                                TimeSpan usedTime = TimeSpan.FromSeconds(totalUsageToday ?? 0);
                                TimeSpan lockTime = TimeSpan.FromSeconds(user.LockTime??0);

                                UtilityCl.BreakPointLog($"usedTime = {usedTime}, lockTime = {lockTime}");

                                // Same rule as the per-checkpoint check: used seconds at or above
                                // LockTime (null counts as 0) call LockMachine; both outcomes call
                                // InvalidateLockForm.
                                if (usedTime >= lockTime)
                                {
                                    await LockMachine(user, totalUsageToday, todayExtendedSeconds);
                                    InvalidateLockForm();
                                }
                                else
                                {
                                    UtilityCl.BreakPointLog("Access denied");
                                    InvalidateLockForm();
                                }
                                #endregion
                            }
                        }
                    }
                }
                else
                {
                    // Mirrors the branch above step for step; only the user source differs, here
                    // awaited from GetCurrentLoggedInUser.
                    User user = await staticClassApplication.GetCurrentLoggedInUser();
                    if (user != null)
                    {
                        // The kid test reads CurrentLoggedInUser rather than the user just
                        // awaited.
                        if (staticClassApplication.CurrentLoggedInUser.IsKid)
                        {
                            foreach (Screen screen in Screen.AllScreens)
                            {
                                Main mainForm = new Main(staticClassApplication.CurrentLoggedInUser);
                                mainForm.StartPosition = FormStartPosition.CenterScreen;
                                var location = mainForm.Location;
                                location.X += screen.Bounds.X;
                                location.Y += screen.Bounds.Y;
                                mainForm.Location = location;
                                mainForm.Show(); // Show the form to trigger FormClosing event
                            }
                            ForceExitApplication();
                        }

                        if (staticClassApplication.isSOSAccess)
                        {
                            if (DowntimeSosStore.TryConsume(user.Id, out var sosExpiryUtc))
                            {
                                btnSaveOurSoul.Visible = false;
                                btnRequestMore.Visible = false;
                                lblRemaining.Visible = false;
                                DowntimeSosStore.MarkUsed(user.Id, sosExpiryUtc); // Optional tracking
                                UtilityCl.CloseAllLockForms();
                                taskbarvisible = true;
                            }
                        }
                        if (DowntimeSosStore.IsActiveForUser(user.Id, out var expiryUtc))
                        {
                            DateTime now = DateTime.UtcNow;
                            sosExpirySecondsLeft = (int)Math.Max(0, Math.Floor((expiryUtc - now).TotalSeconds));
                            UpdateSosUi(sosExpirySecondsLeft);
                        }

                        RestoreTaskbarsOnAllScreens();

                        CommonService commonService = new CommonService(lockFormDbContext);
                        ValidateCurrentUserTypeResponse validateCurrentUserTypeResponse = await commonService.ValidateCurrentUserTypeAsync();
                        if (validateCurrentUserTypeResponse.isValid)
                        {
                            DateTime now = DateTime.UtcNow;
                            AppUserCurrentUsageDayWise usageRecord = await UtilityCl.GetDayWiseCurrentUsageStats(user.Id, now);
                            // Same extension rule as the first branch: the latest setting's
                            // LockTimeInSeconds plus the existing extension, with null counted as
                            // 0.
                            if (user.TodayExtendedSeconds != 0)
                            {

                                TimeSpan total = TimeSpan.FromSeconds(lockFormDbContext.AppTotalDayWiseForceLockSettings.OrderByDescending(o => o.Id).Select(o => o.LockTimeInSeconds).FirstOrDefault());
                                UtilityCl.BreakPointLog("Total = " + total);
                                UtilityCl.BreakPointLog("user.TodayExtendedSeconds = " + user.TodayExtendedSeconds);
                                user.TodayExtendedSeconds = (int)(total.TotalSeconds+(user.TodayExtendedSeconds ?? 0));
                            }

                            List<int> fluKeepRemindingToUserTimeTillInSeconds = new List<int>();
                            if (user.FluEnabledInSeconds != null && (user.FluEnabledInSeconds ?? 0) > 0)
                            {
                                fluKeepRemindingToUserTimeTillInSeconds = [.. user.FluEnabledInSeconds.ConvertToList().Where(o => o >= 0)];
                                fluKeepRemindingToUserTimeTillInSeconds.AddRange([0, 300]);
                            }

                            UtilityCl.BreakPointLog("staticClassApplication.previousWait = " + staticClassApplication.previousWait);
                            foreach (var item in fluKeepRemindingToUserTimeTillInSeconds.OrderByDescending(o => o))
                            {
                                UtilityCl.BreakPointLog("item = " + item);
                            }
                            // Same descending, previousWait-bounded checkpoint loop as in the
                            // first branch.
                            if (staticClassApplication.previousWait > 0)
                            {
                                int previousWait = staticClassApplication.previousWait;
                                foreach (var item in fluKeepRemindingToUserTimeTillInSeconds.OrderByDescending(o => o))
                                {
                                    if (item <= previousWait)
                                    {
                                        UtilityCl.BreakPointLog("inside item= "+item);
                                        
                                        #region Logic for auto check and execute
                                        PreExecuteSyncUsageDataForUser(user, item);
                                        usageRecord = await UtilityCl.GetDayWiseCurrentUsageStats(user.Id, now);
                                        UtilityCl.BreakPointLog("usageRecord = " + usageRecord);
                                        UtilityCl.BreakPointLog($"usageRecord?.TotalTime = {usageRecord?.TotalTime}");

                                        int? totalUsageToday = usageRecord?.TotalTime;
                                        int? todayExtendedSeconds = user.TodayExtendedSeconds;

                                        UtilityCl.BreakPointLog($"todayExtendedSeconds = {todayExtendedSeconds}");

                                        int? requireToLogOut = (todayExtendedSeconds ?? 0) > 0
                                            ? totalUsageToday.GetValueOrDefault() - todayExtendedSeconds
                                            : 0;

                                        UtilityCl.BreakPointLog($"requireToLogOut = {requireToLogOut}");

                                        TimeSpan usedTime = TimeSpan.FromSeconds(totalUsageToday ?? 0);
                                        TimeSpan lockTime = TimeSpan.FromSeconds(user.LockTime??0);

                                        UtilityCl.BreakPointLog($"usedTime = {usedTime}, lockTime = {lockTime}");

                                        if (usedTime >= lockTime)
                                        {
                                            await LockMachine(user, totalUsageToday, todayExtendedSeconds);
                                            InvalidateLockForm();
                                        }
                                        else
                                        {
                                            UtilityCl.BreakPointLog("Access denied");
                                            InvalidateLockForm();
                                        }
                                        #endregion
                                    }
                                }
                            }
                            else
                            {
                                // Same ascending sync followed by one usage check as in the first
                                // branch.
                                List<int> byOrderRemindingTimeTillInSeconds = fluKeepRemindingToUserTimeTillInSeconds.OrderBy(o=>o).ToList();

                                foreach (var item in byOrderRemindingTimeTillInSeconds)
                                {
                                    UtilityCl.BreakPointLog("item = " + item);
                                    #region Set TodayExtendedSeconds
                                    PreExecuteSyncUsageDataForUser(user, item);
                                    #endregion
                                }

                                UtilityCl.BreakPointLog("staticClassApplication.previousWait < 0");
                                #region Logic for auto check and execute
                                usageRecord = await UtilityCl.GetDayWiseCurrentUsageStats(user.Id, now);
                                UtilityCl.BreakPointLog("usageRecord = " + usageRecord);
                                UtilityCl.BreakPointLog($"usageRecord?.TotalTime = {usageRecord?.TotalTime}");

                                int? totalUsageToday = usageRecord?.TotalTime;
                                int? todayExtendedSeconds = user.TodayExtendedSeconds;

                                UtilityCl.BreakPointLog($"todayExtendedSeconds = {todayExtendedSeconds}");

                                int? requireToLogOut = (todayExtendedSeconds ?? 0) > 0
                                    ? totalUsageToday.GetValueOrDefault() - todayExtendedSeconds
                                    : 0;

                                UtilityCl.BreakPointLog($"requireToLogOut = {requireToLogOut}");

                                TimeSpan usedTime = TimeSpan.FromSeconds(totalUsageToday ?? 0);
                                TimeSpan lockTime = TimeSpan.FromSeconds(user.LockTime ?? 0);

                                UtilityCl.BreakPointLog($"usedTime = {usedTime}, lockTime = {lockTime}");

                                if (usedTime >= lockTime)
                                {
                                    await LockMachine(user, totalUsageToday, todayExtendedSeconds);
                                    InvalidateLockForm();

                                }
                                else
                                {
                                    UtilityCl.BreakPointLog("Access denied");
                                    InvalidateLockForm();
                                    
                                }
                                #endregion
                            }
                        }
                    }
                }

                // The lock context is disposed once the shown logic finishes, and a fresh one takes
                // its place for the later handlers (SOS, timer), which only test it for null.
                if (lockFormDbContext != null)
                {
                    await lockFormDbContext.DisposeAsync();
                    lockFormDbContext = new CustomDbContext(false);
                }

            }
            catch (Exception ex)
            {

                // Any exception in the pass, including one from an awaited call, ends the pass
                // here and logs only its message; the context disposal above is then skipped.
                staticClassApplication.logger.Error($"frmLock_Shown: {ex.Message}");
            }
        }

        /// <summary>
        /// Holds the window state captured in OnFocusGained just before it minimizes the form;
        /// OnFormResize compares it with the current state.
        /// </summary>
        private FormWindowState? previousState = null;

        /// <summary>
        /// Runs on every LockForm close. It tears down all lock forms only when the monitor count
        /// has changed, and it always stops the watchdog and clears the SOS flags.
        /// </summary>
        private async void frmLock_FormClosing(object sender, FormClosingEventArgs e)
        {
            
          // Start async unlock but don’t wait (even though SOS is still active)
            if (screensCount != Screen.AllScreens.Count())
            {
                // This block is entered only when the current monitor count differs from
                // screensCount. The taskbar restore runs on the thread pool, so closing does not
                // wait for its retries.
                _ = Task.Run(async () => await UtilityCl.ShowTaskbarForeverWithRetries()); // fire & forget

                // Close all locked screens
                OpenedScreenPageKept.Clear();

                // ToList takes a snapshot because closing forms removes them from
                // Application.OpenForms while the loop runs, and enumerating the live collection
                // would fail.
                foreach (Form form in Application.OpenForms.OfType<Form>().ToList())
                {
                    if (form is LockForm && !form.IsDisposed)
                    {
                        try
                        {
                            // Invoke runs the hide and close on the thread that owns each form;
                            // the empty catch lets the loop go on to the rest when one form fails
                            // or is already gone.
                            form.Invoke((MethodInvoker)(() =>
                            {
                                form.WindowState = FormWindowState.Normal;
                                form.Hide();
                                form.Close();
                            }));
                        }
                        catch { }
                    }
                }
            }

            // Stop screen watchdog
            if (screenWatchdogTimer != null)
            {
                // Counterpart of the start in frmLock_Shown; the timer is stopped and disposed
                // here, and the field still holds the disposed instance.
                screenWatchdogTimer.Enabled = false;
                screenWatchdogTimer.Stop();
                screenWatchdogTimer.Dispose();
                System.Diagnostics.Debug.WriteLine("✓ Screen watchdog stoped & disposed");
            }
            // Reset the SOS state
            taskbarvisible = false;
            // Clearing both flags means the next lock form starts with the taskbar hidden and no
            // SOS access.
            staticClassApplication.isSOSAccess = false;
        }


        /// <summary>
        /// Re-locks when the form goes from minimized back to normal. This happens only while a
        /// context exists and the taskbar is hidden, and it depends on previousState recorded by
        /// OnFocusGained.
        /// </summary>
        private void OnFormResize(object sender, EventArgs e)
        {
            if (WindowState != FormWindowState.Minimized && lockFormDbContext != null)
            {
                if (!taskbarvisible)
                {
                    if (previousState == FormWindowState.Minimized && WindowState == FormWindowState.Normal)
                    {
                        // LockMachine is started on the thread pool with no user and no totals,
                        // and its task is not awaited.
                        Task.Run(async () => await LockMachine(null, null));
                    }
                }
            }
        }

        /// <summary>
        /// When a focused form with a context and a hidden taskbar gains focus, all lock forms are
        /// closed and this form is minimized. Its prior state is saved for OnFormResize.
        /// </summary>
        private void OnFocusGained(object sender, EventArgs e)
        {
            if (lockFormDbContext != null)
            {
                if (!taskbarvisible)
                {
                    if (Focused)
                    {
                        UtilityCl.CloseAllLockForms();

                        previousState = WindowState;
                        WindowState = FormWindowState.Minimized;
                    }
                }
            }
        }

        /// <summary>
        /// SOS button handler. It either commits a cached SOS and stops this form's timers, or
        /// hands off to HandleSosRequest.
        /// </summary>
        private async void btnSaveOurSoul_Click(object sender, EventArgs e)
        {
            // With a context, a missing cached user falls back to the Users row whose Name equals
            // the Windows user name; without a context only the cached user is used.
            User user = lockFormDbContext == null ? staticClassApplication.CurrentLoggedInUser
                : staticClassApplication.CurrentLoggedInUser ?? lockFormDbContext.Users.FirstOrDefault(u => u.Name == Environment.UserName);
            if (user == null) return;
            // Mark this form so other screens can remain visible while this one is open
            staticClassApplication.isSOSRequested = true;

            // When the cache file exists, the SOS is committed from it and the three timers are
            // stopped, so HandleSosRequest does not run.
            if (File.Exists(SeldeTro.BusinessLogic.CacheFile.CachedPath))
            {
                await SeldeTro.BusinessLogic.CacheFile.CommitSosAsync("autoSubmit");

                this.timer1.Stop(); this.timer1.Enabled = false;
                this.countDonwn.Stop(); this.countDonwn.Enabled = false;
                this.KeepPortCounterInvoke.Stop(); this.KeepPortCounterInvoke.Enabled = false;
                await lockFormDbContext.DisposeAsync();
                return;
            }
            HandleSosRequest(user);
        }

        /// <summary>
        /// Grants more time through one of two dialogs: kid users get frmAccessRequest, everyone
        /// else gets the admin PIN check.
        /// </summary>
        private async void btnRequestMore_Click(object sender, EventArgs e)
        {
            User user = staticClassApplication.CurrentLoggedInUser;
            bool isGranted;
            if (user != null && user.IsKid)
            {
                using (frmAccessRequest frm = new frmAccessRequest(user, true, true))
                {
                    // Both conditions are needed: the dialog must return OK and its own granted or
                    // valid flag must be true.
                    isGranted = frm.ShowDialog(this) == DialogResult.OK && frm.AccessGranted;
                }
            }
            else
            {
                using (ValidateAdminPIN validateAdminPIN = new ValidateAdminPIN())
                {
                    isGranted = validateAdminPIN.ShowDialog(this) == DialogResult.OK && validateAdminPIN.IsValid;
                }
            }

            // On a grant every lock form is closed; taskbars are restored again only when
            // taskbarvisible is already set.
            if (isGranted)
            {
                UtilityCl.CloseAllLockForms();
                if (taskbarvisible)
                {
                    RestoreTaskbarsOnAllScreens();
                }
            }
        }

        /// <summary>
        /// Does an SOS request with no cache file. It stops the countdown timers and logs the SOS
        /// time. On the first SOS it caches a zero-usage record, then either closes all lock forms
        /// or runs the usage check, which decides between locking and ending the SOS.
        /// </summary>
        private async void HandleSosRequest(User user)
        {
            #region Timing bound
            if (countDonwn != null)
            {
                countDonwn.Stop(); countDonwn.Enabled = false;
            }
            if (KeepPortCounterInvoke != null)
            {
                KeepPortCounterInvoke.Stop(); KeepPortCounterInvoke.Enabled = false;
            }
            #endregion
            User currentLoggedInUser = await staticClassApplication.GetCurrentLoggedInUser();
            DateTime dt = DateTime.Now;
            // The timestamp uses the preferred format when one is set, and "dd MMM yyyy, hh:mm:ss
            // tt" otherwise.
            UtilityCl.LogAppUsage(currentLoggedInUser, $"Saved our soul at datetime {dt.ToDateTimeFormat(AppVariables.preferenceDateTimeFormat ?? "dd MMM yyyy, hh:mm:ss tt")}");
            Cursor = Cursors.Default;

            int btnSaveOurSoulDataCount = staticClassApplication.btnSaveOurSoulDataCount;
            UtilityCl.BreakPointLog($"btnSaveOurSoulDataCount = {btnSaveOurSoulDataCount}");
            // Everything below runs only while the static counter is 0. The counter goes up only
            // after a cache record is written, so if the context, user or settings row is missing
            // it stays 0 and the next SOS runs this block again.
            if (btnSaveOurSoulDataCount == 0)
            {
                if (lockFormDbContext != null)
                {
                    if (currentLoggedInUser != null)
                    {
                        var latestSettings = lockFormDbContext.AppTotalDayWiseForceLockSettings
                                .OrderByDescending(s => s.Id)
                                .FirstOrDefault();
                        if (latestSettings != null)
                        {
                            {
                                // Records the SOS with usedSeconds 0, along with the static
                                // shutdown, close, user-switch, usage and restart values.
                                UtilityCl.KeepRecordsinCache(
                                    user: currentLoggedInUser,       // AppUser
                                    usedSeconds: 0,
                                    staticClassApplication.PCShutdownAfterSeconds,
                                    staticClassApplication.SoftwareCloseAfterSeconds,
                                    staticClassApplication.SwithingToOtherUserAllow,
                                    staticClassApplication.TotalUsageToday ?? 0,
                                    staticClassApplication.RestartEntirePCCount,
                                    staticClassApplication.IsRestartPC
                                );
                                staticClassApplication.btnSaveOurSoulDataCount++;
                            }
                        }
                    }
                }
                #region directing to logout screen
                // A changed monitor count skips the usage check entirely and tears down every lock
                // form, the same way FormClosing does.
                if (screensCount != Screen.AllScreens.Count())
                {
                    _ = Task.Run(async () => await UtilityCl.ShowTaskbarForeverWithRetries()); // fire & forget

                    // Close all locked screens
                    OpenedScreenPageKept.Clear();

                    foreach (Form form in Application.OpenForms.OfType<Form>().ToList())
                    {
                        if (form is LockForm && !form.IsDisposed)
                        {
                            try
                            {
                                form.Invoke((MethodInvoker)(() =>
                                {
                                    form.WindowState = FormWindowState.Normal;
                                    form.Hide();
                                    form.Close();
                                }));
                            }
                            catch { }
                        }
                    }
                }
                else
                {
                    // Same used-versus-lock rule as frmLock_Shown, but it reads the static
                    // TotalUsageToday and TodayExtendedSeconds instead of a fresh usage record.
                    DateTime now = DateTime.UtcNow;
                    int? totalUsageToday = staticClassApplication.TotalUsageToday;
                    int? todayExtendedSeconds = staticClassApplication.TodayExtendedSeconds;

                    UtilityCl.BreakPointLog($"todayExtendedSeconds = {todayExtendedSeconds}");

                    int? requireToLogOut = (todayExtendedSeconds ?? 0) > 0
                        ? totalUsageToday.GetValueOrDefault() - todayExtendedSeconds
                        : 0;

                    UtilityCl.BreakPointLog($"requireToLogOut = {requireToLogOut}");

                    TimeSpan usedTime = TimeSpan.FromSeconds(totalUsageToday ?? 0);
                    TimeSpan lockTime = TimeSpan.FromSeconds(currentLoggedInUser.LockTime ?? 0);

                    UtilityCl.BreakPointLog($"usedTime = {usedTime}, lockTime = {lockTime}");
                    if (usedTime >= lockTime)
                    {
                        await LockMachine(currentLoggedInUser, totalUsageToday, todayExtendedSeconds);
                        InvalidateLockForm();
                    }
                    else
                    {
                        // Under the limit, the SOS double-click flag is reset, the SOS is marked
                        // used with the local time dt, every SOS is ended and all lock forms
                        // close.
                        isSOSBtndblClick = false;
                        DowntimeSosStore.MarkUsed(user.Id, dt);
                        DowntimeSosStore.EndAll();
                        UtilityCl.CloseAllLockForms();
                    }
                }
                #endregion

            }
        }

        /// <summary>
        /// Returns at once; closing the lock forms is queued on the thread pool and never awaited.
        /// </summary>
        private void StartAsyncUnlockAccess(DateTime dt)
        {
            _ = Task.Run(() => StartAsyncUnlockAccessAsync(dt));
        }

        /// <summary>
        /// Runs CloseAllLockForms on a thread-pool thread and completes when it returns; the dt
        /// argument is not read.
        /// </summary>
        private async Task StartAsyncUnlockAccessAsync(DateTime dt)
        {
            await Task.Run(() => UtilityCl.CloseAllLockForms());
        }

        #region Actions need to be taken by events

        /// <summary>
        /// Timer tick that ends the lock session. It stops the countdown timers and writes usage to
        /// the cache or commits the cached file. It then disposes an open context, resets the
        /// static locking state and closes all lock forms if the monitor count changed.
        /// </summary>
        private async void timer1_Tick(object sender, EventArgs e)
        {
            #region Timing bound
            if (countDonwn != null)
            {
                countDonwn.Stop(); countDonwn.Enabled = false;
            }
            if (KeepPortCounterInvoke != null)
            {
                KeepPortCounterInvoke.Stop(); KeepPortCounterInvoke.Enabled = false;
            }
            #endregion


            Cursor = Cursors.Default;
            {
                if (staticClassApplication.CurrentLoggedInUser != null)
                {
                    // The existence of the cache file decides the path: commit what is already
                    // cached, or write a new cache record.
                    bool isNeedToConsumeFromCache = File.Exists(SeldeTro.BusinessLogic.CacheFile.CachedPath);
                    if (isNeedToConsumeFromCache)
                    {
                        // usedSeconds is TotalUsageToday multiplied by 60, so a value of 45 is
                        // passed as 2700, while the raw total is passed unchanged as a separate
                        // argument.
                        await SeldeTro.BusinessLogic.CacheFile.CommitUsageAsync(
                    user: staticClassApplication.CurrentLoggedInUser,        // AppUser
                    contextRelatedToForceLockSetting: lockFormDbContext,
                    usedSeconds: staticClassApplication.TotalUsageToday.GetValueOrDefault() * 60,
                    staticClassApplication.SwithingToOtherUserAllow,
                    staticClassApplication.TotalUsageToday.GetValueOrDefault(),
                    staticClassApplication.RestartEntirePCCount,
                    staticClassApplication.IsRestartPC
                );

                    }
                    else
                    {
                        // Same values as the commit call, except that the shutdown and close
                        // delays are passed instead of the context.
                        UtilityCl.KeepRecordsinCache(
                        user: staticClassApplication.CurrentLoggedInUser,       // AppUser
                        usedSeconds: staticClassApplication.TotalUsageToday.GetValueOrDefault() * 60,
                        staticClassApplication.PCShutdownAfterSeconds,
                        staticClassApplication.SoftwareCloseAfterSeconds,
                        staticClassApplication.SwithingToOtherUserAllow,
                        staticClassApplication.TotalUsageToday.GetValueOrDefault(),
                        staticClassApplication.RestartEntirePCCount,
                        staticClassApplication.IsRestartPC
                        );
                    }
                }
            }
            if (lockFormDbContext != null)
            {
                staticClassApplication.logger.Debug($"timer1_Tick, Context State = {lockFormDbContext.ContextState}");
                // The context is disposed only when its state is Open, and it is not replaced
                // here.
                if (lockFormDbContext.ContextState == System.Data.ConnectionState.Open)
                    await lockFormDbContext.DisposeAsync();
            }
            
            // The locking timestamp is restarted at the current UTC time and the launch-check time
            // is cleared.
            UtilityCl.PreviousLocking = DateTime.UtcNow;
            // Setting previousWait to -1 makes the next frmLock_Shown take the ascending sync
            // branch, since -1 is not greater than 0.
            staticClassApplication.previousWait = -1;
            UtilityCl.OnLaunchCheckingDateTime = null;
            DowntimeSosStore.EndAll();
            // Same monitor-count-gated teardown of all LockForm instances as in FormClosing and
            // HandleSosRequest.
            if (screensCount != Screen.AllScreens.Count())
            {
                _ = Task.Run(async () => await UtilityCl.ShowTaskbarForeverWithRetries()); // fire & forget

                // Close all locked screens
                OpenedScreenPageKept.Clear();

                foreach (Form form in Application.OpenForms.OfType<Form>().ToList())
                {
                    if (form is LockForm && !form.IsDisposed)
                    {
                        try
                        {
                            form.Invoke((MethodInvoker)(() =>
                            {
                                form.WindowState = FormWindowState.Normal;
                                form.Hide();
                                form.Close();
                            }));
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// No code runs on these ticks; HandleSosRequest, timer1_Tick and the SOS button stop this
        /// timer.
        /// </summary>
        private async void countDonwn_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handler with an empty body; a tick wired to it does nothing.
        /// </summary>
        private void newTimer_tick(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
