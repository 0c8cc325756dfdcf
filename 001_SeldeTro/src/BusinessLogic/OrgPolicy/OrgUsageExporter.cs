/*
 * Declares static string sets and integer limits visible to all parts of this partial exporter
 * class.
 */
using KaizenModel;
using Microsoft.EntityFrameworkCore;
using NLog;
using NLog.Targets;
using StackExchange.Redis;

namespace SeldeTro.BusinessLogic.OrgPolicy;

public static partial class OrgUsageExporter
{
    /// <summary>
    /// Readonly fixes only the reference; set contents stay mutable.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet<string> SyntheticExe;

    private const int TopListCap = 300;

    private const int PcStateCap = 500;


    private static readonly System.Collections.Generic.HashSet<string> BrowserExe;
}
