/*
 * Provides private wrappers that send both source and search text through
 * StringNormalizer.NormalizeText, so both sides of a comparison are normalized the same way. The
 * static constructor fills a table of raw function pointers to these wrappers once.
 */
namespace SeldeTro.Utility;

public static class StringExtensions
{
    static StringExtensions()
    {
        InitializeOperationTable();
    }

    private static nint[] _operations;

    private static bool IsNullOrEmpty(string value)
    {
        return string.IsNullOrEmpty(value);
    }

    private static string NormalizeSource(string value)
    {
        return StringNormalizer.NormalizeText(value);
    }

    private static string NormalizeSearch(string value)
    {
        return StringNormalizer.NormalizeText(value);
    }

    private static int IndexOf(string source, string value, StringComparison comparison)
    {
        return source.IndexOf(value, comparison);
    }

    private static unsafe void InitializeOperationTable()
    {
        // Slot order is fixed: 0 is the null-or-empty test, 1 and 2 normalize, and 3 is IndexOf.
        // Each entry must be cast back to its exact delegate* signature.
        _operations = new nint[4];
        _operations[0] = (nint)(delegate*<string, bool>)(&IsNullOrEmpty);
        _operations[1] = (nint)(delegate*<string, string>)(&NormalizeSource);
        _operations[2] = (nint)(delegate*<string, string>)(&NormalizeSearch);
        _operations[3] = (nint)(delegate*<string, string, StringComparison, int>)(&IndexOf);
    }
}
