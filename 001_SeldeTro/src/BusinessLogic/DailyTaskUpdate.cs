using System;

namespace SeldeTro.BusinessLogic
{
public class DailyTaskUpdate
    {
        public int Id { get; set; }
        // The columns Utility/DailyUpdateHelper reads (owner, day span, soft delete)
        public int UserId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public bool IsDeleted { get; set; }
        // The columns frmDailyUpdate edits (the update, the note to the manager, goals met:
        // null while not set)
        public string TodaysUpdate { get; set; }
        public string MessageToManager { get; set; }
        public bool? GoalsAchieved { get; set; }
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
