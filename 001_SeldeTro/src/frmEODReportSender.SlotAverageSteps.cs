/*
 * Static helpers for the end-of-day report form. Most methods are one-line wrappers that read a
 * form control, set a control property, call Entity Framework Core, resolve a reflection handle or
 * forward to another member. Several step methods take every local by ref, so one shared set of
 * variables survives from step to step. Each step writes an integer into state, or into current
 * and next, to choose what runs next, and most of them return a default value. Other initializers
 * fill static nint arrays with function pointers, and two wrappers turn such a pointer plus a
 * receiver object into a Func or an Action.
 */
using Microsoft.EntityFrameworkCore;
using NLog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Of its many ref parameters, this step writes only idleThreadB and state. Passing the
        /// rest through by ref keeps the caller's variables shared with the other steps. It returns
        /// null.
        /// </summary>
        private static string ValueFixupEnumAssemblyAlgorithmIdAttribute(ref int state, ref int current, ref int next, Exception ex, ref iz object_1, ref System.Text.StringBuilder stringBuilder, ref List<Object> result_1, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> topSites, ref List<DailyMetric> combSlotsTotal, ref DateTime yRequest, ref List<Object> Pgbl, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> topApp, ref object filenameCA, ref object content, ref int sk, ref int fsHistory, ref int sumOthers, ref DateTime WkDt, ref DateTime minStart, ref int targetSource, ref int idleThreadB, ref int eligible, ref int awake, ref List<TimeSpan> scored, ref List<TimeSpan> min90, ref TimeSpan hooks, ref TimeSpan personalBest, ref DateTime toDate, ref DateTime drTO, ref int useDelta, ref System.Nullable<int> maxOneDayHour, ref bool Descriptions, ref frmEODReportSender.ja cus, ref bool flag, ref int weeksMet, ref List<aa<object, int>> siteCount, ref List<ab<string, int, int>> tops, ref string jsonString, ref string name, ref string UUDomain, ref string AMS, ref string label37, ref string jtoken, ref string prm, ref string sessionManage, ref string kAss, ref System.Text.StringBuilder stylePMap, ref System.Text.StringBuilderAppendInterpolatedStringHandler seconds, ref string str, ref string groupCommand, ref List<DailyMetric>.Enumerator enumerator, ref DailyMetric item, ref DateTime v, ref string hundred, ref string threehundred, ref string val, ref string yValueFormat, ref string caption, ref string subtitle, ref string footer, ref List<aa<object, int>>.Enumerator enumerator_2, ref frmEODReportSender.jb details, ref SeldeTro.BusinessLogic.NewRunningApp item_3, ref string Browser, ref string discoveryAssemblyPaths, ref string color8, ref int x, ref List<ab<string, int, int>>.Enumerator enumerator_3, ref ab<string, int, int> debugOutOfLineKDegree, ref string p_4, ref string value_1, ref string label4, ref int item_8, ref DateTime pRequest, frmEODReportSender roundPN, SeldeTro.BusinessLogic.User arg_Channel_0, ref DateTime requestDate)
        {
            // Enumerable.Average throws InvalidOperationException on an empty sequence, so the
            // average is only taken when combSlotsTotal has rows. The (int) cast truncates toward zero,
            // so a mean of 7.9 is stored as 7.
            if (combSlotsTotal.Any())
            {
                // The selector delegate is built on first use and stored back in that static
                // field, so later calls reuse it instead of allocating a new one.
                int average = (int)combSlotsTotal.Average(frmEODReportSender.hv.cqv ?? (frmEODReportSender.hv.cqv = new System.Func<DailyMetric, int>(frmEODReportSender.hv.cpn.css)));
                // When combSlotsTotal is empty, idleThreadB is not written and keeps whatever
                // value the caller already held.
                idleThreadB = average;
            }
            // The next state is 176 when combSlotsTotal has rows and 175 when it is empty. The
            // average above has run only when there are rows.
            int next_9 = (combSlotsTotal.Any() ? 1 : 0) * 1 + 175;
            state = next_9;
            string result_9 = default;
            return result_9;
        }
        private static frmEODReportSender.iy getCultureNameAsUint()
        {
            return new frmEODReportSender.iy();
        }
        /// <summary>
        /// Empties the series collection in place so a chart can be refilled. The collection object
        /// itself stays attached to its chart.
        /// </summary>
        private static void StelemIIDENTITYATTRIBUTE(System.Collections.ObjectModel.Collection<System.Windows.Forms.DataVisualization.Charting.Series> series)
        {
            series.Clear();
        }
        /// <summary>
        /// Resolves a method from its runtime handle. TryGetTargetCreationTimeUtc and
        /// getResourceSetTypeLiveActivities perform the same lookup.
        /// </summary>
        private static System.Reflection.MethodBase EnableCodeDownloadGetHashFromFile(System.RuntimeMethodHandle handle)
        {
            return System.Reflection.MethodBase.GetMethodFromHandle(handle);
        }
        /// <summary>
        /// Returns the context's change tracker. DESCKINDFUNCDESCRijndaelManagedTransformMode
        /// clears such a tracker, and DynamicAssemblyFlagsDependentOSData saves the context.
        /// </summary>
        private static Microsoft.EntityFrameworkCore.ChangeTracking.ChangeTracker ZoneMembershipConditionoutIndex(DbContext dbContext)
        {
            return dbContext.ChangeTracker;
        }
        private static void MultiSeparategetEventMapSection()
        {
            WindowsRuntimegetExceptionType();
        }
        private static void getIsCompletedCMSASSEMBLYREFERENCEDEPENDENTASSEMBLYFLAG(Control bof, DockStyle dockStyle)
        {
            bof.Dock = dockStyle;
        }
        /// <summary>
        /// The enumerator is a struct taken by ref, so Dispose acts on the caller's own enumerator
        /// and not on a copy.
        /// </summary>
        private static void ILGetSafeWaitHandle(ref List<SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow>.Enumerator enumerator)
        {
            enumerator.Dispose();
        }
        /// <summary>
        /// Taking the pair by ref avoids copying it. Only the Value half is read.
        /// </summary>
        private static int IIDIEnumSTOREDEPLOYMENTMETADATASendTo(ref KeyValuePair<string, int> keyValuePair)
        {
            return keyValuePair.Value;
        }
        private static void getDestinationGetDynamicSink(TimeSlotData data, DateTime dateTime)
        {
            data.SlotEnd = dateTime;
        }
        private static void DependentOSDataAddOtherMethod(Control bof, Cursor cursor)
        {
            bof.Cursor = cursor;
        }
        /// <summary>
        /// SaveChanges writes every pending tracked change in one call and returns the number of
        /// state entries written. It returns 0 when nothing was modified.
        /// </summary>
        private static int DynamicAssemblyFlagsDependentOSData(DbContext dbContext)
        {
            return dbContext.SaveChanges();
        }
        /// <summary>
        /// Binds a raw function pointer and a receiver into a Func. The pointer must refer to a
        /// static method taking (object, AppUserCurrentUsageDayWise) and returning bool. A
        /// mismatched signature is not caught at runtime. The receiver is captured by the lambda
        /// and stays alive as long as the Func does.
        /// </summary>
        private static unsafe System.Func<AppUserCurrentUsageDayWise, bool> SymLanguageVendorDefaultRequestSet(object obj, nint method)
        {
            return user => ((delegate*<object, AppUserCurrentUsageDayWise, bool>)method)(obj, user);
        }
        private static System.Type LdargSetLocalSignature(System.RuntimeTypeHandle id)
        {
            return System.Type.GetTypeFromHandle(id);
        }
        private static string EnableActivateAsActivatorBinaryCrossAppDomainString(string name)
        {
            return L.Get(name);
        }
        /// <summary>
        /// The returned enumerator starts before the first token. The caller must call MoveNext
        /// before reading Current.
        /// </summary>
        private static System.Collections.Generic.IEnumerator<Newtonsoft.Json.Linq.JToken> ToIntEventLevel(Newtonsoft.Json.Linq.JArray jArray)
        {
            return jArray.GetEnumerator();
        }
        /// <summary>
        /// Returns description unchanged and resets current to 0. It does not touch state or any
        /// other ref argument, so the caller keeps its previous state value.
        /// </summary>
        private static string getHostEphemeralKeySet(ref int state, ref int current, ref int next, ref bool flag, ref bool flag2, ref object sFN, ref string str, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref string filePath, ref string str2, ref int timeout, string route, PcActivitySummary activity, string description)
        {
            var content = description;
            current = 0;
            return content;
        }
        private static System.Reflection.MethodBase TryGetTargetCreationTimeUtc(System.RuntimeMethodHandle v)
        {
            return System.Reflection.MethodBase.GetMethodFromHandle(v);
        }
        private static void SoapTypebstrSource()
        {
            NowContextID();
        }
        /// <summary>
        /// Fills a 13-slot table. Each slot's pointer type is fixed by its cast, so callers must
        /// read a slot with that exact signature. Slots 0 and 10 both take the form and return a
        /// Label. Slots 2 and 6 both take (Control, Color). Slots 1, 5 and 12 all return a Color
        /// with no arguments. Reordering the entries would make callers invoke the wrong function.
        /// </summary>
        private static unsafe void TRACEPROVIDERINSTANCEINFOToString()
        {
            DisposeSinkThreadPoolWaitOrTimerCallback = new nint[13]
            {
                (nint)(delegate*<frmEODReportSender, Label>)&TraceOperationCreationindex,
                (nint)(delegate*<Color>)&SecurityManagerSimple,
                (nint)(delegate*<Control, Color, void>)&EnumEventsReadData,
                (nint)(delegate*<string, float, FontStyle, Font>)&valIsNeutralCulture,
                (nint)(delegate*<Control, Font, void>)&getPropertyTypeGuidStyles,
                (nint)(delegate*<Color>)&AmountTooLargegetPercentGroupSeparator,
                (nint)(delegate*<Control, Color, void>)&GetBaseDefinitionDOWNLOAD,
                (nint)(delegate*<int, int, int, int, object>)&PolicyRightsManifestHash,
                (nint)(delegate*<Control, Padding, void>)&AdminToolsObjectNullMultiple,
                (nint)(delegate*<Control, string, void>)&AddValueGetTypeInfoOfGuid,
                (nint)(delegate*<frmEODReportSender, Label>)&MuiMappingAutoDual,
                (nint)(delegate*<string, float,  Font>)&CallSiteActivationAttributesCrossAppDomainAssembly,
                (nint)(delegate*<Color>)&getKeyContainerNameLogSwitch,
            };
        }
        /// <summary>
        /// DateTime is immutable, so the ref only avoids a copy and d itself is unchanged.
        /// Fractional days are allowed: a value of 1.5 adds 36 hours. A result outside the DateTime
        /// range throws ArgumentOutOfRangeException.
        /// </summary>
        private static System.DateTime GetDomainIDFinal(ref DateTime d, double value)
        {
            return d.AddDays(value);
        }
        private static System.Windows.Forms.CheckBox BaseOctetAction(frmEODReportSender roundChars)
        {
            return roundChars.chkSendToKid;
        }
        private static string DeleteOnCloseCleanupUnusedObjectsInCurrentContext(SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow orgUsageRow)
        {
            return orgUsageRow.usageDate;
        }
        /// <summary>
        /// Closes one interval: max takes toDate's value and is then passed to cpe as the end. Only
        /// max, object_1 (through cpe), objectEnum and state change.
        /// </summary>
        private static List<object> getActivationDataTokenMandatoryPolicy(ref int state, ref int current, ref int next, Exception ex, ref AppAccumulatorClosure object_1, ref List<SeldeTro.BusinessLogic.AppUserCurrentUsageDayWise>.Enumerator enumerator, ref SeldeTro.BusinessLogic.AppUserCurrentUsageDayWise onlineUser, ref DateTime tillDate, ref List<OrgUsageRow> innerList, ref List<NewRunningApp> newRunningApp, ref ProcessNames processNames, ref int totalId, ref int activeId, ref int idleId, ref int multimediaId, ref Dictionary<string, int> dictionary, ref int tMin, ref string jsonArrayString, ref List<OrgUsageRow>.Enumerator dayEnum, ref OrgUsageRow day, ref DateTime fromDate, ref DateTime toDate, ref IEnumerator<Newtonsoft.Json.Linq.JToken> objectEnum, ref Newtonsoft.Json.Linq.JToken kv, ref Object item_1, ref string name, ref long? ts, ref long app, ref int rid, ref DateTime max, ref List<Object> result_1, ref Dictionary<int, (long App, DateTime Start, DateTime End)>.Enumerator enumerator_3, ref KeyValuePair<int, (long App, DateTime Start, DateTime End)> current_1, int value, ref DateTime TM, frmEODReportSender roundPN)
        {
            var time = toDate;
            max = time;
            cpe(rid, app, fromDate, max, ref object_1);
            // MoveNext both tests and advances objectEnum. With another token the state is
            // 1*-7+147 = 140; when the tokens are exhausted it is 0*-7+147 = 147. Running this
            // step twice would skip a token.
            int next_2 = (objectEnum.MoveNext() ? 1 : 0) * -7 + 147;
            state = next_2;
            List<Object> result_4 = default;
            return result_4;
        }
        private static System.Windows.Forms.DataVisualization.Charting.Chart ResolveSignatureEnumBuilder(frmEODReportSender roundChars)
        {
            return roundChars._captureChart;
        }
        private static System.Text.StringBuilder EventWrittenEventArgsInterfaceMethods(System.Text.StringBuilder stringBuilder, ref System.Text.StringBuilderAppendInterpolatedStringHandler handler)
        {
            return stringBuilder.Append(ref handler);
        }
        private static string getMaximumAgeUnitCrossAppDomainSink(string key, object[] args)
        {
            return L.GetValue(key, args);
        }
        private static void AccountDomainAdminsSidBoxed()
        {
            setMessageIdCodePageIndex();
        }
        private static string SetThreadPrincipalTokenizerStream(frmEODReportSender roundChars)
        {
            return roundChars._remoteReportSyncId;
        }

        private static System.Reflection.MethodBase getResourceSetTypeLiveActivities(System.RuntimeMethodHandle runtimeMethodHandle)
        {
            return System.Reflection.MethodBase.GetMethodFromHandle(runtimeMethodHandle);
        }
        private static System.Drawing.Color ReadLineAsyncInternaldInheritedObjectType()
        {
            return PolishBrandHover;
        }

        private static unsafe void NestedTypeCompare()
        {
            EventRegistrationTokenTablegetCreationOptions = new nint[13]
            {
                (nint)(delegate* <frmEODReportSender.jl>)&AddOpcodegetEncodedEnumType,
                (nint)(delegate* <Control, bool>)&DESCKINDVARDESCIVectorViewToIBindableVectorViewAdapter,
                (nint)(delegate* <object, nint, System.Action>)&IFormatterConvertersetKeyPair,
                (nint)(delegate* <Control, System.Action, void>)&InsertDynamicScope,
                (nint)(delegate* <frmEODReportSender, frmSendingReports>)&AlgorithmSubIdINVOKEPROPERTYPUTREF,
                (nint)(delegate* <Control, bool>)&AddRuleCreateSubdirectory,
                (nint)(delegate* <frmEODReportSender.jl, string>)&HardwareDeviceBuiltIn,
                (nint)(delegate* <frmSendingReports, string, void>)&CreateFixedDateRuleCLAIMSECURITYATTRIBUTEV,
                (nint)(delegate* <frmEODReportSender, Label>)&IBindCtxToPointer,
                (nint)(delegate* <Control, string, void>)&getCustomAttributeTypegetReflectedType,
                (nint)(delegate* <frmEODReportSender.jl, bool>)&PermissionSetTripleIsDefaultAttribute,
                (nint)(delegate* <int, int, int, Color>)&IsByRefSetAccess,
                (nint)(delegate* <Control, Color, void>)&NTAuthorityUserQuota,
            };
        }
        /// <summary>
        /// Handles one day row. toDate is first set to fromDate, so all four cpe calls receive the
        /// same instant as both bounds.
        /// </summary>
        private static List<object> InternalCallgetErrors(ref int state, ref int current, ref int next, Exception ex, ref AppAccumulatorClosure object_1, ref List<SeldeTro.BusinessLogic.AppUserCurrentUsageDayWise>.Enumerator enumerator, ref SeldeTro.BusinessLogic.AppUserCurrentUsageDayWise onlineUser, ref DateTime tillDate, ref List<OrgUsageRow> innerList, ref List<NewRunningApp> newRunningApp, ref ProcessNames processNames, ref int totalId, ref int activeId, ref int idleId, ref int multimediaId, ref Dictionary<string, int> dictionary, ref int tMin, ref string jsonArrayString, ref List<OrgUsageRow>.Enumerator dayEnum, ref OrgUsageRow day, ref DateTime fromDate, ref DateTime toDate, ref IEnumerator<Newtonsoft.Json.Linq.JToken> objectEnum, ref Newtonsoft.Json.Linq.JToken kv, ref Object item_1, ref string name, ref long? ts, ref long app, ref int rid, ref DateTime max, ref List<Object> result_1, ref Dictionary<int, (long App, DateTime Start, DateTime End)>.Enumerator enumerator_3, ref KeyValuePair<int, (long App, DateTime Start, DateTime End)> current_1, int value, ref DateTime TM, frmEODReportSender roundPN)
        {
            var time = fromDate;
            toDate = time;
            // Each part is clamped at zero before summing. For example, activeSec -5 and idleSec
            // 120 give a total of 120, not 115. The casts make the addition happen in long.
            // multimediaSec is reported separately and is not part of the total.
            cpe(totalId, (long)Math.Max(0, day.activeSec) + (long)Math.Max(0, day.idleSec), fromDate, toDate, ref object_1);
            cpe(activeId, Math.Max(0, day.activeSec), fromDate, toDate, ref object_1);
            cpe(idleId, Math.Max(0, day.idleSec), fromDate, toDate, ref object_1);
            cpe(multimediaId, Math.Max(0, day.multimediaSec), fromDate, toDate, ref object_1);
            // objectEnum is replaced for every day, so the tokens read afterwards come only from
            // this day's topAppsJson.
            objectEnum = RemoteActivityData.ParseArray(day.topAppsJson).GetEnumerator();
            state = 139;
            List<Object> result_3 = default;
            return result_3;
        }
        /// <summary>
        /// Like the AddDays helpers, this returns a new value and leaves d unchanged. Fractional
        /// minutes are kept, so 0.5 adds 30 seconds.
        /// </summary>
        private static System.DateTime TYPEFLAGFCANCREATERsa(ref System.DateTime d, double value)
        {
            return d.AddMinutes(value);
        }
        private static string TRACEENABLEINFORuntimeParameterInfo(string serial, string label, PcActivitySummary activity)
        {
            return InjectPcActivityImage(serial, label, activity);
        }
        /// <summary>
        /// Five-slot pointer table. Slot order fixes each entry's signature, as in the other
        /// tables.
        /// </summary>
        private static unsafe void ToEvenSTORECATEGORY()
        {
            OnlyOnFaultedDescriptionMetadataSuiteName = new nint[5]
            {
                (nint)(delegate* <frmEODReportSender, System.Collections.Generic.HashSet<System.DateTime>>)&DoubleQuotegetLocalSignatureMetadataToken,
                (nint)(delegate* <System.Collections.Generic.IEnumerable<System.DateTime>, bool>)&GuidPropertySetgetCount,
                (nint)(delegate* <frmEODReportSender, MonthCalendar>)&SerializedStreamHeaderGetTypeAttr,
                (nint)(delegate* <System.Collections.Generic.IEnumerable<System.DateTime>, System.DateTime[]>)&FormatSingleIInspectable,
                (nint)(delegate* <MonthCalendar, System.DateTime[], void>)&MethodHandlesetPreviousApplicationIdentity,
            };
        }
        private static void FindMethodServerAsyncReplyTerminatorSink(frmEODReportSender roundChars)
        {
            roundChars.LoadMaxEmailsSetting();
        }
        private static bool getProcessorArchitectureGetRuntimeResourceString(RadioButton roundChars)
        {
            return roundChars.Checked;
        }
        private static string CompareOrdinalgetUsedSize(Exception ex)
        {
            return ex.Message;
        }
        /// <summary>
        /// Sets only current and next, to 20 and 19. state is not written.
        /// </summary>
        private static void ThreadStartAsin(ref int state, ref int current, ref int next, Exception ex, ref List<SeldeTro.BusinessLogic.User>.Enumerator enumerator, ref SeldeTro.BusinessLogic.User user, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref object sender, ref string message, ref Exception error, frmEODReportSender roundPN)
        {
            current = 20;
            next = 19;
        }
        /// <summary>
        /// Clear stops tracking every entity in the context. Later queries on the same context then
        /// load fresh instances, and any unsaved changes are dropped rather than written.
        /// </summary>
        private static void DESCKINDFUNCDESCRijndaelManagedTransformMode(Microsoft.EntityFrameworkCore.ChangeTracking.ChangeTracker changeTracker)
        {
            changeTracker.Clear();
        }
        /// <summary>
        /// Branches on the user: a non-null user gives 0*1+73 = 73, and a null user gives 1*1+73 =
        /// 74.
        /// </summary>
        private static string ApplicationActivatorProviderNames(ref int state, ref int current, ref int next, Exception ex, ref List<SeldeTro.BusinessLogic.Insight> insights, ref string html, ref string before, ref string after, ref object sender, ref string text, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref string insertion, ref int index, ref Exception error, string source, SeldeTro.BusinessLogic.User user, ref DateTime date)
        {
            int next_10 = (user != null ? 0 : 1) * 1 + 73;
            state = next_10;
            string result_10 = default;
            return result_10;
        }
        /// <summary>
        /// Uses the default string comparer, which is ordinal and case-sensitive, so "App" and
        /// "app" become separate keys.
        /// </summary>
        private static Dictionary<string, int> IStateManageretwLog()
        {
            return new Dictionary<string, int>();
        }
        /// <summary>
        /// A completed month for tillDate leads to state 29; otherwise the state is 30.
        /// </summary>
        private static void RunSynchronouslyLocalType(ref int state, ref int current, ref int next, ref object cur, ref DateTime tillDate, ref bool weekEnd, ref int i, ref int maxDay, ref bool flag, ref bool flag2, frmEODReportSender roundPN)
        {
            int next_5 = (roundPN.IsMonthCompleted(tillDate) ? 0 : 1) * 1 + 29;
            state = next_5;
        }
        /// <summary>
        /// Counts how many daily metrics reach the daily hour goal and stores that count in
        /// useDelta. The closure goes into the ref variable cus, so the caller keeps the same
        /// instance after the step returns. The state then depends on the WorkHourTargets flag.
        /// </summary>
        private static string HexIntPtrTypeProtectedResources(ref int state, ref int current, ref int next, Exception ex, ref jc querySResult_2, ref System.Text.StringBuilder stringBuilder, ref List<Object> result_1, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> topSites, ref List<DailyMetric> combSlotsTotal, ref List<WeeklyMetric> Item_9, ref DateTime yRequest, ref DateTime y7Request, ref int days, ref int daysMet, ref int idx, ref DateTime app, ref DateTime wstart, ref List<TimeSpan> goalSeconds, ref List<TimeSpan> min45BoxJsonEscapeProperty, ref DateTime tillMonthName, ref List<Object> Pgbl, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> topApp, ref object filenameCA, ref object content, ref int sk, ref int fsHistory, ref int sumOthers, ref DateTime WkDt, ref DateTime minStart, ref TimeSpan totalDay, ref TimeSpan fromDate, ref int targetSource, ref int idleThreadB, ref int eligible, ref int awake, ref List<TimeSpan> scored, ref List<TimeSpan> min90, ref TimeSpan hooks, ref TimeSpan personalBest, ref DateTime toDate, ref DateTime drTO, ref int useDelta, ref System.Nullable<int> minOneDayHour, ref bool Descriptions, ref frmEODReportSender.DailyGoalClosure cus, ref bool flag, ref int weeksMet, ref List<aa<object, int>> siteCount, ref List<ab<string, int, int>> tops, ref string jsonString, ref string name, ref string UUDomain, ref string AMS, ref string label37, ref string jtoken, ref string prm, ref string sessionManage, ref string kAss, ref System.Text.StringBuilder stylePMap, ref System.Text.StringBuilderAppendInterpolatedStringHandler seconds, ref string str, ref string groupCommand, ref List<WeeklyMetric>.Enumerator enumerator, ref WeeklyMetric item, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler targetLocaleInfo, ref string hundred, ref string threehundred, ref TimeSpan v, ref string target, ref string specialstart, ref DateTime alert, ref string val, ref string yValueFormat, ref string caption, ref string subtitle, ref List<aa<object, int>>.Enumerator enumerator_2, ref frmEODReportSender.TopAppClosure details, ref SeldeTro.BusinessLogic.NewRunningApp item_3, ref string Browser, ref string discoveryAssemblyPaths, ref string color8, ref int x, ref List<ab<string, int, int>>.Enumerator enumerator_3, ref ab<string, int, int> debugOutOfLineKDegree, ref string p_4, ref string value_1, ref string label4, ref int item_8, ref DateTime pRequest, ref DateTime requestDate, frmEODReportSender roundPN, SeldeTro.BusinessLogic.User arg_Channel_0)
        {
            frmEODReportSender.DailyGoalClosure closure = new frmEODReportSender.DailyGoalClosure();
            cus = closure;
            frmEODReportSender.DailyGoalClosure dto = cus;
            // If MinOneDayHour is null, the .Value read two lines below throws
            // InvalidOperationException before anything else is computed.
            int? minHours = arg_Channel_0.MinOneDayHour;
            minOneDayHour = minHours;
            // Converts hours to seconds. A goal of 2 hours stores 7200.
            dto.goalSeconds = minOneDayHour.Value * 3600;
            // MeetsGoal is used as the predicate over combSlotsTotal. An empty list gives 0.
            int met = combSlotsTotal.Count(cus.MeetsGoal);
            useDelta = met;
            flag = false;
            // With WorkHourTargets on, the state is 0*3+289 = 289; with it off, the state is
            // 1*3+289 = 292.
            int next_6 = (SeldeTro.BusinessLogic.FeatureFlags.WorkHourTargets ? 0 : 1) * 3 + 289;
            state = next_6;
            string result_7 = default;
            return result_7;
        }
        private static NumericUpDown InstalledRaiseOnDeserializingEvent(frmEODReportSender roundChars)
        {
            return roundChars.numMaxEmailsPerDay;
        }
        /// <summary>
        /// If the new minimum is later than the calendar's MaxDate, this setter throws.
        /// </summary>
        private static void setAllowUnassignedgetIsClass(MonthCalendar calendar, DateTime minDate)
        {
            calendar.MinDate = minDate;
        }
        /// <summary>
        /// Splices insertion into source at index and stores the result in html. It sets current to
        /// 5 and next to 85, leaves state untouched and returns null.
        /// </summary>
        private static string AuditInstanceMethodOnly(ref int state, ref int current, ref int next, Exception ex, ref List<SeldeTro.BusinessLogic.Insight> insights, ref string html, ref string before, ref string after, ref object sender, ref string text, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref string insertion, ref int index, ref Exception error, string source, SeldeTro.BusinessLogic.User user, ref DateTime date)
        {
            // index must lie from 0 to source.Length, or Substring throws
            // ArgumentOutOfRangeException. When index equals the length, the text is appended at
            // the end. For example, source "<b></b>" with index 3 and insertion "x" gives
            // "<b>x</b>".
            string combined = source.Substring(0, index) + insertion + source.Substring(index);
            html = combined;
            current = 5;
            next = 85;
            string result_11 = default;
            return result_11;
        }
        /// <summary>
        /// Same binding as the Func wrapper, but for a static method taking one object and
        /// returning nothing. The pointer's real signature must match.
        /// </summary>
        private static unsafe System.Action IFormatterConvertersetKeyPair(object obj, nint method)
        {
            return () => ((delegate*<object, void>)method)(obj);
        }
        /// <summary>
        /// Seven-slot table whose pointers cover getting colors, creating a pen, reading a paint
        /// event's Graphics, reading two control sizes, drawing and disposing.
        /// </summary>
        private static unsafe void getPositionHostAppDomainEvidence()
        {
            StopSeparatorTokenMask = new nint[7]
            {
                (nint)(delegate* <Color>)&SpacingCombiningMarkMethodInfo,
                (nint)(delegate* <Color, float, Pen>)&SingleCallApplicationBaseValue,
                (nint)(delegate* <PaintEventArgs, Graphics>)&StaticIndexRangePartitionCreateCustomTimeZone,
                (nint)(delegate* <Control, int>)&CharEnumeratorsetIsReadOnly,
                (nint)(delegate* <Control, int>)&SynchronizationContextPropertiesIsSubsetOfPathDiscovery,
                (nint)(delegate* <Graphics, Pen, int, int, int, int, void>)&OptionalFieldAttributeNegativeSign,
                (nint)(delegate* <IDisposable, void>)&COMServerImplementedClsidIUnionSemanticCodeGroup,
            };
        }
        /// <summary>
        /// The result is positive when id is later than current; for example, 10:30 minus 10:00
        /// gives 30 minutes. DateTime subtraction ignores Kind, so mixing local and UTC values
        /// shifts the result by the offset.
        /// </summary>
        private static System.TimeSpan WindowsRuntimeSingleProducerSingleConsumerQueueDebugView(System.DateTime id, System.DateTime current)
        {
            return id - current;
        }
        private static void getLocationDictionaryEntry(System.Windows.Forms.ContainerControl roundChars, System.Drawing.SizeF enabled)
        {
            roundChars.AutoScaleDimensions = enabled;
        }
        /// <summary>
        /// The MethodInfo must be a property accessor, or Expression.Property throws
        /// ArgumentException. A null expression is accepted only for a static property.
        /// </summary>
        private static System.Linq.Expressions.MemberExpression ThrowExceptionICustomFormatter(System.Linq.Expressions.Expression expression, System.Reflection.MethodInfo methodInfo)
        {
            return System.Linq.Expressions.Expression.Property(expression, methodInfo);
        }
        private static void NativeOrStaticEventRegistrationImplDYN()
        {
            setCultureNameReadToEndAsyncInternald();
        }
        private static void MuiResourceTypeIdIntIntegerIdsGetAllImplTypeCustData(System.Windows.Forms.CheckBox roundChars)
        {
            StyleCheckbox(roundChars);
        }
        private static void LSAREFERENCEDDOMAINLISTBuiltInPermissionIndex(System.Windows.Forms.Control bof, System.Drawing.Color color)
        {
            bof.BackColor = color;
        }
        private static System.Windows.Forms.Label AssemblyIsolationByMachinesetProcessorArchitecture()
        {
            return new System.Windows.Forms.Label();
        }
        /// <summary>
        /// The method group is bound to v, so the returned Func keeps that closure instance alive
        /// and reads its fields on every group it converts.
        /// </summary>
        private static System.Func<IGrouping<int, RawActivityData>, AppUsageInSlot> setTaskSchedulerIGetProxyTarget(frmEODReportSender.SlotGroupClosure v)
        {
            return v.ToAppUsageInSlot;
        }
        /// <summary>
        /// A value in iskashort leads to state 372; a null leads to 373.
        /// </summary>
        private static string RsagetReason(ref int state, ref int current, ref int next, ref object rseti, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref TimeSpan? iskashort, ref DateTime? aisKash)
        {
            int next_7 = (iskashort.HasValue ? 0 : 1) * 1 + 372;
            state = next_7;
            string result_6 = default;
            return result_6;
        }
        private static System.Windows.Forms.Label getAccessRuleTypeRequestRefuse(frmEODReportSender roundChars)
        {
            return roundChars.lblParentEmail;
        }
        /// <summary>
        /// Creates a title whose name is str, adds it to the collection and returns it so the
        /// caller can style it.
        /// </summary>
        private static System.Windows.Forms.DataVisualization.Charting.Title ILOnlyDispatchMessage(System.Windows.Forms.DataVisualization.Charting.TitleCollection roundChars, string str)
        {
            return roundChars.Add(str);
        }
        /// <summary>
        /// Sets state to 236 and ignores every other argument.
        /// </summary>
        private static string OpCodeValuesReleaseAllResources(ref int state, ref int current, ref int next, Exception ex, ref iz object_1, ref System.Text.StringBuilder stringBuilder, ref List<Object> result_1, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> topSites, ref List<DailyMetric> combSlotsTotal, ref DateTime yRequest, ref List<Object> Pgbl, ref List<SeldeTro.BusinessLogic.DTO.WebsiteViewModel> topApp, ref object filenameCA, ref object content, ref int sk, ref int fsHistory, ref int sumOthers, ref DateTime WkDt, ref DateTime minStart, ref int targetSource, ref int idleThreadB, ref int eligible, ref int awake, ref List<TimeSpan> scored, ref List<TimeSpan> min90, ref TimeSpan hooks, ref TimeSpan personalBest, ref DateTime toDate, ref DateTime drTO, ref int useDelta, ref System.Nullable<int> maxOneDayHour, ref bool Descriptions, ref frmEODReportSender.ja cus, ref bool flag, ref int weeksMet, ref List<aa<object, int>> siteCount, ref List<ab<string, int, int>> tops, ref string jsonString, ref string name, ref string UUDomain, ref string AMS, ref string label37, ref string jtoken, ref string prm, ref string sessionManage, ref string kAss, ref System.Text.StringBuilder stylePMap, ref System.Text.StringBuilderAppendInterpolatedStringHandler seconds, ref string str, ref string groupCommand, ref List<DailyMetric>.Enumerator enumerator, ref DailyMetric item, ref DateTime v, ref string hundred, ref string threehundred, ref string val, ref string yValueFormat, ref string caption, ref string subtitle, ref string footer, ref List<aa<object, int>>.Enumerator enumerator_2, ref frmEODReportSender.jb details, ref SeldeTro.BusinessLogic.NewRunningApp item_3, ref string Browser, ref string discoveryAssemblyPaths, ref string color8, ref int x, ref List<ab<string, int, int>>.Enumerator enumerator_3, ref ab<string, int, int> debugOutOfLineKDegree, ref string p_4, ref string value_1, ref string label4, ref int item_8, ref DateTime pRequest, frmEODReportSender roundPN, SeldeTro.BusinessLogic.User arg_Channel_0, ref DateTime requestDate)
        {
            state = 236;
            string result_8 = default;
            return result_8;
        }
        /// <summary>
        /// Identical in behaviour to GetDomainIDFinal: it returns a new DateTime and leaves d
        /// unchanged.
        /// </summary>
        private static System.DateTime KeysNormalizedKeyContainerPermissionAccessEntry(ref System.DateTime d, double value)
        {
            return d.AddDays(value);
        }
        /// <summary>
        /// Every call returns the same static field value, so tracked entities, SaveChanges and
        /// ChangeTracker.Clear on this context affect all code holding it.
        /// </summary>
        private static CustomDbContext partitionerSourceGetAccessControl()
        {
            return staticClassApplication.ucCustomDbContextObj;
        }
    }
}
