using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.EntityFrameworkCore;
using NLog;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Utility;
using Color = System.Drawing.Color;
using ControlCollection = System.Windows.Forms.Control.ControlCollection;
using Exception = System.Exception;
using Monitor = System.Threading.Monitor;
using Point = System.Drawing.Point;

namespace SeldeTro
{
    public partial class AutomaticReportSender
    {
		/// <summary>
		/// Runs one report step: it takes the monitor on lockObject, loads every
		/// ApplicationCategory whose UserId equals closure.user.Id, and starts walking
		/// groupedUsage. Every working value comes in by ref, so what this step writes is what the
		/// following steps see. The step ends by setting state to 67 and returning null. It does
		/// not touch flowKind or flowTarget.
		/// </summary>
		private static string collectionPartialTrustVisibleAssemblies(ref int state, ref int flowKind, ref int flowTarget, Exception exception, ref AutomaticReportSender.PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> otherItems, ref List<WebsiteViewModel> topWebsites, ref object lockObject, ref object buffer, ref int totalCount, ref int activeCount, ref int idleCount, ref DateTime periodStart, ref DateTime periodEnd, ref int dayCount, ref int averageMetric, ref int limitCount, ref int violationCount, ref List<TimeSpan> durations, ref List<TimeSpan> sessionDurations, ref TimeSpan totalDuration, ref TimeSpan longestDuration, ref DateTime rangeStart, ref DateTime rangeEnd, ref int weekNumber, ref int? minWeekHours, ref bool hasData, ref AutomaticReportSender.eq weekClosure, ref bool hasLimit, ref int requestCount, ref List<aa<object, int>> groupedUsage, ref List<ab<string, int, int>> appUsage, ref DailyMetric metric, ref ac<int, int> usagePair, ref Dictionary<string, int> usageCounts, ref bool lockTaken, ref ParameterExpression categoryParameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupedUsageEnumerator, ref AutomaticReportSender.er categoryClosure, ref string header, ref Dictionary<string, int> categoryTotals, ref string footer, ref int appCount, ref int siteCount, ref int ruleCount, ref string summary, ref int index, ref string title, ref string subject, ref string body, ref string greeting, ref string section, ref string tableHtml, ref string rowHtml, ref string cellHtml, ref string styleHtml, ref StringBuilder htmlBuilder, ref StringBuilderAppendInterpolatedStringHandler handler, ref string requestText, ref string ruleText, ref List<AccessRequestRecord>.Enumerator requestEnumerator, ref AccessRequestRecord request, ref string status, ref string appName, ref List<RulesBroken>.Enumerator ruleEnumerator, ref RulesBroken rule, ref IEnumerator<KeyValuePair<string, int>> countEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator metricEnumerator, ref DailyMetric currentMetric, ref DateTime addedDate, ref string ageText, ref string aggregateText, ref string appId, ref string allText, ref string andText, ref string appText, ref string imageText, ref int boxCount, ref AutomaticReportSender.es reportClosure, ref string categoryName, ref string configText, ref string comboText, ref int csvCount, ref int contextCount, ref List<ab<string, int, int>>.Enumerator appUsageEnumerator, ref ab<string, int, int> appUsageEntry, ref string dayText, ref string directoryText, ref string documentText, ref int domainCount, User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
		{
			// lockTaken turns true only once the monitor is actually held, which tells whoever
			// releases it whether Exit is needed. Monitor.Enter throws ArgumentException if
			// lockTaken is already true on entry, so it must come in false. This method does not
			// release the monitor, so it is still held when the method returns.
			Monitor.Enter(lockObject, ref lockTaken);
			// The categories are read from the shared context held on staticClassApplication.
			// Getting the DbSet only builds a query root, and nothing reaches the database until
			// ToList runs below.
			DbSet<ApplicationCategory> categorySet = staticClassApplication.ucCustomDbContextObj.ApplicationCategories;
			Type categoryType = typeof(ApplicationCategory);
			// A one-character array is built for the name of the lambda parameter. The same array
			// is also stored in buffer.
			char[] parameterName = new char[1];
			buffer = parameterName;
			((char[])buffer)[0] = unchecked((char)(155u ^ 248u));
			// new string copies the characters out of the array. Writing to buffer afterwards
			// therefore cannot change the name the parameter already has.
			ParameterExpression parameter = Expression.Parameter(categoryType, new string(parameterName));
			categoryParameter = parameter;
			// The predicate is built by hand as a lambda that compares the category's UserId
			// getter with the Id getter of closure.user. closure is wrapped as a constant and its
			// user field is read through Expression.Field, so the user id is taken from the
			// closure when the query runs rather than being fixed when the tree is built.
			// Expression.Property throws ArgumentNullException if either GetMethod lookup finds no
			// getter. ToList then runs the query and materialises the matching rows into
			// categories, which is empty when the user has none.
			categories = categorySet.Where(Expression.Lambda<Func<ApplicationCategory, bool>>(Expression.Equal(Expression.Property(categoryParameter, typeof(ApplicationCategory).GetMethod("get_UserId", Type.EmptyTypes)), Expression.Property(Expression.Field(Expression.Constant(closure, typeof(AutomaticReportSender.PeriodReportClosure)), typeof(AutomaticReportSender.PeriodReportClosure).GetField("user")), typeof(User).GetMethod("get_Id", Type.EmptyTypes))), new ParameterExpression[]
			{
				categoryParameter
			})).ToList<ApplicationCategory>();
			// List<T>.Enumerator is a struct, so it is written straight into the by-ref variable,
			// and later steps advance that same instance. The enumerator starts before the first
			// element, so MoveNext must be called before Current. Changing groupedUsage afterwards
			// makes the next MoveNext throw InvalidOperationException. groupedUsage must not be
			// null here.
			groupedUsageEnumerator = groupedUsage.GetEnumerator();
			// 67 is the next state. The null return carries no data.
			state = 67;
			return null;
		}
		/// <summary>
		/// Alpha is always 255, so the colour is fully opaque. Each of red, green and blue must lie
		/// in 0 to 255, otherwise FromArgb throws ArgumentException.
		/// </summary>
		private static Color getInfrastructureToDecimal(int red, int green, int blue)
		{
			return Color.FromArgb(red, green, blue);
		}
		/// <summary>
		/// The Point struct is boxed because the return type is object. A caller has to unbox it to
		/// read X and Y.
		/// </summary>
		private static object LocalDataStoreElementHMACMD(int x, int y)
		{
			return new Point(x, y);
		}
		private static AutomaticReportSender.eh ComparisonComparerStoreLocation()
		{
			return new AutomaticReportSender.eh();
		}
		/// <summary>
		/// Expression.New(type) needs a value type or a type with a parameterless constructor,
		/// otherwise it throws ArgumentException. The node only describes the construction and runs
		/// no constructor itself.
		/// </summary>
		private static NewExpression MaximumAllowedISoapMessage(Type type)
		{
			return Expression.New(type);
		}
		private static List<RawActivityData> FilterLevelgetIsAttached()
		{
			return new List<RawActivityData>();
		}
		/// <summary>
		/// Unlike the steps that pick a new state, this one leaves state as it is and sets only
		/// flowKind to 5 and flowTarget to 150. It returns null.
		/// </summary>
		private static string ControlThreadIsCompatibilitySwitchSet(ref int state, ref int flowKind, ref int flowTarget, Exception exception, ref AutomaticReportSender.PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> otherItems, ref List<WebsiteViewModel> topWebsites, ref object lockObject, ref object buffer, ref int totalCount, ref int activeCount, ref int idleCount, ref DateTime periodStart, ref DateTime periodEnd, ref int dayCount, ref int averageMetric, ref int limitCount, ref int violationCount, ref List<TimeSpan> durations, ref List<TimeSpan> sessionDurations, ref TimeSpan totalDuration, ref TimeSpan longestDuration, ref DateTime rangeStart, ref DateTime rangeEnd, ref int weekNumber, ref int? minWeekHours, ref bool hasData, ref AutomaticReportSender.eq weekClosure, ref bool hasLimit, ref int requestCount, ref List<aa<object, int>> groupedUsage, ref List<ab<string, int, int>> appUsage, ref DailyMetric metric, ref ac<int, int> usagePair, ref Dictionary<string, int> usageCounts, ref bool lockTaken, ref ParameterExpression categoryParameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupedUsageEnumerator, ref AutomaticReportSender.er categoryClosure, ref string header, ref Dictionary<string, int> categoryTotals, ref string footer, ref int appCount, ref int siteCount, ref int ruleCount, ref string summary, ref int index, ref string title, ref string subject, ref string body, ref string greeting, ref string section, ref string tableHtml, ref string rowHtml, ref string cellHtml, ref string styleHtml, ref StringBuilder htmlBuilder, ref StringBuilderAppendInterpolatedStringHandler handler, ref string requestText, ref string ruleText, ref List<AccessRequestRecord>.Enumerator requestEnumerator, ref AccessRequestRecord request, ref string status, ref string appName, ref List<RulesBroken>.Enumerator ruleEnumerator, ref RulesBroken rule, ref IEnumerator<KeyValuePair<string, int>> countEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator metricEnumerator, ref DailyMetric currentMetric, ref DateTime addedDate, ref string ageText, ref string aggregateText, ref string appId, ref string allText, ref string andText, ref string appText, ref string imageText, ref int boxCount, ref AutomaticReportSender.es reportClosure, ref string categoryName, ref string configText, ref string comboText, ref int csvCount, ref int contextCount, ref List<ab<string, int, int>>.Enumerator appUsageEnumerator, ref ab<string, int, int> appUsageEntry, ref string dayText, ref string directoryText, ref string documentText, ref int domainCount, User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
		{
			flowKind = 5;
			flowTarget = 150;
			return null;
		}
		private static ref DateTime getCodeBaseIsUnrestricted(object target, nint method, object[] arguments, int[] indices)
		{
			// Returns a reference, so writes through it change currentSlotStart on the SlotStartClosure instance
			// itself. target must be a SlotStartClosure, or the cast throws InvalidCastException. method,
			// arguments and indices are not used.
			return ref ((AutomaticReportSender.SlotStartClosure)target).currentSlotStart;
		}
		/// <summary>
		/// Select is deferred, so the selector runs once per group only as the result is
		/// enumerated, and again on each further enumeration. A null source or selector makes
		/// Select throw ArgumentNullException at once.
		/// </summary>
		private static IEnumerable<z<int, int, DateTime, DateTime>> DesktopDirectorygetExceptionFallback(IEnumerable<IGrouping<int, AppUserCurrentUsageDayWise>> source, Func<IGrouping<int, AppUserCurrentUsageDayWise>, z<int, int, DateTime, DateTime>> selector)
		{
			return source.Select(selector);
		}
		/// <summary>
		/// Start runs the state machine's MoveNext synchronously on the calling thread until its
		/// first await that has not completed. stateMachine is passed by ref so the machine is not
		/// copied before it starts.
		/// </summary>
		private static void AssemblyReferenceDependentAssemblyEntryDYN(ref AsyncTaskMethodBuilder builder, ref AutomaticReportSender.fo stateMachine)
		{
			builder.Start<AutomaticReportSender.fo>(ref stateMachine);
		}
		/// <summary>
		/// This only returns the DbSet held by the given context. No query is sent, and a null
		/// context throws NullReferenceException.
		/// </summary>
		private static DbSet<EmailSendRecord> setTypeInformationSurrogateSelector(CustomDbContext context)
		{
			return context.EmailSendRecords;
		}
		/// <summary>
		/// This returns whatever delegate the static field bmz holds at the time of the call.
		/// Nothing here creates or assigns it.
		/// </summary>
		private static Func<AppUserCurrentUsageDayWise, int> FindIndexBitArrayEnumeratorSimple()
		{
			return AutomaticReportSender.ReportLambdaCache.bmz;
		}
		/// <summary>
		/// Expression.Equal needs an equality operator between the two operand types, or one
		/// defined for them. Otherwise it throws InvalidOperationException when the node is built.
		/// </summary>
		private static BinaryExpression SecurityControlEvidenceIsUnknownSurrogate(Expression left, Expression right)
		{
			return Expression.Equal(left, right);
		}
		/// <summary>
		/// Disposing releases whatever the object holds. A null argument throws
		/// NullReferenceException, since no null check is made first.
		/// </summary>
		private static void MissingStartOfToken(IDisposable disposable)
		{
			disposable.Dispose();
		}
		private static AutomaticReportSender.UserDayClosure ActualValueInternalDecoderBestFitFallbackBuffer()
		{
			return new AutomaticReportSender.UserDayClosure();
		}
		private static Dictionary<string, int> AtanKeyValuePairs()
		{
			return new Dictionary<string, int>();
		}
		private static Color ConfigurationKeyContainerPermissionAttribute()
		{
			return Color.Gray;
		}
		/// <summary>
		/// This behaves the same as the other Dispose wrapper above, including the
		/// NullReferenceException on a null argument.
		/// </summary>
		private static void StringToIntConsoleCancelEventHandler(IDisposable disposable)
		{
			disposable.Dispose();
		}
		/// <summary>
		/// This returns the shared logger from staticClassApplication, so every caller writes
		/// through the same Logger instance.
		/// </summary>
		private static Logger GetSizeArrayGetNumberOfFrames()
		{
			return staticClassApplication.logger;
		}
		/// <summary>
		/// In Windows Forms, adding a control that already has a parent removes it from that
		/// parent's collection first. The control ends up as the last entry in controls.
		/// </summary>
		private static void FilterAttributeIEnumSTOREASSEMBLYFILE(ControlCollection controls, Control control)
		{
			controls.Add(control);
		}
		/// <summary>
		/// Queryable.OrderBy only extends the expression tree with an ascending sort on the date
		/// key. The sort runs where the query is executed, when the result is enumerated.
		/// </summary>
		private static IOrderedQueryable<AppUserCurrentUsageDayWiseFullDetails> StrongNameErrorInfogetXmlTypeName(IQueryable<AppUserCurrentUsageDayWiseFullDetails> source, Expression<Func<AppUserCurrentUsageDayWiseFullDetails, DateTime>> keySelector)
		{
			return Queryable.OrderBy<AppUserCurrentUsageDayWiseFullDetails, DateTime>(source, keySelector);
		}
		/// <summary>
		/// This step disposes the label enumerator, which releases nothing from the list itself,
		/// and then sets flowKind to 3. state and flowTarget are left unchanged.
		/// </summary>
		private static void DebuggerStepThroughAttributeIsArray(ref int state, ref int flowKind, ref int flowTarget, Exception exception, ref object buffer, ref TimeSpan duration, ref ChartArea chartArea, ref DefaultInterpolatedStringHandler textHandler, ref List<j<int, string>>.Enumerator labelEnumerator, ref AutomaticReportSender.SlotUsageClosure slotClosure, ref Color color, ref Series series, ref List<TimeSlotData>.Enumerator slotEnumerator, ref TimeSlotData slot, ref Func<AppUsageInSlot, bool> appFilter, ref AppUsageInSlot appUsage, ref double percentage, ref DataPoint dataPoint, ref Legend legend, ref DateTime slotStart, ref DateTime slotEnd, Chart chart, int slotMinutes, List<TimeSlotData> slots)
		{
			labelEnumerator.Dispose();
			flowKind = 3;
		}
		/// <summary>
		/// A null weekYear is stored as is, which clears any week value the record held before.
		/// </summary>
		private static void MemberInfoSerializationHolderStaticIndexRangePartitionForIList(EmailSendRecord record, int? weekYear)
		{
			record.WeekYear = weekYear;
		}
		private static void ParallelLoopStateIsImpersonating(TimeSlotData slot, List<AppUsageInSlot> topApps)
		{
			slot.TopApps = topApps;
		}
		/// <summary>
		/// Passing the declaring type's handle lets GetMethodFromHandle resolve methods of generic
		/// types. The overload that takes only a method handle throws ArgumentException for those.
		/// </summary>
		private static MethodBase KeepAliveDoNotVerify(RuntimeMethodHandle methodHandle, RuntimeTypeHandle typeHandle)
		{
			return MethodBase.GetMethodFromHandle(methodHandle, typeHandle);
		}
		/// <summary>
		/// As with every Monitor.Enter call here, lockTaken must be false on entry and becomes true
		/// once the monitor is held. The monitor is still held after this method returns.
		/// </summary>
		private static void ControlExceptionInArray(object lockObject, ref bool lockTaken)
		{
			Monitor.Enter(lockObject, ref lockTaken);
		}
		private static void MayCorruptAppDomaingetLastWriteTimeUtc(EmailSendRecord record, DateTime timestamp)
		{
			record.DtTimestamp = timestamp;
		}
		/// <summary>
		/// The formatting of seconds into text is done entirely by
		/// UtilityCl.ConvertSecondsToReadableTime. This method adds nothing to it.
		/// </summary>
		private static string IsDirtyLongRunning(int seconds)
		{
			return UtilityCl.ConvertSecondsToReadableTime(seconds);
		}
		/// <summary>
		/// This step reads the user's weekly minimum from closure.user and keeps it in minWeekHours
		/// for later steps. closure.user must be set, otherwise reading MinOneWeekHour throws
		/// NullReferenceException.
		/// </summary>
		private static string ProvideAssemblyEvidenceMajorRevision(ref int state, ref int flowKind, ref int flowTarget, Exception exception, ref AutomaticReportSender.PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> otherItems, ref List<WebsiteViewModel> topWebsites, ref object lockObject, ref object buffer, ref int totalCount, ref int activeCount, ref int idleCount, ref DateTime periodStart, ref DateTime periodEnd, ref int dayCount, ref int averageMetric, ref int limitCount, ref int violationCount, ref List<TimeSpan> durations, ref List<TimeSpan> sessionDurations, ref TimeSpan totalDuration, ref TimeSpan longestDuration, ref DateTime rangeStart, ref DateTime rangeEnd, ref int weekNumber, ref int? minWeekHours, ref bool hasData, ref AutomaticReportSender.eq weekClosure, ref bool hasLimit, ref int requestCount, ref List<aa<object, int>> groupedUsage, ref List<ab<string, int, int>> appUsage, ref DailyMetric metric, ref ac<int, int> usagePair, ref Dictionary<string, int> usageCounts, ref bool lockTaken, ref ParameterExpression categoryParameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupedUsageEnumerator, ref AutomaticReportSender.er categoryClosure, ref string header, ref Dictionary<string, int> categoryTotals, ref string footer, ref int appCount, ref int siteCount, ref int ruleCount, ref string summary, ref int index, ref string title, ref string subject, ref string body, ref string greeting, ref string section, ref string tableHtml, ref string rowHtml, ref string cellHtml, ref string styleHtml, ref StringBuilder htmlBuilder, ref StringBuilderAppendInterpolatedStringHandler handler, ref string requestText, ref string ruleText, ref List<AccessRequestRecord>.Enumerator requestEnumerator, ref AccessRequestRecord request, ref string status, ref string appName, ref List<RulesBroken>.Enumerator ruleEnumerator, ref RulesBroken rule, ref IEnumerator<KeyValuePair<string, int>> countEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator metricEnumerator, ref DailyMetric currentMetric, ref DateTime addedDate, ref string ageText, ref string aggregateText, ref string appId, ref string allText, ref string andText, ref string appText, ref string imageText, ref int boxCount, ref AutomaticReportSender.es reportClosure, ref string categoryName, ref string configText, ref string comboText, ref int csvCount, ref int contextCount, ref List<ab<string, int, int>>.Enumerator appUsageEnumerator, ref ab<string, int, int> appUsageEntry, ref string dayText, ref string directoryText, ref string documentText, ref int domainCount, User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
		{
			// When MinOneWeekHour is null, it is read as 0, meaning no minimum.
			minWeekHours = closure.user.MinOneWeekHour;
			// For example, MinOneWeekHour = 10 gives num 1 and state 63. A value of -2 gives num 0
			// and state 64.
			int num = (minWeekHours.GetValueOrDefault() > 0) ? 1 : 0;
			// Goes to state 63 when the weekly minimum is positive, and to 64 when it is zero,
			// negative or not set.
			state = 64 - num;
			// This step changes neither flowKind nor flowTarget.
			return null;
		}
		private static void SetLengthEnumCustomAttributes(ref AsyncTaskMethodBuilder builder, ref AutomaticReportSender.fj stateMachine)
		{
			builder.Start<AutomaticReportSender.fj>(ref stateMachine);
		}
		/// <summary>
		/// totalDuration is reset to zero before anything is added to it, so a sum left over from
		/// an earlier run cannot carry into this one.
		/// </summary>
		private static string getRootCodeGroupTailStream(ref int state, ref int flowKind, ref int flowTarget, Exception exception, ref AutomaticReportSender.PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> otherItems, ref List<WebsiteViewModel> topWebsites, ref object lockObject, ref object buffer, ref int totalCount, ref int activeCount, ref int idleCount, ref DateTime periodStart, ref DateTime periodEnd, ref int dayCount, ref int averageMetric, ref int limitCount, ref int violationCount, ref List<TimeSpan> durations, ref List<TimeSpan> sessionDurations, ref TimeSpan totalDuration, ref TimeSpan longestDuration, ref DateTime rangeStart, ref DateTime rangeEnd, ref int weekNumber, ref int? minWeekHours, ref bool hasData, ref AutomaticReportSender.eq weekClosure, ref bool hasLimit, ref int requestCount, ref List<aa<object, int>> groupedUsage, ref List<ab<string, int, int>> appUsage, ref DailyMetric metric, ref ac<int, int> usagePair, ref Dictionary<string, int> usageCounts, ref bool lockTaken, ref ParameterExpression categoryParameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupedUsageEnumerator, ref AutomaticReportSender.er categoryClosure, ref string header, ref Dictionary<string, int> categoryTotals, ref string footer, ref int appCount, ref int siteCount, ref int ruleCount, ref string summary, ref int index, ref string title, ref string subject, ref string body, ref string greeting, ref string section, ref string tableHtml, ref string rowHtml, ref string cellHtml, ref string styleHtml, ref StringBuilder htmlBuilder, ref StringBuilderAppendInterpolatedStringHandler handler, ref string requestText, ref string ruleText, ref List<AccessRequestRecord>.Enumerator requestEnumerator, ref AccessRequestRecord request, ref string status, ref string appName, ref List<RulesBroken>.Enumerator ruleEnumerator, ref RulesBroken rule, ref IEnumerator<KeyValuePair<string, int>> countEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator metricEnumerator, ref DailyMetric currentMetric, ref DateTime addedDate, ref string ageText, ref string aggregateText, ref string appId, ref string allText, ref string andText, ref string appText, ref string imageText, ref int boxCount, ref AutomaticReportSender.es reportClosure, ref string categoryName, ref string configText, ref string comboText, ref int csvCount, ref int contextCount, ref List<ab<string, int, int>>.Enumerator appUsageEnumerator, ref ab<string, int, int> appUsageEntry, ref string dayText, ref string directoryText, ref string documentText, ref int domainCount, User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
		{
			totalDuration = TimeSpan.Zero;
			// Any only checks whether there is at least one session duration. A null list throws
			// ArgumentNullException.
			int num = sessionDurations.Any<TimeSpan>() ? 1 : 0;
			// This gives state 55 when at least one session duration exists, and 54 when the list
			// is empty.
			state = num + 54;
			return null;
		}
		private static string LibrarysetSoapAction(ref int state, ref int flowKind, ref int flowTarget, Exception exception, ref AutomaticReportSender.PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> otherItems, ref List<WebsiteViewModel> topWebsites, ref object lockObject, ref object buffer, ref int totalCount, ref int activeCount, ref int idleCount, ref DateTime periodStart, ref DateTime periodEnd, ref int dayCount, ref int averageMetric, ref int limitCount, ref int violationCount, ref List<TimeSpan> durations, ref List<TimeSpan> sessionDurations, ref TimeSpan totalDuration, ref TimeSpan longestDuration, ref DateTime rangeStart, ref DateTime rangeEnd, ref int weekNumber, ref int? minWeekHours, ref bool hasData, ref AutomaticReportSender.eq weekClosure, ref bool hasLimit, ref int requestCount, ref List<aa<object, int>> groupedUsage, ref List<ab<string, int, int>> appUsage, ref DailyMetric metric, ref ac<int, int> usagePair, ref Dictionary<string, int> usageCounts, ref bool lockTaken, ref ParameterExpression categoryParameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupedUsageEnumerator, ref AutomaticReportSender.er categoryClosure, ref string header, ref Dictionary<string, int> categoryTotals, ref string footer, ref int appCount, ref int siteCount, ref int ruleCount, ref string summary, ref int index, ref string title, ref string subject, ref string body, ref string greeting, ref string section, ref string tableHtml, ref string rowHtml, ref string cellHtml, ref string styleHtml, ref StringBuilder htmlBuilder, ref StringBuilderAppendInterpolatedStringHandler handler, ref string requestText, ref string ruleText, ref List<AccessRequestRecord>.Enumerator requestEnumerator, ref AccessRequestRecord request, ref string status, ref string appName, ref List<RulesBroken>.Enumerator ruleEnumerator, ref RulesBroken rule, ref IEnumerator<KeyValuePair<string, int>> countEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator metricEnumerator, ref DailyMetric currentMetric, ref DateTime addedDate, ref string ageText, ref string aggregateText, ref string appId, ref string allText, ref string andText, ref string appText, ref string imageText, ref int boxCount, ref AutomaticReportSender.es reportClosure, ref string categoryName, ref string configText, ref string comboText, ref int csvCount, ref int contextCount, ref List<ab<string, int, int>>.Enumerator appUsageEnumerator, ref ab<string, int, int> appUsageEntry, ref string dayText, ref string directoryText, ref string documentText, ref int domainCount, User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
		{
			// Each call advances the shared count enumerator by one entry. After it returns false,
			// Current must not be read.
			int num = countEnumerator.MoveNext() ? 1 : 0;
			// With an entry available, num is 1 and state becomes 127. When the enumeration is
			// finished, num is 0 and state becomes 129, so the two cases are two states apart.
			state = 129 - num * 2;
			return null;
		}
		/// <summary>
		/// The minutes are converted as a double, so fractions are kept. For example, 90 gives 1
		/// hour 30 minutes and 2.5 gives 2 minutes 30 seconds. NaN throws ArgumentException, and
		/// values beyond the TimeSpan range throw OverflowException.
		/// </summary>
		private static TimeSpan BeginThreadAffinityCreateNodeCallback(double minutes)
		{
			return TimeSpan.FromMinutes(minutes);
		}
		private static string IsNestedPublicFieldMetadata(ref int state, ref int flowKind, ref int flowTarget, Exception exception, ref AutomaticReportSender.PeriodReportClosure closure, ref StringBuilder builder, ref List<object> items, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime reportDate, ref List<object> otherItems, ref List<WebsiteViewModel> topWebsites, ref object lockObject, ref object buffer, ref int totalCount, ref int activeCount, ref int idleCount, ref DateTime periodStart, ref DateTime periodEnd, ref int dayCount, ref int averageMetric, ref int limitCount, ref int violationCount, ref List<TimeSpan> durations, ref List<TimeSpan> sessionDurations, ref TimeSpan totalDuration, ref TimeSpan longestDuration, ref DateTime rangeStart, ref DateTime rangeEnd, ref int weekNumber, ref int? minWeekHours, ref bool hasData, ref AutomaticReportSender.eq weekClosure, ref bool hasLimit, ref int requestCount, ref List<aa<object, int>> groupedUsage, ref List<ab<string, int, int>> appUsage, ref DailyMetric metric, ref ac<int, int> usagePair, ref Dictionary<string, int> usageCounts, ref bool lockTaken, ref ParameterExpression categoryParameter, ref List<ApplicationCategory> categories, ref List<aa<object, int>>.Enumerator groupedUsageEnumerator, ref AutomaticReportSender.er categoryClosure, ref string header, ref Dictionary<string, int> categoryTotals, ref string footer, ref int appCount, ref int siteCount, ref int ruleCount, ref string summary, ref int index, ref string title, ref string subject, ref string body, ref string greeting, ref string section, ref string tableHtml, ref string rowHtml, ref string cellHtml, ref string styleHtml, ref StringBuilder htmlBuilder, ref StringBuilderAppendInterpolatedStringHandler handler, ref string requestText, ref string ruleText, ref List<AccessRequestRecord>.Enumerator requestEnumerator, ref AccessRequestRecord request, ref string status, ref string appName, ref List<RulesBroken>.Enumerator ruleEnumerator, ref RulesBroken rule, ref IEnumerator<KeyValuePair<string, int>> countEnumerator, ref KeyValuePair<string, int> countEntry, ref List<DailyMetric>.Enumerator metricEnumerator, ref DailyMetric currentMetric, ref DateTime addedDate, ref string ageText, ref string aggregateText, ref string appId, ref string allText, ref string andText, ref string appText, ref string imageText, ref int boxCount, ref AutomaticReportSender.es reportClosure, ref string categoryName, ref string configText, ref string comboText, ref int csvCount, ref int contextCount, ref List<ab<string, int, int>>.Enumerator appUsageEnumerator, ref ab<string, int, int> appUsageEntry, ref string dayText, ref string directoryText, ref string documentText, ref int domainCount, User user, DateTime fromDate, DateTime toDate, AutomaticReportSender sender)
		{
			// Average runs only after the Any check finds metrics, since Average throws
			// InvalidOperationException on an empty sequence. The int cast truncates the result, so values of 5, 6 and 12 give
			// 7.67, which is stored as 7. The selector delegate is created once and cached in a
			// static field.
			int num = dailyMetrics.Any<DailyMetric>() ? 1 : 0;
			// When there are no metrics, averageMetric is not written at all, so it keeps whatever
			// value it held before this step.
			if (num == 1)
			{
				averageMetric = (int)dailyMetrics.Average(AutomaticReportSender.ReportLambdaCache.ActiveSecondsSelector ?? (AutomaticReportSender.ReportLambdaCache.ActiveSecondsSelector = new Func<DailyMetric, int>(AutomaticReportSender.ReportLambdaCache.Instance.ActiveSecondsOf)));
			}
			// This gives state 49 after an average has been taken, and 48 when dailyMetrics is
			// empty.
			state = num + 48;
			return null;
		}
		/// <summary>
		/// value must be assignable to type, or be null when type is a reference or nullable type.
		/// Otherwise Expression.Constant throws ArgumentException.
		/// </summary>
		private static ConstantExpression CreateValueCallbackChannel(object value, Type type)
		{
			return Expression.Constant(value, type);
		}
		/// <summary>
		/// This is the same acquire as the other Monitor.Enter wrappers. lockTaken must come in
		/// false, and the monitor is not released here.
		/// </summary>
		private static void EnumApplicationPrivateFilessetDenySetInstance(object lockObject, ref bool lockTaken)
		{
			Monitor.Enter(lockObject, ref lockTaken);
		}
		/// <summary>
		/// This step only picks the next state from isActive. The other by-ref values, the user
		/// name, the summary and the device name are not read or changed.
		/// </summary>
		private static string IBindCtxRTDynamicMethod(ref int state, ref int flowKind, ref int flowTarget, ref bool hasEntries, ref bool isActive, ref object buffer, ref string title, ref string line, ref DefaultInterpolatedStringHandler textHandler, ref string result, ref int minutes, string userName, PcActivitySummary summary, string deviceName)
		{
			int num = isActive ? 1 : 0;
			// For example, isActive true gives state 7 and false gives state 6. flowKind and
			// flowTarget are left unchanged.
			state = num + 6;
			return null;
		}
    }
}
