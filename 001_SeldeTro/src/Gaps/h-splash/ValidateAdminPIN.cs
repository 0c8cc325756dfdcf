using System.Windows.Forms;

namespace SeldeTro
{
    // gap: needed by frmImgShow.cs (adminPinDialog.IsValid); ValidateAdminPIN.cs holds it once it builds
    public partial class ValidateAdminPIN : Form
    {
        public bool IsValid { get; private set; }
    }
}
