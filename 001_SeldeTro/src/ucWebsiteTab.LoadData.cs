using System;
using System.Windows.Forms;
using SeldeTro.BusinessLogic.DTO;

namespace SeldeTro
{
    public partial class ucWebsiteTab : UserControl
    {
        /// <summary>
        /// Loads websites into the grid, then merges in data from other PCs.
        /// Results of a load that was overtaken by a newer one are ignored.
        /// </summary>
        public async void LoadData()
        {
            // Without a signed-in user nothing loads and the indicators stay as they are.
            if (this._user == null) return;

            // Each call takes a new sequence number; later checks against _loadSeq let only the
            // most recent load touch the grid or clear the loading state.
            var seq = ++this._loadSeq;

            // Show shimmer overlay in the grid
            this._chrome?.SetLoading(true);
            ShowGridLoading(true);

            try
            {
                await utilityConfigure.LoadSfDataGridWebsiteView(
                    sfdgvWebsite,
                    filterText,
                    lblFilterStatus,
                    lblSearchValidation,
                    this._user,
                    dtStart, dtEnd
                );

                // A newer load has started; let it own the grid.
                if (seq != this._loadSeq) return;

                // The sequence is passed on so the merge can also drop its results once overtaken.
                await this.MergeOtherPcsAsync(seq);

                this.sfdgvWebsite.Refresh();
                this.sfdgvWebsite.Invalidate();
            }
            finally
            {
                // Update chrome filter status label with last query text/count.
                if (seq == this._loadSeq)
                {
                    this._chrome?.SetLoading(false);
                    this._chrome?.SetFilterStatus(this.lblFilterStatus?.Text ?? string.Empty);
                    ShowGridLoading(false);
                }
            }
        }
    }
}
