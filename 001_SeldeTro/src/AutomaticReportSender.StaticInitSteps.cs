// Service/AutomaticReportSender.cs
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using NLog;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.BusinessLogic.DTO;

namespace SeldeTro;

public partial class AutomaticReportSender
{
        /// <summary>
        /// Sets up the static state of AutomaticReportSender for its report-building code by
        /// running a fixed sequence of setup routines, in order, once before the type is first
        /// used. One of them fills a twelve-entry table of raw function pointers whose entries must
        /// be read back with exactly the signature used to store them. The remaining static methods
        /// fall into two groups. Step methods take a long list of ref locals, change a few of them
        /// (usually the state, stage or step counters) and return a string, so the caller sees
        /// every change without a return value. Small wrappers each forward a single library or
        /// member call.
        /// </summary>
        static AutomaticReportSender()
        {
            WriteIntIsSubclassOf();
            SignatureTokenLocalSignatureMetadataToken();
            DllImportAttributeReadOnlyCollection();
            CONSOLESCREENBUFFERINFOFileIOPermission();
            ArgRegSubKeyAbsentDefineByValArray();
            AsinObjectSecurity();
            VTCLSIDGetIUnknownForObject();
            BltUnDumpStack();
            NoFailureLogTypeAttributes();
            IDeferredDisposableOnlyOnCanceled();
            IServerChannelSinkUnauthenticatedPrincipal();
            POLICYSETAUDITREQUIREMENTSIClientResponseChannelSinkStack();
            CountersignatureHaveTime();
            RequestRefuseIsInvalid();
            OpenStandardOutputTasksFlowActivityIds();
            AtanIsSecuritySafeCritical();
            JAPANESELUNISOLAREquals();
            RemotingIdentityIDGuidGetMilliseconds();
            getIssuerDoubleToIntBits();
            getFilterOffsetgetContextID();
            ObjectMapInfogetSecurityEnabled();
            StopListeningICustomFactory();
            SuspendRequestedEmptyStruct();
            DependencyAttributeIsGranted();
            AppendDatasetLastWriteTime();
            IComparerTrySteal();
            NumberGroupSeparatorEnumUIntTypeInfo();
            setAceFlagsGetSourceStartEnd();
            GetFieldOffsetgetPrimitiveValue();
            getInitializationFlagsNotFiniteNumberException();
            AttributeTypeNotSupportedException();
            AccessDeniedCallbackObjectAlt();
            getPolicyStatementDecoderReplacementFallbackBuffer();
            rangeManagerIsWellKnownEqualityComparer();
            ReleaseVarDescEndfinally();
        }

        /// <summary>
        /// Step method that only advances the state counter; none of the chart, legend, enumerator
        /// or slot references are read or changed.
        /// </summary>
        private static void CallConvFastcallToInt(
            ref int state,
            ref int stage,
            ref int step,
            Exception error,
            ref object syncRoot,
            ref TimeSpan slotDuration,
            ref ChartArea chartArea,
            ref DefaultInterpolatedStringHandler labelHandler,
            ref List<Tuple<int, string>>.Enumerator seriesEnumerator,
            ref SlotUsageClosure chartState,
            ref Color seriesColor,
            ref Series series,
            ref List<TimeSlotData>.Enumerator slotEnumerator,
            ref TimeSlotData slot,
            ref Func<AppUsageInSlot, bool> usageFilter,
            ref AppUsageInSlot usage,
            ref double hours,
            ref DataPoint dataPoint,
            ref Legend legend,
            ref DateTime rangeStart,
            ref DateTime rangeEnd,
            Chart chart,
            int mode,
            List<TimeSlotData> slots)
        {
            // Only state changes, and it becomes 22. Stage, step and every other ref argument keep
            // the values the caller passed in, and the chart, mode and slots parameters go unused.
            state = 22;
        }

        /// <summary>
        /// Step method that moves to a new stage and step pair and leaves the insight list, dates,
        /// builders and caught error untouched.
        /// </summary>
        private static void setCurrencyPositivePatterngetDiscretionaryAcl(
            ref int state,
            ref int stage,
            ref int step,
            Exception error,
            ref List<Insight> insights,
            ref DateTime endDate,
            ref DateTime startDate,
            ref DefaultInterpolatedStringHandler messageHandler,
            ref object result,
            ref string analysis,
            ref StringBuilder builder,
            ref StringBuilderAppendInterpolatedStringHandler builderHandler,
            ref List<Insight>.Enumerator insightEnumerator,
            ref Insight insight,
            ref string title,
            ref string summary,
            ref string details,
            ref Exception caughtError,
            User user,
            ref DateTime reportDate,
            StringBuilder output)
        {
            // Stage is set before step, and both are plain overwrites. Calling this twice gives
            // the same result as calling it once: stage 1, step 179.
            stage = 1;
            step = 179;
        }

