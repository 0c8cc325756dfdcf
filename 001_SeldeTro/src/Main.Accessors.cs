/*
 * Gathers one-line static helpers for the Main form that forward to framework calls, to form
 * fields such as label1 and toolTip1, and to shared state on staticClassApplication. None keep
 * state of their own. The lists, the random generator, the database context and its lock object
 * are handed back as the references the shared holder exposes, so changes made through them reach
 * every other user of that state. No wrapper checks its arguments for null, and each throws
 * whatever its underlying call throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using NLog;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class Main
    {

        /// <summary>
        /// The + operator treats a null operand as empty, so ConcatText(null, "x") yields "x"
        /// rather than throwing.
        /// </summary>
        private static string ConcatText(string first, string second) => first + second;

        private static AppUserCurrentUsageDayWise CreateUsageDayWise() => new AppUserCurrentUsageDayWise();

        private static List<CategoryDailyUsage> GetCategoryDailyUsages() => staticClassApplication.liCategoryDailyUsages;

        private static bool IsAppShuttingDown() => staticClassApplication.IsShuttingDown;

        private static void SetProcessIcon(ApplicationCombinedViewModel model, string icon) => model.ProcessIcon = icon;

        private static Random GetSharedRandom() => staticClassApplication._random;

        /// <summary>
        /// Removes leading and trailing whitespace, so "  ab " becomes "ab"; a null text throws
        /// NullReferenceException.
        /// </summary>
        private static string TrimText(string text) => text.Trim();

        private static void SetFlowDirection(FlowLayoutPanel panel, FlowDirection direction) => panel.FlowDirection = direction;

        private static void StartTimer(System.Timers.Timer timer) => timer.Start();

        private static void SetAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;

        /// <summary>
        /// FirstOrDefault yields the type's default (null for a class) when the sequence is empty
        /// or nothing matches, so callers must check the result before reading fields like
        /// DurationInSecAllowed.
        /// </summary>
        private static AppUserDurationLimit FindDurationLimit(IEnumerable<AppUserDurationLimit> limits, Func<AppUserDurationLimit, bool> predicate) => limits.FirstOrDefault(predicate);

        /// <summary>
        /// GDI+ reads a stream-based Bitmap lazily, so the stream has to stay open for as long as
        /// the bitmap is used.
        /// </summary>
        private static Bitmap CreateBitmapFromStream(Stream stream) => new Bitmap(stream);

        /// <summary>
        /// MousePosition is in screen coordinates, not client coordinates, so it must be converted
        /// before comparing with a control's bounds.
        /// </summary>
        private static Point GetMousePosition() => Control.MousePosition;

        private static void DisposeObject(IDisposable disposable) => disposable.Dispose();

        private static void SetManualTrackingOverrideDate(DateTime date) => staticClassApplication.ManualTrackingOverrideDate = date;

        private static Label GetMainLabel(Main form) => form.label1;

        private static IEnumerable<WhiteList> GetActiveWhitelist(int id) => staticClassApplication.ActiveWhitelist(id);


        private static void SetDurationInSecUsage(AppUserCurrentUsageDayWise usage, int seconds) => usage.DurationInSecUsage = seconds;

        private static List<AppUserCurrentUsageDayWise> GetUsageDayWises() => staticClassApplication.liAppUserCurrentUsageDayWises;

        /// <summary>
        /// Blocks until the user closes the box, and the owner window makes it modal to that
        /// window.
        /// </summary>
        private static DialogResult ShowMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);

        private static List<RulesBrokenData> CreateRulesBrokenList() => new List<RulesBrokenData>();

        private static void SetControlText(Control control, string text) => control.Text = text;

        private static void SetColumnCount(TableLayoutPanel panel, int count) => panel.ColumnCount = count;

        /// <summary>
        /// Time elapsed since midnight, so 14:30 on any day gives a TimeSpan of 14:30:00.
        /// </summary>
        private static TimeSpan GetTimeOfDay(DateTime value) => value.TimeOfDay;


        private static int GetRectangleWidth(Rectangle rectangle) => rectangle.Width;


        private static LinkLabel GetReportsLink(Main form) => form.lnkLblReports;

        private static WindowsIdentity GetCurrentWindowsIdentity() => WindowsIdentity.GetCurrent();

        private static ValidateAdminPIN CreateValidateAdminPin() => new ValidateAdminPIN();

        private static void AddTimestamp(List<DateTime> timestamps, DateTime value) => timestamps.Add(value);

        /// <summary>
        /// String == compares values ordinally and case-sensitively, so "A" and "a" differ while
        /// two nulls are equal.
        /// </summary>
        private static bool TextEquals(string first, string second) => first == second;

        private static void DisposeResource(IDisposable disposable) => disposable.Dispose();

        /// <summary>
        /// Control.Invoke runs the action on the thread that owns the control's handle and blocks
        /// the caller until it finishes; it throws if the handle has not been created yet.
        /// </summary>
        private static void InvokeOnControl(Control control, Action action) => control.Invoke(action);


        private static bool ReloadKidHome(ucKidHome home, User user) => home.reloadPage(user);

        private static void DisposeComponent(Component component) => component.Dispose();

        /// <summary>
        /// The returned task completes only when SetResult, SetException or SetCanceled is called
        /// on this source.
        /// </summary>
        private static TaskCompletionSource CreateCompletionSource() => new TaskCompletionSource();

        private static void RecordRuntimeEvent(SystemStateEventType eventType, string detail) => SystemStateBackfillService.RecordRuntimeEvent(eventType, detail);

        private static int GetDurationInSecAllowed(AppUserDurationLimit limit) => limit.DurationInSecAllowed;

        private static string TrimValue(string value) => value.Trim();

        private static ToolTip GetToolTip(Main form) => form.toolTip1;

        private static TableLayoutControlCollection GetTableControls(TableLayoutPanel panel) => panel.Controls;

        private static List<DateTime> GetLogoutClickTimestamps(Main form) => form.logoutClickTimestamps;

        private static CustomDbContext GetCustomDbContext() => staticClassApplication.ucCustomDbContextObj;

        private static List<NewRunningApp> GetRunningAppList() => staticClassApplication.liRunApps;

        private static int GetAppId(NewRunningApp app) => app.Id;

        private static void DisposeItem(IDisposable disposable) => disposable.Dispose();

        /// <summary>
        /// Whitespace-only text such as " " counts as non-empty here.
        /// </summary>
        private static bool IsEmpty(string text) => string.IsNullOrEmpty(text);

        private static string GetIconPath(NewRunningApp app) => app.iconPath;

        private static void SetAutoPopDelay(ToolTip toolTip, int delay) => toolTip.AutoPopDelay = delay;


        private static Bitmap CreateBitmap(int width, int height) => new Bitmap(width, height);

        private static string GetModeSuffix(Main form) => form.GetCurrentModeSuffix();


        private static Icon GetPausedIcon(Main form) => form._pausedIcon;

        /// <summary>
        /// Returns the same object as GetDbContextSyncRoot, so a lock taken through either helper
        /// excludes code locking through the other.
        /// </summary>
        private static object GetDbContextLockObject() => staticClassApplication.ucCustomDbContextObjLock;

        /// <summary>
        /// Formats with the current culture, so a format like "yyyy-MM-dd" gives "2024-01-05" style
        /// text while "D" varies by locale.
        /// </summary>
        private static string FormatDate(DateTime value, string format) => value.ToString(format);

        private static void SetAlignment(StringFormat format, StringAlignment alignment) => format.Alignment = alignment;

        private static void DisposeInstance(IDisposable disposable) => disposable.Dispose();

        private static void SetTimestamp(AppUserCurrentUsageDayWise usage, DateTime timestamp) => usage.DtTimestamp = timestamp;

        private static bool HasScopedRequests(User user) => AccessRequestService.ScopedRequestsAvailable(user);

        /// <summary>
        /// SaveChanges writes all tracked changes in one call and returns how many state entries
        /// were written.
        /// </summary>
        private static int SaveContext(DbContext context) => context.SaveChanges();


        private static LinkLabel GetAskAccessLink(Main form) => form.lnklblAskAccess;

        private static string GetUserName(User user) => user.Name;

        private static string JoinText(string first, string second) => first + second;


        /// <summary>
        /// The same lock object as GetDbContextLockObject, guarding the shared context returned by
        /// GetCustomDbContext.
        /// </summary>
        private static object GetDbContextSyncRoot() => staticClassApplication.ucCustomDbContextObjLock;

        private static void SetExeName(RunningAppData data, string exeName) => data.exename = exeName;

        private static Control.ControlCollection GetChildControls(Control control) => control.Controls;

        /// <summary>
        /// Reads the collection's Count without enumerating the items.
        /// </summary>
        private static int CountAllowedItems(IReadOnlyCollection<ZenAllowedItem> items) => items.Count;
    }
}
