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

internal static partial class InsightTemplatesHi
{
    // No Hindi copy ships with the program: an empty bank makes the renderer use its stock sentence.
    private static Dictionary<(InsightKind Kind, AgeBand Band, InsightTone Tone), string[]> BakeHindi() =>
        new Dictionary<(InsightKind Kind, AgeBand Band, InsightTone Tone), string[]>();
}
