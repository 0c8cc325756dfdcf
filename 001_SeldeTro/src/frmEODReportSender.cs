/*
 * Holds the state of a partial WinForms form: controls for picking dates, report period,
 * recipients, delivery by email or PDF and a user, plus run-time fields shared across the class. A
 * cancellation source, busy flags and a set of dates track a run. Cached addresses, a daily limit,
 * an admin flag with a selected user, and rows with a sync id carry that run's data. A chart field
 * with a completion source supports chart capture, and static colours fix the palette.
 */
using SeldeTro.BusinessLogic;
using Syncfusion.WinForms.DataGrid;
using System.Drawing.Drawing2D;
using System.Windows.Forms.DataVisualization.Charting;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Dashboard.Common;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using System.Drawing;
using SeldeTro.BusinessLogic.OrgPolicy;
using SautinSoft.PdfVision;
#pragma warning disable CA1416 




namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        private System.Windows.Forms.DataVisualization.Charting.Chart _captureChart;
        /// <summary>
        /// Its Task can be awaited until other code calls SetResult, SetException or SetCanceled;
        /// null until created.
        /// </summary>
        private System.Threading.Tasks.TaskCompletionSource<bool> _renderCompleteTcs;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MonthCalendar monthCalendar1;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton rbDayByDay;
        private System.Windows.Forms.RadioButton rbWeeklySnapshot;
        private System.Windows.Forms.RadioButton rbMonthlySnapshot;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox grpRecipients;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel panelCalendar;
        private System.Windows.Forms.Label lblInstruction;
        private System.Windows.Forms.CheckBox chkSendToParent;
        private System.Windows.Forms.CheckBox chkSendToKid;
        private System.Windows.Forms.Label lblParentEmail;
        private System.Windows.Forms.Label lblKidEmail;
        private System.Windows.Forms.GroupBox grpDeliveryMode;
        private System.Windows.Forms.RadioButton rbSendEmail;
        private System.Windows.Forms.RadioButton rbCreatePdf;
        private System.Windows.Forms.GroupBox grpUserSelection;
        private System.Windows.Forms.ComboBox cmbUsers;
        private System.Windows.Forms.Label lblSelectUser;
        private System.Windows.Forms.Label lblUserEmail;
        private System.Windows.Forms.Panel panelEmailStatus;
        private System.Windows.Forms.Label lblDailyEmailStatus;
        private System.Windows.Forms.Label lblWeeklyEmailStatus;
        private System.Windows.Forms.Label lblMonthlyEmailStatus;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Nullable because a source exists only while code creates one; tokens taken from it
        /// observe Cancel once it is called.
        /// </summary>
        private CancellationTokenSource? _cancellationTokenSource;
        private frmSendingReports? _progressForm;
        /// <summary>
        /// Each date is stored once, and DateTime equality includes the time, so two values on one
        /// day with different times count as distinct.
        /// </summary>
        private HashSet<DateTime>? _sentDates;
        /// <summary>
        /// Starts false, so a new form shows no send in progress.
        /// </summary>
        private bool _isSending = false;
        private string _parentEmail = string.Empty;
        private string _kidEmail = string.Empty;
        private int _maxEmailsPerDay = 0;
        private bool _isGeneratingPdf = false;
        private bool _isAdminMode = false;
        private User? _selectedUser = null;
        /// <summary>
        /// Null until rows are assigned, so readers must handle null; the sync id beside it is
        /// nullable the same way.
        /// </summary>
        private List<SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow>? _remoteReportRows;
        private string? _remoteReportSyncId;

        /// <summary>
        /// Readonly, so both must be assigned in a constructor or initializer, though the controls'
        /// own properties stay changeable.
        /// </summary>
        private readonly System.Windows.Forms.GroupBox grpEmailSettings;
        private readonly NumericUpDown numMaxEmailsPerDay;
        /// <summary>
        /// Static readonly, so each colour is built once and shared by every instance of the form.
        /// </summary>
        private static readonly Color PolishBgPage = Color.FromArgb(247, 249, 252);
        private static readonly Color PolishCard = Color.White;
        private static readonly Color PolishBorderSoft = Color.FromArgb(223, 230, 236);
        private static readonly Color PolishBrandPrimary = Color.FromArgb(10, 98, 134);
        private static readonly Color PolishBrandHover = Color.FromArgb(8, 81, 111);
        private static readonly Color PolishBrandDark = Color.FromArgb(7, 68, 93);
        private static readonly Color PolishTextPrimary = Color.FromArgb(25, 47, 62);
        private static readonly Color PolishTextSecondary = Color.FromArgb(94, 114, 128);
        private static readonly Color PolishCancelBg = Color.FromArgb(93, 114, 130);
        private static readonly Color PolishCancelHover = Color.FromArgb(76, 95, 111);
        /// <summary>
        /// Both chrome fields are nullable and stay null until the WPF host and view are created.
        /// Typed by their base (Control, object): a field of a WPF/ElementHost type stops Mono loading the form.
        /// </summary>
        private System.Windows.Forms.Control? _reportChromeHost;
        private object? _reportChrome;
    }
}
