/*
 * Sends access requests from the form. The channel and pause handlers each return early while
 * _busy is set, gather their inputs and hand them to the shared SendAsync. That method passes them
 * with _kid to AccessRequestService.SendAsync, refreshes the counter and blocked lists, and shows
 * the result text in red on failure.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic.AccessRequests;

namespace SeldeTro;

public partial class frmAccessRequest : Form
{
    private async Task SendAsync(AccessRequestType type, AccessRequestScope scope,
        string? target, bool wholeSite, string? targetUrl, string? secondaryUrl, string? reason, PillButton sender)
    {
        var result = await AccessRequestService.SendAsync(_kid, type, scope, target, wholeSite, targetUrl, secondaryUrl, reason);
        RefreshCounter();
        RefreshBlockedLists();
        // Any Ok value other than true takes the failure branch.
        if (result.Ok != true)
        {
            // Close the overlay here so the form returns to a usable state.
            SetBusy(false, sender);
            ShowStatus(result.Text, RedBg, RedFg, false);
            return;
        }
        _waitCts = null;
        SetBusy(false, sender);
        RefreshBlockedLists();
    }

    private async Task SendChannelAsync()
    {
        if (_busy) return;
        string channel = (_txtChannel.Text ?? "").Trim();
        // Blank or whitespace-only input sends nothing.
        if (channel.Length == 0) return;
        string resolvedUrl = await AccessRequestService.ResolveChannelUrlAsync(channel);
        // The typed channel goes as both target and secondary URL, while the resolved URL goes as
        // the target URL.
        await SendAsync(AccessRequestType.Channel, AccessRequestScope.Today, channel, true, resolvedUrl, channel,
            _txtReasonChannel.Text, _btnSendChannel);
    }

    private async Task SendPauseAsync()
    {
        if (_busy) return;
        int minutes = SelectedPauseMinutes();
        string duration = minutes.ToString();
        const AccessRequestType Type = AccessRequestType.Pause;
        const AccessRequestScope Scope = AccessRequestScope.Today;
        const string TargetUrl = "";
        const string SecondaryUrl = "";
        string reason = _txtReasonPause.Text;
        // The minute count travels as the target string, so 30 minutes is sent as "30", with both
        // URLs empty.
        await SendAsync(Type, Scope, duration, true, TargetUrl, SecondaryUrl, reason, _btnPauseEmail);
    }
}
