using System.Collections.Generic;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    // gap: needed by Dashboard/Team/TeamReportBuilder.cs, Dashboard/Team/TeamReportScheduler.cs, AutomaticReportSender.8.cs (staticClassApplication.cs is not built yet)
    public static partial class staticClassApplication
    {
    }
}
