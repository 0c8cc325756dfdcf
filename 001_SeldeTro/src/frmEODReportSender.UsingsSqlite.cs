using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using NLog;
using Syncfusion.WinForms.Controls;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Common;
using SeldeTro.Localization;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
    }
}
