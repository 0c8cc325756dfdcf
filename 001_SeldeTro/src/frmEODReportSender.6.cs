using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.DataAccess.Data;
using SeldeTro.DataAccess.UnitOFWork;
using SeldeTro.Utility;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic.SendGrid;
using NLog;
using System.Net.Mail;
using NLog.Layouts;
using System.Diagnostics.Eventing.Reader;
using EventLog = System.Diagnostics.Eventing.Reader.EventLog;
using System.Security.Principal;
using System.Windows.Media.Media3D;
using SeldeTro.BusinessLogic.DTO;
using Syncfusion.Windows.Forms.Tools;
using Newtonsoft.Json.Linq;
using SeldeTro.BusinessLogic.OrgPolicy;
using Windows.Media.Playlists;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {

    }
}
