/*
 * Four settable members and no behaviour, in the same layout as the other list records.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public class ZenList
    {

        public int IdZen { get; set; }
        public int IdType { get; set; }
        public int AppBroadcastTypeId { get; set; }
        public DateTime LastUpdateDate { get; set; }
    }
}
