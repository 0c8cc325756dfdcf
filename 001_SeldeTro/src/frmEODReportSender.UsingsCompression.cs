using System.Collections.Concurrent;
using System.IO.Compression;
using System.Net.Mail;
using System.Net.Security;
using System.Resources;
using System.Security;
using System.Windows.Forms;
using KaizenModel;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using Syncfusion.Windows.Forms;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
    }
}
