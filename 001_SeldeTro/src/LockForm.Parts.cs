using System;
using NLog;
using SeldeTro.Utility;

namespace SeldeTro
{
    /// <summary>The members LockForm.5.cs calls that no piece holds.</summary>
    public partial class LockForm : Form
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>One step of the unlock countdown: the seconds left, on this screen's lock.</summary>
        private void ShowRemainingTime(int remainingSeconds) => lblUnlockTimer.Text = TimeSpan.FromSeconds(remainingSeconds).ToString(@"mm\:ss");

        /// <summary>The countdown reached zero: the time left is taken off the screen.</summary>
        private void OnCountdownFinished() => lblUnlockTimer.Text = string.Empty;

        /// <summary>Shows the taskbar again (the countdown ends with no limit left broken).</summary>
        private void RestoreTaskbarsOnAllScreens() => _ = UtilityCl.ShowTaskbarForeverWithRetries();
    }
}
