namespace SeldeTro.BusinessLogic.OrgPolicy;

// gap: needed by the profile edit views (EditName/EditPin/EditEmail/EditPicture: NudgeAfterProfileEdit) and SettingsView
// (NudgeAfterPolicyEdit): after a local edit the office copy is refreshed at once instead of at the next poll.
public static partial class OrgPolicyService
{
    /// <summary>A profile changed (its ProfileModifiedUtc is set): push the changed profiles to the office now.</summary>
    public static void NudgeAfterProfileEdit()
    {
        if (OrgPolicyState.IsInOffice) _ = PushProfileNowAsync(OrgPolicyState.OrgCode);
    }

    /// <summary>Rules/settings were saved on the office's master PC: push the policy now.</summary>
    public static void NudgeAfterPolicyEdit()
    {
        if (OrgPolicyState.IsMaster) _ = PushNowAsync(false);
    }
}
