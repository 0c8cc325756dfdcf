/*
 * Keeps the state of a Windows Forms dialog for adding an application limit for one user: its
 * controls, cached lists of installed and running apps, a scan error text, and fixed tables of
 * durations and apply-to choices. The static helpers each forward one call or field read to a form
 * instance, control or app record, so other members can reach private fields and UI-thread calls
 * through plain static methods.
 */
namespace SeldeTro {

    public partial class FrmAddAppLimit : System.Windows.Forms.Form {
        readonly SeldeTro.BusinessLogic.User _user;
        readonly int _userId;

        System.Windows.Forms.TabControl _tabs;
        System.Windows.Forms.TabPage _tabInstalled;
        System.Windows.Forms.TabPage _tabRunning;
        System.Windows.Forms.TextBox _txtSearchInstalled;
        System.Windows.Forms.TextBox _txtSearchRunning;
        System.Windows.Forms.ListView _lvRunning;
        System.Windows.Forms.ImageList _icons;
        System.Windows.Forms.Label _lblStatusInstalled;
        System.Windows.Forms.Label _lblStatusRunning;
        System.Windows.Forms.ComboBox _cmbDuration;
        System.Windows.Forms.ComboBox _cmbApplyTo;
        System.Windows.Forms.Label _lblSelected;
        System.Windows.Forms.Button _btnCancel;
        System.Windows.Forms.Button _btnAdd;
        System.Windows.Forms.Label _titleLabel;
        System.Windows.Forms.Label _subtitle;
        System.Windows.Forms.Label _lblApply;
        System.Windows.Forms.Label _lblLimit;
        System.Windows.Forms.ToolTip _toolTip;

        /// <summary>
        /// Nullable, so an unknown installed-app count stays distinct from a count of zero.
        /// </summary>
        int? _installedCount;

        string _installScanError;

        System.Collections.Generic.List<InstalledAppInfo> _allInstalled;

        System.Collections.Generic.List<SeldeTro.BusinessLogic.NewRunningApp> _allRunning;

        /// <summary>
        /// Each row pairs a display label with a length in seconds plus two flags, and every row
        /// has both flags false. For example, "15 minutes" yields 15 * 60 = 900 seconds. The
        /// boundary row casts AddOnAppLimitUI.BOUNDARY_SECONDS to int to fit the seconds field.
        /// </summary>
        static readonly (string label, int seconds, bool needsApprover, bool needsTgt)[] DurationOptions = {
            ("1 minute", 60, false, false),
            ("2 minutes", 120, false, false),
            ("3 minutes", 180, false, false),
            ("5 minutes", 300, false, false),
            ("15 minutes", 15 * 60, false, false),
            ("30 minutes", 30 * 60, false, false),
            ("1 hour", 3600, false, false),
            ("2 hours", 2 * 3600, false, false),
            ("Boundary (business day)", (int)AddOnAppLimitUI.BOUNDARY_SECONDS, false, false) };

        static readonly string[] ApplyToOptions = { "This user only", "", "" };

        /// <summary>
        /// The key lets list items refer to the image by name instead of by index.
        /// </summary>
        static void AddImage(System.Windows.Forms.ImageList.ImageCollection images, string key, System.Drawing.Image image)
            => images.Add(key, image);

        /// <summary>
        /// Queues the action on the control's UI thread and returns at once, without waiting for it
        /// to run.
        /// </summary>
        static System.IAsyncResult BeginInvokeOn(System.Windows.Forms.Control control, System.Action action)
            => control.BeginInvoke(action);

        static void LocalizeUiOf(FrmAddAppLimit form)
            => form.LocalizeUi();

        static System.Windows.Forms.ComboBox ApplyToComboOf(FrmAddAppLimit form)
            => form._cmbApplyTo;



        /// <summary>
        /// ToBitmap builds a new Bitmap, which the caller then owns and must dispose.
        /// </summary>
        static System.Drawing.Bitmap IconToBitmap(System.Drawing.Icon icon)
            => icon.ToBitmap();

        static string ExeNameOf(InstalledAppInfo app)
            => app.ExeName;

        static string DisplayNameOf(InstalledAppInfo app)
            => app.DisplayName;

        static System.Windows.Forms.TextBox RunningSearchBoxOf(FrmAddAppLimit form)
            => form._txtSearchRunning;

        static System.Collections.Generic.List<SeldeTro.BusinessLogic.NewRunningApp> AllRunningOf(FrmAddAppLimit form)
            => form._allRunning;



        static System.Windows.Forms.ListView RunningListOf(FrmAddAppLimit form)
            => form._lvRunning;

        static void EndComboUpdate(System.Windows.Forms.ComboBox combo)
            => combo.EndUpdate();

        static void DisposeObject(System.IDisposable disposable)
            => disposable.Dispose();


        static string IconPathOf(SeldeTro.BusinessLogic.NewRunningApp app)
            => app.iconPath;

        static System.Windows.Forms.TabPage InstalledTabOf(FrmAddAppLimit form)
            => form._tabInstalled;

        static string EnsureRunningIcon(FrmAddAppLimit form, SeldeTro.BusinessLogic.NewRunningApp app)
            => form.EnsureIconForRunning(app);


        static string ExeNameOfRunning(SeldeTro.BusinessLogic.NewRunningApp app)
            => app.exename;

        static System.Windows.Forms.Label LimitLabelOf(FrmAddAppLimit form)
            => form._lblLimit;

        /// <summary>
        /// Unlike BeginInvokeOn, this blocks until the delegate has run on the control's thread and
        /// then returns its result.
        /// </summary>
        static object InvokeOn(System.Windows.Forms.Control control, System.Delegate method)
            => control.Invoke(method);
    }
}
