using System.Threading.Tasks;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.BusinessLogic.Services
{
    // Used by Dashboard/Rules/RuleTemplateApplyWindow (the signed-in user's rules changed by a template).
    public class DashboardService
    {
        /// <summary>
        /// The user's limits, already in the store, go out to the office: on the office's master PC the sync
        /// pushes them now instead of at the next timer turn.
        /// </summary>
        public async Task SaveSubAccountLimitsAsync(User user, OrgUserRulesDto rules, string categoryAllowed, string reason)
        {
            staticClassApplication.logger?.Info($"{reason}: {user?.Name} ({rules?.appLimits?.Count ?? 0} app limits, category filter '{categoryAllowed}')");
            if (OrgPolicyState.IsMaster) await OrgPolicyService.PollAndApplyOrPushAsync();
        }
    }
}
