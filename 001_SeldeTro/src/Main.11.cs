using KaizenLicenseUtility;
using KaizenModel;
using NAudio.CoreAudioApi;
using NLog;
using System.Management;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;
using System.Collections.Concurrent;
using SeldeTro.Api;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.Browser;
using SeldeTro.Controls;
using SeldeTro.Dashboard.Analytics;
using SeldeTro.Dashboard.Captures;
using SeldeTro.Dashboard.HR;
using SeldeTro.Dashboard.HR.KPIs;
using SeldeTro.Dashboard.HR.Manager;
using SeldeTro.Dashboard.HR.Reports;
using SeldeTro.Dashboard.KaizenTests;
using SeldeTro.Dashboard.Live;
using SeldeTro.Dashboard.Notifications;
using SeldeTro.Dashboard.Policies;
using SeldeTro.Dashboard.Reports;
using SeldeTro.Dashboard.ResourceLinks;
using SeldeTro.Dashboard.Rules;
using SeldeTro.Dashboard.Screenshots;
using SeldeTro.Dashboard.Team;
using SeldeTro.Dashboard.Users;
using SeldeTro.Localization;
using SeldeTro.Shield;
using SeldeTro.UserUi;
using SeldeTro.UtilityFolder.KaizenLogging;
using SeldeTro.UtilityFolder.SeldeTro;

namespace SeldeTro
{
    public partial class Main : Form
    {
    }
}
