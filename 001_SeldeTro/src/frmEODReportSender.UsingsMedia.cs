using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;
using Microsoft.EntityFrameworkCore;
using NLog;
using System.Net.Mail;
using NLog.Layouts;
using System.Security.Principal;
using System.Windows.Media.Media3D;
using SeldeTro.BusinessLogic.DTO;
using Syncfusion.Windows.Forms.Tools;
using Newtonsoft.Json.Linq;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {

    }
}
