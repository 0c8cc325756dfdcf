/*
 * Handles a click on the lock screen's SOS panel. Once a press-and-hold has completed, it cancels
 * the floating hold visual. With no current user it shows a system notification; otherwise it
 * refreshes the display form's SOS gate, stops at the daily limit and opens the SOS confirmation
 * modally.
 */
using System;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public partial class LockForm : Form
    {
        [SupportedOSPlatform("windows")]
        private async void SosPanel_Click(object sender, EventArgs e)
        {
            // Copied before the await, so the cancel below acts on the token source present at
            // click time.
            var floatingDismissCts = floatingSosButtonDismissCts;
            try
            {
                // Only UI mode 0 waits 1200 ms before the hold check; other modes check at once.
                bool isDefaultUiMode = (int)staticClassApplication.FocusLockUiMode == 0; if (isDefaultUiMode) await System.Threading.Tasks.Task.Delay(1200);
                if (!sosIsPressAndHoldComplete) return;
                var cts = floatingDismissCts;
                if (cts != null)
                {
                    cts.Cancel();
                    CleanupSosFloatingHoldVisual();
                }
                var currentUser = BusinessLogic.CurrentUser;
                bool noUser = currentUser == null; if (noUser)
                    new SystemNotificationForm().Show();
                else
                {
                    var displayIdx = SelectedDisplayIndex;
                    var displayForm = FindFormForDisplay(displayIdx);
                    bool hasDisplayForm = displayForm != null; if (hasDisplayForm)
                        displayForm.UpdateSosGateByUsageRefresh();
                    // At the limit it returns without restoring taskbars or showing the dialog.
                    if (SosDailyLimitStore.LimitReached(currentUser))
                    {
                        return;
                    }
                    RestoreTaskbarsOnAllScreens();
                    var confirmForm = new frmSosConfirm();
                    confirmForm.ShowDialog(this);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
