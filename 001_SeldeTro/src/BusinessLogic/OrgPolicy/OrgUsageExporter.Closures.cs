namespace SeldeTro.BusinessLogic.OrgPolicy;

// Compiler-made scopes of the usage export's steps (OrgUsageExporter.UserLoopSteps), written from their use
// sites: the fields used, nothing more.
public static partial class OrgUsageExporter
{
    internal sealed class asa { }
    internal sealed class asb { }
    internal sealed class asc { }
    internal sealed class ash { }
    internal sealed class asi { }
    internal sealed class asj { }
    internal sealed class ask { }
    internal sealed class asl { }
    // The scope of one user of the export.
    internal sealed class ExportUserScope { public User u; }
    internal sealed class ExportUserScopeHolder { public ExportUserScope ktv; }
    internal sealed class aso { }
    internal sealed class asq { }
    internal sealed class asr { }
    internal sealed class ass { }
}

// Lambda cache of the usage export's steps (OrgUsageExporter.UserLoopSteps).
internal sealed class ExportLambdaCache
{
    public static System.Func<IpTrackingLogs, System.DateTime?> kpb = l => l.LastCheckTime;
    public static System.Func<System.Collections.Generic.KeyValuePair<int, int>, int> kpo = kv => kv.Value;
    public static System.Func<System.Linq.IGrouping<string, OrgUsageDayDto>, OrgUsageDayDto> kpa = g => System.Linq.Enumerable.First(g);
    public static System.Func<NewRunningApp, int> kpq = a => a.Id;
}

public static partial class OrgUsageExporter
{
    // Set-up hooks the obfuscator named; there is nothing for them to do here.
    private static void SystemAclDefaultedgetSchemaVersion() { }
    private static void startIndexConcurrentSetItem() { }
    private static void JapaneseLunisolarCalendarsetAbbreviatedMonthGenitiveNames() { }
    private static void GetCreationTimeUtcHaveMinute() { }
    private static void GetRaiseMethodEnumCustomAttributes() { }
    private static void getLoaderOptimizationgetPrivateBinPathProbe() { }
    private static void ThreadHelperUnpinned() { }
    private static void DefinePInvokeMethodgetUnderlyingSystemType() { }
    private static void getQuotaDeleteDirectory() { }
    private static void RemoveAccessProviderName() { }

    /// <summary>The exenames of the pseudo-apps that never count as activity (NotActivityAppIds).</summary>
    private static System.Collections.Generic.HashSet<string> BuildSyntheticExe()
    {
        using var db = new CustomDbContext();
        return new System.Collections.Generic.HashSet<string>(
            System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(System.Linq.Enumerable.ToList(db.RunningApps), a => System.Array.IndexOf(NotActivityAppIds, a.Id) >= 0 && !string.IsNullOrEmpty(a.exename)), a => a.exename),
            System.StringComparer.OrdinalIgnoreCase);
    }
}
