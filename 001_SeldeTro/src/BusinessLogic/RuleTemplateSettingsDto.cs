/*
 * Holds one rule template's settings as a flat set of public, mutable properties, many given a
 * default by an initializer. It has no logic: booleans switch features, integers hold counts and
 * spans, every string starts empty rather than null, and the nullable members start unset.
 */
namespace SeldeTro.BusinessLogic
{
    public class RuleTemplateSettingsDto
    {
        public bool takeRandomPics { get; set; }
        public string randomPicsInterval { get; set; } = "";
        public bool blurScreenshots { get; set; } = true;
        public bool screenshotDeleteAllowed { get; set; } = true;
        public bool sendScreenshotInMail { get; set; }
        public int maxScreenshotDeletesPerDay { get; set; }
        public bool restartProtectionEnabled { get; set; }
        public bool fastBootLockEnabled { get; set; }
        /// <summary>
        /// With the defaults, four SOS uses are allowed per day and one within each window, whose
        /// length starts at one hour.
        /// </summary>
        public int sosMaxPerDay { get; set; } = 4;
        public int sosMaxPerWindow { get; set; } = 1;
        public int sosWindowHours { get; set; } = 1;
        public bool noLockOnDowntimeTamper { get; set; }
        public string violationAction { get; set; } = "";
        public bool accessRequestsEnabled { get; set; } = true;
        public int accessRequestsPerDay { get; set; } = 5;
        public bool pauseKeepsGroupLimit { get; set; }
        public bool closeWindowOnViolation { get; set; }
        public string holidayCalendarName { get; set; } = "";
        public bool ruleBrokenEmailEnabled { get; set; }
        public bool allowPauseTracking { get; set; }
        public bool trackingAlwaysOn { get; set; } = true;
        /// <summary>
        /// Both tracking times start as null, and nothing here converts or checks them against
        /// trackingAlwaysOn.
        /// </summary>
        public long? trackingStartTimeTicks { get; set; }
        public long? trackingEndTimeTicks { get; set; }
        public string trackingActiveDays { get; set; } = "";
        public bool dailyReportEnabled { get; set; } = true;
        public bool officeSummaryReportEnabled { get; set; } = true;
        /// <summary>
        /// These minimums are nullable, so zero stays distinct from no value set.
        /// </summary>
        public int? minOneDayHour { get; set; }
        public int? minOneWeekHour { get; set; }
        public int? minOneMonthHour { get; set; }
        public bool assessByActiveHours { get; set; }
        public bool focusLockEnabled { get; set; }
        /// <summary>
        /// No range is enforced, so a percent above 100 or a negative minute count is stored as
        /// given.
        /// </summary>
        public int focusLockUnprodPct { get; set; } = 80;
        public int focusLockWindowMin { get; set; } = 60;
        public int focusLockHeadsUpMin { get; set; } = 5;
        public int focusLockLockMin { get; set; } = 20;
        public bool screenBreakEnabled { get; set; }
        /// <summary>
        /// With the defaults, 160 active minutes inside a 180-minute window leave 20 minutes,
        /// matching screenBreakIdleMaxMin.
        /// </summary>
        public int screenBreakActiveMin { get; set; } = 160;
        public int screenBreakWindowMin { get; set; } = 180;
        public int screenBreakIdleMaxMin { get; set; } = 20;
        public int screenBreakHeadsUpMin { get; set; } = 5;
        public int screenBreakRestMin { get; set; } = 90;
        public bool canViewOwnActivity { get; set; } = true;
    }
}
