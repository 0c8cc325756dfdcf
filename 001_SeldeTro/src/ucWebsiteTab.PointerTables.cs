/*
 * Supplies the static plumbing of the website tab: one-call wrappers around WinForms, Syncfusion
 * grid, Entity Framework, NLog and expression-tree members; tables that store some of those
 * wrappers' addresses as raw function pointers; and small step methods for three state-driven
 * flows. The static constructor fills the pointer tables, so any indexed call through a table
 * relies on type initialization having run. Step methods share a long list of ref parameters that
 * carry a flow's locals from one step to the next. Each step does at most one action or test and
 * then writes a next state number, or a resume and target pair. The category flow covers
 * selection, an admin PIN dialog and a monitor lock, the copy flow opens and disposes an
 * enumerator over grid columns, and the details flow opens activity details for a URL.
 */
using Timer = System.Windows.Forms.Timer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using NLog;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Dashboard.Tabs;
using SeldeTro.Utility;
using SeldeTro.UtilityFolder;

namespace SeldeTro {
public partial class ucWebsiteTab : UserControl
{
    /// <summary>
    /// Does not change state. It records resume code 4 and target 62, so whoever reads resumeState
    /// and targetState decides the transition. All other category locals pass through untouched.
    /// </summary>
    private static void CategoryFlowJumpTo62(ref int state, ref int resumeState, ref int targetState, Exception error, ref ucWebsiteTab.zs closure, ref object selected, ref DateTime now, ref ValidateAdminPIN pinDialog, ref object lockObject, ref bool lockTaken, ref ucWebsiteTab.zt categoryState, ref ParameterExpression parameter, ref List<UrlVisitedList> urls, ref List<DomainVisitedList> domains, ref int counter, ref DefaultInterpolatedStringHandler message, ref Exception caught, ref Exception innerCaught, ucWebsiteTab tab)
    {
        resumeState = 4;
        targetState = 62;
    }

    /// <summary>
    /// Returns a reference to the gbu field, not its value, so a caller can read or overwrite the
    /// field in place. The target must be a ucWebsiteTab or the cast throws InvalidCastException.
    /// The method and args parameters are ignored.
    /// </summary>
    private static ref Action GetIdleActionRef(object target, nint method, object[] args)
    {
        return ref ((ucWebsiteTab)target).gbu;
    }

    /// <summary>
    /// flag is a local fixed at zero, so branch is always 0 and the computed state is 0 * 1 + 40 =
    /// 40.
    /// </summary>
    private static void CategoryFlowBranchAt40(ref int state, ref int resumeState, ref int targetState, Exception error, ref ucWebsiteTab.zs closure, ref object selected, ref DateTime now, ref ValidateAdminPIN pinDialog, ref object lockObject, ref bool lockTaken, ref ucWebsiteTab.zt categoryState, ref ParameterExpression parameter, ref List<UrlVisitedList> urls, ref List<DomainVisitedList> domains, ref int counter, ref DefaultInterpolatedStringHandler message, ref Exception caught, ref Exception innerCaught, ucWebsiteTab tab)
    {
        int flag = 0;
        int branch;
        if (flag == 0)
            branch = 0;
        else
        {
            branch = 1;
        }
        int next = branch * 1 + 40;
        state = next;
    }

    /// <summary>
    /// Fills a nine-slot table with addresses of static methods. Each address is first cast to a
    /// function-pointer type whose signature matches the target exactly. A caller must cast a slot
    /// back to that same signature, because a mismatched call through a raw pointer is undefined
    /// behavior rather than an exception. For example, slot 2 holds SetChromeTitle as
    /// (GridTabChromeView, string) returning nothing.
    /// </summary>
    private static unsafe void InitChromeHandlers() {
      getInvariantCultureIgnoreCaseFullDateTimePattern = new nint [9];
      getInvariantCultureIgnoreCaseFullDateTimePattern[0] = (nint)(delegate*<ucWebsiteTab, GridTabChromeView>)(&setAccessDemand);
      getInvariantCultureIgnoreCaseFullDateTimePattern[1] = (nint)(delegate*<string, string>)(&CLRInstanceIDgetJustification);
      getInvariantCultureIgnoreCaseFullDateTimePattern[2] = (nint)(delegate*<GridTabChromeView, string, void>)(&SetChromeTitle);
      getInvariantCultureIgnoreCaseFullDateTimePattern[3] = (nint)(delegate*<ucWebsiteTab, Button>)(&MCMkeysFaultEntryPointFlags);
      getInvariantCultureIgnoreCaseFullDateTimePattern[4] = (nint)(delegate*<string, string>)(&SyncTextWriterLdelemR);
      getInvariantCultureIgnoreCaseFullDateTimePattern[5] = (nint)(delegate*<Control, string, void>)(&DispatchMessageGetData);
      getInvariantCultureIgnoreCaseFullDateTimePattern[6] = (nint)(delegate*<ucWebsiteTab, TextBox>)(&TemplatesDecoderReplacementFallback);
      getInvariantCultureIgnoreCaseFullDateTimePattern[7] = (nint)(delegate*<string, string>)(&PortablePdbAccessControlSections);
      getInvariantCultureIgnoreCaseFullDateTimePattern[8] = (nint)(delegate*<TextBox, string, void>)(&GetGenericArgumentsParseFailureKind);
    }

