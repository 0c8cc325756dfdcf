using System;
using System.Windows;
using SeldeTro.Utility;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Admin instant "Pause everything" escape hatch. Records a per-user relax-until
    /// time; while it has not lapsed every rule is off. When it lapses, every rule
    /// resumes automatically.
    /// </summary>
    public static class PauseEverything
    {
        /// <summary>
        /// Pause everything for <paramref name="duration"/> (at least one minute).
        /// Returns the until timestamp (LOCAL kind).
        /// </summary>
        public static DateTime Start(int userId, TimeSpan duration, string how, bool emailAdmin, bool releaseLock = false)
        {
            // Shorter or negative durations are raised to one minute, so a zero or negative
            // request still yields a pause that ends one minute from now.
            if (duration < TimeSpan.FromMinutes(1))
                duration = TimeSpan.FromMinutes(1);
                DateTime until = DateTime.Now.Add(duration);
    
                // Remove then Add under the dictionary's own lock replaces any earlier pause for
                // this user, so a new start shortens or extends it rather than throwing on a
                // duplicate key.
                lock (staticClassApplication.diRelaxRestrictionUpto)
                {
                    // Entries are keyed by the user id as a string; ActiveUntil must build the key
                    // the same way to find them.
                    string linkedKey = userId.ToString();
                    staticClassApplication.diRelaxRestrictionUpto.Remove(linkedKey);
                    staticClassApplication.diRelaxRestrictionUpto.Add(linkedKey, until);
                }
            RuleEventLog.Record("pause", (string)$"Pause started {how} for {RuleEventLog.Describe(duration)} — all rules off until {until:HH:mm}", userId, emailAdmin);

            // Only when asked to release the lock and a lock form is showing are the lock forms closed.
            if (releaseLock && staticClassApplication.LockFormVisible)
            {
                // A failure closing the lock forms is only logged, so the pause stays recorded and
                // the until time is still returned.
                try
                {
                    UtilityCl.CloseAllLockForms();
                }
                catch (Exception ex)
                {
                    staticClassApplication.logger?.Warn($"PauseEverything release lock: {ex.Message}");
                }
            }

            return until;
        }



        /// <summary>
        /// The current until (LOCAL) for <paramref name="userId"/> if a pause is active
        /// (time not yet lapsed), else null.
        /// </summary>
        public static DateTime? ActiveUntil(int userId)
        {
            // An entry whose time has passed is left in place but reported as null, so a lapsed
            // pause reads the same as no pause.
            lock (staticClassApplication.diRelaxRestrictionUpto)
            {
                if (staticClassApplication.diRelaxRestrictionUpto.TryGetValue(userId.ToString(), out var until)
                    && until > DateTime.Now)
                {
                    return until;
                }
                return null;
            }
        }
    }
}
