/*
 * Switches the usage tab to a PC activity view and gathers IP log entries from remote activity
 * rows. ShowPcActivityView hides the IP tracking grid, reloads activity, then shows the timeline
 * chart and stats panel. LoadOtherPcIpLogsAsync fetches rows for dtStart to dtEnd, keeps those
 * passed by OtherPcs, and flattens each row's JSON array into one list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro {
  public partial class ucMyUsageTab : UserControl {
    private async void ShowPcActivityView() {
      sfdgvIpTracking.Visible = false;
      sfdgvIpTracking.SendToBack();
      // Awaited first, so the chart and stats panel appear only after loading ends.
      await LoadPcActivityAsync(forceReload: true);
      tableLayoutPanelStats.Visible = false;
      HideInsightsPanel();
      chartActivityTimeline.Visible = true;
      chartActivityTimeline.BringToFront();
      EnsurePcActivityStatsPanel();
      _pnlPcActivityStats.Visible = true;
      _pnlPcActivityStats.BringToFront();
      ApplyPcActivityLayout(stats: true);
    }

    private async Task<List<IpTrackingDisplay>> LoadOtherPcIpLogsAsync() {
      RemoteActivityData.FetchOutcome result = await RemoteActivityData.FetchWithStatusAsync(_user.SyncId, dtStart, dtEnd);
      List<IpTrackingDisplay> ipLogs = new List<IpTrackingDisplay>();
      foreach (OrgUsageRow row in RemoteActivityData.OtherPcs(result.Rows)) {
        // Blank JSON is skipped because JArray.Load would throw on it.
        if (string.IsNullOrWhiteSpace(row.ipLogsJson)) {
          continue;
        }
        using (JsonTextReader jsonTextReader = new JsonTextReader(new StringReader(row.ipLogsJson))) {
          // Leaves connectedSince as a string until Value<DateTime?>() converts it.
          jsonTextReader.DateParseHandling = DateParseHandling.None;
          foreach (JToken token in JArray.Load(jsonTextReader)) {
            try {
              // Each field takes its long or short key; an entry that fails conversion is dropped,
              // and the others are kept.
              ipLogs.Add(new IpTrackingDisplay {
                IpAddress = (token["ip"] ?? token["ipAddress"])?.Value<string>(),
                ConnectionType = (token["connectionType"] ?? token["conn"])?.Value<string>(),
                ConnectedSince = (token["connectedSince"] ?? token["connSince"])?.Value<DateTime?>()
              });
            } catch (Exception) {
            }
          }
        }
      }
      return ipLogs;
    }
  }
}
