using System.Windows.Forms;

namespace SeldeTro;

public partial class frmChangeWebCategory : Form
{
    /// <summary>
    /// Public read, private set: only the dialog itself assigns the chosen category.
    /// </summary>
    public string SelectedCategory { get; private set; }
}
