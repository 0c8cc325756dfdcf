using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

using SeldeTro.BusinessLogic;
using SeldeTro.MyRules.Common;
using Brush = System.Windows.Media.Brush;

namespace SeldeTro.Dashboard.Settings
{
    /// <summary>
    /// View model for the Settings section — the user's tracking, minimum-hours,
    /// screenshot, permission and focus-lock rules, all edited as ONE page with a
    /// single Save.
    /// <para>
    /// Settings that need Pro are checked with <see cref="ProFieldsChanged"/>;
    /// changing one without Pro reverts it via <see cref="RevertProFields"/>.
    /// </para>
    /// </summary>
    public sealed class SettingsViewModel : ObservableObject
    {
        /// <summary>Display values for the screenshot-capture cadence.</summary>
        public static readonly string[] CaptureIntervals =
            { "3 Minute", "5 Minute", "10 Minute", "15 Minute", "30 Minute", "1 Hour" };

        private readonly User? _user;

        public SettingsViewModel(User? user)
        {
            _user = user;
            // A separate copy of the static array, so the static CaptureIntervals stays unchanged
            // whatever happens to this list.
            CaptureIntervalChoices = new List<string>(CaptureIntervals);
        }

        public List<string> CaptureIntervalChoices { get; }

        // ---------------------------------------------------------------- Tracking
        private bool _trackingAlways = true;
        public bool TrackingAlways
        {
            get => _trackingAlways;
            // Both radio properties share one backing field. A change through either one raises
            // the other, so the pair always stays opposite.
            set { if (Set(ref _trackingAlways, value)) Raise(nameof(TrackingCustom)); }
        }
        public bool TrackingCustom
        {
            get => !_trackingAlways;
            // The stored field is the negation of the value passed in, so setting Custom to true
            // turns Always off.
            set { if (Set(ref _trackingAlways, !value)) Raise(nameof(TrackingAlways)); }
        }

        private bool _allowPause;
        public bool AllowPause { get => _allowPause; set => Set(ref _allowPause, value); }

        // ------------------------------------------- Minimum hours (the assessment)
        private int _minDailyHours;
        public int MinDailyHours { get => _minDailyHours; set => Set(ref _minDailyHours, value); }

        private int _minWeeklyHours;
        public int MinWeeklyHours { get => _minWeeklyHours; set => Set(ref _minWeeklyHours, value); }

        private int _minMonthlyHours;
        public int MinMonthlyHours { get => _minMonthlyHours; set => Set(ref _minMonthlyHours, value); }

        private bool _assessByActive;
        /// <summary>Score the day on *active* use rather than total open time.
        /// Default off.</summary>
        public bool AssessByActiveHours { get => _assessByActive; set { if (Set(ref _assessByActive, value)) Raise(nameof(AssessByTotalHours)); } }
        /// <summary>Inverse of <see cref="AssessByActiveHours"/> for a two-option radio pair.</summary>
        public bool AssessByTotalHours { get => !_assessByActive; set { if (Set(ref _assessByActive, !value)) Raise(nameof(AssessByActiveHours)); } }

        // ---------------------------------------------------- Screenshots (Pro-gated)
        private bool _takeRandomPics;
        public bool TakeRandomPics { get => _takeRandomPics; set => Set(ref _takeRandomPics, value); }

        private string? _captureInterval;
        public string? CaptureInterval { get => _captureInterval; set => Set(ref _captureInterval, value); }

        private bool _sendScreenshotInMail;
        public bool SendScreenshotInMail { get => _sendScreenshotInMail; set => Set(ref _sendScreenshotInMail, value); }

        private bool _blurScreenshots = true;
        /// <summary>Blur captured screens in the dashboard gallery. Defaults on for privacy.</summary>
        public bool BlurScreenshots { get => _blurScreenshots; set => Set(ref _blurScreenshots, value); }

        private bool _allowDelete;
        public bool AllowDelete { get => _allowDelete; set => Set(ref _allowDelete, value); }

        private int _maxDeletesPerDay = 3;
        public int MaxDeletesPerDay { get => _maxDeletesPerDay; set => Set(ref _maxDeletesPerDay, value); }

