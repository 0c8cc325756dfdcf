namespace SeldeTro
{
    /// <summary>Tagged trace lines into the program's log (ucWebsiteTab.OtherPcsMerge.cs).</summary>
    internal static class TraceLogger
    {
        public static void Info(string tag, string message) => staticClassApplication.logger?.Info($"{tag} {message}");
        public static void Error(string tag, string message) => staticClassApplication.logger?.Error($"{tag} {message}");
    }
}
