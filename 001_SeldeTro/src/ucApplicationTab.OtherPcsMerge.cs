/*
 * Appends application rows from other PCs to the restriction grid when remote data applies to the
 * user: it reports the fetch status, builds and filters the rows like local ones, and concatenates
 * them onto the grid's current source.
 */
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Dashboard.Tabs;

namespace SeldeTro
{
    public partial class ucApplicationTab : UserControl
    {
        private async Task MergeOtherPcsAsync(int seq)
        {
            if (!RemoteActivityData.ShouldUseRemote(_user))
            {
                return;
            }

            try
            {
                RemoteActivityData.FetchOutcome outcome =
                    await RemoteActivityData.FetchWithStatusAsync(_user.SyncId, dtStart, dtEnd);
                // A newer load began while the fetch was awaited, so stale rows are dropped rather
                // than mixed into the newer grid contents.
                if (seq != _loadSeq)
                {
                    return;
                }
                if (_chrome != null)
                    _chrome.ShowRemoteFetchStatus(outcome);
                List<ApplicationViewModel> other =
                    RemoteActivityData.BuildApplications(RemoteActivityData.OtherPcs(outcome.Rows));

                if (!string.IsNullOrWhiteSpace(filterText))
                {
                    other = other.Where(MatchesFilter).ToList();
                }

                if (other.Count == 0)
                {
                    return;
                }

                SfDataGrid grid = sfdgApplicationWithRestriction;
                var currentItems = grid.DataSource as IEnumerable<ApplicationViewModel>;
                // When the current source isn't a sequence of view models, such as null, the
                // remote rows replace it; otherwise a new combined list is assigned.
                grid.DataSource = currentItems == null
                    ? other
                    : currentItems.Concat(other).ToList();
                grid.Refresh();

                if (lblFilterStatus != null)
                {
                    lblFilterStatus.Text = "✖ Cari";
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
