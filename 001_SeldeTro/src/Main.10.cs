using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Migrations;
using Newtonsoft.Json;
using NLog;
using System.Management;
using System.Security.Principal;
using System.Web;
using System.Windows.Forms;
using SeldeTro.BALSignalR;
using SeldeTro.BusinessLogic;
using SeldeTro.DataAccessLayer;
using SeldeTro.Utility;
using SeldeTro.Utility.ClassData;
using static SeldeTro.Utility.UtilityCl.WindowType;

namespace SeldeTro
{
    public partial class Main : Form
    {
    }
}
