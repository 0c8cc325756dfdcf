/*
 * Static helpers for the end-of-day report form. The larger methods each take a long list of state
 * passed by ref, carry out one small step, and write an integer step code back through a
 * parameter. The caller uses that code to choose what runs next. In most of them the code is a
 * base number plus one when a condition holds. Those step methods return a default (null) string
 * or nothing, so all of their output travels through the ref parameters. The small methods wrap
 * single operations: property reads and writes, font, point, size and color construction,
 * expression-tree nodes, and access to the shared database context, logger and logged-in user.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Renders the first insight in e to English HTML and stores it in g. It then writes step
        /// code 80 to a when the HTML has visible content, or 79 when it is null, empty or
        /// whitespace. Apart from a and g, none of the ref parameters are read or written.
        /// </summary>
        private static string IBindCtxCloseMethod(
            ref int a,
            ref int b,
            ref int c,
            Exception d,
            ref List<Insight> e,
            ref string f,
            ref string g,
            ref string h,
            ref object i,
            ref string k,
            ref DefaultInterpolatedStringHandler l,
            ref string m,
            ref int n,
            ref Exception o,
            string p,
            User q,
            ref DateTime r)
        {
            // Indexing e[0] requires e to hold at least one insight, because an empty list throws
            // ArgumentOutOfRangeException here before any step code is written.
            var html = InsightRenderer.Render(
                e[0],
                InsightLocale.En
            );
            g = html;
            int v;
            // IsNullOrWhiteSpace treats null, "" and strings of only spaces or line breaks alike,
            // so all three take the 79 path.
            if (string.IsNullOrWhiteSpace(g))
                v = 0;
            else
            {
                v = 1;
            }

            // Worked example: a rendered string such as "<p>Focus improved</p>" gives v = 1 and t
            // = 1 * 1 + 79 = 80. A blank render gives v = 0 and t = 79.
            var t = v * 1 + 79;
            a = t;
            string u = default;
            // The return value is always null, so callers must read the outcome from a and g
            // rather than from the result.
            return u;
        }

        /// <summary>
        /// The comparison is strict, so equal timestamps return false. For example, 09:00 against
        /// 09:00 is false, and 08:59 against 09:00 is true.
        /// </summary>
        private static bool cParamsOptIsFromThisProcess(DateTime a, DateTime b) 
        {
            bool val = a < b;
            return val; 
        }

        /// <summary>
        /// Builds a regular-style font from a family name and an em-size in points. Font is
        /// IDisposable and nothing here disposes it, so the caller owns its lifetime.
        /// </summary>
        private static Font getBaseDirectoryOem(string a, float b) 
        {
            Font font = new(a, b);
            return font; 
        }

        /// <summary>
        /// Creates an expression-tree node that reads field b on the object produced by a. For a
        /// static field, a is passed as null. The field must belong to a's type, or
        /// Expression.Field throws ArgumentException.
        /// </summary>
        private static MemberExpression ProvideAppDomainEvidenceThreadTransfer(Expression a, FieldInfo b) 
        {
            MemberExpression member = Expression.Field(a, b);
            return member; 
        }

        /// <summary>
        /// Changes only the panel's border drawing; layout and child controls are untouched.
        /// </summary>
        private static void SetResultgetUrlValue(Panel a, BorderStyle b) 
        {
            a.BorderStyle = b; 
        }

        /// <summary>
        /// TabIndex sets the control's position in keyboard focus order among its siblings.
        /// Duplicate values are allowed, and ties fall back to z-order.
        /// </summary>
        private static void ThreadAbortGetSerialNumber(Control a, int b) 
        {
            a.TabIndex = b; 
        }

        /// <summary>
        /// Assigns the font used for a chart data point's or series' labels through their shared
        /// custom-properties base type.
        /// </summary>
        private static void ArgRegKeyDelHivegetRawDefaultValue(DataPointCustomProperties a, Font b) 
        {
            a.Font = b; 
        }

        /// <summary>
        /// Returns the EmailSendRecords set of the given context. No database query runs until the
        /// set is enumerated or queried.
        /// </summary>
        private static DbSet<EmailSendRecord> getIsReaderLockHeldKeyContainerName(CustomDbContext a) 
        {
            var records = a.EmailSendRecords;
            return records; 
        }

        /// <summary>
        /// Returns the context instance held in the static application field. Every caller
        /// therefore works on the same context and change tracker for as long as that field is not
        /// replaced.
        /// </summary>
        private static CustomDbContext AsyncProcessRequestInheritanceFlags() 
        {
            var val = staticClassApplication.ucCustomDbContextObj;
            return val; 
        }

        /// <summary>
        /// Forwards to RegisterSoapActionForMethodBaseMaxTraceSetInfoClass with no arguments and no
        /// added logic.
        /// </summary>
        private static void AutomationProxyAttributeMonitoringIsEnabled() 
        {
            RegisterSoapActionForMethodBaseMaxTraceSetInfoClass(); 
        }

        /// <summary>
        /// Writes 3 to b and 348 to c and returns null. Unlike most step methods here it leaves a
        /// and all other ref parameters unchanged, so the caller's current a still stands after the
        /// call.
        /// </summary>
        private static string IsValidAttributeValuesetCurrentDirectory(
            ref int a,
            ref int b,
            ref int c,
            Exception d,
            ref jc e,
            ref StringBuilder f,
            ref List<object> g,
            ref List<WebsiteViewModel> h,
            ref List<DailyMetric> i,
            ref List<WeeklyMetric> k,
            ref DateTime l,
            ref DateTime m,
            ref int n,
            ref int o,
            ref int p,
            ref DateTime q,
            ref DateTime r,
            ref List<TimeSpan> s,
            ref List<TimeSpan> t,
            ref DateTime u,
            ref List<object> v,
            ref List<WebsiteViewModel> w,
            ref object x,
            ref object y,
            ref int @as,
            ref int at,
            ref int bg,
            ref DateTime bi,
            ref DateTime by,
            ref TimeSpan cb,
            ref TimeSpan ct,
            ref int cu,
            ref int cx,
            ref int cy,
            ref int db,
            ref List<TimeSpan> dd,
            ref List<TimeSpan> @do,
            ref TimeSpan dt,
            ref TimeSpan en,
            ref DateTime ev,
            ref DateTime ex,
            ref int fd,
            ref int? fg,
            ref bool fl,
            ref DailyGoalClosure fn,
            ref bool hi,
            ref int id,
            ref List<aa<object, int>> @if,
            ref List<ab<string, int, int>> @in,
            ref string ip,
            ref string @is,
            ref string ki,
            ref string kv,
            ref string lo,
            ref string lv,
            ref string me,
            ref string mg,
            ref string ok,
            ref StringBuilder on,
            ref StringBuilderAppendInterpolatedStringHandler @or,
            ref string pb,
            ref string pe,
            ref List<WeeklyMetric>.Enumerator pr,
            ref WeeklyMetric rb,
            ref DefaultInterpolatedStringHandler rc,
            ref string re,
            ref string rs,
            ref TimeSpan sb,
            ref string st,
            ref string sw,
            ref DateTime to,
            ref string tp,
            ref string ts,
            ref string vk,
            ref string vm,
            ref List<aa<object, int>>.Enumerator acc,
            ref TopAppClosure @add,
            ref NewRunningApp age,
            ref string agg,
            ref string aid,
            ref string all,
            ref int @and,
            ref List<ab<string, int, int>>.Enumerator app,
            ref ab<string, int, int> bmp,
            ref string box,
            ref string boy,
            ref string cat,
            ref int cfg,
            ref DateTime cmb,
            ref DateTime csv,
            frmEODReportSender ctx,
            User cur)
        {
            b = 3;
            c = 348;
            string cut = default;
            return cut;
        }

        /// <summary>
        /// When the daily-metric list i is empty, cx is left as the caller passed it, so any
        /// earlier value survives. Only a non-empty list overwrites it.
        /// </summary>
        private static string MuiResourceMapEntryFieldIdBaseAddressFilePath(
            ref int a,
            ref int b,
            ref int c,
            Exception d,
            ref jc e,
            ref StringBuilder f,
            ref List<object> g,
            ref List<WebsiteViewModel> h,
            ref List<DailyMetric> i,
            ref List<WeeklyMetric> k,
            ref DateTime l,
            ref DateTime m,
            ref int n,
            ref int o,
            ref int p,
            ref DateTime q,
            ref DateTime r,
            ref List<TimeSpan> s,
            ref List<TimeSpan> t,
            ref DateTime u,
            ref List<object> v,
            ref List<WebsiteViewModel> w,
            ref object x,
            ref object y,
            ref int @as,
            ref int at,
            ref int bg,
            ref DateTime bi,
            ref DateTime by,
            ref TimeSpan cb,
            ref TimeSpan ct,
            ref int cu,
            ref int cx,
            ref int cy,
            ref int db,
            ref List<TimeSpan> dd,
            ref List<TimeSpan> @do,
            ref TimeSpan dt,
            ref TimeSpan en,
            ref DateTime ev,
            ref DateTime ex,
            ref int fd,
            ref int? fg,
            ref bool fl,
            ref DailyGoalClosure fn,
            ref bool hi,
            ref int id,
            ref List<aa<object, int>> @if,
            ref List<ab<string, int, int>> @in,
            ref string ip,
            ref string @is,
            ref string ki,
            ref string kv,
            ref string lo,
            ref string lv,
            ref string me,
            ref string mg,
            ref string ok,
            ref StringBuilder on,
            ref StringBuilderAppendInterpolatedStringHandler @or,
            ref string pb,
            ref string pe,
            ref List<WeeklyMetric>.Enumerator pr,
            ref WeeklyMetric rb,
            ref DefaultInterpolatedStringHandler rc,
            ref string re,
            ref string rs,
            ref TimeSpan sb,
            ref string st,
            ref string sw,
            ref DateTime to,
            ref string tp,
            ref string ts,
            ref string vk,
            ref string vm,
            ref List<aa<object, int>>.Enumerator acc,
            ref TopAppClosure @add,
            ref NewRunningApp age,
            ref string agg,
            ref string aid,
            ref string all,
            ref int @and,
            ref List<ab<string, int, int>>.Enumerator app,
            ref ab<string, int, int> bmp,
            ref string box,
            ref string boy,
            ref string cat,
            ref int cfg,
            ref DateTime cmb,
            ref DateTime csv,
            frmEODReportSender ctx,
            User cur)
        {
            // Enumerable.Average with a non-nullable selector throws InvalidOperationException
            // on an empty list, so the average is only taken when i has rows.
            // The cast to int truncates, so an average of 42.9 becomes 42.
            if (i.Any())
            {
                // The truncated average is stored in cx through its ref, so the caller sees the
                // new value after this method returns.
                var cut = (int)i.Average(hv.cpn.cux);
                cx = cut;
            }
            // State code: 277 when there are daily metrics, 276 when there are none.
            var day = (i.Any() ? 1 : 0) * 1 + 276;
            a = day;
            string dir = default;
            // Always returns null; the average and the step code are the method's only results.
            return dir;
        }

        /// <summary>
        /// Releases the lock on a that was taken with Monitor.Enter. The calling thread must own
        /// that lock, otherwise Monitor.Exit throws SynchronizationLockException. Each Enter needs
        /// exactly one matching Exit on the same object.
        /// </summary>
        private static void GCNotificationStatusBinder(object a) 
        {
            Monitor.Exit(a); 
        }

        /// <summary>
        /// StartPosition is read when the form is first shown, so it must be set before Show or
        /// ShowDialog for it to take effect.
        /// </summary>
        private static void NInamegetRights(Form a, FormStartPosition b) 
        {
            a.StartPosition = b; 
        }

        /// <summary>
        /// Returns the context's change tracker, which records the entities loaded or attached
        /// through that context.
        /// </summary>
        private static ChangeTracker getConcurrentSchedulerdigits(DbContext a) 
        {
            var changeTracker = a.ChangeTracker;
            return changeTracker; 
        }

        /// <summary>
        /// Returns the calendar date of a with the time set to midnight and the Kind kept. For
        /// example, 14:35 on some day becomes 00:00 on that day. The ref parameter is read but
        /// never changed.
        /// </summary>
        private static DateTime COMServerConfiguredGuidgetUsagePatterns(ref DateTime a) 
        {
            var today = a.Date;
            return today; 
        }

        /// <summary>
        /// Scales a logical pixel value to the control's current DPI. At 96 DPI the value is
        /// returned unchanged. At 144 DPI a value of 10 becomes 15.
        /// </summary>
        private static int stringBuilderMAJORVERSION(Control a, int b) 
        {
            int num = a.LogicalToDeviceUnits(b);
            return num; 
        }

        /// <summary>
        /// Forwards to INVOKEFUNCDeconstruct with no arguments and no added logic.
        /// </summary>
        private static void GetAnonymousExceptionObject() 
        {
            INVOKEFUNCDeconstruct(); 
        }

        /// <summary>
        /// Combines two boolean expressions with short-circuit AND, so b is evaluated only when a
        /// is true. Both must be of type bool, or Expression.AndAlso throws.
        /// </summary>
        private static BinaryExpression IPropertyValueCurrentDomain(Expression a, Expression b) 
        {
            BinaryExpression andExpr = Expression.AndAlso(a, b);
            return andExpr; 
        }

        /// <summary>
        /// Returns the logger held in staticClassApplication.logger, so messages from here go to
        /// the same NLog targets as the rest of the application.
        /// </summary>
        private static NLog.Logger DictionaryKeyEnumeratorAddRef() 
        {
            var _logger10 = staticClassApplication.logger;
            return _logger10; 
        }

        /// <summary>
        /// Moves the date m one day forward in place and writes step code 245 to a when the new
        /// date is a Sunday, otherwise 244. For example, a Saturday becomes Sunday and gives 245; a
        /// Monday becomes Tuesday and gives 244.
        /// </summary>
        private static string TailStreamConnectorPunctuation(
            ref int a,
            ref int b,
            ref int c,
            Exception d,
            ref jc e,
            ref StringBuilder f,
            ref List<object> g,
            ref List<WebsiteViewModel> h,
            ref List<DailyMetric> i,
            ref List<WeeklyMetric> k,
            ref DateTime l,
            ref DateTime m,
            ref int n,
            ref int o,
            ref int p,
            ref DateTime q,
            ref DateTime r,
            ref List<TimeSpan> s,
            ref List<TimeSpan> t,
            ref DateTime u,
            ref List<object> v,
            ref List<WebsiteViewModel> w,
            ref object x,
            ref object y,
            ref int @as,
            ref int at,
            ref int bg,
            ref DateTime bi,
            ref DateTime by,
            ref TimeSpan cb,
            ref TimeSpan ct,
            ref int cu,
            ref int cx,
            ref int cy,
            ref int db,
            ref List<TimeSpan> dd,
            ref List<TimeSpan> @do,
            ref TimeSpan dt,
            ref TimeSpan en,
            ref DateTime ev,
            ref DateTime ex,
            ref int fd,
            ref int? fg,
            ref bool fl,
            ref DailyGoalClosure fn,
            ref bool hi,
            ref int id,
            ref List<aa<object, int>> @if,
            ref List<ab<string, int, int>> @in,
            ref string ip,
            ref string @is,
            ref string ki,
            ref string kv,
            ref string lo,
            ref string lv,
            ref string me,
            ref string mg,
            ref string ok,
            ref StringBuilder on,
            ref StringBuilderAppendInterpolatedStringHandler @or,
            ref string pb,
            ref string pe,
            ref List<WeeklyMetric>.Enumerator pr,
            ref WeeklyMetric rb,
            ref DefaultInterpolatedStringHandler rc,
            ref string re,
            ref string rs,
            ref TimeSpan sb,
            ref string st,
            ref string sw,
            ref DateTime to,
            ref string tp,
            ref string ts,
            ref string vk,
            ref string vm,
            ref List<aa<object, int>>.Enumerator acc,
            ref TopAppClosure @add,
            ref NewRunningApp age,
            ref string agg,
            ref string aid,
            ref string all,
            ref int @and,
            ref List<ab<string, int, int>>.Enumerator app,
            ref ab<string, int, int> bmp,
            ref string box,
            ref string boy,
            ref string cat,
            ref int cfg,
            ref DateTime cmb,
            ref DateTime csv,
            frmEODReportSender ctx,
            User cur)
        {
            var _ = m.AddDays(1);
            // Writing back through the ref parameter changes the caller's m, so repeated calls
            // keep walking forward one day at a time.
            m = _;
            int doc;
            if (m.DayOfWeek != DayOfWeek.Sunday)
                doc = 0;
            else
            {
                doc = 1;
            }

            var day = doc * 1 + 244;
            a = day;
            string dir = default;
            // Always returns null; the advanced date and the step code are the only results.
            return dir;
        }

        /// <summary>
        /// Assigns a font to any control. Child controls that have no font of their own inherit it.
        /// </summary>
        private static void getPropertyTypeGuidStyles(Control a, Font b) 
        {
            a.Font = b; 
        }

        /// <summary>
        /// Turns a runtime type handle, for example one obtained from a typeof token, back into its
        /// Type object.
        /// </summary>
        private static Type InArgsgetMvidValue(RuntimeTypeHandle a) 
        {
            Type type = Type.GetTypeFromHandle(a);
            return type; 
        }

        private static hv MinorVersionBackspace() 
        {
            var _ = hv.cpn;
            return _; 
        }

        private static void ConstructorReturnMessageEntryPointIdentity() 
        {
            GetCachedSoapAttributeKeyHandle(); 
        }

        /// <summary>
        /// TrySetResult completes the task with b and returns true only on the first completion. If
        /// the task is already completed, faulted or cancelled it returns false instead of
        /// throwing.
        /// </summary>
        private static bool PinnedNewobj(TaskCompletionSource<bool> a, bool b) 
        {
            bool flag = a.TrySetResult(b);
            return flag; 
        }

        /// <summary>
        /// Same access as getIsReaderLockHeldKeyContainerName: it returns the EmailSendRecords set
        /// of the given context without running a query.
        /// </summary>
        private static DbSet<EmailSendRecord> AddIdentitiesgetMinimumRequiredVersion(CustomDbContext a) 
        {
            var records = a.EmailSendRecords;
            return records; 
        }

        /// <summary>
        /// The builder is a mutable struct. Taking it by ref makes the Task come from the caller's
        /// own instance, so it is the same task that builder later completes.
        /// </summary>
        private static Task<string> SaveCompletedDns(ref AsyncTaskMethodBuilder<string> a) 
        {
            var task = a.Task;
            return task; 
        }

        /// <summary>
        /// Creates a fresh async builder. Its Task must be read from this instance, or a ref to it,
        /// so that completion is seen by the awaiting code.
        /// </summary>
        private static AsyncTaskMethodBuilder<string> setFaultStringISTOREENUMFILESFLAGS() 
        {
            var asyncTask = AsyncTaskMethodBuilder<string>.Create();
            return asyncTask; 
        }

        /// <summary>
        /// Builds a Point from x and y and returns it boxed as object.
        /// </summary>
        private static object SerializedStreamHeaderEndgetCheckSumAlgorithmId(int a, int b) 
        {
            Point point = new(a, b);
            return point; 
        }

        private static jg WriteToUtcTicks() 
        {
            jg entryData = new();
            return entryData; 
        }

        /// <summary>
        /// Removes all series from the chart collection, so any series added afterwards start from
        /// an empty chart.
        /// </summary>
        private static void CurrentUserBackground(Collection<Series> a) 
        {
            a.Clear(); 
        }

        private static string ParseConfigFileExecutionEngineException(
            ref int a,
            ref int b,
            ref int c,
            Exception d,
            ref jc e,
            ref StringBuilder f,
            ref List<object> g,
            ref List<WebsiteViewModel> h,
            ref List<DailyMetric> i,
            ref List<WeeklyMetric> k,
            ref DateTime l,
            ref DateTime m,
            ref int n,
            ref int o,
            ref int p,
            ref DateTime q,
            ref DateTime r,
            ref List<TimeSpan> s,
            ref List<TimeSpan> t,
            ref DateTime u,
            ref List<object> v,
            ref List<WebsiteViewModel> w,
            ref object x,
            ref object y,
            ref int @as,
            ref int at,
            ref int bg,
            ref DateTime bi,
            ref DateTime by,
            ref TimeSpan cb,
            ref TimeSpan ct,
            ref int cu,
            ref int cx,
            ref int cy,
            ref int db,
            ref List<TimeSpan> dd,
            ref List<TimeSpan> @do,
            ref TimeSpan dt,
            ref TimeSpan en,
            ref DateTime ev,
            ref DateTime ex,
            ref int fd,
            ref int? fg,
            ref bool fl,
            ref DailyGoalClosure fn,
            ref bool hi,
            ref int id,
            ref List<aa<object, int>> @if,
            ref List<ab<string, int, int>> @in,
            ref string ip,
            ref string @is,
            ref string ki,
            ref string kv,
            ref string lo,
            ref string lv,
            ref string me,
            ref string mg,
            ref string ok,
            ref StringBuilder on,
            ref StringBuilderAppendInterpolatedStringHandler @or,
            ref string pb,
            ref string pe,
            ref List<WeeklyMetric>.Enumerator pr,
            ref WeeklyMetric rb,
            ref DefaultInterpolatedStringHandler rc,
            ref string re,
            ref string rs,
            ref TimeSpan sb,
            ref string st,
            ref string sw,
            ref DateTime to,
            ref string tp,
            ref string ts,
            ref string vk,
            ref string vm,
            ref List<aa<object, int>>.Enumerator acc,
            ref TopAppClosure @add,
            ref NewRunningApp age,
            ref string agg,
            ref string aid,
            ref string all,
            ref int @and,
            ref List<ab<string, int, int>>.Enumerator app,
            ref ab<string, int, int> bmp,
            ref string box,
            ref string boy,
            ref string cat,
            ref int cfg,
            ref DateTime cmb,
            ref DateTime csv,
            frmEODReportSender ctx,
            User cur)
        {
            string boq = SeldeTro.BusinessLogic.ReportIconEmbedder.AppIconImgTag((int)@add.app.AppId);
            aid = boq;
            var bor = UtilityCl.ConvertSecondsToHMSMail((long)@add.app.TotalDuration);
            all = bor;
            int boz = (cu > 0 ? 1 : 0) * 1 + 335;
            a = boz;
            string doc = default;
            return doc;
        }

        /// <summary>
        /// Returns the current local date at midnight, with DateTimeKind.Local.
        /// </summary>
        private static DateTime DayLdarga() 
        {
            DateTime today = DateTime.Today;
            return today; 
        }

        /// <summary>
        /// Returns the form's monthCalendar1 control so static helpers can read or change it.
        /// </summary>
        private static MonthCalendar DependentOSMetadataEntryFieldIdLockRecursionException(frmEODReportSender a) 
        {
            var monthCalendar1 = a.monthCalendar1;
            return monthCalendar1; 
        }

        /// <summary>
        /// Writes step code 269 to a when the time-span list s has any entries, otherwise 268. No
        /// list is changed, and the method always returns null.
        /// </summary>
        private static string DESCustomAttribute(
            ref int a,
            ref int b,
            ref int c,
            Exception d,
            ref jc e,
            ref StringBuilder f,
            ref List<object> g,
            ref List<WebsiteViewModel> h,
            ref List<DailyMetric> i,
            ref List<WeeklyMetric> k,
            ref DateTime l,
            ref DateTime m,
            ref int n,
            ref int o,
            ref int p,
            ref DateTime q,
            ref DateTime r,
            ref List<TimeSpan> s,
            ref List<TimeSpan> t,
            ref DateTime u,
            ref List<object> v,
            ref List<WebsiteViewModel> w,
            ref object x,
            ref object y,
            ref int @as,
            ref int at,
            ref int bg,
            ref DateTime bi,
            ref DateTime by,
            ref TimeSpan cb,
            ref TimeSpan ct,
            ref int cu,
            ref int cx,
            ref int cy,
            ref int db,
            ref List<TimeSpan> dd,
            ref List<TimeSpan> @do,
            ref TimeSpan dt,
            ref TimeSpan en,
            ref DateTime ev,
            ref DateTime ex,
            ref int fd,
            ref int? fg,
            ref bool fl,
            ref DailyGoalClosure fn,
            ref bool hi,
            ref int id,
            ref List<aa<object, int>> @if,
            ref List<ab<string, int, int>> @in,
            ref string ip,
            ref string @is,
            ref string ki,
            ref string kv,
            ref string lo,
            ref string lv,
            ref string me,
            ref string mg,
            ref string ok,
            ref StringBuilder on,
            ref StringBuilderAppendInterpolatedStringHandler @or,
            ref string pb,
            ref string pe,
            ref List<WeeklyMetric>.Enumerator pr,
            ref WeeklyMetric rb,
            ref DefaultInterpolatedStringHandler rc,
            ref string re,
            ref string rs,
            ref TimeSpan sb,
            ref string st,
            ref string sw,
            ref DateTime to,
            ref string tp,
            ref string ts,
            ref string vk,
            ref string vm,
            ref List<aa<object, int>>.Enumerator acc,
            ref TopAppClosure @add,
            ref NewRunningApp age,
            ref string agg,
            ref string aid,
            ref string all,
            ref int @and,
            ref List<ab<string, int, int>>.Enumerator app,
            ref ab<string, int, int> bmp,
            ref string box,
            ref string boy,
            ref string cat,
            ref int cfg,
            ref DateTime cmb,
            ref DateTime csv,
            frmEODReportSender ctx,
            User cur)
        {
            var cut = (s.Any() ? 1 : 0) * 1 + 268;
            a = cut;
            string day = default;
            return day;
        }

        /// <summary>
        /// Returns the color stored in PolishCancelHover.
        /// </summary>
        private static Color getSecondClaims() 
        {
            var update = PolishCancelHover;
            return update; 
        }

        /// <summary>
        /// Same as SerializedStreamHeaderEndgetCheckSumAlgorithmId: it builds a Point from x and y
        /// and returns it boxed.
        /// </summary>
        private static object ColorSEPUnk(int a, int b) 
        {
            Point point = new(a, b);
            return point; 
        }

        /// <summary>
        /// Returns the logged-in user object held in staticClassApplication.loggedUserObj.
        /// </summary>
        private static loggedUser SemaphoreFullExceptionBindDefinitions() 
        {
            var logged = staticClassApplication.loggedUserObj;
            return logged; 
        }

        /// <summary>
        /// Returns o followed by k and resets b to 0. String concatenation treats a null operand as
        /// empty, so o = "Hi " with k = null returns "Hi ". With k = "Ann" it returns "Hi Ann".
        /// </summary>
        private static string OpenDelegateOnlyINVOCATIONFLAGSISDELEGATECTOR(
            ref int a,
            ref int b,
            ref int c,
            ref bool d,
            ref bool e,
            ref object f,
            ref string g,
            ref DefaultInterpolatedStringHandler h,
            ref string i,
            ref string k,
            ref int l,
            string m,
            PcActivitySummary n,
            string o)
        {
            string bor = o + k;
            b = 0;
            return bor;
        }

        /// <summary>
        /// Short-circuit AND of two bool expressions, identical in behaviour to
        /// IPropertyValueCurrentDomain.
        /// </summary>
        private static BinaryExpression SetCOMIUnknownGetObjectParam(Expression a, Expression b) 
        {
            BinaryExpression andExpression = Expression.AndAlso(a, b);
            return andExpression; 
        }

        /// <summary>
        /// Sets the background color of any control. Child controls that have no color of their own
        /// inherit it.
        /// </summary>
        private static void AssemblyCultureAttributesetQuota(Control a, Color b) 
        {
            a.BackColor = b; 
        }

        /// <summary>
        /// Sets the text of a chart axis custom label.
        /// </summary>
        private static void GetInArgStringArray(CustomLabel a, string b) 
        {
            a.Text = b; 
        }

        /// <summary>
        /// When the list i is empty, cy keeps the value the caller passed in, so the step code in a
        /// is the only change made.
        /// </summary>
        private static string CryptoConfigComSourceInterfacesAttribute(
            ref int a,
            ref int b,
            ref int c,
            Exception d,
            ref jc e,
            ref StringBuilder f,
            ref List<object> g,
            ref List<WebsiteViewModel> h,
            ref List<DailyMetric> i,
            ref List<WeeklyMetric> k,
            ref DateTime l,
            ref DateTime m,
            ref int n,
            ref int o,
            ref int p,
            ref DateTime q,
            ref DateTime r,
            ref List<TimeSpan> s,
            ref List<TimeSpan> t,
            ref DateTime u,
            ref List<object> v,
            ref List<WebsiteViewModel> w,
            ref object x,
            ref object y,
            ref int @as,
            ref int at,
            ref int bg,
            ref DateTime bi,
            ref DateTime by,
            ref TimeSpan cb,
            ref TimeSpan ct,
            ref int cu,
            ref int cx,
            ref int cy,
            ref int db,
            ref List<TimeSpan> dd,
            ref List<TimeSpan> @do,
            ref TimeSpan dt,
            ref TimeSpan en,
            ref DateTime ev,
            ref DateTime ex,
            ref int fd,
            ref int? fg,
            ref bool fl,
            ref DailyGoalClosure fn,
            ref bool hi,
            ref int id,
            ref List<aa<object, int>> @if,
            ref List<ab<string, int, int>> @in,
            ref string ip,
            ref string @is,
            ref string ki,
            ref string kv,
            ref string lo,
            ref string lv,
            ref string me,
            ref string mg,
            ref string ok,
            ref StringBuilder on,
            ref StringBuilderAppendInterpolatedStringHandler @or,
            ref string pb,
            ref string pe,
            ref List<WeeklyMetric>.Enumerator pr,
            ref WeeklyMetric rb,
            ref DefaultInterpolatedStringHandler rc,
            ref string re,
            ref string rs,
            ref TimeSpan sb,
            ref string st,
            ref string sw,
            ref DateTime to,
            ref string tp,
            ref string ts,
            ref string vk,
            ref string vm,
            ref List<aa<object, int>>.Enumerator acc,
            ref TopAppClosure @add,
            ref NewRunningApp age,
            ref string agg,
            ref string aid,
            ref string all,
            ref int @and,
            ref List<ab<string, int, int>>.Enumerator app,
            ref ab<string, int, int> bmp,
            ref string box,
            ref string boy,
            ref string cat,
            ref int cfg,
            ref DateTime cmb,
            ref DateTime csv,
            frmEODReportSender ctx,
            User cur)
        {
            // As with the other average, it is only taken when i has rows. The
            // result is truncated toward zero.
            if (i.Any())
            {
                var cut = (int)i.Average(hv.cpn.cvt);
                // The truncated average reaches the caller through the ref cy.
                cy = cut;
            }
            // State code: 279 for a non-empty list, 278 for an empty one.
            var bos = (i.Any() ? 1 : 0) * 1 + 278;
            a = bos;
            string dir = default;
            // Always returns null; callers read cy and a instead.
            return dir;
        }

        /// <summary>
        /// Reads the time slot the enumerator n currently points at into o. It then finds the first
        /// app usage in that slot's TopApps that matches the predicate held in k.cwx, stores it in
        /// q, and writes step code 106 to a when one is found, otherwise 105. n.Current is only
        /// meaningful after MoveNext has returned true, so the caller must advance n before each
        /// call.
        /// </summary>
        private static void getArgumentTypesetIsBackground(
            ref int a,
            ref int b,
            ref int c,
            Exception d,
            ref object e,
            ref TimeSpan f,
            ref ChartArea g,
            ref Title h,
            ref List<j<int, string>>.Enumerator i,
            ref im k,
            ref System.Drawing.Color l,
            ref Series m,
            ref List<TimeSlotData>.Enumerator n,
            ref TimeSlotData o,
            ref Func<AppUsageInSlot, bool> p,
            ref AppUsageInSlot q,
            ref double r,
            ref DataPoint s,
            ref DefaultInterpolatedStringHandler t,
            ref Legend u,
            Chart v,
            ref DateTime w,
            ref DateTime x,
            int y,
            List<TimeSlotData> bor)
        {
            var cur = n.Current;
            o = cur;
            var idx = o.TopApps;
            var bot = k.cwx;
            Func<AppUsageInSlot, bool> boy;
            // The predicate is built once: when k.cwx is still null it is filled from k.cwy and
            // also copied into p, so later calls reuse the cached delegate.
            if (bot == null)
            {
                var bou = k;
                Func<AppUsageInSlot, bool> cw = k.cwy;
                boy = cw;
                p = boy;
                bou.cwx = cw;
                bot = p;
            }

            // FirstOrDefault stops at the first match and returns null when no usage in the slot
            // matches, which is what selects step code 105 below.
            var bpl = idx.FirstOrDefault(bot);
            q = bpl;
            int bpq;
            if (q != null)
                bpq = 1;
            else
            {
                bpq = 0;
            }

            var boz = bpq * 1 + 105;
            a = boz;
        }

        /// <summary>
        /// Returns the form's grpRecipients group box.
        /// </summary>
        private static GroupBox GetFuncIndexOfMemIdPrelink(frmEODReportSender a) 
        {
            var grpRecipients = a.grpRecipients;
            return grpRecipients; 
        }

        /// <summary>
        /// Builds a Size from width and height and returns it boxed as object.
        /// </summary>
        private static object setAssertionVersionResult(int a, int b) 
        {
            Size size = new(a, b);
            return size; 
        }

        /// <summary>
        /// Creates an opaque color with alpha 255 from red, green and blue components. Each
        /// component must lie between 0 and 255, or Color.FromArgb throws ArgumentException.
        /// </summary>
        private static Color EncodeVectorToCollectionAdapter(int a, int b, int c) 
        {
            Color color = Color.FromArgb(a, b, c);
            return color; 
        }

        /// <summary>
        /// Creates a conversion node that casts the result of a to type b. Expression.Convert
        /// throws if no conversion between the two types exists.
        /// </summary>
        private static UnaryExpression RemotingExceptiongetDestination(Expression a, Type b) 
        {
            UnaryExpression convertExpr = Expression.Convert(a, b);
            return convertExpr; 
        }

        /// <summary>
        /// Reads the user's Name property and returns it unchanged.
        /// </summary>
        private static string UnicodeTokensLowest(User a) 
        {
            string name = a.Name;
            return name; 
        }

        /// <summary>
        /// Merges one more usage interval into entry e of g.acc. The duration f is added to the
        /// total, the earlier of h and FirstSeen is kept, and the later of i and LastSeen is kept.
        /// For example, d = (100, 09:00, 09:30), f = 50, h = 08:45 and i = 09:20 give (150, 08:45,
        /// 09:30). b is reset to 0.
        /// </summary>
        private static void FileEntryLdelemU(ref int a, ref int b, ref int c, ref (long Duration, DateTime FirstSeen, DateTime LastSeen) d, int e, long f, ref AppAccumulatorClosure g, DateTime h, DateTime i) 
        {
            g.acc[e] = (d.Duration + f, h < d.FirstSeen ? h : d.FirstSeen, i > d.LastSeen ? i : d.LastSeen);
            b = 0;
        }

        /// <summary>
        /// Field-access node for field b on a, identical in behaviour to
        /// ProvideAppDomainEvidenceThreadTransfer.
        /// </summary>
        private static MemberExpression PerformComUnregisterFunctionAttribute(Expression a, FieldInfo b) 
        {
            MemberExpression member = Expression.Field(a, b);
            return member; 
        }

        /// <summary>
        /// Writes step code 67 to a while the form's _isSending flag is set, otherwise 66, so the
        /// caller can branch when a send is already in progress.
        /// </summary>
        private static void TAIWANResourceFallbackManager(
            ref int a,
            ref int b,
            ref int c,
            ref DateTime d,
            ref DateTime e,
            ref List<(DateTime, DateTime)> f,
            ref int g,
            ref object h,
            ref string i,
            ref string k,
            ref (DateTime, DateTime) l,
            ref string m,
            ref string n,
            ref List<(DateTime, DateTime)> o,
            ref TimeSpan p,
            ref bool q,
            ref string r,
            ref string s,
            ref int t,
            ref DateTime u,
            ref string v,
            frmEODReportSender w)
        {
            var cmp = (w._isSending ? 1 : 0) * 1 + 66;
            a = cmp;
        }

        /// <summary>
        /// Returns the form's groupBox1 control.
        /// </summary>
        private static GroupBox GetImplTypeFlagsGetAt(frmEODReportSender a) 
        {
            var groupBox1 = a.groupBox1;
            return groupBox1; 
        }

        /// <summary>
        /// Sets the control's Name, the key Controls.Find and the designer use to look it up.
        /// </summary>
        private static void EVENTACTIVITYCTRLCREATESETIDGetCheckSum(Control a, string b) 
        {
            a.Name = b; 
        }

        /// <summary>
        /// Sets the smallest size the control may shrink to. A zero width or height means that
        /// dimension has no minimum.
        /// </summary>
        private static void setMaxDegreeOfParallelismCreatePermissionSet(Control a, Size b) 
        {
            a.MinimumSize = b; 
        }

        /// <summary>
        /// Returns the form's chkSendToKid check box so its checked state can be read.
        /// </summary>
        private static CheckBox ModeHalfwidthKatakanaSetHashAlgorithm(frmEODReportSender a) 
        {
            var chkSendToKid = a.chkSendToKid;
            return chkSendToKid; 
        }

        /// <summary>
        /// Creates a lambda parameter of type a. The name b only appears in the expression's text
        /// form and does not affect how it binds or runs.
        /// </summary>
        private static ParameterExpression opGreaterThanOrEqualGetClassID(Type a, string b) 
        {
            ParameterExpression parameter = Expression.Parameter(a, b);
            return parameter; 
        }

        /// <summary>
        /// Copies the string i into k. It then writes step code 46 to a when the interval list o
        /// has at least one entry, otherwise 45.
        /// </summary>
        private static void getIsThreadOwnerTrackingEnabledIsPrimitive(
            ref int a,
            ref int b,
            ref int c,
            ref DateTime d,
            ref DateTime e,
            ref List<(DateTime, DateTime)> f,
            ref int g,
            ref object h,
            ref string i,
            ref string k,
            ref (DateTime, DateTime) l,
            ref string m,
            ref string n,
            ref List<(DateTime, DateTime)> o,
            ref TimeSpan p,
            ref bool q,
            ref string r,
            ref string s,
            ref int t,
            ref DateTime u,
            ref string v,
            frmEODReportSender w)
        {
            var sel = i;
            k = sel;
            var cmm = (o.Count > 0 ? 1 : 0) * 1 + 45;
            a = cmm;
        }

        /// <summary>
        /// Reads the Id of a running-app record and returns it unchanged.
        /// </summary>
        private static int GetConnectionInterfaceTokenSource(NewRunningApp a) 
        {
            int id = a.Id;
            return id; 
        }

        private static hv ServerContextTerminatorSinkKeyNotFoundException() 
        {
            var _ = hv.cpn;
            return _; 
        }

        /// <summary>
        /// Like getBaseDirectoryOem, but also applies a style such as bold or italic. The caller
        /// owns the new font and its disposal.
        /// </summary>
        private static Font GetFieldNameThreadStartException(string a, float b, FontStyle c) 
        {
            Font font = new(a, b, c);
            return font; 
        }
    }
}
