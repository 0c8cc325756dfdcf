using System.Windows.Forms;

namespace SeldeTro
{
    // gap: needed by Dashboard/Team/ViewingPermissionsWindow.xaml.cs (the admin PIN dialog's result; ValidateAdminPIN.cs is not built yet)
    public partial class ValidateAdminPIN : Form
    {
        public bool IsValid { get; private set; }
    }
}
