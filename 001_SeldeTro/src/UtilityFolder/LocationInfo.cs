#nullable disable


namespace SeldeTro.UtilityFolder
{
    /// <summary>
    /// Every field is private; only the constructor sets them, and ToString gives the text that
    /// IP tracking stores as the record's details.
    /// </summary>
    public class LocationInfo
    {
        private double latitude;
        private double longitude;
        /// <summary>
        /// With nullable checks disabled, these strings start as null until assigned.
        /// </summary>
        private string city;
        private string region;
        private string country;
        private string postalCode;
        private string timeZone;
        private string ipAddress;
        private double accuracy;

        public LocationInfo(string ipAddress, string city, string region, string country, string timeZone = null,
            double latitude = 0, double longitude = 0, string postalCode = null, double accuracy = 0)
        {
            this.ipAddress = ipAddress; this.city = city; this.region = region; this.country = country;
            this.timeZone = timeZone; this.latitude = latitude; this.longitude = longitude;
            this.postalCode = postalCode; this.accuracy = accuracy;
        }

        public override string ToString()
            => string.Join(", ", new[] { city, region, country }.Where(s => !string.IsNullOrWhiteSpace(s)))
               + (string.IsNullOrWhiteSpace(ipAddress) ? "" : $" ({ipAddress})");
    }
}
