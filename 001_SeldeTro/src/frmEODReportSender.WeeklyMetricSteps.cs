/*
 * Holds part of the report form's weekly-metric and report-sending logic as static step methods,
 * plus small helpers that reach the form's fields, controls, EF Core, LINQ, Newtonsoft.Json and
 * WinForms members. Each step method receives the caller's locals by ref, so every assignment
 * lands in the caller's own variables. Each step also writes a numeric code into state (sometimes
 * state2 and state3) that picks the next step. Every step returns a default (null) value, so the
 * caller must read the ref variables and state, not the return value. The caller must pass the
 * same variables to every step, or values computed earlier are lost.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using SeldeTro;
using System.Drawing;
using System.Text;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json.Linq;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Closes one week of the weekly breakdown. It stores that week's totals in weeklyMetrics,
        /// moves weekStart to the day after weekEnd, and picks the next code depending on whether
        /// the new weekStart still falls inside the period. weekEnd, the week totals and the login
        /// and logout lists are not reset here, so whatever runs next for a new week must refresh
        /// them.
        /// </summary>
        private static string getTypeTokenADEra(ref int state, ref int state2, ref int state3, Exception error, ref frmEODReportSender.jc frame, ref StringBuilder builder, ref List<object> rows, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref List<WeeklyMetric> weeklyMetrics, ref DateTime weekStart, ref DateTime weekEnd, ref int weekTotal, ref int weekActive, ref int weekIdle, ref DateTime weekFirstActivity, ref DateTime weekLastActivity, ref List<TimeSpan> weekLoginTimes, ref List<TimeSpan> weekLogoutTimes, ref DateTime reportDate, ref List<object> orgRows, ref List<WebsiteViewModel> selectedWebsites, ref object excelReport, ref object pdfReport, ref int totalTime, ref int activeTime, ref int idleTime, ref DateTime firstActivity, ref DateTime lastActivity, ref TimeSpan avgLoginTime, ref TimeSpan avgLogoutTime, ref int activeDays, ref int workingDays, ref int daysCount, ref int avgTotalTime, ref List<TimeSpan> usageDurations, ref List<TimeSpan> idleDurations, ref TimeSpan avgUsage, ref TimeSpan avgIdle, ref DateTime rangeStart, ref DateTime rangeEnd, ref int expectedHours, ref Nullable<int> minWeekHours, ref bool hasTarget, ref frmEODReportSender.DailyGoalClosure innerFrame, ref bool targetMet, ref int appCount, ref List<aa<object, int>> topApps, ref List<ab<string, int, int>> topSites, ref string text1, ref string text2, ref string text3, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref StringBuilder htmlBuilder, ref StringBuilderAppendInterpolatedStringHandler appendHandler, ref string text10, ref string text11, ref List<WeeklyMetric>.Enumerator weekEnumerator, ref WeeklyMetric week, ref DefaultInterpolatedStringHandler interpolation, ref string text12, ref string text13, ref TimeSpan weekAvgLogin, ref string text14, ref string text15, ref DateTime day, ref string text16, ref string text17, ref string text18, ref string text19, ref List<aa<object, int>>.Enumerator appEnumerator, ref frmEODReportSender.TopAppClosure appEntry, ref NewRunningApp app, ref string text20, ref string text21, ref string text22, ref int rank, ref List<ab<string, int, int>>.Enumerator siteEnumerator, ref ab<string, int, int> site, ref string text23, ref string text24, ref string text25, ref int index, ref DateTime periodStart, ref DateTime periodEnd, frmEODReportSender form, User user)
        {
            // avgLogoutTime is set to the average of the week's logout times before the record is
            // built, or TimeSpan.Zero when the week has none.
            TimeSpan zero = TimeSpan.Zero;
            // Averaging ticks turns times of day into one time of day. For example, logouts at
            // 17:00 and 18:00 average to 17:30. The long cast drops any fractional tick. A null
            // list and an empty list both take the zero branch, so Average never runs on an empty
            // sequence, which would throw.
            avgLogoutTime = weekLogoutTimes != null && weekLogoutTimes.Any() ? TimeSpan.FromTicks((long)weekLogoutTimes.Average(t => t.Ticks)) : zero;
            // The ints, DateTimes and TimeSpans are copied into the record as they stand now, so
            // later changes to weekTotal and the other week variables do not alter this week's
            // record. avgLoginTime is used as currently held in the shared variable; this method
            // does not recompute it.
            weeklyMetrics.Add(new WeeklyMetric
            {
                WeekStart = weekStart,
                WeekEnd = weekEnd,
                TotalTime = weekTotal,
                ActiveTime = weekActive,
                IdleTime = weekIdle,
                FirstActivity = weekFirstActivity,
                LastActivity = weekLastActivity,
                AvgLoginTime = avgLoginTime,
                AvgLogoutTime = avgLogoutTime
            });
            // The next week starts on the day after weekEnd. For example, if weekEnd falls on day
            // 7 of the period, the next weekStart is day 8.
            DateTime nextWeekStart = weekEnd.AddDays(1d);
            weekStart = nextWeekStart;
            // The test is inclusive: a week that starts exactly on periodEnd still gets code 241.
            // Only a start strictly after periodEnd yields 273.
            state = weekStart <= periodEnd ? 241 : 273;
            // The string result is always null; the work is carried out through the ref
            // parameters.
            string result = default(string);
            return result;
        }

        /// <summary>
        /// Copies the selected user's MinOneWeekHour into minWeekHours. It sets code 304 when the
        /// user has a value, whatever that value is, and 306 when it is null.
        /// </summary>
        private static string CMSSECTIONIDsetApplicationId(ref int state, ref int state2, ref int state3, Exception error, ref frmEODReportSender.jc frame, ref StringBuilder builder, ref List<object> rows, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref List<WeeklyMetric> weeklyMetrics, ref DateTime weekStart, ref DateTime weekEnd, ref int weekTotal, ref int weekActive, ref int weekIdle, ref DateTime weekFirstActivity, ref DateTime weekLastActivity, ref List<TimeSpan> weekLoginTimes, ref List<TimeSpan> weekLogoutTimes, ref DateTime reportDate, ref List<object> orgRows, ref List<WebsiteViewModel> selectedWebsites, ref object excelReport, ref object pdfReport, ref int totalTime, ref int activeTime, ref int idleTime, ref DateTime firstActivity, ref DateTime lastActivity, ref TimeSpan avgLoginTime, ref TimeSpan avgLogoutTime, ref int activeDays, ref int workingDays, ref int daysCount, ref int avgTotalTime, ref List<TimeSpan> usageDurations, ref List<TimeSpan> idleDurations, ref TimeSpan avgUsage, ref TimeSpan avgIdle, ref DateTime rangeStart, ref DateTime rangeEnd, ref int expectedHours, ref Nullable<int> minWeekHours, ref bool hasTarget, ref frmEODReportSender.DailyGoalClosure innerFrame, ref bool targetMet, ref int appCount, ref List<aa<object, int>> topApps, ref List<ab<string, int, int>> topSites, ref string text1, ref string text2, ref string text3, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref StringBuilder htmlBuilder, ref StringBuilderAppendInterpolatedStringHandler appendHandler, ref string text10, ref string text11, ref List<WeeklyMetric>.Enumerator weekEnumerator, ref WeeklyMetric week, ref DefaultInterpolatedStringHandler interpolation, ref string text12, ref string text13, ref TimeSpan weekAvgLogin, ref string text14, ref string text15, ref DateTime day, ref string text16, ref string text17, ref string text18, ref string text19, ref List<aa<object, int>>.Enumerator appEnumerator, ref frmEODReportSender.TopAppClosure appEntry, ref NewRunningApp app, ref string text20, ref string text21, ref string text22, ref int rank, ref List<ab<string, int, int>>.Enumerator siteEnumerator, ref ab<string, int, int> site, ref string text23, ref string text24, ref string text25, ref int index, ref DateTime periodStart, ref DateTime periodEnd, frmEODReportSender form, User user)
        {
            Nullable<int> weekHours = user.MinOneWeekHour;
            minWeekHours = weekHours;
            // Only null versus non-null matters here. A stored value of 0 or less still yields
            // 304.
            state = minWeekHours.HasValue ? 304 : 306;
            string result = default(string);
            return result;
        }

        /// <summary>
        /// Passes the key straight through and returns whatever the lookup returns.
        /// </summary>
        private static string MultiStringGetCultureInfoByIetfLanguageTag(string key)
        {
            return SeldeTro.Localization.L.Get(key);
        }

        /// <summary>
        /// This and the following one-line accessors take the form as a parameter so that static
        /// code can read its private fields and designer controls.
        /// </summary>
        private static int StoreOperationMetadataPropertyUnsafeQueueUserWorkItem(frmEODReportSender form)
        {
            return form._maxEmailsPerDay;
        }

        private static SeldeTro.BusinessLogic.User ImportAsArmUserClaims(frmEODReportSender form)
        {
            return form._selectedUser;
        }

        /// <summary>
        /// Adds a subscription without removing any earlier one. Calling this twice with the same
        /// handler makes it run twice on each resize.
        /// </summary>
        private static void PopGetXmlNamespaceForMethodResponse(Control control, EventHandler handler)
        {
            control.Resize += handler;
        }

        private static void ISTOREBINDREFERENCETOASSEMBLYFLAGSObjectWithMapAssemId(frmEODReportSender form)
        {
            // Delegates to the form's own save routine; nothing is persisted by this wrapper
            // itself.
            form.SaveMaxEmailsSetting();
        }

        private static RadioButton MinimumsetLocalizationResources(frmEODReportSender form)
        {
            return form.rbWeeklySnapshot;
        }

        private static MonthCalendar DenyOnlyPrimarySidXmlStringToSecurityObject(frmEODReportSender form)
        {
            return form.monthCalendar1;
        }

        private static GroupBox IsLittleEndianReadOnlyPermissionSet(frmEODReportSender form)
        {
            return form.grpUserSelection;
        }

        private static GroupBox GenericReadIVector(frmEODReportSender form)
        {
            return form.groupBox1;
        }

        /// <summary>
        /// Decides whether an email step has an attachment and a summary to include. An attachment
        /// counts only when the path is neither null nor empty. For example, "" gives hasAttachment
        /// false and code 87, while any non-empty path gives 88 even if no file exists there.
        /// hasSummary is recorded but does not affect the code chosen. subject, body, recipients
        /// and count are not touched.
        /// </summary>
        private static string ResetAbortCustomAttributeNamedParameter(ref int state, ref int state2, ref int state3, ref bool hasAttachment, ref bool hasSummary, ref object result, ref string subject, ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler handler, ref string body, ref string recipients, ref int count, string attachmentPath, SeldeTro.BusinessLogic.PcActivitySummary summary, string userName)
        {
            bool attachmentPresent = !String.IsNullOrEmpty(attachmentPath);
            hasAttachment = attachmentPresent;
            bool summaryPresent = summary != null;
            hasSummary = summaryPresent;
            state = hasAttachment ? 88 : 87;
            string item = default(string);
            return item;
        }

        /// <summary>
        /// AsyncTaskMethodBuilder.Start runs the state machine's MoveNext on the calling thread
        /// until the first await that does not complete at once. The machine is passed by ref so
        /// the builder advances the caller's instance, not a copy.
        /// </summary>
        private static void PropertyAttributesPosition(ref System.Runtime.CompilerServices.AsyncTaskMethodBuilder builder, ref frmEODReportSender.kd stateMachine)
        {
            builder.Start(ref stateMachine);
        }

        /// <summary>
        /// Replaces the static array with a new two-slot array of raw function-pointer addresses.
        /// Slot 0 holds the parameterless method returning a Color, and slot 1 holds the method
        /// taking a control and a Color. Any code that reads the array by index depends on this
        /// slot order and on these exact signatures.
        /// </summary>
        private static unsafe void grfStateBitsIStructuralEquatable()
        {
            setKeyPasswordRuntimeMethodInfo = new nint[2];
            setKeyPasswordRuntimeMethodInfo[0] = (nint)(delegate*<System.Drawing.Color>)(&getSecondClaims);
            setKeyPasswordRuntimeMethodInfo[1] = (nint)(delegate*<Control, System.Drawing.Color, void>)(&GetStandardSandboxMetadataSectionCompatibleFrameworksData);
        }

        /// <summary>
        /// DbSet.Add only starts tracking the record in the Added state. Nothing reaches the
        /// database until SaveChanges is called on the owning context.
        /// </summary>
        private static Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<SeldeTro.BusinessLogic.EmailSendRecord> getFaultCodeWellKnownClientTypeEntry(Microsoft.EntityFrameworkCore.DbSet<EmailSendRecord> records, EmailSendRecord record)
        {
            return records.Add(record);
        }

        /// <summary>
        /// Monitor.Exit throws SynchronizationLockException if the calling thread does not hold the
        /// lock on this object. It must pair with an earlier Monitor.Enter on the same object and
        /// thread.
        /// </summary>
        private static void getOpenNotation(object lockObject)
        {
            System.Threading.Monitor.Exit(lockObject);
        }

        /// <summary>
        /// The List indexer throws ArgumentOutOfRangeException when index is negative or not less
        /// than Count.
        /// </summary>
        private static SeldeTro.BusinessLogic.NewRunningApp getUsagePatternsInverseQ(List<SeldeTro.BusinessLogic.NewRunningApp> apps, int index)
        {
            return apps[index];
        }

        /// <summary>
        /// String + treats a null operand as empty, so a null in either argument never throws here.
        /// </summary>
        private static string GetApplicationManifestBytesgetCodePage(string first, string second)
        {
            return first + second;
        }

        /// <summary>
        /// DbContext.Update attaches the entity and marks it for update; the change is written only
        /// on SaveChanges. An entity already tracked under the same key by another instance causes
        /// an exception.
        /// </summary>
        private static Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<loggedUser> ReorderArgumentArrayEventDataAttribute(DbContext context, loggedUser entity)
        {
            return context.Update(entity);
        }

        /// <summary>
        /// Always returns 0m.
        /// </summary>
        private static decimal FuncgetFormatJapaneseFirstYearAsANumber()
        {
            return decimal.Zero;
        }

        /// <summary>
        /// Returns the value of the shared static field at the moment of the call; it may be null
        /// if that field was never set.
        /// </summary>
        private static loggedUser wReservedTypeNameBuilder()
        {
            return staticClassApplication.loggedUserObj;
        }

        private static void EventKeywordsPascal(frmEODReportSender form)
        {
            form.LoadUsersIntoComboBox();
        }

        /// <summary>
        /// Assigning Text on a WinForms control must happen on the thread that created it.
        /// </summary>
        private static void getIsFamilyGetDomain(Control control, string text)
        {
            control.Text = text;
        }

        private static System.Func<SeldeTro.BusinessLogic.User, bool> getIsAssemblygetInputBlockSize()
        {
            return frmEODReportSender.hv.cpq;
        }

        /// <summary>
        /// IQueryable.Where only adds the predicate to the expression tree. With EF Core, the
        /// filter is translated and run by the database when the query is enumerated.
        /// </summary>
        private static System.Linq.IQueryable<SeldeTro.BusinessLogic.DailyTaskUpdate> QuestionmarkSerialize(System.Linq.IQueryable<SeldeTro.BusinessLogic.DailyTaskUpdate> source, System.Linq.Expressions.Expression<System.Func<SeldeTro.BusinessLogic.DailyTaskUpdate, bool>> predicate)
        {
            return source.Where(predicate);
        }

        /// <summary>
        /// Enumerable.Where runs the delegate in memory, lazily, once per element each time the
        /// result is enumerated.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<SeldeTro.BusinessLogic.DomainVisitedList> ContractClassForAttributeDateTimeStyles(System.Collections.Generic.IEnumerable<DomainVisitedList> source, System.Func<DomainVisitedList, bool> predicate)
        {
            return source.Where(predicate);
        }

        private static void getProviderTypeIsMailNewsDisplay()
        {
            setDefaultThreadCurrentCulturePercentNegativePattern();
        }

        /// <summary>
        /// Expression.Property with a MethodInfo resolves the property that owns this accessor and
        /// throws when the method is not a property accessor.
        /// </summary>
        private static System.Linq.Expressions.MemberExpression MetadataTokenGetEventProps(System.Linq.Expressions.Expression instance, System.Reflection.MethodInfo getter)
        {
            return System.Linq.Expressions.Expression.Property(instance, getter);
        }

        private static void AccountKrbtgtSidAclRevision()
        {
            SetGetMethodbstrHelpFile();
        }

        /// <summary>
        /// Builds the period averages from dailyMetrics. It stores the truncated average of the
        /// per-day value as avgTotalTime, filters and projects the days into the usage and idle
        /// duration lists, and chooses code 281 when at least one usage duration exists, else 280.
        /// </summary>
        private static string getAsBstrBinaryObjectWithMapTyped(ref int state, ref int state2, ref int state3, Exception error, ref frmEODReportSender.jc frame, ref StringBuilder builder, ref List<object> rows, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref List<WeeklyMetric> weeklyMetrics, ref DateTime weekStart, ref DateTime weekEnd, ref int weekTotal, ref int weekActive, ref int weekIdle, ref DateTime weekFirstActivity, ref DateTime weekLastActivity, ref List<TimeSpan> weekLoginTimes, ref List<TimeSpan> weekLogoutTimes, ref DateTime reportDate, ref List<object> orgRows, ref List<WebsiteViewModel> selectedWebsites, ref object excelReport, ref object pdfReport, ref int totalTime, ref int activeTime, ref int idleTime, ref DateTime firstActivity, ref DateTime lastActivity, ref TimeSpan avgLoginTime, ref TimeSpan avgLogoutTime, ref int activeDays, ref int workingDays, ref int daysCount, ref int avgTotalTime, ref List<TimeSpan> usageDurations, ref List<TimeSpan> idleDurations, ref TimeSpan avgUsage, ref TimeSpan avgIdle, ref DateTime rangeStart, ref DateTime rangeEnd, ref int expectedHours, ref Nullable<int> minWeekHours, ref bool hasTarget, ref frmEODReportSender.DailyGoalClosure innerFrame, ref bool targetMet, ref int appCount, ref List<aa<object, int>> topApps, ref List<ab<string, int, int>> topSites, ref string text1, ref string text2, ref string text3, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref StringBuilder htmlBuilder, ref StringBuilderAppendInterpolatedStringHandler appendHandler, ref string text10, ref string text11, ref List<WeeklyMetric>.Enumerator weekEnumerator, ref WeeklyMetric week, ref DefaultInterpolatedStringHandler interpolation, ref string text12, ref string text13, ref TimeSpan weekAvgLogin, ref string text14, ref string text15, ref DateTime day, ref string text16, ref string text17, ref string text18, ref string text19, ref List<aa<object, int>>.Enumerator appEnumerator, ref frmEODReportSender.TopAppClosure appEntry, ref NewRunningApp app, ref string text20, ref string text21, ref string text22, ref int rank, ref List<ab<string, int, int>>.Enumerator siteEnumerator, ref ab<string, int, int> site, ref string text23, ref string text24, ref string text25, ref int index, ref DateTime periodStart, ref DateTime periodEnd, frmEODReportSender form, User user)
        {
            // dailyMetrics must hold at least one element, because Enumerable.Average throws
            // InvalidOperationException on an empty sequence. The int cast truncates: daily values
            // 100 and 101 average to 100.5 and are stored as 100.
            int average = (int)dailyMetrics.Average(new Func<DailyMetric, int>(frmEODReportSender.hv.cpn.ctv));
            avgTotalTime = average;
            // ToList materializes both lists now, so later changes to dailyMetrics do not change
            // usageDurations or idleDurations.
            List<TimeSpan> usage = dailyMetrics.Where(new Func<DailyMetric, bool>(frmEODReportSender.hv.cpn.cvx)).Select(new Func<DailyMetric, TimeSpan>(frmEODReportSender.hv.cpn.cuq)).ToList();
            usageDurations = usage;
            List<TimeSpan> idle = dailyMetrics.Where(new Func<DailyMetric, bool>(frmEODReportSender.hv.cpn.csx)).Select(new Func<DailyMetric, TimeSpan>(frmEODReportSender.hv.cpn.cvp)).ToList();
            idleDurations = idle;
            // Only the usage list decides the code; an empty idle list with some usage still gives
            // 281.
            state = usageDurations.Any() ? 281 : 280;
            string result = default(string);
            return result;
        }

        /// <summary>
        /// Re-reads MinOneWeekHour and picks 305 when it is positive and 306 otherwise. For
        /// example, 40 gives 305, while 0 or a negative number gives 306. Reading .Value throws
        /// InvalidOperationException if the user's value is null, so this step needs a non-null
        /// MinOneWeekHour.
        /// </summary>
        private static string UninstalledToUpper(ref int state, ref int state2, ref int state3, Exception error, ref frmEODReportSender.jc frame, ref StringBuilder builder, ref List<object> rows, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref List<WeeklyMetric> weeklyMetrics, ref DateTime weekStart, ref DateTime weekEnd, ref int weekTotal, ref int weekActive, ref int weekIdle, ref DateTime weekFirstActivity, ref DateTime weekLastActivity, ref List<TimeSpan> weekLoginTimes, ref List<TimeSpan> weekLogoutTimes, ref DateTime reportDate, ref List<object> orgRows, ref List<WebsiteViewModel> selectedWebsites, ref object excelReport, ref object pdfReport, ref int totalTime, ref int activeTime, ref int idleTime, ref DateTime firstActivity, ref DateTime lastActivity, ref TimeSpan avgLoginTime, ref TimeSpan avgLogoutTime, ref int activeDays, ref int workingDays, ref int daysCount, ref int avgTotalTime, ref List<TimeSpan> usageDurations, ref List<TimeSpan> idleDurations, ref TimeSpan avgUsage, ref TimeSpan avgIdle, ref DateTime rangeStart, ref DateTime rangeEnd, ref int expectedHours, ref Nullable<int> minWeekHours, ref bool hasTarget, ref frmEODReportSender.DailyGoalClosure innerFrame, ref bool targetMet, ref int appCount, ref List<aa<object, int>> topApps, ref List<ab<string, int, int>> topSites, ref string text1, ref string text2, ref string text3, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref StringBuilder htmlBuilder, ref StringBuilderAppendInterpolatedStringHandler appendHandler, ref string text10, ref string text11, ref List<WeeklyMetric>.Enumerator weekEnumerator, ref WeeklyMetric week, ref DefaultInterpolatedStringHandler interpolation, ref string text12, ref string text13, ref TimeSpan weekAvgLogin, ref string text14, ref string text15, ref DateTime day, ref string text16, ref string text17, ref string text18, ref string text19, ref List<aa<object, int>>.Enumerator appEnumerator, ref frmEODReportSender.TopAppClosure appEntry, ref NewRunningApp app, ref string text20, ref string text21, ref string text22, ref int rank, ref List<ab<string, int, int>>.Enumerator siteEnumerator, ref ab<string, int, int> site, ref string text23, ref string text24, ref string text25, ref int index, ref DateTime periodStart, ref DateTime periodEnd, frmEODReportSender form, User user)
        {
            Nullable<int> weekHours = user.MinOneWeekHour;
            minWeekHours = weekHours;
            state = minWeekHours.Value > 0 ? 305 : 306;
            string result = default(string);
            return result;
        }

        /// <summary>
        /// SelectionStart is the first date of the calendar's selected range.
        /// </summary>
        private static System.DateTime IChannelDataStoreTrimFlush(MonthCalendar calendar)
        {
            return calendar.SelectionStart;
        }

        /// <summary>
        /// GroupBy keeps groups in the order their keys first appear and compares keys with the
        /// supplied comparer. With a case-insensitive comparer, for example, "Example.com" and
        /// "example.com" form one group.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<System.Linq.IGrouping<string, SeldeTro.BusinessLogic.DTO.WebsiteViewModel>> SingleArrayTypeInfogetAreAuditRulesCanonical(System.Collections.Generic.IEnumerable<WebsiteViewModel> source, System.Func<WebsiteViewModel, string> keySelector, System.Collections.Generic.IEqualityComparer<string> comparer)
        {
            return source.GroupBy(keySelector, comparer);
        }

        /// <summary>
        /// Forwards to the form's month splitter and returns its list of (start, end) tuples
        /// unchanged.
        /// </summary>
        private static System.Collections.Generic.List<(DateTime, DateTime)> IConvertibleBadHash(frmEODReportSender form, DateTime start, DateTime end)
        {
            return form.GetMonthRanges(start, end);
        }

        /// <summary>
        /// Sets only the secondary codes, state2 to 5 and state3 to 231, and leaves state as it
        /// was.
        /// </summary>
        private static string IsArrayPropertyAnalysis(ref int state, ref int state2, ref int state3, Exception error, ref frmEODReportSender.iz frame, ref StringBuilder builder, ref List<object> rows, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime cursorDate, ref List<object> orgRows, ref List<WebsiteViewModel> selectedWebsites, ref object excelReport, ref object pdfReport, ref int totalTime, ref int activeTime, ref int idleTime, ref DateTime firstActivity, ref DateTime lastActivity, ref int activeDays, ref int workingDays, ref int daysCount, ref int avgTotalTime, ref List<TimeSpan> usageDurations, ref List<TimeSpan> idleDurations, ref TimeSpan avgUsage, ref TimeSpan avgIdle, ref DateTime rangeStart, ref DateTime rangeEnd, ref int expectedHours, ref Nullable<int> minWeekHours, ref bool hasTarget, ref frmEODReportSender.ja innerFrame, ref bool targetMet, ref int appCount, ref List<aa<object, int>> topApps, ref List<ab<string, int, int>> topSites, ref string text1, ref string text2, ref string text3, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref StringBuilder htmlBuilder, ref StringBuilderAppendInterpolatedStringHandler appendHandler, ref string text10, ref string text11, ref List<DailyMetric>.Enumerator dayEnumerator, ref DailyMetric dayMetric, ref DateTime day, ref string text12, ref string text13, ref string text14, ref string text15, ref string text16, ref string text17, ref string text18, ref List<aa<object, int>>.Enumerator appEnumerator, ref frmEODReportSender.jb appEntry, ref NewRunningApp app, ref string text19, ref string text20, ref string text21, ref int rank, ref List<ab<string, int, int>>.Enumerator siteEnumerator, ref ab<string, int, int> site, ref string text22, ref string text23, ref string text24, ref int index, ref DateTime periodStart, frmEODReportSender form, User user, ref DateTime periodEnd)
        {
            state2 = 5;
            state3 = 231;
            string result = default(string);
            return result;
        }

        private static System.Windows.Forms.PaintEventHandler UriIsObjectOutOfContext()
        {
            return frmEODReportSender.ChartPaintLambdaCache.ChartPaintHandler;
        }

        /// <summary>
        /// Chooses code 162 while cursorDate has not passed periodEnd and 172 once it has. The
        /// comparison is inclusive, so a cursor equal to periodEnd still gets 162.
        /// </summary>
        private static string GREGORIANUSCngAlgorithmID(ref int state, ref int state2, ref int state3, Exception error, ref frmEODReportSender.iz frame, ref StringBuilder builder, ref List<object> rows, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime cursorDate, ref List<object> orgRows, ref List<WebsiteViewModel> selectedWebsites, ref object excelReport, ref object pdfReport, ref int totalTime, ref int activeTime, ref int idleTime, ref DateTime firstActivity, ref DateTime lastActivity, ref int activeDays, ref int workingDays, ref int daysCount, ref int avgTotalTime, ref List<TimeSpan> usageDurations, ref List<TimeSpan> idleDurations, ref TimeSpan avgUsage, ref TimeSpan avgIdle, ref DateTime rangeStart, ref DateTime rangeEnd, ref int expectedHours, ref Nullable<int> minWeekHours, ref bool hasTarget, ref frmEODReportSender.ja innerFrame, ref bool targetMet, ref int appCount, ref List<aa<object, int>> topApps, ref List<ab<string, int, int>> topSites, ref string text1, ref string text2, ref string text3, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref StringBuilder htmlBuilder, ref StringBuilderAppendInterpolatedStringHandler appendHandler, ref string text10, ref string text11, ref List<DailyMetric>.Enumerator dayEnumerator, ref DailyMetric dayMetric, ref DateTime day, ref string text12, ref string text13, ref string text14, ref string text15, ref string text16, ref string text17, ref string text18, ref List<aa<object, int>>.Enumerator appEnumerator, ref frmEODReportSender.jb appEntry, ref NewRunningApp app, ref string text19, ref string text20, ref string text21, ref int rank, ref List<ab<string, int, int>>.Enumerator siteEnumerator, ref ab<string, int, int> site, ref string text22, ref string text23, ref string text24, ref int index, ref DateTime periodStart, frmEODReportSender form, User user, ref DateTime periodEnd)
        {
            state = (cursorDate <= periodEnd) ? 162 : 172;
            string result = default(string);
            return result;
        }

        /// <summary>
        /// The new Button has no parent; it shows only after being added to a control collection.
        /// </summary>
        private static System.Windows.Forms.Button UnadviseBackgroundRed()
        {
            return new Button();
        }

        /// <summary>
        /// List&lt;T&gt;.Enumerator is a struct, so copies keep separate positions. MoveNext throws
        /// InvalidOperationException if the list changes after the enumerator is created.
        /// </summary>
        private static System.Collections.Generic.List<SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow>.Enumerator GetTypeArrayTokenSessionId(List<SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow> rows)
        {
            return rows.GetEnumerator();
        }

        /// <summary>
        /// Advances the caller's enumerator one item: code 119 when another usage record is
        /// available in its Current, 123 when the sequence is exhausted. The enumerator is passed
        /// by ref because it is a struct; a by-value copy would advance only the copy, and the
        /// caller would stay on the same item forever.
        /// </summary>
        private static System.Collections.Generic.List<object> DYMIDefinitionAppId(ref int state, ref int state2, ref int state3, Exception error, ref frmEODReportSender.AppAccumulatorClosure frame, ref List<AppUserCurrentUsageDayWise>.Enumerator usageEnumerator, ref AppUserCurrentUsageDayWise usage, ref DateTime date, ref List<SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow> orgRows, ref List<NewRunningApp> runningApps, ref ProcessNames processNames, ref int index, ref int count, ref int total, ref int used, ref Dictionary<string, int> appTotals, ref int appTotal, ref string appName, ref List<SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow>.Enumerator orgEnumerator, ref SeldeTro.BusinessLogic.OrgPolicy.OrgUsageRow orgRow, ref DateTime from, ref DateTime to, ref IEnumerator<JToken> tokenEnumerator, ref JToken token, ref object value, ref string key, ref long? seconds, ref long secondsValue, ref int userId, ref DateTime timestamp, ref List<object> results, ref Dictionary<int, (long, DateTime, DateTime)>.Enumerator sessionEnumerator, ref KeyValuePair<int, (long, DateTime, DateTime)> session, int offset, ref DateTime today, frmEODReportSender form)
        {
            state = usageEnumerator.MoveNext() ? 119 : 123;
            List<object> result = default(List<object>);
            return result;
        }

        /// <summary>
        /// Adding a control that already has a parent moves it out of its old collection.
        /// </summary>
        private static void PopiRightToLeft(System.Windows.Forms.Control.ControlCollection controls, Control control)
        {
            controls.Add(control);
        }

        private static string UnicodeTokenssetCurrentCulture(ref int state, ref int state2, ref int state3, Exception error, ref frmEODReportSender.iz frame, ref StringBuilder builder, ref List<object> rows, ref List<WebsiteViewModel> websites, ref List<DailyMetric> dailyMetrics, ref DateTime cursorDate, ref List<object> orgRows, ref List<WebsiteViewModel> selectedWebsites, ref object excelReport, ref object pdfReport, ref int totalTime, ref int activeTime, ref int idleTime, ref DateTime firstActivity, ref DateTime lastActivity, ref int activeDays, ref int workingDays, ref int daysCount, ref int avgTotalTime, ref List<TimeSpan> usageDurations, ref List<TimeSpan> idleDurations, ref TimeSpan avgUsage, ref TimeSpan avgIdle, ref DateTime rangeStart, ref DateTime rangeEnd, ref int expectedHours, ref Nullable<int> minWeekHours, ref bool hasTarget, ref frmEODReportSender.ja innerFrame, ref bool targetMet, ref int appCount, ref List<aa<object, int>> topApps, ref List<ab<string, int, int>> topSites, ref string text1, ref string text2, ref string text3, ref string text4, ref string text5, ref string text6, ref string text7, ref string text8, ref string text9, ref StringBuilder htmlBuilder, ref StringBuilderAppendInterpolatedStringHandler appendHandler, ref string text10, ref string text11, ref List<DailyMetric>.Enumerator dayEnumerator, ref DailyMetric dayMetric, ref DateTime day, ref string text12, ref string text13, ref string text14, ref string text15, ref string text16, ref string text17, ref string text18, ref List<aa<object, int>>.Enumerator appEnumerator, ref frmEODReportSender.jb appEntry, ref NewRunningApp app, ref string text19, ref string text20, ref string text21, ref int rank, ref List<ab<string, int, int>>.Enumerator siteEnumerator, ref ab<string, int, int> site, ref string text22, ref string text23, ref string text24, ref int index, ref DateTime periodStart, frmEODReportSender form, User user, ref DateTime periodEnd)
        {
            // Always sets code 214, whatever the inputs.
            state = 214;
            string result = default(string);
            return result;
        }

        /// <summary>
        /// The explicit conversion returns null for a null token or a JSON null. A token of a type
        /// that cannot convert to a number, such as an object or array, throws ArgumentException.
        /// </summary>
        private static Nullable<long> MessageSurrogateTargetTypeAssembly(JToken token)
        {
            return (Nullable<long>)token;
        }

        /// <summary>
        /// GetFieldFromHandle resolves the handle to the matching FieldInfo via reflection.
        /// </summary>
        private static System.Reflection.FieldInfo ExponentsetAsDispatch(RuntimeFieldHandle handle)
        {
            return System.Reflection.FieldInfo.GetFieldFromHandle(handle);
        }

        private static TimeSlotData DateTimeWriteArray()
        {
            return new TimeSlotData();
        }

        /// <summary>
        /// Always returns the same named color.
        /// </summary>
        private static System.Drawing.Color NPSetParent()
        {
            return System.Drawing.Color.Gray;
        }

        private static void EventChannellpvardesc(Control control, string text)
        {
            control.Text = text;
        }

        private static void DefaultPortgetCategory(Control control, string text)
        {
            control.Text = text;
        }

        /// <summary>
        /// Sets the background color. Like Text, BackColor must be set on the control's UI thread.
        /// </summary>
        private static void StaticMethodOnlyCommonOemLinks(Control control, Color color)
        {
            control.BackColor = color;
        }

        private static void UnsafeDeserializeOrder(Control control, Color color)
        {
            control.BackColor = color;
        }

        /// <summary>
        /// Has the same behavior and failure rule as the other property-access builder: the getter
        /// must be a property accessor.
        /// </summary>
        private static System.Linq.Expressions.MemberExpression getWindowLeftWindowClassEntryFieldId(Expression instance, MethodInfo getter)
        {
            return Expression.Property(instance, getter);
        }
    }
}