        private bool _dailyReportEnabled = true;
        /// <summary>Daily coverage email. Default ON.</summary>
        public bool DailyReportEnabled { get => _dailyReportEnabled; set => Set(ref _dailyReportEnabled, value); }

        private bool _officeSummaryReportEnabled = true;
        /// <summary>Monthly office summary picks whom to email by this flag. Default ON.</summary>
        public bool OfficeSummaryReportEnabled { get => _officeSummaryReportEnabled; set => Set(ref _officeSummaryReportEnabled, value); }

        private bool _canViewOwnActivity = true;
        /// <summary>Kid login only — can this person see their own reports/usage?
        /// Mirrors <see cref="User.CanViewOwnActivity"/>. Defaults on.</summary>
        public bool CanViewOwnActivity { get => _canViewOwnActivity; set => Set(ref _canViewOwnActivity, value); }

        private bool _selfViewEditable = true, _restartProtectionEnabled, _fastBootLockEnabled;
        /// <summary>True when the viewed person is a kid: this switch is meaningful
        /// and editable (an admin can always see themselves).</summary>
        public bool SelfViewEditable { get => _selfViewEditable; set => Set(ref _selfViewEditable, value); }

        private string _selfViewHint = "";
        public string SelfViewHint { get => _selfViewHint; set => Set(ref _selfViewHint, value); }

        // ---- Graduated distraction lock ("Focus lock") ----
        private bool _focusLockEnabled;
        public bool FocusLockEnabled
        {
            get => _focusLockEnabled;
            // Changing the threshold, window or on/off switch also refreshes the live preview,
            // because the engine status depends on these values. The heads-up and lock minutes
            // only change the summary text.
            set { if (Set(ref _focusLockEnabled, value)) { Raise(nameof(FocusLockSummary)); RefreshLiveStatusAsync(); } }
        }

        private int _focusLockUnprodPct = 80;
        public int FocusLockUnprodPct
        {
            get => _focusLockUnprodPct;
            set { if (Set(ref _focusLockUnprodPct, value)) { Raise(nameof(FocusLockSummary)); RefreshLiveStatusAsync(); } }
        }

        private int _focusLockWindowMin = 60;
        public int FocusLockWindowMin
        {
            get => _focusLockWindowMin;
            set { if (Set(ref _focusLockWindowMin, value)) { Raise(nameof(FocusLockSummary)); RefreshLiveStatusAsync(); } }
        }

        private int _focusLockHeadsUpMin = 5;
        public int FocusLockHeadsUpMin { get => _focusLockHeadsUpMin; set { if (Set(ref _focusLockHeadsUpMin, value)) Raise(nameof(FocusLockSummary)); } }

        private int _focusLockLockMin = 90;
        public int FocusLockLockMin { get => _focusLockLockMin; set { if (Set(ref _focusLockLockMin, value)) Raise(nameof(FocusLockSummary)); } }

        public string FocusLockSummary =>
            $"When {FocusLockUnprodPct}%+ of the last {FocusLockWindowMin} min goes to "
            + $"unproductive apps & sites, a {SharedHeadsUpMin}-min calming heads-up shows, then the "
            + $"screen pauses for {SharedPauseMin} min. An admin can unlock early (PIN or approval "
            + "email); a fixed 90-min cooldown prevents loops; only runs while tracking is on.";

        // ---- Screen-time break (Pro) — same break, triggered by total ACTIVE time ----
        private bool _screenBreakEnabled;
        public bool ScreenBreakEnabled
        {
            get => _screenBreakEnabled;
            set { if (Set(ref _screenBreakEnabled, value)) { Raise(nameof(ScreenBreakSummary)); RefreshLiveStatusAsync(); } }
        }

        private int _screenBreakHours = 3;
        /// <summary>Continuous non-stop hours before a break. Maps the friendly
        /// value onto the three numbers the engine uses.</summary>
        public int ScreenBreakHours
        {
            get => _screenBreakHours;
            set
            {
                // Set returns false when the value is unchanged, so re-entering the same Hours
                // does not re-derive the engine numbers. Load relies on this and sets those
                // numbers itself before setting Hours.
                if (!Set(ref _screenBreakHours, value)) return;
                // The engine numbers are clamped to 1–12 hours, but the stored ScreenBreakHours
                // keeps the raw value. For example, 0 gives 60/90/15 and 20 gives 720/750/15.
                int h = Math.Min(12, Math.Max(1, value));
                ScreenBreakActiveMin = h * 60;       // break after this much non-stop time
                ScreenBreakWindowMin = h * 60 + 30;  //   "... within an N+30-minute stretch"
                ScreenBreakIdleMaxMin = 15;          // 15+ minutes away does NOT wipe the stretch
                Raise(nameof(ScreenBreakSummary));
                RefreshLiveStatusAsync();            // updates the in-window preview
            }
        }

