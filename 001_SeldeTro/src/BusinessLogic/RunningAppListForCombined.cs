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
        // Members the program reads and writes on this table.
        public int UserId { get; set; }
        public string exenameCsv { get; set; }
    }
}