        /// <summary>
        /// Builds a property-access expression from the property's accessor method.
        /// Expression.Property throws when the method is not a property accessor. A null obj is
        /// accepted only for a static accessor.
        /// </summary>
        private static MemberExpression CryptoKeyAccessRuleVTUINT(Expression obj, MethodInfo expr)
            => Expression.Property(obj, expr);

        /// <summary>
        /// Step method that advances the broken-rules enumerator by one element and picks the next
        /// state from whether an element was found.
        /// </summary>
        private static string CharArrayTypeInfoResourceTypeIdInt(
    ref int state,
    ref int stage,
    ref int step,
    Exception error,
    ref PeriodReportClosure reportState,
    ref StringBuilder reportBuilder,
    ref List<object> appUsage,
    ref List<WebsiteViewModel> websiteUsage,
    ref List<DailyMetric> dailyMetrics,
    ref DateTime reportDate,
    ref List<object> previousAppUsage,
    ref List<WebsiteViewModel> previousWebsiteUsage,
    ref object syncRoot,
    ref object pendingResult,
    ref int appCount,
    ref int websiteCount,
    ref int metricCount,
    ref DateTime periodStart,
    ref DateTime periodEnd,
    ref int dayIndex,
    ref int hourIndex,
    ref int slotIndex,
    ref int activeDayCount,
    ref List<TimeSpan> activeTimes,
    ref List<TimeSpan> lockScreenTimes,
    ref TimeSpan averageActiveTime,
    ref TimeSpan averageLockScreenTime,
    ref DateTime firstActivity,
    ref DateTime lastActivity,
    ref int ruleCount,
    ref int? month,
    ref bool hasData,
    ref eq chartState,
    ref bool isWeekly,
    ref int categoryCount,
    ref List<Tuple<object, int>> categoryTotals,
    ref List<Tuple<string, int, int>> appRanking,
    ref DailyMetric busiestDay,
    ref Tuple<int, int> peakRange,
    ref Dictionary<string, int> categoryMinutes,
    ref bool wasSent,
    ref ParameterExpression parameter,
    ref List<ApplicationCategory> categories,
    ref List<Tuple<object, int>>.Enumerator categoryEnumerator,
    ref er sendState,
    ref string htmlHeader,
    ref Dictionary<string, int> websiteMinutes,
    ref string insightText,
    ref int insightIndex,
    ref int pageIndex,
    ref int sectionIndex,
    ref string keyInsight,
    ref int recipientIndex,
    ref string logMessage,
    ref string levelText,
    ref string mailSubject,
    ref string message,
    ref string summaryText,
    ref string overviewText,
    ref string ruleText,
    ref string pdfBody,
    ref string pdfError,
    ref StringBuilder htmlBuilder,
    ref StringBuilderAppendInterpolatedStringHandler htmlHandler,
    ref string recipient,
    ref string replyTo,
    ref List<AccessRequestRecord>.Enumerator requestEnumerator,
    ref AccessRequestRecord request,
    ref string statusText,
    ref string switchText,
    ref List<RulesBroken>.Enumerator rulesEnumerator,
    ref RulesBroken rule,
    ref IEnumerator<KeyValuePair<string, int>> websiteEnumerator,
    ref KeyValuePair<string, int> websiteEntry,
    ref List<DailyMetric>.Enumerator metricEnumerator,
    ref DailyMetric metric,
    ref DateTime metricDate,
    ref string ageText,
    ref string aggregateText,
    ref string attachmentId,
    ref string allText,
    ref string footerText,
    ref string appName,
    ref string chartImagePath,
    ref int boxIndex,
    ref es attachmentState,
    ref string categoryName,
    ref string configText,
    ref string combinedText,
    ref int csvRowCount,
    ref int contextIndex,
    ref List<Tuple<string, int, int>>.Enumerator rankingEnumerator,
    ref Tuple<string, int, int> rankingEntry,
    ref string dayText,
    ref string exportFolder,
    ref string documentPath,
    ref int domainCount,
    User user,
    DateTime startDate,
    DateTime endDate,
    AutomaticReportSender sender)
        {
            // List<T>.Enumerator is a struct, and it is passed by ref, so MoveNext advances the
            // caller's own enumerator rather than a copy. With another rule available, the state
            // becomes 1 * -2 + 120 = 118. Once the list is exhausted it becomes 0 * -2 + 120 =
            // 120. MoveNext throws if the list was modified after the enumerator was created.
            int nextState = (rulesEnumerator.MoveNext() ? 1 : 0) * -2 + 120;
            state = nextState;
            // The returned string is always null. The step's real output is the new state, plus
            // the enumerator position and the Current value it exposes.
            string result = default;
            return result;
        }

