/*
 * Builds the English copy bank that maps an insight's kind, age band and tone to one or more
 * variant sentences. Every entry uses the unknown age band. Most use the neutral tone, with one
 * encouraging and one strict entry for specific kinds.
 */
using System.Collections.Generic;

namespace SeldeTro.BusinessLogic;

/// <summary>
/// Small English copy bank. Slot tokens fill from <see cref="Insight"/> fields; optional
/// slots use the <c>{Name?}</c> syntax so empty values sweep without leaving placeholders.
/// </summary>
internal static partial class InsightTemplates
{
    /// <summary>
    /// Filled once when the class is first used, so all callers share one dictionary instance.
    /// </summary>
    public static readonly Dictionary<(InsightKind Kind, AgeBand Band, InsightTone Tone), string[]> En = BakeEnglish();
}

internal static partial class InsightTemplates
{
    private static Dictionary<(InsightKind Kind, AgeBand Band, InsightTone Tone), string[]> BakeEnglish()
    {
        // Short aliases keep the keys below readable.
        var n = InsightTone.Neutral;
        // The unknown band is the widest key the lookup cascade reaches, so these entries answer
        // for every age band.
        var any = AgeBand.Unknown;
        return new Dictionary<(InsightKind Kind, AgeBand Band, InsightTone Tone), string[]>
        {
            // With two variants, the renderer's seed from kind, day and severity chooses the same
            // sentence for the same day.
            [(InsightKind.TopApp, any, n)] = new[] { "One app took most of today's screen time.", "Most of today went to a single app." },
            [(InsightKind.UnproductiveShare, any, n)] = new[] { "Most of today's time went to unproductive apps.", "Unproductive apps filled most of the day." },
            [(InsightKind.LateNight, any, n)] = new[] { "The screen was in use late at night.", "There was screen time after 10 pm." },
            [(InsightKind.CategoryLimit, any, n)] = new[] { "A category went past its daily limit.", "One category ran over its limit today." },
            [(InsightKind.WorkHourTarget, any, n)] = new[] { "Productive time is measured against the daily target.", "Today's productive hours were checked against the target." },
            [(InsightKind.ProductiveStreak, any, n)] = new[] { "Several productive days in a row. Keep it up!", "A streak of productive days is building." },
            [(InsightKind.ProductiveStreak, any, InsightTone.Encouraging)] = new[] { "Great run: productive day after productive day!" },
            [(InsightKind.UnproductiveShare, any, InsightTone.Strict)] = new[] { "Unproductive apps took over today. Time to cut back." },
        };
    }
}
