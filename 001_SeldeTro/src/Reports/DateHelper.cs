using System;
using System.Globalization;

namespace SeldeTro.BusinessLogic.Helpers.Formatting
{
    /// <summary>How the month is written: ShortMonth "Dec", LongMonth "December", NumericMonth "12".</summary>
    public enum YearFormatEnumType
    {
        ShortMonth,
        LongMonth,
        NumericMonth,
    }

    /// <summary>The whole date ("13 Dec 2026") or only the month and year ("Dec 2026").</summary>
    public enum FullDateOrMonthOnly
    {
        FullDate,
        MonthOnly,
    }

    public static class DateHelper
    {
        /// <summary>The date as text in the given month style; an unset date gives "".</summary>
        public static string ToDateString(DateTime? date, YearFormatEnumType monthFormat, FullDateOrMonthOnly part)
        {
            if (date == null || date.Value == DateTime.MinValue) return "";
            string month = monthFormat switch
            {
                YearFormatEnumType.LongMonth => "MMMM",
                YearFormatEnumType.NumericMonth => "MM",
                _ => "MMM",
            };
            return date.Value.ToString(part == FullDateOrMonthOnly.FullDate ? "dd " + month + " yyyy" : month + " yyyy", CultureInfo.InvariantCulture);
        }
    }
}
