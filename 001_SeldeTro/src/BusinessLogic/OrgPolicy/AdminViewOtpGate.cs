/*
 * Decides whether the current user must pass an office one-time-code dialog before viewing admin
 * data, and remembers a success per user in the current user's registry for 30 days.
 * EnsureVerified first checks the policy conditions in Applies, then the stored timestamp from
 * RecentlyVerified, and shows the dialog only when both checks leave the user unverified. A
 * successful dialog writes a fresh timestamp through MarkVerified, so later calls within the
 * window skip the prompt.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static class AdminViewOtpGate
    {
        private static string RegPath => @"Software\BrimeRex";
        private const int TrustDays = 30;

        /// <summary>
        /// Enforcement needs all of these: in office, not master, enforcement switched on, and a
        /// logged-in user who is not a kid; if any check fails, EnsureVerified lets the caller
        /// through without a prompt.
        /// </summary>
        private static bool Applies()
        {
            if (!OrgPolicyState.IsInOffice) return false;
            if (OrgPolicyState.IsMaster) return false;                
            if (!OrgPolicyState.AdminViewOtpEnforced) return false;     
            User user = staticClassApplication.CurrentLoggedInUser;
            if (user == null || user.IsKid) return false;
            return true;
        }

        private static string KeyFor(string syncId) => "AdminViewOtpOk_" + syncId;

        /// <summary>
        /// A stored value only counts if it parses as UTC ticks and is between zero and under 30
        /// days old; for example 29.9 days passes and 30 fails. A future timestamp gives a negative
        /// age and fails. A missing key or a registry error returns false, which leads to a prompt.
        /// </summary>
        private static bool RecentlyVerified(string syncId)
        {
            try
            {
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RegPath))
                {
                    string raw = k?.GetValue(KeyFor(syncId)) as string;
                    if (raw != null && long.TryParse(raw, out long ticks))
                    {
                        TimeSpan age = DateTime.UtcNow - new DateTime(ticks, DateTimeKind.Utc);
                        return age >= TimeSpan.Zero && age.TotalDays < TrustDays;
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Any write failure is swallowed, so the only effect is that the user is asked again next
        /// time.
        /// </summary>
        private static void MarkVerified(string syncId)
        {
            try
            {
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(RegPath))
                    k.SetValue(KeyFor(syncId), DateTime.UtcNow.Ticks.ToString());
            }
            catch { }
        }

        /// <summary>
        /// True means the caller may show the admin data.
        /// </summary>
        public static bool EnsureVerified(IWin32Window owner = null)
        {
            try
            {
                if (!Applies()) return true;
                string syncId = staticClassApplication.CurrentLoggedInUser?.SyncId ?? "";
                if (RecentlyVerified(syncId)) return true;

                using (frmOfficeOtp otp = new frmOfficeOtp(OrgPolicyState.OrgCode, "viewdata", OrgPolicyState.PcName))
                {
                    if ((owner != null ? otp.ShowDialog(owner) : otp.ShowDialog()) == DialogResult.OK)
                    {
                        MarkVerified(syncId);
                        return true;
                    }
                    // When the dialog does not return OK, the result is the dialog's NetworkFailed
                    // value, so a non-OK close does not by itself mean a refusal.
                    return otp.NetworkFailed;
                }
            }
            catch { return true; }
        }
    }
}
