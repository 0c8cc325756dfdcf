namespace SeldeTro.BusinessLogic
{
    // gap: needed by Utility/IpTrackingService.cs (and the views and retention that read the log):
    // one IP-tracking row per user and address change.
    public partial class IpTrackingLogs
    {
    }
}
