/*
 * Builds usage statistics and a rule count from local data on a worker thread. When the user
 * qualifies for remote data, it fetches rows for the date range, filters them through OtherPcs and
 * adds their stats and rules to the local totals. A failed fetch or an exception becomes a
 * validation message instead of stopping the render. The profile UI is then updated on the
 * control's thread.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Windows.Forms;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        private async System.Threading.Tasks.Task RenderRemoteProfileAndStatsAsync()
        {
            if (_user == null) return;
            UsageStatistics stats = null;
            int rules = 0;
            // Local statistics are assembled off the UI thread first.
            await System.Threading.Tasks.Task.Run(() =>
            {
                (stats, rules) = BuildLocalProfileStats();
            });
            // Stays null unless the remote step fails, so the label is only touched on failure.
            string validationMessage = null;
            if (SeldeTro.BusinessLogic.OrgPolicy.RemoteActivityData.ShouldUseRemote(_user))
            {
                try
                {
                    var remoteOutcome = await SeldeTro.BusinessLogic.OrgPolicy.RemoteActivityData.FetchWithStatusAsync(_user.SyncId, dtStart, dtEnd);
                    if (remoteOutcome.Ok)
                    {
                        var remoteRows = SeldeTro.BusinessLogic.OrgPolicy.RemoteActivityData.OtherPcs(remoteOutcome.Rows);
                        var (remoteStats, remoteRules) = StatsFromRows(remoteRows);
                        stats = MergeStats(stats, remoteStats);
                        // Rule counts simply add, e.g. 4 local plus 2 remote gives 6.
                        rules += remoteRules;
                    }
                    else
                    {
                        validationMessage = remoteOutcome.Message;
                    }
                }
                catch (Exception ex)
                {
                    validationMessage = ex.Message;
                }
            }
            // Null stats skip both the validation label and the UI update, even when a message was
            // set.
            if (stats == null) return;
            if (validationMessage != null)
            {
                UpdateProfileValidationLabel(validationMessage);
            }
            // Invoke runs the update synchronously on the control's UI thread when this code is on
            // another thread.
            if (InvokeRequired)
            {
                Invoke(new Action(() => UpdateProfileUI(stats, rules)));
            }
            else
            {
                UpdateProfileUI(stats, rules);
            }
        }
    }
}
