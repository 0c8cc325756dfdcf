/*
 * Holds a combined running-app limit row as a plain data holder with no logic, so an unset value
 * reads as zero, false or null.
 */
namespace SeldeTro.BusinessLogic
{
    public class RunningAppListForCombined
    {
   
        int SystemsId;
        int RunningAppId;
        string AppName;
        // Members the program reads and writes on this table.
        public int UserId { get; set; }
        public string exenameCsv { get; set; }
        public string Weekday { get; set; }
        public int DurationInSecAllowed { get; set; }
        public string DurationSelectedText { get; set; }
        public string WindowText { get; set; }
        /// <summary>
        /// Free text, since this type enforces no fixed set of actions.
        /// </summary>
        public string ViolationAction { get; set; }
        public bool PauseKeepsGroupLimit { get; set; }
        public string Scope { get; set; }
        /// <summary>
        /// Nothing in this type ties this value to DurationInSecAllowed, so callers keep them
        /// consistent.
        /// </summary>
        public int InitialSec { get; set; }
        public string InitialPerPeriod { get; set; }
    }
}
