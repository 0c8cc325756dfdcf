/*
 * Joins an office by code: the code is normalized and length-checked, the server is asked to join,
 * and a usable snapshot replaces the local session and users. Rules bookkeeping is then reset and
 * filled from the server's rules rows, and the second result reports whether every synced user got
 * one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgPolicyService
    {
        /// <summary>
        /// Fetch and apply the complete picture for a new office code. If the
        /// server asks for a one-time code first, this returns
        /// <c>OtpRequired</c>. An empty or unreadable snapshot undoes the
        /// server-side join before returning.
        /// </summary>
        public static async Task<(JoinOutcome, bool)> JoinAsync(string rawCode)
        {
            string code = NormalizeCode(rawCode);
            // Any code other than nine characters after normalizing is rejected without contacting
            // the server.
            if (code.Length != 9)
            {
                return (JoinOutcome.OfficeNotFound, false);
            }

            try
            {
                OrgPolicyHttp.JoinResult join = await OrgPolicyHttp.JoinAsync(code, null);
                if (join.otpRequired)
                {
                    return (JoinOutcome.OtpRequired, false);
                }

                if (join.alreadyInOffice)
                {
                    return (JoinOutcome.AlreadyInOffice, false);
                }

                if (string.IsNullOrEmpty(join.snapshotJson))
                {
                    await OrgPolicyHttp.LeaveAsync(code, null);
                    return (JoinOutcome.EmptyOffice, false);
                }

                OrgPolicyDocument document = Deserialize(join.snapshotJson);
                if (document == null)
                {
                    await OrgPolicyHttp.LeaveAsync(code, null);
                    return (JoinOutcome.ServerError, false);
                }

                // The signed-in user and active id are reset before local users are wiped and
                // replaced by the snapshot's users.
                staticClassApplication.CurrentLoggedInUser = null;
                staticClassApplication.currentActiveUserId = 0;
                OrgPolicyApplier.WipeAllUsersForJoin();
                OrgPolicyApplier.ApplyOutcome applyOutcome = OrgPolicyApplier.Apply(document);
                OrgRulesBookkeeping.Clear();
                // Loading right after Clear gives the starting dictionary that ApplyUserRulesRows
                // fills from the join's rules rows.
                Dictionary<string, OrgRulesBookkeeping.Entry> dictionary = OrgRulesBookkeeping.Load();
                ApplyUserRulesRows(join.userRules, null, dictionary);
                foreach (OrgUserDto user in document.users)
                {
                    // Users without a syncId are not checked; each other user missing from the
                    // dictionary adds an error, so the outcome stays Joined but the flag becomes
                    // false.
                    if (string.IsNullOrEmpty(user.syncId) || dictionary.ContainsKey(user.syncId))
                    {
                        continue;
                    }

                    applyOutcome.errors.Add($"No rules row for user {user.syncId}");
                }

                return (JoinOutcome.Joined, applyOutcome.errors.Count == 0);
            }
            catch (Exception)
            {
                // Any exception, including one thrown while applying, is reported as ServerError.
                return (JoinOutcome.ServerError, false);
            }
        }
    }
}
