/*
 * Holds one user's focus-lock state in static fields, saves it as string values under the current
 * user's registry hive, and turns it into start-up decisions and status text. EnsureLoaded must
 * run first: it swaps the fields when the signed-in user changes, and Persist writes under the id
 * it loaded. Restore drives numbered step methods that share locals through ref parameters, each
 * step setting the next step number or an exit kind. A stored kill-switch instant that still lies
 * ahead makes Restore give no action and GetLiveStatus give no status.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using SeldeTro.BusinessLogic.OrgPolicy;

namespace SeldeTro.BusinessLogic;

public static partial class FocusLockEngine
{
    /// <summary>
    /// Null until StorePath is first read, which fills it with a fixed subkey path. RegPathRef
    /// gives a writable ref to it, and a path placed there before that first read is kept, because
    /// StorePath's ??= only fills a null.
    /// </summary>
    private static string RegPath;

    // After a heads-up or lock ends, it can't re-fire for this long.
    private const int CooldownMinutes = 90;
    /// <summary>
    /// The cap that MeasureWindowUsage and StatusMeasureWindowUsage put on the minimum active time.
    /// </summary>
    private const int MinActiveSecToEvaluate = 600;
    // Evaluate no more often than this.
    private const int EvalEverySeconds = 55;
    // Run the (slower) distraction judgement at most this often.
    private const int DistractionJudgeEverySeconds = 600;

    /// <summary>
    /// Free state text of the loaded user, saved as State_&lt;id&gt;. LoadFor turns a missing value
    /// into an empty string, and GetLiveStatus hands it back as the first item of its pair.
    /// </summary>
    private static string _state = string.Empty;
    /// <summary>
    /// The three deadlines hold UTC instants, and DateTime.MinValue means none: every UtcNow is at
    /// or after it, so each "has it run out" test passes and each "still running" test fails. Each
    /// deadline is saved as round-trip text and read back through ParseUtc.
    /// </summary>
    private static DateTime _headsUpUntil = DateTime.MinValue;
    /// <summary>
    /// Restore and GetLiveStatus test this deadline before the heads-up one, so when both lie ahead
    /// the lock is what they report.
    /// </summary>
    private static DateTime _lockUntil = DateTime.MinValue;
    /// <summary>
    /// Set by NotifyUnlockedEarly to UtcNow plus CooldownMinutes: an early unlock at 14:00 UTC
    /// keeps it until 15:30 UTC. ResetToIdle clears it to MinValue.
    /// </summary>
    private static DateTime _cooldownUntil = DateTime.MinValue;
    /// <summary>
    /// The two rate-limit stamps live only in memory: PersistFor does not write them and LoadFor
    /// does not read them. They start at MinValue, so the first check is due at once; they carry
    /// over when the signed-in user changes and are cleared only by ResetToIdle.
    /// </summary>
    private static DateTime _lastEvalUtc = DateTime.MinValue;
    private static DateTime _lastDistractionJudgeUtc = DateTime.MinValue;
    /// <summary>
    /// Written by LoadFor with the same id as _loadedUserId.
    /// </summary>
    private static int _userId;
    /// <summary>
    /// Saved as decimal text under LockMin_&lt;id&gt;. A missing or non-numeric value loads as 0,
    /// which CheckLockMinUnset treats as unset (below 1). Restore copies it into the decision it
    /// returns.
    /// </summary>
    private static int _lockMin;
    /// <summary>
    /// Saved as "1" or "0". On load only the exact text "1" gives true, so a missing value reads as
    /// false.
    /// </summary>
    private static bool _isRestBreak;
    /// <summary>
    /// Together with _loadedUserId this tells EnsureLoaded whose values are in memory. It is false
    /// until the first LoadFor, and no method here sets it back to false.
    /// </summary>
    private static bool _loaded;
    /// <summary>
    /// Id whose values the fields hold; 0 when no user was signed in at load time. Persist and
    /// KillSwitch both key their registry names by it.
    /// </summary>
    private static int _loadedUserId;

    /// <summary>
    /// Each table stores addresses of static methods, taken as unmanaged function pointers and cast
    /// to nint. A caller must cast an entry back to the exact signature, at the position its Build
    /// method lists, before calling it. A wrong signature gives undefined behaviour, not an
    /// exception.
    /// </summary>
    private static nint[] _stateReadTable;
    private static nint[] _stateMatchTable;
    private static nint[] _stateWindowTable;
    private static nint[] _lockMinTable;
    private static nint[] _featureFlagTable;
    private static nint[] _killSwitchTable;
    private static FocusDecision _spareDecision;
    private static DateTime _spareTime;
    private static TimeSpan _spareSpan;
    private static DateTime? _spareEarliest;
    private static nint[] _auxTable1;
    private static FocusDecision _spareDecision2;
    private static DateTime _spareTime2;
    private static DateTime _spareTime3;
    private static nint[] _auxTable2;
    private static nint[] _loadStateTable;
    private static nint[] _registryCleanupTable;
    private static nint[] _userSettingsTable;
    private static DateTime _spareTime4;
    private static (string, string) _spareStatus;
    private static nint[] _persistTable;
    private static nint[] _userLoadTable;
    private static nint[] _auxTable3;
    private static nint[] _persistForTable;
    private static nint[] _auxTable4;
    private static DateTime _spareTime5;
    private static nint[] _auxTable5;
    private static nint[] _registryReadTable;
    private static nint[] _registryWriteTable;
    private static nint[] _auxTable6;

    /// <summary>
    /// Plain string equality as the == operator gives it: ordinal, with null equal to null. Entry 1
    /// of _stateWindowTable.
    /// </summary>
    private static bool StateEquals(string left, string right)
    {
        return left == right;
    }
    private static DateTime CurrentUtc()
    {
        return DateTime.UtcNow;
    }
    /// <summary>
    /// Entry 0 of _stateReadTable. It returns the field as it is, with no EnsureLoaded first.
    /// </summary>
    private static string ReadState()
    {
        return _state;
    }
    /// <summary>
    /// Read fresh on every KillSwitch call, so the comparison uses the moment of the call, not a
    /// time the caller took earlier.
    /// </summary>
    private static DateTime NowUtcForKillSwitch()
    {
        return DateTime.UtcNow;
    }
    /// <summary>
    /// Status step for a window with no recorded activity. It sets minutesSinceStart to 0 and
    /// compares it with windowMin minus 2. With windowMin clamped to at least 5 by
    /// StatusStartWindow, the threshold is at least 3, so 0 falls short and step 99 is chosen; e.g.
    /// windowMin 30 gives 0 against 28. The returned pair is default.
    /// </summary>
    private static (string, string) StatusNoActivityYet(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        minutesSinceStart = 0;
        state = minutesSinceStart >= windowMin - 2 ? 100 : 99;
        return default;
    }
    private static int ReadLockMin()
    {
        return _lockMin;
    }
    private static string PeekState()
    {
        return _state;
    }
    /// <summary>
    /// Boxes the pair into an object as a ValueTuple&lt;string, string&gt;, which a caller must
    /// unbox with that exact type. Entry 0 of _userSettingsTable.
    /// </summary>
    private static object BoxStatus(string title, string detail)
    {
        return (title, detail);
    }
    /// <summary>
    /// Entry 0 reads the state; entry 1 compares two state texts with ==.
    /// </summary>
    private static unsafe void BuildStateReadTable()
    {
        _stateReadTable = new nint[]
    {
      (nint)(delegate*<string>)&ReadState,
      (nint)(delegate*<string, string, bool>)&StateIs,
    };
    }
    /// <summary>
    /// Distraction-judge gate. Elapsed time is taken from the caller's nowUtc minus the last judge
    /// stamp, which StartDistractionWindow sets. Nothing else changes, and the return value is
    /// default.
    /// </summary>
    private static FocusDecision CheckJudgeDue(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        // Rate limit for the distraction judgement.
        elapsed = nowUtc - _lastDistractionJudgeUtc;
        // With the stamp at MinValue the elapsed time is huge, so step 42 is taken at once. Five
        // minutes after a judgement (300 seconds) gives step 48; ten minutes or more gives 42.
        state = elapsed.TotalSeconds >= DistractionJudgeEverySeconds ? 42 : 48;
        return default;
    }
    /// <summary>
    /// Sets exit kind 5 with value 114 and leaves the step number and every other ref untouched.
    /// The pair it returns is default.
    /// </summary>
    private static (string, string) StatusExit114A(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        exitKind = 5;
        exitValue = 114;
        return default;
    }
    /// <summary>
    /// Restore's step 57, reached when the kill switch is on. Exit kind 4 makes Restore's loop jump
    /// to step 71, which returns a None decision.
    /// </summary>
    private static FocusDecision TailExit71A(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref DateTime nowUtc, ref object scratch, ref FocusDecision decision, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        exitKind = 4;
        exitValue = 71;
        return default;
    }
    /// <summary>
    /// A kid goes to step 9, anyone else to 12. The user ref must be non-null, since reading IsKid
    /// on null throws.
    /// </summary>
    private static FocusDecision CheckIsKid(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = user.IsKid ? 9 : 12;
        return default;
    }
    /// <summary>
    /// Entry 0 of _stateMatchTable. It reads the field without loading.
    /// </summary>
    private static string StateForMatch()
    {
        return _state;
    }
    /// <summary>
    /// One entry: the current lock length.
    /// </summary>
    private static unsafe void BuildLockMinTable()
    {
        _lockMinTable = new nint[]
    {
      (nint)(delegate*<int>)&ReadLockMin,
    };
    }
    /// <summary>
    /// Reads FeatureFlags.FocusLock on each call. Entry 0 of _featureFlagTable.
    /// </summary>
    private static bool FocusLockFeatureOn()
    {
        return FeatureFlags.FocusLock;
    }
    /// <summary>
    /// Unlike CheckCooldownExpired, this reads DateTime.UtcNow itself instead of the nowUtc
    /// argument, so the two can disagree by the time that has passed since nowUtc was taken. A
    /// cooldown that is over, or was never set, gives step 18; one still running gives 19.
    /// </summary>
    private static FocusDecision CheckCooldownOver(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = (DateTime.UtcNow >= _cooldownUntil) ? 18 : 19;
        return default;
    }
    /// <summary>
    /// Shared shape of ReturnNoneA to ReturnNoneH. The result becomes the prepared None decision,
    /// exit kind 61 and exit value EvalEverySeconds (55) are set, and the method itself returns
    /// default, so the decision travels in result.
    /// </summary>
    private static FocusDecision ReturnNoneA(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        result = noneDecision;
        exitKind = 61;
        exitValue = EvalEverySeconds;
        return default;
    }
    /// <summary>
    /// One entry: PersistNow, which saves under the loaded user's id.
    /// </summary>
    private static unsafe void BuildPersistTable()
    {
        _persistTable = new nint[]
    {
      (nint)(delegate*<void>)&PersistNow,
    };
    }
    /// <summary>
    /// Minutes since the earliest activity, measured in local time (DateTime.Now), as the activity
    /// queries are. earliest must hold a value, or .Value throws InvalidOperationException. With
    /// windowMin 30, activity from 29.5 minutes ago gives 29.5, which is at least 28, so step 100;
    /// activity from 12 minutes ago gives step 99.
    /// </summary>
    private static (string, string) StatusMeasureSinceEarliest(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        elapsed = DateTime.Now - earliest.Value;
        double minutes = elapsed.TotalMinutes;
        minutesSinceStart = minutes;
        state = minutesSinceStart >= windowMin - 2 ? 100 : 99;
        return default;
    }
    /// <summary>
    /// The same covered-window test on the decision path: two minutes short of the full window
    /// still counts as covered. windowMin 15 with activity from 13.2 minutes ago gives 13.2 against
    /// 13, so step 45; 9 minutes gives 48. earliest must hold a value.
    /// </summary>
    private static FocusDecision CheckWindowCovered(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        elapsed = DateTime.Now - earliest.Value;
        state = elapsed.TotalMinutes >= windowMin - 2 ? 45 : 48;
        return default;
    }
    /// <summary>
    /// Same as ReturnNoneA.
    /// </summary>
    private static FocusDecision ReturnNoneB(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        result = noneDecision;
        exitKind = 61;
        exitValue = EvalEverySeconds;
        return default;
    }
    /// <summary>
    /// Order: read state, compare states, heads-up deadline, lock deadline.
    /// </summary>
    private static unsafe void BuildStateWindowTable()
    {
        _stateWindowTable = new nint[]
    {
      (nint)(delegate*<string>)&PeekState,
      (nint)(delegate*<string, string, bool>)&StateEquals,
      (nint)(delegate*<DateTime>)&ReadHeadsUpUntil,
      (nint)(delegate*<DateTime>)&ReadLockUntil,
    };
    }
    /// <summary>
    /// Returns the pair stored earlier in status (StatusBuildAndExit stores one), with exit kind 0
    /// to mark the step as final.
    /// </summary>
    private static (string, string) StatusReturn(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        (string, string) current = status;
        exitKind = 0;
        return current;
    }
    /// <summary>
    /// Restore's step 62, reached only when the lock deadline is not ahead. The test is strict, so
    /// a deadline equal to nowUtc counts as ended: a heads-up still running goes to 64, otherwise
    /// to 65.
    /// </summary>
    private static FocusDecision TailCheckHeadsUpActive(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref DateTime nowUtc, ref object scratch, ref FocusDecision decision, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = nowUtc < _headsUpUntil ? 64 : 65;
        return default;
    }
    /// <summary>
    /// First step of the FmtHrsMin logic laid out as numbered steps: 45 goes to step 117 (minutes
    /// only), and 60 or more goes to 118. hours and minutes are not touched here.
    /// </summary>
    private static string FormatCheckUnderHour(ref int state, ref int exitKind, ref int exitValue, ref DefaultInterpolatedStringHandler message, ref object scratch, ref int hours, ref int minutes, int totalMinutes)
    {
        state = totalMinutes < 60 ? 117 : 118;
        return default;
    }
    /// <summary>
    /// Accessor that GetLiveStatus(User) calls after its null check; also listed in
    /// _userSettingsTable.
    /// </summary>
    private static bool UserIsKid(User user)
    {
        return user.IsKid;
    }
    /// <summary>
    /// ShouldTrackingBeActive() true gives step 86, false gives 85.
    /// </summary>
    private static (string, string) StatusCheckTrackingActive(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        state = staticClassApplication.ShouldTrackingBeActive() ? 86 : 85;
        return default;
    }
    private static bool UserScreenBreakEnabled(User user)
    {
        return user.ScreenBreakEnabled;
    }
    private static FocusDecision GoToStep6(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = 6;
        return default;
    }
    /// <summary>
    /// Calls string.StartsWith with the caller's comparison. A null value throws
    /// NullReferenceException, and a null prefix throws ArgumentNullException. Entry 3 of
    /// _registryCleanupTable.
    /// </summary>
    private static bool StartsWithText(string value, string prefix, StringComparison comparison)
    {
        return value.StartsWith(prefix, comparison);
    }
    /// <summary>
    /// Only null counts as unset: an empty state text still goes to 107, and null goes to 108.
    /// </summary>
    private static (string, string) StatusCheckStateSetA(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        state = currentState != null ? 107 : 108;
        return default;
    }
    /// <summary>
    /// Order: current-user hive, open a subkey with chosen write access, list its value names, test
    /// a name's prefix, delete a value, dispose a key, and the empty DateTime.
    /// </summary>
    private static unsafe void BuildRegistryCleanupTable()
    {
        _registryCleanupTable = new nint[]
    {
      (nint)(delegate*<RegistryKey>)&UserHiveForCleanup,
      (nint)(delegate*<RegistryKey, string, bool, RegistryKey>)&OpenKeyWritable,
      (nint)(delegate*<RegistryKey, string[]>)&ListValueNames,
      (nint)(delegate*<string, string, StringComparison, bool>)&StartsWithText,
      (nint)(delegate*<RegistryKey, string, bool, void>)&DeleteRegValue,
      (nint)(delegate*<IDisposable, void>)&DisposeCleanupKey,
      (nint)(delegate*<DateTime>)&EmptyTimeForCleanup,
    };
    }
    private static int UserScreenBreakIdleMaxMin(User user)
    {
        return user.ScreenBreakIdleMaxMin;
    }
    /// <summary>
    /// Inequality by the != operator. KillSwitch passes null as the right side, so true means a
    /// value was found.
    /// </summary>
    private static bool TextDiffers(string left, string right)
    {
        return left != right;
    }
    private static FocusDecision GoToStep35(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = 35;
        return default;
    }
    /// <summary>
    /// Stamps _lastEvalUtc before looking at the setting, so even a user with focus lock off holds
    /// the next evaluation back by EvalEverySeconds. Enabled goes to step 41, disabled to 48.
    /// </summary>
    private static FocusDecision MarkEvaluatedAndCheckEnabled(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        _lastEvalUtc = nowUtc;
        state = user.FocusLockEnabled ? 41 : 48;
        return default;
    }
    private static int UserScreenBreakActiveMin(User user)
    {
        return user.ScreenBreakActiveMin;
    }
    /// <summary>
    /// Restore's step 58, after the kill-switch test. A lock deadline still ahead of nowUtc goes to
    /// 61 to build the lock decision; one at or past nowUtc goes to 62 to look at the heads-up.
    /// </summary>
    private static FocusDecision TailCheckLockActive(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref DateTime nowUtc, ref object scratch, ref FocusDecision decision, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = nowUtc < _lockUntil ? 61 : 62;
        return default;
    }
    /// <summary>
    /// Same as StatusExit114A.
    /// </summary>
    private static (string, string) StatusExit114B(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        exitKind = 5;
        exitValue = 114;
        return default;
    }
    /// <summary>
    /// KillSwitch keys its lookup by _loadedUserId, so this answers for the loaded user, not for
    /// the userId argument. On goes to step 82, off to 83.
    /// </summary>
    private static (string, string) StatusCheckKillSwitch(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        state = KillSwitch() ? 82 : 83;
        return default;
    }
    /// <summary>
    /// Evaluation gate against _lastEvalUtc, which MarkEvaluatedAndCheckEnabled stamps. The first
    /// call after start sees MinValue and is due; a call 30 seconds after the last evaluation is
    /// not, and one 60 seconds after is.
    /// </summary>
    private static FocusDecision CheckEvalDue(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        elapsed = nowUtc - _lastEvalUtc;
        // Calls that come sooner take step 39 and do no work.
        state = elapsed.TotalSeconds >= EvalEverySeconds ? 40 : 39;
        return default;
    }
    /// <summary>
    /// The title becomes the current state text, null included, and step 105 follows.
    /// </summary>
    private static (string, string) StatusTitleFromState(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        title = currentState;
        state = 105;
        return default;
    }
    /// <summary>
    /// Splits whole minutes: 135 gives hours 2 and minutes 15, so step 119 (hours and minutes); 120
    /// gives 2 and 0, so step 120 (hours only).
    /// </summary>
    private static string FormatSplitHours(ref int state, ref int exitKind, ref int exitValue, ref DefaultInterpolatedStringHandler message, ref object scratch, ref int hours, ref int minutes, int totalMinutes)
    {
        hours = totalMinutes / 60;
        minutes = totalMinutes % 60;
        state = minutes != 0 ? 119 : 120;
        return default;
    }
    /// <summary>
    /// Entry 4 of _killSwitchTable. Text that does not parse yields DateTime.MinValue, which is
    /// never later than now, so the kill switch then reads as off.
    /// </summary>
    private static DateTime ParseUtcValue(string text)
    {
        return ParseUtc(text);
    }
    /// <summary>
    /// Strict comparison: a deadline equal to nowUtc counts as passed. A deadline still ahead gives
    /// step 92, otherwise 93.
    /// </summary>
    private static (string, string) StatusCheckBeforeUntil(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        state = nowUtc < until ? 92 : 93;
        return default;
    }
    /// <summary>
    /// Entry 1 of _loadStateTable: the "no deadline" value.
    /// </summary>
    private static DateTime EmptyTimeForLoad()
    {
        return DateTime.MinValue;
    }
    /// <summary>
    /// Entry 1 of _stateMatchTable; equality by ==.
    /// </summary>
    private static bool StateMatches(string left, string right)
    {
        return left == right;
    }
    private static FocusDecision CheckPendingZero(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        int counter = 0;
        state = counter == 0 ? 13 : 20;
        return default;
    }
    /// <summary>
    /// Packs title and detail into status and ends with exit kind 5, value 115. The pair travels in
    /// status, not in the default return value.
    /// </summary>
    private static (string, string) StatusBuildAndExit(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        (string, string) built = new ValueTuple<string, string>(title, detail);
        status = built;
        exitKind = 5;
        exitValue = 115;
        return default;
    }
    private static int UserFocusLockUnprodPct(User user)
    {
        return user.FocusLockUnprodPct;
    }
    /// <summary>
    /// A visible lock form gives step 36, a hidden one 38.
    /// </summary>
    private static FocusDecision CheckLockFormVisible(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = staticClassApplication.LockFormVisible ? 36 : 38;
        return default;
    }
    /// <summary>
    /// Clamps the settings as GetLiveStatus does: a window of 3 becomes 5, a percent of 0 becomes 1
    /// and 150 becomes 100. The window runs from windowMin minutes before local now up to a second
    /// reading of DateTime.Now, so its end can fall slightly after now. Activity found gives step
    /// 98, none gives 97.
    /// </summary>
    private static (string, string) StatusStartWindow(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        int window = Math.Max(5, windowMinSetting);
        windowMin = window;
        now = DateTime.Now;
        windowStart = now.AddMinutes(-windowMin);
        unprodPct = Math.Min(100, Math.Max(1, unprodPctSetting));
        earliest = OrgUsageExporter.EarliestActivity(userId, windowStart, DateTime.Now);
        state = earliest.HasValue ? 98 : 97;
        return default;
    }
    /// <summary>
    /// Same as ReturnNoneA.
    /// </summary>
    private static FocusDecision ReturnNoneC(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        result = noneDecision;
        exitKind = 61;
        exitValue = EvalEverySeconds;
        return default;
    }
    /// <summary>
    /// Order: ensure loaded, the empty time, store state (which also saves).
    /// </summary>
    private static unsafe void BuildLoadStateTable()
    {
        _loadStateTable = new nint[]
    {
      (nint)(delegate*<void>)&LoadForState,
      (nint)(delegate*<DateTime>)&EmptyTimeForLoad,
      (nint)(delegate*<string, void>)&StoreState,
    };
    }
    /// <summary>
    /// Entry 2 of _killSwitchTable. Returns null when the store key or the value is missing, or
    /// when the read fails.
    /// </summary>
    private static string ReadRegValue(string name)
    {
        return GetReg(name);
    }
    /// <summary>
    /// A positive id goes to step 76; 0 or negative goes to 75.
    /// </summary>
    private static (string, string) StatusCheckUserId(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        state = userId > 0 ? 76 : 75;
        return default;
    }
    /// <summary>
    /// Strict comparison: equal instants do not count as later.
    /// </summary>
    private static bool IsLater(DateTime left, DateTime right)
    {
        return left > right;
    }
    /// <summary>
    /// Reads the shared flag: true goes to step 84, false to 86.
    /// </summary>
    private static (string, string) StatusCheckFlagA(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        state = flag ? 84 : 86;
        return default;
    }
    /// <summary>
    /// Entry 0 of _loadStateTable.
    /// </summary>
    private static void LoadForState()
    {
        EnsureLoaded();
    }
    /// <summary>
    /// Both texts become empty strings built from zero-length arrays, each array passing through
    /// scratch; step 74 follows.
    /// </summary>
    private static (string, string) StatusClearTexts(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        char[] emptyTitle = new char[0];
        object holder = emptyTitle;
        scratch = holder;
        title = new string(emptyTitle);
        char[] emptyDetail = new char[0];
        holder = emptyDetail;
        scratch = holder;
        detail = new string(emptyDetail);
        state = 74;
        return default;
    }
    /// <summary>
    /// Start of the distraction judgement. The judge stamp is set first, so the next judgement
    /// waits DistractionJudgeEverySeconds even if this one finds nothing. The window is at least 5
    /// minutes (a setting of 0 becomes 5) and the limit is held to 1..100. Activity found in the
    /// window goes to step 43, none to 44.
    /// </summary>
    private static FocusDecision StartDistractionWindow(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        _lastDistractionJudgeUtc = nowUtc;
        int window = Math.Max(5, user.FocusLockWindowMin);
        windowMin = window;
        unprodPct = Math.Min(100, Math.Max(1, user.FocusLockUnprodPct));
        now = DateTime.Now;
        windowStart = now.AddMinutes(-windowMin);
        earliest = OrgUsageExporter.EarliestActivity(user.Id, windowStart, DateTime.Now);
        state = earliest.HasValue ? 43 : 44;
        return default;
    }
    /// <summary>
    /// Disposes the cleanup key. A null key throws NullReferenceException, and OpenKeyWritable
    /// gives null for a missing subkey.
    /// </summary>
    private static void DisposeCleanupKey(IDisposable key)
    {
        key.Dispose();
    }
    /// <summary>
    /// Order: read state, compare states.
    /// </summary>
    private static unsafe void BuildStateMatchTable()
    {
        _stateMatchTable = new nint[]
    {
      (nint)(delegate*<string>)&StateForMatch,
      (nint)(delegate*<string, string, bool>)&StateMatches,
    };
    }
    /// <summary>
    /// Takes nowUtc fresh for the status path. A signed-in user goes to step 77, none to 78.
    /// </summary>
    private static (string, string) StatusStampNowAndCheckUser(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        nowUtc = DateTime.UtcNow;
        state = staticClassApplication.CurrentLoggedInUser != null ? 77 : 78;
        return default;
    }
    /// <summary>
    /// The entries follow KillSwitch's own calls in order: the switch itself, key name, registry
    /// read, null test, parse, clock, comparison.
    /// </summary>
    private static unsafe void BuildKillSwitchTable()
    {
        _killSwitchTable = new nint[]
    {
      (nint)(delegate*<bool>)&IsKillSwitchOn,
      (nint)(delegate*<string, int, string>)&KeyForKillSwitch,
      (nint)(delegate*<string, string>)&ReadRegValue,
      (nint)(delegate*<string, string, bool>)&TextDiffers,
      (nint)(delegate*<string, DateTime>)&ParseUtcValue,
      (nint)(delegate*<DateTime>)&NowUtcForKillSwitch,
      (nint)(delegate*<DateTime, DateTime, bool>)&IsLater,
    };
    }
    /// <summary>
    /// Restore's step 0. EnsureLoaded runs first because KillSwitch keys by _loadedUserId; before
    /// any load that id is 0, not the signed-in user's. Switch on goes to 57, off to 58.
    /// </summary>
    private static FocusDecision TailLoadAndCheckKillSwitch(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref DateTime nowUtc, ref object scratch, ref FocusDecision decision, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        EnsureLoaded();
        state = KillSwitch() ? 57 : 58;
        return default;
    }
    /// <summary>
    /// Share of unproductive seconds in whole percent, with a tie rounded to the even number: 450
    /// of 1200 active seconds gives 37.5, rounded to 38. Below the limit goes to step 104; at or
    /// above it goes to 103, so a share equal to the limit counts as reached. An activeSec of 0
    /// would give a non-finite quotient.
    /// </summary>
    private static (string, string) StatusCheckUnprodShare(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        actualPct = (int)Math.Round(unprodSec * 100.0 / activeSec);
        state = actualPct < unprodPct ? 104 : 103;
        return default;
    }
    /// <summary>
    /// Same as ReturnNoneA.
    /// </summary>
    private static FocusDecision ReturnNoneD(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        result = noneDecision;
        exitKind = 61;
        exitValue = EvalEverySeconds;
        return default;
    }
    /// <summary>
    /// The same share formula on the decision path: 900 of 2400 active seconds gives 37.5, rounded
    /// to the even 38. With a limit of 40 that is below, so step 48; with a limit of 38 it reaches
    /// the limit, so step 47. A share of 42.5 would round down to 42.
    /// </summary>
    private static FocusDecision CheckUnprodShare(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        actualPct = (int)Math.Round(unprodSec * 100.0 / activeSec);
        state = actualPct < unprodPct ? 48 : 47;
        return default;
    }
    private static int UserFocusLockWindowMin(User user)
    {
        return user.FocusLockWindowMin;
    }
    /// <summary>
    /// Order: pair boxing, then nine User accessors in the order GetLiveStatus(User) reads them,
    /// then CallGetLiveStatus. Each accessor entry needs a non-null User.
    /// </summary>
    private static unsafe void BuildUserSettingsTable()
    {
        _userSettingsTable = new nint[]
    {
      (nint)(delegate*<string, string, object>)&BoxStatus,
      (nint)(delegate*<User, int>)&UserId,
      (nint)(delegate*<User, bool>)&UserIsKid,
      (nint)(delegate*<User, bool>)&UserFocusLockEnabled,
      (nint)(delegate*<User, int>)&UserFocusLockWindowMin,
      (nint)(delegate*<User, int>)&UserFocusLockUnprodPct,
      (nint)(delegate*<User, bool>)&UserScreenBreakEnabled,
      (nint)(delegate*<User, int>)&UserScreenBreakWindowMin,
      (nint)(delegate*<User, int>)&UserScreenBreakActiveMin,
      (nint)(delegate*<User, int>)&UserScreenBreakIdleMaxMin,
      (nint)(delegate*<int, bool, bool, int, int, bool, int, int, int, (string, string)>)&CallGetLiveStatus,
    };
    }
    /// <summary>
    /// Entry 1 of _killSwitchTable. KillSwitchUntilUtc with id 7 gives KillSwitchUntilUtc_7.
    /// </summary>
    private static string KeyForKillSwitch(string name, int userId)
    {
        return K(name, userId);
    }
    /// <summary>
    /// Names of all values in the key. The default value, if it is set, appears as an empty name.
    /// </summary>
    private static string[] ListValueNames(RegistryKey key)
    {
        return key.GetValueNames();
    }
    /// <summary>
    /// Below 1 means no lock length has been set: 0, which includes a failed parse on load, goes to
    /// step 27; 1 or more goes to 26.
    /// </summary>
    private static FocusDecision CheckLockMinUnset(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = _lockMin < 1 ? 27 : 26;
        return default;
    }
    /// <summary>
    /// Builds the pair from title and detail and returns it as final with exit kind 0, without
    /// storing it in status.
    /// </summary>
    private static (string, string) StatusReturnBuilt(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        (string, string) built = new ValueTuple<string, string>(title, detail);
        exitKind = 0;
        return built;
    }
    private static int UserScreenBreakWindowMin(User user)
    {
        return user.ScreenBreakWindowMin;
    }
    /// <summary>
    /// Entry 2 of _stateWindowTable.
    /// </summary>
    private static DateTime ReadHeadsUpUntil()
    {
        return _headsUpUntil;
    }
    /// <summary>
    /// Tracking active goes to step 20, inactive to 13.
    /// </summary>
    private static FocusDecision CheckTrackingActive(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = staticClassApplication.ShouldTrackingBeActive() ? 20 : 13;
        return default;
    }
    /// <summary>
    /// Flag true goes to step 81, false to 83.
    /// </summary>
    private static (string, string) StatusCheckFlagB(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        state = flag ? 81 : 83;
        return default;
    }
    /// <summary>
    /// Restore's step 65, reached when neither deadline lies ahead. Like TailExit71A, it sends the
    /// loop to step 71 for a None decision.
    /// </summary>
    private static FocusDecision TailExit71B(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref DateTime nowUtc, ref object scratch, ref FocusDecision decision, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        exitKind = 4;
        exitValue = 71;
        return default;
    }
    /// <summary>
    /// Same as ReturnNoneA.
    /// </summary>
    private static FocusDecision ReturnNoneE(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        result = noneDecision;
        exitKind = 61;
        exitValue = EvalEverySeconds;
        return default;
    }
    /// <summary>
    /// Same as ReturnNoneA.
    /// </summary>
    private static FocusDecision ReturnNoneF(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        result = noneDecision;
        exitKind = 61;
        exitValue = EvalEverySeconds;
        return default;
    }
    /// <summary>
    /// Enabled goes to step 11, disabled to 10. CheckScreenBreakEnabledA also leads to 11, so
    /// either feature reaches that step.
    /// </summary>
    private static FocusDecision CheckFocusLockEnabled(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = user.FocusLockEnabled ? 11 : 10;
        return default;
    }
    /// <summary>
    /// Entry 3 of _stateWindowTable.
    /// </summary>
    private static DateTime ReadLockUntil()
    {
        return _lockUntil;
    }
    private static bool UserFocusLockEnabled(User user)
    {
        return user.FocusLockEnabled;
    }
    /// <summary>
    /// Passes the nine settings on by position, with the screen-break window seventh. Last entry of
    /// _userSettingsTable.
    /// </summary>
    private static (string, string) CallGetLiveStatus(int userId, bool isKid, bool focusLockEnabled, int windowMin, int unprodPct, bool screenBreakEnabled, int breakWindowMin, int breakActiveMin, int idleMaxMin)
    {
        return GetLiveStatus(userId, isKid, focusLockEnabled, windowMin, unprodPct, screenBreakEnabled, breakWindowMin, breakActiveMin, idleMaxMin);
    }
    /// <summary>
    /// Calls EnsureLoaded.
    /// </summary>
    private static void LoadIfNeeded()
    {
        EnsureLoaded();
    }
    /// <summary>
    /// Restore's step 64. It copies the heads-up deadline, lock length and rest-break flag into a
    /// decision as they stand now, and stores that decision in both decision and result. It then
    /// jumps with exit kind 4 to step 72, which Restore's default branch turns into returning
    /// result.
    /// </summary>
    private static FocusDecision TailBuildHeadsUp(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref DateTime nowUtc, ref object scratch, ref FocusDecision decision, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        decision = new FocusDecision
        {
            Action = FocusAction.ShowHeadsUp,
            UntilUtc = _headsUpUntil,
            LockMin = _lockMin,
            IsRestBreak = _isRestBreak,
        };
        result = decision;
        exitKind = 4;
        exitValue = 72;
        return default;
    }
    /// <summary>
    /// Active-time floor on the decision path: a third of the window in seconds, at least 60 and at
    /// most MinActiveSecToEvaluate. windowMin 5 gives 100, 30 gives 600, and 60 gives 1200, capped
    /// to 600. Too little activity goes to step 48, enough to 46.
    /// </summary>
    private static FocusDecision MeasureWindowUsage(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        (int active, int unproductive) = OrgUsageExporter.ActiveUnprodForWindow(user.Id, windowStart, DateTime.Now);
        activeSec = active;
        unprodSec = unproductive;
        minActiveSec = Math.Min(MinActiveSecToEvaluate, Math.Max(60, windowMin * 60 / 3));
        state = activeSec < minActiveSec ? 48 : 46;
        return default;
    }
    /// <summary>
    /// Entry 0 of _killSwitchTable.
    /// </summary>
    private static bool IsKillSwitchOn()
    {
        return KillSwitch();
    }
    /// <summary>
    /// Restore's default branch: any step number without its own case, step 72 included, returns
    /// whatever result holds, with exit kind 0.
    /// </summary>
    private static FocusDecision TailReturnResult(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref DateTime nowUtc, ref object scratch, ref FocusDecision decision, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        FocusDecision current = result;
        exitKind = 0;
        return current;
    }
    /// <summary>
    /// Exit kind 61 with value 5; result is left as it is.
    /// </summary>
    private static FocusDecision ExitWith5A(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        exitKind = 61;
        exitValue = 5;
        return default;
    }
    /// <summary>
    /// With throwOnMissing false a missing name is ignored; with true it throws ArgumentException.
    /// </summary>
    private static void DeleteRegValue(RegistryKey key, string name, bool throwOnMissing)
    {
        key.DeleteValue(name, throwOnMissing);
    }
    /// <summary>
    /// Screen break on goes to step 11, off to 12.
    /// </summary>
    private static FocusDecision CheckScreenBreakEnabledA(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = user.ScreenBreakEnabled ? 11 : 12;
        return default;
    }
    /// <summary>
    /// At or past the lock deadline, or with none set, goes to step 30; a lock still running goes
    /// to 31.
    /// </summary>
    private static FocusDecision CheckLockExpired(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = nowUtc >= _lockUntil ? 30 : 31;
        return default;
    }
    /// <summary>
    /// Reads the signed-in user into the shared user ref, then checks the kill switch. KillSwitch
    /// keys by _loadedUserId, which matches this user only after EnsureLoaded has run, as it does
    /// in StartEvaluation. On goes to step 12, off to 7.
    /// </summary>
    private static FocusDecision LoadUserAndCheckKillSwitch(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        user = staticClassApplication.CurrentLoggedInUser;
        state = KillSwitch() ? 12 : 7;
        return default;
    }
    /// <summary>
    /// Sets the state and saves it at once through SetState.
    /// </summary>
    private static void ApplyState(string value)
    {
        SetState(value);
    }
    /// <summary>
    /// Order: feature flag, registry read, text comparison with a chosen comparison.
    /// </summary>
    private static unsafe void BuildFeatureFlagTable()
    {
        _featureFlagTable = new nint[]
    {
      (nint)(delegate*<bool>)&FocusLockFeatureOn,
      (nint)(delegate*<string, string>)&ReadRegFlag,
      (nint)(delegate*<string, string, StringComparison, bool>)&EqualsText,
    };
    }
    /// <summary>
    /// Entry 6 of _registryCleanupTable.
    /// </summary>
    private static DateTime EmptyTimeForCleanup()
    {
        return DateTime.MinValue;
    }
    /// <summary>
    /// Entry 1 of _stateReadTable; equality by ==.
    /// </summary>
    private static bool StateIs(string left, string right)
    {
        return left == right;
    }
    /// <summary>
    /// Entry 2 of _loadStateTable; it saves at once through SetState.
    /// </summary>
    private static void StoreState(string value)
    {
        SetState(value);
    }
    /// <summary>
    /// Same as ReturnNoneA.
    /// </summary>
    private static FocusDecision ReturnNoneG(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        result = noneDecision;
        exitKind = 61;
        exitValue = EvalEverySeconds;
        return default;
    }
    /// <summary>
    /// Compares FocusLockUiMode with the default of its type: equal goes to step 37, anything else
    /// to 38.
    /// </summary>
    private static FocusDecision CheckUiModeDefault(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = staticClassApplication.FocusLockUiMode == default ? 37 : 38;
        return default;
    }
    /// <summary>
    /// Entry 0 of _registryCleanupTable: the current user's hive.
    /// </summary>
    private static RegistryKey UserHiveForCleanup()
    {
        return Registry.CurrentUser;
    }
    /// <summary>
    /// DateTime is a value type, so the ref argument is left unchanged and the shifted value comes
    /// back as the return. Negative minutes move it earlier.
    /// </summary>
    private static DateTime AddMinutesTo(ref DateTime time, double minutes)
    {
        return time.AddMinutes(minutes);
    }
    /// <summary>
    /// Sets step 59. Restore's dispatch has no case of its own for that number, so there it would
    /// fall to the default branch.
    /// </summary>
    private static FocusDecision TailGoTo59(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref DateTime nowUtc, ref object scratch, ref FocusDecision decision, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = 59;
        return default;
    }
    /// <summary>
    /// Restore's step 71. A fresh None decision is built, kept in decision and returned with exit
    /// kind 0; result is left as it was.
    /// </summary>
    private static FocusDecision TailReturnNoneA(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref DateTime nowUtc, ref object scratch, ref FocusDecision decision, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        decision = new FocusDecision
        {
            Action = FocusAction.None,
        };
        FocusDecision none = decision;
        exitKind = 0;
        return none;
    }
    /// <summary>
    /// Status-path counterpart of MeasureWindowUsage, with the same floor of a third of the window:
    /// windowMin 20 gives 400 seconds. Too little activity goes to step 102, enough to 101.
    /// </summary>
    private static (string, string) StatusMeasureWindowUsage(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        (int active, int unproductive) = OrgUsageExporter.ActiveUnprodForWindow(userId, windowStart, DateTime.Now);
        activeSec = active;
        unprodSec = unproductive;
        minActiveSec = Math.Min(MinActiveSecToEvaluate, Math.Max(60, windowMin * 60 / 3));
        state = activeSec < minActiveSec ? 102 : 101;
        return default;
    }
    /// <summary>
    /// Accessor; entry 1 of _userSettingsTable.
    /// </summary>
    private static int UserId(User user)
    {
        return user.Id;
    }
    /// <summary>
    /// Restore's step 61. It builds the lock decision from the current deadline, lock length and
    /// rest-break flag and puts it straight into result. It then jumps with exit kind 4 to step 72,
    /// where the default branch returns it.
    /// </summary>
    private static FocusDecision TailBuildLock(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref DateTime nowUtc, ref object scratch, ref FocusDecision decision, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        result = new FocusDecision
        {
            Action = FocusAction.ShowLock,
            UntilUtc = _lockUntil,
            LockMin = _lockMin,
            IsRestBreak = _isRestBreak,
        };
        exitKind = 4;
        exitValue = 72;
        return default;
    }
    /// <summary>
    /// Screen-break streak on the decision path. The target is at least one minute, in seconds: a
    /// setting of 0 becomes 60, and 45 becomes 2700. The streak query gets the raw
    /// ScreenBreakActiveMin but the clamped idle limit. Item1 is kept as seconds; Item2 true goes
    /// to step 50, false to 52.
    /// </summary>
    private static FocusDecision MeasureScreenBreakStreak(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        breakActiveSec = Math.Max(1, user.ScreenBreakActiveMin) * 60;
        idleMaxMin = Math.Max(1, user.ScreenBreakIdleMaxMin);
        var streak = OrgUsageExporter.ScreenBreakStreak(user.Id, DateTime.Now, user.ScreenBreakActiveMin, idleMaxMin);
        streakSec = streak.Item1;
        state = streak.Item2 ? 50 : 52;
        return default;
    }
    /// <summary>
    /// string.Equals with the caller's comparison: two nulls are equal, one null is not. Entry 2 of
    /// _featureFlagTable.
    /// </summary>
    private static bool EqualsText(string left, string right, StringComparison comparison)
    {
        return string.Equals(left, right, comparison);
    }
    private static FocusDecision CheckPendingNonZero(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        int counter = 0;
        state = counter != 0 ? 45 : 48;
        return default;
    }
    /// <summary>
    /// Screen break on the status path. The streak comes back in seconds and is cut to whole
    /// minutes, so 2759 seconds becomes 45. With a 60-minute target that leaves 15, so step 110
    /// (break still ahead). A 70-minute streak leaves 0 through the Max, so step 109. Both texts
    /// are built with FmtHrsMin.
    /// </summary>
    private static (string, string) StatusMeasureScreenBreak(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        breakActiveMin = Math.Max(1, breakActiveSetting);
        idleMaxMin = Math.Max(1, idleMaxSetting);
        var streak = OrgUsageExporter.ScreenBreakStreak(userId, DateTime.Now, breakActiveSetting, idleMaxMin);
        streakMin = streak.Item1 / 60;
        remainingMin = Math.Max(0, breakActiveMin - streakMin);
        streakText = FmtHrsMin(streakMin);
        targetText = FmtHrsMin(breakActiveMin);
        state = remainingMin > 0 ? 110 : 109;
        return default;
    }
    /// <summary>
    /// The detail becomes the current state text, and step 111 follows.
    /// </summary>
    private static (string, string) StatusDetailFromState(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        detail = currentState;
        state = 111;
        return default;
    }
    /// <summary>
    /// Same as ReturnNoneA.
    /// </summary>
    private static FocusDecision ReturnNoneH(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        result = noneDecision;
        exitKind = 61;
        exitValue = EvalEverySeconds;
        return default;
    }
    /// <summary>
    /// Returns null when the subkey is missing; writable asks for write access. Entry 1 of
    /// _registryCleanupTable.
    /// </summary>
    private static RegistryKey OpenKeyWritable(RegistryKey key, string name, bool writable)
    {
        return key.OpenSubKey(name, writable);
    }
    /// <summary>
    /// Screen break on goes to step 106; off skips to 111.
    /// </summary>
    private static (string, string) StatusCheckScreenBreakEnabled(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        state = screenBreakEnabled ? 106 : 111;
        return default;
    }
    /// <summary>
    /// Focus lock on goes to step 94; off skips to 105.
    /// </summary>
    private static (string, string) StatusCheckFocusLockEnabled(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        state = focusLockEnabled ? 94 : 105;
        return default;
    }
    /// <summary>
    /// Entry 1 of _featureFlagTable. It gives null when nothing is stored.
    /// </summary>
    private static string ReadRegFlag(string name)
    {
        return GetReg(name);
    }
    /// <summary>
    /// Uses the caller's nowUtc. A cooldown that is over, or was never set, goes to step 33; one
    /// still running goes to 34.
    /// </summary>
    private static FocusDecision CheckCooldownExpired(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = nowUtc >= _cooldownUntil ? 33 : 34;
        return default;
    }
    /// <summary>
    /// Sets the state to the four-character text assembled in the array and saves it through
    /// SetState. It then ends like ReturnNoneA, with the prepared None decision.
    /// </summary>
    private static FocusDecision SetStateAndReturnNone(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        char[] chars = new char[4];
        scratch = chars;
        ((char[])scratch)[0] = (char)(22u ^ 95u);
        ((char[])scratch)[1] = (char)(20u ^ 112u);
        ((char[])scratch)[2] = (char)(169u ^ 197u);
        ((char[])scratch)[3] = (char)(210u ^ 183u);
        // SetState writes all six stored values, not just the state.
        SetState(new string(chars));
        result = noneDecision;
        exitKind = 61;
        exitValue = EvalEverySeconds;
        return default;
    }
    /// <summary>
    /// First decision step. It loads the signed-in user's values, makes one None decision that the
    /// ReturnNone steps reuse through noneDecision, and moves to step 1.
    /// </summary>
    private static FocusDecision StartEvaluation(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        EnsureLoaded();
        result = new FocusDecision
        {
            Action = FocusAction.None,
        };
        noneDecision = result;
        state = 1;
        return default;
    }
    /// <summary>
    /// Same as ExitWith5A.
    /// </summary>
    private static FocusDecision ExitWith5B(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        exitKind = 61;
        exitValue = 5;
        return default;
    }
    /// <summary>
    /// A null state goes to step 96; any other text, empty included, goes to 95.
    /// </summary>
    private static (string, string) StatusCheckStateSetB(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        state = currentState != null ? 95 : 96;
        return default;
    }
    /// <summary>
    /// Screen break on goes to step 49, off to 52.
    /// </summary>
    private static FocusDecision CheckScreenBreakEnabledB(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = user.ScreenBreakEnabled ? 49 : 52;
        return default;
    }
    /// <summary>
    /// Returns result with exit kind 57; the same value also stays in result.
    /// </summary>
    private static FocusDecision ReturnResult(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        FocusDecision current = result;
        exitKind = 57;
        return current;
    }
    /// <summary>
    /// No signed-in user goes to step 12, the same step that an active kill switch and a non-kid
    /// lead to.
    /// </summary>
    private static FocusDecision CheckUserPresent(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = user != null ? 8 : 12;
        return default;
    }
    /// <summary>
    /// A fresh None decision replaces result and is returned with exit kind 0.
    /// </summary>
    private static FocusDecision TailReturnNoneB(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref DateTime nowUtc, ref object scratch, ref FocusDecision decision, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        result = new FocusDecision
        {
            Action = FocusAction.None,
        };
        FocusDecision none = result;
        exitKind = 0;
        return none;
    }
    /// <summary>
    /// At or past the heads-up deadline, or with none set, goes to step 25; a heads-up still
    /// running goes to 28.
    /// </summary>
    private static FocusDecision CheckHeadsUpExpired(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = nowUtc >= _headsUpUntil ? 25 : 28;
        return default;
    }
    /// <summary>
    /// Flag true goes to step 87, false to 90.
    /// </summary>
    private static (string, string) StatusCheckFlagC(ref int state, ref int exitKind, ref int exitValue, Exception error, ref object scratch, ref string title, ref string detail, ref (string, string) status, ref DateTime nowUtc, ref bool flag, ref string text, ref DateTime until, ref string currentState, ref DefaultInterpolatedStringHandler message, ref TimeSpan elapsed, ref int windowMin, ref DateTime now, ref DateTime windowStart, ref int unprodPct, ref DateTime? earliest, ref double minutesSinceStart, ref int spare, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int breakActiveMin, ref int idleMaxMin, ref int streakMin, ref int remainingMin, ref string streakText, ref string targetText, ref Exception caught, int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting, bool screenBreakEnabled, int breakActiveSetting, int idleMaxSetting)
    {
        state = flag ? 87 : 90;
        return default;
    }
    /// <summary>
    /// Compares the streak with the target, both in seconds. A 45-minute target is 2700, so a
    /// streak of 2400 goes to step 52 (not yet), and 2700 or more goes to 51.
    /// </summary>
    private static FocusDecision CheckStreakShort(ref int state, ref int exitKind, ref int exitValue, Exception error, ref FocusDecision result, ref FocusDecision noneDecision, ref object scratch, ref User user, ref DateTime nowUtc, ref string text, ref FocusDecision pending, ref TimeSpan elapsed, ref int windowMin, ref int unprodPct, ref DateTime now, ref DateTime windowStart, ref DateTime? earliest, ref int activeSec, ref int unprodSec, ref int minActiveSec, ref int actualPct, ref int spare, ref int breakActiveSec, ref int idleMaxMin, ref int streakSec, ref int spareCount, ref Exception caught, ref DefaultInterpolatedStringHandler message)
    {
        state = streakSec < breakActiveSec ? 52 : 51;
        return default;
    }
    /// <summary>
    /// Entry 0 of _persistTable. It saves under _loadedUserId.
    /// </summary>
    private static void PersistNow()
    {
        Persist();
    }
    /// <summary>
    /// May be null when nobody is signed in; EnsureLoaded maps that case to id 0.
    /// </summary>
    private static User LoggedInUser()
    {
        return staticClassApplication.CurrentLoggedInUser;
    }
    /// <summary>
    /// Entry 1 of _userLoadTable. The user must be non-null.
    /// </summary>
    private static int UserIdForLoad(User user)
    {
        return user.Id;
    }
    /// <summary>
    /// Entry 2 of _userLoadTable.
    /// </summary>
    private static bool IsLoaded()
    {
        return _loaded;
    }
    /// <summary>
    /// Entry 3 of _userLoadTable.
    /// </summary>
    private static int LoadedUserId()
    {
        return _loadedUserId;
    }
    /// <summary>
    /// Entry 4 of _userLoadTable. It saves the current fields under the given id, whoever they
    /// belong to.
    /// </summary>
    private static void PersistUser(int userId)
    {
        PersistFor(userId);
    }
    /// <summary>
    /// Entry 5 of _userLoadTable. It replaces every stored field with the given user's values.
    /// </summary>
    private static void LoadUser(int userId)
    {
        LoadFor(userId);
    }
    /// <summary>
    /// Order follows EnsureLoaded: signed-in user, its id, loaded flag, loaded id, save, load.
    /// </summary>
    private static unsafe void BuildUserLoadTable()
    {
        _userLoadTable = new nint[]
    {
      (nint)(delegate*<User>)&LoggedInUser,
      (nint)(delegate*<User, int>)&UserIdForLoad,
      (nint)(delegate*<bool>)&IsLoaded,
      (nint)(delegate*<int>)&LoadedUserId,
      (nint)(delegate*<int, void>)&PersistUser,
      (nint)(delegate*<int, void>)&LoadUser,
    };
    }
    /// <summary>
    /// The "no deadline" value, the same one ParseUtc returns for bad text.
    /// </summary>
    private static DateTime EmptyTimeForRead()
    {
        return DateTime.MinValue;
    }
    /// <summary>
    /// Builds name_id: LockMin with id 3 gives LockMin_3.
    /// </summary>
    private static string KeyForLoad(string name, int userId)
    {
        return K(name, userId);
    }
    /// <summary>
    /// Returns null when the value or key is missing or the read fails; LoadFor turns that into
    /// defaults.
    /// </summary>
    private static string ReadRegSetting(string name)
    {
        return GetReg(name);
    }
    /// <summary>
    /// Bad or missing text gives DateTime.MinValue.
    /// </summary>
    private static DateTime ParseUtcText(string text)
    {
        return ParseUtc(text);
    }
    /// <summary>
    /// Returns a ref to _lockMin. The four parameters are not read, and writing through the ref
    /// changes the field.
    /// </summary>
    private static ref int LockMinRef(object owner, nint handle, object[] args, int[] indexes)
    {
        return ref _lockMin;
    }
    /// <summary>
    /// Uses int.TryParse with the current culture: "15" gives 15, and surrounding spaces are
    /// accepted. A null, empty or non-numeric text gives false and leaves 0.
    /// </summary>
    private static bool TryParseInt(string text, ref int value)
    {
        return int.TryParse(text, out value);
    }
    /// <summary>
    /// Equality by ==. A null compared with "1" is false, so a missing IsRestBreak value loads as
    /// false.
    /// </summary>
    private static bool TextEquals(string left, string right)
    {
        return left == right;
    }
    /// <summary>
    /// Entry 0 of _persistForTable.
    /// </summary>
    private static int LoadedUserIdForSave()
    {
        return _loadedUserId;
    }
    /// <summary>
    /// Entry 1 of _persistForTable.
    /// </summary>
    private static void PersistUserNow(int userId)
    {
        PersistFor(userId);
    }
    /// <summary>
    /// Order: the loaded id, then the save call that takes it.
    /// </summary>
    private static unsafe void BuildPersistForTable()
    {
        _persistForTable = new nint[]
    {
      (nint)(delegate*<int>)&LoadedUserIdForSave,
      (nint)(delegate*<int, void>)&PersistUserNow,
    };
    }
    /// <summary>
    /// Same naming as KeyForLoad, so the names that are saved match the names that are loaded.
    /// </summary>
    private static string KeyForSave(string name, int userId)
    {
        return K(name, userId);
    }
    /// <summary>
    /// Null only if the field was set to null; PersistFor then writes an empty string.
    /// </summary>
    private static string StateForSave()
    {
        return _state;
    }
    /// <summary>
    /// Writes through SetReg, which drops failures.
    /// </summary>
    private static void WriteRegValue(string name, string value)
    {
        SetReg(name, value);
    }
    /// <summary>
    /// Ref to _headsUpUntil; the parameters are not read.
    /// </summary>
    private static ref DateTime HeadsUpUntilRef(object owner, nint handle, object[] args, int[] indexes)
    {
        return ref _headsUpUntil;
    }
    /// <summary>
    /// The "o" format keeps the Kind: a Utc value ends in Z and reads back as Utc.
    /// DateTime.MinValue has no zone mark, and ParseUtc reads it back as MinValue in UTC, so an
    /// empty deadline survives the round trip.
    /// </summary>
    private static string FormatTime(ref DateTime time, string format)
    {
        return time.ToString(format);
    }
    /// <summary>
    /// Ref to _lockUntil; the parameters are not read.
    /// </summary>
    private static ref DateTime LockUntilRef(object owner, nint handle, object[] args, int[] indexes)
    {
        return ref _lockUntil;
    }
    /// <summary>
    /// Ref to _cooldownUntil; the parameters are not read.
    /// </summary>
    private static ref DateTime CooldownUntilRef(object owner, nint handle, object[] args, int[] indexes)
    {
        return ref _cooldownUntil;
    }
    /// <summary>
    /// Second ref to _lockMin, used when saving; the parameters are not read.
    /// </summary>
    private static ref int LockMinRefForSave(object owner, nint handle, object[] args, int[] indexes)
    {
        return ref _lockMin;
    }
    /// <summary>
    /// Plain decimal text: 15 becomes "15".
    /// </summary>
    private static string FormatInt(ref int value)
    {
        return value.ToString();
    }
    /// <summary>
    /// Read by PersistFor to write "1" or "0".
    /// </summary>
    private static bool ReadIsRestBreak()
    {
        return _isRestBreak;
    }
    /// <summary>
    /// On failure DateTime.TryParse sets value to DateTime.MinValue.
    /// </summary>
    private static bool TryParseTime(string text, IFormatProvider provider, DateTimeStyles styles, ref DateTime value)
    {
        return DateTime.TryParse(text, provider, styles, out value);
    }
    /// <summary>
    /// Start value for ParseUtc.
    /// </summary>
    private static DateTime EmptyTimeForParse()
    {
        return DateTime.MinValue;
    }
    /// <summary>
    /// The current user's hive as the root for reads.
    /// </summary>
    private static RegistryKey UserHiveForRead()
    {
        return Registry.CurrentUser;
    }
    /// <summary>
    /// Read-only open. It returns null when the subkey does not exist, and GetReg turns that into a
    /// null result.
    /// </summary>
    private static RegistryKey OpenKeyReadOnly(RegistryKey key, string name)
    {
        return key.OpenSubKey(name);
    }
    /// <summary>
    /// Returns null when the name does not exist in the key.
    /// </summary>
    private static object ReadRegObject(RegistryKey key, string name)
    {
        return key.GetValue(name);
    }
    /// <summary>
    /// Throws on null, so GetReg checks for null before calling it. A number stored by other means
    /// would come back as its decimal text.
    /// </summary>
    private static string ObjectText(object value)
    {
        return value.ToString();
    }
    /// <summary>
    /// Closes a read key. GetReg itself disposes through its using statement.
    /// </summary>
    private static void DisposeReadKey(IDisposable key)
    {
        key.Dispose();
    }
    /// <summary>
    /// Order follows GetReg: hive, open read-only, read value, convert to text, dispose.
    /// </summary>
    private static unsafe void BuildRegistryReadTable()
    {
        _registryReadTable = new nint[]
    {
      (nint)(delegate*<RegistryKey>)&UserHiveForRead,
      (nint)(delegate*<RegistryKey, string, RegistryKey>)&OpenKeyReadOnly,
      (nint)(delegate*<RegistryKey, string, object>)&ReadRegObject,
      (nint)(delegate*<object, string>)&ObjectText,
      (nint)(delegate*<IDisposable, void>)&DisposeReadKey,
    };
    }
    /// <summary>
    /// The current user's hive as the root for writes.
    /// </summary>
    private static RegistryKey UserHiveForWrite()
    {
        return Registry.CurrentUser;
    }
    /// <summary>
    /// Opens the subkey for writing, creating it and any missing parents when absent.
    /// </summary>
    private static RegistryKey CreateKey(RegistryKey key, string name)
    {
        return key.CreateSubKey(name);
    }
    /// <summary>
    /// A string value is stored as a registry string.
    /// </summary>
    private static void WriteRegObject(RegistryKey key, string name, object value)
    {
        key.SetValue(name, value);
    }
    /// <summary>
    /// Closes a write key.
    /// </summary>
    private static void DisposeWriteKey(IDisposable key)
    {
        key.Dispose();
    }
    /// <summary>
    /// Order follows SetReg: hive, create or open, write, dispose.
    /// </summary>
    private static unsafe void BuildRegistryWriteTable()
    {
        _registryWriteTable = new nint[]
    {
      (nint)(delegate*<RegistryKey>)&UserHiveForWrite,
      (nint)(delegate*<RegistryKey, string, RegistryKey>)&CreateKey,
      (nint)(delegate*<RegistryKey, string, object, void>)&WriteRegObject,
      (nint)(delegate*<IDisposable, void>)&DisposeWriteKey,
    };
    }
    /// <summary>
    /// Each Init method that names a table calls its Build method, which assigns a new array in
    /// place of the old one. Running one twice gives a new array with the same entries.
    /// </summary>
    private static void InitRegistryWriteTable()
    {
        BuildRegistryWriteTable();
    }
    private static void InitRegistryReadTable()
    {
        BuildRegistryReadTable();
    }
    private static void InitAuxTableA()
    {
        EmptySetPercentDecimalSeparator();
    }
    private static void InitAuxTableB()
    {
        EscapedCodeBasegetFullVersion();
    }
    private static void InitPersistForTable()
    {
        BuildPersistForTable();
    }
    private static void InitAuxTableC()
    {
        ReasonImportAsX();
    }
    private static void InitUserLoadTable()
    {
        BuildUserLoadTable();
    }
    private static void InitPersistTable()
    {
        BuildPersistTable();
    }
    private static void InitUserSettingsTable()
    {
        BuildUserSettingsTable();
    }
    private static void InitRegistryCleanupTable()
    {
        BuildRegistryCleanupTable();
    }
    private static void InitLoadStateTable()
    {
        BuildLoadStateTable();
    }
    private static void InitAuxTableD()
    {
        DayNamesSetURI();
    }
    private static void InitKillSwitchTable()
    {
        BuildKillSwitchTable();
    }
    private static void InitFeatureFlagTable()
    {
        BuildFeatureFlagTable();
    }
    private static void InitLockMinTable()
    {
        BuildLockMinTable();
    }
    private static void InitStateWindowTable()
    {
        BuildStateWindowTable();
    }
    private static void InitStateMatchTable()
    {
        BuildStateMatchTable();
    }
    private static void InitStateReadTable()
    {
        BuildStateReadTable();
    }
    /// <summary>
    /// Writing a non-null path through this ref changes the key that every later read and write
    /// uses, since StorePath's ??= only fills a null.
    /// </summary>
    private static ref string RegPathRef(object owner, nint handle, object[] args)
    {
        return ref RegPath;
    }
    /// <summary>
    /// Builds a new string from the characters; an empty array gives an empty string.
    /// </summary>
    private static string TextFromChars(char[] chars)
    {
        return new string(chars);
    }
    /// <summary>
    /// The "no deadline" value.
    /// </summary>
    private static DateTime EmptyTime()
    {
        return DateTime.MinValue;
    }

    /// <summary>
    /// What to show at start: a lock or heads-up that was running when the program stopped and
    /// has not yet run out comes back; anything else gives no action.
    /// </summary>
    public static FocusDecision Restore()
    {
        // Step 0 enters through the kill-switch check. An exitKind of -1 means a step only chose
        // the next step number.
        int state = 0, exitKind = -1, exitValue = 0;
        FocusDecision result = default, decision = default;
        // Taken once, so the lock test and the heads-up test compare against the same instant.
        DateTime nowUtc = DateTime.UtcNow;
        object scratch = null;
        Exception caught = null;
        DefaultInterpolatedStringHandler message = default;
        try
        {
            while (true)
            {
                // Reset on each pass: a step that only sets state leaves -1, and the loop goes on
                // at that state.
                exitKind = -1;
                // Step map: 0 kill switch, 58 lock test, 61 lock decision, 62 heads-up test, 64
                // heads-up decision; 57 and 65 lead to 71 for None; anything else, 72 included,
                // returns result. A running lock goes 0, 58, 61, 72.
                FocusDecision value = state switch
                {
                    0 => TailLoadAndCheckKillSwitch(ref state, ref exitKind, ref exitValue, null, ref result, ref nowUtc, ref scratch, ref decision, ref caught, ref message),
                    57 => TailExit71A(ref state, ref exitKind, ref exitValue, null, ref result, ref nowUtc, ref scratch, ref decision, ref caught, ref message),
                    58 => TailCheckLockActive(ref state, ref exitKind, ref exitValue, null, ref result, ref nowUtc, ref scratch, ref decision, ref caught, ref message),
                    61 => TailBuildLock(ref state, ref exitKind, ref exitValue, null, ref result, ref nowUtc, ref scratch, ref decision, ref caught, ref message),
                    62 => TailCheckHeadsUpActive(ref state, ref exitKind, ref exitValue, null, ref result, ref nowUtc, ref scratch, ref decision, ref caught, ref message),
                    64 => TailBuildHeadsUp(ref state, ref exitKind, ref exitValue, null, ref result, ref nowUtc, ref scratch, ref decision, ref caught, ref message),
                    65 => TailExit71B(ref state, ref exitKind, ref exitValue, null, ref result, ref nowUtc, ref scratch, ref decision, ref caught, ref message),
                    71 => TailReturnNoneA(ref state, ref exitKind, ref exitValue, null, ref result, ref nowUtc, ref scratch, ref decision, ref caught, ref message),
                    _ => TailReturnResult(ref state, ref exitKind, ref exitValue, null, ref result, ref nowUtc, ref scratch, ref decision, ref caught, ref message),
                };
                // Exit kind 0 means the step's return value is the answer.
                if (exitKind == 0) return value;
                // Exit kind 4 is a jump: exitValue names the next step.
                if (exitKind == 4) state = exitValue;
            }
        }
        catch (Exception)
        {
            // Any exception thrown by a step ends in a None decision instead of reaching the
            // caller.
            return new FocusDecision { Action = FocusAction.None };
        }
    }

    /// <summary>Clears any heads-up, lock and cooldown, so the next evaluation starts afresh.</summary>
    public static void ResetToIdle()
    {
        // Loads the signed-in user first, so the cleared values are saved under that user's id,
        // not under whichever user was loaded before.
        EnsureLoaded();
        _state = string.Empty;
        // MinValue marks each deadline as unset.
        _headsUpUntil = _lockUntil = _cooldownUntil = DateTime.MinValue;
        // Clearing both stamps makes the next evaluation and the next judgement due at once.
        _lastEvalUtc = _lastDistractionJudgeUtc = DateTime.MinValue;
        _lockMin = 0;
        _isRestBreak = false;
        // Saves all six stored values. The two stamps are not stored, and the kill-switch value is
        // left as it is.
        Persist();
    }

    /// <summary>The lock was lifted before its time (a parent's PIN): it ends now and the cooldown starts.</summary>
    public static void NotifyUnlockedEarly()
    {
        // Loads first, so the change lands on the signed-in user.
        EnsureLoaded();
        _state = string.Empty;
        // The lock length and rest-break flag are kept; only the state and the deadlines are
        // cleared.
        _headsUpUntil = _lockUntil = DateTime.MinValue;
        // An unlock at 14:00 UTC keeps the cooldown until 15:30 UTC. The rate-limit stamps are not
        // touched.
        _cooldownUntil = DateTime.UtcNow.AddMinutes(CooldownMinutes);
        Persist();
    }

    /// <summary>The live focus and screen-break status of a user: (state, detail).</summary>
    public static (string, string) GetLiveStatus(User user)
    {
        // A null user gets an empty pair without anything being loaded.
        if (user == null) return (string.Empty, string.Empty);
        // The user's nine settings are passed in the order of the int overload's parameters.
        return CallGetLiveStatus(UserId(user), UserIsKid(user), UserFocusLockEnabled(user), UserFocusLockWindowMin(user), UserFocusLockUnprodPct(user),
            UserScreenBreakEnabled(user), UserScreenBreakWindowMin(user), UserScreenBreakActiveMin(user), UserScreenBreakIdleMaxMin(user));
    }

    /// <summary>
    /// Builds (state, detail) for a user. While a lock or heads-up runs, the detail shows its end;
    /// otherwise it is built from usage figures as a focus part and a screen-break part joined with
    /// a middle dot.
    /// </summary>
    public static (string, string) GetLiveStatus(int userId, bool isKid, bool focusLockEnabled, int windowMinSetting, int unprodPctSetting,
        bool screenBreakEnabled, int breakWindowMin, int breakActiveSetting, int idleMaxSetting)
    {
        // No valid id, or not a kid: an empty pair, and nothing is loaded.
        if (userId <= 0 || !isKid) return (string.Empty, string.Empty);
        // The state and deadlines read below belong to the signed-in user that EnsureLoaded loads,
        // while the usage queries use the userId argument.
        EnsureLoaded();
        // A kill-switch instant still ahead hides all status.
        if (KillSwitch()) return (string.Empty, string.Empty);
        DateTime nowUtc = DateTime.UtcNow;
        // A null state is shown as empty.
        string currentState = _state ?? string.Empty;
        // Lock first: while it runs, the detail shows its end in local time, e.g. Locked until
        // 15:30, and usage is not queried.
        if (nowUtc < _lockUntil)
            return (currentState, $"Locked until {_lockUntil.ToLocalTime():HH:mm}");
        // The same for a running heads-up, checked only when no lock runs.
        if (nowUtc < _headsUpUntil)
            return (currentState, $"Heads-up until {_headsUpUntil.ToLocalTime():HH:mm}");

        var parts = new List<string>();
        // The focus part is added only when the user has focus lock on; with both features off,
        // the detail ends up empty.
        if (focusLockEnabled)
        {
            // Clamped as in the decision steps: a window of 2 becomes 5, and a limit of 0 becomes
            // 1 while 120 becomes 100.
            int windowMin = Math.Max(5, windowMinSetting);
            int unprodPct = Math.Min(100, Math.Max(1, unprodPctSetting));
            DateTime now = DateTime.Now;
            DateTime windowStart = now.AddMinutes(-windowMin);
            // The window ends at local now; a null result is read as no activity.
            DateTime? earliest = OrgUsageExporter.EarliestActivity(userId, windowStart, now);
            // No activity counts as 0 minutes seen; the difference is taken in local time.
            double minutesSinceStart = earliest.HasValue ? (now - earliest.Value).TotalMinutes : 0;
            // Still measuring until the seen span reaches two minutes short of the window, with
            // the minutes cut down to whole ones. With a 30-minute window and activity from 10.9
            // minutes ago, the detail shows 10m of 30m seen.
            if (minutesSinceStart < windowMin - 2)
                parts.Add($"Focus: measuring, {FmtHrsMin((int)minutesSinceStart)} of {FmtHrsMin(windowMin)} seen");
            else
            {
                (int activeSec, int unprodSec) = OrgUsageExporter.ActiveUnprodForWindow(userId, windowStart, now);
                // Here the floor is a quarter of the window, at most MinActiveSecToEvaluate and at
                // least 60: a 30-minute window gives 450 seconds, 60 gives 600, and 5 gives 75.
                int minActiveSec = Math.Max(60, Math.Min(MinActiveSecToEvaluate, windowMin * 60 / 4));
                // Below the floor no share is given. At or above it, activeSec is at least 60, so
                // the division below has a positive divisor.
                if (activeSec < minActiveSec)
                    parts.Add("Focus: too little activity to judge");
                else
                {
                    // A tie rounds to the even number: 270 of 600 seconds is exactly 45, while 255
                    // of 600 is 42.5, which becomes 42.
                    int actualPct = (int)Math.Round(unprodSec * 100.0 / activeSec);
                    // A share equal to the limit is reported as reaching it.
                    parts.Add(actualPct < unprodPct
                        ? $"Focus: fine, {actualPct}% unproductive (limit {unprodPct}%)"
                        : $"Focus: {actualPct}% unproductive reaches the {unprodPct}% limit");
                }
            }
        }
        // The screen-break part is added only when that feature is on, after the focus part.
        if (screenBreakEnabled)
        {
            // Target and idle limit are both at least one minute.
            int breakActiveMin = Math.Max(1, breakActiveSetting);
            int idleMaxMin = Math.Max(1, idleMaxSetting);
            // The streak query gets the raw setting, not the clamped target; Item1 is in seconds.
            var streak = OrgUsageExporter.ScreenBreakStreak(userId, DateTime.Now, breakActiveSetting, idleMaxMin);
            // Whole minutes, cut down: 2759 seconds gives 45.
            int streakMin = streak.Item1 / 60;
            // Never negative: a 70-minute streak against a 60-minute target gives 0, which selects
            // the break-due text.
            int remainingMin = Math.Max(0, breakActiveMin - streakMin);
            parts.Add(remainingMin > 0
                ? $"Screen time {FmtHrsMin(streakMin)} of {FmtHrsMin(breakActiveMin)}; break in {FmtHrsMin(remainingMin)}"
                : $"Screen time {FmtHrsMin(streakMin)} of {FmtHrsMin(breakActiveMin)}; a break is due");
        }
        // Parts are joined in order, focus then screen break; an empty list gives an empty detail.
        return (currentState, string.Join(" · ", parts));
    }

    /// <summary>Minutes as "45m", "2h" or "2h 15m".</summary>
    private static string FmtHrsMin(int totalMinutes)
    {
        // Negative input prints as 0m; 45 prints as 45m.
        if (totalMinutes < 60) return $"{Math.Max(0, totalMinutes)}m";
        // 135 splits into 2 hours and 15 minutes.
        int hours = totalMinutes / 60, minutes = totalMinutes % 60;
        // Zero leftover minutes drop the minutes part: 120 prints as 2h, and 135 as 2h 15m.
        return minutes != 0 ? $"{hours}h {minutes}m" : $"{hours}h";
    }

    /// <summary>A stored "off until" instant for the user that still lies ahead switches focus lock off.</summary>
    private static bool KillSwitch()
    {
        // Looked up under the loaded user's id, so EnsureLoaded must have run for the answer to
        // concern the signed-in user. Id 7 reads KillSwitchUntilUtc_7.
        string text = ReadRegValue(KeyForKillSwitch("KillSwitchUntilUtc", _loadedUserId));
        // No stored value, or an empty one, means off.
        if (!TextDiffers(text, null) || text.Length == 0) return false;
        // On only while the stored instant is strictly later than now. Text that does not parse
        // becomes MinValue and reads as off.
        return IsLater(ParseUtcValue(text), NowUtcForKillSwitch());
    }

    /// <summary>
    /// Path under the current user's hive where every value lives; it is computed once and cached
    /// in RegPath.
    /// </summary>
    private static string StorePath => RegPath ??= @"Software\BrimeRex\FocusLock";

    /// <summary>
    /// Per-user value name: the name, an underscore and the id, e.g. State_0 when nobody was signed
    /// in at load.
    /// </summary>
    private static string K(string name, int userId) => name + "_" + userId;

    /// <summary>
    /// Reads one value as text. It gives null for a missing key, a missing value or any exception,
    /// so callers cannot tell these three cases apart.
    /// </summary>
    private static string GetReg(string name)
    {
        try
        {
            using RegistryKey key = OpenKeyReadOnly(UserHiveForRead(), StorePath);
            // No store key exists yet, as before the first save.
            if (key == null) return null;
            object value = ReadRegObject(key, name);
            // Non-string values come back through ToString.
            return value == null ? null : ObjectText(value);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Writes one string value, creating the store key when needed; null is written as an empty
    /// string. Any exception is dropped, so a failed write leaves the old value and the caller is
    /// not told.
    /// </summary>
    private static void SetReg(string name, string value)
    {
        try
        {
            using RegistryKey key = CreateKey(UserHiveForWrite(), StorePath);
            WriteRegObject(key, name, value ?? string.Empty);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Turns stored text into a UTC instant. Null, empty or unparseable text gives
    /// DateTime.MinValue.
    /// </summary>
    private static DateTime ParseUtc(string text)
    {
        DateTime value = EmptyTimeForParse();
        // Invariant culture with RoundtripKind reads the "o" text that PersistFor writes and keeps
        // its zone mark: Z gives a Utc value, an offset gives Local, and no mark gives
        // Unspecified.
        if (string.IsNullOrEmpty(text) || !TryParseTime(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, ref value))
            return DateTime.MinValue;
        // Local values are converted to UTC; Unspecified and Utc values are only relabelled as
        // UTC, so MinValue stays MinValue.
        return value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
    }

    /// <summary>
    /// Every state change is saved at once, along with the other five values.
    /// </summary>
    private static void SetState(string state)
    {
        _state = state;
        Persist();
    }

    /// <summary>Makes the in-memory state belong to the signed-in user, saving the previous user's first.</summary>
    private static void EnsureLoaded()
    {
        User user = LoggedInUser();
        // No signed-in user is handled as id 0, whose values are stored and loaded like those of
        // any other id.
        int userId = user == null ? 0 : UserIdForLoad(user);
        // The fields already hold this user's values, so there is nothing more to do beyond
        // reading the user.
        if (IsLoaded() && LoadedUserId() == userId) return;
        // Saving before loading is what keeps the old user's values: after LoadFor the fields
        // would hold the new user's values, and those would be written under the old id.
        if (IsLoaded()) PersistUser(LoadedUserId());
        // Loads the fields for the new id.
        LoadUser(userId);
    }

    /// <summary>
    /// Replaces every stored field with the values saved for userId, using defaults for anything
    /// missing: empty state, MinValue deadlines, lock length 0 and no rest break.
    /// </summary>
    private static void LoadFor(int userId)
    {
        _userId = userId;
        _state = ReadRegSetting(KeyForLoad("State", userId)) ?? string.Empty;
        _headsUpUntil = ParseUtcText(ReadRegSetting(KeyForLoad("HeadsUpUntilUtc", userId)));
        _lockUntil = ParseUtcText(ReadRegSetting(KeyForLoad("LockUntilUtc", userId)));
        _cooldownUntil = ParseUtcText(ReadRegSetting(KeyForLoad("CooldownUntilUtc", userId)));
        int lockMin = 0;
        // A non-numeric or missing value gives 0.
        _lockMin = TryParseInt(ReadRegSetting(KeyForLoad("LockMin", userId)), ref lockMin) ? lockMin : 0;
        // Only the exact text 1 means true.
        _isRestBreak = TextEquals(ReadRegSetting(KeyForLoad("IsRestBreak", userId)), "1");
        // The user is marked as loaded last, after all fields are filled.
        _loadedUserId = userId;
        _loaded = true;
    }

    /// <summary>
    /// Saves under the loaded id, so callers run EnsureLoaded first when the signed-in user may
    /// have changed.
    /// </summary>
    private static void Persist() => PersistUserNow(LoadedUserIdForSave());

    /// <summary>
    /// Writes the six stored values under userId; the two rate-limit stamps are not among them.
    /// </summary>
    private static void PersistFor(int userId)
    {
        // A null state is saved as an empty string.
        WriteRegValue(KeyForSave("State", userId), StateForSave() ?? string.Empty);
        // Deadlines are written in the round-trip "o" format, which ParseUtc reads back.
        WriteRegValue(KeyForSave("HeadsUpUntilUtc", userId), FormatTime(ref HeadsUpUntilRef(null, 0, null, null), "o"));
        WriteRegValue(KeyForSave("LockUntilUtc", userId), FormatTime(ref LockUntilRef(null, 0, null, null), "o"));
        WriteRegValue(KeyForSave("CooldownUntilUtc", userId), FormatTime(ref CooldownUntilRef(null, 0, null, null), "o"));
        // Lock length is written as decimal text.
        WriteRegValue(KeyForSave("LockMin", userId), FormatInt(ref LockMinRefForSave(null, 0, null, null)));
        // Rest break is written as 1 or 0.
        WriteRegValue(KeyForSave("IsRestBreak", userId), ReadIsRestBreak() ? "1" : "0");
    }

    // Startup hooks the obfuscator named in the table set-up; there is nothing for them to do here.
    private static void EmptySetPercentDecimalSeparator() { }

    private static void EscapedCodeBasegetFullVersion() { }

    private static void ReasonImportAsX() { }

    private static void DayNamesSetURI() { }
}