    /// <summary>
    /// Builds the admin PIN dialog and parks it in the shared pinDialog slot, so a later step such
    /// as CategoryFlowCheckPin reads IsValid from this same instance. Nothing here shows the
    /// dialog. It then moves to state 37.
    /// </summary>
    private static void CategoryFlowCreatePinDialog(ref int state, ref int resumeState, ref int targetState, Exception error, ref ucWebsiteTab.zs closure, ref object selected, ref DateTime now, ref ValidateAdminPIN pinDialog, ref object lockObject, ref bool lockTaken, ref ucWebsiteTab.zt categoryState, ref ParameterExpression parameter, ref List<UrlVisitedList> urls, ref List<DomainVisitedList> domains, ref int counter, ref DefaultInterpolatedStringHandler message, ref Exception caught, ref Exception innerCaught, ucWebsiteTab tab)
    {
        ValidateAdminPIN dialog = new ValidateAdminPIN();
        pinDialog = dialog;
        state = 37;
    }

    private static Panel GetSearchPanel(ucWebsiteTab tab) => tab.pnlSearch;

    /// <summary>
    /// The position of each entry is the index callers use. For example, slot 1 is GetEmptyText,
    /// which returns string.Empty, and slot 6 builds an EventHandler from an object and a native
    /// method address.
    /// </summary>
    private static unsafe void InitLoadHandlers() {
      JitHelpersContextAttributes = new nint [10];
      JitHelpersContextAttributes[0] = (nint)(delegate*<DateTime>)(&UnwindAssertion);
      JitHelpersContextAttributes[1] = (nint)(delegate*<string>)(&GetEmptyText);
      JitHelpersContextAttributes[2] = (nint)(delegate*<UserControl, void>)(&getContextIDTaskWaitContinuationComplete);
      JitHelpersContextAttributes[3] = (nint)(delegate*<ucWebsiteTab, void>)(&GetMethodFromHandleCCMACPASCAL);
      JitHelpersContextAttributes[4] = (nint)(delegate*<ucWebsiteTab, void>)(&BinaryTrackInfoCopyToAsyncInternald);
      JitHelpersContextAttributes[5] = (nint)(delegate*<ucWebsiteTab, void>)(&RightArrowGetEtwSession);
      JitHelpersContextAttributes[6] = (nint)(delegate*<object, nint, EventHandler>)(&CanResumeGetIndexedProperty);
      JitHelpersContextAttributes[7] = (nint)(delegate*<EventHandler, void>)(&ToUIntGetGenericParamProps);
      JitHelpersContextAttributes[9] = (nint)(delegate*<Component, EventHandler, void>)(&UTFEncodingSealedgetAuthenticationType);
    }

    private static void AddControl(Control.ControlCollection controls, Control control) => controls.Add(control);

    private static void CallLoadData(ucWebsiteTab tab) => tab.LoadData();