        // Engine-facing values (minutes), derived from ScreenBreakHours. 3 h → 180/210/15.
        private int _screenBreakActiveMin = 180;
        public int ScreenBreakActiveMin { get => _screenBreakActiveMin; set { if (Set(ref _screenBreakActiveMin, value)) Raise(nameof(ScreenBreakSummary)); } }

        private int _screenBreakWindowMin = 210;
        public int ScreenBreakWindowMin { get => _screenBreakWindowMin; set { if (Set(ref _screenBreakWindowMin, value)) Raise(nameof(ScreenBreakSummary)); } }

        private int _screenBreakIdleMaxMin = 15;
        public int ScreenBreakIdleMaxMin { get => _screenBreakIdleMaxMin; set { if (Set(ref _screenBreakIdleMaxMin, value)) Raise(nameof(ScreenBreakSummary)); } }

        private int _screenBreakHeadsUpMin = 5;
        public int ScreenBreakHeadsUpMin { get => _screenBreakHeadsUpMin; set { if (Set(ref _screenBreakHeadsUpMin, value)) Raise(nameof(ScreenBreakSummary)); } }

        private int _screenBreakRestMin = 90;
        public int ScreenBreakRestMin { get => _screenBreakRestMin; set { if (Set(ref _screenBreakRestMin, value)) Raise(nameof(ScreenBreakSummary)); } }

        // ---- Shared by BOTH protections (Focus lock + Screen break): one calming heads-up and one pause ----
        private int _sharedHeadsUpMin = 5;
        /// <summary>
        /// Both summaries include this number, so both are raised.
        /// </summary>
        public int SharedHeadsUpMin { get => _sharedHeadsUpMin; set { if (Set(ref _sharedHeadsUpMin, value)) { Raise(nameof(FocusLockSummary)); Raise(nameof(ScreenBreakSummary)); } } }

        private int _sharedPauseMin = 90;
        public int SharedPauseMin { get => _sharedPauseMin; set { if (Set(ref _sharedPauseMin, value)) { Raise(nameof(FocusLockSummary)); Raise(nameof(ScreenBreakSummary)); } } }

        public string ScreenBreakSummary =>
            $"After about {ScreenBreakHours} h of non-stop use, a {SharedHeadsUpMin}-min calming "
            + $"heads-up shows, then the screen rests for {SharedPauseMin} min. An admin can unlock "
            + "early (PIN or approval email); a fixed 90-min cooldown prevents loops; only runs "
            + "while tracking is on.";

        // ---- LIVE status preview ----
        private string _distractionLiveStatus = "";
        public string DistractionLiveStatus { get => _distractionLiveStatus; private set => Set(ref _distractionLiveStatus, value); }

        /// <summary>Screen-time live status — same engine source, kept as its own binding.</summary>
        private string _screenBreakLiveStatus = "";
        public string ScreenBreakLiveStatus { get => _screenBreakLiveStatus; private set => Set(ref _screenBreakLiveStatus, value); }

        /// <summary>Asks the focus-lock engine, off the UI thread, for the live
        /// status lines of the selected user and shows them. Best-effort: any
        /// failure is swallowed and the previous text stays.</summary>
        public async System.Threading.Tasks.Task RefreshLiveStatusAsync()
        {
            try
            {
                // Without a user there is nothing to query, and the previous status text is kept.
                if (_user == null) return;
                int uid = _user.Id;
                bool kid = _user.IsKid;
                bool fl = FocusLockEnabled;
                int flWin = FocusLockWindowMin, flPct = FocusLockUnprodPct;
                bool sbOn = ScreenBreakEnabled;
                int sbWin = ScreenBreakWindowMin, sbAct = ScreenBreakActiveMin, sbIdle = ScreenBreakIdleMaxMin;

                // Every value is copied into locals on the UI thread first, so the background call
                // only reads a snapshot and never touches the bound properties. The setters call
                // this without awaiting, so several refreshes can overlap, and whichever finishes
                // last sets the text.
                var (dLine, sLine) = await System.Threading.Tasks.Task.Run(
                    () => FocusLockEngine.GetLiveStatus(uid, kid, fl, flWin, flPct, sbOn, sbWin, sbAct, sbIdle));

                DistractionLiveStatus = dLine;
                ScreenBreakLiveStatus = sLine;
            }
            catch { /* best-effort preview — never surface */ }
        }

