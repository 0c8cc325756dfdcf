using System.IO;
using Microsoft.EntityFrameworkCore;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    /// <summary>
    /// Context for the local store: the SQLite file baseuser.sqlite at the program's data path
    /// (staticClassApplication.appPath), unless the caller passes its own options.
    /// </summary>
    public partial class CustomDbContext : DbContext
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
        public DbSet<WebsiteTimeOutList> WebsiteTimeOutList { get; set; }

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
        /// Each table is named after its set (the names the program's SQL uses, e.g. WebsiteCategories);
        /// an entity whose class holds no key gets an integer Id key of its own.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            foreach (var set in GetType().GetProperties().Where(p => p.CanWrite && p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
            {
                var entity = modelBuilder.Entity(set.PropertyType.GetGenericArguments()[0]);
                entity.ToTable(set.Name);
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
    }
}
