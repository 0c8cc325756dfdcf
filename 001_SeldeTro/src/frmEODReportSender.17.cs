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
        private static readonly Color PolishBrandDark = Color.FromArgb(0x4b, 0x44, 0xda);
        /// <summary>
        /// Secondary text colour for the form's look; it is fixed once at type load and shared by
        /// every instance.
        /// </summary>
        private static readonly Color PolishTextSecondary = Color.FromArgb(0x4b, 0x55, 0x63);
        /// <summary>
        /// The user whose activity report is sent; it starts null until a user is chosen.
        /// </summary>
        private User _selectedUser;
        /// <summary>
        /// Progress dialog shown while reports are being sent.
        /// </summary>
        private frmSendingReports _progressForm;
        private SectionTitleChromeView _reportChrome;
        /// <summary>
        /// Option for the monthly snapshot, alongside the end-of-day and weekly reports.
        /// </summary>
        private RadioButton rbMonthlySnapshot;
    }
}
