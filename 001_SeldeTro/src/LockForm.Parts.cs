using System;
using NLog;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;

namespace SeldeTro
{
    /// <summary>The members LockForm.UnlockCountdown.cs calls that no piece holds.</summary>
    public partial class LockForm : Form
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>One step of the unlock countdown: the seconds left, on this screen's lock.</summary>
        private void ShowRemainingTime(int remainingSeconds) => lblUnlockTimer.Text = TimeSpan.FromSeconds(remainingSeconds).ToString(@"mm\:ss");

        /// <summary>The countdown reached zero: the time left is taken off the screen.</summary>
        private void OnCountdownFinished() => lblUnlockTimer.Text = string.Empty;

        /// <summary>Shows the taskbar again (the countdown ends with no limit left broken).</summary>
        private void RestoreTaskbarsOnAllScreens() => _ = UtilityCl.ShowTaskbarForeverWithRetries();

        // The members LockForm.Lifecycle.cs (SOS, request more time) uses: the lock's own store context,
        // the SOS state of this form and the screens it was opened for.
        private CustomDbContext lockFormDbContext = new CustomDbContext(false);
        private bool taskbarvisible;
        private bool isSOSBtndblClick;
        private int sosExpirySecondsLeft;
        private readonly int screensCount = Screen.AllScreens.Length;
        private readonly List<Form> OpenedScreenPageKept = new();

        private void InvalidateLockForm() => Invalidate();

        /// <summary>The seconds left of the running SOS window.</summary>
        private void UpdateSosUi(int secondsLeft) => lblRemaining.Text = TimeSpan.FromSeconds(secondsLeft).ToString(@"mm\:ss");

        private void ForceExitApplication() => Application.Exit();

        /// <summary>Usage reached the lock time: the day's totals are kept and the lock covers every screen again.</summary>
        private Task LockMachine(User user, int? totalUsageToday, int? todayExtendedSeconds = null)
        {
            staticClassApplication.TotalUsageToday = totalUsageToday;
            staticClassApplication.TodayExtendedSeconds = todayExtendedSeconds;
            staticClassApplication.frmMain?.ShowFormOnAllScreensSafe();
            return Task.CompletedTask;
        }

        /// <summary>Writes the usage tracked so far to the store before it is read back.</summary>
        private void PreExecuteSyncUsageDataForUser(User user, int remindAtSeconds) => UsageTrackingHelper.FlushPendingEntries(null, null);
    }
}
