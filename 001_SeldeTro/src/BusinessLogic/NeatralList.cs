/*
 * Plain record of three ints and a timestamp; nothing here checks or links the ids.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public class NeatralList
    {

        public int IdNeatral { get; set; }
        public int IdType { get; set; }
        public int AppBroadcastTypeId { get; set; }
        public DateTime LastUpdateDate { get; set; }
    }
}
