/*
 * Runs the lock screen's unlock countdown and saves tracking data before a screenshot
 * notification. StartUnlockCountdown picks the next wait from the shared exponentialWaits list and
 * stores it in shared previousWait for later calls. It then ticks once per second, updating every
 * open lock form, and finally checks violations. ShowScreenshotNotificationAsync logs any error
 * instead of throwing.
 */
using KaizenLicenseUtility;
using NLog;

using System;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using System.Threading.Tasks;


namespace SeldeTro
{
    public partial class LockForm : Form
    {
        private async Task ShowScreenshotNotificationAsync()
        {
            try
            {
                staticClassApplication._ipTrackingService.SetActiveProject(staticClassApplication.currentActiveProjectId);

                Logger.Info($"Saving tracking data for user {staticClassApplication.currentActiveUserId} before screenshot notification");

                staticClassApplication._ipTrackingService.ResetTrackingTimer(staticClassApplication.currentActiveUserId);
                SeldeTro.Dashboard.Notifications.ScreenshotToastWindow.ResetNotificationSettings();
                UsageTrackingHelper.FlushPendingEntries(null, null);

                Logger.Info("Data saved successfully before showing screenshot notification");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error saving data before notification");
            }
        }

        internal async void StartUnlockCountdown()
        {
            // If an exception is caught below, the button stays disabled.
            btnCloseLock.Enabled = false;
            try
            {
                // Takes the first value in list order greater than previousWait. If none is
                // greater, previousWait is unchanged and the same length repeats. Example: waits
                // 5, 10, 30 with previousWait 10 gives 30.
                foreach (int wait in staticClassApplication.exponentialWaits)
                {
                    if (wait > staticClassApplication.previousWait)
                    {
                        staticClassApplication.previousWait = wait;
                        break;
                    }
                }

                int remainingSeconds = staticClassApplication.previousWait;
                // Counts down to 0 inclusive, so a 30-second wait shows 31 values. At 0 each form
                // also gets OnCountdownFinished.
                while (remainingSeconds >= 0)
                {
                    foreach (LockForm lockForm in staticClassApplication.liLockForms)
                    {
                        try
                        {
                            // Invoke runs the update on each form's UI thread. A failure on one
                            // form is swallowed so the other forms still update.
                            lockForm.Invoke(new Action(() => lockForm.ShowRemainingTime(remainingSeconds)));
                            if (remainingSeconds == 0)
                            {
                                lockForm.Invoke(new Action(() => lockForm.OnCountdownFinished()));
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    await Task.Delay(1000);
                    remainingSeconds--;
                }

                // Taskbars are restored only when no violation comes back. The button is
                // re-enabled in both branches.
                if (await staticClassApplication.frmMain.CheckVoilations(null) == null)
                {
                    RestoreTaskbarsOnAllScreens();
                    btnCloseLock.Enabled = true;
                }
                else
                {
                    btnCloseLock.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error during unlock countdown");
            }
        }
    }
}
