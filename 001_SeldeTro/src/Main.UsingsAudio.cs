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
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.Notifications;
using SeldeTro.Dashboard.Screenshots;
using SeldeTro.Dashboard.Team;
using SeldeTro.Localization;
using SeldeTro.UtilityFolder.SeldeTro;

namespace SeldeTro
{
    public partial class Main : Form
    {
    }
}
