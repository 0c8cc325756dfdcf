using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using KaizenLicenseUtility;

namespace SeldeTro
{
    // gap: needed by the Dashboard views (Edit*, FirstKidWizard, LockScreen/FocusLockView, Notifications, ZenMode,
    // Update, Premium, Schedules, Settings); staticClassApplication.cs declares the same members and is not built yet.
    public static partial class staticClassApplication
    {
        public static Main frmMain;
        public static CustomDbContext ucCustomDbContextObj;
        public static readonly object ucCustomDbContextObjLock = new object();
        public static Label lblNameUserStats;
        public static PictureBox pbUserStats;
        public static PictureBox pbKid;
        public static loggedUser loggedUserObj;
        public static LicenseFeatures CurrentFeatures;
        public static FlowLayoutPanel ParentHomeflpKids;
        public static List<NewRunningApp> liRunApps;
        public static List<User> liUsers;
        public static List<RulesBroken> liRulesBrokens;
        public static List<WebsiteCategory> liWebsiteCategorys;
        public static int currentActiveUserId;
        public static string currentActiveExe = "", currentActiveUrl = "";
        public static bool FocusLockIsRestBreak = false;
        public static bool isUserPro;
        public static bool ManualTrackingOverrideActive;

        private static readonly object _screenshotDeleteLock = new object();
        private static Dictionary<int, (DateTime date, int count)> _screenshotDeleteCounts;
        public const int ScreenshotDeletesPerDay = 5;

        public static int GetScreenshotDeleteCountToday(int userId)
        {
            lock (_screenshotDeleteLock)
            {
                _screenshotDeleteCounts ??= new Dictionary<int, (DateTime date, int count)>();
                return _screenshotDeleteCounts.TryGetValue(userId, out var e) && e.date == DateTime.Today ? e.count : 0;
            }
        }

        public static int GetScreenshotDeletesRemaining(int userId) => Math.Max(0, ScreenshotDeletesPerDay - GetScreenshotDeleteCountToday(userId));

        public static void IncrementScreenshotDeleteCount(int userId)
        {
            lock (_screenshotDeleteLock)
            {
                int n = GetScreenshotDeleteCountToday(userId);
                _screenshotDeleteCounts[userId] = (DateTime.Today, n + 1);
            }
        }

        public static void LogCategoryAllowedChange(int userId, string oldValue, string newValue, string source)
            => logger.Info($"CategoryAllowedChange | User={userId} | From={oldValue} | To={newValue} | Source={source}");
    }
}
