/*
 * Holds a named holiday calendar whose dates are kept as JSON text, with an empty array by
 * default.
 */
using System.Text.Json;

namespace SeldeTro.BusinessLogic
{
    public class HolidayCalendar
    {
        public int Id { get; set; }
        public string Name { get; set; } = "";
        public string DatesJson { get; set; } = "[]";
        public string UpdatedUtc { get; set; }
    }
}
