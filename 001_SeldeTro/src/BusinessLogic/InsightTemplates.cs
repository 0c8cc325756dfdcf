using System.Collections.Generic;

namespace SeldeTro.BusinessLogic;

/// <summary>
/// Small English copy bank. Slot tokens fill from <see cref="Insight"/> fields; optional
/// slots use the <c>{Name?}</c> syntax so empty values sweep without leaving placeholders.
/// </summary>
internal static partial class InsightTemplates
{
    /// <summary>
    /// Keyed by kind, age band and tone. It is built once when the type is first used.
    /// </summary>
    public static readonly Dictionary<(InsightKind Kind, AgeBand Band, InsightTone Tone), string[]> En = BakeEnglish();
}
