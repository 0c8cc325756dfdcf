using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.DataAccess.Data;
using SeldeTro.DataAccess.UnitOFWork;
using SeldeTro.Utility;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic.SendGrid;
using NLog;
using System.Net.Mail;
using NLog.Layouts;
using System.Diagnostics.Eventing.Reader;
using EventLog = System.Diagnostics.Eventing.Reader.EventLog;
using System.Security.Principal;
using System.Windows.Media.Media3D;
using SeldeTro.BusinessLogic.DTO;
using Syncfusion.Windows.Forms.Tools;
using Newtonsoft.Json.Linq;
using SeldeTro.BusinessLogic.OrgPolicy;
using Windows.Media.Playlists;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Stays null until a user is chosen, so any code reading it must handle the no-selection
        /// case before using the child's details.
        /// </summary>
        private User? _selectedUser = null;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpRecipients;
        private CheckBox chkSendToParent;
        private Label lblKidEmail;

        /// <summary>
        /// Built once per type from a fixed hex string and shared by every instance, so the cancel
        /// button's colour is the same on each form.
        /// </summary>
        private static readonly Color PolishCancelBg = ColorTranslator.FromHtml("#8B6914");
    }
}
