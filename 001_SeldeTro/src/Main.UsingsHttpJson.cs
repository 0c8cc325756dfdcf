using KaizenLicenseUtility;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text.Json;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Localization;
using SeldeTro.Utility;
using static SeldeTro.BusinessLogic.UsageTrackingHelper;
using static SeldeTro.Utility.UtilityCl;
using Console = System.Console;

namespace SeldeTro
{
    public partial class Main : Form
    {
    }
}
