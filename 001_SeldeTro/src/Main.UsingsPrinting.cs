using System.Drawing.Printing;
using System.Net.Http;
using System.Runtime.Versioning;
using System.Security.Principal;
using System.Text.Json;
using System.Windows.Forms;
using KaizenLicenseUtility;
using KaizenModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using Newtonsoft.Json;
using StackExchange.Redis;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Localization;
using SeldeTro.Utility;
#pragma warning disable CS8032

namespace SeldeTro
{
    public partial class Main : Form
    {
    }
}
