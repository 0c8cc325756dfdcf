using System;

namespace SeldeTro
{
    /// <summary>
    /// The timeline loader's log calls (TimelineSqlRangeSnapshotLoader.cs), written to the
    /// program's own NLog logger.
    /// </summary>
    internal static class XLogger
    {
        public static void Debug(string message) => staticClassApplication.logger?.Debug(message);

        public static void Warn(string message) => staticClassApplication.logger?.Warn(message);

        public static void Warn(Exception ex, string message) => staticClassApplication.logger?.Warn(ex, message);
    }
}
