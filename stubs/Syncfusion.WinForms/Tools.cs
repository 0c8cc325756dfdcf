// Stand-in for Syncfusion.Windows.Forms.Tools (Syncfusion's WinForms tool controls, not served here): a
// CheckBoxAdv that is a plain WinForms check box, and the FlowLayout component the designer creates.
using System.ComponentModel;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public class CheckBoxAdv : CheckBox
    {
    }

    public class FlowLayout : Component
    {
        public FlowLayout(IContainer container) { container?.Add(this); }
    }
}
