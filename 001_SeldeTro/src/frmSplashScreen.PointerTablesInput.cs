/*
 * Wraps single framework operations as small static methods on the splash-screen form and
 * publishes their addresses as unmanaged function pointers in several nint arrays, so other code
 * can call them by slot index. The calls covered are starting a process, reading exception text,
 * looking up text through L.Get, showing message boxes, filtering key presses, colouring and
 * labelling status labels, configuring WinForms timers, disposing the form, and creating and
 * laying out its controls. The three key-press tables hold the same slot layout, and only the
 * third points slot 4 at lblSaveStatusUser instead of lblSaveStatus. Each table must be filled by
 * its Init method before any slot is read.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SeldeTro.Localization;
using Timer = System.Windows.Forms.Timer;

namespace SeldeTro
{
    public partial class frmSplashScreen : Form
    {
        /// <summary>
        /// Monitor.Exit throws SynchronizationLockException when the calling thread does not hold
        /// the lock, so this must run on the same thread that entered the monitor. It also needs
        /// one call for each Enter. This helper is not placed in any of the pointer tables below.
        /// </summary>
        private static void ExitMonitor(object lockObject)
        {

            System.Threading.Monitor.Exit(lockObject);
        }

        /// <summary>
        /// The process helpers are meant to be called in order: create the start info, set FileName
        /// and UseShellExecute on it, then pass it to StartProcess. The start info is a class, so
        /// each setter changes the same instance the caller holds.
        /// </summary>
        private static ProcessStartInfo CreateProcessStartInfo()
        {

            return new ProcessStartInfo();
        }

        private static void SetProcessFileName(ProcessStartInfo startInfo, string fileName)
        {

            startInfo.FileName = fileName;
        }

        /// <summary>
        /// With UseShellExecute set to true, FileName may name a document or URL that the shell
        /// opens with its associated program. With false, it must name an executable.
        /// </summary>
        private static void SetProcessUseShellExecute(ProcessStartInfo startInfo, bool useShellExecute)
        {

            startInfo.UseShellExecute = useShellExecute;
        }

        /// <summary>
        /// Process.Start can return null when no new process is started, for example when the shell
        /// hands the request to an instance that is already running. Callers must not assume a
        /// Process comes back.
        /// </summary>
        private static Process StartProcess(ProcessStartInfo startInfo)
        {
            return Process.Start(startInfo);

        }

        private static string GetExceptionMessage(Exception exception)
        {

            return exception.Message;
        }

        private static string GetLocalizedFormat(string key, object[] args)
        {
            return L.Get(key, args);

        }

        private static string GetLocalizedText(string key)
        {
            return L.Get(key);

        }

        /// <summary>
        /// MessageBox.Show blocks the calling thread until the user closes the box and returns the
        /// button that was pressed, such as DialogResult.Yes when buttons is YesNo.
        /// </summary>
        private static DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {

            return MessageBox.Show(text, caption, buttons, icon);
        }

        /// <summary>
        /// Builds an 8-slot table for the process, exception, text lookup and message box helpers.
        /// Each slot stores the address of a static method cast to nint. Code that reads a slot
        /// must cast it back to exactly the delegate* signature written here, because calling
        /// through a mismatched function pointer type is undefined behaviour. For example, slot 3
        /// must be invoked as delegate*&lt;ProcessStartInfo, Process&gt;. The assignment creates a
        /// new array, so calling this again replaces the whole table.
        /// </summary>
        private static unsafe void InitProcessProxyTable()
        {
            ResolveEventMarshalNativeToManaged = new nint[8];
            ResolveEventMarshalNativeToManaged[0] = (nint)((delegate*<ProcessStartInfo>)(&CreateProcessStartInfo));
            ResolveEventMarshalNativeToManaged[1] = (nint)((delegate*<ProcessStartInfo, string, void>)(&SetProcessFileName));
            ResolveEventMarshalNativeToManaged[2] = (nint)((delegate*<ProcessStartInfo, bool, void>)(&SetProcessUseShellExecute));
            ResolveEventMarshalNativeToManaged[3] = (nint)((delegate*<ProcessStartInfo, Process>)(&StartProcess));
            ResolveEventMarshalNativeToManaged[4] = (nint)((delegate*<Exception, string>)(&GetExceptionMessage));
            ResolveEventMarshalNativeToManaged[5] = (nint)((delegate*<string, object[], string>)(&GetLocalizedFormat));
            ResolveEventMarshalNativeToManaged[6] = (nint)((delegate*<string, string>)(&GetLocalizedText));
            ResolveEventMarshalNativeToManaged[7] = (nint)((delegate*<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult>)(&ShowMessageBox));
        }

        /// <summary>
        /// The key-press helpers, used through table slots 0 to 3, let a handler read KeyChar, test
        /// it, and set Handled to true to stop the character from reaching the text box.
        /// </summary>
        private static char GetKeyChar(KeyPressEventArgs args)
        {
            return args.KeyChar;

        }

        /// <summary>
        /// char.IsDigit accepts every Unicode decimal digit, not only '0' to '9'. For example, the
        /// Arabic-Indic digit U+0660 also returns true.
        /// </summary>
        private static bool IsDigitChar(char value)
        {
            return char.IsDigit(value);

        }

        /// <summary>
        /// Control characters include backspace (U+0008), so a filter that lets control characters
        /// through still allows the user to delete typed input.
        /// </summary>
        private static bool IsControlChar(char value)
        {
            return char.IsControl(value);

        }

        private static void SetKeyHandled(KeyPressEventArgs args, bool handled)
        {

            args.Handled = handled;
        }

        private static Label GetSaveStatusLabel(frmSplashScreen form)
        {
            return form.lblSaveStatus;

        }

        /// <summary>
        /// The alert colour is fixed at Color.Red, which is ARGB 255, 255, 0, 0. Table slot 5
        /// returns it, and slot 6 applies it to a control's ForeColor.
        /// </summary>
        private static Color GetAlertColor()
        {
            return Color.Red;

        }

        private static void SetControlForeColor(Control control, Color color)
        {

            control.ForeColor = color;
        }

        private static string GetLocalizedLabelText(string key)
        {
            return L.Get(key);

        }

        private static void SetControlText(Control control, string text)
        {

            control.Text = text;
        }

        /// <summary>
        /// Returns the form's existing pinInputTimer field. CreateTimer, by contrast, builds a new,
        /// unstarted timer that is not attached to that field.
        /// </summary>
        private static Timer GetPinInputTimer(frmSplashScreen form)
        {
            return form.pinInputTimer;

        }

        /// <summary>
        /// Timer here is System.Windows.Forms.Timer, because of the alias in the using list. Its
        /// Tick fires on the UI thread through the message loop, so handlers can touch controls
        /// directly.
        /// </summary>
        private static Timer CreateTimer()
        {
            return new();
        }

        /// <summary>
        /// Interval is in milliseconds and must be at least 1, otherwise the setter throws
        /// ArgumentOutOfRangeException. Changing it on a running timer restarts the count from the
        /// change.
        /// </summary>
        private static void SetTimerInterval(Timer timer, int interval)
        {

            timer.Interval = interval;
        }

        /// <summary>
        /// Each call adds the handler again. Registering the same handler twice makes it run twice
        /// on every tick.
        /// </summary>
        private static void AddTimerTick(Timer timer, EventHandler handler)
        {

            timer.Tick += handler;
        }

        private static void StopTimer(Timer timer)
        {

            timer.Stop();
        }

        /// <summary>
        /// Start on a timer that is already running leaves it running. Stop and then Start is the
        /// way to reset the wait to a full interval.
        /// </summary>
        private static void StartTimer(Timer timer)
        {

            timer.Start();
        }

        /// <summary>
        /// Fills a 16-slot table for the key-press, status label and timer helpers. Slot 4 returns
        /// lblSaveStatus. Slot 12 is never written here and keeps the array's default value of
        /// zero.
        /// </summary>
        private static unsafe void InitKeyPressProxyTable()
        {
            SafeHeapHandleCacheSizeArray = new nint[16];
            SafeHeapHandleCacheSizeArray[0] = (nint)((delegate*<KeyPressEventArgs, char>)(&GetKeyChar));
            SafeHeapHandleCacheSizeArray[1] = (nint)((delegate*<char, bool>)(&IsDigitChar));
            SafeHeapHandleCacheSizeArray[2] = (nint)((delegate*<char, bool>)(&IsControlChar));
            SafeHeapHandleCacheSizeArray[3] = (nint)((delegate*<KeyPressEventArgs, bool, void>)(&SetKeyHandled));
            SafeHeapHandleCacheSizeArray[4] = (nint)((delegate*<frmSplashScreen, Label>)(&GetSaveStatusLabel));
            SafeHeapHandleCacheSizeArray[5] = (nint)((delegate*<Color>)(&GetAlertColor));
            SafeHeapHandleCacheSizeArray[6] = (nint)((delegate*<Control, Color, void>)(&SetControlForeColor));
            SafeHeapHandleCacheSizeArray[7] = (nint)((delegate*<string, string>)(&GetLocalizedLabelText));
            SafeHeapHandleCacheSizeArray[8] = (nint)((delegate*<Control, string, void>)(&SetControlText));
            SafeHeapHandleCacheSizeArray[9] = (nint)((delegate*<frmSplashScreen, Timer>)(&GetPinInputTimer));
            SafeHeapHandleCacheSizeArray[10] = (nint)((delegate*<Timer>)(&CreateTimer));
            SafeHeapHandleCacheSizeArray[11] = (nint)((delegate*<Timer, int, void>)(&SetTimerInterval));
            SafeHeapHandleCacheSizeArray[13] = (nint)((delegate*<Timer, EventHandler, void>)(&AddTimerTick));
            SafeHeapHandleCacheSizeArray[14] = (nint)((delegate*<Timer, void>)(&StopTimer));
            SafeHeapHandleCacheSizeArray[15] = (nint)((delegate*<Timer, void>)(&StartTimer));
        }

        /// <summary>
        /// The three builder pairs differ only in the state machine type they start. Create must be
        /// called first, and the resulting builder is passed by ref into the matching Start. Start
        /// runs the first step on the current thread, so work before the first await happens
        /// synchronously inside that call.
        /// </summary>
        private static System.Runtime.CompilerServices.AsyncVoidMethodBuilder CreateAsyncBuilder()
        {
            return System.Runtime.CompilerServices.AsyncVoidMethodBuilder.Create();

        }

        /// <summary>
        /// Both parameters are by ref so the builder and state machine the caller holds are the
        /// ones advanced. Passing copies would leave the caller's variables out of step with what
        /// actually ran.
        /// </summary>
        private static void StartAsyncBuilder(ref System.Runtime.CompilerServices.AsyncVoidMethodBuilder builder, ref ow stateMachine)
        {

            builder.Start<ow>(ref stateMachine);
        }

        private static System.Runtime.CompilerServices.AsyncVoidMethodBuilder CreateAsyncBuilder2()
        {
            return System.Runtime.CompilerServices.AsyncVoidMethodBuilder.Create();

        }

        private static void StartAsyncBuilder2(ref System.Runtime.CompilerServices.AsyncVoidMethodBuilder builder, ref ov stateMachine)
        {

            builder.Start<ov>(ref stateMachine);
        }

        private static System.Runtime.CompilerServices.AsyncVoidMethodBuilder CreateAsyncBuilder3()
        {
            return System.Runtime.CompilerServices.AsyncVoidMethodBuilder.Create();

        }

        private static void StartAsyncBuilder3(ref System.Runtime.CompilerServices.AsyncVoidMethodBuilder builder, ref ou stateMachine)
        {

            builder.Start<ou>(ref stateMachine);
        }

        /// <summary>
        /// A second set of key-press, label and timer helpers with the same bodies as the first
        /// set, fed into the GenericParameterAttributesgetLength table.
        /// </summary>
        private static char GetKeyChar2(KeyPressEventArgs args)
        {
            return args.KeyChar;

        }

        private static bool IsDigitChar2(char value)
        {
            return char.IsDigit(value);

        }

        private static bool IsControlChar2(char value)
        {
            return char.IsControl(value);

        }

        private static void SetKeyHandled2(KeyPressEventArgs args, bool handled)
        {

            args.Handled = handled;
        }

        private static Label GetSaveStatusLabel2(frmSplashScreen form)
        {
            return form.lblSaveStatus;

        }

        private static Color GetAlertColor2()
        {
            return Color.Red;

        }

        private static void SetControlForeColor2(Control control, Color color)
        {

            control.ForeColor = color;
        }

        private static string GetLocalizedLabelText2(string key)
        {
            return L.Get(key);

        }

        private static void SetControlText2(Control control, string text)
        {

            control.Text = text;
        }

        private static Timer GetPinInputTimer2(frmSplashScreen form)
        {
            return form.pinInputTimer;

        }

        private static Timer CreateTimer2()
        {
            return new();
        }

        private static void SetTimerInterval2(Timer timer, int interval)
        {

            timer.Interval = interval;
        }

        private static void AddTimerTick2(Timer timer, EventHandler handler)
        {

            timer.Tick += handler;
        }

        private static void StopTimer2(Timer timer)
        {

            timer.Stop();
        }

        private static void StartTimer2(Timer timer)
        {

            timer.Start();
        }

        /// <summary>
        /// Uses the same slot layout as InitKeyPressProxyTable, including slot 12 being left
        /// unassigned. A caller can therefore use the same index for the same operation in either
        /// table.
        /// </summary>
        private static unsafe void InitKeyPressProxyTable2()
        {
            GenericParameterAttributesgetLength = new nint[16];
            GenericParameterAttributesgetLength[0] = (nint)((delegate*<KeyPressEventArgs, char>)(&GetKeyChar2));
            GenericParameterAttributesgetLength[1] = (nint)((delegate*<char, bool>)(&IsDigitChar2));
            GenericParameterAttributesgetLength[2] = (nint)((delegate*<char, bool>)(&IsControlChar2));
            GenericParameterAttributesgetLength[3] = (nint)((delegate*<KeyPressEventArgs, bool, void>)(&SetKeyHandled2));
            GenericParameterAttributesgetLength[4] = (nint)((delegate*<frmSplashScreen, Label>)(&GetSaveStatusLabel2));
            GenericParameterAttributesgetLength[5] = (nint)((delegate*<Color>)(&GetAlertColor2));
            GenericParameterAttributesgetLength[6] = (nint)((delegate*<Control, Color, void>)(&SetControlForeColor2));
            GenericParameterAttributesgetLength[7] = (nint)((delegate*<string, string>)(&GetLocalizedLabelText2));
            GenericParameterAttributesgetLength[8] = (nint)((delegate*<Control, string, void>)(&SetControlText2));
            GenericParameterAttributesgetLength[9] = (nint)((delegate*<frmSplashScreen, Timer>)(&GetPinInputTimer2));
            GenericParameterAttributesgetLength[10] = (nint)((delegate*<Timer>)(&CreateTimer2));
            GenericParameterAttributesgetLength[11] = (nint)((delegate*<Timer, int, void>)(&SetTimerInterval2));
            GenericParameterAttributesgetLength[13] = (nint)((delegate*<Timer, EventHandler, void>)(&AddTimerTick2));
            GenericParameterAttributesgetLength[14] = (nint)((delegate*<Timer, void>)(&StopTimer2));
            GenericParameterAttributesgetLength[15] = (nint)((delegate*<Timer, void>)(&StartTimer2));
        }

        /// <summary>
        /// The third set matches the first two, except that its label getter reads
        /// lblSaveStatusUser rather than lblSaveStatus.
        /// </summary>
        private static char GetKeyChar3(KeyPressEventArgs args)
        {
            return args.KeyChar;

        }

        private static bool IsDigitChar3(char value)
        {
            return char.IsDigit(value);

        }

        private static bool IsControlChar3(char value)
        {
            return char.IsControl(value);

        }

        private static void SetKeyHandled3(KeyPressEventArgs args, bool handled)
        {

            args.Handled = handled;
        }

        /// <summary>
        /// This is the only getter in the three key-press sets that returns lblSaveStatusUser.
        /// Through table slot 4 it decides which status label the third table's callers colour and
        /// relabel.
        /// </summary>
        private static Label GetSaveStatusUserLabel(frmSplashScreen form)
        {
            return form.lblSaveStatusUser;

        }

        private static Color GetAlertColor3()
        {
            return Color.Red;

        }

        private static void SetControlForeColor3(Control control, Color color)
        {

            control.ForeColor = color;
        }

        private static string GetLocalizedLabelText3(string key)
        {
            return L.Get(key);

        }

        private static void SetControlText3(Control control, string text)
        {

            control.Text = text;
        }

        private static Timer GetPinInputTimer3(frmSplashScreen form)
        {
            return form.pinInputTimer;

        }

        private static Timer CreateTimer3()
        {
            return new();
        }

        private static void SetTimerInterval3(Timer timer, int interval)
        {

            timer.Interval = interval;
        }

        private static void AddTimerTick3(Timer timer, EventHandler handler)
        {

            timer.Tick += handler;
        }

        private static void StopTimer3(Timer timer)
        {

            timer.Stop();
        }

        private static void StartTimer3(Timer timer)
        {

            timer.Start();
        }

        /// <summary>
        /// Slot for slot, this table mirrors the other two key-press tables, so index 4 yields the
        /// user status label here.
        /// </summary>
        private static unsafe void InitKeyPressProxyTable3()
        {
            AllMembershipConditionGetMethodFromDocumentPosition = new nint[16];
            AllMembershipConditionGetMethodFromDocumentPosition[0] = (nint)((delegate*<KeyPressEventArgs, char>)(&GetKeyChar3));
            AllMembershipConditionGetMethodFromDocumentPosition[1] = (nint)((delegate*<char, bool>)(&IsDigitChar3));
            AllMembershipConditionGetMethodFromDocumentPosition[2] = (nint)((delegate*<char, bool>)(&IsControlChar3));
            AllMembershipConditionGetMethodFromDocumentPosition[3] = (nint)((delegate*<KeyPressEventArgs, bool, void>)(&SetKeyHandled3));
            AllMembershipConditionGetMethodFromDocumentPosition[4] = (nint)((delegate*<frmSplashScreen, Label>)(&GetSaveStatusUserLabel));
            AllMembershipConditionGetMethodFromDocumentPosition[5] = (nint)((delegate*<Color>)(&GetAlertColor3));
            AllMembershipConditionGetMethodFromDocumentPosition[6] = (nint)((delegate*<Control, Color, void>)(&SetControlForeColor3));
            AllMembershipConditionGetMethodFromDocumentPosition[7] = (nint)((delegate*<string, string>)(&GetLocalizedLabelText3));
            AllMembershipConditionGetMethodFromDocumentPosition[8] = (nint)((delegate*<Control, string, void>)(&SetControlText3));
            AllMembershipConditionGetMethodFromDocumentPosition[9] = (nint)((delegate*<frmSplashScreen, Timer>)(&GetPinInputTimer3));
            AllMembershipConditionGetMethodFromDocumentPosition[10] = (nint)((delegate*<Timer>)(&CreateTimer3));
            AllMembershipConditionGetMethodFromDocumentPosition[11] = (nint)((delegate*<Timer, int, void>)(&SetTimerInterval3));
            AllMembershipConditionGetMethodFromDocumentPosition[13] = (nint)((delegate*<Timer, EventHandler, void>)(&AddTimerTick3));
            AllMembershipConditionGetMethodFromDocumentPosition[14] = (nint)((delegate*<Timer, void>)(&StopTimer3));
            AllMembershipConditionGetMethodFromDocumentPosition[15] = (nint)((delegate*<Timer, void>)(&StartTimer3));
        }

        /// <summary>
        /// The designer components container can be null when the form owns no components.
        /// DisposeObject calls Dispose on its argument directly, so the result should be checked
        /// before it is passed on.
        /// </summary>
        private static IContainer GetComponents(frmSplashScreen form)
        {
            return form.components;

        }

        private static void DisposeObject(IDisposable disposable)
        {

            disposable.Dispose();
        }

        /// <summary>
        /// Calls the form's protected Dispose(bool) overload, which is reachable only because this
        /// helper is inside the class. Passing true releases managed resources as well as unmanaged
        /// ones.
        /// </summary>
        private static void DisposeForm(frmSplashScreen form, bool disposing)
        {

            form.Dispose(disposing);
        }

        /// <summary>
        /// A 3-slot table whose order follows the usual dispose sequence: fetch components, dispose
        /// them, then dispose the form itself.
        /// </summary>
        private static unsafe void InitDisposeProxyTable()
        {
            XMLLangFormatException = new nint[3];
            XMLLangFormatException[0] = (nint)((delegate*<frmSplashScreen, IContainer>)(&GetComponents));
            XMLLangFormatException[1] = (nint)((delegate*<IDisposable, void>)(&DisposeObject));
            XMLLangFormatException[2] = (nint)((delegate*<frmSplashScreen, bool, void>)(&DisposeForm));
        }

        /// <summary>
        /// The Create helpers return new, unparented controls. Each one must be added to a
        /// ControlCollection through one of the AddChildControl helpers before it can be shown.
        /// </summary>
        private static Panel CreatePanel()
        {
            return new();
        }

        private static PictureBox CreatePictureBox()
        {
            return new();
        }

        private static Label CreateLabel()
        {
            return new();
        }

        private static CheckBox CreateCheckBox()
        {
            return new();
        }


        private static FlowLayoutPanel CreateFlowLayoutPanel()
        {
            return new();
        }

        private static Button CreateButton()
        {
            return new();
        }

        /// <summary>
        /// flpStep1 and flpStep2 are typed here as Panel, while flpStep3 is returned as
        /// FlowLayoutPanel. Callers get only the Panel members for the first two.
        /// </summary>
        private static Panel GetStep1Panel(frmSplashScreen form)
        {
            return form.flpStep1;

        }

        /// <summary>
        /// Layout stays suspended until ResumeLayout is called on the same control. Suspending
        /// first stops the control from re-laying out after every property change while many
        /// settings are applied.
        /// </summary>
        private static void SuspendControlLayout(Control control)
        {

            control.SuspendLayout();
        }

        private static PictureBox GetPictureBox1(frmSplashScreen form)
        {
            return form.pictureBox1;

        }

        /// <summary>
        /// BeginInit must be matched by a later EndInit on the same component. PictureBox, for
        /// example, holds back some property handling until EndInit.
        /// </summary>
        private static void BeginInitComponent(ISupportInitialize component)
        {

            component.BeginInit();
        }

        private static Panel GetPanel2(frmSplashScreen form)
        {
            return form.panel2;

        }

        private static FlowLayoutPanel GetFlowLayoutPanel2(frmSplashScreen form)
        {
            return form.flowLayoutPanel2;

        }

        private static void SuspendControlLayout2(Control control)
        {

            control.SuspendLayout();
        }

        private static Panel GetStep2Panel(frmSplashScreen form)
        {
            return form.flpStep2;

        }

        private static PictureBox GetPictureBox2(frmSplashScreen form)
        {
            return form.pictureBox2;

        }

        private static Panel GetPanel3(frmSplashScreen form)
        {
            return form.panel3;

        }

        private static FlowLayoutPanel GetFlowLayoutPanel4(frmSplashScreen form)
        {
            return form.flowLayoutPanel4;

        }

        private static FlowLayoutPanel GetStep3Panel(frmSplashScreen form)
        {
            return form.flpStep3;

        }

        private static FlowLayoutPanel GetFlowLayoutPanel3(frmSplashScreen form)
        {
            return form.flowLayoutPanel3;

        }

        private static void SuspendControlLayout3(Control control)
        {

            control.SuspendLayout();
        }

        /// <summary>
        /// Color.FromArgb with three arguments sets alpha to 255. Each component must be between 0
        /// and 255, otherwise it throws ArgumentException. For example, (255, 0, 0) equals
        /// Color.Red.
        /// </summary>
        private static System.Drawing.Color CreateRgbColor(int red, int green, int blue)
        {
            return System.Drawing.Color.FromArgb(red, green, blue);

        }

        private static void SetControlBackColor(Control control, System.Drawing.Color color)
        {

            control.BackColor = color;
        }

        /// <summary>
        /// The returned collection belongs to the control. Adding a child through it sets the
        /// child's Parent, and adding a control that already has a parent moves it out of its old
        /// one.
        /// </summary>
        private static Control.ControlCollection GetChildControls(Control control)
        {
            return control.Controls;

        }

        private static void AddChildControl(Control.ControlCollection controls, Control child)
        {

            controls.Add(child);
        }

        private static Label GetLabel1(frmSplashScreen form)
        {
            return form.label1;

        }

        private static void AddChildControl2(Control.ControlCollection controls, Control child)
        {

            controls.Add(child);
        }

        private static Label GetLabel2(frmSplashScreen form)
        {
            return form.label2;

        }

        private static void AddChildControl3(Control.ControlCollection controls, Control child)
        {

            controls.Add(child);
        }

        private static void AddChildControl4(Control.ControlCollection controls, Control child)
        {

            controls.Add(child);
        }

        private static Panel GetPanel4(frmSplashScreen form)
        {
            return form.panel4;

        }

        /// <summary>
        /// The Point is boxed into an object. Callers must unbox it back to Point before passing it
        /// to SetControlLocation, which takes the struct type.
        /// </summary>
        private static object? CreatePoint(int x, int y)
        {
            return new System.Drawing.Point(x, y);

        }

        private static void SetControlLocation(Control control, System.Drawing.Point location)
        {

            control.Location = location;
        }

        /// <summary>
        /// Padding(all) applies the same value to all four sides. For example, Padding(3) gives
        /// Left, Top, Right and Bottom each 3.
        /// </summary>
        private static object? CreateUniformPadding(int all)
        {
            return new System.Windows.Forms.Padding(all);

        }

        private static void SetControlName(Control control, string name)
        {

            control.Name = name;
        }

        /// <summary>
        /// Boxed like CreatePoint. The value must be unboxed to Size before SetControlSize can take
        /// it.
        /// </summary>
        private static object? CreateSize(int width, int height)
        {
            return new System.Drawing.Size(width, height);

        }

        private static void SetControlSize(Control control, System.Drawing.Size size)
        {

            control.Size = size;
        }

        /// <summary>
        /// TabIndex sets the focus order among controls that share a parent. Lower values receive
        /// focus first when the user presses Tab.
        /// </summary>
        private static void SetControlTabIndex(Control control, int tabIndex)
        {

            control.TabIndex = tabIndex;
        }

        /// <summary>
        /// With Anchor set, the control keeps a fixed distance from the chosen parent edges when
        /// the parent is resized. Anchoring both Left and Right makes it stretch horizontally.
        /// </summary>
        private static void SetControlAnchor(Control control, AnchorStyles anchor)
        {

            control.Anchor = anchor;
        }

        /// <summary>
        /// Reads the Locked bitmap from the project's generated resources. SetPictureImage then
        /// shows it in a PictureBox.
        /// </summary>
        private static Bitmap GetLockedImage()
        {
            return SeldeTro.Properties.Resources.Locked;

        }

        private static void SetPictureImage(PictureBox pictureBox, Image image)
        {

            pictureBox.Image = image;
        }

        private static object? CreatePoint2(int x, int y)
        {
            return new System.Drawing.Point(x, y);

        }

        private static void SetControlLocation2(Control control, System.Drawing.Point location)
        {

            control.Location = location;
        }

        private static void SetControlName2(Control control, string name)
        {

            control.Name = name;
        }

        private static object? CreateSize2(int width, int height)
        {
            return new System.Drawing.Size(width, height);

        }

        private static void SetControlSize2(Control control, System.Drawing.Size size)
        {

            control.Size = size;
        }

        /// <summary>
        /// SizeMode controls how the image fits the box. Zoom, for example, scales it while keeping
        /// its aspect ratio, and Normal draws it at full size from the top-left corner.
        /// </summary>
        private static void SetPictureSizeMode(PictureBox pictureBox, PictureBoxSizeMode sizeMode)
        {

            pictureBox.SizeMode = sizeMode;
        }

        private static void SetPictureTabIndex(PictureBox pictureBox, int tabIndex)
        {

            pictureBox.TabIndex = tabIndex;
        }

        /// <summary>
        /// Setting TabStop to false keeps the PictureBox out of the Tab focus order while leaving
        /// it displayed.
        /// </summary>
        private static void SetPictureTabStop(PictureBox pictureBox, bool tabStop)
        {

            pictureBox.TabStop = tabStop;
        }

        /// <summary>
        /// With AutoSize set to true on a label, the control resizes to its text, and a Size set
        /// explicitly afterwards can be overridden.
        /// </summary>
        private static void SetControlAutoSize(Control control, bool autoSize)
        {

            control.AutoSize = autoSize;
        }

        /// <summary>
        /// Font units default to points. emSize must be greater than zero, otherwise the
        /// constructor throws ArgumentException.
        /// </summary>
        private static System.Drawing.Font CreateStyledFont(string familyName, float emSize, System.Drawing.FontStyle style)
        {
            return new System.Drawing.Font(familyName, emSize, style);

        }

        private static System.Drawing.Color CreateRgbColor2(int red, int green, int blue)
        {
            return System.Drawing.Color.FromArgb(red, green, blue);

        }

        private static void SetControlForeColor4(Control control, System.Drawing.Color color)
        {

            control.ForeColor = color;
        }

        private static object? CreatePoint3(int x, int y)
        {
            return new System.Drawing.Point(x, y);

        }

        private static void SetControlLocation3(Control control, System.Drawing.Point location)
        {

            control.Location = location;
        }

        /// <summary>
        /// Padding arguments are in left, top, right, bottom order. For example, (0, 10, 0, 0) adds
        /// a 10-pixel gap above the control only.
        /// </summary>
        private static object? CreatePadding(int left, int top, int right, int bottom)
        {
            return new System.Windows.Forms.Padding(left, top, right, bottom);

        }

        private static void SetControlMargin2(Control control, System.Windows.Forms.Padding margin)
        {

            control.Margin = margin;
        }

        private static void SetControlName3(Control control, string name)
        {

            control.Name = name;
        }

        private static object? CreateSize3(int width, int height)
        {
            return new System.Drawing.Size(width, height);

        }

        private static void SetControlSize3(Control control, System.Drawing.Size size)
        {

            control.Size = size;
        }

        private static void SetControlTabIndex2(Control control, int tabIndex)
        {

            control.TabIndex = tabIndex;
        }

        private static void SetControlText4(Control control, string text)
        {

            control.Text = text;
        }

        /// <summary>
        /// Creates a font with FontStyle.Regular. CreateStyledFont is the variant for bold or other
        /// styles.
        /// </summary>
        private static System.Drawing.Font CreateFont(string familyName, float emSize)
        {
            return new System.Drawing.Font(familyName, emSize);

        }

        /// <summary>
        /// Returns the form's chkbxSendEmailAlert field, typed as CheckBox, so its Checked state is
        /// available to callers.
        /// </summary>
        private static CheckBox GetSendEmailAlertCheckBox(frmSplashScreen form)
        {
            return form.chkbxSendEmailAlert;

        }

        private static void AddChildControl5(Control.ControlCollection controls, Control child)
        {

            controls.Add(child);
        }

        private static TextBox GetNameTextBox(frmSplashScreen form)
        {
            return form.txtbxName;

        }

        private static void AddChildControl6(Control.ControlCollection controls, Control child)
        {

            controls.Add(child);
        }

        private static TextBox GetEmailTextBox(frmSplashScreen form)
        {
            return form.txtbxEmail;

        }

        private static Label GetLabel8(frmSplashScreen form)
        {
            return form.label8;

        }

        private static Label GetLabel10(frmSplashScreen form)
        {
            return form.label10;

        }

        private static Label GetLabel11(frmSplashScreen form)
        {
            return form.label11;

        }

        private static Label GetLabel7(frmSplashScreen form)
        {
            return form.label7;

        }

        /// <summary>
        /// txtbxConfirmPin and txtbxPin are separate fields, so comparing or filtering the two
        /// entries needs each getter to be called.
        /// </summary>
        private static TextBox GetConfirmPinTextBox(frmSplashScreen form)
        {
            return form.txtbxConfirmPin;

        }

        private static Label GetLabel3(frmSplashScreen form)
        {
            return form.label3;

        }

        private static TextBox GetPinTextBox(frmSplashScreen form)
        {
            return form.txtbxPin;

        }

        private static Label GetLabel4(frmSplashScreen form)
        {
            return form.label4;

        }

        private static object? CreatePadding2(int left, int top, int right, int bottom)
        {
            return new System.Windows.Forms.Padding(left, top, right, bottom);

        }

        private static void SetControlAutoSize2(Control control, bool autoSize)
        {

            control.AutoSize = autoSize;
        }

        private static System.Drawing.Font CreateFont2(string familyName, float emSize)
        {
            return new System.Drawing.Font(familyName, emSize);

        }

        private static void SetControlFont2(Control control, System.Drawing.Font font)
        {

            control.Font = font;
        }

        private static System.Drawing.Color CreateRgbColor3(int red, int green, int blue)
        {
            return System.Drawing.Color.FromArgb(red, green, blue);

        }

        private static void SetControlForeColor5(Control control, System.Drawing.Color color)
        {

            control.ForeColor = color;
        }

        private static object? CreatePoint4(int x, int y)
        {
            return new System.Drawing.Point(x, y);

        }

        private static void SetControlLocation4(Control control, System.Drawing.Point location)
        {

            control.Location = location;
        }

        private static void SetControlName4(Control control, string name)
        {

            control.Name = name;
        }

        private static object? CreateSize4(int width, int height)
        {
            return new System.Drawing.Size(width, height);

        }

        private static void SetControlSize4(Control control, System.Drawing.Size size)
        {

            control.Size = size;
        }

        private static void SetControlTabIndex3(Control control, int tabIndex)
        {

            control.TabIndex = tabIndex;
        }

        private static void SetControlText5(Control control, string text)
        {

            control.Text = text;
        }

        /// <summary>
        /// When UseVisualStyleBackColor is true, the current visual style draws the background
        /// instead of BackColor. It is defined on ButtonBase, so it applies to CheckBox and Button
        /// alike.
        /// </summary>
        private static void SetUseVisualStyleBackColor(ButtonBase button, bool useVisualStyleBackColor)
        {

            button.UseVisualStyleBackColor = useVisualStyleBackColor;
        }

        private static System.Drawing.Font CreateFont3(string familyName, float emSize)
        {
            return new System.Drawing.Font(familyName, emSize);

        }

        private static void SetControlFont3(Control control, System.Drawing.Font font)
        {

            control.Font = font;
        }

        private static object? CreatePoint5(int x, int y)
        {
            return new System.Drawing.Point(x, y);

        }

        private static void SetControlLocation5(Control control, System.Drawing.Point location)
        {

            control.Location = location;
        }

        /// <summary>
        /// MaxLength limits how many characters the user can type or paste, but text set in code is
        /// not cut to that length. A negative value throws ArgumentOutOfRangeException.
        /// </summary>
        private static void SetTextBoxMaxLength(TextBoxBase textBox, int maxLength)
        {

            textBox.MaxLength = maxLength;
        }
    }

}
