using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    /// <summary>
    /// Stateless helper whose website-host set is only read, so concurrent report builds can share
    /// it.
    /// </summary>
    public static partial class OrgUsageExporter
    {
        // HashSet is case-insensitive so "msedgewebview2" matches even if OS reports uppercase.
        private static readonly HashSet<string> WebsiteExe =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "msedgewebview2" };
    }
}
