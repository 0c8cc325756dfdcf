namespace SeldeTro.BusinessLogic
{
    // gap: needed by Utility/IpTrackingService.cs (and the views and retention that read the log):
    // one IP-tracking row per user and address change.
    public partial class IpTrackingLogs
    {
        public int UserId { get; set; }
        public string IPAddress { get; set; }
        public string IpCityStateCountry { get; set; }
        public DateTime dtTs { get; set; }
        public DateTime? LastCheckTime { get; set; }
        public string Details { get; set; }
    }
}
