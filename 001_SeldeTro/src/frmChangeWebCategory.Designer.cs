using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SeldeTro.Dashboard.CategoryPicker;

namespace SeldeTro
{
partial class frmChangeWebCategory
{
    // The form is an invisible, owner-centred host: once shown it runs the picker flow
    // (the step methods) and closes with the picker's answer.
    public frmChangeWebCategory(string domain, string category, int id) : this(domain, category) => cnr = id.ToString();

    public frmChangeWebCategory(string domain, string category)
    {
        _domain = domain ?? string.Empty;
        _currentCategory = category ?? string.Empty;
        InitializeComponent();
    }

    /// <summary>Website-tab entry: no domain, the picker starts from the row's category.</summary>
    public frmChangeWebCategory(int userId, string category, int mode) : this(string.Empty, category) => cnr = userId.ToString();

    /// <summary>Domain-tab entry with the category list already read; the picker lists the categories itself.</summary>
    public frmChangeWebCategory(string domain, IEnumerable<string> categories) : this(domain, string.Empty) { }

    public string CurrentCategory { get; set; }

    public string SelectedDomain => _domain;

    private static void IsFromThisAppDomainCATEGORYINSTANCE(Form form) => form.SuspendLayout();

    private unsafe void InitializeComponent()
    {
        ((delegate*<Form, void>)formActionTable[0])(this);
        ((delegate*<Form, FormBorderStyle, void>)formActionTable[1])(this, FormBorderStyle.None);
        ((delegate*<Form, FormStartPosition, void>)formActionTable[2])(this, FormStartPosition.Manual);
        ((delegate*<Form, Point, void>)formActionTable[4])(this, (Point)((delegate*<int, int, object>)formActionTable[3])(-2000, -2000));
        ((delegate*<Form, Size, void>)formActionTable[6])(this, (Size)((delegate*<int, int, object>)formActionTable[5])(1, 1));
        ((delegate*<Form, bool, void>)formActionTable[7])(this, false);
        ((delegate*<Form, double, void>)formActionTable[8])(this, 0d);
        ((delegate*<Form, EventHandler, void>)formActionTable[10])(this, new EventHandler(RunPickerFlow));
        ResumeLayout(false);
    }

    // Step signature shared by every flattened step method.
    private static unsafe void TopLevelAssemblyTypeResolverSerializationInfoEnumerator()
    {
        stateHandlerTable = new nint[11];
        stateHandlerTable[0] = (nint)(delegate*<ref int, ref int, ref int, Exception, ref CategoryPickerWindow, ref bool?, ref Exception, ref DefaultInterpolatedStringHandler, ref object, frmChangeWebCategory, void>)&CreatePicker;
        stateHandlerTable[1] = (nint)(delegate*<ref int, ref int, ref int, Exception, ref CategoryPickerWindow, ref bool?, ref Exception, ref DefaultInterpolatedStringHandler, ref object, frmChangeWebCategory, void>)&CheckHasOwner;
        stateHandlerTable[2] = (nint)(delegate*<ref int, ref int, ref int, Exception, ref CategoryPickerWindow, ref bool?, ref Exception, ref DefaultInterpolatedStringHandler, ref object, frmChangeWebCategory, void>)&CheckOwnerHandleCreated;
        stateHandlerTable[3] = (nint)(delegate*<ref int, ref int, ref int, Exception, ref CategoryPickerWindow, ref bool?, ref Exception, ref DefaultInterpolatedStringHandler, ref object, frmChangeWebCategory, void>)&AssignPickerOwner;
        stateHandlerTable[4] = (nint)(delegate*<ref int, ref int, ref int, Exception, ref CategoryPickerWindow, ref bool?, ref Exception, ref DefaultInterpolatedStringHandler, ref object, frmChangeWebCategory, void>)&SkipOwnerAssignment;
        stateHandlerTable[5] = (nint)(delegate*<ref int, ref int, ref int, Exception, ref CategoryPickerWindow, ref bool?, ref Exception, ref DefaultInterpolatedStringHandler, ref object, frmChangeWebCategory, void>)&SkipOwnerHandle;
        stateHandlerTable[6] = (nint)(delegate*<ref int, ref int, ref int, Exception, ref CategoryPickerWindow, ref bool?, ref Exception, ref DefaultInterpolatedStringHandler, ref object, frmChangeWebCategory, void>)&ShowPicker;
        stateHandlerTable[7] = (nint)(delegate*<ref int, ref int, ref int, Exception, ref CategoryPickerWindow, ref bool?, ref Exception, ref DefaultInterpolatedStringHandler, ref object, frmChangeWebCategory, void>)&ApplySelectedCategory;
        stateHandlerTable[8] = (nint)(delegate*<ref int, ref int, ref int, Exception, ref CategoryPickerWindow, ref bool?, ref Exception, ref DefaultInterpolatedStringHandler, ref object, frmChangeWebCategory, void>)&CancelDialog;
        stateHandlerTable[9] = (nint)(delegate*<ref int, ref int, ref int, Exception, ref CategoryPickerWindow, ref bool?, ref Exception, ref DefaultInterpolatedStringHandler, ref object, frmChangeWebCategory, void>)&CloseForm;
        stateHandlerTable[10] = (nint)(delegate*<ref int, ref int, ref int, Exception, ref CategoryPickerWindow, ref bool?, ref Exception, ref DefaultInterpolatedStringHandler, ref object, frmChangeWebCategory, void>)&CancelAfterError;
    }

    /// <summary>
    /// Runs the step methods: each sets the next state, or branch 22 with a target (6 = show the
    /// picker, 15 = closed with OK, 16 = cancelled). An exception takes the CancelAfterError step.
    /// </summary>
    private unsafe void RunPickerFlow(object sender, EventArgs e)
    {
        int state = 0, branch = 0, target = 0;
        CategoryPickerWindow picker = null;
        bool? pickerResult = null;
        Exception caught = null;
        var message = default(DefaultInterpolatedStringHandler);
        object returnValue = null;
        try
        {
            while (true)
            {
                ((delegate*<ref int, ref int, ref int, Exception, ref CategoryPickerWindow, ref bool?, ref Exception, ref DefaultInterpolatedStringHandler, ref object, frmChangeWebCategory, void>)stateHandlerTable[state])
                    (ref state, ref branch, ref target, caught, ref picker, ref pickerResult, ref caught, ref message, ref returnValue, this);
                if (branch != 22) continue;
                if (target != 6) break;
                branch = 0; state = 6;
            }
        }
        catch (Exception ex)
        {
            caught = ex;
            CancelAfterError(ref state, ref branch, ref target, ex, ref picker, ref pickerResult, ref caught, ref message, ref returnValue, this);
        }
    }
}
}
