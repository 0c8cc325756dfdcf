using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    /// <summary>
    /// Context for the local store; every table set is private, so other code reaches the data only
    /// through members of this class.
    /// </summary>
    public class CustomDbContext : DbContext
    {
        private DbSet<loggedUser> LoggedUserData { get; set; }
        private DbSet<EmailSendRecord> EmailSendRecords { get; set; }
        private DbSet<User> User { get; set; }
        private DbSet<NewRunningApp> NewRunningApp { get; set; }
        private DbSet<RunningAppData> RunningAppData { get; set; }
        private DbSet<AppUserDurationLimit> AppUserDurationLimit { get; set; }
        private DbSet<AppUserCurrentUsageDayWise> AppUserCurrentUsageDayWise { get; set; }
        private DbSet<AppUserCurrentUsageDayWiseFullDetails> AppUserCurrentUsageDayWiseFullDetails { get; set; }
        private DbSet<DailyTaskUpdate> DailyTaskUpdate { get; set; }
        private DbSet<IpTrackingLogs> IpTrackingLogs { get; set; }
        private DbSet<SystemStateEvent> SystemStateEvent { get; set; }
        private DbSet<WhiteList> WhiteList { get; set; }
        private DbSet<AppAllowance> AppAllowance { get; set; }
        private DbSet<RunningAppListForCombined> RunningAppListForCombined { get; set; }
        private DbSet<BlackList> BlackList { get; set; }
        private DbSet<DomainVisitedList> DomainVisitedList { get; set; }
        private DbSet<UrlVisitedList> UrlVisitedList { get; set; }
        private DbSet<RulesBroken> RulesBroken { get; set; }

        // Zen Mode tables
        private DbSet<ZenModeSession> ZenModeSessions { get; set; }
        private DbSet<ZenModeRecentSet> ZenModeRecentSets { get; set; }
        private DbSet<RandomPics> RandomPics { get; set; }

        // Website Categories tables
        private DbSet<WebsiteCategoryProd> Website_Categories_Prod { get; set; }
        private DbSet<ApplicationCategory> ApplicationCategories_Prod { get; set; }
        private DbSet<WebsiteCategory> Website_Categories { get; set; }
        private DbSet<CategoryDurationLimit> CategoryDurationLimits { get; set; }
        private DbSet<CategoryDailyUsage> CategoryDailyUsages { get; set; }
        private DbSet<CategoryProductivity> CategoryProductivities { get; set; }
        private DbSet<AppProductivity> AppProductivities { get; set; }
        private DbSet<UserViewGrant> UserViewGrants { get; set; }
        private DbSet<WebsiteCategoryPolicy> WebsiteCategoryPolicies { get; set; }
        private DbSet<AppTitleUsage> AppTitleUsages { get; set; }
        private DbSet<RuleTemplate> RuleTemplates { get; set; }

        private DbSet<HolidayCalendar> HolidayCalendars { get; set; }

        /// <summary>
        /// Provider and connection come entirely from the caller's options; this context configures
        /// neither.
        /// </summary>
        public CustomDbContext(DbContextOptions<CustomDbContext> option) : base(option)
        {
        }

        /// <summary>
        /// Static, so one lock covers every context instance and seeding cannot run twice at once.
        /// </summary>
        private static readonly object _seedLock = new();
        /// <summary>
        /// Volatile so a thread can read the flag outside the lock and skip locking once seeding
        /// has been checked.
        /// </summary>
        private static volatile bool _seedChecked = false;
    }
}