        // ---------------------------------------------- Violation action (Pro-gated)
        // Three-way radio (lock screen / warn / do nothing) plus the "close the
        // offending app" switch.
        private bool _violationLock = true;
        public bool ViolationLock
        {
            get => _violationLock;
            // Only the true side cascades, because the "&& value" check makes the nested false
            // assignments stop there. That way setting one option on clears the other two without
            // recursing back.
            set { if (Set(ref _violationLock, value) && value) { ViolationWarn = false; ViolationNothing = false; } }
        }

        private bool _violationWarn;
        public bool ViolationWarn
        {
            get => _violationWarn;
            set { if (Set(ref _violationWarn, value) && value) { ViolationLock = false; ViolationNothing = false; } }
        }

        private bool _violationNothing;
        /// <summary>Notice only — no lock, no prompt. "Close" is disabled
        /// because there is nothing to close.</summary>
        public bool ViolationNothing
        {
            get => _violationNothing;
            set
            {
                if (!Set(ref _violationNothing, value)) return;
                // Choosing "do nothing" also clears CloseOffendingApp. Any code that sets the
                // close switch must do so after this radio, or the value will be wiped.
                if (value) { ViolationLock = false; ViolationWarn = false; CloseOffendingApp = false; }
                Raise(nameof(CloseOffendingAppEnabled));
            }
        }

        private bool _closeOffendingApp;
        public bool CloseOffendingApp
        {
            get => _closeOffendingApp;
            set => Set(ref _closeOffendingApp, value);
        }

        public bool CloseOffendingAppEnabled => !_violationNothing;

        private bool _ruleBrokenEmail;
        public bool RuleBrokenEmailEnabled { get => _ruleBrokenEmail; set => Set(ref _ruleBrokenEmail, value); }

        private bool _noLockOnDowntimeTamper;
        public bool NoLockOnDowntimeTamper { get => _noLockOnDowntimeTamper; set => Set(ref _noLockOnDowntimeTamper, value); }

        private int _sosMaxPerDay = 4;
        /// <summary>Lock-screen panic-alert (Emergency) daily limit (0 = off).</summary>
        public int SosMaxPerDay { get => _sosMaxPerDay; set => Set(ref _sosMaxPerDay, value); }

        private bool _accessRequestsEnabled = true;
        /// <summary>Kid "Request access" from a lock screen. Default ON.</summary>
        public bool AccessRequestsEnabled { get => _accessRequestsEnabled; set => Set(ref _accessRequestsEnabled, value); }

        private int _accessRequestsPerDay = 5;
        /// <summary>Max access requests per day (1–10).</summary>
        public int AccessRequestsPerDay { get => _accessRequestsPerDay; set => Set(ref _accessRequestsPerDay, value); }

        private bool _pauseKeepsGroupLimit;     // default OFF
        /// <summary>When a paused app times out and closes, use its GROUP's
        /// daily/weekly/monthly minutes as the limit if the group is capped —
        /// instead of the individual cap.</summary>
        public bool PauseKeepsGroupLimit { get => _pauseKeepsGroupLimit; set => Set(ref _pauseKeepsGroupLimit, value); }

        private int _sosMaxPerWindow = 1;
        public int SosMaxPerWindow { get => _sosMaxPerWindow; set => Set(ref _sosMaxPerWindow, value); }

        private int _sosWindowHours = 1;
        public int SosWindowHours { get => _sosWindowHours; set => Set(ref _sosWindowHours, value); }

        /// <summary>Admin-only "Protection options" (shared with Focus lock).</summary>
        public bool RestartProtectionEnabled { get => _restartProtectionEnabled; set => Set(ref _restartProtectionEnabled, value); }

