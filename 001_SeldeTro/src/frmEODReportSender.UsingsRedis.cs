using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NLog;
using SeldeTro.BusinessLogic;
using SautinSoft.PdfVision;
using SeldeTro.BusinessLogic.DTO;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using StackExchange.Redis;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using Syncfusion.WinForms.DataGrid;

namespace SeldeTro
{
    /// <summary>
    /// Frame for sending End-of-Day activity report via email
    /// </summary>
    public partial class frmEODReportSender : Form
    {
    }
}
