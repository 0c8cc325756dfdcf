using System.IO;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    /// <summary>
    /// Context for the local store: the SQLite file baseuser.sqlite at the program's data path
    /// (staticClassApplication.appPath), unless the caller passes its own options.
    /// </summary>
    public class CustomDbContext : DbContext
    {
        public DbSet<loggedUser> loggedUsers { get; set; }
        public DbSet<EmailSendRecord> EmailSendRecords { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<NewRunningApp> RunningApps { get; set; }
        public DbSet<RunningAppData> RunningAppDatas { get; set; }
        public DbSet<AppUserDurationLimit> AppUserDurationLimits { get; set; }
        public DbSet<AppUserCurrentUsageDayWise> AppUserCurrentUsageDayWises { get; set; }
        public DbSet<AppUserCurrentUsageDayWiseFullDetails> AppUserCurrentUsageDayWiseFullDetails { get; set; }
        public DbSet<DailyTaskUpdate> DailyTaskUpdate { get; set; }
        public DbSet<IpTrackingLogs> IpTrackingLogs { get; set; }
        public DbSet<SystemStateEvent> SystemStateEvents { get; set; }
        public DbSet<WhiteList> liWhitelist { get; set; }
        public DbSet<AppAllowance> AppAllowances { get; set; }
        public DbSet<RunningAppListForCombined> RunningAppListForCombineds { get; set; }
        public DbSet<BlackList> liBlacklist { get; set; }
        public DbSet<DomainVisitedList> DomainVisitedLists { get; set; }
        public DbSet<UrlVisitedList> UrlVisitedLists { get; set; }
        public DbSet<RulesBroken> RulesBrokens { get; set; }

        // Zen Mode tables
        public DbSet<ZenModeSession> ZenModeSessions { get; set; }
        public DbSet<ZenModeRecentSet> ZenModeRecentSets { get; set; }
        public DbSet<RandomPics> RandomPicss { get; set; }

        // Website Categories tables
        public DbSet<WebsiteCategoryProd> WebsiteCategorysProd { get; set; }
        public DbSet<ApplicationCategory> ApplicationCategories { get; set; }
        public DbSet<WebsiteCategory> WebsiteCategories { get; set; }
        public DbSet<CategoryDurationLimit> CategoryDurationLimits { get; set; }
        public DbSet<CategoryDailyUsage> CategoryDailyUsages { get; set; }
        public DbSet<CategoryProductivity> CategoryProductivities { get; set; }
        public DbSet<AppProductivity> AppProductivities { get; set; }
        public DbSet<UserViewGrant> UserViewGrants { get; set; }
        public DbSet<WebsiteCategoryPolicy> WebsiteCategoryPolicies { get; set; }
        public DbSet<AppTitleUsage> AppTitleUsages { get; set; }
        public DbSet<RuleTemplate> RuleTemplates { get; set; }

        public DbSet<HolidayCalendar> HolidayCalendars { get; set; }

        // Second names some callers read for the same tables.
        public DbSet<WhiteList> WhiteLists => liWhitelist;
        public DbSet<BlackList> BlackLists => liBlacklist;
        public DbSet<CategoryDailyUsage> CategoryDurationDailyUsages => CategoryDailyUsages;
        public DbSet<AppUserCurrentUsageDayWiseFullDetails> AppUserCurrentUsageDayWiseFullDetailss => AppUserCurrentUsageDayWiseFullDetails;

        /// <summary>File name of the store inside staticClassApplication.appPath.</summary>
        public const string DbFileName = "baseuser.sqlite";

        /// <summary>Full path of the store file.</summary>
        public static string DbFilePath => Path.Combine(staticClassApplication.appPath ?? AppDomain.CurrentDomain.BaseDirectory, DbFileName);

        /// <summary>
        /// Opens the store at the program's data path and makes sure it exists (once per process).
        /// </summary>
        public CustomDbContext() : this(true)
        {
        }

        /// <summary>
        /// ensureStore false skips the once-per-process check that creates the store, for short
        /// writes that must not wait on it.
        /// </summary>
        public CustomDbContext(bool ensureStore)
        {
            if (!ensureStore || _seedChecked)
                return;
            lock (_seedLock)
            {
                if (_seedChecked)
                    return;
                Directory.CreateDirectory(Path.GetDirectoryName(DbFilePath)!);
                Database.EnsureCreated();
                _seedChecked = true;
            }
        }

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

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!optionsBuilder.IsConfigured)
                optionsBuilder.UseSqlite("Data Source=" + DbFilePath);
        }

        /// <summary>
        /// Table names stay those of the sets' first names; an entity whose class holds no key
        /// gets an integer Id key of its own.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            foreach (var (type, table) in TableNames)
            {
                var entity = modelBuilder.Entity(type);
                entity.ToTable(table);
                if (entity.Metadata.FindPrimaryKey() == null)
                {
                    entity.Property<int>("Id");
                    entity.HasKey("Id");
                }
                // Text columns may stay empty: the program stores rows with unset strings.
                foreach (var p in entity.Metadata.GetProperties().Where(p => p.ClrType == typeof(string) && !p.IsKey()).ToList())
                    entity.Property(p.Name).IsRequired(false);
            }
        }

        private static readonly (Type, string)[] TableNames =
        {
            (typeof(loggedUser), "LoggedUserData"),
            (typeof(EmailSendRecord), "EmailSendRecords"),
            (typeof(User), "User"),
            (typeof(NewRunningApp), "NewRunningApp"),
            (typeof(RunningAppData), "RunningAppData"),
            (typeof(AppUserDurationLimit), "AppUserDurationLimit"),
            (typeof(AppUserCurrentUsageDayWise), "AppUserCurrentUsageDayWise"),
            (typeof(AppUserCurrentUsageDayWiseFullDetails), "AppUserCurrentUsageDayWiseFullDetails"),
            (typeof(DailyTaskUpdate), "DailyTaskUpdate"),
            (typeof(IpTrackingLogs), "IpTrackingLogs"),
            (typeof(SystemStateEvent), "SystemStateEvent"),
            (typeof(WhiteList), "WhiteList"),
            (typeof(AppAllowance), "AppAllowance"),
            (typeof(RunningAppListForCombined), "RunningAppListForCombined"),
            (typeof(BlackList), "BlackList"),
            (typeof(DomainVisitedList), "DomainVisitedList"),
            (typeof(UrlVisitedList), "UrlVisitedList"),
            (typeof(RulesBroken), "RulesBroken"),
            (typeof(ZenModeSession), "ZenModeSessions"),
            (typeof(ZenModeRecentSet), "ZenModeRecentSets"),
            (typeof(RandomPics), "RandomPics"),
            (typeof(WebsiteCategoryProd), "Website_Categories_Prod"),
            (typeof(ApplicationCategory), "ApplicationCategories_Prod"),
            (typeof(WebsiteCategory), "Website_Categories"),
            (typeof(CategoryDurationLimit), "CategoryDurationLimits"),
            (typeof(CategoryDailyUsage), "CategoryDailyUsages"),
            (typeof(CategoryProductivity), "CategoryProductivities"),
            (typeof(AppProductivity), "AppProductivities"),
            (typeof(UserViewGrant), "UserViewGrants"),
            (typeof(WebsiteCategoryPolicy), "WebsiteCategoryPolicies"),
            (typeof(AppTitleUsage), "AppTitleUsages"),
            (typeof(RuleTemplate), "RuleTemplates"),
            (typeof(HolidayCalendar), "HolidayCalendars"),
        };
    }
}
