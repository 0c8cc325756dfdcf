/*
 * Holds the static step methods and one-line helpers for the form that builds end-of-day report
 * e-mails with HTML and PDF activity statistics. Each step method gets the whole working state as
 * ref parameters and changes only a few of them. It then writes the number of the next step into
 * its first parameter a and returns null. The one-line helpers each wrap a single framework call,
 * such as a control property, a chart collection, a font, a LINQ call or a lookup.
 * GetCachedSoapAttributeKeyHandle fills a shared table of function pointers to some of these
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using SeldeTro.UtilityFolder;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Reads the executable name from the running-app record pr, HTML-encodes it into rb and
        /// picks the next step. When the name is null, nothing is encoded and rb keeps whatever
        /// value it already held.
        /// </summary>
        private static string CodeAccessPermissionGetInternalAppId(ref int a, ref int b, ref int c, Exception d, ref iz e, ref StringBuilder f, ref List<object> g, ref List<WebsiteViewModel> h, ref List<DailyMetric> i, ref DateTime k, ref List<object> l, ref List<WebsiteViewModel> m, ref object n, ref object o, ref int p, ref int q, ref int r, ref DateTime s, ref DateTime t, ref int u, ref int v, ref int w, ref int x, ref List<TimeSpan> y, ref List<TimeSpan> @as, ref TimeSpan at, ref TimeSpan bg, ref DateTime bi, ref DateTime by, ref int cb, ref int? ct, ref bool cu, ref ja cx, ref bool cy, ref int db, ref List<aa<object, int>> dd, ref List<ab<string, int, int>> @do, ref string dt, ref string en, ref string ev, ref string ex, ref string fd, ref string fg, ref string fl, ref string fn, ref string hi, ref StringBuilder id, ref StringBuilderAppendInterpolatedStringHandler @if, ref string @in, ref string ip, ref List<DailyMetric>.Enumerator @is, ref DailyMetric ki, ref DateTime kv, ref string lo, ref string lv, ref string me, ref string mg, ref string ok, ref string on, ref string @or, ref List<aa<object, int>>.Enumerator pb, ref jb pe, ref NewRunningApp pr, ref string rb, ref string rc, ref string re, ref int rs, ref List<ab<string, int, int>>.Enumerator sb, ref ab<string, int, int> st, ref string sw, ref string to, ref string tp, ref int ts, ref DateTime vk, frmEODReportSender vm, User acc, ref DateTime add)
        {
            var exe = pr.exename;
            if (exe == null)
            {
                // This path is reached only when exename is null. The step becomes 223 when pr is
                // set and 222 when it is null.
                a = (pr == null ? 0 : 1) + 222;
                return null;
            }

            // The name is HTML-encoded because it goes into the HTML body of the e-mail. A name
            // such as "a<b.exe" becomes "a&lt;b.exe" and cannot break the markup.
            var exName = System.Net.WebUtility.HtmlEncode(exe);

            // Written through the ref parameter, so the caller's state holds the encoded name
            // after this step returns.
            rb = exName;

            // Branches on the static value jn.dax: 225 when it is set, 224 when it is null.
            a = (jn.dax == null ? 0 : 1) + 224;

            return null;
        }

        /// <summary>
        /// Appends b to list a. The list must already exist, because a null list throws
        /// NullReferenceException.
        /// </summary>
        private static void ClaimsIdentityValue(List<WebsiteViewModel> a, WebsiteViewModel b) => a.Add(b);


        /// <summary>
        /// A pure branch: step 198 when cy is true, 197 when it is false. No other state changes.
        /// </summary>
        private static string StreamWriterBufferedDataLostStartingMigrated(ref int a, ref int b, ref int c, Exception d, ref iz e, ref StringBuilder f, ref List<object> g, ref List<WebsiteViewModel> h, ref List<DailyMetric> i, ref DateTime k, ref List<object> l, ref List<WebsiteViewModel> m, ref object n, ref object o, ref int p, ref int q, ref int r, ref DateTime s, ref DateTime t, ref int u, ref int v, ref int w, ref int x, ref List<TimeSpan> y, ref List<TimeSpan> @as, ref TimeSpan at, ref TimeSpan bg, ref DateTime bi, ref DateTime by, ref int cb, ref int? ct, ref bool cu, ref ja cx, ref bool cy, ref int db, ref List<aa<object, int>> dd, ref List<ab<string, int, int>> @do, ref string dt, ref string en, ref string ev, ref string ex, ref string fd, ref string fg, ref string fl, ref string fn, ref string hi, ref StringBuilder id, ref StringBuilderAppendInterpolatedStringHandler @if, ref string @in, ref string ip, ref List<DailyMetric>.Enumerator @is, ref DailyMetric ki, ref DateTime kv, ref string lo, ref string lv, ref string me, ref string mg, ref string ok, ref string on, ref string @or, ref List<aa<object, int>>.Enumerator pb, ref jb pe, ref NewRunningApp pr, ref string rb, ref string rc, ref string re, ref int rs, ref List<ab<string, int, int>>.Enumerator sb, ref ab<string, int, int> st, ref string sw, ref string to, ref string tp, ref int ts, ref DateTime vk, frmEODReportSender vm, User acc, ref DateTime add)
        {
            a = cy ? 198 : 197;

            return null;
        }

        private static string TKINDUNIONProcessorFallbackListValid(ref int a, ref int b, ref int c, Exception d, ref iz e, ref StringBuilder f, ref List<object> g, ref List<WebsiteViewModel> h, ref List<DailyMetric> i, ref DateTime k, ref List<object> l, ref List<WebsiteViewModel> m, ref object n, ref object o, ref int p, ref int q, ref int r, ref DateTime s, ref DateTime t, ref int u, ref int v, ref int w, ref int x, ref List<TimeSpan> y, ref List<TimeSpan> @as, ref TimeSpan at, ref TimeSpan bg, ref DateTime bi, ref DateTime by, ref int cb, ref int? ct, ref bool cu, ref ja cx, ref bool cy, ref int db, ref List<aa<object, int>> dd, ref List<ab<string, int, int>> @do, ref string dt, ref string en, ref string ev, ref string ex, ref string fd, ref string fg, ref string fl, ref string fn, ref string hi, ref StringBuilder id, ref StringBuilderAppendInterpolatedStringHandler @if, ref string @in, ref string ip, ref List<DailyMetric>.Enumerator @is, ref DailyMetric ki, ref DateTime kv, ref string lo, ref string lv, ref string me, ref string mg, ref string ok, ref string on, ref string @or, ref List<aa<object, int>>.Enumerator pb, ref jb pe, ref NewRunningApp pr, ref string rb, ref string rc, ref string re, ref int rs, ref List<ab<string, int, int>>.Enumerator sb, ref ab<string, int, int> st, ref string sw, ref string to, ref string tp, ref int ts, ref DateTime vk, frmEODReportSender vm, User acc, ref DateTime add)
        {
            // ct is nullable. When MinOneWeekHour is null, it is read as 0, meaning no minimum.
            ct = acc.MinOneWeekHour;

            // For example, a MinOneWeekHour of 40 leads to step 196. A value of null, 0 or any
            // negative number leads to step 201.
            a = ct.GetValueOrDefault() > 0 ? 196 : 201;

         
            return null;
        }

        /// <summary>
        /// Boxes a new Point built from the x value a and the y value b, and returns it as object.
        /// </summary>
        private static object ResourceManagerLookupFailedRightAltPressed(int a, int b) => new Point(a, b);
      

        /// <summary>
        /// Creates a LINQ expression parameter of type a named b, for building expression trees.
        /// </summary>
        private static System.Linq.Expressions.ParameterExpression AsDecimaladdFirstChanceException(Type a, string b) => System.Linq.Expressions.Expression.Parameter(a, b);

        /// <summary>
        /// Forwards to another static method with no arguments and no result.
        /// </summary>
        private static void GroupEndOffset() => RemotingMethodCachedDataConcurrentExclusiveTaskScheduler();

        /// <summary>
        /// Uses ordinal string equality. Two nulls compare equal, but null and "" do not.
        /// </summary>
        private static bool IsNewCaptureHasId(string a, string b) => a == b;

        /// <summary>
        /// Sets the chart axis step between labels and grid lines to b.
        /// </summary>
        private static void SystemAlarmgetEncodedEnumType(System.Windows.Forms.DataVisualization.Charting.Axis a, double b) => a.Interval = b;


        /// <summary>
        /// Branches only on the length of the byte array m: an empty array leads to step 360 and
        /// any content leads to 359. A null m throws NullReferenceException.
        /// </summary>
        private static string ApplicationStateDispositiongetEventChannelType(ref int a, ref int b, ref int c, Exception d, ref StringBuilder e, ref StringBuilder f, ref StringBuilderAppendInterpolatedStringHandler g, ref object h, ref string i, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler k, ref SautinSoft.PdfVision.HtmlToPdfOptions l, ref byte[] m, ref string n, ref Exception o, string p, string q, string r, ref string s, string t)
        {
            a = m.Length == 0 ? 360 : 359;

            return null;
        }


        /// <summary>
        /// Hands the text a to RemoteActivityData.ParseArray and returns the JArray it produces.
        /// </summary>
        private static Newtonsoft.Json.Linq.JArray WellKnownServiceTypeEntryDebuggingFlags(string a) => RemoteActivityData.ParseArray(a);

        private static System.Windows.Forms.CheckBox PermissionVBByValStrMarshaler(frmEODReportSender a) => a.chkSendToKid;

        /// <summary>
        /// NumericUpDown.Value throws ArgumentOutOfRangeException when b lies outside the control's
        /// Minimum to Maximum range, so b must be clamped first.
        /// </summary>
        private static void FileExistsgetEscapedCodeBase(System.Windows.Forms.NumericUpDown a, decimal b) => a.Value = b;


        /// <summary>
        /// Returns a fresh empty list on every call, so each caller can add rows without sharing
        /// them with another caller.
        /// </summary>
        private static List<OrgUsageRow> LunisolarCalendargetKeywords() => new List<OrgUsageRow> { };


        /// <summary>
        /// Moves the control vertically by setting its Top edge, in pixels, within its parent.
        /// </summary>
        private static void FromSerializedStringIsJITOptimizerDisabled(System.Windows.Forms.Control a, int b) => a.Top = b;


        /// <summary>
        /// Builds the activity-statistics HTML for summary n and stores it in g. The HTML is built
        /// whatever d holds. d then chooses step 94 when true and 93 when false.
        /// </summary>
        private static string SetShadowCopyPathgetHostEvidence(ref int a, ref int b, ref int c, ref bool d, ref bool e, ref object f, ref string g, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler h, ref string i, ref string k, ref int l, string m, PcActivitySummary n, string o)
        {
            var result = BuildPcActivityStatsHtml(n);

            g = result;

            a = d ? 94 : 93;

            return null;
        }



        /// <summary>
        /// Monitor.Enter with a lockTaken flag sets b to true only once the lock is held. The
        /// caller can then call Monitor.Exit only when b is true, even if an exception interrupts
        /// Enter.
        /// </summary>
        private static void AssemblyVersionCompatibilityConsoleSpecialKey(object a, ref bool b) => System.Threading.Monitor.Enter(a, ref b);

        private static void RuntimeFeaturesetPersistKeyInCsp(System.Windows.Forms.Control a, string b) => a.Text = b;

        /// <summary>
        /// Where is deferred: the predicate b runs only when the result is enumerated, and it runs
        /// again on each new enumeration.
        /// </summary>
        private static IEnumerable<RawActivityData> ObjectManagerBestFitUseAssem(IEnumerable<RawActivityData> a, Func<RawActivityData, bool> b) => System.Linq.Enumerable.Where(a, b);

        /// <summary>
        /// Resolves a runtime method handle back to its reflection MethodBase.
        /// </summary>
        private static System.Reflection.MethodBase ObjectHolderListReadBoolean(System.RuntimeMethodHandle a) => System.Reflection.MethodBase.GetMethodFromHandle(a);

        private static void IsDirtyDelete(System.Windows.Forms.Control a, Color b) => a.BackColor = b;

        /// <summary>
        /// The float size is in points, because this Font constructor uses GraphicsUnit.Point. The
        /// Font is IDisposable, and the caller owns it.
        /// </summary>
        private static Font CompoundAceTypeImpl(string a, float b) => new Font(a, b);


        /// <summary>
        /// Combines two boolean expressions with short-circuit AND. Both a and b must be of type
        /// bool, or Expression.AndAlso throws.
        /// </summary>
        private static System.Linq.Expressions.BinaryExpression getCspKeyContainerInfoCAPTCASearcher(System.Linq.Expressions.Expression a, System.Linq.Expressions.Expression b) => System.Linq.Expressions.Expression.AndAlso(a, b);


        /// <summary>
        /// pb is a struct enumerator passed by ref, so MoveNext advances the caller's copy and the
        /// position carries over between steps. The step is 219 while items remain and 229 once the
        /// list is exhausted.
        /// </summary>
        private static string UnicodeTokensFieldToken(ref int a, ref int b, ref int c, Exception d, ref iz e, ref StringBuilder f, ref List<object> g, ref List<WebsiteViewModel> h, ref List<DailyMetric> i, ref DateTime k, ref List<object> l, ref List<WebsiteViewModel> m, ref object n, ref object o, ref int p, ref int q, ref int r, ref DateTime s, ref DateTime t, ref int u, ref int v, ref int w, ref int x, ref List<TimeSpan> y, ref List<TimeSpan> @as, ref TimeSpan at, ref TimeSpan bg, ref DateTime bi, ref DateTime by, ref int cb, ref int? ct, ref bool cu, ref ja cx, ref bool cy, ref int db, ref List<aa<object, int>> dd, ref List<ab<string, int, int>> @do, ref string dt, ref string en, ref string ev, ref string ex, ref string fd, ref string fg, ref string fl, ref string fn, ref string hi, ref StringBuilder id, ref StringBuilderAppendInterpolatedStringHandler @if, ref string @in, ref string ip, ref List<DailyMetric>.Enumerator @is, ref DailyMetric ki, ref DateTime kv, ref string lo, ref string lv, ref string me, ref string mg, ref string ok, ref string on, ref string @or, ref List<aa<object, int>>.Enumerator pb, ref jb pe, ref NewRunningApp pr, ref string rb, ref string rc, ref string re, ref int rs, ref List<ab<string, int, int>>.Enumerator sb, ref ab<string, int, int> st, ref string sw, ref string to, ref string tp, ref int ts, ref DateTime vk, frmEODReportSender vm, User acc, ref DateTime add)
        {
            a = pb.MoveNext() ? 219 : 229;

            return null;
        }


        private static System.Windows.Forms.ProgressBar PlusGetRuntimeBaseDefinition(frmEODReportSender a) => a.progressBar1;

        /// <summary>
        /// Returns the exception's message. A null exception throws NullReferenceException.
        /// </summary>
        private static string DateStartStrongNameTokenFromPublicKey(Exception a) => a.Message;

        /// <summary>
        /// Removes every chart area from the chart, so new areas can be added from an empty
        /// collection.
        /// </summary>
        private static void UIPermissionClipboardCMSSECTIONIDEVENTTAGSECTION(System.Collections.ObjectModel.Collection<System.Windows.Forms.DataVisualization.Charting.ChartArea> a) => a.Clear();

        /// <summary>
        /// Attaches a floating help icon to control a through UxHelpers.AttachFloatingHelpIcon,
        /// passing the three strings along unchanged.
        /// </summary>
        private static InfoIcon ReadCharsCI(System.Windows.Forms.Control a, string b, string c, string d) => UxHelpers.AttachFloatingHelpIcon(a, b, c, d);



        private static string LPStructITypeLibExporterNotifySink(string a, object[] b) => L.GetValue(a, b);



        private static string InTypeFixedCountFlagEra(string a) => L.Get(a);






        /// <summary>
        /// Allocates NumDatesepUrtUser with 18 slots and stores one unmanaged function pointer per
        /// slot, each cast to the exact delegate* signature of its target. A slot must be invoked
        /// through that same signature, because a mismatch is not checked at runtime. Until this
        /// method runs, the table is not set.
        /// </summary>
        private static unsafe void GetCachedSoapAttributeKeyHandle()
        {
            // A new array replaces any earlier table on each call, so the slots always hold
            // exactly the pointers assigned below.
            NumDatesepUrtUser = new IntPtr[18];
            NumDatesepUrtUser[0] = (IntPtr)(delegate* <frmEODReportSender, RadioButton>)(&CompletedSynchronouslysetLocked);
            NumDatesepUrtUser[1] = (IntPtr)(delegate* <RadioButton, bool>)(&TraceGuidQueryListGetHostEvidence);
            NumDatesepUrtUser[2] = (IntPtr)(delegate* <frmEODReportSender, System.Windows.Forms.Button>)(&FixedBufferAttributeEventChannelAttribute);
            NumDatesepUrtUser[3] = (IntPtr)(delegate* <frmEODReportSender, User>)(&ImportAsArmUserClaims);
            NumDatesepUrtUser[4] = (IntPtr)(delegate* <Control, bool, void>)(&ETWsetCreate);
            NumDatesepUrtUser[5] = (IntPtr)(delegate* <frmEODReportSender, ProgressBar>)(&ObjectMapInfoHashElementTransformMetadataSize);
            NumDatesepUrtUser[6] = (IntPtr)(delegate* <ProgressBar, ProgressBarStyle, void>)(&CMSSECTIONIDEVENTSECTIONgetGenericParameterPosition);
            // Slot 7 points to InTypeFixedCountFlagEra, which takes one string and returns one
            // string.
            NumDatesepUrtUser[7] = (IntPtr)(delegate* <string, string>)(&InTypeFixedCountFlagEra);
            NumDatesepUrtUser[8] = (IntPtr)(delegate* <Control, string, void>)(&BackgroundColorAsInt);
            NumDatesepUrtUser[9] = (IntPtr)(delegate* <string, string>)(&EnableActivateAsActivatorBinaryCrossAppDomainString);
            // The only slot whose target takes three arguments: the form, a string and a bool,
            // with no result.
            NumDatesepUrtUser[10] = (IntPtr)(delegate* <frmEODReportSender, string, bool, void>)(&GetEnumeratordgetIsCanceled);
            NumDatesepUrtUser[11] = (IntPtr)(delegate* <frmEODReportSender, string>)(&HMACRIPEMDSignalAndWait);
            NumDatesepUrtUser[12] = (IntPtr)(delegate* <string, bool>)(&RequiredStandardTaskContinuation);
            NumDatesepUrtUser[13] = (IntPtr)(delegate* <frmEODReportSender, string>)(&VarargCreateKeyExchange);
            NumDatesepUrtUser[14] = (IntPtr)(delegate* <frmEODReportSender, System.Windows.Forms.CheckBox>)(&MembershipConditiongetInheritedObjectType);
            NumDatesepUrtUser[15] = (IntPtr)(delegate* <System.Windows.Forms.CheckBox, bool>)(&ParamTypesGetChannelSinkProperties);
            NumDatesepUrtUser[16] = (IntPtr)(delegate* <Control, bool>)(&StartISerializable);
            NumDatesepUrtUser[17] = (IntPtr)(delegate* <frmEODReportSender, System.Windows.Forms.CheckBox>)(&BaseOctetAction);
        }



        private static void ResultsetPriority(System.Windows.Forms.Control a, string b) => a.Name = b;

        /// <summary>
        /// Creates a new chart area whose name is a. Series refer to the area by this name.
        /// </summary>
        private static System.Windows.Forms.DataVisualization.Charting.ChartArea CLRInstanceIDNotOnRanToCompletion(string a) => new System.Windows.Forms.DataVisualization.Charting.ChartArea(a);

        /// <summary>
        /// Materializes the sequence into a new list, so it is enumerated exactly once at this
        /// point.
        /// </summary>
        private static List<WebsiteViewModel> SingletonUnwrap(IEnumerable<WebsiteViewModel> a) => System.Linq.Enumerable.ToList(a);

        /// <summary>
        /// Like the two-argument font helper, but also applies a FontStyle such as Bold. Sizes are
        /// in points.
        /// </summary>
        private static Font DarkBlueIRunningObjectTable(string a, float b, FontStyle c) => new Font(a, b, c);

        private static void VBByValStrMarshalerDynamicDaylightTimeDisabled(System.Windows.Forms.Control a, string b) => a.Text = b;

        /// <summary>
        /// Reads the nullable by ref and returns 0 for null, the same rule the MinOneWeekHour step
        /// applies.
        /// </summary>
        private static int GetSignatureIsTransient(ref int? a) => a.GetValueOrDefault();

        private static System.Windows.Forms.GroupBox TypeTokenGetHashFromFileW(frmEODReportSender a) => a.groupBox1;

        private static System.Windows.Forms.Label getApplicationUrlReadAndExecute(frmEODReportSender a) => a.lblKidEmail;

        /// <summary>
        /// Returns the key of the pair. The pair is taken by ref, so the struct is not copied to
        /// read it.
        /// </summary>
        private static string RNGBigEndianUnicode(ref KeyValuePair<string, int> a) => a.Key;

        /// <summary>
        /// Sets only b to 4 and c to 160 and returns null. a and every other parameter are left
        /// untouched.
        /// </summary>
        private static List<object> AnnotationCopyright(ref int a, ref int b, ref int c, Exception d, ref frmEODReportSender.AppAccumulatorClosure e, ref List<AppUserCurrentUsageDayWise>.Enumerator f, ref AppUserCurrentUsageDayWise g, ref DateTime h, ref List<OrgUsageRow> i, ref List<NewRunningApp> k, ref ProcessNames l, ref int m, ref int n, ref int o, ref int p, ref Dictionary<string, int> q, ref int r, ref string s, ref List<OrgUsageRow>.Enumerator t, ref OrgUsageRow u, ref DateTime v, ref DateTime w, ref IEnumerator<Newtonsoft.Json.Linq.JToken> x, ref Newtonsoft.Json.Linq.JToken y, ref object @as, ref string at, ref long? bg, ref long bi, ref int by, ref DateTime cb, ref List<object> ct, ref Dictionary<int, (long, DateTime, DateTime)>.Enumerator cu, ref KeyValuePair<int, (long, DateTime, DateTime)> cx, int cy, ref DateTime db, frmEODReportSender dd)
        {
            b = 4;
            c = 160;

            return default;
        }

        private static Func<DomainVisitedList, WebsiteViewModel> getUserClaimsStringToHGlobalUni() => hv.cqi;

        private static System.Windows.Forms.Panel FreeHGlobalAllowEventSourceOverride(frmEODReportSender a) => a.panelEmailStatus;

        /// <summary>
        /// Adds the legend b to the chart's legend collection.
        /// </summary>
        private static void getFileReadOnlyCollectionBase(System.Collections.ObjectModel.Collection<System.Windows.Forms.DataVisualization.Charting.Legend> a, System.Windows.Forms.DataVisualization.Charting.Legend b) => a.Add(b);


        /// <summary>
        /// e is a struct enumerator passed by ref, so each call moves one user further through the
        /// caller's list. The step is 6 while a user remains, available as e.Current, and 12 once
        /// all users are done.
        /// </summary>
        private static void RegistryKeyCreateFromSignedFile(ref int a, ref int b, ref int c, Exception d, ref List<User>.Enumerator e, ref User f, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler g, ref object h, ref string i, ref Exception k, frmEODReportSender l)
        {
            a = e.MoveNext() ? 6 : 12;
        }

        /// <summary>
        /// Copies the timestamp bi into q and appends its time of day to list s. It then branches
        /// on whether the DateTime by is set, treating DateTime.MinValue as unset.
        /// </summary>
        private static string DeletedAccountBrowserHome(ref int a, ref int b, ref int c, Exception d, ref jc e, ref StringBuilder f, ref List<object> g, ref List<WebsiteViewModel> h, ref List<DailyMetric> i, ref List<WeeklyMetric> k, ref DateTime l, ref DateTime m, ref int n, ref int o, ref int p, ref DateTime q, ref DateTime r, ref List<TimeSpan> s, ref List<TimeSpan> t, ref DateTime u, ref List<object> v, ref List<WebsiteViewModel> w, ref object x, ref object y, ref int @as, ref int at, ref int bg, ref DateTime bi, ref DateTime by, ref TimeSpan cb, ref TimeSpan ct, ref int cu, ref int cx, ref int cy, ref int db, ref List<TimeSpan> dd, ref List<TimeSpan> @do, ref TimeSpan dt, ref TimeSpan en, ref DateTime ev, ref DateTime ex, ref int fd, ref int? fg, ref bool fl, ref DailyGoalClosure fn, ref bool hi, ref int id, ref List<aa<object, int>> @if, ref List<ab<string, int, int>> @in, ref string ip, ref string @is, ref string ki, ref string kv, ref string lo, ref string lv, ref string me, ref string mg, ref string ok, ref StringBuilder on, ref StringBuilderAppendInterpolatedStringHandler @or, ref string pb, ref string pe, ref List<WeeklyMetric>.Enumerator pr, ref WeeklyMetric rb, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler rc, ref string re, ref string rs, ref TimeSpan sb, ref string st, ref string sw, ref DateTime to, ref string tp, ref string ts, ref string vk, ref string vm, ref List<aa<object, int>>.Enumerator acc, ref TopAppClosure add, ref NewRunningApp age, ref string agg, ref string aid, ref string all, ref int and, ref List<ab<string, int, int>>.Enumerator app, ref ab<string, int, int> bmp, ref string box, ref string boy, ref string cat, ref int cfg, ref DateTime cmb, ref DateTime csv, frmEODReportSender ctx, User cur)
        {
            DateTime nowTime = bi;

            q = nowTime;

            // TimeOfDay drops the date. For example, a bi of 17:45 on any day adds 17:45:00 to s.
            // A null list throws here.
            s.Add(bi.TimeOfDay);


            // Step 262 when by holds a real value, 265 when it is still DateTime.MinValue.
            a = by != DateTime.MinValue ? 262 : 265;

            return null;
        }

        /// <summary>
        /// Returns the PolishTextPrimary color unchanged.
        /// </summary>
        private static System.Drawing.Color NumberBufferToDecimalIgnoreWidth() => PolishTextPrimary;

        /// <summary>
        /// Checks whether the calendar day of u is already in the form's _sentDates. Because .Date
        /// strips the time, 09:00 and 21:00 on the same day both match. The step is 58 when the day
        /// is found and 59 otherwise.
        /// </summary>
        private static void getProviderTypeSkipVerification(ref int a, ref int b, ref int c, ref DateTime d, ref DateTime e, ref List<(DateTime, DateTime)> f, ref int g, ref object h, ref string i, ref string k, ref (DateTime, DateTime) l, ref string m, ref string n, ref List<(DateTime Loss, DateTime Restore)> o, ref TimeSpan p, ref bool q, ref string r, ref string s, ref int t, ref DateTime u, ref string v, frmEODReportSender w)
        {
            a = w._sentDates.Contains(u.Date) ? 58 : 59;
        }

        /// <summary>
        /// A disabled control ignores user input, and WinForms also disables its child controls.
        /// </summary>
        private static void getFilterOffsetDynamicPartitionerForIEnumerable(System.Windows.Forms.Control a, bool b) => a.Enabled = b;

        private static RadioButton InvalidCultureNamesetText(frmEODReportSender a) => a.rbMonthlySnapshot;

        /// <summary>
        /// Resolves a runtime field handle back to its reflection FieldInfo.
        /// </summary>
        private static System.Reflection.FieldInfo RedBackPropAction(System.RuntimeFieldHandle a) => System.Reflection.FieldInfo.GetFieldFromHandle(a);
    }
}
