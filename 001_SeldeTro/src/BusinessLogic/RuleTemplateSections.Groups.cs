using System.Collections.Generic;
using System.Linq;

namespace SeldeTro.BusinessLogic;

// Used by Dashboard/Rules/RuleTemplateApplyWindow, PolicyGroupPickerWindow, RuleTemplateSaveWindow and
// RuleTemplateService.Capture: the policy groups a template can hold. RuleTemplateSections.cs (flattened steps,
// never set) stays out of the build.
/// <summary>The policy groups of a rule template, in the order the windows list them.</summary>
public static partial class RuleTemplateSections
{
    public static readonly string AppLimits = "App limits";
    public static readonly string CategoryLimits = "Category limits";
    public static readonly string AppGroups = "App groups";
    public static readonly string SiteBlacklist = "Blocked sites";
    public static readonly string SiteWhitelist = "Allowed sites";
    public static readonly string Downtime = "Downtime";
    public static readonly string FreeTime = "Free time";
    public static readonly string CategoryFilter = "Category filter";
    public static readonly string Settings = "Settings";

    public static readonly string[] All = { AppLimits, CategoryLimits, AppGroups, SiteBlacklist, SiteWhitelist, Downtime, FreeTime, CategoryFilter, Settings };

    /// <summary>The groups of All that the given list does not hold.</summary>
    public static List<string> Unassigned(IEnumerable<string> sections)
    {
        var have = new HashSet<string>(sections ?? Enumerable.Empty<string>());
        return All.Where(s => !have.Contains(s)).ToList();
    }
}
