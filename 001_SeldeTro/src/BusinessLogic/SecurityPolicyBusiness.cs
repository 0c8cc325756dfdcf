using System.Linq;

namespace SeldeTro.BusinessLogic
{
    // Used by Dashboard/Rules/RuleTemplateApplyWindow (whether its changes ask for the admin PIN).
    public static class SecurityPolicyBusiness
    {
        /// <summary>True when no admin user holds a PIN, so there is no PIN to ask for.</summary>
        public static bool DontAskPasswordPopup()
            => !(staticClassApplication.liUsers ?? new System.Collections.Generic.List<User>()).Any(u => !u.IsKid && !string.IsNullOrEmpty(u.Pin));
    }
}
