
/*
 * Holds a duration limit row as a plain data holder with no checks, so the seconds allowed default
 * to zero and Weekday is free text.
 */
namespace SeldeTro.BusinessLogic
{
public class AppUserDurationLimit
    {
        int Id;
        int DailyAppListId;
        int IdleSeconds;
        int ProcOriginId;
        string ProcSource;
        string ProcPath;
        // Members the program reads and writes on this table.
        public int UserId { get; set; }
        public int AppId { get; set; }
        public string Weekday { get; set; }
        public int DurationInSecAllowed { get; set; }
        public string DurationSelectedText { get; set; }
    }
}