        /// <summary>
        /// Builds a field-access expression from a FieldInfo. A null obj is valid only when the
        /// field is static.
        /// </summary>
        private static MemberExpression FormatNoVersionCodeGroupStack(Expression obj, FieldInfo expr)
            => Expression.Field(obj, expr);

        /// <summary>
        /// Step method that collects the days that count as active and the days with lock-screen
        /// time, then chooses the next state from whether any active day exists.
        /// </summary>
        private static string IsOSPlatformTotalSeconds(
    ref int state,
    ref int stage,
    ref int step,
    Exception error,
    ref PeriodReportClosure reportState,
    ref StringBuilder reportBuilder,
    ref List<object> appUsage,
    ref List<WebsiteViewModel> websiteUsage,
    ref List<DailyMetric> dailyMetrics,
    ref DateTime reportDate,
    ref List<object> previousAppUsage,
    ref List<WebsiteViewModel> previousWebsiteUsage,
    ref object syncRoot,
    ref object pendingResult,
    ref int appCount,
    ref int websiteCount,
    ref int metricCount,
    ref DateTime periodStart,
    ref DateTime periodEnd,
    ref int dayIndex,
    ref int hourIndex,
    ref int slotIndex,
    ref int activeDayCount,
    ref List<TimeSpan> activeTimes,
    ref List<TimeSpan> lockScreenTimes,
    ref TimeSpan averageActiveTime,
    ref TimeSpan averageLockScreenTime,
    ref DateTime firstActivity,
    ref DateTime lastActivity,
    ref int ruleCount,
    ref int? month,
    ref bool hasData,
    ref eq chartState,
    ref bool isWeekly,
    ref int categoryCount,
    ref List<Tuple<object, int>> categoryTotals,
    ref List<Tuple<string, int, int>> appRanking,
    ref DailyMetric busiestDay,
    ref Tuple<int, int> peakRange,
    ref Dictionary<string, int> categoryMinutes,
    ref bool wasSent,
    ref ParameterExpression parameter,
    ref List<ApplicationCategory> categories,
    ref List<Tuple<object, int>>.Enumerator categoryEnumerator,
    ref er sendState,
    ref string htmlHeader,
    ref Dictionary<string, int> websiteMinutes,
    ref string insightText,
    ref int insightIndex,
    ref int pageIndex,
    ref int sectionIndex,
    ref string keyInsight,
    ref int recipientIndex,
    ref string logMessage,
    ref string levelText,
    ref string mailSubject,
    ref string message,
    ref string summaryText,
    ref string overviewText,
    ref string ruleText,
    ref string pdfBody,
    ref string pdfError,
    ref StringBuilder htmlBuilder,
    ref StringBuilderAppendInterpolatedStringHandler htmlHandler,
    ref string recipient,
    ref string replyTo,
    ref List<AccessRequestRecord>.Enumerator requestEnumerator,
    ref AccessRequestRecord request,
    ref string statusText,
    ref string switchText,
    ref List<RulesBroken>.Enumerator rulesEnumerator,
    ref RulesBroken rule,
    ref IEnumerator<KeyValuePair<string, int>> websiteEnumerator,
    ref KeyValuePair<string, int> websiteEntry,
    ref List<DailyMetric>.Enumerator metricEnumerator,
    ref DailyMetric metric,
    ref DateTime metricDate,
    ref string ageText,
    ref string aggregateText,
    ref string attachmentId,
    ref string allText,
    ref string footerText,
    ref string appName,
    ref string chartImagePath,
    ref int boxIndex,
    ref es attachmentState,
    ref string categoryName,
    ref string configText,
    ref string combinedText,
    ref int csvRowCount,
    ref int contextIndex,
    ref List<Tuple<string, int, int>>.Enumerator rankingEnumerator,
    ref Tuple<string, int, int> rankingEntry,
    ref string dayText,
    ref string exportFolder,
    ref string documentPath,
    ref int domainCount,
    User user,
    DateTime startDate,
    DateTime endDate,
    AutomaticReportSender sender)
        {
            // The active-day counter restarts at zero here, so a value left from an earlier pass
            // cannot carry over into later steps.
            int initialCount = 0;
            activeDayCount = initialCount;
            // A day qualifies only when its active time is strictly greater than ten minutes. A
            // day with exactly 00:10:00 is left out. The query runs at once because of ToList, and
            // a null dailyMetrics throws before any state is written.
            List<TimeSpan> activeDays =
                (from daily in dailyMetrics where daily.TotalActiveTime > TimeSpan.FromMinutes(10) select daily.TotalActiveTime)
                .ToList();
            activeTimes = activeDays;
            // The same strict ten-minute threshold applies to lock-screen time, each day judged on
            // its own. A day can appear in both lists, in one, or in neither.
            List<TimeSpan> lockedDays =
                (from daily in dailyMetrics where daily.TotalLockScreenTime > TimeSpan.FromMinutes(10) select daily
                    .TotalLockScreenTime).ToList();
            lockScreenTimes = lockedDays;
            // Only the active-day list decides the branch, and the lock-screen list plays no part.
            // With at least one active day, state = 1 * 1 + 52 = 53. With none, including an empty
            // dailyMetrics, state = 52.
            int nextState = (activeDays.Any() ? 1 : 0) * 1 + 52;
            state = nextState;
            // The returned string is always null. The two lists reach the caller through
            // activeTimes and lockScreenTimes.
            string result = default;
            return result;
        }

