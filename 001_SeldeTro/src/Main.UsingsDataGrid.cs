using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Management;
using System.Text.Json;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;
using Microsoft.EntityFrameworkCore;
using NLog;
using KaizenLicenseUtility;
using Syncfusion.Licensing;
using StackExchange.Redis;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;
using SeldeTro.Dashboard;

namespace SeldeTro
{
    public partial class Main : Form
    {
    }
}
