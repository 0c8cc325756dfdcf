/*
 * Fills the site, channel and app list views with today's blocked requests for the current kid,
 * split by type, then asynchronously adds any returned YouTube channels to the channel list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SeldeTro.BusinessLogic.AccessRequests;

namespace SeldeTro;

public partial class frmAccessRequest : Form
{
    private async void btnSubmitSite_Click(object sender, EventArgs e)
    {
        await SendSiteAsync();
    }

    private async void RefreshBlockedLists()
    {
        // Stops early once the form is closing, so the list views are not touched after disposal.
        if (IsDisposed || Disposing)
        {
            return;
        }

        var blockedTodayItems = AccessRequestService.BlockedToday(_kid.Id);
        _lvSite.SetItems(blockedTodayItems.Where(z => z.Type == AccessRequestType.Site));
        _lvChannel.SetItems(blockedTodayItems.Where(z => z.Type == AccessRequestType.Channel));
        _lvApp.SetItems(blockedTodayItems.Where(z => z.Type == AccessRequestType.App));

        var response = await AccessRequestService.YouTubeChannelsTodayAsync(_kid.Id, blockedTodayItems);
        if (response.Count > 0)
        {
            // Sets the whole channel list again, as the blocked channels plus the response, rather
            // than appending only the response.
            _lvChannel.SetItems(blockedTodayItems.Where(z => z.Type == AccessRequestType.Channel).Concat(response));
        }
    }
}
