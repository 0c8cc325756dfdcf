/*
 * Four settable members and no logic: unset ints read as 0, and the DateTime reads as
 * DateTime.MinValue.
 */
using System;

namespace SeldeTro.BusinessLogic
{
    public class CombinedAppList
    {
        public int combinedAppId { get; set; }

        public int combinedAppProBroadcastType { get; set; }
        public int combinedAppTypeId { get; set; }

        public DateTime combinedAppLastUpdateTime { get; set; }
    }
}
