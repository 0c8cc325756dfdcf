/*
 * Reloads the domain grid for the current filter text and date range, then merges in other PCs'
 * data; a sequence counter lets only the newest of overlapping reloads change the loading and
 * status display.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Dashboard.Tabs;
using SeldeTro.Localization;
using CoreDomainViewModel = SeldeTro.BusinessLogic.DTO.DomainViewModel;

namespace SeldeTro
{
    public partial class ucDomainTab : UserControl
    {
        /// <summary>
        /// Dynamic, so SetLoading and SetFilterStatus bind at runtime; the ?. calls are skipped
        /// while it is null.
        /// </summary>
        private dynamic? _chrome;
        private string filterText = "";

        private async void ApplyFilterAsync()
        {
            if (_user == null)
                return;

            // For example, a second filter starting mid-load makes the counter 2, so the first
            // call (holding 1) stops before merging.
            _loadSeq++;
            int mySeq = _loadSeq;
            _chrome?.SetLoading(true);
            ShowGridLoading(true);
            try
            {
                await utilityConfigure.LoadSfDataGridDomainView(
                    sfdgvDomain,
                    filterText,
                    lblFilterStatus,
                    lblSearchValidation,
                    _user,
                    dtStart,
                    dtEnd);
                if (mySeq != _loadSeq)
                    return;
                await MergeOtherPcsAsync(mySeq);
            }
            finally
            {
                // Only the newest call clears loading, so a stale call finishing late cannot hide
                // the indicator of a reload still running.
                if (mySeq == _loadSeq)
                {
                    _chrome?.SetLoading(false);
                    _chrome?.SetFilterStatus(lblFilterStatus?.Text ?? string.Empty);
                    ShowGridLoading(false);
                }
            }
        }
    }
}
