namespace SeldeTro.Utility
{
    /// <summary>
    /// Unit words of the duration texts ("30 mins", "1 hour", "2 days 3 hours") that
    /// ConvertToMinutes reads, each with its leading space so "1 hour" is removed whole before the
    /// next unit is read; and the list delimiter of the mail function's attachment keys.
    /// </summary>
    internal static class Constants
    {
        public const string Day = " day";
        public const string Hr = " hour";
        public const string Min = " min";
        public const string constsecondDelimeter = "|";
    }
}
