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
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class Main : Form
    {
    }
}
