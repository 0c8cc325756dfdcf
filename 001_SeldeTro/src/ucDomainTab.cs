/*
 * A WinForms user control that shows domain data in a Syncfusion grid, with filter and search
 * panels and a date range. Many one-line static helpers wrap single framework calls: layout, event
 * wiring, menu building, localization lookups, EF Core add, update and save, Monitor locking, and
 * expression-tree construction. The step methods take the tab plus a long shared list of ref
 * locals (current item, lock object and flag, visit lists, caught exceptions). Each step writes
 * state, resumeState or exitState to choose the next step. Database steps use the context and lock
 * object shared through staticClassApplication, so a step that enters the lock must be matched by
 * the step that exits it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Syncfusion.WinForms.DataGrid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class ucDomainTab : UserControl
    {
        /// <summary>
        /// Starts null and is passed as is to the activity details window. GetUserId reads user.Id,
        /// so calling it before a user is assigned throws a NullReferenceException.
        /// </summary>
        private User _user = null;

        /// <summary>
        /// Both ends of the range start at the moment the control is constructed, so until they are
        /// reassigned the range is empty. They are passed unchanged to ShowForDomain as the start
        /// and end of the period.
        /// </summary>
        DateTime dtStart = DateTime.Now;
        DateTime dtEnd = DateTime.Now;


        /// <summary>
        /// Read through both GetApplyFilterAction and ReadApplyFilterAction; CompareExchangeAction
        /// can swap an Action reference like this one atomically.
        /// </summary>
        private Action _applyFilterAction;
        private System.Windows.Forms.Control _chromeHost;
        private int _loadSeq;
        private System.Windows.Forms.Panel _gridLoadingOverlay;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlDataGrid;
        private Syncfusion.WinForms.DataGrid.SfDataGrid sfdgvDomain;
        private System.Windows.Forms.Panel pnlFilter;
        private System.Windows.Forms.FlowLayoutPanel flpFilter;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel pnlSearch;
        private System.Windows.Forms.FlowLayoutPanel flpSearch;

        private static void SetControlDock(Control control, DockStyle dock) => control.Dock = dock;

        /// <summary>
        /// Appends the interpolated handler's content and returns the same builder, so the call can
        /// be chained.
        /// </summary>
        private static StringBuilder AppendInterpolated(StringBuilder sb, ref StringBuilderAppendInterpolatedStringHandler handler) => sb.Append(ref handler);

        /// <summary>
        /// The explicit type keeps the constant typed as that type in the expression tree even when
        /// value is null or of a derived type.
        /// </summary>
        private static ConstantExpression CreateConstant(object value, Type type) => Expression.Constant(value, type);

        private static void DisposeObject(IDisposable disposable) => disposable.Dispose();

        private static void SetClipboardText(string text) => Clipboard.SetText(text);

        private static void SetControlBounds(Control control, int x, int y, int width, int height) => control.SetBounds(x, y, width, height);

        private static void SetStateFromVisitCount(ref int state, ref int resumeState, ref int exitState, Exception exception, ref ucDomainTab.wn closure,
            ref object result, ref DateTime dateTime, ref ValidateAdminPIN pinForm, ref object lockObject, ref bool lockTaken,
            ref ParameterExpression parameter, ref List<DomainVisitedList> domainVisits, ref List<UrlVisitedList> urlVisits, ref int visitCount,
            ref DefaultInterpolatedStringHandler handler, ref Exception caught, ref Exception caughtInner, ucDomainTab tab)
        {
            // A positive count selects 31 and zero or a negative count selects 32; for example,
            // visitCount 3 gives 31 and 0 gives 32.
            state = visitCount > 0 ? 31 : 32;
        }

        private static void PrepareDbLock(ref int state, ref int resumeState, ref int exitState, Exception exception, ref ucDomainTab.wn closure,
            ref object result, ref DateTime dateTime, ref ValidateAdminPIN pinForm, ref object lockObject, ref bool lockTaken,
            ref ParameterExpression parameter, ref List<DomainVisitedList> domainVisits, ref List<UrlVisitedList> urlVisits, ref int visitCount,
            ref DefaultInterpolatedStringHandler handler, ref Exception caught, ref Exception caughtInner, ucDomainTab tab)
        {
            // The lock object comes from the application-wide holder, so every tab that locks on
            // it is serialized against this one around the shared context.
            lockObject = staticClassApplication.ucCustomDbContextObjLock;
            // Monitor.Enter with a ref flag requires the flag to be false on entry, otherwise it
            // throws ArgumentException, so it is reset here before EnterLock runs.
            lockTaken = false;
            state = 25;
        }

        private static ToolStripItemCollection GetToolStripItems(ToolStrip toolStrip) => toolStrip.Items;

        private static void SetStateFromSelectedItem(ref int state, ref int resumeState, ref int exitState, Exception exception, ref ucDomainTab.wn closure,
            ref object result, ref DateTime dateTime, ref ValidateAdminPIN pinForm, ref object lockObject, ref bool lockTaken,
            ref ParameterExpression parameter, ref List<DomainVisitedList> domainVisits, ref List<UrlVisitedList> urlVisits, ref int visitCount,
            ref DefaultInterpolatedStringHandler handler, ref Exception caught, ref Exception caughtInner, ucDomainTab tab)
        {
            // The `as` cast gives null both when nothing is selected and when the selection is not
            // a DomainViewModel. Both cases go to 12, and a usable item goes to 13.
            closure.selectedItem = tab.sfdgvDomain.SelectedItem as DomainViewModel;
            state = closure.selectedItem == null ? 12 : 13;
        }

        private static string GetSelectedCategory(frmChangeWebCategory form) => form.SelectedCategory;

        private static int AddToolStripItem(ToolStripItemCollection items, ToolStripItem item) => items.Add(item);

        private static void ShowActivityDetailsStep(ref int state, ref int resumeState, ref int exitState, Exception exception,
            ref DomainViewModel selectedItem, ref object result, ref Exception caught, ref DefaultInterpolatedStringHandler handler, ucDomainTab tab)
        {
            // Requires selectedItem to be non-null, which SetStateFromSelectedItem checks first.
            // This step sets resumeState 10 and exitState 6 but leaves state unchanged.
            SeldeTro.Dashboard.Tabs.ActivityDetailsWindow.ShowForDomain(tab, tab._user, selectedItem.Domain, tab.dtStart, tab.dtEnd);
            resumeState = 10;
            exitState = 6;
        }

        /// <summary>
        /// Update begins tracking the entity as Modified and Add, further down, as Added. Nothing
        /// reaches the database until SaveContext calls SaveChanges.
        /// </summary>
        private static EntityEntry<WebsiteCategory> UpdateWebsiteCategory(DbSet<WebsiteCategory> dbSet, WebsiteCategory webcat) => dbSet.Update(webcat);

        private static void BringControlToFront(Control control) => control.BringToFront();

        /// <summary>
        /// Stores value only if location still equals comparand and always returns the prior value.
        /// A caller detects a lost race when the result differs from comparand and retries.
        /// </summary>
        private static Action CompareExchangeAction(ref Action location, Action value, Action comparand) => Interlocked.CompareExchange(ref location, value, comparand);

        private static void SetCategory(WebsiteCategory webcat, string category) => webcat.Category = category;

        private static MemberExpression CreateFieldExpression(Expression expression, FieldInfo field) => Expression.Field(expression, field);

        private static void AddFilterChangedHandler(Dashboard.Tabs.GridTabChromeView chrome, EventHandler handler) => chrome.FilterChanged += handler;

        private static WebsiteCategory CreateWebsiteCategory() => new WebsiteCategory();

        private static void AddSizeChangedHandler(Control control, EventHandler handler) => control.SizeChanged += handler;

        private static void SetHostChild(System.Windows.Forms.Integration.ElementHost host, System.Windows.UIElement child) => host.Child = child;

        private static MethodBase GetMethodForHandle(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);

        private static NLog.Logger GetLogger() => staticClassApplication.logger;

        private static bool MoveNextItem(IEnumerator enumerator) => enumerator.MoveNext();

        private static frmChangeWebCategory CreateChangeWebCategoryForm(string domain, string category, int id) => new frmChangeWebCategory(domain, category, id);

        private static void SetDomain(WebsiteCategory webcat, string domain) => webcat.Domain = domain;

        private static int GetUserId(User user) => user.Id;

        private static void AddKeyDownHandler(Control control, KeyEventHandler handler) => control.KeyDown += handler;

        private static Panel GetFilterPanel(ucDomainTab tab) => tab.pnlFilter;

        private static void DisposeItem(IDisposable disposable) => disposable.Dispose();

        private static Columns GetGridColumns(SfDataGrid grid) => grid.Columns;

        private static DateTime GetNow() => DateTime.Now;

        private static void AddSearchRequestedHandler(Dashboard.Tabs.GridTabChromeView chrome, EventHandler handler) => chrome.SearchRequested += handler;

        private static ToolStripMenuItem CreateMenuItem(string text, Image image, EventHandler onClick) => new ToolStripMenuItem(text, image, onClick);

        private static void SetStateFromGridSelection(ref int state, ref int resumeState, ref int exitState, Exception exception, ref ucDomainTab.wn closure,
            ref object result, ref DateTime dateTime, ref ValidateAdminPIN pinForm, ref object lockObject, ref bool lockTaken,
            ref ParameterExpression parameter, ref List<DomainVisitedList> domainVisits, ref List<UrlVisitedList> urlVisits, ref int visitCount,
            ref DefaultInterpolatedStringHandler handler, ref Exception caught, ref Exception caughtInner, ucDomainTab tab)
        {
            // Checks only for null, unlike SetStateFromSelectedItem, so any selected object, of
            // whatever type, leads to 11.
            state = tab.sfdgvDomain.SelectedItem == null ? 10 : 11;
        }

        private static void SetStateFromUrlVisits(ref int state, ref int resumeState, ref int exitState, Exception exception, ref ucDomainTab.wn closure,
            ref object result, ref DateTime dateTime, ref ValidateAdminPIN pinForm, ref object lockObject, ref bool lockTaken,
            ref ParameterExpression parameter, ref List<DomainVisitedList> domainVisits, ref List<UrlVisitedList> urlVisits, ref int visitCount,
            ref DefaultInterpolatedStringHandler handler, ref Exception caught, ref Exception caughtInner, ucDomainTab tab)
        {
            // An empty list selects 30 and any element selects 29. A null list makes Any throw
            // ArgumentNullException.
            state = urlVisits.Any() ? 29 : 30;
        }

        private static void SetShortcutKeys(ToolStripMenuItem item, Keys keys) => item.ShortcutKeys = keys;

        private static string GetLocalizedText(string key) => L.Get(key);

        /// <summary>
        /// CultureChanged is static, so the handler and its target stay referenced by it until the
        /// handler is removed.
        /// </summary>
        private static void AddCultureChangedHandler(EventHandler handler) => LocalizationManager.CultureChanged += handler;

        private static string GetHeaderText(GridColumnBase column) => column.HeaderText;

        private static string ReadSelectedCategory(frmChangeWebCategory form) => form.SelectedCategory;

        private static DbSet<WebsiteCategory> GetWebsiteCategories(CustomDbContext context) => context.WebsiteCategories;

        /// <summary>
        /// Returns a new combined delegate without the given one, or null when nothing remains;
        /// neither input delegate is changed.
        /// </summary>
        private static Delegate RemoveDelegate(Delegate source, Delegate value) => Delegate.Remove(source, value);

        private static Size GetClientSizeOf(Control control) => control.ClientSize;

        private static string GetChosenCategory(frmChangeWebCategory form) => form.SelectedCategory;

        /// <summary>
        /// Current is meaningful only after MoveNextItem has returned true for the same enumerator.
        /// </summary>
        private static GridColumn GetCurrentColumn(IEnumerator<GridColumn> enumerator) => enumerator.Current;

        private static void ClearChangeTrackerStep(ref int state, ref int resumeState, ref int exitState, Exception exception, ref ucDomainTab.wn closure,
            ref object result, ref DateTime dateTime, ref ValidateAdminPIN pinForm, ref object lockObject, ref bool lockTaken,
            ref ParameterExpression parameter, ref List<DomainVisitedList> domainVisits, ref List<UrlVisitedList> urlVisits, ref int visitCount,
            ref DefaultInterpolatedStringHandler handler, ref Exception caught, ref Exception caughtInner, ucDomainTab tab)
        {
            // Detaches every entity the shared context is tracking. Later Add or Update calls then
            // start from an empty tracker instead of conflicting with entries left by earlier
            // operations.
            staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            // The same resumeState 3 is set by SetFinallyState, which differs only in exitState
            // (41 instead of 35).
            resumeState = 3;
            exitState = 35;
        }

        private static void AddWebsiteCategory(List<WebsiteCategory> liToInsert, WebsiteCategory wc) => liToInsert.Add(wc);

        private static void CallLoadData(ucDomainTab tab) => tab.LoadData();

        private static WebsiteCategory NewWebsiteCategory() => new WebsiteCategory();

        private static void CallConfigureGrid(ucDomainTab tab) => tab.ConfigureGrid();

        private static Panel GetSearchPanel(ucDomainTab tab) => tab.pnlSearch;

        /// <summary>
        /// Queues the action on the control's UI thread and returns at once. It throws
        /// InvalidOperationException if the control's handle has not been created, which
        /// AddHandleCreatedHandler can wait for.
        /// </summary>
        private static IAsyncResult BeginInvokeAction(Control control, Action action) => control.BeginInvoke(action);

        /// <summary>
        /// Blocks until the lock is free and then sets lockTaken to true, so a later step can tell
        /// whether the lock is held.
        /// </summary>
        private static void EnterLock(object lockObject, ref bool lockTaken) => Monitor.Enter(lockObject, ref lockTaken);

        private static void ExitDbLockStep(ref int state, ref int resumeState, ref int exitState, Exception exception, ref ucDomainTab.wn closure,
            ref object result, ref DateTime dateTime, ref ValidateAdminPIN pinForm, ref object lockObject, ref bool lockTaken,
            ref ParameterExpression parameter, ref List<DomainVisitedList> domainVisits, ref List<UrlVisitedList> urlVisits, ref int visitCount,
            ref DefaultInterpolatedStringHandler handler, ref Exception caught, ref Exception caughtInner, ucDomainTab tab)
        {
            // Monitor.Exit throws SynchronizationLockException unless the current thread holds
            // lockObject, so this must run on the thread that ran EnterLock, after it succeeded.
            Monitor.Exit(lockObject);
            resumeState = 4;
        }

        private static void CallHostWpfChrome(ucDomainTab tab) => tab.HostWpfChrome();

        private static void SetContextMenu(Control control, ContextMenuStrip menu) => control.ContextMenuStrip = menu;

        private static void AddHandleCreatedHandler(Control control, EventHandler handler) => control.HandleCreated += handler;

        /// <summary>
        /// Marking the key as handled stops the control from acting on it further.
        /// </summary>
        private static void SetHandled(KeyEventArgs e, bool handled) => e.Handled = handled;

        /// <summary>
        /// GetText, Localize and GetLocalizedText all resolve through L.Get in the same way.
        /// </summary>
        private static string GetText(string key) => L.Get(key);

        private static string Localize(string key) => L.Get(key);

        private static void CallSetupGridCopyFunctionality(ucDomainTab tab) => tab.SetupGridCopyFunctionality();

        private static Dashboard.Tabs.GridTabChromeView CreateChromeView() => new Dashboard.Tabs.GridTabChromeView();

        private static SfDataGrid GetGrid(ucDomainTab tab) => tab.sfdgvDomain;

        /// <summary>
        /// A null operand is treated as an empty string by string concatenation, so Concat(null,
        /// "x") gives "x"; JoinText behaves the same.
        /// </summary>
        private static string Concat(string a, string b) => a + b;

        private static void CallLocalizeUi(ucDomainTab tab) => tab.LocalizeUi();

        private static SfDataGrid GetDomainGrid(ucDomainTab tab) => tab.sfdgvDomain;

        private static ParameterExpression CreateParameter(Type type, string name) => Expression.Parameter(type, name);

        private static EntityEntry<WebsiteCategory> AddWebsiteCategoryEntry(DbSet<WebsiteCategory> dbSet, WebsiteCategory wc) => dbSet.Add(wc);

        private static void ShowPinDialogStep(ref int state, ref int resumeState, ref int exitState, Exception exception, ref ucDomainTab.wn closure,
            ref object result, ref DateTime dateTime, ref ValidateAdminPIN pinForm, ref object lockObject, ref bool lockTaken,
            ref ParameterExpression parameter, ref List<DomainVisitedList> domainVisits, ref List<UrlVisitedList> urlVisits, ref int visitCount,
            ref DefaultInterpolatedStringHandler handler, ref Exception caught, ref Exception caughtInner, ucDomainTab tab)
        {
            // The dialog is modal. OK selects 17, and any other result, such as Cancel or closing
            // the window, selects 18.
            state = pinForm.ShowDialog() == DialogResult.OK ? 17 : 18;
        }

        private static User GetUser(ucDomainTab tab) => tab._user;

        private static void SetFinallyState(ref int state, ref int resumeState, ref int exitState, Exception exception, ref ucDomainTab.wn closure,
            ref object result, ref DateTime dateTime, ref ValidateAdminPIN pinForm, ref object lockObject, ref bool lockTaken,
            ref ParameterExpression parameter, ref List<DomainVisitedList> domainVisits, ref List<UrlVisitedList> urlVisits, ref int visitCount,
            ref DefaultInterpolatedStringHandler handler, ref Exception caught, ref Exception caughtInner, ucDomainTab tab)
        {
            resumeState = 3;
            exitState = 41;
        }

        private static Control.ControlCollection GetChildControls(Control control) => control.Controls;

        /// <summary>
        /// True for null, empty or whitespace-only text.
        /// </summary>
        private static bool IsBlank(string text) => string.IsNullOrWhiteSpace(text);

        private static Size ReadClientSizeOf(Control control) => control.ClientSize;

        private static Action GetApplyFilterAction(ucDomainTab tab) => tab._applyFilterAction;

        /// <summary>
        /// Returns null when the type has no public instance or static property with that name.
        /// </summary>
        private static PropertyInfo GetPropertyInfo(Type type, string name) => type.GetProperty(name);

        private static void AppendLiteral(ref StringBuilderAppendInterpolatedStringHandler handler, string text) => handler.AppendLiteral(text);

        private static Action ReadApplyFilterAction(ucDomainTab tab) => tab._applyFilterAction;

        private static void SetStateFromDomain(ref int state, ref int resumeState, ref int exitState, Exception exception,
            ref DomainViewModel selectedItem, ref object result, ref Exception caught, ref DefaultInterpolatedStringHandler handler, ucDomainTab tab)
        {
            // A null, empty or all-whitespace domain, such as "   ", selects 2; any other text
            // selects 3.
            state = string.IsNullOrWhiteSpace(selectedItem.Domain) ? 2 : 3;
        }

        private static void AssignCategory(WebsiteCategory webcat, string category) => webcat.Category = category;

        private static string GetExceptionMessage(Exception ex) => ex.Message;

        private static Size FetchClientSizeOf(Control control) => control.ClientSize;

        /// <summary>
        /// Writes all pending Added and Modified entries in one call and returns how many state
        /// entries were written. A failed write throws DbUpdateException.
        /// </summary>
        private static int SaveContext(DbContext context) => context.SaveChanges();

        private static void SetControlAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;

        private static IEnumerator<GridColumn> GetColumnEnumerator(Collection<GridColumn> columns) => columns.GetEnumerator();

        private static string GetNewLine() => Environment.NewLine;

        /// <summary>
        /// Returns the list held by staticClassApplication, so additions made through the returned
        /// reference change that shared list.
        /// </summary>
        private static List<WebsiteCategory> GetCachedWebsiteCategories() => staticClassApplication.liWebsiteCategorys;

        private static int GetSizeHeight(ref Size size) => size.Height;

        private static string JoinText(string a, string b) => a + b;

        private static int GetSizeWidth(ref Size size) => size.Width;
    }
}
