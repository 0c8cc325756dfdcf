using SeldeTro.BusinessLogic;

namespace SeldeTro;

/// <summary>
/// Pairs a User with the label that the ComboBox shows for it.
/// </summary>
public class ComboBoxUserItem
{
    public User User { get; set; }
    
    /// <summary>
    /// El texto a mostrar en el ComboBox.
    /// </summary>
    public string DisplayName { get; set; }
}
