using System;
using System.Windows.Forms;
using KaizenLicenseUtility;
using KaizenModel;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro
{
    public partial class Main : Form
    {
        /// <summary>
        /// Periodic housekeeping: retention cleanup, access-request polling and,
        /// for an active user whose recheck is due, a fresh server license check.
        /// </summary>
        private async void RunPeriodicLicenseRecheck()
        {
            RetentionCleanupService.RunIfDue();

            // Polling failures are swallowed so the licence recheck still runs.
            try
            {
                await AccessRequestService.PollAndApplyAsync(false);
            }
            catch (Exception)
            {
            }

            // The server is contacted only for an active user whose recheck is due.
            if (!IsCurrentUserActive()) return;
            if (!LicenseRecheckDue()) return;

            string response = await LicUtilityCl.CheckLicense(LicUtilityCl.azFnLicCheckV2);
            AzureResp azureResp = new AzureResp { ResponseResult = response };
            // A response only counts as a server answer when the check reached the server;
            // otherwise body is null and the offline path runs.
            string body = LicUtilityCl.LastCheckReachedServer ? azureResp.ResponseResult : null;

            if (body == null)
            {
                // Server not reached: keep the session while the offline grace applies.
                if (TryApplyOfflineLicenseGrace()) return;
            }
            else if (body != MagicString.LicenseInvalid.ToString()
                     && body != MagicString.LicenseExpired.ToString())
            {
                // Only an answer other than invalid or expired is cached, and it ends the recheck.
                PersistLicenseCache(body);
                return;
            }

            // Reached when the offline grace does not apply, or when the server answered invalid
            // or expired. Invoke marshals the sign-out onto the UI thread, since the code after
            // the awaits may resume elsewhere.
            Invoke(new Action(HandleLicenseRecheckFailure));
        }

        /// <summary>
        /// Pulls the organisation policy and applies it, or pushes local changes.
        /// </summary>
        private async void PollOrgPolicy()
        {
            try
            {
                await OrgPolicyService.PollAndApplyOrPushAsync();
            }
            catch (Exception)
            {
            }
        }
    }
}
