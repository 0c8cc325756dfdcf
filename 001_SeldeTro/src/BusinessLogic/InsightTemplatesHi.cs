using System.Collections.Generic;

namespace SeldeTro.BusinessLogic;

/// <summary>Parallel Hindi copy bank, keyed like the English one.</summary>
internal static partial class InsightTemplatesHi
{
    /// <summary>
    /// Uses the same key shape as En.
    /// </summary>
    public static readonly Dictionary<(InsightKind Kind, AgeBand Band, InsightTone Tone), string[]> Hi =
        BakeHindi();
}
