/*
 * Shows the logged-in user's focus-lock state on a label and reloads three embedded sub-tabs in
 * sequence; the lock status is fetched off the UI thread and only applied if the label still
 * exists.
 */
using SeldeTro.BusinessLogic;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class ucKidHome : UserControl
    {
        private static async Task LogTabOpenedAsync(string tabName)
        {
            ActivityStat.AddData(tabName, 1, 0, 0);
        }

        private async Task RefreshLockStatusAsync()
        {
            if (lblLockStatus == null || lblLockStatus.IsDisposed) return;
            var user = staticClassApplication.CurrentLoggedInUser;
            if (user == null) return;

            // runs GetLiveStatus on a pool thread so the control doesn't block; only the first
            // tuple element is used.
            var (state, _) = await Task.Run(() => FocusLockEngine.GetLiveStatus(user));
            // the label may be disposed while the status is awaited.
            if (lblLockStatus.IsDisposed) return;

            // a null or empty state hides the label rather than showing just the prefix.
            string text = string.IsNullOrEmpty(state) ? "" : "\ud83e\uddd8 " + state;
            if (text.Length > 0)
            {
                lblLockStatus.Text = text;
                lblLockStatus.Visible = text.Length > 0;
            }
            else
            {
                lblLockStatus.Visible = false;
            }
        }

        /// <summary>reloads the embedded sub-tabs one after another</summary>
        public async Task LoadSubTabsAsync()
        {
            try
            {
                // small delay lets children settle
                await Task.Delay(50);
                // null-conditional calls skip sub-tabs that don't exist; an exception stops the
                // remaining reloads.
                ucMyUsage?.ReloadData();
                await Task.Delay(50);
                ucDomain?.ReloadData();
                await Task.Delay(50);
                ucScreenshot?.ReloadData();
                await Task.Delay(50);
            }
            catch (Exception ex) { Utilities.showExceptionMessage(ex); }
        }
    }
}
