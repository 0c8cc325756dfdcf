
namespace SeldeTro.BusinessLogic
{
public class CategoryDurationLimit
    {
        int Id;
        /// <summary>
        /// Limit is in whole seconds, so an int covers spans of many years.
        /// </summary>
        int Seconds;
        string FriendlyName;
        int ctime;
        string DST;
        string ARG;

    }
}