    /// <summary>
    /// The cast to object forces a plain reference test, bypassing any overloaded == operator. An
    /// existing grid gives branch 0 and state 8, and a null grid gives 9.
    /// </summary>
    private static void CopyFlowCheckGrid(ref int state, ref int resumeState, ref int targetState, Exception error, ref object selected, ref List<string> values, ref IEnumerator<GridColumn> columns, ref GridColumn column, ref PropertyInfo property, ref object value, ref object cell, ref DefaultInterpolatedStringHandler message, ref string text, ref Exception caught, ucWebsiteTab tab)
    {
        int branch;
        if ((object)tab.sfdgvWebsite != null)
            branch = 0;
        else
        {
            branch = 1;
        }
        // Worked example: branch 1 gives 1 * 1 + 8 = 9.
        int next = branch * 1 + 8;
        state = next;
    }

    private static void SetCopyOption(SfDataGrid grid, CopyOptions option) => grid.CopyOption = option;

    private static void RefreshControl(Control control) => control.Refresh();

    /// <summary>
    /// Add only starts tracking the category in the Added state. Nothing reaches the database until
    /// SaveContext calls SaveChanges. The returned EntityEntry exposes that tracking state.
    /// </summary>
    private static EntityEntry<WebsiteCategory> AddWebsiteCategory(DbSet<WebsiteCategory> set, WebsiteCategory category) => set.Add(category);

    private static void CopyFlowGoTo18(ref int state, ref int resumeState, ref int targetState, Exception error, ref object selected, ref List<string> values, ref IEnumerator<GridColumn> columns, ref GridColumn column, ref PropertyInfo property, ref object value, ref object cell, ref DefaultInterpolatedStringHandler message, ref string text, ref Exception caught, ucWebsiteTab tab)
    {
        state = 18;
    }

    private static int MaxOf(int first, int second) => Math.Max(first, second);

    /// <summary>
    /// Expression.Equal throws InvalidOperationException when no equality operator is defined
    /// between the two operand types, so both sides must already agree in type.
    /// </summary>
    private static BinaryExpression MakeEqual(Expression left, Expression right) => Expression.Equal(left, right);

    /// <summary>
    /// Size is a struct, so taking it by ref reads Width from the caller's own variable.
    /// </summary>
    private static int GetWidth(ref Size size) => size.Width;

    private static void SetContextMenu(Control control, ContextMenuStrip menu) => control.ContextMenuStrip = menu;

    /// <summary>
    /// Pairs with SuspendControlLayout. Passing true performs any layout that was queued while
    /// layout was suspended.
    /// </summary>
    private static void ResumeControlLayout(Control control, bool performLayout) => control.ResumeLayout(performLayout);

    /// <summary>
    /// Wraps a body and parameters into a typed WebsiteCategory predicate. Expression.Lambda throws
    /// if the body is not bool-typed or the parameters do not match Func's single WebsiteCategory
    /// argument.
    /// </summary>
    private static Expression<Func<WebsiteCategory, bool>> MakeCategoryPredicate(Expression body, ParameterExpression[] parameters) => Expression.Lambda<Func<WebsiteCategory, bool>>(body, parameters);

    private static List<WebsiteCategory> GetWebsiteCategories() => staticClassApplication.liWebsiteCategorys;

    private static void AddSizeChangedHandler(Control control, EventHandler handler) => control.SizeChanged += handler;

    private static void DisposeObject(IDisposable disposable) => disposable.Dispose();

    private static void SetDock(Control control, DockStyle dock) => control.Dock = dock;

    private static Panel GetFilterPanel(ucWebsiteTab tab) => tab.pnlFilter;

    private static string GetSelectedCategory(frmChangeWebCategory form) => form.SelectedCategory;

    private static string ExtractDomain(string url, bool includeSubdomain) => UtilityCl.ExtractDomainInfo(url, includeSubdomain);

    private static ElementHost GetChromeHost(ucWebsiteTab tab) => tab._chromeHost;

    /// <summary>
    /// Six slots that mix key tests and tab actions. Slot 0 reports only the Control modifier, slot
    /// 2 returns a Keys value, and slot 4 takes a KeyEventArgs and a bool and returns nothing.
    /// </summary>
    private static unsafe void InitKeyHandlers() {
      PermitOnlySetInstanceCallingConvention = new nint [6];
      PermitOnlySetInstanceCallingConvention[0] = (nint)(delegate*<KeyEventArgs, bool>)(&IsControlKeyPressed);
      PermitOnlySetInstanceCallingConvention[1] = (nint)(delegate*<KeyEventArgs, bool>)(&ConvOvfIgetHandle);
      PermitOnlySetInstanceCallingConvention[2] = (nint)(delegate*<KeyEventArgs, Keys>)(&GetSinglesetControlThread);
      PermitOnlySetInstanceCallingConvention[3] = (nint)(delegate*<ucWebsiteTab, void>)(&TimerCallbackCdfIdentity);
      PermitOnlySetInstanceCallingConvention[4] = (nint)(delegate*<KeyEventArgs, bool, void>)(&getIsDynamicgetInfrastructure);
      PermitOnlySetInstanceCallingConvention[5] = (nint)(delegate*<ucWebsiteTab, void>)(&EncryptValueIStringable);
    }