        /// <summary>Admin-only "Protection options" (shared with Focus lock).</summary>
        public bool FastBootLockEnabled { get => _fastBootLockEnabled; set => Set(ref _fastBootLockEnabled, value); }

        // ---------------------------------------------- Holiday calendar
        private List<string> _holidayCalendarChoices = new() { HolidayCalendarOff };
        public List<string> HolidayCalendarChoices { get => _holidayCalendarChoices; private set => Set(ref _holidayCalendarChoices, value); }

        private string _selectedHolidayCalendar = HolidayCalendarOff;
        /// <summary>One of <see cref="HolidayCalendarChoices"/> — "Off" or a built-in
        /// country name.</summary>
        public string SelectedHolidayCalendar
        {
            get => _selectedHolidayCalendar;
            set => Set(ref _selectedHolidayCalendar, value ?? HolidayCalendarOff);
        }

        /// <summary>Rebuild the picker choices from the built-in catalogue.
        /// "Off" stays first and the current selection is preserved when it is
        /// still in the list (case-insensitively).</summary>
        public void RefreshHolidayCalendarChoices()
        {
            string keep = SelectedHolidayCalendar;
            var all = HolidayCalendarService.LoadAll().Select(c => c.Name).ToList();
            var opts = new List<string> { HolidayCalendarOff };
            opts.AddRange(all);
            HolidayCalendarChoices = opts;
            // The match is case-insensitive but keeps the catalogue's own spelling. A selection
            // that is no longer in the catalogue falls back to "Off".
            SelectedHolidayCalendar = opts.Contains(keep, StringComparer.OrdinalIgnoreCase)
                ? opts.First(c => string.Equals(c, keep, StringComparison.OrdinalIgnoreCase))
                : HolidayCalendarOff;
        }
        public static string HolidayCalendarOff = "Off";

        private string? _statusText;
        public string? StatusText { get => _statusText; set => Set(ref _statusText, value); }

        private Brush? _statusBrush;
        public Brush? StatusBrush { get => _statusBrush; set => Set(ref _statusBrush, value); }

        // ---------------------------------------------------------------- Load / Save