        /// <summary>
        /// Sets the weekly-sent flag on a send record. Nothing is saved here, so the change lasts
        /// only if the owning context saves it later.
        /// </summary>
        private static void AuditSuccessEnableCount(EmailSendRecord record, bool isWeeklySent) => record.IsWeeklySent = isWeeklySent;

        /// <summary>
        /// Creates a chart area with the given name. It is not attached to any chart until it is
        /// added to a chart's ChartAreas collection.
        /// </summary>
        private static ChartArea TemplatesIGetProxyTarget(string name) => new ChartArea(name);

        /// <summary>
        /// Step method that only sets stage to 4 and returns null. Every other ref argument,
        /// including the state counter, keeps the caller's value.
        /// </summary>
        private static string getSHAHijriEra(
    ref int state,
    ref int stage,
    ref int step,
    Exception error,
    ref PeriodReportClosure reportState,
    ref StringBuilder reportBuilder,
    ref List<object> appUsage,
    ref List<WebsiteViewModel> websiteUsage,
    ref List<DailyMetric> dailyMetrics,
    ref DateTime reportDate,
    ref List<object> previousAppUsage,
    ref List<WebsiteViewModel> previousWebsiteUsage,
    ref object syncRoot,
    ref object pendingResult,
    ref int appCount,
    ref int websiteCount,
    ref int metricCount,
    ref DateTime periodStart,
    ref DateTime periodEnd,
    ref int dayIndex,
    ref int hourIndex,
    ref int slotIndex,
    ref int activeDayCount,
    ref List<TimeSpan> activeTimes,
    ref List<TimeSpan> lockScreenTimes,
    ref TimeSpan averageActiveTime,
    ref TimeSpan averageLockScreenTime,
    ref DateTime firstActivity,
    ref DateTime lastActivity,
    ref int ruleCount,
    ref int? month,
    ref bool hasData,
    ref eq chartState,
    ref bool isWeekly,
    ref int categoryCount,
    ref List<Tuple<object, int>> categoryTotals,
    ref List<Tuple<string, int, int>> appRanking,
    ref DailyMetric busiestDay,
    ref Tuple<int, int> peakRange,
    ref Dictionary<string, int> categoryMinutes,
    ref bool wasSent,
    ref ParameterExpression parameter,
    ref List<ApplicationCategory> categories,
    ref List<Tuple<object, int>>.Enumerator categoryEnumerator,
    ref er sendState,
    ref string htmlHeader,
    ref Dictionary<string, int> websiteMinutes,
    ref string insightText,
    ref int insightIndex,
    ref int pageIndex,
    ref int sectionIndex,
    ref string keyInsight,
    ref int recipientIndex,
    ref string logMessage,
    ref string levelText,
    ref string mailSubject,
    ref string message,
    ref string summaryText,
    ref string overviewText,
    ref string ruleText,
    ref string pdfBody,
    ref string pdfError,
    ref StringBuilder htmlBuilder,
    ref StringBuilderAppendInterpolatedStringHandler htmlHandler,
    ref string recipient,
    ref string replyTo,
    ref List<AccessRequestRecord>.Enumerator requestEnumerator,
    ref AccessRequestRecord request,
    ref string statusText,
    ref string switchText,
    ref List<RulesBroken>.Enumerator rulesEnumerator,
    ref RulesBroken rule,
    ref IEnumerator<KeyValuePair<string, int>> websiteEnumerator,
    ref KeyValuePair<string, int> websiteEntry,
    ref List<DailyMetric>.Enumerator metricEnumerator,
    ref DailyMetric metric,
    ref DateTime metricDate,
    ref string ageText,
    ref string aggregateText,
    ref string attachmentId,
    ref string allText,
    ref string footerText,
    ref string appName,
    ref string chartImagePath,
    ref int boxIndex,
    ref es attachmentState,
    ref string categoryName,
    ref string configText,
    ref string combinedText,
    ref int csvRowCount,
    ref int contextIndex,
    ref List<Tuple<string, int, int>>.Enumerator rankingEnumerator,
    ref Tuple<string, int, int> rankingEntry,
    ref string dayText,
    ref string exportFolder,
    ref string documentPath,
    ref int domainCount,
    User user,
    DateTime startDate,
    DateTime endDate,
    AutomaticReportSender sender)
        {
            stage = 4;
            string result = default;
            return result;
        }

