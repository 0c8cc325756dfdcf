using System.Windows.Forms;
using Syncfusion.WinForms.Input;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.ListView;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.WinForms.Controls;
using Syncfusion.Windows.Forms;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Enums;
using SeldeTro;
using Application = System.Windows.Forms.Application;
using SeldeTro.Dashboard.TimelineAnalysis;

namespace SeldeTro
{
    partial class frmTimelineDetail
    {
    }
}
