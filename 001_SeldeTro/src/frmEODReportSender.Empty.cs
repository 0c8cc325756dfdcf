using System.Windows.Forms;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
    }
}
