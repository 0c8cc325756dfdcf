using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Forms;
using SeldeTro.BusinessLogic.AccessRequests;

namespace SeldeTro
{
    public partial class frmAccessRequest : Form
    {
        private async void OnFormShown(object? sender, EventArgs e)
        {
            // A kid with no pending requests gets the form filled, prefilled and focused at once;
            // otherwise pending requests are polled and applied first, then the form is filled,
            // prefilled and focused.
            if (!AccessRequestService.HasPending(_kid.Id))
            {
                PopulateAll();
                ApplyPrefill();
                FocusMainInput();
                return;
            }
            await AccessRequestService.PollAndApplyAsync(true);
            // Runs after the poll completes so the blocked lists and counter reflect the requests
            // just applied.
            RefreshBlockedLists();
            RefreshCounter();
            ApplyPrefill();
            FocusMainInput();
        }

        /// <summary>
        /// The button, menu item and banner handlers all run the same send, so a change there
        /// reaches all three.
        /// </summary>
        private async void OnSendButtonClick(object? sender, EventArgs e)
        {
            await SendAppAsync();
        }

        private async void OnSendMenuItemClick(object? sender, EventArgs e)
        {
            await SendAppAsync();
        }

        private async void OnBannerSendClick(object? sender, EventArgs e)
        {
            await SendAppAsync();
        }
    }
}
