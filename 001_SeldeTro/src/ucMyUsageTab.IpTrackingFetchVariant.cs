using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using KaizenLicenseUtility;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Color = System.Drawing.Color;
using SfDataGrid = Syncfusion.WinForms.DataGrid.SfDataGrid;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        /// <summary>
        /// Runs only for kid accounts; for any other account the click does nothing.
        /// </summary>
        private async void BtnCheckIpTracking_Click(object sender, EventArgs e)
        {
            if (_user.IsKid)
            {
                // Configure how far back to look for IP tracking data
                // Default: 30 days (streaks older than 30 days won't be counted)
                const int daysBack = 30;

                // Kids are online-only, always fetch from server

                await FetchIpTrackingFromServer(daysBack);



            }
        }

        /// <summary>
        /// Fetches up to daysBack days of IP-tracker enforcement logs for the current kid and
        /// refreshes the IP list; every failure is logged and swallowed so the click handler never
        /// throws.
        /// </summary>
        private async Task FetchIpTrackingFromServer(int daysBack)
        {

            try
            {
                using var stopwatch = SimpleLogger.BeginSession($"[IP-TRACK] FetchIpTrackingFromServer(kid={_user.UserId})");

                var endDate = DateTime.Now;
                // The window runs from midnight daysBack days ago to the current time, so with
                // daysBack = 30 on the 31st it covers the 1st at 00:00 through now, and
                // today's entries so far fall inside the end bound.
                var startDate = DateTime.Today.AddDays(-daysBack);

                // Dates go out as yyyy-MM-ddTHH:mm:ss with no offset, so the server reads them as
                // plain local wall-clock times.
                var url =
                    $"api/service/direct/user/enforcementlogs?userId={_user.UserId}" +
                    $"&type={(int)EnforcementLogType.UtbIpTracker}" +
                    $"&start={startDate:yyyy-MM-ddTHH:mm:ss}" +
                    $"&end={endDate:yyyy-MM-ddTHH:mm:ss}" +
                    $"&orderby=Timestamp";

                SimpleLogger.Log($"[IP-TRACK] Calling {CLIENT_ID_NAME}: "+url);

                using var httpClient = await CreateAuthorizedHttpClientAsync();

                var response = await httpClient.GetAsync(url);

                SimpleLogger.Log($"[IP-TRACK] HTTP Status: {(int)response.StatusCode} ({response.StatusCode})");

                // On a non-success status the body is read only for the log, and the grid and
                // timer are left as they were.
                if (!response.IsSuccessStatusCode)
                {
                    SimpleLogger.Log(
                        $"[IP-TRACK] ERROR: HTTP {(int)response.StatusCode} {response.ReasonPhrase}");
                    SimpleLogger.Log("[IP-TRACK] Response body: " +
                                     await response.Content.ReadAsStringAsync());
                    return;
                }

                // Read once (string), then deserialize
                var json = await response.Content.ReadAsStringAsync();

                List<string> logs;
                // A body that fails to parse as a JSON array of strings is treated like an empty
                // result, so the user sees the "no logs" message instead of an error.
                try
                {
                    logs = JsonSerializer.Deserialize<List<string>>(json) ?? new List<string>();
                }
                catch (Exception ex)
                {
                   SimpleLogger.LogError(ex);
                    logs = new List<string>();
                }

                SimpleLogger.Log($"[IP-TRACK] Logs count: {logs.Count}");

                if (logs.Count == 0)
                {
                    ShowNoIpTrackingMessage(
                        $"No IP tracking logs in last {daysBack} days for this account.");
                    return;
                }

                // Process logs using the aggregation logic
                ProcessIpLogs(logs, daysBack);

                // Repaint the tabs after ProcessIpLogs has updated the aggregates they draw.
                TabGeneral.Invalidate();
                TabDebug.Invalidate();

                // Parse, merge rows for the same IP, then trim to the same daysBack window that
                // was used for the request.
                ipData = FilterRowsByDays(
                    MergeByIp(ParseIpLogs(logs, out var distinctIps)),
                    daysBack
                );

                SimpleLogger.Log($"[IP-TRACK] Parsed IPs: {distinctIps.Count}");
                SimpleLogger.Log($"[IP-TRACK] Preparing view. Rows = {ipData.Count}");

                // Pass both the processed data and daysBack to ShowIpList
                ShowIpList(ipData, daysBack);

                SimpleLogger.Log("[IP-TRACK] FetchIpTrackingFromServer COMPLETE");
            }
            catch (Exception ex)
            {
                SimpleLogger.Log($"[IP-TRACK] Exception: {ex.Message}");
                SimpleLogger.LogError(ex);
            }
        }
    }
}
