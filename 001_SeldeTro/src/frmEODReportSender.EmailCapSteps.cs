/*
 * A set of small static helpers for the end-of-day report form, most of which forward one call to
 * a framework or form member: control properties, LINQ queries, reflection lookups, Monitor
 * locking and chart objects. Several larger step methods take long lists of ref locals, do one
 * piece of work, and write a number into one or more of those ref parameters. They return a
 * default value, so callers read the outcome through the ref parameters and the form instance
 * instead. SerializableValueClassesgetHeaders fills the static DQWorkStealingQueue array with raw
 * pointers to other helpers, so it must run before anything reads that array.
 */
using System;
using System.Net.Mail;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Management;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.IO.Compression;
using System.Windows.Forms.DataVisualization.Charting;
using NLog;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using SautinSoft;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Returns the first update the query yields, or null when it yields none; the query runs
        /// at this call.
        /// </summary>
        private static DailyTaskUpdate RelaxedSignatureGetDecimal(IQueryable<DailyTaskUpdate> a) => a.FirstOrDefault();

        /// <summary>
        /// Sets b to 0 and returns p unchanged; every other argument passes through untouched, so
        /// the caller's locals keep their values across the call.
        /// </summary>
        private static string MRMDictionaryTasks(ref int a, ref int b, ref int c, Exception d, ref List<Insight> e, ref string f, ref string g, ref string h, ref object i, ref string k, ref DefaultInterpolatedStringHandler l, ref string m, ref int n, ref Exception o, string p, User q, ref DateTime r)
        {
            string s = p;
            b = 0;
            return s;
        }

        /// <summary>
        /// Returns the chart's live series collection, so series added through it show up on the
        /// chart itself.
        /// </summary>
        private static SeriesCollection getILOffsetStandardDate(Chart a) => a.Series;

        /// <summary>
        /// Boxes a new Padding whose left, top, right and bottom come from a, b, c and d in that
        /// order; callers must unbox it as Padding.
        /// </summary>
        private static object StringFormatMaskInternalRM(int a, int b, int c, int d) => new Padding(a, b, c, d);

        /// <summary>
        /// Builds an equality node over two expression trees; Expression.Equal throws when the
        /// operand types have no equality operator between them.
        /// </summary>
        private static System.Linq.Expressions.BinaryExpression PaddingHelpersTryGetSwitch(System.Linq.Expressions.Expression a, System.Linq.Expressions.Expression b) => System.Linq.Expressions.Expression.Equal(a, b);

        /// <summary>
        /// Sums a per-metric integer over i into cu, then sets a to 275 when i has entries and to
        /// 274 when it is empty, and returns null.
        /// </summary>
        private static string InverseQTypeUnloadedException(ref int a, ref int b, ref int c, Exception d, ref jc e, ref StringBuilder f, ref List<object> g, ref List<WebsiteViewModel> h, ref List<DailyMetric> i, ref List<WeeklyMetric> k, ref DateTime l, ref DateTime m, ref int n, ref int o, ref int p, ref DateTime q, ref DateTime r, ref List<TimeSpan> s, ref List<TimeSpan> t, ref DateTime u, ref List<object> v, ref List<WebsiteViewModel> w, ref object x, ref object y, ref int @as, ref int at, ref int bg, ref DateTime bi, ref DateTime by, ref TimeSpan cb, ref TimeSpan ct, ref int cu, ref int cx, ref int cy, ref int db, ref List<TimeSpan> dd, ref List<TimeSpan> @do, ref TimeSpan dt, ref TimeSpan en, ref DateTime ev, ref DateTime ex, ref int fd, ref int? fg, ref bool fl, ref DailyGoalClosure fn, ref bool hi, ref int id, ref List<aa<object, int>> @if, ref List<ab<string, int, int>> @in, ref string ip, ref string @is, ref string ki, ref string kv, ref string lo, ref string lv, ref string me, ref string mg, ref string ok, ref StringBuilder on, ref StringBuilderAppendInterpolatedStringHandler @or, ref string pb, ref string pe, ref List<WeeklyMetric>.Enumerator pr, ref WeeklyMetric rb, ref DefaultInterpolatedStringHandler rc, ref string re, ref string rs, ref TimeSpan sb, ref string st, ref string sw, ref DateTime to, ref string tp, ref string ts, ref string vk, ref string vm, ref List<aa<object, int>>.Enumerator acc, ref TopAppClosure @add, ref NewRunningApp age, ref string agg, ref string aid, ref string all, ref int and, ref List<ab<string, int, int>>.Enumerator app, ref ab<string, int, int> bmp, ref string box, ref string boy, ref string cat, ref int cfg, ref DateTime cmb, ref DateTime csv, frmEODReportSender? ctx, User? cur)
        {
            // The ??= pattern creates the projection delegate once and caches it in hv.crw, so
            // later calls reuse it; an empty list sums to 0.
            int cut = i.Sum(hv.crw ?? (hv.crw = new Func<DailyMetric, int>(hv.cpn.ctt)));
            cu = cut;
            // Worked example: with three metrics Any() is true, so 1 * 1 + 274 gives 275; with
            // none it gives 0 + 274 = 274.
            int day = (i.Any() ? 1 : 0) * 1 + 274;
            a = day;
            var dir = default(string);
            return dir;
        }

        /// <summary>
        /// Reads the form's daily email cap field directly, with no fallback.
        /// </summary>
        private static int getConditionStringStateManagerRunningState(frmEODReportSender a) => a._maxEmailsPerDay;

        private static void getCookieGetAllVarCustData(Control a, Size b) => a.MaximumSize = b;

        /// <summary>
        /// Releases a lock taken with DISPPARAMSBaseStream; calling it on an object this thread
        /// does not hold throws SynchronizationLockException.
        /// </summary>
        private static void setWrapNonExceptionThrowsLUNARETOROKUYOU(object a) => Monitor.Exit(a);

        private static System.Windows.Forms.DataVisualization.Charting.Legend EnumObjectParamThrowExceptionForHR(string a) => new System.Windows.Forms.DataVisualization.Charting.Legend(a);

        /// <summary>
        /// Writes 157 to a and returns null, leaving every other ref parameter as the caller passed
        /// it.
        /// </summary>
        private static List<object> KerbTicketLogonSearchOption(ref int a, ref int b, ref int c, Exception d, ref AppAccumulatorClosure e, ref List<AppUserCurrentUsageDayWise>.Enumerator f, ref AppUserCurrentUsageDayWise g, ref DateTime h, ref List<OrgUsageRow> i, ref List<NewRunningApp> k, ref ProcessNames l, ref int m, ref int n, ref int o, ref int p, ref Dictionary<string, int> q, ref int r, ref string s, ref List<OrgUsageRow>.Enumerator t, ref OrgUsageRow u, ref DateTime v, ref DateTime w, ref IEnumerator<Newtonsoft.Json.Linq.JToken> x, ref Newtonsoft.Json.Linq.JToken y, ref object @as, ref string at, ref long? bg, ref long bi, ref int by, ref DateTime cb, ref List<object> ct, ref Dictionary<int, (long bytes, DateTime firstSeen, DateTime lastSeen)>.Enumerator cu, ref KeyValuePair<int, (long bytes, DateTime firstSeen, DateTime lastSeen)> cx, int cy, ref DateTime db, frmEODReportSender dd)
        {
            a = 157;
            List<object>? @do = default;
            return @do;
        }

        /// <summary>
        /// Sets the right end of the custom label's axis span.
        /// </summary>
        private static void setTwoDigitYearMaxInternalOptionsMask(CustomLabel a, double b) => a.ToPosition = b;

        /// <summary>
        /// Returns the delegate already stored in hv.cpv without creating one; it maps each group
        /// of day-wise usage keyed by int to a z of two ints and two dates.
        /// </summary>
        private static Func<IGrouping<int, AppUserCurrentUsageDayWise>, z<int, int, DateTime, DateTime>> FeatureSerializedStore() => hv.cpv;

        private static FieldInfo RegisteredHandlersCurrentUser(RuntimeFieldHandle a) => FieldInfo.GetFieldFromHandle(a);

        private static bool TraceGuidQueryListGetHostEvidence(RadioButton a) => a.Checked;

        /// <summary>
        /// Lets callers skip work on a control that has already been disposed, since touching one
        /// throws ObjectDisposedException.
        /// </summary>
        private static bool GetPInvokeMapEventHandlerType(Control a) => a.IsDisposed;

        private static int getAsDispatchCaptureOffset(List<OrgUsageRow> a) => a.Count;

        private static void getPermissionSetIsGenericTypeDefinition(Control a, string b) => a.Text = b;

        private static GroupBox CausalitySynchronousWorkBranch(frmEODReportSender a) => a.grpRecipients;

        /// <summary>
        /// Sets b to 4 and c to 154 and returns null; a is not written, so the caller's value in it
        /// stays as it was.
        /// </summary>
        private static List<object> LowLatencyDaylightDelta(ref int a, ref int b, ref int c, Exception d, ref AppAccumulatorClosure e, ref List<AppUserCurrentUsageDayWise>.Enumerator f, ref AppUserCurrentUsageDayWise g, ref DateTime h, ref List<OrgUsageRow> i, ref List<NewRunningApp> k, ref ProcessNames l, ref int m, ref int n, ref int o, ref int p, ref Dictionary<string, int> q, ref int r, ref string s, ref List<OrgUsageRow>.Enumerator t, ref OrgUsageRow u, ref DateTime v, ref DateTime w, ref IEnumerator<Newtonsoft.Json.Linq.JToken> x, ref Newtonsoft.Json.Linq.JToken y, ref object @as, ref string at, ref long? bg, ref long bi, ref int by, ref DateTime cb, ref List<object> ct, ref Dictionary<int, (long bytes, DateTime firstSeen, DateTime lastSeen)>.Enumerator cu, ref KeyValuePair<int, (long bytes, DateTime firstSeen, DateTime lastSeen)> cx, int cy, ref DateTime db, frmEODReportSender dd)
        {
            b = 4;
            c = 154;
            List<object>? @do = default;
            return @do;
        }

        /// <summary>
        /// Plain concatenation; C# treats a null operand as an empty string here.
        /// </summary>
        private static string SoapQNametpQuantum(string a, string b) => a + b;

        private static object JBinaryParser(int a, int b, int c, int d) => new Padding(a, b, c, d);

        private static List<object> EndfilterTryRemove(ref int a, ref int b, ref int c, Exception d, ref AppAccumulatorClosure e, ref List<AppUserCurrentUsageDayWise>.Enumerator f, ref AppUserCurrentUsageDayWise g, ref DateTime h, ref List<OrgUsageRow> i, ref List<NewRunningApp> k, ref ProcessNames l, ref int m, ref int n, ref int o, ref int p, ref Dictionary<string, int> q, ref int r, ref string s, ref List<OrgUsageRow>.Enumerator t, ref OrgUsageRow u, ref DateTime v, ref DateTime w, ref IEnumerator<Newtonsoft.Json.Linq.JToken> x, ref Newtonsoft.Json.Linq.JToken y, ref object @as, ref string at, ref long? bg, ref long bi, ref int by, ref DateTime cb, ref List<object> ct, ref Dictionary<int, (long bytes, DateTime firstSeen, DateTime lastSeen)>.Enumerator cu, ref KeyValuePair<int, (long bytes, DateTime firstSeen, DateTime lastSeen)> cx, int cy, ref DateTime db, frmEODReportSender dd)
        {
            // Advances the index r by one, then picks the next value for a from whether r is still
            // inside k.
            int @do = r + 1;
            r = @do;
            // Worked example: k has 3 entries and r was 1, so r becomes 2, 2 < 3 and a = -5 + 132
            // = 127; if r was 2 it becomes 3, the test fails and a = 132.
            int dt = (r < k.Count ? 1 : 0) * -5 + 132;
            a = dt;
            List<object>? en = default;
            return en;
        }

        /// <summary>
        /// Builds a one-character string, storing the backing char array in d so the caller holds
        /// that same array; b is set to 0.
        /// </summary>
        private static string getCopyrightsetWrite(ref int a, ref int b, ref int c, ref object d, ref DefaultInterpolatedStringHandler e, ref TimeSpan? f, ref DateTime? g)
        {
            char[] i = new char[1];
            object h = i;
            d = h;
            ((char[])d)[0] = unchecked((char)(159u ^ 8331u));
            string k = new string(i);
            b = 0;
            return k;
        }

        /// <summary>
        /// Reloads the form's list of sent dates.
        /// </summary>
        private static void CreateConstructionReturnMessageLocalPath(frmEODReportSender a) => a.LoadSentDates();

        /// <summary>
        /// Pulls the company name from ReportBranding for use in report text.
        /// </summary>
        private static string SetCompatibilitySwitchesGCCollectionMode() => ReportBranding.CompanyName;

        /// <summary>
        /// Gives the month as 1 through 12; the ref avoids copying the caller's DateTime.
        /// </summary>
        private static int getIsSecuritySafeCriticalIListWrapperEnumWrapper(ref DateTime a) => a.Month;

        /// <summary>
        /// Returns a reference to the date field of a, so writes through it change that object; a
        /// must be a jg or the cast throws InvalidCastException, and b, c and d are ignored.
        /// </summary>
        private static ref DateTime InTypeChainFlagEventWaitHandleAccessRule(object a, IntPtr b, object[] c, sbyte[] d)
        {
            return ref ((jg)a).date;
        }

        private static Label PSinkStack(frmEODReportSender a) => a.lblParentEmail;

        private static GroupBox wFuncFlagssetInherited(frmEODReportSender a) => a.grpEmailSettings;

        private static void AddValueGetTypeInfoOfGuid(Control a, string b) => a.Text = b;

        private static void ISectionWithStringKeyDllImportSearchPath(DataPointCustomProperties a, string b) => a.AxisLabel = b;

        private static void SpecialConstraintMaskIsEnumDefined(Control a, System.Drawing.Size b) => a.Size = b;

        private static object ReflectionContextVarpush(int a, int b) => new System.Drawing.Point(a, b);

        /// <summary>
        /// Invokes the method on b, with null for static methods, using c as arguments; exceptions
        /// from inside arrive wrapped in TargetInvocationException.
        /// </summary>
        private static object getActualValueGray(System.Reflection.MethodBase a, object b, object[] c) => a.Invoke(b, c);

        private static void RuntimeEventInfoAPPXFLAGS() => RightsNameIdentifier();

        /// <summary>
        /// The user's own email cap is nullable, so callers must choose a value for when it is
        /// unset.
        /// </summary>
        private static int? addEventWrittengetIetfLanguageTag(loggedUser a) => a.MaxEmailsPerDay;

        private static void CanTransformMultipleBlocksMetadataSectionMvidValue(Control a, Point b) => a.Location = b;

        private static string ITupleFromDefaultContext(ref int a, ref int b, ref int c, Exception d, ref iz e, ref StringBuilder f, ref List<object> g, ref List<WebsiteViewModel> h, ref List<DailyMetric> i, ref DateTime k, ref List<object> l, ref List<WebsiteViewModel> m, ref object n, ref object o, ref int p, ref int q, ref int r, ref DateTime s, ref DateTime t, ref int u, ref int v, ref int w, ref int x, ref List<TimeSpan> y, ref List<TimeSpan> @as, ref TimeSpan at, ref TimeSpan bg, ref DateTime bi, ref DateTime by, ref int cb, ref int? ct, ref bool cu, ref ja cx, ref bool cy, ref int db, ref List<aa<object, int>> dd, ref List<ab<string, int, int>> @do, ref string dt, ref string en, ref string ev, ref string ex, ref string fd, ref string fg, ref string fl, ref string fn, ref string hi, ref StringBuilder id, ref StringBuilderAppendInterpolatedStringHandler @if, ref string @in, ref string ip, ref List<DailyMetric>.Enumerator @is, ref DailyMetric ki, ref DateTime kv, ref string lo, ref string lv, ref string me, ref string mg, ref string ok, ref string on, ref string @or, ref List<aa<object, int>>.Enumerator pb, ref jb pe, ref NewRunningApp pr, ref string rb, ref string rc, ref string re, ref int rs, ref List<ab<string, int, int>>.Enumerator sb, ref ab<string, int, int> st, ref string sw, ref string to, ref string tp, ref int ts, ref DateTime vk, frmEODReportSender vm, User acc, ref DateTime @add)
        {
            int age = 0;
            x = age;
            // Where and Select only run when ToList materializes them, and the delegates are
            // created once, then reused from hv fields.
            List<TimeSpan> agg = i.Where(hv.cqy ?? (hv.cqy = new Func<DailyMetric, bool>(hv.cpn.cuj))).Select(hv.cqz ?? (hv.cqz = new Func<DailyMetric, TimeSpan>(hv.cpn.ctz))).ToList<TimeSpan>();
            y = agg;
            List<TimeSpan> aid = i.Where(hv.cra ?? (hv.cra = new Func<DailyMetric, bool>(hv.cpn.cty))).Select(hv.crb ?? (hv.crb = new Func<DailyMetric, TimeSpan>(hv.cpn.cui))).ToList<TimeSpan>();
            @as = aid;
            // Worked example: if the first filter kept any metrics, a = 1 * 1 + 179 = 180;
            // otherwise a = 179.
            int all = (y.Any() ? 1 : 0) * 1 + 179;
            a = all;
            string and = default;
            return and;
        }

        /// <summary>
        /// Adding a control to the collection makes the collection's owner its parent.
        /// </summary>
        private static void pUintrandom(Control.ControlCollection a, Control b) => a.Add(b);

        private static void GetFuncIndexOfMemIdgetIsOut(IDisposable a) => a.Dispose();

        private static void IsPrivatesetKeySize(Control a, DockStyle b) => a.Dock = b;

        /// <summary>
        /// Subscribing the same handler twice makes it run twice when the form loads.
        /// </summary>
        private static void CreateDigestVisibleToAllHosts(Form a, EventHandler b) => a.Load += b;

        private static Color getKeyContainerNameLogSwitch() => PolishTextSecondary;

        private static void WinNativeAreAuditRulesProtected(RadioButton a, bool b) => a.Checked = b;

        private static GroupBox IAsyncStateMachineCorElementType(frmEODReportSender a) => a.grpDeliveryMode;

        /// <summary>
        /// Asks the form for remote usage rows for cy and db and stores them in i, then sets a from
        /// whether the result is null.
        /// </summary>
        private static List<object> getInformationalVersionStrongNameIdentityPermission(ref int a, ref int b, ref int c, Exception d, ref AppAccumulatorClosure e, ref List<AppUserCurrentUsageDayWise>.Enumerator f, ref AppUserCurrentUsageDayWise g, ref DateTime h, ref List<OrgUsageRow> i, ref List<NewRunningApp> k, ref ProcessNames l, ref int m, ref int n, ref int o, ref int p, ref Dictionary<string, int> q, ref int r, ref string s, ref List<OrgUsageRow>.Enumerator t, ref OrgUsageRow u, ref DateTime v, ref DateTime w, ref IEnumerator<Newtonsoft.Json.Linq.JToken> x, ref Newtonsoft.Json.Linq.JToken y, ref object @as, ref string at, ref long? bg, ref long bi, ref int by, ref DateTime cb, ref List<object> ct, ref Dictionary<int, (long bytes, DateTime firstSeen, DateTime lastSeen)>.Enumerator cu, ref KeyValuePair<int, (long bytes, DateTime firstSeen, DateTime lastSeen)> cx, int cy, ref DateTime db, frmEODReportSender dd)
        {
            List<OrgUsageRow>? @do = dd.RemoteRowsFor(cy, db);
            i = @do;
            int ev;
            if (i != null) ev = 0; else
            {
                ev = 1;
            }
            // Worked example: with rows, ev is 0 and a = 0 * 28 + 126 = 126; with null, ev is 1
            // and a = 154.
            int dt = ev * 28 + 126;
            a = dt;
            List<object>? en = default;
            return en;
        }

        private static void DecoderExceptionFallbackBufferDeclaredOnly() => IFormatProviderRemoting();

        /// <summary>
        /// The dictionary enumerator is a struct, so taking it by ref disposes the caller's own
        /// variable rather than a copy.
        /// </summary>
        private static void setPermissionStateInlineValue(ref Dictionary<string, int>.Enumerator a) => a.Dispose();

        private static System.Reflection.MethodBase ModeCDBurning(System.RuntimeMethodHandle a) => System.Reflection.MethodBase.GetMethodFromHandle(a);

        private static int setEncoderFallbacksetNumberGroupSizes(ref DateTime a) => a.Year;

        /// <summary>
        /// Returns a struct enumerator by value; copies advance independently, so callers should
        /// keep it in one variable.
        /// </summary>
        private static List<OrgUsageRow>.Enumerator getHeaderNameCMSTIMEUNITTYPEDAYS(List<OrgUsageRow> a) => a.GetEnumerator();

        private static System.Globalization.Calendar WellKnownClientTypeEntryAttribs(System.Globalization.CultureInfo a) => a.Calendar;

        /// <summary>
        /// Creates a new frmSendingReports that has not been shown yet.
        /// </summary>
        private static frmSendingReports AddDeclarativeSecurityGetEventItfType() => new frmSendingReports();

        private static FieldInfo ForegroundBluePEFileEvidenceFactory(RuntimeFieldHandle a) => FieldInfo.GetFieldFromHandle(a);

        private static void AvailableWaitHandleFirstDay() => CommonDocumentsStringFreezingAttribute();

        private static string SizeParamIndexDependentOSData(string a, object[] b) => L.GetValue(a, b);

        /// <summary>
        /// Writes 122 to a and returns null, touching nothing else.
        /// </summary>
        private static List<object> IContributeClientContextSinkgetInheritedObjectType(ref int a, ref int b, ref int c, Exception d, ref AppAccumulatorClosure e, ref List<AppUserCurrentUsageDayWise>.Enumerator f, ref AppUserCurrentUsageDayWise g, ref DateTime h, ref List<OrgUsageRow> i, ref List<NewRunningApp> k, ref ProcessNames l, ref int m, ref int n, ref int o, ref int p, ref Dictionary<string, int> q, ref int r, ref string s, ref List<OrgUsageRow>.Enumerator t, ref OrgUsageRow u, ref DateTime v, ref DateTime w, ref IEnumerator<Newtonsoft.Json.Linq.JToken> x, ref Newtonsoft.Json.Linq.JToken y, ref object @as, ref string at, ref long? bg, ref long bi, ref int by, ref DateTime cb, ref List<object> ct, ref Dictionary<int, (long bytes, DateTime firstSeen, DateTime lastSeen)>.Enumerator cu, ref KeyValuePair<int, (long bytes, DateTime firstSeen, DateTime lastSeen)> cx, int cy, ref DateTime db, frmEODReportSender dd)
        {
            a = 122;
            List<object>? @do = default;
            return @do;
        }

        /// <summary>
        /// Takes the lock with a lockTaken flag: b turns true only once the lock is held, so a
        /// finally block can release it only when taken, and b must be false on entry or
        /// Monitor.Enter throws ArgumentException.
        /// </summary>
        private static void DISPPARAMSBaseStream(object a, ref bool b) => Monitor.Enter(a, ref b);

        /// <summary>
        /// Runs the predicate against the query and returns the first match, or null when none
        /// matches.
        /// </summary>
        private static EmailSendRecord AsBstrHashAlgorithmName(IQueryable<EmailSendRecord> a, System.Linq.Expressions.Expression<Func<EmailSendRecord, bool>> b) => a.FirstOrDefault(b);

        private static void IdOpsgetDigitSubstitution(Control a, System.Drawing.Size b) => a.Size = b;

        /// <summary>
        /// Resets w to 0, then sets a to 178 when i has entries and to 177 when it is empty; it
        /// returns null.
        /// </summary>
        private static string MatchAllVersionsGetRuntimeField(ref int a, ref int b, ref int c, Exception d, ref iz e, ref StringBuilder f, ref List<object> g, ref List<WebsiteViewModel> h, ref List<DailyMetric> i, ref DateTime k, ref List<object> l, ref List<WebsiteViewModel> m, ref object n, ref object o, ref int p, ref int q, ref int r, ref DateTime s, ref DateTime t, ref int u, ref int v, ref int w, ref int x, ref List<TimeSpan> y, ref List<TimeSpan> @as, ref TimeSpan at, ref TimeSpan bg, ref DateTime bi, ref DateTime by, ref int cb, ref int? ct, ref bool cu, ref ja cx, ref bool cy, ref int db, ref List<aa<object, int>> dd, ref List<ab<string, int, int>> @do, ref string dt, ref string en, ref string ev, ref string ex, ref string fd, ref string fg, ref string fl, ref string fn, ref string hi, ref StringBuilder id, ref StringBuilderAppendInterpolatedStringHandler @if, ref string @in, ref string ip, ref List<DailyMetric>.Enumerator @is, ref DailyMetric ki, ref DateTime kv, ref string lo, ref string lv, ref string me, ref string mg, ref string ok, ref string on, ref string @or, ref List<aa<object, int>>.Enumerator pb, ref jb pe, ref NewRunningApp pr, ref string rb, ref string rc, ref string re, ref int rs, ref List<ab<string, int, int>>.Enumerator sb, ref ab<string, int, int> st, ref string sw, ref string to, ref string tp, ref int ts, ref DateTime vk, frmEODReportSender vm, User acc, ref DateTime @add)
        {
            int age = 0;
            w = age;
            int agg = (i.Any() ? 1 : 0) * 1 + 177;
            a = agg;
            string aid = default;
            return aid;
        }

        /// <summary>
        /// Runs the form's own state validation, so control values must already be set before
        /// calling it.
        /// </summary>
        private static void getTickCountIReadOnlyList(frmEODReportSender a) => a.ValidateFormState();

        /// <summary>
        /// Fills a nine-slot array with raw addresses of static helpers; each slot's signature is
        /// fixed by its cast, so code that calls slot n must cast back to exactly that signature.
        /// </summary>
        private unsafe static void SerializableValueClassesgetHeaders()
        {
            IntPtr[] a = new IntPtr[9];
            a[0] = (IntPtr)(delegate*<Control, Control.ControlCollection>)(&RemotingConfigInfosetMonthGenitiveNames);
            a[1] = (IntPtr)(delegate*<System.Windows.Forms.Layout.ArrangedElementCollection, IEnumerator>)(&SearchForChildByTagAccessible);
            a[2] = (IntPtr)(delegate*<IEnumerator, object>)(&AlgorithmIDFImmediateBind);
            a[3] = (IntPtr)(delegate*<Control, bool>)(&ISTOREENUMFILESFLAGINCLUDEMISSINGFILESSafeHandle);
            a[4] = (IntPtr)(delegate*<Control, int>)(&ParamTypesDecryptValue);
            a[5] = (IntPtr)(delegate*<IEnumerator, bool>)(&JsonDynamicPartitionerForIEnumerable);
            a[6] = (IntPtr)(delegate*<IDisposable, void>)(&ContainsKeyRuleSet);
            a[7] = (IntPtr)(delegate*<int, int, object>)(&FreezeIPrincipal);
            a[8] = (IntPtr)(delegate*<ScrollableControl, System.Drawing.Size, void>)(&getCurrentStateCdfIdentity);
            // Assignment replaces any array stored earlier, so readers must not hold on to an
            // older copy across calls to this method.
            DQWorkStealingQueue = a;
        }

        private static void getUseUserOverrideRijndaelManaged(ButtonBase a, FlatStyle b) => a.FlatStyle = b;

        private static void forkJoinContextIDAbs(FlatButtonAppearance a, int b) => a.BorderSize = b;

        private static System.Reflection.MethodBase DangerousGetHandlegetPreviousApplicationIdentity(System.RuntimeMethodHandle a) => System.Reflection.MethodBase.GetMethodFromHandle(a);

        /// <summary>
        /// Marks the record's sent flag; persisting it is left to the caller.
        /// </summary>
        private static void GetAssemblyIdentitygetGroups(EmailSendRecord a, bool b) => a.IsSent = b;

        private static void RfcDeriveBytesgetMonitoringSurvivedProcessMemorySize(frmEODReportSender a) => a.UpdateSelectionInfo();

        /// <summary>
        /// Hands out the shared NLog logger kept on staticClassApplication.
        /// </summary>
        private static NLog.Logger SkipVerificationgetIsUnicodeClass() => staticClassApplication.logger;

        private static void ITypeLibImporterNotifySinkBoolean() => GetFramegetOriginalIssuer();

        private static void CustomErrorsEnabledOpenDelegateOnly(frmEODReportSender a) => a.LocalizeUi();

        /// <summary>
        /// Strict comparison on ticks: equal dates give false, and DateTime.Kind is ignored.
        /// </summary>
        private static bool NoStringInterningGacIdentityPermission(DateTime a, DateTime b) => a < b;


        private static Type NumAmpmgetOriginalIssuer(System.RuntimeTypeHandle a) => Type.GetTypeFromHandle(a);

        private static void IKeyValuePairEnumeratorGetMemberRefProps(Control a, string b) => a.Text = b;

        /// <summary>
        /// Returns false once past the last item, after which Current must not be read.
        /// </summary>
        private static bool JsonDynamicPartitionerForIEnumerable(IEnumerator a) => a.MoveNext();

        /// <summary>
        /// Builds a field-access node; a must be null for a static field and non-null for an
        /// instance one.
        /// </summary>
        private static System.Linq.Expressions.MemberExpression getFieldTypesMarshalDirectiveException(System.Linq.Expressions.Expression a, FieldInfo b) => System.Linq.Expressions.Expression.Field(a, b);

        private static string GetTypeInfoInstanceFormatBadDateTimeCalendar(string a, string b) => a + b;

        /// <summary>
        /// Starts the state machine b on the current thread, running it until its first await that
        /// does not complete at once; b is passed by ref so the builder works on the caller's copy.
        /// </summary>
        private static void SuppressUnmanagedCodeSecurityAttributeShaForNonSecretPurposes(ref System.Runtime.CompilerServices.AsyncTaskMethodBuilder<string> a, ref jr b) => a.Start<jr>(ref b);

        private static GroupBox getEnumNameAsyncDispatchMessage(frmEODReportSender a) => a.groupBox3;

        /// <summary>
        /// Sets the text drawn on the data point itself, apart from its axis label.
        /// </summary>
        private static void getIsPrivateCMSFILEHASHALGORITHM(DataPointCustomProperties a, string b) => a.Label = b;
    }
}
