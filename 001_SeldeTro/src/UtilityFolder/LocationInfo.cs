#nullable disable


namespace SeldeTro.UtilityFolder
{
    /// <summary>
    /// Every field is private with no constructor or accessor, so nothing outside can set them.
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
    }
}
