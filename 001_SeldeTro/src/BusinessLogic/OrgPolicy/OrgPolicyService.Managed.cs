using System;
using System.Linq;

namespace SeldeTro.BusinessLogic.OrgPolicy;

public static partial class OrgPolicyService
{
    /// <summary>This PC takes its rules from the office: it is a member, not the office's master PC.</summary>
    public static bool IsManaged => OrgPolicyState.IsInOffice && !OrgPolicyState.IsMaster;

    /// <summary>An office code as shown to people: upper case in groups of three, e.g. "ABC-DEF-GHI".</summary>
    public static string FormatCodeForDisplay(string code)
    {
        string c = new string((code ?? "").Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
        return string.Join("-", Enumerable.Range(0, (c.Length + 2) / 3).Select(i => c.Substring(i * 3, Math.Min(3, c.Length - i * 3))));
    }
}
