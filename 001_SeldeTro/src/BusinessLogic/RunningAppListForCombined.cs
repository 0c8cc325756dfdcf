namespace SeldeTro.BusinessLogic
{
    public class RunningAppListForCombined
    {
   
        /// <summary>
        /// With no access modifier, these fields are private to this class.
        /// </summary>
        int SystemsId;
        int RunningAppId;
        string AppName;
    }
}