        /// <summary>Read the selected user's current settings into the tiles.</summary>
        public void Load()
        {
            // Load, Save, ProFieldsChanged and RevertProFields all do nothing when no user was
            // passed in.
            if (_user == null) return;

            TrackingAlways = _user.TrackingAlwaysOn;
            AllowPause = _user.AllowPauseTracking;
            MinDailyHours = _user.MinOneDayHour ?? 0;
            MinWeeklyHours = _user.MinOneWeekHour ?? 0;
            MinMonthlyHours = _user.MinOneMonthHour ?? 0;
            AssessByActiveHours = _user.AssessByActiveHours;

            TakeRandomPics = _user.TakeRandomPics;
            // An empty or missing interval shows as "5 Minute". Save and ProFieldsChanged use the
            // same default.
            CaptureInterval = string.IsNullOrEmpty(_user.RandomPicsInterval) ? "5 Minute" : _user.RandomPicsInterval;
            SendScreenshotInMail = _user.SendScreenshotInMail;
            BlurScreenshots = _user.BlurScreenshots;
            RuleBrokenEmailEnabled = _user.RuleBrokenEmailEnabled;
            NoLockOnDowntimeTamper = _user.NoLockOnDowntimeTamper;
            AllowDelete = _user.ScreenshotDeleteAllowed ?? false;
            // Non-positive counts fall back to 3. A negative SOS daily limit falls back to 4,
            // while 0 is kept as off.
            MaxDeletesPerDay = _user.MaxScreenshotDeletesPerDay > 0 ? _user.MaxScreenshotDeletesPerDay : 3;
            SosMaxPerDay = _user.SosMaxPerDay >= 0 ? _user.SosMaxPerDay : 4;
            AccessRequestsEnabled = _user.AccessRequestsEnabled;
            // Out-of-range stored values are clamped on load, so the controls always open within
            // their bounds.
            AccessRequestsPerDay = Math.Min(10, Math.Max(1, _user.AccessRequestsPerDay));
            PauseKeepsGroupLimit = _user.PauseKeepsGroupLimit;
            SosMaxPerWindow = Math.Min(5, Math.Max(1, _user.SosMaxPerWindow));
            SosWindowHours = Math.Min(5, Math.Max(1, _user.SosWindowHours));
            RestartProtectionEnabled = _user.RestartProtectionEnabled;
            FastBootLockEnabled = _user.FastBootLockEnabled;
            DailyReportEnabled = _user.DailyReportEnabled;
            OfficeSummaryReportEnabled = _user.OfficeSummaryReportEnabled;
            RefreshHolidayCalendarChoices();
            // Match case-insensitively against the refreshed choices; an
            // unmatched stored value selects "Off".
            SelectedHolidayCalendar = string.IsNullOrEmpty(_user.HolidayCalendarName)
                ? HolidayCalendarOff
                : HolidayCalendarChoices.FirstOrDefault(c =>
                      string.Equals(c, _user.HolidayCalendarName, StringComparison.OrdinalIgnoreCase))
                  ?? HolidayCalendarOff;
            // Self-viewing: admin accounts always see everyone, so the switch is
            // kid-only and disabled for an admin.
            SelfViewEditable = _user.IsKid;
            // Admins always load as true, whatever is stored. Save writes this value back only for
            // kid accounts.
            CanViewOwnActivity = !_user.IsKid || _user.CanViewOwnActivity;
            SelfViewHint = _user.IsKid
                ? "When off, this person won't see their own reports, usage, timeline or screenshots — anywhere. It also unticks them under Reports → Settings → Viewing Permissions (same switch, two places)."
                : "Admin accounts always see everyone's activity — this option applies to standard user accounts only.";

            FocusLockEnabled = _user.FocusLockEnabled;
            // A stored value of 0 or below means the field was never set, so the default is used
            // instead: 80%, 60 min, 5 min or 90 min.
            FocusLockUnprodPct = _user.FocusLockUnprodPct > 0 ? _user.FocusLockUnprodPct : 80;
            FocusLockWindowMin = _user.FocusLockWindowMin > 0 ? _user.FocusLockWindowMin : 60;
            FocusLockHeadsUpMin = _user.FocusLockHeadsUpMin > 0 ? _user.FocusLockHeadsUpMin : 5;
            FocusLockLockMin = _user.FocusLockLockMin > 0 ? _user.FocusLockLockMin : 90;

            ScreenBreakEnabled = _user.ScreenBreakEnabled;
            ScreenBreakHeadsUpMin = _user.ScreenBreakHeadsUpMin > 0 ? _user.ScreenBreakHeadsUpMin : 5;
            ScreenBreakRestMin = _user.ScreenBreakRestMin > 0 ? _user.ScreenBreakRestMin : 90;
            // Engine minutes → one Hours number (180 → 3, 240 → 4); the window adds a 30-min margin on top.
            int hours = Math.Min(12, Math.Max(1, (int)Math.Round((_user.ScreenBreakActiveMin > 0 ? _user.ScreenBreakActiveMin : 180) / 60.0)));
            ScreenBreakActiveMin = hours * 60;
            ScreenBreakWindowMin = hours * 60 + 30;
            ScreenBreakIdleMaxMin = 15;
            // If the row already produced the current Hours value, this Set is a no-op and the
            // setter chain never runs. That is why the three engine numbers are assigned
            // explicitly just above.
            ScreenBreakHours = hours;              // last, so the chain re-derives with the margin

            // Shared between both pause options: take the longer of the two so neither shows a different break time.
            SharedHeadsUpMin = Math.Max(1, Math.Max(FocusLockHeadsUpMin, ScreenBreakHeadsUpMin));
            SharedPauseMin = Math.Max(1, Math.Max(FocusLockLockMin, ScreenBreakRestMin));

            (ViolationLock, ViolationWarn, ViolationNothing, CloseOffendingApp) =
                (string.IsNullOrEmpty(_user.ViolationAction) ? "LockScreen" : _user.ViolationAction) switch
                {
                    "CloseAndLock" => (true, false, false, true),
                    "WarnOnly" => (false, true, false, false),
                    "CloseApp" => (false, true, false, true),
                    "DoNothing" => (false, false, true, false),
                    _ /* LockScreen */ => (true, false, false, false),
                };
        }

