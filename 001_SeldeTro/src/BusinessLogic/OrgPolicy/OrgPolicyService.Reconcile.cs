/*
 * Runs at most one reconcile pass at a time: a master syncs and then starts report sends without
 * waiting, while any other instance runs a member sync.
 */
using System.Threading.Tasks;
using SeldeTro.Dashboard.Team;

namespace SeldeTro.BusinessLogic.OrgPolicy;

public static partial class OrgPolicyService
{
    private static async Task ReconcileAndApplyAsync()
    {
        // A zero timeout drops overlapping calls instead of queuing them.
        if (!await _gate.WaitAsync(0))
            return;
        try
        {
            if (!OrgPolicyState.IsInOffice)
                return;
            if (OrgPolicyState.IsMaster)
            {
                await MasterSyncAsync(false);
                // These sends are not awaited, so the gate may be released before they finish.
                _ = TeamReportScheduler.MaybeSendAsync();
                _ = TeamReportScheduler.MaybeSendDailyDigestAsync();
            }
            else
            {
                await MemberSyncAsync();
            }
        }
        finally
        {
            _gate.Release();
        }
    }
}
