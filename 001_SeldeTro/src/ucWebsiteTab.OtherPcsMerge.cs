/*
 * Adds website rows from the user's other PCs to the grid after a local load. It fetches remote
 * rows for the current date range, shows the fetch outcome, builds website rows from them and
 * appends those to whatever the grid already shows. The seq argument ties the call to the load
 * that started it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro
{
    public partial class ucWebsiteTab : UserControl
    {
        private async Task MergeOtherPcsAsync(int seq)
        {
            if (!RemoteActivityData.ShouldUseRemote(_user)) return;

            RemoteActivityData.FetchOutcome outcome;
            try { outcome = await RemoteActivityData.FetchWithStatusAsync(_user.SyncId, dtStart, dtEnd); }
            catch (Exception ex) { TraceLogger.Error("[Website.Reload]", $"remote call faulted: {ex.Message}"); return; }
            // If _loadSeq changed during the await, this result belongs to a superseded load and
            // is discarded.
            if (seq != _loadSeq) return;

            _chrome?.ShowRemoteFetchStatus(outcome);

            var websites = RemoteActivityData.BuildWebsites(RemoteActivityData.OtherPcs(outcome.Rows));

            // Remote rows are merged only while no filter text is set.
            if (!string.IsNullOrWhiteSpace(filterText)) return;
            if (websites.Count == 0) return;

            if (sfdgvWebsite.DataSource is not IEnumerable<WebsiteViewModel> existing)
            {
                sfdgvWebsite.DataSource = websites;
            }
            else
            {
                // The local rows stay first and the remote rows follow, in a new list.
                sfdgvWebsite.DataSource = existing.Concat(websites).ToList();
            }

            lblFilterStatus?.BringToFront(); // DataSource swap may have shuffled Z-order
            TraceLogger.Info("[Website.Reload]", $"rows={websites.Count}");
        }
    }
}
