using System;
using System.Text.RegularExpressions;

namespace SeldeTro.MyRules.Sites;

/// <summary>
/// Analyse une URL saisie : domaine nettoyé, URL canonique, domaine seul ou non,
/// et pour YouTube, détection d'une chaîne (<c>/@handle</c>, <c>/c/x</c>,
/// <c>/channel/x</c>, <c>/user/x</c>) ou d'une vidéo (<c>/watch</c>, <c>/shorts/</c>,
/// <c>/embed/</c>, <c>/v/</c>, <c>youtu.be</c>).
/// </summary>
public static class UrlAnalyzer
{
    public sealed class Detection
    {
        public string CanonicalUrl;
        public string CleanedDomain;
        public bool IsDomainOnly;
        public bool IsYouTubeChannel;
        public bool IsYouTubeVideo;
        public string YouTubeName;
    }

    /// <summary>Vrai si le texte contient un domaine YouTube.</summary>
    public static bool LooksLikeYouTubeUrl(string s)
    {
        if (string.IsNullOrEmpty(s)) return false;
        var low = s.ToLowerInvariant();
        return low.Contains("youtube.com") || low.Contains("youtu.be") || low.Contains("m.youtube.com");
    }

    public static Detection Analyze(string raw)
    {
        var d = new Detection();
        // Null or blank input returns an empty Detection with all strings null and all flags
        // false.
        var s = raw?.Trim() ?? "";
        if (s.Length == 0) return d;

        // Tentative de parsing Uri (schema optionnel pour permettre la saisie sans http://)
        var withScheme = s.Contains("://") ? s : "https://" + s;
        Uri uri = null;
        try { uri = new Uri(withScheme); } catch { /* repli sur la saisie brute */ }

        // When Uri rejects the input, the trimmed text is used as-is for both domain and URL, and
        // only a missing "/" makes it domain-only.
        if (uri == null)
        {
            d.CleanedDomain = s;
            d.CanonicalUrl = s;
            d.IsDomainOnly = !s.Contains('/');
            return d;
        }

        var host = uri.Host;
        if (string.IsNullOrEmpty(host)) host = s;
        var cleaned = host.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? host.Substring(4) : host;
        d.CleanedDomain = cleaned;

        var path = uri.AbsolutePath ?? "";
        var query = uri.Query ?? "";
        // Any query string, even on the root path, means it is not domain-only.
        d.IsDomainOnly = (string.IsNullOrEmpty(path) || path == "/") && string.IsNullOrEmpty(query);

        var canonical = cleaned + (d.IsDomainOnly ? "" : path + query);
        d.CanonicalUrl = canonical.TrimEnd('/');

        // Suite réservée à YouTube.
        bool isYt = cleaned.Equals("youtube.com", StringComparison.OrdinalIgnoreCase)
                 || cleaned.Equals("m.youtube.com", StringComparison.OrdinalIgnoreCase)
                 || cleaned.Equals("youtu.be", StringComparison.OrdinalIgnoreCase);
        if (!isYt) return d;

        // Chaînes : handle, /c/, /channel/, /user/
        var m = Regex.Match(path,
            @"^/(?:@(?<handle>[^/?#]+)|c/(?<c>[^/?#]+)|channel/(?<id>[^/?#]+)|user/(?<u>[^/?#]+))",
            RegexOptions.IgnoreCase);
        if (m.Success)
        {
            d.IsYouTubeChannel = true;
            d.YouTubeName = m.Groups["handle"].Success ? "@" + m.Groups["handle"].Value
                          : m.Groups["c"].Success        ? m.Groups["c"].Value
                          : m.Groups["id"].Success       ? m.Groups["id"].Value
                          : m.Groups["u"].Success        ? m.Groups["u"].Value : "";
        }
        // /watch, /shorts, /embed, /v, youtu.be — vidéo
        else if (path.StartsWith("/watch", StringComparison.OrdinalIgnoreCase)
              || cleaned.Equals("youtu.be", StringComparison.OrdinalIgnoreCase)
              || path.StartsWith("/shorts/", StringComparison.OrdinalIgnoreCase)
              || path.StartsWith("/embed/", StringComparison.OrdinalIgnoreCase)
              || path.StartsWith("/v/", StringComparison.OrdinalIgnoreCase))
        {
            d.IsYouTubeVideo = true;
        }

        return d;
    }
}
