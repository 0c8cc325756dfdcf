/*
 * Partial of ucKidHome holding three async handlers that refresh the kid home view. The home
 * button restores the default panels, refreshes images and UI, awaits the running-seconds count,
 * then closes other controls in both the normal and screen-cast hosts. OpenRunningApps switches to
 * the restriction tab, reloads the user and shows a modal running-apps dialog.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.utils;
using UTb_Family.FrontEnd.Kid.ScreenCasting;

namespace SeldeTro
{
    public partial class ucKidHome : UserControl
    {

        private async void btnHome_Click(object sender, EventArgs e)
        {
            try
            {
                // 1. Reset to default view
                if (lblTimeLimitWarning != null) lblTimeLimitWarning.Visible = false;
                if (pnlLeftPanel != null) pnlLeftPanel.Visible = true;
                if (pnlChild != null) pnlChild.Visible = true;
                StopPanelHighlight();

                ARMresetImages();
                UpdateUI();

                // Awaited first, so the other controls are closed only after the count completes.
                await CountRunningSeconds();

                // 3. Close other panels
                CloseAllOtherUserControls(null);
                CloseAllOtherUserControlsInScreenCast(null);
            }
            catch (Exception ex)
            {
            }
        }

        private async void OpenRunningApps()
        {
            try
            {
                lblRestriction.ForeColor = Color.Black;
                StopPanelHighlight();
                EnsureMyRules();
                SetActiveTab(pnlTabRestriction, pbRestriction, Properties.Resources.RestrictionActive, ucMyRules);
                _reloadActiveTab = null;

                using (CustomDbContext db = new CustomDbContext())
                {
                    // Replaces the cached user with a fresh row matched by its UserID;
                    // FirstOrDefault yields null if no row matches.
                    usr = db.Users.FirstOrDefault(u => u.UserID == usr.UserID);
                    using (frmRunningApps frm = new frmRunningApps(usr, false))
                    {
                        frm.ShowDialog();
                        // Runs only after the modal dialog closes, while the context is still
                        // open.
                        await CountRunningSeconds();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private async void ReloadComponents()
        {
            try
            {
                await LoadComponentsAsync();
                // The overlay is hidden only after loading finishes; an exception skips this call.
                ShowLoadingOverlay(false, "");
            }
            catch (Exception ex)
            {
            }
        }
    }
}
