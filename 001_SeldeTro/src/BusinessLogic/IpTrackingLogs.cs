using System;

namespace SeldeTro.BusinessLogic
{
public partial class IpTrackingLogs
    {
        int Id;
        int RunningAppId;
        string OldIp;
        string NewIp;
        /// <summary>
        /// Both access times are nullable, so either one may be absent.
        /// </summary>
        DateTime? FirstAccessTime;
        DateTime? LastAccessTime;
        string ModifiedBy;

    }
}