        /// <summary>
        /// Detaches every entity the context is tracking. Unsaved changes on those entities will no
        /// longer be written by a later SaveChanges call.
        /// </summary>
        private static void EncryptedPlatformHelper(ChangeTracker tracker) => tracker.Clear();

        /// <summary>
        /// Passes the arguments straight to the instance method UpdateTimelineChart in the same
        /// order, so the slot list and the start, end and mode values reach it unchanged.
        /// </summary>
        private static void getGlobalAssemblyCachesetApplyToMembers(
            AutomaticReportSender sender,
            Chart chart,
            List<TimeSlotData> slots,
            DateTime start,
            DateTime end,
            int mode)
        {
            sender.UpdateTimelineChart(chart, slots, start, end, mode);
        }

        /// <summary>
        /// Builds a fresh twelve-entry array of function pointers and replaces whatever the field
        /// held before. Each pointer is stored as nint, which drops its signature, so code that
        /// reads slot i must cast it back to exactly the delegate* type used at that index here. A
        /// different cast is undefined behaviour, not a checked error.
        /// </summary>
        private static unsafe void POLICYSETAUDITREQUIREMENTSIClientResponseChannelSinkStack()
        {
            // The size must cover the highest index written below, 11. A smaller array would throw
            // IndexOutOfRangeException partway through, leaving the field holding a partly filled
            // table.
            SEPTimeComSourceInterfacesAttribute = new nint[12];
            SEPTimeComSourceInterfacesAttribute[0] = (nint)(delegate*<em>)&AsyncProcessRequestLdindU;
            SEPTimeComSourceInterfacesAttribute[1] = (nint)(delegate*<List<DomainVisitedList>>)&TokenVirtualizationEnabledCMSFILEFLAG;
            // Slots 2, 6 and 9 hold functions that take an object and an nint and return a typed
            // Func. The slots before each of them (1, 5, 8) return a source list, a
            // ReportLambdaCache and a Func respectively.
            SEPTimeComSourceInterfacesAttribute[2] = (nint)(delegate*<object, nint, Func<DomainVisitedList, bool>>)&CMSTIMEUNITTYPEWEEKSGetSerialNumberString;
            SEPTimeComSourceInterfacesAttribute[3] = (nint)(delegate*<IEnumerable<DomainVisitedList>, Func<DomainVisitedList, bool>, IEnumerable<DomainVisitedList>>)&HIJRIFieldHandle;
            SEPTimeComSourceInterfacesAttribute[4] = (nint)(delegate*<Func<DomainVisitedList, WebsiteViewModel>>)&GenericAclXdrPrimitive;
            SEPTimeComSourceInterfacesAttribute[5] = (nint)(delegate*<ReportLambdaCache>)&getRequestedExecutionLevelUIAccessIContributeObjectSink;
            SEPTimeComSourceInterfacesAttribute[6] = (nint)(delegate*<object, nint, Func<DomainVisitedList, WebsiteViewModel>>)&EnumFilesgetKeyAlgorithm;
            // Slots 3, 7, 10 and 11 hold the LINQ-shaped stages over domain and website data in
            // order: a filter, a projection to WebsiteViewModel, an ordering by an int key, and
            // materialising into a List.
            SEPTimeComSourceInterfacesAttribute[7] = (nint)(delegate*<IEnumerable<DomainVisitedList>, Func<DomainVisitedList, WebsiteViewModel>, IEnumerable<WebsiteViewModel>>)&UnsafeAddrOfPinnedArrayElementObjectAceType;
            SEPTimeComSourceInterfacesAttribute[8] = (nint)(delegate*<Func<WebsiteViewModel, int>>)&RuntimeMethodHandleAuthorizationDecision;
            SEPTimeComSourceInterfacesAttribute[9] = (nint)(delegate*<object, nint, Func<WebsiteViewModel, int>>)&NullAuthorityERRORREFTOINVALIDTYPELIB;
            SEPTimeComSourceInterfacesAttribute[10] = (nint)(delegate*<IEnumerable<WebsiteViewModel>, Func<WebsiteViewModel, int>, IOrderedEnumerable<WebsiteViewModel>>)&RSAPKCSKeyExchangeFormatterAddRule;
            SEPTimeComSourceInterfacesAttribute[11] = (nint)(delegate*<IEnumerable<WebsiteViewModel>, List<WebsiteViewModel>>)&CLSCompliantAttributeSecurityAttribute;
        }

