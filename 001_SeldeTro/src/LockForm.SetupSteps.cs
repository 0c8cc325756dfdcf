/*
 * Breaks the lock form's setup, teardown and window checks into many small static steps that run
 * one at a time. One-line wrappers read or set a single control property or form field. The larger
 * step methods share one long list of ref locals, so an enumerator, list, lock flag or caught
 * exception stays alive from one step to the next. A step either picks the next state number,
 * often as a 0/1 flag times a stride plus a base, or writes exitKind and exitTarget. Two static
 * tables hold typed function pointers stored as nint.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.LockScreen;
using SeldeTro.Localization;

namespace SeldeTro;

public partial class LockForm : Form
{
    /// <summary>
    /// Stores exit kind 4 with target 130 and leaves state untouched. The other ControlSetupExit
    /// steps differ only in their target.
    /// </summary>
    private static void ControlSetupExit130(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref object current, ref List<Control> controls, ref System.Collections.IEnumerator enumerator, ref Control control, ref IDisposable disposable, ref List<Control>.Enumerator controlEnumerator, ref Control child, ref FocusLockView focusView, ref QuoteService.Quote quote, ref Exception caught, ref DefaultInterpolatedStringHandler message, ref Control target, LockForm form)
    {
        exitKind = 4;
        exitTarget = 130;
    }

    private static void SetMinimizeBox(Form form, bool value) => form.MinimizeBox = value;

    private static Label GetLoggedUserLabel(LockForm form) => form.lblLoggedUser;

    private static void InvokeWpfLoginRequested(LockForm form) => form.OnWpfLoginRequested();

    private static void SetMargin(Control control, Padding margin) => control.Margin = margin;

    /// <summary>
    /// Resets exitKind to 0 and leaves exitTarget as it is.
    /// </summary>
    private static void HookCleanupResetExit(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref nint[] handlers, ref int index, ref nint handle, ref Exception error, ref DefaultInterpolatedStringHandler message, ref object lockObject, ref Exception caught, LockForm form)
    {
        exitKind = 0;
    }

    private static LinkLabel GetLogoutLink(LockForm form) => form.lnklblLogout;

    /// <summary>
    /// Uses the TableLayoutPanel overload that places the control at a given column and row instead
    /// of the next free cell.
    /// </summary>
    private static void AddToTableCell(TableLayoutControlCollection collection, Control control, int column, int row) => collection.Add(control, column, row);

    /// <summary>
    /// Only drops the reference to the panel and does not dispose it, then records exit kind 4 with
    /// target 197.
    /// </summary>
    private static void ClearSimplePanel(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref Exception caught, ref DefaultInterpolatedStringHandler message, ref object lockObject, LockForm form)
    {
        form._simplePanel = null;
        exitKind = 4;
        exitTarget = 197;
    }

    /// <summary>
    /// Any stops at the first form for which the predicate delegate returns true. A match yields
    /// 0*1+86 = 86, and no match, including an empty list, yields 87.
    /// </summary>
    private static void CheckAnyFormMatches(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref uu outerClosure, ref DefaultInterpolatedStringHandler message, ref object lockObject, ref List<LockForm> formsLock, ref bool lockTaken, ref List<LockForm> forms, ref uv predicateClosure, ref int count, ref List<LockForm>.Enumerator formEnumerator, ref LockForm current, ref uw innerClosure, IntPtr windowHandle, uint eventFlags)
    {
        int num = (forms.Any(predicateClosure.ffa) ? 0 : 1) * 1 + 86;
        state = num;
    }

    private static IntPtr GetZeroHandle() => IntPtr.Zero;

    private static Label CreateLabel() => new Label();

    private static void CollectNextControl(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref object current, ref List<Control> controls, ref System.Collections.IEnumerator enumerator, ref Control control, ref IDisposable disposable, ref List<Control>.Enumerator controlEnumerator, ref Control child, ref FocusLockView focusView, ref QuoteService.Quote quote, ref Exception caught, ref DefaultInterpolatedStringHandler message, ref Control target, LockForm form)
    {
        // The cast throws InvalidCastException if the non-generic enumerator yields something that
        // is not a Control.
        Control item = (Control)enumerator.Current;
        control = item;
        controls.Add(control);

        // This advances the enumerator after the current item is stored. MoveNext true gives
        // 1*-2+126 = 124, and false gives 0*-2+126 = 126.
        int num = enumerator.MoveNext() ? 1 : 0;
        state = num * -2 + 126;
    }

    /// <summary>
    /// List&lt;T&gt;.Enumerator is a struct, so it is taken by ref to read the caller's live
    /// enumerator rather than a copy.
    /// </summary>
    private static LockForm GetCurrentForm(ref List<LockForm>.Enumerator enumerator) => enumerator.Current;

    /// <summary>
    /// Must only run on a path where this thread entered the monitor on this same list.
    /// Monitor.Exit throws SynchronizationLockException if the thread does not own the lock.
    /// </summary>
    private static void ReleaseFormsLock(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref int onCurrentDesktop, ref int result, ref DefaultInterpolatedStringHandler message, ref object lockObject, ref ur closure, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsLock, ref int count, ref Exception caught, LockForm form)
    {
        System.Threading.Monitor.Exit(forms);
        exitKind = 4;
    }

    private static void ControlSetupResetExit(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref object current, ref List<Control> controls, ref System.Collections.IEnumerator enumerator, ref Control control, ref IDisposable disposable, ref List<Control>.Enumerator controlEnumerator, ref Control child, ref FocusLockView focusView, ref QuoteService.Quote quote, ref Exception caught, ref DefaultInterpolatedStringHandler message, ref Control target, LockForm form)
    {
        exitKind = 0;
    }

    private static string GetStateText(un state) => state.text;

    /// <summary>
    /// Behaves the same as CreateEventAsyncBuilder. Both return a fresh AsyncVoidMethodBuilder.
    /// </summary>
    private static AsyncVoidMethodBuilder CreateAsyncVoidBuilder() => AsyncVoidMethodBuilder.Create();

    private static Label GetLoggedInAsLabel(LockForm form) => form.lblLoggedInAs;

    private static void SetForeColor(Control control, Color color) => control.ForeColor = color;

    private static Logger GetApplicationLogger() => staticClassApplication.logger;

    private static Color GetHighlightTextColor() => SystemColors.HighlightText;

    /// <summary>
    /// Monitor.Enter(object, ref bool) requires lockTaken to be false on entry and sets it true
    /// once the lock is held. A later step can then test it to decide whether to release.
    /// </summary>
    private static void EnterLock(object lockObject, ref bool lockTaken) => System.Threading.Monitor.Enter(lockObject, ref lockTaken);

    /// <summary>
    /// A zero handle gives 1*1+108 = 109, and any other handle gives 108.
    /// </summary>
    private static void CheckHookHandleEmpty(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref nint[] handlers, ref int index, ref nint handle, ref Exception error, ref DefaultInterpolatedStringHandler message, ref object lockObject, ref Exception caught, LockForm form)
    {
        int num = (handle == IntPtr.Zero ? 1 : 0) * 1 + 108;
        state = num;
    }

    private static void SetTopMost(Form form, bool value) => form.TopMost = value;

    private static void RunTokenizerStep() => GetExceptionCodeTokenizer();

    /// <summary>
    /// Builds the WPF lock screen and hosts it inside the WinForms form. The three view events are
    /// subscribed before the view goes into the host. The host then fills the form's client area.
    /// </summary>
    private static void SetupWpfLockScreen(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref object current, ref List<Control> controls, ref System.Collections.IEnumerator enumerator, ref Control control, ref IDisposable disposable, ref List<Control>.Enumerator controlEnumerator, ref Control child, ref FocusLockView focusView, ref QuoteService.Quote quote, ref Exception caught, ref DefaultInterpolatedStringHandler message, ref Control target, LockForm form)
    {
        form._wpfLockView = new LockScreenView();
        form._wpfLockView.LoginRequested += form.fdz;
        form._wpfLockView.PauseRequested += form.fdu;
        form._wpfLockView.SosRequested += form.fdm;
        form._wpfLockHost = new System.Windows.Forms.Integration.ElementHost
        {
            Dock = DockStyle.Fill,
            Child = form._wpfLockView
        };
        // The label and quote refreshes run only after the host is attached, so they act on a view
        // that is already shown.
        form.Controls.Add(form._wpfLockHost);
        form.RefreshWpfUserLabel();
        form.RefreshWpfQuote();
        // 60000 ms is a one-minute tick. A WinForms Timer raises Tick on the UI thread, so the
        // handler can touch controls directly.
        form._quoteSyncTimer = new System.Windows.Forms.Timer { Interval = 60000 };
        form._quoteSyncTimer.Tick += form.fdr;
        form._quoteSyncTimer.Start();

        // Records exit kind 4 with target 160 once setup has finished.
        exitKind = 4;
        exitTarget = 160;
    }

    private static IntPtr GetKeyboardHookHandle(LockForm form) => form._kbHookHandle;

    private static AsyncVoidMethodBuilder CreateEventAsyncBuilder() => AsyncVoidMethodBuilder.Create();

    private static string GetExceptionMessage(Exception exception) => exception.Message;

    private static void RunObjectSinkStep() => IContributeObjectSinksetTypeName();

    private static LinkLabel GetCopyActiveUrlLink(LockForm form) => form.lnklblCopyActiveUrl;

    /// <summary>
    /// Relies on the implicit Rectangle-to-RectangleF conversion. Integer coordinates carry over
    /// unchanged.
    /// </summary>
    private static RectangleF ToRectangleF(Rectangle rectangle) => rectangle;

    /// <summary>
    /// The state machine struct is passed by ref so Start runs it in place. Any fields it sets are
    /// seen by the caller's copy.
    /// </summary>
    private static void StartAsyncStateMachine(ref AsyncVoidMethodBuilder builder, ref vy stateMachine) => builder.Start(ref stateMachine);

    private static ComboBox.ObjectCollection GetComboItems(ComboBox comboBox) => comboBox.Items;

    /// <summary>
    /// For owner-drawn lists this index is -1 when there is no item to draw. Callers indexing Items
    /// must check it first.
    /// </summary>
    private static int GetDrawItemIndex(DrawItemEventArgs args) => args.Index;

    /// <summary>
    /// The as cast yields null when the enumerator does not implement IDisposable. In that case
    /// there is nothing to dispose.
    /// </summary>
    private static void CheckEnumeratorDisposable(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref object current, ref List<Control> controls, ref System.Collections.IEnumerator enumerator, ref Control control, ref IDisposable disposable, ref List<Control>.Enumerator controlEnumerator, ref Control child, ref FocusLockView focusView, ref QuoteService.Quote quote, ref Exception caught, ref DefaultInterpolatedStringHandler message, ref Control target, LockForm form)
    {
        disposable = enumerator as IDisposable;
        // A non-null disposable gives 0*1+128 = 128, and null gives 129.
        int num = (disposable != null ? 0 : 1) * 1 + 128;
        state = num;
    }

    /// <summary>
    /// SetApartmentState only succeeds before the thread is started. Hosting WPF content on that
    /// thread needs an STA apartment.
    /// </summary>
    private static void SetThreadApartment(System.Threading.Thread thread, System.Threading.ApartmentState apartmentState) => thread.SetApartmentState(apartmentState);

    private static void SetControlText(Control control, string text) => control.Text = text;

    /// <summary>
    /// Setting Cancel to true on a closing event keeps the form open.
    /// </summary>
    private static void SetCancel(System.ComponentModel.CancelEventArgs args, bool cancel) => args.Cancel = cancel;

    private static void RunLabelStep() => DefineLabelgetHex();

    private static void EnterFormsLock(object lockObject, ref bool lockTaken) => System.Threading.Monitor.Enter(lockObject, ref lockTaken);

    private static void AddClickHandler(Control control, EventHandler handler) => control.Click += handler;

    /// <summary>
    /// Enters the desktop-check sequence at state 60 without touching any other local.
    /// </summary>
    private static void DesktopCheckStart(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref int onCurrentDesktop, ref int result, ref DefaultInterpolatedStringHandler message, ref object lockObject, ref ur closure, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsLock, ref int count, ref Exception caught, LockForm form)
    {
        state = 60;
    }

    private static LockForm GetEnumeratedForm(ref List<LockForm>.Enumerator enumerator) => enumerator.Current;

    /// <summary>
    /// Takes the struct enumerator by ref so the advance is kept by the caller. MoveNext throws
    /// InvalidOperationException if the list changed during enumeration.
    /// </summary>
    private static bool MoveNextForm(ref List<LockForm>.Enumerator enumerator) => enumerator.MoveNext();

    private static System.ComponentModel.IContainer GetComponents(LockForm form) => form.components;

    /// <summary>
    /// Returns the Size boxed as object. The caller must unbox it as Size.
    /// </summary>
    private static object CreateSize(int width, int height) => new Size(width, height);


    private static Control.ControlCollection GetControls(Control control) => control.Controls;

    private static void SetControlName(Control control, string name) => control.Name = name;

    private static ut CreateDisplayState() => new ut();

    /// <summary>
    /// Passes the form's window handle, which creates the handle if it does not exist yet. The call
    /// fills onCurrentDesktop through the out parameter.
    /// </summary>
    private static void CheckCurrentDesktop(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref int onCurrentDesktop, ref int result, ref DefaultInterpolatedStringHandler message, ref object lockObject, ref ur closure, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsLock, ref int count, ref Exception caught, LockForm form)
    {
        int num = _vdm.IsWindowOnCurrentVirtualDesktop(form.Handle, out onCurrentDesktop);
        result = num;

        // A zero result gives 1*2+35 = 37, and any other result gives 35.
        int num2 = ((result == 0) ? 1 : 0) * 2 + 35;
        state = num2;
    }

    /// <summary>
    /// Returns the same button as GetCloseButton.
    /// </summary>
    private static Button GetCloseLockButton(LockForm form) => form.btnCloseLock;

    private static void ControlSetupExit149(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref object current, ref List<Control> controls, ref System.Collections.IEnumerator enumerator, ref Control control, ref IDisposable disposable, ref List<Control>.Enumerator controlEnumerator, ref Control child, ref FocusLockView focusView, ref QuoteService.Quote quote, ref Exception caught, ref DefaultInterpolatedStringHandler message, ref Control target, LockForm form)
    {
        exitKind = 4;
        exitTarget = 149;
    }

    /// <summary>
    /// _vdm is static, so clearing it affects every LockForm that uses it. It then records exit
    /// kind 4 with target 20.
    /// </summary>
    private static void ClearVirtualDesktopManager(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref object instance, ref bool lockTaken, ref object lockObject, ref Exception caught, ref int index, ref DefaultInterpolatedStringHandler message)
    {
        _vdm = null;
        exitKind = 4;
        exitTarget = 20;
    }

    /// <summary>
    /// Obtains a fresh struct enumerator for the list and moves to state 91. That state is where
    /// the enumeration loop continues.
    /// </summary>
    private static void BeginFormEnumeration(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref uu outerClosure, ref DefaultInterpolatedStringHandler message, ref object lockObject, ref List<LockForm> formsLock, ref bool lockTaken, ref List<LockForm> forms, ref uv predicateClosure, ref int count, ref List<LockForm>.Enumerator formEnumerator, ref LockForm current, ref uw innerClosure, IntPtr windowHandle, uint eventFlags)
    {
        formEnumerator = forms.GetEnumerator();
        state = 91;
    }

    private static void ResetExitKind(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref Exception caught, ref DefaultInterpolatedStringHandler message, ref object lockObject, LockForm form)
    {
        exitKind = 0;
    }

    private static void SetTimerInterval(System.Windows.Forms.Timer timer, int interval) => timer.Interval = interval;

    private static void SetBackColor(Control control, Color color) => control.BackColor = color;

    /// <summary>
    /// Font wraps a GDI+ handle and is IDisposable. Each call creates a new instance the caller
    /// owns.
    /// </summary>
    private static Font CreateFont(string familyName, float size) => new Font(familyName, size);

    private static void SetDock(Control control, DockStyle dock) => control.Dock = dock;

    private static LockForm GetStateForm(uz state) => state.v;

    private static void SetPictureSizeMode(PictureBox pictureBox, PictureBoxSizeMode sizeMode) => pictureBox.SizeMode = sizeMode;

    private static void ControlSetupExit137(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref object current, ref List<Control> controls, ref System.Collections.IEnumerator enumerator, ref Control control, ref IDisposable disposable, ref List<Control>.Enumerator controlEnumerator, ref Control child, ref FocusLockView focusView, ref QuoteService.Quote quote, ref Exception caught, ref DefaultInterpolatedStringHandler message, ref Control target, LockForm form)
    {
        exitKind = 4;
        exitTarget = 137;
    }

    /// <summary>
    /// Fills a seven-slot table with pointers to static methods, each cast to nint. The delegate
    /// type in each cast records that slot's exact signature. Calling an entry through a function
    /// pointer of any other signature is undefined behaviour. Entries are looked up by position, so
    /// reordering slots changes which method runs.
    /// </summary>
    private static unsafe void InitializeHookHandlerTable()
    {
        EnterpriseServicesHelperRoot = new nint[7];
        EnterpriseServicesHelperRoot[0] = (nint)(delegate*<LockForm, nint>)&GetKeyboardHookHandle;
        EnterpriseServicesHelperRoot[1] = (nint)(delegate*<nint>)&ToShortTimeStringTicksPerHour;
        EnterpriseServicesHelperRoot[2] = (nint)(delegate*<nint, bool>)&DescriptionDataUSEROBJECTFLAGS;
        EnterpriseServicesHelperRoot[3] = (nint)(delegate*<Logger>)&GetApplicationLogger;
        EnterpriseServicesHelperRoot[4] = (nint)(delegate*<Exception, string>)&GetDeclaredPropertyexceptionQ;
        EnterpriseServicesHelperRoot[5] = (nint)(delegate*<string, string, string>)&MakeGenericMethodPolicyStatement;
        EnterpriseServicesHelperRoot[6] = (nint)(delegate*<Logger, string, void>)&CurrentInfoAuthenticode;
    }

    private static Label GetProcessBlockedLabel(LockForm form) => form.lblProcessBlocked;

    /// <summary>
    /// Records exit kind 1 with target 66, a kind the other steps here do not use.
    /// </summary>
    private static void DesktopCheckExit66(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref int onCurrentDesktop, ref int result, ref DefaultInterpolatedStringHandler message, ref object lockObject, ref ur closure, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsLock, ref int count, ref Exception caught, LockForm form)
    {
        exitKind = 1;
        exitTarget = 66;
    }

    private static Font GetFont(Control control) => control.Font;

    /// <summary>
    /// Reads a static application-wide flag, so its value is shared across all LockForm instances.
    /// </summary>
    private static bool IsLockFormCloseAllowed() => staticClassApplication.allowLockFormClose;

    /// <summary>
    /// Fills a ten-slot table in the same way as the hook table, with each slot bound to the
    /// signature in its cast. Slot order and signatures must stay as they are for any code calling
    /// by index.
    /// </summary>
    private static unsafe void InitializeWindowScanTable()
    {
        ObjectWithMapTypedAssemblyFlags = new nint[10];
        ObjectWithMapTypedAssemblyFlags[0] = (nint)(delegate*<LockForm, HashSet<nint>>)&SideBySideMethodOnTypeBuilderInstantiation;
        ObjectWithMapTypedAssemblyFlags[1] = (nint)(delegate*<HashSet<nint>, void>)&ConstructionLevelActivatorMuiResourceTypeIdStringIntegerIds;
        ObjectWithMapTypedAssemblyFlags[2] = (nint)(delegate*<object, nint, EnumWindowsProc>)&AnonymousSidA;
        ObjectWithMapTypedAssemblyFlags[3] = (nint)(delegate*<nint>)&AsyncReplySinksetHashValue;
        ObjectWithMapTypedAssemblyFlags[4] = (nint)(delegate*<EnumWindowsProc, nint, bool>)&AmountTooLargeIsIn;
        ObjectWithMapTypedAssemblyFlags[5] = (nint)(delegate*<HashSet<nint>, int>)&GetFaultGC;
        ObjectWithMapTypedAssemblyFlags[6] = (nint)(delegate*<Logger>)&AccessibleTraceGuidQueryInfo;
        ObjectWithMapTypedAssemblyFlags[7] = (nint)(delegate*<Exception, string>)&GetResourceDataTokenSource;
        ObjectWithMapTypedAssemblyFlags[8] = (nint)(delegate*<string, string, string>)&SetPropertygetRNG;
        ObjectWithMapTypedAssemblyFlags[9] = (nint)(delegate*<Logger, string, void>)&DeleteOnClosegetObjectAceType;
    }

    /// <summary>
    /// String + treats a null operand as empty, so a null never throws here.
    /// </summary>
    private static string Concat(string first, string second) => first + second;

    private static RowStyle CreateRowStyle() => new RowStyle();

    private static int GetCapacity(System.Text.StringBuilder builder) => builder.Capacity;

    private static void SetFlatStyle(ButtonBase button, FlatStyle flatStyle) => button.FlatStyle = flatStyle;

    /// <summary>
    /// Clears exitKind to 0, like the other reset steps, without changing exitTarget.
    /// </summary>
    private static void ControlSetupClearExit(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref object current, ref List<Control> controls, ref System.Collections.IEnumerator enumerator, ref Control control, ref IDisposable disposable, ref List<Control>.Enumerator controlEnumerator, ref Control child, ref FocusLockView focusView, ref QuoteService.Quote quote, ref Exception caught, ref DefaultInterpolatedStringHandler message, ref Control target, LockForm form)
    {
        exitKind = 0;
    }

    private static CloseReason GetCloseReason(FormClosingEventArgs args) => args.CloseReason;

    private static void RestoreTouchpadGestures() => TouchpadGestureGuard.Restore();

    private static void AttachClickHandler(Control control, EventHandler handler) => control.Click += handler;

    private static un CreateTextState() => new un();

    /// <summary>
    /// Returns Color.White, so any caller gets white regardless of the system theme, unlike the
    /// SystemColors value above.
    /// </summary>
    private static Color GetWhite() => Color.White;

    private static object CreatePoint(int x, int y) => new Point(x, y);

    private static LinkLabel GetLoginLink(LockForm form) => form.lnklblLogin;

    /// <summary>
    /// Returns the same field as GetCloseLockButton.
    /// </summary>
    private static Button GetCloseButton(LockForm form) => form.btnCloseLock;

    private static Button GetSaveOurSoulButton(LockForm form) => form.btnSaveOurSoul;

    private static object CreateClientSize(int width, int height) => new Size(width, height);

    private static string GetLockScreenImagePath() => staticClassApplication.GetLockScreenImagePath();

    private static Button GetRelaxRestrictionButton(LockForm form) => form.btnRelaxRestriction;

    /// <summary>
    /// Logs the message at Error level on the given NLog logger.
    /// </summary>
    private static void LogError(Logger logger, string message) => logger.Error(message);

    private static AsyncTaskMethodBuilder CreateAsyncTaskBuilder() => AsyncTaskMethodBuilder.Create();

    /// <summary>
    /// Runs the relax-restriction click handler as if the button were clicked. It passes the form
    /// as sender and EventArgs.Empty. It then records exit kind 5 with target 173.
    /// </summary>
    private static void RelaxRestrictionFromView(ref int state, ref int exitKind, ref int exitTarget, Exception exception, ref Exception caught, ref DefaultInterpolatedStringHandler message, ref object lockObject, LockForm form)
    {
        form.btnRelaxRestriction_Click(form, EventArgs.Empty);
        exitKind = 5;
        exitTarget = 173;
    }

    private static FlowLayoutPanel GetButtonPanel(LockForm form) => form.panel4;

    private static TableLayoutPanel GetLayoutTable(LockForm form) => form.panel12;

    private static void SetBackgroundImageLayout(Control control, ImageLayout layout) => control.BackgroundImageLayout = layout;

    /// <summary>
    /// Blocks the calling thread. On the UI thread this freezes the form for the whole delay.
    /// </summary>
    private static void Sleep(int milliseconds) => System.Threading.Thread.Sleep(milliseconds);

    /// <summary>
    /// Argument order is left, top, right, bottom, and the Padding is boxed as object.
    /// </summary>
    private static object CreatePadding(int left, int top, int right, int bottom) => new Padding(left, top, right, bottom);

    /// <summary>
    /// Sets the hover text for one control on the given ToolTip, replacing any earlier text for
    /// that control.
    /// </summary>
    private static void SetToolTip(ToolTip toolTip, Control control, string caption) => toolTip.SetToolTip(control, caption);
}
