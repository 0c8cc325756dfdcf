/*
 * Settable properties only; with no constructor, every member starts at its default, zero or
 * DateTime.MinValue.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public class UnProductiveList
    {

        public int IdUnProductive { get; set; }
        public int IdType { get; set; }
        public int AppBroadcastTypeId { get; set; }
        public DateTime LastUpdateDate { get; set; }
    }
}