        /// <summary>
        /// Returns the task the async builder exposes. The builder is taken by ref because
        /// AsyncTaskMethodBuilder is a struct, and a copy would hand out a task that never
        /// completes.
        /// </summary>
        private static Task CIMissing(ref AsyncTaskMethodBuilder builder) => builder.Task;

        /// <summary>
        /// Resolves a runtime method handle back to its MethodBase. For a method declared on a
        /// generic type, this single-argument overload cannot tell which constructed type is meant.
        /// </summary>
        private static MethodBase ReflectionOnlyLoadingGetEncoding(RuntimeMethodHandle handle) =>
            MethodBase.GetMethodFromHandle(handle);

        /// <summary>
        /// Copies the sequence into a new List&lt;object&gt;, enumerating it fully once. A null
        /// sequence throws ArgumentNullException.
        /// </summary>
        private static List<object> ComparisonUCOMITypeComp(IEnumerable<object> items) => items.ToList();

        /// <summary>
        /// Step method that releases the monitor held on syncRoot and then moves to stage 4.
        /// </summary>
        private static string ConvOvfIUnAsUnknown(
    ref int state,
    ref int stage,
    ref int step,
    Exception error,
    ref PeriodReportClosure reportState,
    ref StringBuilder reportBuilder,
    ref List<object> appUsage,
    ref List<WebsiteViewModel> websiteUsage,
    ref List<DailyMetric> dailyMetrics,
    ref DateTime reportDate,
    ref List<object> previousAppUsage,
    ref List<WebsiteViewModel> previousWebsiteUsage,
    ref object syncRoot,
    ref object pendingResult,
    ref int appCount,
    ref int websiteCount,
    ref int metricCount,
    ref DateTime periodStart,
    ref DateTime periodEnd,
    ref int dayIndex,
    ref int hourIndex,
    ref int slotIndex,
    ref int activeDayCount,
    ref List<TimeSpan> activeTimes,
    ref List<TimeSpan> lockScreenTimes,
    ref TimeSpan averageActiveTime,
    ref TimeSpan averageLockScreenTime,
    ref DateTime firstActivity,
    ref DateTime lastActivity,
    ref int ruleCount,
    ref int? month,
    ref bool hasData,
    ref eq chartState,
    ref bool isWeekly,
    ref int categoryCount,
    ref List<Tuple<object, int>> categoryTotals,
    ref List<Tuple<string, int, int>> appRanking,
    ref DailyMetric busiestDay,
    ref Tuple<int, int> peakRange,
    ref Dictionary<string, int> categoryMinutes,
    ref bool wasSent,
    ref ParameterExpression parameter,
    ref List<ApplicationCategory> categories,
    ref List<Tuple<object, int>>.Enumerator categoryEnumerator,
    ref er sendState,
    ref string htmlHeader,
    ref Dictionary<string, int> websiteMinutes,
    ref string insightText,
    ref int insightIndex,
    ref int pageIndex,
    ref int sectionIndex,
    ref string keyInsight,
    ref int recipientIndex,
    ref string logMessage,
    ref string levelText,
    ref string mailSubject,
    ref string message,
    ref string summaryText,
    ref string overviewText,
    ref string ruleText,
    ref string pdfBody,
    ref string pdfError,
    ref StringBuilder htmlBuilder,
    ref StringBuilderAppendInterpolatedStringHandler htmlHandler,
    ref string recipient,
    ref string replyTo,
    ref List<AccessRequestRecord>.Enumerator requestEnumerator,
    ref AccessRequestRecord request,
    ref string statusText,
    ref string switchText,
    ref List<RulesBroken>.Enumerator rulesEnumerator,
    ref RulesBroken rule,
    ref IEnumerator<KeyValuePair<string, int>> websiteEnumerator,
    ref KeyValuePair<string, int> websiteEntry,
    ref List<DailyMetric>.Enumerator metricEnumerator,
    ref DailyMetric metric,
    ref DateTime metricDate,
    ref string ageText,
    ref string aggregateText,
    ref string attachmentId,
    ref string allText,
    ref string footerText,
    ref string appName,
    ref string chartImagePath,
    ref int boxIndex,
    ref es attachmentState,
    ref string categoryName,
    ref string configText,
    ref string combinedText,
    ref int csvRowCount,
    ref int contextIndex,
    ref List<Tuple<string, int, int>>.Enumerator rankingEnumerator,
    ref Tuple<string, int, int> rankingEntry,
    ref string dayText,
    ref string exportFolder,
    ref string documentPath,
    ref int domainCount,
    User user,
    DateTime startDate,
    DateTime endDate,
    AutomaticReportSender sender)
        {
            // Monitor.Exit must run on the thread that entered the lock on this same object.
            // Otherwise it throws SynchronizationLockException, and stage is not updated. The
            // release happens before the stage change, so the lock is already free when the caller
            // reaches stage 4.
            Monitor.Exit(syncRoot);
            stage = 4;
            string result = default;
            return result;
        }

