using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Windows.Forms;
using Syncfusion.WinForms.Controls;
using Syncfusion.WinForms.Core.Enums;
using Syncfusion.Windows.Forms.Tools;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic.Enums;
using NLog;
using Syncfusion.Windows.Forms;
using SeldeTro.Dashboard.TimelineAnalysis;
using Windows.UI;

namespace SeldeTro
{
    public partial class frmTimelineDetail : Form
    {
    }
}