    private static string GetChosenCategory(frmChangeWebCategory form) => form.SelectedCategory;

    /// <summary>
    /// This Monitor.Enter overload sets lockTaken to true only once the lock is held. The flag must
    /// be false on entry or Enter throws ArgumentException. The step then moves to state 47.
    /// </summary>
    private static void CategoryFlowEnterLock(ref int state, ref int resumeState, ref int targetState, Exception error, ref ucWebsiteTab.zs closure, ref object selected, ref DateTime now, ref ValidateAdminPIN pinDialog, ref object lockObject, ref bool lockTaken, ref ucWebsiteTab.zt categoryState, ref ParameterExpression parameter, ref List<UrlVisitedList> urls, ref List<DomainVisitedList> domains, ref int counter, ref DefaultInterpolatedStringHandler message, ref Exception caught, ref Exception innerCaught, ucWebsiteTab tab)
    {
      System.Threading.Monitor.Enter(lockObject, ref lockTaken);
      state = 47;
    }

    /// <summary>
    /// Disposes the column enumerator opened in CopyFlowStartColumns. It then writes resume code 4,
    /// the same code CopyFlowExit writes, so the disposal path and the plain exit end alike.
    /// </summary>
    private static void CopyFlowDisposeEnumerator(ref int state, ref int resumeState, ref int targetState, Exception error, ref object selected, ref List<string> values, ref IEnumerator<GridColumn> columns, ref GridColumn column, ref PropertyInfo property, ref object value, ref object cell, ref DefaultInterpolatedStringHandler message, ref string text, ref Exception caught, ucWebsiteTab tab)
    {
      columns.Dispose();
      resumeState = 4;
    }

    /// <summary>
    /// Tests the flag that Monitor.Enter filled in: acquired gives 0 * 1 + 58 = 58, and not
    /// acquired gives 59. Monitor.Exit throws SynchronizationLockException for a thread that does
    /// not own the lock, so these two cases must stay apart.
    /// </summary>
    private static void CategoryFlowCheckLockTaken(ref int state, ref int resumeState, ref int targetState, Exception error, ref ucWebsiteTab.zs closure, ref object selected, ref DateTime now, ref ValidateAdminPIN pinDialog, ref object lockObject, ref bool lockTaken, ref ucWebsiteTab.zt categoryState, ref ParameterExpression parameter, ref List<UrlVisitedList> urls, ref List<DomainVisitedList> domains, ref int counter, ref DefaultInterpolatedStringHandler message, ref Exception caught, ref Exception innerCaught, ucWebsiteTab tab)
    {
        int branch;
        if (lockTaken)
            branch = 0;
        else
        {
            branch = 1;
        }
        int next = branch * 1 + 58;
        state = next;
    }

    private static void SetControlBounds(Control control, int x, int y, int width, int height) => control.SetBounds(x, y, width, height);

    /// <summary>
    /// Copies the grid's current selection into the shared selected slot before testing it, so
    /// later steps work on that object even if the selection changes. The grid is dereferenced
    /// directly, so a null grid throws NullReferenceException here. A null selection gives 11,
    /// otherwise 12.
    /// </summary>
    private static void CopyFlowReadSelection(ref int state, ref int resumeState, ref int targetState, Exception error, ref object selected, ref List<string> values, ref IEnumerator<GridColumn> columns, ref GridColumn column, ref PropertyInfo property, ref object value, ref object cell, ref DefaultInterpolatedStringHandler message, ref string text, ref Exception caught, ucWebsiteTab tab)
    {
        object item = tab.sfdgvWebsite.SelectedItem;
        selected = item;
        int branch;
        if (selected == null)
            branch = 0;
        else
        {
            branch = 1;
        }
        int next = branch * 1 + 11;
        state = next;
    }

