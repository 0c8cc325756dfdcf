using System.Windows.Forms;
using SeldeTro.Dashboard.Tabs;

namespace SeldeTro
{
    public partial class ucWebsiteTab : UserControl
    {
    }
}
