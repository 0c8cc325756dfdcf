/*
 * Runs background cycles for the main form: access-request polling, with expired whitelist entries
 * swept first, org-policy polling after a two-minute wait, and heartbeat activity records.
 */
using System;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text.Json.Nodes;
using System.Windows.Forms;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Win32;
using KaizenLicenseUtility;
using KaizenModel;
using NLog;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.BusinessLogic.OrgPolicy;
using System.Threading.Tasks;
using static System.Net.Mime.MediaTypeNames;
using System.Windows.Media.Animation;
using System.Diagnostics.Eventing.Reader;
using System.Net.Http.Json;
using System.Windows.Media.TextFormatting;
using System.Runtime;
using System.Text.Json;

namespace SeldeTro;

public partial class Main
{
    /// <summary>
    /// The async void shape with one object parameter fits a timer callback, so the caller cannot
    /// await its completion.
    /// </summary>
    private async void RefreshAccessRequestsAsync(object state)
    {
        await AccessRequestService.PollAndApplyAsync(false);
    }

    private async Task RunAccessRequestCycleAsync()
    {
        // The sweep happens first, and the poll waits until after the 45-second delay.
        AccessRequestService.SweepExpiredWhitelist();
        await Task.Delay(TimeSpan.FromSeconds(45));
        await AccessRequestService.PollAndApplyAsync(false);
    }

    private async Task RecordActivityAsync()
    {
        // The key joins the heartbeat name with the local time text, so two calls within the same
        // second produce the same key.
        ActivityStat.AddData(MagicString.ActivityHeartbeat.ToString() + "_" + DateTime.Now.ToString(), 1, 0, 0);
    }

    private async Task RunOrgPolicyCycleAsync()
    {
        await Task.Delay(TimeSpan.FromMinutes(2));
        await OrgPolicyService.PollAndApplyOrPushAsync();
    }
}
