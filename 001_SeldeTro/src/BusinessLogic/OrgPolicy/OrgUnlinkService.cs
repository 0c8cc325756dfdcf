
/*
 * Unlinks the organization, letting only one run proceed at a time. If the user is currently in an
 * organization, it tries to leave on the server. It then quiesces, clears the policy state and the
 * rules bookkeeping file, and restarts. A failed leave call is logged, and the local teardown
 * still runs.
 */
namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgUnlinkService
    {
        private static int _running;

        public static Action? PrepareShutdown;

        public static void DemoHandling(string appVersion)
        {
            // Exchange sets the flag and returns its old value, so a call made while a run is
            // active returns at once. The flag is reset only on failure.
            if (Interlocked.Exchange(ref _running, 1) == 1) return;
            try
            {
                if (OrgPolicyState.IsInOffice)
                {
                    try
                    {
                        // Wait gives up after 15 seconds and returns false, and the teardown then
                        // continues.
                        OrgPolicyHttp.LeaveAsync(OrgPolicyState.OrgCode, appVersion).Wait(TimeSpan.FromSeconds(15));
                    }
                    catch (Exception ex)
                    {
                        staticClassApplication.logger.Warn($"Leave organization failed: {ex.Message}");
                    }
                }
                Quiesce();
                OrgPolicyState.Clear();
                OrgRulesBookkeeping.Clear();
                Restart();
            }
            catch (Exception ex)
            {
                staticClassApplication.logger.Warn($"UnlinkOrganization failed: {ex.Message}");
                // Resetting the flag lets a later call retry.
                _running = 0;
            }
        }
    }
}