        /// <summary>
        /// Copy every setting back onto the user row (clamped to valid ranges),
        /// save it, and reset the focus-lock engine so it re-reads the row.
        /// </summary>
        public void ApplyAndPersist()
        {
            if (_user == null) return;

            _user.TakeRandomPics = TakeRandomPics;
            _user.RandomPicsInterval = CaptureInterval ?? "5 Minute";
            _user.ViolationAction = CurrentAction();
            // "Off" is stored as an empty string, and Load maps an empty string back to "Off".
            _user.HolidayCalendarName = SelectedHolidayCalendar == HolidayCalendarOff
                ? "" : (SelectedHolidayCalendar ?? "");
            _user.RuleBrokenEmailEnabled = RuleBrokenEmailEnabled;
            _user.NoLockOnDowntimeTamper = NoLockOnDowntimeTamper;
            // Zero means the limit is off, so only negative values are raised, to 0. There is no
            // upper clamp here.
            _user.SosMaxPerDay = SosMaxPerDay < 0 ? 0 : SosMaxPerDay;   // UI allows 0 (= off)
            _user.AccessRequestsEnabled = AccessRequestsEnabled;
            // These clamps match the ranges used in Load: 1–10 requests per day, and 1–5 for both
            // the per-window count and the window length in hours.
            _user.AccessRequestsPerDay = Math.Min(10, Math.Max(1, AccessRequestsPerDay));
            _user.PauseKeepsGroupLimit = PauseKeepsGroupLimit;
            _user.SosMaxPerWindow = Math.Min(5, Math.Max(1, SosMaxPerWindow));
            _user.SosWindowHours = Math.Min(5, Math.Max(1, SosWindowHours));
            _user.RestartProtectionEnabled = RestartProtectionEnabled;
            _user.FastBootLockEnabled = FastBootLockEnabled;

            // The close switch is saved in its own column as well as being part of the combined
            // ViolationAction string.
            _user.CloseWindowOnViolation = CloseOffendingApp;

            _user.SendScreenshotInMail = SendScreenshotInMail;
            _user.BlurScreenshots = BlurScreenshots;
            _user.ScreenshotDeleteAllowed = AllowDelete;
            // Stored as entered. Load treats 0 or less as the default of 3.
            _user.MaxScreenshotDeletesPerDay = MaxDeletesPerDay;
            _user.TrackingAlwaysOn = TrackingAlways;
            _user.AllowPauseTracking = AllowPause;
            // The upper bounds are the hours in one day, one week (24×7) and a 31-day month
            // (24×31). Negative values are stored as 0.
            _user.MinOneDayHour = Math.Min(24, Math.Max(0, MinDailyHours));
            _user.MinOneWeekHour = Math.Min(168, Math.Max(0, MinWeeklyHours));
            _user.MinOneMonthHour = Math.Min(744, Math.Max(0, MinMonthlyHours));
            _user.AssessByActiveHours = AssessByActiveHours;

            _user.DailyReportEnabled = DailyReportEnabled;
            _user.OfficeSummaryReportEnabled = OfficeSummaryReportEnabled;

            // Self-viewing — kid-only; admin accounts always see everyone.
            if (_user.IsKid)
                _user.CanViewOwnActivity = CanViewOwnActivity;

            // Sanitise the shared values once; every option gets the same numbers.
            int hu = Math.Min(60, Math.Max(1, SharedHeadsUpMin));
            int pa = Math.Min(240, Math.Max(1, SharedPauseMin));

            _user.FocusLockEnabled = FocusLockEnabled;
            _user.FocusLockUnprodPct = Math.Min(100, Math.Max(1, FocusLockUnprodPct));
            _user.FocusLockWindowMin = Math.Min(480, Math.Max(15, FocusLockWindowMin));
            _user.FocusLockHeadsUpMin = hu;
            _user.FocusLockLockMin = pa;

            _user.ScreenBreakEnabled = ScreenBreakEnabled;
            // Hours is the source of truth for the three engine numbers (exact minutes + 30 margin).
            int sbHours = Math.Min(12, Math.Max(1, ScreenBreakHours));
            // Same mapping as the ScreenBreakHours setter. For example, 4 h is saved as 240
            // active, 270 window and 15 idle minutes.
            _user.ScreenBreakActiveMin = sbHours * 60;
            _user.ScreenBreakWindowMin = sbHours * 60 + 30;
            _user.ScreenBreakIdleMaxMin = 15;
            _user.ScreenBreakHeadsUpMin = hu;
            _user.ScreenBreakRestMin = pa;

            // The database context is one shared instance, so every use goes through the same
            // lock. ChangeTracker.Clear runs after the save so this user row is no longer tracked,
            // which lets a later Update of another instance of the same row attach without a
            // conflict.
            lock (staticClassApplication.ucCustomDbContextObjLock)
            {
                staticClassApplication.ucCustomDbContextObj.Update(_user);
                staticClassApplication.ucCustomDbContextObj.SaveChanges();
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
            }

            // Drop any live window / heads-up so the engine re-seeds from the saved row.
            try { if (FocusLockEnabled || ScreenBreakEnabled) FocusLockEngine.ResetToIdle(); } catch { /* next tick re-seeds */ }
        }

