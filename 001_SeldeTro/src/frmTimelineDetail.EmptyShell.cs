using SeldeTro.BusinessLogic;
using SeldeTro.Utility;
using System.Drawing.Drawing2D;
using System.Windows.Forms.DataVisualization.Charting;
using System.Management;

namespace SeldeTro
{
    public partial class frmTimelineDetail : Form
    {
    }
}
