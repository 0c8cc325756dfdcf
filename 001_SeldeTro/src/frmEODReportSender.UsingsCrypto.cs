using System.Net.Http;
using System.Windows.Forms;
using NLog;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.Controls;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.EntityFrameworkCore;
using System.Security.Cryptography;
using Microsoft.Data.Sqlite;
using SeldeTro.BusinessLogic;
using Newtonsoft.Json.Linq;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
    }
}
