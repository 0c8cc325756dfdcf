using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using NLog;

namespace SeldeTro
{
    public partial class LockForm : Form
    {
        /// <summary>
        /// The RunDeferredRoutine wrappers only forward to the named static methods. They give
        /// those calls a delegate-friendly, parameterless form.
        /// </summary>
        private static void RunDeferredRoutineA() => CMSSECTIONIDASSEMBLYREFERENCESECTIONReadAsyncInternald();


        private static Padding CreatePadding(int all) => new Padding(all);

        private static void RestoreTaskbars(LockForm form) => form.RestoreTaskbarsOnAllScreens();



        private static void SetLabelText(Control control, string text) => control.Text = text;

        private static int GetControlWidth(Control control) => control.Width;

        private static Container CreateComponentContainer() => new Container();

        /// <summary>
        /// vkCode is the virtual-key code from the low-level keyboard hook data. It is read per
        /// event and is not modified here.
        /// </summary>
        private static uint GetVirtualKeyCode(KBDLLHOOKSTRUCT hookData) => hookData.vkCode;

        private static void ApplyStyling(LockForm form) => form.ApplyModernStyling();

        /// <summary>
        /// Color.FromArgb throws ArgumentException for any component outside 0 to 255. For example,
        /// (30, 30, 30) is valid and (256, 0, 0) throws.
        /// </summary>
        private static Color CreateColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);


        /// <summary>
        /// This returns the single static object used to serialise foreground-hook work. Every
        /// caller must lock on this same instance, so it should not be replaced with a new object.
        /// </summary>
        private static object GetForegroundHookSync() => _foregroundHookSync;

        private static Logger GetAppLogger() => staticClassApplication.logger;

        private static void ApplySize(Control control, Size size) => control.Size = size;


