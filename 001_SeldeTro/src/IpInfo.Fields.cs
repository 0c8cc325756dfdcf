using STJ = System.Text.Json.Serialization;

namespace SeldeTro
{
    // Utility/UtilityCl.ExternalIp.cs builds IpInfo with IpAddress, ISP, Country, CountryCode, Region and City. Names
    // that differ from an existing one only in case stand on the same field and are skipped by
    // System.Text.Json, which matches names case-insensitively.
    public partial class IpInfo
    {
        public string IpAddress { get => ip; set => ip = value; }
        public string ISP { get => org; set => org = value; }
        [STJ.JsonIgnore] public string Country { get => country; set => country = value; }
        public string CountryCode { get; set; }
        [STJ.JsonIgnore] public string Region { get => region; set => region = value; }
        [STJ.JsonIgnore] public string City { get => city; set => city = value; }
    }
}
