/*
 * Shows a category picker window for a domain from inside a WinForms form, splitting the work into
 * small static step handlers that share one ref-parameter signature and pass control by writing
 * the state, branch and target integers. The steps build the picker from the form's domain and
 * current category. They check whether the form has an owner whose window handle already exists,
 * and if so make that handle the picker's owner before showing it modally. A true result copies
 * the picker's choice into SelectedCategory with DialogResult OK, while CancelDialog and
 * CancelAfterError set Cancel. The static constructor fills the function-pointer tables before any
 * instance runs.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Interop;
using SeldeTro.Dashboard.CategoryPicker;

namespace SeldeTro
{
    public partial class frmChangeWebCategory : Form
    {
        /// <summary>
        /// Passed with _currentCategory into the CategoryPickerWindow constructor in CreatePicker;
        /// readonly, so it is fixed once the instance is built.
        /// </summary>
        private readonly string _domain;
        private readonly string _currentCategory;
        /// <summary>
        /// Read only through GetCnr, which is reached via stringGetterTable slot 0.
        /// </summary>
        private string cnr;
        /// <summary>
        /// Holds one raw function pointer; a caller must cast it back to
        /// delegate*&lt;frmChangeWebCategory, string&gt; exactly, because a mismatched signature is
        /// undefined behaviour.
        /// </summary>
        private static nint[] stringGetterTable;
        /// <summary>
        /// Eleven raw pointers to static Form helpers of differing signatures, so each slot must be
        /// cast back to the exact type it was stored with in InitializeFormActions.
        /// </summary>
        private static nint[] formActionTable;
        private static bool? pendingResult;
        private static nint[] stateHandlerTable;

        /// <summary>
        /// Sets DialogResult to Cancel and writes branch 22, target 16, the same pair as
        /// CancelAfterError and ExitToSixteen, so these paths continue at one place.
        /// </summary>
        private static void CancelDialog(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
        {
            form.DialogResult = DialogResult.Cancel;
            branch = 22;
            target = 16;
        }

        /// <summary>
        /// Runs after a true picker result and copies picker.SelectedCategory before setting OK, so
        /// a caller reading SelectedCategory on OK gets the picked value.
        /// </summary>
        private static void ApplySelectedCategory(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
        {
            form.SelectedCategory = picker.SelectedCategory;
            form.DialogResult = DialogResult.OK;
            state = 9;
        }

        /// <summary>
        /// Writes the same branch 22, target 6 pair as AssignPickerOwner, so skipping ownership
        /// rejoins the flow where the assignment would have continued.
        /// </summary>
        private static void SkipOwnerHandle(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
        {
            branch = 22;
            target = 6;
        }

        private static void SkipOwnerAssignment(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
        {
            branch = 22;
            target = 6;
        }

        private static void SetFormSize(Form form, Size size) => form.Size = size;

        /// <summary>
        /// Guards AssignPickerOwner, because reading Handle on a control whose handle is not yet
        /// created forces the handle to be created.
        /// </summary>
        private static void CheckOwnerHandleCreated(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
        {
            int num;
            if (((Control)form.Owner).IsHandleCreated)
                num = 0;
            else
                num = 1;
            // Maps a created handle to state 3 and a missing one to state 4; 4 is also where
            // CheckHasOwner sends a null owner.
            checked { state = num * 1 + 3; }
        }

        private static void SetFormLocation(Form form, Point location) => form.Location = location;

        /// <summary>
        /// Returns the Size boxed as object, so callers through formActionTable slot 5 must unbox
        /// it before passing it to SetFormSize.
        /// </summary>
        private static object CreateSize(int width, int height) => new Size(width, height);

        private static object CreatePoint(int x, int y) => new Point(x, y);

        private static void MoveToStateThirteen(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
            => state = 13;

        /// <summary>
        /// Called from the static constructor so that slot 0 is set before any instance code reads
        /// the table.
        /// </summary>
        private static unsafe void InitializeStringGetters()
        {
            stringGetterTable = new nint[1];
            stringGetterTable[0] = (nint)(delegate*<frmChangeWebCategory, string>)(&GetCnr);
        }

        private static void SetShowInTaskbar(Form form, bool show) => form.ShowInTaskbar = show;

        /// <summary>
        /// ShowDialog blocks until the picker closes; its bool? result is kept in pickerResult as
        /// well as deciding the next state.
        /// </summary>
        private static void ShowPicker(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
        {
            pickerResult = picker.ShowDialog();
            int num;
            // GetValueOrDefault treats a null result like false, so only an explicit true leads to
            // state 7 and every other outcome to state 8.
            if (pickerResult.GetValueOrDefault())
                num = 0;
            else
                num = 1;
            checked { state = num * 1 + 7; }
        }

        private static void BranchToSeventeen(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
            => branch = 17;

        /// <summary>
        /// Example: an owner present gives num 0 and state 2; a null owner gives num 1 and state 2
        /// + 2 = 4, skipping the handle check.
        /// </summary>
        private static void CheckHasOwner(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
        {
            int num;
            if (form.Owner is not null)
                num = 0;
            else
                num = 1;
            checked { state = num * 2 + 2; }
        }

        private static void SetStartPosition(Form form, FormStartPosition position) => form.StartPosition = position;

        private static string GetCnr(frmChangeWebCategory form) => form.cnr;

        /// <summary>
        /// Builds an EventHandler through its two-argument (object, IntPtr) constructor from a
        /// target and a raw method pointer; the pointer must refer to a method with the
        /// EventHandler signature.
        /// </summary>
        private static EventHandler CreateEventHandler(object target, IntPtr method)
            => (EventHandler)Activator.CreateInstance(typeof(EventHandler), target, method);

        private static void BranchToTwenty(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
            => branch = 20;

        private static void SetBorderStyle(Form form, FormBorderStyle style) => form.FormBorderStyle = style;

        /// <summary>
        /// Writes branch 22, target 15, the same pair as CloseForm, without closing the form.
        /// </summary>
        private static void ExitToFifteen(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
        {
            branch = 22;
            target = 15;
        }

        private static void AssignPickerOwner(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
        {
            // Makes the WinForms owner's HWND the owner of the WPF picker, so the picker stays
            // tied to that window while it is shown.
            new WindowInteropHelper(picker).Owner = ((Control)form.Owner).Handle;
            branch = 22;
            target = 6;
        }

        /// <summary>
        /// Closes the form, then writes the same branch 22, target 15 pair as ExitToFifteen.
        /// </summary>
        private static void CloseForm(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
        {
            form.Close();
            branch = 22;
            target = 15;
        }

        /// <summary>
        /// First step of the sequence: the picker must exist before AssignPickerOwner and
        /// ShowPicker dereference it through the shared ref parameter.
        /// </summary>
        private static void CreatePicker(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
        {
            picker = new CategoryPickerWindow(form._domain, form._currentCategory);
            state = 1;
        }

        private static unsafe void InitializeFormActions()
        {
            // The size must match the eleven assignments below, since indices 0 to 10 are written
            // directly.
            formActionTable = new nint[11];
            formActionTable[0] = (nint)(delegate*<Form, void>)(&IsFromThisAppDomainCATEGORYINSTANCE);
            formActionTable[1] = (nint)(delegate*<Form, FormBorderStyle, void>)(&SetBorderStyle);
            formActionTable[2] = (nint)(delegate*<Form, FormStartPosition, void>)(&SetStartPosition);
            formActionTable[3] = (nint)(delegate*<int, int, object>)(&CreatePoint);
            formActionTable[4] = (nint)(delegate*<Form, Point, void>)(&SetFormLocation);
            formActionTable[5] = (nint)(delegate*<int, int, object>)(&CreateSize);
            formActionTable[6] = (nint)(delegate*<Form, Size, void>)(&SetFormSize);
            formActionTable[7] = (nint)(delegate*<Form, bool, void>)(&SetShowInTaskbar);
            formActionTable[8] = (nint)(delegate*<Form, double, void>)(&SetOpacity);
            formActionTable[9] = (nint)(delegate*<object, IntPtr, EventHandler>)(&CreateEventHandler);
            formActionTable[10] = (nint)(delegate*<Form, EventHandler, void>)(&AddShownHandler);
        }

        private static void AddShownHandler(Form form, EventHandler handler) => form.Shown += handler;

        private static void SetOpacity(Form form, double opacity) => form.Opacity = opacity;

        /// <summary>
        /// Runs once before any instance is created or static member used, so both tables are
        /// filled before instance code can read them.
        /// </summary>
        static frmChangeWebCategory()
        {
            TopLevelAssemblyTypeResolverSerializationInfoEnumerator();
            InitializeFormActions();
            InitializeStringGetters();
        }

        /// <summary>
        /// Same effect as CancelDialog: Cancel result and the branch 22, target 16 pair.
        /// </summary>
        private static void CancelAfterError(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
        {
            form.DialogResult = DialogResult.Cancel;
            branch = 22;
            target = 16;
        }

        /// <summary>
        /// Writes the branch 22, target 16 pair without touching DialogResult, leaving whatever
        /// result was already set.
        /// </summary>
        private static void ExitToSixteen(ref int state, ref int branch, ref int target, Exception error,
            ref CategoryPickerWindow picker, ref bool? pickerResult, ref Exception caught,
            ref DefaultInterpolatedStringHandler message, ref object returnValue, frmChangeWebCategory form)
        {
            branch = 22;
            target = 16;
        }
    }
}
