using System.Drawing;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Syncfusion.WinForms.Controls;
using Syncfusion.Windows.Forms.Tools;
using System.Data.SqlTypes;
using System.Linq.Expressions;
using System.Text.Json;
using System.Text.Json.Nodes;
using WinFormsDataGrid = Syncfusion.WinForms.DataGrid.SfDataGrid;
using System.Net.Http;
using System.Net.Mail;
using Microsoft.Win32;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Interactivity;
using Syncfusion.WinForms.DataGrid.Styles;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Common;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic.OrgPolicy;
namespace SeldeTro
{
    /// <summary>
    /// EOD Report Sender - Send activity reports to users via email
    /// </summary>
    public partial class frmEODReportSender : Form
    {
        // Polish & brand helpers
    }
}
