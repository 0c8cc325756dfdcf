/*
 * Normalizes text for comparison and keeps two tables of raw function pointers to private one-line
 * wrappers around string, Regex and StringBuilder calls. NormalizeText chains the basic wrappers
 * in a fixed order. The static constructor fills the formatting table first and the basic table
 * second, before any member runs.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace SeldeTro.Utility;

public static class StringNormalizer
{
    static StringNormalizer()
    {
        InitializeFormattingTable();
        InitializeBasicTable();
    }

    private static nint[] _basicOperations;

    private static nint[] _formattingOperations;

    private static bool IsNullOrEmpty(string value)
    {
        return string.IsNullOrEmpty(value);
    }

    private static string NormalizeForm(string value, NormalizationForm form)
    {
        return value.Normalize(form);
    }

    private static string ReplaceChar(string value, char oldChar, char newChar)
    {
        return value.Replace(oldChar, newChar);
    }

    private static string RegexReplace(string input, string pattern, string replacement)
    {
        return Regex.Replace(input, pattern, replacement);
    }

    private static string TrimValue(string value)
    {
        return value.Trim();
    }

    private static StringBuilder CreateBuilder()
    {
        return new StringBuilder();
    }

    private static char CharAt(string value, int index)
    {
        return value[index];
    }

    private static StringBuilder AppendFormatted(StringBuilder builder, string format, object argument)
    {
        return builder.AppendFormat(format, argument);
    }

    private static int GetLength(string value)
    {
        return value.Length;
    }

    private static string ToText(object value)
    {
        return value.ToString();
    }

    private static string TrimText(string value)
    {
        return value.Trim();
    }

    /// <summary>
    /// Text for comparison: compatibility-normalized (NFKC), Arabic yeh and kaf written as their
    /// Persian forms, runs of white space made one space, trimmed. Null gives "".
    /// </summary>
    public static string NormalizeText(string value)
    {
        // Empty input comes back unchanged and null becomes "", so callers never receive null.
        if (IsNullOrEmpty(value)) return value ?? "";
        // Compatibility normalization runs first so that Arabic presentation-form letters fold to
        // their base code points before the yeh and kaf replacements look for them.
        string text = NormalizeForm(value, NormalizationForm.FormKC);
        text = ReplaceChar(text, '\u064A', '\u06CC');
        text = ReplaceChar(text, '\u0643', '\u06A9');
        // Collapses any run of white space, tabs and line breaks included, to one space. With the
        // trim that follows, "  a\t\n b " becomes "a b".
        text = RegexReplace(text, @"\s+", " ");
        return TrimValue(text);
    }

    private static unsafe void InitializeBasicTable()
    {
        // The five slots follow the call order of NormalizeText: test, normalize form, character
        // replace, regex replace, trim. Callers must cast each nint back to the matching delegate*
        // signature.
        _basicOperations = new nint[5];
        _basicOperations[0] = (nint)(delegate*<string, bool>)(&IsNullOrEmpty);
        _basicOperations[1] = (nint)(delegate*<string, NormalizationForm, string>)(&NormalizeForm);
        _basicOperations[2] = (nint)(delegate*<string, char, char, string>)(&ReplaceChar);
        _basicOperations[3] = (nint)(delegate*<string, string, string, string>)(&RegexReplace);
        _basicOperations[4] = (nint)(delegate*<string, string>)(&TrimValue);
    }

    private static unsafe void InitializeFormattingTable()
    {
        // The six slots are builder creation, character at index, formatted append, length, object
        // to text and trim.
        _formattingOperations = new nint[6];
        _formattingOperations[0] = (nint)(delegate*<StringBuilder>)(&CreateBuilder);
        _formattingOperations[1] = (nint)(delegate*<string, int, char>)(&CharAt);
        _formattingOperations[2] = (nint)(delegate*<StringBuilder, string, object, StringBuilder>)(&AppendFormatted);
        _formattingOperations[3] = (nint)(delegate*<string, int>)(&GetLength);
        _formattingOperations[4] = (nint)(delegate*<object, string>)(&ToText);
        _formattingOperations[5] = (nint)(delegate*<string, string>)(&TrimText);
    }
}
