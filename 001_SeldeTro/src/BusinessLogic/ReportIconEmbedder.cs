/*
 * Keeps two thread-safe string-to-string caches that last for the whole process, one kept for app
 * entries and one for site entries.
 */
using System.Collections.Concurrent;

namespace SeldeTro.BusinessLogic
{
    internal static class ReportIconEmbedder
    {
        private static readonly ConcurrentDictionary<string, string> _appCache = new();
        private static readonly ConcurrentDictionary<string, string> _siteCache = new();
    }
}
