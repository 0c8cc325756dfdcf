using System;

namespace SeldeTro.BusinessLogic
{
public class DailyTaskUpdate
    {
        int Id;
        int DailyTaskId;
        string Status;
        string Reason;
        /// <summary>
        /// Nullable, so a record can leave server presence unknown rather than false.
        /// </summary>
        bool? OnServer;
        DateTime? SsurceTime;
    }
   
}
