namespace SeldeTro
{
    // gap: needed by staticClassApplication.cs (its frmRunningAppsObj field
    // names this form); the form itself stands in frmRunningApps.cs.
    public partial class frmRunningApps : System.Windows.Forms.Form { }
}

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    // gap: needed by staticClassApplication.cs (FocusLockReport); the type stands in OrgUsageExporter.10.cs.
    public sealed partial class UnprodWindowReport { }
}
