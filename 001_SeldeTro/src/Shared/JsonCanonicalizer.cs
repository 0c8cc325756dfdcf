using System.Text;
using System.Text.Json;

namespace SeldeTro
{
    /// <summary>
    /// Canonical JSON for hashing: objects with keys in ordinal order, no whitespace, strings
    /// escaped one way, numbers as written. Null or blank input gives "null".
    /// </summary>
    public static class JsonCanonicalizer
    {
        public static string Canonicalize(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return "null";
            using var doc = JsonDocument.Parse(json);
            var sb = new StringBuilder();
            Write(doc.RootElement, sb);
            return sb.ToString();
        }

        /// <summary>The value as a JSON string literal ("null" for null).</summary>
        public static string CanonicalizeString(string value) => value == null ? "null" : JsonSerializer.Serialize(value);

        private static void Write(JsonElement e, StringBuilder sb)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    sb.Append('{');
                    bool first = true;
                    foreach (var p in e.EnumerateObject().OrderBy(p => p.Name, StringComparer.Ordinal))
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        sb.Append(CanonicalizeString(p.Name)).Append(':');
                        Write(p.Value, sb);
                    }
                    sb.Append('}');
                    break;
                case JsonValueKind.Array:
                    sb.Append('[');
                    int i = 0;
                    foreach (var item in e.EnumerateArray()) { if (i++ > 0) sb.Append(','); Write(item, sb); }
                    sb.Append(']');
                    break;
                case JsonValueKind.String: sb.Append(CanonicalizeString(e.GetString())); break;
                case JsonValueKind.True: sb.Append("true"); break;
                case JsonValueKind.False: sb.Append("false"); break;
                case JsonValueKind.Null: sb.Append("null"); break;
                default: sb.Append(e.GetRawText()); break;
            }
        }
    }
}