        /// <summary>
        /// This is the inverse of the mapping in Load. Warn plus Close gives "CloseApp", Lock plus
        /// Close gives "CloseAndLock", and "do nothing" ignores the close switch.
        /// </summary>
        private string CurrentAction() =>
            ViolationNothing ? "DoNothing"
            : ViolationWarn ? (CloseOffendingApp ? "CloseApp" : "WarnOnly")
            : CloseOffendingApp ? "CloseAndLock" : "LockScreen";

        /// <summary>True if any Pro-gated value differs from what's loaded — i.e.
        /// the clicked Save must revert those and show the upgrade prompt.</summary>
        public bool ProFieldsChanged()
        {
            if (_user == null) return false;
            // These fallbacks (LockScreen, "5 Minute", false, 3) match the ones Load uses. That
            // way an untouched page compares equal even when the row holds empty or zero values.
            string action = string.IsNullOrEmpty(_user.ViolationAction) ? "LockScreen" : _user.ViolationAction;
            string interval = string.IsNullOrEmpty(_user.RandomPicsInterval) ? "5 Minute" : _user.RandomPicsInterval;
            bool allowDelete = _user.ScreenshotDeleteAllowed ?? false;
            int maxDel = _user.MaxScreenshotDeletesPerDay > 0 ? _user.MaxScreenshotDeletesPerDay : 3;
            return TakeRandomPics != _user.TakeRandomPics
                || (CaptureInterval ?? "5 Minute") != interval
                || SendScreenshotInMail != _user.SendScreenshotInMail
                || BlurScreenshots != _user.BlurScreenshots
                || AllowDelete != allowDelete
                || MaxDeletesPerDay != maxDel
                || CurrentAction() != action; // SelectedHolidayCalendar is not gated
        }

        /// <summary>Put the Pro-gated tiles back to the saved values (free users).</summary>
        public void RevertProFields()
        {
            if (_user == null) return;
            TakeRandomPics = _user.TakeRandomPics;
            CaptureInterval = string.IsNullOrEmpty(_user.RandomPicsInterval) ? "5 Minute" : _user.RandomPicsInterval;
            SendScreenshotInMail = _user.SendScreenshotInMail;
            BlurScreenshots = _user.BlurScreenshots;
            RuleBrokenEmailEnabled = _user.RuleBrokenEmailEnabled;
            AllowDelete = _user.ScreenshotDeleteAllowed ?? false;
            MaxDeletesPerDay = _user.MaxScreenshotDeletesPerDay > 0 ? _user.MaxScreenshotDeletesPerDay : 3;
            string? a = _user.ViolationAction;
            (ViolationLock, ViolationWarn, ViolationNothing) =
                (a == "CloseAndLock") ? (true, false, false) :
                (a == "WarnOnly") ? (false, true, false) :
                (a == "CloseApp") ? (false, true, false) :   // Close & prompt — show as WARN + Close
                (a == "DoNothing") ? (false, false, true) :
                (true, false, false);                        // LockScreen
            // This is assigned after the radio trio so that the ViolationNothing setter cannot
            // clear it.
            CloseOffendingApp = (a == "CloseAndLock") || (a == "CloseApp");
        }
    }
}
