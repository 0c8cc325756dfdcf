namespace SeldeTro.BusinessLogic.OrgPolicy;

// Compiler-made closure classes that the export steps of OrgUsageExporter.ReportWindowSteps pass
// by ref (written from their use sites: they are only named there), and the per-day detail rows
// whose lists those steps carry.
public static partial class OrgUsageExporter
{
    internal sealed class ExportScope { }
    internal sealed class FavoritesScope { }
    internal sealed class DateRangeScope { public System.DateTime stFrom; }
    internal sealed class OrgGroupScope { }
    internal sealed class AppPathScope { }
    internal sealed class UserBatchScope { }
    internal sealed class UserListScope { }
    internal sealed class ProcessScope { }
    internal sealed class SyncWorkItem { }
    internal sealed class UnprodReportScope { }
    internal sealed class RunningAppScope { }
    internal sealed class ProcessNameScope { }
    internal sealed class OverlapScope { }
    internal sealed class OverlapProcessScope { }
}

public sealed class OrgUsageAppDto { }
public sealed class OrgUsageBreakDto { }
public sealed class OrgUsageCategoryDto { }
public sealed class OrgUsageUrlVisitDto { }
public sealed class OrgUsageFavoriteDto { }
