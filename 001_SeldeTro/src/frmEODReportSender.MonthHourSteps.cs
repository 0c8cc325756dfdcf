/*
 * Holds the form's static helpers. The first reads the user's MinOneMonthHour setting and chooses
 * a next step number from whether that setting is present. The rest are thin wrappers over single
 * framework calls. They cover DPI scaling, thread checks, async builder start and task access,
 * event subscription, a first-match record query, AutoSize and nullable unwrapping. None of them
 * keep state of their own; every effect goes through their arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class frmEODReportSender : Form
    {
        /// <summary>
        /// Of all its parameters, this only writes minOneMonthHour and nextStep and only
        /// reads user; it always returns null.
        /// </summary>
        private static string ReadMinOneMonthHourStep(
            ref int nextStep,
            ref int num_elements,
            ref int maxN,
            Exception ex,
            ref frmEODReportSender.jc closure,
            ref StringBuilder builder,
            ref List<object> items,
            ref List<WebsiteViewModel> overlappingWebsites,
            ref List<DailyMetric> dailyMetrics,
            ref List<WeeklyMetric> weeklyMetrics,
            ref DateTime tudayStartTime,
            ref DateTime tudayEndTime,
            ref int totalOfflineCount,
            ref int secondCount,
            ref int thirdCount,
            ref DateTime rangeStart,
            ref DateTime rangeEnd,
            ref List<TimeSpan> netNewDomain,
            ref List<TimeSpan> netNewApp,
            ref DateTime tudayStartTimeStart,
            ref List<object> tuDayServiceAppMetricList,
            ref List<WebsiteViewModel> tuDayHostWebsiteMetricList,
            ref object firstState,
            ref object secondState,
            ref int usedMonthUsedHourDomain,
            ref int usedMonthUsedHourAppInWebsite,
            ref int usedMonthTotal,
            ref DateTime monthStart,
            ref DateTime monthEnd,
            ref TimeSpan domainDuration,
            ref TimeSpan appDuration,
            ref int dayCount,
            ref int hourCount,
            ref int minuteCount,
            ref int entryCount,
            ref List<TimeSpan> domainDurations,
            ref List<TimeSpan> appDurations,
            ref TimeSpan domainTotal,
            ref TimeSpan appTotal,
            ref DateTime tudayGivenTime,
            ref DateTime givenTimeEnd,
            ref int givenHour,
            ref int? minOneMonthHour,
            ref bool isLimited,
            ref frmEODReportSender.DailyGoalClosure userCheckMode,
            ref bool isEnabled,
            ref int suslogID,
            ref List<aa<object, int>> ht_Group_ApplicationPath_Hour,
            ref List<ab<string, int, int>> ht_Domain_Metric_Hour,
            ref string vid,
            ref string account,
            ref string subject,
            ref string body,
            ref string header,
            ref string footer,
            ref string section,
            ref string detail,
            ref string summaryText,
            ref StringBuilder usedMonthSb,
            ref StringBuilderAppendInterpolatedStringHandler appendHandler,
            ref string dateText,
            ref string timeText,
            ref List<WeeklyMetric>.Enumerator weeklyEnumerator,
            ref WeeklyMetric weeklyMetric,
            ref DefaultInterpolatedStringHandler interpolationHandler,
            ref string weekText,
            ref string text4,
            ref TimeSpan ts,
            ref string intervalCount,
            ref string intervalText,
            ref DateTime datestart,
            ref string startText,
            ref string endText,
            ref string keyText,
            ref string valueText,
            ref List<aa<object, int>>.Enumerator groupEnumerator,
            ref frmEODReportSender.TopAppClosure runningEntry,
            ref NewRunningApp runningApp,
            ref string location,
            ref string appName,
            ref string kind,
            ref int appHours,
            ref List<ab<string, int, int>>.Enumerator domainEnumerator,
            ref ab<string, int, int> domainEntry,
            ref string domainName,
            ref string domainKind,
            ref string domainText,
            ref int domainHours,
            ref DateTime today,
            ref DateTime userMinOneMonthTimeFieldName,
            frmEODReportSender form,
            User user)
        {
            // Copies the nullable setting into the ref parameter so it stays available after this
            // call. A null user throws NullReferenceException at this member access before
            // nextStep is written.
            minOneMonthHour = user.MinOneMonthHour;
            // Yields 290 when the user has a MinOneMonthHour value and 292 when it is null; the
            // result is written back to nextStep through the ref parameter.
            nextStep = (minOneMonthHour.HasValue ? 0 : 2) + 290;
            return null;
        }

        /// <summary>
        /// Scales a logical pixel value by the control's current DPI relative to 96. For example,
        /// at 144 DPI a value of 10 becomes 15.
        /// </summary>
        private static int ScaleToDeviceUnits(Control control, int num) => control.LogicalToDeviceUnits(num);

        /// <summary>
        /// Returns true when called from a thread other than the one that owns the control's
        /// handle. From such a thread, control updates must go through Invoke or BeginInvoke.
        /// </summary>
        private static bool IsInvokeRequired(Control control) => control.InvokeRequired;

        /// <summary>
        /// The builder is a struct, so it is passed by ref. This keeps the task read here the same
        /// one that this builder instance completes, not one from a copy.
        /// </summary>
        private static Task GetBuilderTask(ref AsyncTaskMethodBuilder builder) => builder.Task;

        /// <summary>
        /// The event is static, so the handler and its target stay referenced until it is removed.
        /// Each call adds another subscription.
        /// </summary>
        private static void SubscribeToCultureChanged(EventHandler handler) => LocalizationManager.CultureChanged += handler;

        private static void StartStateMachine(
            ref AsyncTaskMethodBuilder builder,
            ref frmEODReportSender.ke stateMachine)
        {
            // Start runs the passed instance synchronously on the current thread until its first
            // incomplete await. Passing both by ref keeps that progress on the caller's variables,
            // not on copies.
            builder.Start<frmEODReportSender.ke>(ref stateMachine);
        }

        /// <summary>
        /// Each call adds the handler again, so subscribing twice makes it run twice per selection
        /// change.
        /// </summary>
        private static void SubscribeToSelectedIndexChanged(ComboBox comboBox, EventHandler handler) => comboBox.SelectedIndexChanged += handler;

        private static EmailSendRecord FindFirstEmailSendRecord(
            IQueryable<EmailSendRecord> records,
            Expression<Func<EmailSendRecord, bool>> predicate)
        {
            // The predicate stays an expression tree so the query provider can translate it. The
            // result is null when no record matches.
            return records.FirstOrDefault<EmailSendRecord>(predicate);
        }

        /// <summary>
        /// When AutoSize is true, the control sizes itself to its content and can override a Size
        /// set earlier.
        /// </summary>
        private static void SetAutoSize(Control control, bool autoSize) => control.AutoSize = autoSize;

        /// <summary>
        /// Throws InvalidOperationException when the value is null, so HasValue must be checked
        /// first.
        /// </summary>
        private static int GetNullableValue(ref int? value) => value.Value;
    }
}
