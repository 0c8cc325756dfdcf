using System.Diagnostics.Eventing.Reader;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Dashboard.Team;
using SeldeTro.Properties;
using SeldeTro.Utility;
using Timer = System.Timers.Timer;

namespace SeldeTro
{
    public partial class Main : Form
    {
    }
}
