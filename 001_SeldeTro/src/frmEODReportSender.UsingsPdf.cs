using Newtonsoft.Json;

using SautinSoft;
using System.Net.Mail;
using KaizenLicenseUtility;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
    }
}