        /// <summary>
        /// Returns the delegate held in a static field of ReportLambdaCache. No new delegate is
        /// created, so every caller receives the same instance, or null if the field has not been
        /// set.
        /// </summary>
        private static Func<RawActivityData, int> UnboxAnyRijndaelManaged() => ReportLambdaCache.bmu;

        /// <summary>
        /// Returns a new empty dictionary that uses the default case-sensitive string comparer.
        /// </summary>
        private static Dictionary<string, string> TokenAppContainerSidLoaderOptimization() => new Dictionary<string, string>();

        /// <summary>
        /// Supplies the white colour used for control backgrounds or chart styling.
        /// </summary>
        private static Color SafeAccessTokenHandleIsinst() => Color.White;

        /// <summary>
        /// Sets the sent flag on a send record in memory only. Persisting it needs a later save on
        /// the context that tracks the record.
        /// </summary>
        private static void AccessAllowedgetMinimumRequiredVersion(EmailSendRecord record, bool isSent) => record.IsSent = isSent;

        /// <summary>
        /// Creates a typed constant expression. Expression.Constant throws when the value cannot be
        /// assigned to the given type, for example null with a non-nullable value type.
        /// </summary>
        private static ConstantExpression ComUnregisterFunctionAttributeDenyOnlySid(object value, Type type) => Expression.Constant(value, type);

        /// <summary>
        /// Setting BackColor on a WinForms control that does not support transparency throws when
        /// the colour has an alpha below 255.
        /// </summary>
        private static void getReadSafeArray(Control control, Color color) => control.BackColor = color;

        /// <summary>
        /// Writes the message at Info level. It is dropped if the logger's configuration does not
        /// enable that level.
        /// </summary>
        private static void SoapEntityBStr(Logger logger, string message) => logger.Info(message);

        /// <summary>
        /// Same handle-to-method lookup as above, with the same limit for methods on generic types.
        /// </summary>
        private static MethodBase StaticssetNumberGroupSeparator(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);

        /// <summary>
        /// Same property-expression construction as the MethodInfo overload earlier, with the same
        /// accessor requirement.
        /// </summary>
        private static MemberExpression FormatWithParameterNullableTypeInfo(Expression obj, MethodInfo expr) => Expression.Property(obj, expr);

        /// <summary>
        /// Another handle-to-method lookup that returns the shared MethodBase for the handle.
        /// </summary>
        private static MethodBase AsyncTaskCacheTimeSpanTokenizer(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);

        /// <summary>
        /// Returns the Task&lt;string&gt; of a generic async builder, taken by ref for the same
        /// struct-copy reason as the non-generic version.
        /// </summary>
        private static Task<string> getIsSystemgetProgID(ref AsyncTaskMethodBuilder<string> builder) => builder.Task;

        /// <summary>
        /// Returns a reference to the d0 field of the target, so writes through the result change
        /// that object's field directly. Handle, arguments, flags and indices are not used. A
        /// target of any type other than UserDayClosure throws InvalidCastException.
        /// </summary>
        private static ref DateTime GUIDSXSINSTALLREFERENCESCHEMEOPAQUESTRINGTimeZoneInfoComparer(object target, nint handle, object[] arguments, sbyte[] flags, int[] indices)
        {
            return ref ((UserDayClosure)target).d0;
        }

        /// <summary>
        /// Forwards to the instance method that prepares the chart objects, and must run before any
        /// chart update that depends on them.
        /// </summary>
        private static void AMDesignatorRegisteredWaitHandle(AutomaticReportSender sender) => sender.InitializeChartInfrastructure();

