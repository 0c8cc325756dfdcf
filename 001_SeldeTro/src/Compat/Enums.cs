using System.Collections.Generic;

// Small shared types that callers name and that stand nowhere else in the tree.
namespace SeldeTro
{
    /// <summary>Kind of an application limit (AppUserDurationLimit.AppType).</summary>
    public enum AppLimitType
    {
        BlackList
    }

    /// <summary>How a search descends into the grid's rows (utilityConfigure's website search).</summary>
    public enum DescendType
    {
    }

    /// <summary>Mode of the logged-in user (loggedUser.UserMode holds its name).</summary>
    public enum LoggedUserModeEnum
    {
        Child
    }

    /// <summary>Set when a duration limit is changed, so the limit checks reload their limits.</summary>
    public static class TimeLimitLogic
    {
        public static volatile bool IsDurationLimitChanged;
    }

    /// <summary>One category's usage row: category name and seconds.</summary>
    public class NewEnumDurationDay
    {
        public string Category { get; set; }
        public int DurationInSec { get; set; }
    }
}
