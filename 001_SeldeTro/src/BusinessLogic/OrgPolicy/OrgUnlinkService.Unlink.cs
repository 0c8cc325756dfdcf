using System;
using System.Linq;
using System.Threading;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    // Used by Dashboard/AdminSettings/AdminSettingsView and Dashboard/Team/OfficeConnectView (a member PC leaves its office).
    public static partial class OrgUnlinkService
    {
        /// <summary>
        /// Takes this PC out of its office and back to a standalone one: the server is told (with the
        /// emailed unlink code when there is one), the office state and rules bookkeeping go;
        /// restoreSystemFilters drops the office's shared category/app/site policies, resetTeamPin drops
        /// the office's users with their team PINs (the next start asks for a new admin and PIN);
        /// restartApp starts the program again.
        /// </summary>
        public static void UnlinkAndReset(bool restartApp = true, bool resetTeamPin = false, string unlinkOtp = null, bool restoreSystemFilters = false)
        {
            // Only the first caller proceeds, as in DemoHandling.
            if (Interlocked.Exchange(ref _running, 1) == 1) return;
            try
            {
                if (OrgPolicyState.IsInOffice)
                {
                    try
                    {
                        // Bounded wait: an unreachable server does not stop the local reset.
                        OrgPolicyHttp.LeaveAsync(OrgPolicyState.OrgCode, unlinkOtp).Wait(TimeSpan.FromSeconds(15));
                    }
                    catch (Exception ex)
                    {
                        staticClassApplication.logger.Warn($"Leave organization failed: {ex.Message}");
                    }
                }
                Quiesce();
                OrgPolicyState.Clear();
                OrgRulesBookkeeping.Clear();
                if (restoreSystemFilters)
                {
                    lock (staticClassApplication.ucCustomDbContextObjLock)
                    {
                        using var context = new CustomDbContext();
                        context.CategoryProductivities.RemoveRange(context.CategoryProductivities.ToList());
                        context.AppProductivities.RemoveRange(context.AppProductivities.ToList());
                        context.WebsiteCategoryPolicies.RemoveRange(context.WebsiteCategoryPolicies.ToList());
                        context.SaveChanges();
                    }
                }
                if (resetTeamPin) OrgPolicyApplier.WipeAllUsersForJoin();
                if (restartApp) Restart();
                else _running = 0;
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Warn($"UnlinkAndReset failed: {ex.Message}");
                // Reset only on failure, so the unlink can be retried.
                _running = 0;
            }
        }
    }
}
