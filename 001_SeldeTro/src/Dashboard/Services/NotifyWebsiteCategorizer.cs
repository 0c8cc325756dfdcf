namespace SeldeTro.Dashboard.Services
{
    /// <summary>The dashboard's categorizer (the website tab clears its cache the same way).</summary>
    public class NotifyWebsiteCategorizer : SeldeTro.BusinessLogic.Services.CachedWebsiteCategorizer { }
}
