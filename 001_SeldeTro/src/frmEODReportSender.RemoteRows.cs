/*
 * Loads a selected user's remote report rows for a date range when the remote source applies. The
 * rows and sync id are cleared before the try, so an early return or any exception leaves both
 * null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        #region Raw activity data

        private static async Task<List<RawActivityData>> FetchRawActivityDataAsync(
            User user,
            DateTime dtStart,
            DateTime dtEnd)
        {
            // Runs the synchronous loader on a worker thread so awaiting callers do not block.
            return await Task.Run(() => LoadRawActivityData(user, dtStart, dtEnd));
        }

        #endregion

        #region Remote report rows

        private async Task LoadRemoteReportRowsAsync(DateTime start, DateTime end)
        {
            _remoteReportRows = null;
            _remoteReportSyncId = null;

            try
            {
                var user = _selectedUser;
                if (user == null)
                    return;

                if (!RemoteActivityData.ShouldUseRemote(user))
                    return;

                // Only the dates are sent, so the time parts of start and end are dropped.
                var outcome = await RemoteActivityData.FetchWithStatusAsync(
                    user.SyncId,
                    start.Date,
                    end.Date);

                // A saved copy is applied even when Ok is false; a null outcome is ignored.
                if (outcome != null && (outcome.Ok || outcome.FromSavedCopy))
                    ApplyRemoteReportOutcome(user, outcome);
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
