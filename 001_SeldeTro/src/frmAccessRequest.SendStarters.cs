/*
 * Wraps the form's channel, pause and site sends in async void starters, so a caller can begin a
 * send without awaiting it.
 */
using System.Windows.Forms;

namespace SeldeTro;

public partial class frmAccessRequest : Form
{
    /// <summary>
    /// The caller cannot await this or catch its exceptions, which are raised on the form's
    /// synchronization context.
    /// </summary>
    private async void StartSendChannel()
    {
        await SendChannelAsync();
    }

    private async void BeginSendChannel()
    {
        await SendChannelAsync();
    }

    private async void TriggerSendChannel()
    {
        await SendChannelAsync();
    }

    private async void StartSendPause()
    {
        await SendPauseAsync();
    }

    private async void BeginSendPause()
    {
        await SendPauseAsync();
    }

    private async void StartSendSite()
    {
        await SendSiteAsync();
    }
}
