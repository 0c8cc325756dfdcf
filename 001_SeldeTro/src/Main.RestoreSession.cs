/*
 * Restores the session at startup. Under the shared data-context lock it finds the startup user
 * and loads running apps from the database. It then publishes that user to static state, refreshes
 * the view on the UI thread, restores gesture and focus state, checks the license, and applies
 * tracking.
 */
using System;
using System.Windows.Forms;
using KaizenLicenseUtility;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;

namespace SeldeTro;

public partial class Main : Form
{
    private async void RestoreSessionOnStartup()
    {
        User? startupUser;
        // Both database reads run inside one lock so no other holder of that lock can use the
        // shared context between them.
        lock (staticClassApplication.ucCustomDbContextObjLock)
        {
            startupUser = FindStartupUser();
            UtilityCl.LoadListOfRunningAppsFromDb();
        }

        // With no user found, the static session fields keep their previous values.
        if (startupUser != null)
        {
            staticClassApplication.CurrentLoggedInUser = startupUser;
            LINQtoSQLClassesDataContext.fldstrLoggedInUserName = startupUser;
            staticClassApplication.currentActiveUserId = startupUser.Id;
            staticClassApplication.frmMain.UpdateLoggedUserMessageOnTop();
        }

        try
        {
            staticClassApplication.frmMain?.Invoke(new Action(RefreshStartupView));
        }
        catch (Exception)
        {
        }

        try
        {
            TouchpadGestureGuard.RestoreIfStale();
        }
        catch (Exception)
        {
        }

        // A persisted lock for today is only looked up for a child account.
        var todayLock = (staticClassApplication.CurrentLoggedInUser?.IsKid ?? false)
            ? PersistedLockStore.TryLoadForRecovery()
            : null;
        // Focus restore runs only when no persisted lock was loaded.
        if (todayLock == null)
        {
            try
            {
                ApplyFocusDecision(FocusLockEngine.Restore());
            }
            catch (Exception)
            {
            }
        }

        // The steps below run only after the license check completes.
        await LicUtilityCl.CheckLicense(LicUtilityCl.azFnLicCheckV2);

        InitializeMidnightResetTimer();

        if (staticClassApplication.CurrentLoggedInUser != null)
        {
            var shouldTrack = staticClassApplication.ShouldTrackingBeActive();
            // The pause flag is set to the inverse of whether tracking should run.
            staticClassApplication.PauseTrackingForEmployeeMode = !shouldTrack;
            UpdateSystemTrayIcon(shouldTrack);
            Invoke(new Action(() => ApplyTrackingState(shouldTrack)));
        }
    }
}
