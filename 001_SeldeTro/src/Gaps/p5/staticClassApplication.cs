// gap: needed by BusinessLogic (FocusLockEngine, PauseEverything, ViewGrantStore, ZenModeService, RuleTemplateStore,
// MultimediaGuard, BlockLapseEvaluator, UsageTrackingHelper, WebsiteUrlMatcher, EmailRateLimiter): the same members
// staticClassApplication.cs declares, while that file is not yet built. Drop this file when it is.
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public static partial class staticClassApplication
    {
        public static bool isUserPro;
        public static bool LockFormVisible = false;
        public static FocusUiMode FocusLockUiMode = FocusUiMode.CountdownBanner;
        public static Dictionary<string, DateTime>? diRelaxRestrictionUpto = new Dictionary<string, DateTime>();
        public static int currentActiveUserId;
        public static List<User> liUsers;
        public static List<RulesBroken> liRulesBrokens;
        public static List<NewRunningApp> liRunApps;
        public static List<AppUserDurationLimit> liAppUserDurationLimits;
        public static List<AppUserCurrentUsageDayWise> liAppUserCurrentUsageDayWises;
        public static List<CategoryDurationLimit> liCategoryDurationLimits;
        public static List<CategoryDailyUsage> liCategoryDailyUsages;
        public static List<WebsiteCategory> liWebsiteCategorys;
        public static string processBlocked;
        public static string currentActiveUrl = "";
        public static CustomDbContext ucCustomDbContextObj;
        public static readonly object ucCustomDbContextObjLock = new object();
        public static bool isSOSAccess;
        public static volatile bool IsShuttingDown;
        public static bool TrackingEnabled = true;
        public static bool IsPauseTrackingEnabled;
        public static bool PauseTrackingForEmployeeMode;
        public static bool ManualTrackingOverrideActive;

        public static bool ShouldTrackingBeActive()
        {
            if (IsShuttingDown || !TrackingEnabled || IsPauseTrackingEnabled || PauseTrackingForEmployeeMode) return false;
            if (ManualTrackingOverrideActive) return true;
            var user = CurrentLoggedInUser;
            return user == null || user.IsTrackingActiveNow();
        }
    }
}
