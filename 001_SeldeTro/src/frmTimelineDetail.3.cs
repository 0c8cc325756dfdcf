using SeldeTro.BusinessLogic;
using SeldeTro.DBContext.Model;
using SeldeTro.Utility;
using System.Drawing.Drawing2D;
using SeldeTro.UtilityFolder.Trend;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.UtilityFolder.Cleanup;
using System.Management;

namespace SeldeTro
{
    public partial class frmTimelineDetail : Form
    {
    }
}
