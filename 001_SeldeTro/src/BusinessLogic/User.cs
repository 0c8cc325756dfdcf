/*
 * A partial person record that carries account, access, limit, monitoring and downtime settings as
 * plain properties, several of them with non-zero defaults set at construction. Only the tracking
 * schedule has logic: start and end times are stored as nullable tick counts and exposed as
 * nullable TimeSpans. IsTrackingActiveNow combines a day-of-week check against a comma-separated
 * day list with an inclusive time-of-day check. The helpers share no state beyond these properties
 * and can be called in any order.
 */
using System;
using System.Linq;

namespace SeldeTro.BusinessLogic
{
    public partial class User
    {
        public int UserId { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null, so a new instance has a non-null username
        /// even before one is assigned; the other string properties start as null.
        /// </summary>
        public string Username { get; set; } = string.Empty;
        public string Email { get; set; }
        public int? Role { get; set; }
        public int? TeamId { get; set; }
        public int? DepartmentId { get; set; }
        public string Permissions { get; set; }
        public string FullName { get; set; }
        public string PasswordHash { get; set; }
        public bool CanAccessClick { get; set; }
        public bool CanAccessGigs { get; set; }
        public bool CanAccessTask { get; set; }
        /// <summary>
        /// Nullable, yet a new instance starts as true rather than null, so "not set" only appears
        /// when a null is assigned or loaded explicitly.
        /// </summary>
        public bool? IsActive { get; set; } = true;
        public int DailyLimitMinutes { get; set; }
        public int WeeklyLimitMinutes { get; set; }
        public int WarningMinutes { get; set; }
        public int BreakMinutes { get; set; }
        public bool CanAccessClient { get; set; }
        public bool CanAccessUser { get; set; }
        public string Notes { get; set; }
        public string AvatarPath { get; set; }
        public bool CanAccessTrainings { get; set; }
        public bool CanAccessMessages { get; set; }
        public string Language { get; set; }
        public bool CanAccessReminders { get; set; }
        public bool CanAccessSettings { get; set; }
        public int AccessAttempts { get; set; }
        public bool AccountLocked { get; set; }
        public DateTime? AccountLockedDate { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public DateTime? LockedAt { get; set; }
        public DateTime? LastLoginAt { get; set; }
        public DateTime? LastLogoutAt { get; set; }
        public DateTime? LastActivityAt { get; set; }
        public DateTime? LastSyncAt { get; set; }
        public DateTime? PasswordChangedAt { get; set; }
        public DateTime? LastResetAt { get; set; }
        public DateTime? LimitReachedAt { get; set; }
        public DateTime? BlockedUntil { get; set; }
        public DateTime? LastWarningAt { get; set; }
        public DateTime? LastBreakAt { get; set; }
        public DateTime? LicenseExpiresAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string MachineName { get; set; }
        public int? CreatedBy { get; set; }
        public string WindowsAccount { get; set; }
        public bool IsWindowsUser { get; set; }
        public string TimeZoneId { get; set; }
        public string Theme { get; set; }
        public bool ShowRemainingTime { get; set; }
        public bool BlockOnLimit { get; set; }
        public bool AllowOverride { get; set; }
        public bool RequirePasswordOnExit { get; set; }
        public string OverrideCode { get; set; }
        public DateTime? OverrideExpiresAt { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsSynced { get; set; }
        public string SyncId { get; set; }

        // Members the program's rules, forms and office policy read and write on a person; defaults as in OrgUserDto.
        public int Id { get; set; }
        public bool IsKid { get; set; }
        public string Name { get; set; }
        public string ImageName { get; set; }
        public string Pin { get; set; }
        public string CustomIdentifier { get; set; }
        public string PasswordGeneratedBy { get; set; }
        public DateTime? ProfileModifiedUtc { get; set; }
        public DateTime? LastProfileUpdateUtc { get; set; }
        public int? MinOneDayHour { get; set; }
        public int? MinOneWeekHour { get; set; }
        public int? MinOneMonthHour { get; set; }
        public bool AssessByActiveHours { get; set; }
        public int? Age { get; set; }
        public string SchoolClass { get; set; }
        public string InsightTone { get; set; }
        public bool InsightsEnabled { get; set; } = true;
        public string UserMode { get; set; }
        public bool TrackingAlwaysOn { get; set; } = true;
        public bool AllowPauseTracking { get; set; }
        public bool TakeRandomPics { get; set; }
        public string RandomPicsInterval { get; set; }
        public bool SendScreenshotInMail { get; set; }
        public bool BlurScreenshots { get; set; } = true;
        public bool RuleBrokenEmailEnabled { get; set; }
        /// <summary>
        /// Like IsActive, a nullable flag that defaults to true on construction.
        /// </summary>
        public bool? ScreenshotDeleteAllowed { get; set; } = true;
        public int MaxScreenshotDeletesPerDay { get; set; }
        /// <summary>
        /// These three SOS defaults allow 4 per day and 1 within each 1-hour window.
        /// </summary>
        public int SosMaxPerDay { get; set; } = 4;
        public int SosMaxPerWindow { get; set; } = 1;
        public int SosWindowHours { get; set; } = 1;
        public bool RestartProtectionEnabled { get; set; }
        public bool FastBootLockEnabled { get; set; }
        public string ViolationAction { get; set; }
        public bool NoLockOnDowntimeTamper { get; set; }
        public bool AccessRequestsEnabled { get; set; } = true;
        public int AccessRequestsPerDay { get; set; } = 5;
        public bool PauseKeepsGroupLimit { get; set; }
        public string HolidayCalendarName { get; set; }
        public bool CloseWindowOnViolation { get; set; }
        public bool DailyReportEnabled { get; set; } = true;
        public bool OfficeSummaryReportEnabled { get; set; } = true;
        public bool CanViewOwnActivity { get; set; } = true;
        public string AgeGroupCategoryAllowed { get; set; }
        public bool FocusLockEnabled { get; set; }
        /// <summary>
        /// Focus-lock defaults: 80 percent unproductive use within a 60-minute window, a 5-minute
        /// heads-up and a 20-minute lock.
        /// </summary>
        public int FocusLockUnprodPct { get; set; } = 80;
        public int FocusLockWindowMin { get; set; } = 60;
        public int FocusLockHeadsUpMin { get; set; } = 5;
        public int FocusLockLockMin { get; set; } = 20;
        public bool ScreenBreakEnabled { get; set; }
        /// <summary>
        /// Screen-break defaults: 160 active minutes within a 180-minute window, idle gaps up to 20
        /// minutes, a 5-minute heads-up and a 90-minute rest.
        /// </summary>
        public int ScreenBreakActiveMin { get; set; } = 160;
        public int ScreenBreakWindowMin { get; set; } = 180;
        public int ScreenBreakIdleMaxMin { get; set; } = 20;
        public int ScreenBreakHeadsUpMin { get; set; } = 5;
        public int ScreenBreakRestMin { get; set; } = 90;
        // Downtime windows: four deny and four allow ranges (only the time of day counts).
        public DateTime? dtOneStartDeny { get; set; }
        public DateTime? dtOneEndDeny { get; set; }
        public DateTime? dtTwoStartDeny { get; set; }
        public DateTime? dtTwoEndDeny { get; set; }
        public DateTime? dtThreeStartDeny { get; set; }
        public DateTime? dtThreeEndDeny { get; set; }
        public DateTime? dtFourStartDeny { get; set; }
        public DateTime? dtFourEndDeny { get; set; }
        public DateTime? dtOneStartAllow { get; set; }
        public DateTime? dtOneEndAllow { get; set; }
        public DateTime? dtTwoStartAllow { get; set; }
        public DateTime? dtTwoEndAllow { get; set; }
        public DateTime? dtThreeStartAllow { get; set; }
        public DateTime? dtThreeEndAllow { get; set; }
        public DateTime? dtFourStartAllow { get; set; }
        public DateTime? dtFourEndAllow { get; set; }
        public int? TodayExtendedSeconds { get; set; }
        public int? FluEnabledInSeconds { get; set; }
        public int? LockTime { get; set; }
        public string ParentaleEmail { get; set; }
        public string PersonnelleEmail { get; set; }
        public DateTime? ReportSendDesignatedTime { get; set; }
        public string WizardGoal { get; set; }
        public bool QuickSetupDismissed { get; set; }
        public string EmailAdminPassword { get; set; }
        /// <summary>The name the statistics mail gives the user: the name the program stores (Name).</summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string WindowsAccountName { get => Name; set => Name = value; }

        /// <summary>
        /// Comma-separated day names read by IsTrackingActiveOnDay; null or blank means every day
        /// counts.
        /// </summary>
        public string TrackingActiveDays { get; set; }
        /// <summary>
        /// Stored as raw ticks and defaulted to 08:00, which is 8 × 36,000,000,000 =
        /// 288,000,000,000 ticks; the TrackingStartTime property converts to and from TimeSpan.
        /// </summary>
        public long? TrackingStartTimeTicks { get; set; } = new TimeSpan(8, 0, 0).Ticks;
        /// <summary>
        /// Defaulted to 21:00, that is 756,000,000,000 ticks, so a new instance tracks from 08:00
        /// to 21:00 inclusive.
        /// </summary>
        public long? TrackingEndTimeTicks { get; set; } = new TimeSpan(21, 0, 0).Ticks;

        public bool TrackBrowsers { get; set; }
        public bool TrackApplications { get; set; }
        public bool TrackIdleTime { get; set; }
        public int IdleThresholdMinutes { get; set; }
        public int BrowserLimitMinutes { get; set; }
        public int ApplicationLimitMinutes { get; set; }
        public int WeekendLimitMinutes { get; set; }
        public bool UseWeekendLimit { get; set; }
        public int MaxSessionMinutes { get; set; }
        public int GracePeriodMinutes { get; set; }
        public int ScreenshotIntervalMinutes { get; set; }
        public int SyncIntervalMinutes { get; set; }
        public int SortOrder { get; set; }

        /// <summary>
        /// Gets or sets the tracking start time as a TimeSpan
        /// </summary>
        public TimeSpan? TrackingStartTime
        {
            // A null tick value comes back as a null TimeSpan, so IsWithinTrackingHours treats the
            // hours as unrestricted.
            get => TrackingStartTimeTicks.HasValue ? TimeSpan.FromTicks(TrackingStartTimeTicks.Value) : null;
            // Assigning null clears the stored ticks; any other value is stored as its exact tick
            // count, so the round trip is lossless.
            set => TrackingStartTimeTicks = value.HasValue ? value.GetValueOrDefault().Ticks : null;
        }

        /// <summary>
        /// Gets or sets the tracking end time as a TimeSpan
        /// </summary>
        public TimeSpan? TrackingEndTime
        {
            // Mirrors TrackingStartTime for the end of the window.
            get => TrackingEndTimeTicks.HasValue ? TimeSpan.FromTicks(TrackingEndTimeTicks.Value) : null;
            // Clearing only one bound still removes the hours limit, because IsWithinTrackingHours
            // needs both.
            set => TrackingEndTimeTicks = value.HasValue ? value.GetValueOrDefault().Ticks : null;
        }

        /// <summary>
        /// Checks if a specific day is active for tracking
        /// </summary>
        public bool IsTrackingActiveOnDay(DayOfWeek day)
        {
            // No day list means no day restriction, so every day is active.
            if (string.IsNullOrWhiteSpace(TrackingActiveDays)) return true;
            
            // Entries are split on commas, empty entries are dropped, and surrounding spaces are
            // trimmed, so "Monday, , Friday" yields Monday and Friday.
            var activeDays = TrackingActiveDays
                .Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(d => d.Trim());
            // Matches against DayOfWeek.ToString(), which gives the English enum names, ignoring
            // case. "monday,Friday" accepts Monday and Friday, but an entry such as "Mon" never
            // matches any day.
            return activeDays.Contains(day.ToString(), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks if the given time is within tracking hours
        /// </summary>
        public bool IsWithinTrackingHours(DateTime time)
        {
            // If either bound is missing, every time of day is accepted.
            if (!TrackingStartTime.HasValue || !TrackingEndTime.HasValue) return true;
            
            // Only the time of day counts; the date part of the argument is ignored.
            var currentTime = time.TimeOfDay;
            // Both bounds are inclusive. With the defaults, 21:00:00 exactly is inside and
            // 21:00:01 is outside. Because both comparisons must hold, the start must not be later
            // than the end for any time to match.
            return currentTime >= TrackingStartTime.Value && currentTime <= TrackingEndTime.Value;
        }

        /// <summary>
        /// Checks if tracking applies at the current moment
        /// </summary>
        public bool IsTrackingActiveNow()
        {
            // Uses the machine's local clock; TimeZoneId is not consulted here.
            var now = DateTime.Now;
            // The hours check runs only when the day check passes, so an inactive day returns
            // false whatever the time.
            return IsTrackingActiveOnDay(now.DayOfWeek) && IsWithinTrackingHours(now);
        }
    }
}
