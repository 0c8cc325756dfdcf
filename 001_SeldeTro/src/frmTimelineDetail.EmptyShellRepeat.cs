using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Windows.Forms;
using Syncfusion.WinForms.Controls;
using Syncfusion.WinForms.Core.Enums;
using Syncfusion.Windows.Forms.Tools;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;
using Microsoft.EntityFrameworkCore;
using NLog;
using Syncfusion.Windows.Forms;
using SeldeTro.Dashboard.TimelineAnalysis;

namespace SeldeTro
{
    public partial class frmTimelineDetail : Form
    {
    }
}