        /// <summary>
        /// Returns the EmailSendRecords set for querying or adding records. Queries on it run
        /// against the context's database when enumerated.
        /// </summary>
        private static DbSet<EmailSendRecord> NetCodeGroupGetArguments(CustomDbContext context) => context.EmailSendRecords;

        /// <summary>
        /// Moves the form so its top-left corner sits at the given screen coordinates.
        /// </summary>
        private static void GCInducedSignatureHelper(Form form, Point location) => form.Location = location;

        /// <summary>
        /// One more handle-to-method lookup, identical in behaviour to the others.
        /// </summary>
        private static MethodBase CancellationTokenVTLPWSTR(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);

        /// <summary>
        /// Reads only the exception's own Message. Inner exception details and the stack trace are
        /// not included.
        /// </summary>
        private static string LocalAuthorityTypedValue(Exception exception) => exception.Message;

        /// <summary>
        /// Stores the month on the send record. Passing null clears it rather than leaving the old
        /// value.
        /// </summary>
        private static void ArgumentsIsSystemAclCanonical(EmailSendRecord record, int? month) => record.Month = month;

        /// <summary>
        /// Take is deferred and clamps its count. A count of 0 or less gives an empty sequence, and
        /// a count larger than the source gives every item.
        /// </summary>
        private static IEnumerable<AppUsageInSlot> ReportEventPostcondition(IEnumerable<AppUsageInSlot> usages, int count) => usages.Take(count);

        /// <summary>
        /// AddDays returns a new DateTime and does not change the caller's date, even though it is
        /// passed by ref. For example, 10 March with -7 gives 3 March. A result outside the
        /// DateTime range throws ArgumentOutOfRangeException.
        /// </summary>
        private static DateTime GetLocalVarSigHelperEventSourceIndex(ref DateTime date, double days) => date.AddDays(days);

        /// <summary>
        /// Returns the same EmailSendRecords set as the earlier accessor.
        /// </summary>
        private static DbSet<EmailSendRecord> setChannelDataIsFullTypeNameSetExplicit(CustomDbContext context) => context.EmailSendRecords;

        /// <summary>
        /// Builds the report text by calling reportMethod through reflection on the main form with
        /// six arguments in fixed order, the last one false.
        /// </summary>
        private static string getPayloadNamesStoreOperationSetCanonicalizationContext(
            ref int state,
            ref int stage,
            ref int step,
            ref Main mainForm,
            ref object result,
            ref MethodInfo reportMethod,
            ref DefaultInterpolatedStringHandler messageHandler,
            User user,
            DateTime reportDate,
            List<object> apps,
            List<WebsiteViewModel> websites,
            DailyTaskUpdate taskUpdate)
        {
            // The argument array must match the target's parameter order and types, or Invoke
            // throws. An exception raised inside the report method arrives wrapped in
            // TargetInvocationException. A non-string return value throws InvalidCastException,
            // while a null return stays null.
            string report = (string)reportMethod.Invoke(mainForm, new object[] { user, reportDate, apps, websites, taskUpdate, false });
            // Stage is reset to 0 only after the call succeeds, so a failed invocation leaves the
            // caller's stage as it was.
            stage = 0;
            return report;
        }

        /// <summary>
        /// Creates a new instance of em with its parameterless constructor. This is the function
        /// stored in slot 0 of the pointer table.
        /// </summary>
        private static em AsyncProcessRequestLdindU() => new em();

        /// <summary>
        /// Projects each group of raw activity data to one AppUsageInSlot. Select is deferred, so
        /// the selector runs again on every enumeration of the result.
        /// </summary>
        private static IEnumerable<AppUsageInSlot> IIDENTITYAUTHORITYDOESDEFINITIONMATCHREFERENCEFLAGEXACTMATCHREQUIREDInvoke(
            IEnumerable<IGrouping<int, RawActivityData>> groups,
            Func<IGrouping<int, RawActivityData>, AppUsageInSlot> selector) => groups.Select(selector);

        /// <summary>
        /// Returns the form held in the sender's _hiddenForm field without creating or showing it.
        /// </summary>
        private static Form TransformMetadataSizesetReturnValue(AutomaticReportSender sender) => sender._hiddenForm;

        /// <summary>
        /// Start runs the state machine's MoveNext synchronously on the calling thread until it
        /// first awaits something that has not completed. The state machine is passed by ref so the
        /// builder works on the caller's instance rather than a copy.
        /// </summary>
        private static void IDynamicMessageSinkGetReferencedAssemblies(ref AsyncTaskMethodBuilder builder, ref fk stateMachine) => builder.Start(ref stateMachine);
}