    private static void SetVisible(Control control, bool visible) => control.Visible = visible;

    private static string GetEmptyText() => string.Empty;

    private static void SetAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;

    /// <summary>
    /// ShowDialog blocks until the form closes and returns its DialogResult. A form shown modally
    /// is hidden rather than disposed when it closes, so it still needs disposing.
    /// </summary>
    private static DialogResult ShowDialogForm(Form form) => form.ShowDialog();

    /// <summary>
    /// Writes only resume code 4 and leaves state and targetState as they were.
    /// </summary>
    private static void CopyFlowExit(ref int state, ref int resumeState, ref int targetState, Exception error, ref object selected, ref List<string> values, ref IEnumerator<GridColumn> columns, ref GridColumn column, ref PropertyInfo property, ref object value, ref object cell, ref DefaultInterpolatedStringHandler message, ref string text, ref Exception caught, ucWebsiteTab tab)
    {
        resumeState = 4;
    }

    private static object GetSelectedItem(SfDataGrid grid) => grid.SelectedItem;

    /// <summary>
    /// Same shape as CategoryFlowJumpTo62: resume code 4, with target 60.
    /// </summary>
    private static void CategoryFlowJumpTo60(ref int state, ref int resumeState, ref int targetState, Exception error, ref ucWebsiteTab.zs closure, ref object selected, ref DateTime now, ref ValidateAdminPIN pinDialog, ref object lockObject, ref bool lockTaken, ref ucWebsiteTab.zt categoryState, ref ParameterExpression parameter, ref List<UrlVisitedList> urls, ref List<DomainVisitedList> domains, ref int counter, ref DefaultInterpolatedStringHandler message, ref Exception caught, ref Exception innerCaught, ucWebsiteTab tab)
    {
        resumeState = 4;
        targetState = 60;
    }

    /// <summary>
    /// Writes the same resume 11 and target 6 as DetailsFlowShowActivity, so the blank-URL path and
    /// the shown-window path leave the flow identically.
    /// </summary>
    private static void DetailsFlowExit(ref int state, ref int resumeState, ref int targetState, Exception error, ref WebsiteViewModel website, ref object selected, ref Exception caught, ref DefaultInterpolatedStringHandler message, ucWebsiteTab tab)
    {
        resumeState = 11;
        targetState = 6;
    }

    private static Size GetClientSize(Control control) => control.ClientSize;

    /// <summary>
    /// Three slots: an info-icon builder taking a control and three strings, a tab action, and
    /// ReloadData, which calls the tab's LoadData.
    /// </summary>
    private static unsafe void InitMessageHandlers() {
      TokenIntegrityLevelAssemblyKeyFileAttribute = new nint [3];
      TokenIntegrityLevelAssemblyKeyFileAttribute[0] = (nint)(delegate*<Control, string, string, string, InfoIcon>)(&StoreOperationSetDeploymentMetadataPreAllocatedOverlapped);
      TokenIntegrityLevelAssemblyKeyFileAttribute[1] = (nint)(delegate*<ucWebsiteTab, void>)(&DESCryptoServiceProviderGetVarCustData);
      TokenIntegrityLevelAssemblyKeyFileAttribute[2] = (nint)(delegate*<ucWebsiteTab, void>)(&ReloadData);
    }

    private static void SetChromeTitle(GridTabChromeView view, string title) => view.Title = title;

    private static DbSet<WebsiteCategory> GetWebsiteCategorySet(CustomDbContext context) => context.WebsiteCategories;

