namespace SeldeTro.BusinessLogic.OrgPolicy;
public static partial class OrgPolicyService
{
    /// <summary>Office codes compare without case, dashes and blanks: " abc-def ghi " is "ABCDEFGHI".</summary>
    public static string NormalizeCode(string s) => (s ?? "").Trim().ToUpperInvariant().Replace("-", "").Replace(" ", "");
}
