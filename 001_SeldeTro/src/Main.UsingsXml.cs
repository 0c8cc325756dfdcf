using KaizenModel;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using System.Linq.Expressions;
using System.Collections.Concurrent;
using System.Data.Common;
using System.Diagnostics.Eventing.Reader;
using System.Diagnostics.Metrics;
using System.Drawing.Drawing2D;
using System.Management;
using System.Security;
using System.Security.Principal;
using System.Text.Json;
using System.Windows.Forms;
using System.Xml.Serialization;
using SeldeTro;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Utility;
using Timer = System.Windows.Forms.Timer;
using SeldeTro.Localization;
using System.Windows.Forms.DataVisualization.Charting;

namespace SeldeTro
{
    public partial class Main : Form
    {
    }
}
