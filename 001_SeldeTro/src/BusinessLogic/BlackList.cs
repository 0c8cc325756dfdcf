using System;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// One blocked application; strings may be null, unlike the integer and date fields.
    /// </summary>
    public class BlackList
    {

        public int BlackListId { get; set; }
        public string? BlackListName { get; set; }
        public int AppBroadcastTypeId { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public bool IsActive { get; set; }
        public bool IsDefault { get; set; }
        public string? Type { get; set; }
        /// <summary>
        /// Same field name as in WhiteList.
        /// </summary>
        public string? IdPathExcute { get; set; }
    }
}
