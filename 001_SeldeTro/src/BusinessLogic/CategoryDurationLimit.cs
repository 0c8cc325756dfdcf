
/*
 * Holds a category duration limit as a plain data holder with no logic, and callers fill each
 * property.
 */
namespace SeldeTro.BusinessLogic
{
public class CategoryDurationLimit
    {
        int Id;
        int Seconds;
        string FriendlyName;
        int ctime;
        string DST;
        string ARG;

        // Members the program reads and writes on this table.
        public int UserId { get; set; }
        public string CategoryName { get; set; }
        public string Weekday { get; set; }
        public int DurationInSecAllowed { get; set; }
        public string DurationSelectedText { get; set; }
        public string SchoolClass { get; set; }
        /// <summary>
        /// This enum and the Weekday text are separate values that nothing here keeps in step, and
        /// an unset enum reads as Sunday.
        /// </summary>
        public DayOfWeek DayOfWeek { get; set; }
    }
}
