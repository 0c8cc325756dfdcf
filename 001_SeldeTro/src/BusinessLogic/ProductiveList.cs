/*
 * Shares IdType, AppBroadcastTypeId and LastUpdateDate with the sibling list records and holds
 * data only.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public class ProductiveList
    {

        public int IdProductive { get; set; }
        public int IdType { get; set; }
        public int AppBroadcastTypeId { get; set; }
        public DateTime LastUpdateDate { get; set; }
    }
}