    /// <summary>
    /// Turns the runtime type handle that typeof compiles to into a Type object.
    /// </summary>
    private static Type GetTypeFromHandle(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

    private static Panel GetMainPanel(ucWebsiteTab tab) => tab.pnlMain;

    private static bool IsControlDisposed(Control control) => control.IsDisposed;

    private static GridTabChromeView CreateChromeView() => new GridTabChromeView();

    /// <summary>
    /// Reads website.Url, so website must already be set or a NullReferenceException follows. A
    /// null, empty or whitespace Url gives 0 * 1 + 2 = 2, and a value such as "a.com" gives 3.
    /// </summary>
    private static void DetailsFlowCheckUrl(ref int state, ref int resumeState, ref int targetState, Exception error, ref WebsiteViewModel website, ref object selected, ref Exception caught, ref DefaultInterpolatedStringHandler message, ucWebsiteTab tab)
    {
        int branch;
        if (string.IsNullOrWhiteSpace(website.Url))
            branch = 0;
        else
        {
            branch = 1;
        }
        int next = branch * 1 + 2;
        state = next;
    }

    /// <summary>
    /// Runs once, before the type's first use, and fills the pointer tables (among them the
    /// validation, key, message, chrome and load tables), so the slots exist before instance code
    /// calls through them. An exception in any initializer surfaces as TypeInitializationException
    /// and leaves the type unusable for the rest of the process.
    /// </summary>
    static ucWebsiteTab()
    {
        InitTwoLetterISOLanguageName();
        LdlocaShiftPressed();
        FindIndexIIDIEnumSTOREDEPLOYMENTMETADATAPROPERTY();
        GetArrayCachePath();
        InternalApplicationIdentityHelpergetChannelURI();
        NoCustomMarshalDump();
        IAssemblyRequestEntryStringToHGlobalAuto();
        ReadOnlyDictionaryHelpersRecycle();
        IsGenericParameterHebrewToken();
        getResourceLocationThrowOnEventWriteErrors();
        PCDataTrackResurrection();
        SharedCCCDECL();
        MulOvfUnLcid();
        setDeformatterAlgorithmGetTagForElement();
        SiteLeftAltPressed();
        TokenVirtualizationAllowedgetMinutes();
        GetAbbreviatedMonthNameExceptionObject();
        IsAnsiClassTryParseExact();
        PausinggetTypeLibrary();
        IsSignUnspecifiedBytegetReferenceCountValue();
        IteratorOfTToIteratorAdapterRuntimeArgumentHandle();
        InitValidationHandlers();
        IsolationInteropGetName();
        InitKeyHandlers();
        GacIdentityPermissionAttributesetAceFlags();
        InitMessageHandlers();
        ICustomAdapterIPrincipal();
        bodyWithStateITypeLibExporterNameProvider();
        ResourceManagerNeutralResourcesSufficientNP();
        IEnumSTOREASSEMBLYINSTALLATIONREFERENCEgetRootCodeGroup();
        InitChromeHandlers();
        InitLoadHandlers();
        getOffendingNumbergetCurrencyEnglishName();
        ICustomPropertyProviderProxyHideScheduler();
    }

    /// <summary>
    /// Clear stops tracking every entity without saving, so any unsaved changes held by the context
    /// are discarded.
    /// </summary>
    private static void ClearTracker(ChangeTracker tracker) => tracker.Clear();

    /// <summary>
    /// Forwards text unchanged as an NLog error-level message.
    /// </summary>
    private static void LogError(Logger logger, string text) => logger.Error(text);

    private static ElementHost CreateElementHost() => new ElementHost();

    /// <summary>
    /// Starts a fresh values list and opens an enumerator over the grid's Columns, cast to
    /// Collection&lt;GridColumn&gt; so the enumerator is typed. The cast throws
    /// InvalidCastException if Columns is some other type. The enumerator lives in the shared
    /// columns slot across steps, CopyFlowDisposeEnumerator disposes it, and the flow moves to
    /// state 13.
    /// </summary>
    private static void CopyFlowStartColumns(ref int state, ref int resumeState, ref int targetState, Exception error, ref object selected, ref List<string> values, ref IEnumerator<GridColumn> columns, ref GridColumn column, ref PropertyInfo property, ref object value, ref object cell, ref DefaultInterpolatedStringHandler message, ref string text, ref Exception caught, ucWebsiteTab tab)
    {
        List<string> list = new List<string>();
        values = list;
        IEnumerator<GridColumn> enumerator = ((Collection<GridColumn>)tab.sfdgvWebsite.Columns).GetEnumerator();
        columns = enumerator;
        state = 13;
    }

    /// <summary>
    /// SaveChanges returns the number of state entries written. A failed save throws
    /// DbUpdateException and leaves the tracked changes pending.
    /// </summary>
    private static int SaveContext(DbContext context) => context.SaveChanges();

    private static void SuspendControlLayout(Control control) => control.SuspendLayout();

    private static object GetDbContextLock() => staticClassApplication.ucCustomDbContextObjLock;

    private static Size GetHostClientSize(Control control) => control.ClientSize;

    private static void SetCategory(WebsiteCategory website, string category) => website.Category = category;

    private static void ReloadData(ucWebsiteTab tab) => tab.LoadData();

    private static void AddKeyDownHandler(Control control, KeyEventHandler handler) => control.KeyDown += handler;

    private static void SetControlDock(Control control, DockStyle dock) => control.Dock = dock;

    /// <summary>
    /// Opens the activity window for the site's URL, passing the tab as owner along with its user
    /// and the dtStart to dtEnd range. It then writes the same resume and target codes as
    /// DetailsFlowExit.
    /// </summary>
    private static void DetailsFlowShowActivity(ref int state, ref int resumeState, ref int targetState, Exception error, ref WebsiteViewModel website, ref object selected, ref Exception caught, ref DefaultInterpolatedStringHandler message, ucWebsiteTab tab)
    {
      ActivityDetailsWindow.ShowForUrl(tab, tab._user, website.Url, tab.dtStart, tab.dtEnd);
      resumeState = 11;
      targetState = 6;
    }

    /// <summary>
    /// A valid PIN gives 1 * 1 + 40 = 41, and any other result gives 40.
    /// </summary>
    private static void CategoryFlowCheckPin(ref int state, ref int resumeState, ref int targetState, Exception error, ref ucWebsiteTab.zs closure, ref object selected, ref DateTime now, ref ValidateAdminPIN pinDialog, ref object lockObject, ref bool lockTaken, ref ucWebsiteTab.zt categoryState, ref ParameterExpression parameter, ref List<UrlVisitedList> urls, ref List<DomainVisitedList> domains, ref int counter, ref DefaultInterpolatedStringHandler message, ref Exception caught, ref Exception innerCaught, ucWebsiteTab tab)
    {
        int next = (pinDialog.IsValid ? 1 : 0) * 1 + 40;
        state = next;
    }

    /// <summary>
    /// Delegate.Combine returns the other argument when one is null, and null when both are. The
    /// result must be cast back to the concrete delegate type.
    /// </summary>
    private static Delegate CombineDelegates(Delegate first, Delegate second) => Delegate.Combine(first, second);

    private static ToolStripItemCollection GetMenuItems(ToolStrip strip) => strip.Items;

    private static void AddHostSizeChangedHandler(ElementHost host, EventHandler handler) => host.SizeChanged += handler;

    /// <summary>
    /// True whenever Ctrl is held, whatever other modifiers are down.
    /// </summary>
    private static bool IsControlKeyPressed(KeyEventArgs e) => e.Control;

    private static Action GetIdleAction(ucWebsiteTab tab) => tab.gbu;

    private static void AddHandleCreatedHandler(Control control, EventHandler handler) => control.HandleCreated += handler;

    /// <summary>
    /// The cast to object forces a reference null test. No selected row gives 31, and a selected
    /// row gives 32.
    /// </summary>
    private static void CategoryFlowCheckSelection(ref int state, ref int resumeState, ref int targetState, Exception error, ref ucWebsiteTab.zs closure, ref object selected, ref DateTime now, ref ValidateAdminPIN pinDialog, ref object lockObject, ref bool lockTaken, ref ucWebsiteTab.zt categoryState, ref ParameterExpression parameter, ref List<UrlVisitedList> urls, ref List<DomainVisitedList> domains, ref int counter, ref DefaultInterpolatedStringHandler message, ref Exception caught, ref Exception innerCaught, ucWebsiteTab tab)
    {
        int branch;
        if ((object)tab.sfdgvWebsite.SelectedItem == null)
            branch = 0;
        else
        {
            branch = 1;
        }
        int next = branch * 1 + 31;
        state = next;
    }

    private static ucWebsiteTab.zu CreateMessageState() => new ucWebsiteTab.zu();

    private static Label GetSearchValidationLabel(ucWebsiteTab tab) => tab.lblSearchValidation;

    /// <summary>
    /// True when the caller runs on a different thread from the one that created the control's
    /// handle.
    /// </summary>
    private static bool IsInvokeRequired(Control control) => control.InvokeRequired;

    /// <summary>
    /// Invoke marshals the action to the control's thread and blocks until it finishes. It throws
    /// if the control has no handle yet.
    /// </summary>
    private static void InvokeOnControl(Control control, Action action) => control.Invoke(action);

    private static string GetStateMessage(ucWebsiteTab.zu state) => state.message;

    private static void SetText(Control control, string text) => control.Text = text;

    /// <summary>
    /// StartsWith(string) compares using the current culture, so the result can differ between
    /// cultures.
    /// </summary>
    private static bool StartsWithText(string text, string prefix) => text.StartsWith(prefix);

    /// <summary>
    /// Alpha is fixed at 255. Each component must lie in 0 to 255, or ArgumentException is thrown.
    /// </summary>
    private static Color MakeColor(int red, int green, int blue) => Color.FromArgb(red, green, blue);

    private static void SetForeColor(Control control, Color color) => control.ForeColor = color;

    /// <summary>
    /// A WinForms Timer raises Tick on the UI thread, so Tick handlers can update controls without
    /// Invoke.
    /// </summary>
    private static Timer CreateTimer() => new Timer();

    private static Timer GetStateTimer(ucWebsiteTab.zu state) => state.timer;

    /// <summary>
    /// The interval is in milliseconds. A value of zero or less throws ArgumentOutOfRangeException.
    /// </summary>
    private static void SetTimerInterval(Timer timer, int interval) => timer.Interval = interval;

    private static void AddTickHandler(Timer timer, EventHandler handler) => timer.Tick += handler;

    private static void StartTimer(Timer timer) => timer.Start();

    /// <summary>
    /// Sixteen slots for message display: a message-state object and its message and timer, the
    /// search validation label, thread check and Invoke, text and prefix tests, color creation and
    /// setting, and timer creation, interval, tick and start. Indices follow the order callers
    /// expect.
    /// </summary>
    private static unsafe void InitValidationHandlers() {
      ReadStringApplicationTrustEnumerator = new nint [16];
      ReadStringApplicationTrustEnumerator[0] = (nint)(delegate*<ucWebsiteTab.zu>)(&CreateMessageState);
      ReadStringApplicationTrustEnumerator[1] = (nint)(delegate*<ucWebsiteTab, Label>)(&GetSearchValidationLabel);
      ReadStringApplicationTrustEnumerator[2] = (nint)(delegate*<Control, bool>)(&IsInvokeRequired);
      ReadStringApplicationTrustEnumerator[4] = (nint)(delegate*<Control, Action, void>)(&InvokeOnControl);
      ReadStringApplicationTrustEnumerator[5] = (nint)(delegate*<ucWebsiteTab.zu, string>)(&GetStateMessage);
      ReadStringApplicationTrustEnumerator[6] = (nint)(delegate*<Control, string, void>)(&SetText);
      ReadStringApplicationTrustEnumerator[7] = (nint)(delegate*<string, string, bool>)(&StartsWithText);
      ReadStringApplicationTrustEnumerator[8] = (nint)(delegate*<int, int, int, Color>)(&MakeColor);
      ReadStringApplicationTrustEnumerator[9] = (nint)(delegate*<Control, Color, void>)(&SetForeColor);
      ReadStringApplicationTrustEnumerator[10] = (nint)(delegate*<Timer>)(&CreateTimer);
      ReadStringApplicationTrustEnumerator[11] = (nint)(delegate*<ucWebsiteTab.zu, Timer>)(&GetStateTimer);
      ReadStringApplicationTrustEnumerator[12] = (nint)(delegate*<Timer, int, void>)(&SetTimerInterval);
      ReadStringApplicationTrustEnumerator[14] = (nint)(delegate*<Timer, EventHandler, void>)(&AddTickHandler);
      ReadStringApplicationTrustEnumerator[15] = (nint)(delegate*<Timer, void>)(&StartTimer);
    }

    /// <summary>
    /// Create captures the current SynchronizationContext and registers the start of an async void
    /// operation with it.
    /// </summary>
    private static AsyncVoidMethodBuilder CreateAsyncBuilder() => AsyncVoidMethodBuilder.Create();

    /// <summary>
    /// Start runs the state machine's MoveNext on the current thread until the first await that
    /// does not complete at once. The state machine is passed by ref, so the builder works on the
    /// caller's own value.
    /// </summary>
    private static void StartAsyncStateMachine(ref AsyncVoidMethodBuilder builder, ref ucWebsiteTab.zv stateMachine) => builder.Start<ucWebsiteTab.zv>(ref stateMachine);
}
}
