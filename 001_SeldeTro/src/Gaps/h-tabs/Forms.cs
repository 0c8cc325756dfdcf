using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    // gap: needed by ucDomainTab.cs, frmImgShow.cs, Dashboard/Screenshots/ScreenshotDetailWindow.cs, RulesBrokenCleanupWindow (the admin PIN asked before a change); the form stands in ValidateAdminPIN.cs.
    public partial class ValidateAdminPIN : Form
    {
    }

    // gap: needed by ucDomainTab.cs (change a domain's category); the form stands in frmChangeWebCategory*.cs.
    public partial class frmChangeWebCategory : Form
    {
    }

    // gap: needed by Dashboard/Tabs/ProfileTabView.cs (change the profile picture); the form stands in frmEditPicture.cs.
    public partial class frmEditPicture : Form
    {
    }
}
