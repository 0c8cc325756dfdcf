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
}
