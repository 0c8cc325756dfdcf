/*
 * One holiday entry pairing a date string with a label, both empty by default.
 */
using System.Text.Json;

namespace SeldeTro.BusinessLogic
{
    public class HolidayDateItem
    {
        public string date { get; set; } = "";
        public string label { get; set; } = "";
    }
}
