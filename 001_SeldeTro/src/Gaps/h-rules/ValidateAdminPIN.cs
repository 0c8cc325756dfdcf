using System.Windows.Forms;

namespace SeldeTro
{
    // gap: needed by MyRules/**, frmRunningApps.2.cs, Dashboard views (pinForm.IsValid); ValidateAdminPIN.cs (h-pin) holds it once it builds
    public partial class ValidateAdminPIN : Form
    {
    }
}
