namespace SeldeTro;

/// <summary>
/// Representa la respuesta completa de un servicio de geolocalización por IP.
/// </summary>
public partial class IpInfoResponse
{
    /// <summary>
    /// The lowercase names match the JSON keys exactly. System.Text.Json binds case-sensitively by
    /// default, so renaming a property stops it from binding.
    /// </summary>
    public bool success { get; set; }
    public IpInfo ipinfo { get; set; }
    public string country { get; set; }
}

/// <summary>
/// Contiene los detalles específicos de la información geográfica de una IP.
/// </summary>
public partial class IpInfo
{
    public string ip { get; set; }
    public string city { get; set; }
    public string region { get; set; }
    public string country { get; set; }
    public string loc { get; set; }
    public string org { get; set; }
    public string timezone { get; set; }
    public string query { get; set; }
  
}
