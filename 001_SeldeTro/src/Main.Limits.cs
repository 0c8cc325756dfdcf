using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.Utility;

namespace SeldeTro
{
    public partial class Main : Form
    {
        /// <summary>
        /// Today's usage row of the program (one a user, program and day; DtTimestamp is when it
        /// was last seen) gains the seconds, in the store and in the shared list the limit check
        /// and My Rules read.
        /// </summary>
        private static void AddTodayUsage(User user, int appId, int seconds)
        {
            DateTime today = DateTime.Today, next = today.AddDays(1), now = DateTime.Now;
            AppUserCurrentUsageDayWise row;
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                CustomDbContext db = staticClassApplication.ucCustomDbContextObj;
                row = db.AppUserCurrentUsageDayWises.FirstOrDefault(u => u.UserId == user.Id && u.AppId == appId && u.DtTimestamp >= today && u.DtTimestamp < next);
                if (row == null)
                    db.AppUserCurrentUsageDayWises.Add(row = new AppUserCurrentUsageDayWise { UserId = user.Id, AppId = appId, IsKid = user.IsKid, Date = today });
                row.DurationInSecUsage += seconds;
                row.DtTimestamp = now;
                db.SaveChanges();
                db.ChangeTracker.Clear();
            }
            lock (staticClassApplication.usageLock)
            {
                var list = staticClassApplication.liAppUserCurrentUsageDayWises ??= new();
                list.RemoveAll(u => u.Id == row.Id);
                list.Add(row);
            }
        }

        /// <summary>
        /// Today's limit check for one program (the limits set in My Rules, one row a weekday): the
        /// program's id from the app list, the logged-in user's usage rows of today and today's
        /// limit. "Blocked", or today's usage at or past the allowed seconds, records the rule
        /// break (once a day and program) and covers the screens with the lock. Returns today's
        /// usage record of the program, or the record it was given when there is none.
        /// </summary>
        private AppUserCurrentUsageDayWise CheckProcessVoilation(AppUserCurrentUsageDayWise objAct, string processName)
        {
            if (!TodaysLimitReached(ref objAct, processName, out User user, out AppUserDurationLimit durationLimit, out bool blocked, out int usedSeconds))
                return objAct;
            DateTime today = DateTime.Now.Date;

            string message = blocked
                ? $"{processName} is blocked today"
                : $"{processName}: today's limit of {RuleEventLog.Describe(TimeSpan.FromSeconds(durationLimit.DurationInSecAllowed))} is reached";
            staticClassApplication.processBlocked = processName;
            staticClassApplication.processBlockedMessage = message;
            staticClassApplication.TotalUsageToday = usedSeconds / 60;
            bool recordedToday;
            lock (staticClassApplication.liRulesBrokensLock)
                recordedToday = (staticClassApplication.liRulesBrokens ?? new()).Any(r => r.UserId == user.Id && r.exename == processName && r.DtTimestamp.Date == today);
            if (!recordedToday)
                RuleEventLog.Record(processName, message, user.Id);
            staticClassApplication.lastAlertShownToUser = DateTime.Now;
            ShowFormOnAllScreensSafe();
            return objAct;
        }

        /// <summary>
        /// Whether the logged-in user's limit of today for the program is reached ("Blocked", or
        /// today's usage at or past the allowed seconds) and no request's allowance is in force; objAct becomes today's usage record of
        /// the program when there is one.
        /// </summary>
        private static bool TodaysLimitReached(ref AppUserCurrentUsageDayWise objAct, string processName, out User user, out AppUserDurationLimit durationLimit, out bool blocked, out int usedSeconds)
        {
            user = staticClassApplication.CurrentLoggedInUser;
            durationLimit = null;
            blocked = false;
            usedSeconds = 0;
            if (user == null || string.IsNullOrEmpty(processName))
                return false;
            NewRunningApp app = staticClassApplication.liRunApps?.FirstOrDefault(a => string.Equals(a.exename, processName, StringComparison.OrdinalIgnoreCase));
            if (app == null)
                return false;
            DateTime today = DateTime.Now.Date;
            string curDay = today.DayOfWeek.ToString().ToUpperInvariant();
            int userId = user.Id;
            durationLimit = staticClassApplication.liAppUserDurationLimits?.FirstOrDefault(l => l.UserId == userId && l.AppId == app.Id && l.Weekday == curDay);
            var usages = (staticClassApplication.liAppUserCurrentUsageDayWises ?? new()).Where(u => u.UserId == userId && u.AppId == app.Id && u.DtTimestamp.Date == today).ToList();
            objAct = usages.FirstOrDefault() ?? objAct;
            if (durationLimit == null || string.IsNullOrEmpty(durationLimit.DurationSelectedText) || string.Equals(durationLimit.DurationSelectedText, "No limit", StringComparison.OrdinalIgnoreCase))
                return false;
            blocked = string.Equals(durationLimit.DurationSelectedText, "Blocked", StringComparison.OrdinalIgnoreCase);
            usedSeconds = usages.Sum(u => u.DurationInSecUsage);
            // An allowance won by a request (shown on the My Rules card until revoked), or a pause in
            // force (PauseEverything), lifts the limit.
            return (blocked || usedSeconds >= durationLimit.DurationInSecAllowed)
                && AccessRequestService.AllowanceLabel(processName, userId).Length == 0
                && PauseEverything.ActiveUntil(userId) == null;
        }

        /// <summary>
        /// The check the lock's countdown ends with (LockForm.UnlockCountdown.cs): the last tracked program's
        /// usage record of today while its limit is still reached, null when nothing is broken.
        /// </summary>
        internal Task<AppUserCurrentUsageDayWise> CheckVoilations(AppUserCurrentUsageDayWise objAct)
            => Task.FromResult(TodaysLimitReached(ref objAct, staticClassApplication.currentActiveExe, out _, out _, out _, out _) ? objAct : null);
    }
}
