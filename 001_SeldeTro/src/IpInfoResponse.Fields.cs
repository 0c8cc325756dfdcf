using STJ = System.Text.Json.Serialization;

namespace SeldeTro
{
    // Utility/IpTrackingService.cs reads Success/Data of the IP-info reply, and Utility/UtilityCl.ExternalIp.cs the
    // ip-api reply (Query, Isp, Country, CountryCode, RegionName, City). Names that differ from an existing
    // one only in case stand on the same field and are skipped by System.Text.Json, which matches names
    // case-insensitively.
    public partial class IpInfoResponse
    {
        public bool Success { get => success; set => success = value; }
        /// <summary>The reply's "data" object (the same details as ipinfo).</summary>
        public IpInfo Data { get => _data ?? ipinfo; set => _data = value; }
        private IpInfo _data;
        public string Query { get; set; }
        public string Isp { get; set; }
        [STJ.JsonIgnore] public string Country { get => country; set => country = value; }
        public string CountryCode { get; set; }
        public string RegionName { get; set; }
        public string City { get; set; }
    }
}
