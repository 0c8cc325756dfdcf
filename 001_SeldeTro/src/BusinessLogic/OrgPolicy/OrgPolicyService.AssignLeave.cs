using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgPolicyService
    {
        // ---------------------------------------------------------------- verify
        /// <summary>Normalizes the code, assigns it at the server and applies the organization rules.</summary>
        public static async Task<CreateOutcome> ExecuteAsync(string rawCode)
        {
            var code = NormalizeCode(rawCode);
            // Any normalized code that is not exactly 9 characters is rejected before the gate is
            // taken or the server is contacted.
            if (code.Length != 9)
                return CreateOutcome.BadCode;

            // The gate serializes join and leave, so the in-office check and the assignment cannot
            // interleave with another join or a leave.
            await _gate.WaitAsync();
            try
            {
                if (OrgPolicyState.IsInOffice)
                    return CreateOutcome.AlreadyInOffice;

                var assign = await OrgPolicyHttp.AssignAsync(code);
                if (!assign.ok)
                    return CreateOutcome.NotLicensed;

                // Rules are applied only after the server accepted the assignment; a refused
                // assignment returns before any rule is touched.
                await ApplyRulesFromServerAsync(code);
                return CreateOutcome.Success;
            }
            finally
            {
                _gate.Release();
            }
        }

        // ---------------------------------------------------------------- leave
        /// <summary>Tells the server this PC leaves the organization, then clears the local state.</summary>
        public static async Task LeaveAsync(string otpGuid)
        {
            await _gate.WaitAsync();
            try
            {
                try
                {
                    await OrgPolicyHttp.LeaveAsync(OrgPolicyState.OrgCode, otpGuid);
                }
                catch (Exception)
                {
                    // local state is cleared even when the server call fails
                }

                // Runs whether or not the server call above threw, so the PC always ends up
                // outside the organization locally.
                OrgPolicyState.Clear();
                OrgRulesBookkeeping.Clear();
                LastMembers = new List<OrgMemberRow>();
            }
            finally
            {
                _gate.Release();
            }
        }

        // ---------------------------------------------------------------- office code
        /// <summary>Asks the server for this PC's office code.</summary>
        public static async Task<(bool ok, string result)> GetMyOfficeCodeAsync()
        {
            var result = await OrgPolicyHttp.GetMyOfficeCodeAsync();
            // A status of 0 is treated as a failure even when ok is set, and the status text is
            // returned instead of a code.
            if (result.HttpStatus == 0 || !result.ok)
                return (false, result.status);

            return (true, result.officeCode);
        }
    }
}
