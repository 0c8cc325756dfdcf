/*
 * Static helpers and step routines behind the lock screen form. One group fills tables of function
 * pointers that the keyboard hook and per-form callbacks are given. Another group is one-line
 * wrappers around WinForms, Win32, threading and logging calls. Each step routine takes its shared
 * locals by ref and writes nextStep to pick the following step, or exitKind and exitStep to
 * describe how a guarded block is left, so every step in a sequence must be handed the same
 * variables. Some steps act on the form directly: maximizing and raising it, showing the focus
 * panel, restoring taskbars, or replacing the foreground hook with a polling timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.QuoteService;
using SeldeTro.Dashboard.LockScreen;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class LockForm : Form
    {
        #region Native hooks (keyboard + foreground window)

        /// <summary>
        /// Fills the call table used by the keyboard hook.
        /// </summary>
        private static unsafe void InitializeHookCallTable()
        {
            // The table has five slots filled by index. The nint stored in each slot carries no
            // type, so the cast's function-pointer signature is the only record of what that
            // address expects and must match the target method exactly.
            getPercentGroupSizesgetCompletedTask = new nint[5];
            // Slot 0 takes a pointer-sized value and yields a KBDLLHOOKSTRUCT, the record layout a
            // low-level keyboard hook receives through its lParam.
            getPercentGroupSizesgetCompletedTask[0] = (nint)(delegate*<nint, KBDLLHOOKSTRUCT>)(&getIsMailNewsDisplayBadData);
            // Slot 1 maps that struct to a uint, and slot 2 maps a uint to a bool, so the outputs
            // of slots 0 to 2 line up as inputs to the next.
            getPercentGroupSizesgetCompletedTask[1] = (nint)(delegate*<KBDLLHOOKSTRUCT, uint>)(&INVOCATIONFLAGSCONTAINSSTACKPOINTERSIIDGuid);
            getPercentGroupSizesgetCompletedTask[2] = (nint)(delegate*<uint, bool>)(&ApplicationIdObjectMap);
            // Slot 3 takes no arguments and returns a handle-sized value. Slot 4 takes (nint, int,
            // nint, nint) and returns nint.
            getPercentGroupSizesgetCompletedTask[3] = (nint)(delegate*<nint>)(&CustomAttributeCtorParameterEndScope);
            getPercentGroupSizesgetCompletedTask[4] = (nint)(delegate*<nint, int, nint, nint, nint>)(&ConcurrentBagTryTakeStealsWinapi);
        }

        /// <summary>
        /// Fills the call table used for per-form callbacks.
        /// </summary>
        private static unsafe void InitializeFormCallTable()
        {
            // This table has a single slot, holding a method that takes a LockForm and returns
            // nothing.
            SetAddOnMethodGetModules = new nint[1];
            SetAddOnMethodGetModules[0] = (nint)(delegate*<LockForm, void>)(&getSubcategoryCreateFromUrl);
        }

        /// <summary>
        /// Each call allocates a new array and replaces the previous table. Nothing checks whether
        /// the table is already filled.
        /// </summary>
        private static void EnsureHookCallTable() => InitializeHookCallTable();

        private static int ReadClassName(nint hWnd, StringBuilder className, int maxCount) => GetClassName(hWnd, className, maxCount);

        private static int GetRectLeft(RECT rect) => rect.Left;

        /// <summary>
        /// Reads the flag from the form passed in, so each LockForm instance can report a different
        /// value.
        /// </summary>
        private static bool IsTaskbarVisible(LockForm form) => form.taskbarvisible;

        private static void ClearHandleSet(HashSet<nint> handles) => handles.Clear();

        private static int CountHandles(HashSet<nint> handles) => handles.Count;

        #endregion

        #region Control accessors

        private static Label GetActiveUrlLabel(LockForm form) => form.lblActiveUrl;



        private static System.Windows.Forms.Timer GetTimer(LockForm form) => form.m_Timer;



        private static Label GetUnlockLabel(LockForm form) => form.lblUnlockTimer;



        private static SnakeGameControl GetSnakeGame(LockForm form) => form.snakeGame;



        private static Label GetLoggedInLabel(LockForm form) => form.lblLoggedInAs;

        private static Color GetWarningColor(LockForm form) => form.WarningColor;

        private static LockForm GetClosureForm(ux closure) => closure.form;

        #endregion

        #region Control setup helpers

        private static Color GetTransparentColor() => Color.Transparent;

        private static Color GetWhiteColor() => Color.White;






        /// <summary>
        /// The returned collection is live: adding, removing or editing styles changes the panel's
        /// columns directly.
        /// </summary>
        private static TableLayoutColumnStyleCollection GetColumnStyles(TableLayoutPanel panel) => panel.ColumnStyles;


        private static void ApplyToolTip(ToolTip toolTip, Control control, string caption) => toolTip.SetToolTip(control, caption);


        /// <summary>
        /// Constructing the tooltip with the container ties its disposal to that container, so it
        /// is released together with the form's components.
        /// </summary>
        private static ToolTip CreateToolTip(IContainer container) => new ToolTip(container);

        private static void SetShowIcon(Form form, bool showIcon) => form.ShowIcon = showIcon;

        private static void SetControlBox(Form form, bool controlBox) => form.ControlBox = controlBox;

        private static void SetFormMargin(Form form, Padding margin) => form.Margin = margin;


        private static void SetWrapContents(FlowLayoutPanel panel, bool wrapContents) => panel.WrapContents = wrapContents;

        /// <summary>
        /// This is false until the control's window handle exists. Invoke and BeginInvoke throw on
        /// a control without a handle, so this can be tested first.
        /// </summary>
        private static bool HasHandle(Control control) => control.IsHandleCreated;



        /// <summary>
        /// Does the same assignment as ApplyAnchor. Both replace the whole Anchor value rather than
        /// adding flags to it.
        /// </summary>
        private static void SetAnchor(Control control, AnchorStyles anchor) => control.Anchor = anchor;

        private static void ApplyAnchor(Control control, AnchorStyles anchor) => control.Anchor = anchor;


        private static void SetActiveLinkColor(LinkLabel link, Color color) => link.ActiveLinkColor = color;

        /// <summary>
        /// Same assignment as ApplyLinkColor. ActiveLinkColor is separate and only applies while
        /// the link is being clicked.
        /// </summary>
        private static void SetLinkColor(LinkLabel link, Color color) => link.LinkColor = color;

        private static void ApplyLinkColor(LinkLabel link, Color color) => link.LinkColor = color;



        private static void ApplyText(Control control, string text) => control.Text = text;


        private static void SetBorderSize(FlatButtonAppearance appearance, int borderSize) => appearance.BorderSize = borderSize;


        private static void ApplyMargin(Control control, Padding margin) => control.Margin = margin;

        private static void SetTag(Control control, object tag) => control.Tag = tag;

        /// <summary>
        /// Like the tooltip, the layout is created with the container and is disposed along with
        /// it.
        /// </summary>
        private static Syncfusion.Windows.Forms.Tools.FlowLayout CreateFlowLayout(IContainer container) => new Syncfusion.Windows.Forms.Tools.FlowLayout(container);

        private static PictureBox CreatePictureBox() => new PictureBox();

        private static Panel CreatePanel() => new Panel();

        private static SnakeGameControl CreateSnakeGame() => new SnakeGameControl();


        private static Cursor GetLinkCursor() => Cursors.Hand;

        private static Screen GetPrimaryScreen() => Screen.PrimaryScreen;


        /// <summary>
        /// Ends a BeginInit/EndInit pair; layout and property changes deferred since BeginInit are
        /// applied here.
        /// </summary>
        private static void EndInitialize(ISupportInitialize component) => component.EndInit();

        /// <summary>
        /// Draws only when the item's state includes focus, and does nothing otherwise.
        /// </summary>
        private static void DrawItemFocus(DrawItemEventArgs e) => e.DrawFocusRectangle();

        private static DrawItemState GetDrawState(DrawItemEventArgs e) => e.State;

        /// <summary>
        /// Text wraps inside the given bounds and is clipped to them.
        /// </summary>
        private static void DrawText(Graphics graphics, string text, Font font, Brush brush, RectangleF bounds) => graphics.DrawString(text, font, brush, bounds);

        #endregion

        #region Event wiring

        /// <summary>
        /// The handler is only added here, never removed, so wiring the same form twice runs the
        /// handler twice per event.
        /// </summary>
        private static void AddFormClosingHandler(Form form, FormClosingEventHandler handler) => form.FormClosing += handler;

        private static void AddFormClosedHandler(Form form, FormClosedEventHandler handler) => form.FormClosed += handler;

        private static void AddLoadHandler(Form form, EventHandler handler) => form.Load += handler;


        #endregion

        #region Variables

        /// <summary>
        /// Returns the shared object used for email locking. ExitLock may only be called by a
        /// thread that holds this monitor; otherwise Monitor.Exit throws
        /// SynchronizationLockException.
        /// </summary>
        private static object GetEmailLock() => _emailLock;

        /// <summary>
        /// Makes a copy, so forms can be closed or removed from the source list while the copy is
        /// iterated, without breaking the enumerator.
        /// </summary>
        private static List<LockForm> ToLockFormList(IEnumerable<LockForm> forms) => forms.ToList();


        /// <summary>
        /// Returns the live application-wide list, not a copy. Changing it while another loop
        /// enumerates it makes that enumerator throw on its next MoveNext.
        /// </summary>
        private static List<LockForm> GetOpenLockForms() => staticClassApplication.liLockForms;

        private static void ClearLockForms(List<LockForm> forms) => forms.Clear();

        /// <summary>
        /// List&lt;T&gt;.Enumerator is a struct, so it must be kept in a ref variable, as the steps
        /// do, for MoveNext to advance one shared instance rather than a copy.
        /// </summary>
        private static List<LockForm>.Enumerator GetLockFormEnumerator(List<LockForm> forms) => forms.GetEnumerator();

        /// <summary>
        /// Close raises FormClosing, where a handler can cancel it, so the form may still be open
        /// after this returns.
        /// </summary>
        private static void CloseForm(Form form) => form.Close();

        private static void StopTimer(System.Windows.Forms.Timer timer) => timer.Stop();

        /// <summary>
        /// Throws ThreadStateException if the thread has already been started.
        /// </summary>
        private static void StartThread(Thread thread) => thread.Start();


        private static void ExitLock(object lockObject) => Monitor.Exit(lockObject);

        /// <summary>
        /// Each call makes a new builder. It has to be passed by ref into the matching Start call,
        /// so the state machine and its awaits share one builder.
        /// </summary>
        private static AsyncVoidMethodBuilder CreateAsyncBuilder() => AsyncVoidMethodBuilder.Create();


        private static AsyncVoidMethodBuilder NewAsyncVoidBuilder() => AsyncVoidMethodBuilder.Create();

        /// <summary>
        /// Start runs the state machine synchronously on the calling thread until its first await
        /// that does not complete at once.
        /// </summary>
        private static void StartVuStateMachine(ref AsyncVoidMethodBuilder builder, ref vu stateMachine) => builder.Start(ref stateMachine);

        private static void StartVvStateMachine(ref AsyncVoidMethodBuilder builder, ref vv stateMachine) => builder.Start(ref stateMachine);

        private static StringBuilder CreateStringBuilder(int capacity) => new StringBuilder(capacity);

        #endregion

        #region Strings and logging


        private static bool IsTextEmpty(string text) => string.IsNullOrEmpty(text);



        /// <summary>
        /// Null operands count as empty strings, so the result is never null.
        /// </summary>
        private static string AppendString(string first, string second) => first + second;



        /// <summary>
        /// These three accessors return only Message, dropping the stack trace and any inner
        /// exception details.
        /// </summary>
        private static string GetErrorMessage(Exception ex) => ex.Message;

        private static string GetFailureMessage(Exception ex) => ex.Message;

        private static string GetExceptionText(Exception ex) => ex.Message;

        private static string GetMemberName(MemberInfo member) => member.Name;

        private static NLog.Logger GetLogger() => staticClassApplication.logger;


        #endregion

        #region Forwarders

        /// <summary>
        /// These wrappers add no logic; each one calls the matching parameterless static method, so
        /// all behavior lives in the target.
        /// </summary>
        private static void InvokeSetDisallowApplicationBaseProbingobj() => setDisallowApplicationBaseProbingobj();

        private static void InvokeMemidDestructorsetOutputEncoding() => memidDestructorsetOutputEncoding();

        private static void InvokeCreateTypeGetIDispatchForObject() => CreateTypeGetIDispatchForObject();

        private static void InvokeVarflagNonBrowsableCancel() => VARFLAGFNONBROWSABLECancel();

        private static void InvokeGenerateMaskMediaStop() => GenerateMaskMediaStop();

        private static void InvokeFridayRegisteredWaitHandleSafe() => FridayRegisteredWaitHandleSafe();

        private static void InvokeFrameworkDescriptionGetFormat() => FrameworkDescriptionGetFormat();

        #endregion

        #region Lock form steps

        private static void FormsLoopExitReturn(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref uu hookInfo, ref DefaultInterpolatedStringHandler message, ref object state, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsCopy, ref uv closureV, ref int index, ref List<LockForm>.Enumerator formEnumerator, ref LockForm currentForm, ref uw closureW, nint handle, uint code)
        {
            // Only exitKind is written; exitStep keeps whatever value it already had, unlike the
            // leave steps that set both.
            exitKind = 0;
        }

        private static void FormsLoopMoveNext(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref uu hookInfo, ref DefaultInterpolatedStringHandler message, ref object state, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsCopy, ref uv closureV, ref int index, ref List<LockForm>.Enumerator formEnumerator, ref LockForm currentForm, ref uw closureW, nint handle, uint code)
        {
            // Because the struct enumerator is held by ref, the advance carries over to later
            // steps. On true, Current holds the next form; on false, the list is exhausted and a
            // different step follows.
            nextStep = formEnumerator.MoveNext() ? 92 : 99;
        }

        private static void FormsLoopLeaveToEnd(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref uu hookInfo, ref DefaultInterpolatedStringHandler message, ref object state, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsCopy, ref uv closureV, ref int index, ref List<LockForm>.Enumerator formEnumerator, ref LockForm currentForm, ref uw closureW, nint handle, uint code)
        {
            // Sets both the exit kind and a target step, so whoever reads them learns where to
            // continue after leaving the block.
            exitKind = 1;
            exitStep = 98;
        }

        private static void FormsLoopCheckHookWindow(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref uu hookInfo, ref DefaultInterpolatedStringHandler message, ref object state, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsCopy, ref uv closureV, ref int index, ref List<LockForm>.Enumerator formEnumerator, ref LockForm currentForm, ref uw closureW, nint handle, uint code)
        {
            // Separates a zero hwnd in the hook data from a real window handle before any further
            // handling of that window.
            nextStep = hookInfo.hwnd == IntPtr.Zero ? 73 : 74;
        }

        private static void FormsLoopLeaveToRelease(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref uu hookInfo, ref DefaultInterpolatedStringHandler message, ref object state, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsCopy, ref uv closureV, ref int index, ref List<LockForm>.Enumerator formEnumerator, ref LockForm currentForm, ref uw closureW, nint handle, uint code)
        {
            // Uses the same exit kind as FormsLoopLeaveToEnd with a different target step, so the
            // same block can be left toward two places.
            exitKind = 1;
            exitStep = 103;
        }

        private static void FormsLoopDisposeEnumerator(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref uu hookInfo, ref DefaultInterpolatedStringHandler message, ref object state, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsCopy, ref uv closureV, ref int index, ref List<LockForm>.Enumerator formEnumerator, ref LockForm currentForm, ref uw closureW, nint handle, uint code)
        {
            // Disposes the enumerator before the exit kind is recorded, so it is released on this
            // path whatever the loop's progress.
            formEnumerator.Dispose();
            exitKind = 3;
        }

        private static void KeyboardHookLeave(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref nint hookHandle, ref int result, ref DefaultInterpolatedStringHandler message, ref object state, ref Exception error, LockForm form)
        {
            // Leaves with the same exitKind and exitStep as KeyboardHookClearProc, but keeps the
            // stored hook delegate.
            exitKind = 14;
            exitStep = 8;
        }

        private static void KeyboardHookClearProc(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref nint hookHandle, ref int result, ref DefaultInterpolatedStringHandler message, ref object state, ref Exception error, LockForm form)
        {
            // Once this field is null, the delegate can be garbage-collected. Native code must no
            // longer be able to call it by then, so this belongs after the hook is removed.
            form._kbHookProc = null;
            exitKind = 14;
            exitStep = 8;
        }

        private static void ErrorLogLeave(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref Exception error, ref DefaultInterpolatedStringHandler message, ref object state)
        {
            // Leaves the error-logging block toward a target step; ErrorLogReturn below sets only
            // the exit kind.
            exitKind = 4;
            exitStep = 180;
        }

        private static void ErrorLogReturn(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref Exception error, ref DefaultInterpolatedStringHandler message, ref object state)
        {
            exitKind = 0;
        }

        /// <summary>
        /// Adds the focus lock panel on top of the form and hands it the breakdown and deadlines.
        /// </summary>
        private static void ShowFocusPanel(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref Quote quote, ref Exception error, ref DefaultInterpolatedStringHandler message, ref object state, LockForm form)
        {
            // Adding the panel before BringToFront matters: BringToFront reorders only among the
            // parent's children, so the panel must already be one.
            form.Controls.Add(form._focusPanel);
            form._focusPanel.BringToFront();
            // The breakdown is handed over before Configure, so the panel has its report by the
            // time it receives the mode and deadlines.
            form._focusPanel.SetBreakdown(staticClassApplication.FocusLockReport);
            // The first argument is true only when the mode is Locked; any other FocusUiMode value
            // passes false with the same two UTC deadlines and minute count.
            form._focusPanel.Configure(staticClassApplication.FocusLockUiMode == FocusUiMode.Locked, staticClassApplication.FocusLockHeadsUpUntilUtc, staticClassApplication.FocusLockUntilUtc, staticClassApplication.FocusLockLockMinutes);
            exitKind = 4;
            exitStep = 204;
        }

        private static void QuoteLoadLeave(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref Quote quote, ref Exception error, ref DefaultInterpolatedStringHandler message, ref object state, LockForm form)
        {
            // Leaves the quote-loading block with its own exit kind and target step; nothing is
            // shown or changed.
            exitKind = 6;
            exitStep = 165;
        }

        private static void ControlsJumpToCleanup(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref object state, ref List<Control> controls, ref IEnumerator controlEnumerator, ref Control control, ref IDisposable disposable, ref List<Control>.Enumerator listEnumerator, ref Control item, ref FocusLockView focusView, ref Quote quote, ref Exception error, ref DefaultInterpolatedStringHandler message, ref Control candidate, LockForm form)
        {
            // Pure jump steps: each one only sets nextStep, one toward cleanup and one toward the
            // next item.
            nextStep = 125;
        }

        private static void ControlsJumpToNext(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref object state, ref List<Control> controls, ref IEnumerator controlEnumerator, ref Control control, ref IDisposable disposable, ref List<Control>.Enumerator listEnumerator, ref Control item, ref FocusLockView focusView, ref Quote quote, ref Exception error, ref DefaultInterpolatedStringHandler message, ref Control candidate, LockForm form)
        {
            nextStep = 145;
        }

        private static void ControlsCheckContains(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref object state, ref List<Control> controls, ref IEnumerator controlEnumerator, ref Control control, ref IDisposable disposable, ref List<Control>.Enumerator listEnumerator, ref Control item, ref FocusLockView focusView, ref Quote quote, ref Exception error, ref DefaultInterpolatedStringHandler message, ref Control candidate, LockForm form)
        {
            // Controls.Contains checks direct children only, so a control nested inside a panel
            // counts as absent here.
            nextStep = form.Controls.Contains(candidate) ? 154 : 153;
        }

        private static void ControlsBeginEnumeration(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref object state, ref List<Control> controls, ref IEnumerator controlEnumerator, ref Control control, ref IDisposable disposable, ref List<Control>.Enumerator listEnumerator, ref Control item, ref FocusLockView focusView, ref Quote quote, ref Exception error, ref DefaultInterpolatedStringHandler message, ref Control candidate, LockForm form)
        {
            // A separate List<Control> is enumerated rather than form.Controls, so adding or
            // removing form children during the loop does not invalidate this enumerator.
            listEnumerator = controls.GetEnumerator();
            nextStep = 132;
        }

        private static void ControlsDisposeEnumerator(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref object state, ref List<Control> controls, ref IEnumerator controlEnumerator, ref Control control, ref IDisposable disposable, ref List<Control>.Enumerator listEnumerator, ref Control item, ref FocusLockView focusView, ref Quote quote, ref Exception error, ref DefaultInterpolatedStringHandler message, ref Control candidate, LockForm form)
        {
            // Releases the list enumerator before the exit kind is set, so leaving the loop early
            // does not skip it.
            listEnumerator.Dispose();
            exitKind = 2;
        }

        private static void ActivateLeaveA(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref int width, ref int height, ref DefaultInterpolatedStringHandler message, ref object state, ref ur windowInfo, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsCopy, ref int index, ref Exception error, LockForm form)
        {
            // ActivateLeaveA, ActivateLeaveB, ActivateLeaveC and BringLockToFront all leave with
            // the same exit kind and target step; only RecreateLockFormsStep uses a different
            // target.
            exitKind = 1;
            exitStep = 66;
        }

        /// <summary>
        /// Maximizes the lock form and reads the current foreground window.
        /// </summary>
        private static void MaximizeAndReadForeground(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref int width, ref int height, ref DefaultInterpolatedStringHandler message, ref object state, ref ur windowInfo, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsCopy, ref int index, ref Exception error, LockForm form)
        {
            // The form is maximized before the foreground window is read. A zero handle from that
            // read goes to a separate step from a real window.
            form.WindowState = FormWindowState.Maximized;
            windowInfo.fg = GetForegroundWindow_LF();
            nextStep = windowInfo.fg == IntPtr.Zero ? 42 : 43;
        }

        private static void ActivateLeaveB(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref int width, ref int height, ref DefaultInterpolatedStringHandler message, ref object state, ref ur windowInfo, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsCopy, ref int index, ref Exception error, LockForm form)
        {
            exitKind = 1;
            exitStep = 66;
        }

        /// <summary>
        /// Moves one step up the owner chain (GW_OWNER).
        /// </summary>
        private static void WalkOwnerWindow(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref int width, ref int height, ref DefaultInterpolatedStringHandler message, ref object state, ref ur windowInfo, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsCopy, ref int index, ref Exception error, LockForm form)
        {
            // Each call replaces ownerCheck with its owner, so repeated steps climb the chain
            // until GetWindow returns zero at an unowned window, which ends the climb.
            windowInfo.ownerCheck = GetWindow(windowInfo.ownerCheck, 4u);
            nextStep = windowInfo.ownerCheck == IntPtr.Zero ? 56 : 55;
        }

        private static void BringLockToFront(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref int width, ref int height, ref DefaultInterpolatedStringHandler message, ref object state, ref ur windowInfo, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsCopy, ref int index, ref Exception error, LockForm form)
        {
            // TopMost is set before BringToFront and Activate, so the form stays above non-topmost
            // windows even if activation later moves elsewhere.
            form.TopMost = true;
            form.BringToFront();
            form.Activate();
            exitKind = 1;
            exitStep = 66;
        }

        private static void RecreateLockFormsStep(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref int width, ref int height, ref DefaultInterpolatedStringHandler message, ref object state, ref ur windowInfo, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsCopy, ref int index, ref Exception error, LockForm form)
        {
            // Rebuilds the lock forms and then exits toward a target step different from the one
            // the other activate paths share.
            DoRecreateLockForms();
            exitKind = 1;
            exitStep = 63;
        }

        private static void ActivateLeaveC(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref int width, ref int height, ref DefaultInterpolatedStringHandler message, ref object state, ref ur windowInfo, ref List<LockForm> forms, ref bool lockTaken, ref List<LockForm> formsCopy, ref int index, ref Exception error, LockForm form)
        {
            exitKind = 1;
            exitStep = 66;
        }

        private static void TakeHandleAtIndex(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref nint[] handles, ref int index, ref nint handle, ref Exception error, ref DefaultInterpolatedStringHandler message, ref object state, ref Exception innerError, LockForm form)
        {
            // There is no bounds check here: index must be below handles.Length, or the array
            // indexer throws IndexOutOfRangeException.
            nint current = handles[index];
            handle = current;
            nextStep = 107;
        }

        private static void HandleLoopLeave(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref nint[] handles, ref int index, ref nint handle, ref Exception error, ref DefaultInterpolatedStringHandler message, ref object state, ref Exception innerError, LockForm form)
        {
            // Leaves the handle loop with its own exit kind and target step.
            exitKind = 5;
            exitStep = 111;
        }

        /// <summary>
        /// Drops the foreground hook and polls the foreground window instead.
        /// </summary>
        private static void StartPollTimer(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref object state, ref bool lockTaken, ref object lockObject, ref Exception error, ref int count, ref DefaultInterpolatedStringHandler message)
        {
            // The hook delegate is dropped before the timer is created, so from this point the
            // foreground window is followed through the timer.
            _foregroundHookProc = null;
            // With PollIntervalMs as both due time and period, the first tick comes one interval
            // after creation and then every interval. A System.Threading.Timer callback runs on a
            // thread-pool thread, so any form access from it needs Invoke.
            _pollTimer = new System.Threading.Timer(ul.feb.fei, null, PollIntervalMs, PollIntervalMs);
            exitKind = 4;
            exitStep = 27;
        }

        private static void PollTimerLeave(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref object state, ref bool lockTaken, ref object lockObject, ref Exception error, ref int count, ref DefaultInterpolatedStringHandler message)
        {
            // Same exit as StartPollTimer, but it leaves both the hook delegate and the timer
            // untouched.
            exitKind = 4;
            exitStep = 27;
        }

        private static void CheckBlockLapse(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref object state, ref int? value, ref Exception error, ref DefaultInterpolatedStringHandler message, LockForm form)
        {
            // Evaluate is called fresh at each pass, so the choice reflects the lapse state at
            // this moment; Lapsed true and false lead to different steps.
            nextStep = BlockLapseEvaluator.Evaluate().Lapsed ? 207 : 206;
        }

        private static void RestoreTaskbarsStep(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref object state, ref int? value, ref Exception error, ref DefaultInterpolatedStringHandler message, LockForm form)
        {
            // Restores the taskbars on every screen, not just the form's own, before leaving the
            // block.
            form.RestoreTaskbarsOnAllScreens();
            exitKind = 2;
            exitStep = 215;
        }

        private static void ClickRelaxRestriction(ref int nextStep, ref int exitKind, ref int exitStep, Exception caught, ref Exception error, ref DefaultInterpolatedStringHandler message, ref object state, LockForm form)
        {
            // Runs the same handler as a click on the relax button, but the sender is the form and
            // the arguments are EventArgs.Empty, so logic that inspects the sender sees the form,
            // not a button.
            form.btnRelaxRestriction_Click(form, EventArgs.Empty);
            exitKind = 5;
            exitStep = 188;
        }

        #endregion
    }
}
