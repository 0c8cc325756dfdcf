using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Localization;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
    }
}
