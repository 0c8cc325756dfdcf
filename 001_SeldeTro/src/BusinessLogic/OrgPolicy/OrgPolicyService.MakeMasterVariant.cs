/*
 * Two async calls to the org policy server, each holding the shared _gate semaphore for the whole
 * request and releasing it in finally, so at most one such request runs at a time. Each maps the
 * HTTP result to an outcome: status 0 becomes ServerError, an unsuccessful reply becomes
 * NotLicensed, and anything else becomes Success.
 */
using System;
using System.Threading.Tasks;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgPolicyService
    {
        public static async Task<(JoinOutcome, bool)> JoinAndApplyAsync(string pcName, string otpGuid, string otp, bool allowReapply = false)
        {
            // State is reloaded first so that IsInOffice reflects the stored values; if already in
            // office and allowReapply is false, it returns success with no network call.
            OrgPolicyState.Load();
            if (OrgPolicyState.IsInOffice && !allowReapply)
            {
                return (JoinOutcome.Success, true);
            }

            string orgCode = OrgPolicyState.OrgCode;
            await _gate.WaitAsync();
            try
            {
                OrgPolicyHttp.JoinResult joinResult = await OrgPolicyHttp.JoinAsync(orgCode, pcName, otpGuid, otp);
                // A status of 0 is treated as no reply from the server.
                if (joinResult.HttpStatus == 0)
                {
                    return (JoinOutcome.ServerError, false);
                }

                if (!joinResult.Success)
                {
                    return (JoinOutcome.NotLicensed, false);
                }

                return (JoinOutcome.Success, true);
            }
            finally
            {
                _gate.Release();
            }
        }

        public static async Task<MakeMasterOutcome> MakeMasterForOrgAsync()
        {
            // Only members may create an org; this check runs before the gate is taken.
            if (!OrgPolicyState.IsMember)
            {
                return MakeMasterOutcome.NotMember;
            }

            string orgCode = OrgPolicyState.OrgCode;
            await _gate.WaitAsync();
            try
            {
                OrgPolicyHttp.CreateResult created = await OrgPolicyHttp.CreateOrgAndJoinAsync(orgCode);
                if (created.HttpStatus == 0)
                {
                    return MakeMasterOutcome.ServerError;
                }

                if (!created.Success)
                {
                    return MakeMasterOutcome.NotLicensed;
                }

                return MakeMasterOutcome.Success;
            }
            catch (Exception)
            {
                // Exceptions thrown by the create call become ServerError, whereas
                // JoinAndApplyAsync lets them propagate.
                return MakeMasterOutcome.ServerError;
            }
            finally
            {
                _gate.Release();
            }
        }
    }
}
