namespace SeldeTro
{
    // gap: needed by staticClassApplication.cs (its frmRunningAppsObj and liLockForms fields
    // name these forms); the forms themselves stand in frmRunningApps.cs and LockForm.cs.
    public partial class frmRunningApps : System.Windows.Forms.Form { }
    public partial class LockForm : Form { }
}

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    // gap: needed by staticClassApplication.cs (FocusLockReport); the type stands in OrgUsageExporter.10.cs.
    public sealed partial class UnprodWindowReport { }
}
