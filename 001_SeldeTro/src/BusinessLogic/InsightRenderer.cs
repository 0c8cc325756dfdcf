using System;
using System.Text.RegularExpressions;

namespace SeldeTro.BusinessLogic;

/// <summary>
/// Resolves an Insight's (Kind, AgeBand, Tone) to a template, picks a stable variant,
/// fills {slot} tokens from the insight's slot values, and enforces a plain-language
/// guard. Banned jargon or a missing template falls back to a stock sentence; overlong
/// text is cut at a word boundary.
/// </summary>
public static partial class InsightRenderer
{
    private const int MaxLength = 320;

    /// <summary>
    /// Matches both {Name} and {Name?}. Group 1 is the bare name without the question mark.
    /// </summary>
    private static readonly Regex SlotRegex = new(@"\{(\w+)\??\}", RegexOptions.Compiled);
    private static readonly Regex OptionalRegex = new(@"(?<![\w])(\w+)\?(?![\w])", RegexOptions.Compiled);
    private static readonly Regex Banned = new(@"\b(registry|provider|endpoint|subkey|pwsh|powershell)\b",
        RegexOptions.Compiled | RegexOptions.IgnoreCase);

    public static string Render(Insight insight, InsightLocale locale)
    {
        if (insight is null) return string.Empty;

        var picked = PickTemplate(insight, locale);
        if (string.IsNullOrWhiteSpace(picked))
            return StockFallback(insight);

        var filled = SlotRegex.Replace(picked, m =>
        {
            var name = m.Groups[1].Value;
            // m.Value still holds the braces, and the lookarounds accept them, so "{Name?}" is
            // treated as optional.
            if (OptionalRegex.IsMatch(m.Value))
            {
                return insight.Slots.TryGetValue(name, out var optional) && !string.IsNullOrWhiteSpace(optional)
                    ? optional
                    : string.Empty;
            }

            return insight.Slots.TryGetValue(name, out var v) && !string.IsNullOrWhiteSpace(v)
                ? v
                : string.Empty;
        });
        // An empty slot leaves a double space behind. Collapsing whitespace and trimming hides the
        // gap, e.g. "Your  device" becomes "Your device".
        filled = Regex.Replace(filled, @"\s{2,}", " ").Trim();

        // The check runs after filling, so jargon arriving through slot values also triggers the
        // stock sentence.
        if (Banned.IsMatch(filled))
            return StockFallback(insight);

        if (filled.Length > MaxLength)
        {
            var cut = filled.Substring(0, MaxLength);
            // If no space, comma or semicolon falls after index 0, the hard cut at 320 stands. The
            // added ellipsis makes the result up to 321 characters.
            var at = cut.LastIndexOfAny(new[] { ' ', ',', ';' });
            if (at > 0) cut = cut.Substring(0, at);
            filled = cut.TrimEnd() + "…";
        }

        return filled;
    }

    private static string PickTemplate(Insight insight, InsightLocale locale)
    {
        // Any locale other than Hi falls back to the English bank.
        var book = locale == InsightLocale.Hi ? InsightTemplatesHi.Hi : InsightTemplates.En;
        var variants = LookupCascade(book, insight);
        if (variants is null || variants.Length == 0)
            return string.Empty;

        // Seeding from the insight makes the same insight get the same variant on every render.
        var rng = new Random(SeedFor(insight));
        return variants[rng.Next(variants.Length)];
    }

    /// <summary>The variants for the insight's kind, band and tone, widening to any band and then the neutral tone.</summary>
    private static string[] LookupCascade(Dictionary<(InsightKind Kind, AgeBand Band, InsightTone Tone), string[]> book, Insight insight)
    {
        foreach (var key in new[]
        {
            (insight.Kind, insight.AgeBand, insight.Tone),
            (insight.Kind, AgeBand.Unknown, insight.Tone),
            (insight.Kind, insight.AgeBand, InsightTone.Neutral),
            (insight.Kind, AgeBand.Unknown, InsightTone.Neutral),
        })
        {
            if (book.TryGetValue(key, out var variants) && variants.Length > 0) return variants;
        }
        return null;
    }

    private static int SeedFor(Insight insight) =>
        unchecked((int)insight.Kind * 397 ^ insight.Day.Date.GetHashCode() ^ (int)(insight.Severity * 10));

    private static string StockFallback(Insight insight) =>
        insight.Severity >= 2 ? "Today's activity has something worth a closer look." : "Today's activity looks steady.";
}
