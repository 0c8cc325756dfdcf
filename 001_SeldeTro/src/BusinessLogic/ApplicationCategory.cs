namespace SeldeTro.BusinessLogic;

/// <summary>
/// Per-user category setting for a system, with optional acknowledge time.
/// </summary>
public partial class ApplicationCategory
{
    private int appCatId;
    private int userId;
    private int categoryOption;
    private string system;
    private DateTime? acknowledgeTime;
    // Members the program reads and writes on this table.
    public int UserId { get; set; }
    public int AppId { get; set; }
    public string ApplicationName { get; set; }
    public string ProdCategory { get; set; }
    public DateTime? LastModified { get; set; }
}
