
namespace SeldeTro.BusinessLogic
{
public class AppUserDurationLimit
    {
        int Id;
        int DailyAppListId;
        /// <summary>
        /// Idle length is a count of whole seconds.
        /// </summary>
        int IdleSeconds;
        int ProcOriginId;
        string ProcSource;
        string ProcPath;
    }
}
