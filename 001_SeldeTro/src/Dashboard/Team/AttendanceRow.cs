/*
 * Holds one row of a team attendance report: display text for each column, raw second and count
 * values beside it, and flags computed from those values. Renderers ask Cell for text by column
 * key, not by position. IsHidden is the only property that raises PropertyChanged, so bound views
 * see changes to other setters only when they rebind. GoalHit, GoalMissed, CanHide, HideLinkText,
 * HasRulesBroken and UnprodHeavy are recomputed on each read, so they follow their source values
 * without being stored.
 */
using System.ComponentModel;
namespace SeldeTro.Dashboard.Team {
    public class AttendanceRow : INotifyPropertyChanged {
        private bool _isHidden;

        /// <summary>
        /// The comparison is exact and case-sensitive. Any other DailyHrsMet text, including the
        /// empty default, leaves both GoalHit and GoalMissed false.
        /// </summary>
        public bool GoalHit { get { return DailyHrsMet == "Yes"; } }
        public bool GoalMissed { get { return DailyHrsMet == "No"; } }

        public bool IsAverage { get; set; }

        // Raise both names so the link caption flips instantly on toggle.
        public bool IsHidden {
            get { return _isHidden; }
            // The equality guard means assigning the current value raises nothing. Both
            // notifications fire after the field changes, so handlers that read HideLinkText get
            // the new caption.
            set { if (_isHidden != value) { _isHidden = value; Raise("IsHidden"); Raise("HideLinkText"); } }
        }

        // Per-employee Hide on the average line is meaningless.
        public bool CanHide { get { return !IsAverage; } }

        /// <summary>
        /// When no handler is attached, the event is null and the call does nothing.
        /// </summary>
        private void Raise(string n) {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(n));
        }

        // Caption for the Hide/Unhide link -- derived so it stays in sync with IsHidden.
        public string HideLinkText {
            get { return _isHidden ? "Unhide" : "Hide"; }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsAbsent { get; set; }
        public bool IsOffDay { get; set; }
        public bool IsLate { get; set; }
        public bool IsEarlyOut { get; set; }
        /// <summary>
        /// A zero or negative RulesBrokenN gives false.
        /// </summary>
        public bool HasRulesBroken { get { return RulesBrokenN > 0; } }
        /// <summary>
        /// The threshold is inclusive: an UnproductivePctN of 30 gives true and 29 gives false. The
        /// check reads only the integer, not the UnproductivePct display string.
        /// </summary>
        public bool UnprodHeavy { get { return UnproductivePctN >= 30; } }

        public string Date { get; set; } = "";
        public string Day { get; set; } = "";
        public string UserName { get; set; } = "";
        public string UserEmail { get; set; } = "";
        public string SyncId { get; set; } = "";

        // ---- Display strings ----
        public string Login { get; set; } = "";
        public string Logout { get; set; } = "";
        public string TotalHrs { get; set; } = "";
        public string ActiveHrs { get; set; } = "";
        public string IdleHrs { get; set; } = "";
        public string Multimedia { get; set; } = "";
        public string ProductiveHrs { get; set; } = "";
        public string UnproductiveHrs { get; set; } = "";
        public string NeutralHrs { get; set; } = "";
        public string RulesBroken { get; set; } = "";
        public string DailyHrsMet { get; set; } = "";
        public string MultimediaPct { get; set; } = "";
        public string ProductivePct { get; set; } = "";
        public string UnproductivePct { get; set; } = "";

        public string Status { get; set; } = "";
        public string StatusTip { get; set; } = "";

        public string Overtime { get; set; } = "";

        public int OvertimeSec { get; set; }

        public string SortDate { get; set; } = "";

        /// <summary>
        /// Both tick values start at -1 and keep it until something assigns them.
        /// </summary>
        internal long LoginTicks = -1;
        internal long LogoutTicks = -1;

        /// <summary>
        /// These four counters start at zero and have no public accessors.
        /// </summary>
        internal int LateN, AbsentN, EarlyN, PresentN;

        // Raw values; Cell() formats for display.
        public int TotalSec { get; set; }
        public int ActiveSec { get; set; }
        public int IdleSec { get; set; }
        public int MultimediaSec { get; set; }
        public int ProductiveSec { get; set; }
        public int UnproductiveSec { get; set; }
        public int NeutralSec { get; set; }
        public int RulesBrokenN { get; set; }
        public int MultimediaPctN { get; set; }
        public int ProductivePctN { get; set; }
        public int UnproductivePctN { get; set; }
        public bool HoursNotMet { get; set; }

        // Text for a named cell -- the renderers key off this, not a column index.
        public string Cell(string key) {
            // Keys must match exactly, including case, so "date" does not select Date.
            switch (key) {
                case "Date":          return Date;
                case "Day":           return Day;
                case "UserName":      return UserName;
                case "UserEmail":     return UserEmail;
                case "Login":         return Login;
                case "Logout":        return Logout;
                case "TotalHrs":      return TotalHrs;
                case "ActiveHrs":     return ActiveHrs;
                case "IdleHrs":       return IdleHrs;
                case "Multimedia":    return Multimedia;
                case "ProductiveHrs": return ProductiveHrs;
                case "UnproductiveHrs":return UnproductiveHrs;
                case "NeutralHrs":    return NeutralHrs;
                case "RulesBroken":   return RulesBroken;
                case "DailyHrsMet":   return DailyHrsMet;
                case "MultimediaPct": return MultimediaPct;
                case "ProductivePct": return ProductivePct;
                case "UnproductivePct":return UnproductivePct;
                case "Status":        return Status;
                case "Overtime":      return Overtime;
            }
            // An unmatched key falls through to an empty string rather than throwing. This
            // includes a null key and names such as "SyncId" that have a property but no case.
            return "";
        }
    }
}