        private static Color CreateRgbColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);


        private static void SetAutoEllipsis(Label label, bool autoEllipsis) => label.AutoEllipsis = autoEllipsis;

        private static void SetAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;

        private static Label GetQuoteLabel(LockForm form) => form.lblQuoteText;



        private static void RequestFocusUnlock(LockForm form) => form.OnFocusUnlockRequested();




        private static void LogErrorMessage(Logger logger, string message) => logger.Error(message);

        /// <summary>
        /// This empties the shared list in place. Any other reference to
        /// staticClassApplication.liLockForms sees it become empty too.
        /// </summary>
        private static void ClearForms(List<LockForm> forms) => forms.Clear();

        private static LinkLabel CreateLinkLabel() => new LinkLabel();

        private static Color GetInfoColor(LockForm form) => form.InfoColor;

        private static void SetTextValue(Control control, string text) => control.Text = text;

        private static void SetTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;

        private static void SuspendControlLayout(Control control) => control.SuspendLayout();



        /// <summary>
        /// The ref parameter avoids copying the Rectangle struct. Only Height is read, and the
        /// caller's value is left unchanged.
        /// </summary>
        private static int GetRectangleHeight(ref Rectangle rectangle) => rectangle.Height;

        private static void ResumeControlLayout(Control control, bool performLayout) => control.ResumeLayout(performLayout);

        /// <summary>
        /// The work runs on a thread-pool thread. It must not touch controls directly, and any
        /// exception it throws surfaces only when the returned task is awaited or observed.
        /// </summary>
        private static Task<bool> RunBackground(Func<bool> work) => Task.Run(work);

        /// <summary>
        /// The static string.Equals accepts nulls. Two nulls compare equal, and one null never
        /// equals a non-null string.
        /// </summary>
        private static bool StringsEqual(string first, string second, StringComparison comparison) => string.Equals(first, second, comparison);

        private static string ConcatStrings(string first, string second) => first + second;

        private static LinkLabel GetRefreshQuoteLink(LockForm form) => form.lnklblRefreshQuote;


        private static void AddToTableLayout(TableLayoutControlCollection controls, Control control, int column, int row) => controls.Add(control, column, row);

        private static void SetImage(PictureBox pictureBox, Image image) => pictureBox.Image = image;

        private static void SetCursor(Control control, Cursor cursor) => control.Cursor = cursor;


        /// <summary>
        /// Application.Current is null when no WPF Application has been created in this process.
        /// Callers must check before using it.
        /// </summary>
        private static System.Windows.Application GetWpfApplication() => System.Windows.Application.Current;

        private static Color MakeColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);

        private static Label GetRunningTimerLabel(LockForm form) => form.lblRunningTimer;

        private static void RunDeferredRoutineB() => SYSMACbodyWithState();

        private static void RunDeferredRoutineC() => AddRuleHSTRINGHEADER();

        private static FlowLayoutPanel GetLockPanel(LockForm form) => form.panel6;

        private static void AssignName(Control control, string name) => control.Name = name;

        private static void WriteError(Logger logger, string message) => logger.Error(message);

        private static void BeginInitialize(ISupportInitialize component) => component.BeginInit();

        private static void SetAutoScaleDimensions(ContainerControl control, SizeF dimensions) => control.AutoScaleDimensions = dimensions;



        private static void AssignTabIndex(Control control, int tabIndex) => control.TabIndex = tabIndex;

        /// <summary>
        /// Check this before Invoke or property access from background work. A disposed form throws
        /// ObjectDisposedException.
        /// </summary>
        private static bool IsControlDisposed(Control control) => control.IsDisposed;

        private static int GetFormCount(List<LockForm> forms) => forms.Count;

        /// <summary>
        /// This calls ToString on the instance, so a null value throws NullReferenceException.
        /// </summary>
        private static string ToText(object value) => value.ToString();


        private static Label GetUnlockTimerLabel(LockForm form) => form.lblUnlockTimer;

        private static void AppendControl(Control.ControlCollection controls, Control control) => controls.Add(control);

        private static string ConcatThree(string first, string second, string third) => first + second + third;

        private static Padding CreateUniformPadding(int all) => new Padding(all);

        private static void RunDeferredRoutineD() => getComparerMemberAccessException();

        private static void ResumeLayoutOf(Control control, bool performLayout) => control.ResumeLayout(performLayout);

        private static Color ColorFromRgb(int red, int green, int blue) => Color.FromArgb(red, green, blue);

        /// <summary>
        /// ToList takes a snapshot. Iterating the copy stays valid even if forms are added to or
        /// removed from the shared list meanwhile.
        /// </summary>
        private static List<LockForm> ToFormList(IEnumerable<LockForm> forms) => forms.ToList();


        private static void RunDeferredRoutineE() => EventBuilderITuple();

        private static void SetUseVisualStyleBackColor(ButtonBase button, bool useVisualStyleBackColor) => button.UseVisualStyleBackColor = useVisualStyleBackColor;

        /// <summary>
        /// WorkingArea covers only the primary screen and excludes the taskbar. It does not cover
        /// other monitors.
        /// </summary>
        private static Rectangle GetWorkingArea() => SystemInformation.WorkingArea;

        private static int AddRowStyle(TableLayoutRowStyleCollection rowStyles, RowStyle rowStyle) => rowStyles.Add(rowStyle);

        private static string JoinStrings(string first, string second) => first + second;

        private static Type GetExceptionType(Exception exception) => exception.GetType();

        /// <summary>
        /// The ref parameter avoids a DateTime copy. The output depends on the current culture
        /// unless the format string fixes every part. For example, "HH:mm:ss" gives 09:05:00.
        /// </summary>
        private static string FormatDate(ref DateTime date, string format) => date.ToString(format);

        private static ColumnStyle CreateColumnStyle() => new ColumnStyle();

        private static Button CreateButton() => new Button();

        /// <summary>
        /// This returns the live shared list, not a copy. Enumerating it while other code adds or
        /// removes forms throws InvalidOperationException.
        /// </summary>
        private static List<LockForm> GetLockForms() => staticClassApplication.liLockForms;

        private static Logger GetSharedLogger() => staticClassApplication.logger;

        private static void ReportError(Logger logger, string message) => logger.Error(message);

        private static void RunDeferredRoutineF() => ObjectUriChineseEra();

        private static void RunInstallForegroundGuard() => InstallForegroundGuard();
    }
}
