using System.Windows.Forms;

namespace SeldeTro
{
    public partial class LockForm : Form
    {
    }
}
